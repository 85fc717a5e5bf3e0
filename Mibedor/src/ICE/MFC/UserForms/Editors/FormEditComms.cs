/*
 * Edits a device's communications setup section as a Modbus slave map. The tree shows one category
 * node per protocol category, and each category holds leaf nodes for the slave's variable
 * attributes. A toolbar sets the unit address and the protocol. LoadTree rebuilds the nodes from
 * the IModbusSlave, and LayoutTree relabels them in place. Drag-drop, double-click, Delete and
 * Ctrl+Up/Down change the slave through Insert, RemoveAt and Swap. These edits depend on each
 * category node's Index equalling the slave's list index, and each leaf's Index equalling its
 * position in that list.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
	using Desktop;
	using Attributes;
	using static Services.DrawingTools;

	[Section(SectionCode.Setup_Communications)]
	internal class FormEditComms : DeskContent
	{
		private TreeView treeView1;
		private ToolStrip toolStrip1;
		private ToolStripLabel toolStripLabel1;
		private ToolStripTextBox toolStripTextBox1;
		private ToolStripLabel toolStripLabel2;
		private ToolStripComboBox toolStripComboBox1;

		/// <summary>
		/// Stays true while LoadTree writes the toolbar controls. This stops the TextChanged and
		/// SelectedIndexChanged handlers from writing the loaded values back, or from reloading the
		/// tree recursively.
		/// </summary>
		private Boolean isLoading = false;
		/// <summary>
		/// Holds the last mouse position seen, so the tooltip is hidden only when the pointer
		/// really moves.
		/// </summary>
		private Point Pos = new Point(0, 0);

		private System.ComponentModel.IContainer components = null;

		public FormEditComms()
		{
			// Required for Windows Form Designer support
			this._init();
		}

		public FormEditComms(BasketDevice basket) : base(basket)
		{
			this._init();
		}

		private void _init()
		{
			this.InitializeComponent();

			// The combo lists the enum names in declaration order. The selected index is later
			// turned back into a protocol with Enum.ToObject, so the index and the protocol match
			// only while the enum values equal their positions.
			this.toolStripComboBox1.Items.AddRange(Enum.GetNames(typeof(edbProtocolType)));

			this.treeView1.AllowDrop = true;
			this.treeView1.DragEnter += this.onDragEnter;
			this.treeView1.DragDrop += this.onDragDrop;

			this.treeView1.BackColor = IndexAreaBrush.Color;
			this.treeView1.ForeColor = IndexTextBrush.Color;
		}

		public override void OnContentLoad()
		{
			base.OnContentLoad();
			var iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
			// An address below 1 is shown as 255, which keeps the text box inside the 1 to 255
			// range that its change handler accepts.
			if (iSec.Address < 1) iSec.Address = 255;
			this.LoadTree(iSec);
			// The address controls are hidden only for a Class E device whose discovery major
			// version is 5 or higher. For example, Class E with major 4 shows them, and Class E
			// with major 5 hides them.
			var onlyClassE = !(
				this.DeviceApp.Link.Class == DeviceClass.ClassE
			 && this.DeviceApp.DiscoveryInfo.Major >= 5);

			this.toolStripLabel1.Visible =
			this.toolStripTextBox1.Visible = onlyClassE;
		}

		public override void OnContentChanged(IDeviceObject pIObj)
		{
			base.OnContentChanged(pIObj);
			var iSec = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
			// This only relabels the existing nodes, so the slave's category and item counts must
			// still match the tree.
			this.LayoutTree(iSec);
		}

		public override void OnPrepareShow()
		{
			this.SetVariableDatabaseVisible(DatabaseDisplayStyle.All);
		}

		/// <summary>
		/// Builds category node i from entry i of the protocol's category list, and gives it one
		/// leaf per slave entry (i, j). The node texts are left empty here, and LayoutTree fills
		/// them in. When the slave is null the tree is only cleared.
		/// </summary>
		private void LoadTree(IModbusSlave iSec)
		{
			this.isLoading = true;
			this.treeView1.BeginUpdate();
			this.treeView1.Nodes.Clear();

			if (iSec != null)
			{
				this.toolStripTextBox1.Text = iSec.Address.ToString();
				this.toolStripComboBox1.BeginUpdate();
				this.toolStripComboBox1.Text = iSec.Protocol.ToString();
				this.toolStripComboBox1.EndUpdate();
				var cats = ProtocolCategories.GetCategorys(iSec.Protocol);

				for (var i = 0; i < cats.Length; i++)
				{
					var category = this.CreateCategory(cats[i]);

					for (var j = 0; j < iSec.GetCount(i); j++)
					{
						var va = iSec[i, j];
						category.Nodes.Add(this.CreateAliasNode(va));
					}
					this.treeView1.Nodes.Add(category);
				}
				// EndUpdate comes first because LayoutTree opens and closes its own update block.
				this.treeView1.EndUpdate();
				this.LayoutTree(iSec);
			}
			else
				this.treeView1.EndUpdate();

			this.isLoading = false;
		}

		private TreeNode CreateAliasNode(IVariableAttribute va)
		{
			var result = new TreeNode();
			result.Name = "Dragable";
			// Image indices are 2 for an item leaf, 0 for an empty category and 1 for a category
			// that has received items.
			result.ImageIndex = result.SelectedImageIndex = 2;
			result.Tag = va;
			return result;
		}

		private TreeNode CreateCategory(ProtocolCategories.Item category)
		{
			var result = new TreeNode();
			result.Tag = category;
			result.ImageIndex = result.SelectedImageIndex = 0;
			result.NodeFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
			return result;
		}

		/// <summary>
		/// Returns the first alias number for a category, or -1 when the node's tag is not a
		/// category item. A dependant category walks back through the earlier categories that share
		/// its BaseAlias and skips past their aliases: 1 per item in a plain category, 2 per item
		/// in a dependant one. For example, a plain category with base 100 and 3 items, followed by
		/// a dependant category with base 100, gives the second one a start of 103. The walk stops
		/// at the first earlier category with a different base.
		/// </summary>
		private Int32 InitializeAliasByCategory(TreeNode category)
		{
			var result = -1;
			
			if (category.Tag is ProtocolCategories.Item)
			{
				var pcat = (ProtocolCategories.Item)category.Tag;
				result = pcat.BaseAlias;

				if (pcat.IsDependant)
				{
					for (TreeNode node = category.PrevNode; node != null; node = node.PrevNode)
					{
						var _ptag = (ProtocolCategories.Item)node.Tag;

						if (_ptag.BaseAlias != pcat.BaseAlias)
							break;

						if (_ptag.IsDependant)
							result += node.Nodes.Count * 2;
						else
							result += node.Nodes.Count;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// The index counts every top-level node, even one that yields -1, so it stays equal to the
		/// slave's category index. Each leaf's Tag is re-read from the slave, and its alias
		/// advances by 2 in dependant categories. For example, base 40 with 3 dependant items is
		/// labelled 40, 42 and 44.
		/// </summary>
		private void LayoutTree(IModbusSlave iSec)
		{
			this.treeView1.BeginUpdate();
			var pointer = this.treeView1.Cursor;
			this.treeView1.Cursor = Cursors.WaitCursor;

			var index = 0;

			foreach (TreeNode category in this.treeView1.Nodes)
			{
				var baseAlias = this.InitializeAliasByCategory(category);

				if (baseAlias >= 0)
				{
					var cati = 0;
					var pcat = (ProtocolCategories.Item)category.Tag;
					category.Text = string.Format("{0} [{1}]", pcat.Name, category.Nodes.Count);

					foreach (TreeNode node in category.Nodes)
					{
						node.Tag = iSec[index, cati];
						node.Text = this.CreateCategoryItemName(baseAlias, node.Tag);
						baseAlias++;
						if (pcat.IsDependant)
							baseAlias++;
						cati++;
					}
				}
				index++;
			}
			this.treeView1.Cursor = pointer;
			this.treeView1.EndUpdate();
		}

		/// <summary>
		/// A null entry is labelled with the localized empty text instead of its path and name.
		/// </summary>
		private String CreateCategoryItemName(Int32 alias, object obj)
		{
			if (obj == null)
			{
				return string.Format("({0}) - {1}", alias, Language.Name(Strings.ID.InProperty_Empty));
			}
			else
			{
				var path = ((IVariableAttribute)obj).ObjectPath;
				var name = ((IVariableAttribute)obj).Text;
				return string.Format("({0}) - {1} [{2}]", alias, path, name);
			}
		}

		/// <summary>
		/// Computes the alias from the category's BaseAlias plus the index, with the index doubled
		/// when the category is dependant. For example, base 40, index 2, dependant gives 44.
		/// </summary>
		private String CreateCategoryItemName(ProtocolCategories.Item cat, int index, object obj)
		{
			if (cat.IsDependant)
				index *= 2;

			return this.CreateCategoryItemName(cat.BaseAlias + index, obj);
		}

		/// <summary>
		/// Removes only leaf nodes. It returns the removed attribute, or null when the node has
		/// children or the section is not a slave. With inhibitDraw set, relayout and the category
		/// image reset are skipped, which lets a batch move finish them once.
		/// </summary>
		private IVariableAttribute DeleteNode(TreeNode node, Boolean inhibitDraw)
		{
			var app   = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
			
			if (node.Nodes.Count == 0 && app != null)
			{
				IVariableAttribute va = null;
				var parentNode = node.Parent;
				if (node == this.treeView1.SelectedNode)
				{
					if (node.Level > 0)
						this.treeView1.SelectedNode = node.PrevNode;
					else
						this.treeView1.SelectedNode = node.Parent;
				}

				// This runs before node.Remove, while the node and its parent still report their
				// list positions in the slave.
				va = app.RemoveAt(parentNode.Index, node.Index);

				if (node.NextNode != null)
					this.treeView1.SelectedNode = node.NextNode;

				node.Remove();

				if (!inhibitDraw)
				{
					this.LayoutTree(app);
					if (parentNode.Nodes.Count == 0)
						parentNode.ImageIndex = parentNode.SelectedImageIndex = 0;
				}

				return va;
			}

			return null;
		}

		/// <summary>
		/// Wraps each incoming object in a temporary node with no parent. addKeysFromDragDrop then
		/// treats it as a new entry to insert, not as a move from this tree.
		/// </summary>
		public override void AddOnDoubleClick(object node)
		{
			if (node is TreeNode && ((TreeNode)node).Tag is IDeviceObject)
			{
				var list = new List<TreeNode>();
				var temp = new TreeNode();
				temp.Tag = ((TreeNode)node).Tag;
				list.Add(temp);
				this.addKeysFromDragDrop(list);
			}
			else if (node is List<IVariableAttribute>)
			{
				var vaList = node as List<IVariableAttribute>;
				var nList  = new List<TreeNode>();
				foreach (var va in vaList)
				{
					var temp = new TreeNode();
					temp.Tag = va;
					nList.Add(temp);
				}
				this.addKeysFromDragDrop(nList);
			}
		}

		private void onDragEnter(object sender, DragEventArgs e)
		{
			try
			{
				if (isValidDrop(e))
				{
					// Exceptions are posted rather than thrown out of the drag handler, and the
					// effect then falls back to None.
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

		private void onDragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (isValidDrop(e))
				{
					var nodes = getDropNodes((TreeNode)e.Data.GetData(typeof(TreeNode)));
					this.addKeysFromDragDrop(nodes, new Point(e.X, e.Y));
				}
			}
			catch (Exception ex)
			{
				Program.PostException(ex, true);
			}
		}

		/// <summary>
		/// Accepts only a dragged TreeNode whose Tag is an IDeviceObject.
		/// </summary>
		private static Boolean isValidDrop(DragEventArgs e)
		{
			var node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			return node != null
				&& node.Tag != null
				&& node.Tag is IDeviceObject;
		}

		/// <summary>
		/// Flattens a dragged branch into its leaves, depth-first, so dropping a folder inserts
		/// every leaf beneath it in tree order.
		/// </summary>
		private static List<TreeNode> getDropNodes(TreeNode parent)
		{
			var collection = new List<TreeNode>();
			if (parent.Nodes.Count == 0)
			{
				collection.Add(parent);
			}
			else
			{
				foreach (TreeNode node in parent.Nodes)
				{
					var content = getDropNodes(node);

					foreach (var c in content)
						collection.Add(c);
				}
			}

			return collection;
		}

		private void addKeysFromDragDrop(List<TreeNode> collection, Point pt)
		{
			// Drop coordinates arrive in screen space. If the drop lands on empty space, no node
			// is selected and the insert does nothing.
			this.treeView1.SelectedNode = this.treeView1.GetNodeAt(this.treeView1.PointToClient(pt));
			this.addKeysFromDragDrop(collection);
		}

		/// <summary>
		/// Inserts at the selected node. A selected category takes the items from position 0, and a
		/// selected item takes them just after itself. Each inserted node becomes the new last, so
		/// a batch keeps its order. A leaf from this tree is deleted and moved. An attribute tag is
		/// used as it is. Anything else is created from its device object. Entries that are
		/// invalid, or that Insert rejects, are skipped.
		/// </summary>
		private void addKeysFromDragDrop(List<TreeNode> collection)
		{
			var app = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
			if (app != null)
			{
				var last = this.treeView1.SelectedNode;
				
				if (last != null)
				{
					var parentNode = last.Tag is ProtocolCategories.Item ? last : last.Parent;
					app.App.BeginUpdate();
					this.treeView1.BeginUpdate();
					foreach (var node in collection)
					{
						IVariableAttribute va = null;
						if (node.Parent != null && node.Parent.Tag is ProtocolCategories.Item)
							va = this.DeleteNode(node, true);
						else if (node.Tag is IVariableAttribute)
							va = node.Tag as IVariableAttribute;
						else
							va = app.App.CreateVariableAttribute(app, node.Tag as IDeviceObject);

						if (va != null && va.IsValid)
						{
							var position = last == parentNode ? 0 : last.Index + 1;
							va = app.Insert(parentNode.Index, position, va);
							if (va != null)
							{
								var temp = this.CreateAliasNode(va);

								if (position >= parentNode.Nodes.Count)
									parentNode.Nodes.Add(temp);
								else
									parentNode.Nodes.Insert(position, temp);

								last = temp;
							}
						}
					}

					if (last != null)
						this.treeView1.SelectedNode = last;

					this.treeView1.EndUpdate();
					parentNode.Expand();
					parentNode.ImageIndex = parentNode.SelectedImageIndex = 1;
					this.LayoutTree(app);
					app.App.CancelUpdates();
				}
			}
		}

		/// <summary>
		/// Shows a tooltip only for item leaves, drawn 44 pixels above the pointer.
		/// </summary>
		private void NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
		{
			if (e.Node.Nodes.Count == 0)
			{
				if (e.Node.Tag is IVariableAttribute)
				{
					var pt = treeView1.PointToClient(Cursor.Position);
					Misc.ShowToolTip(e.Node.Tag as IVariableAttribute, this.treeView1, pt.X, pt.Y - 44);
				}
			}
		}

		/// <summary>
		/// Acts only when a leaf is selected. Delete removes it. Ctrl+Up or Ctrl+Down swaps it with
		/// the next or previous item in the same category. The tree nodes stay where they are: only
		/// their tags and labels are exchanged after the slave's Swap succeeds, and the selection
		/// follows the moved item. For example, Ctrl+Up on index 0 gives -1 and nothing changes.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Nodes.Count == 0)
			{
				var app = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;

				if (app != null)
				{
					app.App.BeginUpdate();

					if (e.KeyData == Keys.Delete)
						this.DeleteNode(this.treeView1.SelectedNode, false);

					else if (e.Control)
					{
						var newIndex = this.treeView1.SelectedNode.Index;

						if (e.KeyCode == Keys.Up)
							--newIndex;

						else if (e.KeyCode == Keys.Down)
							++newIndex;

						if (newIndex != treeView1.SelectedNode.Index)
						{
							// save branch index, select node, and tree in same branch node
							var pnode = this.treeView1.SelectedNode.Parent;

							if (newIndex >= 0 && newIndex < pnode.Nodes.Count)
							{
								var pindex = this.treeView1.SelectedNode.Parent.Index;
								var node1 = pnode.Nodes[this.treeView1.SelectedNode.Index];
								var node2 = pnode.Nodes[newIndex];
								var index1 = node2.Index; // newIndex
								var index2 = node1.Index;
								if (app.Swap(pindex, index1, index2))
								{
									node1.Tag = app[pindex, index2];
									node2.Tag = app[pindex, index1];
									var cat = (ProtocolCategories.Item)pnode.Tag;
									node1.Text = this.CreateCategoryItemName(cat, node1.Index, node1.Tag);
									node2.Text = this.CreateCategoryItemName(cat, node2.Index, node2.Tag);
									this.treeView1.SelectedNode = node2;
								}
							}
						}
					}
					// Runs after every key press on a leaf, including keys that changed nothing.
					app.App.EndUpdate(app);
				}
			}
		}

		/// <summary>
		/// Only leaves whose exact type is TreeNode can be dragged, and they carry the Move effect.
		/// </summary>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (e.Item.GetType().Equals(typeof(TreeNode)))
			{
				var node = (TreeNode)e.Item;
				if (node.Nodes.Count == 0)
					this.DoDragDrop(node, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Finds the tree node under the top-left corner of the context menu's display area.
		/// </summary>
		private TreeNode GetNodeUnderContextMenu(Object sender)
		{
			if (sender != null
				&& sender is ContextMenuStrip)
			{
				var cms = (ContextMenuStrip)sender;
				var pt = cms.PointToScreen(cms.DisplayRectangle.Location);
				return this.treeView1.GetNodeAt(this.treeView1.PointToClient(pt));
			}
			return null;
		}

		/// <summary>
		/// Text that does not parse as 1 to 255 is ignored without feedback, and a valid value is
		/// stored as a byte.
		/// </summary>
		private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (!this.isLoading)
			{
				int value;
				if (int.TryParse(this.toolStripTextBox1.Text, out value))
				{
					if (value > 0 && value < 256)
					{
						var app = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;
						if (app != null)
							app.Address = (Byte)value;
					}
				}
			}
		}

		/// <summary>
		/// Categories depend on the protocol, so a change rebuilds the whole tree.
		/// </summary>
		private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.isLoading)
			{
				var app = this.DeviceApp[SectionCode.Setup_Communications] as IModbusSlave;

				if (app != null)
				{
					app.Protocol = (edbProtocolType)Enum.ToObject(typeof(edbProtocolType), this.toolStripComboBox1.SelectedIndex);
					this.LoadTree(app);
				}
			}
		}

		public override string ToString()
		{
			return Language.Name(Strings.ID.FormTitle_Comms, this.DeviceApp);
		}

		/// <summary>
		/// MouseMove can fire without movement, so the tooltip is hidden only on a real position
		/// change.
		/// </summary>
		private void treeView1_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Location != Pos)
			{
				this.Pos = e.Location;
				Misc.HideToolTip(this.treeView1);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the toolbar and the tree, and wires the drag, hover, key and mouse-move handlers.
		/// The drop handlers are wired in _init.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeView1 = new TreeView();
			this.toolStrip1 = new ToolStrip();
			this.toolStripLabel1 = new ToolStripLabel();
			this.toolStripTextBox1 = new ToolStripTextBox();
			this.toolStripLabel2 = new ToolStripLabel();
			this.toolStripComboBox1 = new ToolStripComboBox();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.BackColor = SystemColors.ActiveBorder;
			this.treeView1.Dock = DockStyle.Fill;
			this.treeView1.FullRowSelect = true;
			this.treeView1.HideSelection = false;
			this.treeView1.Location = new Point(0, 25);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new Size(529, 426);
			this.treeView1.TabIndex = 1;
			this.treeView1.ItemDrag += new ItemDragEventHandler(this.OnItemDrag);
			this.treeView1.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.NodeMouseHover);
			this.treeView1.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.treeView1.MouseMove += new MouseEventHandler(this.treeView1_MouseMove);
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripLabel1,
				this.toolStripTextBox1,
				this.toolStripLabel2,
				this.toolStripComboBox1});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(529, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new Size(74, 22);
			this.toolStripLabel1.Text = "Unit Address";
			// 
			// toolStripTextBox1
			// 
			this.toolStripTextBox1.Name = "toolStripTextBox1";
			this.toolStripTextBox1.Size = new Size(70, 25);
			this.toolStripTextBox1.TextChanged += new EventHandler(this.toolStripTextBox1_TextChanged);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.AutoSize = false;
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new Size(78, 22);
			// 
			// toolStripComboBox1
			// 
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.Size = new Size(250, 25);
			this.toolStripComboBox1.SelectedIndexChanged += new EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
			// 
			// FormEditComms
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.BorderStyle = BorderStyle.Fixed3D;
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "FormEditComms";
			this.Size = new Size(529, 451);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
