/*
 * Shows a two-channel analyser dashboard built from the designer's device controls, binds those
 * controls to the device's configuration sections, and refreshes them from core result updates.
 * The constructor gathers the controls into ordered lists, and OnContentChanged then maps those
 * lists onto the stream, discrete and analog sections by index. Enabled controls' background
 * images are drawn once into an off-screen bitmap, and every device control is hidden as a child
 * window. OnPaint then draws that bitmap and lets each control paint itself into a buffered
 * graphics. Nothing refreshes until OnResize has seen a client area of at least 10 by 10 pixels
 * and allocated the buffer and bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using System.IO;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.H2S
{
    internal partial class H2SDashboard1 : Desktop.DeskContent
    {
        /// <summary>
        /// Set true in OnContentChanged when any calibration item uses the secondary sensor; it
        /// decides whether the second channel's label block is enabled.
        /// </summary>
        bool has2ndChannel = false;

        /// <summary>
        /// The list order is the mapping: index i of bStreams, bDI and bDO is bound to entry i of
        /// the matching configuration array, and index i of bLEDS reads output bit 24+i.
        /// </summary>
        List<DeviceButtonStream> bStreams = new List<DeviceButtonStream>();
        List<DeviceDiscreteDisplay> bDI = new List<DeviceDiscreteDisplay>();
        List<DeviceDiscreteDisplay> bDO = new List<DeviceDiscreteDisplay>();
        List<DevicePictureBox> bLEDS = new List<DevicePictureBox>();
        List<DeviceLabel> rawData0 = new List<DeviceLabel>();
        List<DeviceLabel> rawData1 = new List<DeviceLabel>();

        /// <summary>
        /// Null until the first resize that is not treated as minimized; until then _updateSurface
        /// does nothing and OnPaint falls back to the base painting.
        /// </summary>
        Bitmap surface = null;

        /// <summary>
        /// Overwritten by _mapStreams with the number of stream buttons actually bound.
        /// </summary>
        int enabledStreamCount = 1;
        /// <summary>
        /// Stored by SetPollingState and passed to each control's DoMouseDown.
        /// </summary>
        bool isPolling = false;
        /// <summary>
        /// Starts true, so OnReceiveAnalysisCoreDataUpdate ignores data until OnResize sees a
        /// usable size.
        /// </summary>
        bool minimized = true;

        /// <summary>
        /// First two analog inputs, captured in OnContentChanged; the null checks in the update
        /// method skip a channel's value and time labels when its input is missing.
        /// </summary>
        IAnalogIn ch0 = null;
        IAnalogIn ch1 = null;

        #region Constructor
        public H2SDashboard1()
        {
            InitializeComponent();

            // Every device control gets a null binding so it has a base state before
            // OnContentChanged supplies real sections.
            foreach (Control c in this.Controls)
                if (c is DeviceControl)
                    ((DeviceControl)c).Initialize(null);
            // Must follow InitializeComponent, because the lists take the control fields it
            // creates.
            _capture();
        }
        #endregion

        #region Overrides
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Expects the section to be an IAnalogIns with at least two inputs; otherwise ains is
            // null or the index is out of range and an exception is thrown.
            IAnalogIns ains = DeviceApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            ch0 = ains.AnalogInputs[0];
            ch1 = ains.AnalogInputs[1];

            deviceClock1.Initialize(null);

            // Plain assignment replaces any earlier handler, so repeated content changes do not
            // stack up presses.
            deviceButtonAbortStrm.OnUserPress = DeviceApp.AbortCurrentStream;
            deviceButtonResetStrmSeq.OnUserPress = DeviceApp.ResetStreamSequence;
            deviceButtonRunStreamSeq.OnUserPress = DeviceApp.RunStreamSequence;
            deviceButtonHaltAnalysis.OnUserPress = DeviceApp.HaltAnalysis;
            deviceButtonCancelHalt.OnUserPress = DeviceApp.UnhaltAnalysis;
            deviceButtonClearLatches.OnUserPress = DeviceApp.ClearLatches;
            deviceButtonAbortAnalysis.OnUserPress = DeviceApp.AbortAnalysis;

            deviceGaugeRound1.Initialize(ch0);
            deviceGaugeRound2.Initialize(ch1);

            _mapStreams();
            _mapDI0();
            IAnalogOuts aos = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
            // The axis is set from the output's InputZero to InputSpan before binding; for
            // example, zero 4 and span 20 give an axis from 4 to 20.
            deviceAnalogIO1.AxisMaximum = aos.AnalogOutputs[0].InputSpan;
            deviceAnalogIO1.AxisMinimum = aos.AnalogOutputs[0].InputZero;
            deviceAnalogIO1.Initialize(aos.AnalogOutputs[0]);
            deviceAnalogIO2.AxisMaximum = aos.AnalogOutputs[1].InputSpan;
            deviceAnalogIO2.AxisMinimum = aos.AnalogOutputs[1].InputZero;
            deviceAnalogIO2.Initialize(aos.AnalogOutputs[1]);

            IAnalogIns ains2 = DeviceApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            // Cleared before the scan, so reloading content with no secondary items turns the
            // second block off again.
            has2ndChannel = false;
            IMoleComponentCalTables calTableIDs = DeviceApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            for (int i = 0; i < calTableIDs.Tables.Count; i++)
            {
                for (int j = 0; j < calTableIDs.Tables[i].Array.Count; j++)
                {
                    IMoleComponentCalItemPD it = calTableIDs.Tables[i].Array[j] as IMoleComponentCalItemPD;
                    if (it != null && it.Sensor == edbSensorSelection.Secondary)
                    {
                        has2ndChannel = true;
                        // Leaves only the inner loop; the outer loop keeps scanning the remaining
                        // tables, but the flag can only stay true.
                        break;
                    }
                }
            }

            for (int i = 0; i < rawData0.Count; i++)
                rawData0[i].Initialize(null);
            for (int i = 0; i < rawData1.Count; i++)
                rawData1[i].Initialize(null);

            // IsEnabled controls whether _updateSurface draws these labels' backgrounds, so a
            // single-channel setup shows an empty area there.
            for (int i = 0; i < rawData1.Count; i++)
                rawData1[i].IsEnabled = has2ndChannel;

            // Rebuilds the background for the new enabled states; it does nothing if no resize has
            // yet created the surface.
            _updateSurface();
        }

        public override void SetPollingState(bool enable)
        {
            isPolling = enable;
        }

        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsPD dat)
        {
            // Expects AIs, AOs and Items each to hold at least two entries, one per channel.
            if (!minimized)
            {
                deviceClock1.RefreshOutput(dat);
                deviceBoardTemperature1.RefreshOutput(dat);
                deviceGaugeRound1.Value = dat.AIs[0].OutputValue;
                deviceGaugeRound2.Value = dat.AIs[1].OutputValue;

                // Disabled stream buttons (those beyond the configured stream count) are skipped.
                for (int i = 0; i < bStreams.Count; i++)
                    if (bStreams[i].IsEnabled)
                        bStreams[i].RefreshOutput(dat);
                for (int i = 0; i < bDI.Count; i++)
                    if (bDI[i].IsEnabled)
                        bDI[i].RefreshOutput(dat);
                for (int i = 0; i < bDO.Count; i++)
                    if (bDO[i].IsEnabled)
                        bDO[i].RefreshOutput(dat);

                deviceStreamSequence1.RefreshOutput(dat);

                deviceAnalogIO1.Value = dat.AOs[0].InputValue;
                deviceAnalogIO2.Value = dat.AOs[1].InputValue;

                IAnalysisResultItemPD[] items = dat.Items;
                // Mode and RRA are written for both channels even when the channel's input is
                // null; only the sensor values and times are guarded.
                deviceLabelMode1.SetFieldValue(items[0].State.ToString());
                deviceLabelRRA1Vl1.SetFieldValue(DTSingle.Format(items[0].Rra1));
                deviceLabelRRA1Vl2.SetFieldValue(DTSingle.Format(items[0].Rra2));
                if (ch0 != null)
                {
                    deviceLabelZero1Vl.SetFieldValue(items[0].SensorValueAtZero);
                    deviceLabelStart1Vl.SetFieldValue(items[0].SensorValueAtStart);
                    // Tick counts are cast to int before formatting, so values above int.MaxValue
                    // wrap.
                    deviceLabelStart1Tm.SetFieldValue(DTAnalysisTicks15.Format((int)items[0].TicksAtStart));
                    deviceLabelEnd1Vl.SetFieldValue(items[0].SensorValueAtEnd);
                    deviceLabelEnd1Tm.SetFieldValue(DTAnalysisTicks15.Format((int)items[0].TicksAtEnd));
                }
                deviceLabelMode2.SetFieldValue(items[1].State.ToString());
                deviceLabelRRA2Vl1.SetFieldValue(DTSingle.Format(items[1].Rra1));
                deviceLabelRRA2Vl2.SetFieldValue(DTSingle.Format(items[1].Rra2));
                if (ch1 != null)
                {
                    deviceLabelZero2Vl.SetFieldValue(items[1].SensorValueAtZero);
                    deviceLabelStart2Vl.SetFieldValue(items[1].SensorValueAtStart);
                    deviceLabelStart2Tm.SetFieldValue(DTAnalysisTicks15.Format((int)items[1].TicksAtStart));
                    deviceLabelEnd2Vl.SetFieldValue(items[1].SensorValueAtEnd);
                    deviceLabelEnd2Tm.SetFieldValue(DTAnalysisTicks15.Format((int)items[1].TicksAtEnd));
                }

                // The mask starts at bit 24, so LED i shows bit 24+i of Dos. For example, Dos =
                // 0x03000000 lights bLEDS[0] ("Bypass") and bLEDS[1] ("Alm 1"). After the eighth
                // shift the mask becomes 0, so a ninth LED would always read off.
                uint msk = 0x1000000;
                for (int i = 0; i < bLEDS.Count; i++)
                {
                    bool st = (dat.Dos & msk) != 0;
                    bLEDS[i].SetFieldValue(st);
                    msk <<= 1;
                }
            }
        }
        #endregion

        #region Private Methods
        private void _procAsRes0(IDeviceSection dRec)
        {
        }
        private void _procAsRes1(IDeviceSection dRec)
        {
        }

        private void sendStreamRequest()
        {
            if (enabledStreamCount > 0)
            {
                IDeviceSection pCode = DeviceApp[SectionCode.Results_Stream];
                if (pCode != null)
                {
                    uint offset = DeviceApp.CreateKey(pCode, 0);
                    ushort count = pCode.AccessSize(enabledStreamCount);
                    CommAPI.Read(DeviceApp.Link, (string)null, offset, count, onReceiveStreamData);
                }
            }
        }

        private void onReceiveStreamData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
            }
        }

        /// <summary>
        /// Captures the control lists. Must be called before initialization.
        /// </summary>
        private void _capture()
        {
            // The button order must match the order of the Setup_Streams array used by
            // _mapStreams.
            bStreams.Add(deviceButtonStream1);
            bStreams.Add(deviceButtonStream2);
            bStreams.Add(deviceButtonStream3);
            bStreams.Add(deviceButtonStream4);
            bStreams.Add(deviceButtonStream5);
            bStreams.Add(deviceButtonStream6);
            bStreams.Add(deviceButtonStream7);
            bStreams.Add(deviceButtonStream8);
            bStreams.Add(deviceButtonStream9);
            bStreams.Add(deviceButtonStream10);

            bDI.Add(deviceDiscreteInput1);
            bDI.Add(deviceDiscreteInput2);
            bDI.Add(deviceDiscreteInput3);
            bDI.Add(deviceDiscreteInput4);
            bDI.Add(deviceDiscreteInput5);
            bDI.Add(deviceDiscreteInput6);
            bDI.Add(deviceDiscreteInput7);
            bDI.Add(deviceDiscreteInput8);

            // Discrete outputs map in this order: entries 0–3 go to the solenoids, 4–7 to the
            // relays and 8–15 to the virtual displays.
            bDO.Add(deviceDiscreteDisplayS1);
            bDO.Add(deviceDiscreteDisplayS2);
            bDO.Add(deviceDiscreteDisplayS3);
            bDO.Add(deviceDiscreteDisplayS4);
            bDO.Add(deviceDiscreteDisplayR1);
            bDO.Add(deviceDiscreteDisplayR2);
            bDO.Add(deviceDiscreteDisplayR3);
            bDO.Add(deviceDiscreteDisplayR4);
            bDO.Add(deviceDiscreteDisplayVI1);
            bDO.Add(deviceDiscreteDisplayVI2);
            bDO.Add(deviceDiscreteDisplayVI3);
            bDO.Add(deviceDiscreteDisplayVI4);
            bDO.Add(deviceDiscreteDisplayVI5);
            bDO.Add(deviceDiscreteDisplayVI6);
            bDO.Add(deviceDiscreteDisplayVI7);
            bDO.Add(deviceDiscreteDisplayVI8);


            // The text labels are included with the value labels, so enabling or disabling a
            // channel affects its whole block.
            rawData0.Add(deviceLabelMode1);
            rawData0.Add(deviceLabelRRA1Text);
            rawData0.Add(deviceLabelRRA1Vl1);
            rawData0.Add(deviceLabelRRA1Vl2);
            rawData0.Add(deviceLabelZero1Text);
            rawData0.Add(deviceLabelZero1Vl);
            rawData0.Add(deviceLabelStart1Text);
            rawData0.Add(deviceLabelStart1Vl);
            rawData0.Add(deviceLabelStart1Tm);
            rawData0.Add(deviceLabelEnd1Text);
            rawData0.Add(deviceLabelEnd1Vl);
            rawData0.Add(deviceLabelEnd1Tm);

            rawData1.Add(deviceLabelMode2);
            rawData1.Add(deviceLabelRRA2Text);
            rawData1.Add(deviceLabelRRA2Vl1);
            rawData1.Add(deviceLabelRRA2Vl2);
            rawData1.Add(deviceLabelZero2Text);
            rawData1.Add(deviceLabelZero2Vl);
            rawData1.Add(deviceLabelStart2Text);
            rawData1.Add(deviceLabelStart2Vl);
            rawData1.Add(deviceLabelStart2Tm);
            rawData1.Add(deviceLabelEnd2Text);
            rawData1.Add(deviceLabelEnd2Vl);
            rawData1.Add(deviceLabelEnd2Tm);

            // This order sets the bit each LED reads in the update loop.
            bLEDS.Add(devicePictureBox1);
            bLEDS.Add(devicePictureBox2);
            bLEDS.Add(devicePictureBox3);
            bLEDS.Add(devicePictureBox4);
            bLEDS.Add(devicePictureBox5);
            bLEDS.Add(devicePictureBox6);
            bLEDS.Add(devicePictureBox7);
            bLEDS.Add(devicePictureBox8);
        }

        private void _mapStreams()
        {
            IProductStreams streams = DeviceApp[SectionCode.Setup_Streams] as IProductStreams;
            // The smaller of the configured count and the ten buttons; for example, 7 configured
            // streams show buttons 1–7 and hide 8–10.
            int maxCt = streams.Array.Count < bStreams.Count ? streams.Array.Count : bStreams.Count;
            int streamIdx = 0;
            enabledStreamCount = maxCt;

            for (int i = 0; i < maxCt; i++, streamIdx++)
            {
                DeviceButtonStream ctrl = bStreams[streamIdx];
                bool enable = true;
                bStreams[streamIdx].IsEnabled = enable;
                ctrl.Visible = enable;
                bStreams[streamIdx].Initialize(streams.Array[streamIdx]);
            }

            // Unused buttons are hidden and disabled but left unbound, so the update loop skips
            // them.
            for (; streamIdx < bStreams.Count; streamIdx++)
            {
                DeviceButtonStream ctrl = bStreams[streamIdx];
                bool enable = false;
                bStreams[streamIdx].IsEnabled = enable;
                ctrl.Visible = enable;
            }
        }

        private void _mapDI0()
        {
            IDiscreteIns diIns = DeviceApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            // The loop is bounded only by the configured input count, so it assumes no more than
            // the eight entries in bDI.
            for (int i = 0; i < diIns.DiscreteInputs.Count; i++)
                bDI[i].Initialize(diIns.DiscreteInputs[i]);

            IDiscreteOuts diOuts = DeviceApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
            // Clamped on both sides; for example, 6 configured outputs show S1–S4, R1 and R2 and
            // hide the rest.
            int count = Math.Min(bDO.Count, diOuts.DiscreteOutputs.Count);
            for (int i = 0; i < count; i++)
            {
                bDO[i].Initialize(diOuts.DiscreteOutputs[i]);
                bDO[i].Visible = true;
            }
            for (int i = count; i < bDO.Count; i++)
                bDO[i].Visible = false;
        }

        private void _updateSurface()
        {
            if (surface != null)
            {
                using (Graphics g = Graphics.FromImage(surface))
                {
                    // The whole bitmap is cleared first, so controls that have turned disabled
                    // leave no old image behind.
                    g.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
                    foreach (Control c in this.Controls)
                    {
                        if (c is DeviceControl)
                        {
                            // Only enabled controls contribute their background; every device
                            // control is hidden either way, so WinForms stops painting it as a
                            // child window and mouse input reaches this panel.
                            if (((DeviceControl)c).IsEnabled)
                                if (c.BackgroundImage != null)
                                    g.DrawImageUnscaled(c.BackgroundImage, c.Bounds);
                            c.Visible = false;
                        }
                    }
                }
                // Triggers OnPaint so the rebuilt surface is shown.
                this.Invalidate();
            }
        }
        #endregion

        #region Event Handlers - Overrides
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Hit testing follows Controls order, and the first control whose bounds contain the
            // point ends the search even if it is not a DeviceControl.
            for (int i = 0; i < this.Controls.Count; i++)
                if (this.Controls[i].Bounds.Contains(e.Location))
                {
                    if (this.Controls[i] is DeviceControl)
                        ((DeviceControl)this.Controls[i]).DoMouseDown(e, isPolling, DeviceApp.Context);
                    break;
                }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            Rectangle re = this.ClientRectangle;
            // A client area below 10 pixels on either side counts as minimized, which pauses data
            // refresh and keeps the existing buffer.
            minimized = (re.Width < 10 || re.Height < 10);
            if (!minimized)
            {
                // The old buffer and bitmap are sized to the previous area, so they are released
                // before new ones are allocated at the new size.
                if (grafx != null)
                    grafx.Dispose();
                grafx = null;
                if (surface != null)
                    surface.Dispose();
                surface = null;

                BufferedGraphicsContext current = BufferedGraphicsManager.Current;
                // Raising MaximumBuffer to the client size lets the shared context keep a buffer
                // this large rather than allocating one per call.
                current.MaximumBuffer = re.Size;
                grafx = current.Allocate(this.CreateGraphics(), re);
                grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                surface = new Bitmap(re.Width, re.Height);

                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Once the buffer exists, the surface covers the whole area, so erasing the background
            // is skipped to avoid flicker.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaint(e);
            else
            {
                // The buffered Graphics is reused between paints, so clip and transform are reset
                // before drawing at the origin.
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

                // Controls paint in Controls order on top of the surface, and Render then copies
                // the finished frame to the screen in one step.
                for (int i = 0; i < this.Controls.Count; i++)
                    if (this.Controls[i] is DeviceControl)
                        ((DeviceControl)this.Controls[i]).Paint(grafx.Graphics);
                grafx.Render();
            }
        }
        #endregion
    }
}
