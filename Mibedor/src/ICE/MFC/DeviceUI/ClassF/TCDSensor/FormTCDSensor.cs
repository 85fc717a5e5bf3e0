/*
 * Drives a serial-attached sensor card from a desk panel: it opens a link on a chosen hardware
 * port, polls the card for readings, shows them, sends edited settings back, and can log rows to a
 * CSV file. Once live reading is on, each poll reply reaches onRxLiveReading. It parses the reply
 * into ioCardDat, refreshes the labels and, when needsRefresh is set, the editors, writes a row if
 * recording, and then queues the next poll itself. Editor events call the sendCommand overloads,
 * which build frames through prepCommand and queue them on the same link; acknowledgements and the
 * pollDelay countdown set needsRefresh so the editors reload from what the card reports. The
 * isUpdate flag keeps those reloads from being sent back as commands. The link must be open before
 * live reading is turned on, and live reading must run before a recording can start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TestComms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.TCDSensor
{
    /// <summary>
    /// Every handler in this panel shares the fields below; the link calls back through the
    /// delegates handed to OSIApplicationLayer and to each CommStream.
    /// </summary>
    class FormTCDSensor : DeskContent
    {
        #region Card Commands

        /// <summary>
        /// Second byte of every frame, after the 0xff lead byte. READRAW is sent alone as the poll
        /// request; the others go through prepCommand with a channel byte and, except for AUTOZERO,
        /// a value.
        /// </summary>
        private const byte TCDSENSOR_CMD_READRAW = 0x10;
        private const byte TCDSENSOR_CMD_SETMUX = 0x11;
        private const byte TCDSENSOR_CMD_SETDAC = 0x12;
        private const byte TCDSENSOR_CMD_SETPOINT = 0x13;
        private const byte TCDSENSOR_CMD_PGAIN = 0x14;
        private const byte TCDSENSOR_CMD_IGAIN = 0x15;
        private const byte TCDSENSOR_CMD_DGAIN = 0x16;
        private const byte TCDSENSOR_CMD_WINDUP = 0x17;
        private const byte TCDSENSOR_CMD_AUTOZERO = 0x18;

        #endregion

        #region Private Data Members

        IDeviceApplication iApp;
        /// <summary>
        /// Non-null exactly while a recording is open; setViewerState, stopRecording, Dispose and
        /// onRxLiveReading all test it for null rather than keeping a separate flag.
        /// </summary>
        StreamWriter rStream;
        /// <summary>
        /// Ticks of the last row written, or of the recording start until the first row lands.
        /// </summary>
        long timestamp;
        /// <summary>
        /// Minimum whole seconds between rows; the spinner keeps it within 1..300.
        /// </summary>
        long storageInterval;
        /// <summary>
        /// Null while the link is closed. The sendCommand overloads and auto-zero handlers check it
        /// before queuing; sendPollLiveMessage relies on isPolling instead.
        /// </summary>
        OSIApplicationLayer comms = null;
        /// <summary>
        /// Request and reply object for polls, kept for the life of the panel once created.
        /// </summary>
        CommStream mVStream = null;
        /// <summary>
        /// Read by onRxLiveReading to decide whether to queue another poll, and by setViewerState
        /// to enable the recording buttons.
        /// </summary>
        bool isPolling = false;

        /// <summary>
        /// Kept for the panel's lifetime; between refreshes its setpoint and gain fields keep their
        /// last parsed values.
        /// </summary>
        Type_TCDCardData ioCardDat = new Type_TCDCardData();

        /// <summary>
        /// Reused for every CSV row; its Length is reset to 0 before each one.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        /// <summary>
        /// True only inside onRxLiveReading while card values are written into the editors, and
        /// checked by every editor handler.
        /// </summary>
        bool isUpdate = false;
        /// <summary>
        /// Starts true, and is set again when live reading starts, when a command is acknowledged
        /// and when pollDelay reaches zero. onRxLiveReading clears it after one reply.
        /// </summary>
        bool needsRefresh = true;

        /// <summary>
        /// Counts down successful poll replies, with 0 meaning no reload is pending. Each
        /// sendCommand sets it to 2 and each auto-zero to 10, overwriting any count already
        /// running.
        /// </summary>
        int pollDelay = 0;

        #endregion

        public FormTCDSensor()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            iApp = Devices.Hardware.ClassE.Hybrid.CreateTestApp();
        }

        /// <summary>
        /// Rebuilt on each drop-down so newly attached ports appear. Only hardware ports are
        /// listed. Each item's Tag holds the PortDescription that toolStripButtonStart_Click reads
        /// back.
        /// </summary>
        private void toolStripComboBoxSerialOptions_DropDown(object sender, EventArgs e)
        {
            // Suspends redraw while the list is emptied and refilled; EndUpdate below redraws
            // once.
            toolStripComboBoxSerialOptions.BeginUpdate();
            toolStripComboBoxSerialOptions.Items.Clear();

            var portAvails = CommAPI.ScanConnections();

            Font f = toolStripComboBoxSerialOptions.Font;
            StringFormat format = new StringFormat();
            Graphics g = CreateGraphics();

            for (int i = 0; i < portAvails.Count; i++)
            {
                PortDescription pd = portAvails[i];

                if (pd.PType == PortType.Hardware)
                {
                    ToolStripMenuItem miNext = new ToolStripMenuItem();
                    miNext.Name = pd.ToString() + "ToolStripMenuItem";
                    miNext.Text = pd.ToString();
                    // Each item is sized to its text, as measured in the combo box's font with a
                    // 1000-pixel layout width.
                    SizeF size = g.MeasureString(pd.ToString(), f, 1000, format);
                    miNext.Size = new System.Drawing.Size((int)size.Width, (int)size.Height);
                    miNext.Tag = pd;
                    toolStripComboBoxSerialOptions.Items.Add(miNext);
                }
            }

            toolStripComboBoxSerialOptions.EndUpdate();
        }

        /// <summary>
        /// Link-state callback handed to OSIApplicationLayer in toolStripButtonStart_Click; the
        /// panel takes no action on state changes.
        /// </summary>
        void updateLinkState(OSIApplicationLayer.LinkState state)
        {
        }

        /// <summary>
        /// Toggles the link. It either opens the selected port at 19200 baud, no parity, 8 data
        /// bits and 1 stop bit, or closes it.
        /// </summary>
        private void toolStripButtonStart_Click(object sender, System.EventArgs e)
        {
            // comms doubles as the open/closed flag, so the same button opens when it is null and
            // closes otherwise.
            if (comms == null)
            {
                // With no port selected, the click does nothing and the link stays closed.
                if (toolStripComboBoxSerialOptions.SelectedIndex >= 0)
                {
                    ToolStripMenuItem miNext = toolStripComboBoxSerialOptions.Items[toolStripComboBoxSerialOptions.SelectedIndex] as ToolStripMenuItem;

                    if (miNext != null)
                    {
                        // Tag was filled with the PortDescription when
                        // toolStripComboBoxSerialOptions_DropDown built the list.
                        PortDescription pd = miNext.Tag as PortDescription;
                        string config = "19200,N,8,1";

                        try
                        {
                            comms = new OSIApplicationLayer(this, updateLinkState, pd, config);
                            comms.Open();
                            comms.BreakState = true;
                        }
                        catch
                        {
                            // A failed open leaves comms null, so the button keeps its play image
                            // and the next click tries again.
                            comms = null;
                        }

                        if (comms != null)
                        {
                            // The pause image marks an open link; the close branch below puts the
                            // play image back.
                            toolStripButtonStart.Image = Resources.pause;
                        }
                    }
                }
            }
            else
            {
                // Cleared before closing, so a reply that arrives during the close does not queue
                // another poll.
                isPolling = false;

                try
                {
                    comms.Close();
                    comms = null;
                }
                catch
                {
                }

                toolStripButtonStart.Image = Resources.play;
            }
        }

        /// <summary>
        /// Directory of the running executable; recordings are written there.
        /// </summary>
        private string filePath
        {
            get
            {
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }

        /// <summary>
        /// The file goes beside the executable, with a name at minute resolution and unpadded
        /// fields. FileMode.Create truncates an existing file, so a second recording started within
        /// the same minute replaces the first.
        /// </summary>
        private void buttonRecordingStart_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            string name = String.Format("TCDRecording {0} {1} {2} @ {3} {4}.csv",
                now.Year, now.Month, now.Day, now.Hour, now.Minute);

            string filename = Path.Combine(filePath, name);

            // The label shows only the file name, not the folder.
            labelFileName.Text = name;

            rStream = new StreamWriter(new FileStream(filename, FileMode.Create));

            // The header is written once at creation; data rows come from onRxLiveReading in the
            // same column order.
            rStream.WriteLine("Time,Ch#1x1,Ch#1x4,Ch#2x1,Ch#2x4,Ch#3x1,Ch#3x4,MVDD,Noise,RTD1-SP,RTD1-Deg.C.,RTD1-PWM,RTD2-SP,RTD2-Deg.C.,RTD2-PWM,DAC1,DAC2,DAC3,MUX1,MUX2,MUX3");

            // Taken from the spinner at start. Later spinner changes reach storageInterval through
            // numericUpDownStorageInterval_ValueChanged, even while recording.
            storageInterval = Convert.ToInt64(numericUpDownStorageInterval.Value);

            // Set to the start time, so the first row is written once a full interval has passed.
            timestamp = now.Ticks;

            // rStream is now set, so while polling this disables Start and enables Stop.
            setViewerState();
        }

        private void buttonRecordingStop_Click(object sender, EventArgs e)
        {
            stopRecording();
        }

        /// <summary>
        /// Leaves the file alone when none is open, but always resets the label and the buttons.
        /// </summary>
        void stopRecording()
        {
            if (rStream != null)
            {
                rStream.Flush();
                rStream.Close();
                // Nulled so the next poll reply writes no row and setViewerState re-enables Start.
                rStream = null;
            }

            // setViewerState sets this text only when not polling, so it is set here for the
            // polling case as well.
            labelFileName.Text = "Inactive";

            setViewerState();
        }

        /// <summary>
        /// Polling starts only with an open link. needsRefresh is set so the first reply loads the
        /// editors. Turning live reading off also closes any recording.
        /// </summary>
        private void checkBoxReadLive_CheckedChanged(object sender, EventArgs e)
        {
            // Live reading needs an open link, so with comms null the box is forced back to
            // unchecked below.
            if (comms != null)
            {
                if (checkBoxReadLive.Checked)
                {
                    // The poll stream is created once and reused for every request.
                    if (mVStream == null)
                        mVStream = new CommStream(onRxLiveReading);

                    // Set before the first send, so the reply handler keeps queuing polls.
                    isPolling = true;
                    needsRefresh = true;
                    // With isPolling true and no file open, this enables Start Recording.
                    setViewerState();
                    sendPollLiveMessage();
                }
                else
                {
                    // A reply already in flight still arrives and updates the display, but
                    // onRxLiveReading queues no further poll.
                    isPolling = false;
                    // Recording runs only with live data, so it ends here too.
                    stopRecording();
                }
            }
            else
            {
                isPolling = false;
                stopRecording();
                // Forcing Checked to false re-raises this event once. comms is still null, so the
                // handler lands here again, and the second set changes nothing.
                checkBoxReadLive.Checked = false;
            }
        }
        
        void sendPollLiveMessage()
        {
            // Emptied first, because the same stream object is re-sent after every reply.
            mVStream.SetLength(0);
            // The poll frame is two bytes, 0xff then READRAW, with no channel byte, unlike frames
            // from prepCommand.
            mVStream.WriteByte(0xff);
            mVStream.WriteByte(TCDSENSOR_CMD_READRAW);

            // The reply returns to onRxLiveReading, the handler given when mVStream was created.
            comms.AddMessage(mVStream);
        }

        /// <summary>
        /// Called for each poll reply. Its steps run in a fixed order: count down pollDelay, parse,
        /// update the labels and editors, write a CSV row if one is due, then queue the next poll.
        /// </summary>
        void onRxLiveReading(CommStream stream)
        {
            // Only CommResponseCode.Success is treated as carrying data; any other code leaves
            // ioCardDat, the display and the recording untouched.
            if(stream.ResponseCode == CommResponseCode.Success) 
            {
                // A reply that counts pollDelay down to zero forces a full refresh. The editors
                // are re-read from the card two replies after a setting change and ten after an
                // auto-zero. Only successful replies count down.
                if(pollDelay > 0)
                {
                    // Example: after an auto-zero sets 10, replies one to nine only decrement it
                    // and reply ten sets needsRefresh. A command acknowledged through
                    // onCommandSent can set needsRefresh sooner, so the countdown adds a later
                    // reload on top.
                    pollDelay--;
                    if (pollDelay == 0)
                        needsRefresh = true;
                }

                // Parse must run before needsRefresh is cleared below. With it false, setpoint and
                // gains keep their previously parsed values, and only temperature and PWM are
                // read.
                ioCardDat.Parse(stream, needsRefresh);

                try
                {
                    // While isUpdate is set, the ValueChanged and SelectedIndexChanged handlers
                    // and sendCommand itself send nothing. Writing the card's values into the
                    // editors therefore does not echo them back as commands.
                    isUpdate = true;

                    // NumericUpDown.Value throws for values outside its Minimum..Maximum range.
                    // The PID editors keep the default 0..100, and numericUpDown5 goes to 200.
                    // Convert.ToDecimal throws on NaN or infinity. Either way, such a card value
                    // jumps to the catch and skips every later update in this try for this reply.
                    if (needsRefresh)
                    {
                        numericUpDownRTD1Setpoint.Value = Convert.ToDecimal(ioCardDat.Rtd[0].setpoint);
                        numericUpDownRTD1Proportion.Value = Convert.ToDecimal(ioCardDat.Rtd[0].pGain);
                        numericUpDownRTD1Integral.Value = Convert.ToDecimal(ioCardDat.Rtd[0].iGain);
                        numericUpDownRTD1Derivative.Value = Convert.ToDecimal(ioCardDat.Rtd[0].dGain);
                        numericUpDownRTD1Windup.Value = Convert.ToDecimal(ioCardDat.Rtd[0].windUp);
                    }

                    // Temperature and PWM are shown on every reply, refresh or not, with three
                    // decimals.
                    labelRTD1mV.Text = ioCardDat.Rtd[0].degreesC.ToString("F3");
                    labelRTD1PWM.Text = ioCardDat.Rtd[0].pwm.ToString("F3");

                    if (needsRefresh)
                    {
                        numericUpDown5.Value = Convert.ToDecimal(ioCardDat.Rtd[1].setpoint);
                        numericUpDown4.Value = Convert.ToDecimal(ioCardDat.Rtd[1].pGain);
                        numericUpDown3.Value = Convert.ToDecimal(ioCardDat.Rtd[1].iGain);
                        numericUpDown2.Value = Convert.ToDecimal(ioCardDat.Rtd[1].dGain);
                        numericUpDown1.Value = Convert.ToDecimal(ioCardDat.Rtd[1].windUp);
                    }

                    labelRTD2mV.Text = ioCardDat.Rtd[1].degreesC.ToString("F3");
                    labelRTD2PWM.Text = ioCardDat.Rtd[1].pwm.ToString("F3");

                    // Even indices go to the x1 labels and odd ones to the x2 labels of op amps 1,
                    // 2 and 3 in turn.
                    labelOp1x1.Text = ioCardDat.mV[0].ToString("F3");
                    labelOp1x2.Text = ioCardDat.mV[1].ToString("F3");
                    labelOp2x1.Text = ioCardDat.mV[2].ToString("F3");
                    labelOp2x2.Text = ioCardDat.mV[3].ToString("F3");
                    labelOp3x1.Text = ioCardDat.mV[4].ToString("F3");
                    labelOp3x2.Text = ioCardDat.mV[5].ToString("F3");

                    // label14 and label16 sit beside the MVDD and Ref. Noise captions.
                    label14.Text = ioCardDat.MVDD.ToString("F3");
                    label16.Text = ioCardDat.noise.ToString("F3");

                    if (needsRefresh)
                    {
                        // Raw counts become the -1000..1000 control scale, so raw 0 shows as
                        // -1000.
                        numericUpDownDAC1.Value = dac_set(ioCardDat.DAC[0]);
                        numericUpDownDAC2.Value = dac_set(ioCardDat.DAC[1]);
                        numericUpDownDAC3.Value = dac_set(ioCardDat.DAC[2]);

                        // Setting SelectedIndex raises SelectedIndexChanged, but the MUX handlers
                        // send nothing while isUpdate is true.
                        updateMux(comboBoxMUX1, ioCardDat.MUX[0]);
                        updateMux(comboBoxMUX2, ioCardDat.MUX[1]);
                        updateMux(comboBoxMUX3, ioCardDat.MUX[2]);
                    }

                    // On success, cleared only after all three refresh blocks have run, so every
                    // editor is loaded from the same reply.
                    needsRefresh = false;

                    isUpdate = false;
                }
                catch
                {
                    // A throw partway leaves earlier editors updated and later ones not.
                    // needsRefresh still clears, so the rest wait for the next refresh trigger.
                    // isUpdate must clear here too, or every editor handler would stop sending.
                    needsRefresh = false;
                    isUpdate = false;
                }

                // Rows are written only for successful replies, so a failed reply never produces a
                // row.
                if (rStream != null)
                {
                    DateTime now = DateTime.Now;
                    long nowTicks = now.Ticks;

                    // Counts whole seconds, truncated, so 1.9 s counts as 1. Take an interval of 1
                    // with replies every 0.4 s: a row lands on the third reply after each write,
                    // at 1.2 s. This is because timestamp moves to the write time rather than
                    // advancing by the interval.
                    long deltaT = (nowTicks - timestamp) / TimeSpan.TicksPerSecond;

                    if (deltaT >= storageInterval)
                    {
                        // Clears the text left from the previous row.
                        sb.Length = 0;
                        timestamp = nowTicks;
                        // The time field starts with an apostrophe and uses the short date plus
                        // unpadded hour, minute and second, for example 14:3:7.
                        sb.AppendFormat("'{0} {1}:{2}:{3},", now.ToShortDateString(),
                            now.Hour, now.Minute, now.Second);

                        // Column order must match the header written in
                        // buttonRecordingStart_Click. That is 6 channels, MVDD and noise, then 3
                        // columns per RTD, 3 DAC values and 3 MUX names, 21 fields in all with the
                        // time.
                        sb.AppendFormat("{0:F3},{1:F3},{2:F3},{3:F3},{4:F3},{5:F3},{6:F3},{7:F3},",
                            ioCardDat.mV[0], ioCardDat.mV[1], ioCardDat.mV[2], ioCardDat.mV[3],
                            ioCardDat.mV[4], ioCardDat.mV[5], ioCardDat.MVDD, ioCardDat.noise);

                        // RTD.ToString gives setpoint, temperature and PWM. The setpoint is
                        // whatever was parsed at the last refresh, not a fresh reading.
                        sb.Append(ioCardDat.Rtd[0].ToString() + ",");
                        sb.Append(ioCardDat.Rtd[1].ToString() + ",");

                        // DAC columns are logged on the -1000..1000 scale, not as raw counts.
                        sb.AppendFormat("{0:F2},{1:F2},{2:F2},", dac_convert(ioCardDat.DAC[0]), dac_convert(ioCardDat.DAC[1]), dac_convert(ioCardDat.DAC[2]));

                        // MUX columns take the combo box text. They show what is selected on
                        // screen, which can include a choice the card has not yet reported back.
                        sb.AppendFormat("{0},{1},{2}", comboBoxMUX1.Text, comboBoxMUX2.Text, comboBoxMUX3.Text);

                        // WriteLine buffers in the StreamWriter; stopRecording and Dispose flush
                        // it to disk.
                        rStream.WriteLine(sb.ToString());
                    }
                }
            }

            // This sits outside the success check, so a failed reply still queues the next poll.
            // Polling stops only when isPolling is cleared. Because each reply queues the next
            // request, polling runs at the link's round-trip rate.
            if(isPolling)
                sendPollLiveMessage();
        }

        /// <summary>
        /// Card MUX codes 0..3 map to combo indices 1..4, and any other code shows index 0. The
        /// item order in each combo box must stay in step with this and with the
        /// SelectedIndexChanged handlers.
        /// </summary>
        void updateMux(ComboBox cb, byte value)
        {
            // Example: a card code of 2 selects index 3, while 0xff or any code above 3 selects
            // index 0.
            switch (value)
            {
                case 0:
                    cb.SelectedIndex = 1;
                    break;
                case 1:
                    cb.SelectedIndex = 2;
                    break;
                case 2:
                    cb.SelectedIndex = 3;
                    break;
                case 3:
                    cb.SelectedIndex = 4;
                    break;
                default:
                    cb.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Recording buttons are enabled only while polling. Even then, only one of Start and Stop
        /// is enabled, depending on whether a file is open.
        /// </summary>
        void setViewerState()
        {
            // Derives button state only from isPolling and rStream, so callers must update those
            // fields before calling it.
            if (!isPolling)
            {
                labelFileName.Text = "Inactive";
                setButtonState(buttonRecordingStart, false);
                setButtonState(buttonRecordingStop, false);
            }
            else
            {
                if (rStream != null)
                {
                    setButtonState(buttonRecordingStart, false);
                    setButtonState(buttonRecordingStop, true);
                }
                else
                {
                    setButtonState(buttonRecordingStart, true);
                    setButtonState(buttonRecordingStop, false);
                }
            }
        }

        /// <summary>
        /// Pairs Enabled with a text colour: black when enabled, light grey when disabled. This is
        /// the same grey the designer gives both recording buttons at first.
        /// </summary>
        static void setButtonState(Button b, bool state)
        {
            if (state)
            {
                b.Enabled = true;
                b.ForeColor = Color.Black;
            }
            else
            {
                b.Enabled = false;
                b.ForeColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Takes effect on the next reply of a running recording, since onRxLiveReading reads
        /// storageInterval each time.
        /// </summary>
        private void numericUpDownStorageInterval_ValueChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
                storageInterval = Convert.ToInt64(numericUpDownStorageInterval.Value);
        }

        /// <summary>
        /// Convert.ToSingle keeps about seven significant digits, so an editor value such as
        /// 12.3456789 goes out as roughly 12.345679.
        /// </summary>
        private void numericUpDownRTD1Setpoint_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_SETPOINT, 0x00, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDownRTD1Proportion_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_PGAIN, 0x00, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDownRTD1Integral_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_IGAIN, 0x00, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDownRTD1Derivative_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_DGAIN, 0x00, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDownRTD1Windup_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_WINDUP, 0x00, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        /// <summary>
        /// numericUpDown5 down to numericUpDown1 are the second loop's setpoint, P, I, D and
        /// windup, and they send on channel 0x01. The RTD1 controls send on channel 0x00.
        /// </summary>
        private void numericUpDown5_ValueChanged(object sender, EventArgs e)
        {
            // Same conversion as the RTD1 handlers, sent with channel 0x01.
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_SETPOINT, 0x01, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_PGAIN, 0x01, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_IGAIN, 0x01, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_DGAIN, 0x01, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if(!isUpdate)
                sendCommand(TCDSENSOR_CMD_WINDUP, 0x01, Convert.ToSingle(((NumericUpDown)sender).Value));
        }

        private void comboBoxMUX1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
            {
                // Index 0 goes out as 0xff and indices 1..4 as codes 0..3, the inverse of
                // updateMux. The literals fit a byte, so these calls bind to the byte overload of
                // sendCommand.
                switch (((ComboBox)sender).SelectedIndex)
                {
                    case 0:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x00, 0xff);
                        break;
                    case 1:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x00, 0x00);
                        break;
                    case 2:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x00, 0x01);
                        break;
                    case 3:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x00, 0x02);
                        break;
                    case 4:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x00, 0x03);
                        break;
                }
            }
        }

        private void comboBoxMUX2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
            {
                // A SelectedIndex of -1, when no list item is selected, matches no case here or in
                // the other two MUX handlers, so nothing is sent.
                switch (((ComboBox)sender).SelectedIndex)
                {
                    case 0:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x01, 0xff);
                        break;
                    case 1:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x01, 0x00);
                        break;
                    case 2:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x01, 0x01);
                        break;
                    case 3:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x01, 0x02);
                        break;
                    case 4:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x01, 0x03);
                        break;
                }
            }
        }

        private void comboBoxMUX3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
            {
                switch (((ComboBox)sender).SelectedIndex)
                {
                    case 0:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x02, 0xff);
                        break;
                    case 1:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x02, 0x00);
                        break;
                    case 2:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x02, 0x01);
                        break;
                    case 3:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x02, 0x02);
                        break;
                    case 4:
                        sendCommand(TCDSENSOR_CMD_SETMUX, 0x02, 0x03);
                        break;
                }
            }
        }

        /// <summary>
        /// Passing the decimal Value selects the decimal overload of sendCommand, which converts it
        /// through dac_get.
        /// </summary>
        private void numericUpDownDAC1_ValueChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
                sendCommand(TCDSENSOR_CMD_SETDAC, 0x00, ((NumericUpDown)sender).Value);
        }

        private void numericUpDownDAC2_ValueChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
                sendCommand(TCDSENSOR_CMD_SETDAC, 0x01, ((NumericUpDown)sender).Value);
        }

        private void numericUpDownDAC3_ValueChanged(object sender, EventArgs e)
        {
            if (!isUpdate)
                sendCommand(TCDSENSOR_CMD_SETDAC, 0x02, ((NumericUpDown)sender).Value);
        }

        /// <summary>
        /// One-byte value form, used for MUX codes. Like the other overloads, it sends nothing
        /// without a link or during a display update. It sets pollDelay so the card's readback
        /// reloads the editors two replies later.
        /// </summary>
        void sendCommand(byte cmd, byte channel, byte value)
        {
            // The frame becomes 0xff, cmd and channel, followed by the value written below.
            if(!isUpdate && comms != null)
            {
                CommStream stream = prepCommand(cmd, channel);

                stream.Write(value);

                // The acknowledgement comes back to onCommandSent, not to the poll handler.
                comms.AddMessage(stream);

                // Set when the command is queued, before its acknowledgement arrives, and counted
                // down only by successful poll replies.
                pollDelay = 2;
            }
        }
        /// <summary>
        /// DAC form: the -1000..1000 control value goes out as the raw ushort from dac_get.
        /// </summary>
        void sendCommand(byte cmd, byte channel, decimal value)
        {
            if (!isUpdate && comms != null)
            {
                CommStream stream = prepCommand(cmd, channel);

                // Example: 500 gives (500 + 1000) * 32.7675 = 49151.25, which goes out as 49151.
                stream.Write(dac_get(value));

                comms.AddMessage(stream);

                pollDelay = 2;
            }
        }

        /// <summary>
        /// Auto-zero carries no value byte and does not check isUpdate. pollDelay is set to 10
        /// rather than 2, so the editors are re-read ten replies later.
        /// </summary>
        private void buttonOpAmp1Zero_Click(object sender, EventArgs e)
        {
            if (comms == null)
                return;

            // Three-byte frame: 0xff, AUTOZERO, then op amp index 0; the other two buttons send 1
            // and 2.
            CommStream stream = prepCommand(TCDSENSOR_CMD_AUTOZERO, 0x00);

            comms.AddMessage(stream);
            pollDelay = 10;
        }

        private void buttonOpAmp2Zero_Click(object sender, EventArgs e)
        {
            if (comms == null)
                return;

            CommStream stream = prepCommand(TCDSENSOR_CMD_AUTOZERO, 0x01);

            comms.AddMessage(stream);
            pollDelay = 10;
        }

        private void buttonOpAmp3Zero_Click(object sender, EventArgs e)
        {
            if (comms == null)
                return;

            CommStream stream = prepCommand(TCDSENSOR_CMD_AUTOZERO, 0x02);

            comms.AddMessage(stream);
            pollDelay = 10;
        }

        /// <summary>
        /// PID form: setpoint, gains and windup go out as a float.
        /// </summary>
        void sendCommand(byte cmd, byte channel, float value)
        {
            if (!isUpdate && comms != null)
            {
                CommStream stream = prepCommand(cmd, channel);

                // Unlike the DAC overload, the value goes out as the float itself, with no
                // scaling.
                stream.Write(value);

                comms.AddMessage(stream);

                pollDelay = 2;
            }
        }

        /// <summary>
        /// Every command frame is 0xff, the command code and the channel byte, with any value
        /// appended by the caller. Its reply goes to onCommandSent, not to the live-reading
        /// handler, so it never updates the display.
        /// </summary>
        CommStream prepCommand(byte cmd, byte channel)
        {
            // Each command gets a new stream, unlike the single reused poll stream, so commands
            // queued back to back do not share a buffer.
            CommStream stream = new CommStream(onCommandSent);

            stream.WriteByte(0xff);
            stream.WriteByte(cmd);
            stream.WriteByte(channel);

            return stream;
        }

        /// <summary>
        /// Any acknowledged command marks the editors for reload from the next poll reply.
        /// </summary>
        void onCommandSent(CommStream stream)
        {
            // A failed acknowledgement leaves needsRefresh as it is; the pollDelay countdown still
            // forces a reload later.
            if (stream.ResponseCode == CommResponseCode.Success)
                needsRefresh = true;
        }

        /// <summary>
        /// Maps raw 0..65535 onto -1000..1000: 0 gives -1000, 65535 gives 1000, and 32768 gives
        /// about 0.0153.
        /// </summary>
        static float dac_convert(ushort value)
        {
            // Example: raw 16384 gives 16384 * 0.0305180 - 1000, about -499.992.
            float engVal = (((float)value - (float)rawLo) * cFactor + engLo);

            return engVal;
        }

        /// <summary>
        /// Same mapping as dac_convert, returned as a decimal for the DAC controls.
        /// </summary>
        static decimal dac_set(ushort value)
        {
            // The float result goes through Convert.ToDecimal, which keeps about seven significant
            // digits, and the DAC editors display two decimals.
            float engVal = (((float)value - (float)rawLo) * cFactor + engLo);

            return Convert.ToDecimal(engVal);
        }

        /// <summary>
        /// Inverse of dac_convert. An input of 0 gives (0 + 1000) * 32.7675 = 32767.5, which
        /// Convert.ToUInt16 rounds to even, giving 32768. An input of -1000 gives 0, and 1000 gives
        /// 65535. Values outside -1000..1000 land outside the ushort range and make
        /// Convert.ToUInt16 throw; the DAC controls are bounded to that range.
        /// </summary>
        static ushort dac_get(decimal value) 
        {
            float engVal = Convert.ToSingle(value);

            float iVal = (engVal - engLo) * iFactor  + (float)rawLo;

            return Convert.ToUInt16(iVal);

        }

        #region Spectral Factors

        const ushort rawLo = 0x0000;
        const ushort rawHi = 0xffff;
        const float rawRange = 65535.0f;

        const float engLo = -1000.0f;
        const float engHi = 1000.0f;
        const float engRange = 2000.0f;

        /// <summary>
        /// Engineering units per raw count, used by dac_convert and dac_set.
        /// </summary>
        const float cFactor = 2000.0f / 65535.0f;  // = 0.03051804447174072
        /// <summary>
        /// Raw counts per engineering unit, used by dac_get.
        /// </summary>
        const float iFactor = 65535.0f / 2000.0f;  // = 32.7675


        #endregion

        #region Designer I/O

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleared first, so a reply arriving during teardown queues no new poll.
                isPolling = false;

                // Closes an open recording as stopRecording does, without touching any controls.
                if (rStream != null)
                {
                    rStream.Flush();
                    rStream.Close();
                    rStream = null;
                }

                if (comms != null)
                {
                    try
                    {
                        // A throw from Close is ignored, so disposal of components and the base
                        // class still runs.
                        comms.Close();
                    }
                    catch
                    {
                    }
                    // Nulled whether or not Close succeeded.
                    comms = null;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each handler is attached after its control's initial Value or Text is set, so none of
        /// them runs while the panel is being built.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxSerialOptions = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.labelOp3x1 = new System.Windows.Forms.Label();
            this.checkBoxReadLive = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelRTD1PWM = new System.Windows.Forms.Label();
            this.labelRTD1mV = new System.Windows.Forms.Label();
            this.numericUpDownRTD1Windup = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRTD1Derivative = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRTD1Integral = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRTD1Proportion = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRTD1Setpoint = new System.Windows.Forms.NumericUpDown();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.labelRTD2PWM = new System.Windows.Forms.Label();
            this.labelRTD2mV = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonRecordingStop = new System.Windows.Forms.Button();
            this.buttonRecordingStart = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.numericUpDownStorageInterval = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonOpAmp1Zero = new System.Windows.Forms.Button();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.labelOp1x2 = new System.Windows.Forms.Label();
            this.labelOp1x1 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.numericUpDownDAC1 = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxMUX1 = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonOpAmp2Zero = new System.Windows.Forms.Button();
            this.labelOp2x2 = new System.Windows.Forms.Label();
            this.numericUpDownDAC2 = new System.Windows.Forms.NumericUpDown();
            this.labelOp2x1 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBoxMUX2 = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonOpAmp3Zero = new System.Windows.Forms.Button();
            this.labelOp3x2 = new System.Windows.Forms.Label();
            this.numericUpDownDAC3 = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.comboBoxMUX3 = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Windup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Derivative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Integral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Proportion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Setpoint)).BeginInit();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageInterval)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC2)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC3)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxSerialOptions,
            this.toolStripSeparator1,
            this.toolStripButtonStart,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(851, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripComboBoxSerialOptions
            // 
            this.toolStripComboBoxSerialOptions.Name = "toolStripComboBoxSerialOptions";
            this.toolStripComboBoxSerialOptions.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxSerialOptions.DropDown += new System.EventHandler(this.toolStripComboBoxSerialOptions_DropDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(40, 25);
            // 
            // toolStripButtonStart
            // 
            this.toolStripButtonStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStart.Image = global::Mibedor.ICE.MFC.Properties.Resources.play;
            this.toolStripButtonStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStart.Name = "toolStripButtonStart";
            this.toolStripButtonStart.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonStart.Text = "toolStripButton1";
            this.toolStripButtonStart.ToolTipText = "Enable/Disable Port";
            this.toolStripButtonStart.Click += new System.EventHandler(this.toolStripButtonStart_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(40, 25);
            // 
            // labelOp3x1
            // 
            this.labelOp3x1.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp3x1.Location = new System.Drawing.Point(127, 33);
            this.labelOp3x1.Name = "labelOp3x1";
            this.labelOp3x1.Size = new System.Drawing.Size(60, 24);
            this.labelOp3x1.TabIndex = 11;
            this.labelOp3x1.Text = "0.0";
            this.labelOp3x1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxReadLive
            // 
            this.checkBoxReadLive.AutoSize = true;
            this.checkBoxReadLive.ForeColor = System.Drawing.Color.White;
            this.checkBoxReadLive.Location = new System.Drawing.Point(3, 34);
            this.checkBoxReadLive.Name = "checkBoxReadLive";
            this.checkBoxReadLive.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxReadLive.Size = new System.Drawing.Size(75, 17);
            this.checkBoxReadLive.TabIndex = 6;
            this.checkBoxReadLive.Text = "Read Live";
            this.checkBoxReadLive.UseVisualStyleBackColor = true;
            this.checkBoxReadLive.CheckedChanged += new System.EventHandler(this.checkBoxReadLive_CheckedChanged);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.labelRTD1PWM, 1, 6);
            this.tableLayoutPanel4.Controls.Add(this.labelRTD1mV, 1, 5);
            this.tableLayoutPanel4.Controls.Add(this.numericUpDownRTD1Windup, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.numericUpDownRTD1Derivative, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.numericUpDownRTD1Integral, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.numericUpDownRTD1Proportion, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.numericUpDownRTD1Setpoint, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label29, 0, 6);
            this.tableLayoutPanel4.Controls.Add(this.label28, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.label27, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.label26, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.label25, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.label24, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.label23, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(349, 214);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 7;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(171, 173);
            this.tableLayoutPanel4.TabIndex = 8;
            // 
            // labelRTD1PWM
            // 
            this.labelRTD1PWM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRTD1PWM.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelRTD1PWM.Location = new System.Drawing.Point(88, 144);
            this.labelRTD1PWM.Name = "labelRTD1PWM";
            this.labelRTD1PWM.Size = new System.Drawing.Size(80, 29);
            this.labelRTD1PWM.TabIndex = 19;
            this.labelRTD1PWM.Text = "0.0";
            this.labelRTD1PWM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRTD1mV
            // 
            this.labelRTD1mV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRTD1mV.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelRTD1mV.Location = new System.Drawing.Point(88, 120);
            this.labelRTD1mV.Name = "labelRTD1mV";
            this.labelRTD1mV.Size = new System.Drawing.Size(80, 24);
            this.labelRTD1mV.TabIndex = 18;
            this.labelRTD1mV.Text = "0.0";
            this.labelRTD1mV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownRTD1Windup
            // 
            this.numericUpDownRTD1Windup.DecimalPlaces = 7;
            this.numericUpDownRTD1Windup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRTD1Windup.Location = new System.Drawing.Point(88, 99);
            this.numericUpDownRTD1Windup.Name = "numericUpDownRTD1Windup";
            this.numericUpDownRTD1Windup.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownRTD1Windup.TabIndex = 17;
            this.numericUpDownRTD1Windup.ValueChanged += new System.EventHandler(this.numericUpDownRTD1Windup_ValueChanged);
            // 
            // numericUpDownRTD1Derivative
            // 
            this.numericUpDownRTD1Derivative.DecimalPlaces = 7;
            this.numericUpDownRTD1Derivative.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRTD1Derivative.Location = new System.Drawing.Point(88, 75);
            this.numericUpDownRTD1Derivative.Name = "numericUpDownRTD1Derivative";
            this.numericUpDownRTD1Derivative.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownRTD1Derivative.TabIndex = 16;
            this.numericUpDownRTD1Derivative.ValueChanged += new System.EventHandler(this.numericUpDownRTD1Derivative_ValueChanged);
            // 
            // numericUpDownRTD1Integral
            // 
            this.numericUpDownRTD1Integral.DecimalPlaces = 7;
            this.numericUpDownRTD1Integral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRTD1Integral.Location = new System.Drawing.Point(88, 51);
            this.numericUpDownRTD1Integral.Name = "numericUpDownRTD1Integral";
            this.numericUpDownRTD1Integral.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownRTD1Integral.TabIndex = 15;
            this.numericUpDownRTD1Integral.ValueChanged += new System.EventHandler(this.numericUpDownRTD1Integral_ValueChanged);
            // 
            // numericUpDownRTD1Proportion
            // 
            this.numericUpDownRTD1Proportion.DecimalPlaces = 7;
            this.numericUpDownRTD1Proportion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRTD1Proportion.Location = new System.Drawing.Point(88, 27);
            this.numericUpDownRTD1Proportion.Name = "numericUpDownRTD1Proportion";
            this.numericUpDownRTD1Proportion.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownRTD1Proportion.TabIndex = 14;
            this.numericUpDownRTD1Proportion.ValueChanged += new System.EventHandler(this.numericUpDownRTD1Proportion_ValueChanged);
            // 
            // numericUpDownRTD1Setpoint
            // 
            this.numericUpDownRTD1Setpoint.DecimalPlaces = 7;
            this.numericUpDownRTD1Setpoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRTD1Setpoint.Location = new System.Drawing.Point(88, 3);
            this.numericUpDownRTD1Setpoint.Name = "numericUpDownRTD1Setpoint";
            this.numericUpDownRTD1Setpoint.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownRTD1Setpoint.TabIndex = 13;
            this.numericUpDownRTD1Setpoint.ValueChanged += new System.EventHandler(this.numericUpDownRTD1Setpoint_ValueChanged);
            // 
            // label29
            // 
            this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label29.ForeColor = System.Drawing.Color.White;
            this.label29.Location = new System.Drawing.Point(3, 144);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(79, 29);
            this.label29.TabIndex = 12;
            this.label29.Text = "PWM";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label28
            // 
            this.label28.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label28.ForeColor = System.Drawing.Color.White;
            this.label28.Location = new System.Drawing.Point(3, 120);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(79, 24);
            this.label28.TabIndex = 10;
            this.label28.Text = "Temp. (C)";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label27
            // 
            this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label27.ForeColor = System.Drawing.Color.White;
            this.label27.Location = new System.Drawing.Point(3, 96);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(79, 24);
            this.label27.TabIndex = 8;
            this.label27.Text = "Windup";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            this.label26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label26.ForeColor = System.Drawing.Color.White;
            this.label26.Location = new System.Drawing.Point(3, 72);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(79, 24);
            this.label26.TabIndex = 6;
            this.label26.Text = "Derivative";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label25
            // 
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.ForeColor = System.Drawing.Color.White;
            this.label25.Location = new System.Drawing.Point(3, 48);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(79, 24);
            this.label25.TabIndex = 4;
            this.label25.Text = "Integral";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(3, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(79, 24);
            this.label24.TabIndex = 2;
            this.label24.Text = "Proportial";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label23
            // 
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(3, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(79, 24);
            this.label23.TabIndex = 0;
            this.label23.Text = "Setpoint";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.labelRTD2PWM, 1, 6);
            this.tableLayoutPanel5.Controls.Add(this.labelRTD2mV, 1, 5);
            this.tableLayoutPanel5.Controls.Add(this.numericUpDown1, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this.numericUpDown2, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.numericUpDown3, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.numericUpDown4, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.numericUpDown5, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.label32, 0, 6);
            this.tableLayoutPanel5.Controls.Add(this.label33, 0, 5);
            this.tableLayoutPanel5.Controls.Add(this.label34, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.label35, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.label36, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.label37, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label38, 0, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(571, 214);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 7;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(194, 173);
            this.tableLayoutPanel5.TabIndex = 9;
            // 
            // labelRTD2PWM
            // 
            this.labelRTD2PWM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRTD2PWM.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelRTD2PWM.Location = new System.Drawing.Point(100, 144);
            this.labelRTD2PWM.Name = "labelRTD2PWM";
            this.labelRTD2PWM.Size = new System.Drawing.Size(91, 29);
            this.labelRTD2PWM.TabIndex = 19;
            this.labelRTD2PWM.Text = "0.0";
            this.labelRTD2PWM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelRTD2mV
            // 
            this.labelRTD2mV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRTD2mV.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelRTD2mV.Location = new System.Drawing.Point(100, 120);
            this.labelRTD2mV.Name = "labelRTD2mV";
            this.labelRTD2mV.Size = new System.Drawing.Size(91, 24);
            this.labelRTD2mV.TabIndex = 18;
            this.labelRTD2mV.Text = "0.0";
            this.labelRTD2mV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.DecimalPlaces = 7;
            this.numericUpDown1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown1.Location = new System.Drawing.Point(100, 99);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown1.TabIndex = 17;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.DecimalPlaces = 7;
            this.numericUpDown2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown2.Location = new System.Drawing.Point(100, 75);
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown2.TabIndex = 16;
            this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // numericUpDown3
            // 
            this.numericUpDown3.DecimalPlaces = 7;
            this.numericUpDown3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown3.Location = new System.Drawing.Point(100, 51);
            this.numericUpDown3.Name = "numericUpDown3";
            this.numericUpDown3.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown3.TabIndex = 15;
            this.numericUpDown3.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.DecimalPlaces = 7;
            this.numericUpDown4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown4.Location = new System.Drawing.Point(100, 27);
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown4.TabIndex = 14;
            this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.DecimalPlaces = 7;
            this.numericUpDown5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown5.Location = new System.Drawing.Point(100, 3);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown5.TabIndex = 13;
            this.numericUpDown5.ValueChanged += new System.EventHandler(this.numericUpDown5_ValueChanged);
            // 
            // label32
            // 
            this.label32.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label32.ForeColor = System.Drawing.Color.White;
            this.label32.Location = new System.Drawing.Point(3, 144);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(91, 29);
            this.label32.TabIndex = 12;
            this.label32.Text = "PWM";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label33
            // 
            this.label33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label33.ForeColor = System.Drawing.Color.White;
            this.label33.Location = new System.Drawing.Point(3, 120);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(91, 24);
            this.label33.TabIndex = 10;
            this.label33.Text = "Temp. (C)";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label34
            // 
            this.label34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label34.ForeColor = System.Drawing.Color.White;
            this.label34.Location = new System.Drawing.Point(3, 96);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(91, 24);
            this.label34.TabIndex = 8;
            this.label34.Text = "Windup";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label35
            // 
            this.label35.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label35.ForeColor = System.Drawing.Color.White;
            this.label35.Location = new System.Drawing.Point(3, 72);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(91, 24);
            this.label35.TabIndex = 6;
            this.label35.Text = "Derivative";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label36
            // 
            this.label36.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label36.ForeColor = System.Drawing.Color.White;
            this.label36.Location = new System.Drawing.Point(3, 48);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(91, 24);
            this.label36.TabIndex = 4;
            this.label36.Text = "Integral";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label37
            // 
            this.label37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label37.ForeColor = System.Drawing.Color.White;
            this.label37.Location = new System.Drawing.Point(3, 24);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(91, 24);
            this.label37.TabIndex = 2;
            this.label37.Text = "Proportial";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label38
            // 
            this.label38.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label38.ForeColor = System.Drawing.Color.White;
            this.label38.Location = new System.Drawing.Point(3, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(91, 24);
            this.label38.TabIndex = 0;
            this.label38.Text = "Setpoint";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.ForeColor = System.Drawing.Color.White;
            this.labelFileName.Location = new System.Drawing.Point(352, 113);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(45, 13);
            this.labelFileName.TabIndex = 15;
            this.labelFileName.Text = "Inactive";
            // 
            // buttonRecordingStop
            // 
            this.buttonRecordingStop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonRecordingStop.Enabled = false;
            this.buttonRecordingStop.ForeColor = System.Drawing.Color.LightGray;
            this.buttonRecordingStop.Location = new System.Drawing.Point(349, 139);
            this.buttonRecordingStop.Name = "buttonRecordingStop";
            this.buttonRecordingStop.Size = new System.Drawing.Size(296, 23);
            this.buttonRecordingStop.TabIndex = 14;
            this.buttonRecordingStop.Text = "Stop Recording";
            this.buttonRecordingStop.UseVisualStyleBackColor = false;
            this.buttonRecordingStop.Click += new System.EventHandler(this.buttonRecordingStop_Click);
            // 
            // buttonRecordingStart
            // 
            this.buttonRecordingStart.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonRecordingStart.ForeColor = System.Drawing.Color.LightGray;
            this.buttonRecordingStart.Location = new System.Drawing.Point(349, 79);
            this.buttonRecordingStart.Name = "buttonRecordingStart";
            this.buttonRecordingStart.Size = new System.Drawing.Size(296, 23);
            this.buttonRecordingStart.TabIndex = 13;
            this.buttonRecordingStart.Text = "Start Recording";
            this.buttonRecordingStart.UseVisualStyleBackColor = false;
            this.buttonRecordingStart.Click += new System.EventHandler(this.buttonRecordingStart_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.ForeColor = System.Drawing.Color.White;
            this.label39.Location = new System.Drawing.Point(346, 37);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(133, 13);
            this.label39.TabIndex = 12;
            this.label39.Text = "Storage Interval (Seconds)";
            // 
            // numericUpDownStorageInterval
            // 
            this.numericUpDownStorageInterval.Location = new System.Drawing.Point(349, 53);
            this.numericUpDownStorageInterval.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDownStorageInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStorageInterval.Name = "numericUpDownStorageInterval";
            this.numericUpDownStorageInterval.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownStorageInterval.TabIndex = 11;
            this.numericUpDownStorageInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownStorageInterval.ValueChanged += new System.EventHandler(this.numericUpDownStorageInterval_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonOpAmp1Zero);
            this.groupBox1.Controls.Add(this.label41);
            this.groupBox1.Controls.Add(this.label40);
            this.groupBox1.Controls.Add(this.labelOp1x2);
            this.groupBox1.Controls.Add(this.labelOp1x1);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.numericUpDownDAC1);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.comboBoxMUX1);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(5, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 105);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Op Amp #1";
            // 
            // buttonOpAmp1Zero
            // 
            this.buttonOpAmp1Zero.ForeColor = System.Drawing.Color.Black;
            this.buttonOpAmp1Zero.Location = new System.Drawing.Point(18, 73);
            this.buttonOpAmp1Zero.Name = "buttonOpAmp1Zero";
            this.buttonOpAmp1Zero.Size = new System.Drawing.Size(94, 23);
            this.buttonOpAmp1Zero.TabIndex = 17;
            this.buttonOpAmp1Zero.Text = "Auto-Zero";
            this.buttonOpAmp1Zero.UseVisualStyleBackColor = true;
            this.buttonOpAmp1Zero.Click += new System.EventHandler(this.buttonOpAmp1Zero_Click);
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(231, 10);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(30, 23);
            this.label41.TabIndex = 16;
            this.label41.Text = "x2";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(143, 10);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(30, 23);
            this.label40.TabIndex = 15;
            this.label40.Text = "x1";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOp1x2
            // 
            this.labelOp1x2.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp1x2.Location = new System.Drawing.Point(214, 33);
            this.labelOp1x2.Name = "labelOp1x2";
            this.labelOp1x2.Size = new System.Drawing.Size(60, 24);
            this.labelOp1x2.TabIndex = 14;
            this.labelOp1x2.Text = "0.0";
            this.labelOp1x2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOp1x1
            // 
            this.labelOp1x1.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp1x1.Location = new System.Drawing.Point(129, 33);
            this.labelOp1x1.Name = "labelOp1x1";
            this.labelOp1x1.Size = new System.Drawing.Size(60, 24);
            this.labelOp1x1.TabIndex = 13;
            this.labelOp1x1.Text = "0.0";
            this.labelOp1x1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(179, 83);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 13);
            this.label21.TabIndex = 12;
            this.label21.Text = "DAC";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownDAC1
            // 
            this.numericUpDownDAC1.DecimalPlaces = 2;
            this.numericUpDownDAC1.Location = new System.Drawing.Point(147, 60);
            this.numericUpDownDAC1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownDAC1.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numericUpDownDAC1.Name = "numericUpDownDAC1";
            this.numericUpDownDAC1.Size = new System.Drawing.Size(94, 20);
            this.numericUpDownDAC1.TabIndex = 11;
            this.numericUpDownDAC1.ValueChanged += new System.EventHandler(this.numericUpDownDAC1_ValueChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(44, 20);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(31, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "MUX";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxMUX1
            // 
            this.comboBoxMUX1.FormattingEnabled = true;
            this.comboBoxMUX1.Items.AddRange(new object[] {
            "Disable",
            "TCD1 : TCD2",
            "TCD2 : TCD1",
            "TCD3 : TCD4",
            "TCD4 : TCD3"});
            this.comboBoxMUX1.Location = new System.Drawing.Point(18, 36);
            this.comboBoxMUX1.Name = "comboBoxMUX1";
            this.comboBoxMUX1.Size = new System.Drawing.Size(94, 21);
            this.comboBoxMUX1.TabIndex = 7;
            this.comboBoxMUX1.Text = "Disable";
            this.comboBoxMUX1.SelectedIndexChanged += new System.EventHandler(this.comboBoxMUX1_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonOpAmp2Zero);
            this.groupBox2.Controls.Add(this.labelOp2x2);
            this.groupBox2.Controls.Add(this.numericUpDownDAC2);
            this.groupBox2.Controls.Add(this.labelOp2x1);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.label45);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.comboBoxMUX2);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(6, 169);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(329, 105);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Op Amp #2";
            // 
            // buttonOpAmp2Zero
            // 
            this.buttonOpAmp2Zero.ForeColor = System.Drawing.Color.Black;
            this.buttonOpAmp2Zero.Location = new System.Drawing.Point(17, 72);
            this.buttonOpAmp2Zero.Name = "buttonOpAmp2Zero";
            this.buttonOpAmp2Zero.Size = new System.Drawing.Size(94, 23);
            this.buttonOpAmp2Zero.TabIndex = 21;
            this.buttonOpAmp2Zero.Text = "Auto-Zero";
            this.buttonOpAmp2Zero.UseVisualStyleBackColor = true;
            this.buttonOpAmp2Zero.Click += new System.EventHandler(this.buttonOpAmp2Zero_Click);
            // 
            // labelOp2x2
            // 
            this.labelOp2x2.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp2x2.Location = new System.Drawing.Point(212, 33);
            this.labelOp2x2.Name = "labelOp2x2";
            this.labelOp2x2.Size = new System.Drawing.Size(60, 24);
            this.labelOp2x2.TabIndex = 20;
            this.labelOp2x2.Text = "0.0";
            this.labelOp2x2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownDAC2
            // 
            this.numericUpDownDAC2.DecimalPlaces = 2;
            this.numericUpDownDAC2.Location = new System.Drawing.Point(145, 62);
            this.numericUpDownDAC2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownDAC2.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numericUpDownDAC2.Name = "numericUpDownDAC2";
            this.numericUpDownDAC2.Size = new System.Drawing.Size(94, 20);
            this.numericUpDownDAC2.TabIndex = 20;
            this.numericUpDownDAC2.ValueChanged += new System.EventHandler(this.numericUpDownDAC2_ValueChanged);
            // 
            // labelOp2x1
            // 
            this.labelOp2x1.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp2x1.Location = new System.Drawing.Point(127, 33);
            this.labelOp2x1.Name = "labelOp2x1";
            this.labelOp2x1.Size = new System.Drawing.Size(60, 24);
            this.labelOp2x1.TabIndex = 19;
            this.labelOp2x1.Text = "0.0";
            this.labelOp2x1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(182, 85);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(29, 13);
            this.label22.TabIndex = 19;
            this.label22.Text = "DAC";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(229, 10);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(30, 23);
            this.label44.TabIndex = 18;
            this.label44.Text = "x2";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(141, 10);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(30, 23);
            this.label45.TabIndex = 17;
            this.label45.Text = "x1";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(44, 20);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(31, 13);
            this.label18.TabIndex = 5;
            this.label18.Text = "MUX";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxMUX2
            // 
            this.comboBoxMUX2.FormattingEnabled = true;
            this.comboBoxMUX2.Items.AddRange(new object[] {
            "Disable",
            "TCD1 : TCD3",
            "TCD3 : TCD1",
            "TCD2 : TCD4",
            "TCD4 : TCD2"});
            this.comboBoxMUX2.Location = new System.Drawing.Point(17, 36);
            this.comboBoxMUX2.Name = "comboBoxMUX2";
            this.comboBoxMUX2.Size = new System.Drawing.Size(94, 21);
            this.comboBoxMUX2.TabIndex = 7;
            this.comboBoxMUX2.Text = "Disable";
            this.comboBoxMUX2.SelectedIndexChanged += new System.EventHandler(this.comboBoxMUX2_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonOpAmp3Zero);
            this.groupBox3.Controls.Add(this.labelOp3x2);
            this.groupBox3.Controls.Add(this.numericUpDownDAC3);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.comboBoxMUX3);
            this.groupBox3.Controls.Add(this.label46);
            this.groupBox3.Controls.Add(this.label47);
            this.groupBox3.Controls.Add(this.labelOp3x1);
            this.groupBox3.Controls.Add(this.label50);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(7, 281);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(328, 105);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Op Amp #3";
            // 
            // buttonOpAmp3Zero
            // 
            this.buttonOpAmp3Zero.ForeColor = System.Drawing.Color.Black;
            this.buttonOpAmp3Zero.Location = new System.Drawing.Point(16, 73);
            this.buttonOpAmp3Zero.Name = "buttonOpAmp3Zero";
            this.buttonOpAmp3Zero.Size = new System.Drawing.Size(94, 23);
            this.buttonOpAmp3Zero.TabIndex = 22;
            this.buttonOpAmp3Zero.Text = "Auto-Zero";
            this.buttonOpAmp3Zero.UseVisualStyleBackColor = true;
            this.buttonOpAmp3Zero.Click += new System.EventHandler(this.buttonOpAmp3Zero_Click);
            // 
            // labelOp3x2
            // 
            this.labelOp3x2.ForeColor = System.Drawing.Color.LawnGreen;
            this.labelOp3x2.Location = new System.Drawing.Point(212, 29);
            this.labelOp3x2.Name = "labelOp3x2";
            this.labelOp3x2.Size = new System.Drawing.Size(60, 32);
            this.labelOp3x2.TabIndex = 19;
            this.labelOp3x2.Text = "0.0";
            this.labelOp3x2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownDAC3
            // 
            this.numericUpDownDAC3.DecimalPlaces = 2;
            this.numericUpDownDAC3.Location = new System.Drawing.Point(145, 60);
            this.numericUpDownDAC3.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownDAC3.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numericUpDownDAC3.Name = "numericUpDownDAC3";
            this.numericUpDownDAC3.Size = new System.Drawing.Size(94, 20);
            this.numericUpDownDAC3.TabIndex = 21;
            this.numericUpDownDAC3.ValueChanged += new System.EventHandler(this.numericUpDownDAC3_ValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(182, 86);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(29, 13);
            this.label20.TabIndex = 20;
            this.label20.Text = "DAC";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxMUX3
            // 
            this.comboBoxMUX3.FormattingEnabled = true;
            this.comboBoxMUX3.Items.AddRange(new object[] {
            "Disable",
            "TCD2 : TCD3",
            "TCD3 : TCD2",
            "TCD1 : TCD4",
            "TCD4 : TCD1"});
            this.comboBoxMUX3.Location = new System.Drawing.Point(16, 36);
            this.comboBoxMUX3.Name = "comboBoxMUX3";
            this.comboBoxMUX3.Size = new System.Drawing.Size(94, 21);
            this.comboBoxMUX3.TabIndex = 19;
            this.comboBoxMUX3.Text = "Disable";
            this.comboBoxMUX3.SelectedIndexChanged += new System.EventHandler(this.comboBoxMUX3_SelectedIndexChanged);
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(230, 9);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(30, 23);
            this.label46.TabIndex = 18;
            this.label46.Text = "x2";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label47
            // 
            this.label47.Location = new System.Drawing.Point(142, 9);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(30, 23);
            this.label47.TabIndex = 17;
            this.label47.Text = "x1";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.ForeColor = System.Drawing.Color.White;
            this.label50.Location = new System.Drawing.Point(44, 20);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(31, 13);
            this.label50.TabIndex = 5;
            this.label50.Text = "MUX";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.ForeColor = System.Drawing.Color.LawnGreen;
            this.label16.Location = new System.Drawing.Point(170, 419);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 24);
            this.label16.TabIndex = 22;
            this.label16.Text = "0.0";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label15
            // 
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(104, 419);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 24);
            this.label15.TabIndex = 21;
            this.label15.Text = "Ref. Noise";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.ForeColor = System.Drawing.Color.LawnGreen;
            this.label14.Location = new System.Drawing.Point(170, 395);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(60, 24);
            this.label14.TabIndex = 20;
            this.label14.Text = "0.0";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(104, 395);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(60, 24);
            this.label13.TabIndex = 19;
            this.label13.Text = "MVDD";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormTCDSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.buttonRecordingStop);
            this.Controls.Add(this.buttonRecordingStart);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.numericUpDownStorageInterval);
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.checkBoxReadLive);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormTCDSensor";
            this.Size = new System.Drawing.Size(851, 491);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Windup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Derivative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Integral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Proportion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRTD1Setpoint)).EndInit();
            this.tableLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageInterval)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDAC3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxSerialOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonStart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Label labelOp3x1;
        private System.Windows.Forms.CheckBox checkBoxReadLive;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label labelRTD1PWM;
        private System.Windows.Forms.Label labelRTD1mV;
        private System.Windows.Forms.NumericUpDown numericUpDownRTD1Windup;
        private System.Windows.Forms.NumericUpDown numericUpDownRTD1Derivative;
        private System.Windows.Forms.NumericUpDown numericUpDownRTD1Integral;
        private System.Windows.Forms.NumericUpDown numericUpDownRTD1Proportion;
        private System.Windows.Forms.NumericUpDown numericUpDownRTD1Setpoint;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label labelRTD2PWM;
        private System.Windows.Forms.Label labelRTD2mV;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Button buttonRecordingStop;
        private System.Windows.Forms.Button buttonRecordingStart;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.NumericUpDown numericUpDownStorageInterval;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxMUX1;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label labelOp1x2;
        private System.Windows.Forms.Label labelOp1x1;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown numericUpDownDAC1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelOp2x2;
        private System.Windows.Forms.NumericUpDown numericUpDownDAC2;
        private System.Windows.Forms.Label labelOp2x1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBoxMUX2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label labelOp3x2;
        private System.Windows.Forms.NumericUpDown numericUpDownDAC3;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox comboBoxMUX3;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button buttonOpAmp1Zero;
        private System.Windows.Forms.Button buttonOpAmp2Zero;
        private System.Windows.Forms.Button buttonOpAmp3Zero;

        #endregion

        #region Card Data Item

        /// <summary>
        /// Holds the latest parsed poll reply. The Rtd entries are created in the constructor and
        /// reused, so Parse never meets a null element.
        /// </summary>
        class Type_TCDCardData
        {
            /// <summary>
            /// Holds one control loop's values from the reply: setpoint through windUp are the
            /// editable settings, and degreesC and pwm are the live readings.
            /// </summary>
            public class RTD
            {
                public float setpoint;
                public float pGain;
                public float iGain;
                public float dGain;
                public float windUp;
                public float degreesC;
                public float pwm;

                /// <summary>
                /// offset is where this block starts, and its fields follow in steps of 32.
                /// Setpoint and gains are read only on a refresh; temperature and PWM are read on
                /// every reply.
                /// </summary>
                public void Parse(CommStream stream, int offset, bool needsRefresh)
                {
                    if (needsRefresh)
                    { 
                        // Offsets step by 32, so for the block at 240 the setpoint is read at 240,
                        // windUp at 368, degreesC at 400 and pwm at 432.
                        setpoint = stream.ReadSingle(offset);
                        pGain = stream.ReadSingle(offset + 32);
                        iGain = stream.ReadSingle(offset + 64);
                        dGain = stream.ReadSingle(offset + 96);
                        windUp = stream.ReadSingle(offset + 128);
                    }

                    // Read on every reply, whatever needsRefresh is.
                    degreesC = stream.ReadSingle(offset + 160);
                    pwm = stream.ReadSingle(offset + 192);
                }

                public override string ToString()
                {
                    // The setpoint uses default float formatting, while temperature gets three
                    // decimals and PWM four, so these CSV columns differ in precision.
                    return String.Format("{0},{1},{2}", setpoint.ToString(), degreesC.ToString("F3"), pwm.ToString("F4"));
                }
            }

            public Type_TCDCardData() 
            {
                Rtd[0] = new RTD();
                Rtd[1] = new RTD();
            }

            public float MVDD;
            public float noise;

            /// <summary>
            /// Index 0 is RTD1, parsed at offset 16, and index 1 is RTD2, at 240.
            /// </summary>
            public RTD[] Rtd = new RTD[2];

            /// <summary>
            /// Six readings, x1 and x2 for op amps 1, 2 and 3 in turn.
            /// </summary>
            public float[] mV = new float[6];

            /// <summary>
            /// Raw counts, converted by dac_set for the editors and by dac_convert for the CSV.
            /// </summary>
            public ushort[] DAC = new ushort[3];

            /// <summary>
            /// Raw codes; updateMux shows 0..3 as list entries and anything else as index 0.
            /// </summary>
            public byte[] MUX = new byte[3];

            /// <summary>
            /// Offsets advance by 32 per float, 16 per ushort and 8 per byte, matching each field's
            /// width in bits. Each RTD block is 7 floats, or 224, so the block at 16 ends at 240
            /// where the second begins. The second block ends at 464, where mV[0] starts. DAC[2] at
            /// 752 ends at 768, and MUX[0] is read from 784.
            /// </summary>
            public void Parse(CommStream stream, bool needsRefresh)
            {
                Rtd[0].Parse(stream, 16, needsRefresh);
                Rtd[1].Parse(stream, 240, needsRefresh);

                // Example: mV[k] is at 464 + 32 * k, so mV[5] at 624 ends at 656, where MVDD
                // starts.
                mV[0] = stream.ReadSingle(464);
                mV[1] = stream.ReadSingle(496);
                mV[2] = stream.ReadSingle(528);
                mV[3] = stream.ReadSingle(560);
                mV[4] = stream.ReadSingle(592);
                mV[5] = stream.ReadSingle(624);

                MVDD = stream.ReadSingle(656);
                noise = stream.ReadSingle(688);

                // DAC[k] is at 720 + 16 * k, right after noise ends at 720.
                DAC[0] = stream.ReadUInt16(720);
                DAC[1] = stream.ReadUInt16(736);
                DAC[2] = stream.ReadUInt16(752);

                // MUX[k] is at 784 + 8 * k, and the last one ends at 808.
                MUX[0] = stream.ReadByte(784);
                MUX[1] = stream.ReadByte(792);
                MUX[2] = stream.ReadByte(800);
            }
        }


        #endregion
    }
}
