/*
 * Provides a user control for editing language templates: a tree lists every plain text item and
 * every enumeration with its values, and one tab per device context shows the selected entry's
 * text and description. Loading copies a collection's items into nItems and eItems and names each
 * node after its index, so the node name alone locates the entry. Before each selection change,
 * the tab contents are captured back into those arrays under the previous key. Save, Save As and
 * Preview capture first and then build a new collection from the arrays. Publish bundles several
 * template files into one signed file beside the executable, and LoadFile checks that signature.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;

using Mibedor.ICE.MFC.Desktop;


namespace Mibedor.ICE.MFC.UserForms.Editors
{
    internal partial class FormLanguageEditor : UserControl
    {
        /// <summary>
        /// Version id given to every collection this editor builds, both when saving a template and
        /// when previewing it.
        /// </summary>
        const string                v1UID = "13FC2BB3-E5AF-4A0E-BC8D-F5962D5664D4";                              // Standard V1.01
        /// <summary>
        /// Signature written at the head of a published bundle; LoadFile compares it with what it
        /// reads.
        /// </summary>
        const string                verPub = "F3BCFE30-784F-4FDE-B31C-8E613F5E669F";                            // Versio UID for Published files with one or more languages

        /// <summary>
        /// Working copies of the loaded plain items, indexed by the number in an "Item#n" node
        /// name.
        /// </summary>
        Language.Item[]             nItems;
        /// <summary>
        /// Working copies of the enumerations; "EItem#i" addresses eItems[i].Title and "EValue#i,x"
        /// addresses eItems[i].Items[x].
        /// </summary>
        List<Language.EnumItem>     eItems;
        /// <summary>
        /// Name of the node whose entry the tabs currently show; null means there is nothing to
        /// capture.
        /// </summary>
        string                      currentKey = null;
        /// <summary>
        /// Stays null until a file is opened or saved through a dialog; Save falls back to Save As
        /// while it is null.
        /// </summary>
        string                      fileName = null;

        /// <summary>
        /// Node name prefixes. "EItem#" does not start with "Item#", so the accessors' prefix tests
        /// cannot confuse the two.
        /// </summary>
        const string                itemPrefix = "Item#";
        const string                eItemPrefix = "EItem#";
        const string                eItemValuePrefix = "EValue#";
        const string                fileClassification = "Language Template Files";
        const string                fileExtention = ".lft";

        #region Constructors and Intialisation
        public FormLanguageEditor()
        {
            InitializeComponent();

            // Enum.GetValues returns the values sorted by their unsigned value, and the loop below
            // starts at index 1, so the lowest value gets no tab.
            var values = Enum.GetValues(typeof(DeviceContext));

            tabControl1.TabPages.Clear();
            for( int i = 1; i < values.Length; i++) _addPage((DeviceContext)values.GetValue(i));

            // The Publish button is hidden unless the user options allow publishing.
            if (!BaseUserOptions.CanPublishLanguageDB)  toolStripButtonPublish.Visible = false;

        }

        /// <summary>
        /// Builds one tab for a device context and stores the context in Tag, which the selection
        /// and capture loops cast back.
        /// </summary>
        private void _addPage(DeviceContext ctx)
        {
            TabPage tP = new TabPage(ctx.ToString());

            tP.Tag = ctx;

            TextBox textBox2 = new TextBox();
            TextBox textBox1 = new TextBox();

            // Insertion order fixes the indexes used elsewhere: Controls[0] is the multiline box
            // that holds the description and Controls[1] is the single-line box that holds the
            // text.
            tP.Controls.Add(textBox1);
            tP.Controls.Add(textBox2);

            // textBox2
            // 
            textBox2.Dock = System.Windows.Forms.DockStyle.Top;
            textBox2.Location = new System.Drawing.Point(3, 3);
            textBox2.Name = "textBox2";
            textBox2.Size = new System.Drawing.Size(477, 20);
            textBox2.TabIndex = 0;
            // 
            // textBox1
            // 
            textBox1.Dock = DockStyle.Fill;
            textBox1.Location = new System.Drawing.Point(3, 23);
            textBox1.Multiline = true;
            textBox1.Name = "textBox2";
            textBox1.Size = new System.Drawing.Size(477, 522);
            textBox1.TabIndex = 1;

            tabControl1.TabPages.Add(tP);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        #region Load Treeview from collection
        /// <summary>
        /// Rebuilds the tree and the working arrays from a collection, copying each item so that
        /// edits change only nItems and eItems. Node Tag holds the Hybrid description, which
        /// AfterSelect shows in label1.
        /// </summary>
        private void treeView1_Load(Language.Collection collection)
        {
            // Cleared before anything else, so the capture fired by the selection at the end
            // writes nothing into the new arrays under a key from the old tree.
            currentKey = null;

            treeView1.BeginUpdate();

            treeView1.Nodes.Clear();

            List<Language.Item> nItemList = new List<Language.Item>();

            for (int i=0;i<collection.Items.Length;i++)
            {
                nItemList.Add(new Language.Item(collection.Items[i] ));

                TreeNode node = new TreeNode(nItemList[i].Text(DeviceContext.Hybrid));
                // The name encodes the array index; for example the fourth item becomes "Item#3".
                node.Name = String.Format("{0}{1}", itemPrefix, i);
                node.Tag = nItemList[i].Desc(DeviceContext.Hybrid);

                treeView1.Nodes.Add(node);
            }
            nItems = nItemList.ToArray();

            eItems = new List<Language.EnumItem>();

            for(int i=0;i<collection.EItems.Count;i++)
            {
                var eItem = new Language.EnumItem(collection.EItems[i]);
                eItems.Add(eItem);

                int count = eItem.Items.Length;

                TreeNode node = new TreeNode(eItem.Title.Text(DeviceContext.Hybrid));
                node.Name = String.Format("{0}{1}", eItemPrefix, i);
                node.Tag = eItem.Title.Desc(DeviceContext.Hybrid);

                for (int x = 0; x < count; x++)
                {
                    TreeNode eNode = new TreeNode(eItem.Items[x].Text(DeviceContext.Hybrid));
                    // Value nodes carry both indexes, e.g. value 5 of enumeration 2 is
                    // "EValue#2,5".
                    eNode.Name = String.Format("{0}{1},{2}", eItemValuePrefix, i, x);
                    eNode.Tag = eItem.Items[x].Desc(DeviceContext.Hybrid);

                    node.Nodes.Add(eNode);
                }

                treeView1.Nodes.Add(node);
            }
            treeView1.EndUpdate();


            // Assumes the collection gives at least one node. Setting the selection fires
            // BeforeSelect and AfterSelect, which fill the tabs with the first entry.
            treeView1.SelectedNode = treeView1.Nodes[0];    // Select for editing
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Saves the edits for the node being left before the tabs are overwritten by AfterSelect.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            _captureCurrent();
            // Between here and AfterSelect there is no valid key, so any capture in that window
            // does nothing.
            currentKey = null;
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            currentKey = e.Node.Name;         // Remember last selection

            // Each tab reads the same entry under its own device context; label1 gets the same
            // description on every pass.
            for(int i=0;i<tabControl1.TabPages.Count;i++)
            {
                DeviceContext ctx = (DeviceContext)tabControl1.TabPages[i].Tag;

                label1.Text = e.Node.Tag as string;                 // Orignal Attached description
                tabControl1.TabPages[i].Controls[1].Text = _getText(currentKey, ctx);
                tabControl1.TabPages[i].Controls[0].Text = _getDesc(currentKey, ctx);
            }
        }
        #endregion

        #region Capture current fields info back into arrays
        /// <summary>
        /// Capture user changes to internal arrays
        /// </summary>
        private void _captureCurrent()
        {
            // Nothing is written when no node is selected, e.g. right after a tree reload.
            if (currentKey != null)
            {
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    DeviceContext ctx = (DeviceContext)tabControl1.TabPages[i].Tag;

                    _setText(currentKey, ctx, tabControl1.TabPages[i].Controls[1].Text);
                    _setDesc(currentKey, ctx, tabControl1.TabPages[i].Controls[0].Text);
                }
            }
        }
        #endregion

        #region Languange Accessors (Collection/String)
        /// <summary>
        /// Get appropriate text from Language.Collection Array
        /// </summary>
        private string _getText(string lookup, DeviceContext ctx)
        {
            // Parses the index out of the node name and reads from the working arrays;
            // "EValue#2,5" splits into "2" and "5" and reads eItems[2].Items[5]. Any other name
            // returns null.
            if (lookup.StartsWith(itemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(itemPrefix, String.Empty));
                return nItems[id].Text(ctx);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(eItemPrefix, String.Empty));
                return eItems[id].Title.Text(ctx);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] parts = lookup.Replace(eItemValuePrefix, String.Empty).Split(',');
                int id = Int32.Parse(parts[0]);
                int eid = Int32.Parse(parts[1]);
                return eItems[id].Items[eid].Text(ctx);
            }

            return null;
        }

        /// <summary>
        /// Load text from editions to appropriate entry in Language.Collection Array
        /// </summary>
        private void _setText(string lookup, DeviceContext ctx, string txt)
        {
            // Mirrors _getText's name parsing but writes into the working arrays; the source
            // collection is not touched.
            if (lookup.StartsWith(itemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(itemPrefix, String.Empty));
                nItems[id].SetText(ctx, txt);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(eItemPrefix, String.Empty));
                eItems[id].Title.SetText(ctx, txt);
                return ;
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] parts = lookup.Replace(eItemValuePrefix, String.Empty).Split(',');
                int id = Int32.Parse(parts[0]);
                int eid = Int32.Parse(parts[1]);
                eItems[id].Items[eid].SetText(ctx, txt);
            }
        }

        /// <summary>
        /// Get appropriate text from Language.Collection Array
        /// </summary>
        private string _getDesc(string lookup, DeviceContext ctx)
        {
            // Same name parsing as _getText, returning the description instead of the text.
            if (lookup.StartsWith(itemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(itemPrefix, String.Empty));
                return nItems[id].Desc(ctx);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(eItemPrefix, String.Empty));
                return eItems[id].Title.Desc(ctx);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] parts = lookup.Replace(eItemValuePrefix, String.Empty).Split(',');
                int id = Int32.Parse(parts[0]);
                int eid = Int32.Parse(parts[1]);
                return eItems[id].Items[eid].Desc(ctx);
            }

            return null;
        }

        /// <summary>
        /// Load text from editions to appropriate entry in Language.Collection Array
        /// </summary>
        private void _setDesc(string lookup, DeviceContext ctx, string txt)
        {
            // Same name parsing as _setText, storing the description instead of the text.
            if (lookup.StartsWith(itemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(itemPrefix, String.Empty));
                nItems[id].SetDesc(ctx, txt);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int id = Int32.Parse(lookup.Replace(eItemPrefix, String.Empty));
                eItems[id].Title.SetDesc(ctx, txt);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] parts = lookup.Replace(eItemValuePrefix, String.Empty).Split(',');
                int id = Int32.Parse(parts[0]);
                int eid = Int32.Parse(parts[1]);
                eItems[id].Items[eid].SetDesc(ctx, txt);
                return;
            }
        }
        #endregion

        #region File Access
        /// <summary>
        /// Keeps the field and the toolbar label in step so the label always shows the file Save
        /// will write.
        /// </summary>
        private void setFileName(string fName)
        {
            fileName = fName;
            toolStripLabelFileName.Text = fName;
        }

        private OpenFileDialog _initOpenFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Produces "Language Template Files (*.lft)|*.lft"; shared by Open and Publish.
            openFileDialog.Filter = String.Format("{0} (*{1})|*{1}", fileClassification, fileExtention);
            openFileDialog.FilterIndex = 0;
            openFileDialog.RestoreDirectory = false;
            openFileDialog.AddExtension = true;
            openFileDialog.CheckFileExists = true;

            return openFileDialog;
        }


        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog =_initOpenFile();
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The name is recorded before load runs, whether or not the file decodes.
                setFileName(openFileDialog.FileName);
                load( openFileDialog.FileName);
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // With no file yet, Save behaves as Save As; otherwise it overwrites the current file
            // without a dialog.
            if (fileName == null) toolStripButtonSaveAs_Click(sender, e);
            else save( fileName);
        }

        private void toolStripButtonSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = String.Format("{0} (*{1})|*{1}", fileClassification, fileExtention);
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.AddExtension = true;

            // On cancel neither fileName nor the file on disk changes.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                setFileName(saveFileDialog.FileName);
                save( saveFileDialog.FileName);
            }
        }

        private void toolStripButtonDefaut_Click(object sender, EventArgs e)
        {
            // Replaces every edit with the built-in collection; the title box and the current file
            // name are left as they are.
            this.treeView1_Load(Language.DefaultCollection);
        }

        private void toolStripButtonPreview_Click(object sender, EventArgs e)
        {
            // Captures the open entry first so the preview includes edits not yet moved into the
            // arrays by a selection change.
            _captureCurrent();

            // Makes the edited set the active language before the main form is told to refresh.
            Language.Initialize(_createLocalCollecion( v1UID));

            //
            // Walk up the parent chain looking for the main form. When found, ask it to apply the
            // language set above and cascade it to all current forms.
            //
            for (Control c = this.Parent; c != null; c = c.Parent)
            {
                // Only the first MainFormICE ancestor is notified. With none in the chain, the
                // language is set but no form is asked to redraw.
                if (c is MainFormICE)
                {
                    ((MainFormICE)c).OnLanguageChange();
                    return;
                }
            }
        }

        private Language.Collection _createLocalCollecion(string vId)     // Standard V1.01
        {
            // The version stored in the collection is the version of the assembly running this
            // code.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            string title = toolStripTextBoxTitle.Text;

            // Passes the working arrays together with the title typed in the toolbar, which
            // becomes the language name that load reads back.
            Language.Collection collection = new Mibedor.Devices.Language.Collection(vId, version, title, nItems, eItems);

            return collection;
        }

        /// <summary>
        /// Serializes the captured edits into memory and then writes them through Mangle's
        /// encrypted save under the given name.
        /// </summary>
        private void save(string fName)
        {
            _captureCurrent();

            Language.Collection    collection = _createLocalCollecion(v1UID);      // Standard V1.01

            MemoryStream mem = new MemoryStream();

            collection.Save(mem);

            Mangle.SaveEncrypted(fName, mem);
        }

        private void load(string fName)
        {
            // A null stream leaves the tree, the arrays and the title unchanged.
            var ms = Mangle.LoadEncrypted(fName);
            if (ms != null)
            {
                var collection = new Mibedor.Devices.Language.Collection(ms); ;
                // The title box is set from the file so that a later save keeps the same language
                // name.
                toolStripTextBoxTitle.Text = collection.LanguageName;
                this.treeView1_Load(collection);
            }
        }

        private void toolStripButtonPublish_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = _initOpenFile();
            openFileDialog.Multiselect = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Collects each selected template that decodes; files that return null are
                // skipped.
                var collections = new List<Language.Collection>();

                foreach (var n in openFileDialog.FileNames)
                {
                    var ms= Mangle.LoadEncrypted(n);

                    if (ms != null) collections.Add(new Mibedor.Devices.Language.Collection(ms));
                }

                // When no selected file decodes, no bundle is written.
                if (collections.Count > 0)
                {
                    // Bundle layout: the verPub signature, the number of collections, then each
                    // collection's own serialization in selection order.
                    var ms = new MemoryStream();

                    Serialization.WriteUnicode(verPub, ms);                                         // Signature for a Publish DB
                    Serialization.Write(collections.Count, ms);                                     // Number of entries in collections

                    for (int i = 0; i < collections.Count; i++) collections[i].Save(ms);

                    // Always written to ice.lgf in the executable's folder, replacing any earlier
                    // bundle; LoadFile reads the same path.
                    var fullPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ice.lgf");
                    Mangle.SaveEncrypted(fullPath, ms);                                             // Save as a publish file

                }
            }


        }

        /// <summary>
        /// Reads the published bundle from the fixed path that Publish writes to.
        /// </summary>
        internal static List<Mibedor.Devices.Language.Collection> LoadFile()
        {
            var fullPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ice.lgf");

            var ms = Mangle.LoadEncrypted(fullPath);                                                // Try and load pulished file
            if (ms != null)
            {
                // Reads the signature as Publish wrote it; any mismatch gives null.
                var verRead = Serialization.ReadUnicode(ms);                                        // Read publish signature
                if (verRead != verPub) return null;                                                 // Fail if invalid publish signature

                // The count follows the signature, matching the order in which Publish wrote them.
                var count = Serialization.ReadInt32(ms);
            }
            return null;
        }
        #endregion
    }
}
