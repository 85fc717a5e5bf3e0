/*
 * Presents and edits analyzer setup held in the device model reached through dg.IApp: the unit
 * identity, the customer name and description, the auxiliary sequence trigger and two stream
 * sequences. Each sequence is stored as comma-separated 1-based stream numbers in the application
 * section, while the page works with 0-based stream indices, and getCnvrtStreamSeqList and
 * convertStrmSeqListToString convert between the two forms. OnLoad builds one pseudo record per
 * stored entry and places it in its table. After that, Add, Delete and each row's combo rewrite
 * the stored text so that table rows, record lists and text stay aligned. Name and description go
 * to the device through WriteCustomerInfo, with the reply handled by _onReceiveData, and outside
 * OnLoad the trigger combo writes its event generator into the parameters as soon as its selection
 * changes.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.Devices;
using System.Text;
using System;
using System.Collections.Generic;
using Mibedor.Devices.Communications;
using Hardware = Mibedor.Devices.Hardware;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Analyzer setup page. Shows the unit, edits the analyzer name and description on the device,
    /// picks the auxiliary mode trigger input and edits the standard and auxiliary stream sequences
    /// of up to ten entries each.
    /// </summary>
    internal class UserControlSystem : GCUserControl
    {
        /// <summary>
        /// True while OnLoad fills the controls, so the trigger handler and the row handlers do not
        /// write back the values being displayed.
        /// </summary>
        bool isLoading = false;

        /// <summary>
        /// Read under the same section code that the other methods fetch on each call. The "as"
        /// cast leaves it null when that section is not an IParametersHybridGC.
        /// </summary>
        IParametersHybridGC iSecPriSeq;

        /// <summary>
        /// One record per table row, in table order. Record i sits in table row i + 1 and matches
        /// entry i of the sequence text, so all three must change together.
        /// </summary>
        System.Collections.Generic.List<IGCPseudoRecord> pList_Stand = new System.Collections.Generic.List<IGCPseudoRecord>();
        /// <summary>
        /// Auxiliary counterpart of pList_Stand, kept to at most ten records by the auxiliary Add
        /// handler.
        /// </summary>
        System.Collections.Generic.List<IGCPseudoRecord> pList_Aux = new System.Collections.Generic.List<IGCPseudoRecord>();

        /// <summary>
        /// Set when a row's stream combo is clicked and cleared after a row is deleted. Delete
        /// removes this row when it is set.
        /// </summary>
        ComboBox selectedCb_StandStrm = null;
        /// <summary>
        /// Auxiliary counterpart of selectedCb_StandStrm, set by PseudoRecordAuxStream's click
        /// handler and read by the auxiliary Delete.
        /// </summary>
        ComboBox selectedCb_AuxStrm = null;

        private Label label6;
        /// <summary>
        /// Read-only. When the port is online it shows the serial number and application revision.
        /// </summary>
        private TextBox textBoxUnit;
        /// <summary>
        /// InitializeComponent limits the name to 50 characters and the description to 100.
        /// </summary>
        private TextBox textBoxName;
        private Label label3;
        private TextBox textBoxDesc;
        private Label label4;
        private Label label5;
        /// <summary>
        /// Its selection is written to the parameters on each user change, and DoCommit reads it
        /// again.
        /// </summary>
        private ComboBox comboBox_AuxModeTrigg;
        private Button button_StandStmSeq_Add;
        private Button button_StandStmSeq_Delete;
        private Button button_AuxStmSeq_Add;
        private Button button_AuxStmSeq_Delete;
        /// <summary>
        /// Row 0 holds the "#" and stream headers placed by InitializeComponent, so records occupy
        /// rows from 1 down.
        /// </summary>
        private CustomLayoutTbl customLayoutTbl_StndStrmSeq;
        private Label label11;
        private Label label10;
        /// <summary>
        /// Laid out like the standard table, with its own headers in row 0.
        /// </summary>
        private CustomLayoutTbl customLayoutTbl_AuxStrmSeq;
        private Label label12;
        private Label label7;
        private Label label8;
        private Panel panel1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stream sequence type
        /// </summary>
        private enum LocalStreamType
        {
            /// <summary>
            /// Standard Stream
            /// </summary>
            StandardStream,
            /// <summary>
            /// Auxilary Stream
            /// </summary>
            AuxilaryStream
        }

        /// <summary>
        /// Parameterless constructor. No device sections are fetched and no handlers are wired.
        /// </summary>
        public UserControlSystem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls, caches the application section and wires the handlers that
        /// InitializeComponent does not wire: trigger, text box clicks, key press and key up, and
        /// the button hover effects.
        /// </summary>
        public UserControlSystem(Desktop.MainFormGC pForm) : base(pForm)
        {
            InitializeComponent();

            // Add and Delete write the sequence text through this cached reference. Other methods
            // fetch the section again on each call.
            iSecPriSeq = dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;

            // This handler writes to the parameters at once. OnLoad sets isLoading so that its
            // initial selection is not written back.
            comboBox_AuxModeTrigg.SelectedIndexChanged += comboBox_AuxModeTrigg_OnSelectedIndexChanged;
            comboBox_AuxModeTrigg.MouseWheel += Populate.Control_MouseWheel;

            // Both boxes share the same key handlers. A key release in either one sends name and
            // description together.
            textBoxDesc.KeyPress += new KeyPressEventHandler(textBoxNameDesc_KeyPress);
            textBoxDesc.Click += Populate.SelectContent_OnClick;

            textBoxName.KeyPress += new KeyPressEventHandler(textBoxNameDesc_KeyPress);
            textBoxName.Click += Populate.SelectContent_OnClick;

            textBoxName.KeyUp += new KeyEventHandler(TextBoxName_KeyUp);
            textBoxDesc.KeyUp += new KeyEventHandler(TextBoxName_KeyUp);

            Populate.Button_HookUpHoverEffect(button_StandStmSeq_Add);
            Populate.Button_HookUpHoverEffect(button_StandStmSeq_Delete);
            Populate.Button_HookUpHoverEffect(button_AuxStmSeq_Add);
            Populate.Button_HookUpHoverEffect(button_AuxStmSeq_Delete);
        }


        /// <summary>
        /// Finds the aux mode in current model and set the selected index of aux mode 
        /// </summary>
        private void updateAuxModeDisplay()
        {
            // Stays false when no monitored event is DIPersistent. The combo then drops to item 0,
            // the no-trigger choice.
            bool foundAux = false;

            // Takes the first DIPersistent event in array order. Its IndexOf is the discrete input
            // number, shown one item lower in the combo.
            IMonitoredEvents iMonEvents = dg.IApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            for (int i = 0; i < iMonEvents.Array.Count; i++)
            {
                if (iMonEvents.Array[i].Event == DeviceEvents.edbClassification.DIPersistent)
                {
                    foundAux = true;
                    // Example: a DIPersistent event with IndexOf 2 selects combo item 3.
                    comboBox_AuxModeTrigg.SelectedIndex = iMonEvents.Array[i].IndexOf + 1;
                    break;
                }
            }

            if (!foundAux)
                comboBox_AuxModeTrigg.SelectedIndex = 0;
        }


        /// <summary>
        /// Gets the stream sequence in the form of converted stream list
        /// </summary>
        /// <param name="streamType">Stream sequence type</param>
        /// <returns> Stream sequence</returns>
        private System.Collections.Generic.List<int> getCnvrtStreamSeqList(LocalStreamType streamType)
        {
            // Reads the stored text again on every call, so the result reflects each earlier write
            // by Add, Delete or a row combo.
            IParametersHybridGC applicationPar = dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;
            System.Collections.Generic.List<int> cnvrtSeqList = new List<int>();
            string seqText = string.Empty;
            if (streamType == LocalStreamType.StandardStream)
            {
                seqText = applicationPar.StdAnalysisSequenceText;
            }
            else
            {
                seqText = applicationPar.AuxAnalysisSequenceText;
            }

            // Example: "3,1,2" splits into three parts and gives [2, 0, 1]. Parts that
            // int.TryParse rejects are dropped silently, so the list can hold fewer entries than
            // the text has parts. Surrounding spaces on a part are accepted.
            string[] stringSequesnce = seqText.Split(',');
            for (int ctrl = 0; ctrl < stringSequesnce.Length; ctrl++)
            {
                string seqNumber = stringSequesnce[ctrl];
                int convNumber;
                bool isConv = int.TryParse(seqNumber, out convNumber);
                if (isConv)
                {
                    // Stored numbers are 1-based and the returned list holds 0-based stream
                    // indices, so a stored 1 becomes index 0.
                    int actSeqNumber = convNumber - 1;
                    cnvrtSeqList.Add(actSeqNumber);
                }
            }
            return cnvrtSeqList;
        }

        /// <summary>
        /// Converts the stream sequence list to string
        /// </summary>
        private string convertStrmSeqListToString(System.Collections.Generic.List<int> streamIndexList)
        {
            // Starts as null, so an empty list returns null rather than text. Delete can then
            // store that null as the sequence text.
            string newStreamSequence = null;
            for (int X = 0; X < streamIndexList.Count; X++)
            {
                // Every entry except the last gets a trailing comma. Example: [2, 0, 1] becomes
                // "3,1,2".
                if (X != streamIndexList.Count - 1)
                {
                    // The first concatenation treats the null start as empty, so null + "3," gives
                    // "3,".
                    newStreamSequence = newStreamSequence + (streamIndexList[X] + 1).ToString() + ",";
                }
                else
                {
                    newStreamSequence += (streamIndexList[X] + 1).ToString();
                }
            }
            return newStreamSequence;

        }

        /// <summary>
        /// Builds both tables from the stored sequences first, then fills the device fields
        /// according to the port state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Suppresses the trigger handler while SelectedIndex is set below.
            isLoading = true;

            // base.OnLoad runs with isLoading already set, so any handler of this page that it
            // triggers sees the flag.
            base.OnLoad(e);
            IParametersHybridGC applicationPar = dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;
            IProductStreams pStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

            // Each number in the text must name an existing stream, 1 to the stream count, because
            // it indexes pStreams.Array directly.
            System.Collections.Generic.List<int> cnvStrmSeqList = getCnvrtStreamSeqList(LocalStreamType.StandardStream);

            // A sequence is shown only when it has 1 to 10 entries, matching the ten-row cap on
            // Add. A longer stored sequence leaves its table empty.
            if (cnvStrmSeqList.Count > 0 && cnvStrmSeqList.Count <= 10)
            {
                float progressVal = 0.0F;

                dg.ProgressMax = pList_Stand.Count;
                for (int index = 0; index < cnvStrmSeqList.Count; index++)
                {
                    int strmIndex = cnvStrmSeqList[index];
                    PseudoRecordStandStream pRec = new PseudoRecordStandStream(this, pStreams.Array[strmIndex]);
                    pList_Stand.Add(pRec);
                    // The running progress value is carried through the loop and handed on to
                    // updateTable at the end.
                    progressVal = dg.ProgressUpdate(progressVal);
                }

                // Records are added in sequence order, so each table row is filled in the order of
                // the stored text.
                updateTable(pList_Stand, customLayoutTbl_StndStrmSeq, progressVal);
            }

           // Same steps for the auxiliary sequence, into pList_Aux and the auxiliary table,
           // sharing the pStreams fetched above.
           List<int> cnvAuxStrmSeqList= getCnvrtStreamSeqList(LocalStreamType.AuxilaryStream);
            if (cnvAuxStrmSeqList.Count > 0 && cnvAuxStrmSeqList.Count <= 10)
            {
                float progressVal1 = 0.0F;

                dg.ProgressMax = pList_Aux.Count;
                for (int index = 0; index < cnvAuxStrmSeqList.Count; index++)
                {
                    int strmIndex = cnvAuxStrmSeqList[index];
                    PseudoRecordAuxStream pRec = new PseudoRecordAuxStream(this, pStreams.Array[strmIndex]);
                    pList_Aux.Add(pRec);
                    progressVal1 = dg.ProgressUpdate(progressVal1);
                }

                updateTable(pList_Aux, customLayoutTbl_AuxStrmSeq, progressVal1);
            }

            // Offline, the unit, name and description are not read. The name, description and
            // trigger stay disabled, so nothing is written to the device.
            if (CommAPI.PortIsOnline)
            {
                // Example: serial number 1234 and revision 2.1 show as "SN:1234, [2.1]".
                textBoxUnit.Text = string.Format("SN:{0}, [{1}]", dg.IApp.CustomerData.SerialNumber, dg.IApp.DiscoveryInfo.ApplicationRevision);

                textBoxName.Text = dg.IApp.CustomerData.Name;
                textBoxDesc.Text = dg.IApp.CustomerData.Desc;

                comboBox_AuxModeTrigg.Enabled = true;
                // Runs before updateAuxModeDisplay, which selects an item of this combo by index.
                Populate.UpdateDiscreteInputsCb(comboBox_AuxModeTrigg);
                updateAuxModeDisplay();
            }
            else
            {
                textBoxUnit.Visible = false;
                textBoxUnit.Text = "Offline Edit";
                textBoxName.Enabled = false;
                textBoxDesc.Enabled = false;
                comboBox_AuxModeTrigg.Enabled = false;
            }

            // Cleared last, so the trigger and row handlers react to user changes only after every
            // control holds its loaded value.
            isLoading = false;
        }



        /// <summary>
        /// Repeats the clearing the trigger handler does for a selection of 0 or none. A trigger
        /// left unselected is then cleared on commit even when the handler never ran, as during
        /// load.
        /// </summary>
        public override bool DoCommit()
        {
            base.DoCommit();

            IParametersHybridGC applicationPar = dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;

            int inx = applicationPar.AuxAnalysisSequenceEventID.EventIndex;

            // Example: SelectedIndex -1 (nothing chosen) or 0 both set event index 255 and drop
            // the generator. Any higher index keeps what the trigger handler wrote.
            if (comboBox_AuxModeTrigg.SelectedIndex <= 0)
            {
                applicationPar.AuxAnalysisSequenceEventID.EventIndex = 255;
                applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator = null;
            }

            // Returns true whatever base.DoCommit returned.
            return true;
        }

        /// <summary>
        /// Each record rebuilds its combo from the current stream list and reselects its stream.
        /// </summary>
        public override void DoUpdate(IDeviceObject iObj)
        {
            base.DoUpdate(iObj);

            // Each record keeps its own stream reference, so the rebuild reselects that stream by
            // its Ordinal without reading the sequence text.
            for (int index = 0; index < pList_Stand.Count; index++)
            {
                pList_Stand[index].Update();
            }

            for (int index = 0; index < pList_Aux.Count; index++)
            {
                pList_Aux[index].Update();
            }
        }

        /// <summary>
        /// Writes the trigger choice straight to the parameters. A valid input gets a new
        /// DIPersistent generator for that input in the Off state. Any other choice clears the
        /// generator.
        /// </summary>
        private void comboBox_AuxModeTrigg_OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped while OnLoad runs, so the selection made by updateAuxModeDisplay is not
            // written back as a new generator.
            if (!isLoading)
            {
                IParametersHybridGC applicationPar = dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;
                // The discrete inputs section is read only to check that the chosen input exists
                // before a generator points at it.
                IDiscreteIns iDI = dg.IApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;

                // Item 0 or no selection means no trigger. Event index 255 and a null generator
                // are the values this page writes for that case.
                if (comboBox_AuxModeTrigg.SelectedIndex <= 0)
                {
                    applicationPar.AuxAnalysisSequenceEventID.EventIndex = 255;
                    applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator = null;
                }
                else
                {
                    // Combo item n + 1 stands for discrete input n.
                    int index = comboBox_AuxModeTrigg.SelectedIndex - 1;
                    // Example: combo item 3 gives index 2. It goes ahead only when the input count
                    // is at least 2 and the input object is present. Otherwise the generator is
                    // dropped and the combo returns to item 0.
                    if (index != -1 && iDI.DiscreteInputs.Count >= index)
                    {
                        if (iDI.DiscreteInputs.Children[index] != null)
                        {
                            if (applicationPar.AuxAnalysisSequenceEventID != null)
                            {
                                // A new generator is created and tagged DIPersistent. Its
                                // MorphedObject is then read as a WrapperDI to set the input
                                // number and the state.
                                applicationPar.AuxAnalysisSequenceEventID.CreateNewGenerator().Event = DeviceEvents.edbClassification.DIPersistent;
                                DeviceEvents.WrapperDI iFlag = applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator.MorphedObject as DeviceEvents.WrapperDI;
                                // The input number is stored as a byte.
                                iFlag.index = (byte)index;
                                iFlag.State = edbDiscreteState.Off;

                                comboBox_AuxModeTrigg.SelectedIndex = index + 1;
                            }
                            else
                            {
                                // Only the generator is cleared here. The event index is set to
                                // 255 by the pass that follows the reset to item 0.
                                applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator = null;
                                // Resetting to item 0 raises this event again, and that pass
                                // writes the no-trigger values.
                                comboBox_AuxModeTrigg.SelectedIndex = 0;
                            }
                        }
                        else
                        {
                            applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator = null;
                            comboBox_AuxModeTrigg.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        applicationPar.AuxAnalysisSequenceEventID.EventFlagGenerator = null;
                        comboBox_AuxModeTrigg.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Angle brackets cannot be typed into the name or description.
        /// </summary>
        private void textBoxNameDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '<' || e.KeyChar == '>')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sends name and description to the device on every key release in either box, and only
        /// while the port is online. The reply goes to _onReceiveData.
        /// </summary>
        private void TextBoxName_KeyUp(object sender, KeyEventArgs e)
        {
            if (CommAPI.PortIsOnline)
            {
                string rs = Hardware.Customer.CreateCustomerInfo(textBoxName.Text, textBoxDesc.Text);
                dg.IApp.WriteCustomerInfo(rs, new CommOnReceiveData(_onReceiveData));
            }
        }

        private void textBoxNameDesc_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textBoxNameDesc_OnLeave(object sender, EventArgs e)
        {
            if (CommAPI.PortIsOnline)
            {
                string rs = Hardware.Customer.CreateCustomerInfo(textBoxName.Text, textBoxDesc.Text);
                dg.IApp.WriteCustomerInfo(rs, new CommOnReceiveData(_onReceiveData));
            }
        }

        private void textBoxSequence_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
            }
        }

        /// <summary>
        /// Appends a row holding the first stream, up to ten rows and only if a stream exists. The
        /// stored text gets the same stream added at its end.
        /// </summary>
        private void button_StandStmSeq_Add_Click(object sender, EventArgs e)
        {
            // A new row starts at the first stream in the array. The user picks the real stream
            // afterwards in the row's combo.
            IProductStreams pStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            // The cap counts records, not stored entries, so the record list and the text must
            // hold the same number of entries.
            if (pStreams.Array.Count > 0 && pList_Stand.Count < 10)
            {
                // The record is added before the text is rewritten, and both describe the same new
                // last entry.
                addRecord(new PseudoRecordStandStream(this, pStreams.Array[0]), pList_Stand, customLayoutTbl_StndStrmSeq);

                List<int> cnvStreamList = getCnvrtStreamSeqList(LocalStreamType.StandardStream);
                // The Ordinal is appended as a 0-based index, and convertStrmSeqListToString adds
                // 1. Example: "2,3" with a first stream of Ordinal 0 becomes "2,3,1".
                cnvStreamList.Add(pStreams.Array[0].Ordinal);
                string newStrmSequence = convertStrmSeqListToString(cnvStreamList);
                iSecPriSeq.StdAnalysisSequenceText = newStrmSequence;
            }
        }

        /// <summary>
        /// Removes the clicked row if one was selected. Otherwise it removes the row at RowCount -
        /// 2, only while RowCount is above 2.
        /// </summary>
        private void button_StandStmSeq_Delete_Click(object sender, EventArgs e)
        {
            // Cell of the last clicked standard stream combo, which delSequenceCtrlRow uses for
            // its Row.
            TableLayoutPanelCellPosition selectedStrmSeqPos = customLayoutTbl_StndStrmSeq.GetPositionFromControl(selectedCb_StandStrm);
            if (selectedCb_StandStrm != null || selectedStrmSeqPos.Column > 0 || selectedStrmSeqPos.Row > 0)
            {
                // Example: with the combo in table row 3 clicked, record 2 and entry 2 are
                // removed, and "1,2,3,4" becomes "1,2,4".
                string newStandSeqString = delSequenceCtrlRow(selectedStrmSeqPos, customLayoutTbl_StndStrmSeq, pList_Stand, LocalStreamType.StandardStream);
                iSecPriSeq.StdAnalysisSequenceText = newStandSeqString;
            }
            else
            {
                // With no selection, the row at RowCount - 2 is treated as the last record row.
                // Example: RowCount 5 removes table row 3, which is entry 2.
                if (customLayoutTbl_StndStrmSeq.RowCount > 2)
                {
                    selectedStrmSeqPos.Row = customLayoutTbl_StndStrmSeq.RowCount - 2;
                    // Column 1 is the stream combo column. delSequenceCtrlRow reads only Row.
                    selectedStrmSeqPos.Column = 1;
                    string newStandSeqString = delSequenceCtrlRow(selectedStrmSeqPos, customLayoutTbl_StndStrmSeq, pList_Stand, LocalStreamType.StandardStream);
                    iSecPriSeq.StdAnalysisSequenceText = newStandSeqString;
                }
            }
        }



        /// <summary>
        /// Row 0 holds the column headers, so table row r is record and sequence entry r - 1.
        /// Removes that entry from the table, the record list and the sequence, and returns the new
        /// text. That text is null when no entries remain.
        /// </summary>
        private string delSequenceCtrlRow(TableLayoutPanelCellPosition pos, TableLayoutPanel tbl, System.Collections.Generic.List<IGCPseudoRecord> pList, LocalStreamType strmType)
        {
            // Table row 1 maps to record and entry 0. The table and record list change first, then
            // the stored text is read again and the same entry removed, so all three stay in step.
            delRecordOnly(pList, tbl, pos.Row - 1);

            List<int> cnvStdNewStrmSeqList = getCnvrtStreamSeqList(strmType);
            // The stored text must hold at least pos.Row parsable entries, or RemoveAt throws
            // ArgumentOutOfRangeException.
            cnvStdNewStrmSeqList.RemoveAt(pos.Row - 1);

            // The selection is cleared so that the next Delete without a click falls back to the
            // last row instead of a combo that has left the table.
            if (strmType == LocalStreamType.StandardStream)
                selectedCb_StandStrm = null;
            else
                selectedCb_AuxStrm = null;
            string newStrmSequence = convertStrmSeqListToString(cnvStdNewStrmSeqList);

            return newStrmSequence;
        }

        /// <summary>
        /// Auxiliary counterpart of button_StandStmSeq_Add_Click, with the same ten-row cap.
        /// </summary>
        private void button_AuxStmSeq_Add_Click_1(object sender, EventArgs e)
        {
            IProductStreams pStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            if (pStreams.Array.Count > 0 && pList_Aux.Count<10)
            {
                addRecord(new PseudoRecordAuxStream(this, pStreams.Array[0]), pList_Aux, customLayoutTbl_AuxStrmSeq);

                List<int> cnvAuxStrmSeqList = getCnvrtStreamSeqList(LocalStreamType.AuxilaryStream);
                // Same append as the standard Add, applied to AuxAnalysisSequenceText.
                cnvAuxStrmSeqList.Add(pStreams.Array[0].Ordinal);
                string newStrmSequence = convertStrmSeqListToString(cnvAuxStrmSeqList);
                iSecPriSeq.AuxAnalysisSequenceText = newStrmSequence;
            }
        }

        /// <summary>
        /// Auxiliary counterpart of button_StandStmSeq_Delete_Click.
        /// </summary>
        private void button_AuxStmSeq_Delete_Click_1(object sender, EventArgs e)
        {
            TableLayoutPanelCellPosition selectedStrmSeqPos = customLayoutTbl_AuxStrmSeq.GetPositionFromControl(selectedCb_AuxStrm);
            if (selectedCb_AuxStrm != null || selectedStrmSeqPos.Column > 0 || selectedStrmSeqPos.Row > 0)
            {
                // Same removal as the standard Delete, on the auxiliary table, pList_Aux and
                // AuxAnalysisSequenceText.
                string newAuxSeqString = delSequenceCtrlRow(selectedStrmSeqPos, customLayoutTbl_AuxStrmSeq, pList_Aux, LocalStreamType.AuxilaryStream);
                iSecPriSeq.AuxAnalysisSequenceText = newAuxSeqString;
            }
            else
            {
                if (customLayoutTbl_AuxStrmSeq.RowCount > 2)
                {
                    selectedStrmSeqPos.Row = customLayoutTbl_AuxStrmSeq.RowCount - 2;
                    selectedStrmSeqPos.Column = 1;
                    string newAuxSeqString = delSequenceCtrlRow(selectedStrmSeqPos, customLayoutTbl_AuxStrmSeq, pList_Aux, LocalStreamType.AuxilaryStream);
                    iSecPriSeq.AuxAnalysisSequenceText = newAuxSeqString;
                }
            }
        }

        #region Local classes for Strms Sequence Table

        /// <summary>
        /// One row of the standard sequence table: a row-number label and a stream combo.
        /// PseudoRecordAuxStream mirrors it for the auxiliary sequence, so a change to one usually
        /// belongs in both.
        /// </summary>
        private class PseudoRecordStandStream : GCPseudoRecord
        {
            /// <summary>
            /// Owning page. It gives the record dg and the page's isLoading and selection fields.
            /// </summary>
            UserControlSystem parentWin = null;

            /// <summary>
            /// Stream this row shows. It is replaced when the user picks another stream, and
            /// _update reselects it by Ordinal.
            /// </summary>
            public IProductStream iItem = null;
            private ComboBox cb_Stream;
            private Label label_Number;

            /// <summary>
            /// Blocks the combo handler while the combo is filled or reselected. The page's own
            /// flag covers OnLoad.
            /// </summary>
            private bool isLoading = false;

            public PseudoRecordStandStream(UserControlSystem pWin, object pItem)
                : base(pItem)
            {
                parentWin = pWin;
                // The same object also goes to the base constructor. iItem is null when the object
                // is not an IProductStream.
                iItem = pItem as IProductStream;
                // Creates the number label and the stream combo, fills the combo and wires its
                // handlers before the record reaches a table.
                _createFields(this);
            }

            public override void Update()
            {
                base.Update();
                _update(this);
            }

            /// <summary>
            /// Refills the combo and selects by ordinal. This relies on item i being the stream at
            /// position i of the stream array, whose Ordinal is i.
            /// </summary>
            private static void _update(PseudoRecordStandStream rec)
            {
                // Set so that Items.Clear and the new SelectedIndex do not run the combo handler,
                // which would rewrite the sequence text.
                rec.isLoading = true;

                rec.cb_Stream.Items.Clear();
                rec.getCbStreamOptions(rec.cb_Stream);

                // Example: a row holding the stream with Ordinal 2 selects the third item.
                rec.cb_Stream.SelectedIndex = rec.iItem.Ordinal;

                rec.isLoading = false;
            }

            public override void AddRecordToTable(int rowNum, TableLayoutPanel tPanel)
            {
                // The label shows the table row, which starts at 1 below the header.
                label_Number.Text = rowNum.ToString();
                base.AddRecordToTable(rowNum, tPanel);
            }

            private static void _createFields(PseudoRecordStandStream rec)
            {
                // Covers the combo setup below, including the item fill, so no handler rewrites
                // the sequence.
                rec.isLoading = true;

                rec.cb_Stream = new ComboBox();
                rec.label_Number = new Label();
                rec.label_Number = new Label();

                rec.label_Number.Dock = DockStyle.Fill;
                rec.label_Number.Location = new Point(3, 30);
                rec.label_Number.Name = "label_Number";
                rec.label_Number.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.label_Number.Size = new Size(34, 24);
                rec.label_Number.Text = string.Empty;
                rec.label_Number.TextAlign = ContentAlignment.MiddleCenter;
                rec.addControl(rec.label_Number);

                // DropDownList allows only a listed stream to be chosen, never typed text.
                rec.cb_Stream.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cb_Stream.Dock = DockStyle.Fill;
                rec.cb_Stream.FormattingEnabled = true;
                rec.cb_Stream.Location = new Point(103, 38);
                rec.cb_Stream.Name = "cb_Stream";
                rec.cb_Stream.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cb_Stream.FlatStyle =FlatStyle.Popup;
                rec.cb_Stream.Size = new Size(64, 21);
                rec.getCbStreamOptions(rec.cb_Stream);
                // The selection handler writes the sequence. The click handler records this combo
                // for the page's Delete.
                rec.cb_Stream.SelectedIndexChanged += rec.cbStream_SelectedIndexChanged;
                rec.cb_Stream.Click += rec.Cb_Stream_Click;
                rec.cb_Stream.MouseWheel += Populate.Control_MouseWheel;
                rec.addControl(rec.cb_Stream);

                rec.isLoading = false;
            }

            /// <summary>
            /// Remembers this row's combo for the standard Delete button.
            /// </summary>
            private void Cb_Stream_Click(object sender, EventArgs e)
            {
                parentWin.selectedCb_StandStrm = this.cb_Stream;
            }

            /// <summary>
            /// Items are added in stream array order, so an item's position is the index used by
            /// the sequence.
            /// </summary>
            private void getCbStreamOptions(ComboBox cb)
            {
                // Reads the current stream list on every fill, so a refill from _update picks up
                // the stream array as it is now.
                IProductStreams prdStreams = parentWin.dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

                for (int index = 0; index < prdStreams.Array.Count; index++)
                {
                    IHybridProductStream ihps = prdStreams.Array[index] as IHybridProductStream;
                    cb.Items.Add(ihps);
                }
            }
            /// <summary>
            /// Event on selected index change
            /// </summary>
            private void cbStream_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Runs only for user changes, not during the page's load or this record's own fill
                // or reselect.
                if (!parentWin.isLoading && !isLoading)
                {
                    ComboBox cb = sender as ComboBox;

                    IHybridProductStream pStream = cb.SelectedItem as IHybridProductStream;
                    iItem = pStream;
                    // The record's base target follows the newly chosen stream as well.
                    targetObj = pStream;

                    TableLayoutPanel pnl = cb.Parent as TableLayoutPanel;
                    // The row is read from the combo's current cell rather than from a stored
                    // number.
                    TableLayoutPanelCellPosition pos = pnl.GetPositionFromControl(cb);
                    // Row 0 is the header, so row r edits entry r - 1.
                    int rowSelected = pos.Row - 1;

                    IParametersHybridGC applicationPar = parentWin.dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;
                    List<int> cnvStdNewStrmSeqList = new List<int>();
                    // Read again here, so the edit starts from the text left by any earlier Add,
                    // Delete or row change.
                    string seqText = applicationPar.StdAnalysisSequenceText;

                    string[] stringSequesnce = seqText.Split(',');
                    for (int ctrl = 0; ctrl < stringSequesnce.Length; ctrl++)
                    {
                        string seqNumber = stringSequesnce[ctrl];
                        // Each entry must be an integer here. int.Parse throws on anything else,
                        // while getCnvrtStreamSeqList skips such entries.
                        int convNumber = int.Parse(seqNumber);
                        int actSeqNumber = convNumber - 1;
                        cnvStdNewStrmSeqList.Add(actSeqNumber);
                    }
                    // Example: text "1,2,3" with table row 2 changed to the stream of Ordinal 3
                    // gives [0, 3, 2] and stores "1,4,3".
                    cnvStdNewStrmSeqList[rowSelected] = pStream.Ordinal;

                    // Joins the numbers the same way as convertStrmSeqListToString: 1-based
                    // numbers with commas between them.
                    string newStandStreamSequence = null;
                    for (int X = 0; X < cnvStdNewStrmSeqList.Count; X++)
                    {
                        if (X != cnvStdNewStrmSeqList.Count - 1)
                        {
                            newStandStreamSequence = newStandStreamSequence + (cnvStdNewStrmSeqList[X] + 1).ToString() + ",";
                        }
                        else
                        {
                            newStandStreamSequence += (cnvStdNewStrmSeqList[X] + 1).ToString();
                        }

                    }
                    // Written to the section fetched above, not through the page's cached
                    // iSecPriSeq.
                    applicationPar.StdAnalysisSequenceText = newStandStreamSequence;
                }
            }
        }

        /// <summary>
        /// Auxiliary counterpart of PseudoRecordStandStream. It updates AuxAnalysisSequenceText and
        /// the auxiliary combo selection.
        /// </summary>
        private class PseudoRecordAuxStream : GCPseudoRecord
        {
            /// <summary>
            /// Owning page. It gives the record dg and the auxiliary selection field.
            /// </summary>
            UserControlSystem parentWin = null;

            public IProductStream iItem = null;
            private ComboBox cb_Stream;
            private Label label_Number;

            /// <summary>
            /// Same role as in the standard record: it blocks the combo handler during the fill and
            /// the reselect.
            /// </summary>
            private bool isLoading = false;

            public PseudoRecordAuxStream(UserControlSystem pWin, object pItem)
                : base(pItem)
            {
                parentWin = pWin;
                iItem = pItem as IProductStream;
                // Creates and wires the label and combo as the standard record does.
                _createFields(this);
            }

            public override void Update()
            {
                base.Update();
                _update(this);
            }

            private static void _update(PseudoRecordAuxStream rec)
            {
                rec.isLoading = true;

                rec.cb_Stream.Items.Clear();
                rec.getCbStreamOptions(rec.cb_Stream);

                // Selects by ordinal, so item i must be the stream at array position i.
                rec.cb_Stream.SelectedIndex = rec.iItem.Ordinal;

                rec.isLoading = false;
            }

            public override void AddRecordToTable(int rowNum, TableLayoutPanel tPanel)
            {
                label_Number.Text = rowNum.ToString();
                base.AddRecordToTable(rowNum, tPanel);
            }

            private static void _createFields(PseudoRecordAuxStream rec)
            {
                rec.isLoading = true;

                rec.cb_Stream = new ComboBox();
                rec.label_Number = new Label();
                rec.label_Number = new Label();

                rec.label_Number.Dock = DockStyle.Fill;
                rec.label_Number.Location = new Point(3, 30);
                rec.label_Number.Name = "label_Number";
                rec.label_Number.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.label_Number.Size = new Size(34, 24);
                rec.label_Number.Text = string.Empty;
                rec.label_Number.TextAlign = ContentAlignment.MiddleCenter;
                rec.addControl(rec.label_Number);

                rec.cb_Stream.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cb_Stream.Dock = DockStyle.Fill;
                rec.cb_Stream.FormattingEnabled = true;
                rec.cb_Stream.Location = new Point(103, 38);
                rec.cb_Stream.Name = "cb_Stream";
                rec.cb_Stream.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cb_Stream.FlatStyle = FlatStyle.Popup;
                rec.cb_Stream.Size = new Size(64, 21);
                rec.getCbStreamOptions(rec.cb_Stream);
                rec.cb_Stream.SelectedIndexChanged += rec.cbStream_SelectedIndexChanged;
                rec.cb_Stream.Click += rec.Cb_Stream_Click;
                rec.cb_Stream.MouseWheel += Populate.Control_MouseWheel;
                rec.addControl(rec.cb_Stream);

                rec.isLoading = false;
            }

            /// <summary>
            /// Remembers this row's combo for the auxiliary Delete button.
            /// </summary>
            private void Cb_Stream_Click(object sender, EventArgs e)
            {
                parentWin.selectedCb_AuxStrm = this.cb_Stream;
            }

            /// <summary>
            /// Lists the streams in array order, so an item's position equals the index stored in
            /// the sequence.
            /// </summary>
            private void getCbStreamOptions(ComboBox cb)
            {
                IProductStreams prdStreams = parentWin.dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

                for (int index = 0; index < prdStreams.Array.Count; index++)
                {
                    IHybridProductStream ihps = prdStreams.Array[index] as IHybridProductStream;
                    cb.Items.Add(ihps);
                }
            }
            /// <summary>
            /// Event on selected index change 
            /// </summary>
            private void cbStream_SelectedIndexChanged(object sender, EventArgs e)
            {
                // Runs only for user changes, not during the page's load or this record's own
                // fill.
                if (!parentWin.isLoading && !isLoading)
                {
                    ComboBox cb = sender as ComboBox;

                    IHybridProductStream pStream = cb.SelectedItem as IHybridProductStream;
                    targetObj = pStream;
                    iItem = pStream;

                    TableLayoutPanel pnl = cb.Parent as TableLayoutPanel;
                    TableLayoutPanelCellPosition pos = pnl.GetPositionFromControl(cb);
                    // Row 0 is the header, so row r edits entry r - 1.
                    int selectedRow = pos.Row - 1;

                    IParametersHybridGC applicationPar = parentWin.dg.IApp[SectionCode.Setup_Application] as IParametersHybridGC;
                    List<int> cnvAuxNewStrmSeqList = new List<int>();

                    // Read again here, so the edit starts from the text left by earlier auxiliary
                    // changes.
                    string seqText = applicationPar.AuxAnalysisSequenceText;
                    string[] stringSequence = seqText.Split(',');

                    for (int ctrl = 0; ctrl < stringSequence.Length; ctrl++)
                    {
                        string seqNumber = stringSequence[ctrl];
                        // Each entry must be an integer. int.Parse throws on anything else.
                        int convNumber = int.Parse(seqNumber);
                        int actSeqNumber = convNumber - 1;
                        cnvAuxNewStrmSeqList.Add(actSeqNumber);
                    }
                    // Example: text "2,1" with table row 1 changed to the stream of Ordinal 0
                    // gives [0, 0] and stores "1,1".
                    cnvAuxNewStrmSeqList[selectedRow] = pStream.Ordinal;

                    string newAuxStreamSequence = null;
                    for (int X = 0; X < cnvAuxNewStrmSeqList.Count; X++)
                    {
                        if (X != cnvAuxNewStrmSeqList.Count - 1)
                        {
                            newAuxStreamSequence = newAuxStreamSequence + (cnvAuxNewStrmSeqList[X] + 1).ToString() + ",";
                        }
                        else
                        {
                            newAuxStreamSequence += (cnvAuxNewStrmSeqList[X] + 1).ToString();
                        }
                    }
                    // Written to the section fetched above, not through the page's cached
                    // iSecPriSeq.
                    applicationPar.AuxAnalysisSequenceText = newAuxStreamSequence;
                }
            }
        }

        #endregion

        private static string _getStreamSequence(byte[] array)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < array.Length; i++)
                if (array[i] != 255)
                    sb.AppendFormat("{0},", array[i]);


            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);

            return (sb.Length > 0) ? sb.ToString() : null;
        }



        /// <summary>
        /// Reply to a customer-info write. The progress display is cleared whatever the result. The
        /// shown analyzer name is refreshed from the device data only on success.
        /// </summary>
        private void _onReceiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            // The progress display is cleared before the code is checked, so it is reset on
            // failure as well.
            XPlatformInterconnect.ProgressUpdate(CommProgressType.Clear, 0, null);
            if (code == CommResponseCode.Success)
            {
                // The name comes from the device model's customer data, not from the text box.
                dg.AnalyzerName = dg.IApp.CustomerData.Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code. Only the Add and Delete buttons and the KeyDown of the name
        /// and description boxes are wired here, the rest in the constructor. Each sequence table
        /// gets two fixed columns, "#" at 45 pixels and the stream at 335, and ten rows: a 54-pixel
        /// header row and nine 38-pixel rows. Name and description take at most 50 and 100
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            Color lightBlue = Color.FromArgb(207, 213, 234);
            Color headerBlue = Color.FromArgb(68, 114, 196);

            this.label6 = new Label();
            this.textBoxUnit = new TextBox();
            this.textBoxName = new TextBox();
            this.label3 = new Label();
            this.textBoxDesc = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.comboBox_AuxModeTrigg = new ComboBox();
            this.button_StandStmSeq_Add = new Button();
            this.button_StandStmSeq_Delete = new Button();
            this.button_AuxStmSeq_Add = new Button();
            this.button_AuxStmSeq_Delete = new Button();
            this.customLayoutTbl_StndStrmSeq = new CustomLayoutTbl();
            this.label11 = new Label();
            this.label10 = new Label();
            this.customLayoutTbl_AuxStrmSeq = new CustomLayoutTbl();
            this.label12 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.panel1 = new Panel();
            this.customLayoutTbl_StndStrmSeq.SuspendLayout();
            this.customLayoutTbl_AuxStrmSeq.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Black;
            this.label6.Location = new Point(6, 36);
            this.label6.Margin = new Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(42, 20);
            this.label6.TabIndex = 3;
            this.label6.Text = "Unit:";
            // 
            // textBoxUnit
            // 
            this.textBoxUnit.BackColor = lightBlue;
            this.textBoxUnit.Location = new Point(184, 33);
            this.textBoxUnit.Margin = new Padding(4, 5, 4, 5);
            this.textBoxUnit.Name = "textBoxUnit";
            this.textBoxUnit.ReadOnly = true;
            this.textBoxUnit.Size = new Size(443, 26);
            this.textBoxUnit.TabIndex = 4;
            // 
            // textBoxName
            // 
            this.textBoxName.BackColor = lightBlue;
            this.textBoxName.Location = new Point(184, 74);
            this.textBoxName.Margin = new Padding(4, 5, 4, 5);
            this.textBoxName.MaxLength = 50;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(443, 26);
            this.textBoxName.TabIndex = 10;
            this.textBoxName.KeyDown += new KeyEventHandler(this.textBoxNameDesc_KeyDown);
            // 
            // label3
            // 
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(6, 74);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(118, 26);
            this.label3.TabIndex = 9;
            this.label3.Text = "Analyzer Name";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBoxDesc
            // 
            this.textBoxDesc.BackColor = lightBlue;
            this.textBoxDesc.Location = new Point(184, 116);
            this.textBoxDesc.Margin = new Padding(4, 5, 4, 5);
            this.textBoxDesc.MaxLength = 100;
            this.textBoxDesc.Name = "textBoxDesc";
            this.textBoxDesc.Size = new Size(443, 26);
            this.textBoxDesc.TabIndex = 12;
            this.textBoxDesc.WordWrap = false;
            this.textBoxDesc.KeyDown += new KeyEventHandler(this.textBoxNameDesc_KeyDown);
            // 
            // label4
            // 
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point(6, 116);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(155, 26);
            this.label4.TabIndex = 11;
            this.label4.Text = "Analyzer Description";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.ForeColor = Color.Black;
            this.label5.Location = new Point(4, 326);
            this.label5.Margin = new Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(220, 26);
            this.label5.TabIndex = 13;
            this.label5.Text = "Auxiliary Mode Trigger:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // comboBox_AuxModeTrigg
            // 
            this.comboBox_AuxModeTrigg.FormattingEnabled = true;
            this.comboBox_AuxModeTrigg.Location = new Point(232, 326);
            this.comboBox_AuxModeTrigg.Margin = new Padding(4, 5, 4, 5);
            this.comboBox_AuxModeTrigg.Name = "comboBox_AuxModeTrigg";
            this.comboBox_AuxModeTrigg.Size = new Size(229, 28);
            this.comboBox_AuxModeTrigg.TabIndex = 14;
            // 
            // button_StandStmSeq_Add
            // 
            this.button_StandStmSeq_Add.BackColor = Color.White;
            this.button_StandStmSeq_Add.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button_StandStmSeq_Add.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_StandStmSeq_Add.FlatAppearance.BorderSize = 0;
            this.button_StandStmSeq_Add.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_StandStmSeq_Add.FlatStyle = FlatStyle.Flat;
            this.button_StandStmSeq_Add.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button_StandStmSeq_Add.ForeColor = headerBlue;
            this.button_StandStmSeq_Add.Location = new Point(54, 417);
            this.button_StandStmSeq_Add.Margin = new Padding(30, 0, 30, 0);
            this.button_StandStmSeq_Add.Name = "button_StandStmSeq_Add";
            this.button_StandStmSeq_Add.Size = new Size(100, 35);
            this.button_StandStmSeq_Add.TabIndex = 18;
            this.button_StandStmSeq_Add.TabStop = false;
            this.button_StandStmSeq_Add.Text = "Add";
            this.button_StandStmSeq_Add.UseVisualStyleBackColor = false;
            this.button_StandStmSeq_Add.Click += new EventHandler(this.button_StandStmSeq_Add_Click);
            // 
            // button_StandStmSeq_Delete
            // 
            this.button_StandStmSeq_Delete.BackColor = Color.White;
            this.button_StandStmSeq_Delete.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button_StandStmSeq_Delete.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_StandStmSeq_Delete.FlatAppearance.BorderSize = 0;
            this.button_StandStmSeq_Delete.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_StandStmSeq_Delete.FlatStyle = FlatStyle.Flat;
            this.button_StandStmSeq_Delete.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button_StandStmSeq_Delete.ForeColor = headerBlue;
            this.button_StandStmSeq_Delete.Location = new Point(164, 417);
            this.button_StandStmSeq_Delete.Margin = new Padding(30, 0, 30, 0);
            this.button_StandStmSeq_Delete.Name = "button_StandStmSeq_Delete";
            this.button_StandStmSeq_Delete.Size = new Size(102, 37);
            this.button_StandStmSeq_Delete.TabIndex = 19;
            this.button_StandStmSeq_Delete.TabStop = false;
            this.button_StandStmSeq_Delete.Text = "Delete";
            this.button_StandStmSeq_Delete.UseVisualStyleBackColor = false;
            this.button_StandStmSeq_Delete.Click += new EventHandler(this.button_StandStmSeq_Delete_Click);
            // 
            // button_AuxStmSeq_Add
            // 
            this.button_AuxStmSeq_Add.BackColor = Color.White;
            this.button_AuxStmSeq_Add.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button_AuxStmSeq_Add.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_AuxStmSeq_Add.FlatAppearance.BorderSize = 0;
            this.button_AuxStmSeq_Add.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_AuxStmSeq_Add.FlatStyle = FlatStyle.Flat;
            this.button_AuxStmSeq_Add.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button_AuxStmSeq_Add.ForeColor = headerBlue;
            this.button_AuxStmSeq_Add.Location = new Point(490, 414);
            this.button_AuxStmSeq_Add.Margin = new Padding(30, 0, 30, 0);
            this.button_AuxStmSeq_Add.Name = "button_AuxStmSeq_Add";
            this.button_AuxStmSeq_Add.Size = new Size(100, 37);
            this.button_AuxStmSeq_Add.TabIndex = 21;
            this.button_AuxStmSeq_Add.TabStop = false;
            this.button_AuxStmSeq_Add.Text = "Add";
            this.button_AuxStmSeq_Add.UseVisualStyleBackColor = false;
            this.button_AuxStmSeq_Add.Click += new EventHandler(this.button_AuxStmSeq_Add_Click_1);
            // 
            // button_AuxStmSeq_Delete
            // 
            this.button_AuxStmSeq_Delete.BackColor = Color.White;
            this.button_AuxStmSeq_Delete.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button_AuxStmSeq_Delete.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_AuxStmSeq_Delete.FlatAppearance.BorderSize = 0;
            this.button_AuxStmSeq_Delete.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_AuxStmSeq_Delete.FlatStyle = FlatStyle.Flat;
            this.button_AuxStmSeq_Delete.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button_AuxStmSeq_Delete.ForeColor = headerBlue;
            this.button_AuxStmSeq_Delete.Location = new Point(603, 414);
            this.button_AuxStmSeq_Delete.Margin = new Padding(30, 0, 30, 0);
            this.button_AuxStmSeq_Delete.Name = "button_AuxStmSeq_Delete";
            this.button_AuxStmSeq_Delete.Size = new Size(102, 37);
            this.button_AuxStmSeq_Delete.TabIndex = 22;
            this.button_AuxStmSeq_Delete.TabStop = false;
            this.button_AuxStmSeq_Delete.Text = "Delete";
            this.button_AuxStmSeq_Delete.UseVisualStyleBackColor = false;
            this.button_AuxStmSeq_Delete.Click += new EventHandler(this.button_AuxStmSeq_Delete_Click_1);
            // 
            // customLayoutTbl_StndStrmSeq
            // 
            this.customLayoutTbl_StndStrmSeq.ColumnCount = 2;
            this.customLayoutTbl_StndStrmSeq.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45F));
            this.customLayoutTbl_StndStrmSeq.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 335F));
            this.customLayoutTbl_StndStrmSeq.Controls.Add(this.label11, 1, 0);
            this.customLayoutTbl_StndStrmSeq.Controls.Add(this.label10, 0, 0);
            this.customLayoutTbl_StndStrmSeq.Location = new Point(54, 458);
            this.customLayoutTbl_StndStrmSeq.Margin = new Padding(4, 5, 4, 5);
            this.customLayoutTbl_StndStrmSeq.Name = "customLayoutTbl_StndStrmSeq";
            this.customLayoutTbl_StndStrmSeq.RowCount = 10;
            this.customLayoutTbl_StndStrmSeq.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
            for (int row = 1; row < 10; row++)
                this.customLayoutTbl_StndStrmSeq.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
            this.customLayoutTbl_StndStrmSeq.Size = new Size(380, 440);
            this.customLayoutTbl_StndStrmSeq.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.BackColor = headerBlue;
            this.label11.Dock = DockStyle.Fill;
            this.label11.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label11.ForeColor = Color.White;
            this.label11.Location = new Point(51, 0);
            this.label11.Margin = new Padding(6, 0, 6, 0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(323, 54);
            this.label11.TabIndex = 4;
            this.label11.Text = "Standard Stream Seq";
            this.label11.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BackColor = headerBlue;
            this.label10.Dock = DockStyle.Fill;
            this.label10.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label10.ForeColor = Color.White;
            this.label10.Location = new Point(6, 0);
            this.label10.Margin = new Padding(6, 0, 6, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(33, 54);
            this.label10.TabIndex = 3;
            this.label10.Text = "#";
            this.label10.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // customLayoutTbl_AuxStrmSeq
            // 
            this.customLayoutTbl_AuxStrmSeq.ColumnCount = 2;
            this.customLayoutTbl_AuxStrmSeq.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45F));
            this.customLayoutTbl_AuxStrmSeq.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 335F));
            this.customLayoutTbl_AuxStrmSeq.Controls.Add(this.label12, 1, 0);
            this.customLayoutTbl_AuxStrmSeq.Controls.Add(this.label7, 0, 0);
            this.customLayoutTbl_AuxStrmSeq.Location = new Point(490, 460);
            this.customLayoutTbl_AuxStrmSeq.Margin = new Padding(4, 5, 4, 5);
            this.customLayoutTbl_AuxStrmSeq.Name = "customLayoutTbl_AuxStrmSeq";
            this.customLayoutTbl_AuxStrmSeq.RowCount = 10;
            this.customLayoutTbl_AuxStrmSeq.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
            for (int row = 1; row < 10; row++)
                this.customLayoutTbl_AuxStrmSeq.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
            this.customLayoutTbl_AuxStrmSeq.Size = new Size(380, 438);
            this.customLayoutTbl_AuxStrmSeq.TabIndex = 24;
            // 
            // label12
            // 
            this.label12.BackColor = headerBlue;
            this.label12.Dock = DockStyle.Fill;
            this.label12.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label12.ForeColor = Color.White;
            this.label12.Location = new Point(51, 0);
            this.label12.Margin = new Padding(6, 0, 6, 0);
            this.label12.Name = "label12";
            this.label12.Size = new Size(323, 54);
            this.label12.TabIndex = 4;
            this.label12.Text = "Auxiliary Stream Seq";
            this.label12.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = headerBlue;
            this.label7.Dock = DockStyle.Fill;
            this.label7.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label7.ForeColor = Color.White;
            this.label7.Location = new Point(6, 0);
            this.label7.Margin = new Padding(6, 0, 6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new Size(33, 54);
            this.label7.TabIndex = 3;
            this.label7.Text = "#";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label8.ForeColor = headerBlue;
            this.label8.Location = new Point(7, 20);
            this.label8.Name = "label8";
            this.label8.Size = new Size(148, 32);
            this.label8.TabIndex = 30;
            this.label8.Text = "System Info";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.textBoxUnit);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxName);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.textBoxDesc);
            this.panel1.Location = new Point(54, 117);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(854, 152);
            this.panel1.TabIndex = 31;
            // 
            // UserControlSystem
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.customLayoutTbl_AuxStrmSeq);
            this.Controls.Add(this.customLayoutTbl_StndStrmSeq);
            this.Controls.Add(this.button_AuxStmSeq_Delete);
            this.Controls.Add(this.button_AuxStmSeq_Add);
            this.Controls.Add(this.button_StandStmSeq_Delete);
            this.Controls.Add(this.button_StandStmSeq_Add);
            this.Controls.Add(this.comboBox_AuxModeTrigg);
            this.Controls.Add(this.label5);
            this.ForeColor = Color.White;
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "UserControlSystem";
            this.Size = new Size(1095, 1138);
            this.customLayoutTbl_StndStrmSeq.ResumeLayout(false);
            this.customLayoutTbl_AuxStrmSeq.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
