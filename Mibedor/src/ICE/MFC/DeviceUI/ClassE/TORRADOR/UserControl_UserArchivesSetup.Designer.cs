namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR {
    using Mibedor.Devices;
    using Mibedor.ICE.MFC.Desktop;
    using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
    using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
    using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
    using Mibedor.ICE.MFC.Properties;
    using Mibedor.ICE.MFC.UserForms.Decorations;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using ECLB = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomControlListBox;
    using TrapAndInterval = Mibedor.Devices.DeviceEvents.TrapAndInterval;

    class UserControl_UserArchivesSetup : GCUserControl {
        private Panel panel_MainContent;
        private TableLayoutPanel tableLayoutPanel_ArchiceSetup;
        private Label labelName;
        private Label label4;
        private Label label3;
        private Label label2;
        private TreeView treeView_DeviceDatabase;
        private Label label5;
        private Panel panel1;
        private Panel panel3;
        private Button button2;
        private Button button_HideVarMenu;
        private Label label_VarOptions;
        private Button button_VariableOptions;
        private Panel panel4;
        private Label label1;
        private Button button_DragAndDropIcon;
        List<IGCPseudoRecord> pList = new List<IGCPseudoRecord>();

        private ECLB currSelItem = null;
        public IUserArchive targetArch = null;

        private System.ComponentModel.IContainer components = null;

        public UserControl_UserArchivesSetup ( ) {
            InitializeComponent ( );
        }

        public UserControl_UserArchivesSetup ( MainFormGC pForm, string pName ) {
            InitializeComponent ( );
            dg = pForm;
            Name = pName;
            Populate.createDragAndDropTooltip ( button_DragAndDropIcon );
            button_VariableOptions.BackgroundImage = Resources.buttonArchivesEmpty_Selected;
            treeView_DeviceDatabase.ItemDrag += TreeView_DeviceDatabase_ItemDrag;
            treeView_DeviceDatabase.NodeMouseDoubleClick += TreeView_DeviceDatabase_DoubleClick;
            panel_MainContent.MouseClick += mainContent_MouseEventHandler;
            TORRADOR_Callbacks.SystmEventsPopupCloseEvent += TORRADOR_Callbacks_SystmEventsPopupCloseEvent;
        }

        private void TORRADOR_Callbacks_SystmEventsPopupCloseEvent ( ) {
            foreach (IGCPseudoRecord archive in pList) {
                archive.Update ( );
            }
        }

        protected override void OnLoad (EventArgs e) {
            if (dg != null) {
                IUserArchives ua = dg.IApp[SectionCode.Setup_Archives_User] as IUserArchives;
                tableLayoutPanel_ArchiceSetup.SuspendLayout ( );
                float progressPct = 0;
                for (int archiveIdx = 0; archiveIdx < ua.Array.Count; archiveIdx++) {
                    IUserArchive userArch = ua.Array [archiveIdx];
                    if (userArch != null)
                        pList.Add ( new PseudoRecord ( this, userArch ) );
                    progressPct = dg.ProgressUpdate ( progressPct );
                }
                updateTable (pList, tableLayoutPanel_ArchiceSetup, progressPct );
                dg.ProgressVal = 0;
                tableLayoutPanel_ArchiceSetup.ResumeLayout ( );
            }
        }

        public override bool OnShowing ( ) {
            updateDeviceDatabaseTreeview ( );
            return base.OnShowing ( );
        }


        private void updateDeviceDatabaseTreeview ( ) {
            IDeviceSection [ ] sections = dg.IApp.ToArray ( );
            List<DeviceNode> objs = new List<DeviceNode> ( );
            foreach (IDeviceSection section in sections) {
                if (section.Classification == SectionClass.Support || section.Visible == false) continue;
                bool addSection = false;
                switch (section.SectionID) {
                case SectionCode.Setup_Calibration_Tables:
                    if (dg.IApp.Link.Class == DeviceClass.ClassD)
                        addSection = true;
                    break;
                case SectionCode.Result_Analysis:
                    if (section is IAnalysisResults) {
                        if (((IAnalysisResults)section).Array.Count > 0)
                            addSection = true;
                    }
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
                    addSection = true;
                    break;
                }
                if (addSection) {
                    try {
                        DeviceNode node = new DeviceNode ( section );
                        if (node.Children != null && node.Children.Count > 0) {
                            Boolean isDupe = false;
                            // if there are children, then check to see if this section was
                            // already defined when another section was scanned.
                            for (int j = 0; j < objs.Count; j++) {
                                if (objs [j].Obj.ObjectName == node.Obj.ObjectName) {
                                    objs [j].Merge ( node );
                                    isDupe = true;
                                    break;
                                }
                            }
                            // if not a duplicate then just add it
                            if (!isDupe)
                                objs.Add ( node );
                        }
                    }
                    catch (Exception xcp) {
                        Program.PostException ( xcp, true );
                    }
                }
            }
            treeView_DeviceDatabase.BeginUpdate ( );
            foreach (DeviceNode dNode in objs) {
                TreeNode tn = _findNode ( dNode, treeView_DeviceDatabase.Nodes );
                Boolean tnInCollection = (tn != null);
                if (tn == null)
                    tn = _createTreeNode ( dNode );
                _updateBranch ( tn.Nodes, dNode );
                if (tn.Nodes.Count > 0) {
                    if (!tnInCollection)
                        treeView_DeviceDatabase.Nodes.Add ( tn );
                    tn.ToolTipText = null;
                } else {
                    if (tnInCollection)
                        treeView_DeviceDatabase.Nodes.Remove ( tn );
                }
            }
            treeView_DeviceDatabase.EndUpdate ( );
        }


        private static TreeNode _findNode (DeviceNode obj, TreeNodeCollection nodes) {
            for (int n = 0; n < nodes.Count; n++) {
                if (nodes [n].Tag == obj.Obj)
                    return nodes [n];
            }
            return null;
        }
        private static TreeNode _createTreeNode (DeviceNode dNode) {
            IDeviceObject obj = dNode.Obj;
            TreeNode node = new TreeNode ( obj.ObjectName );
            node.Tag = obj;
            if (obj.ObjectID >= 0)
                node.ToolTipText = Language.Desc ( obj.ObjectID );
            if (obj.Children != null && obj.Children.Length > 0)
                node.SelectedImageIndex = node.ImageIndex = 0;
            else
                node.ImageIndex = node.SelectedImageIndex = obj.IsResult ? 1 : 2;
            return node;
        }
        private static void _updateBranch (TreeNodeCollection parentNode, DeviceNode parentObject) {
            List<DeviceNode> children = parentObject.Children;
            _purge ( parentNode, children );
            if (children != null) {
                for (int i = 0; i < children.Count; i++) {
                    TreeNode tn = _findNode ( children [ i ], parentNode );
                    if (tn == null) {
                        tn = _createTreeNode ( children [ i ] );
                        if (i < parentNode.Count) {
                            parentNode.Insert ( i, tn );
                        } else {
                            parentNode.Add ( tn );
                        }
                    } else {
                        if (tn.Text != children [ i ].Obj.ObjectName)
                            tn.Text = children [ i ].Obj.ObjectName;
                        if (tn.Index != i) {
                            parentNode.RemoveAt ( tn.Index );
                            if (i < parentNode.Count) {
                                parentNode.Insert ( i, tn );
                            } else {
                                parentNode.Add ( tn );
                            }
                        }
                    }
                }
                for (int i = 0; i < parentNode.Count; i++) {
                    _updateBranch ( parentNode [ i ].Nodes, parentObject.Children [ i ] );
                }
            }
        }
        private static void _purge (TreeNodeCollection parentNode, List<DeviceNode> list) {
            if (list == null || list.Count == 0) {
                parentNode.Clear ( );
            } else {
                for (int i = 0; i < parentNode.Count; i++) {
                    if (_indexOf ( parentNode [ i ], list ) < 0) {
                        parentNode.RemoveAt ( i );
                        i--;
                    }
                }
            }
        }
        private static int _indexOf (TreeNode tn, List<DeviceNode> list) {
            for (int i = 0; i < list.Count; i++) {
                if (tn.Tag == list [ i ].Obj) {
                    return i;
                }
            }
            return -1;
        }

        // Event Handlers to Drag and Drop from one TreeView to Another 
        private void TreeView_DeviceDatabase_ItemDrag (object sender, ItemDragEventArgs e) {
            if (sender == treeView_DeviceDatabase)
                if (e.Item.GetType ( ).Equals ( typeof ( TreeNode ) ))
                    treeView_DeviceDatabase.DoDragDrop ( e.Item, DragDropEffects.Move );
        }


        private void TreeView_DeviceDatabase_DoubleClick (Object sender, TreeNodeMouseClickEventArgs e) {
            AddOnDoubleClick ( e.Node );
        }

        public override void AddOnDoubleClick (object node) {
            if (node is TreeNode && ((TreeNode)node).Tag is IDeviceObject) {
                IDeviceObject targetObj = (node as TreeNode).Tag as IDeviceObject;
                List<IVariableAttribute> list = new List<IVariableAttribute> ( );
                if (targetObj is IVariableAttribute)
                    list.Add ( (targetObj as IVariableAttribute) );
                else
                    list.Add ( dg.IApp.CreateVariableAttribute ( targetObj.Section, targetObj ) );
                if (list.Count > 0) {
                    if (targetArch != null) {
                        IVariableAttribute va = list [ 0 ];
                        targetArch.Array.AddItem ( va );
                        for (int idx = 0; idx < pList.Count; idx++) {
                            PseudoRecord pr = pList [ idx ] as PseudoRecord;
                            if (pr != null && pr.TargetObject == targetArch) {
                                pr.Update (); // update the associated record
                            }
                        }
                    }
                }
            }
        }

        private void panel_MainContent_Paint (object sender, PaintEventArgs e) {

        }
        private void mainContent_MouseEventHandler (object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {

            } else if (e.Button == MouseButtons.Right) {
                ContextMenu d1 = new ContextMenu ( );
                d1.MenuItems.Add ( "System Events Builder" );
                d1.MenuItems [ 0 ].Click += new EventHandler ( RightClickButtonSysEvents_Click );
                d1.Show ( this, new Point ( e.X, e.Y ) );

            }
        }

        private void RightClickButtonSysEvents_Click (Object sender, EventArgs e) {
            UserControl_SystemEvent_Popup SysEvents_f = new UserControl_SystemEvent_Popup ( this, dg, "System Events" );
            Misc.CenterDialog ( SysEvents_f );
        }


        private void button_VariableOptions_Click (object sender, EventArgs e) {

            Button b = sender as Button;
            Populate.ShowHideVariableManu ( panel1, b );
        }

        /// <summary>
        /// Use Event Handler To Bring Up Variable Manager Panel Menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_HideVarMenu_Click (object sender, EventArgs e) {
            Populate.ShowHideVariableManu ( panel1, button_VariableOptions );
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose ( );
            }
            base.Dispose ( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ( ) {
            this.panel_MainContent = new System.Windows.Forms.Panel ( );
            this.button_VariableOptions = new System.Windows.Forms.Button ( );
            this.panel1 = new System.Windows.Forms.Panel ( );
            this.panel3 = new System.Windows.Forms.Panel ( );
            this.button2 = new System.Windows.Forms.Button ( );
            this.button_HideVarMenu = new System.Windows.Forms.Button ( );
            this.label_VarOptions = new System.Windows.Forms.Label ( );
            this.treeView_DeviceDatabase = new System.Windows.Forms.TreeView ( );
            this.tableLayoutPanel_ArchiceSetup = new System.Windows.Forms.TableLayoutPanel ( );
            this.panel4 = new System.Windows.Forms.Panel ( );
            this.label1 = new System.Windows.Forms.Label ( );
            this.button_DragAndDropIcon = new System.Windows.Forms.Button ( );
            this.label4 = new System.Windows.Forms.Label ( );
            this.label3 = new System.Windows.Forms.Label ( );
            this.label2 = new System.Windows.Forms.Label ( );
            this.labelName = new System.Windows.Forms.Label ( );
            this.label5 = new System.Windows.Forms.Label ( );
            this.panel_MainContent.SuspendLayout ( );
            this.panel1.SuspendLayout ( );
            this.panel3.SuspendLayout ( );
            this.tableLayoutPanel_ArchiceSetup.SuspendLayout ( );
            this.panel4.SuspendLayout ( );
            this.SuspendLayout ( );
            // 
            // panel_MainContent
            // 
            this.panel_MainContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_MainContent.Controls.Add ( this.button_VariableOptions );
            this.panel_MainContent.Controls.Add ( this.panel1 );
            this.panel_MainContent.Controls.Add ( this.tableLayoutPanel_ArchiceSetup );
            this.panel_MainContent.Location = new System.Drawing.Point ( 3, 67 );
            this.panel_MainContent.Name = "panel_MainContent";
            this.panel_MainContent.Size = new System.Drawing.Size ( 863, 606 );
            this.panel_MainContent.TabIndex = 0;
            // 
            // button_VariableOptions
            // 
            this.button_VariableOptions.BackColor = System.Drawing.Color.White;
            this.button_VariableOptions.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_VariableOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_VariableOptions.FlatAppearance.BorderSize = 0;
            this.button_VariableOptions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_VariableOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_VariableOptions.Font = new System.Drawing.Font ( "Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.button_VariableOptions.ForeColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.button_VariableOptions.Location = new System.Drawing.Point ( 27, 10 );
            this.button_VariableOptions.Margin = new System.Windows.Forms.Padding ( 20, 0, 20, 0 );
            this.button_VariableOptions.Name = "button_VariableOptions";
            this.button_VariableOptions.Size = new System.Drawing.Size ( 101, 29 );
            this.button_VariableOptions.TabIndex = 8;
            this.button_VariableOptions.TabStop = false;
            this.button_VariableOptions.Text = "Variable Opts";
            this.button_VariableOptions.UseVisualStyleBackColor = false;
            this.button_VariableOptions.Click += new System.EventHandler ( this.button_VariableOptions_Click );
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel1.Controls.Add ( this.panel3 );
            this.panel1.Controls.Add ( this.treeView_DeviceDatabase );
            this.panel1.Location = new System.Drawing.Point ( 607, 42 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size ( 256, 409 );
            this.panel1.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel3.Controls.Add ( this.button2 );
            this.panel3.Controls.Add ( this.button_HideVarMenu );
            this.panel3.Controls.Add ( this.label_VarOptions );
            this.panel3.Location = new System.Drawing.Point ( 0, 0 );
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size ( 256, 40 );
            this.panel3.TabIndex = 10;
            // 
            // button2
            // 
            this.button2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Logo_Text_only__White;
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Location = new System.Drawing.Point ( 12, 6 );
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size ( 31, 28 );
            this.button2.TabIndex = 8;
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button_HideVarMenu
            // 
            this.button_HideVarMenu.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.HideSideMenu_White_100;
            this.button_HideVarMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_HideVarMenu.FlatAppearance.BorderSize = 0;
            this.button_HideVarMenu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_HideVarMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_HideVarMenu.Location = new System.Drawing.Point ( 224, 13 );
            this.button_HideVarMenu.Name = "button_HideVarMenu";
            this.button_HideVarMenu.Size = new System.Drawing.Size ( 19, 20 );
            this.button_HideVarMenu.TabIndex = 7;
            this.button_HideVarMenu.UseVisualStyleBackColor = true;
            this.button_HideVarMenu.Click += new System.EventHandler ( this.button_HideVarMenu_Click );
            // 
            // label_VarOptions
            // 
            this.label_VarOptions.AutoSize = true;
            this.label_VarOptions.Font = new System.Drawing.Font ( "Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label_VarOptions.ForeColor = System.Drawing.Color.White;
            this.label_VarOptions.Location = new System.Drawing.Point ( 74, 14 );
            this.label_VarOptions.Name = "label_VarOptions";
            this.label_VarOptions.Size = new System.Drawing.Size ( 111, 17 );
            this.label_VarOptions.TabIndex = 6;
            this.label_VarOptions.Text = "Variable Options";
            // 
            // treeView_DeviceDatabase
            // 
            this.treeView_DeviceDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView_DeviceDatabase.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.treeView_DeviceDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView_DeviceDatabase.Location = new System.Drawing.Point ( 0, 40 );
            this.treeView_DeviceDatabase.Name = "treeView_DeviceDatabase";
            this.treeView_DeviceDatabase.Size = new System.Drawing.Size ( 256, 369 );
            this.treeView_DeviceDatabase.TabIndex = 1;
            // 
            // tableLayoutPanel_ArchiceSetup
            // 
            this.tableLayoutPanel_ArchiceSetup.AutoScroll = true;
            this.tableLayoutPanel_ArchiceSetup.ColumnCount = 5;
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 50F ) );
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 100F ) );
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 100F ) );
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 100F ) );
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 112F ) );
            this.tableLayoutPanel_ArchiceSetup.ColumnStyles.Add ( new System.Windows.Forms.ColumnStyle ( System.Windows.Forms.SizeType.Absolute, 20F ) );
            this.tableLayoutPanel_ArchiceSetup.Controls.Add ( this.panel4, 1, 0 );
            this.tableLayoutPanel_ArchiceSetup.Controls.Add ( this.label4, 4, 0 );
            this.tableLayoutPanel_ArchiceSetup.Controls.Add ( this.label3, 3, 0 );
            this.tableLayoutPanel_ArchiceSetup.Controls.Add ( this.label2, 2, 0 );
            this.tableLayoutPanel_ArchiceSetup.Controls.Add ( this.labelName, 0, 0 );
            this.tableLayoutPanel_ArchiceSetup.Location = new System.Drawing.Point ( 27, 42 );
            this.tableLayoutPanel_ArchiceSetup.Name = "tableLayoutPanel_ArchiceSetup";
            this.tableLayoutPanel_ArchiceSetup.RowCount = 12;
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 40F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( System.Windows.Forms.SizeType.Absolute, 30F ) );
            this.tableLayoutPanel_ArchiceSetup.RowStyles.Add ( new System.Windows.Forms.RowStyle ( ) );
            this.tableLayoutPanel_ArchiceSetup.Size = new System.Drawing.Size ( 462, 353 );
            this.tableLayoutPanel_ArchiceSetup.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.panel4.Controls.Add ( this.label1 );
            this.panel4.Controls.Add ( this.button_DragAndDropIcon );
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point ( 53, 0 );
            this.panel4.Margin = new System.Windows.Forms.Padding ( 3, 0, 3, 0 );
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size ( 94, 40 );
            this.panel4.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point ( 22, 13 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size ( 37, 13 );
            this.label1.TabIndex = 7;
            this.label1.Text = "Items";
            // 
            // button_DragAndDropIcon
            // 
            this.button_DragAndDropIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.DragAndDropTest2;
            this.button_DragAndDropIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_DragAndDropIcon.FlatAppearance.BorderSize = 0;
            this.button_DragAndDropIcon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_DragAndDropIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_DragAndDropIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_DragAndDropIcon.Location = new System.Drawing.Point ( 65, 9 );
            this.button_DragAndDropIcon.Name = "button_DragAndDropIcon";
            this.button_DragAndDropIcon.Size = new System.Drawing.Size ( 26, 22 );
            this.button_DragAndDropIcon.TabIndex = 7;
            this.button_DragAndDropIcon.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point ( 354, 0 );
            this.label4.Margin = new System.Windows.Forms.Padding ( 4, 0, 4, 0 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size ( 104, 40 );
            this.label4.TabIndex = 5;
            this.label4.Text = "Activation";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point ( 254, 0 );
            this.label3.Margin = new System.Windows.Forms.Padding ( 4, 0, 4, 0 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size ( 92, 40 );
            this.label3.TabIndex = 4;
            this.label3.Text = "Rollover Count";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point ( 154, 0 );
            this.label2.Margin = new System.Windows.Forms.Padding ( 4, 0, 4, 0 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 92, 40 );
            this.label2.TabIndex = 3;
            this.label2.Text = "Archive Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.labelName.ForeColor = System.Drawing.Color.White;
            this.labelName.Location = new System.Drawing.Point ( 4, 0 );
            this.labelName.Margin = new System.Windows.Forms.Padding ( 4, 0, 4, 0 );
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size ( 42, 40 );
            this.labelName.TabIndex = 1;
            this.labelName.Text = "#";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font ( "Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.label5.ForeColor = System.Drawing.Color.FromArgb ( ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))) );
            this.label5.Location = new System.Drawing.Point ( 39, 26 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size ( 106, 20 );
            this.label5.TabIndex = 1;
            this.label5.Text = "Archive Setup";
            // 
            // UserControl_UserArchivesSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add ( this.label5 );
            this.Controls.Add ( this.panel_MainContent );
            this.Name = "UserControl_UserArchivesSetup";
            this.Size = new System.Drawing.Size ( 866, 673 );
            this.panel_MainContent.ResumeLayout ( false );
            this.panel1.ResumeLayout ( false );
            this.panel3.ResumeLayout ( false );
            this.panel3.PerformLayout ( );
            this.tableLayoutPanel_ArchiceSetup.ResumeLayout ( false );
            this.panel4.ResumeLayout ( false );
            this.panel4.PerformLayout ( );
            this.ResumeLayout ( false );
            this.PerformLayout ( );
        }

        #endregion

        private class PseudoRecord : GCPseudoRecord {
            #region data members
            private IGraphicDisplayItem IItem;
            // setup components targe
            private Label label_RowNum;
            private ECLB clb_VarItems;
            private TextBox tb_ArchiveName;
            private TextBox tb_Rollover;
            private ECLB clb_Activation;


            private MainFormGC mainForm = null;
            private IGCUserControl parentForm = null;
            private IUserArchive targetObject = null;

            #endregion
            public PseudoRecord ( UserControl_UserArchivesSetup pWin, object pItem ) : base ( pItem ) {
                mainForm = pWin.dg;
                parentForm = pWin;
                targetObject = pItem as IUserArchive;
                _createFields ( this );
            }

            public override void AddRecordToTable (int rowNum, TableLayoutPanel tPanel) {
                // Set controls that are not GCPseudoREcord
                label_RowNum.Text = rowNum.ToString ( );
                base.AddRecordToTable ( rowNum, tPanel );
            }

            public override void Update ( ) {
                _update ( this );
            }

            private static void _update (PseudoRecord rec) {
                IUserArchive ua = rec.targetObject;
                // Get all individual values assigned to this archive
                rec.UpdateCLB_Items(rec.clb_VarItems.EmbededCLB);      // Items = IVariableAttribute
                rec.SetCLB_Checks(rec.clb_VarItems);
                rec.setCLB_ItemsText(rec.clb_VarItems);                // Text
                rec.tb_ArchiveName.Text = ua.Name;                     // Name
                rec.tb_Rollover.Text = ua.MaxRecordCount.ToString ( ); // Rollover Count
                TrapAndInterval[] wList = ua.WaitFor;                  // Activation
                rec.updateCLB_Activation(rec.clb_Activation.EmbededCLB, wList);
                rec.SetCLB_Checks(rec.clb_Activation);
                rec.setCLB_ActivationText(rec.clb_Activation);
            }
            private void UpdateCLB_Items(CheckedListBox clb) {
                int selectedIdx = clb.SelectedIndex;
                clb.BeginUpdate ( );
                clb.Items.Clear ( );
                IUserArchive pObj = targetObj as IUserArchive;

                for (int i = 0; i < pObj.Array.Count; i++) {
                    IVariableAttribute variable = pObj.Array [ i ];
                    CustomComboListBoxItem item = new CustomComboListBoxItem ( variable.ObjectName,true,variable,i );
                    clb.Items.Add ( item );
                }

                clb.EndUpdate ( );
            }

            private void updateCLB_Activation(CheckedListBox clb, TrapAndInterval[] waitFor) {
                int selectedIdx = clb.SelectedIndex;
                clb.BeginUpdate ( );
                clb.Items.Clear ( );
                IMonitoredEvents mc = mainForm.IApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

                for (int i = 0; i < mc.Array.Count; i++) {
                    ISystemEvent targetObj = mc.Array [ i ];
                    Boolean addThisItem = false;

                    for (int j = 0; j < waitFor.Length; j++) {
                        ISystemEvent sysEvent = waitFor [ j ].EventFlagGenerator;
                        if (sysEvent != null) {
                            if (sysEvent.Equals ( targetObj )) {
                                addThisItem = true;
                            }
                        }
                    }
                    CustomComboListBoxItem item = new CustomComboListBoxItem ( targetObj.ObjectName,addThisItem, targetObj, i );

                    clb.Items.Add ( item );
                }
                clb.EndUpdate ( );
            }

            private void setCLB_ItemsText (CustomControlListBox clb) {
                Int32 checkItems = 0;
                for (int i = 0; i < clb.EmbededCLB.Items.Count; i++) {
                    CustomComboListBoxItem item = clb.EmbededCLB.Items [ i ] as CustomComboListBoxItem;
                    if (item.CheckState == true) {
                        checkItems++;
                    }
                }
                clb.Text = string.Format ( "{0} Used", checkItems );
            }

            private void setCLB_ActivationText (CustomControlListBox clb) {
                Int32 checkItems = 0;
                for (int i = 0; i < clb.EmbededCLB.Items.Count; i++) {
                    CustomComboListBoxItem item = clb.EmbededCLB.Items [ i ] as CustomComboListBoxItem;
                    if (item.CheckState == true) {
                        checkItems++;
                    }
                }
                clb.Text = string.Format ( "{0} out of {1}", checkItems, clb.EmbededCLB.Items.Count );
            }

            private void SetCLB_Checks (CustomControlListBox cclb) {
                for (int i = 0; i < cclb.EmbededCLB.Items.Count; i++) {
                    CustomComboListBoxItem item = cclb.EmbededCLB.Items [ i ] as CustomComboListBoxItem;
                    if (item.CheckState == true) {
                        cclb.EmbededCLB.SetItemChecked ( item.DisplayOrdinal, true );
                    }
                }
            }
            private void _createFields (PseudoRecord rec) {
                // 1 - items
                rec.clb_VarItems = new CustomControlListBox ( );
                // 2 - archive name
                rec.tb_ArchiveName = new TextBox ( );
                // 3 - rollover count    
                rec.tb_Rollover = new TextBox ( );
                // 4 - activation
                rec.clb_Activation = new CustomControlListBox ( );

                // 0 - index
                rec.label_RowNum = new Label ( );
                rec.label_RowNum.Dock = DockStyle.Fill;
                rec.label_RowNum.BackColor = ColorTranslator.FromHtml ( "#cfd5ea" );
                rec.label_RowNum.ForeColor = Color.White;
                rec.label_RowNum.TextAlign = ContentAlignment.MiddleCenter;
                rec.label_RowNum.Name = "label_RowNum";

                rec.addControl ( rec.label_RowNum );

                rec.clb_VarItems.Dock = DockStyle.Fill;
                rec.clb_VarItems.Location = new System.Drawing.Point ( 103, 38 );
                rec.clb_VarItems.Name = "clb_VarItems";
                rec.clb_VarItems.BackColor = ColorTranslator.FromHtml ( "#cfd5ea" );
                rec.clb_VarItems.Size = new System.Drawing.Size ( 64, 21 );
                rec.clb_VarItems.EmbededCLB.SelectedIndexChanged += rec.EmbededCLBItems_SelectedIndexChanged;
                rec.clb_VarItems.Click += Clb_VarItems_Click;
                rec.clb_VarItems.EmbededCLB.Tag = rec.clb_VarItems;
                rec.clb_VarItems.EmbededCLB.ItemCheck += rec.EmbededCLB_ItemCheck;
                rec.clb_VarItems.MouseWheel += new System.Windows.Forms.MouseEventHandler ( Populate.Control_MouseWheel );
                // Implement Drag and Drop Function On CustomListBox              
                rec.clb_VarItems.AllowDrop = true;
                rec.clb_VarItems.DragEnter += new DragEventHandler ( onDragEnter );
                rec.clb_VarItems.DragDrop += new DragEventHandler ( onDragDrop );

                rec.addControl ( rec.clb_VarItems );

                rec.tb_ArchiveName.Dock = DockStyle.Fill;
                rec.tb_ArchiveName.Location = new System.Drawing.Point ( 3, 38 );
                rec.tb_ArchiveName.Name = "tb_ArchiveName";
                rec.tb_ArchiveName.BackColor = ColorTranslator.FromHtml ( "#cfd5ea" );
                rec.tb_ArchiveName.Size = new System.Drawing.Size ( 94, 25 );
                rec.tb_ArchiveName.Tag = typeof ( IUserArchive ).GetProperty ( "Name" );
                rec.tb_ArchiveName.Click += Populate.SelectContent_OnClick;
                rec.addTextBox ( rec.tb_ArchiveName, rec.onValueChangedCallback_ArchTextBox, GCPseudoRecord.dataEntryType.Imidiate );

                rec.tb_Rollover.Dock = DockStyle.Fill;
                rec.tb_Rollover.Location = new System.Drawing.Point ( 3, 38 );
                rec.tb_Rollover.Name = "tb_Rollover";
                rec.tb_Rollover.BackColor = ColorTranslator.FromHtml ( "#cfd5ea" );
                rec.tb_Rollover.Size = new System.Drawing.Size ( 94, 20 );
                rec.tb_Rollover.Tag = typeof ( IUserArchive ).GetProperty ( "MaxRecordCount" );
                rec.tb_Rollover.Click += Populate.SelectContent_OnClick;
                rec.addTextBox ( rec.tb_Rollover,rec.onValueChangedCallback_ArchTextBox, GCPseudoRecord.dataEntryType.Imidiate );

                rec.clb_Activation.Dock = DockStyle.Fill;
                rec.clb_Activation.Location = new System.Drawing.Point ( 103, 38 );
                rec.clb_Activation.Name = "clb_Activation";
                rec.clb_Activation.BackColor = ColorTranslator.FromHtml ( "#cfd5ea" );
                rec.clb_Activation.Size = new System.Drawing.Size ( 64, 21 );
                rec.clb_Activation.EmbededCLB.SelectedIndexChanged += EmbededCLBActivation_SelectedIndexChanged;
                rec.clb_Activation.MouseWheel += new System.Windows.Forms.MouseEventHandler ( Populate.Control_MouseWheel );

                rec.addControl ( rec.clb_Activation );
            }

            private void Clb_VarItems_Click (object sender, EventArgs e) {
                CustomControlListBox ccl = sender as CustomControlListBox;
                UserControl_UserArchivesSetup uas = parentForm as UserControl_UserArchivesSetup;
                uas.targetArch = targetObj as IUserArchive;

            }

            private void onValueChangedCallback_ArchTextBox (TextBox tb) {
                TORRADOR_Callbacks.Raise_ArchivesChngdEvent ( );
            }

            #region Define Drag And Drop Functions

            /// <summary>
            /// Main Processing Function For Dragging Over ListBox
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void onDragEnter (object sender, DragEventArgs e) {
                TextBox tb = sender as TextBox;

                try {
                    if (isValidDrop ( e )) {
                        e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
                        return;
                    }
                }
                catch (Exception xcp) {
                    Program.PostException ( xcp, true );
                }
                e.Effect = DragDropEffects.None;
            }

            /// <summary>
            /// Fetch Drag And Drop Queue
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void onDragDrop (object sender, DragEventArgs e) {
                CustomControlListBox clb = sender as CustomControlListBox;
                try {
                    if (isValidDrop ( e )) {
                        List<TreeNode> nodes = Populate.getDropNodes (
                                     (TreeNode)e.Data.GetData ( typeof ( TreeNode ) )
                                     );
                        if (nodes.Count > 0) {
                            // Build a unique set of object references from the dragged tree node                            
                            List<IVariableAttribute> objs = Populate._getDropNodes ( nodes [ 0 ], mainForm.IApp, targetObject );
                            if (objs.Count > 0) {
                                IVariableAttribute va = objs [ 0 ];
                                targetObject.Array.AddItem ( va );
                                Update ( );
                                TORRADOR_Callbacks.Raise_ArchivesChngdEvent ( );
                            }
                        }
                    }
                }
                catch (Exception xcp) {
                    Program.PostException ( xcp, true );
                }
            }

            /// <summary>
            /// Check Whether it is valid drop into listBox
            /// </summary>
            /// <param name="e"></param>
            /// <returns></returns>
            private static Boolean isValidDrop (DragEventArgs e) {
                TreeNode node = e.Data.GetData ( typeof ( TreeNode ) ) as TreeNode;
                return node != null && node.Tag != null && node.Tag is IDeviceObject;
            }

            #endregion

            #region Custom Combo Event Handler

            /// <summary>
            ///  Use To Deletion Function From Center Panel ListBox
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void EmbededCLBItems_SelectedIndexChanged (Object sender, EventArgs e) {
                CheckedListBox clb = sender as CheckedListBox;
                CustomControlListBox cclb = clb.Tag as CustomControlListBox;
                CustomComboListBoxItem custClbItem = clb.SelectedItem as CustomComboListBoxItem;

                IUserArchive ua = TargetObject as IUserArchive;
                if (clb.SelectedItem != null) {
                    for (int i = 0; i < ua.Array.Count; i++) {
                        if (ua.Array [ i ].Equals ( custClbItem.Tag )) {
                            ua.Array.RemoveAt ( i );
                        }
                    }
                    clb.Items.Remove ( custClbItem );
                    Update ( );
                    TORRADOR_Callbacks.Raise_ArchivesChngdEvent ( );
                }
            }

            /// <summary>
            /// Use To Deletion Function From Center Panel ListBox
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void EmbededCLBActivation_SelectedIndexChanged (Object sender, EventArgs e) {
                IUserArchive tObj = (this.targetObject as IUserArchive);
                CheckedListBox c = sender as CheckedListBox;
                CustomControlListBox ccl = c.Tag as CustomControlListBox;
                CustomComboListBoxItem selItem = c.SelectedItem as CustomComboListBoxItem;
                if (selItem == null)
                    return;
                TrapAndInterval[] waitFor = tObj.WaitFor;
                ISystemEvent tObjEvent = selItem.Tag as ISystemEvent;

                if (selItem.CheckState == true) {
                    for (int j = 0; j < waitFor.Length; j++) {
                        ISystemEvent sysEvent = waitFor [ j ].EventFlagGenerator;
                        if (sysEvent != null) {
                            if (sysEvent.Equals ( tObjEvent )) {
                                waitFor [ j ].EventIndex = 255;
                                waitFor [ j ].EventFlagGenerator = null;
                                selItem.CheckState = false;
                            }
                        }
                    }
                    SetCLB_Checks ( clb_Activation );
                } else {
                    for (int j = 0; j < waitFor.Length; j++) {
                        if (waitFor [ j ].EventIndex == 255 && waitFor [ j ].EventFlagGenerator == null) {
                            if (tObjEvent != null) {
                                waitFor [ j ].EventIndex = (byte)tObjEvent.Ordinal;
                                waitFor [ j ].EventFlagGenerator = tObjEvent;
                                selItem.CheckState = true;
                                SetCLB_Checks ( clb_Activation );
                                break;
                            }
                        }
                    }
                }
                Update ( );
                TORRADOR_Callbacks.Raise_ArchivesChngdEvent ( );
            }
            #endregion

            #region VariableManage TextBox delcaration
            /// <summary>
            /// Archives textbox call back 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void tb_ArchiveName_OnKeyDown (object sender, KeyEventArgs e) {
                if (e.KeyCode == Keys.Return) {
                    TextBox tb = sender as TextBox;
                    IUserArchive ua = targetObj as IUserArchive;
                    ua.Name = tb.Name;
                }
            }
            private void tb_ArchiveName_OnLeave (object sender, EventArgs e) {

            }
            private void EmbededCLB_ItemCheck (object sender, ItemCheckEventArgs e) {

            }
            #endregion
        }
        #region device node
        struct DeviceNode {
            public IDeviceObject Obj;
            public List<DeviceNode> Children;
            public DeviceNode (IDeviceObject obj) {
                Obj = obj;
                List<IDeviceObject> objs = new List<IDeviceObject> ( );
                _addObjects ( obj, objs );
                if (objs.Count > 0) {
                    Children = new List<DeviceNode> ( );
                    for (int i = 0; i < objs.Count; i++) {
                        DeviceNode sub = new DeviceNode ( objs [ i ] );
                        if (objs [ i ].DataType == edbDataTypeCode.Complex) {
                            if (sub.Children != null && sub.Children.Count > 0)
                                Children.Add ( sub );
                        } else {
                            Children.Add ( sub );
                        }
                    }
                } else {
                    Children = null;
                }
            }
            public void Merge (DeviceNode node) {
                if (node.Children != null && Children != null) {
                    // search for matches with the existing children
                    for (int i = 0; i < node.Children.Count; i++) {
                        int idx = -1;
                        int best = -1;
                        for (int j = 0; j < Children.Count; j++) {
                            int matches = _getMatchCount ( node.Children [ i ], Children [ j ] );
                            if (matches > 0 && matches > best) {
                                best = matches;
                                idx = j;
                            }
                        }
                        // if there are no matches then add the new one
                        if (idx >= 0)
                            Children [ idx ].Merge1 ( node.Children [ i ] );
                        else
                            Children.Add ( node.Children [ i ] );
                    }
                }
            }
            public void Merge1 (DeviceNode node) {
                if (node.Children != null && Children != null) {
                    // search for matches with the existing children
                    for (int i = 0; i < node.Children.Count; i++) {
                        int idx = -1;
                        int best = -1;
                        for (int j = 0; j < Children.Count; j++) {
                            int matches = _getMatchCount ( node.Children [ i ], Children [ j ] );
                            if (matches > 0 && matches > best) {
                                best = matches;
                                idx = j;
                            }
                        }
                        // if there are no matches then add the new one
                        if (idx >= 0)
                            Children [ idx ].Merge1 ( node.Children [ i ] );
                        else
                            Children.Add ( node.Children [ i ] );
                    }
                }
            }
            private static Int32 _getMatchCount (DeviceNode n1, DeviceNode n2) {
                //if the names are different then return 0
                if (n1.Obj.ObjectName == n2.Obj.ObjectName) {
                    String[] path1 = n1.Obj.ObjectPath.Split ( DeviceObject.PathSeparator );
                    String[] path2 = n2.Obj.ObjectPath.Split ( DeviceObject.PathSeparator );
                    int matches = 0;
                    for (int i = 0; i < path1.Length; i++)
                        for (int j = 0; j < path2.Length; j++)
                            if (path1 [ i ] == path2 [ j ])
                                matches++;
                    return matches;
                } else
                    return 0;
            }
            public override String ToString ( ) {
                return String.Format ( "{0} [{1}]", Obj.ObjectName, Children != null ? Children.Count : 0 );
            }
            private static void _addObjects (IDeviceObject parentObject, List<IDeviceObject> list) {
                IDeviceObject [ ] objs = (parentObject).GetActiveChildren ( );
                if (objs != null) {
                    for (int i = 0; i < objs.Length; i++) {
                        if (objs [ i ].RepresentedByChildren) {
                            _addObjects ( objs [ i ], list );
                        } else if (objs [ i ] is IDeviceMorph) {
                            IDeviceObject mObj = ((IDeviceMorph)objs [ i ]).MorphedObject as IDeviceObject;
                            if (mObj != null)
                                list.Add ( mObj );
                            else
                                list.Add ( objs [ i ] );
                        } else {
                            list.Add ( objs [ i ] );
                        }
                    }
                }
            }
        }
        #endregion
    }
}
