/*
 * Shows one editable row per product stream and writes each edit straight back into the stream and
 * into the analysis at the same ordinal. OnLoad and addLine build PseudoRecord rows. Each row's
 * constructor creates its editors, then binds and normalises the analysis so that trigger slot 0
 * is a manual trigger for that ordinal and slot 1 is either empty or an Interval event. Update
 * copies model values into the editors under the isLoading flag, and the Return-key, focus-leave,
 * selection and check handlers parse input and write it back. Header label clicks pick the column
 * that the Sort button orders by through each row's Compare.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using static Mibedor.Devices.DeviceEvents;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    #region UserControlStreams
    /// <summary>
    /// Editable grid of product streams. Each row is a PseudoRecord bound to one IProductStream and
    /// to the analysis that shares its ordinal.
    /// </summary>
    class UserControlStreams : GCUserControl
    {
        #region Designer defined controls
        /// <summary>
        /// Holds the header labels in row 0, columns 0 to 10, and receives each row's editors
        /// through updateTable and addRecord.
        /// </summary>
        TableLayoutPanel tableLayoutPanel1;
        System.Windows.Forms.Label labelBaseTemp;
        System.Windows.Forms.Label labelBasePress;
        System.Windows.Forms.Label labelAutoCal;
        System.Windows.Forms.Label labelInterval;
        System.Windows.Forms.Label labelStartTime;
        System.Windows.Forms.Label labelAveRuns;
        System.Windows.Forms.Label labelTotRuns;
        System.Windows.Forms.Label labelET;
        System.Windows.Forms.Label labelCT;
        System.Windows.Forms.Label labelUse;
        System.Windows.Forms.Label labelName;

        /// <summary>
        /// Tool strip with the Add, Delete and Sort buttons. Sort starts disabled and is enabled
        /// only once a header column has been chosen.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSort;
        #endregion
        #region PseudoRecord
        /// <summary>
        /// One table row. Builds its own editors and writes edits straight into the stream and its
        /// matching analysis. WaitFor[0] holds the manual trigger and WaitFor[1] holds the daily
        /// auto-calibration trigger.
        /// </summary>
        class PseudoRecord : GCPseudoRecord
        {
            /// <summary>
            /// The row's stream, taken from the item passed to the base constructor. It is null
            /// when that item is not an IProductStream.
            /// </summary>
            public IProductStream iItem;
            /// <summary>
            /// Analysis at the same ordinal as iItem, bound in _init. Every handler that edits
            /// triggers, tables or the start time reads it.
            /// </summary>
            IHybridAnalysis iAnalysis;
            /// <summary>
            /// Drives whether the total-runs, average-runs, start-time and interval boxes are
            /// shown. _alignWaitForInterval and chAutoCal_CheckChanged set it, and _update does not
            /// change it.
            /// </summary>
            bool autoCalRequested;
            /// <summary>
            /// Set while code writes into the editors, so that their change handlers skip writing
            /// back into the model.
            /// </summary>
            bool isLoading;

            UserControlStreams myWin;
            System.Windows.Forms.TextBox tbName;
            System.Windows.Forms.ComboBox cbUsage;
            System.Windows.Forms.ComboBox cbCalTable;
            System.Windows.Forms.ComboBox cbEvtTable;
            System.Windows.Forms.CheckBox chAutoCal;
            System.Windows.Forms.TextBox tbTotalRuns;
            System.Windows.Forms.TextBox tbAveRuns;
            System.Windows.Forms.TextBox tbStartTime;
            System.Windows.Forms.TextBox tbInterval;
            System.Windows.Forms.TextBox tbBasePress;
            System.Windows.Forms.TextBox tbBaseTemp;
            #region PseudoRecord Constructor
            /// <summary>
            /// The row's fields must exist before _init runs, because _init (through
            /// _alignWaitForInterval) sets autoCalRequested, which _update later reads.
            /// </summary>
            public PseudoRecord(UserControlStreams pWin, object pItem)
                : base(pItem)
            {
                // The owning control, kept for the lifetime of the row.
                myWin = pWin;
                iItem = pItem as IProductStream;
                // The constructor fills in no editor values. Text, selections and checks are
                // written only when Update runs.
                _createFields(this);
                _init(this);
            }
            #endregion
            #region PseudoRecord Methods
            public override void Update()
            {
                // Refreshes every editor from iItem and iAnalysis. The work is done in the static
                // _update.
                _update(this);
            }
            public override int Compare(IGCPseudoRecord iRec, int fieldIndex)
            {
                // Delegates to _compare. If iRec is not a PseudoRecord, the cast gives null and
                // the result is 0.
                return _compare(this, iRec as PseudoRecord, fieldIndex);
            }
            #endregion
            #region Event Handlers
            /// <summary>
            /// Index 0 means Process and any other index means Calibration, matching the item order
            /// set in _createFields. The auto-cal editors are refreshed because they show only for
            /// calibration streams.
            /// </summary>
            void cbUsage_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                {
                    // The stream type is written at once. The auto-cal editors are then shown or
                    // hidden for the new type.
                    iItem.StrType = cbUsage.SelectedIndex == 0 ? edbProductStreamType.Process : edbProductStreamType.Calibration;
                    _updateAutoCal(this);
                }
            }
            void cbCalTable_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Picking a calibration table writes nothing into the model. The selection only
                // feeds the sort key for column 2.
                if (!isLoading)
                {
                }
            }
            void cbEvtTable_SelectedIndexChanged(object sender, EventArgs e)
            {
                // A negative index is skipped, which happens while the list is cleared and
                // refilled. The index is stored as a byte, so it assumes fewer than 256 event
                // tables.
                if (!isLoading && cbEvtTable.SelectedIndex >= 0)
                {
                    // Example: picking "#3" stores 2, because the list shows SelectedIndex + 1.
                    iAnalysis.TimedEventTableIndex = (byte)cbEvtTable.SelectedIndex;
                }
            }
            void chAutoCal_CheckChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                {
                    // Checking reuses or creates an interval schedule event. Unchecking detaches
                    // it and writes 255 as the event index.
                    if (chAutoCal.Checked)
                    {
                        autoCalRequested = true;
                        // Reuses an existing daily schedule event or creates one, then sets
                        // RunCount to 3 when it is below 1.
                        _getAutoCalEvent(this);
                    }
                    else
                    {
                        // The flag is cleared before the trigger is detached, so that
                        // _updateAutoCal hides the run, start and interval boxes.
                        autoCalRequested = false;
                        iAnalysis.WaitFor[1].EventIndex = 255;
                        iAnalysis.WaitFor[1].EventFlagGenerator = null;
                    }
                    _updateAutoCal(this);
                }
            }
            void tbStartTime_KeyDown(object sender, KeyEventArgs e)
            {
                // Return commits at once. Otherwise the value is committed when focus leaves,
                // except during loading.
                if (e.KeyCode == Keys.Return) tbStartTime_parse();
            }
            void tbStartTime_Leave(object sender, EventArgs e)
            {
                if (!isLoading) tbStartTime_parse();
            }
            /// <summary>
            /// Accepts "H:MM" or "H". For example "7:30" gives 7 h 30 min and "7" gives 7:00. A
            /// part that does not parse becomes 0, and empty text leaves the schedule unchanged.
            /// The values are cast to byte without a range check, so 300 would be stored as 44.
            /// </summary>
            void tbStartTime_parse()
            {
                // With no schedule attached the typed text is left as it is and nothing is stored.
                if (iAnalysis.WaitFor[1].EventFlagGenerator != null)
                {
                    var wsd = iAnalysis.WaitFor[1].EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                    string txt = tbStartTime.Text;
                    if (!string.IsNullOrEmpty(txt))
                    {
                        int hour = 0;
                        int minute = 0;
                        // "12:30:45" splits into three parts, and only the first two are read,
                        // giving 12:30. "abc" gives hour 0 and minute 0, which is stored as 0:00.
                        string[] split = txt.Split(new char[] { ':' });
                        if (split.Length > 1)
                        {
                            if (!int.TryParse(split[0], out hour)) hour = 0;
                            if (!int.TryParse(split[1], out minute)) minute = 0;
                        }
                        else
                        {
                            if (!int.TryParse(split[0], out hour)) hour = 0;
                            minute = 0;
                        }

                        // Both parts are written into the schedule object attached to WaitFor[1],
                        // not into the analysis itself.
                        wsd.Hour = (byte)hour;
                        wsd.Minute = (byte)minute;

                        // Rewrites the box in normalised form, so "7:5" is shown as "7:05".
                        _updateStartTime(this);
                    }
                }
            }
            /// <summary>
            /// Sort key for the start-time column, in minutes since midnight: 6:30 gives 390. It is
            /// 0 when no daily schedule is attached.
            /// </summary>
            int tbStartTime_getDayMinutes()
            {
                if (iAnalysis.WaitFor[1].EventFlagGenerator != null)
                {
                    var wsd = iAnalysis.WaitFor[1].EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                    if (wsd != null) return wsd.Hour * 60 + wsd.Minute;
                }
                return 0;
            }
            void tbTotalRuns_KeyDown(object sender, KeyEventArgs e)
            {
                // Return commits at once. Focus leaving also commits, except during loading.
                if (e.KeyCode == Keys.Return) tbTotalRuns_parse();
            }
            void tbTotalRuns_Leave(object sender, EventArgs e)
            {
                if (!isLoading) tbTotalRuns_parse();
            }
            /// <summary>
            /// Total runs must fit a byte (0 to 255). Anything else, including empty text, resets
            /// both the box and the stored value to 1.
            /// </summary>
            void tbTotalRuns_parse()
            {
                byte rc;
                // "0" and "255" are accepted. "256", "-1", "2.5" and empty text all fall to the
                // reset branch.
                if (byte.TryParse(tbTotalRuns.Text, out rc)) iAnalysis.WaitFor[1].Secondary = rc;
                else
                {
                    tbTotalRuns.Text = "1";
                    iAnalysis.WaitFor[1].Secondary = 1;
                }
            }
            void tbAveRuns_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return) tbAveRuns_parse();
            }
            void tbAveRuns_Leave(object sender, EventArgs e)
            {
                if (!isLoading) tbAveRuns_parse();
            }
            /// <summary>
            /// Same byte rule as total runs, but the value is stored on the stream as ValidRunCount
            /// rather than on the trigger.
            /// </summary>
            void tbAveRuns_parse()
            {
                byte vrc;
                // Example: "4" stores 4. "x" rewrites the box to "1" and stores 1.
                if (byte.TryParse(tbAveRuns.Text, out vrc)) iItem.ValidRunCount = vrc;
                else
                {
                    tbAveRuns.Text = "1";
                    iItem.ValidRunCount = 1;
                }
            }
            void tbBasePress_KeyDown(object sender, KeyEventArgs e)
            {
                // Return commits at once. Focus leaving also commits, except during loading.
                if (e.KeyCode == Keys.Return) tbBasePress_parse();
            }
            void tbBasePress_Leave(object sender, EventArgs e)
            {
                if (!isLoading) tbBasePress_parse();
            }
            /// <summary>
            /// Text is in the user's pressure unit and is stored in psia as a float. Text that does
            /// not parse is replaced with the current stored value shown in user units, so the box
            /// never keeps invalid input.
            /// </summary>
            void tbBasePress_parse()
            {
                double value;
                // double.TryParse uses the current culture, so the decimal separator follows the
                // user's regional settings.
                if (double.TryParse(tbBasePress.Text, out value))
                    iItem.PressureBase = (float)BaseUserPreferences.ConvertToBase(Units.Category.Pressure, (int)Units.Pressure.kPa, value);
                else tbBasePress.Text = DTDouble.Format(BaseUserPreferences.ConvertToUser(Units.Category.Pressure, (int)Units.Pressure.kPa, iItem.PressureBase));
            }
            void tbBaseTemp_KeyDown(object sender, KeyEventArgs e)
            {
                // Return commits at once. Focus leaving also commits, except during loading.
                if (e.KeyCode == Keys.Return) tbBaseTemp_parse();
            }
            void tbBaseTemp_Leave(object sender, EventArgs e)
            {
                if (!isLoading) tbBaseTemp_parse();
            }
            /// <summary>
            /// Same as base pressure, with Celsius as the stored unit.
            /// </summary>
            void tbBaseTemp_parse()
            {
                double value;
                // Unit index 0 is passed for both directions of the temperature conversion,
                // matching the display written in _update.
                if (double.TryParse(tbBaseTemp.Text, out value))
                    iItem.TemperatureBase = (float)BaseUserPreferences.ConvertToBase(Units.Category.Temperature, 0, value);
                else tbBaseTemp.Text = DTDouble.Format(BaseUserPreferences.ConvertToUser(Units.Category.Temperature, 0, iItem.TemperatureBase));
            }
            #endregion
            #region Support Methods
            /// <summary>
            /// isLoading stays set throughout, so assigning SelectedIndex and Checked here does not
            /// fire the handlers back into the model.
            /// </summary>
            static void _update(PseudoRecord rec)
            {
                // Every write below goes through the editors, so the flag must stay set until the
                // final line.
                rec.isLoading = true;

                rec.tbName.Text = rec.iItem.Name;
                // Process selects "Analysis" (index 0), and every other type selects "Calibrate"
                // (index 1).
                _matchUsage(rec.cbUsage, rec.iItem.StrType);

                // The calibration-table list is rebuilt from the table count on each refresh,
                // labelled "#1" up to "#n".
                var iSec = rec.iItem.App[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                int cnt = iSec.TablesCount;
                rec.cbCalTable.BeginUpdate();
                rec.cbCalTable.Items.Clear();
                for (int i = 0; i < cnt; i++) rec.cbCalTable.Items.Add(string.Format("#{0}", (i + 1)));
                rec.cbCalTable.EndUpdate();
                // A table is selected only when _findCalTable found a match within range.
                // Otherwise the combo stays with no selection.
                int nx = _findCalTable(rec, iSec);
                // Example: with 3 tables and nx = 1, "#2" is selected. With nx = -1 the combo
                // stays blank.
                if (rec.cbCalTable.Items.Count > 0) if (nx >= 0 && nx < rec.cbCalTable.Items.Count) rec.cbCalTable.SelectedIndex = nx;

                // The event-table list is rebuilt in the same way from the analysis-events
                // section.
                var iEvt = rec.iItem.App[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                cnt = iEvt.Tables.Count;
                rec.cbEvtTable.BeginUpdate();
                rec.cbEvtTable.Items.Clear();
                for (int i = 0; i < cnt; i++) rec.cbEvtTable.Items.Add(string.Format("#{0}", (i + 1)));
                rec.cbEvtTable.EndUpdate();
                // A stored event table index that is out of range leaves the combo unselected
                // instead of throwing.
                if (rec.cbEvtTable.Items.Count > 0) if (rec.iAnalysis.TimedEventTableIndex < rec.cbEvtTable.Items.Count) rec.cbEvtTable.SelectedIndex = rec.iAnalysis.TimedEventTableIndex;

                // The check box mirrors whether WaitFor[1] currently has a target.
                rec.chAutoCal.Checked = rec.iAnalysis.WaitFor[1].EventFlagGenerator != null;
                // Runs after the check box is set, because the editors it shows depend on the
                // stream type and on autoCalRequested.
                _updateAutoCal(rec);
                // Both base values are stored in the model's units and are converted to the user's
                // units only for display.
                rec.tbBasePress.Text = DTDouble.Format(BaseUserPreferences.ConvertToUser(Units.Category.Pressure, (int)Units.Pressure.kPa, rec.iItem.PressureBase));
                rec.tbBaseTemp.Text = DTDouble.Format(BaseUserPreferences.ConvertToUser(Units.Category.Temperature, 0, rec.iItem.TemperatureBase));

                // From here on, user edits in the editors flow back into the model.
                rec.isLoading = false;
            }
            /// <summary>
            /// Process streams hide every auto-cal editor. Calibration streams always show the
            /// check box, and show the run, start and interval boxes only when auto-cal is
            /// requested.
            /// </summary>
            static void _updateAutoCal(PseudoRecord rec)
            {
                // Checks the stream's current type, so a usage change made in cbUsage takes effect
                // on the next call.
                if (rec.iItem.StrType == edbProductStreamType.Process)
                {
                    rec.chAutoCal.Visible = false;
                    rec.chAutoCal.Visible = false;
                    rec.tbTotalRuns.Visible = false;
                    rec.tbAveRuns.Visible = false;
                    rec.tbStartTime.Visible = false;
                    rec.tbInterval.Visible = false;
                }
                else
                {
                    // The check box stays visible even when unchecked, so auto-calibration can be
                    // switched on.
                    rec.chAutoCal.Visible = true;
                    bool vis = rec.autoCalRequested;
                    rec.tbTotalRuns.Visible = vis;
                    rec.tbAveRuns.Visible = vis;
                    rec.tbStartTime.Visible = vis;
                    rec.tbInterval.Visible = vis;

                    if (vis)
                    {
                        // Secondary on WaitFor[1] holds the total run count shown in the Total
                        // Runs column.
                        TrapAndRuncount ti = rec.iAnalysis.WaitFor[1];
                        rec.tbTotalRuns.Text = ti.Secondary.ToString();
                        rec.tbAveRuns.Text = rec.iItem.ValidRunCount.ToString();
                        _updateStartTime(rec);
                        // The interval is fixed at 24 hours and cannot be edited, because the
                        // schedule is a once-a-day event.
                        rec.tbInterval.Text = "24";
                        rec.tbInterval.Enabled = false;
                    }
                }
            }
            /// <summary>
            /// Clears the box when no schedule is attached.
            /// </summary>
            static void _updateStartTime(PseudoRecord rec)
            {
                if (rec.iAnalysis.WaitFor[1].EventFlagGenerator != null)
                {
                    var wsd = rec.iAnalysis.WaitFor[1].EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                    // Minutes are padded to two digits, so 6:0 shows as "6:00" and 14:5 as
                    // "14:05".
                    rec.tbStartTime.Text = string.Format("{0}:{1:D2}", wsd.Hour, wsd.Minute);
                }
                else rec.tbStartTime.Text = null;

            }
            /// <summary>
            /// isLoading guards against handlers running while the controls are being built and
            /// added.
            /// </summary>
            static void _createFields(PseudoRecord rec)
            {
                // Guards against any handler running before every control exists. The flag is
                // cleared at the end.
                rec.isLoading = true;

                rec.tbName = new System.Windows.Forms.TextBox();
                rec.cbUsage = new System.Windows.Forms.ComboBox();
                rec.cbCalTable = new System.Windows.Forms.ComboBox();
                rec.cbEvtTable = new System.Windows.Forms.ComboBox();
                rec.tbTotalRuns = new System.Windows.Forms.TextBox();
                rec.tbAveRuns = new System.Windows.Forms.TextBox();
                rec.tbStartTime = new System.Windows.Forms.TextBox();
                rec.tbInterval = new System.Windows.Forms.TextBox();
                rec.chAutoCal = new System.Windows.Forms.CheckBox();
                rec.tbBasePress = new System.Windows.Forms.TextBox();
                rec.tbBaseTemp = new System.Windows.Forms.TextBox();

                // With Dock set to Fill, each editor fills its table cell, so the Location and
                // Size values below do not set its final placement.
                rec.tbName.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbName.Location = new System.Drawing.Point(3, 38);
                rec.tbName.Name = "tbName";
                rec.tbName.Size = new System.Drawing.Size(94, 20);
                // The Tag holds the bound property, presumably for the generic text handling in
                // addTextBox.
                rec.tbName.Tag = typeof(IProductStream).GetProperty("Name");
                // The name box is the only editor passed to addTextBox. It gets no handler in this
                // file, and its Tag names the bound property.
                rec.addTextBox(rec.tbName);

                rec.cbUsage.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.cbUsage.FormattingEnabled = true;
                rec.cbUsage.Location = new System.Drawing.Point(103, 38);
                rec.cbUsage.Name = "cbUsage";
                rec.cbUsage.Size = new System.Drawing.Size(64, 21);
                rec.cbUsage.Items.Add("Analysis");
                rec.cbUsage.Items.Add("Calibrate");
                rec.cbUsage.SelectedIndexChanged += rec.cbUsage_SelectedIndexChanged;
                // The editors are added in the same order as the header labels in
                // InitializeComponent, Name through Base Temp., and as the column numbers in
                // _compare.
                rec.addControl(rec.cbUsage);

                rec.cbCalTable.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.cbCalTable.FormattingEnabled = true;
                rec.cbCalTable.Location = new System.Drawing.Point(173, 38);
                rec.cbCalTable.Name = "cbCalTable";
                rec.cbCalTable.Size = new System.Drawing.Size(44, 21);
                rec.cbCalTable.SelectedIndexChanged += rec.cbCalTable_SelectedIndexChanged;
                rec.addControl(rec.cbCalTable);

                rec.cbEvtTable.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.cbEvtTable.FormattingEnabled = true;
                rec.cbEvtTable.Location = new System.Drawing.Point(223, 38);
                rec.cbEvtTable.Name = "cbEvetTable";
                rec.cbEvtTable.Size = new System.Drawing.Size(44, 21);
                rec.cbEvtTable.SelectedIndexChanged += rec.cbEvtTable_SelectedIndexChanged;
                rec.addControl(rec.cbEvtTable);

                rec.chAutoCal.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.chAutoCal.Location = new System.Drawing.Point(523, 38);
                rec.chAutoCal.Name = "chAutoCal";
                rec.chAutoCal.Size = new System.Drawing.Size(29, 18);
                rec.chAutoCal.UseVisualStyleBackColor = true;
                // Wired before the control is added. isLoading, still set here, keeps the handler
                // from touching the model.
                rec.chAutoCal.CheckedChanged += rec.chAutoCal_CheckChanged;
                rec.addControl(rec.chAutoCal);

                rec.tbTotalRuns.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbTotalRuns.Location = new System.Drawing.Point(273, 38);
                rec.tbTotalRuns.Name = "tbTotalRuns";
                rec.tbTotalRuns.Size = new System.Drawing.Size(54, 20);
                rec.tbTotalRuns.KeyDown += rec.tbTotalRuns_KeyDown;
                rec.tbTotalRuns.Leave += rec.tbTotalRuns_Leave;
                rec.addControl(rec.tbTotalRuns);

                rec.tbAveRuns.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbAveRuns.Location = new System.Drawing.Point(333, 38);
                rec.tbAveRuns.Name = "tbAveRuns";
                rec.tbAveRuns.Size = new System.Drawing.Size(54, 20);
                rec.tbAveRuns.KeyDown += rec.tbAveRuns_KeyDown;
                rec.tbAveRuns.Leave += rec.tbAveRuns_Leave;
                rec.addControl(rec.tbAveRuns);

                rec.tbStartTime.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbStartTime.Location = new System.Drawing.Point(393, 38);
                rec.tbStartTime.Name = "tbStartTime";
                rec.tbStartTime.Size = new System.Drawing.Size(74, 20);
                rec.tbStartTime.KeyDown += rec.tbStartTime_KeyDown;
                rec.tbStartTime.Leave += rec.tbStartTime_Leave;
                rec.addControl(rec.tbStartTime);

                rec.tbInterval.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbInterval.Location = new System.Drawing.Point(473, 38);
                rec.tbInterval.Name = "tbInterval";
                rec.tbInterval.Size = new System.Drawing.Size(44, 20);
                // Read-only because the interval is always 24 (see _updateAutoCal).
                rec.tbInterval.ReadOnly = true;
                rec.addControl(rec.tbInterval);

                rec.tbBasePress.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbBasePress.Location = new System.Drawing.Point(558, 38);
                rec.tbBasePress.Name = "tbBasePress";
                rec.tbBasePress.Size = new System.Drawing.Size(54, 20);
                // The pressure and temperature boxes carry a property Tag like the name box, but
                // they are added through addControl and use their own parse handlers.
                rec.tbBasePress.Tag = typeof(IProductStream).GetProperty("PressureBase");
                rec.tbBasePress.KeyDown += rec.tbBasePress_KeyDown;
                rec.tbBasePress.Leave += rec.tbBasePress_Leave;
                rec.addControl(rec.tbBasePress);

                rec.tbBaseTemp.Dock = System.Windows.Forms.DockStyle.Fill;
                rec.tbBaseTemp.Location = new System.Drawing.Point(618, 38);
                rec.tbBaseTemp.Name = "tbBaseTemp";
                rec.tbBaseTemp.Size = new System.Drawing.Size(54, 20);
                rec.tbBaseTemp.Tag = typeof(IProductStream).GetProperty("TemperatureBase");
                rec.tbBaseTemp.KeyDown += rec.tbBaseTemp_KeyDown;
                rec.tbBaseTemp.Leave += rec.tbBaseTemp_Leave;
                rec.addControl(rec.tbBaseTemp);

                rec.isLoading = false;
            }
            /// <summary>
            /// Mirrors the mapping in cbUsage_SelectedIndexChanged, which turns index 0 back into
            /// Process and any other index into Calibration.
            /// </summary>
            static void _matchUsage(ComboBox cb, edbProductStreamType typ)
            {
                // Setting SelectedIndex raises SelectedIndexChanged. The caller _update keeps
                // isLoading set so that nothing is written back.
                if (typ == edbProductStreamType.Process) cb.SelectedIndex = 0;
                else cb.SelectedIndex = 1;
            }
            /// <summary>
            /// Finds or adds the analysis at this stream's ordinal, then normalises its triggers.
            /// Slot 0 is manual, slot 1 is the daily schedule, and every slot from 2 upward is
            /// cleared. If no analysis can be bound, iAnalysis stays null.
            /// </summary>
            static void _init(PseudoRecord rec)
            {
                // Cleared first so that a failed lookup leaves no analysis from an earlier call.
                rec.iAnalysis = null;
                var iAna = rec.iItem.App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                // Example: Array.Length 16, Count 2 and Ordinal 4. The loop adds three analyses,
                // making Count 5, so index 4 exists. With Ordinal 16 or more, nothing is bound.
                if (iAna.Array.Length > rec.iItem.Ordinal)
                {
                    // Grows the analyses list up to the ordinal. It stops early if Add returns
                    // null so the loop cannot spin forever.
                    while (iAna.Array.Count <= rec.iItem.Ordinal)
                        if (iAna.Array.Add() == null)
                            break;
                    // Indexes by ordinal, so this row always edits the analysis whose position
                    // equals the stream's ordinal.
                    rec.iAnalysis = iAna.Array[rec.iItem.Ordinal];
                }

                if (rec.iAnalysis != null)
                {
                    var iSev = rec.iItem.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    // Ties the analysis back to this stream by ordinal. The cast assumes fewer
                    // than 256 streams.
                    rec.iAnalysis.TargetStream = (byte)rec.iItem.Ordinal;

                    // The manual slot is normalised before the schedule slot. Slots from 2 upward
                    // are then cleared, so only these two triggers remain.
                    _alignWaitForManual(rec);
                    _alignWaitForInterval(rec);

                    // Example: with four WaitFor slots, slots 2 and 3 lose their generators.
                    for (int i = 2; i < rec.iAnalysis.WaitFor.Length; i++)
                        rec.iAnalysis.WaitFor[i].EventFlagGenerator = null;

                }
            }
            /// <summary>
            /// Keeps WaitFor[0] only if it is a Manual event wrapping WrapperManualAnalyses for
            /// this same ordinal. Otherwise it is replaced with a fresh manual trigger whose
            /// Secondary is 1.
            /// </summary>
            static void _alignWaitForManual(PseudoRecord rec)
            {
                // Works on the trigger object itself, so setting EventFlagGenerator below changes
                // the analysis's slot 0.
                var wfd = rec.iAnalysis.WaitFor[0];

                if (wfd.EventFlagGenerator != null)
                {
                    // replace ends true when the existing generator is kept. It stays true only if
                    // the event is Manual, the wrapper is WrapperManualAnalyses and its index
                    // equals this ordinal.
                    bool replace = wfd.EventFlagGenerator.Event == edbClassification.Manual;
                    if (replace)
                    {
                        var obj = wfd.EventFlagGenerator.MorphedObject;
                        if (!(obj is WrapperManualAnalyses)) replace = false;
                        else if (!(((WrapperManualAnalyses)obj).IndexOfAnalysis == rec.iItem.Ordinal)) replace = false;
                    }
                    if (!replace) wfd.EventFlagGenerator = null;
                }

                if (wfd.EventFlagGenerator == null)
                {
                    // The wrapper is fetched only after Event is set to Manual, and is then
                    // pointed at this stream's ordinal.
                    wfd.CreateNewGenerator().Event = edbClassification.Manual;

                    var wma = wfd.EventFlagGenerator.MorphedObject as WrapperManualAnalyses;
                    wma.IndexOfAnalysis = (byte)rec.iItem.Ordinal;
                    // Only a new manual trigger gets Secondary = 1. A kept trigger keeps its own
                    // value.
                    wfd.Secondary = 1;
                }
            }
            /// <summary>
            /// Process streams never keep a schedule. For calibration streams an existing target
            /// sets autoCalRequested. A target that is not an Interval event with a
            /// WrapperScheduleDay is replaced through _getAutoCalEvent.
            /// </summary>
            static void _alignWaitForInterval(PseudoRecord rec)
            {
                // Works on the trigger object itself, so setting EventFlagGenerator changes slot 1
                // of the analysis.
                var wfd = rec.iAnalysis.WaitFor[1];

                if (rec.iItem.StrType == edbProductStreamType.Process)
                {
                    // Switching a stream to Process in the usage combo does not call this method.
                    // The slot is emptied here only when the row is built.
                    rec.autoCalRequested = false;
                    wfd.EventFlagGenerator = null;
                }
                else
                {
                    // Example: a calibration stream whose slot 1 holds a Manual event sets the
                    // flag. The check below drops that event, and _getAutoCalEvent installs a
                    // daily schedule. A calibration stream with an empty slot leaves the flag
                    // false and attaches nothing.
                    rec.autoCalRequested = wfd.EventFlagGenerator != null;

                    if (rec.autoCalRequested)
                    {
                        bool replace = wfd.EventFlagGenerator.Event == edbClassification.Interval;
                        if (replace)
                        {
                            var wsd = wfd.EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                            replace = wsd != null;
                        }
                        if (!replace) wfd.EventFlagGenerator = null;

                        if (wfd.EventFlagGenerator == null) _getAutoCalEvent(rec);
                    }
                }
            }
            /// <summary>
            /// Prefers the first system Interval event that wraps a WrapperScheduleDay, so streams
            /// can share one schedule. If none exists, it creates one at index 20 starting at 6:00.
            /// RunCount is set to 3 only when it is below 1, so an existing count is kept.
            /// </summary>
            static void _getAutoCalEvent(PseudoRecord rec)
            {
                // Works on the trigger object itself, so the assignments below change slot 1 of
                // the analysis.
                var wfd = rec.iAnalysis.WaitFor[1];
                // Cleared first so that either the search result or a newly created generator
                // decides what is attached.
                wfd.EventFlagGenerator = null;
                var iSev = rec.iItem.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                // The scan stops at the first match, so when several schedule events exist, the
                // lowest index wins.
                for (int i = 0; i < iSev.Array.Count; i++)
                    if (iSev.Array[i].Event == edbClassification.Interval)
                    {
                        if (iSev.Array[i].MorphedObject is WrapperScheduleDay)
                        {
                            wfd.EventFlagGenerator = iSev.Array[i] as Generator;
                            break;
                        }
                    }

                if (wfd.EventFlagGenerator == null)
                {
                    // The new generator's IndexOf is set to the Daily schedule value, and its
                    // schedule defaults to 6:00.
                    wfd.CreateNewGenerator().Event = edbClassification.Interval;
                    ((Generator)wfd.EventFlagGenerator).IndexOf = (byte)DeviceEvents.edbSchedule.Daily;
                    var wsd = wfd.EventFlagGenerator.MorphedObject as WrapperScheduleDay;
                    wsd.Hour = 6;
                    wsd.Minute = 0;
                }
                // Example: RunCount 0 becomes 3, and RunCount 5 is left unchanged.
                if (wfd.RunCount < 1) wfd.RunCount = 3;
            }
            /// <summary>
            /// Picks the standard calibration table that shares the most item ordinals with this
            /// analysis's calibration items. On a tie the lower index wins. The result is -1 when
            /// the analysis has no items or no table shares any.
            /// </summary>
            static int _findCalTable(PseudoRecord rec, IHybridMoleComponentCalTables iSec)
            {
                // best stays -1 unless some table matches at least one item, because bestCnt
                // starts at 0 and the test is strict.
                int best = -1;
                int bestCnt = 0;
                var hcti = rec.iAnalysis.CalibrationTableItems;
                int hctiCnt = hcti.Count;
                if (hctiCnt > 0)
                {
                    int cnt = iSec.TablesCount;
                    for (int i = 0; i < cnt; i++)
                    {
                        // Only the Standard sensor class of each table is compared.
                        var iTbl = iSec.GetTable(i, edbSensorClass.Standard);
                        int c = 0;
                        for (int j = 0; j < iTbl.Array.Count; j++)
                        {
                            var iItem = iTbl.Array[j];
                            for (int k = 0; k < hctiCnt; k++)
                                if (iItem.Ordinal == hcti[k].GlobalCalibrationTableIndex)
                                {
                                    c++;
                                    // The break counts each table item at most once, even when
                                    // several analysis items share its ordinal.
                                    break;
                                }
                        }
                        // Example: analysis items with indexes {2, 5}. Table 0 holds ordinals {1,
                        // 2}, giving 1. Table 1 holds {2, 5, 7}, giving 2. Table 2 holds {5, 9},
                        // giving 1. The result is 1. On a tie the strict > keeps the earlier
                        // table.
                        if (c > bestCnt)
                        {
                            bestCnt = c;
                            best = i;
                        }
                    }
                }
                return best;
            }
            /// <summary>
            /// Returns 0 when the other record is null or the column is unknown. Run columns sort
            /// by parsed text, with unparsable text treated as 0. Column 8 is constant, so all rows
            /// compare equal.
            /// </summary>
            static int _compare(PseudoRecord recX, PseudoRecord recY, int columnIndex)
            {
                // Both keys start at 0, so a column number outside 0 to 10 falls through and
                // compares equal.
                float x = 0;
                float y = 0;
                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        case 0:
                            // Name is the only column compared as text. string.Compare puts a null
                            // name before any non-null name.
                            return string.Compare(recX.iItem.Name, recY.iItem.Name);
                        case 1:
                            // Stream types sort by their numeric enum values.
                            x = (byte)recX.iItem.StrType;
                            y = (byte)recY.iItem.StrType;
                            break;
                        case 2:
                            // An unselected combo gives -1, which sorts below every selected
                            // index.
                            x = recX.cbCalTable.SelectedIndex;
                            y = recY.cbCalTable.SelectedIndex;
                            break;
                        case 3:
                            x = recX.cbEvtTable.SelectedIndex;
                            y = recY.cbEvtTable.SelectedIndex;
                            break;
                        case 4:
                            // Checked rows give 1 and unchecked rows give 0.
                            x = recX.chAutoCal.Checked ? 1 : 0;
                            y = recY.chAutoCal.Checked ? 1 : 0;
                            break;
                        case 5:
                            if (!float.TryParse(recX.tbTotalRuns.Text, out x)) x = 0;
                            if (!float.TryParse(recY.tbTotalRuns.Text, out y)) y = 0;
                            break;
                        case 6:
                            if (!float.TryParse(recX.tbAveRuns.Text, out x)) x = 0;
                            if (!float.TryParse(recY.tbAveRuns.Text, out y)) y = 0;
                            break;
                        case 7:
                            // Rows with no schedule give 0, the same as a start time of 0:00.
                            x = recX.tbStartTime_getDayMinutes();
                            y = recY.tbStartTime_getDayMinutes();
                            break;
                        case 8:
                            x = 24;
                            y = 24;
                            break;
                        case 9:
                            x = recX.iItem.PressureBase;
                            y = recY.iItem.PressureBase;
                            break;
                        case 10:
                            x = recX.iItem.TemperatureBase;
                            y = recY.iItem.TemperatureBase;
                            break;
                    }
                }
                // Floats are compared directly, so a NaN base value compares equal to everything.
                if (x < y) return -1;
                else if (x > y) return 1;
                else return 0;
            }
            #endregion
        }
        #endregion
        #region Private Fields -----------------------
        /// <summary>
        /// Rows in table order. Add, delete and sort all work on this list together with
        /// tableLayoutPanel1.
        /// </summary>
        List<IGCPseudoRecord> pList = new List<IGCPseudoRecord>();
        /// <summary>
        /// Header labels collected from the table. Only the constructor that takes a form fills
        /// this list.
        /// </summary>
        List<Label> labels = new List<Label>();
        /// <summary>
        /// Column picked by a header click. -1 means none is picked, and Sort stays disabled.
        /// </summary>
        int sortColumnIndex = -1;
        /// <summary>
        /// Direction passed to the next sort. It flips after every Sort click and resets to false
        /// when a column is picked.
        /// </summary>
        bool isAscendingSort = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        public UserControlStreams()
        {
            // This constructor leaves labels empty and wires no header click handler.
            InitializeComponent();
        }
        public UserControlStreams(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            InitializeComponent();
            // Header labels are gathered after InitializeComponent has created them, and each one
            // gets the click handler.
            labels = _getLabels(tableLayoutPanel1, tableLabel_MouseEventHandler);
        }
        #endregion
        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no dg the table keeps only its header row.
            if (dg != null)
            {
                // Rebuilds every row from the stream list, skipping null entries. Progress
                // advances once per stream, and updateTable continues from the index reached.
                pList.Clear();
                var iSec = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
                // The maximum is twice the stream count. This loop advances the progress once per
                // stream, and the value reached is passed on to updateTable.
                dg.ProgressMax = iSec.Array.Count * 2;
                dg.ProgressVal = 0;
                float progIdx = 0;
                for (int i = 0; i < iSec.Array.Count; i++)
                {
                    IProductStream pItem = iSec.Array[i];
                    // Null entries are skipped, so pList can be shorter than the stream array.
                    if (pItem != null) pList.Add(new PseudoRecord(this, pItem));
                    progIdx = dg.ProgressUpdate(progIdx);
                }
                this.updateTable(pList, tableLayoutPanel1, progIdx);
                // Resets the progress display, then lets pending window messages run before
                // returning.
                dg.ProgressVal = 0;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Adds a new row only when the given record is the last one, so the table grows when the
        /// last line is reached and not from earlier rows.
        /// </summary>
        void nextLine(IGCPseudoRecord iRec)
        {
            // Example: with 3 rows, only a call with pList[2] adds a line. Calls with pList[0] or
            // pList[1] do nothing, and an empty list never adds one.
            if (pList.Count > 0 && iRec == pList[pList.Count - 1])
                addLine();
        }
        void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            addLine();
        }
        void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            // Row removal is done by delRecord, which receives the same list and table.
            delRecord(pList, tableLayoutPanel1);
        }
        /// <summary>
        /// The direction flips after each sort, so repeated clicks alternate between orders.
        /// </summary>
        void toolStripButtonSort_Click(object sender, EventArgs e)
        {
            // The first click after a column is picked passes false.
            performSort(pList, tableLayoutPanel1, sortColumnIndex, isAscendingSort);
            isAscendingSort = !isAscendingSort;
        }
        /// <summary>
        /// Sort is enabled only while a column is chosen. Choosing a column resets the direction,
        /// so the next sort starts with isAscendingSort false.
        /// </summary>
        void tableLabel_MouseEventHandler(object sender, MouseEventArgs e)
        {
            // _getActiveColumn receives the current column and returns the new one. A result of -1
            // disables Sort.
            sortColumnIndex = _getActiveColumn(sender, labels, sortColumnIndex);
            toolStripButtonSort.Enabled = sortColumnIndex >= 0;
            if (sortColumnIndex >= 0) isAscendingSort = false;
        }
        /// <summary>
        /// If the streams list refuses to add, Add returns null and no row is created.
        /// </summary>
        void addLine()
        {
            var iSec = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            // The new stream comes from the streams list. The row's constructor then binds the
            // analysis at that stream's ordinal, adding analyses if needed.
            var prod = iSec.Array.Add() as IProductStream;
            if (prod != null) addRecord(new PseudoRecord(this, prod), pList, tableLayoutPanel1);
        }
        #endregion
        #region Designer generated code

        /// <summary>
        /// Disposes designer components only when called with disposing true, then lets the base
        /// class release its own resources.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the tool strip and the header row. Header labels go into columns 0 to 10 in the
        /// same order as the editors added in _createFields. Row 0 is 35 high and each data row is
        /// 24 high. Sort starts disabled, and each button's Click is wired to its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.labelUse = new System.Windows.Forms.Label();
            this.labelCT = new System.Windows.Forms.Label();
            this.labelET = new System.Windows.Forms.Label();
            this.labelAutoCal = new System.Windows.Forms.Label();
            this.labelTotRuns = new System.Windows.Forms.Label();
            this.labelAveRuns = new System.Windows.Forms.Label();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.labelInterval = new System.Windows.Forms.Label();
            this.labelBasePress = new System.Windows.Forms.Label();
            this.labelBaseTemp = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 11;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelUse, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelCT, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelET, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelAutoCal, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelTotRuns, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelAveRuns, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelStartTime, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelInterval, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelBasePress, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelBaseTemp, 10, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(658, 277);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.DarkGray;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.ForeColor = System.Drawing.Color.Black;
            this.labelName.Location = new System.Drawing.Point(3, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(114, 35);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelUse
            // 
            this.labelUse.BackColor = System.Drawing.Color.DarkGray;
            this.labelUse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUse.ForeColor = System.Drawing.Color.Black;
            this.labelUse.Location = new System.Drawing.Point(123, 0);
            this.labelUse.Name = "labelUse";
            this.labelUse.Size = new System.Drawing.Size(64, 35);
            this.labelUse.TabIndex = 1;
            this.labelUse.Text = "Usage";
            this.labelUse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCT
            // 
            this.labelCT.BackColor = System.Drawing.Color.DarkGray;
            this.labelCT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCT.ForeColor = System.Drawing.Color.Black;
            this.labelCT.Location = new System.Drawing.Point(193, 0);
            this.labelCT.Name = "labelCT";
            this.labelCT.Size = new System.Drawing.Size(44, 35);
            this.labelCT.TabIndex = 2;
            this.labelCT.Text = "Cal. Table";
            this.labelCT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelET
            // 
            this.labelET.BackColor = System.Drawing.Color.DarkGray;
            this.labelET.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelET.ForeColor = System.Drawing.Color.Black;
            this.labelET.Location = new System.Drawing.Point(243, 0);
            this.labelET.Name = "labelET";
            this.labelET.Size = new System.Drawing.Size(44, 35);
            this.labelET.TabIndex = 3;
            this.labelET.Text = "Evt. Table";
            this.labelET.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAutoCal
            // 
            this.labelAutoCal.BackColor = System.Drawing.Color.DarkGray;
            this.labelAutoCal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAutoCal.ForeColor = System.Drawing.Color.Black;
            this.labelAutoCal.Location = new System.Drawing.Point(293, 0);
            this.labelAutoCal.Name = "labelAutoCal";
            this.labelAutoCal.Size = new System.Drawing.Size(29, 35);
            this.labelAutoCal.TabIndex = 4;
            this.labelAutoCal.Text = "Auto Cal.";
            this.labelAutoCal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelTotRuns
            // 
            this.labelTotRuns.BackColor = System.Drawing.Color.DarkGray;
            this.labelTotRuns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTotRuns.ForeColor = System.Drawing.Color.Black;
            this.labelTotRuns.Location = new System.Drawing.Point(328, 0);
            this.labelTotRuns.Name = "labelTotRuns";
            this.labelTotRuns.Size = new System.Drawing.Size(44, 35);
            this.labelTotRuns.TabIndex = 5;
            this.labelTotRuns.Text = "Total Runs";
            this.labelTotRuns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAveRuns
            // 
            this.labelAveRuns.BackColor = System.Drawing.Color.DarkGray;
            this.labelAveRuns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAveRuns.ForeColor = System.Drawing.Color.Black;
            this.labelAveRuns.Location = new System.Drawing.Point(378, 0);
            this.labelAveRuns.Name = "labelAveRuns";
            this.labelAveRuns.Size = new System.Drawing.Size(44, 35);
            this.labelAveRuns.TabIndex = 6;
            this.labelAveRuns.Text = "Ave. Runs";
            this.labelAveRuns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelStartTime
            // 
            this.labelStartTime.BackColor = System.Drawing.Color.DarkGray;
            this.labelStartTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStartTime.ForeColor = System.Drawing.Color.Black;
            this.labelStartTime.Location = new System.Drawing.Point(428, 0);
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Size = new System.Drawing.Size(54, 35);
            this.labelStartTime.TabIndex = 7;
            this.labelStartTime.Text = "Start Time";
            this.labelStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelInterval
            // 
            this.labelInterval.BackColor = System.Drawing.Color.DarkGray;
            this.labelInterval.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInterval.ForeColor = System.Drawing.Color.Black;
            this.labelInterval.Location = new System.Drawing.Point(488, 0);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(44, 35);
            this.labelInterval.TabIndex = 8;
            this.labelInterval.Text = "Interval";
            this.labelInterval.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelBasePress
            // 
            this.labelBasePress.BackColor = System.Drawing.Color.DarkGray;
            this.labelBasePress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelBasePress.ForeColor = System.Drawing.Color.Black;
            this.labelBasePress.Location = new System.Drawing.Point(538, 0);
            this.labelBasePress.Name = "labelBasePress";
            this.labelBasePress.Size = new System.Drawing.Size(54, 35);
            this.labelBasePress.TabIndex = 9;
            this.labelBasePress.Text = "Base Press.";
            this.labelBasePress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelBaseTemp
            // 
            this.labelBaseTemp.BackColor = System.Drawing.Color.DarkGray;
            this.labelBaseTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelBaseTemp.ForeColor = System.Drawing.Color.Black;
            this.labelBaseTemp.Location = new System.Drawing.Point(598, 0);
            this.labelBaseTemp.Name = "labelBaseTemp";
            this.labelBaseTemp.Size = new System.Drawing.Size(57, 35);
            this.labelBaseTemp.TabIndex = 10;
            this.labelBaseTemp.Text = "Base Temp.";
            this.labelBaseTemp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Black;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonAdd,
            this.toolStripButtonDelete,
            this.toolStripButtonSort});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(671, 37);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(120, 22);
            this.toolStripLabel1.Text = "Streams";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.AutoSize = false;
            this.toolStripButtonAdd.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAdd.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAdd.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Margin = new System.Windows.Forms.Padding(10, 0, 20, 0);
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonAdd.Text = "Add (+)";
            this.toolStripButtonAdd.ToolTipText = "Add stream to the list of active streams";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.AutoSize = false;
            this.toolStripButtonDelete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelete.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonDelete.Text = "Delete (-)";
            this.toolStripButtonDelete.ToolTipText = "Delete currently selected stream";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.AutoSize = false;
            this.toolStripButtonSort.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonSort.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            this.toolStripButtonSort.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.Click += new System.EventHandler(this.toolStripButtonSort_Click);
            // 
            // UserControlStreams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "UserControlStreams";
            this.Size = new System.Drawing.Size(671, 331);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
    #endregion
}
