/*
 * Each entry in the alarm setup section becomes a row in one of two tables: alarms whose IVa is a
 * bit go to the discrete table, all others to the limit table. Each row is a pseudo-record that
 * wraps one IAlarm and owns that row's editor controls. DoUpdate rebuilds both record lists from
 * the section, and DoCommit calls Commit on every record. The toolbar buttons add, delete and sort
 * rows. Clicking a header label picks the sort column and enables Sort. A record's combo handlers
 * write straight into its IAlarm, except while its isLoading flag is set, which _createFields and
 * _update set while they fill controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.Devices.ClassE.DataAccess;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.UI;
using Mibedor.SystemCode;
using Mibedor.ICE.Desktop;

namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
    internal partial class UserControlAlarms : GCUserControl
    {
        /// <summary>
        /// Only builds the designer layout; limitsLabels and discretesLabels stay null and no
        /// header mouse handlers are attached by this constructor.
        /// </summary>
        public UserControlAlarms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DoCommit casts every entry to PseudoRecordLimitAlarm in its foreach, so only that record
        /// type may be added to this list.
        /// </summary>
        private List<IGCPseudoRecord> limits = new List<IGCPseudoRecord>();
        /// <summary>
        /// Filled by _getLabels from tableLayoutAlarmLimits in the form constructor, then handed to
        /// _getActiveColumn to resolve which header was clicked.
        /// </summary>
        private List<Label> limitsLabels;
        /// <summary>
        /// -1 means no column picked; the limits mouse handler enables the Sort button only when
        /// this is 0 or more, and the designer starts that button disabled.
        /// </summary>
        private int limitsSortColumIndex = -1;
        /// <summary>
        /// Reset to false whenever a column is picked and flipped after each sort, so the first
        /// sort after a pick passes false and the next click passes true.
        /// </summary>
        private Boolean limitsSortAscending = false;

        /// <summary>
        /// Same rule as limits: DoCommit casts every entry to PseudoRecordDiscreteAlarm.
        /// </summary>
        private List<IGCPseudoRecord> discretes = new List<IGCPseudoRecord>();
        private List<Label> discretesLabels;
        private int discretesSortColumIndex = -1;
        private Boolean discretesSortAscending = false;

        /// <summary>
        /// _getLabels must run after InitializeComponent, because it reads the header labels the
        /// designer places in each table.
        /// </summary>
        public UserControlAlarms(MainFormGC pForm)
            : base(pForm)
        {
            InitializeComponent();
            panelAlarmLimitsScroll.AutoScroll = true;
            panelDiscreteAlarmsScroll.AutoScroll = true;
            limitsLabels = _getLabels(tableLayoutAlarmLimits, new MouseEventHandler(limits_MouseEventHandler));
            discretesLabels = _getLabels(tableLayoutAlarmDiscretes, new MouseEventHandler(discretes_MouseEventHandler));
        }

        /// <summary>
        /// Both lists are emptied even when mainForm is null, in which case the tables are not
        /// refreshed. ProgressMax is twice the alarm count, so for 5 alarms it is 10. The loop
        /// advances progressStep once per alarm, including null entries, and the running value is
        /// passed on to both updateTable calls.
        /// </summary>
        public override void DoUpdate()
        {
            limits.Clear();
            discretes.Clear();
            if (mainForm != null)
            {
                IAlarms alarms = mainForm.IApp[SectionCode.Setup_Alarms] as IAlarms;
                mainForm.ProgressMax = alarms.AlarmSetups.Count * 2;
                mainForm.ProgressVal = 0;
                float progressStep = 0;

                for (int i = 0; i < alarms.AlarmSetups.Count; i++)
                {
                    IAlarm alarm = alarms.AlarmSetups[i];
                    // Null slots in AlarmSetups get no row, but they still advance the progress
                    // bar on the next step.
                    if (alarm != null)
                    {
                        // IVa.IsBit alone decides the table; a new alarm is placed by its caller
                        // until the next DoUpdate re-sorts it by this test.
                        if (alarm.IVa.IsBit)
                            discretes.Add(new PseudoRecordDiscreteAlarm(this, alarm));
                        else
                            limits.Add(new PseudoRecordLimitAlarm(this, alarm));
                    }
                    progressStep = mainForm.ProgressUpdate(progressStep);
                }
                // Limits are laid out before discretes, and each call receives the progress
                // position reached by the loop.
                updateTable(limits, tableLayoutAlarmLimits, progressStep);
                updateTable(discretes, tableLayoutAlarmDiscretes, progressStep);
                // The bar is reset to zero, and DoEvents lets queued window messages run before
                // control returns.
                mainForm.ProgressVal = 0;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Commits every limit record first, then every discrete record. The method always returns
        /// true and never reports a failure.
        /// </summary>
        public override Boolean DoCommit()
        {
            foreach (PseudoRecordLimitAlarm rec in limits)
                rec.Commit();
            foreach (PseudoRecordDiscreteAlarm rec in discretes)
                rec.Commit();
            return true;
        }

        private void toolStripButtonAddLimit_Click(object sender, EventArgs e)
        {
            addLimit();
        }

        private void toolStripButtonDelLimit_Click(object sender, EventArgs e)
        {
            delRecord(limits, tableLayoutAlarmLimits);
        }
        /// <summary>
        /// The sort uses the current direction and then flips it, so repeated clicks on the same
        /// column alternate the order.
        /// </summary>
        private void toolStripButtonSortLimit_Click(object sender, EventArgs e)
        {
            performSort(limits, tableLayoutAlarmLimits, limitsSortColumIndex, limitsSortAscending);
            limitsSortAscending = !limitsSortAscending;
        }

        private void toolStripButtonAddDiscrete_Click(object sender, EventArgs e)
        {
            addDiscrete();
        }

        private void toolStripButtonDelDiscrete_Click(object sender, EventArgs e)
        {
            delRecord(discretes, tableLayoutAlarmDiscretes);
        }
        private void toolStripButtonSortDiscrete_Click(object sender, EventArgs e)
        {
            performSort(discretes, tableLayoutAlarmDiscretes, discretesSortColumIndex, discretesSortAscending);
            discretesSortAscending = !discretesSortAscending;
        }

        /// <summary>
        /// Called from header labels of the limit table. _getActiveColumn receives the clicked
        /// label and the current column; a non-negative result enables Sort and restarts the
        /// direction at descending-first (false).
        /// </summary>
        private void limits_MouseEventHandler(object sender, MouseEventArgs e)
        {
            limitsSortColumIndex = _getActiveColumn(sender, limitsLabels, limitsSortColumIndex);
            toolStripButtonSortLimit.Enabled = limitsSortColumIndex >= 0;
            if (limitsSortColumIndex >= 0)
                limitsSortAscending = false;
        }
        private void discretes_MouseEventHandler(object sender, MouseEventArgs e)
        {
            discretesSortColumIndex = _getActiveColumn(sender, discretesLabels, discretesSortColumIndex);
            toolStripButtonSortDiscrete.Enabled = discretesSortColumIndex >= 0;
            if (discretesSortColumIndex >= 0)
                discretesSortAscending = false;
        }

        /// <summary>
        /// Records call this through NextLine. A new alarm row is appended only when the calling
        /// record is, by reference, the last one in limits; any other row does nothing.
        /// </summary>
        private void nextLimitAlarm(IGCPseudoRecord iRec)
        {
            if(limits.Count > 0 && iRec == limits[limits.Count - 1])
                addLimit();
        }

        private void nextDiscreteAlarm(IGCPseudoRecord iRec)
        {
            if (discretes.Count > 0 && iRec == discretes[discretes.Count - 1])
                addDiscrete();
        }

        #region Records

        /// <summary>
        /// _getNext has already added the alarm to the setup collection before the row exists; a
        /// null result adds no row.
        /// </summary>
        private void addLimit()
        {
            IAlarm alarm = _getNext(mainForm.IApp);
            if (alarm != null)
                addRecord(new PseudoRecordLimitAlarm(this, alarm), limits, tableLayoutAlarmLimits);
        }
        
        private void addDiscrete()
        {
            IAlarm alarm = _getNext(mainForm.IApp);
            if (alarm!=null)
                addRecord(new PseudoRecordDiscreteAlarm(this, alarm), discretes, tableLayoutAlarmDiscretes);
        }

        /// <summary>
        /// Both add paths use this, so every new row's alarm is created by AlarmSetups.Add on the
        /// shared section, and the "as" cast yields null if Add returns something that is not an
        /// IAlarm.
        /// </summary>
        private static IAlarm _getNext(IDeviceApplication iApp)
        {
            IAlarms alarms = iApp[SectionCode.Setup_Alarms] as IAlarms;
            return alarms.AlarmSetups.Add() as IAlarm;
        }

        /// <summary>
        /// The Record - Limit
        /// </summary>
        private class PseudoRecordLimitAlarm : GCPseudoRecord
        {
            /// <summary>
            /// The wrapped alarm, which the handlers write into directly as the user edits;
            /// DoCommit later calls Commit on the record.
            /// </summary>
            public IAlarm iItem;
            private UserControlAlarms myWin;

            private ComboBox cbVariable;
            private ComboBox cbStream;
            private ComboBox cbComponent;
            private ComboBox cbDiscreteOut;
            private ComboBox cbType;
            private TextBox tbSetpoint;
            private TextBox tbDeadband;
            private CheckBox chLatch;
            private TextBox tbMessage;


            /// <summary>
            /// base(pItem) runs before the fields exist; _createFields then builds the controls
            /// with isLoading set, so building them writes nothing back.
            /// </summary>
            public PseudoRecordLimitAlarm(UserControlAlarms pWin, IAlarm pItem)
                : base(pItem)
            {
                myWin = pWin;
                iItem = pItem;
                _createFields(this);
            }
            public override void Update() { _update(this); }
            public override void NextLine() { myWin.nextLimitAlarm(this); }
            /// <summary>
            /// If iRec is not a limit record, the cast gives null and _compare returns 0, treating
            /// the two rows as equal.
            /// </summary>
            public override Int32 Compare(IGCPseudoRecord iRec, int fieldIndex) { return _compare(this, iRec as PseudoRecordLimitAlarm, fieldIndex); }


            #region controlHandlers

            /// <summary>
            /// The variable, stream and component combos all rebuild the whole IVa from the three
            /// current selections, rather than patching one part.
            /// </summary>
            private void cbVariable_SelectedIndexChanged(object sender, EventArgs e)
            {
                _createNewVa(this);
            }

            private void cbStream_SelectedIndexChanged(object sender, EventArgs e)
            {
                _createNewVa(this);
            }

            private void cbComponent_SelectedIndexChanged(object sender, EventArgs e)
            {
                _createNewVa(this);
            }

            /// <summary>
            /// Stores a one-bit mask for the chosen output: index 0 gives 1 and index 3 gives 8, so
            /// only one output can be linked at a time.
            /// </summary>
            private void cbDiscreteOut_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                    iItem.Ctrl = (ulong)(1u << cbDiscreteOut.SelectedIndex);
            }

            /// <summary>
            /// Index 0 ("Low") maps to Descending and any other index maps to Ascending; _update
            /// applies the reverse mapping.
            /// </summary>
            private void cbType_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                    iItem.Mode = cbType.SelectedIndex == 0 ? edbAlarmSenseMode.Descending : edbAlarmSenseMode.Ascending;
            }

            #endregion


            #region create

            /// <summary>
            /// Visibility is updated first, because for a stream variable it may default the stream
            /// and component to index 0. Those defaults are then read here and passed with the
            /// variable index to Populate.CreateLimitIVa, which replaces the alarm's IVa.
            /// </summary>
            private static void _createNewVa(PseudoRecordLimitAlarm rec)
            {
                if (!rec.isLoading)
                {
                    _updateFieldVisible(rec);
                    Int32 iVariable = rec.cbVariable.SelectedIndex;
                    Int32 iStream = rec.cbStream.SelectedIndex;
                    Int32 iComponent = rec.cbComponent.SelectedIndex;
                    rec.iItem.IVa = Populate.CreateLimitIVa(iVariable, iStream, iComponent, rec.iItem.App);
                }
            }

            /// <summary>
            /// Update visibility of input combos.
            /// </summary>
            private static void _updateFieldVisible(PseudoRecordLimitAlarm rec)
            {
                // Variable index 0, or a variable that carries its own IVa, hides the stream and
                // component combos. Otherwise stream is shown, component only when HasComponent is
                // set. The defaults are made with isLoading true so that the stream and component
                // handlers do not re-enter _createNewVa.
                Populate.GCVariable variable = rec.cbVariable.SelectedItem as Populate.GCVariable;
                // IF mainValue or systemValue
                if (variable.IVa != null || rec.cbVariable.SelectedIndex == 0)
                {
                    rec.cbStream.Visible = false ;
                    rec.cbComponent.Visible = false;
                }
                // IF streamValue
                else
                {
                    rec.cbStream.Visible = true;
                    rec.cbComponent.Visible = variable.HasComponent;
                    rec.isLoading = true;
                    if (rec.cbStream.SelectedIndex < 0 && rec.cbStream.Items.Count > 0) rec.cbStream.SelectedIndex = 0;
                    if (rec.cbComponent.SelectedIndex < 0 && rec.cbComponent.Items.Count > 0) rec.cbComponent.SelectedIndex = 0;
                    rec.isLoading = false;
                }
            }


            #endregion

            #region update

            /// <summary>
            /// isLoading blocks every handler while controls are filled. Stream, component and
            /// output lists are refreshed before selections are set, since SetIndexes and
            /// SetDiscreteOutSelection pick items from those lists. Visibility runs last because it
            /// reads the final variable selection.
            /// </summary>
            private static void _update(PseudoRecordLimitAlarm rec)
            {
                rec.isLoading = true;

                // Update indexes
                Populate.UpdateStreamList(rec.cbStream);
                Populate.UpdateComponentList(rec.cbComponent);
                Populate.UpdateDiscreteOutputs(rec.cbDiscreteOut);

                // Set index post indexes update
                Populate.SetIndexes(rec.cbVariable, rec.cbStream, rec.cbComponent, rec.iItem.IVa);
                Populate.SetDiscreteOutSelection(rec.cbDiscreteOut, rec.iItem.Ctrl);

                // Set items
                rec.cbType.SelectedIndex = rec.iItem.Mode == edbAlarmSenseMode.Descending ? 0 : 1;
                // ToString uses the current culture, so the decimal separator shown follows the
                // machine settings.
                rec.tbSetpoint.Text = rec.iItem.Setpoint.ToString();
                rec.tbDeadband.Text = rec.iItem.Hysteresis.ToString();
                rec.chLatch.Checked = rec.iItem.Latch;
                rec.tbMessage.Text = rec.iItem.Desc;

                _updateFieldVisible(rec);

                rec.isLoading = false;
            }
            #endregion

            #region layout

            /// <summary>
            /// Only cbVariable gets its items here; the stream, component and output lists are
            /// filled later by _update. Each text box and the checkbox carry in Tag the
            /// PropertyInfo of the alarm property they edit, found by name on the alarm's runtime
            /// type, and GetProperty gives null if that name is absent.
            /// </summary>
            private static void _createFields(PseudoRecordLimitAlarm rec)
            {
                rec.isLoading = true;
                
                rec.cbVariable = new ComboBox();
                rec.cbVariable.FormattingEnabled = true;
                rec.cbVariable.Location = new System.Drawing.Point(763, 33);
                rec.cbVariable.Name = "cbVariable";
                rec.cbVariable.Size = new System.Drawing.Size(78, 21);
                Populate.UpdateVariableList(rec.cbVariable);
                rec.cbVariable.SelectedIndexChanged += new EventHandler(rec.cbVariable_SelectedIndexChanged);
                rec.addControl(rec.cbVariable);

                rec.cbStream = new ComboBox();
                rec.cbStream.FormattingEnabled = true;
                rec.cbStream.Location = new System.Drawing.Point(763, 33);
                rec.cbStream.Name = "cbStream";
                rec.cbStream.Size = new System.Drawing.Size(78, 21);
                rec.cbStream.SelectedIndexChanged += new EventHandler(rec.cbStream_SelectedIndexChanged);
                rec.addControl(rec.cbStream);

                rec.cbComponent = new ComboBox();
                rec.cbComponent.FormattingEnabled = true;
                rec.cbComponent.Location = new System.Drawing.Point(763, 33);
                rec.cbComponent.Name = "cbComponent";
                rec.cbComponent.Size = new System.Drawing.Size(78, 21);
                rec.cbComponent.SelectedIndexChanged += new EventHandler(rec.cbComponent_SelectedIndexChanged);
                rec.addControl(rec.cbComponent);

                rec.cbDiscreteOut = new ComboBox();
                rec.cbDiscreteOut.FormattingEnabled = true;
                rec.cbDiscreteOut.Location = new System.Drawing.Point(763, 33);
                rec.cbDiscreteOut.Name = "cbDiscreteOut";
                rec.cbDiscreteOut.Size = new System.Drawing.Size(78, 21);
                rec.cbDiscreteOut.SelectedIndexChanged += new EventHandler(rec.cbDiscreteOut_SelectedIndexChanged);
                rec.addControl(rec.cbDiscreteOut);

                rec.cbType = new ComboBox();
                rec.cbType.FormattingEnabled = true;
                rec.cbType.Location = new System.Drawing.Point(763, 33);
                rec.cbType.Name = "cbType";
                rec.cbType.Size = new System.Drawing.Size(78, 21);
                // Item order is part of the contract: index 0 must be "Low" and index 1 "High" for
                // the Descending/Ascending mapping in the handler and in _update.
                rec.cbType.Items.Add("Low");
                rec.cbType.Items.Add("High");
                rec.cbType.SelectedIndexChanged += new EventHandler(rec.cbType_SelectedIndexChanged);
                rec.addControl(rec.cbType);

                // SETPOINT
                rec.tbSetpoint = new System.Windows.Forms.TextBox();
                rec.tbSetpoint.Location = new System.Drawing.Point(563, 33);
                rec.tbSetpoint.Name = "tbSetpoint";
                rec.tbSetpoint.Size = new System.Drawing.Size(194, 20);
                rec.tbSetpoint.Tag = rec.iItem.GetType().GetProperty("Setpoint");
                rec.addTextBox(rec.tbSetpoint);

                // DEADBAND
                rec.tbDeadband = new System.Windows.Forms.TextBox();
                rec.tbDeadband.Location = new System.Drawing.Point(563, 33);
                rec.tbDeadband.Name = "tbDeadband";
                rec.tbDeadband.Size = new System.Drawing.Size(194, 20);
                rec.tbDeadband.Tag = rec.iItem.GetType().GetProperty("Hysteresis");
                rec.addTextBox(rec.tbDeadband);

                // LATCH
                rec.chLatch = new System.Windows.Forms.CheckBox();
                rec.chLatch.Location = new System.Drawing.Point(688, 27);
                rec.chLatch.Name = "checkBox1";
                rec.chLatch.Size = new System.Drawing.Size(34, 18);
                rec.chLatch.TextAlign = ContentAlignment.MiddleCenter;
                rec.chLatch.UseVisualStyleBackColor = true;
                rec.chLatch.Tag = rec.iItem.GetType().GetProperty("Latch");
                rec.addControl(rec.chLatch);

                // MESSAGE
                rec.tbMessage = new System.Windows.Forms.TextBox();
                rec.tbMessage.Location = new System.Drawing.Point(563, 33);
                rec.tbMessage.Name = "tbMessage";
                rec.tbMessage.Size = new System.Drawing.Size(194, 20);
                rec.tbMessage.Tag = rec.iItem.GetType().GetProperty("Desc");
                rec.addTextBox(rec.tbMessage);

                rec.isLoading = false;
            }
        
            #endregion

            #region sort

            /// <summary>
            /// Column numbers follow the header order: 0 Variable, 1 Stream and so on through 8
            /// Message. Column 0 compares the alarm ObjectName, not the variable combo. Combo
            /// columns compare selected indexes, so an empty selection (-1) sorts before index 0.
            /// Numbers go through float, so a setpoint of 2.5 against 10 returns -1. A null recY or
            /// an unknown column leaves x and y at 0 and returns 0.
            /// </summary>
            private static Int32 _compare(PseudoRecordLimitAlarm recX, PseudoRecordLimitAlarm recY, int columnIndex)
            {
                float x = 0f;
                float y = 0f;
                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        // Match tablelayout events
                        case 0:
                            return string.Compare(recX.iItem.ObjectName, recY.iItem.ObjectName);
                        case 1:
                            x = recX.cbStream.SelectedIndex;
                            y = recY.cbStream.SelectedIndex;
                            break;
                        case 2:
                            x = recX.cbComponent.SelectedIndex;
                            y = recY.cbComponent.SelectedIndex;
                            break;
                        case 3:
                            x = recX.cbDiscreteOut.SelectedIndex;
                            y = recY.cbDiscreteOut.SelectedIndex;
                            break;
                        case 4:
                            x = recX.cbType.SelectedIndex;
                            y = recY.cbType.SelectedIndex;
                            break;
                        case 5:
                            x = recX.iItem.Setpoint;
                            y = recY.iItem.Setpoint;
                            break;
                        case 6:
                            x = recX.iItem.Hysteresis;
                            y = recY.iItem.Hysteresis;
                            break;
                        case 7:
                            x = recX.iItem.Latch ? 1 : 0;
                            y = recY.iItem.Latch ? 1 : 0;
                            break;
                        case 8:
                            // string.Compare is culture-sensitive and orders null before any text.
                            return string.Compare(recX.iItem.Desc, recY.iItem.Desc);
                    }
                }
                if (x < y) return -1;
                else if (x > y) return 1;
                else return 0;
            }
            #endregion
        }

        /// <summary>
        /// The Record - Discrete
        /// </summary>
        private class PseudoRecordDiscreteAlarm : GCPseudoRecord
        {
            /// <summary>
            /// The same wrapped alarm as in the limit record, but with only input, output, type,
            /// latch and message editors.
            /// </summary>
            public IAlarm iItem;
            private UserControlAlarms myWin;

            private ComboBox cbDiscreteInput;
            private ComboBox cbDiscreteOut;
            private ComboBox cbType;
            private CheckBox chLatch;
            private TextBox tbMessage;

            public PseudoRecordDiscreteAlarm(UserControlAlarms pWin, IAlarm pItem)
                : base(pItem)
            {
                myWin = pWin;
                iItem = pItem;
                _createFields(this);
            }
            public override void Update() { _update(this); }
            public override void NextLine() { myWin.nextDiscreteAlarm(this); }
            /// <summary>
            /// A non-discrete iRec casts to null, and _compare then returns 0.
            /// </summary>
            public override Int32 Compare(IGCPseudoRecord iRec, int fieldIndex) { return _compare(this, iRec as PseudoRecordDiscreteAlarm, fieldIndex); }


            /// <summary>
            /// The chosen input index alone rebuilds the alarm's IVa through
            /// Populate.CreateDiscreteIVa.
            /// </summary>
            private void cbDiscreteInput_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                    iItem.IVa = Populate.CreateDiscreteIVa(cbDiscreteInput.SelectedIndex, iItem.App);
            }

            /// <summary>
            /// Same one-bit mask as the limit record: output index 2 stores 4.
            /// </summary>
            private void cbDiscreteOut_SelectedIndexChanged(object sender, EventArgs e)
            {
                if(!isLoading)
                    iItem.Ctrl = (ulong)(1u << cbDiscreteOut.SelectedIndex);
            }

            private void cbType_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                    iItem.Mode = cbType.SelectedIndex == 0 ? edbAlarmSenseMode.Descending : edbAlarmSenseMode.Ascending;		
            }

            #region update
            /// <summary>
            /// Each list is refreshed before its selection is set from the alarm, so the chosen
            /// indexes match the current items. isLoading keeps these programmatic selections from
            /// rewriting IVa, Ctrl or Mode.
            /// </summary>
            private static void _update(PseudoRecordDiscreteAlarm rec)
            {
                rec.isLoading = true;

                // Update combo box items and selections
                Populate.UpdateDiscreteInputs(rec.cbDiscreteInput);
                Populate.SetDiscreteInputIndex(rec.cbDiscreteInput, rec.iItem.IVa);
                Populate.UpdateDiscreteOutputs(rec.cbDiscreteOut);
                Populate.SetDiscreteOutSelection(rec.cbDiscreteOut, rec.iItem.Ctrl);
         
                // Update items
                rec.cbType.SelectedIndex = rec.iItem.Mode == edbAlarmSenseMode.Descending ? 0 : 1;
                rec.chLatch.Checked = rec.iItem.Latch;
                rec.tbMessage.Text = rec.iItem.Desc;
                
                rec.isLoading = false;
            }
            #endregion

            #region layout

            /// <summary>
            /// cbDiscreteInput is first filled by UpdateVariableList here, and _update later fills
            /// it again through UpdateDiscreteInputs. Latch and message carry PropertyInfo tags
            /// like the limit record.
            /// </summary>
            private static void _createFields(PseudoRecordDiscreteAlarm rec)
            {
                rec.isLoading = true;

                // DescreteInput 
                rec.cbDiscreteInput = new System.Windows.Forms.ComboBox();
                rec.cbDiscreteInput.FormattingEnabled = true;
                rec.cbDiscreteInput.Location = new System.Drawing.Point(763, 33);
                rec.cbDiscreteInput.Name = "cbDiscreteInput";
                rec.cbDiscreteInput.Size = new System.Drawing.Size(78, 21);
                Populate.UpdateVariableList(rec.cbDiscreteInput);
                rec.cbDiscreteInput.SelectedIndexChanged += new EventHandler(rec.cbDiscreteInput_SelectedIndexChanged);
                rec.addControl(rec.cbDiscreteInput);
                
                // DescreteOutput 
                rec.cbDiscreteOut = new System.Windows.Forms.ComboBox();
                rec.cbDiscreteOut.FormattingEnabled = true;
                rec.cbDiscreteOut.Location = new System.Drawing.Point(763, 33);
                rec.cbDiscreteOut.Name = "cbDiscreteOut";
                rec.cbDiscreteOut.Size = new System.Drawing.Size(78, 21);
                rec.cbDiscreteOut.SelectedIndexChanged += new EventHandler(rec.cbDiscreteOut_SelectedIndexChanged);
                rec.addControl(rec.cbDiscreteOut);
                
                // Type 
                rec.cbType = new System.Windows.Forms.ComboBox();
                rec.cbType.FormattingEnabled = true;
                rec.cbType.Location = new System.Drawing.Point(763, 33);
                rec.cbType.Name = "cbType";
                rec.cbType.Size = new System.Drawing.Size(78, 21);
                rec.cbType.Items.Add("Low");
                rec.cbType.Items.Add("High");
                rec.cbType.SelectedIndexChanged += new EventHandler(rec.cbType_SelectedIndexChanged);
                rec.addControl(rec.cbType);

                // Latch
                rec.chLatch = new System.Windows.Forms.CheckBox();
                rec.chLatch.Location = new System.Drawing.Point(688, 27);
                rec.chLatch.Name = "checkBox1";
                rec.chLatch.Size = new System.Drawing.Size(34, 18);
                rec.chLatch.TextAlign = ContentAlignment.MiddleCenter;
                rec.chLatch.UseVisualStyleBackColor = true;
                rec.chLatch.Tag = rec.iItem.GetType().GetProperty("Latch");
                rec.addControl(rec.chLatch);

                // MESSAGE
                rec.tbMessage = new System.Windows.Forms.TextBox();
                rec.tbMessage.Location = new System.Drawing.Point(563, 33);
                rec.tbMessage.Name = "tbMessage";
                rec.tbMessage.Size = new System.Drawing.Size(194, 20);
                rec.tbMessage.Tag = rec.iItem.GetType().GetProperty("Desc");
                rec.addTextBox(rec.tbMessage);

                rec.isLoading = false;
            }

            #endregion

            #region sort

            /// <summary>
            /// Columns follow the discrete header order: 0 Discrete Input, 1 Output, 2 Type, 3
            /// Latch, 4 Message. Column 0 compares ObjectName rather than the input combo. A null
            /// recY or an unknown column returns 0, and latch compares as 0 or 1.
            /// </summary>
            private static Int32 _compare(PseudoRecordDiscreteAlarm recX, PseudoRecordDiscreteAlarm recY, int columnIndex)
            {
                float x = 0f;
                float y = 0f;
                if (recY != null)
                {
                    switch (columnIndex)
                    {
                        // Match tablelayout events
                        case 0:
                            return string.Compare(recX.iItem.ObjectName, recY.iItem.ObjectName);
                        case 1:
                            x = recX.cbDiscreteOut.SelectedIndex;
                            y = recY.cbDiscreteOut.SelectedIndex;
                            break;
                        case 2:
                            x = recX.cbType.SelectedIndex;
                            y = recY.cbType.SelectedIndex;
                            break;
                        case 3:
                            x = recX.iItem.Latch ? 1 : 0;
                            y = recY.iItem.Latch ? 1 : 0;
                            break;
                        case 4:
                            return string.Compare(recX.iItem.Desc, recY.iItem.Desc);
                    }
                }
                if (x < y) return -1;
                else if (x > y) return 1;
                else return 0;
            }           
            #endregion
        }
        #endregion
    }
}
