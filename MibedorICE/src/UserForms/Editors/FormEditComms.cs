/*
 * A WinForms editor page for a Modbus slave's communications setup: a toolbar edits the unit
 * address and protocol, and a tree shows one root node per protocol category with one leaf per
 * variable in that category. LoadTree rebuilds the whole tree from the IModbusSlave section.
 * LayoutTree then renumbers the leaves and rewrites their text and tags from the same section, so
 * every edit (drop, double-click add, delete, Ctrl+Up/Down swap) changes the section first and the
 * tree second, then calls LayoutTree. The isLoading flag stops the toolbar's change events from
 * writing back while LoadTree fills them in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Resources;
using Mibedor.ICE.Components;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using Mibedor.ICE.Desktop;

namespace Mibedor.ICE.UserForms.Editors
{
    /// <summary>
    /// Provide an Editor for modifying an existing EBI Communications Protocol
    /// </summary>
    [Section(SectionCode.Setup_Communications)]
    class FormEditComms : DeskContent
    {
        TreeView treeView1;
        ToolStrip toolStrip1;
        ToolStripLabel toolStripLabel1;
        ToolStripTextBox toolStripTextBox1;
        ToolStripLabel toolStripLabel2;
        ToolStripComboBox toolStripComboBox1;
        /// <summary>
        /// Set for the length of LoadTree so the text-box and combo-box change handlers ignore the
        /// values LoadTree writes into them.
        /// </summary>
        bool isLoading = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FormEditComms()
        {
            // The parameterless constructor and the basket constructor both finish through _init,
            // so both get the same controls, combo items and drag handlers.
            _init();
        }

        /// <summary>
        /// This constructor is used to construct the object as a child
        /// of another object.
        /// </summary>
        public FormEditComms(BasketDevice basket) : base(basket)
        {
            _init();
        }

        void _init()
        {
            // Controls must exist before the combo items are added and the drop handlers are
            // attached below.
            InitializeComponent();

            // Import the Enumeration list into the Combo-Box.
            toolStripComboBox1.Items.AddRange(Enum.GetNames(typeof(edbProtocolType)));
            
            // Register the Forms Drag-Drop Events
            treeView1.AllowDrop = true;
            // The drop handlers are wired here rather than in InitializeComponent; ItemDrag,
            // hover, key and mouse-move handlers are wired in the designer code.
            treeView1.DragEnter += onDragEnter;
            treeView1.DragDrop += onDragDrop;
        }


        #region DeskContent Event Methods ==================================================

        /// <summary>
        /// On this event so soon as the form is loaded can we begin to 
        /// display the data. :-)
        /// </summary>
        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // An address below 1 is replaced with 255 before the tree and address box are filled.
            IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
            if (iSec.Address < 1)
                iSec.Address = 255;
            LoadTree(iSec);
        }
 
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            // Unlike OnContentLoad, this does not rebuild the tree; it only re-reads each leaf's
            // variable and text from the section for the nodes already present.
            IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
            LayoutTree(iSec);
        }

        #endregion

        #region Methods ====================================================================


        /// <summary>
        /// This method is called after switching the protocol to
        /// cause the correct number of tree nodes to be setup
        /// ready for populating with comms node objects.
        /// </summary>
        void LoadTree(IModbusSlave iSec)
        {
            // Both BeginUpdate paths are matched by an EndUpdate, one inside the non-null branch
            // and one in the else.
            this.isLoading = true;
            this.treeView1.BeginUpdate();
            this.treeView1.Nodes.Clear();

            if (iSec != null)
            {
                toolStripTextBox1.Text = iSec.Address.ToString();

                toolStripComboBox1.BeginUpdate();
                toolStripComboBox1.Text = iSec.Protocol.ToString();
                toolStripComboBox1.EndUpdate();

                // Create all the root category nodes, their property base alias
                // and their minimum count. Each  of the sub-categories can 
                // be inherited from the parent category (if none set as a property).
                ProtocolCategories.Item[] catArray = ProtocolCategories.GetCategorys(iSec.Protocol);
                // Position i in the category array is used as the category index into iSec, so
                // root node i and the section's category i stay aligned.
                for (int i = 0; i < catArray.Length; i++)
                {
                    TreeNode node = CreateCategory(catArray[i]);
                    for (int j = 0; j < iSec.GetCount(i); j++)
                    {
                        IVariableAttribute iVar = iSec[i, j];
                        // Leaves are created without text; LayoutTree below sets the alias numbers
                        // and captions, as well as each root's "name [count]" caption.
                        node.Nodes.Add(CreateAliasNode(iVar));
                    }
                    this.treeView1.Nodes.Add(node);
                }
                treeView1.EndUpdate();

                LayoutTree(iSec);
            }
            else
                this.treeView1.EndUpdate();

            this.isLoading = false;
        }

        TreeNode CreateAliasNode(IVariableAttribute va)
        {
            // Leaves use image 2; roots use 0 when created or emptied by a delete, and 1 after
            // items are dropped into them.
            TreeNode leaf = new TreeNode();
            leaf.Name = "Dragable";
            leaf.ImageIndex = 
                leaf.SelectedImageIndex = 2;
            leaf.Tag = va;
            return leaf;
        }

        /// <summary>
        /// Create a root category node
        /// </summary>
        TreeNode CreateCategory(ProtocolCategories.Item category)
        {
            TreeNode node = new TreeNode();
            // The category item in Tag is how the other methods recognise a root node and read its
            // base alias and dependency flag.
            node.Tag = category;
            node.ImageIndex = node.SelectedImageIndex = 0;
            node.BackColor = SystemColors.ButtonShadow;
            node.NodeFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            return node;
        }

        /// <summary>
        /// Returns the alias of the first leaf in a category, or -1 when the node is not a category
        /// root. For a dependent category, each preceding root that shares the same base alias adds
        /// its leaf count, doubled if that root is also dependent. For example, with base alias
        /// 100, a preceding non-dependent category holding 3 leaves and a preceding dependent one
        /// holding 2, the result is 100 + 3 + 4 = 107. The walk stops at the first root with a
        /// different base alias.
        /// </summary>
        int InitializeAliasByCategory(TreeNode category)
        {
            int alias = -1;
            if (category.Tag is ProtocolCategories.Item)
            {
                ProtocolCategories.Item type = (ProtocolCategories.Item)category.Tag;
                alias = type.BaseAlias;
                if (type.IsDependant)
                {
                    // The itterate backwards through the previous nodes 
                    // adding to the provisional alias number if the base
                    // alias is the same (and incrementing using same test)
                    for (TreeNode child = category.PrevNode; child != null; child = child.PrevNode)
                    {
                        ProtocolCategories.Item t = (ProtocolCategories.Item)child.Tag;
                        if (t.BaseAlias != type.BaseAlias) break;
                        if (t.IsDependant) alias += child.Nodes.Count * 2;
                        else alias += child.Nodes.Count;
                    }
                }
            }
            return alias;
        }

        void LayoutTree(IModbusSlave iSec)
        {
            treeView1.BeginUpdate();
            Cursor original = treeView1.Cursor;
            treeView1.Cursor = Cursors.WaitCursor;

            int outerIndex = 0;
            // outerIndex advances for every root, including ones skipped for a -1 alias, so it
            // keeps matching the section's category index.
            foreach (TreeNode category in treeView1.Nodes)
            {
                // Calculate an initial provisional alias number for the first node in the category.
                int alias = InitializeAliasByCategory(category);
                if (alias >= 0)
                {
                    // We now have an incremental base-alias number for this category and are able to set
                    // the root node text to display category name and node-count.
                    int innerIndex = 0;
                    ProtocolCategories.Item type = (ProtocolCategories.Item)category.Tag;
                    category.Text = String.Format("{0} [{1}]",type.Name,category.Nodes.Count);

                    // Now updating the existing nodes so that they display the correct data.
                    foreach (TreeNode child in category.Nodes)
                    {
                        // Tags are refreshed from the section rather than trusted, so a leaf
                        // always shows whatever the section now holds at that position after
                        // inserts, removals or swaps.
                        child.Tag = iSec[outerIndex, innerIndex];
                        child.Text = CreateCategoryItemName(alias, child.Tag);
                        alias++;
                        // Leaves in a dependent category take two alias numbers each: starting at
                        // 40 with three leaves gives 40, 42, 44.
                        if (type.IsDependant) alias++;
                        innerIndex++;
                    }
                }
                outerIndex++;
            }

            treeView1.Cursor = original;
            treeView1.EndUpdate();
        }

        /// <summary>
        /// Create a category item node entry
        /// </summary>
        string CreateCategoryItemName(int alias, object obj)
        {
            // A null variable gets a language-table text in place of the path and value.
            if (obj == null)
            {
                return String.Format("({0}) - {1}", alias, Resources.Language.Name(244));
            }
            else
            {
                string path = ((IVariableAttribute)obj).ObjectPath;
                string data = ((IVariableAttribute)obj).Text;
                return String.Format("({0}) - {1} [{2}]", alias, path, data);
            }
        }

        /// <summary>
        /// Builds the caption from the category's base alias plus the position, doubled for a
        /// dependent category: base 40, dependent, index 3 gives 46. It does not add the offset
        /// from earlier categories that InitializeAliasByCategory includes.
        /// </summary>
        string CreateCategoryItemName(ProtocolCategories.Item cat, int index, object obj)
        {
            if (cat.IsDependant) index *= 2;
            return CreateCategoryItemName(cat.BaseAlias + index, obj);
        }

        /// <summary>
        /// Removes a leaf from both the section and the tree and returns the removed variable, or
        /// null when the node has children or there is no section. The section removal must come
        /// before node.Remove(), because it uses the node's and its parent's current indices. With
        /// inhibitDraw set, the relayout and root-image reset are skipped; the drop path uses this
        /// to move many nodes and lay out once at the end.
        /// </summary>
        IVariableAttribute DeleteNode(TreeNode node, bool inhibitDraw)
        {
            // In order to delete a node, firstly it must be a leaf node (contain no children)
            // and secondly it must be a child of a root node. Thissecond-test should naver 
            // fail because the root node has no tag!
            IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
            if (node.Nodes.Count == 0 && iSec != null)
            {
                IVariableAttribute iVar = null;
                TreeNode rootNode = node.Parent;
                if (node == treeView1.SelectedNode)
                {
                    // Select the previous node and where no previous node select the parent node
                    if (node.Level > 0)
                        treeView1.SelectedNode = node.PrevNode;
                    else
                        treeView1.SelectedNode = node.Parent;
                }

                // Perform the physical removal from the device section and the treeview.
                iVar = iSec.RemoveAt(rootNode.Index, node.Index);
                // When there is a following sibling, it is selected, overriding the previous
                // selection choice above.
                if(node.NextNode != null)
                    treeView1.SelectedNode = node.NextNode;
                node.Remove();

                if (!inhibitDraw)
                {
                    LayoutTree(iSec);

                    // If this collection is now empty, replace its leaf marker.
                    if (rootNode.Nodes.Count == 0)
                        rootNode.ImageIndex = rootNode.SelectedImageIndex = 0;
                }

                return iVar;
            }
            return null;
        }

        /// <summary>
        /// Wraps a single device object, or a list of variables, in detached tree nodes and feeds
        /// them through the drop path. Because these nodes have no parent, none of them is treated
        /// as a move; they are inserted after the currently selected node.
        /// </summary>
        public override void AddOnDoubleClick(object node)
        {
            if (node is TreeNode && ((TreeNode)node).Tag is IDeviceObject)
            {
                List<TreeNode> list = new List<TreeNode>();
                TreeNode tn = new TreeNode();
                tn.Tag = ((TreeNode)node).Tag;
                list.Add(tn);
                addKeysFromDragDrop(list);
            }
            else if( node is List<IVariableAttribute>)
            {
                List<IVariableAttribute> iCol = node as List<IVariableAttribute>;
                List<TreeNode> list = new List<TreeNode>();
                foreach (IVariableAttribute iVar in iCol)
                {
                    TreeNode tn = new TreeNode();
                    tn.Tag = iVar;
                    list.Add(tn);
                }
                addKeysFromDragDrop(list);
            }
        }
        #endregion

        #region Drag/Drop Controls =========================================================

        void onDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (isValidDrop(e))
                {
                    // Copy and Move are both offered for a valid payload; any exception while
                    // inspecting the data is reported and the effect falls back to None.
                    e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
                    return;
                }
            }
            catch (Exception x)
            {
                Program.PostException(x, true);
            }

            e.Effect = DragDropEffects.None;
        }

        void onDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (isValidDrop(e))
                {
                    // A dropped branch is flattened to its leaves, so dropping a folder of items
                    // adds each item.
                    List<TreeNode> items =
                        getDropNodes((TreeNode)e.Data.GetData(typeof(TreeNode)));
                    addKeysFromDragDrop(items, new System.Drawing.Point(e.X, e.Y));
                }
            }
            catch (Exception x)
            {
                Program.PostException(x, true);
            }
        }

        static bool isValidDrop(DragEventArgs e)
        {
            // Only a TreeNode whose Tag is an IDeviceObject is accepted; any other data format
            // yields null and is rejected.
            TreeNode tnode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            return tnode != null && tnode.Tag != null
                && tnode.Tag is IDeviceObject;
        }

        /// <summary>
        /// Depth-first collection of leaves in tree order; a node with no children returns just
        /// itself.
        /// </summary>
        static List<TreeNode> getDropNodes(TreeNode parent)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (parent.Nodes.Count == 0)
            {
                nodes.Add(parent);
            }
            else
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    List<TreeNode> children = getDropNodes(child);
                    foreach (TreeNode tn in children)
                        nodes.Add(tn);
                }
            }
            return nodes;
        }

        void addKeysFromDragDrop(List<TreeNode> collection, Point pt)
        {
            // Drop coordinates are in screen space, so they are converted to the tree's client
            // space; the node under the drop point becomes the selection that the insert below
            // works from.
            treeView1.SelectedNode = treeView1.GetNodeAt(treeView1.PointToClient(pt));
            addKeysFromDragDrop(collection);
        }

        /// <summary>
        /// Inserts each node's variable into the category of the selected node. Dropping on a root
        /// inserts at position 0; dropping on a leaf inserts just after it. Each inserted node
        /// becomes the new anchor, so three items dropped on a root land at positions 0, 1 and 2 in
        /// their original order. Nothing happens when there is no section or no selected node.
        /// </summary>
        void addKeysFromDragDrop(List<TreeNode> collection)
        {
            // Create a New Key and Reference
            IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
            if (iSec != null)
            {
                // The first node is the one that we drop onto
                TreeNode kiNode = treeView1.SelectedNode;

                // If there is a valid node then get the OPC category it is attached to
                if (kiNode != null)
                {
                    // use the supplied tree-node if it is the root node
                    TreeNode catNode = (kiNode.Tag is ProtocolCategories.Item) ? kiNode : kiNode.Parent;

                    iSec.App.BeginUpdate();

                    // Now working down from here load all the nodes into the
                    // array using our Tag field that we added to the TreeView
                    treeView1.BeginUpdate();
                    foreach (TreeNode node in collection)
                    {
                        IVariableAttribute newVar = null;
                        // A node that already sits under a category root in this tree is moved: it
                        // is removed first and its returned variable is reinserted. A detached
                        // node's IVariableAttribute tag is reused; otherwise a new variable is
                        // created from the device object.
                        if (node.Parent != null && node.Parent.Tag is ProtocolCategories.Item)
                            newVar = DeleteNode(node, true);
                        else if(node.Tag is IVariableAttribute)
                            newVar = node.Tag as IVariableAttribute;
                        else
                            newVar = iSec.App.CreateVariableAttribute(iSec, node.Tag as IDeviceObject);

                        // Invalid variables, or a null returned from the section's Insert, are
                        // skipped without adding a tree node.
                        if (newVar != null && newVar.IsValid)
                        {
                            // kiNode.Index is read after any removal above, so it reflects the
                            // tree after that removal.
                            int i = (kiNode == catNode) ? 0 : kiNode.Index + 1;
                            newVar = iSec.Insert(catNode.Index, i, newVar);
                            if (newVar != null)
                            {
                                TreeNode newTn = CreateAliasNode(newVar);
                                // TreeNodeCollection.Insert is not used for an index past the end;
                                // the node is appended instead.
                                if(i >= catNode.Nodes.Count)
                                    catNode.Nodes.Add(newTn);
                                else
                                    catNode.Nodes.Insert(i, newTn);
                                kiNode = newTn;
                            }
                        }
                    }
                    if (kiNode != null)
                        treeView1.SelectedNode = kiNode;
                    treeView1.EndUpdate();
                    catNode.Expand();
                    catNode.ImageIndex =
                        catNode.SelectedImageIndex = 1;

                    // One relayout after all inserts renumbers every alias and refreshes the
                    // category counts.
                    LayoutTree(iSec);
                    iSec.App.CancelUpdates();
                }
            }
        }
        #endregion

        #region User Control Event =========================================================

        /// <summary>
        /// Triggers a tooltip detailing the description
        /// of the EBI Protocol Token in English.
        ///
        /// NOTE: The default timout for a tooltip is 
        /// 5 seconds after which time the tooltip is 
        /// removed (and will not appear again until the
        /// curser moves away and back on the Form.
        /// </summary>
        void NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // Only leaves holding a variable show a tooltip; the tip is drawn 44 pixels above the
            // cursor.
            if (e.Node.Nodes.Count == 0)
            {
                if (e.Node.Tag is IVariableAttribute)
                {
                    Point pt = treeView1.PointToClient(System.Windows.Forms.Cursor.Position);
                    UserOptions.ShowToolTip(e.Node.Tag as IVariableAttribute,
                        treeView1, pt.X, pt.Y - 44);
                }
            }
        }

        /// <summary>
        /// Use the Control key to move a node up and down, use the
        /// delete keyto remove a leaf node.
        /// </summary>
        void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only when the selected node has no children.
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Nodes.Count == 0)
            {
                IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
                if (iSec != null)
                {
                    iSec.App.BeginUpdate();
                    // KeyData must equal Delete exactly, so Delete with any modifier held does not
                    // remove the node.
                    if (e.KeyData == Keys.Delete)
                        DeleteNode(treeView1.SelectedNode, false);
                    else if (e.Control)
                    {
                        int newIdx = treeView1.SelectedNode.Index;

                        // Ctrl+Up or Ctrl+Down moves the target one place; any other Ctrl key
                        // leaves newIdx unchanged and nothing is swapped.
                        if (e.KeyCode == Keys.Up) newIdx--;
                        else if (e.KeyCode == Keys.Down) newIdx++;

                        if (newIdx != treeView1.SelectedNode.Index)
                        {
                            TreeNode catNode = treeView1.SelectedNode.Parent;
                            // Moves past either end of the category are ignored.
                            if (newIdx >= 0 && newIdx < catNode.Nodes.Count)
                            {
                                int outerIndex = treeView1.SelectedNode.Parent.Index;
                                TreeNode newNode = catNode.Nodes[treeView1.SelectedNode.Index];
                                TreeNode oldNode = catNode.Nodes[newIdx];

                                int iA = oldNode.Index;
                                int iB = newNode.Index;

                                // The tree nodes themselves stay in place; only the two section
                                // entries are swapped, and the nodes' tags and captions are
                                // re-read. Selecting oldNode then follows the moved item. For
                                // example, selected index 2 with Ctrl+Up swaps 1 and 2 and selects
                                // the node at 1.
                                if (iSec.Swap(outerIndex, iA, iB))
                                {
                                    newNode.Tag = iSec[outerIndex, iB];
                                    oldNode.Tag = iSec[outerIndex, iA];

                                    ProtocolCategories.Item type = (ProtocolCategories.Item)catNode.Tag;
                                    newNode.Text = CreateCategoryItemName(type, newNode.Index, newNode.Tag);
                                    oldNode.Text = CreateCategoryItemName(type, oldNode.Index, oldNode.Tag);

                                    treeView1.SelectedNode = oldNode;
                                }
                            }
                        }
                    }

                    iSec.App.EndUpdate(iSec);
                }
            }
        }

        /// <summary>
        /// Allow the comms nodes to be dragged and dropped.
        /// </summary>
        void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            // The type test is exact, so subclasses of TreeNode are not dragged; only leaves start
            // a drag, with Move as the sole effect.
            if (e.Item.GetType().Equals(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Item;
                if ((node).Nodes.Count == 0)
                    this.DoDragDrop(node, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Maps the context menu's top-left corner to screen space and then to tree client space to
        /// find the node it was opened over, or null for any other sender.
        /// </summary>
        TreeNode GetNodeUnderContextMenu(object sender)
        {
            if (sender != null && sender is ContextMenuStrip)
            {
                ContextMenuStrip m = (ContextMenuStrip)sender;
                Point pt = m.PointToScreen(m.DisplayRectangle.Location);
                return treeView1.GetNodeAt(treeView1.PointToClient(pt));
            }
            return null;
        }

        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                int addr = 0;
                if (int.TryParse(toolStripTextBox1.Text, out addr))
                {
                    // Only 1 to 255 is stored, cast to a byte; anything else, including
                    // non-numeric text, leaves the section's address unchanged.
                    if (addr > 0 && addr < 256)
                    {
                        IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications]
                            as IModbusSlave;
                        if (iSec != null)
                            iSec.Address = (byte)addr;
                    }
                }
            }
        }

        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                IModbusSlave iSec = this.DeviceApp[SectionCode.Setup_Communications]
                    as IModbusSlave;

                if (iSec != null)
                {
                    // The combo's position is converted straight into the enum value, which relies
                    // on the items added in _init from Enum.GetNames having values 0, 1, 2 and so
                    // on in order. The tree is rebuilt because the category set depends on the
                    // protocol.
                    iSec.Protocol = (edbProtocolType)Enum.ToObject(typeof(edbProtocolType),
                        toolStripComboBox1.SelectedIndex);
                    LoadTree(iSec);
                }
            }
        }
        #endregion

        /// <summary>
        /// Give this Document Device User and Type Name for the Caption String
        /// </summary>
        /// <returns>String version</returns>
        public override string ToString()
        {
            return Language.Name(223, this.DeviceApp);
        }


        /// <summary>
        /// Last mouse position seen, so the tooltip is hidden only when the pointer actually moves
        /// and not on repeated MouseMove events at the same spot.
        /// </summary>
        Point Pos = new Point(0, 0);
        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Location != Pos)
            {
                Pos = e.Location;
                UserOptions.HideToolTip(treeView1);
            }
        }

        #region Windows Form Designer generated code ======================================

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base class disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the toolbar holds the address box and the protocol combo and is docked
        /// above a fill-docked tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 25);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(529, 388);
            this.treeView1.TabIndex = 1;
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.treeView1.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.NodeMouseHover);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.treeView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseMove);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBox1,
            this.toolStripLabel2,
            this.toolStripComboBox1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(529, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(74, 22);
            this.toolStripLabel1.Text = "Unit Address";
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(70, 25);
            this.toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(78, 22);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(250, 25);
            this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            // 
            // FormEditComms
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormEditComms";
            this.Size = new System.Drawing.Size(529, 451);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
