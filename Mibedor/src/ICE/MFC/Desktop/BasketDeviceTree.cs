/*
 * Shows the device application's variables as a tree that the user can drag from or double-click
 * to add keys to the owning basket device. Each refresh rebuilds a DeviceNode model from the
 * application's sections: filtered sections are flattened into children and sections with the same
 * name are merged. The existing TreeView is then synchronised against that model, not rebuilt.
 * Tree nodes are matched to model entries by reference through their Tag, so unchanged nodes keep
 * their place while stale ones are removed and new ones are inserted at their model position.
 */
using System.Drawing;
using System.Windows.Forms;
using Devices = Mibedor.Devices;

namespace Mibedor.ICE.MFC.Desktop {
    /// <summary>
    /// Represents the variable repository for parameter edb calculations in the analyzer
    /// </summary>
    internal class BasketDeviceTree : Control {
        /// <summary>
        /// Owner that supplies the device application for every refresh and receives AddKey on leaf
        /// double-clicks.
        /// </summary>
        private BasketDevice mdiParent;
        private TreeView     treeView;
        /// <summary>
        /// Holds, in order, the folder, result and plain-variable icons that _createTreeNode picks
        /// by index 0, 1 and 2.
        /// </summary>
        private ImageList    imageList;
        // Summary:
        //     Represents the container for the variables for a basket device

        #region Control Initialization

        void InitializeComponent() {
            treeView = new TreeView();
            imageList = new ImageList();
            SuspendLayout();
            // 
            // treeView
            // 
            treeView.ShowNodeToolTips = true;
            treeView.BackColor = Color.MidnightBlue;
            treeView.Dock = DockStyle.Fill;
            treeView.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            treeView.ForeColor = Color.White;
            treeView.Location = new Point(0, 0);
            treeView.Name = "treeView";
            treeView.Size = new Size(289, 416);
            treeView.TabIndex = 7;
            treeView.ImageList = imageList;
            imageList.Images.Add(Properties.Resources.closedfoldervar1);
            Bitmap imgBm = new Bitmap(Properties.Resources.bitmap1);
            imgBm.MakeTransparent(imgBm.GetPixel(0, 0));
            imageList.Images.Add(imgBm);
            imgBm = new Bitmap(Properties.Resources.imagesCAN58RQ4);
            imgBm.MakeTransparent(imgBm.GetPixel(0, 0));
            imageList.Images.Add(imgBm);
            //
            // VariablesTree
            //
            Size = new Size(100, 400);
            Controls.Add(treeView);
            Name = Text = "Variables";
            Dock = DockStyle.Fill;
            ResumeLayout(false);
        }//InitializeComponent

        #endregion

        #region Constructor(s)

        /// <summary>
        /// InitializeComponent must run before the handlers are attached, since it is what creates
        /// treeView.
        /// </summary>
        public BasketDeviceTree(BasketDevice pParent) {
            mdiParent = pParent;
            InitializeComponent();
            treeView.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
            treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseDoubleClick);
        } //BasketDeviceTree

        #endregion

        #region Content/GUI Management

        /// <summary>
        /// Clearing first makes every node be created again from the model, rather than matched and
        /// reused as in the incremental refreshes below.
        /// </summary>
        public void OnContentLoad() {
            treeView.Nodes.Clear();
            updateView();
        }//OnContentLoad

        public void OnContentChanged() {
            updateView();
        }//OnContentChanged

        public void OnKeyAdded(Devices.IVariableAttribute key) {
            updateView();
        }//OnKeyAdded

        public void OnKeyRemoved(Devices.IVariableAttribute key) {
            updateView();
        }//OnKeyRemoved

        /// <summary>
        /// The application's language is refreshed before the view so that the rebuilt model
        /// carries the new object names.
        /// </summary>
        public void OnLanguageChange() {
            mdiParent.App.RefreshLanguage();
            updateView();
        }//OnLanguageChange

        public void SetToolTipState(bool state) {
            treeView.ShowNodeToolTips = state;
        }//SetToolTipState

        #endregion

