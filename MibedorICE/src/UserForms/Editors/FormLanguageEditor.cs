/*
 * Edits a language template's translations: each scalar item, each enum title and each enum value
 * is a node in the tree, and each device context except the first has a tab with a text box and a
 * description box. The editor works on its own arrays nItems and eItems, built by treeView1_Load
 * from a collection taken from a file or the defaults. Selecting a node first writes the tab
 * contents back to the item under the previous key, then fills the tabs from the new one. Both
 * steps go through helpers that decode the node name into array indexes. Save, preview and publish
 * rebuild a Language.Collection from those arrays after capturing the pending edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
namespace Mibedor.ICE.UserForms.Editors
{
    /// <summary>
    /// Form that is used to edit the translations of a language template
    /// </summary>
    internal partial class FormLanguageEditor : UserControl
    {
        /// <summary>
        /// Identifier passed into every collection this editor saves or previews.
        /// </summary>
        const string v1UID = "13FC2BB3-E5AF-4A0E-BC8D-F5962D5664D4";    // DO NOT change - persistent between versions
        /// <summary>
        /// Header string written at the start of the published ice.lgf stream; LoadFile compares it
        /// with the first value it reads back.
        /// </summary>
        const string verPub = "F3BCFE30-784F-4FDE-B31C-8E613F5E669F";    // DO NOT change - persistent between versions
        /// <summary>
        /// Working scalar items, indexed by the number after itemPrefix in a node name; null until
        /// treeView1_Load runs.
        /// </summary>
        Language.Item[] nItems;                                      // items from Language.Item used to store language factors
        List<Language.EnumItem> eItems;                              // items from Language.EnumItem 
        /// <summary>
        /// Name of the node whose text is in the tabs, such as "Item#4"; null means there is
        /// nothing to capture.
        /// </summary>
        string currentKey = null;                                   // current tree node
        /// <summary>
        /// The three prefixes never start one another, so the StartsWith checks in the get and set
        /// helpers match at most one branch.
        /// </summary>
        const string itemPrefix = "Item#";                          // used in tree nodes to determine item position
        const string eItemPrefix = "EItem#";                        // used in tree nodes to determine EItem position
        const string eItemValuePrefix = "EValue#";                  // sued in tree nodes to determine EItem enum position
        /// <summary>
        /// Null until a file is opened or saved as; Save falls back to Save As while it is null.
        /// </summary>
        string fileName = null;                                     // file name working on

        public FormLanguageEditor()
        {
            InitializeComponent();
            // Each remaining DeviceContext value gets one tab whose Tag holds the context, which
            // the select and capture handlers read back.
            Array values = Enum.GetValues(typeof(DeviceContext));
            tabControl1.TabPages.Clear();
            // generic is 1st so we'll start at 1 to get over it
            for (int i = 1; i < values.Length; i++)
                _addPage((DeviceContext)values.GetValue(i));
            // The Publish button is only shown when the user options allow writing the language
            // database.
            if (!Services.UserOptions.CanPublishLanguageDB)
                toolStripButtonPublish.Visible = false;
        }

        void _addPage(DeviceContext ctx)
        {
            TabPage tPage = new TabPage(ctx.ToString());
            tPage.Tag = ctx;
            TextBox tb = new TextBox();
            TextBox desc = new TextBox();
            // desc is added first, so it is Controls[0] and tb is Controls[1]; the select and
            // capture handlers rely on these indexes.
            tPage.Controls.Add(desc);
            tPage.Controls.Add(tb);
            tb.Dock = DockStyle.Top;
            tb.Location = new System.Drawing.Point(3, 3);
            tb.Name = "textBox2";
            tb.Size = new System.Drawing.Size(477, 20);
            tb.TabIndex = 0;
            desc.Dock = DockStyle.Fill;
            desc.Location = new System.Drawing.Point(3, 23);
            desc.Multiline = true;
            desc.Name = "textBox2";
            desc.Size = new System.Drawing.Size(477, 522);
            desc.TabIndex = 1;
            tabControl1.TabPages.Add(tPage);

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        void treeView1_Load(Language.Collection collection)
        {
            // Cleared before anything else so the BeforeSelect raised while the tree is rebuilt
            // does not write the old text boxes into the new arrays; any edits still in the tabs
            // are dropped.
            currentKey = null;
            treeView1.BeginUpdate();      // speed
            treeView1.Nodes.Clear();

            // scalar items
            List<Language.Item> items = new List<Language.Item>();
            // Each node name carries the item's array index, such as "Item#0", and its Tag holds
            // the Generic description shown in label1.
            for (int i = 0; i < collection.Items.Length; i++)
            {
                // deep copy the collection
                items.Add(new Language.Item(collection.Items[i]));
                // add the tree node
                TreeNode nd = new TreeNode(items[i].Text(DeviceContext.Generic));
                nd.Name = String.Format("{0}{1}", itemPrefix, i);
                nd.Tag = items[i].Desc(DeviceContext.Generic);
                treeView1.Nodes.Add(nd);
            }
            nItems = items.ToArray();


            //  enumeration items - use the list add() to do a deep copy
            eItems = new List<Language.EnumItem>();
            for (int i = 0; i < collection.EItems.Count; i++)
            {
                Language.EnumItem eItem = new Language.EnumItem(collection.EItems[i]);
                eItems.Add(eItem);
                int q = eItem.Items.Length;
                TreeNode nd = new TreeNode(eItem.Title.Text(DeviceContext.Generic));
                nd.Name = String.Format("{0}{1}", eItemPrefix, i); ;
                nd.Tag = eItem.Title.Desc(DeviceContext.Generic);
                for (int j = 0; j < q; j++)
                {
                    TreeNode cnd = new TreeNode(eItem.Items[j].Text(DeviceContext.Generic));
                    // Child names carry both indexes, such as "EValue#2,5" for value 5 of enum
                    // item 2.
                    cnd.Name = String.Format("{0}{1},{2}", eItemValuePrefix, i, j);
                    cnd.Tag = eItem.Items[j].Desc(DeviceContext.Generic);
                    nd.Nodes.Add(cnd);
                }
                treeView1.Nodes.Add(nd);
            }
            treeView1.EndUpdate();
            // Selecting the first node fills the tabs, so the collection needs at least one item
            // or enum item.
            treeView1.SelectedNode = treeView1.Nodes[0];
        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Writes the tab contents into the item named by the old key before the selection
            // moves.
            _captureCurrent();
            currentKey = null;
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The key is set before the loop because the get helpers decode it for every tab.
            currentKey = e.Node.Name;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {               // send the appropriate context down to text
                DeviceContext ctx = (DeviceContext)tabControl1.TabPages[i].Tag;
                label1.Text = e.Node.Tag as string;
                // Controls[1] is the single-line translation box and Controls[0] the multiline
                // description box.
                tabControl1.TabPages[i].Controls[1].Text = _getText(currentKey, ctx);
                tabControl1.TabPages[i].Controls[0].Text = _getDesc(currentKey, ctx);
            }
        }

        void _captureCurrent()
        {
            // save edits made to text
            if (currentKey != null)
            {
                // One write per tab, so every device context of the current node takes the text
                // now in its tab.
                for (int i = 0; i < tabControl1.TabPages.Count; i++)
                {
                    DeviceContext ctx = (DeviceContext)tabControl1.TabPages[i].Tag;
                    _setText(currentKey, ctx, tabControl1.TabPages[i].Controls[1].Text);
                    _setDesc(currentKey, ctx, tabControl1.TabPages[i].Controls[0].Text);
                }
            }
        }

        /// <summary>
        /// load correct data base item based on string tag liked to tree node
        /// </summary>
        /// <param name="lookup"></param>
        /// <returns></returns>
        string _getText(string lookup, DeviceContext ctx)
        {
            // Replace strips the prefix and leaves the index, so "Item#7" gives n = 7.
            if (lookup.StartsWith(itemPrefix))
            {
                int n = int.Parse(lookup.Replace(itemPrefix, string.Empty));
                return nItems[n].Text(ctx);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int e = int.Parse(lookup.Replace(eItemPrefix, string.Empty));
                return eItems[e].Title.Text(ctx);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                // "EValue#2,5" becomes "2,5", which splits into ei = 2 and ej = 5.
                string[] v = lookup.Replace(eItemValuePrefix, string.Empty).Split(new char[1] { ',' });
                int ei = int.Parse(v[0]);
                int ej = int.Parse(v[1]);
                return eItems[ei].Items[ej].Text(ctx);
            }

            // Reached only for a name that carries none of the three prefixes.
            return null;
        }

        /// <summary>
        /// load correct data base item based on string tag liked to tree node
        /// </summary>
        /// <param name="lookup"></param>
        /// <param name="txt"></param>
        void _setText(string lookup, DeviceContext ctx, string txt)
        {
            // Same decoding as _getText, but the text is written into the working arrays instead
            // of read.
            if (lookup.StartsWith(itemPrefix))
            {
                int n = int.Parse(lookup.Replace(itemPrefix, string.Empty));
                nItems[n].SetText(ctx, txt);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int e = int.Parse(lookup.Replace(eItemPrefix, string.Empty));
                eItems[e].Title.SetText(ctx, txt);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] v = lookup.Replace(eItemValuePrefix, string.Empty).Split(new char[1] { ',' });
                int ei = int.Parse(v[0]);
                int ej = int.Parse(v[1]);
                eItems[ei].Items[ej].SetText(ctx, txt);
            }
        }

        /// <summary>
        /// load correct data base item based on string tag liked to tree node
        /// </summary>
        /// <param name="lookup"></param>
        /// <returns></returns>
        string _getDesc(string lookup, DeviceContext ctx)
        {
            // Same decoding as _getText, reading the description for the given context instead of
            // the text.
            if (lookup.StartsWith(itemPrefix))
            {
                int n = int.Parse(lookup.Replace(itemPrefix, string.Empty));
                return nItems[n].Desc(ctx);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int e = int.Parse(lookup.Replace(eItemPrefix, string.Empty));
                return eItems[e].Title.Desc(ctx);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] v = lookup.Replace(eItemValuePrefix, string.Empty).Split(new char[1] { ',' });
                int ei = int.Parse(v[0]);
                int ej = int.Parse(v[1]);
                return eItems[ei].Items[ej].Desc(ctx);
            }

            return null;
        }

        /// <summary>
        /// load correct data base item based on string tag liked to tree node
        /// </summary>
        /// <param name="lookup"></param>
        /// <param name="txt"></param>
        void _setDesc(string lookup, DeviceContext ctx, string txt)
        {
            // Same decoding as _setText, writing the description for the given context.
            if (lookup.StartsWith(itemPrefix))
            {
                int n = int.Parse(lookup.Replace(itemPrefix, string.Empty));
                nItems[n].SetDesc(ctx, txt);
            }
            else if (lookup.StartsWith(eItemPrefix))
            {
                int e = int.Parse(lookup.Replace(eItemPrefix, string.Empty));
                eItems[e].Title.SetDesc(ctx, txt);
            }
            else if (lookup.StartsWith(eItemValuePrefix))
            {
                string[] v = lookup.Replace(eItemValuePrefix, string.Empty).Split(new char[1] { ',' });
                int ei = int.Parse(v[0]);
                int ej = int.Parse(v[1]);
                eItems[ei].Items[ej].SetDesc(ctx, txt);
            }
        }

        const string fileClassification = "Language Template Files";
        const string fileExtention = ".lft";

        private void setFileName(string fName)
        {
            fileName = fName;
            toolStripLabelFileName.Text = fName;
        }

        OpenFileDialog _initOpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Produces the filter "Language Template Files (*.lft)|*.lft"; Save As builds the same
            // one.
            dlg.Filter = String.Format("{0} (*{1})|*{1}", fileClassification, fileExtention);
            dlg.FilterIndex = 0;
            dlg.RestoreDirectory = false;
            dlg.AddExtension = true;
            // Opening and publishing share this set-up, so both only accept files that exist.
            dlg.CheckFileExists = true;
            return dlg;
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = _initOpenFile();
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                setFileName(dlg.FileName);
                // The file name is shown before the load; load replaces the title box and rebuilds
                // the tree from the file.
                load(dlg.FileName);
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // The first Save without a known file goes through Save As, which records the chosen
            // name for later saves.
            if (fileName == null)
                toolStripButtonSaveAs_Click(sender, e);
            else
                save(fileName);
        }

        private void toolStripButtonSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = String.Format("{0} (*{1})|*{1}", fileClassification, fileExtention);
            dlg.FilterIndex = 0;
            dlg.RestoreDirectory = false;
            dlg.AddExtension = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                setFileName(dlg.FileName);
                save(dlg.FileName);
            }
        }

        private void toolStripButtonDefaut_Click(object sender, EventArgs e)
        {
            // Replaces the working arrays with items built from the built-in collection; the file
            // name and title are left as they are.
            treeView1_Load(Language.DefaultCollection);
        }

        private void toolStripButtonPreview_Click(object sender, EventArgs e)
        {
            // Pending edits are captured first so the preview includes the text still in the tabs.
            _captureCurrent();
            Language.Initialize(_createLocalCollecion(v1UID));
            // Walks up the parent chain and notifies only the first MainForm found; with none, the
            // language is changed without a notice.
            for (Control c = Parent; c != null; c = c.Parent)
            {
                if (c is Desktop.MainForm)
                {
                    (c as Desktop.MainForm).OnLanguageChange();
                    return;
                }
            }
        }

        /// <summary>
        /// Create a Collection to match the local forms translations
        /// </summary>
        /// <returns></returns>
        Language.Collection _createLocalCollecion(string vId)
        {
            // The collection records the running assembly's version and the title box text as the
            // language name.
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string lName = toolStripTextBoxTitle.Text;
            // Passes the editor's own arrays, so this must follow a call to treeView1_Load.
            Language.Collection collection = new Language.Collection(vId, version, lName, nItems, eItems);
            return collection;
        }

        void save(string fName)
        {
            // Capturing here also covers Save As, which calls this method.
            _captureCurrent();  // in case
            Language.Collection collection = _createLocalCollecion(v1UID);
            collection.Save(fName);
        }

        void load(string fName)
        {
            // The title box takes the file's language name before the tree is rebuilt from the
            // file's items.
            Language.Collection collection = new Language.Collection(fName);
            toolStripTextBoxTitle.Text = collection.LanguageName;
            treeView1_Load(collection);
        }

        private void toolStripButtonPublish_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = _initOpenFile();
            // Several template files can be chosen; each is loaded into a collection and all are
            // packed into one stream.
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                List<Language.Collection> cols = new List<Language.Collection>();
                foreach (string s in dlg.FileNames)
                    cols.Add(new Mibedor.ICE.Language.Collection(s));
                if (cols.Count > 0)
                {
                    MemoryStream mStr = new MemoryStream();
                    // Stream layout: the verPub header, the number of collections, then each
                    // collection in the order the files were returned.
                    Utilities.Serialization.WriteUnicode(verPub, mStr);     // version to make bringing up to date easier
                    Utilities.Serialization.Write(cols.Count, mStr);
                    for (int i = 0; i < cols.Count; i++)
                        cols[i].Save(mStr);
                    // The published file is named ice.lgf and placed next to the executable, where
                    // LoadFile reads it.
                    string f = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ice.lgf");
                    Mangle.SaveEncrypted(f, mStr);
                }
            }
        }
        /// <summary>
        /// Used to capture language structures for forms from a save file if it exists
        /// </summary>
        /// <returns></returns>
        internal static List<Language.Collection> LoadFile()
        {
            // Reads the same ice.lgf that Publish writes; a null stream skips the header check.
            MemoryStream mStr = Mangle.LoadEncrypted(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"ice.lgf"));
            if (mStr != null)
            {
                // The header must equal verPub, read back as Publish wrote it, otherwise null is
                // returned.
                if (Utilities.Serialization.ReadUnicode(mStr) != verPub)
                    return null;
                // Reads the collection count that Publish writes right after the header.
                int q = Utilities.Serialization.ReadInt32(mStr);
            }
            return null;
        }

    }
}
