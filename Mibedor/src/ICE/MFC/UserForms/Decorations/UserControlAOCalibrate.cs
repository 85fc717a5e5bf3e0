/*
 * Lets the user tune analog-output scaling and drive the output at once with a simulated input.
 * SetParameters loads input zero/span and output zero/span from the channel into four boxes. A
 * change in any box, including the simulated input, runs _sendValue: it maps the simulated input
 * to a fraction of the input range, scales that into the output range, sends it with
 * SetAnalogOutput and shows both numbers in the labels. Capture Settings copies the four box
 * values back onto the channel.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class UserControlAOCalibrate : DeskContent
    {
        IAnalogOut channel;
        /// <summary>
        /// True only while SetParameters writes the boxes, so their ValueChanged events send
        /// nothing during loading.
        /// </summary>
        bool loading = false;
        bool isHybridX = false;

        public UserControlAOCalibrate()
        {
            InitializeComponent();
            numericUpDownInSim.ValueChanged += new EventHandler(upDown_ValueChanged);
            numericUpDownOutSpan.ValueChanged += new EventHandler(upDown_ValueChanged);
            numericUpDownOutZero.ValueChanged += new EventHandler(upDown_ValueChanged);
            numericUpDownInSpan.ValueChanged += new EventHandler(upDown_ValueChanged);
            numericUpDownInZero.ValueChanged += new EventHandler(upDown_ValueChanged);
        }
                
        public void SetParameters(IAnalogOut pChannel)
        {
            channel = pChannel;
            if (channel != null)
            {
            loading = true;
            // NumericUpDown throws ArgumentOutOfRangeException outside its range, so output zero
            // and span must lie within 0 to 1, and input values within plus or minus 10000000.
            numericUpDownOutZero.Value = Convert.ToDecimal(channel.OutputZero);
            numericUpDownOutSpan.Value = Convert.ToDecimal(channel.OutputSpan);
            numericUpDownInZero.Value = Convert.ToDecimal(channel.InputZero);
            numericUpDownInSpan.Value = Convert.ToDecimal(channel.InputSpan);
            loading = false;
            isHybridX = (int)pChannel.App.Link.Class >= 6;
        }
        }
        
        /// <summary>
        /// Reloads from the stored channel, not from pIObj, so it refreshes only after
        /// SetParameters has been given a channel.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);
            SetParameters(channel);
        }

        public void SendValue()
        {
            _sendValue(this);
        }

        void upDown_ValueChanged(object sender, EventArgs e)
        {
            if (!loading)
                _sendValue(this);
        }
        
        void buttonCapture1_Click(object sender, EventArgs e)
        {
            if (channel != null)
            {
                // The four property writes sit between BeginUpdate and CancelUpdates, and a single
                // Update of the channel's section follows them.
                channel.App.BeginUpdate();
                channel.InputZero = Convert.ToSingle(numericUpDownInZero.Value);
                channel.InputSpan = Convert.ToSingle(numericUpDownInSpan.Value);
                channel.OutputZero = Convert.ToSingle(numericUpDownOutZero.Value);
                channel.OutputSpan = Convert.ToSingle(numericUpDownOutSpan.Value);
                channel.App.CancelUpdates();
                channel.App.Update(channel.Section);
            }
        }

        static void _sendValue(UserControlAOCalibrate ctrl)
        {
            if (ctrl.channel != null)
            {
                float za = Convert.ToSingle(ctrl.numericUpDownInZero.Value);
                float sa = Convert.ToSingle(ctrl.numericUpDownInSpan.Value);
                float simIn = Convert.ToSingle(ctrl.numericUpDownInSim.Value);
                // Example: input zero 4, span 20, simulated 12 gives (12 - 4) / 16 = 0.5; with
                // output zero 0.2 and span 1.0 this becomes 0.8 * 0.5 + 0.2 = 0.6.
                float euFrac = _euFrac(simIn, za, sa);

                float zr = Convert.ToSingle(ctrl.numericUpDownOutZero.Value);
                float sr = Convert.ToSingle(ctrl.numericUpDownOutSpan.Value);
                float raw = _rawFrac(euFrac, zr, sr);
                // Hybrid links scale the output without clamping.
                if (ctrl.isHybridX)
                {
                    // Simulated 28 on a 4 to 20 range gives euFrac 1.5 and raw 1.4 here, where the
                    // other path sends 1.0.
                    float div = sa - za;
                    float fInSpan = div != 0 ? 1 / div : 0;
                    euFrac = ((simIn - za) * fInSpan);
                    div = sr - zr;
                    raw = (euFrac * div) + zr;
                    IAcanthaIOChannelCfg aif = ctrl.channel as IAcanthaIOChannelCfg;
                    ctrl.channel.App.SetAnalogOutput(aif != null ? aif.Routing : (uint)ctrl.channel.Ordinal, raw);
                }
                else
                {
                    IAcanthaIOChannelCfg aif = ctrl.channel as IAcanthaIOChannelCfg;
                    // Board outputs (not IAcanthaIOChannelCfg) are driven by their ordinal, as the frequency outputs are.
                    ctrl.channel.App.SetAnalogOutput(aif != null ? aif.Routing : (uint)ctrl.channel.Ordinal, raw);
                }
                ctrl.labelEUFrac1.Text = DTSingle.Format(euFrac);
                ctrl.labelRawFrac1.Text = DTSingle.Format(raw);
            }
        }
        static float _euFrac(float euValue, float zero, float span)
        {
            float div = span - zero;
            // A zero-width range gives a fraction of 0 rather than dividing by zero, so the output
            // falls to the output zero.
            float fInSpan1 = div != 0 ? 1 / div : 0;
            return (euValue - zero) * fInSpan1;
        }
        static float _rawFrac(float euFrac, float zero, float span)
        {            
            float raw = (span - zero) * euFrac + zero;
            // If zero is above span, these checks always return span, because the second check
            // overrides the first.
            if (raw < zero) raw = zero;
            if (raw > span) raw = span;
            return raw;
        }
    }
}