        /// <summary>
        /// Layout is suspended only around the rebuild; _updateTreeView separately brackets the
        /// node edits with BeginUpdate and EndUpdate.
        /// </summary>
        private void updateView() {
            SuspendLayout();
            _updateTreeView(treeView, mdiParent.App);
            ResumeLayout(false);
        }//updateView

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e) {
            // The type check is exact, so only plain TreeNode items start a move drag, not
            // subclasses.
            if (sender == treeView) if (e.Item.GetType().Equals(typeof(TreeNode))) treeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }//treeView_ItemDrag

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            // Only leaves, meaning nodes with no child tree nodes, are passed to the owner as
            // keys; folder nodes ignore double-clicks.
            if (e.Node.Nodes.Count == 0) mdiParent.AddKey(e.Node);
        }//treeView_NodeMouseDoubleClick

        #region Tree Update Logic
        
        /// <summary>
        /// Model of one device object and its visible descendants; Children is null when the object
        /// has no collected children at all.
        /// </summary>
        private struct DeviceNode {
            public Devices.IDeviceObject            Obj;
            public System.Collections.Generic.List<DeviceNode> Children;

            public DeviceNode(Devices.IDeviceObject obj) {
                Obj = obj;
                System.Collections.Generic.List<Devices.IDeviceObject > childrenList = new System.Collections.Generic.List<Devices.IDeviceObject >();
                _addObjects(obj, childrenList);
                if (childrenList.Count > 0) {
                    Children = new System.Collections.Generic.List<DeviceNode>();
                    for (int i = 0; i < childrenList.Count; i++)
                    {
                        // Each child is built recursively before the keep test, because a Complex
                        // child is kept only when it ends up with children of its own, while every
                        // other type is kept even as a leaf.
                        DeviceNode child = new DeviceNode(childrenList[i]);
                        if (childrenList[i].DataType != Devices.edbDataTypeCode.Complex) {
                            Children.Add(child);
                        }//if
                        else if(child.Children != null && child.Children.Count > 0 )Children.Add(child);
                    }//for (int i = 0; i < childrenList.Length; i++)
                }//if
                else Children = null;
            }//DeviceNode

            /// <summary>
            /// Each incoming child goes under the existing child with the highest positive match
            /// count, the first one winning ties, and otherwise it is appended; nothing is merged
            /// if either side has null Children.
            /// </summary>
            public void Merge(DeviceNode node) {
                if (node.Children != null && Children != null) {
                    foreach (DeviceNode child in node.Children) {
                        int maxPathIndex = -1;            
                        int maxMatch = -1;

                        for (int i = 0; i < Children.Count; i++) {
                            int tMatch = _getMatchCount(child, Children[i]);
                            if (tMatch > 0 && tMatch > maxMatch) {
                                maxMatch = tMatch;
                                maxPathIndex = i;
                            }//if
                        }
                        // Children[i] returns a copy of the struct, but that copy shares the same
                        // Children list reference, so the recursive merge still changes the stored
                        // entry.
                        if (maxPathIndex >= 0) Children[maxPathIndex].Merge1(child);
                        else  Children.Add(child);
                    }//forech
                }//if
            }//Merge

            public void Merge1(DeviceNode node) {
                if (node.Children != null && Children != null) {
                    foreach (DeviceNode child in node.Children) {
                        int maxPathIndex = -1;
                        int maxMatch = -1;

                        for (int i = 0; i < Children.Count; i++) {
                            int tMatch = _getMatchCount(child, Children[i]);
                            if (tMatch > 0 && tMatch > maxMatch) {
                                maxMatch = tMatch;
                                maxPathIndex = i;
                            }//if
                        }
                        if (maxPathIndex >= 0) Children[maxPathIndex].Merge1(child);
                        else  Children.Add(child);
                    }//foreach
                }//if
            }//Merge1

            /// <summary>
            /// Returns zero unless the names are equal; otherwise it counts every equal pair of
            /// path segments, so paths split into [A,B,C] and [A,B,D] give 2, and [A,A] against [A]
            /// gives 2.
            /// </summary>
            private static int _getMatchCount(DeviceNode n1, DeviceNode n2) {
                if (n1.Obj.ObjectName == n2.Obj.ObjectName) {
                    string[] sDir1 = n1.Obj.ObjectPath.Split(Devices.DeviceObject.PathSeparator);
                    string[] sDir2 = n2.Obj.ObjectPath.Split(Devices.DeviceObject.PathSeparator);
                    int    matches = 0;
                    for (int i = 0; i < sDir1.Length; i++) {
                        for (int j = 0; j < sDir2.Length; j++) if (sDir1[i] == sDir2[j]) matches++;
                    }
                    return matches;
                }
                return 0;
            }

            public override string ToString() {
                return string.Format("{0} [{1}]",Obj.ObjectName, Children != null ? Children.Count:0);
            }//ToString

            /// <summary>
            /// Objects that are represented by their children are replaced by those children,
            /// recursively; a morph is listed as its morphed object when that is an IDeviceObject
            /// and as itself otherwise.
            /// </summary>
            private static void _addObjects(Devices.IDeviceObject parentObject, System.Collections.Generic.List<Devices.IDeviceObject > list) {
                Devices.IDeviceObject[] children = parentObject.GetActiveChildren();
                if (children != null) {
                    for (int i = 0; i < children.Length; i++)
                    {
                        if (children[i].RepresentedByChildren) _addObjects(children[i], list);
                        else if (children[i] is Devices.IDeviceMorph) {
                            Devices.IDeviceObject tObj = (children[i] as Devices.IDeviceMorph).MorphedObject as Devices.IDeviceObject;
                            if (tObj != null) {
                                list.Add (tObj);
                            }
                            else list.Add(children[i]);
                        }
                        else list.Add(children[i]);
                    }//for (int i = 0; i < children.Length; i++)
                }//if
            }//_addObjects
        }//struct DeviceNode

        /// <summary>
        /// Support, hidden and explicitly excluded sections are skipped; calibration tables are
        /// shown only for class D links, and analysis results only when their array is non-empty.
        /// </summary>
        private static void _updateTreeView(TreeView tView, Devices.IDeviceApplication iApp) {
            Devices.IDeviceSection[] sections = iApp.ToArray();
            System.Collections.Generic.List<DeviceNode>   objects  = new System.Collections.Generic.List<DeviceNode>();

            foreach (Devices.IDeviceSection section in sections) {
                if (section.Classification != Devices.SectionClass.Support) {
                    if (section.Visible) {
                        bool   addSection = false;
                        switch (section.SectionID) {
                            case Devices.SectionCode.Setup_Calibration_Tables :
                                if (iApp.Link.Class == Devices.DeviceClass.ClassD) addSection = true;
                                break;

                            case Devices.SectionCode.Result_Analysis:
                                if (section is Devices.IAnalysisResults) {
                                    if ((section as Devices.IAnalysisResults).Array.Count > 0) addSection = true;
                                }//if
                                break;

							case Devices.SectionCode.Invalid              : 
							case Devices.SectionCode.Setup_Communications : 
							case Devices.SectionCode.Setup_Display        :
							case Devices.SectionCode.Result_UserArchive   :
							case Devices.SectionCode.Result_Alarms        : 
							case Devices.SectionCode.OS_Sample_Data       : 
							case Devices.SectionCode.Setup_Analyses       : break         ;
                            default                          : addSection = true; break;
                        }//switch
                        if (addSection) {
                            try {
                                // A section that fails to build is reported and skipped, so one
                                // bad section does not stop the rest of the tree.
                                DeviceNode dNode = new DeviceNode(section);
                                if (dNode.Children != null && dNode.Children.Count > 0) {
                                    bool sectionMerged = false;
                                    for (int i = 0; i < objects.Count; i++) {
                                        // Sections with the same name are folded into the first
                                        // one seen, so only that first section's object becomes
                                        // the top-level node's Tag.
                                        if (objects[i].Obj.ObjectName == dNode.Obj.ObjectName) {
                                            objects[i].Merge(dNode);
                                            sectionMerged = true;
                                            break;
                                        }
                                    }//for                            
                                    if (!sectionMerged) objects.Add(dNode);
                                }//if
                            }//try
                            catch (System.Exception e) {
                                Program.PostException(e, true);
                            }//catch
                        }
                    }//if
                }//if
            }//for (int i = 0; i < sections.Count; i++)

            tView.BeginUpdate();

            // A top-level node whose branch ends up empty is removed, or not added if it is new.
            // Nodes for sections no longer in the list are removed first.
            _purge(tView.Nodes, objects);
            // New section nodes are appended at the end, while existing ones keep their current
            // place; a section whose branch comes out empty is dropped.
            foreach (DeviceNode cd in objects) {
                TreeNode    tnSection = _findNode(cd, tView.Nodes);
                bool        sectionIsAlreadyAdded = tnSection != null;
                if (tnSection == null) tnSection = _createTreeNode(cd);
                _updateBranch(tnSection.Nodes, cd);
                if (tnSection.Nodes.Count > 0) {
                    if (!sectionIsAlreadyAdded) tView.Nodes.Add(tnSection);
                    // Top-level section nodes show no tooltip, even when _createTreeNode gave them
                    // a description.
                    tnSection.ToolTipText = null;
                }
                else if (sectionIsAlreadyAdded) tView.Nodes.Remove(tnSection);
            }//for (int i = 0; i < tableList.Count; i++)

            tView.EndUpdate();
        }//_updateTreeView

        /// <summary>
        /// After purging, each model child is found by its Tag or created, and then moved or
        /// inserted to the same index it has in the model; existing nodes also get their text
        /// updated.
        /// </summary>
        private static void _updateBranch(TreeNodeCollection parentNode, DeviceNode parentObject) {
            System.Collections.Generic.List<DeviceNode> children = parentObject.Children;

            _purge(parentNode, children);
            if (children != null) {
                for (int i = 0; i < children.Count; i++)
                {
                    TreeNode     treeNode    = _findNode(children[i], parentNode);
                    if (treeNode == null) {
                        treeNode = _createTreeNode(children[i]);
                        if (i < parentNode.Count) parentNode.Insert(i, treeNode);
                        else parentNode.Add(treeNode);
                    }//if
                    else {
                        if (treeNode.Text != children[i].Obj.ObjectName) treeNode.Text = children[i].Obj.ObjectName;
                        if (treeNode.Index != i) {
                            parentNode.RemoveAt(treeNode.Index);
                            if (i < parentNode.Count) parentNode.Insert(i, treeNode);
                            else parentNode.Add(treeNode);
                        }//if
                    }//else
                }//for

                // The recursion pairs tree node i with model child i, which relies on the loop
                // above having put the collection into model order.
                for (int i = 0; i < parentNode.Count; i++) _updateBranch(parentNode[i].Nodes, parentObject.Children[i]);
            }//if
        }//updateBranch

        /// <summary>
        /// A null or empty model list clears the collection; otherwise each node whose Tag matches
        /// no model object is removed, and i-- re-checks the node that shifts into the freed index.
        /// </summary>
        private static void _purge(TreeNodeCollection parentNode, System.Collections.Generic.List<DeviceNode> list) {
            if (list == null || list.Count == 0)  parentNode.Clear();
            else {
                for (int i = 0; i < parentNode.Count; i++) {
                    if (_indexOf(parentNode[i], list) < 0) {
                        parentNode.RemoveAt(i);
                        i--;
                    }//if
                }//for
            }//else
        }//_purge

        private static int _indexOf(TreeNode tn, System.Collections.Generic.List<DeviceNode> list) {
            // Tag is an object and Obj an interface, so == compares references; an equal but
            // distinct object does not match.
            for (int i = 0; i < list.Count; i++) if (tn.Tag == list[i].Obj) return i;
            return -1;
        }//_indexOf

        private static TreeNode _findNode(DeviceNode obj, TreeNodeCollection nodes) {
            for (int i = 0; i < nodes.Count; i++) if (nodes[i].Tag == obj.Obj) return nodes[i];
            return null;
        }//_findNode
        
        private static TreeNode _createTreeNode(DeviceNode dNode) {
            Devices.IDeviceObject obj = dNode.Obj;
            TreeNode tNode = new TreeNode(obj.ObjectName);
            tNode.Tag = obj;
            if (obj.ObjectID >= 0) tNode.ToolTipText = Devices.Language.Desc(obj.ObjectID);
            // The icon depends on the object's raw Children rather than on the active or filtered
            // ones, so a folder icon can appear even where the tree shows no children.
            if (obj.Children != null && obj.Children.Length > 0) {
                tNode.SelectedImageIndex = tNode.ImageIndex = 0;
            }//if
            else if(obj.IsResult)tNode.ImageIndex =
                                  tNode.SelectedImageIndex = 1;
            else         tNode.ImageIndex =
                         tNode.SelectedImageIndex = 2;

            return tNode;
        }//_createTreeNode

        #endregion

    }//BasketDeviceTree
}//namespace
