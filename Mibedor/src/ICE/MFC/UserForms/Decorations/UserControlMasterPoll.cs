using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// User control that surfaces the modbus poll command in the application
    /// database.
    /// </summary>
    partial class UserControlMasterPoll : UserControl
    {
        #region ** implementation
        private bool canUpdate
        {
            get
            {
                // All edit handlers check this, so nothing is written without a record or during a
                // fill.
                return ((rPoll != null) && (!isLoading));
            }
        }

        IModbusRead rPoll = null;
        /// <summary>
        /// Starts true so that events raised by InitializeComponent and by the first fill in OnLoad
        /// do not write back into the record. The first call to _pushRegistersToListView clears it,
        /// and only then do the handlers act.
        /// </summary>
        bool isLoading = true;
        /// <summary>
        /// Set by name or data type edits. listView1_SelectedIndexChanged flushes it.
        /// </summary>
        bool isDirty = false;
        #endregion
        #region ** constructor/destructor
        /// <summary>
        /// Constructor for this instance.
        /// </summary>
        public UserControlMasterPoll()
        {
            InitializeComponent();
            // set up the enum lists
            dbComboBoxPollProtocol.SetEnumID(typeof(edbProtocolType), 0);
        }
        /// <summary>
        /// Alternative constructor to associate this instance with the specified
        /// <see cref="IModbusRead"/> record.
        /// </summary>
        /// <param name="rec">The required <see cref="IModbusRead"/> record.</param>
        public UserControlMasterPoll(IModbusRead rec)
        {
            InitializeComponent();
            // set up the enum lists
            dbComboBoxPollProtocol.SetEnumID(typeof(edbProtocolType), 0);
            // store the record
            rPoll = rec;
        }
        #endregion
        #region ** interface
        /// <summary>
        /// Handles the <see cref="UserControl.Load"/> event.
        /// </summary>
        /// <param name="e">The event data for this event.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The parameterless constructor leaves rPoll null, and then the control shows nothing.
            if (rPoll != null)
            {
                // only hybrid polls select a serial port
                if (rPoll is IModbusReadHybridX) _populatePorts();
                else panelPollPort.Visible = false;
                // set the language
                changeLanguage(this, rPoll.App);
                // Must run after _populatePorts, because the port selection inside searches the
                // combo items. With an empty list the port stays unselected.
                _poplatePollInfo();
                _populateEvents();
            }
        }
        /// <summary>
        /// Call this method when the database content changes.
        /// </summary>
        /// <param name="pIObj">The database object being updated.</param>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object means everything is refreshed.
            if ((pIObj == null) || (pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events))
            {
                try
                {
                    // _populateEvents does not set isLoading itself, so it is set here around the
                    // refill.
                    isLoading = true;
                    _populateEvents();
                }
                catch (Exception ex)
                {
                    postException(ex);
                }
                finally
                {
                    isLoading = false;
                }
            }
            // update the endpoint names
            if ((pIObj == null) || (pIObj.Section.SectionID == SectionCode.Setup_Serial_Port))
            {
                if ((rPoll != null) && (rPoll is IModbusReadHybridX))
                {
                    // Refilling clears the combo selection, so the stored PortID is searched
                    // again. If no port matches, nothing is selected.
                    _populatePorts();
                    int portID = ((IModbusReadHybridX)rPoll).PortID;
                    for (int i = 0; i < dbComboBoxPorts.Items.Count; i++)
                    {
                        IAcanthaIOSerialPort p = (dbComboBoxPorts.Items[i] as IAcanthaIOSerialPort);
                        if (p.Ordinal == portID)
                        {
                            dbComboBoxPorts.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Call this method to commit data in the form.
        /// </summary>
        public void OnContentCommit()
        {
            if (rPoll != null)
            {
                // commit changes
                if (rPoll is IModbusReadHybrid) ((IModbusReadHybrid)rPoll).ReverseRegisters = checkBoxRevReg.Checked;
                if (rPoll is IModbusReadHybridX)
                {
                    // With no port selected, PortID keeps its previous value.
                    if (dbComboBoxPorts.SelectedIndex >= 0)
                    {
                        IAcanthaIOSerialPort p = (dbComboBoxPorts.SelectedItem as IAcanthaIOSerialPort);
                        ((IModbusReadHybridX)rPoll).PortID = p.Ordinal;
                    }
                }
                // The address control is limited to 1–250, so the value always fits a byte.
                rPoll.Address = Convert.ToByte(numericUpDownPollAddress.Value);
                // commit the event list
                int index = 0;
                // Checked triggers fill rPoll.WaitFor from slot 0 in list order. The row position
                // is used as the event index, which holds because _populateEvents adds exactly one
                // row per monitored event, in order.
                for (int i = 0; i < listViewTriggers.Items.Count; i++)
                {
                    ListViewItem lvi = listViewTriggers.Items[i];
                    if (lvi.Checked)
                    {
                        rPoll.WaitFor[index].EventIndex = (byte)i;
                        // read the poll count from the item
                        try { rPoll.WaitFor[index].Secondary = byte.Parse(lvi.SubItems[0].Text); }
                        catch { rPoll.WaitFor[index].Secondary = 1; }
                        // Text that does not parse as a byte (such as "abc" or "300") has already
                        // become 1. This also raises "0" to 1, so every checked event keeps a poll
                        // count of at least 1.
                        if (rPoll.WaitFor[index].Secondary < 1) rPoll.WaitFor[index].Secondary = 1;
                        index++;
                        // Checked events beyond the number of WaitFor slots are dropped.
                        if (index >= rPoll.WaitFor.Length) break;
                    }
                }
                // finish up empty events
                for (; index < rPoll.WaitFor.Length; index++)
                {
                    // Unused slots get EventIndex 255 and count 0, so no stale trigger from an
                    // earlier commit survives.
                    rPoll.WaitFor[index].EventIndex = 255;
                    rPoll.WaitFor[index].Secondary = 0;
                }
            }
        }
        /// <summary>
        /// Call this method when the language changes.
        /// </summary>
        public void OnLanguageChange()
        {
            if (rPoll != null) changeLanguage(this, rPoll.App);
        }
        #endregion
        #region ** implementation
        /// <summary>
        /// Read the poll controller data and push it to the form.
        /// </summary>
        private void _poplatePollInfo()
        {
            // show option to serial hybrid registers (it is extended from hybrid register)
            if (rPoll is IModbusReadHybrid)
            {
                checkBoxRevReg.Visible = true;
                checkBoxRevReg.Checked = ((IModbusReadHybrid)rPoll).ReverseRegisters;
            }
            else checkBoxRevReg.Visible = false;
            // the serial ports are hybrid
            if (rPoll is IModbusReadHybridX)
            {
                // Stays -1 when the stored port is not offered, which clears the selection.
                int idx = -1;
                for (int i = 0; i < dbComboBoxPorts.Items.Count; i++)
                {
                    IAcanthaIOSerialPort p = (dbComboBoxPorts.Items[i] as IAcanthaIOSerialPort);
                    if (((IModbusReadHybridX)rPoll).PortID == p.Ordinal)
                    {
                        idx = i;
                        break;
                    }
                }
                dbComboBoxPorts.SelectedIndex = idx;
            }
            // poll name
            _setTextLength(textBoxPollName, rPoll, "Name");
            textBoxPollName.Text = rPoll.Name;
            // Mirrors the poll name into the parent's caption.
            if (Parent != null) Parent.Text = textBoxPollName.Text;
            // poll protocol
            dbComboBoxPollProtocol.SelectObject(rPoll.Protocol);
            // poll address
            try { numericUpDownPollAddress.Value = Convert.ToDecimal(rPoll.Address); }
            catch { numericUpDownPollAddress.Value = numericUpDownPollAddress.Minimum; }
            // the first register
            textBoxPollFirst.Text = rPoll.FirstRegister.ToString();
            // the register count
            try { numericUpDownPollCount.Value = Convert.ToDecimal(rPoll.CountRegisters); }
            catch { numericUpDownPollCount.Value = numericUpDownPollCount.Minimum; }
            // push the available register data
            _pushRegistersToListView();
        }
        /// <summary>
        /// Read the register aliases and populate the register listview.
        /// </summary>
        private void _pushRegistersToListView()
        {
            // Suppresses listView1_SelectedIndexChanged while Items.Clear empties the list. This
            // also clears isLoading on exit, even when a caller set it.
            isLoading = true;
            listView1.BeginUpdate();
            listView1.Items.Clear();
            if (rPoll != null)
            {
                for (int i = 0; i < rPoll.Array.Count; i++)
                    addRegisterInfoToListView(rPoll.Array[i]);
            }
            listView1.EndUpdate();
            isLoading = false;
            // reset the display
            _populateRegisterInfo(null);
        }
        /// <summary>
        /// Populate the list of available serial ports.
        /// </summary>
        private void _populatePorts()
        {
            dbComboBoxPorts.BeginUpdate();
            dbComboBoxPorts.Items.Clear();
            // Only ports whose usage is Application are offered below.
            IAcanthaIOSerialPorts iSerial = (rPoll.App[SectionCode.Setup_Serial_Port] as IAcanthaIOSerialPorts);
            int count = iSerial.Array.Count;
            for (int i = 0; i < count; i++)
            {
                IAcanthaIOSerialPort p = (iSerial.Array[i] as IAcanthaIOSerialPort);
                if (p.PortUsage == edbPortUsage.Application) dbComboBoxPorts.Items.Add(p);
            }
            dbComboBoxPorts.EndUpdate();
        }
        /// <summary>
        /// Read available events and list them for activation for the modbus poll
        /// commands.
        /// </summary>
        private void _populateEvents()
        {
            // Column titles are relocalized on every fill.
            listViewTriggers.Columns[0].Text = Language.Name(518);
            listViewTriggers.Columns[1].Text = Language.Name(185);
            listViewTriggers.BeginUpdate();
            listViewTriggers.Items.Clear();
            if (rPoll != null)
            {
                IMonitoredEvents iMonit = (rPoll.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents);
                for (int i = 0; i < iMonit.Array.Count; i++)
                {
                    // Each row starts unchecked with a count of "0". The row index equals the
                    // monitored event index, and OnContentCommit relies on that.
                    ListViewItem li = listViewTriggers.Items.Add("0");
                    li.SubItems.Add(iMonit.Array[i].ToString());
                    for (int j = 0; j < rPoll.WaitFor.Length; j++)
                    {
                        // If several WaitFor slots name the same event, the last slot's count is
                        // the one shown.
                        if (rPoll.WaitFor[j].EventIndex == i)
                        {
                            li.SubItems[0].Text = rPoll.WaitFor[j].Secondary.ToString();
                            li.Checked = true;
                        }
                    }
                }
            }
            listViewTriggers.EndUpdate();
        }
        /// <summary>
        /// Show the extended register information on the edit panel of the form.
        /// </summary>
        /// <param name="list">The list of selected <see cref="IRegisterAlias"/>
        /// records.</param>
        private void _populateRegisterInfo(List<IRegisterAlias> list)
        {
            // isLoading stays true while fields are filled, so setting the name text or the type
            // selection does not write back.
            try
            {
                isLoading = true;
                // is it empty?
                if ((list == null) || (list.Count == 0))
                {
                    labelRegTitle.Enabled = false;
                    labelRegTitle.Text = null;
                    dbLabelRegName.Enabled = false;
                    textBoxRegName.Enabled = false;
                    textBoxRegName.Text = null;
                    dbLabelRegDataType.Visible = false;
                    comboBoxRegDataType.Visible = false;
                }
                else
                {
                    // if more than one, clear the first field
                    if (list.Count == 1)
                    {
                        // Only a single register can be renamed. With several selected, the name
                        // field is cleared and disabled, while the data type still applies to all.
                        labelRegTitle.Text = list[0].ObjectName;
                        labelRegTitle.Enabled = true;
                        dbLabelRegName.Enabled = true;
                        _setTextLength(textBoxRegName, list[0], "Name");
                        string s = list[0].Name;
                        // A name whose first character is 0xFFFF is shown as empty.
                        if ((s.Length > 0) && (s[0] == 0xffff)) textBoxRegName.Text = string.Empty;
                        else textBoxRegName.Text = s;
                        textBoxRegName.Enabled = true;
                    }
                    else
                    {
                        labelRegTitle.Text = null;
                        labelRegTitle.Enabled = false;
                        dbLabelRegName.Enabled = false;
                        textBoxRegName.Text = null;
                        textBoxRegName.Enabled = false;
                    }
                    // check for data options
                    string[] strOptions = list[0].DataOptions;
                    // The type picker appears only when the first selected register offers more
                    // than one option. Its options are used for the whole selection.
                    if ((strOptions != null) && (strOptions.Length > 1))
                    {
                        dbLabelRegDataType.Visible = true;
                        comboBoxRegDataType.BeginUpdate();
                        comboBoxRegDataType.Items.Clear();
                        comboBoxRegDataType.Items.AddRange(strOptions);
                        comboBoxRegDataType.EndUpdate();
                        comboBoxRegDataType.Visible = true;
                        int idx = comboBoxRegDataType.FindString(Language.EnumGetValue(typeof(edbDataTypeCode),
                            list[0].RegisterDataType, list[0].Section.App));
                        // If the current type's localized name is not among the options, the first
                        // option is selected.
                        comboBoxRegDataType.SelectedIndex = ((idx < 0) ? 0 : idx);
                    }
                    else
                    {
                        dbLabelRegDataType.Visible = false;
                        comboBoxRegDataType.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                postException(ex);
            }
            finally
            {
                isLoading = false;
            }
        }
        /// <summary>
        /// Refresh the text on the register aliases.
        /// </summary>
        private void _refreshRegListText()
        {
            if (canUpdate)
            {
                // Min guards against the list and the array briefly differing in length.
                int i = Math.Min(rPoll.Array.Count, listView1.Items.Count);
                for (int j = 0; j < i; j++) _refreshRegText(j);
            }
        }
        /// <summary>
        /// Refresh the text at the specified list view index.
        /// </summary>
        /// <param name="listViewIndex">The required index in the list view control.</param>
        private void _refreshRegText(int listViewIndex)
        {
            // The list index is assumed to equal the index in rPoll.Array.
            _refreshRegText(listView1.Items[listViewIndex], rPoll.Array[listViewIndex]);
        }
        /// <summary>
        /// Refresh the text on the specifie list view item.
        /// </summary>
        /// <param name="lvi">The listview item for which text is required.</param>
        /// <param name="regAlias">The register alias to use as the source of text.</param>
        private void _refreshRegText(ListViewItem lvi, IRegisterAlias regAlias)
        {
            lvi.SubItems[0].Text = regAlias.Alias.ToString();
            lvi.SubItems[1].Text = _getRegisterName(regAlias);
            lvi.SubItems[2].Text = regAlias.RegisterDataType.ToString();
        }
        /// <summary>
        /// Handler for the <see cref="ListView.SelectedIndexChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (canUpdate)
            {
                _populateRegisterInfo(_getSelectedItems());
                // Name and data type edits are kept pending and are flushed to the section only
                // when the selection moves. isDirty is reset either way.
                if (isDirty) rPoll.Section.Update();
                isDirty = false;
            }
        }
        /// <summary>
        /// Handler for the <see cref="Control.TextChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void textBoxPollName_TextChanged(object sender, EventArgs e)
        {
            if (canUpdate)
            {
                // the second label
                if (Parent != null) Parent.Text = textBoxPollName.Text;
                // change the record itself
                if (rPoll != null)
                {
                    // Renames are written per keystroke. This handler closes with CancelUpdates,
                    // unlike EndUpdate(rPoll) in the count and protocol handlers.
                    rPoll.App.BeginUpdate();
                    rPoll.Name = textBoxPollName.Text;
                    rPoll.App.CancelUpdates();
                }
            }
        }
        /// <summary>
        /// Handler for the <see cref="NumericUpDown.ValueChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void numericUpDownPollCount_ValueChanged(object sender, EventArgs e)
        {
            if (canUpdate)
            {
                // Maximum is not set in the designer, so the NumericUpDown default of 100 applies.
                // The count therefore ranges from 1 to 100.
                ushort cnt = Convert.ToUInt16(numericUpDownPollCount.Value);
                if (rPoll.CountRegisters != cnt)
                {
                    rPoll.App.BeginUpdate();
                    rPoll.CountRegisters = cnt;
                    // The list is rebuilt so its rows follow rPoll.Array after the count change.
                    _pushRegistersToListView();
                    rPoll.App.EndUpdate(rPoll);
                }
            }
        }
        /// <summary>
        /// Handler for the <see cref="Control.KeyDown"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void textBoxPollFirst_KeyDown(object sender, KeyEventArgs e)
        {
            // The first register is committed on Enter or when focus leaves, never per keystroke.
            if (e.KeyCode == Keys.Return) _procFirstRegister();
        }
        /// <summary>
        /// Handler for the <see cref="Control.Leave"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void textBoxPollFirst_Leave(object sender, EventArgs e)
        {
            _procFirstRegister();
        }
        /// <summary>
        /// Change the first register to the register specified by the first
        /// register textbox.
        /// </summary>
        private void _procFirstRegister()
        {
            if (canUpdate)
            {
                try
                {
                    // ushort.Parse throws on empty text, non-digits or values above 65535 (for
                    // example "70000"). The exception is posted, the record is left unchanged and
                    // the box keeps the typed text.
                    ushort first = ushort.Parse(textBoxPollFirst.Text);
                    if (first != rPoll.FirstRegister)
                    {
                        rPoll.FirstRegister = first;
                        // Only the row texts are refreshed, because aliases can change with the
                        // first register while the row count stays the same.
                        _refreshRegListText();
                    }
                }
                catch (Exception ex) { Program.PostException(ex, true); }
            }
        }
        /// <summary>
        /// Handler for the <see cref="ComboBox.SelectedIndexChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void dbComboBoxPollProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (canUpdate)
            {
                edbProtocolType newV = (edbProtocolType)dbComboBoxPollProtocol.GetSelectedObject();
                if (rPoll.Protocol != newV)
                {
                    rPoll.App.BeginUpdate();
                    rPoll.Protocol = newV;
                    // After a protocol change, every field is read again from the record.
                    _poplatePollInfo();
                    rPoll.App.EndUpdate(rPoll);
                }
            }
        }
        /// <summary>
        /// Handler for the <see cref="Control.KeyDown"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void textBoxRegName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves the selection to the next register for quick naming. On the last row
                // the selection stays put.
                e.SuppressKeyPress = true;
                if (listView1.SelectedIndices.Count == 1)
                {
                    int idx = listView1.SelectedIndices[0];
                    if (idx < (listView1.Items.Count - 1))
                    {
                        try
                        {
                            // Deselect before selecting so exactly one row stays selected, which
                            // the name handlers require.
                            listView1.Items[idx].Selected = false;
                            listView1.Items[idx + 1].Selected = true;
                        }
                        catch (Exception ex) { Program.PostException(ex, true); }
                        // Focus returns to the name box so typing continues on the new row.
                        textBoxRegName.Select();
                    }
                }
            }
        }
        /// <summary>
        /// Handler for the <see cref="Control.TextChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void textBoxRegName_TextChanged(object sender, EventArgs e)
        {
            if (canUpdate)
            {
                if (listView1.SelectedIndices.Count == 1)
                {
                    int idx = listView1.SelectedIndices[0];
                    IRegisterAlias regAlias = rPoll.Array[idx];
                    if (regAlias.ObjectName != textBoxRegName.Text)
                    {
                        regAlias.App.BeginUpdate();
                        regAlias.Name = textBoxRegName.Text;
                        regAlias.App.CancelUpdates();
                        // this affects right side
                        labelRegTitle.Text = regAlias.ObjectName;
                        _refreshRegText(listView1.Items[idx], regAlias);
                        // The rename is saved to the section on the next selection change.
                        isDirty = true;
                    }
                }
            }
        }
        /// <summary>
        /// Handler for the <see cref="ComboBox.SelectedIndexChanged"/> event.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data for this event.</param>
        private void comboBoxRegDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // filter out changes that don't affect the actual record
            if (canUpdate && comboBoxRegDataType.Visible)
            {
                // The chosen type is applied to every selected register, not only the first.
                if (listView1.SelectedIndices.Count > 0)
                {
                    rPoll.App.BeginUpdate();
                    try
                    {
                        // Keeps the rebuild in _pushRegistersToListView from re-entering the
                        // handlers.
                        isLoading = true;
                        bool hasValues = false;
                        // The localized combo text is mapped back to the enum value.
                        edbDataTypeCode currentType = (edbDataTypeCode)Language.EnumStringToObject(typeof(edbDataTypeCode),
                            comboBoxRegDataType.Text, rPoll.App);
                        for (int i = 0; i < listView1.SelectedIndices.Count; i++)
                        {
                            int idx = listView1.SelectedIndices[i];
                            IRegisterAlias regAlias = rPoll.Array[idx];
                            if (currentType != regAlias.RegisterDataType)
                            {
                                regAlias.RegisterDataType = currentType;
                                hasValues = true;
                            }
                        }
                        if (hasValues)
                        {
                            isDirty = true;
                            // Rebuilding the list clears the selection and resets the edit panel,
                            // so after a type change no register stays selected.
                            _pushRegistersToListView();
                        }
                    }
                    catch (Exception ex) { postException(ex); }
                    finally
                    {
                        isLoading = false;
                        // Inside finally, so the update opened above is closed even when an
                        // exception is posted.
                        rPoll.App.EndUpdate(rPoll);
                    }
                }
            }
        }
        /// <summary>
        /// Return the highlighted registers.
        /// </summary>
        /// <returns>The list of highlighted registers.</returns>
        private List<IRegisterAlias> _getSelectedItems()
        {
            if ((rPoll != null) && (listView1.SelectedIndices.Count > 0))
            {
                List<IRegisterAlias> aList = new List<IRegisterAlias>();
                for (int i = 0; i < listView1.SelectedIndices.Count; i++)
                    if (listView1.SelectedIndices[i] < rPoll.Array.Count)
                        aList.Add(rPoll.Array[listView1.SelectedIndices[i]]);
                return ((aList.Count > 0) ? aList : null);
            }
            else return null;
        }
        /// <summary>
        /// Post the specified exception.
        /// </summary>
        /// <param name="ex">The exception that will be posted.</param>
        private void postException(Exception ex)
        {
            if (ex != null)
            {
                // Errors are shown in the register panel instead of being rethrown.
                labelErrorText.Text = ex.Message + "\n" + ex.StackTrace;
            }
        }
        /// <summary>
        /// Add the information from the specified alias to the register info list view.
        /// </summary>
        /// <param name="regAlias">The alias with the required information.</param>
        private void addRegisterInfoToListView(IRegisterAlias regAlias)
        {
            try
            {
                ListViewItem lvi = new ListViewItem(regAlias.Alias.ToString());
                lvi.SubItems.Add(_getRegisterName(regAlias));
                lvi.SubItems.Add(regAlias.RegisterDataType.ToString());
                listView1.Items.Add(lvi);
            }
            catch (Exception ex) { postException(ex); }
        }
        /// <summary>
        /// Return the name of the specified register alias.
        /// </summary>
        /// <param name="regAlias">The required register alias.</param>
        /// <returns>The name of the specified register alias.</returns>
        private static string _getRegisterName(IRegisterAlias regAlias)
        {
            string s = regAlias.Name;
            // An empty or null name falls back to the alias text.
            return (string.IsNullOrEmpty(s) ? regAlias.Alias.ToString() : s);
        }
        /// <summary>
        /// Change the language for the specified control.
        /// </summary>
        /// <param name="parent">The parent control for the tree.</param>
        /// <param name="iApp">The application used to retrieve object values.</param>
        private static void changeLanguage(Control parent, IDeviceApplication iApp)
        {
            // The interface is matched by name through a recursive walk of all child controls.
            if (parent.GetType().GetInterface(typeof(IObjectDatabaseCompliant).Name) != null) ((IObjectDatabaseCompliant)parent).OnLanguageChange(iApp);
            foreach (Control c in parent.Controls)
                changeLanguage(c, iApp);
        }
        /// <summary>
        /// Set the text length limit on the specified TextBox based on the specified
        /// property.
        /// </summary>
        /// <param name="tb">The TextBox control for limiting text.</param>
        /// <param name="obj">The object with the property.</param>
        /// <param name="propertyName">The name of the property.</param>
        private static void _setTextLength(TextBox tb, object obj, string propertyName)
        {
            // Only public properties are searched. Without a StringLengthAttribute, the designer's
            // MaxLength of 16 stays in force.
            System.Reflection.PropertyInfo[] pi = obj.GetType().GetProperties();
            for (int i = 0; i < pi.Length; i++)
            {
                if (pi[i].Name == propertyName)
                {
                    object[] attributes = pi[i].GetCustomAttributes(typeof(StringLengthAttribute), false);
                    if (attributes.Length > 0) tb.MaxLength = ((StringLengthAttribute)attributes[0]).MaxCharacters;
                    break;
                }
            }
        }
        #endregion
    }
}
