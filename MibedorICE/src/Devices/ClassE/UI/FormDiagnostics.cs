/*
 * Runs a diagnostics page for a device: a button turns diagnostics mode on and off, and while it
 * is on the page shows calibration tabs for analog and frequency outputs, checkboxes that drive
 * discrete outputs and LEDs, and motor or valve controls. The constructor builds ordered checkbox
 * arrays and a renewal timer, and OnLoad applies the initial hidden state. OnContentLoad fills the
 * header labels and the three protocol analyzers, while OnContentChanged keeps the tabs and
 * checkbox visibility in line with the device's configured outputs. The calTimer's Enabled flag is
 * the single record of whether diagnostics mode is on, and both buttonCal_Click and
 * _setDisplayMode read it. Register scans, motor, damping and bypass controls each send their own
 * read or write over the device link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Devices.ClassE.UI.Decorations;
using Mibedor.ICE.Desktop.DbControls;
using System.IO;

namespace Mibedor.ICE.Devices.ClassE.UI
{
    internal partial class FormDiagnostics : Desktop.DeskContent
    {
        /// <summary>
        /// Button captions: _setDisplayMode shows s1 while calTimer is disabled and s2 while it
        /// runs.
        /// </summary>
        const string s1 = "Enter Diagnostic Mode";
        const string s2 = "Exit Diagnostic Mode";

        /// <summary>
        /// Array index is bit position: in checkBox_Click entry i sets bit i of the mask, so V1..V4
        /// are bits 0-3, S1..S5 bits 4-8 and R1..R4 bits 9-12.
        /// </summary>
        CheckBox[]              dos;
        CheckBox[]              leds;

        /// <summary>
        /// Enabled on this timer means diagnostics mode is on; the designer's Dispose also releases
        /// it.
        /// </summary>
        Timer calTimer = null;
        /// <summary>
        /// Set from the IO section's HasStepper on every content change; _setDisplayMode uses it to
        /// swap the valve checkboxes for the motor controls.
        /// </summary>
        private bool            hasH2SApp = false;

        public FormDiagnostics() : base()
        {
            this.InitializeComponent();
            // The designer's frequency-output pages are dropped so that OnContentChanged rebuilds
            // one page per configured output through _createTabPage.
            this.tabControlFOs.TabPages.Clear();

            this.calTimer = new Timer();
            // The 5 s tick is shorter than the 10 s timeout sent with SetDiagnosticsMode, so each
            // tick renews the mode before the device drops it.
            this.calTimer.Interval = 5000;                  // Every 5 seconds
            this.calTimer.Tick += new System.EventHandler(this.calTimer_Tick);

            // Initialize
            this.dos               = new CheckBox[ 13 ];
            this.dos[0]            = this.checkBoxV1;
            this.dos[1]            = this.checkBoxV2;
            this.dos[2]            = this.checkBoxV3;
            this.dos[3]            = this.checkBoxV4;
            this.dos[4]            = this.checkBoxS1;
            this.dos[5]            = this.checkBoxS2;
            this.dos[6]            = this.checkBoxS3;
            this.dos[7]            = this.checkBoxS4;
            this.dos[8]            = this.checkBoxS5;
            this.dos[9]            = this.checkBoxR1;
            this.dos[10]           = this.checkBoxR2;
            this.dos[11]           = this.checkBoxR3;
            this.dos[12]           = this.checkBoxR4;

            // Same scheme for LEDs: L1..L8 map to bits 0-7 of the LED mask.
            this.leds              = new CheckBox[ 8 ];
            this.leds[ 0 ]         = this.checkBoxL1;
            this.leds[ 1 ]         = this.checkBoxL2;
            this.leds[ 2 ]         = this.checkBoxL3;
            this.leds[ 3 ]         = this.checkBoxL4;
            this.leds[ 4 ]         = this.checkBoxL5;
            this.leds[ 5 ]         = this.checkBoxL6;
            this.leds[ 6 ]         = this.checkBoxL7;
            this.leds[ 7 ]         = this.checkBoxL8;

            // All 21 checkboxes share one handler, which rebuilds both masks from every box
            // instead of toggling a single bit.
            for (int i=0; i<this.dos.Length; i++)
                this.dos[i].Click += new System.EventHandler(this.checkBox_Click);

            for (int i=0; i<this.leds.Length; i++)
                this.leds[i].Click += new System.EventHandler(this.checkBox_Click);

            this.buttonScanRegs.Click += new System.EventHandler(this.buttonScanRegs_Click);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // calTimer starts disabled, so the first display hides the diagnostic groups and shows
            // s1.
            _setDisplayMode();          // Depends on the initial value of the CalTimer
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            // Header line built from the application title, its revision and the link's source
            // text.
            this.labelAppOSID.Text = string.Format("{0} {1} on {2}", this.DeviceApp.DiscoveryInfo.ApplicationTitle,
                                                                     this.DeviceApp.DiscoveryInfo.ApplicationRevision,
                                                                     this.DeviceApp.Link.TextFromSource);

            this.labelCustomerInfo.Text = this.DeviceApp.CustomerData.CustomerInfo;

	        // Each analyzer gets its own index, 0 to 2, plus the device application.
	        this.userControlProtocolAnalyzerX1.SetParameters(0, this.DeviceApp);
	        this.userControlProtocolAnalyzerX2.SetParameters(1, this.DeviceApp);
	        this.userControlProtocolAnalyzerX3.SetParameters(2, this.DeviceApp);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object means a full refresh; the analog tabs are refreshed then or when the
            // analog output section changed.
            if (pIObj == null   ||
                pIObj.Section.SectionID == SectionCode.Setup_Analog_Output)
            {
                IAnalogOuts iAOs = this.DeviceApp[ SectionCode.Setup_Analog_Output ] as IAnalogOuts;

                // AO0
                tabControlAOs.TabPages[0].Text = iAOs.AnalogOutputs[0].ObjectName;
                // Relies on each analog tab holding a UserControlAOCalibrate as its first control
                // and on the device reporting at least two analog outputs.
                UserControlAOCalibrate pControl = this.tabControlAOs.TabPages[0].Controls[0] as UserControlAOCalibrate;
                pControl.SetParameters(iAOs.AnalogOutputs[0]);

                // AO1
                tabControlAOs.TabPages[1].Text = iAOs.AnalogOutputs[1].ObjectName;
                pControl = this.tabControlAOs.TabPages[1].Controls[0] as UserControlAOCalibrate;
                pControl.SetParameters(iAOs.AnalogOutputs[1]);
            }

            // Frequency and discrete output refresh runs on a full refresh or on changes to the
            // analog, discrete, IO channel or frequency output sections.
            if (_shouldModifyFlexAppearance(pIObj))
            {
                IDiscreteOuts iDOs    = this.DeviceApp[ SectionCode.Setup_Discrete_Output ]  as IDiscreteOuts;
                IFrequencyOuts iFOs   = this.DeviceApp[ SectionCode.Setup_Frequency_Output ] as IFrequencyOuts;

                // Check for opens
                for (int i=0; i<this.tabControlFOs.TabPages.Count; i++)
                {
                    // Removal pass: a page whose control ordinal matches no current frequency
                    // output is removed.
                    int ordinal = this._getOrdinalFromFOPage(i);

                    bool found = false;
                    for (int j=0; j<iFOs.FrequencyOutputs.Count; j++)
                        if (iFOs.FrequencyOutputs[j].Ordinal == ordinal)
                        {
                            found = true;
                            break;
                        }

                    if (!found)
                    {
                        this.tabControlFOs.TabPages.RemoveAt(i);
                        // RemoveAt shifts the next page into index i, so i steps back; without
                        // this that page would never be checked.
                        i--;
                    }
                }

                // Check for inserts
                for (int k=0; k<iFOs.FrequencyOutputs.Count; k++)
                {
                    // Insert pass: a page already holding this ordinal is renamed and
                    // re-parameterised, otherwise a new page is created in ordinal order.
                    int newOrdinal = iFOs.FrequencyOutputs[k].Ordinal;

                    bool found = false;
                    for (int i=0; i<this.tabControlFOs.TabPages.Count; i++)
                        if (_getOrdinalFromFOPage(i) == newOrdinal)
                        {
                            TabPage page = this.tabControlFOs.TabPages[i];

                            // Update text here, the rest are taken care of inside UserControlFOCalibrate
                            page.Text = iFOs.FrequencyOutputs[k].ObjectName;
                            UserControlFOCalibrate userControl = page.Controls[0] as UserControlFOCalibrate;
                            userControl.SetParameters(iFOs.FrequencyOutputs[k]);
                            found = true;
                            break;
                        }

                    if (!found)
                        FormDiagnostics._createTabPage(iFOs.FrequencyOutputs[k], this.tabControlFOs);
                }

                // DO changes
                this.checkBoxS1.Visible = false;
                // Solenoid boxes are hidden first and shown again only for discrete outputs with
                // ordinals 4 to 8; hidden boxes are left out of the mask in checkBox_Click even if
                // checked.
                this.checkBoxS2.Visible = false;
                this.checkBoxS3.Visible = false;
                this.checkBoxS4.Visible = false;
                this.checkBoxS5.Visible = false;

                for (int i=0; i<iDOs.DiscreteOutputs.Count; i++)
                    switch (iDOs.DiscreteOutputs[i].Ordinal)
                    {
                        case 4:     this.checkBoxS1.Visible = true; break;
                        case 5:     this.checkBoxS2.Visible = true; break;
                        case 6:     this.checkBoxS3.Visible = true; break;
                        case 7:     this.checkBoxS4.Visible = true; break;
                        case 8:     this.checkBoxS5.Visible = true; break;
                    }
            }

            // Runs on every content change, whatever section changed, so hasH2SApp always reflects
            // the current IO setup.
            IApplicationIO iIO = this.DeviceApp[ SectionCode.Setup_IOChannels ] as IApplicationIO;
            this.hasH2SApp = iIO.HasStepper;

            base.OnContentChanged (pIObj);
        }

        #region Helper Methods

        static TabPage _createTabPage(IFrequencyOut channel, TabControl tabCtrl)
        {
            // The new control copies the designer layout of userControlFOCalibrate1, and its
            // TabIndex is the channel ordinal.
            UserControlFOCalibrate pControl = new UserForms.Decorations.UserControlFOCalibrate();
            pControl.BorderStyle            = BorderStyle.Fixed3D;
            pControl.Location               = new System.Drawing.Point(5, 7);
            pControl.Name                   = "userControlFOCalibrate1";
            pControl.Size                   = new System.Drawing.Size(156, 205);
            pControl.TabIndex               = channel.Ordinal;

            TabPage page                    = new TabPage(channel.ObjectName);
            page.Controls.Add(pControl);

            // Keeps pages sorted by ordinal by inserting before the first page with a larger one;
            // with pages for ordinals 1 and 3, a new ordinal 2 goes in at index 1, and a new
            // ordinal 5 matches none and is appended.
            bool inserted = false;
            for (int i=0; i<tabCtrl.TabPages.Count; i++)
            {
                UserControlFOCalibrate toANew = tabCtrl.TabPages[i].Controls[0] as UserControlFOCalibrate;
                if (toANew.ParameterOrdinal > channel.Ordinal)
                {
                    tabCtrl.TabPages.Insert(i, page);
                    inserted = true;
                    break;
                }
            }

            if (!inserted)
                tabCtrl.TabPages.Add(page);


            // Parameters are set only after the page is placed, then OnContentLoad and
            // OnContentChanged(null) give the new control a full initial refresh.
            pControl.SetParameters(channel);
            pControl.OnContentLoad();
            pControl.OnContentChanged(null);

            return page;
        }

        int _getOrdinalFromFOPage(int tabIndex)
        {
            // The ordinal comes from the hosted control's ParameterOrdinal, not the tab's
            // position, so it survives inserts and removals.
            return FormDiagnostics._getOrdinalFromFOPage( this.tabControlFOs.TabPages[tabIndex] );
        }

        static int _getOrdinalFromFOPage(TabPage page)
        {
            UserControlFOCalibrate userControl = page.Controls[0] as UserControlFOCalibrate;
            return userControl.ParameterOrdinal;
        }

        /// <summary>
        /// True for a null object (full refresh) and for the four output or IO sections; false for
        /// any other section.
        /// </summary>
        static bool _shouldModifyFlexAppearance(Types.IDeviceObject pIObj)
        {
            if (pIObj != null)
                switch (pIObj.Section.SectionID)
                {
                    case SectionCode.Setup_Analog_Output:
                    case SectionCode.Setup_Discrete_Output:
                    case SectionCode.Setup_IOChannels:
                    case SectionCode.Setup_Frequency_Output:
                        return true;

                    default:    return false;
                }

            return true;
        }

        #endregion

        #region Event Handlers

        private void buttonCal_Click(object sender, EventArgs e)
        {
            // Flipping the timer is the mode switch itself; the device call and display update
            // below follow from its new state.
            this.calTimer.Enabled = !this.calTimer.Enabled;

            // Sync to device, MMI dictates Diag mode
            if (this.calTimer.Enabled)
                this.DeviceApp.SetDiagnosticsMode(true, 10);    // So device will always go out of Diag. mode after 10s
            else
                this.DeviceApp.SetDiagnosticsMode(false, 0);

            this._setDisplayMode();
        }

        private void calTimer_Tick(object sender, EventArgs e)
        {
            this.DeviceApp.SetDiagnosticsMode(true, 10);        // Keep alive a device in Diag mode for another 10s
        }

        /// <summary>
        /// Shows the diagnostic groups only while calTimer runs; in that state hasH2SApp chooses
        /// between the valve row and the motor run and damping controls.
        /// </summary>
        void _setDisplayMode()
        {
            if (!this.calTimer.Enabled)
            {
                this.buttonCal.Text          = FormDiagnostics.s1;
                this.dbGroupBoxAO.Visible    = false;
                this.dbGroupBoxFO.Visible    = false;
                this.dbGroupBoxDO.Visible    = false;
                this.dbCheckBoxMotorRun.Visible = false;
                this.dbLabelMotorDamp.Visible= false;
                this.numericUpDownMotorDamp.Visible = false;
            }
            else
            {
                this.buttonCal.Text          = FormDiagnostics.s2;
                this.dbGroupBoxAO.Visible    = true;
                this.dbGroupBoxFO.Visible    = true;
                this.dbGroupBoxDO.Visible    = true;
                this.label4.Visible          = !this.hasH2SApp;
                this.checkBoxV1.Visible      = !this.hasH2SApp;
                this.checkBoxV2.Visible      = !this.hasH2SApp;
                this.checkBoxV3.Visible      = !this.hasH2SApp;
                this.checkBoxV4.Visible      = !this.hasH2SApp;
                this.dbCheckBoxMotorRun.Visible = this.hasH2SApp;
                this.dbLabelMotorDamp.Visible= this.hasH2SApp;
                this.numericUpDownMotorDamp.Visible = this.hasH2SApp;

                // On entering the mode each frequency-output control gets OnLanguageChange so its
                // texts are refreshed.
                for (int i=0; i<this.tabControlFOs.TabPages.Count; i++)
                {
                    UserControlFOCalibrate cFO = this.tabControlFOs.TabPages[i].Controls[0] as UserControlFOCalibrate;
                    cFO.OnLanguageChange();
                }
            }
        }

        private void checkBox_Click(object sender, EventArgs e)
        {
            // DO
            uint doSetMask = (uint)(0);
            uint doMask    = (uint)(1);
            // Example: with V1 and S2 checked and visible, bits 0 and 5 are set, giving doSetMask
            // 0x21.
            for (int i=0; i<this.dos.Length; i++)
            {
                if (this.dos[i].Visible && this.dos[i].Checked)
                    doSetMask |= doMask;

                doMask <<= 1;
            }

            // LED
            uint ledMask = (uint)(0);
            uint ledSetMask = (uint)(1);
            // LED boxes are not filtered by visibility; with L1 and L3 checked, ledMask is 0x5.
            for (int i=0; i<this.leds.Length; i++)
            {
                if (this.leds[i].Checked)
                    ledMask |= ledSetMask;

                ledSetMask <<= 1;
            }

            // Set
            this.DeviceApp.SetDiscreteOutputs( doSetMask, ledMask );
        }

        #endregion

        private void buttonScanRegs_Click(object sender, EventArgs e)
        {
            // Asynchronous read of the register dump; the reply arrives in onRxRegisterData.
            uint key = DeviceCore.CreateKey(OSAccessCode.OS_Dump_Registers, 0);
            CommAPI.Read(this.DeviceApp.Link, string.Empty, key, 60, new CommAPI.OnReceiveData(this.onRxRegisterData));
        }

        void onRxRegisterData(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                // Reads 15 32-bit values from the reply, one per line as eight uppercase hex
                // digits; on any code other than Success the text box keeps its old contents.
                string[] hex = new string[15];

                for (int i=0; i<hex.Length; i++)
                {
                    uint val = Utilities.Serialization.ReadUInt32(stream);
                    hex[i]   = string.Format("{0:X8}", val);
                }

                this.textBoxRegData.Lines = hex;
            }
        }

        private void dbCheckBoxMotorRun_Click(object sender, EventArgs e)
        {
            // Writes a single byte, 1 or 0, to a key built from 0x68 with bit 0x00100000 ORed in.
            byte val = (byte)(this.dbCheckBoxMotorRun.Checked ? 1 : 0 );
            uint key = this.DeviceApp.CreateKey(0x68, 0);
            key |= 0x00100000;

            MemoryStream stream = new MemoryStream();
            Utilities.Serialization.Write(val, stream);

            CommAPI.Write(this.DeviceApp.Link, null, key, stream, null);
        }

        private void numericUpDownMotorDamp_ValueChanged(object sender, EventArgs e)
        {
            // The designer caps the value at 64703 with a minimum of 0, so the conversion to int
            // always fits.
            int hex = Convert.ToInt32(this.numericUpDownMotorDamp.Value);
            this.DeviceApp.SetMotorSpeed(hex);
        }

        private void dbCheckBoxBypass_Click(object sender, EventArgs e)
        {
            // Writes 4 when checked and 0 otherwise as one byte to the key built from 0x21 and 4.
            byte val = (byte)(this.dbCheckBoxBypass.Checked ? 4 : 0 );
            uint key = this.DeviceApp.CreateKey(0x21, 4);

            MemoryStream stream = new MemoryStream();
            Utilities.Serialization.Write(val, stream);

            CommAPI.Write(this.DeviceApp.Link, null, key, stream, null);
        }
    }
}
