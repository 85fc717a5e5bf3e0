/*
 * Shows a device application's sections as a tree of their device objects in a docked, styled
 * TreeView, and keeps that tree in step with the data. Each content, key or language notification
 * rebuilds a DeviceNode model from the sections. The rebuild flattens pass-through objects, drops
 * empty complex objects and merges same-named sections. It then reconciles the existing TreeView
 * nodes against that model instead of recreating them, matching nodes by the object reference in
 * their Tag. Double-clicking a leaf hands it to the owning BasketDevice through AddKey, and nodes
 * can be dragged out as a Move.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Properties;
using Mibedor.ICE.Database;

namespace Mibedor.ICE.Desktop.Tools
{
    internal class BasketDeviceTree : Control
    {
        #region Variables
        /// <summary>
        /// Owner window; its App supplies the sections to show, and its AddKey receives
        /// double-clicked leaves.
        /// </summary>
        private BasketDevice       mdiParent;
        private TreeView treeView;
        #endregion

        #region Private Methods
        /// <summary>
        /// Image indexes come from the order of Add in InitializeComponent: 0 for objects with
        /// children, 1 for result leaves and 2 for other leaves, as chosen in _createTreeNode.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// The two bitmaps are made transparent on the colour of their own top-left pixel.
        /// </summary>
        private void InitializeComponent()
        {
            // Local Variables
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList();
            this.SuspendLayout();

            // Properties
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(289, 416);
            this.treeView.TabIndex = 7;
            this.treeView.ImageList = this.imageList;
            this.treeView.BackColor = System.Drawing.Color.MidnightBlue;
            this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.treeView.ForeColor = System.Drawing.Color.White;

            // 
            // imageList
            // 
            this.imageList.Images.Add(Resources.closedfoldervar1);
            Bitmap map = new Bitmap(Resources.bitmap1);
            map.MakeTransparent(map.GetPixel(0, 0));
            this.imageList.Images.Add(map);
            map = new Bitmap(Resources.imagesCAN58RQ4);
            map.MakeTransparent(map.GetPixel(0, 0));
            this.imageList.Images.Add(map);

            // 
            // BasketDeviceTree
            // 
            this.Size = new System.Drawing.Size(100, 400);
            this.Controls.Add(this.treeView);
            this.Text = this.Name = "Variables";
            this.Dock = DockStyle.Fill;
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The parent must be set before any update runs, since updateView reads mdiParent.App;
        /// handlers are wired after InitializeComponent because treeView is created there.
        /// </summary>
        public BasketDeviceTree(BasketDevice pParent)
        {
            mdiParent = pParent;

            InitializeComponent();

            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
        }

        public void OnContentLoad()
        {
            // Clearing first makes a newly loaded content build every node anew instead of
            // reconciling against nodes left from the previous content.
            treeView.Nodes.Clear();
            updateView();
        }

        public void OnContentChanged()
        {
            updateView();
        }

        /// <summary>
        /// A key change does not patch the tree locally: the whole model is rebuilt and reconciled,
        /// and the key argument is not used.
        /// </summary>
        public void OnKeyAdded(IVariableAttribute key)
        {
            updateView();
        }

        public void OnKeyRemoved(IVariableAttribute key)
        {
            updateView();
        }

        public void OnLanguageChange()
        {
            // Existing nodes keep their tooltips through this refresh; only nodes created by the
            // rebuild take new text from Language.Desc.
            mdiParent.App.RefreshLanguage();
            updateView();
        }

        public void SetToolTipState(bool state)
        {
            treeView.ShowNodeToolTips = state;
        }

        #endregion

        #region Private Methods

        private void updateView()
        {
            // Control layout is suspended here, and _updateTreeView adds BeginUpdate/EndUpdate on
            // the TreeView itself.
            SuspendLayout();
            _updateTreeView(treeView, mdiParent.App);
            ResumeLayout(false);
        }

        #endregion

        #region EventHandlers
        private void treeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (sender == treeView)
            {
                // GetType().Equals accepts only an item whose exact runtime type is TreeNode, so
                // subclasses never start a drag.
                if (e.Item.GetType().Equals(typeof(System.Windows.Forms.TreeNode)))
                    treeView.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeView_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Only nodes without child tree nodes count as keys; double-clicks on branch nodes are
            // ignored here.
            if (e.Node.Nodes.Count == 0)
                mdiParent.AddKey(e.Node);
        }
        #endregion 

        #region Private Structures
        /// <summary>
        /// Snapshot of one device object and its filtered descendants, built eagerly and
        /// recursively by the constructor. Children is null when nothing was collected, but can be
        /// an empty list when every collected child was a complex object without children.
        /// </summary>
        private struct DeviceNode
        {
            public IDeviceObject Obj;
            public List<DeviceNode> Children;

            public DeviceNode(IDeviceObject obj)
            {
                Obj = obj;

                List<IDeviceObject> list = new List<IDeviceObject>();
                // The list is flattened: objects represented by their children are replaced by
                // those children, and morphs by their morphed object.
                _addObjects(obj, list);

                if (list.Count > 0)
                {
                    Children = new List<DeviceNode>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        DeviceNode node = new DeviceNode(list[i]);
                        // Non-complex objects are always kept; a complex object is kept only if
                        // its own Children is non-empty, so empty containers vanish from the tree.
                        if (list[i].DataType != edbDataTypeCode.Complex)
                            Children.Add(node);
                        else if (node.Children != null && node.Children.Count > 0)
                            Children.Add(node);
                    }
                }
                else
                {
                    Children = null;
                }
            }

            /// <summary>
            /// Each incoming child goes under the existing child with the highest positive
            /// _getMatchCount. The first such child wins on ties because the comparison is strict,
            /// and an incoming child is appended when none scores above zero. Nothing happens if
            /// either side has null Children. The list indexer returns a struct copy, but that copy
            /// shares the same Children list, so its appends persist.
            /// </summary>
            public void Merge(DeviceNode node)
            {
                if (node.Children != null && Children != null)
                {
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        int nodeFoundIndex = -1;
                        int matchCount = -1;

                        for (int j = 0; j < Children.Count; j++)
                        {
                            int mCount = _getMatchCount(node.Children[i], Children[j]);

                            if (mCount > 0 && mCount > matchCount)
                            {
                                matchCount = mCount;
                                nodeFoundIndex = j;
                            }
                        }

                        if (nodeFoundIndex >= 0)
                            Children[nodeFoundIndex].Merge1(node.Children[i]);
                        else
                            Children.Add(node.Children[i]);
                    }
                }
            }

            /// <summary>
            /// Same algorithm as Merge, used for every level below the top.
            /// </summary>
            public void Merge1(DeviceNode node)
            {
                if (node.Children != null && Children != null)
                {
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        int nodeFoundIndex = -1;
                        int matchCount = -1;

                        for (int j = 0; j < Children.Count; j++)
                        {
                            int mCount = _getMatchCount(node.Children[i], Children[j]);

                            if (mCount > 0 && mCount > matchCount)
                            {
                                matchCount = mCount;
                                nodeFoundIndex = j;
                            }
                        }

                        if (nodeFoundIndex >= 0)
                            Children[nodeFoundIndex].Merge1(node.Children[i]);
                        else
                            Children.Add(node.Children[i]);
                    }
                }
            }

            /// <summary>
            /// Returns 0 unless the names are equal; otherwise counts every pair of equal path
            /// segments. For example, A,B,C against A,X,C scores 2, and a segment repeated in one
            /// path counts once per occurrence.
            /// </summary>
            private static int _getMatchCount(DeviceNode n1, DeviceNode n2)
            {
                if (n1.Obj.ObjectName == n2.Obj.ObjectName)
                {
                    string[] s1 = n1.Obj.ObjectPath.Split(new char[] { DeviceObject.PathSeparator });
                    string[] s2 = n2.Obj.ObjectPath.Split(new char[] { DeviceObject.PathSeparator });

                    int c = 0;
                    for (int i = 0; i < s1.Length; i++)
                    {
                        for (int j = 0; j < s2.Length; j++)
                            if (s1[i] == s2[j])
                                c++;
                    }

                    return c;
                }
                else
                {
                    return 0;
                }
            }

            public override string ToString()
            {
                return string.Format("{0} [{1}]", Obj.ObjectName, Children != null ? Children.Count : 0);
            }

            private static void _addObjects(IDeviceObject parentObject, List<IDeviceObject> list)
            {
                // A null result from GetActiveChildren contributes nothing.
                IDeviceObject[] locals = parentObject.GetActiveChildren();

                if (locals != null)
                {
                    foreach (IDeviceObject local in locals)
                    {
                        // Pass-through objects are not listed themselves; their active children
                        // are collected in their place, recursively.
                        if (local.RepresentedByChildren)
                            _addObjects(local, list);

                        else if (local is IDeviceMorph)
                        {
                            // A morph whose MorphedObject is not an IDeviceObject is listed as
                            // itself.
                            IDeviceObject mObj = ((IDeviceMorph)local).MorphedObject as IDeviceObject;
                            if (mObj != null)
                                list.Add(mObj);
                            else
                                list.Add(local);
                        }
                        else
                            list.Add(local);
                    }
                }
            }
        }
        #endregion

        #region Private Tree Methods
        private static void _updateTreeView(TreeView tView, IDeviceApplication iApp)
        {
            IDeviceSection[] secs = iApp.ToArray();

            List<DeviceNode> newList = new List<DeviceNode>();

            foreach (IDeviceSection sec in secs)
            {
                // Support sections and invisible sections are never shown.
                if (sec.Classification != SectionClass.Support && sec.Visible)
                {
                    bool doUpdate = false;

                    switch (sec.SectionID)
                    {
                        #region Nonproductive Sections

                        // These sections are skipped outright.
                        case SectionCode.Invalid:
                        case SectionCode.Setup_Communications:
                        case SectionCode.Setup_Display:
                        case SectionCode.Result_UserArchive:
                        case SectionCode.Result_Alarms:
                        case SectionCode.OS_Sample_Data:
                            break;

                        #endregion

                        #region Conditional Sections

                        case SectionCode.Setup_Calibration_Tables:

                            // Calibration tables appear only for ClassD devices.
                            if (iApp.Link.Class == DeviceClass.ClassD)
                                doUpdate = true;
                            break;

                        case SectionCode.Result_Analysis:

                            // Analysis results appear only when the section holds at least one
                            // entry.
                            if (sec is IAnalysisResults)
                                if (((IAnalysisResults)sec).Array.Count > 0)
                                    doUpdate = true;

                            break;


                        #endregion

                        default:
                            doUpdate = true;
                            break;

                    }


                    if (doUpdate)
                    {
                        try
                        {
                            // Sections without surviving children are dropped. A section named
                            // like one already collected is merged into it, so one top node shows
                            // both and keeps the first section's object.
                            DeviceNode obj = new DeviceNode(sec);
                            if (obj.Children != null && obj.Children.Count > 0)
                            {
                                bool found = false;

                                for (int i = 0; i < newList.Count; i++)
                                {
                                    if (newList[i].Obj.ObjectName == obj.Obj.ObjectName)
                                    {
                                        newList[i].Merge(obj);
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                    newList.Add(obj);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while building one section is reported and only that
                            // section is left out.
                            Program.PostException(ex, true);
                        }
                    }
                }
            }

            // Top nodes whose Tag is not among the new objects are removed first; then one node
            // per new object is updated or created.
            tView.BeginUpdate();
            _purge(tView.Nodes, newList);
            foreach (DeviceNode newObject in newList)
            {
                // Search TreeView For Match

                TreeNode oObject = _findNode(newObject, tView.Nodes);
                bool topExists = (oObject != null);
                // New top nodes are appended at the end rather than placed in list order.
                if (oObject == null)
                    oObject = _createTreeNode(newObject);

                _updateBranch(oObject.Nodes, newObject);

                // Only Display Sections With Content

                if (oObject.Nodes.Count > 0)
                {
                    if (!topExists)
                        tView.Nodes.Add(oObject);

                    // The tooltip is cleared even when _createTreeNode set one from Language.Desc.
                    oObject.ToolTipText = null;
                }
                else if (topExists)
                    tView.Nodes.Remove(oObject);
            }
            tView.EndUpdate();
        }

        /// <summary>
        /// Recursively makes the node collection mirror parentObject.Children in content, text and
        /// order.
        /// </summary>
        private static void _updateBranch(TreeNodeCollection parentNode, DeviceNode parentObject)
        {
            // Grab Object Children List

            List<DeviceNode> childList = parentObject.Children;

            // Purge Old Nodes No Longer In Use

            _purge(parentNode, childList);

            // Process Non-null Children

            if (childList != null)
            {
                for (int i = 0; i < childList.Count; i++)
                {
                    // Search For And Return Match

                    TreeNode matchNode = _findNode(childList[i], parentNode);

                    if (matchNode == null)
                    {
                        matchNode = _createTreeNode(childList[i]);

                        // After _purge every remaining node is in the list, and earlier positions
                        // already hold the first i items, so inserting at i keeps list order.
                        if (i < parentNode.Count)
                            parentNode.Insert(i, matchNode);
                        else
                            parentNode.Add(matchNode);
                    }
                    else
                    {
                        if (matchNode.Text != childList[i].Obj.ObjectName)
                            matchNode.Text = childList[i].Obj.ObjectName;

                        // Example: nodes B,A against list A,B. At i=0, A is found at index 1,
                        // removed and reinserted at 0, giving A,B.
                        if (matchNode.Index != i)
                        {
                            parentNode.RemoveAt(matchNode.Index);

                            if (i < parentNode.Count)
                                parentNode.Insert(i, matchNode);
                            else
                                parentNode.Add(matchNode);
                        }
                    }
                }

                // Node i is paired with list item i, which holds once the loop above has ordered
                // the nodes and each Obj appears once in the list.
                for (int i = 0; i < parentNode.Count; i++)
                    _updateBranch(parentNode[i].Nodes, parentObject.Children[i]);
            }
        }

        private static void _purge(TreeNodeCollection parentNode, List<DeviceNode> list)
        {
            // A null or empty list clears every node.
            if (list == null || list.Count == 0)
                parentNode.Clear();
            else
            {

                for (int i = 0; i < parentNode.Count; i++)
                    if (_indexOf(parentNode[i], list) < 0)
                    {
                        parentNode.RemoveAt(i);
                        // Step back because RemoveAt shifts the next node into index i.
                        i--;
                    }
            }

        }

        /// <summary>
        /// Matching is by reference identity of Tag and Obj, not by name, so an equal but distinct
        /// instance does not match.
        /// </summary>
        private static int _indexOf(TreeNode tn, List<DeviceNode> list)
        {
            for (int i = 0; i < list.Count; i++)
                if (tn.Tag == list[i].Obj)
                    return i;
            return -1;
        }

        /// <summary>
        /// Same identity test as _indexOf; a rebuilt object that is a different instance gets a new
        /// node.
        /// </summary>
        private static TreeNode _findNode(DeviceNode obj, TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
                if (nodes[i].Tag == obj.Obj)
                    return nodes[i];
            return null;
        }

        private static TreeNode _createTreeNode(DeviceNode dNode)
        {
            IDeviceObject obj = dNode.Obj;
            TreeNode node = new TreeNode(obj.ObjectName);
            node.Tag = obj;

            // A negative ObjectID leaves the node without a tooltip.
            if (obj.ObjectID >= 0)
                node.ToolTipText = Language.Desc(obj.ObjectID);

            // The folder image depends on the device object's own Children array, not on the
            // filtered DeviceNode children.
            if (obj.Children != null && obj.Children.Length != 0)
                node.SelectedImageIndex = node.ImageIndex = 0;
            else
                node.ImageIndex = node.SelectedImageIndex = (obj.IsResult ? 1 : 2);

            return node;
        }
        #endregion
    }
}
