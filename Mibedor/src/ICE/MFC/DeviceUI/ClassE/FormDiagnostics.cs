/*
 * Runs a diagnostics page for a connected device. It shows link and customer details and three
 * protocol analyzer panels, and while diagnostics mode is on it shows controls that drive the
 * device's outputs directly. The diagnostics button toggles calTimer, and that timer's Enabled
 * flag is the only record of the mode; each Tick re-sends the mode request every five seconds.
 * OnContentChanged resynchronizes the analog and frequency output tabs and the solenoid check
 * boxes from the device sections, and caches whether a stepper is present, which _setDisplayMode
 * reads to choose between the valve row and the motor controls. Any output or LED check box click
 * packs the states of all the boxes into two bit masks and sends them in one call.
 */
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    internal partial class FormDiagnostics : DeskContent
    {
        //----------------------------------------
        private const string s1 = "Enter Diagnostic Mode";
        private const string s2 = "Exit Diagnostic Mode";

        /// <summary>
        /// Its Enabled flag doubles as the diagnostics-mode state, and the Designer's Dispose
        /// disposes it along with the other components.
        /// </summary>
        private Timer calTimer = null;
        /// <summary>
        /// Copied from the IOChannels section on every content change, but read only when
        /// _setDisplayMode shows the controls, so a change takes effect at the next load or mode
        /// toggle.
        /// </summary>
        private bool hasH2SApp = false;

        /// <summary>
        /// An array index is a bit position in the mask built by checkBox_Click, so the order of
        /// the assignments below decides which bit each box drives.
        /// </summary>
        private CheckBox[] dos;
        private CheckBox[] leds;

        //----------------------------------------
        public FormDiagnostics()
        {
            InitializeComponent();

            // The Designer's tabPage4 holds no calibration control, while the ordinal lookups read
            // Controls[0] of every page, so the list starts empty and OnContentChanged builds one
            // tab per frequency output.
            tabControlFOs.TabPages.Clear();

            calTimer = new Timer();
            calTimer.Interval = 5000;
            calTimer.Tick += calTimer_Tick;

            // V1-V4 take bits 0-3, S1-S5 take bits 4-8 and R1-R4 take bits 9-12; for example,
            // checking only S1 gives a mask of 0x10.
            dos = new CheckBox[13];
            dos[0] = checkBoxV1; dos[1] = checkBoxV2; dos[2] = checkBoxV3; dos[3] = checkBoxV4;
            dos[4] = checkBoxS1; dos[5] = checkBoxS2; dos[6] = checkBoxS3; dos[7] = checkBoxS4;
            dos[8] = checkBoxS5; dos[9] = checkBoxR1; dos[10] = checkBoxR2; dos[11] = checkBoxR3;
            dos[12] = checkBoxR4;

            leds = new CheckBox[8];
            leds[0] = checkBoxL1; leds[1] = checkBoxL2; leds[2] = checkBoxL3; leds[3] = checkBoxL4;
            leds[4] = checkBoxL5; leds[5] = checkBoxL6; leds[6] = checkBoxL7; leds[7] = checkBoxL8;

            // Every output and LED box shares one handler, which resends the full state of all the
            // boxes on any single click.
            for (int i = 0; i < dos.Length; i++)
                dos[i].Click += checkBox_Click;

            for (int i = 0; i < leds.Length; i++)
                leds[i].Click += checkBox_Click;

            buttonScanRegs.Click += buttonScanRegs_Click;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The timer starts disabled, so this first call hides the output controls and sets the
            // button text to s1.
            _setDisplayMode();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            labelAppOSID.Text = string.Format("{0} {1} on {2}",
                    DeviceApp.DiscoveryInfo.ApplicationTitle,
                    DeviceApp.DiscoveryInfo.ApplicationRevision,
                    DeviceApp.Link.TextFromSource);

            labelCustomerInfo.Text = DeviceApp.CustomerData.Name;

            // Each panel gets a distinct index, 0, 1 or 2, together with the same device app.
            userControlProtocolAnalyzerX1.SetParameters(0, DeviceApp);
            userControlProtocolAnalyzerX2.SetParameters(1, DeviceApp);
            userControlProtocolAnalyzerX3.SetParameters(2, DeviceApp);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Resync these tabs at startup, and all further times Channels section is sent
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Analog_Output)
            {
                // The two AO tabs are fixed and take outputs 0 and 1, so AnalogOutputs must hold
                // at least two entries whenever this branch runs.
                IAnalogOuts pIAnalogOuts = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;

                tabControlAOs.TabPages[0].Text = pIAnalogOuts.AnalogOutputs[0].ObjectName;
                UserControlAOCalibrate ctl = tabControlAOs.TabPages[0].Controls[0] as UserControlAOCalibrate;
                ctl.SetParameters(pIAnalogOuts.AnalogOutputs[0]);

                tabControlAOs.TabPages[1].Text = pIAnalogOuts.AnalogOutputs[1].ObjectName;
                ctl = tabControlAOs.TabPages[1].Controls[0] as UserControlAOCalibrate;
                ctl.SetParameters(pIAnalogOuts.AnalogOutputs[1]);
            }

            if (_shouldModifyFlexAppearance(pIObj))
            {
                // Synch up any existing pages, removing ones that won't be found,
                // adding new ones and updating the ones that still exist
                IDiscreteOuts pIDiscreteOuts = DeviceApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                IFrequencyOuts pIFreqOuts = DeviceApp[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;

                // The first pass removes tabs whose ordinal matches no current frequency output;
                // v-- after RemoveAt stops the loop from skipping the page that shifts into slot
                // v.
                for (int v = 0; v < tabControlFOs.TabPages.Count; v++)
                {
                    int ordinal = _getOrdinalFromFOPage(v);
                    bool found = false;

                    for (int f = 0; f < pIFreqOuts.FrequencyOutputs.Count; f++)
                    {
                        if (pIFreqOuts.FrequencyOutputs[f].Ordinal == ordinal)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        tabControlFOs.TabPages.RemoveAt(v);
                        v--;
                    }
                }

                // The second pass renames and re-parameterizes the surviving tabs and creates tabs
                // for outputs that have none, which leaves one tab per output ordinal.
                for (int f = 0; f < pIFreqOuts.FrequencyOutputs.Count; f++)
                {
                    int ordinal = pIFreqOuts.FrequencyOutputs[f].Ordinal;
                    bool found = false;

                    for (int v = 0; v < tabControlFOs.TabPages.Count; v++)
                    {
                        if (_getOrdinalFromFOPage(v) == ordinal)
                        {
                            TabPage tp = tabControlFOs.TabPages[v];

                            tp.Text = pIFreqOuts.FrequencyOutputs[f].ObjectName;
                            UserControlFOCalibrate ctl = tp.Controls[0] as UserControlFOCalibrate;
                            ctl.SetParameters(pIFreqOuts.FrequencyOutputs[f]);

                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        _createTabPage(pIFreqOuts.FrequencyOutputs[f], tabControlFOs);
                }

                // The solenoid boxes are hidden first and shown again only for discrete outputs
                // with ordinals 4 to 8, mapped in order to S1 to S5; a hidden box drops out of the
                // mask in checkBox_Click even if it is checked.
                checkBoxS1.Visible = false;
                checkBoxS2.Visible = false;
                checkBoxS3.Visible = false;
                checkBoxS4.Visible = false;
                checkBoxS5.Visible = false;

                for (int i = 0; i < pIDiscreteOuts.DiscreteOutputs.Count; i++)
                {
                    switch (pIDiscreteOuts.DiscreteOutputs[i].Ordinal)
                    {
                        case 4:
                            checkBoxS1.Visible = true;
                            break;

                        case 5:
                            checkBoxS2.Visible = true;
                            break;

                        case 6:
                            checkBoxS3.Visible = true;
                            break;

                        case 7:
                            checkBoxS4.Visible = true;
                            break;

                        case 8:
                            checkBoxS5.Visible = true;
                            break;
                    }
                }
            }

            //... as long as we get IOChannels up front...
            IApplicationIO pIIo = DeviceApp[SectionCode.Setup_IOChannels] as IApplicationIO;
            // This runs for every section, not only IOChannels, so the IOChannels section must be
            // present whenever content changes.
            hasH2SApp = pIIo.HasStepper;

            base.OnContentChanged(pIObj);
        }

        /// <summary>
        /// Inserts the new tab before the first existing tab whose ordinal is greater, which keeps
        /// the tabs sorted; for example, with tabs for ordinals 1 and 3, ordinal 2 goes to index 1
        /// and ordinal 5 is appended. The control gets its parameters and load calls only after it
        /// is on the tab.
        /// </summary>
        private static TabPage _createTabPage(IFrequencyOut channel, TabControl tabCtrl)
        {
            UserControlFOCalibrate ctl = new UserControlFOCalibrate();
            ctl.BorderStyle = BorderStyle.Fixed3D;
            ctl.Location = new Point(5, 7);
            ctl.Name = "userControlFOCalibrate1";
            ctl.Size = new System.Drawing.Size(156, 205);
            ctl.TabIndex = channel.Ordinal;
            ctl.ForeColor = Color.Black;

            TabPage tp = new TabPage(channel.ObjectName);
            tp.Controls.Add(ctl);

            //Add pages in Ordinal order to make saving easier
            bool found = false;

            for (int v = 0; v < tabCtrl.TabPages.Count; v++)
            {
                UserControlFOCalibrate cc = tabCtrl.TabPages[v].Controls[0] as UserControlFOCalibrate;

                if (cc.ParameterOrdinal > channel.Ordinal)
                {
                    tabCtrl.TabPages.Insert(v, tp);
                    found = true;
                    break;
                }
            }

            if (!found)
                tabCtrl.TabPages.Add(tp);

            ctl.SetParameters(channel);
            ctl.OnContentLoad();
            ctl.OnContentChanged(null);

            return tp;
        }

        /// <summary>
        /// Requires the first control of each FO tab to be a UserControlFOCalibrate, which
        /// _createTabPage ensures for the tabs it builds.
        /// </summary>
        private int _getOrdinalFromFOPage(int tabIndex)
        {
            return _getOrdinalFromFOPage(tabControlFOs.TabPages[tabIndex]);
        }

        private static int _getOrdinalFromFOPage(TabPage page)
        {
            UserControlFOCalibrate cc = page.Controls[0] as UserControlFOCalibrate;
            return cc.ParameterOrdinal;
        }

        /// <summary>
        /// A null object means a full resync, so it returns true. Otherwise it returns true only
        /// for the four listed sections.
        /// </summary>
        private static bool _shouldModifyFlexAppearance(IDeviceObject pIObj)
        {
            //Only allow changing tab pages if actual relevant disconnection changed,
            //needed because *any* disconnection changes the scroll/pages on Design tab
            if (pIObj != null)
            {
                switch (pIObj.Section.SectionID)
                {
                    case SectionCode.Setup_Analog_Output:
                    case SectionCode.Setup_Discrete_Output:
                    case SectionCode.Setup_IOChannels:
                    case SectionCode.Setup_Frequency_Output:
                        return true;

                    default:
                        return false;
                }
            }

            return true;
        }

        //----------------------------------------
        private void buttonCal_Click(object sender, EventArgs e)
        {
            // Switching the timer is what switches the mode: turning it on sends true with 10 and
            // starts the five-second repeats, and turning it off sends false with 0.
            calTimer.Enabled = !calTimer.Enabled;

            if (calTimer.Enabled)
                DeviceApp.SetDiagnosticsMode(true, 10);
            else
                DeviceApp.SetDiagnosticsMode(false, 0);

            _setDisplayMode();
        }

        private void calTimer_Tick(object sender, EventArgs e)
        {
            // Repeats the request that buttonCal_Click sent on entry, for as long as the timer
            // stays enabled.
            DeviceApp.SetDiagnosticsMode(true, 10);
        }

        private void _setDisplayMode()
        {
            if (!calTimer.Enabled)
            {
                buttonCal.Text = s1;

                dbGroupBoxAO.Visible = false;
                dbGroupBoxFO.Visible = false;
                dbGroupBoxDO.Visible = false;
                dbCheckBoxMotorRun.Visible = false;
                dbLabelMotorDamp.Visible = false;
                numericUpDownMotorDamp.Visible = false;
            }
            else
            {
                buttonCal.Text = s2;

                dbGroupBoxAO.Visible = true;
                dbGroupBoxFO.Visible = true;
                dbGroupBoxDO.Visible = true;

                // When a stepper is present, the valve row is hidden and the motor run and damping
                // controls are shown instead.
                label4.Visible = !hasH2SApp;
                checkBoxV1.Visible = !hasH2SApp;
                checkBoxV2.Visible = !hasH2SApp;
                checkBoxV3.Visible = !hasH2SApp;
                checkBoxV4.Visible = !hasH2SApp;

                dbCheckBoxMotorRun.Visible = hasH2SApp;
                dbLabelMotorDamp.Visible = hasH2SApp; 
                numericUpDownMotorDamp.Visible = hasH2SApp;

                // Each FO calibration control gets OnLanguageChange every time the controls are
                // shown.
                for (int i = 0; i < tabControlFOs.TabPages.Count; i++)
                {
                    UserControlFOCalibrate cal = tabControlFOs.TabPages[i].Controls[0] as UserControlFOCalibrate;
                    cal.OnLanguageChange();
                }
            }
        }

        private void checkBox_Click(object sender, EventArgs e)
        {
            // Bit i of disOutputs mirrors dos[i] and counts only if the box is both visible and
            // checked; for example, V1 and R4 checked give 0x1 | 0x1000 = 0x1001.
            uint disOutputs = 0;
            uint bit = 0x01;

            for (int i = 0; i < dos.Length; i++)
            {
                if (dos[i].Visible && dos[i].Checked)
                    disOutputs |= bit;

                bit <<= 1;
            }

            // This local hides the field of the same name, hence this.leds in the loop below; LEDs
            // take bits 0-7 and ignore visibility.
            uint leds = 0;
            bit = 0x01;

            for (int i = 0; i < this.leds.Length; i++)
            {
                if (this.leds[i].Checked)
                    leds |= bit;

                bit <<= 1;
            }

            DeviceApp.SetDiscreteOutputs(disOutputs, leds);
        }

        private void buttonScanRegs_Click(object sender, EventArgs e)
        {
            // The reply is handled asynchronously in onRxRegisterData.
            uint objKey = DeviceCore.CreateKey(OSAccessCode.OS_Dump_Registers, 0);
            CommAPI.Read(DeviceApp.Link, string.Empty, objKey, 60, onRxRegisterData);
        }

        private void onRxRegisterData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // Reads exactly 15 32-bit values in order and shows each as eight uppercase hex
                // digits, for example 255 as 000000FF. On any code other than Success, the text
                // box keeps its previous contents.
                string[] lines = new string[15];

                for (int i = 0; i < lines.Length; i++)
                {
                    uint data = Serialization.ReadUInt32(stream);
                    lines[i] = string.Format("{0:X8}", data);
                }

                textBoxRegData.Lines = lines;
            }
        }

        private void dbCheckBoxMotorRun_Click(object sender, EventArgs e)
        {
            // Writes a single byte, 1 or 0, to the motor run point, with an extra bit ORed into
            // the key that CreateKey returns.
            byte motorRun = (dbCheckBoxMotorRun.Checked) ? (byte)(1) : (byte)(0);
            uint key = DeviceApp.CreateKey((uint)PointCode.H2S_Motor_Run, 0);
            key |= 0x100000;
            MemoryStream stream = new MemoryStream();
            Serialization.Write(motorRun, stream);

            CommAPI.Write(DeviceApp.Link, null, key, stream, null);
        }

        private void numericUpDownMotorDamp_ValueChanged(object sender, EventArgs e)
        {
            // The Designer sets the range to 0-64703 with no decimal places, so the conversion to
            // int always fits.
            int dampVal = Convert.ToInt32(numericUpDownMotorDamp.Value);
            DeviceApp.SetMotorSpeed(dampVal);
        }

        private void dbCheckBoxBypass_Click(object sender, EventArgs e)
        {
            // Writes the byte 4 when the box is checked and 0 when it is cleared, to the
            // Home_Status point at index 4.
            byte bypass = (dbCheckBoxBypass.Checked) ? (byte)(4) : (byte)(0);
            uint key = DeviceApp.CreateKey((uint)PointCode.Home_Status, 4);
            MemoryStream stream = new MemoryStream();
            Serialization.Write(bypass, stream);

            CommAPI.Write(DeviceApp.Link, null, key, stream, null);
        }
    }
}
