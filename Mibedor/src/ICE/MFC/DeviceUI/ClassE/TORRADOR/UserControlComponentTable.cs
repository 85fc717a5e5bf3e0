/*
 * Shows the TCD items of one calibration table as an editable grid, one row per item, with toolbar
 * actions to add, delete and sort rows and to open the calc-data and component-selection popups.
 * On load, on updates to the calibration-tables section and on the component-selection event,
 * rebuildCmpTable writes the header row. It then calls buildComponentTable, which wraps each item
 * in a nested PseudoRecord whose controls fill one row. Each PseudoRecord copies its item into its
 * controls in _update, and its change handlers write user edits straight back to the item. _update
 * and _createFields raise df while they run, so those handlers skip the changes these methods make
 * themselves. The shared pList holds the rows in table order: DoCommit commits them, and the total
 * and count labels are worked out again from pList and the device tables after each change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;

using Mibedor.ICE;
using Mibedor.ICE.MFC;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Bound to one calibration table through calTableIndex. The parameterless constructor leaves
    /// that index at -1, so buildComponentTable loads no rows for such an instance.
    /// </summary>
    class UserControlComponentTable : GCUserControl
    {
        /// <summary>
        /// Header labels of tableLayoutComponents. They are fetched again after every rebuild so
        /// that clicks on the new header labels reach tableLabel_MouseEventHandler and
        /// _getActiveColumn can match the clicked label.
        /// </summary>
        private List<Label> labels;
        private List<Panel> panels = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripLabel toolStripLabelTotalCmp;
        private ContextMenuStrip contextMenuStripIDevice;
        private ToolStripMenuItem toolStripMenuItemUndo;
        private ToolStripButton toolStripButtonSort;
        private Panel panel2;
        private ToolStripButton toolStripButton_CalcData;
        private ToolStripLabel toolStripLabel_ComponentNumberDisplay;
        /// <summary>
        /// Index of the calibration table shown here. A value of -1 keeps buildComponentTable from
        /// reading the device tables.
        /// </summary>
        private int calTableIndex = -1;
        /// <summary>
        /// Row records in table order. Only PseudoRecord instances are put here, which the casts in
        /// DoCommit and updateComponentTotal depend on. Each record also checks this list to tell
        /// whether it still belongs to the current build.
        /// </summary>
        private List<IGCPseudoRecord> pList = new List<IGCPseudoRecord>();
        /// <summary>
        /// Column picked by a left click on a header, or -1 when none is picked. While it is -1 the
        /// Sort button falls back to column 4.
        /// </summary>
        private int sortColumnIndex = -1;
        /// <summary>
        /// Direction passed to the next sort. It flips after every sort and goes back to false
        /// whenever a new column is picked, so the first sort on a column always passes false.
        /// </summary>
        private bool isAscendingSort = false;
        private CustomLayoutTbl tableLayoutComponents = new CustomLayoutTbl();
        private System.ComponentModel.IContainer components = null;

        public UserControlComponentTable()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both events subscribed here are static. Dispose removes the handlers again; without
        /// that, the events would keep reaching this control after it is gone.
        /// </summary>
        public UserControlComponentTable(MainFormGC pForm, int pTableIndex)
            : base(pForm)
        {
            // Held in dg as well as passed to base, because the handlers and row records here read
            // IApp, UserAccess and the progress values through it.
            this.dg = pForm;
            this.calTableIndex = pTableIndex;
            this.InitializeComponent();
           
            // Tab event subsribing
            TabEventClass.CDT_TabEvent += new TabEventClass.CDT_Delegate(TabSelectSubscribingMth);

            //componenet select event subscribing
            TORRADOR_Callbacks.ComponentSelectionEvent += new TORRADOR_Callbacks.ComponentSelectDelegate(ComponentsChangedEvent_SubscribingMethod);

            //crreate labels
            this.labels = GCUserControl._getLabels(this.tableLayoutComponents, new MouseEventHandler(this.tableLabel_MouseEventHandler));

            // The button text is chosen once, at construction. A later change of option code shows
            // up only in a newly built control.
            this.CalcTblButtonDisplayName();
        }

        /// <summary>
        /// The match is exact and case-sensitive: "ISO" gives "ISO Table", and any other code,
        /// "iso" included, gives "GPA Table".
        /// </summary>
        private void CalcTblButtonDisplayName()
        {
            //update caltbl button name
            if (this.dg.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
            {
                // ISO
                this.toolStripButton_CalcData.Text = "ISO Table";
            }
            else
            {
                // Natural gas GPA
                this.toolStripButton_CalcData.Text = "GPA Table";
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The first build runs when the control loads, after the constructor has set dg and
            // calTableIndex.
            this.rebuildCmpTable();
        }

        /// <summary>
        /// Only the calibration-tables section triggers a rebuild. Updates for any other section id
        /// leave the existing row controls as they are.
        /// </summary>
        public override void DoUpdate(Mibedor.Devices.IDeviceObject iObj)
        {
            if (iObj.ObjectID == (int)Mibedor.Devices.SectionCode.Archive_Calibration_Tables)
            {
                this.rebuildCmpTable();
            }
        }

        public override bool DoCommit()
        {
            // Commits each row in pList order. The method returns true in every case, whatever the
            // records do.
            foreach (PseudoRecord r in this.pList) { r.Commit(); }

            return true;
        }

        /// <summary>
        /// callback funtion  subscribed to TORRADOR_Callbacks.ComponentSelectionEvent
        /// </summary>
        private void ComponentsChangedEvent_SubscribingMethod()
        {
            // Rebuilds the whole grid from the device table, so every row and its controls are
            // replaced, not patched.
            this.rebuildCmpTable();
        }

        /// <summary>
        /// The header row must already be in place. rebuildCmpTable clears the controls, writes the
        /// header, and only then calls this method.
        /// </summary>
        void buildComponentTable()
        {
            this.DoubleBuffered = true;

            this.SuspendLayout();

            // Cuts the grid back to the header row and empties pList. Records from an earlier
            // build drop out of pList, so each of them unsubscribes on the next preferences event.
            this.tableLayoutComponents.RowCount = 1;
            this.pList.Clear();

            // Eleven absolute widths, one per header and per control that a PseudoRecord adds.
            // They run from 30 for "#" up to 150 for "Component" and "Cal Gas Conc(%)".
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            this.tableLayoutComponents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            // Without a form, or with calTableIndex below 0, nothing is loaded and the grid shows
            // only its header.
            if (this.dg != null)
            {
                if (this.calTableIndex >= 0)
                {
                    //Retrieve calibration table
                    IHybridMoleComponentCalTables componentCalTables = this.dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    // Only the TCD sensor class of the chosen table is read.
                    IHybridSensorMoleComponentCalTable cal_Table = componentCalTables.GetTable(this.calTableIndex, edbSensorClass.TCD);
                    // The progress maximum is twice the item count, for example 24 for 12 items.
                    // The loop advances progress once per item through ProgressUpdate and then
                    // hands the running value to updateTable.
                    this.dg.ProgressMax = cal_Table.Array.Count * 2;
                    this.dg.ProgressVal = 0;
                    float progress = 0;

                    for (int j = 0; j < cal_Table.Array.Count; j++)
                    {
                        IMoleComponentCalItemTCD item = cal_Table.Array[j] as IMoleComponentCalItemTCD;

                        // An item that is not an IMoleComponentCalItemTCD gets no row, but it
                        // still advances progress.
                        if (item != null)
                        {
                            this.pList.Add(new PseudoRecord(this, item));
                        }
                        progress = dg.ProgressUpdate(progress);
                    }
                    this.updateTable(this.pList, tableLayoutComponents, progress);
                    // Progress is set back to 0 once the rows are placed.
                    this.dg.ProgressVal = 0;
                    this.panel2.Controls.Add(tableLayoutComponents);
                    this.tableLayoutComponents.Dock = DockStyle.Fill;
                    this.tableLayoutComponents.AutoScroll = true;

                    // Lets pending window messages run so the new rows can paint before the totals
                    // and the count are worked out.
                    Application.DoEvents();

                    // The totals and the component count are refreshed only after all rows exist.
                    this.updateComponentTotal();
                    this.updateCompNumDisplay();
                }
            }

            // Pairs with the SuspendLayout above. It runs even when no rows were loaded, so layout
            // is not left suspended.
            this.ResumeLayout();
        }

        /// <summary>
        /// The order matters: controls are cleared, header labels go into row 0, the rows are
        /// built, and only then are the header labels collected for click handling.
        /// </summary>
        private void rebuildCmpTable()
        {

            this.DoubleBuffered = true;
            this.tableLayoutComponents.Controls.Clear();
            //create the header
            List<string> headers = new List<string> 
            {
                "#",
                "TCD",
                "Component",
                "Cmp ID",
                "Retention Time",
                "Response Factor",
                "Cal Gas Conc(%)",
                "Ana Mthd",
                "RT Dev",
                "RF Dev %",
                "RT Update"
            };
            // The column count follows the header list of 11 entries. This must stay equal to the
            // number of column styles and to the number of controls each row adds.
            this.tableLayoutComponents.ColumnCount = headers.Count;
            for (int i = 0; i < this.tableLayoutComponents.ColumnCount; i++)
            {
                //name lables
                Label l = new Label();
                Panel p = new Panel();
                if (i < headers.Count)
                {
                    l.Text = headers[i] ?? "";
                    l.TextAlign = ContentAlignment.MiddleCenter;
                    l.Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
                    l.Dock = DockStyle.Fill;
                    l.ForeColor = Color.White;
                    l.BackColor = ColorTranslator.FromHtml("#4472c4");
                    l.Height = 30;
                    // Header labels sit in row 0, column i. Record rows are placed below them.
                    this.tableLayoutComponents.Controls.Add(l, i, 0);
                }
            }
            this.buildComponentTable();
            this.labels = GCUserControl._getLabels(this.tableLayoutComponents, new MouseEventHandler(this.tableLabel_MouseEventHandler));
        }

        /// <summary>
        /// Sums Span over every row. For example, spans of 40.5 and 59.5 show "Total Component:
        /// 100.00", and an empty list shows 0.00.
        /// </summary>
        private void updateComponentTotal()
        {
            float totalComponent = 0;
            for (int j = 0; j < this.pList.Count; j++)
            {
                totalComponent = totalComponent + ((PseudoRecord)this.pList[j]).iItem.Span;
            }
            this.toolStripLabelTotalCmp.Text = string.Format("Total Component: {0:F2}", totalComponent);
        }
        #region Control Events
        /// <summary>
        /// Adds one item to the shown table's device array and a row for it, unless the count
        /// across all tables has reached 64.
        /// </summary>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            //Add another arbitrary component
            //ADD Functionality

            IHybridMoleComponentCalTables componentCalTables = this.dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            IHybridSensorMoleComponentCalTable cal_Table = componentCalTables.GetTable(this.calTableIndex, edbSensorClass.TCD);
            // getNumOfComp counts the items of every calibration table, so this table can be
            // refused even while it holds far fewer than 64 rows.
            if (this.getNumOfComp() < 64)
            {
                int lpivot = -1;
                // On an empty table lpivot stays -1, and both branches below then give PivotID 0.
                // Otherwise the new item takes the last item's PivotID plus one, for example 5
                // gives 6, and goes back to 0 when that would pass the last pivot table entry.
                if (cal_Table.Array.Count > 0)
                {
                    lpivot = cal_Table.Array[cal_Table.Array.Count - 1].PivotID;
                }

                // The item is created in the device array first. Its row is added further down,
                // after PivotID and SensorIndex are set.
                IMoleComponentCalItemTCD item = cal_Table.Array.Add() as IMoleComponentCalItemTCD;

                IPivotTable table = this.dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                // table.Properties.Count - 2 is the largest lpivot that still has an entry after
                // it. For example, with 10 pivot entries, lpivot 8 gives 9 and lpivot 9 gives 0.
                if ((lpivot > (table.Properties.Count - 2)) || (lpivot == -1))
                {
                    item.PivotID = 0;
                }
                else
                {
                    item.PivotID = (byte)(lpivot + 1);
                }

                string name = item.ToString();

                // New items always start on sensor index 0.
                item.SensorIndex = 0;

                if (item != null)
                {
                    this.addRecord(new PseudoRecord(this, item), this.pList, this.tableLayoutComponents);
                }

            }
            else
            {
                MessageBox.Show("You have already created the maximum amount of components");
            }
            // The analysis component list and the count display are refreshed whether or not an
            // item was added.
            Populate.UpdateAnalysisComponents(this.dg.IApp, this.calTableIndex);
            this.updateCompNumDisplay();
        }

        /// <summary>
        /// After delRecord has acted on pList and the grid, the total, the analysis component list
        /// and the count display are refreshed. Then the deleted event is raised with null.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            //DELETE functionality
            this.delRecord(this.pList, this.tableLayoutComponents);
            this.updateComponentTotal();
            Populate.UpdateAnalysisComponents(this.dg.IApp, this.calTableIndex);
            this.updateCompNumDisplay();

            //update calData table
            TORRADOR_Callbacks.RaiseCompoentDeletedEvent(null);
        }

        /// <summary>
        /// With no column picked, the sort uses column 4, which _compare maps to RetentionTicks.
        /// Repeated clicks pass false, true, false and so on.
        /// </summary>
        private void toolStripButtonSort_Click(object sender, EventArgs e)
        {
            //SORT
            this.performSort(this.pList, this.tableLayoutComponents, (this.sortColumnIndex >= 0) ? this.sortColumnIndex : 4, this.isAscendingSort);
            this.isAscendingSort = !this.isAscendingSort;
        }
        #endregion

        //Right Click Event
        private void contextMenuStripIDevice_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);

            foreach (Control c in this.tableLayoutComponents.Controls)
                if (c.Bounds.Contains(p))
                {
                }
        }
        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
        }
        // action on left-click to select a row, and right-click for COMPONENT
        private void tableLabel_MouseEventHandler(object sender, MouseEventArgs e)
        {
            // Starts at NoAccess and is read from UserAccess only while the port is online.
            LocalEnums.LocalEnums.AccessLevel accessLevel = LocalEnums.LocalEnums.AccessLevel.NoAccess;
            bool canEdit = true;
            // Offline, editing is always allowed. Online, it needs Technician level or above.
            if (CommAPI.PortIsOnline)
            {
                accessLevel = dg.UserAccess.GetUserAccessLevel();
                canEdit = (accessLevel >= LocalEnums.LocalEnums.AccessLevel.Technician);
            }
            else
            {
                canEdit = true;
            }
            
            Label l = (sender as Label);

            if (e.Button == MouseButtons.Left)
            {
                // _getActiveColumn picks the column from the clicked label, given the current
                // column. A result below 0 disables the Sort button.
                this.sortColumnIndex = GCUserControl._getActiveColumn(sender, this.labels, this.sortColumnIndex);
                this.toolStripButtonSort.Enabled = (this.sortColumnIndex >= 0);
                if (this.sortColumnIndex >= 0) { this.isAscendingSort = false; }
            }
            else if ((e.Button == MouseButtons.Right && l.Text == "Component") && canEdit)
            {
                // Every qualifying right click builds a new ContextMenu and wires a new Click
                // handler to it.
                ContextMenu m = new ContextMenu();

                m.MenuItems.Add("Component Selection");
                m.MenuItems[0].Click += UserControlComponentTable_Click;
                m.Show(this, new Point(e.X, e.Y));
            }
        }


        /// <summary>
        /// Collects the PivotID of every row in pList order, for example [3, 0, 7] for three rows.
        /// It passes that list to the selection popup along with this control and dg, then centres
        /// the popup.
        /// </summary>
        void UserControlComponentTable_Click(object sender, EventArgs e)
        {

            List<int> localPivotIndexs = new List<int>();

            //get pivot index of active last sim2251 components
            for (int i = 0; i < this.pList.Count; i++)
            {
                GCPseudoRecord tgt = this.pList[i] as GCPseudoRecord;

                Type tgtType = tgt.TargetObject.GetType();

                IMoleComponentCalItemTCD item = tgt.TargetObject as IMoleComponentCalItemTCD;

                localPivotIndexs.Add(item.PivotID);
            }
            ComponentSelection_Popup cmpWin = new ComponentSelection_Popup(this, this.dg, localPivotIndexs, "Component Selection");

            UserForms.Decorations.Misc.CenterDialog(cmpWin);
        }

        private void TabSelectSubscribingMth(string message)
        {
            //sync selection
            this.updateCompNumDisplay();
        }

        /// <summary>
        /// The popup receives the same pList instance, not a copy of it.
        /// </summary>
        private void toolStripButton_CalcData_Click(object sender, EventArgs e)
        {
            IPivotTable componentTable = this.dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;

            for (int i = 0; i < this.pList.Count; i++)
            {
                IPivotItemFlex flex = null;

                IGCPseudoRecord line = this.pList[i];

                IMoleComponentCalItemTCD item = line.TargetObject as IMoleComponentCalItemTCD;

                flex = componentTable.Properties[item.PivotID] as IPivotItemFlex;
            }

            ComponentTblCalcData_Popup popWin = new ComponentTblCalcData_Popup(dg, this.pList);

            UserForms.Decorations.Misc.CenterDialog(popWin);
        }

        /// <summary>
        /// Shows the count across all tables, not only the one on screen. For example, tables of 10
        /// and 5 items show "Components: 15/ 64".
        /// </summary>
        private void updateCompNumDisplay()
        {
            int num = this.getNumOfComp();
            this.toolStripLabel_ComponentNumberDisplay.Text = "Components: " + num.ToString() + "/ 64";
        }

        /// <summary>
        /// Sums Array.Count of the TCD table at every index below TablesCount. The sum includes
        /// items of any type, so it can exceed the number of rows buildComponentTable created.
        /// </summary>
        private int getNumOfComp()
        {
            IHybridMoleComponentCalTables componentCalTables = this.dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

            int localNum = 0;
            for (int i = 0; i < componentCalTables.TablesCount; i++)
            {
                IHybridSensorMoleComponentCalTable cal_Table = componentCalTables.GetTable(i, edbSensorClass.TCD);

                var calTableLength = cal_Table.Array.Count;
                localNum = localNum = localNum + calTableLength;
            }

            return localNum;
        }

        /// <summary>
        /// Removes the handlers using new delegate instances. C# delegates compare equal by target
        /// and method, so these removals match the handlers the constructor added. Clearing pList
        /// makes each record unsubscribe from preferences on the next event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TabEventClass.CDT_TabEvent -= new TabEventClass.CDT_Delegate(TabSelectSubscribingMth);
                TORRADOR_Callbacks.ComponentSelectionEvent -= new TORRADOR_Callbacks.ComponentSelectDelegate(ComponentsChangedEvent_SubscribingMethod);
                this.pList.Clear();
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Sets up the toolbar with Add, Delete, Sort, the total label, the calc-data button and
        /// the count label. panel2 fills the rest and later receives tableLayoutComponents.
        /// contextMenuStripIDevice is attached to each row's Cal Gas box in _createFields.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlComponentTable));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelTotalCmp = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton_CalcData = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel_ComponentNumberDisplay = new System.Windows.Forms.ToolStripLabel();
            this.contextMenuStripIDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStripIDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonDelete,
            this.toolStripButtonSort,
            this.toolStripLabelTotalCmp,
            this.toolStripButton_CalcData,
            this.toolStripLabel_ComponentNumberDisplay});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1327, 38);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.AutoSize = false;
            this.toolStripButtonAdd.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAdd.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAdd.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonAdd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonAdd.Text = "Add";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.AutoSize = false;
            this.toolStripButtonDelete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelete.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.AutoSize = false;
            this.toolStripButtonSort.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonSort.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonSort.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonSort.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.Click += new System.EventHandler(this.toolStripButtonSort_Click);
            // 
            // toolStripLabelTotalCmp
            // 
            this.toolStripLabelTotalCmp.AutoSize = false;
            this.toolStripLabelTotalCmp.BackColor = System.Drawing.Color.Black;
            this.toolStripLabelTotalCmp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripLabelTotalCmp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripLabelTotalCmp.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripLabelTotalCmp.Name = "toolStripLabelTotalCmp";
            this.toolStripLabelTotalCmp.Size = new System.Drawing.Size(150, 22);
            this.toolStripLabelTotalCmp.Text = "Total Component: 0%";
            this.toolStripLabelTotalCmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButton_CalcData
            // 
            this.toolStripButton_CalcData.AutoSize = false;
            this.toolStripButton_CalcData.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButton_CalcData.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButton_CalcData.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButton_CalcData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_CalcData.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton_CalcData.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButton_CalcData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_CalcData.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButton_CalcData.Name = "toolStripButton_CalcData";
            this.toolStripButton_CalcData.Size = new System.Drawing.Size(100, 30);
            this.toolStripButton_CalcData.Text = "Calc Data";
            this.toolStripButton_CalcData.Click += new System.EventHandler(this.toolStripButton_CalcData_Click);
            // 
            // toolStripLabel_ComponentNumberDisplay
            // 
            this.toolStripLabel_ComponentNumberDisplay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripLabel_ComponentNumberDisplay.Name = "toolStripLabel_ComponentNumberDisplay";
            this.toolStripLabel_ComponentNumberDisplay.Size = new System.Drawing.Size(82, 35);
            this.toolStripLabel_ComponentNumberDisplay.Text = "Components: ";
            // 
            // contextMenuStripIDevice
            // 
            this.contextMenuStripIDevice.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripIDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo});
            this.contextMenuStripIDevice.Name = "contextMenuStripIDevice";
            this.contextMenuStripIDevice.Size = new System.Drawing.Size(108, 30);
            this.contextMenuStripIDevice.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripIDevice_Opening);
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.Image = global::Mibedor.ICE.MFC.Properties.Resources.find;
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Size = new System.Drawing.Size(107, 26);
            this.toolStripMenuItemUndo.Text = "Undo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 38);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1327, 564);
            this.panel2.TabIndex = 4;
            // 
            // UserControlComponentTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolStrip1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "UserControlComponentTable";
            this.Size = new System.Drawing.Size(1327, 602);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStripIDevice.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// One grid row bound to one calibration item. _createFields builds the eleven controls in
        /// column order, and _update copies the item into them. The change and key handlers write
        /// edits back to the item, or to iPivot for the pivot boxes. The record subscribes to the
        /// preferences event and drops that subscription itself once it is no longer in its owner's
        /// pList.
        /// </summary>
        private class PseudoRecord : GCPseudoRecord
        {
            /// <summary>
            /// Public because the owner reads Span from it for the total.
            /// </summary>
            public IMoleComponentCalItemTCD iItem;
            private UserControlComponentTable myWin;

            //controls
            private static int[] sim2251Codes = new int[]
            {            
                0,14,17,1,2,44,40,12,15,16,3,4,5,6,39,45,20,38,255,13,46,7,255,255,255,255,21,23,255,43,255,255               
            };

            private Label labelNumber;
            private ComboBox cbDetector;
            private ComboBox cbComponent;
            private CustomTextBox tbSim2251ID;

            private CustomTextBox tbRT;
            private CustomTextBox tbRF;
            private CustomTextBox tbCalGas;
            private ComboBox cbAnalysisMethod;
            private CustomTextBox tbRTDev;
            private CustomTextBox tbRFDev;
            private ComboBox cbRTUpdate;

            //refrences
            private IPivotItemGPA iPivot = null;
            /// <summary>
            /// The flex pivot entry, set by _update on major version 7 and above.
            /// </summary>
            private IPivotItemFlex iPivotFlex = null;

            public PseudoRecord(UserControlComponentTable pWin, IMoleComponentCalItemTCD pItem)
                : base(pItem)
            {
                this.myWin = pWin;
                this.iItem = pItem;
                // The controls are built before the record subscribes, so a preferences event
                // always finds them in place.
                _createFields(this);

                Callbacks.TORRADOR_Callbacks.PreferencesChangedEvent += new TORRADOR_Callbacks.PreferencesChangedDelegate(TORRADOR_Callbacks_PreferencesChangedEvent);
            }

            void TORRADOR_Callbacks_PreferencesChangedEvent()
            {
                // Records from an earlier build are no longer in pList, so the first event after a
                // rebuild unsubscribes them instead of refreshing their detached controls.
                if (!this.myWin.pList.Contains(this))
                {
                    Callbacks.TORRADOR_Callbacks.PreferencesChangedEvent -= new TORRADOR_Callbacks.PreferencesChangedDelegate(TORRADOR_Callbacks_PreferencesChangedEvent);
                    return;
                }
                _update(this);
            }

            public override void AddRecordToTable(int rowNum, TableLayoutPanel tPanel)
            {
                // The "#" cell shows the row number given by the table, not the item's Ordinal.
                this.labelNumber.Text = rowNum.ToString();    //Line #

                base.AddRecordToTable(rowNum, tPanel);
            }

            public override void Update()
            {
                _update(this);
            }

            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                // A record of any other type arrives in _compare as null and compares equal.
                return _compare(this, iRec as PseudoRecord, fieldIndex);
            }

            /// <summary>
            /// Runs on every key release, not only on Enter. Parsed text within 0 to 100, such as
            /// "45.5", is written to the item at once and the total is refreshed. "105" is replaced
            /// by the stored Span. Text that does not parse, such as "" or "-", is left alone.
            /// </summary>
            private void textBoxCalGas_KeyUp(object sender, KeyEventArgs e)
            {
                TextBox tbCalGas = sender as TextBox;

                float localCalGas = -1;
                if (float.TryParse(tbCalGas.Text, out localCalGas))
                {
                    if (localCalGas >= 0 && localCalGas <= 100)
                    {
                        if (GCPseudoRecord._updateFromTextBox(this.targetObj, sender))
                        {
                            if (this.callbackOnValueChanged != null)
                            {
                                this.callbackOnValueChanged((tbCalGas as TextBox));
                            }
                            //update total component readout with new value
                            this.myWin.updateComponentTotal();
                        }
                        // The key is suppressed for any in-range value, whether or not the write
                        // succeeded.
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                    }
                    else
                    {
                        tbCalGas.Text = iItem.Span.ToString();
                    }
                }
            }

            ///commit text as calGas value on leaving window.
            private void textBoxCalGas_Leave(object sender, EventArgs e)
            {
                // Nothing is written while df is set, so a focus change during a refresh does not
                // store the value being loaded.
                if (!this.df)
                {
                    if (GCPseudoRecord._updateFromTextBox(this.targetObj, sender))
                    {
                        this.myWin.updateComponentTotal();
                        if (this.callbackOnValueChanged != null)
                        {
                            this.callbackOnValueChanged((sender as TextBox));
                        }
                    }
                }
            }

            /// <summary>
            /// Writes to iPivot, the GPA pivot entry, not to the calibration item. Enter is
            /// consumed whether or not the write succeeds.
            /// </summary>
            private void textBoxPivot_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (GCPseudoRecord._updateFromTextBox(this.iPivot, sender))
                        if (this.callbackOnValueChanged != null)
                            this.callbackOnValueChanged((sender as TextBox));
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }
            private void textBoxPivot_Leave(object sender, EventArgs e)
            {
                if (!this.df)
                    if (GCPseudoRecord._updateFromTextBox(this.iPivot, sender))
                        if (this.callbackOnValueChanged != null)
                            this.callbackOnValueChanged((sender as TextBox));
            }
            //DETECTOR
            private void comboBoxDetector_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!this.df)
                    this.iItem.SensorIndex = (byte)this.cbDetector.SelectedIndex;
            }
            //COMPONENT
            private void comboBoxComponent_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!this.df)
                {
                    // The combo index is the PivotID, which matches how
                    // _matchComponentIDToPivotItem selects it. Update then refreshes the
                    // description and the ID box for the new pivot.
                    this.iItem.PivotID = (byte)this.cbComponent.SelectedIndex;
                    this.Update();
                }
            }
            private void comboBoxAnalysisMethod_SelectedIndexChanged(object sender, EventArgs e)
            {
                //ANALYTICAL METHOD
                if (!this.df)
                {
                    // Index 0 maps to Area, 1 to Height and 2 to FixedArea. Any other index, -1
                    // included, falls back to Area. _matchIntegratrionMethod is the reverse
                    // mapping.
                    switch (this.cbAnalysisMethod.SelectedIndex)
                    {
                        case 2:
                            this.iItem.AnalysisMethod.Value = edbAnalyticalMethod.FixedArea;
                            break;
                        case 1:
                            this.iItem.AnalysisMethod.Value = edbAnalyticalMethod.Height;
                            break;
                        case 0:
                        default:
                            this.iItem.AnalysisMethod.Value = edbAnalyticalMethod.Area;
                            break;
                    }
                }
            }
            private void comboBoxRTUpdate_SelectedIndexChanged(object sender, EventArgs e)
            {
                //RETENTION TIME UPDATE
                if (!this.df)
                {
                    // Index 0 maps to Calibration, 1 to Analysis and 2 to None. Any other index
                    // falls back to Calibration. _matchRTUpdate is the reverse mapping.
                    switch (this.cbRTUpdate.SelectedIndex)
                    {
                        case 2:
                            this.iItem.RetentionTimeUpdateMethod.Value = edbRetentionTimeUpdate.None;
                            break;
                        case 1:
                            this.iItem.RetentionTimeUpdateMethod.Value = edbRetentionTimeUpdate.Analysis;
                            break;
                        case 0:
                        default:
                            this.iItem.RetentionTimeUpdateMethod.Value = edbRetentionTimeUpdate.Calibration;
                            break;
                    }
                }
            }


            //FIXED
            private void checkBoxFixed_CheckedChanged(object sender, EventArgs e)
            {
            }
            private static void _update(PseudoRecord rec)
            {
                // df is raised first so that the SelectedIndex changes below do not fire
                // write-backs to the item.
                rec.df = true;

                //Remove Baseline
                rec.iItem.BaselineRemovalMethod.Value = edbBaselineMethod.Slope;

                //Detector
                rec.cbDetector.SelectedIndex = (int)rec.iItem.SensorIndex;

                //Component
                _matchComponentIDToPivotItem(rec.cbComponent, rec.iItem.PivotID);
                               
                //Retention Time
                rec.tbRT.Text = rec.iItem.RetentionTime;

                //Response Factor
                double localInject = Math.Round(rec.iItem.Factor, 1);
                // Only the display is rounded to one decimal, for example 1.2345 shows "1.2". The
                // item keeps its full value.
                rec.tbRF.Text = localInject.ToString();

                //CalGas Conc.
                rec.tbCalGas.Text = rec.iItem.Span.ToString();

                //Integration Method
                _matchIntegratrionMethod(rec.cbAnalysisMethod, rec.iItem.AnalysisMethod.Value);

                //RT Dev
                rec.tbRTDev.Text = rec.iItem.RetentionTimeDeviation;

                //RF Dev %
                rec.tbRFDev.Text = rec.iItem.FactorDeviation.ToString();

                //RT Update Method
                _matchRTUpdate(rec.cbRTUpdate, rec.iItem.RetentionTimeUpdateMethod.Value);

                //Component Data, will need to switch on GPA vs Iso since there are unique controls for each

                IPivotTable table = rec.iItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                // Lower-cased so that "Invalid" and other casings also match the check below.
                string sampeleName = rec.iItem.ObjectName.ToLower();
                
                // Natural gas
                if (rec.iItem.App.DiscoveryInfo.Major >= 6 && rec.iItem.App.DiscoveryInfo.Major < 7)
                {

                    rec.iPivot = table.Properties[rec.iItem.PivotID] as IPivotItemGPA;


                    rec.cbComponent.Text = rec.iPivot.Description ?? "";
                    rec.tbSim2251ID.Text = Populate.getSim2251ID_Num(rec.iItem.PivotID) ?? "";
                }
                else if ((rec.iItem.App.DiscoveryInfo.Major >= 7) && (!(sampeleName.Contains("invalid")))) 
                {
                    //we want to look at iItem.PivotID
                    
                    rec.iPivotFlex = table.Properties[rec.iItem.PivotID] as IPivotItemFlex;

                    rec.cbComponent.Text = rec.iPivotFlex.Description ?? "";
                    rec.tbSim2251ID.Text = rec.iPivotFlex.USCompCode.ToString();
                }

                // Every refresh also updates the analysis component list for the item's own table.
                Populate.UpdateAnalysisComponents(rec.iItem.App, rec.iItem.CalibrationTableIndex);

                // Cleared last, so only user changes made after this point are written back.
                rec.df = false;
            }
            /// <summary>
            /// The order of the addControl calls fixes the column order of the row: "#", detector,
            /// component, ID, RT, RF, Cal Gas, method, RT Dev, RF Dev, RT Update. That is eleven
            /// columns, matching the headers.
            /// </summary>
            private static void _createFields(PseudoRecord rec)
            {
                rec.df = true;

                /// line number "#"
                rec.labelNumber = new Label();
                rec.labelNumber.Dock = DockStyle.Fill;
                rec.labelNumber.Location = new System.Drawing.Point(3, 30);
                rec.labelNumber.Name = "labelNumber";
                rec.labelNumber.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.labelNumber.Size = new System.Drawing.Size(34, 24);
                rec.labelNumber.Text = string.Empty;
                rec.labelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.addControl(rec.labelNumber);

                //cbDetector
                rec.cbDetector = new ComboBox();
                rec.cbDetector.DropDownStyle = ComboBoxStyle.DropDownList;
                // Tag holds the PropertyInfo of the named property on the item's runtime type, or
                // null if that type has no property of that name.
                rec.cbDetector.Tag = rec.iItem.GetType().GetProperty("ChannelIndex");
                rec.cbDetector.Dock = DockStyle.Fill;
                rec.cbDetector.FormattingEnabled = true;
                //w 190
                rec.cbDetector.Location = new Point(43, 33); // 149
                rec.cbDetector.Name = "comboBoxComponent";
                rec.cbDetector.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cbDetector.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                rec.cbDetector.Size = new Size(194, 21);
                // The detector choices come from the app and are filled before the change handler
                // is attached.
                Populate.UpdateChannelIndexes(rec.cbDetector, rec.myWin.dg.IApp);
                rec.cbDetector.SelectedIndexChanged += new System.EventHandler(rec.comboBoxDetector_SelectedIndexChanged);
                //added to prevent combobox listing list at the top when its re clicked early
                rec.cbDetector.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.ReadOnlyCtlVal);
                //mouse wheel readonly 
                rec.cbDetector.MouseWheel += Populate.Control_MouseWheel;
                rec.addControl(rec.cbDetector);

                //Component
                rec.cbComponent = new ComboBox();
                rec.cbComponent.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbComponent.Tag = rec.iItem.GetType().GetProperty("PivotID");
                rec.cbComponent.Dock = DockStyle.Fill;
                rec.cbComponent.FormattingEnabled = true;
                //w 190
                rec.cbComponent.Location = new Point(43, 33); // 149
                rec.cbComponent.Name = "comboBoxComponent";
                rec.cbComponent.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cbComponent.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                rec.cbComponent.Size = new Size(194, 21);
                rec.cbComponent.SelectedIndexChanged += new System.EventHandler(rec.comboBoxComponent_SelectedIndexChanged);
                //added to prevent combobox listing list at the top when its re clicked early
                rec.cbComponent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.ReadOnlyCtlVal);
                //mouse wheel readonly 
                rec.cbComponent.MouseWheel += Populate.Control_MouseWheel;

                //add method calls for Natural Gas and ISO
                Populate.UpdateAllComponentsList(rec.cbComponent);

                rec.addControl(rec.cbComponent);

                //Sim2251ID
                rec.tbSim2251ID = new CustomTextBox();
                rec.tbSim2251ID.Dock = DockStyle.Fill;
                rec.tbSim2251ID.Location = new Point(313, 33);
                rec.tbSim2251ID.Name = "tbSim2251ID";
                rec.tbSim2251ID.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbSim2251ID.Size = new Size(194, 20);
                rec.tbSim2251ID.ReadOnly = true;
                // _addLocalTextBox keeps this box read-only and adds it without any edit handlers.
                // Its text is set only by _update.
                _addLocalTextBox(rec.tbSim2251ID, rec);

                //Retention Time
                rec.tbRT = new CustomTextBox();
                rec.tbRT.Dock = DockStyle.Fill;
                rec.tbRT.Location = new Point(243, 33); //149
                rec.tbRT.Name = "textBoxRT";
                rec.tbRT.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbRT.Size = new Size(64, 20);
                rec.tbRT.Tag = rec.iItem.GetType().GetProperty("RetentionTime");
                //added below
                rec.tbRT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbRT.Click += new System.EventHandler(Populate.SelectContent_OnClick);

                // Uses the local handlers. After a successful write, the callback rewrites the box
                // from the item's RetentionTime, so the box shows the value as stored.
                rec.addTextbox_Local(rec.tbRT, rec.RecRT_TimeUpdate_Callback, rec);

                //Response Factor
                rec.tbRF = new CustomTextBox();
                rec.tbRF.Dock = DockStyle.Fill;
                rec.tbRF.Location = new Point(313, 33);//149
                rec.tbRF.Name = "textBoxRF";
                rec.tbRF.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbRF.Size = new Size(194, 20);
                rec.tbRF.Tag = rec.iItem.GetType().GetProperty("Factor");
                //added below
                rec.tbRF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbRF.Click += new System.EventHandler(Populate.SelectContent_OnClick);

                //active
                rec.addTextBox(rec.tbRF);

                //CalGas Conc.
                rec.tbCalGas = new CustomTextBox();
                // Every row's Cal Gas box shares the owner's single context menu.
                rec.tbCalGas.ContextMenuStrip = rec.myWin.contextMenuStripIDevice;
                rec.tbCalGas.Dock = DockStyle.Fill;
                rec.tbCalGas.Location = new Point(563, 33);//149
                rec.tbCalGas.Name = "textBoxCalGas";
                rec.tbCalGas.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbCalGas.Size = new Size(194, 20);
                rec.tbCalGas.Tag = rec.iItem.GetType().GetProperty("Span");
                //added below
                rec.tbCalGas.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbCalGas.Click += new System.EventHandler(Populate.SelectContent_OnClick);
                // edit added val limit 0-100
                rec.tbCalGas.KeyUp += new System.Windows.Forms.KeyEventHandler(rec.textBoxCalGas_KeyUp);
                rec.tbCalGas.Leave += new System.EventHandler(rec.textBoxCalGas_Leave);

                rec.addTextBox(rec.tbCalGas);

                //Analysis Method
                rec.cbAnalysisMethod = new ComboBox();
                rec.cbAnalysisMethod.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbAnalysisMethod.Dock = DockStyle.Fill;
                rec.cbAnalysisMethod.FormattingEnabled = true;
                //w = 70
                rec.cbAnalysisMethod.Location = new Point(763, 33); // 149
                rec.cbAnalysisMethod.Name = "cbAnalysisMethod";
                rec.cbAnalysisMethod.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cbAnalysisMethod.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                rec.cbAnalysisMethod.Size = new Size(78, 21);
                rec.cbAnalysisMethod.Items.Add("Area");
                rec.cbAnalysisMethod.Items.Add("Height");
                rec.cbAnalysisMethod.Items.Add("Fixed");
                rec.cbAnalysisMethod.Tag = rec.iItem.GetType().GetProperty("AnalysisMethod");
                rec.cbAnalysisMethod.SelectedIndexChanged += new System.EventHandler(rec.comboBoxAnalysisMethod_SelectedIndexChanged);
                //mouse wheel readonly 
                rec.cbAnalysisMethod.MouseWheel += Populate.Control_MouseWheel;
                rec.addControl(rec.cbAnalysisMethod);

                //RT Dev
                rec.tbRTDev = new CustomTextBox();
                rec.tbRTDev.Dock = DockStyle.Fill;
                rec.tbRTDev.Location = new Point(313, 33);//149
                rec.tbRTDev.Name = "tbRTDev";
                rec.tbRTDev.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbRTDev.Size = new Size(194, 20);
                rec.tbRTDev.Tag = rec.iItem.GetType().GetProperty("RetentionTimeDeviation");
                //added below
                rec.tbRTDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbRTDev.Click += new System.EventHandler(Populate.SelectContent_OnClick);
                // Same local handlers as RT. The callback rewrites the box from
                // RetentionTimeDeviation after a write.
                rec.addTextbox_Local(rec.tbRTDev, rec.RecRTDev_TimeUpdate_Callback, rec);

                //RF Dev %
                rec.tbRFDev = new CustomTextBox();
                rec.tbRFDev.Dock = DockStyle.Fill;
                rec.tbRFDev.Location = new Point(313, 33);//149
                rec.tbRFDev.Name = "tbRFDev";
                rec.tbRFDev.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.tbRFDev.Size = new Size(194, 20);
                rec.tbRFDev.Tag = rec.iItem.GetType().GetProperty("FactorDeviation");
                //added below
                rec.tbRFDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbRFDev.Click += new System.EventHandler(Populate.SelectContent_OnClick);

                //active
                rec.addTextBox(rec.tbRFDev);

                //RT Update
                rec.cbRTUpdate = new ComboBox();
                rec.cbRTUpdate.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbRTUpdate.Dock = DockStyle.Fill;
                rec.cbRTUpdate.FormattingEnabled = true;
                rec.cbRTUpdate.Location = new Point(763, 33);// 149
                rec.cbRTUpdate.Name = "cbRTUpdate";
                rec.cbRTUpdate.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cbRTUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                rec.cbRTUpdate.Size = new Size(78, 21);
                rec.cbRTUpdate.Items.Add("Cal.");
                rec.cbRTUpdate.Items.Add("Ana.");
                rec.cbRTUpdate.Items.Add("None");
                rec.cbRTUpdate.Tag = rec.iItem.GetType().GetProperty("RetentionTimeUpdateMethod");
                rec.cbRTUpdate.SelectedIndexChanged += new System.EventHandler(rec.comboBoxRTUpdate_SelectedIndexChanged);
                //mouse wheel readonly 
                rec.cbRTUpdate.MouseWheel += Populate.Control_MouseWheel;
                rec.addControl(rec.cbRTUpdate);

                // Cleared so that user edits from here on reach the item.
                rec.df = false;
            }

            private void addTextbox_Local(TextBox ctrl, OnValueChanged callback, PseudoRecord rec)
            {
                // The lambdas capture callback, so each box passes its own callback into the
                // shared key and leave handlers.
                ctrl.KeyDown += (sender, e) => this.textbox_OnKeyDown(sender, e, callback);
                ctrl.Leave += (sender, e) => this.textbox_OnLeave(sender, e, callback);
                rec.addControl(ctrl);
            }

            private void addTextbox_Local(CustomTextBox ctrl, OnValueChanged callback, PseudoRecord rec)
            {
                ctrl.KeyDown += (sender, e) => this.textbox_OnKeyDown(sender, e, callback);
                ctrl.Leave += (sender, e) => this.textbox_OnLeave(sender, e, callback);
                rec.addControl(ctrl);
            }


            /// <summary>
            /// Compares one field of two rows by column index. A null recY, column 3, or any index
            /// above 21 leaves both values at 0 and gives 0. Column 2 compares the component texts.
            /// For example, spans of 20 and 35 in column 7 give -1.
            /// </summary>
            private static int _compare(PseudoRecord recX, PseudoRecord recY, int columIndex)
            {
                float valX = 0;
                float valY = 0;
                if (recY != null)
                {
                    switch (columIndex)
                    {
                        case 0:
                            valX = (float)recX.iItem.Ordinal;
                            valY = (float)recY.iItem.Ordinal;
                            break;
                        case 1:
                            valX = (int)recX.iItem.SensorIndex;
                            valY = (int)recY.iItem.SensorIndex;
                            break;
                        case 2:
                            return string.Compare(recX.cbComponent.Text, recY.cbComponent.Text);
                        case 4:
                            valX = (float)recX.iItem.RetentionTicks;
                            valY = (float)recY.iItem.RetentionTicks;
                            break;
                        case 5:
                            valX = (float)recX.iItem.Factor;
                            valY = (float)recY.iItem.Factor;
                            break;
                        case 6:
                            valX = (float)(recX.iItem.ResponseFactorFixed ? 1 : 0);
                            valY = (float)(recY.iItem.ResponseFactorFixed ? 1 : 0);
                            break;
                        case 7:
                            valX = recX.iItem.Span;
                            valY = recY.iItem.Span;
                            break;
                        case 8:
                            valX = (float)((int)recX.iItem.AnalysisMethod.Value);
                            valY = (float)((int)recY.iItem.AnalysisMethod.Value);
                            break;
                        case 9:
                            valX = (float)recX.iItem.RetentionTicksDeviation;
                            valY = (float)recY.iItem.RetentionTicksDeviation;
                            break;
                        case 10:
                            valX = recX.iItem.FactorDeviation;
                            valY = recY.iItem.FactorDeviation;
                            break;
                        case 11:
                            valX = (float)((int)recX.iItem.RetentionTimeUpdateMethod.Value);
                            valY = (float)((int)recY.iItem.RetentionTimeUpdateMethod.Value);
                            break;
                        case 12:
                            valX = recX.iPivot.MolarMass;
                            valY = recY.iPivot.MolarMass;
                            break;
                        case 13:
                            valX = recX.iPivot.VaporPressure;
                            valY = recY.iPivot.VaporPressure;
                            break;
                        case 14:
                            valX = recX.iPivot.CriticalDensity;
                            valY = recY.iPivot.CriticalDensity;
                            break;
                        case 15:
                            valX = recX.iPivot.LiqRelDensity;
                            valY = recY.iPivot.LiqRelDensity;
                            break;
                        case 16:
                            valX = recX.iPivot.LiqAbsDensity;
                            valY = recY.iPivot.LiqAbsDensity;
                            break;
                        case 17:
                            valX = recX.iPivot.GasRelDensity;
                            valY = recY.iPivot.GasRelDensity;
                            break;
                        case 18:
                            valX = recX.iPivot.GasVolDensity;
                            valY = recY.iPivot.GasVolDensity;
                            break;
                        case 19:
                            valX = recX.iPivot.GasDensity;
                            valY = recY.iPivot.GasDensity;
                            break;
                        case 20:
                            valX = recX.iPivot.GrossHeating;
                            valY = recY.iPivot.GrossHeating;
                            break;
                        case 21:
                            valX = recX.iPivot.NetHeating;
                            valY = recY.iPivot.NetHeating;
                            break;
                        default:
                            break;
                    }
                }

                if (valX < valY)
                    return -1;
                else if (valX > valY)
                    return 1;
                else
                    return 0;
            }

            /// <summary>
            /// Global ids at or past the table length return 255. For example, 40 gives 255 because
            /// the table has 32 entries.
            /// </summary>
            private static int _getSim2251ID(int globalID, int splitMapID)
            {
                if (globalID == 14 && splitMapID < 255)
                {
                }
                if (globalID < sim2251Codes.Length)
                    return sim2251Codes[globalID];
                else
                    return 255;
            }

            private void retentionTimeTb_onEnter(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Populate.CtrLimitlVal_OnEnter receives the item's current RetentionTime
                    // alongside the box.
                    Populate.CtrLimitlVal_OnEnter(sender, e, this.iItem.RetentionTime);
                }
            }

            private void retentionTimeTb_onLeave(object sender, EventArgs e)
            {
                Populate.CtrLimitlVal_OnLeave(sender, e, this.iItem.RetentionTime);
            }

            private void responseFactorTb_OnEnter(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                }
            }

            private void responseFactorTb_OnLeave(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Changes only the box text, never the item. For example, "2.50" becomes "2.5", while
            /// "-1" or "abc" are replaced by the stored Factor.
            /// </summary>
            private void responseFactorCtrVal(object sender)
            {
                float localFactor = -1;
                TextBox tb = sender as TextBox;
                if (float.TryParse(tb.Text, out localFactor))
                {
                    if (localFactor >= 0 && localFactor <= float.MaxValue)
                    {
                        tb.Text = localFactor.ToString();
                    }
                    else tb.Text = this.iItem.Factor.ToString();
                }
                else tb.Text = iItem.Factor.ToString();
            }

            private void RTDevPercentageVal_OnPress(object sender, EventArgs e)
            {
                RTDevPercentageVal(sender);
            }
            private void RTDevPercentageVal_OnEnter(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    RTDevPercentageVal(sender);
                }
            }

            private void RTDevPercentageVal_OnLeave(object sender, EventArgs e)
            {
                RTDevPercentageVal(sender);
            }
            /// <summary>
            /// Text must pass Populate.PercentageVal and then parse as a whole number before it is
            /// stored as RetentionTimeDeviation. "12.5" fails int.TryParse and is replaced by the
            /// stored value.
            /// </summary>
            private void RTDevPercentageVal(object sender)
            {
                TextBox tb = sender as TextBox;
                string localText = tb.Text;
                bool localTrue = Populate.PercentageVal(localText);
                if (!localTrue)
                    tb.Text = this.iItem.RetentionTimeDeviation;
                else
                {
                    int localDev = -1;
                    if (int.TryParse(tb.Text, out localDev))
                        this.iItem.RetentionTimeDeviation = localDev.ToString();
                    else tb.Text = this.iItem.RetentionTimeDeviation;
                }
            }

            /// <summary>
            /// Forces read-only and adds the box to the row without key or leave handlers.
            /// </summary>
            private static void _addLocalTextBox(TextBox tb, PseudoRecord rec)
            {
                tb.ReadOnly = true;
                rec.addControl(tb);
            }

            /// <summary>
            /// Out-of-range ids select index 0. For example, with 5 items, id 9 selects 0. An empty
            /// combo is left untouched.
            /// </summary>
            private static void _matchComponentIDToPivotItem(ComboBox cb, int id)
            {
                if (cb.Items.Count > 0)

                    cb.SelectedIndex = ((id >= 0) && (id < cb.Items.Count) ? id : 0);
            }

            /// <summary>
            /// Reverse of comboBoxAnalysisMethod_SelectedIndexChanged. Any method not matched falls
            /// to index 0.
            /// </summary>
            private static void _matchIntegratrionMethod(ComboBox cb, edbAnalyticalMethod method)
            {
                switch (method)
                {
                    case edbAnalyticalMethod.FixedArea:
                        cb.SelectedIndex = 2;
                        break;
                    case edbAnalyticalMethod.Height:
                        cb.SelectedIndex = 1;
                        break;
                    case edbAnalyticalMethod.Area:
                    default:
                        cb.SelectedIndex = 0;
                        break;
                }
            }

            /// <summary>
            /// Reverse of comboBoxRTUpdate_SelectedIndexChanged. Any value not matched falls to
            /// index 0.
            /// </summary>
            private static void _matchRTUpdate(ComboBox cb, edbRetentionTimeUpdate update)
            {
                switch (update)
                {
                    case edbRetentionTimeUpdate.None:
                        cb.SelectedIndex = 2;
                        break;
                    case edbRetentionTimeUpdate.Analysis:
                        cb.SelectedIndex = 1;
                        break;
                    case edbRetentionTimeUpdate.Calibration:
                    default:
                        cb.SelectedIndex = 0;
                        break;
                }
            }

            /// <summary>
            /// On Enter, writes the box to the item. On success, it moves to the next line when the
            /// box is the last control of the row and no sort is running, then runs the callback.
            /// </summary>
            private void textbox_OnKeyDown(object sender, KeyEventArgs e, OnValueChanged callback)
            {
                if (!this.df)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        if (GCPseudoRecord._updateFromTextBox(this.targetObj, sender))
                        {
                            int index = this.ctrls.IndexOf(sender as Control);
                            if ((index == (this.ctrls.Count - 1)) && (!this.isSorting))
                                this.NextLine();
                            e.SuppressKeyPress = true;
                            if (callback != null) callback(sender as TextBox);
                        }
                        // The key is marked handled even when the write fails. SuppressKeyPress is
                        // set only on success.
                        e.Handled = true;
                    }
                }
            }

            //update value when leaving textbox.
            private void textbox_OnLeave(object sender, EventArgs e, OnValueChanged callback)
            {
                // Writes on focus loss unless df is set, and runs the callback only when the write
                // succeeds.
                if (!this.df)
                {
                    if (GCPseudoRecord._updateFromTextBox(this.targetObj, sender))
                    {
                        if (callback != null) callback(sender as TextBox);
                    }
                }
            }
            //call back
            public void RecRT_TimeUpdate_Callback(TextBox tb)
            {
                // Rewrites the RT box from the item, so the box shows the value the item holds
                // after the write.
                if (this.iItem != null)
                {
                    tb.Text = this.iItem.RetentionTime;
                }
            }

            //call back
            public void RecRTDev_TimeUpdate_Callback(TextBox tb)
            {
                // Rewrites the RT Dev box from the item's RetentionTimeDeviation after a write.
                if (this.iItem != null)
                {
                    tb.Text = this.iItem.RetentionTimeDeviation;
                }
            }
        }
    }
}
