/*
 * Edits a device's periodic-sampling list as a grid: each sample becomes a row with a variable
 * box, an activation event and a reset event. OnLoad builds one row per existing sample, the Add
 * and Delete buttons grow or shrink the list, and row edits write straight back to the sample
 * object. Beside the grid, a tree of the device's database sections is rebuilt each time the page
 * is shown, merging branches with the same name. Dragging a tree node onto a row's variable box
 * binds that device object to the sample.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Page control; dg, the owning main form, must be set by the two-argument constructor before
    /// OnLoad or OnShowing can do any work.
    /// </summary>
    internal class UserControl_PeriodicSamp : GCUserControl
    {
        private Label label1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label2;
        private Label labelName;
        /// <summary>
        /// Rows built for the samples, in table order; handed to updateTable, addRecord and
        /// delRecord so the grid and this list stay in step.
        /// </summary>
        protected List<IGCPseudoRecord> pList = new List<IGCPseudoRecord>();
        private System.ComponentModel.IContainer components = null;
        private Button button_AddRec;
        private UserControl_NonSelectableButton Button_DeleteRec;
        private TreeView treeView_DeviceDatabase;

        /// <summary>
        /// Only builds the designer controls; dg stays null here, so OnLoad adds no rows.
        /// </summary>
        public UserControl_PeriodicSamp()
        {
            InitializeComponent();

        }
        public UserControl_PeriodicSamp(MainFormGC pForm, string pName) : this()
        {
            // The later event wiring and OnLoad both depend on dg, so it is stored first.
            dg = pForm;
            //Populate Device browser
            treeView_DeviceDatabase.ItemDrag += TreeView_DeviceDatabase_ItemDrag;
            treeView_DeviceDatabase.NodeMouseDoubleClick += TreeView_DeviceDatabase_DoubleClick;

            Populate.Button_HookUpHoverEffect(button_AddRec);
            Populate.Button_HookUpHoverEffect(Button_DeleteRec);

        }   // construction

        //=====================================================================

        protected override void OnLoad(EventArgs e)
        {
            // With no main form, the grid keeps only its header row.
            if (dg != null)
            {
                // The periodic-sampling section supplies the samples; each non-null entry becomes
                // one row.
                var iSection = dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                //  Create a hidden scrollable table
                tableLayoutPanel1.SuspendLayout();
                //  Create a list of PseudoRecord entries for the sample device                       
                float pVal = 0.0f;
                // Progress advances once per array slot, null slots included, so the bar tracks
                // the scan and not the row count.
                for (int i = 0; i < iSection.Array.Count; i++)
                {
                    var obj = iSection.Array[i];
                    if (obj != null)
                    {
                        pList.Add(new PseudoRecord(this, obj));
                    }
                    pVal = dg.ProgressUpdate(pVal);
                }
                //  Call the update method to show the rows and populate the table
                updateTable(pList, tableLayoutPanel1, pVal);

                //Normalize progress bar to 100%
                dg.ProgressVal = 0.0f;

                // Pairs with the SuspendLayout above so the table lays out once for all added
                // rows, not once per row.
                tableLayoutPanel1.ResumeLayout();

            }




        }

        /// <summary>
        /// Rebuilds the tree each time the page is shown, so sections that became visible or
        /// changed since the last visit appear.
        /// </summary>
        public override bool OnShowing()
        {
            updateDeviceDatabaseTreeview();
            return base.OnShowing();
        }

        /// <summary>
        /// Builds a DeviceNode tree per shown section, merges top-level nodes with equal
        /// ObjectName, and then syncs the TreeView against that list instead of clearing it.
        /// </summary>
        private void updateDeviceDatabaseTreeview()
        {
            var sections = dg.IApp.ToArray();
            var tnlist = new List<DeviceNode>();

                foreach (var section in sections)
                {
                    // Support sections and hidden sections are never listed.
                    if (section.Classification != SectionClass.Support && section.Visible)
                    {
                        //Need to filter out what to show here
                        bool visible = false;

                    // Chooses per section: calibration tables only for a ClassD link, analysis
                    // results only when at least one exists, the listed codes never, and any other
                    // code always.
                    switch (section.SectionID)
                    {
                        case SectionCode.Setup_Calibration_Tables:
                            if (dg.IApp.Link.Class == DeviceClass.ClassD)
                                visible = true;

                            break;
                        case SectionCode.Result_Analysis:
                            if (section is IAnalysisResults)
                                if (((IAnalysisResults)section).Array.Count > 0)
                                    visible = true;
                                break;
                        case SectionCode.Invalid:
                        case SectionCode.Setup_Communications:
                        case SectionCode.Setup_Display:
                        case SectionCode.Result_UserArchive:
                        case SectionCode.Result_Alarms:
                        case SectionCode.OS_Sample_Data:
                        case SectionCode.Setup_Analyses:
                            break;
                        default:
                            visible = true;
                            break;
                    }

                    if (visible)
                        {
                            try
                            {
                                var tn = new DeviceNode(section);
                                // A section whose tree has no children is dropped, so empty
                                // sections do not add bare top-level entries.
                                if (tn.Children != null && tn.Children.Count > 0)
                                {
                                    bool present = false;
                                    // For example, two sections both named "Setup" give one
                                    // top-level node: the second is merged into the first rather
                                    // than added.
                                    for (int j = 0; j < tnlist.Count; j++)
                                        if (tnlist[j].Obj.ObjectName == tn.Obj.ObjectName)
                                        {
                                            // tnlist[j] returns a copy of the struct, but Merge
                                            // only changes the Children list, which the copy
                                            // shares by reference, so the stored node sees the
                                            // merge.
                                            tnlist[j].Merge(tn);
                                            present = true;
                                            break;
                                        }
                                    if (!present)
                                        tnlist.Add(tn);
                                }
                            }
                            catch (Exception e)
                            {
                                // A section whose tree fails to build is skipped; the other
                                // sections still appear.
                                Program.PostException(e, true);
                            }

                        }
                    }
                }

            treeView_DeviceDatabase.BeginUpdate();
            for (int i = 0; i < tnlist.Count; i++)
            {
                // Existing top-level nodes are matched by the device object held in Tag, so a node
                // that is already shown keeps its place and expansion state.
                var node = _findNode(tnlist[i], treeView_DeviceDatabase.Nodes);
                bool replace = (node != null);
                if (node == null)
                    node = _createTreeNode(tnlist[i]);
                _updateBranch(node.Nodes, tnlist[i]);
                // A top-level node stays only if its branch still has children after the update;
                // one that is already in the tree but now empty is removed.
                if (node.Nodes.Count > 0)
                {
                    if (!replace)
                        treeView_DeviceDatabase.Nodes.Add(node);
                    // Top-level entries show no tooltip, even though _createTreeNode sets one from
                    // the ObjectID.
                    node.ToolTipText = null;
                }
                else if (replace)
                    treeView_DeviceDatabase.Nodes.Remove(node);
            }
            treeView_DeviceDatabase.EndUpdate();
        }

        /// <summary>
        /// Tag is typed object, so == compares references: a match needs the very same device
        /// object instance, not an equal one.
        /// </summary>
        private static TreeNode _findNode(DeviceNode obj, TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
                if (nodes[i].Tag == obj.Obj)
                    return nodes[i];
            return null;
        }

        /// <summary>
        /// Image index 0 marks objects that have children, 1 result leaves and 2 other leaves; the
        /// node label is ObjectName.
        /// </summary>
        private static TreeNode _createTreeNode(DeviceNode dNode)
        {
            var obj = dNode.Obj;
            var tn = new TreeNode(obj.ObjectName);
            tn.Tag = obj;
            if (obj.ObjectID >= 0)
                tn.ToolTipText = obj.ObjectID.Desc();
            if (obj.Children != null && obj.Children.Length > 0)
                tn.ImageIndex = tn.SelectedImageIndex = 0;
            else
                tn.ImageIndex = tn.SelectedImageIndex = (obj.IsResult ? 1 : 2);
            return tn;
        }

        /// <summary>
        /// Update the branch of a treenode
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentObject"></param>
        private static void _updateBranch(TreeNodeCollection parentNode, DeviceNode parentObject)
        {
            // Brings the node collection into the same order and membership as the DeviceNode
            // children, then recurses so each child node matches its own subtree.
            var children = parentObject.Children;

            //Remove nodes no longer present
            _purge(parentNode, children);

            if (children != null)
            {
                // Each child i ends at index i: a missing node is created and inserted there, and
                // a shown node at another index is moved. For example, nodes [Y, X] with children
                // [X, Y]: at i = 0, X is found at index 1, removed and reinserted at 0, giving [X,
                // Y].
                for (int i = 0; i < children.Count; i++)
                {
                    var tn = _findNode(children[i], parentNode);
                    if (tn == null)
                    {
                        tn = _createTreeNode(children[i]);
                        if (i < parentNode.Count)
                            parentNode.Insert(i, tn);
                        else
                            parentNode.Add(tn);
                    }
                    else
                    {
                        // Renamed objects keep their node and only have the text updated, so
                        // expansion is not lost.
                        if (tn.Text != children[i].Obj.ObjectName)
                            tn.Text = children[i].Obj.ObjectName;
                        if (tn.Index != i)   //Tree node changed index
                        {
                            //Position node where it belongs in tree
                            parentNode.RemoveAt(tn.Index);
                            // After the RemoveAt the collection is one shorter, so when i is at or
                            // past its end the node is appended instead of inserted.
                            if (i < parentNode.Count)
                                parentNode.Insert(i, tn);
                            else
                                parentNode.Add(tn);
                        }

                    }
                }

                //Process descendents, and delete deactivated nodes
                for (int i = 0; i < parentNode.Count; i++)
                    _updateBranch(parentNode[i].Nodes, parentObject.Children[i]);
            }
        }

        /// <summary>
        /// Drops nodes whose Tag is no longer among the children; a null or empty list clears the
        /// whole branch.
        /// </summary>
        private static void _purge(TreeNodeCollection parentNode, List<DeviceNode> list)
        {
            if (list == null || list.Count == 0) //no children so delete all nodes in this branch
                parentNode.Clear();
            else
                for (int i = 0; i < parentNode.Count; i++)
                    if (_indexOf(parentNode[i], list) < 0)
                    {
                        // After the removal the next node shifts down into slot i, so i is
                        // decremented to test it. For example, with [A, B, C] and B missing, B
                        // goes at i = 1 and C is then tested at i = 1.
                        parentNode.RemoveAt(i);
                        i--;
                    }
        }

        /// <summary>
        /// Gives the position of the child whose object is the node's Tag (reference comparison),
        /// or -1 if none.
        /// </summary>
        private static int _indexOf(TreeNode tn, List<DeviceNode> list)
        {
            for (int i = 0; i < list.Count; i++)
                if (tn.Tag == list[i].Obj)
                    return i;
            return -1;
        }


        /// <summary>
        /// Snapshot of a device object and its displayable descendants. Children is null, not
        /// empty, when there are none, and Merge relies on that to skip leaves.
        /// </summary>
        private struct DeviceNode
        {
            public IDeviceObject Obj;
            public List<DeviceNode> Children;

            public DeviceNode(IDeviceObject obj)
            {
                Obj = obj;
                // _addObjects gives the direct display children after flattening and morph
                // substitution; each one is then expanded recursively.
                var list = new List<IDeviceObject>();
                _addObjects(obj, list);
                if (list.Count > 0)
                {
                    Children = new List<DeviceNode>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        var child = new DeviceNode(list[i]);
                        // A child that is not Complex is always kept; a Complex child is kept only
                        // when it has children, so empty complex objects leave no hollow folders.
                        if (list[i].DataType != edbDataTypeCode.Complex)
                            Children.Add(child);
                        else    //Nest complex objects when they have children
                            if (child.Children != null && child.Children.Count > 0)
                            Children.Add(child);
                    }
                }
                else
                    Children = null;
            }




            /// <summary>
            /// Merge the structure of two nodes.  
            /// Why do we have to do this?  A node may have children at the device that have the same ObjectID, but should be merged within a single branch of the treeview.
            /// An example of this is the Sample 1 element on the Devices / analog output channel 1,2,3 variable entries .
            /// In the Modbus and RDCx maps are located in [Setup][Periodic] and [Setup][Monitored] under Device/Setup/Analog Output/Ch1,2,3 and have the same name Sample1.
            /// 
            /// When we expand the run-time structures from the Device, it has the appearance of this, where Sample1 is a separate top-level node object at each of the channel branches:
            /// (Direct children of Analog output are Ch1, Ch2, and Ch3)
            /// -Analog output
            ///  |-Ch1
            ///  | |-Sample1
            ///  |
            ///  |-Ch2
            ///  | |-Sample1
            ///  |
            ///  |-Ch3
            ///  | |-Sample1
            ///  
            ///  We want to replace the children of the channel nodes with the children of Sample1.
            ///  This function merges all child nodes retaining the uniqueness when Object ID is different.
            ///  
            /// </summary>
            /// <param name="node"></param>
            public void Merge(DeviceNode node)
            {
                // Does nothing when either side is a leaf. Each incoming child is placed under the
                // existing child with the highest _getMatchCount above zero, and children with no
                // such match are appended, so equal names with different paths can still end up as
                // separate entries.
                if (node.Children != null && Children != null)
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        //find a child that has the same name.  If found, then we need to call Merge1().
                        int mIndex = -1;
                        // Starting at -1 and using a strict > means that on a tie the earliest
                        // existing child wins.
                        int maxmatch = -1;  //ensures that we match the masked parent and not the prototype
                        for (int j = 0; j < Children.Count; j++)
                        {
                            int match = _getMatchCount(node.Children[i], Children[j]);
                            if (match > 0 && match > maxmatch)
                            {
                                maxmatch = match;
                                mIndex = j;
                            }
                        }
                        //if found, then were processing the previously added master
                        if (mIndex >= 0)
                            Children[mIndex].Merge1(node.Children[i]);
                        else
                            Children.Add(node.Children[i]);
                    }
            }

            /// <summary>
            /// Same matching as Merge, applied one level down; calling Merge1 on a matched child
            /// repeats it for each deeper level.
            /// </summary>
            public void Merge1(DeviceNode node)
            {
                if (node.Children != null && Children != null)
                    for (int i = 0; i < node.Children.Count; i++)
                    {
                        //find a child that has the same name.  If found, then we need to call Merge1().
                        int mIndex = -1;
                        int maxmatch = -1;  //ensures that we match the masked parent and not the prototype
                        for (int j = 0; j < Children.Count; j++)
                        {
                            int match = _getMatchCount(node.Children[i], Children[j]);
                            if (match > 0 && match > maxmatch)
                            {
                                maxmatch = match;
                                mIndex = j;
                            }
                        }
                        //if found, then were processing the previously added master
                        if (mIndex >= 0)
                            Children[mIndex].Merge1(node.Children[i]);
                        else
                            Children.Add(node.Children[i]);
                    }
            }

            private static int _getMatchCount(DeviceNode n1, DeviceNode n2)
            {
                // A name match is required before anything else; the score then counts equal pairs
                // of path segments between the two ObjectPaths. For example, segments [a, b, c]
                // and [a, b, d] score 2, and [a, a] against [a] scores 2 because every pair is
                // counted.
                if (n1.Obj.ObjectName == n2.Obj.ObjectName)
                {
                    var p1 = n1.Obj.ObjectPath.Split(DeviceObject.PathSeparator);
                    var p2 = n2.Obj.ObjectPath.Split(DeviceObject.PathSeparator);
                    int match = 0;
                    for (int i = 0; i < p1.Length; i++)
                        for (int j = 0; j < p2.Length; j++)
                            if (p1[i] == p2[j])
                                match++;
                    // Equal names with no shared segment score 0, which Merge treats as no match.
                    return match;
                }
                else
                    return 0;
            }


            public override string ToString()
            {
                // Shows as name plus child count, e.g. "Ch1 [3]", for debugger views.
                return string.Format("{0} [{1}]", Obj.ObjectName, (Children != null ? Children.Count : 0));
            }

            private static void _addObjects(IDeviceObject parentObject, List<IDeviceObject> list)
            {
                // Only active children are listed; a null result adds nothing.
                var children = parentObject.GetActiveChildren();
                if (children != null)
                {
                    for (int i = 0; i < children.Length; i++)
                    {
                        // An object marked RepresentedByChildren is replaced by its own active
                        // children, recursively, so it never appears as a node.
                        if (children[i].RepresentedByChildren)
                            _addObjects(children[i], list);
                        else if (children[i] is IDeviceMorph)
                        {
                            // A morph is shown as the object it morphs into when that is a device
                            // object, otherwise as itself.
                            var target = ((IDeviceMorph)children[i]).MorphedObject as IDeviceObject;
                            if (target != null)
                                list.Add(target);
                            else
                                list.Add(children[i]);
                        }
                        else
                            list.Add(children[i]);
                    }
                }
            }
        }

        private void TreeView_DeviceDatabase_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The GetType check is exact, so a drag starts only for plain TreeNode items and never
            // for a subclass.
            if (sender == treeView_DeviceDatabase)
                if (e.Item.GetType().Equals(typeof(TreeNode)))
                    treeView_DeviceDatabase.DoDragDrop(e.Item, DragDropEffects.Move);
        }
        private void TreeView_DeviceDatabase_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        //=====================================================================

        private class PseudoRecord : GCPseudoRecord
        {
            /// <summary>
            /// PseudoRecord is one grid row bound to one periodic sample; mainForm gives it access
            /// to the monitored-events section used to fill both combo boxes.
            /// </summary>
            private MainFormGC mainForm = null;

            private TextBox tb_Variable;
            private ComboBox cb_Activation;
            private ComboBox cb_Reset;

            private IPeriodSample iItem = null;

            //=================================================================

            public PseudoRecord(UserControl_PeriodicSamp pWin, Object pItem)
              : base(pItem)
            {
                // iItem is null if the item is not a periodic sample, and _update reads it without
                // a check.
                iItem = pItem as IPeriodSample;
                mainForm = pWin.dg;
                _createFields(this);
            }

            //=================================================================

            public override void Update()
            {
                // Re-reads the sample into the row; the combo handlers call this after each change
                // so the controls show what was stored.
                _update(this);
            }
            //=====================================================================

            private static void _update(PseudoRecord rec)
            {
                // df stays true while the controls are refilled; both SelectedIndexChanged
                // handlers test it, so programmatic selection changes are not written back to the
                // sample.
                rec.df = true;

                IPeriodSample obj = rec.iItem;

                //  Update the variable name
                rec.tb_Variable.Text = obj.ObjectName;


                //Update selected item in the activation combo box
                rec.setActivationCB_Options(rec);
                for (int i = 0; i < rec.cb_Activation.Items.Count; i++)
                {
                    ISystemEvent ise = (ISystemEvent)rec.cb_Activation.Items[i];
                    // A missing activation event shows "Invalid" (a DropDown-style box can show
                    // free text), but only when the list has items, because this check sits inside
                    // the loop.
                    if ((obj.WaitFor.EventFlagGenerator) == null)
                    {
                        rec.cb_Activation.SelectedIndex = -1;
                        rec.cb_Activation.Text = "Invalid";
                    }
                    // If no item equals the stored event, the loop ends with nothing selected.
                    if (ise.Equals(obj.WaitFor.EventFlagGenerator))
                    {
                        rec.cb_Activation.SelectedIndex = i;
                        break;
                    }
                    else
                    {
                        rec.cb_Activation.SelectionLength = 0;

                    }
                }

                //Update selected item in the reset combo box
                rec.setResetCB_Options(rec);
                for (int i = 0; i < rec.cb_Reset.Items.Count; i++)
                {
                    // "No Reset" is added last by setResetCB_Options, so every event has been
                    // tested before it is reached; it is checked first so the string is never cast
                    // to ISystemEvent, and it is selected only when ClearOn has no event.
                    if ((rec.cb_Reset.Items[i]).ToString() == "No Reset")
                    {
                        if (obj.ClearOn.EventFlagGenerator == null)
                            rec.cb_Reset.SelectedIndex = i;
                        break;
                    }
                    ISystemEvent ise = (ISystemEvent)rec.cb_Reset.Items[i];
                    if (ise.Equals(obj.ClearOn.EventFlagGenerator))
                    {
                        rec.cb_Reset.SelectedIndex = i;
                        break;
                    }
                }
                rec.df = false;
            }

            /// <summary>
            /// Lists every monitored event whose Event value is not zero; null slots are skipped.
            /// </summary>
            private void setActivationCB_Options(PseudoRecord rec)
            {
                rec.cb_Activation.Items.Clear();
                // Populate our dropdown combo box with all identified Controls
                var ise = rec.mainForm.IApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                for (int i = 0; i < ise.Array.Count; i++)
                {
                    var item = ise.Array[i];
                    if ((item != null) && ((byte)item.Event) != 0)
                    {
                        rec.cb_Activation.Items.Add(item);
                    }

                }
            }

            /// <summary>
            /// Only Interval events can reset a sample, followed by a plain string entry for no
            /// reset.
            /// </summary>
            private void setResetCB_Options(PseudoRecord rec)
            {
                rec.cb_Reset.Items.Clear();
                var ise = rec.mainForm.IApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                for (int i = 0; i < ise.Array.Count; i++)
                {
                    var item = ise.Array[i];
                    if ((item != null) && item.Event == DeviceEvents.edbClassification.Interval)
                    {
                        rec.cb_Reset.Items.Add(item);
                    }
                }
                // Add No Reset option
                rec.cb_Reset.Items.Add("No Reset");
            }

            /// <summary>
            /// All three controls are docked to fill their table cell, so the Location and Size set
            /// here are overridden by the layout.
            /// </summary>
            private void _createFields(PseudoRecord rec)
            {
                rec.tb_Variable = new TextBox();
                rec.cb_Activation = new ComboBox();
                rec.cb_Reset = new ComboBox();

                rec.tb_Variable.Dock = DockStyle.Fill;
                rec.tb_Variable.Location = new System.Drawing.Point(103, 38);
                rec.tb_Variable.Name = "tb_Variable";
                rec.tb_Variable.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.tb_Variable.Size = new System.Drawing.Size(64, 21);
                // The variable box takes drops from the device tree; this is the only way its
                // value changes, since typing goes through ReadOnlyCtlVal.
                rec.tb_Variable.AllowDrop = true;
                rec.tb_Variable.DragEnter += onDragEnter;
                rec.tb_Variable.DragDrop += onDragDrop;
                rec.tb_Variable.KeyPress += Populate.ReadOnlyCtlVal;
                rec.addControl(rec.tb_Variable);


                rec.cb_Activation.DropDownStyle = ComboBoxStyle.DropDown;
                rec.cb_Activation.Dock = DockStyle.Fill;
                rec.cb_Activation.FormattingEnabled = true;
                rec.cb_Activation.Location = new System.Drawing.Point(103, 38);
                rec.cb_Activation.Name = "cb_Activation";
                rec.cb_Activation.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cb_Activation.FlatStyle = FlatStyle.Popup;
                rec.cb_Activation.Size = new System.Drawing.Size(64, 21);
                rec.cb_Activation.MouseWheel += Populate.Control_MouseWheel;
                rec.cb_Activation.SelectedIndexChanged += Cb_Activation_SelectedIndexChanged;
                rec.cb_Activation.KeyPress += Populate.ReadOnlyCtlVal;  //eliminate ability to edit control in box
                rec.addControl(rec.cb_Activation);

                // DropDownList style stops free text, so SelectedItem is always one of the listed
                // entries.
                rec.cb_Reset.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cb_Reset.Dock = DockStyle.Fill;
                rec.cb_Reset.FormattingEnabled = true;
                rec.cb_Reset.Location = new System.Drawing.Point(103, 38);
                rec.cb_Reset.Name = "cb_Reset";
                rec.cb_Reset.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cb_Reset.FlatStyle = FlatStyle.Popup;
                rec.cb_Reset.Size = new System.Drawing.Size(64, 21);
                rec.cb_Reset.MouseWheel += Populate.Control_MouseWheel;
                rec.cb_Reset.SelectedIndexChanged += Cb_Reset_SelectedIndexChanged;
                rec.addControl(rec.cb_Reset);

            }  // createControls

            private void Cb_Activation_SelectedIndexChanged(object sender, EventArgs e)
            {
                var cb = sender as ComboBox;
                // Skips changes made by _update itself (df true).
                if (df == false && cb != null)
                {
                    var ise = iItem.WaitFor.EventFlagGenerator;
                    // Writes the chosen event straight into the sample's WaitFor, then Update
                    // refreshes the row from the sample.
                    iItem.WaitFor.EventFlagGenerator = (ISystemEvent)cb.SelectedItem;
                    Update();
                }
            }

            private void Cb_Reset_SelectedIndexChanged(object sender, EventArgs e)
            {
                var cb = sender as ComboBox;
                if (df == false && cb != null)
                {
                    var lse = iItem.ClearOn.EventFlagGenerator;
                    // The string entry maps to a null ClearOn generator, which _update maps back
                    // to "No Reset".
                    if (cb.SelectedItem.ToString() == "No Reset")
                    {
                        iItem.ClearOn.EventFlagGenerator = null;
                    }
                    else
                    {
                        iItem.ClearOn.EventFlagGenerator = (ISystemEvent)cb.SelectedItem;
                    }
                    Update();
                }

            }

            /// <summary>
            /// Shows Copy|Move only for valid drops; any exception is reported and the effect falls
            /// back to None.
            /// </summary>
            private void onDragEnter(object sender, DragEventArgs e)
            {
                var txt = sender as TextBox;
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

            private void onDragDrop(object sender, DragEventArgs e)
            {
                var lb = sender as CustomControls.CustomControlListBox;
                try
                {
                    if (isValidDrop(e))
                    {
                        // The dropped tree node is resolved to device nodes, and then to targets
                        // for this sample; only the first target is used, and an empty list at
                        // either stage leaves the sample unchanged.
                        var nodes = Populate.getDropNodes(e.Data.GetData(typeof(TreeNode)) as TreeNode);
                        if (nodes.Count > 0)
                        {
                            var targets = Populate._getDropNodes(nodes[0], mainForm.IApp, iItem);
                            if (targets.Count > 0)
                            {
                                var target = targets[0];

                                // Binding the variable and then calling Update puts the new
                                // object's name into the text box.
                                iItem.Variable = target;
                                Update();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.PostException(ex, true);
                }
            }

            /// <summary>
            /// Valid only when the drag data holds a TreeNode whose Tag is a device object, as the
            /// device tree's nodes do.
            /// </summary>
            private static bool isValidDrop(DragEventArgs e)
            {
                var o = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                return (o != null && o.Tag != null && o.Tag is IDeviceObject);
            }
        }
        //======================================================================
        #region Control Stuff

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            labelName = new System.Windows.Forms.Label();
            button_AddRec = new System.Windows.Forms.Button();
            Button_DeleteRec = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.UserControl_NonSelectableButton();
            treeView_DeviceDatabase = new System.Windows.Forms.TreeView();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            label1.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label1.Location = new System.Drawing.Point(25, 31);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(127, 20);
            label1.TabIndex = 0;
            label1.Text = "Periodic Samples";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoScroll = true;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 176F));
            tableLayoutPanel1.Controls.Add(label3, 2, 0);
            tableLayoutPanel1.Controls.Add(label2, 1, 0);
            tableLayoutPanel1.Controls.Add(labelName, 0, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(29, 122);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(526, 365);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            label3.ForeColor = System.Drawing.Color.White;
            label3.Location = new System.Drawing.Point(354, 0);
            label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(168, 35);
            label3.TabIndex = 3;
            label3.Text = "Reset";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            label2.ForeColor = System.Drawing.Color.White;
            label2.Location = new System.Drawing.Point(179, 0);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(167, 35);
            label2.TabIndex = 2;
            label2.Text = "Activation";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelName
            // 
            labelName.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            labelName.ForeColor = System.Drawing.Color.White;
            labelName.Location = new System.Drawing.Point(4, 0);
            labelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(167, 35);
            labelName.TabIndex = 1;
            labelName.Text = "Variable";
            labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_AddRec
            // 
            button_AddRec.BackColor = System.Drawing.Color.White;
            button_AddRec.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            button_AddRec.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_AddRec.FlatAppearance.BorderSize = 0;
            button_AddRec.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_AddRec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_AddRec.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            button_AddRec.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            button_AddRec.Location = new System.Drawing.Point(29, 75);
            button_AddRec.Name = "button_AddRec";
            button_AddRec.Size = new System.Drawing.Size(91, 31);
            button_AddRec.TabIndex = 2;
            button_AddRec.TabStop = false;
            button_AddRec.Text = "Add";
            button_AddRec.UseVisualStyleBackColor = false;
            button_AddRec.Click += button_AddRec_Click;
            // 
            // Button_DeleteRec
            // 
            Button_DeleteRec.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            Button_DeleteRec.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Button_DeleteRec.FlatAppearance.BorderSize = 0;
            Button_DeleteRec.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            Button_DeleteRec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            Button_DeleteRec.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            Button_DeleteRec.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            Button_DeleteRec.Location = new System.Drawing.Point(126, 75);
            Button_DeleteRec.Name = "Button_DeleteRec";
            Button_DeleteRec.Size = new System.Drawing.Size(91, 31);
            Button_DeleteRec.TabIndex = 3;
            Button_DeleteRec.TabStop = false;
            Button_DeleteRec.Text = "Delete";
            Button_DeleteRec.UseVisualStyleBackColor = true;
            Button_DeleteRec.Click += Button_DeleteRec_Click;
            //
            // TreeView_DeviceDatabase
            //
            treeView_DeviceDatabase.Location = new System.Drawing.Point(602, 225);
            treeView_DeviceDatabase.Name = "treeView_DeviceDatabase";
            treeView_DeviceDatabase.Size = new System.Drawing.Size(225, 262);
            treeView_DeviceDatabase.TabIndex = 4;

            // 
            // UserControl_PeriodicSamp
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(treeView_DeviceDatabase);
            Controls.Add(Button_DeleteRec);
            Controls.Add(button_AddRec);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(label1);
            Name = "UserControl_PeriodicSamp";
            Size = new System.Drawing.Size(917, 549);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// components is never assigned here, so only the base disposal does work.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appends a new sample to the device's periodic-sampling array and adds a row for it to
        /// pList and the table.
        /// </summary>
        private void button_AddRec_Click(object sender, EventArgs e)
        {
            var iSection = dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

            // The as cast gives null if Add returns something else, and PseudoRecord's _update
            // would then fail.
            var iItem = iSection.Array.Add() as IPeriodSample;

            addRecord(new PseudoRecord(this, iItem), pList, tableLayoutPanel1);
        }

        private void Button_DeleteRec_Click(object sender, EventArgs e)
        {
            // The cast assumes the sender is the non-selectable delete button, which only this
            // button's Click wiring provides.
            var delbut = (UserControl_NonSelectableButton)sender;
            var b = delbut.Focused;

            //Update the UI; delRecord also removes the focused row's sample from the section
            delRecord(pList, tableLayoutPanel1);

        }


        #endregion
    }
}
