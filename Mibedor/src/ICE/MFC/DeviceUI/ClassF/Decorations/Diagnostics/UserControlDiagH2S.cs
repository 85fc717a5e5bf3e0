/*
 * Diagnostic panel for an H2S module. OnContentChanged finds the module from either a retrofit
 * card or a module object, keeps up to two enabled sensors, and shows only the controls that
 * apply. DiagnosticState enables or greys the motor and auto-zero controls. Changing Average or
 * PWM packs both values into three bytes and writes them to the module's card over its link.
 */
using Mibedor.Devices;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.Diagnostics
{
    internal partial class UserControlDiagH2S : UserControl
    {
        /// <summary>
        /// Set again on every OnContentChanged. It stays null when the object has no H2S module,
        /// and then setDiags writes nothing.
        /// </summary>
        private IAcanthaIOCardH2SModule module = null;
        private IAcanthaIOCardH2SSensor sensor1 = null;
        private IAcanthaIOCardH2SSensor sensor2 = null;
        private bool diagnosticState = false;

        public UserControlDiagH2S()
        {
            InitializeComponent();
            // Starts in the non-diagnostic state, so the motor and auto-zero controls stay
            // disabled until DiagnosticState is set true.
            setViewState(false);
        }

        public void OnContentChanged(IDeviceObject pIObj)
        {
            // Cleared first so that a module or sensor from the previous object never lingers when
            // the new object lacks one.
            module = null;
            sensor1 = sensor2 = null;

            if (pIObj is IAcanthaIOCardRetrofitH2S)
                module = (pIObj as IAcanthaIOCardRetrofitH2S).H2SCard;
            else if (pIObj is IAcanthaIOCardH2SModule)
                module = pIObj as IAcanthaIOCardH2SModule;

            if(module != null)
            {
                // Sensor 1 is H2SSensors index 0 and sensor 2 is index 1, each taken only while
                // its detector is enabled.
                if (module.Detector1Enable)
                    sensor1 = (module.H2SSensors.GetAbsObject(0) as IAcanthaIOCardH2SSensor);

                if (module.Detector2Enable)
                    sensor2 = (module.H2SSensors.GetAbsObject(1) as IAcanthaIOCardH2SSensor);
            }

            buttonAutoZero1.Visible = sensor1 != null;
            buttonAutoZero2.Visible = sensor2 != null;

            dbCheckBoxMotorRun.Visible = module != null;
            dbLabel1.Visible = module != null;
            numericUpDownMotorDamp.Visible = module != null;

            dbLabel1.OnLanguageChange(pIObj.App);
            dbCheckBoxMotorRun.OnLanguageChange(pIObj.App);
        }

        public bool DiagnosticState
        {
            get { return diagnosticState; }
            set { setViewState(value); }
        }

        private void dbCheckBoxMotorRun_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void numericUpDownMotorDamp_ValueChanged(object sender, EventArgs e)
        {
            
        }

        private void setViewState(bool state)
        {
            diagnosticState = state;

            dbCheckBoxMotorRun.Enabled = state;
            numericUpDownMotorDamp.Enabled = state;
            buttonAutoZero1.Enabled = state;
            buttonAutoZero2.Enabled = state;
            // The Average and PWM boxes are not touched here, so they stay editable in either
            // state.
            dbLabel1.ForeColor = (state ? Color.White : Color.DimGray);
           
        }

        private void numericUpDownAve_ValueChanged(object sender, EventArgs e)
        {
            setDiags();
        }

        private void numericUpDownPWM_ValueChanged(object sender, EventArgs e)
        {
            setDiags();
        }

        private void setDiags()
        {
            if (module != null)
            {
                // The boxes cap at 8 and 65535, so both values fit the byte and ushort targets.
                byte ave = Convert.ToByte(numericUpDownAve.Value);
                ushort pwm = Convert.ToUInt16(numericUpDownPWM.Value);

                byte myCardAddress = Convert.ToByte(this.module.CardAddress);
                byte threadID = (byte)IO_RetroGroupSensor.MachineEngineering;

                var myMS = new MemoryStream();
                // The payload is ave, then the pwm low byte, then the high byte. For example, pwm
                // 300 (0x012C) gives 0x2C then 0x01.
                myMS.WriteByte(ave);
                myMS.WriteByte((byte)(pwm & 0xff));
                myMS.WriteByte((byte)((pwm >> 8) & 0xff));

                // The key combines the constant 15, the card address and the MachineEngineering
                // thread ID.
                var nwK = Devices.Hardware.ClassF.ApplicationX.CreateNetworkKey((byte)15, myCardAddress, threadID);
                Devices.XPlatformInterconnect.Write(module.App.Link, null, nwK, myMS, null);
            }
        }
    }
}
