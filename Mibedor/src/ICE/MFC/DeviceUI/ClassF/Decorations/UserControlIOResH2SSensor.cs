/*
 * Shows an H2S sensor card's live and latched readings on one round gauge and a grid of device
 * labels. The constructor builds the designer layout and initializes each DeviceControl child with
 * null. OnContentChanged then stores the card data in hRes and binds the gauge to the config's
 * first analog input. RefreshOutput1 copies each sample's values into the gauge and labels, then
 * repaints.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using static Mibedor.Devices.Hardware.ClassF.HybridX;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal partial class UserControlIOResH2SSensor : UserControlIOResBase
    {
        private bool isLoading = false;
        private IOCardDat_H2SSensor hRes = null;

        public UserControlIOResH2SSensor()
        {
            // isLoading stays true while the layout is built and the children are initialized, so
            // the handler that checks it ignores any events raised during setup.
            isLoading = true;
            InitializeComponent();

            // Only direct children that are DeviceControl get Initialize; the two plain Windows
            // Forms labels are skipped.
            foreach(Control c in Controls)
                if(c is DeviceControl)
                    ((DeviceControl) c).Initialize(null);

            isLoading = false;
        }

        public void OnContentChanged(IOCardDat_H2SSensor pHRes)
        {
            hRes = pHRes;
            // A null argument clears hRes and leaves the gauge and labels showing whatever they
            // last had.
            if (hRes != null)
            {
                // Config must be an IOCardCfg_H2SSensor, because pCfg is used on the next line
                // without a null check.
                IOCardCfg_H2SSensor pCfg = (hRes.Config as IOCardCfg_H2SSensor);

                IAnalogIn gasIn = pCfg.AIs.GetAbsObject(0) as IAnalogIn;
                _assignGauge(deviceGaugeRound1, gasIn);

                _updateSurface();
            }
        }

        /// <summary>
        /// Reads only its argument and never hRes, so it can run even when OnContentChanged was not
        /// called; hDat must not be null.
        /// </summary>
        public void RefreshOutput1(IOCardDat_H2SSensor hDat)
        {
            deviceGaugeRound1.Value = hDat.Stats.Reading;
            deviceLabelMode1.Text = hDat.State;
            deviceLabelLongZero1Vl.Text = DTSingle.Format(hDat.MvOnLongTape);

            deviceLabelRRA1Vl1.Text = DTSingle.Format(hDat.RRA);
            deviceLabelRRA1Vl2.Text = hDat.Stats.ElapsedTime;

            deviceLabelOnMotorStartVl.Text = DTSingle.Format(hDat.MvOnMotorStart);
            deviceLabelOnMotorStartTk.Text = hDat.TkOnMotorStart;

            deviceLabelOnMotorStopVl.Text = DTSingle.Format(hDat.MvOnMotorStop);
            deviceLabelOnMotorStopTk.Text = hDat.TkOnMotorStop;

            deviceLabelZero1Tk.Text = hDat.TicksOnZero;
            deviceLabelZero1Vl.Text = DTSingle.Format(hDat.MvOnZero);

            deviceLabelStart1Tk.Text = hDat.TicksOnStart;
            deviceLabelStart1Vl.Text = DTSingle.Format(hDat.MvOnStart);

            deviceLabelEnd1Tk.Text = hDat.TicksOnEnd;
            deviceLabelEnd1Vl.Text = DTSingle.Format(hDat.MvOnEnd);

            deviceLabelOnMotorStartLTk.Text = hDat.LatchedTkOnMotorStart;
            deviceLabelOnMotorStartLVl.Text = DTSingle.Format(hDat.LatchedMvOnMotorStart);

            deviceLabelOnMotorStopLTk.Text = hDat.LatchedTkOnMotorStop;
            deviceLabelOnMotorStopLVl.Text = DTSingle.Format(hDat.LatchedMvOnMotorStop);

            deviceLabelZero2Tk.Text = hDat.LatchedTicksOnZero;
            deviceLabelZero2Vl.Text = DTSingle.Format(hDat.LatchedMvOnZero);

            deviceLabelStart2Tk.Text = hDat.LatchedTicksOnStart;
            deviceLabelStart2Vl.Text = DTSingle.Format(hDat.LatchedMvOnStart);

            deviceLabelEnd2Tk.Text = hDat.LatchedTicksOnEnd;
            deviceLabelEnd2Vl.Text = DTSingle.Format(hDat.LatchedMvOnEnd);

            deviceLabelDAC.Text = DTSingle.Format(hDat.DAC16);
            deviceLabelvRef.Text = DTSingle.Format(hDat.VRef);
            deviceLabeliLED.Text = DTSingle.Format(hDat.LEDOutput);
            // Temperature is formatted with one decimal place, e.g. 23.46 shows as "23.5", while
            // the other values go through DTSingle.Format.
            deviceLabelDegC.Text = hDat.CardTemperature.ToString("F1");

            Invalidate();
        }

        /// <summary>
        /// Fixes the gauge axis at 0 to 2000 whatever the input's own range is, and sets the tick
        /// counts after binding the input.
        /// </summary>
        private static void _assignGauge(DeviceGaugeRound gauge, IAnalogIn ai)
        {
            gauge.AxisMinimum = 0;
            gauge.AxisMaximum = 2000;

            gauge.Initialize(ai);
            gauge.AxisMajorTicks = 8;
            gauge.AxisMinorTicks = 4;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (hRes != null && !isLoading)
            {
            }
        }

        private void onRxDataCallback(CommResponseCode code, Stream stream, object asyncObj)
        {
        }
    }
}
