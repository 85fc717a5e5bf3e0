/*
 * Builds an alarm setup page with a limit-alarm table and a discrete-alarm table, both filled from
 * the device's Setup_Alarms section. OnLoad sorts the alarm setups into the two record lists by
 * whether each alarm's variable is a bit, then hands each list to updateTable. The Add and Delete
 * buttons change the device collection and the lists, and the count label is read again from the
 * device tree after each change. Each row record builds its own controls, writes user edits
 * straight to its IAlarm unless its df flag is set, and reads everything back in Update, which
 * OnShowing calls for every row. The page and every row subscribe to the access-level event and
 * enable or disable controls by level, but only while the port is online.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.Devices;


using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Alarm setup page with two tables, limit alarms and discrete alarms, both drawn from one
    /// alarm collection on the device. Each row wraps one alarm object and writes its edits to it
    /// at once.
    /// </summary>
    internal class tableLayoutAlarmLimits : GCUserControl, IPopout
    {
        /// <summary>
        /// Header labels of the limit table as returned by _getLabels in the main constructor. The
        /// mouse handler passes them to _getActiveColumn to turn a clicked label into a column
        /// index. This stays null with the parameterless constructor.
        /// </summary>
        private List<Label> limitsLabels;
        /// <summary>
        /// Header labels of the discrete table, collected and used the same way as limitsLabels.
        /// </summary>
        private List<Label> discretesLabels;
        /// <summary>
        /// Holds only PseudoRecordLimitAlarm. DoCommit and OnShowing cast each entry, so any other
        /// record type here throws.
        /// </summary>
        private List<IGCPseudoRecord> limits = new List<IGCPseudoRecord>();
        /// <summary>
        /// -1 means no sort column has been picked.
        /// </summary>
        private int limitsSortColumIndex = -1;
        /// <summary>
        /// Direction handed to performSort on the next Sort click. The click handler flips it after
        /// each sort, and picking a header resets it to false.
        /// </summary>
        private bool limitsSortAscending = false;
        /// <summary>
        /// Holds only PseudoRecordDiscreteAlarm, for the same reason.
        /// </summary>
        private List<IGCPseudoRecord> discretes = new List<IGCPseudoRecord>();
        /// <summary>
        /// Same meaning as limitsSortColumIndex, for the discrete table. It is set only by
        /// discretes_MouseEventHandler.
        /// </summary>
        private int discretesSortColumIndex = -1;
        private bool discretesSortAscending = false;

        /// <summary>
        /// Used without a form. OnLoad does nothing when dg is null.
        /// </summary>
        public tableLayoutAlarmLimits()
        {
            // Only the designer layout is built here. The header lists stay null, no handler is
            // hooked and no access level is applied.
            InitializeComponent();
        }
        /// <summary>
        /// The header labels of each table are collected with a mouse handler. A click on one picks
        /// that table's sort column.
        /// </summary>
        public tableLayoutAlarmLimits(MainFormGC pForm, string pName)
            : base(pForm)
        {
            // Runs first because every control used below, such as the two tables and the pop-out
            // button, is created inside it.
            InitializeComponent();

            // The caller's name replaces the designer name set in InitializeComponent.
            Name = pName;
            // The designer also sets AutoScroll on both panels. These are the panels that hold
            // each table, so the rows scroll inside them.
            panelAlarmLimitsScroll.AutoScroll = true;
            panelDiscreteAlarmsScroll.AutoScroll = true;

            // The event handler passed here is attached to each collected label. The returned list
            // is what the mouse handler later searches to find the clicked column.
            limitsLabels = _getLabels(tableLayoutLimit, new MouseEventHandler(limits_MouseEventHandler));
            discretesLabels = _getLabels(tableLayoutAlarmDiscretes, new MouseEventHandler(discretes_MouseEventHandler));
            // The pop-out click is hooked only in this constructor. hidePopoutOption hides the
            // same button.
            Button_PopPageOut.Click += new EventHandler(Button_PopPageOut_Click);
            // The event is reached through the class name, so it is static and shared by the page
            // and by every row record, each of which subscribes on its own.
            TORRADOR_Callbacks.AccessLvlChangedEvent += new TORRADOR_Callbacks.AccessLvlChangedDelegate(TORRADOR_Callbacks_AccessLvlChangedEvent);
            // Applies the current access level once, since the event only reports later changes.
            UpdateUserAccess();
            
        }

        /// <summary>
        /// Updates Add and Delete Buttons for Analog and Discrete alarms
        /// </summary>  
        private void TORRADOR_Callbacks_AccessLvlChangedEvent(LocalEnums.LocalEnums.AccessLevel accessLevel)
        {
            // The level passed in is not used. UpdateUserAccess reads the level again from dg.
            UpdateUserAccess();
        }
        /// <summary>
        /// Sets the four Add and Delete buttons from the user's access level. Operator, Technician
        /// and NoAccess disable them, while Factory, Special and any other level enable them. The
        /// Sort buttons are not touched here, because the header clicks control them.
        /// </summary>
        private void UpdateUserAccess()
        {
            // When the port is offline the Add and Delete buttons keep whatever state they already
            // had.
            if (CommAPI.PortIsOnline)
            {
                // Read from dg rather than from an event argument, so the first call from the
                // constructor and later event calls use the same source.
                LocalEnums.LocalEnums.AccessLevel mUserAccessLvl = dg.UserAccess.GetUserAccessLevel();
                switch (mUserAccessLvl)
                {
                    case LocalEnums.LocalEnums.AccessLevel.Operator:
                        toolStripButtonAddLimit.Enabled = false;
                        toolStripButtonDelLimit.Enabled = false;
                        toolStripButtonAddDiscrete.Enabled = false;
                        toolStripButtonDelDiscrete.Enabled = false;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Technician:
                        toolStripButtonAddLimit.Enabled = false;
                        toolStripButtonDelLimit.Enabled = false;
                        toolStripButtonAddDiscrete.Enabled = false;
                        toolStripButtonDelDiscrete.Enabled = false;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Factory:
                        toolStripButtonAddLimit.Enabled = true;
                        toolStripButtonDelLimit.Enabled = true;
                        toolStripButtonAddDiscrete.Enabled = true;
                        toolStripButtonDelDiscrete.Enabled = true;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Special:
                        toolStripButtonAddLimit.Enabled = true;
                        toolStripButtonDelLimit.Enabled = true;
                        toolStripButtonAddDiscrete.Enabled = true;
                        toolStripButtonDelDiscrete.Enabled = true;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                        toolStripButtonAddLimit.Enabled = false;
                        toolStripButtonDelLimit.Enabled = false;
                        toolStripButtonAddDiscrete.Enabled = false;
                        toolStripButtonDelDiscrete.Enabled = false;
                        break;
                    // Any access level not listed above gets full add and delete rights.
                    default:
                        toolStripButtonAddLimit.Enabled = true;
                        toolStripButtonDelLimit.Enabled = true;
                        toolStripButtonAddDiscrete.Enabled = true;
                        toolStripButtonDelDiscrete.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds both record lists from the current Setup_Alarms contents each time the control
        /// loads. The base load runs first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both lists are cleared first, so loading again rebuilds the rows instead of adding
            // duplicates.
            limits.Clear();
            discretes.Clear();
            // With no dg, as with the parameterless constructor, nothing is loaded and the count
            // label keeps its designer text.
            if (dg != null)
            {
                // The section is looked up by code through the application that dg exposes. Its
                // AlarmSetups collection is the one source for both tables.
                IAlarms iObj_Alarms = dg.IApp[SectionCode.Setup_Alarms] as IAlarms;
                // The progress range is twice the setup count: 10 setups give 20. The loop steps
                // once per setup, and its last value is handed to both table fills.
                dg.ProgressMax = iObj_Alarms.AlarmSetups.Count * 2;
                // Progress starts at zero here and is set back to zero after both tables are
                // filled.
                dg.ProgressVal = 0;
                // Each ProgressUpdate call takes this value and returns the next one, so the value
                // runs through every step of the loop.
                float mLastV = 0;
                //populate alarm data
                for (int i = 0; i < iObj_Alarms.AlarmSetups.Count; i++)
                {
                    IAlarm iObj_Alarm = iObj_Alarms.AlarmSetups[i] as IAlarm;
                    // Entries that are not IAlarm are skipped, but they still advance the
                    // progress.
                    if (iObj_Alarm != null)
                    {
                        // The table an alarm goes into is decided here, at load, by whether its
                        // variable is a bit. Alarms added later go into the table whose button was
                        // pressed.
                        if (iObj_Alarm.IVa.IsBit)
                            discretes.Add(new PseudoRecordDiscreteAlarm(this, iObj_Alarm));
                        else
                            limits.Add(new PseudoRecordLimitAlarm(this, iObj_Alarm));
                    }
                    mLastV = dg.ProgressUpdate(mLastV);
                }
                // The limit table is filled before the discrete table. Both fills start from the
                // same mLastV, not from where the other left off.
                updateTable(limits, tableLayoutLimit, mLastV);
                updateTable(discretes, tableLayoutAlarmDiscretes, mLastV);

                // Clears the progress display once both tables hold their rows.
                dg.ProgressVal = 0;
                // Replaces the designer text NA with the count read from the device.
                UpdateAlarmCountDisplay();
                // Processes queued window messages so the filled tables can paint. Other handlers
                // may run during this call.
                Application.DoEvents();
            }            
            
        }
        public override void DoUpdate(IDeviceObject iObj)
        {
            if (iObj.Section.SectionID == SectionCode.Setup_Analog_Input)
            {

            }
        }
        /// <summary>
        /// Commits every row of both tables in turn and always reports success.
        /// </summary>
        public override bool DoCommit()
        {
            // Limit rows commit first, then discrete rows, each in list order. Neither row class
            // defines Commit, so each row uses the version it inherits.
            foreach (PseudoRecordLimitAlarm work in limits)
                work.Commit();
            foreach (PseudoRecordDiscreteAlarm work in discretes)
                work.Commit();
            return true;
        }

        //CONTROLS
        private void toolStripButtonAddLimit_Click(object sender, EventArgs e)
        {
            // Both this button and NextLine on the last limit row end in addLimit.
            addLimit();
        }
        private void toolStripButtonDelLimit_Click(object sender, EventArgs e)
        {
            // The count is read again after the delete, so the label follows the device tree.
            delRecord(limits, tableLayoutLimit);
            UpdateAlarmCountDisplay();
        }
        private void toolStripButtonSortLimit_Click(object sender, EventArgs e)
        {
            // Sorts with the current direction, then flips it, so repeated clicks alternate. A
            // newly picked column always starts with ascending false.
            performSort(limits, tableLayoutLimit, limitsSortColumIndex, limitsSortAscending);
            limitsSortAscending = !limitsSortAscending;
        }
        private void toolStripButtonAddDiscrete_Click(object sender, EventArgs e)
        {
            // Both this button and NextLine on the last discrete row end in addDiscrete.
            addDiscrete();
        }
        private void toolStripButtonDelDiscrete_Click(object sender, EventArgs e)
        {
            // Same steps as the limit delete, applied to the discrete list and table.
            delRecord(discretes, tableLayoutAlarmDiscretes);
            UpdateAlarmCountDisplay();
        }
        private void toolStripButtonSortDiscrete_Click(object sender, EventArgs e)
        {
            // Same alternation as the limit Sort button, using the discrete table's own column and
            // direction.
            performSort(discretes, tableLayoutAlarmDiscretes, discretesSortColumIndex, discretesSortAscending);
            discretesSortAscending = !discretesSortAscending;
        }
        //MOUSE EVENT
        private void limits_MouseEventHandler(object sender, MouseEventArgs e)
        {
            // The current index is passed in. A result below zero means no column, and the Sort
            // button is disabled.
            limitsSortColumIndex = _getActiveColumn(sender, limitsLabels, limitsSortColumIndex);
            toolStripButtonSortLimit.Enabled = limitsSortColumIndex >= 0;
            // Picking a valid column resets the direction, so the first sort on it is always the
            // same way.
            if (limitsSortColumIndex >= 0)
                limitsSortAscending = false;
        }
        private void discretes_MouseEventHandler(object sender, MouseEventArgs e)
        {
            // Same as the limit handler, using the discrete labels, index and direction.
            discretesSortColumIndex = _getActiveColumn(sender, discretesLabels, discretesSortColumIndex);
            toolStripButtonSortDiscrete.Enabled = discretesSortColumIndex >= 0;
            if (discretesSortColumIndex >= 0)
                discretesSortAscending = false;
        }
        //METHODS
        private void nextLimitAlarm(IGCPseudoRecord iRec)
        {
            // Only moving past the last row appends a new alarm. Other rows, or an empty list, add
            // nothing.
            if (limits.Count > 0 && iRec == limits[limits.Count - 1])
                addLimit();
        }
        /// <summary>
        /// Same rule as nextLimitAlarm. The == test on the interface compares references, so only
        /// the very object stored last in discretes counts.
        /// </summary>
        private void nextDiscreteAlarm(IGCPseudoRecord iRec)
        {
            if (discretes.Count > 0 && iRec == discretes[discretes.Count - 1])
                addDiscrete();
        }
        /// <summary>
        /// The device collection takes the new alarm before any row is made. Because of this, every
        /// row in limits refers to an alarm already held in AlarmSetups.
        /// </summary>
        private void addLimit()
        {
            // A null result means the shared alarm collection is full. Nothing is added to the
            // table then, and the count is left as it was.
            IAlarm iAlarm = _getNext(dg.IApp);
            if (iAlarm != null)
            {
                PseudoRecordLimitAlarm mRec = new PseudoRecordLimitAlarm(this, iAlarm);
                addRecord(mRec, limits, tableLayoutLimit);
                UpdateAlarmCountDisplay();
            }
            else
            {
                // The message box is modal, so the page waits until the user closes it.
                MessageBox.Show("You have already created the maximum amount of alarms.");
            }
            
        }
        private void addDiscrete()
        {
            IAlarm iAlarm = _getNext(dg.IApp);
            if (iAlarm != null)
            {
                // The row's field setup reads this page's dg to fill its discrete input list, so
                // the page needs a dg at this point.
                PseudoRecordDiscreteAlarm mRec = new PseudoRecordDiscreteAlarm(this, iAlarm);
                addRecord(mRec, discretes, tableLayoutAlarmDiscretes);
                UpdateAlarmCountDisplay();
            }
            else
            {
                MessageBox.Show("You have already created the maximum amount of alarms.");
            }
        }
        /// <summary>
        /// Static, so the method works only from the application passed in and never touches this
        /// page's lists.
        /// </summary>
        private static IAlarm _getNext(IDeviceApplication iApp)
        {
            IAlarms mAlms = iApp[SectionCode.Setup_Alarms] as IAlarms;
            // Every add, limit or discrete, draws from this one collection, so both tables share a
            // single cap. Null means Add gave nothing usable, and callers treat that as the cap
            // being reached.
            return mAlms.AlarmSetups.Add() as IAlarm;
        }

        //Updates the displayed number of Alarms
        private void UpdateAlarmCountDisplay()
        {

            // This is the same Setup_Alarms section that _getNext adds to, so an add or delete
            // shows up in the next count.
            IAlarms mAlms = dg.IApp[SectionCode.Setup_Alarms] as IAlarms;
            // The count comes from the device object tree rather than from the two record lists.
            // The denominator is fixed text: 7 children show "7/32", whatever the device limit is.
            int mAlarmCount = mAlms.Children[0].Children.Count();
            Label_NumOfAlarmsDisplay.Text = mAlarmCount.ToString() + "/32";
        }

        /// <summary>
        /// Adds no checks of its own and returns whatever the base class decides.
        /// </summary>
        public override bool ValidateBeforeLeaving()
        {

            return base.ValidateBeforeLeaving();
        }

        /// <summary>
        /// Refreshes every row from its alarm object before the page is shown, so values changed
        /// elsewhere appear.
        /// </summary>
        public override bool OnShowing()
        {
            // The application is set before the rows refresh, because the limit rows re-register
            // their variable combos in Update.
            VariableSelect.SetApplication(dg.IApp);
            VariableSelect.gcVariable[] variables;
            variables = VariableSelect.GetVariableItemsList_All();
            for (int i = 0; i < this.limits.Count; i++)
            {
                // Rows are refreshed in place, so their count and order stay as OnLoad and later
                // adds or deletes left them. An alarm added to the device elsewhere gets no row
                // here.
                PseudoRecordLimitAlarm limit = (PseudoRecordLimitAlarm)this.limits[i];
                limit.Update();
            }
            for (int i = 0; i < this.discretes.Count; i++)
            {
                PseudoRecordDiscreteAlarm discrete = (PseudoRecordDiscreteAlarm)this.discretes[i];
                discrete.Update();
            }
            // The base OnShowing runs only after every row has been refreshed, and its result is
            // returned unchanged.
            return base.OnShowing();
        }

        /// <summary>
        /// Hides the button whose click the main constructor hooks.
        /// </summary>
        public void hidePopoutOption()
        {
            Button_PopPageOut.Visible = false;
        }


        /// <summary>
        /// InitializeComponent never assigns this field, so Dispose skips it and only calls the
        /// base.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with two table panels stacked one above the other, each topped by a
        /// toolbar holding Add, Delete and Sort, plus a top panel with the title, the alarm count
        /// and the pop-out button. Each table's header labels sit in row 0 in the same order the
        /// row controls and the compare column indices use. Both tables get 34 fixed rows of 37
        /// pixels. Both Sort buttons start disabled and hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tableLayoutAlarmLimits));
            this.panelAlarmLimits = new System.Windows.Forms.Panel();
            this.panelAlarmLimitsScroll = new System.Windows.Forms.Panel();
            this.tableLayoutLimit = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.toolStripAlarmLimits = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddLimit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelLimit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSortLimit = new System.Windows.Forms.ToolStripButton();
            this.panelDiscreteAlarms = new System.Windows.Forms.Panel();
            this.panelDiscreteAlarmsScroll = new System.Windows.Forms.Panel();
            this.tableLayoutAlarmDiscretes = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.toolStripAlarmDiscretes = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddDiscrete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelDiscrete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSortDiscrete = new System.Windows.Forms.ToolStripButton();
            this.Button_PopPageOut = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Label_NumOfAlarmsDisplay = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelAlarmLimits.SuspendLayout();
            this.panelAlarmLimitsScroll.SuspendLayout();
            this.tableLayoutLimit.SuspendLayout();
            this.toolStripAlarmLimits.SuspendLayout();
            this.panelDiscreteAlarms.SuspendLayout();
            this.panelDiscreteAlarmsScroll.SuspendLayout();
            this.tableLayoutAlarmDiscretes.SuspendLayout();
            this.toolStripAlarmDiscretes.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAlarmLimits
            // 
            this.panelAlarmLimits.BackColor = System.Drawing.Color.Black;
            this.panelAlarmLimits.Controls.Add(this.panelAlarmLimitsScroll);
            this.panelAlarmLimits.Controls.Add(this.toolStripAlarmLimits);
            this.panelAlarmLimits.Location = new System.Drawing.Point(6, 74);
            this.panelAlarmLimits.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelAlarmLimits.Name = "panelAlarmLimits";
            this.panelAlarmLimits.Size = new System.Drawing.Size(1356, 502);
            this.panelAlarmLimits.TabIndex = 0;
            // 
            // panelAlarmLimitsScroll
            // 
            this.panelAlarmLimitsScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAlarmLimitsScroll.AutoScroll = true;
            this.panelAlarmLimitsScroll.BackColor = System.Drawing.Color.White;
            this.panelAlarmLimitsScroll.Controls.Add(this.tableLayoutLimit);
            this.panelAlarmLimitsScroll.Location = new System.Drawing.Point(0, 65);
            this.panelAlarmLimitsScroll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelAlarmLimitsScroll.Name = "panelAlarmLimitsScroll";
            this.panelAlarmLimitsScroll.Size = new System.Drawing.Size(1356, 437);
            this.panelAlarmLimitsScroll.TabIndex = 3;
            // 
            // tableLayoutLimit
            // 
            this.tableLayoutLimit.ColumnCount = 9;
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 255F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 154F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableLayoutLimit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 194F));
            this.tableLayoutLimit.Controls.Add(this.label24, 8, 0);
            this.tableLayoutLimit.Controls.Add(this.label23, 7, 0);
            this.tableLayoutLimit.Controls.Add(this.label22, 6, 0);
            this.tableLayoutLimit.Controls.Add(this.label21, 5, 0);
            this.tableLayoutLimit.Controls.Add(this.label14, 4, 0);
            this.tableLayoutLimit.Controls.Add(this.label13, 3, 0);
            this.tableLayoutLimit.Controls.Add(this.label8, 2, 0);
            this.tableLayoutLimit.Controls.Add(this.label7, 1, 0);
            this.tableLayoutLimit.Controls.Add(this.label3, 0, 0);
            this.tableLayoutLimit.Location = new System.Drawing.Point(0, 5);
            this.tableLayoutLimit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutLimit.Name = "tableLayoutLimit";
            this.tableLayoutLimit.RowCount = 34;
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutLimit.Size = new System.Drawing.Size(1312, 1835);
            this.tableLayoutLimit.TabIndex = 2;
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(1122, 0);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(186, 37);
            this.label24.TabIndex = 10;
            this.label24.Text = "Message";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(1046, 0);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(68, 37);
            this.label23.TabIndex = 9;
            this.label23.Text = "Latch";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(940, 0);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(98, 37);
            this.label22.TabIndex = 8;
            this.label22.Text = "Deadband";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(832, 0);
            this.label21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(100, 37);
            this.label21.TabIndex = 7;
            this.label21.Text = "Setpoint";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(727, 0);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(97, 37);
            this.label14.TabIndex = 6;
            this.label14.Text = "Type";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(573, 0);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(146, 37);
            this.label13.TabIndex = 5;
            this.label13.Text = "Discrete Output";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(403, 0);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(162, 37);
            this.label8.TabIndex = 4;
            this.label8.Text = "Var Options";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(259, 0);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 37);
            this.label7.TabIndex = 2;
            this.label7.Text = "Stream";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(4, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(247, 37);
            this.label3.TabIndex = 1;
            this.label3.Text = "Variable";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStripAlarmLimits
            // 
            this.toolStripAlarmLimits.AutoSize = false;
            this.toolStripAlarmLimits.BackColor = System.Drawing.Color.White;
            this.toolStripAlarmLimits.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAlarmLimits.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripAlarmLimits.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonAddLimit,
            this.toolStripButtonDelLimit,
            this.toolStripButtonSortLimit});
            this.toolStripAlarmLimits.Location = new System.Drawing.Point(0, 0);
            this.toolStripAlarmLimits.Name = "toolStripAlarmLimits";
            this.toolStripAlarmLimits.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.toolStripAlarmLimits.Size = new System.Drawing.Size(1356, 65);
            this.toolStripAlarmLimits.TabIndex = 2;
            this.toolStripAlarmLimits.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(150, 34);
            this.toolStripLabel1.Text = "Limit Alarms";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonAddLimit
            // 
            this.toolStripButtonAddLimit.AutoSize = false;
            this.toolStripButtonAddLimit.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAddLimit.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonAddLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAddLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonAddLimit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonAddLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonAddLimit.Name = "toolStripButtonAddLimit";
            this.toolStripButtonAddLimit.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonAddLimit.Text = "  Add";
            this.toolStripButtonAddLimit.Click += new System.EventHandler(this.toolStripButtonAddLimit_Click);
            // 
            // toolStripButtonDelLimit
            // 
            this.toolStripButtonDelLimit.AutoSize = false;
            this.toolStripButtonDelLimit.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelLimit.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonDelLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonDelLimit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonDelLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonDelLimit.Name = "toolStripButtonDelLimit";
            this.toolStripButtonDelLimit.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonDelLimit.Text = "  Delete";
            this.toolStripButtonDelLimit.Click += new System.EventHandler(this.toolStripButtonDelLimit_Click);
            // 
            // toolStripButtonSortLimit
            // 
            this.toolStripButtonSortLimit.AutoSize = false;
            this.toolStripButtonSortLimit.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonSortLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSortLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSortLimit.Enabled = false;
            this.toolStripButtonSortLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonSortLimit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonSortLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSortLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSortLimit.Name = "toolStripButtonSortLimit";
            this.toolStripButtonSortLimit.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonSortLimit.Text = "Sort";
            this.toolStripButtonSortLimit.Visible = false;
            this.toolStripButtonSortLimit.Click += new System.EventHandler(this.toolStripButtonSortLimit_Click);
            // 
            // panelDiscreteAlarms
            // 
            this.panelDiscreteAlarms.AutoScroll = true;
            this.panelDiscreteAlarms.BackColor = System.Drawing.Color.Black;
            this.panelDiscreteAlarms.Controls.Add(this.panelDiscreteAlarmsScroll);
            this.panelDiscreteAlarms.Controls.Add(this.toolStripAlarmDiscretes);
            this.panelDiscreteAlarms.Location = new System.Drawing.Point(6, 609);
            this.panelDiscreteAlarms.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelDiscreteAlarms.Name = "panelDiscreteAlarms";
            this.panelDiscreteAlarms.Size = new System.Drawing.Size(1224, 575);
            this.panelDiscreteAlarms.TabIndex = 1;
            // 
            // panelDiscreteAlarmsScroll
            // 
            this.panelDiscreteAlarmsScroll.AutoScroll = true;
            this.panelDiscreteAlarmsScroll.BackColor = System.Drawing.Color.White;
            this.panelDiscreteAlarmsScroll.Controls.Add(this.tableLayoutAlarmDiscretes);
            this.panelDiscreteAlarmsScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDiscreteAlarmsScroll.Location = new System.Drawing.Point(0, 57);
            this.panelDiscreteAlarmsScroll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelDiscreteAlarmsScroll.Name = "panelDiscreteAlarmsScroll";
            this.panelDiscreteAlarmsScroll.Size = new System.Drawing.Size(1224, 518);
            this.panelDiscreteAlarmsScroll.TabIndex = 5;
            // 
            // tableLayoutAlarmDiscretes
            // 
            this.tableLayoutAlarmDiscretes.ColumnCount = 5;
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 162F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 174F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 332F));
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label20, 4, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label19, 3, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label18, 2, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label17, 1, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label16, 0, 0);
            this.tableLayoutAlarmDiscretes.Location = new System.Drawing.Point(4, 5);
            this.tableLayoutAlarmDiscretes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tableLayoutAlarmDiscretes.Name = "tableLayoutAlarmDiscretes";
            this.tableLayoutAlarmDiscretes.RowCount = 34;
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutAlarmDiscretes.Size = new System.Drawing.Size(862, 1372);
            this.tableLayoutAlarmDiscretes.TabIndex = 5;
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(534, 0);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(324, 37);
            this.label20.TabIndex = 6;
            this.label20.Text = "Message";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(440, 0);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 37);
            this.label19.TabIndex = 5;
            this.label19.Text = "Latch";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(340, 0);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(92, 37);
            this.label18.TabIndex = 4;
            this.label18.Text = "Type";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(166, 0);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(166, 37);
            this.label17.TabIndex = 2;
            this.label17.Text = "Discrete Output";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(4, 0);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(154, 37);
            this.label16.TabIndex = 1;
            this.label16.Text = "Discrete Input";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStripAlarmDiscretes
            // 
            this.toolStripAlarmDiscretes.AutoSize = false;
            this.toolStripAlarmDiscretes.BackColor = System.Drawing.Color.White;
            this.toolStripAlarmDiscretes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAlarmDiscretes.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripAlarmDiscretes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripButtonAddDiscrete,
            this.toolStripButtonDelDiscrete,
            this.toolStripButtonSortDiscrete});
            this.toolStripAlarmDiscretes.Location = new System.Drawing.Point(0, 0);
            this.toolStripAlarmDiscretes.Name = "toolStripAlarmDiscretes";
            this.toolStripAlarmDiscretes.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.toolStripAlarmDiscretes.Size = new System.Drawing.Size(1224, 57);
            this.toolStripAlarmDiscretes.TabIndex = 3;
            this.toolStripAlarmDiscretes.Text = "toolStrip2";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(150, 34);
            this.toolStripLabel2.Text = "Discrete Alarms";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonAddDiscrete
            // 
            this.toolStripButtonAddDiscrete.AutoSize = false;
            this.toolStripButtonAddDiscrete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAddDiscrete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonAddDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAddDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddDiscrete.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonAddDiscrete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonAddDiscrete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddDiscrete.Image")));
            this.toolStripButtonAddDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonAddDiscrete.Name = "toolStripButtonAddDiscrete";
            this.toolStripButtonAddDiscrete.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonAddDiscrete.Text = "Add";
            this.toolStripButtonAddDiscrete.Click += new System.EventHandler(this.toolStripButtonAddDiscrete_Click);
            // 
            // toolStripButtonDelDiscrete
            // 
            this.toolStripButtonDelDiscrete.AutoSize = false;
            this.toolStripButtonDelDiscrete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelDiscrete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonDelDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelDiscrete.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonDelDiscrete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonDelDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonDelDiscrete.Name = "toolStripButtonDelDiscrete";
            this.toolStripButtonDelDiscrete.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonDelDiscrete.Text = "Delete ";
            this.toolStripButtonDelDiscrete.Click += new System.EventHandler(this.toolStripButtonDelDiscrete_Click);
            // 
            // toolStripButtonSortDiscrete
            // 
            this.toolStripButtonSortDiscrete.AutoSize = false;
            this.toolStripButtonSortDiscrete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonSortDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSortDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSortDiscrete.Enabled = false;
            this.toolStripButtonSortDiscrete.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonSortDiscrete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.toolStripButtonSortDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSortDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSortDiscrete.Name = "toolStripButtonSortDiscrete";
            this.toolStripButtonSortDiscrete.Size = new System.Drawing.Size(100, 30);
            this.toolStripButtonSortDiscrete.Text = "Sort";
            this.toolStripButtonSortDiscrete.Visible = false;
            this.toolStripButtonSortDiscrete.Click += new System.EventHandler(this.toolStripButtonSortDiscrete_Click);
            // 
            // Button_PopPageOut
            // 
            this.Button_PopPageOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_PopPageOut.BackColor = System.Drawing.Color.Transparent;
            this.Button_PopPageOut.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.popoutIcon;
            this.Button_PopPageOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_PopPageOut.FlatAppearance.BorderSize = 0;
            this.Button_PopPageOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_PopPageOut.ForeColor = System.Drawing.Color.Black;
            this.Button_PopPageOut.Location = new System.Drawing.Point(1654, 15);
            this.Button_PopPageOut.Name = "Button_PopPageOut";
            this.Button_PopPageOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Button_PopPageOut.Size = new System.Drawing.Size(36, 37);
            this.Button_PopPageOut.TabIndex = 28;
            this.Button_PopPageOut.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.Button_PopPageOut);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1726, 66);
            this.panel1.TabIndex = 29;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Label_NumOfAlarmsDisplay);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Location = new System.Drawing.Point(218, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(183, 58);
            this.panel2.TabIndex = 29;
            // 
            // Label_NumOfAlarmsDisplay
            // 
            this.Label_NumOfAlarmsDisplay.AutoSize = true;
            this.Label_NumOfAlarmsDisplay.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_NumOfAlarmsDisplay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Label_NumOfAlarmsDisplay.Location = new System.Drawing.Point(98, 34);
            this.Label_NumOfAlarmsDisplay.Name = "Label_NumOfAlarmsDisplay";
            this.Label_NumOfAlarmsDisplay.Size = new System.Drawing.Size(39, 25);
            this.Label_NumOfAlarmsDisplay.TabIndex = 1;
            this.Label_NumOfAlarmsDisplay.Text = "NA";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label15.Location = new System.Drawing.Point(3, 34);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 25);
            this.label15.TabIndex = 0;
            this.label15.Text = "Alarms:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label1.Location = new System.Drawing.Point(8, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(177, 32);
            this.label1.TabIndex = 30;
            this.label1.Text = "Device Alarms";
            // 
            // tableLayoutAlarmLimits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelDiscreteAlarms);
            this.Controls.Add(this.panelAlarmLimits);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "tableLayoutAlarmLimits";
            this.Size = new System.Drawing.Size(1726, 1571);
            this.panelAlarmLimits.ResumeLayout(false);
            this.panelAlarmLimitsScroll.ResumeLayout(false);
            this.tableLayoutLimit.ResumeLayout(false);
            this.toolStripAlarmLimits.ResumeLayout(false);
            this.toolStripAlarmLimits.PerformLayout();
            this.panelDiscreteAlarms.ResumeLayout(false);
            this.panelDiscreteAlarmsScroll.ResumeLayout(false);
            this.tableLayoutAlarmDiscretes.ResumeLayout(false);
            this.toolStripAlarmDiscretes.ResumeLayout(false);
            this.toolStripAlarmDiscretes.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelAlarmLimits;
        private System.Windows.Forms.ToolStrip toolStripAlarmLimits;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelLimit;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Panel panelDiscreteAlarms;
        private System.Windows.Forms.ToolStrip toolStripAlarmDiscretes;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDiscrete;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelDiscrete;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.Panel panelAlarmLimitsScroll;
        private System.Windows.Forms.Panel panelDiscreteAlarmsScroll;
        /// <summary>
        /// Starts disabled and hidden in the designer. In code, only its Enabled state is changed,
        /// by the limit header handler.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonSortLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonSortDiscrete;
        private System.Windows.Forms.Button Button_PopPageOut;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shows the count in the form count/32. It keeps the designer text NA until
        /// UpdateAlarmCountDisplay runs.
        /// </summary>
        private System.Windows.Forms.Label Label_NumOfAlarmsDisplay;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Holds the discrete rows. Its five row-0 header labels are the columns 0 to 4 used by the
        /// discrete compare.
        /// </summary>
        private CustomLayoutTbl tableLayoutAlarmDiscretes;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Holds the limit rows. Its nine row-0 header labels are the columns 0 to 8 used by the
        /// limit compare.
        /// </summary>
        private CustomLayoutTbl tableLayoutLimit;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// One editable row of the limit table. Its nine controls follow the header order, Variable
        /// through Message. df is true while code sets the controls, so the change handlers leave
        /// iItem alone.
        /// </summary>
        private class PseudoRecordLimitAlarm : GCPseudoRecord
        {
            /// <summary>
            /// The device alarm this row reads in Update and writes from its change handlers. It is
            /// public, but only the constructor sets it.
            /// </summary>
            public IAlarm iItem;

            /// <summary>
            /// The owning page. The row uses its dg for access levels and calls nextLimitAlarm on
            /// it.
            /// </summary>
            private tableLayoutAlarmLimits myWin;

            /// <summary>
            /// cbVariable, cbStream and cbComponent are passed together to VariableSelect.Register
            /// along with iItem.IVa.
            /// </summary>
            private ComboBox cbVariable;
            private ComboBox cbStream;
            private ComboBox cbComponent;
            /// <summary>
            /// The outputs checked here are turned into iItem.Ctrl by
            /// Populate.getPurgeOutputsPersistanceValue, and shown from Ctrl by
            /// SetDiscreteOutSelection.
            /// </summary>
            private CustomControlListBox clbDiscreteOut;
            private ComboBox cbType;
            /// <summary>
            /// The setpoint, deadband and message boxes carry a property of iItem in Tag. They are
            /// added with addTextBox rather than addControl.
            /// </summary>
            private TextBox tbSetpoint;
            private TextBox tbDeadband;
            private CheckBox chLatch;
            private TextBox tbMessage;

            /// <summary>
            /// The alarm goes to the base constructor and is also kept in iItem for this class's
            /// own handlers.
            /// </summary>
            public PseudoRecordLimitAlarm(tableLayoutAlarmLimits pWin, IAlarm pItem) : base(pItem)
            {
                myWin = pWin;
                iItem = pItem;
                // The controls must exist before Register and updateUserAccess below, since both
                // act on them.
                _createFields(this);
                // Register runs here once, and again on every Update, because _update clears
                // cbVariable and registers it anew.
                VariableSelect.Register(cbVariable, cbStream, cbComponent, iItem.IVa, LocalEnums.LocalEnums.VariableOptionsMode.All);
                // Each row subscribes on its own, so its controls follow access changes without
                // the page having to walk the rows.
                TORRADOR_Callbacks.AccessLvlChangedEvent += new TORRADOR_Callbacks.AccessLvlChangedDelegate(TORRADOR_Callbacks_AccessLvlChangedEvent1);
                // Applies the current level once, as the page constructor does for its buttons.
                updateUserAccess();
            }

            /// <summary>
            /// Updates Buttons for Analog and Discrete alarms and each respective modification window
            /// </summary>  
            void TORRADOR_Callbacks_AccessLvlChangedEvent1(LocalEnums.LocalEnums.AccessLevel accessLevel)
            {
                // The level argument is not used. updateUserAccess reads the level from the page's
                // dg.
                updateUserAccess();
            }
            /// <summary>
            /// Like the page and the discrete row, this acts only while the port is online.
            /// It has no default case, so a level not listed leaves every control as it was.
            /// </summary>
            private void updateUserAccess()
            {
                if (!CommAPI.PortIsOnline) return;
                // The level is read through myWin, so the owning page must have a dg.
                LocalEnums.LocalEnums.AccessLevel mUserAccessLvl = myWin.dg.UserAccess.GetUserAccessLevel();
                switch (mUserAccessLvl)
                {
                    // Operator, Technician and NoAccess lock all nine controls, while Factory and
                    // Special unlock them.
                    case LocalEnums.LocalEnums.AccessLevel.Operator:
                        cbVariable.Enabled = false;
                        cbStream.Enabled = false;
                        cbComponent.Enabled = false;
                        clbDiscreteOut.Enabled = false;
                        cbType.Enabled = false;
                        tbSetpoint.Enabled = false;
                        tbDeadband.Enabled = false;
                        chLatch.Enabled = false;
                        tbMessage.Enabled = false;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Technician:
                        cbVariable.Enabled = false;
                        cbStream.Enabled = false;
                        cbComponent.Enabled = false;
                        clbDiscreteOut.Enabled = false;
                        cbType.Enabled = false;
                        tbSetpoint.Enabled = false;
                        tbDeadband.Enabled = false;
                        chLatch.Enabled = false;
                        tbMessage.Enabled = false;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Factory:
                        cbVariable.Enabled = true;
                        cbStream.Enabled = true;
                        cbComponent.Enabled = true;
                        clbDiscreteOut.Enabled = true;
                        cbType.Enabled = true;
                        tbSetpoint.Enabled = true;
                        tbDeadband.Enabled = true;
                        chLatch.Enabled = true;
                        tbMessage.Enabled = true;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.Special:
                        cbVariable.Enabled = true;
                        cbStream.Enabled = true;
                        cbComponent.Enabled = true;
                        clbDiscreteOut.Enabled = true;
                        cbType.Enabled = true;
                        tbSetpoint.Enabled = true;
                        tbDeadband.Enabled = true;
                        chLatch.Enabled = true;
                        tbMessage.Enabled = true;
                        break;
                    case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                        cbVariable.Enabled = false;
                        cbStream.Enabled = false;
                        cbComponent.Enabled = false;
                        clbDiscreteOut.Enabled = false;
                        cbType.Enabled = false;
                        tbSetpoint.Enabled = false;
                        tbDeadband.Enabled = false;
                        chLatch.Enabled = false;
                        tbMessage.Enabled = false;
                        break;
                }   
                

            }

            /// <summary>
            /// Rereads every control from iItem, discarding anything shown but not stored.
            /// </summary>
            public override void Update()
            {
                _update(this);
            }
            /// <summary>
            /// Called when the user moves on from this row. The page adds a new alarm only if this
            /// is the last row.
            /// </summary>
            public override void NextLine()
            {
                myWin.nextLimitAlarm(this);
            }
            /// <summary>
            /// iRec is cast with as, so a record of the discrete type arrives as null and compares
            /// as equal.
            /// </summary>
            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                return _compare(this, iRec as PseudoRecordLimitAlarm, fieldIndex);
            }

            /// <summary>
            /// ItemCheck fires before the CheckedListBox changes its own check state, so the item's
            /// own flag is flipped here first. Ctrl is then rebuilt from every item in the list, so
            /// the value written includes this click.
            /// </summary>
            private void cbDiscreteOut_SelectedIndexChanged(object sender, EventArgs e)
            {
                // The handler is attached to EmbededCLB.ItemCheck, so sender is the inner
                // CheckedListBox.
                CheckedListBox clb = sender as CheckedListBox;
                CustomControlListBox clb2 = clb.Tag as CustomControlListBox;
                // The item acted on is taken from SelectedItem. The ItemCheck event arguments are
                // not read.
                CustomComboListBoxItem item = clb.SelectedItem as CustomComboListBoxItem;
                // While df is set, as when the list is being filled, a check is ignored and
                // iItem.Ctrl stays as it was.
                if (!df)
                {
                    IDiscreteOut ctl = item.Tag as IDiscreteOut;
                    if (item.CheckState == true)
                    {
                        item.CheckState = false;
                    }
                    else
                    {
                        item.CheckState = true;
                    }
                    // Ctrl is recomputed from the whole list on each click, not adjusted by the
                    // one item, so it always matches the item flags as they now stand.
                    iItem.Ctrl = Populate.getPurgeOutputsPersistanceValue(clbDiscreteOut.EmbededCLB);
                    // The wrapper's text is redone after Ctrl is written, on every click.
                    Populate.setCustomCtlListBoxText(clbDiscreteOut);
                }
            }
            private void cbType_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Index 0 ("Low") maps to Descending and index 1 ("High") to Ascending. The item
                // order in _createFields and the reverse mapping in _update must stay in step with
                // this.
                if (!df)
                    iItem.Mode = (cbType.SelectedIndex == 0) ? edbAlarmSenseMode.Descending : edbAlarmSenseMode.Ascending;
            }

            /// <summary>
            /// Brings every control in line with iItem in this order: outputs, type, variable
            /// combos, numbers, latch and message.
            /// </summary>
            private static void _update(PseudoRecordLimitAlarm rec)
            {
                // df stays true while the controls are filled from iItem, so the cbType and output
                // handlers don't write those values straight back. chLatch_OnChange does not check
                // df, so setting Checked below writes iItem.Latch again with the value just read.
                rec.df = true;
                // The output list is rebuilt before the selection is applied from Ctrl, so that
                // selection refers to the list's current items.
                Populate.UpdateContolOutputs(rec.clbDiscreteOut.EmbededCLB);
                Populate.SetDiscreteOutSelection(rec.clbDiscreteOut, rec.iItem.Ctrl);
                // If Mode is Descending, index 0 (Low) is shown. Any other mode shows index 1
                // (High).
                rec.cbType.SelectedIndex = (rec.iItem.Mode == edbAlarmSenseMode.Descending) ? 0 : 1;
                // The variable combo is emptied before Register fills it again for the current
                // IVa.
                rec.cbVariable.Items.Clear();
                VariableSelect.Register(rec.cbVariable, rec.cbStream, rec.cbComponent, rec.iItem.IVa, LocalEnums.LocalEnums.VariableOptionsMode.All);
                //update all the text boxes
                rec.tbSetpoint.Text = rec.iItem.Setpoint.ToString();
                // The deadband box shows Hysteresis. Both numbers use plain ToString, so they
                // follow the current culture's number format.
                rec.tbDeadband.Text = rec.iItem.Hysteresis.ToString();
                rec.chLatch.Checked = rec.iItem.Latch;
                rec.tbMessage.Text = rec.iItem.Desc;

                // Runs after the selection has been set from Ctrl, so the text matches the stored
                // outputs.
                Populate.setCustomCtlListBoxText(rec.clbDiscreteOut);
                // df is reset only here at the end, so an exception in an earlier step leaves df
                // true.
                rec.df = false;
            }

            /// <summary>
            /// Creates the nine controls in header order and hands each one to the base class. df
            /// is true the whole time, so no handler writes to iItem while the controls are set up.
            /// </summary>
            private static void _createFields(PseudoRecordLimitAlarm rec)
            {
                rec.df = true;

                rec.cbVariable = new ComboBox();
                rec.cbVariable.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbVariable.FormattingEnabled = true;
                rec.cbVariable.Location = new System.Drawing.Point(763, 33);
                rec.cbVariable.Name = "cbVariable";
                rec.cbVariable.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbVariable.FlatStyle = FlatStyle.Popup;
                rec.cbVariable.Size = new System.Drawing.Size(78, 21);
                // Each combo in both row types gets the shared Populate.Control_MouseWheel
                // handler.
                rec.cbVariable.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                // The controls are added in the same order as the header labels, Variable through
                // Message.
                rec.addControl(rec.cbVariable);

                rec.cbStream = new ComboBox();
                rec.cbStream.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbStream.FormattingEnabled = true;
                rec.cbStream.Location = new System.Drawing.Point(763, 33);
                rec.cbStream.Name = "cbStream";
                rec.cbStream.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbStream.FlatStyle = FlatStyle.Popup;
                rec.cbStream.Size = new System.Drawing.Size(78, 21);
                rec.cbStream.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbStream);

                rec.cbComponent = new ComboBox();
                rec.cbComponent.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbComponent.FormattingEnabled = true;
                rec.cbComponent.Location = new System.Drawing.Point(763, 33);
                rec.cbComponent.Name = "cbComponent";
                rec.cbComponent.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbComponent.FlatStyle = FlatStyle.Popup;
                rec.cbComponent.Size = new System.Drawing.Size(78, 21);
                rec.cbComponent.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbComponent);

                rec.clbDiscreteOut = new CustomControlListBox();
                rec.clbDiscreteOut.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.clbDiscreteOut.Location = new System.Drawing.Point(473, 38);
                rec.clbDiscreteOut.Name = "cbPurgeOutputs";
                rec.clbDiscreteOut.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.clbDiscreteOut.Size = new System.Drawing.Size(44, 21);
                // Attached to ItemCheck of the inner list, so it runs on each check or uncheck,
                // not on a change of selection.
                rec.clbDiscreteOut.EmbededCLB.ItemCheck += new ItemCheckEventHandler(rec.cbDiscreteOut_SelectedIndexChanged);
                rec.addControl(rec.clbDiscreteOut);
                // The handler reaches the wrapper through this Tag, so it must be set before any
                // check can be made.
                rec.clbDiscreteOut.EmbededCLB.Tag = rec.clbDiscreteOut;
                
                rec.cbType = new ComboBox();
                rec.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbType.FormattingEnabled = true;
                rec.cbType.Location = new System.Drawing.Point(763, 33);
                rec.cbType.Name = "cbType";
                rec.cbType.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbType.FlatStyle = FlatStyle.Popup;
                rec.cbType.Size = new System.Drawing.Size(78, 21);
                rec.cbType.Items.Add("Low");
                rec.cbType.Items.Add("High");
                rec.cbType.SelectedIndexChanged += new EventHandler(rec.cbType_SelectedIndexChanged);
                rec.cbType.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbType);
                
                rec.tbSetpoint = new TextBox();
                rec.tbSetpoint.Location = new System.Drawing.Point(563, 33);
                rec.tbSetpoint.Name = "tbSetpoint";
                rec.tbSetpoint.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.tbSetpoint.Size = new System.Drawing.Size(194, 20);
                // Tag holds the public property named Setpoint on iItem's runtime type.
                // GetProperty returns null if that type has none.
                rec.tbSetpoint.Tag = rec.iItem.GetType().GetProperty("Setpoint");
                // Both number boxes share the KeyPress filter Populate.CtlLetterVal_OnKeyDown. The
                // message box has no key filter.
                rec.tbSetpoint.KeyPress += new KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbSetpoint.Click += new EventHandler(Populate.SelectContent_OnClick);
                rec.addTextBox(rec.tbSetpoint);
               
                rec.tbDeadband = new TextBox();
                rec.tbDeadband.Location = new System.Drawing.Point(563, 33);
                rec.tbDeadband.Name = "tbDeadband";
                rec.tbDeadband.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.tbDeadband.Size = new System.Drawing.Size(194, 20);
                // The Deadband column is tied to the Hysteresis property. _update fills this box
                // from the same property.
                rec.tbDeadband.Tag = rec.iItem.GetType().GetProperty("Hysteresis");
                rec.tbDeadband.KeyPress += new KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
                rec.tbDeadband.Click += new EventHandler(Populate.SelectContent_OnClick);
                rec.addTextBox(rec.tbDeadband);
                
                rec.chLatch = new CheckBox();
                rec.chLatch.Location = new System.Drawing.Point(688, 27);
                rec.chLatch.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.chLatch.Name = "checkBox1";
                rec.chLatch.Size = new System.Drawing.Size(34, 18);
                rec.chLatch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.chLatch.UseVisualStyleBackColor = true;
                // The latch box carries the Latch property in Tag, in the same way as the text
                // boxes.
                rec.chLatch.Tag = rec.iItem.GetType().GetProperty("Latch");
                rec.chLatch.CheckStateChanged += new EventHandler(rec.chLatch_OnChange);
                rec.addControl(rec.chLatch);
               
                rec.tbMessage = new TextBox();
                rec.tbMessage.Location = new System.Drawing.Point(563, 33);
                rec.tbMessage.Name = "tbMessage";
                rec.tbMessage.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.tbMessage.Size = new System.Drawing.Size(194, 20);
                rec.tbMessage.Tag = rec.iItem.GetType().GetProperty("Desc");
                rec.tbMessage.Click += new EventHandler(Populate.SelectContent_OnClick);
                // MaxLength only limits typed and pasted text. A longer Desc set through Text in
                // _update is shown in full.
                rec.tbMessage.MaxLength = 8;
                rec.addTextBox(rec.tbMessage);

                rec.df = false;
            }
            /// <summary>
            /// Only this row's chLatch is hooked to this method, so sender is always that box.
            /// </summary>
            private void chLatch_OnChange(object sender, EventArgs e)
            {
                CheckBox chLatch = sender as CheckBox;
                iItem.Latch = chLatch.Checked;
            }
            /// <summary>
            /// Returns 0 when recY is null or the column is unknown. Columns 0 and 8 compare
            /// strings, where null sorts before any text. The others compare as floats, so a combo
            /// with no selection (-1) sorts before any chosen one.
            /// </summary>
            private static int _compare(PseudoRecordLimitAlarm recX, PseudoRecordLimitAlarm recY, int columnIndex)
            {
                // Both start at 0 for the columns that fall through the switch to the comparison
                // at the end.
                float x = 0;
                float y = 0;

                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        // Sorts on the alarm object's name, not on the text shown in the variable
                        // combo.
                        case 0: return String.Compare(recX.iItem.ObjectName, recY.iItem.ObjectName); //Variable
                        // Stream and Component compare by position in their lists. For example,
                        // index 2 ranks above index 1 whatever the item text is.
                        case 1: x = recX.cbStream.SelectedIndex; y = recY.cbStream.SelectedIndex; break;//Stream
                        case 2: x = recX.cbComponent.SelectedIndex; y = recY.cbComponent.SelectedIndex; break;//Component                           
                        // Compares the selected entry of the output list, not which outputs are
                        // checked.
                        case 3: x = recX.clbDiscreteOut.EmbededCLB.SelectedIndex; y = recY.clbDiscreteOut.EmbededCLB.SelectedIndex; break;//Discret Output
                        case 4: x = recX.cbType.SelectedIndex; y = recY.cbType.SelectedIndex; break;//Type
                        // Setpoint and Deadband compare the stored numbers. For example, 12.5
                        // against 3 gives x > y, so the result is 1.
                        case 5: x = recX.iItem.Setpoint; y = recY.iItem.Setpoint; break;//Setpoint
                        case 6: x = recX.iItem.Hysteresis; y = recY.iItem.Hysteresis; break;//Deadband
                        // Latch becomes 1 or 0, so a latched row compares greater than an
                        // unlatched one.
                        case 7: x = recX.iItem.Latch ? 1 : 0; y = recY.iItem.Latch ? 1 : 0; break;//Latch
                        // Message uses String.Compare with culture-sensitive rules, the same as
                        // column 0.
                        case 8: return String.Compare(recX.iItem.Desc, recY.iItem.Desc);//Message
                    }
                }
                if (x < y) return -1;
                else if (x > y) return 1;
                else return 0;
            }
        }
        
        /// <summary>
        /// One editable row of the discrete table, with five controls in header order. It uses the
        /// same df rule as the limit row.
        /// </summary>
        private class PseudoRecordDiscreteAlarm : GCPseudoRecord
        {
            /// <summary>
            /// The device alarm behind this row. It is written by the input, output, type and latch
            /// handlers and read back in _update.
            /// </summary>
            public IAlarm iItem;

            /// <summary>
            /// The owning page. The row uses its dg to fill the input list and read access levels,
            /// and calls nextDiscreteAlarm on it.
            /// </summary>
            private tableLayoutAlarmLimits myWin;

            /// <summary>
            /// Holds the choices from Populate.UpdateDIAndPassFailCb. A selection becomes iItem.IVa
            /// in cbDiscreteInput_SelectedIndexChanged.
            /// </summary>
            private ComboBox cbDiscreteInput;
            private CustomControlListBox clbDiscreteOut;
            private ComboBox cbType;
            private CheckBox chLatch;
            private TextBox tbMessage;

            public PseudoRecordDiscreteAlarm(tableLayoutAlarmLimits pWin, IAlarm pItem)
                : base(pItem)
            {
                myWin = pWin;
                iItem = pItem;
                // _createFields reads myWin.dg to fill the input list, so myWin must be set before
                // this call.
                _createFields(this);
                // As with the limit row, fields are created before access is applied, because
                // UpdateUserAccess sets their Enabled state.
                TORRADOR_Callbacks.AccessLvlChangedEvent += new TORRADOR_Callbacks.AccessLvlChangedDelegate(TORRADOR_Callbacks_AccessLvlChangedEvent1);
                UpdateUserAccess();
            }

            /// <summary>
            /// Updates Buttons for Analog and Discrete alarms and each respective modification window
            /// </summary>  
            void TORRADOR_Callbacks_AccessLvlChangedEvent1(LocalEnums.LocalEnums.AccessLevel accessLevel)
            {
                // The level argument is not used. UpdateUserAccess reads the level from the page's
                // dg.
                UpdateUserAccess();
            }
            /// <summary>
            /// Same rules as the page's buttons: nothing changes while offline, and an unlisted
            /// level enables everything.
            /// </summary>
            private void UpdateUserAccess()
            {
                if (CommAPI.PortIsOnline)
                {
                    LocalEnums.LocalEnums.AccessLevel mUserAccessLvl = myWin.dg.UserAccess.GetUserAccessLevel();
                    switch (mUserAccessLvl)
                    {
                        case LocalEnums.LocalEnums.AccessLevel.Operator:
                            cbDiscreteInput.Enabled = false;
                            clbDiscreteOut.Enabled = false;
                            cbType.Enabled = false;
                            chLatch.Enabled = false;
                            tbMessage.Enabled = false;
                            break;
                        case LocalEnums.LocalEnums.AccessLevel.Technician:
                            cbDiscreteInput.Enabled = false;
                            clbDiscreteOut.Enabled = false;
                            cbType.Enabled = false;
                            chLatch.Enabled = false;
                            tbMessage.Enabled = false;
                            break;
                        case LocalEnums.LocalEnums.AccessLevel.Factory:
                            cbDiscreteInput.Enabled = true;
                            clbDiscreteOut.Enabled = true;
                            cbType.Enabled = true;
                            chLatch.Enabled = true;
                            tbMessage.Enabled = true;
                            break;
                        case LocalEnums.LocalEnums.AccessLevel.Special:
                            cbDiscreteInput.Enabled = true;
                            clbDiscreteOut.Enabled = true;
                            cbType.Enabled = true;
                            chLatch.Enabled = true;
                            tbMessage.Enabled = true;
                            break;
                        case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                            cbDiscreteInput.Enabled = false;
                            clbDiscreteOut.Enabled = false;
                            cbType.Enabled = false;
                            chLatch.Enabled = false;
                            tbMessage.Enabled = false;
                            break;
                        default:
                            cbDiscreteInput.Enabled = true;
                            clbDiscreteOut.Enabled = true;
                            cbType.Enabled = true;
                            chLatch.Enabled = true;
                            tbMessage.Enabled = true;
                            break;
                    }
                }
            }

            /// <summary>
            /// Rereads the lists and every control from iItem.
            /// </summary>
            public override void Update()
            {
                _update(this);
            }
            public override void NextLine()
            {
                myWin.nextDiscreteAlarm(this);
            }
            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                // As in the limit row, a record of the other type arrives as null and compares as
                // equal.
                return _compare(this, iRec as PseudoRecordDiscreteAlarm, fieldIndex);
            }

            /// <summary>
            /// A selection that is not a VariableWrapper makes item null, which sends the choice
            /// down the index path.
            /// </summary>
            private void cbDiscreteInput_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!df)
                {
                    ComboBox cb = sender as ComboBox;
                    // SelectedItem is read after df is checked, so filling the list during _update
                    // never reaches this point.
                    VariableWrapper item = cb.SelectedItem as VariableWrapper;

                    // A pass/fail bit variable is stored as chosen. Any other selection is rebuilt
                    // from its position in the list, so the list order from UpdateDIAndPassFailCb
                    // is part of the stored meaning.
                    if (item != null && item.Ivar != null && ((IVariableAttribute)item.Ivar).ReferenceObject.ObjectID == (int)Devices.SectionCode.Process_Variables_Bits_PassFail)
                    {
                        // The chosen pass/fail variable becomes the alarm's IVa directly, so no
                        // new variable is built.
                        iItem.IVa = (IVariableAttribute)item.Ivar;
                    }
                    else
                    {
                        // The index is taken from this control directly, so it must match the
                        // order the list was filled in.
                        iItem.IVa = Populate.CreateDiscreteIVa(cbDiscreteInput.SelectedIndex, iItem.App);
                    }
                }
            }
            /// <summary>
            /// Same toggle and Ctrl rebuild as the limit row's output handler, attached to this
            /// row's inner list.
            /// </summary>
            private void cbDiscreteOut_SelectedIndexChanged(object sender, EventArgs e)
            {
                CheckedListBox clb = sender as CheckedListBox;
                CustomControlListBox clb2 = clb.Tag as CustomControlListBox;
                CustomComboListBoxItem item = clb.SelectedItem as CustomComboListBoxItem;
                if (!df)
                {
                    IDiscreteOut ctl = item.Tag as IDiscreteOut;
                    if (item.CheckState == true)
                    {
                        item.CheckState = false;
                    }
                    else
                    {
                        item.CheckState = true;
                    }
                    // Ctrl is built from every item's flag after the toggle, so it matches the
                    // list as it now stands.
                    iItem.Ctrl = Populate.getPurgeOutputsPersistanceValue(clbDiscreteOut.EmbededCLB);
                    Populate.setCustomCtlListBoxText(clbDiscreteOut);
                }
            }
            private void cbType_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Same mapping as the limit row: index 0 gives Descending, and any other index
                // gives Ascending.
                if (!df)
                    iItem.Mode = (cbType.SelectedIndex == 0) ? edbAlarmSenseMode.Descending : edbAlarmSenseMode.Ascending;
            }
            private void chLatch_OnChange(object sender, EventArgs e)
            {
                CheckBox chLatch = sender as CheckBox;
                iItem.Latch = chLatch.Checked;
            }

            /// <summary>
            /// Refreshes the five controls from iItem. Unlike the limit row, it also refills the
            /// input list from the page's dg on every call.
            /// </summary>
            private static void _update(PseudoRecordDiscreteAlarm rec)
            {
                rec.df = true;
                // The input list is refilled before its index is set, so the index refers to the
                // current items. The outputs are handled the same way just below.
                Populate.UpdateDIAndPassFailCb(rec.cbDiscreteInput, rec.myWin.dg.IApp);
                Populate.SetDiscreteInputIndex(rec.cbDiscreteInput, rec.iItem.IVa);
                Populate.UpdateContolOutputs(rec.clbDiscreteOut.EmbededCLB);
                Populate.SetDiscreteOutSelection(rec.clbDiscreteOut, rec.iItem.Ctrl);
                // Same reverse mapping as the limit row: Descending shows Low, and any other mode
                // shows High.
                rec.cbType.SelectedIndex = (rec.iItem.Mode == edbAlarmSenseMode.Descending) ? 0 : 1;
                //update all the text boxes
                rec.chLatch.Checked = rec.iItem.Latch;
                rec.tbMessage.Text = rec.iItem.Desc;
                Populate.setCustomCtlListBoxText(rec.clbDiscreteOut);
                // Reset only at the end, as in the limit row, once every control holds the stored
                // values.
                rec.df = false;
            }

            /// <summary>
            /// Creates the five controls in header order. df stays true throughout, so setup never
            /// writes to iItem.
            /// </summary>
            private static void _createFields(PseudoRecordDiscreteAlarm rec)
            {
                rec.df = true;
                
                // Unlike the limit row's combos, this one and cbType below keep the default
                // DropDown style, so text can be typed into them.
                rec.cbDiscreteInput = new ComboBox();
                rec.cbDiscreteInput.FormattingEnabled = true;
                rec.cbDiscreteInput.Location = new System.Drawing.Point(763, 33);
                rec.cbDiscreteInput.Name = "cbDiscreteInput";
                rec.cbDiscreteInput.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbDiscreteInput.FlatStyle = FlatStyle.Popup;
                rec.cbDiscreteInput.Size = new System.Drawing.Size(78, 21);
                // The list is filled while df is true and before SelectedIndexChanged is hooked,
                // so filling it never writes to iItem.IVa.
                Populate.UpdateDIAndPassFailCb(rec.cbDiscreteInput, rec.myWin.dg.IApp);              
                rec.cbDiscreteInput.SelectedIndexChanged += new EventHandler(rec.cbDiscreteInput_SelectedIndexChanged);
                rec.cbDiscreteInput.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbDiscreteInput);
                
                rec.clbDiscreteOut = new CustomControlListBox();
                rec.clbDiscreteOut.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.clbDiscreteOut.Location = new System.Drawing.Point(473, 38);
                rec.clbDiscreteOut.Name = "cbPurgeOutputs";
                rec.clbDiscreteOut.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.clbDiscreteOut.Size = new System.Drawing.Size(44, 21);
                rec.clbDiscreteOut.EmbededCLB.ItemCheck += new ItemCheckEventHandler(rec.cbDiscreteOut_SelectedIndexChanged);
                rec.addControl(rec.clbDiscreteOut);
                // The Tag is set after addControl here. It is in place before any user check,
                // because the handler reads the wrapper back through clb.Tag.
                rec.clbDiscreteOut.EmbededCLB.Tag = rec.clbDiscreteOut;
                
                rec.cbType = new ComboBox();
                rec.cbType.FormattingEnabled = true;
                rec.cbType.Location = new System.Drawing.Point(763, 33);
                rec.cbType.Name = "cbType";
                rec.cbType.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbType.FlatStyle = FlatStyle.Popup;
                rec.cbType.Size = new System.Drawing.Size(78, 21);
                // Same Low and High order that the type handler and _update rely on for indices 0
                // and 1.
                rec.cbType.Items.Add("Low");
                rec.cbType.Items.Add("High");
                rec.cbType.SelectedIndexChanged += new EventHandler(rec.cbType_SelectedIndexChanged);
                rec.cbType.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbType);
                
                rec.chLatch = new CheckBox();
                rec.chLatch.Location = new System.Drawing.Point(688, 27);
                rec.chLatch.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.chLatch.Name = "checkBox1";
                rec.chLatch.Size = new System.Drawing.Size(34, 18);
                rec.chLatch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.chLatch.UseVisualStyleBackColor = true;
                // The latch box carries the Latch property in Tag, as in the limit row.
                rec.chLatch.Tag = rec.iItem.GetType().GetProperty("Latch");
                rec.chLatch.CheckStateChanged += new EventHandler(rec.chLatch_OnChange);
                rec.addControl(rec.chLatch);
                
                rec.tbMessage = new TextBox();
                rec.tbMessage.Location = new System.Drawing.Point(563, 33);
                rec.tbMessage.Name = "tbMessage";
                rec.tbMessage.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.tbMessage.Size = new System.Drawing.Size(194, 20);
                rec.tbMessage.Tag = rec.iItem.GetType().GetProperty("Desc");
                rec.tbMessage.Click += new EventHandler(Populate.SelectContent_OnClick);
                // Same eight-character typing limit as the limit row's message box.
                rec.tbMessage.MaxLength = 8;
                rec.addTextBox(rec.tbMessage);

                rec.df = false;

            }
            /// <summary>
            /// Same rules as the limit compare, over the five discrete columns. recY null or an
            /// unknown column gives 0.
            /// </summary>
            private static int _compare(PseudoRecordDiscreteAlarm recX, PseudoRecordDiscreteAlarm recY, int columnIndex)
            {
                // Both start at 0, so an unknown column or a null recY falls through to the equal
                // result.
                float x = 0;
                float y = 0;

                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        // The Variable column compares alarm object names, not the text in the
                        // input combo.
                        case 0: return String.Compare(recX.iItem.ObjectName, recY.iItem.ObjectName); //Variable
                        // Compares the selected entry of the output list, not which outputs are
                        // checked.
                        case 1: x = recX.clbDiscreteOut.EmbededCLB.SelectedIndex; y = recY.clbDiscreteOut.EmbededCLB.SelectedIndex; break;//Discrete Output
                        // Type compares list positions, so Low (0) ranks below High (1).
                        case 2: x = recX.cbType.SelectedIndex; y = recY.cbType.SelectedIndex; break;//Type
                        // Latch becomes 1 or 0, so a latched row compares greater.
                        case 3: x = recX.iItem.Latch ? 1 : 0; y = recY.iItem.Latch ? 1 : 0; break; //Latch
                        // Message uses String.Compare, where a null Desc sorts before any text.
                        case 4: return String.Compare(recX.iItem.Desc, recY.iItem.Desc);//Message
                    }
                }
                if (x < y) return -1;
                else if (x > y) return 1;
                else return 0;
            }

        }
    }
}
