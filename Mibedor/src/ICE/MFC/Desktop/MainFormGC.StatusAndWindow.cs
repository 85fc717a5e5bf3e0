/*
 * Refreshes the chrome of the main GC window and routes input to the pages hosted inside it. When
 * handed a core results section, onReceiveAnalysisCodeDataUIpdate colors the title label for
 * lockout or override and fills the status bar with mode, stream, next stream, times, alarm color,
 * access level and timestamp. It then passes the same results to each hosted IGCUserControl.
 * Helpers turn machine state into mode text, shorten stream names and fold alarm bits into one
 * color. The form is moved by turning mouse-downs into caption presses and resized by answering
 * hit tests near its edges, while run commands and Ctrl+F1..F10 go to the frontmost hosted page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;

namespace Mibedor.ICE.MFC.Desktop
{
    // Point of creation for main GC window
    partial class MainFormGC : Form
    {

        /// <summary>
        /// Expects iSec to be an ICoreResultsE; the as cast yields null for any other section, and
        /// the first member access on coreResults would then throw. Labels set here are overwritten
        /// on every call, so nothing persists between updates except LockoutOverrideEngaged and
        /// what the hosted controls keep.
        /// </summary>
        private void onReceiveAnalysisCodeDataUIpdate(IDeviceSection iSec, object asyncObj)
        {
            // Unbox
            var coreResults = iSec as ICoreResultsE;
            // The analyses list is indexed below by the current stream's Ordinal, so it must have
            // an entry at that position.
            var cas = coreResults.App[SectionCode.Setup_Analyses] as IHybridAnalyses;

            // Only analog input 1 is read, and its sensor class alone decides the single or dual
            // detector layout further down.
            var i_sensor = coreResults.App[SectionCode.Setup_Analog_Input] as IAnalogIns;

            // GetStream can give null here, which the check below turns into "NA" in the stream
            // column.
            var stream1 = coreResults.App.GetStream(coreResults.AnalysisRuntime1.StreamID);

            // Bit 15 of the Lockouts word is read as the override flag and kept in
            // LockoutOverrideEngaged for use beyond this method.
            LockoutOverrideEngaged = Miscellaneous.GetBitState((uint)coreResults.Lockouts, 15);
            // getLockoutState reads Lockouts through the Results_Core_System section of IApp
            // rather than from the coreResults passed in.
            bool isLocked = getLockoutState(); // show Red in false GC


            // Override takes precedence: when it is engaged the lockout state is not shown, even
            // if analyses are locked.
            if (LockoutOverrideEngaged)
            {
                labelGCName.Text = "GC(Override Enabled)";
                labelGCName.BackColor = Color.Red;
                labelCommTime.Text = "Override Enabled";
                labelCommTime.ForeColor = Color.Red;

            }
            else
            {
                if (isLocked)
                {
                    labelGCName.Text = "GC(Locked)";
                    labelGCName.BackColor = Color.Red;
                    labelCommTime.Text = "GC Locked Out";
                    labelCommTime.ForeColor = Color.Red;

                }
                else
                {
                    // Normal state restores the same blue that resetStatusbar uses, so both paths
                    // leave the title looking alike.
                    labelGCName.Text = "GC";
                    labelGCName.BackColor = Color.FromArgb(54, 90, 189);
                    labelCommTime.Text = string.Empty;
                    labelCommTime.ForeColor = Color.Red;
                }
            }

            // Detector column defaults to "1"; the TCD branch further down replaces it with "1,2".
            toolStripStatusLabelDet1Dat.Text = "1";
            // Mode text comes from runtime 1's machine state, with a halting suffix when a halt
            // has been commanded.
            toolStripStatusLabelMode1Dat.Text = _modeToString(coreResults.AnalysisRuntime1, stream1, coreResults.HaltCommanded);
            if (stream1 != null)
            {
                IHybridAnalysis ana = cas.Array[stream1.Ordinal];
                int foundIndex = 0;
                // Only the first queue entry's Event is read.
                byte lastEvent = coreResults.StreamQueue[foundIndex].Event;
                string eventStr = string.Empty;
                if (ana != null && foundIndex != -1)
                {
                    // The event code is measured against the WaitFor length; with a length of 3,
                    // event 1 gives "Unknown", events 3 and 4 give "Manual", and event 5 gives an
                    // empty string.
                    int len = ana.WaitFor.Length;
                    if (lastEvent < len) eventStr = "Unknown";
                    else if (eventStr == "" && lastEvent == len) eventStr = "Manual";
                    else if (eventStr == "" && lastEvent == (len + 1)) eventStr = "Manual";
                    else eventStr = "";
                }

                // Process streams show just the name; any other stream type also shows run
                // progress, e.g. "CAL1(2of5)" for run 2 of 5.
                if (stream1.StrType == edbProductStreamType.Process)
                {
                    toolStripStatusLabelStream1Dat.Text = _streamToName(stream1) ?? "";
                }
                else
                {
                    toolStripStatusLabelStream1Dat.Text = String.Format("{0}({1}of{2})", _streamToName(stream1), coreResults.CurrentStreamRunCount, coreResults.CurrentStreamRunTotal);
                }
            }
            else
            {
                // No current stream on runtime 1, so the stream column reads "NA".
                toolStripStatusLabelStream1Dat.Text = "NA";
            }
            // The next column names the stream being purged; _streamToName returns "NA" when
            // GetStream finds none.
            toolStripStatusLabelNext1Dat.Text = _streamToName(coreResults.App.GetStream(coreResults.AnalysisRuntime1.PurgingStream));
            // Elapsed and cycle texts are turned into seconds strings by the Populate helpers
            // before display.
            toolStripStatusLabelAnalysisTm1Dat.Text = roundSecondsDisplayForStatusBar(coreResults.AnalysisRuntime1.Elapsed.Text);
            toolStripStatusLabelCycleTm1Dat.Text = roundSecondsDisplayForStatusBar(coreResults.AnalysisRuntime1.Cycle.Text);
            uint xmtime = coreResults.Timestamp;

            // The alarm button is shown only while the comm port is online, but its color is
            // recomputed on every update either way.
            if (CommAPI.PortIsOnline)
            {
                button_StatusBarAlarm.Visible = true;
            }
            else
            {
                button_StatusBarAlarm.Visible = false;
            }
            button_StatusBarAlarm.BackColor = setAlarmIndicatorBackCol(coreResults);

            toolstripStatusLbl_AccessLvl.Text = setStatusBar_UserAccess();
            // The raw timestamp is converted using the link class, so the displayed time depends
            // on the connected device class.
            toolStripStatusLabelDateTime1.Text = DTTimestamp.ConvertToDateTime(xmtime, iApp.Link.Class).ToString();

            // A TCD on analog input 1 means one combined column: detector-2 labels are hidden and
            // detector 1 is labeled "1,2".
            if (i_sensor.AnalogInputs[1].SensorClass == edbSensorClass.TCD)
            {
                toolStripStatusLabelDet1Dat.Visible = true;
                toolStripStatusLabelDet2Dat.Visible = false;
                toolStripStatusLabelAnalysisTm1Dat.Visible = true;
                toolStripStatusLabelAnalysisTm2Dat.Visible = false;
                toolStripStatusLabelAnalysisTm1Dat.Visible = true;
                toolStripStatusLabelCycleTm2Dat.Visible = false;
                toolStripStatusLabelMode1Dat.Visible = true;
                toolStripStatusLabelMode2Dat.Visible = false;
                toolStripStatusLabelNext1Dat.Visible = true;
                toolStripStatusLabelNext2Dat.Visible = false;

                toolStripStatusLabelDet1Dat.Text = "1,2";
                // Also Runtime2 has a different Stream ID
                stream1 = coreResults.App.GetStream(coreResults.AnalysisRuntime2.StreamID);
            }
            else
            {
                // Any other sensor class hides the detector-2 labels for detector, times, mode,
                // stream and next stream.
                toolStripStatusLabelDet2Dat.Visible = false;
                toolStripStatusLabelAnalysisTm2Dat.Visible = false;
                toolStripStatusLabelCycleTm2Dat.Visible = false;
                toolStripStatusLabelMode2Dat.Visible = false;
                toolStripStatusLabelStream2Dat.Visible = false;
                toolStripStatusLabelNext2Dat.Visible = false;
            }

            // Scan the MDI host Panel for windows that want to get updates,
            // and pass them off to UpdateLive when we get a runinfo update.
            foreach (Control item in panelOfUserControls.Controls)
            {
                // Each hosted control implementing IGCUserControl gets the same results object, in
                // the panel's child order.
                if (item is IGCUserControl) ((IGCUserControl)item).UpdateLive(coreResults);
            }
            // End
        }



        /// <summary>
        /// Reports true when any of the lowest N bits of Lockouts is set, where N is the number of
        /// analyses. With 3 analyses, Lockouts 0b0010 gives true and 0b1000 gives false, so higher
        /// bits such as the override bit 15 count only when there are at least 16 analyses.
        /// </summary>
        private bool getLockoutState()
        {
            var cas = IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            var coreResults = IApp[SectionCode.Results_Core_System] as ICoreResultsE;
            bool gcLockOut = false;
            for (int i = 0; i < cas.Array.Count; i++)
            {
                if ((coreResults.Lockouts & (1 << i)) != 0)
                {
                    gcLockOut = true;
                    break;
                }
            }
            return gcLockOut;
        }



        //Method to set-up the status bar text
        private string setStatusBar_UserAccess()
        {
            // Each known access level maps to its display name; any unlisted value shows "NA".
            LocalEnums.AccessLevel userAccessLvl = UserAccess.GetUserAccessLevel();
            switch (userAccessLvl)
            {
                case LocalEnums.AccessLevel.Operator:
                    return "Operator";
                case LocalEnums.AccessLevel.Technician:
                    return "Technician";
                case LocalEnums.AccessLevel.Factory:
                    return "Factory";
                case LocalEnums.AccessLevel.Special:
                    return "Special";
                case LocalEnums.AccessLevel.NoAccess:
                    return "No Access";
                default:
                    return "NA";
            }
        }

        /// <summary>
        /// Puts the status bar and title back to their idle look; detector 2's label is set back to
        /// "2" instead of blank, and the alarm button is hidden.
        /// </summary>
        private void resetStatusbar()
        {
            // reset the detector, mode, stream, next stream, analysis time, cycle time, alarm and access level status bar controls

            toolStripStatusLabelDet1Dat.Text = string.Empty;
            toolStripStatusLabelMode1Dat.Text = string.Empty;
            toolStripStatusLabelStream1Dat.Text = string.Empty;
            toolStripStatusLabelNext1Dat.Text = string.Empty;
            toolStripStatusLabelAnalysisTm1Dat.Text = string.Empty;
            toolStripStatusLabelCycleTm1Dat.Text = string.Empty;
            button_StatusBarAlarm.Visible = false;
            toolstripStatusLbl_AccessLvl.Text = string.Empty;

            toolStripStatusLabelDet2Dat.Text = "2";
            toolStripStatusLabelMode2Dat.Text = string.Empty;
            toolStripStatusLabelStream2Dat.Text = string.Empty;
            toolStripStatusLabelNext2Dat.Text = string.Empty;
            toolStripStatusLabelAnalysisTm2Dat.Text = string.Empty;
            toolStripStatusLabelCycleTm2Dat.Text = string.Empty;

            toolStripStatusLabelDateTime1.Text = string.Empty;
            labelGCName.Text = "GC";
            labelGCName.BackColor = Color.FromArgb(54, 90, 189);
            labelCommTime.Text = string.Empty;
        }

        //------------------------------------------------------------------------------------------------------------
        //Method to pick the alarm button color: red for unacknowledged alarms, orange when all active alarms are acknowledged, green otherwise.
        private Color setAlarmIndicatorBackCol(ICoreResultsE dat)
        {
            // Only setups whose IVa is valid are counted. Index x also reads AlarmTimers and
            // AlarmAckList, so both need at least as many entries as AlarmSetups.
            var alarmBlocks = IApp[SectionCode.Setup_Alarms] as IAlarms;
            int acknowledgedAlarmCount = 0;
            int outputLightedAlarmCount = 0;
            int outputLightedAlarmRawCount = 0;
            for (int x = 0; x < alarmBlocks.AlarmSetups.Count; x++)
            {
                if (alarmBlocks.AlarmSetups[x].IVa.IsValid)
                {
                    bool alarmActive = RefreshOutput(dat, dat.AlarmTimers[x]);
                    bool acknowledged = AlarmAckList[x];
                    if (alarmActive)
                    {
                        outputLightedAlarmRawCount++;
                    }
                    if (alarmActive & acknowledged)
                    {
                        acknowledgedAlarmCount++; // we can ignore these as dispalyed, unless needed to do something else
                    }
                    else if (alarmActive && !acknowledged)
                    {
                        outputLightedAlarmCount++; // we should not care to alarm with orange unless its in the modal window
                    }
                }
            }
            // Red when any active alarm is unacknowledged, orange when every active alarm is
            // acknowledged, LawnGreen when none is active. Two active alarms with one acknowledged
            // give red; two with both acknowledged give orange.
            if (outputLightedAlarmRawCount > 0)
            {
                if (outputLightedAlarmCount > 0)
                {
                    return Color.Red;
                }
                else
                {
                    return Color.Orange;
                }
            }
            else return Color.LawnGreen;
        }

        //------------------------------------------------------------------------------------------------------------
        //Method to check whether the alarm bit of the given alarm is set in the results.
        private bool RefreshOutput(ICoreResults res, DTUInt16TimerSeconds alrm)
        {
            // The timer's Ordinal is used as the bit index into the Alarms and Latched words. The
            // locals start false on each call, so the result equals the Alarms bit at that index;
            // a null res or a negative ordinal gives false. The latched bit is read but does not
            // change the result.
            int i = alrm.Ordinal;
            bool alarmActive = false;
            bool latched = false;
            bool flashAlarm = false;
            // Refresh outputs
            if (res != null && i >= 0)
            {
                bool c = Miscellaneous.GetBitState(res.Alarms, i),
                     d = Miscellaneous.GetBitState(res.Latched, i);
                //Update only if changed
                if (c != alarmActive || d != latched)
                {
                    alarmActive = c;
                    latched = d;
                }
            }
            // Determine final outputs.
            if (alarmActive)
            {
                // Alarm lights when its bit is set
                flashAlarm = true;
            }
            if (flashAlarm)
            {
                return true;
            }
            else
            {
                return false;

            }
        }

        /// <summary>
        /// The three Populate steps must run in this order, because each takes the previous step's
        /// output: split the time text, round the fractional part, then convert to a seconds
        /// string.
        /// </summary>
        private string roundSecondsDisplayForStatusBar(string text)
        {
            // Feed it clean time format, string splitting
            string secondsForStatusBar;
            string[] time;
            time = Populate.splitTimeFormat(text);

            //Rount the miliseconds into to digit
            time = Populate.roundDecimalForSplit(time);

            // Convert the total time to seconds for accumulation
            secondsForStatusBar = Populate.convertToSeconds(time);

            return secondsForStatusBar;
        }

        /// <summary>
        /// int.TryParse leaves retVal at 0 when it fails, so null, empty or non-numeric text
        /// returns 0.
        /// </summary>
        private int parseTime(string text)
        {
            int retVal;
            int.TryParse(text, out retVal);
            return retVal;
        }


        #region Status / Common To Switch
        /// <summary>
        /// The mode text fields are static, so this method needs no instance. In state 4 a
        /// non-Process stream shows "Calibrate" instead of the analysis text, while a null stream
        /// falls back to the analysis text.
        /// </summary>
        private static string _modeToString(IAnalysisRuntime iAna, IProductStream iStream, bool haltCommanded)
        {
            string modeText = modeIdle;

            // States 1-5 map to their own texts. State 0, and any value not listed, keeps the
            // default modeIdle.
            switch (iAna.MachineState)
            {
                case 1: // Stream Switch
                    modeText = modeStreamSwitch;
                    break;
                case 2: // Stream Purge
                    modeText = modePurge;
                    break;
                case 3: // Stream Buffering
                    modeText = modeBuffering;
                    break;
                case 4: // Stream Analysis
                    if (iStream != null)
                        modeText = (iStream.StrType == edbProductStreamType.Process) ? modeAnalysis : "Calibrate";
                    else
                        modeText = modeAnalysis;
                    break;
                case 5: // Stream Finalize
                    modeText = modeFinalize;
                    break;
            }
            // When a halt has been commanded, an idle machine (state 0) shows the plain idle text.
            // Any other state gets the halting suffix, giving "<state text> <haltPending>".
            if (haltCommanded)
            {
                // With a halt commanded, state 2 gives "<purge text> <haltPending>", while state 0
                // stays plain idle.
                if (iAna.MachineState == 0) modeText = modeIdle; 
                else modeText = $"{modeText} {haltPending}";
            }
            return modeText;
        }


        /// <summary>
        /// Names of 15 characters or fewer pass unchanged; longer ones are cut to their first 15
        /// characters plus "..", so a 20-character name becomes 17 characters. A null stream gives
        /// "NA", never null.
        /// </summary>
        private static string _streamToName(IProductStream iStream)
        {
            string result = string.Empty;
            if (iStream != null)
            {
                if (iStream.Name.Length <= 15)
                {
                    result = iStream.Name;
                }
                else
                {
                    result = iStream.Name.Substring(0, 15) + "..";
                }

                return result;
            }
            else
            {
                result = "NA";
                return result;
            }
        }
        #endregion Status / Common To Switch

        private void timer1_Tick(object sender, EventArgs e)
        {
        }



        /// <summary>
        ///  To color the required menustrip control with Mibedor.ico standards.
        /// </summary>
        private static void _updateMenuColors(MenuStrip strip)
        {
            // The strip gets the brand colors, then each top-level item goes to the ToolStripItem
            // overload, which walks its sub-menus.
            strip.BackColor = Program.MibedorBlue;
            strip.ForeColor = Color.White;
            foreach (var item in strip.Items) _updateMenuColors((ToolStripItem)item);
        }

        /// <summary>
        ///  To color the required menustrip's sub-menus control with Mibedor.ico standards.
        /// </summary>
        public static void _updateMenuColors(ToolStripItem item)
        {
            // An item whose text is "space" is left uncolored, and so are all its children. Only
            // ToolStripMenuItem drop-downs are walked; other item types get their own color only.
            if (item != null && item.Text != "space")
            {
                item.BackColor = Program.MibedorBlue;
                item.ForeColor = Color.White;
                if (item is ToolStripMenuItem)
                {
                    foreach (var child in ((ToolStripMenuItem)item).DropDownItems) _updateMenuColors((ToolStripItem)child);
                }
            }
        }



        #region Drag the window

        //Method to drag the mainform [Decription: 'Move the interface from one position to the other]
        public void InitializeWindowMovement()
        {
            // The title bar, status bar and panel1 all act as drag handles, and double-clicking
            // any of them goes to maximizeWindowFunctionality.
            tableLayoutPanel_StatusBar.BorderStyle = BorderStyle.FixedSingle;
            panelTitleBar.MouseDown += new MouseEventHandler(dragControl_MouseDown);
            panelTitleBar.MouseDoubleClick += new MouseEventHandler(dragControl_DoubleClick);
            tableLayoutPanel_StatusBar.MouseDown += new MouseEventHandler(dragControl_MouseDown);
            tableLayoutPanel_StatusBar.MouseDoubleClick += new MouseEventHandler(dragControl_DoubleClick);
            panel1.MouseDown += new MouseEventHandler(dragControl_MouseDown);
            panel1.MouseDoubleClick += new MouseEventHandler(dragControl_DoubleClick);
        }

        //Method to drag the mainform when the left mouse is pressed and dragged in mainform [Decription: 'Move the interface from one position to the other]
        private void dragControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single left press starts a move; a double-click arrives with Clicks of 2 and
            // is left to the double-click handler.
            if (e.Clicks == 1)
            {
                if (e.Button == MouseButtons.Left)
                {
                    //Move mouse based on mouse drag and point recieved messages
                    ReleaseCapture();
                    // Releasing capture and then sending WM_NCLBUTTONDOWN with HT_CAPTION makes
                    // Windows treat the press as a title-bar press and run its own move loop.
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
        }


        //Method to maximize / restore window when the mouse is double clicked in mainform [Decription: 'Maximize and restore the interface when the mouse is double clicked ']
        void dragControl_DoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click behavior is left entirely to maximizeWindowFunctionality.
            maximizeWindowFunctionality();
        }
        #endregion Drag the window

        #region Resizing
        //Method to resize form [Decription: 'Resize interface by dragging its edges']
        protected override void WndProc(ref Message message)
        {
            // The base handler runs first so its hit-test result stands everywhere except the edge
            // bands checked below.
            base.WndProc(ref message);

            // The bands are 10 px at the bottom and right and 20 px at the left, with no top band.
            // Bottom is tested first, so on an 800x600 client (5,595) gives HTBOTTOMLEFT, (15,300)
            // gives HTLEFT, and (795,5) gives HTTOPRIGHT.
            if (message.Msg == 0x84) //WM_NCHITTEST
            {

                Point mousePoint = PointToClient(Cursor.Position);
                if (mousePoint.Y >= ClientRectangle.Height - 10)
                {
                    if (mousePoint.X <= 10) message.Result = (IntPtr)HTBOTTOMLEFT;
                    else if (mousePoint.X >= ClientRectangle.Width - 10) message.Result = (IntPtr)HTBOTTOMRIGHT;
                    else message.Result = (IntPtr)HTBOTTOM;
                }
                else if (mousePoint.X < 20)
                {
                    if (mousePoint.Y <= 10) message.Result = (IntPtr)HTTOPLEFT;
                    else message.Result = (IntPtr)HTLEFT;
                }
                else if (mousePoint.X >= ClientRectangle.Width - 10)
                {
                    if (mousePoint.Y <= 10) message.Result = (IntPtr)HTTOPRIGHT;
                    else message.Result = (IntPtr)HTRIGHT;
                }
            }
        }
        #endregion Resizing

        //Public Interface IRunCommands
        public interface IRunCommands
        {
            /// <summary>
            /// Pages that accept run commands implement this to receive the stream index and run
            /// type.
            /// </summary>
            void RunSelection_Callback(int envIndex, LocalEnums.RunType runType);
        }

        //Impliment for public Run Commands to pass correct integer
        public void ExecuteRunCommand(int streamIndex, LocalEnums.RunType runType)
        {
            // Only the frontmost GCUserControl is asked; if it does not implement IRunCommands, or
            // there is none, the command is dropped silently.
            currentControl = null;
            currentControl = GetCurrentPage();
            if (currentControl != null && currentControl is IRunCommands)
            {
                ((IRunCommands)currentControl).RunSelection_Callback(streamIndex, runType);

            }
        }

        #region Current control functionality
        /// <summary>
        /// In WinForms child index 0 is the front of the z-order, so the smallest index among
        /// GCUserControl children is the visible page. Other controls are ignored, and an empty
        /// panel returns null.
        /// </summary>
        private GCUserControl GetCurrentPage()
        {
            Control minChild = null;
            int minZOrder = int.MaxValue;
            foreach (Control child in panelOfUserControls.Controls)
            {
                if (child is GCUserControl)
                {
                    int childZOrder = panelOfUserControls.Controls.GetChildIndex(child);
                    if (childZOrder < minZOrder)
                    {
                        minChild = child;
                        minZOrder = childZOrder;
                    }
                }
            }
            // Return whatever was found (or null)
            if (minChild is GCUserControl)
            {
                return (minChild as GCUserControl);
            }
            else return null;
        }
        #endregion Current control functionality

        private void panelOfUserControls_Load(object sender, EventArgs e)
        {

        }

        private void pictureBoxLogo_Click(object sender, EventArgs e)
        {
            // The logo image is swapped to match, so it always shows whether the menu is open.
            menuStrip1.Visible = !menuStrip1.Visible;

            if (menuStrip1.Visible)
            {
                pictureBoxLogo.Image = Properties.Resources.MibedorMenuButtonLogo2_TORRADOR_White;
            }
            else
            {
                pictureBoxLogo.Image = Properties.Resources.MibedorMenuButtonLogo_TORRADOR_White;
            }


        }

        /// <summary>
        /// First finds the child at z-order 0 and stores it in OpenWindow; if no child is at index
        /// 0, OpenWindow keeps its previous value. Hotkeys then apply only when that control is a
        /// UserControl_TestWindow1.
        /// </summary>
        private void MyForm_KeyDown(object sender, KeyEventArgs e)
        {

            //get the every control which are appear on 'panelOfUserControls' (in this case one control will be appear on panelOfUserControls)
            for (int i = 0; i < panelOfUserControls.Controls.Count; i++)
            {
                Control currentControl = panelOfUserControls.Controls[i];

                //Z-order of opened user control find out.
                int zorderOfControl = -1;
                try
                {
                    // GetChildIndex with true throws when the control is not a child; the
                    // exception is passed on unchanged.
                    zorderOfControl = panelOfUserControls.Controls.GetChildIndex(currentControl, true);
                }
                catch (Exception)
                {

                    throw;
                }


                if (zorderOfControl == 0)
                {
                    //assign the top open user control.
                    OpenWindow = currentControl;
                    break;
                }

            }

            if (panelOfUserControls.Controls.Count > 0 && OpenWindow != null)
            {

                for (int i = 0; i < panelOfUserControls.Controls.Count; i++)
                {
                    Type ctrlType = panelOfUserControls.Controls[i].GetType();

                    //Get the user control name.
                    if (ctrlType == typeof(UserControl_TestWindow1))
                    {
                        if (OpenWindow.Equals(panelOfUserControls.Controls[i]))
                        {
                            var gtc = panelOfUserControls.Controls[i] as UserControl_TestWindow1;
                            // Ctrl+F1 through Ctrl+F10 map to hotkey indexes 0 through 9, so
                            // Ctrl+F3 calls CallPSampHotkey(2). The modifiers must be exactly
                            // Control, so Ctrl+Shift+F3 does nothing.
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F1)
                            {
                                gtc.CallPSampHotkey(0);
                            }

                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F2)
                            {
                                gtc.CallPSampHotkey(1);
                            }

                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F3)
                            {
                                gtc.CallPSampHotkey(2);
                            }
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F4)
                            {
                                gtc.CallPSampHotkey(3);
                            }
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F5)
                            {
                                gtc.CallPSampHotkey(4);
                            }

                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F6)
                            {
                                gtc.CallPSampHotkey(5);
                            }
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F7)
                            {
                                gtc.CallPSampHotkey(6);
                            }
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F8)
                            {
                                gtc.CallPSampHotkey(7);
                            }

                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F9)
                            {
                                gtc.CallPSampHotkey(8);
                            }
                            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F10)
                            {
                                gtc.CallPSampHotkey(9);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The components container is disposed only on the explicit dispose path, never during
        /// finalization; the base class always runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
