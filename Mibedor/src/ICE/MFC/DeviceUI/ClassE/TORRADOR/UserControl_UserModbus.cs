/*
 * Edits a device's Modbus slave setup through the IModbusSlave found in the Setup_Communications
 * section. OnShowing loads the address and protocol into the top controls and fills treeView1 with
 * one node per protocol category, each holding its assigned variables. It also rebuilds
 * treeView_DeviceDatabase from the device's visible sections. Dragging or double-clicking database
 * entries, and pressing Delete or Ctrl+Up/Down in treeView1, call Insert, RemoveAt or Swap on the
 * slave, after which LayoutTree renumbers every alias. The user's access level enables or disables
 * the protocol combo box and gates dragging, double-click adding and deleting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Properties;
using System.Data;
using System.Windows.Input;

using static Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using static Mibedor.ICE.MFC.UserForms.Decorations.Misc;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	partial class UserControl_UserModbus : GCUserControl
	{
		/// <summary>
		/// Set true for the whole of loadTree, so the combo box and address handlers ignore the
		/// control writes loadTree makes; without it, setting the combo text could raise
		/// SelectedIndexChanged and re-enter loadTree.
		/// </summary>
		private bool isLoading = false;

		/// <summary>
		/// InitializeComponent has to run first because every later step uses the controls it
		/// creates; pForm is kept in dg, which all the section lookups below go through.
		/// </summary>
		public UserControl_UserModbus(MainFormGC pForm, string pName)
		{
			InitializeComponent();
			this.Name = pName;
			this.dg = pForm;
			//sets tooltip for the drag and drop button
			Populate.createDragAndDropTooltip(this.button_DragAndDropIcon);

			//create Protocol options combo box
			this.comboBox_ModbusOptions.Items.AddRange(Enum.GetNames(typeof(edbProtocolType)));

			//protocol selection changes reload the tree
			this.comboBox_ModbusOptions.SelectedIndexChanged += toolStripComboBox1_SelectedIndexChanged;
			// The combo items are the enum names in declaration order, and
			// toolStripComboBox1_SelectedIndexChanged turns SelectedIndex back into the enum with
			// Enum.ToObject, so this relies on the enum values being 0, 1, 2 in that order.
			this.comboBox_ModbusOptions.MouseWheel += Populate.Control_MouseWheel;

			//Variable options menu setup
			/////////////////////////////////////////////////////////////////////////
			treeView1.AllowDrop = true;
			// treeView1 is the drop target; drops from the database tree arrive here as TreeNode
			// data.
			treeView1.DragEnter += new DragEventHandler(onDragEnter);
			treeView1.DragDrop += new DragEventHandler(onDragDrop);
			treeView1.NodeMouseClick += TreeView1_NodeMouseClick;
			// The database tree is the drag source, and a double-click is a shortcut that adds the
			// clicked entry at the current treeView1 selection.
			this.treeView_DeviceDatabase.ItemDrag += TreeView_DeviceDatabase_ItemDrag;
			this.treeView_DeviceDatabase.NodeMouseDoubleClick += TreeView_DeviceDatabase_DoubleClick;
			// Delete removes a variable, and Ctrl+Up/Down swaps it with its neighbour.
			this.treeView1.KeyDown += TreeView1_KeyDown;

			//button_variableOptions highlight
			this.button_VariableOptions.BackgroundImage = Properties.Resources.buttonArchivesEmpty_Selected;

			//callback for a change in security access levels
			TORRADOR_Callbacks.AccessLvlChangedEvent += TORRADOR_Callbacks_AccessLvlChangedEvent;
			// Applied once now so the combo box matches the current level before any change event
			// arrives.
			UpdateUserAccess();
		}

		/// <summary>
		/// The level passed in is ignored; UpdateUserAccess reads it again from dg.UserAccess.
		/// </summary>
		private void TORRADOR_Callbacks_AccessLvlChangedEvent(AccessLevel accessLevel)
		{
			UpdateUserAccess();
		}

		/// <summary>  Setting up user security access levels  </summary>
		private void UpdateUserAccess()
		{
			// UserAccess is set only on connect; offline (none set) every level is open, as in MainFormGC.
			AccessLevel userLvl = (dg.UserAccess != null) ? dg.UserAccess.GetUserAccessLevel() : AccessLevel.Special;
			// Factory, Special and any level not listed enable protocol changes; Operator,
			// Technician and NoAccess disable them.
			switch (userLvl)
			{
				case AccessLevel.Operator:
					comboBox_ModbusOptions.Enabled = false;
					break;

				case AccessLevel.Technician:
					comboBox_ModbusOptions.Enabled = false;
					break;

				//Factory
				case AccessLevel.Factory:
					comboBox_ModbusOptions.Enabled = true;
					break;

				//Special
				case AccessLevel.Special:
					comboBox_ModbusOptions.Enabled = true;
					break;

				case AccessLevel.NoAccess:
					comboBox_ModbusOptions.Enabled = false;
					break;

				default:
					comboBox_ModbusOptions.Enabled = true;
					break;

			}
		}

		private void TreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
		}

		/// <summary>
		/// An address below 1 is replaced by 255 before loading, so the address box shows 255
		/// instead of 0.
		/// </summary>
		public override bool OnShowing()
		{
			IModbusSlave iSection = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
			if (iSection.Address < 1) iSection.Address = 255;
			loadTree(iSection);


			// The address controls are hidden only for ClassE devices whose discovery Major is 5
			// or more; for example, ClassE with Major 4 shows them, and ClassD shows them whatever
			// the Major.
			bool visible = dg.IApp.Link.Class != DeviceClass.ClassE || dg.IApp.DiscoveryInfo.Major < 5;
			label_ModbusDisplay1.Visible = visible;
			textBox_ModbusEntry1.Visible = visible;

            // Rebuilt on every showing, so sections that changed while the control was hidden are
            // picked up.
            updateDeviceDatabaseTreeview();
            return base.OnShowing();
		}

        /// <summary>
        /// Works in two passes: it first builds a DeviceNode tree for each wanted section, then
        /// reconciles the existing TreeView against those trees without clearing it, so nodes whose
        /// IDeviceObject is still present are reused instead of recreated.
        /// </summary>
        private void updateDeviceDatabaseTreeview()
        {
            /////////////////////////////////////////////////
            // first step, lets build the tree structure from the sections that we care about.
            IDeviceSection[] sections = dg.IApp.ToArray();
            List<DeviceNode> nodes = new List<DeviceNode>();
            foreach (IDeviceSection obj in sections)
            {
                // Support sections and hidden sections never reach the database tree.
                if (obj.Classification != SectionClass.Support && obj.Visible)
                {
                    bool visit = false;
                    switch (obj.SectionID)
                    {
                        // Calibration tables are offered only when the device is ClassD.
                        case SectionCode.Setup_Calibration_Tables:
                            if (dg.IApp.Link.Class == DeviceClass.ClassD) visit = true;
                            break;

                        // These sections are never offered, whatever the device class.
                        case SectionCode.Invalid:
                        case SectionCode.Setup_Communications:
                        case SectionCode.Setup_Display:
                        case SectionCode.Result_UserArchive:
                        case SectionCode.Result_Alarms:
                        case SectionCode.OS_Sample_Data:
                        case SectionCode.Setup_Analyses:
                            break;

                        // Analysis results are offered only when the section is an
                        // IAnalysisResults holding at least one entry.
                        case SectionCode.Result_Analysis:
                            if (obj is IAnalysisResults)
                                if ((obj as IAnalysisResults).Array.Count > 0) visit = true;
                            break;

                        default:
                            visit = true;
                            break;
                    }

                    if (visit)
                    {
                        // A failure while building one section is posted and the loop moves on, so
                        // one bad section does not empty the whole tree.
                        try
                        {
                            DeviceNode root = new DeviceNode(obj);
                            // A section that yields no children is dropped, because it would show
                            // as an empty branch.
                            if (root.Children != null && root.Children.Count > 0)
                            {
                                bool svNode = false;
                                // Sections that share an ObjectName are folded into the first one
                                // found; for example, two sections both named X become one root
                                // with the merged children.
                                for (int i = 0; i < nodes.Count; i++) if (nodes[i].Obj.ObjectName == root.Obj.ObjectName)
                                    {
                                        nodes[i].Merge(root);
                                        svNode = true;
                                        break;
                                    }

                                if (!svNode) nodes.Add(root);
                            }
                        }
                        catch (Exception ex)
                        {
                            Program.PostException(ex, true);
                        }
                    }
                }
            }

            /////////////////////////////////////////////////
            // second step, step through the structure and manage the UI tree.
            treeView_DeviceDatabase.BeginUpdate();
            // A root whose branch ends up empty is removed if it was shown before and is never
            // added if it is new.
            foreach (DeviceNode obj in nodes)
            {
                TreeNode member = _findNode(obj, treeView_DeviceDatabase.Nodes);
                bool previously = member != null;
                if (member == null) member = _createTreeNode(obj);

                _updateBranch(member.Nodes, obj);
                if (member.Nodes.Count > 0)
                {
                    if (!previously) treeView_DeviceDatabase.Nodes.Add(member);
                    // Roots show no tooltip, even though _createTreeNode gave them a description.
                    member.ToolTipText = null;
                }
                else
                {
                    if (previously) treeView_DeviceDatabase.Nodes.Remove(member);
                }
            }

            treeView_DeviceDatabase.EndUpdate();
        }

        /// <summary>
        /// Matches by reference between the node's Tag and the IDeviceObject, and searches only the
        /// given collection, not deeper levels; the first match wins.
        /// </summary>
        private static TreeNode _findNode(DeviceNode obj, TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
                if (nodes[i].Tag == obj.Obj)
                    return nodes[i];
            return null;
        }

        /// <summary>
        /// Image 0 marks objects that have children, 1 marks result leaves and 2 marks other
        /// leaves; a negative ObjectID gets no tooltip.
        /// </summary>
        private static TreeNode _createTreeNode(DeviceNode dNode)
        {
            IDeviceObject obj = dNode.Obj;
            TreeNode member = new TreeNode(obj.ObjectName);
            member.Tag = obj;
            if (obj.ObjectID >= 0) member.ToolTipText = Language.Desc(obj.ObjectID);
            if (obj.Children != null && obj.Children.Length != 0) member.SelectedImageIndex = member.ImageIndex = 0;
            else member.ImageIndex = member.SelectedImageIndex = (obj.IsResult) ? 1 : 2;
            return member;
        }

        /// <summary>
        /// Brings a node collection into line with parentObject.Children: stale nodes are purged,
        /// then the node for each child is placed at that child's index, so parentNode[i]
        /// corresponds to Children[i] for the recursion below (given distinct Obj references). For
        /// example, view [B, A] with children [A, B, C]: A is moved to 0, B stays at 1, and C is
        /// added at 2.
        /// </summary>
        private static void _updateBranch(TreeNodeCollection parentNode, DeviceNode parentObject)
        {
            List<DeviceNode> DeviceNodes = parentObject.Children;
            _purge(parentNode, DeviceNodes);
            if (DeviceNodes != null)
            {
                for (int n = 0; n < DeviceNodes.Count; n++)
                {
                    TreeNode treeNode = _findNode(DeviceNodes[n], parentNode);
                    if (treeNode == null)
                    {
                        treeNode = _createTreeNode(DeviceNodes[n]);
                        if (n < parentNode.Count) parentNode.Insert(n, treeNode);
                        else parentNode.Add(treeNode);
                    }
                    else
                    {
                        // Keeps the label in step if the object has been renamed.
                        if (treeNode.Text != DeviceNodes[n].Obj.ObjectName) treeNode.Text = DeviceNodes[n].Obj.ObjectName;
                        if (treeNode.Index != n)
                        {
                            // The node is taken out before being reinserted at n; when n has
                            // passed the end, it is appended instead.
                            parentNode.RemoveAt(treeNode.Index);
                            if (n < parentNode.Count) parentNode.Insert(n, treeNode);
                            else parentNode.Add(treeNode);
                        }
                    }
                }

                // Recurses into each child pair by position, which the reordering above has made
                // consistent.
                for (int i = 0; i < parentNode.Count; i++) _updateBranch(parentNode[i].Nodes, parentObject.Children[i]);
            }
        }

        /// <summary>
        /// A null or empty list clears every node; otherwise any node whose Tag is not in the list
        /// is removed, and p is stepped back so the node that shifts into slot p is still checked.
        /// </summary>
        private static void _purge(TreeNodeCollection parentNode, List<DeviceNode> list)
        {
            if (list == null || list.Count == 0) parentNode.Clear();
            else for (int p = 0; p < parentNode.Count; p++) if (_indexOf(parentNode[p], list) < 0)
                    { parentNode.RemoveAt(p); p--; }
        }

        /// <summary>
        /// Uses the same reference comparison of Tag against Obj as _findNode.
        /// </summary>
        private static int _indexOf(TreeNode tn, List<DeviceNode> list)
        {
            for (int i = 0; i < list.Count; i++) if (tn.Tag == list[i].Obj) return i;
            return -1;
        }

        /// <summary>
        /// Dragging requires the access level cast to int to be at least 2, which depends on the
        /// enum's numeric order; when no UserAccess is set, Special is used. Only an item whose
        /// type is exactly TreeNode starts a drag.
        /// </summary>
        private void TreeView_DeviceDatabase_ItemDrag(object sender, ItemDragEventArgs e)
		{
            AccessLevel userLvl = (dg.UserAccess != null) ? dg.UserAccess.GetUserAccessLevel() : AccessLevel.Special;

            if ((int)userLvl >= 2)
            {

                if (sender == this.treeView_DeviceDatabase)
					if (e.Item.GetType().Equals(typeof(TreeNode)))
					this.treeView_DeviceDatabase.DoDragDrop(e.Item, DragDropEffects.Move);
            }
		}

		/// <summary>
		/// Uses the same level check as dragging, then adds through AddOnDoubleClick.
		/// </summary>
		private void TreeView_DeviceDatabase_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
            AccessLevel userLvl = (dg.UserAccess != null) ? dg.UserAccess.GetUserAccessLevel() : AccessLevel.Special;
            if ((int)userLvl >= 2)
            {
            AddOnDoubleClick(e.Node);
			}
        }

        /// <summary>
        /// Rebuilds treeView1 from scratch, with one category node for each protocol category and
        /// one alias node for each slave entry; when iSec is null, the tree is just left empty.
        /// Node texts are not set here, because LayoutTree writes them afterwards.
        /// </summary>
        private void loadTree(IModbusSlave iSec)
		{
			isLoading = true;
			treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            if (iSec != null)
            {
                textBox_ModbusEntry1.Text = iSec.Address.ToString();

                comboBox_ModbusOptions.BeginUpdate();
                // The text matches an item, because the items are the enum names.
                comboBox_ModbusOptions.Text = iSec.Protocol.ToString();
                comboBox_ModbusOptions.EndUpdate();
                ProtocolCategories.Item[] cats = ProtocolCategories.GetCategorys(iSec.Protocol);
                for (int c = 0; c < cats.Length; c++)
                {
                    TreeNode catNode = CreateCategory(cats[c]);
                    // c serves both as the category position in the tree and as the slave's
                    // category index; the later Insert, RemoveAt, Swap and indexer calls rely on
                    // category node Index equalling that slave index.
                    for (int b = 0; b < iSec.GetCount(c); b++)
                    {
                        IVariableAttribute va = iSec[c, b];
                        catNode.Nodes.Add(CreateAliasNode(va));
                    }
                    treeView1.Nodes.Add(catNode);
                }
                treeView1.EndUpdate();
                // Called after EndUpdate because LayoutTree opens its own BeginUpdate/EndUpdate
                // pair.
                LayoutTree(iSec);
            }
            else
            {
                treeView1.EndUpdate();
            }
            isLoading = false;
		}

		/// <summary>
		/// Category nodes start with image 0, the same image DeleteNode restores when a category
		/// empties; addKeysFromDragDrop switches it to 1 after adding.
		/// </summary>
		private TreeNode CreateCategory(ProtocolCategories.Item category)
		{
			TreeNode node = new TreeNode();
            node.Tag = category;
            node.ImageIndex = node.SelectedImageIndex = 0;
            node.BackColor = Color.White;
            node.NodeFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			return node;
		}

        /// <summary>
        /// Acts only on a selected leaf under a category. Every key press there is bracketed by
        /// iSec.App.BeginUpdate and EndUpdate(iSec), and Delete also requires the access level
        /// check.
        /// </summary>
        private void TreeView1_KeyDown(object sender, KeyEventArgs e)
        {
            AccessLevel userLvl = (dg.UserAccess != null) ? dg.UserAccess.GetUserAccessLevel() : AccessLevel.Special;
            if (this.treeView1.SelectedNode != null)
            {
                if (this.treeView1.SelectedNode.Nodes.Count == 0 && this.treeView1.SelectedNode.Parent != null) // implies selection of an item and not a category
                {
                    IModbusSlave iSec = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
                    if (iSec != null)
                    {
                        iSec.App.BeginUpdate();
                        if (e.KeyData == Keys.Delete)
                        {
                            if ((int)userLvl >= 2)
                            {
                                DeleteNode(this.treeView1.SelectedNode, false);
                            }
                        }
                        else if (e.Control)
                        {
                            // Computes the target row; for example, index 3 with Ctrl+Up gives 2,
                            // while index 0 with Ctrl+Up gives -1, which the bounds check rejects.
                            int direction = this.treeView1.SelectedNode.Index;
                            if (e.KeyCode == Keys.Up) direction--;
                            else if (e.KeyCode == Keys.Down) direction++;
                            if (direction != this.treeView1.SelectedNode.Index)
                            {
                                TreeNode parent = this.treeView1.SelectedNode.Parent;
                                if (direction >= 0 && direction < parent.Nodes.Count)
                                {
                                    int category = this.treeView1.SelectedNode.Parent.Index;
                                    TreeNode node1 = parent.Nodes[this.treeView1.SelectedNode.Index];
                                    TreeNode node2 = parent.Nodes[direction];
                                    // The tree nodes are not moved. After a successful Swap, their
                                    // Tags are refreshed from the slave and their labels
                                    // recomputed, and selection moves to node2 so the highlight
                                    // follows the moved item.
                                    int row1 = node2.Index;
                                    int row2 = node1.Index;
                                    if (iSec.Swap(category, row1, row2))
                                    {
                                        node1.Tag = iSec[category, row2];
                                        node2.Tag = iSec[category, row1];
                                        ProtocolCategories.Item cat = (ProtocolCategories.Item)parent.Tag;
                                        node1.Text = CreateCategoryItemName(cat, node1.Index, node1.Tag);
                                        node2.Text = CreateCategoryItemName(cat, node2.Index, node2.Tag);
                                        this.treeView1.SelectedNode = node2;
                                    }
                                }
                            }
                        }
                        iSec.App.EndUpdate(iSec);
                    }
                }

            }
        }
        /// <summary>
        /// In a dependent category each item takes two alias numbers; for example, BaseAlias 100,
        /// dependent, index 3 gives alias 106.
        /// </summary>
        private string CreateCategoryItemName(ProtocolCategories.Item cat, int index, object obj)
		{
			if (cat.IsDependant) index *= 2;
			return CreateCategoryItemName(cat.BaseAlias + index, obj);
		}

		/// <summary>
		/// Anything other than a TreeNode tagged with an IDeviceObject, or a check that throws,
		/// gets the None effect.
		/// </summary>
		private void onDragEnter(object sender, DragEventArgs e)
		{
			try
			{
				if (isValidDrop(e))
				{
					e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
					return;
				}
			}
			catch (Exception ex)
			{
				Program.PostException(ex, true);
			}
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// The dropped node is expanded into its leaf descendants, and the drop point picks the
		/// target position.
		/// </summary>
		private void onDragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (isValidDrop(e))
				{
					List<TreeNode> collection = getDropNodes((TreeNode)e.Data.GetData(typeof(TreeNode)));
					addKeysFromDragDrop(collection, new Point(e.X, e.Y));
				}
			}
			catch (Exception ex)
			{
				Program.PostException(ex, true);
			}
		}

		private static bool isValidDrop(DragEventArgs e)
		{
			TreeNode parent = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			return parent != null && parent.Tag != null && parent.Tag is IDeviceObject;
		}

		/// <summary>
		/// Returns the leaves in depth-first display order; for example, a node with children A (a
		/// leaf) and B (holding B1 and B2) gives [A, B1, B2], and a leaf returns just itself.
		/// </summary>
		private static List<TreeNode> getDropNodes(TreeNode parent)
		{
			List<TreeNode> collection = new List<TreeNode>();
			if (parent.Nodes.Count == 0)
			{
				collection.Add(parent);
			}
			else
			{
				foreach (TreeNode node in parent.Nodes)
				{
					List<TreeNode> clist = getDropNodes(node);
					foreach (TreeNode tn in clist) collection.Add(tn);
				}

			}
			return collection;
		}

		// <remarks>User is dragging an item from the database view to the modbus configuration view.</remarks>
		private void addKeysFromDragDrop(List<TreeNode> collection, Point pt)
		{
			// The drop point is in screen coordinates, so it is converted first; dropping on empty
			// space leaves no selection, and then nothing is added.
			this.treeView1.SelectedNode = this.treeView1.GetNodeAt(this.treeView1.PointToClient(pt));
			addKeysFromDragDrop(collection);
		}

		/// <remarks>All nodes passed from the database, are validated as "variables"</remarks>
		private void addKeysFromDragDrop(List<TreeNode> collection)
		{
			// With a category selected, items go in at position 0; with an item selected, they go
			// in just after it. Each inserted node becomes the new selection, so the batch keeps
			// its order; for example, with the item at index 2 selected, X and Y go in at 3 and 4.
			IModbusSlave iSec = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
			if (iSec != null)
			{
				TreeNode category, selected = this.treeView1.SelectedNode;
				if (selected != null)
				{
					if (selected.Tag is ProtocolCategories.Item) category = selected;
					else category = selected.Parent;

					iSec.App.BeginUpdate();
					treeView1.BeginUpdate();
				foreach (TreeNode node in collection)
				{
					IVariableAttribute a = null;
					// A node already inside treeView1 is removed first and then reinserted (a
					// move); a node tagged with an IVariableAttribute is used as it is; anything
					// else gets a new attribute created from its device object.
					if (node.Parent != null && node.Parent.Tag is ProtocolCategories.Item)
						a = DeleteNode(node, true);
					else if (node.Tag is IVariableAttribute) a = node.Tag as IVariableAttribute;
					else a = iSec.App.CreateVariableAttribute(iSec, node.Tag as IDeviceObject);

						if (a != null && a.IsValid)
                        {
                                int index = ReferenceEquals(category, selected) ? 0 : selected.Index + 1;

                                // If the slave rejects the insert and returns null, the tree is
                                // left untouched for that item.
                                a = iSec.Insert(category.Index, index, a);
                                if (a != null)
                                {
                                    TreeNode anode = CreateAliasNode(a);
                                    if (index >= category.Nodes.Count) category.Nodes.Add(anode);
                                    else category.Nodes.Insert(index, anode);
                                    selected = anode;
                                }
                        }


					}
					// Layout runs once for the whole batch, which is why the moves above pass
					// inhibitDraw as true.
					if (selected != null) treeView1.SelectedNode = selected;
					treeView1.EndUpdate();
					category.Expand();
					category.ImageIndex = category.SelectedImageIndex = 1;
					LayoutTree(iSec);
					iSec.App.CancelUpdates();
				}
			}
		}

		/// <summary>
		/// Removes only leaves. Selection first moves to the previous sibling, then to the next one
		/// if there is one. The node's Index is read by RemoveAt before node.Remove detaches it.
		/// The removed attribute is returned so a move can reinsert it, and inhibitDraw skips the
		/// relayout and the category image reset.
		/// </summary>
		private IVariableAttribute DeleteNode(TreeNode node, bool inhibitDraw)
		{
			IModbusSlave iSec = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
			if (node.Nodes.Count == 0 && iSec != null)
			{
				IVariableAttribute a = null;
				TreeNode category = node.Parent;
				if (ReferenceEquals(node, this.treeView1.SelectedNode))
				{
					if (node.Level > 0) this.treeView1.SelectedNode = node.PrevNode;
					else this.treeView1.SelectedNode = node.Parent;
				}
				a = iSec.RemoveAt(category.Index, node.Index);
				if (node.NextNode != null)
					this.treeView1.SelectedNode = node.NextNode;
				node.Remove();
				if (!inhibitDraw)
				{
					LayoutTree(iSec);
					if (category.Nodes.Count == 0)
						category.ImageIndex = category.SelectedImageIndex = 0;
				}
				return a;
			}
			return null;
		}

		/// <summary>
		/// Entries are wrapped in new parentless TreeNodes, so addKeysFromDragDrop treats them as
		/// new additions rather than moves; they go in at the current treeView1 selection, and
		/// nothing is added without a selection.
		/// </summary>
		public override void AddOnDoubleClick(object node)
		{
			if (node is TreeNode && (node as TreeNode).Tag is IDeviceObject)
			{
				List<TreeNode> collection = new List<TreeNode>();
				TreeNode orphan = new TreeNode();
				orphan.Tag = (node as TreeNode).Tag;
				collection.Add(orphan);
				addKeysFromDragDrop(collection);
			}
			else if (node is List<IVariableAttribute>)
			{
				List<IVariableAttribute> list = node as List<IVariableAttribute>;
				List<TreeNode> collection = new List<TreeNode>();
                foreach (IVariableAttribute va in list)
                {
                    TreeNode orphan = new TreeNode();
                    orphan.Tag = va;
                    collection.Add(orphan);
                }
                addKeysFromDragDrop(collection);
            }
		}

		/// <summary>
		/// Renumbers treeView1: each category header becomes "Name [count]", and each child's Tag
		/// is reloaded from the slave by position, so Tags stay in step after any insert or remove.
		/// Aliases step by 2 in dependent categories; for example, a dependent category with
		/// BaseAlias 100 and three items gives 100, 102, 104.
		/// </summary>
		private void LayoutTree(IModbusSlave iSec)
		{
			this.treeView1.BeginUpdate();
			Cursor c = this.treeView1.Cursor;
			this.treeView1.Cursor = Cursors.WaitCursor;
			
			int ii = 0;
			foreach (TreeNode node in this.treeView1.Nodes)
			{
				int a = InitializeAliasByCategory(node);
				if (a >= 0)
				{
					int jj = 0;
					ProtocolCategories.Item cat = (ProtocolCategories.Item)node.Tag;
					node.Text = string.Format("{0} [{1}]", cat.Name, node.Nodes.Count);
					foreach (TreeNode tn in node.Nodes)
					{
						tn.Tag = iSec[ii, jj];
						tn.Text = CreateCategoryItemName(a, tn.Tag);
						a++;
						if (cat.IsDependant) a++;
						jj++;
					}
				}
				ii++;
			}

			this.treeView1.Cursor = c;
			this.treeView1.EndUpdate();
		}

		/// <summary>
		/// Text stays empty until LayoutTree names the node.
		/// </summary>
		private TreeNode CreateAliasNode(IVariableAttribute va)
		{
			TreeNode node = new TreeNode();
			node.Name = "Dragable";
            node.ImageIndex = node.SelectedImageIndex = 2;
			node.Tag = va;
            return node;
		}

		/// <summary>
		/// Returns -1 for a node that is not a category, which makes LayoutTree skip it. A
		/// dependent category starts after the items of the preceding categories that share its
		/// BaseAlias. For example, non-dependent P (base 100, 3 items) followed by dependent Q
		/// (base 100) starts Q at 103, giving 103, 105, 107. The walk stops at the first category
		/// with a different base.
		/// </summary>
		private int InitializeAliasByCategory(TreeNode category)
		{
			int retval = -1;
			if (category.Tag is ProtocolCategories.Item)
			{
				ProtocolCategories.Item cat = (ProtocolCategories.Item)category.Tag;
				retval = cat.BaseAlias;
				if (cat.IsDependant)
				{
					// count nodes in the preceding categories.
					for (TreeNode node = category.PrevNode; node != null; node = node.PrevNode)
					{
						ProtocolCategories.Item pcat = (ProtocolCategories.Item)node.Tag;
						if (pcat.BaseAlias != cat.BaseAlias) break; // we found the beginning of a different sequence.
						if (pcat.IsDependant) retval += node.Nodes.Count * 2;
						else retval += node.Nodes.Count;
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// An empty slot shows the alias with localized text 244; a filled one shows the alias, the
		/// object path and the text, as in "(103) - path [text]".
		/// </summary>
		private string CreateCategoryItemName(int alias, object obj)
		{
			if (obj == null) return string.Format("({0}) - {1}", alias, Language.Name(244));
			else
			{
				string a = (obj as IVariableAttribute).ObjectPath;
				string t = (obj as IVariableAttribute).Text;
				return string.Format("({0}) - {1} [{2}]", alias, a, t);
			}
		}

		/// <summary>
		/// Only whole numbers from 1 to 255 reach the slave; input such as "0", "300" or "abc" is
		/// ignored, and the stored address stays as it was.
		/// </summary>
		private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				int val = 255;
				if (Int32.TryParse(this.textBox_ModbusEntry1.Text, out val))
				{
					if (val > 0 && val < 256)
					{
						IModbusSlave iSec = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
						if (iSec != null) 
						{	
							iSec.Address = (byte)val;
						}
					}
				}
			}
		}

		/// <summary>
		/// The protocol decides the categories, so the tree is reloaded after every change of
		/// protocol.
		/// </summary>
		private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				IModbusSlave iSec = dg.IApp[SectionCode.Setup_Communications] as IModbusSlave;
				if (iSec != null)
				{
					iSec.Protocol = (edbProtocolType)Enum.ToObject(typeof(edbProtocolType), comboBox_ModbusOptions.SelectedIndex);
					loadTree(iSec);
				}
			}
		}

		public override string ToString()
		{
			return Language.Name(223, dg.IApp);
		}

        // Checks to see if the mouse has moved.  If the mouse has moved, we want to 
        // ensure that the legend tooltip disappears, if the mouse hasn't moved, the
        // tooltip stays visible.
        private Point Pos = new Point(0, 0);
        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
            // Pos starts at (0, 0), so the first move anywhere else hides the tooltip.
            if (e.Location != Pos)
            {
                Pos = e.Location;       // Reset the mouse position.
                Misc.HideToolTip(treeView1);
            }
        }

        private void button_VariableOptions_Click(object sender, EventArgs e)
        {
            Populate.ShowHideVariableManu(this.panel_VarOptionsMenu, sender as Button);
        }
        /// <summary>
        /// Passes button_VariableOptions instead of the sender, so both buttons act on the same
        /// panel and button pair.
        /// </summary>
        private void button_HideVarMenu_Click(object sender, EventArgs e)
        {
            Populate.ShowHideVariableManu(this.panel_VarOptionsMenu, this.button_VariableOptions);
        }

        /// <summary>
        /// A value type holding a reference to a list, so copies share Children; this is why
        /// Children[bestIndex].Merge updates the stored tree even though the indexer returns a
        /// copy.
        /// </summary>
        private struct DeviceNode
        {
            public IDeviceObject Obj;
            public List<DeviceNode> Children;

            /// <summary>
            /// Builds the tree recursively from the flattened children. Complex children are kept
            /// only if they have children of their own, and Children is null, not empty, for a
            /// leaf.
            /// </summary>
            public DeviceNode(IDeviceObject obj)
            {
                Obj = obj;
                List<IDeviceObject> objects = new List<IDeviceObject>();
                _addObjects(obj, objects);
                if (objects.Count > 0)
                {
                    Children = new List<DeviceNode>();
                    for (int i = 0; i < objects.Count; i++)
                    {
                        DeviceNode child = new DeviceNode(objects[i]);
                        if (objects[i].DataType != edbDataTypeCode.Complex) Children.Add(child);
                        else if (child.Children != null && child.Children.Count > 0) Children.Add(child);
                    }
                }
                else Children = null;
            }

            /// <summary>
            /// Each incoming child merges into the existing child with the highest positive match
            /// count, with ties going to the first; a child with no match is appended. Nothing
            /// happens when either side has null Children.
            /// </summary>
            public void Merge(DeviceNode node)
            {
                if (node.Children != null && Children != null)
                {
                    for (int n = 0; n < node.Children.Count; n++)
                    {
                        int bestIndex = -1;
                        int bestCount = -1;
                        for (int i = 0; i < Children.Count; i++)
                        {
                            int count = _getMatchCount(node.Children[n], Children[i]);
                            if (count > 0 && count > bestCount)
                            {
                                bestCount = count;
                                bestIndex = i;
                            }
                        }

                        if (bestIndex >= 0) Children[bestIndex].Merge(node.Children[n]);
                        else Children.Add(node.Children[n]);
                    }
                }
            }

            /// <summary>
            /// Returns 0 when the names differ; otherwise it counts every equal pair of path
            /// segments across all positions, so a repeated segment counts more than once. For
            /// example, segments A, B, C against A, X, C give 2.
            /// </summary>
            private static int _getMatchCount(DeviceNode n1, DeviceNode n2)
            {
                if (n1.Obj.ObjectName != n2.Obj.ObjectName) return 0;

                string[] path1 = n1.Obj.ObjectPath.Split(new char[] { DeviceObject.PathSeparator });
                string[] path2 = n2.Obj.ObjectPath.Split(new char[] { DeviceObject.PathSeparator });
                int matches = 0;
                for (int i = 0; i < path1.Length; i++)
                    for (int j = 0; j < path2.Length; j++) if (path1[i] == path2[j]) matches++;
                return matches;
            }

            public override string ToString()
            {
                // Shows the name and the child count, with 0 when Children is null.
                return string.Format("{0} [{1}]", Obj.ObjectName, Children != null ? Children.Count : 0);
            }

            /// <summary>
            /// Flattens the active children: an object that is RepresentedByChildren is replaced by
            /// its own children (recursively), and a morph is replaced by its MorphedObject when
            /// that is an IDeviceObject, or kept as itself otherwise.
            /// </summary>
            private static void _addObjects(IDeviceObject parentObject, List<IDeviceObject> list)
            {
                IDeviceObject[] children = parentObject.GetActiveChildren();
                if (children != null)
                {
                    for (int i = 0; i < children.Length; i++)
                    {
                        if (children[i].RepresentedByChildren) _addObjects(children[i], list);
                        else if (children[i] is IDeviceMorph)
                        {
                            IDeviceObject morphed = (children[i] as IDeviceMorph).MorphedObject as IDeviceObject;
                            if (morphed != null) list.Add(morphed);
                            else list.Add(children[i]);
                        }
                        else list.Add(children[i]);
                    }
                }
            }
        }
    }
}
