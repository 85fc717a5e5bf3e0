using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Mibedor.ICE.MFC.ObjectParser
{
   /// <summary>
   /// ObjectParser parses through the projects found under a head directory, resolving the header files of each project.
   /// It extracts the global symbol tables for each project so you can find what types and function names are referenced.
   /// </summary>
   class ObjectParser : UserControl
   {
      /// <summary>
      /// The main project file.
      /// </summary>
      string headDirectory = string.Empty;

      /// <summary>
      /// Resolved project references containing each file reference and it's global symbol table.
      /// </summary>
      Project[] projects = null;

      /// <summary>
      /// Created in the constructor after load has run. It is filled by ParseDirectory and written
      /// back by saveData.
      /// </summary>
      FilePaths fPaths;

      /// <summary>
      /// Project selected by the context menu
      /// </summary>
      Project projectSelectedByContextOpening = null;

      /// <summary>
      /// Path of the INI file
      /// </summary>
      private static string iniFileName
      {
         get
         {
            // The settings, the file map and the symbol database all sit in the executable's
            // folder, so that folder must be writable for saves to succeed.
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "parser.ini");
         }
      }
      private static string dirMapFileName
      {
         get
         {
            // FilePaths reads this file when it is constructed, and saveData rewrites it.
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "fileMap.ini");
         }
      }
      private static string cSymbolsFileName
      {
         get
         {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "symbols.db");
         }
      }

      string inputFileName = string.Empty;
      string outputFileName = string.Empty;


      //------------------------------------------
      // GUI                                       
      //------> BEGIN MANAGED CODE

      private System.Windows.Forms.TextBox textBoxInputFile;
      private System.Windows.Forms.Button buttonBrowse;
      private System.Windows.Forms.Panel panel1;
      private Button buttonParse;
      private Button buttonSave;
      private Button buttonToClipboard;
      private Splitter splitter1;
      private ContextMenuStrip contextMenuStrip1;
      private ToolStripMenuItem toObjectToolStripMenuItem;
      private PropertyGrid propertyGrid1;
      private System.ComponentModel.IContainer components = null;
      private TabControl tabControl1;
      private TabPage tabPage1;
      private TreeView treeView1;
      private ListView listView1;
      private TabPage tabPage2;
      private TreeView treeView2;
      private ToolStrip toolStrip1;
      private ToolStripButton toolStripButton1;
      private TabPage tabPage3;
      private TreeView treeView3;
      private TabPage tabPage4;
      private ToolStrip toolStrip2;
      private ToolStripLabel toolStripLabel1;
      private ToolStripComboBox toolStripComboBoxObjects;
      private ToolStripButton toolStripButtonGenSection;
      private Panel panel2;
      private TabPage tabPage5;
      private TreeView treeViewDiff;
      private ToolStrip toolStrip3;
      private ToolStripComboBox toolStripComboBox1;
      private ToolStripComboBox toolStripComboBox2;
      private ToolStripButton toolStripButton3;
      private Splitter splitter2;
      private TreeView treeView4;
      private Button buttonClearTypes;
      private Button buttonCreateTypeDefaults;
      private RichTextBox richTextBox1;
      private Panel panel3;
      private Button buttonArchiveDelete;
      private Button buttonArchiveSave;
      private ComboBox comboBoxClassEditSelect;
      private Button buttonArchiveSet;
      private TextBox textBoxArchivePath;
      private Button buttonArchiveSaveAs;
      /// <summary>
      /// Current Archive File being edited
      /// </summary>
      Archive currentArchive = null;
      /// <summary>
      /// Set to suppress the selection index changed event when loading the file names
      /// </summary>
      bool isLoadingArchive = false;
      /// <summary>
      /// Constructor
      /// </summary>
      public ObjectParser()
      {
         // get the main window and initialize
         InitializeComponent();
         // load the ini file
         load();
         // set the text box read from the ini file
         textBoxInputFile.Text = headDirectory;
         // file mapping
         fPaths = new FilePaths(dirMapFileName);
         // remove the match tab
         for(int i=0; i<tabControl1.TabPages.Count; i++)
         {
            // After removal the pages are All, By Application, Difference and Object Creation, so
            // index 1 set below selects "By Application".
            if(tabControl1.TabPages[i].Text.Contains("Match"))
            {
               tabControl1.TabPages.RemoveAt(i);
               // The break is needed because RemoveAt shifts the later pages down. Without it the
               // loop would skip the page after the removed one. Only the first page whose text
               // contains "Match" is removed, and that includes the "Matches" page.
               break;
            }
         }
         // select a proper page
         tabControl1.SelectedIndex = 1;
      }
      //------------------------------------------
      // File Read/Write                           
      //------> BEGIN MANAGED CODE

      /// <summary>
      /// Load the .ini file
      /// </summary>
      private void load()
      {
         // see if the file exist
         if(File.Exists(iniFileName))
         {
            // open the binary reader
            using(BinaryReader br = new BinaryReader(
               new FileStream(iniFileName, FileMode.Open)))
            {
               // The three strings must be read in the order save writes them. If the file is
               // short, the strings read before the failure keep their new values and the rest
               // keep their defaults. The output name read here is replaced by cSymbolsFileName
               // just after.
               try
               {
                  // the input file name
                  inputFileName = br.ReadString();
                  // output file name - always the same.
                  outputFileName = br.ReadString();
                  // the head directory all projects are found under
                  headDirectory = br.ReadString();
               }
               catch( Exception ex )
               {
                  Program.PostException(ex, true);
               }
               finally
               {
                  br.Close();
               }
            } //using
         }

         // the output file name.
         outputFileName = cSymbolsFileName;
         // see if it exists
         if(File.Exists(outputFileName))
         {
            // make a list
            List<Project> files = new List<Project>();
            // open the file for reading
            using(BinaryReader br = new BinaryReader(
               new FileStream(outputFileName, FileMode.Open)))
            {
               // get the number of headers
               int num = br.ReadInt32();
               // for each header
               for(int i = 0; i < num; i++)
               {
                  // read it back from the file
                  files.Add(new Project(br));
               }
               // The symbol file is an Int32 project count followed by that many projects, written
               // in the same order by saveData. No try covers this block, so a read failure here
               // leaves load.
               br.Close();
            } //using
              // if anything in the list
            projects = files.Count > 0 ? files.ToArray() : null;
            // if something exists, show it
            if(projects != null) 
               show_by_project();
         }//if
      }//void load()

      /// <summary>
      /// Save the .ini file
      /// </summary>
      private void save()
      {
         // open the binary writer - if you use the overwrite parameter it does not delete the file you serialize into.
         // in addition the writer just overwrites the data from the start leaving the end which is incorrect
         using(BinaryWriter bw = new BinaryWriter(
            new FileStream(iniFileName, FileMode.OpenOrCreate)))
         {
            // write all strings in a particular order
            bw.Write(inputFileName);
            // The order here must stay inputFileName, outputFileName, headDirectory, because load
            // reads them back in that order.
            bw.Write(outputFileName);
            bw.Write(headDirectory);

            bw.Close();
         } //using
      }//void save()

      /// <summary>
      /// Save the symbol data and the file map
      /// </summary>
      private void saveData()
      {
         // if it exists
         if(!string.IsNullOrEmpty(outputFileName) && projects != null)
         {
            // open the writer file.
            using(BinaryWriter bw = new BinaryWriter(
               new FileStream(outputFileName, FileMode.OpenOrCreate)))
            {
               // set the length to zero
               bw.BaseStream.SetLength(0);
               // store the number of headers stored
               bw.Write(projects.Length);
               // output all symbol trees
               for(int i = 0; i < projects.Length; i++)
                  projects[i].Write(bw);
               // The count is written before the projects because load reads exactly that many
               // entries back.
               bw.Close();
            } //using
         }//if

         // open the writer file.
         using(BinaryWriter bw = new BinaryWriter(
            new FileStream(dirMapFileName, FileMode.OpenOrCreate)))
         {
            // set the length to zero
            bw.BaseStream.SetLength(0);
            // output all symbol trees
            fPaths.Write(bw);
            bw.Close();
         } //using
      }//void saveData()


      //------------------------------------------
      // Event Handlers                            
      //------> BEGIN MANAGED CODE

      /// <summary>
      /// Program to run when the user selects the browse button
      /// </summary>
      private void buttonBrowse_Click(object sender, EventArgs e)
      {
         FolderBrowserDialog f = new FolderBrowserDialog();

         if(!string.IsNullOrEmpty(headDirectory))
            f.SelectedPath = headDirectory;

         if(f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
         {
            // remember it
            headDirectory = f.SelectedPath;
            // put it into the text box
            textBoxInputFile.Text = headDirectory;
            // The new head directory is written to the ini file at once, so it survives even if
            // Parse is never run.
            save();
         }//if
      }//void buttonBrowse_Click(object sender, EventArgs e)

      /// <summary>
      /// Program to run when the user selects save as
      /// </summary>
      private void buttonSaveAs_Click(object sender, EventArgs e)
      {
      }//void buttonSaveAs_Click(object sender, EventArgs e)

      private void buttonSave_Click(object sender, EventArgs e)
      {
         // The symbol file is always the fixed file beside the executable, whatever name load
         // read.
         outputFileName = cSymbolsFileName;
         // go save it
         saveData();
      }//void buttonSave_Click(object sender, EventArgs e)

      /// <summary>
      /// Program to run when the user selects the parse button
      /// </summary>
      private void buttonParse_Click(object sender, EventArgs e)
      {
         // use the folder shown in the text box
         headDirectory = textBoxInputFile.Text;
         // if the working directory is valid
         if(!string.IsNullOrEmpty(headDirectory))
         {
            // scan directory structure for files
            fPaths.ParseDirectory(headDirectory);
            // to collect each translation unit
            List<Project> projs = new List<Project>();
            // for each collection of process a translation unit
            foreach(FilePaths.Record r in fPaths.Items)
            {
               // create a new project for this main directory and project path set
               Project proj = new Project(r.Directory, r.MainFilePath);
               // a list of all header nodes in this project
               List<Header> hx = new List<Header>();
               // for each header file in this project
               foreach(string f in r.Files)
               {
                  // create a new header listing
                  Header hnew = new Header(proj, f);
                  // add it to the large translation unit list
                  hx.Add(hnew);
               }//foreach
                // resolve dependency all the headers
               for(int i = 0; i < 10; i++)
               {
                  // if we get out of here before 10 then this should be false
                  bool done = true;
                  // for each header file in this project that does not know all dependencies 
                  foreach(Header h in hx)
                  {
                     // Resolve is retried for up to ten passes because a header may depend on
                     // headers that only become resolved later in the same pass. A project whose
                     // headers are still unresolved after the tenth pass is never registered or
                     // added to projs, so it does not appear in any view.
                     if(!h.IsResolved)
                     {
                        // resolve with link information
                        h.Resolve(hx);
                        // if any of the headers say we're not done
                        if(!h.IsResolved)
                        {
                           done = false;
                        }//if
                     }//if
                  }//foreach
                   // if all the headers are fully resolved, we're finished
                  if(done)
                  {
                     // store the headers into the project's owner
                     proj.Register(hx);
                     // Registering only after every header reports resolved means a registered
                     // project's headers all passed Resolve against this same header list.
                     projs.Add(proj);
                     break;
                  }//if
               }//for
            }//foreach
            if(projs.Count > 0)
            {
               // sort
               projs.Sort(new ProjectSorter());
               // store the types for retrieval
               projects = projs.ToArray();
            }
            else
            {
               // An empty result is stored as null rather than an empty array, and every reader
               // checks for null.
               projects = null;
            }
            show_by_project();
         }//if
      }

      private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
      {
         // Resetting first means a right click on a header, a UID group or empty space clears the
         // earlier project choice.
         projectSelectedByContextOpening = null;
         // Cursor.Position is in screen coordinates and GetNodeAt needs client coordinates.
         Point p = treeView3.PointToClient(Cursor.Position);
         TreeNode tnode = treeView3.GetNodeAt(p);
         if(tnode != null)
            if(tnode.Tag != null)
            {
               if(tnode.Tag is Project)
                  projectSelectedByContextOpening = tnode.Tag as Project;
            }
      }

      //------------------------------------------
      //  Form Interface                           
      //------> BEGIN MANAGED CODE

      private void toolStripButton1_Click(object sender, EventArgs e)
      {
         // show duplicates
         treeView2.BeginUpdate();
         // clear the box
         treeView2.Nodes.Clear();
         // variables expand to
         TreeNode variables = new TreeNode("Defined");
         // types expand to
         TreeNode types = new TreeNode("Types");
         // miscellaneous items
         TreeNode misc = new TreeNode("Misc");
         // if the symbols exist
         if(projects != null)
         {
            // for each project
            foreach(Project p in projects)
            {
               // for each header file
               foreach(Header h in p.Headers)
               {
                  // for each symbol
                  foreach(CSymbol cs in h.Symbols)
                  {
                     // create the output node for the symbol
                     TreeNode tn = createNode(cs);
                     // determine which of the three major categories the symbol belongs
                     TreeNode tn1 = findParent(cs, variables,types,misc);
                     // get/add the parent
                     TreeNode tnParentDup = getDuplicate(cs, tn1);
                     // if something was returned
                     if(tnParentDup != null)
                        // add this symbol to that node
                        tnParentDup.Nodes.Add(tn);
                  }//foreach
               }//foreach
            }//foreach
         }
         // Every symbol name gets a node, including names found only once, so the tree lists all
         // names and a name is repeated only when it has more than one child.
         treeView2.Nodes.Add(variables);
         treeView2.Nodes.Add(types);
         treeView2.Nodes.Add(misc);

         treeView2.EndUpdate();
      }//void toolStripButton1_Click(object sender, EventArgs e)

      private TreeNode getDuplicate(CSymbol symbol, TreeNode parent)
      {
         // in the parent node, see if a duplicate exists
         foreach(TreeNode n in parent.Nodes)
            if(n.Text == symbol.VariableName)
               return n;
         // otherwise add a new instance of this child node
         TreeNode nx = new TreeNode(symbol.VariableName);
         parent.Nodes.Add(nx);
         return nx;
      }//TreeNode getDuplicate(CSymbol symbol, TreeNode parent)

      private static TreeNode findParent(CSymbol symbol, TreeNode defs, TreeNode typs, TreeNode misc)
      {
         // The checks run in order, so a type string containing both "define" and "struct" lands
         // in Defined. An enum with null Symbols is treated as a define, while an enum with an
         // empty array counts as a type.
         if(symbol.ObjectType.Contains("define"))
         {
            return defs;
         }
         else if(symbol.ObjectType.Contains("enum"))
         {
            if(symbol.Symbols == null)
               return defs;
            else
               return typs;
         }
         else if(symbol.ObjectType.Contains("struct"))
         {
            return typs;
         }
         else
         {
            return misc;
         }

      }//TreeNode findParent(CSymbol symbol)

      private static TreeNode createNode(CSymbol symbol)
      {
         return createNode(symbol,false);
      }
      private static TreeNode createNode(CSymbol symbol,bool verbose)
      {
         TreeNode tn;
         if(verbose)
            tn = new TreeNode(string.Format("{0} - {1}",symbol.ToString(), symbol.Owner.ProjectName.ToString()));
         else
            tn = new TreeNode(symbol.ToString());
         tn.Tag = symbol;
         // if something has kids
         if(symbol.Symbols != null && symbol.Symbols.Length != 0)
         {
            // for each kid
            for(int i = 0; i < symbol.Symbols.Length; i++)
            {
               // also put in the tree
               tn.Nodes.Add(createNode(symbol.Symbols[i],verbose));
            }//for
         }
         return tn;
      }//TreeNode createNode(CSymbol symbol)


      /// <summary>
      /// Show the symbols contained found per resolved project.
      /// </summary>
      private void show_by_project()
      {
         // if they exist
         if(projects != null)
         {
            // batch the controls together within the begin update call
            toolStripComboBox1.BeginUpdate();
            toolStripComboBox2.BeginUpdate();

            // empty the cotnrol
            toolStripComboBox1.Items.Clear();
            toolStripComboBox2.Items.Clear();

            // begin screen drawing
            treeView1.BeginUpdate();
            // empty the tree
            treeView1.Nodes.Clear();

            // for each input file project - this list should equal the combo boxes
            foreach(Project proj in projects)
            {
               // create the UID project indicator node
               TreeNode tn = makeProject(proj);
               // add it to the tree
               treeView1.Nodes.Add(tn);

               // also add it to the combo boxes
               toolStripComboBox1.Items.Add(proj);
               // The two compare combo boxes hold the same Project instances as projects, in the
               // same order.
               toolStripComboBox2.Items.Add(proj);
            }//foreach
             // end screen drawing
            treeView1.EndUpdate();

            // end combo updates
            toolStripComboBox1.EndUpdate();
            toolStripComboBox2.EndUpdate();

            show_by_application();
         }//if
      }//void show_by_project()

      /// <summary>
      /// Show projects by grouped application ID.
      /// </summary>
      private void show_by_application()
      {
         treeView3.BeginUpdate();
         treeView3.Nodes.Clear();

         // group the projects by application ID

         List<List<Project>> final = new List<List<Project>>();
         foreach(Project proj in projects)
         {
            List<Project> list = null;
            // Groups are kept in order of each UID's first appearance, and each new project is
            // compared against the first project of every group.
            for(int i = 0; i < final.Count;i++)
               if(final[i][0].UID.Equals(proj.UID))
               {
                  list = final[i];
                  break;
               }//if
            if(list == null)
            {
               list = new List<Project>();
               final.Add(list);
            }//if
            list.Add(proj);
         }//foreach

         foreach(List<Project> list in final)
         {
            // The group node shows the UID's ToString text, and its tag stays null. That makes a
            // right click on it clear the context-menu project.
            TreeNode tuid = new TreeNode(list[0].UID.ToString());
            foreach(Project proj in list)
            {
               // create the UID project indicator node
               TreeNode tn = makeProject(proj);
               // add it to the tree
               tuid.Nodes.Add(tn);
            }//foreach
            treeView3.Nodes.Add(tuid);
         }//foreach

         treeView3.EndUpdate();
      }//void show_by_application()

      /// <summary>
      /// A fresh node tree is built on every call because a TreeNode can belong to only one tree.
      /// treeView1 and treeView3 each need their own copy.
      /// </summary>
      private TreeNode makeProject(Project project)
      {
         // create the UID project indicator node
         TreeNode tn = new TreeNode(project.ProjectDirectory);
         tn.Tag = project;
         // for each header file in this project
         foreach(Header h in project.Headers)
         {
            // create the project node
            TreeNode hnew = new TreeNode(h.Name);
            hnew.Tag = h;

            // variables expand to
            TreeNode variables = new TreeNode("Defined");
            // types expand to
            TreeNode types = new TreeNode("Types");
            // miscellaneous items
            TreeNode misc = new TreeNode("Misc");


            // for each symbol in this project
            foreach(CSymbol cs in h.Symbols)
            {
               // create a node
               TreeNode tn1 = createNode(cs);
               // determine which of the three major categories the symbol belongs
               TreeNode tn2 = findParent(cs, variables, types, misc);
               // get/add the parent
               tn2.Nodes.Add(tn1);
            }//foreach


            // Categories with no symbols are left out, so a header may show only one or two of the
            // three groups.
            if(variables.Nodes.Count > 0)
               hnew.Nodes.Add(variables);
            if(types.Nodes.Count > 0)
               hnew.Nodes.Add(types);
            if(misc.Nodes.Count > 0)
               hnew.Nodes.Add(misc);

            tn.Nodes.Add(hnew);
         }//foreach
         return tn;
      }//TreeNode makeProject(Project project)

      /// <summary>
      /// NodeMouseClick also fires when the clicked node is already selected, which AfterSelect
      /// does not, so both events are handled.
      /// </summary>
      private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
      {
         // show the property
         propertyGrid1.SelectedObject = e.Node.Tag;
      }//void treeView_NodeMouseClick(object sender,TreeNodeMouseClickEventArgs e)

      private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
      {
         // show the property
         propertyGrid1.SelectedObject = e.Node.Tag;
      }//void treeView_AfterSelect(object sender, TreeViewEventArgs e)

      private void toolStripButton3_Click(object sender, EventArgs e)
      {
         if(toolStripComboBox1.SelectedItem != null && toolStripComboBox2.SelectedItem != null)
         { // they are non-null so continue
            Project p1 = toolStripComboBox1.SelectedItem as Project;
            Project p2 = toolStripComboBox2.SelectedItem as Project;
            // This is a reference comparison. Choosing the same project in both boxes does
            // nothing.
            if(p1 != p2)
            { // they are different continue

               treeViewDiff.BeginUpdate();
               // clear the box
               treeViewDiff.Nodes.Clear();

               // the same header and same symbol structure
               TreeNode matches = new TreeNode("Complete Match");
               // the same header file but different sub-structure
               TreeNode differences = new TreeNode("Differences");
               // these are completely missing
               TreeNode missing = new TreeNode("Symbol Missing");
               // the symbol types differ
               TreeNode ambigous = new TreeNode("Ambiguous");

               // for each header file in project 1
               foreach(Header h1 in p1.Headers)
               {
                  // for each symbol
                  foreach(CSymbol cs in h1.Symbols)
                  {
                     // search for the equivalent symbol in the second project
                     CSymbol cs2 = p2.SearchVariableName(cs.VariableName);
                     // if the project's dont have the variable
                     if(cs2 == null)
                        missing.Nodes.Add(createNode(cs));
                     else
                     {// determine if they are the same
                        // The difference is computed for every found pair, but it is used only
                        // when the types match and at least one side has children. Two childless
                        // symbols of the same type count as a complete match whatever it returns.
                        string[] diff = cs.Difference(cs2);
                        // get the verbose section
                        TreeNode tns = new TreeNode(cs.VariableName);
                        // add all the structures
                        tns.Nodes.Add(createNode(cs, true));
                        tns.Nodes.Add(createNode(cs2, true));
                        // if the types are different/ambigious
                        if(cs2.ObjectType != cs.ObjectType)
                        {// not same types
                           ambigous.Nodes.Add(tns);
                        }
                        else
                        {// not ambigous
                           if(cs.ChildCount == 0 && cs2.ChildCount == 0)
                           {// no kids
                              matches.Nodes.Add(tns);
                           }
                           else
                           {// has kids, see what the difference is

                              if(diff == null || diff.Length == 0)
                              {// the same
                                 matches.Nodes.Add(tns);

                              }//if
                              else
                              {// different, save the sub-structure
                                 TreeNode tnn = new TreeNode("List");
                                 for(int i = 0; i < diff.Length; i++)
                                    tnn.Nodes.Add(diff[i]);
                                 tns.Nodes.Add(tnn);
                                 differences.Nodes.Add(tns);
                              }//else

                           }//else
                        }
                     }//else
                  }//foreach
               }//foreach
                // add only the header files with something interesting
               if(matches.Nodes.Count > 0)
                  treeViewDiff.Nodes.Add(matches);
               if(differences.Nodes.Count > 0)
                  treeViewDiff.Nodes.Add(differences);
               if(missing.Nodes.Count > 0)
                  treeViewDiff.Nodes.Add(missing);
               if(ambigous.Nodes.Count > 0)
                  treeViewDiff.Nodes.Add(ambigous);


               // end treeview work
               treeViewDiff.EndUpdate();

            }//if
         }//if
      }//void toolStripButton3_Click(object sender, EventArgs e)

      private void toStructuresToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // if an archive already exists, and the user selects a new project
         if(currentArchive != null)
         {// something selected, but not necessarily loaded
            // By this point the Opening handler has already set projectSelectedByContextOpening to
            // the newly clicked project, or to null. The current archive is tested against that
            // project, and if it does not match, the archive is saved and cleared before the
            // symbols change.
            if(!isArchvieCompatibleWithCurrentProject(currentArchive))
            {// no project was found
             // save the old archive, that is no longer compatitle
               currentArchive.Save();
               // set the archive to the new project
               presentArchiveToUser(null);
            }//if
         }//if
          // change the symbols to object list
         presentProjectToUser();
      }//void toStructuresToolStripMenuItem_Click(object sender, EventArgs e)

      private void toolStripComboBoxObjects_SelectedIndexChanged(object sender, EventArgs e)
      {
         if(toolStripComboBoxObjects.SelectedItem != null)
         {
            // show in the property grid view
            propertyGrid1.SelectedObject = toolStripComboBoxObjects.SelectedItem;

            // if it is a c symbol
            if(toolStripComboBoxObjects.SelectedItem is CSymbol)
            {// symbol
             // show the data type in the tree
               CSymbol cs = toolStripComboBoxObjects.SelectedItem as CSymbol;
               // Only symbols refresh treeView4. Selecting the project entry leaves the previous
               // tree in place.
               TreeNode tn = createNode(cs, true);
               treeView4.BeginUpdate();
               treeView4.Nodes.Clear();
               treeView4.Nodes.Add(tn);
               treeView4.EndUpdate();
            }//if
         }//if
      }//void toolStripComboBoxObjects_SelectedIndexChanged(object sender, EventArgs e)

      private void buttonClearTypes_Click(object sender, EventArgs e)
      {
         if(propertyGrid1.SelectedObject is CSymbol)
            clearStringOption(propertyGrid1.SelectedObject as CSymbol, 1);
      }//void buttonClearTypes_Click(object sender, EventArgs e)

      private void buttonCreateTypeDefaults_Click(object sender, EventArgs e)
      {
         if(propertyGrid1.SelectedObject is CSymbol)
            defaultType(propertyGrid1.SelectedObject as CSymbol);
      }//void buttonCreateTypeDefaults_Click(object sender, EventArgs e)

      private void defaultType(CSymbol symbol)
      {
         // set the options for the device type
         Utilities.TranslateSymbolToDeviceType(symbol);
         // if there are children
         if(symbol.ChildCount > 0)
         {
            foreach(CSymbol cs in symbol.Children)
            {// recurse
               // The parent is translated before its children, depth first.
               defaultType(cs);
            }//fore
         }
      }//void defaultType(CSymbol symbol)

      private void clearStringOption(CSymbol symbol, int optionIndex)
      {
         symbol.SetStringOption(null, optionIndex);
         // if there are children
         if(symbol.ChildCount > 0)
         {
            foreach(CSymbol cs in symbol.Children)
            {// recurse
               clearStringOption(cs, optionIndex);
            }//fore
         }
      }//void clearStringOption(CSymbol symbol, int optionIndex)

      private void toolStripButtonGenSection_Click(object sender, EventArgs e)
      {
         if(propertyGrid1.SelectedObject is CSymbol)
         {// try to produce a portion
            List<string> list = new List<string>();
            // The generated text replaces the editor contents and is not added to any archive
            // until Save or Save As.
            ObjectToClass.Create(propertyGrid1.SelectedObject as CSymbol, list);
            // show in the window
            richTextBox1.Lines = list.ToArray();
         }
         else if(propertyGrid1.SelectedObject is Project)
         {// try to produce a portion
            List<string> list = new List<string>();
            ObjectToClass.Create(propertyGrid1.SelectedObject as Project, list);
            // show in the window
            richTextBox1.Lines = list.ToArray();
         }
      }//void toolStripButtonGenSection_Click(object sender, EventArgs e)

      /// <summary>
      /// Change the second tab into object generation
      /// </summary>
      private void presentProjectToUser(Project prj)
      {
         projectSelectedByContextOpening = prj;
         presentProjectToUser();
      }
      private void presentProjectToUser()
      {
         // if this is not null, use it to see
         if(projectSelectedByContextOpening != null)
         {
            toolStripComboBoxObjects.BeginUpdate();
            // remove old
            toolStripComboBoxObjects.Items.Clear();
            // add the project
            toolStripComboBoxObjects.Items.Add(projectSelectedByContextOpening);
            // add all the children into this structure
            foreach(Header h in projectSelectedByContextOpening.Headers)
            {// for each symbol
               foreach(CSymbol cs in h.Symbols)
               {// add the object if it is not a define/variable
                  // Only symbols with children are listed, which leaves out defines and plain
                  // variables. Index 0 is always the project itself.
                  if(cs.ChildCount > 0)
                     toolStripComboBoxObjects.Items.Add(cs);
               }//foreach
            }//foreach

            toolStripComboBoxObjects.EndUpdate();
         }//if
      }//void presentProjectToUser()

      //------------------------------------------
      // Archiving                                 
      //------> BEGIN MANAGED CODE
      private void buttonArchiveSet_Click(object sender, EventArgs e)
      {
         // get the save file name
         OpenFileDialog ofd = new OpenFileDialog();
         ofd.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", 
                                       "Archive",
                                       ".arch");
         ofd.FilterIndex = 1;
         ofd.RestoreDirectory = false;
         ofd.AddExtension = true;
         ofd.CheckFileExists = true;
         if(ofd.ShowDialog() == DialogResult.OK)
         {// create a new archive to load the file
            Archive newArch = new Archive(ofd.FileName);
            // check to see if the project matches
            if(projectSelectedByContextOpening == null)
            {// not selected project, select the matching project
               // find the correct project in the list
               presentProjectToUser(findProject(newArch));
               // load the archive based on the selected project
               presentArchiveToUser(newArch);
            }//if
            else
            {// project was selected
             // if it is not compatible
               if(!isArchvieCompatibleWithCurrentProject(newArch))
               {// can't set the project directly, create a pop-up to allow the user to update the project
                  // Cancelling keeps both the current project and the current archive. The archive
                  // just opened is discarded.
                  if(MessageBox.Show("Current project is not compatible with selected archive. Change project?", 
                                     "Project/Archive incompatibility",
                                     MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                  {
                     // select the archive project changing the symbols to match the archive
                     presentProjectToUser(findProject(newArch));
                     presentArchiveToUser(newArch);
                  }//if

               }//if
               else
               {// simply present the archive
                  presentArchiveToUser(newArch);
               }//else
            }//else
         }//if
      }//void buttonArchiveSet_Click(object sender, EventArgs e)

      private void buttonArchiveDelete_Click(object sender, EventArgs e)
      {
         // save the current box
         if(currentArchive != null)
         {
            if(comboBoxClassEditSelect.SelectedIndex >= 0)
            {
               Archive.Record cls = comboBoxClassEditSelect.SelectedItem as Archive.Record;
               if(cls != null)
               {// remove the old item
                  // This removes the record only from the archive in memory. The file keeps it
                  // until the next Save.
                  currentArchive.Remove(cls);
                  comboBoxClassEditSelect.Items.Remove(cls);
                  comboBoxClassEditSelect.SelectedText = null;
                  comboBoxClassEditSelect.SelectedIndex = -1;
                  richTextBox1.Clear();
               }
            }
         }
      }//void buttonArchiveDelete_Click(object sender, EventArgs e)

      private void buttonArchiveSave_Click(object sender, EventArgs e)
      {
         // With no archive open there is no file to save to, so Save falls through to Save As.
         if(currentArchive == null)
            // force the user to save an archive
            buttonArchiveSaveAs_Click(null, null);
         else
         {// send the current editor section to the
            // An empty editor writes nothing, and the file on disk is left unchanged.
            if(sendCurrentRichTextboxLinesToArchive())
               // save to disk
               currentArchive.Save();
         }
      }//void buttonArchiveSave_Click(object sender, EventArgs e)

      /// <summary>
      /// clone the click of save as
      /// </summary>
      private void buttonArchiveSaveAs_Click(object sender, EventArgs e)
      {
         // there must be a reference to a project to save an archive
         // get the save file name
         if((currentArchive == null) && (projectSelectedByContextOpening == null))
         {
            MessageBox.Show("Need project references to create an archive", 
                            "Cannot save empty archive without a loaded project",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
         }//if
         else
         {
            // ask for a file name
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*",
                                       "Archive",
                                       ".arch");
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = false;
            sfd.AddExtension = true;
            sfd.CheckFileExists = false;
            sfd.OverwritePrompt = true;
            if(sfd.ShowDialog() == DialogResult.OK)
            {// the archive was not loaded
               if(currentArchive == null)
                  // create an archive with the file set and new project information
                  currentArchive = new Archive(sfd.FileName, projectSelectedByContextOpening.UID, projectSelectedByContextOpening.Version);
               else// renaming an archive
                  currentArchive.FileName = sfd.FileName;

               bool success = sendCurrentRichTextboxLinesToArchive();
               currentArchive.Save();
               presentArchiveToUser(currentArchive);
            }//if
         }
      }//void buttonArchiveSaveAs_Click(object sender, EventArgs e)

      private void comboBoxClassEditSelect_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Selection changes made while an archive is being presented are ignored, so the rebuild
         // does not overwrite the editor.
         if(!isLoadingArchive)
         {
            if(comboBoxClassEditSelect.SelectedIndex >= 0)
            {
               // show this in the rich text box
               Archive.Record rec = comboBoxClassEditSelect.SelectedItem as Archive.Record;
               if(rec != null)
                  richTextBox1.Lines = rec.Lines;
            }//if
         }//if
      }//void comboBoxClassEditSelect_SelectedIndexChanged(object sender, EventArgs e)

      /// <summary>
      /// Send the current lines to the archive - either updating or adding - then move the selected index accordingly as well as modifying the combo box
      /// </summary>
      private bool sendCurrentRichTextboxLinesToArchive()
      {
         // get the words - if there is nothing in it don't save it
         string[] lines = richTextBox1.Lines;
         // see if there is something to do
         if(lines != null && lines.Length != 0)
         {// see if the class exists
            // Records are keyed by the class name taken from the text. Changing that name in the
            // editor and saving adds a second record instead of renaming the old one.
            string nameOfClass = Archive.Record.GetClassName(lines);
            Archive.Record cls = currentArchive[nameOfClass];
            if(cls == null)
            {// add it to the list
               cls = new Archive.Record(lines);
               currentArchive.Add(cls);
               comboBoxClassEditSelect.Items.Add(cls);
               // Selecting the new entry raises SelectedIndexChanged, which loads the same lines
               // back into the editor.
               comboBoxClassEditSelect.SelectedIndex = comboBoxClassEditSelect.Items.Count - 1;
            }
            else
            {// update the item
               cls.Lines = lines;
            }//else
             // success
            return true;
         }//if
            // fail
         return false;
      }//bool sendCurrentRichTextboxLinesToArchive()

      /// <summary>
      /// Take the current archive, and place it on the screen.  Set to null to clear the screen.
      /// </summary>
      private void presentArchiveToUser(Archive archive)
      {
         // A null archive also clears the editor. A non-null archive leaves the editor text as it
         // was.
         currentArchive = archive;
         // The flag stays set while the combo is cleared and refilled, so the handler ignores the
         // selection events raised by that rebuild.
         isLoadingArchive = true;
         comboBoxClassEditSelect.BeginUpdate();
         // clear the old data
         comboBoxClassEditSelect.Items.Clear();
         // set path
         textBoxArchivePath.Text = currentArchive != null ? currentArchive.FileName : null;
         if(currentArchive != null)
         {// set path
            textBoxArchivePath.Text = currentArchive.FileName;
            // reset the lines
            for(int i = 0; i < currentArchive.Count; i++)
               comboBoxClassEditSelect.Items.Add(currentArchive[i]);
         }//if
         else
            richTextBox1.Clear();
         comboBoxClassEditSelect.EndUpdate();
         isLoadingArchive = false;
      }//void presentArchiveToUser(Archive archive)

      private bool isArchvieCompatibleWithCurrentProject(Archive arch)
      {
         if(projectSelectedByContextOpening != null && arch != null)
            return arch.ApplicationID == projectSelectedByContextOpening.UID && arch.Revision == projectSelectedByContextOpening.Version;
         else
            return false;
      }//bool isArchvieCompatibleWithCurrentProject()

      /// <summary>
      /// Find the project that matches
      /// </summary>
      private Project findProject(Archive archive)
      {
         // Returns the first project whose UID and Version both equal the archive's, or null when
         // none match or nothing has been parsed.
         if(projects != null)
            foreach(Project p in projects)
               if(p.UID == archive.ApplicationID)
                  if(p.Version == archive.Revision)
                     return p;
         return null;
      }//Project findProject(Archive)

      private void buttonToClipboard_Click(object sender, EventArgs e)
      {
         // send to the clipboard
         if(richTextBox1.Lines != null && richTextBox1.Lines.Length != 0)
         {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // put it into a format where the output will look the same when pasting
            for(int i = 0; i < richTextBox1.Lines.Length; i++)
               sb.AppendLine(richTextBox1.Lines[i]);
            // set the text
            Clipboard.Clear();
            // The length check keeps SetText from receiving an empty string, which it rejects.
            Clipboard.SetText(sb.ToString());
         }//if
      }//void buttonToClipboard_Click(object sender, EventArgs e)

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Docking follows the add order. panel1, added last, docks at the top first, and
      /// tabControl1, added first, fills what remains. In tabPage1 the tree is added before the
      /// list view, so it sits above it.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectParser));
         textBoxInputFile = new TextBox();
         buttonBrowse = new Button();
         panel1 = new Panel();
         buttonSave = new Button();
         buttonToClipboard = new Button();
         buttonParse = new Button();
         contextMenuStrip1 = new ContextMenuStrip(components);
         toObjectToolStripMenuItem = new ToolStripMenuItem();
         splitter1 = new Splitter();
         propertyGrid1 = new PropertyGrid();
         tabControl1 = new TabControl();
         tabPage1 = new TabPage();
         treeView1 = new TreeView();
         listView1 = new ListView();
         tabPage3 = new TabPage();
         treeView3 = new TreeView();
         tabPage2 = new TabPage();
         treeView2 = new TreeView();
         toolStrip1 = new ToolStrip();
         toolStripButton1 = new ToolStripButton();
         tabPage5 = new TabPage();
         treeViewDiff = new TreeView();
         toolStrip3 = new ToolStrip();
         toolStripComboBox1 = new ToolStripComboBox();
         toolStripComboBox2 = new ToolStripComboBox();
         toolStripButton3 = new ToolStripButton();
         tabPage4 = new TabPage();
         richTextBox1 = new RichTextBox();
         panel3 = new Panel();
         buttonArchiveDelete = new Button();
         buttonArchiveSave = new Button();
         comboBoxClassEditSelect = new ComboBox();
         buttonArchiveSet = new Button();
         textBoxArchivePath = new TextBox();
         splitter2 = new Splitter();
         treeView4 = new TreeView();
         panel2 = new Panel();
         buttonClearTypes = new Button();
         buttonCreateTypeDefaults = new Button();
         toolStrip2 = new ToolStrip();
         toolStripLabel1 = new ToolStripLabel();
         toolStripComboBoxObjects = new ToolStripComboBox();
         toolStripButtonGenSection = new ToolStripButton();
         buttonArchiveSaveAs = new Button();
         panel1.SuspendLayout();
         contextMenuStrip1.SuspendLayout();
         tabControl1.SuspendLayout();
         tabPage1.SuspendLayout();
         tabPage3.SuspendLayout();
         tabPage2.SuspendLayout();
         toolStrip1.SuspendLayout();
         tabPage5.SuspendLayout();
         toolStrip3.SuspendLayout();
         tabPage4.SuspendLayout();
         panel3.SuspendLayout();
         panel2.SuspendLayout();
         toolStrip2.SuspendLayout();
         this.SuspendLayout();
         // 
         // textBoxInputFile
         // 
         textBoxInputFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         textBoxInputFile.Location = new Point(83, 3);
         textBoxInputFile.Name = "textBoxInputFile";
         textBoxInputFile.Size = new Size(863, 20);
         textBoxInputFile.TabIndex = 0;
         // 
         // buttonBrowse
         // 
         buttonBrowse.Location = new Point(3, 3);
         buttonBrowse.Name = "buttonBrowse";
         buttonBrowse.Size = new Size(75, 23);
         buttonBrowse.TabIndex = 1;
         buttonBrowse.Text = "Browse...";
         buttonBrowse.UseVisualStyleBackColor = true;
         buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
         // 
         // panel1
         // 
         panel1.Controls.Add(buttonSave);
         panel1.Controls.Add(buttonParse);
         panel1.Controls.Add(textBoxInputFile);
         panel1.Controls.Add(buttonBrowse);
         panel1.Dock = DockStyle.Top;
         panel1.Location = new Point(0, 0);
         panel1.Name = "panel1";
         panel1.Size = new Size(950, 56);
         panel1.TabIndex = 2;
         // 
         // buttonSave
         // 
         buttonSave.Location = new Point(174, 28);
         buttonSave.Name = "buttonSave";
         buttonSave.Size = new Size(75, 23);
         buttonSave.TabIndex = 0;
         buttonSave.Text = "Save";
         buttonSave.UseVisualStyleBackColor = true;
         buttonSave.Click += new EventHandler(buttonSave_Click);
         // 
         // buttonToClipboard
         // 
         buttonToClipboard.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         buttonToClipboard.Location = new Point(525, 23);
         buttonToClipboard.Name = "buttonToClipboard";
         buttonToClipboard.Size = new Size(89, 23);
         buttonToClipboard.TabIndex = 3;
         buttonToClipboard.Text = "To Clipboard";
         buttonToClipboard.UseVisualStyleBackColor = true;
         buttonToClipboard.Click += new EventHandler(buttonToClipboard_Click);
         // 
         // buttonParse
         // 
         buttonParse.Location = new Point(3, 28);
         buttonParse.Name = "buttonParse";
         buttonParse.Size = new Size(153, 23);
         buttonParse.TabIndex = 2;
         buttonParse.Text = "Parse";
         buttonParse.UseVisualStyleBackColor = true;
         buttonParse.Click += new EventHandler(buttonParse_Click);
         // 
         // contextMenuStrip1
         // 
         contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toObjectToolStripMenuItem });
         contextMenuStrip1.Name = "contextMenuStrip1";
         contextMenuStrip1.Size = new Size(161, 26);
         contextMenuStrip1.Opening += new CancelEventHandler(contextMenuStrip1_Opening);
         // 
         // toObjectToolStripMenuItem
         // 
         toObjectToolStripMenuItem.Name = "toObjectToolStripMenuItem";
         toObjectToolStripMenuItem.Size = new Size(160, 22);
         toObjectToolStripMenuItem.Text = "To Structure List";
         toObjectToolStripMenuItem.Click += new EventHandler(toStructuresToolStripMenuItem_Click);
         // 
         // splitter1
         // 
         splitter1.Dock = DockStyle.Right;
         splitter1.Location = new Point(625, 56);
         splitter1.Name = "splitter1";
         splitter1.Size = new Size(3, 1022);
         splitter1.TabIndex = 5;
         splitter1.TabStop = false;
         // 
         // propertyGrid1
         // 
         propertyGrid1.Dock = DockStyle.Right;
         propertyGrid1.Location = new Point(628, 56);
         propertyGrid1.Name = "propertyGrid1";
         propertyGrid1.Size = new Size(322, 1022);
         propertyGrid1.TabIndex = 6;
         // 
         // tabControl1
         // 
         tabControl1.Controls.Add(tabPage1);
         tabControl1.Controls.Add(tabPage3);
         tabControl1.Controls.Add(tabPage2);
         tabControl1.Controls.Add(tabPage5);
         tabControl1.Controls.Add(tabPage4);
         tabControl1.Dock = DockStyle.Fill;
         tabControl1.Location = new Point(0, 56);
         tabControl1.Name = "tabControl1";
         tabControl1.SelectedIndex = 0;
         tabControl1.Size = new Size(625, 1022);
         tabControl1.TabIndex = 7;
         // 
         // tabPage1
         // 
         tabPage1.Controls.Add(treeView1);
         tabPage1.Controls.Add(listView1);
         tabPage1.Location = new Point(4, 22);
         tabPage1.Name = "tabPage1";
         tabPage1.Padding = new Padding(3);
         tabPage1.Size = new Size(617, 996);
         tabPage1.TabIndex = 0;
         tabPage1.Text = "All";
         tabPage1.UseVisualStyleBackColor = true;
         // 
         // treeView1
         // 
         treeView1.Dock = DockStyle.Fill;
         treeView1.Location = new Point(3, 3);
         treeView1.Name = "treeView1";
         treeView1.Size = new Size(611, 990);
         treeView1.TabIndex = 1;
         treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
         // 
         // listView1
         // 
         listView1.Dock = DockStyle.Fill;
         listView1.Location = new Point(3, 3);
         listView1.Name = "listView1";
         listView1.Size = new Size(611, 990);
         listView1.TabIndex = 0;
         listView1.UseCompatibleStateImageBehavior = false;
         // 
         // tabPage3
         // 
         tabPage3.Controls.Add(treeView3);
         tabPage3.Location = new Point(4, 22);
         tabPage3.Name = "tabPage3";
         tabPage3.Size = new Size(617, 996);
         tabPage3.TabIndex = 2;
         tabPage3.Text = "By Application";
         tabPage3.UseVisualStyleBackColor = true;
         // 
         // treeView3
         // 
         treeView3.ContextMenuStrip = contextMenuStrip1;
         treeView3.Dock = DockStyle.Fill;
         treeView3.Location = new Point(0, 0);
         treeView3.Name = "treeView3";
         treeView3.Size = new Size(617, 996);
         treeView3.TabIndex = 0;
         treeView3.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
         treeView3.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
         // 
         // tabPage2
         // 
         tabPage2.Controls.Add(treeView2);
         tabPage2.Controls.Add(toolStrip1);
         tabPage2.Location = new Point(4, 22);
         tabPage2.Name = "tabPage2";
         tabPage2.Padding = new Padding(3);
         tabPage2.Size = new Size(617, 996);
         tabPage2.TabIndex = 1;
         tabPage2.Text = "Matches";
         tabPage2.UseVisualStyleBackColor = true;
         // 
         // treeView2
         // 
         treeView2.Dock = DockStyle.Fill;
         treeView2.Location = new Point(3, 28);
         treeView2.Name = "treeView2";
         treeView2.Size = new Size(611, 965);
         treeView2.TabIndex = 1;
         // 
         // toolStrip1
         // 
         toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
         toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton1 });
         toolStrip1.Location = new Point(3, 3);
         toolStrip1.Name = "toolStrip1";
         toolStrip1.Size = new Size(611, 25);
         toolStrip1.TabIndex = 0;
         toolStrip1.Text = "toolStrip1";
         // 
         // toolStripButton1
         // 
         toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
         toolStripButton1.Image = (Image)resources.GetObject("toolStripButton1.Image");
         toolStripButton1.ImageTransparentColor = Color.Magenta;
         toolStripButton1.Name = "toolStripButton1";
         toolStripButton1.Size = new Size(71, 22);
         toolStripButton1.Text = "Find Match";
         toolStripButton1.Click += new EventHandler(toolStripButton1_Click);
         // 
         // tabPage5
         // 
         tabPage5.Controls.Add(treeViewDiff);
         tabPage5.Controls.Add(toolStrip3);
         tabPage5.Location = new Point(4, 22);
         tabPage5.Name = "tabPage5";
         tabPage5.Size = new Size(617, 996);
         tabPage5.TabIndex = 4;
         tabPage5.Text = "Difference";
         tabPage5.UseVisualStyleBackColor = true;
         // 
         // treeViewDiff
         // 
         treeViewDiff.Dock = DockStyle.Fill;
         treeViewDiff.Location = new Point(0, 25);
         treeViewDiff.Name = "treeViewDiff";
         treeViewDiff.Size = new Size(617, 971);
         treeViewDiff.TabIndex = 1;
         treeViewDiff.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
         // 
         // toolStrip3
         // 
         toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
         toolStrip3.Items.AddRange(new ToolStripItem[] { toolStripComboBox1, toolStripComboBox2, toolStripButton3 });
         toolStrip3.Location = new Point(0, 0);
         toolStrip3.Name = "toolStrip3";
         toolStrip3.Size = new Size(617, 25);
         toolStrip3.TabIndex = 0;
         toolStrip3.Text = "toolStrip3";
         // 
         // toolStripComboBox1
         // 
         toolStripComboBox1.AutoSize = false;
         toolStripComboBox1.Name = "toolStripComboBox1";
         toolStripComboBox1.Size = new Size(250, 23);
         // 
         // toolStripComboBox2
         // 
         toolStripComboBox2.Name = "toolStripComboBox2";
         toolStripComboBox2.Size = new Size(250, 25);
         // 
         // toolStripButton3
         // 
         toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Text;
         toolStripButton3.Image = (Image)resources.GetObject("toolStripButton3.Image");
         toolStripButton3.ImageTransparentColor = Color.Magenta;
         toolStripButton3.Name = "toolStripButton3";
         toolStripButton3.Size = new Size(60, 22);
         toolStripButton3.Text = "Compare";
         toolStripButton3.Click += new EventHandler(toolStripButton3_Click);
         // 
         // tabPage4
         // 
         tabPage4.Controls.Add(richTextBox1);
         tabPage4.Controls.Add(panel3);
         tabPage4.Controls.Add(splitter2);
         tabPage4.Controls.Add(treeView4);
         tabPage4.Controls.Add(panel2);
         tabPage4.Controls.Add(toolStrip2);
         tabPage4.Location = new Point(4, 22);
         tabPage4.Name = "tabPage4";
         tabPage4.Size = new Size(617, 996);
         tabPage4.TabIndex = 3;
         tabPage4.Text = "Object Creation";
         tabPage4.UseVisualStyleBackColor = true;
         // 
         // richTextBox1
         // 
         richTextBox1.BackColor = Color.Black;
         richTextBox1.DetectUrls = false;
         richTextBox1.Dock = DockStyle.Fill;
         richTextBox1.EnableAutoDragDrop = true;
         richTextBox1.ForeColor = Color.Yellow;
         richTextBox1.Location = new Point(0, 258);
         richTextBox1.Name = "richTextBox1";
         richTextBox1.ShortcutsEnabled = false;
         richTextBox1.Size = new Size(617, 738);
         richTextBox1.TabIndex = 4;
         richTextBox1.Text = "";
         richTextBox1.WordWrap = false;
         // 
         // panel3
         // 
         panel3.BackColor = SystemColors.ControlLight;
         panel3.Controls.Add(buttonArchiveSaveAs);
         panel3.Controls.Add(buttonToClipboard);
         panel3.Controls.Add(buttonArchiveDelete);
         panel3.Controls.Add(buttonArchiveSave);
         panel3.Controls.Add(comboBoxClassEditSelect);
         panel3.Controls.Add(buttonArchiveSet);
         panel3.Controls.Add(textBoxArchivePath);
         panel3.Dock = DockStyle.Top;
         panel3.Location = new Point(0, 209);
         panel3.Name = "panel3";
         panel3.Size = new Size(617, 49);
         panel3.TabIndex = 5;
         // 
         // buttonArchiveDelete
         // 
         buttonArchiveDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         buttonArchiveDelete.Location = new Point(444, 23);
         buttonArchiveDelete.Name = "buttonArchiveDelete";
         buttonArchiveDelete.Size = new Size(75, 23);
         buttonArchiveDelete.TabIndex = 4;
         buttonArchiveDelete.Text = "Delete";
         buttonArchiveDelete.UseVisualStyleBackColor = true;
         buttonArchiveDelete.Click += new EventHandler(buttonArchiveDelete_Click);
         // 
         // buttonArchiveSave
         // 
         buttonArchiveSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         buttonArchiveSave.Location = new Point(267, 23);
         buttonArchiveSave.Name = "buttonArchiveSave";
         buttonArchiveSave.Size = new Size(75, 23);
         buttonArchiveSave.TabIndex = 3;
         buttonArchiveSave.Text = "Save";
         buttonArchiveSave.UseVisualStyleBackColor = true;
         buttonArchiveSave.Click += new EventHandler(buttonArchiveSave_Click);
         // 
         // comboBoxClassEditSelect
         // 
         comboBoxClassEditSelect.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         comboBoxClassEditSelect.FormattingEnabled = true;
         comboBoxClassEditSelect.Location = new Point(3, 24);
         comboBoxClassEditSelect.Name = "comboBoxClassEditSelect";
         comboBoxClassEditSelect.Size = new Size(258, 21);
         comboBoxClassEditSelect.TabIndex = 2;
         comboBoxClassEditSelect.SelectedIndexChanged += new EventHandler(comboBoxClassEditSelect_SelectedIndexChanged);
         // 
         // buttonArchiveSet
         // 
         buttonArchiveSet.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         buttonArchiveSet.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         buttonArchiveSet.Location = new Point(579, 2);
         buttonArchiveSet.Name = "buttonArchiveSet";
         buttonArchiveSet.Size = new Size(34, 20);
         buttonArchiveSet.TabIndex = 1;
         buttonArchiveSet.Text = "...";
         buttonArchiveSet.UseVisualStyleBackColor = true;
         buttonArchiveSet.Click += new EventHandler(buttonArchiveSet_Click);
         // 
         // textBoxArchivePath
         // 
         textBoxArchivePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         textBoxArchivePath.Location = new Point(3, 2);
         textBoxArchivePath.Name = "textBoxArchivePath";
         textBoxArchivePath.ReadOnly = true;
         textBoxArchivePath.Size = new Size(572, 20);
         textBoxArchivePath.TabIndex = 0;
         // 
         // splitter2
         // 
         splitter2.Dock = DockStyle.Top;
         splitter2.Location = new Point(0, 206);
         splitter2.Name = "splitter2";
         splitter2.Size = new Size(617, 3);
         splitter2.TabIndex = 3;
         splitter2.TabStop = false;
         // 
         // treeView4
         // 
         treeView4.Dock = DockStyle.Top;
         treeView4.Location = new Point(0, 81);
         treeView4.Name = "treeView4";
         treeView4.Size = new Size(617, 125);
         treeView4.TabIndex = 2;
         treeView4.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
         treeView4.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
         // 
         // panel2
         // 
         panel2.BackColor = SystemColors.ControlLight;
         panel2.Controls.Add(buttonClearTypes);
         panel2.Controls.Add(buttonCreateTypeDefaults);
         panel2.Dock = DockStyle.Top;
         panel2.Location = new Point(0, 25);
         panel2.Name = "panel2";
         panel2.Size = new Size(617, 56);
         panel2.TabIndex = 1;
         // 
         // buttonClearTypes
         // 
         buttonClearTypes.Location = new Point(3, 3);
         buttonClearTypes.Name = "buttonClearTypes";
         buttonClearTypes.Size = new Size(122, 23);
         buttonClearTypes.TabIndex = 1;
         buttonClearTypes.Text = "Clear Types";
         buttonClearTypes.UseVisualStyleBackColor = true;
         buttonClearTypes.Click += new EventHandler(buttonClearTypes_Click);
         // 
         // buttonCreateTypeDefaults
         // 
         buttonCreateTypeDefaults.Location = new Point(3, 29);
         buttonCreateTypeDefaults.Name = "buttonCreateTypeDefaults";
         buttonCreateTypeDefaults.Size = new Size(122, 23);
         buttonCreateTypeDefaults.TabIndex = 0;
         buttonCreateTypeDefaults.Text = "Default Types";
         buttonCreateTypeDefaults.UseVisualStyleBackColor = true;
         buttonCreateTypeDefaults.Click += new EventHandler(buttonCreateTypeDefaults_Click);
         // 
         // toolStrip2
         // 
         toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
         toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripLabel1, toolStripComboBoxObjects, toolStripButtonGenSection });
         toolStrip2.Location = new Point(0, 0);
         toolStrip2.Name = "toolStrip2";
         toolStrip2.Size = new Size(617, 25);
         toolStrip2.TabIndex = 0;
         toolStrip2.Text = "toolStrip2";
         // 
         // toolStripLabel1
         // 
         toolStripLabel1.Name = "toolStripLabel1";
         toolStripLabel1.Size = new Size(169, 22);
         toolStripLabel1.Text = "To populate, right click project";
         // 
         // toolStripComboBoxObjects
         // 
         toolStripComboBoxObjects.AutoSize = false;
         toolStripComboBoxObjects.Name = "toolStripComboBoxObjects";
         toolStripComboBoxObjects.Size = new Size(250, 23);
         toolStripComboBoxObjects.SelectedIndexChanged += new EventHandler(toolStripComboBoxObjects_SelectedIndexChanged);
         // 
         // toolStripButtonGenSection
         // 
         toolStripButtonGenSection.DisplayStyle = ToolStripItemDisplayStyle.Text;
         toolStripButtonGenSection.Image = (Image)resources.GetObject("toolStripButtonGenSection.Image");
         toolStripButtonGenSection.ImageTransparentColor = Color.Magenta;
         toolStripButtonGenSection.Name = "toolStripButtonGenSection";
         toolStripButtonGenSection.Size = new Size(88, 22);
         toolStripButtonGenSection.Text = "Generate Class";
         toolStripButtonGenSection.Click += new EventHandler(toolStripButtonGenSection_Click);
         // 
         // buttonArchiveSaveAs
         // 
         buttonArchiveSaveAs.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         buttonArchiveSaveAs.Location = new Point(348, 23);
         buttonArchiveSaveAs.Name = "buttonArchiveSaveAs";
         buttonArchiveSaveAs.Size = new Size(90, 23);
         buttonArchiveSaveAs.TabIndex = 5;
         buttonArchiveSaveAs.Text = "Save As...";
         buttonArchiveSaveAs.UseVisualStyleBackColor = true;
         buttonArchiveSaveAs.Click += new EventHandler(buttonArchiveSaveAs_Click);
         // 
         // ObjectParser
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add(tabControl1);
         this.Controls.Add(splitter1);
         this.Controls.Add(propertyGrid1);
         this.Controls.Add(panel1);
         this.Name = "ObjectParser";
         this.Size = new Size(950, 1078);
         panel1.ResumeLayout(false);
         panel1.PerformLayout();
         contextMenuStrip1.ResumeLayout(false);
         tabControl1.ResumeLayout(false);
         tabPage1.ResumeLayout(false);
         tabPage3.ResumeLayout(false);
         tabPage2.ResumeLayout(false);
         tabPage2.PerformLayout();
         toolStrip1.ResumeLayout(false);
         toolStrip1.PerformLayout();
         tabPage5.ResumeLayout(false);
         tabPage5.PerformLayout();
         toolStrip3.ResumeLayout(false);
         toolStrip3.PerformLayout();
         tabPage4.ResumeLayout(false);
         tabPage4.PerformLayout();
         panel3.ResumeLayout(false);
         panel3.PerformLayout();
         panel2.ResumeLayout(false);
         toolStrip2.ResumeLayout(false);
         toolStrip2.PerformLayout();
         this.ResumeLayout(false);
      }

      private class ProjectSorter : Comparer<Project>
      {
         public override int Compare(Project x, Project y)
         {
            // Projects are ordered by UID only. List.Sort is not stable, so the order among
            // projects that share a UID is not fixed. Neither argument may be null.
            return x.UID.CompareTo(y.UID);
         }
      }
   }//class ObjectParser : UserControl
}
