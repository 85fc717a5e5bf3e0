/*
 * Edits a table of averaging rows, each binding one variable to up to four periodic samples
 * (hourly, daily, weekly, monthly) in the application's periodic sampling section. OnShowing walks
 * that section and groups the samples by variable into PseudoRecord rows. Each row slots a sample
 * by the schedule type of its ClearOn generator and removes from the array any sample that fits no
 * slot. Ticking a row's box adds and configures a sample, and unticking removes it.
 * collectRolloverInfo copies the header's rollover hour, weekday and day of month into the
 * application parameters, and DoCommit realigns every slotted sample's schedule to them before the
 * base commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControlCalcAverage : GCUserControl,IPopout, IGCUserControl
    {
        /// <summary>Averaging periods, the order of the four sampling slots of a row.</summary>
        private enum sampleType { hourly, daily, weekly, monthly }

        #region PseudoRecord class
        /// <summary>
        /// One table row: the variable, stream and option combo boxes plus four period check boxes,
        /// with the samples those boxes stand for held in iItems.
        /// </summary>
        private class PseudoRecord : GCPseudoRecord_CalcAvgs
        {
            #region Private fields
            /// <summary>
            /// Owning control, used to append a row after the last one and to read the header's
            /// rollover settings.
            /// </summary>
            private UserControlCalcAverage myWin;

            private ComboBox cbVariable;
            private ComboBox cbStream;
            private ComboBox cbComponent;
            private CheckBox ckHourly;
            private CheckBox ckDaily;
            private CheckBox ckWeekly;
            private CheckBox ckMonthly;
            private Button btnReset;
            /// <summary>
            /// The row's own clone of the sample's variable; the combo boxes edit it, and
            /// _alignSampler copies it into each slotted sample.
            /// </summary>
            public IVariableAttribute IVar;
            /// <summary>
            /// Indexed by sampleType; a null slot means that period has no sample in the array.
            /// </summary>
            private IPeriodSample[] iItems = new IPeriodSample[4];
            #endregion

            #region Constructor
            /// <summary>
            /// The controls must exist before _slot ticks a box, and df stays set while
            /// _createFields runs, so no check handler acts during construction.
            /// </summary>
            public PseudoRecord(UserControlCalcAverage pWin, IPeriodSample pItem) : base(pItem)
            {
                myWin = pWin;
                IVar = ((ICloneable)pItem.Variable).Clone() as IVariableAttribute;
                _createFields(this);
                VariableSelect.Register(cbVariable, cbStream, cbComponent, IVar, LocalEnums.LocalEnums.VariableOptionsMode.All);
                _slot(pItem);
                var records = pItem.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                var archives = pItem.App[SectionCode.Setup_Archives_User] as IUserArchives;
            }
            #endregion
            #region Member functions
            /// <summary>
            /// Slots a further sample into this row, as OnShowing does when another sample has an
            /// equal variable.
            /// </summary>
            public void Add(IPeriodSample iItem) => _slot(iItem);

            /// <summary>
            /// Called when input moves past this row; the window adds a new row only if this row is
            /// the last one.
            /// </summary>
            public override void NextLine()
            {
                myWin.nextRecord(this);
            }
            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                return _compare(this, iRec as PseudoRecord, fieldIndex);
            }
            /// <summary>
            /// _alignSampler skips null slots, so a row with one ticked period updates just that
            /// one sample.
            /// </summary>
            public void Commit(IParametersHybrid iParam)
            {
                foreach (var item in iItems)
                    _alignSampler(iParam, item);
                base.Commit();
            }
            #region CheckBox Event handlers
            /// <summary>
            /// Index 0 or no selection hides all four boxes; any other selection shows hourly,
            /// daily and monthly, while the weekly box stays hidden in both branches.
            /// </summary>
            private void cbVariable_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (cbVariable.SelectedIndex > 0)
                {
                    ckHourly.Visible = true;
                    ckDaily.Visible = true;
                    ckWeekly.Visible = false;
                    ckMonthly.Visible = true;
                }
                else
                {
                    ckHourly.Visible = false;
                    ckDaily.Visible = false;
                    ckWeekly.Visible = false;
                    ckMonthly.Visible = false;
                }
            }
            /// <summary>
            /// df is true while code itself sets Checked, so only user clicks reach onCheckChanged.
            /// </summary>
            private void ckHourly_CheckChanged(object sender, EventArgs e)
            {
                if (df == false)
                    onCheckChanged(sender as CheckBox, (int)sampleType.hourly);
            }
            private void ckDaily_CheckChanged(object sender, EventArgs e)
            {
                if (df == false)
                    onCheckChanged(sender as CheckBox, (int)sampleType.daily);
            }
            private void ckWeekly_CheckChanged(object sender, EventArgs e)
            {
                if (df == false)
                    onCheckChanged(sender as CheckBox, (int)sampleType.weekly);
            }
            private void ckMonthly_CheckChanged(object sender, EventArgs e)
            {
                if (df == false)
                    onCheckChanged(sender as CheckBox, (int)sampleType.monthly);
            }
            private void btnReset_Clicked(object sender, EventArgs e)
            {
                var samples = IVar.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                // Unticking goes through the check handlers, so the matching samples are removed
                // from the array.
                resetRecordChecks();
            }
            /// <summary>
            /// Each box is unticked with df false, so onCheckChanged removes the hourly, daily and
            /// monthly samples from the array; the weekly box is left as it is.
            /// </summary>
            private void resetRecordChecks()
            {
                ckHourly.Checked = false;
                ckDaily.Checked = false;
                ckMonthly.Checked = false;
            }
            #region OverRide Functions

            public override void ResetRecordChecks() => resetRecordChecks();
            #endregion
            #endregion
            #region Private Functions
            /// <summary>
            /// Only a ClearOn generator of the Interval event whose morphed schedule is an hour,
            /// day, day-of-week or day-of-month wrapper takes a slot, and its box is ticked with df
            /// set so that no second sample is created. Any other sample is removed from the
            /// periodic sampling array at its Ordinal, which shifts later entries down.
            /// </summary>
            private void _slot(IPeriodSample iItem)
            {
                var slotted = false;
                if (iItem.ClearOn.EventFlagGenerator != null)
                {
                    if (iItem.ClearOn.EventFlagGenerator.Event == DeviceEvents.edbClassification.Interval)
                    {
                        df = true;
                        var obj = iItem.ClearOn.EventFlagGenerator.MorphedObject;
                        if (obj is DeviceEvents.WrapperScheduleHour)
                        {
                            iItems[(int)sampleType.hourly] = iItem;
                            ckHourly.Checked = true;
                            slotted = true;
                        }
                        else if (obj is DeviceEvents.WrapperScheduleDay)
                        {
                            iItems[(int)sampleType.daily] = iItem;
                            ckDaily.Checked = true;
                            slotted = true;
                        }
                        else if (obj is DeviceEvents.WrapperScheduleDOW)
                        {
                            iItems[(int)sampleType.weekly] = iItem;
                            ckWeekly.Checked = true;
                            slotted = true;
                        }
                        else if (obj is DeviceEvents.WrapperScheduleDOM)
                        {
                            iItems[(int)sampleType.monthly] = iItem;
                            ckMonthly.Checked = true;
                            slotted = true;
                        }
                        df = false;
                    }
                }
                if (!slotted)
                {
                    var records = iItem.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                    records.Array.RemoveAt(iItem.Ordinal);
                }
            }
            /// <summary>
            /// Ticking with an empty slot asks the array for a new sample; if none comes back, the
            /// box is unticked again, which re-enters here unchecked and finds nothing to remove. A
            /// new sample gets this row's variable, waits for EndOfAnalysis and clears on an
            /// Interval whose schedule index matches the period, then takes the current rollover
            /// settings.
            /// </summary>
            private void onCheckChanged(CheckBox cb, int index)
            {
                var archives = IVar.App[SectionCode.Setup_Archives_User] as IUserArchives;
                if (df == false && IVar != null)
                {
                    var samples = IVar.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                    if (cb.Checked)
                    {
                        if (iItems[index] == null)
                            iItems[index] = samples.Array.Add() as IPeriodSample;
                        if (iItems[index] == null)
                            cb.Checked = false;
                        else
                        {
                            // Besides returning the parameters, this writes the header values into
                            // the application's setup.
                            var iParam = myWin.collectRolloverInfo();
                            var iItem = iItems[index];
                            iItem.Variable = IVar;
                            var monitors = IVar.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                            iItem.WaitFor.EventFlagGenerator = monitors.CreateCompatible() as DeviceEvents.Generator;
                            iItem.WaitFor.EventFlagGenerator.Event = DeviceEvents.edbClassification.EndOfAnalysis;
                            iItem.ClearOn.EventFlagGenerator = monitors.CreateCompatible() as DeviceEvents.Generator;
                            iItem.ClearOn.EventFlagGenerator.Event = DeviceEvents.edbClassification.Interval;
                            switch (index)
                            {
                                case (int)sampleType.hourly: iItem.ClearOn.EventFlagGenerator.IndexOf = (int)DeviceEvents.edbSchedule.Hourly; _alignSampler(iParam, iItem); break;
                                case (int)sampleType.daily: iItem.ClearOn.EventFlagGenerator.IndexOf = (int)DeviceEvents.edbSchedule.Daily; _alignSampler(iParam, iItem); break;
                                case (int)sampleType.weekly: iItem.ClearOn.EventFlagGenerator.IndexOf = (int)DeviceEvents.edbSchedule.Weekly; _alignSampler(iParam, iItem); break;
                                case (int)sampleType.monthly: iItem.ClearOn.EventFlagGenerator.IndexOf = (int)DeviceEvents.edbSchedule.Monthly; _alignSampler(iParam, iItem); break;
                            }
                        }
                    }
                    else if (iItems[index] != null)
                    {
                        // Removing by Ordinal shifts the later samples in the array down by one.
                        samples.Array.RemoveAt(iItems[index].Ordinal);
                        iItems[index] = null;
                        var monitors = IVar.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    }
                }
            }
            /// <summary>
            /// Copies the row's variable into the sample and sets the clear schedule from the
            /// rollover settings, with the minute always 0. Example with rollover hour 6, weekday
            /// index 1 and day of month 15: daily clears at Hour 6, weekly at Day 1 and Hour 6,
            /// monthly at Day 14 and Hour 6.
            /// </summary>
            private void _alignSampler(IParametersHybrid iParam, IPeriodSample iItem)
            {
                if (iItem != null)
                {
                    iItem.Variable.Translate(IVar);
                    switch ((DeviceEvents.edbSchedule)iItem.ClearOn.EventFlagGenerator.IndexOf)
                    {
                        case DeviceEvents.edbSchedule.Hourly:
                            var ev1 = iItem.ClearOn.EventFlagGenerator.MorphedObject as DeviceEvents.WrapperScheduleHour;
                            ev1.Minute = 0;
                            break;
                        case DeviceEvents.edbSchedule.Daily:
                            var ev2 = iItem.ClearOn.EventFlagGenerator.MorphedObject as DeviceEvents.WrapperScheduleDay;
                            ev2.Hour = iParam.RolloverHour;
                            ev2.Minute = 0;
                            break;
                        case DeviceEvents.edbSchedule.Weekly:
                            var ev3 = iItem.ClearOn.EventFlagGenerator.MorphedObject as DeviceEvents.WrapperScheduleDOW;
                            ev3.Day = iParam.RolloverDOW;
                            ev3.Hour = iParam.RolloverHour;
                            ev3.Minute = 0;
                            break;
                        case DeviceEvents.edbSchedule.Monthly:
                            var ev4 = iItem.ClearOn.EventFlagGenerator.MorphedObject as DeviceEvents.WrapperScheduleDOM;
                            // The header's day of month runs from 1 to 31, and the schedule stores
                            // it one lower, from 0 to 30.
                            ev4.Day = (byte)(iParam.RolloverDOM - 1);
                            ev4.Hour = iParam.RolloverHour;
                            ev4.Minute = 0;
                            break;
                    }
                }
            }
            #endregion
            #region Static Member functions
            /// <summary>
            /// Controls are added in the same order as the header columns Variable, Stream, Var
            /// Options, Hourly, Daily, Weekly, Monthly, followed by the Reset button, with df set
            /// throughout so that no check handler fires.
            /// </summary>
            private static void _createFields(PseudoRecord rec)
            {
                rec.df = true;

                rec.cbVariable = new System.Windows.Forms.ComboBox();
                rec.cbVariable.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbVariable.FormattingEnabled = true;
                rec.cbVariable.Location = new System.Drawing.Point(763, 33);
                rec.cbVariable.Name = "cbVariable";
                rec.cbVariable.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbVariable.FlatStyle = FlatStyle.Popup;
                rec.cbVariable.Size = new System.Drawing.Size(78, 21);
                rec.cbVariable.SelectedIndexChanged += new System.EventHandler(rec.cbVariable_SelectedIndexChanged);
                rec.cbVariable.MouseWheel += new System.Windows.Forms.MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbVariable);

                rec.cbStream = new System.Windows.Forms.ComboBox();
                rec.cbStream.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbStream.FormattingEnabled = true;
                rec.cbStream.Location = new System.Drawing.Point(763, 33);
                rec.cbStream.Name = "cbStream";
                rec.cbStream.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbStream.FlatStyle = FlatStyle.Popup;
                rec.cbStream.Size = new System.Drawing.Size(78, 21);
                rec.cbStream.MouseWheel += new System.Windows.Forms.MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbStream);

                rec.cbComponent = new System.Windows.Forms.ComboBox();
                rec.cbComponent.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cbComponent.FormattingEnabled = true;
                rec.cbComponent.Location = new System.Drawing.Point(763, 33);
                rec.cbComponent.Name = "cbComponent";
                rec.cbComponent.BackColor = System.Drawing.ColorTranslator.FromHtml("#cfd5ea");
                rec.cbComponent.FlatStyle = FlatStyle.Popup;
                rec.cbComponent.Size = new System.Drawing.Size(78, 21);
                rec.cbComponent.MouseWheel += new System.Windows.Forms.MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cbComponent);

                rec.ckHourly = new System.Windows.Forms.CheckBox();
                rec.ckHourly.Location = new System.Drawing.Point(763, 33);
                rec.ckHourly.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.ckHourly.Name = "ckHourly";
                rec.ckHourly.Size = new System.Drawing.Size(78, 21);
                rec.ckHourly.CheckedChanged += new System.EventHandler(rec.ckHourly_CheckChanged);
                rec.ckHourly.Text = null;
                rec.addControl(rec.ckHourly);

                rec.ckDaily = new System.Windows.Forms.CheckBox();
                rec.ckDaily.Location = new System.Drawing.Point(763, 33);
                rec.ckDaily.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.ckDaily.Name = "ckDaily";
                rec.ckDaily.Size = new System.Drawing.Size(78, 21);
                rec.ckDaily.CheckedChanged += new System.EventHandler(rec.ckDaily_CheckChanged);
                rec.ckDaily.Text = null;
                rec.addControl(rec.ckDaily);

                rec.ckWeekly = new System.Windows.Forms.CheckBox();
                rec.ckWeekly.Location = new System.Drawing.Point(763, 33);
                rec.ckWeekly.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.ckWeekly.Name = "ckWeekly";
                rec.ckWeekly.Size = new System.Drawing.Size(78, 21);
                rec.ckWeekly.CheckedChanged += new System.EventHandler(rec.ckWeekly_CheckChanged);
                rec.ckWeekly.Text = null;
                rec.addControl(rec.ckWeekly);

                rec.ckMonthly = new System.Windows.Forms.CheckBox();
                rec.ckMonthly.Location = new System.Drawing.Point(763, 33);
                rec.ckMonthly.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                rec.ckMonthly.Name = "ckMonthly";
                rec.ckMonthly.Size = new System.Drawing.Size(78, 21);
                rec.ckMonthly.CheckedChanged += new System.EventHandler(rec.ckMonthly_CheckChanged);
                rec.ckMonthly.Text = null;
                rec.addControl(rec.ckMonthly);

                rec.btnReset = new System.Windows.Forms.Button();
                rec.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
                rec.btnReset.ForeColor = System.Drawing.Color.Black;
                rec.btnReset.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.btnReset.Location = new System.Drawing.Point(0, 0);
                rec.btnReset.Name = "buttonReset";
                rec.btnReset.Size = new System.Drawing.Size(55, 24);
                rec.btnReset.TabIndex = 8;
                rec.btnReset.Text = "Reset";
                rec.btnReset.Click += new EventHandler(rec.btnReset_Clicked);
                rec.btnReset.UseVisualStyleBackColor = true;
                rec.addControl(rec.btnReset);
                rec.df = false;
            }
            /// <summary>
            /// Column indexes follow the header: 0 compares the variable names as strings, 1 and 2
            /// compare the selected indexes, and 3 to 6 compare the ticked state as 1 or 0. A null
            /// recY or any other column index gives 0.
            /// </summary>
            private static int _compare(PseudoRecord recX, PseudoRecord recY, int columnIndex)
            {
                float x = 0, y = 0;
                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        case 0: return String.Compare(recX.IVar.ObjectName, recY.IVar.ObjectName);
                        case 1: x = recX.cbStream.SelectedIndex; y = recY.cbStream.SelectedIndex; break;
                        case 2: x = recX.cbComponent.SelectedIndex; y = recY.cbComponent.SelectedIndex; break;
                        case 3: x = recX.ckHourly.Checked ? 1 : 0; y = recY.ckHourly.Checked ? 1 : 0; break;
                        case 4: x = recX.ckDaily.Checked ? 1 : 0; y = recY.ckDaily.Checked ? 1 : 0; break;
                        case 5: x = recX.ckWeekly.Checked ? 1 : 0; y = recY.ckWeekly.Checked ? 1 : 0; break;
                        case 6: x = recX.ckMonthly.Checked ? 1 : 0; y = recY.ckMonthly.Checked ? 1 : 0; break;
                    }
                }
                if (x < y) return -1;   // x < y
                if (x > y) return 1;    // x > y
                return 0;               // x = y
            }
            #endregion
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Header labels of the table, hooked to labels_MouseEventHandler so that a click picks the
        /// sort column.
        /// </summary>
        private List<Label> labels;

        /// <summary>
        /// Holds only PseudoRecord rows, which DoCommit and OnShowing rely on when they cast.
        /// </summary>
        private List<IGCPseudoRecord> records = new List<IGCPseudoRecord>();
        /// <summary>
        /// -1 means no column is picked; the Sort button stays disabled until one is.
        /// </summary>
        private int sortColumnIndex = -1;
        /// <summary>
        /// Flipped after each sort, so repeated clicks alternate direction.
        /// </summary>
        private bool sortAscending = false;

        /// <summary>
        /// OnShowing builds rows only while this is false.
        /// </summary>
        private bool previouslyLoaded = false;

        #endregion

        #region Constructor
        public UserControlCalcAverage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The header controls start from the stored rollover values; NumericUpDown and ComboBox
        /// throw on a value outside 0 to 23, 1 to 31 or 0 to 6 respectively.
        /// </summary>
        public UserControlCalcAverage(MainFormGC pForm, string pName) : base(pForm)
        {
            InitializeComponent();
            panelPeriodicsScroll.AutoScroll = true;
            labels = _getLabels(tableLayoutPanel1, new MouseEventHandler(labels_MouseEventHandler));

            // Raised from the 34 rows set in the designer.
            tableLayoutPanel1.RowCount = 66;

            Name = pName;
            Button_PopPageOut.Click += Button_PopPageOut_Click;

            var iParam = dg.IApp[SectionCode.Setup_Application] as IParametersHybrid;
            numericUpDownHour.Value = Convert.ToDecimal(iParam.RolloverHour);
            comboBoxDOW.SelectedIndex = iParam.RolloverDOW;
            numericUpDownDOM.Value = Convert.ToDecimal(iParam.RolloverDOM);
        }
        #endregion
        #region Member functions

        public override void DoUpdate(IDeviceObject iObj)
        {
        }
        /// <summary>
        /// The rollover settings are collected once and shared by every row's commit.
        /// </summary>
        public override bool DoCommit()
        {
            IParametersHybrid iParam = collectRolloverInfo();
            foreach (PseudoRecord rec in records)
                rec.Commit(iParam);
            return true;
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            addRecord();
        }
        private void toolStripButtonDel_Click(object sender, EventArgs e)
        {
            var samples = dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
            delRecord(records, tableLayoutPanel1);
        }
        /// <summary>
        /// Sorts in the current direction, then flips it for the next click.
        /// </summary>
        private void toolStripButtonSort_Click(object sender, EventArgs e)
        {
            performSort(records, tableLayoutPanel1, sortColumnIndex, sortAscending);
            sortAscending = !sortAscending;
        }

        private void labels_MouseEventHandler(object sender, MouseEventArgs e)
        {
            sortColumnIndex = _getActiveColumn(sender, labels, sortColumnIndex);
            toolStripButtonSortLimit.Enabled = sortColumnIndex >= 0;
            if (sortColumnIndex >= 0)   // column changed, reset
                sortAscending = false;
        }
        /// <summary>
        /// Only the last row's NextLine appends a row; an empty list adds nothing.
        /// </summary>
        private void nextRecord(IGCPseudoRecord iRec)
        {
            if (records.Count > 0)
                if (iRec == records[records.Count - 1])
                    addRecord();
        }
        /// <summary>
        /// A sample taken from the array seeds the new row. It is then removed only if it still
        /// sits at its Ordinal, which keeps this step from removing a different sample when _slot
        /// has already removed this one.
        /// </summary>
        private void addRecord()
        {
            var archives = dg.IApp[SectionCode.Setup_Archives_User] as IUserArchives;
            var samples = dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
            var iItem = samples.Array.Add() as IPeriodSample;
            if (iItem != null)
            {
                addRecord(new PseudoRecord(this, iItem), records, tableLayoutPanel1);
                var ordinal = iItem.Ordinal;
                if (ordinal >= 0 && ordinal < samples.Array.Count && samples.Array[ordinal] == iItem)
                    samples.Array.RemoveAt(ordinal);
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// Builds rows only while previouslyLoaded is false and dg is set. The progress maximum is
        /// twice the sample count; this loop advances it once per sample and passes val on to
        /// updateTable.
        /// </summary>
        public override bool OnShowing()
        {
            if (!previouslyLoaded)
                if (dg != null)
                {
                    var samples = dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                    dg.ProgressMax = samples.Array.Count * 2;
                    dg.ProgressVal = 0;
                    float val = 0;
                    for (int i = 0; i < samples.Array.Count; i++)
                    {
                        var iItem = samples.Array[i];
                        if (iItem != null)
                            if (iItem.Variable.ToString() != "Invalid")
                            {
                                var found = false;
                                // Linear search for a row with an equal variable; a match slots
                                // this sample into that row, so one row can hold several periods.
                                for (int j = 0; j < records.Count; j++)
                                    if (((PseudoRecord)records[j]).IVar.Equals(iItem.Variable))
                                    {
                                        ((PseudoRecord)records[j]).Add(iItem);
                                        found = true;
                                        break;
                                    }
                                if (!found)
                                    records.Add(new PseudoRecord(this, iItem));
                            }
                        val = dg.ProgressUpdate(val);
                        // Building a row may remove the sample from the array through _slot;
                        // stepping i back then keeps the next sample, which has shifted into index
                        // i, from being skipped.
                        if (i < samples.Array.Count && samples.Array[i] != iItem)
                            i--;
                    }
                    updateTable(records, tableLayoutPanel1, val);
                    dg.ProgressVal = 0;
                    Application.DoEvents();
                }
            return base.OnShowing();
        }

        /// <summary>
        /// Hides the pop-out button in the header.
        /// </summary>
        public void hidePopoutOption()
        {
            Button_PopPageOut.Visible = false;
        }
        #endregion
        #region Private Functions
        /// <summary>
        /// Copies the header into the application parameters and returns that same object; when no
        /// weekday is selected it first selects index 0, Sunday. Each value is stored through
        /// Convert.ToByte.
        /// </summary>
        private IParametersHybrid collectRolloverInfo()
        {
            IParametersHybrid iParam = dg.IApp[SectionCode.Setup_Application] as IParametersHybrid;
            iParam.RolloverHour = Convert.ToByte(numericUpDownHour.Value);
            if (comboBoxDOW.SelectedIndex < 0)
                comboBoxDOW.SelectedIndex = 0;
            iParam.RolloverDOW = Convert.ToByte(comboBoxDOW.SelectedIndex);
            iParam.RolloverDOM = Convert.ToByte(numericUpDownDOM.Value);
            return iParam;
        }
        #endregion
        #region Event Handlers

        #region Buttons
        /// <summary>
        /// Brings up an existing archives window, or creates and adds one when showWindow finds
        /// none.
        /// </summary>
        private void button_ViewArchivePage_Click(object sender, EventArgs e)
        {
            if (!dg.showWindow(typeof(UserControl_ArchivesWindow)))
                dg.addWindow(new UserControl_ArchivesWindow(dg, "Archives"));
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Rollover edits take effect only when collectRolloverInfo next runs, at commit or when a
        /// box is ticked.
        /// </summary>
        private void numericUpDownDOM_ValueChanged(object sender, EventArgs e)
        {
        }
        private void comboBoxDOW_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void numericUpDownHour_ValueChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion

        #endregion
    }
}
