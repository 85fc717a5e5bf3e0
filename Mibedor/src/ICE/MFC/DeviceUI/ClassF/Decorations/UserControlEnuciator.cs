/*
 * Drives a display panel with 32 alarm lamps and their timers, two detector gauges with tape
 * statistics, bypass and halt state, and tape usage. The constructor sets up the designer controls
 * and collects the lamps and timers into two parallel lists. OnContentChanged then binds
 * everything to the application's setup sections: it maps alarms, picks up to two H2S inputs,
 * enables or disables each channel's controls and redraws the static background.
 * OnReceiveAnalysisCoreDataUpdate pushes each result set into the controls and invalidates the
 * control. Painting only works after OnResize has built the bitmap surface and the off-screen
 * buffer; OnPaint copies the surface into the buffer and then lets every DeviceControl draw itself
 * on top.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Text;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal partial class UserControlEnuciator : UserControl
    {
        /// <summary>
        /// Off-screen buffer created in OnResize; while it is null, OnPaint and OnPaintBackground
        /// fall back to default WinForms painting.
        /// </summary>
        private BufferedGraphics grafx;
        /// <summary>
        /// Graphics of this control that the buffer renders to; each non-minimized resize disposes
        /// it and creates it again.
        /// </summary>
        private Graphics grafxTarget;
        private IMonitoredEvents iSecEvents;
        /// <summary>
        /// Entry 1 of the Setup_Basic advanced controls; its Events name flag bits 4 to 7 in
        /// _getBypassHaltText.
        /// </summary>
        private IAdvancedControl bypassCtrl;
        /// <summary>
        /// Entry 0 of the same array, used the same way for halt flags.
        /// </summary>
        private IAdvancedControl haltCtrl;

        /// <summary>
        /// Bit 0 of a bypass/halt flags byte; when it is set, _getBypassHaltState reports the LED
        /// as off.
        /// </summary>
        private const byte EVTFLAG_TMOUT = 0x01;
        private const byte EVTFLAG_CMD = 0x02;
        private const byte EVTFLAG_LOCAL = 0x04;
        private const byte EVTFLAG_REMOTE = 0x08;
        /// <summary>
        /// Upper four flag bits, which _getBypassHaltText names from the control's configured
        /// Events instead of evtText.
        /// </summary>
        private const byte EVTMASK_EVTS = 0xf0;

        /// <summary>
        /// Index matches flag bit position 0 to 3, so bit 1 reads "Remote Host".
        /// </summary>
        private static string[] evtText = new string[] { "Timeout", "Remote Host", "Display", "Remote Display" };

        /// <summary>
        /// First and second H2S inputs found in OnContentChanged; an entry stays null when fewer
        /// are configured.
        /// </summary>
        private IAnalogIn[] channels = new IAnalogIn[2];
        /// <summary>
        /// Parallel to bTmrs: index i pairs lamp i+1 with timer i+1, and both lists hold 32 entries
        /// after _capture.
        /// </summary>
        private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
        private List<DeviceTimer> bTmrs = new List<DeviceTimer>();
        /// <summary>
        /// Static background bitmap the size of the client area; null until the first non-minimized
        /// resize, and _updateSurface does nothing while it is null.
        /// </summary>
        private Bitmap surface = null;
        /// <summary>
        /// Starts true, so data updates are ignored until OnResize sees a client area of at least
        /// 10 by 10.
        /// </summary>
        private bool minimized = true;
        /// <summary>
        /// Reused by _getBypassHaltText, which clears it at the start of every call.
        /// </summary>
        private StringBuilder sbEvts = new StringBuilder();

        public UserControlEnuciator()
        {
            InitializeComponent();
            // Gives each designer child a null binding before any content arrives.
            foreach (Control c in this.Controls)
                if (c is DeviceControl)
                    ((DeviceControl)c).Initialize(null);

            // Must follow InitializeComponent, because the lamp and timer fields are null until
            // then.
            _capture();
        }

        public void OnContentLoad(IDeviceApplication pIApp)               // Establishes IDeviceApplication context for event handling.
        {
        }

        public void OnContentChanged(IDeviceApplication pIApp)         // Handle notification that the device content changed.
        {
            iSecEvents = pIApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            // Requires Setup_Basic to expose IAdvancedControls with at least two entries.
            IAdvancedControls iAdv = pIApp[SectionCode.Setup_Basic] as IAdvancedControls;
            bypassCtrl = iAdv.Array[1];
            haltCtrl = iAdv.Array[0];

            // Runs first so lamp and timer visibility is settled before _updateSurface reads
            // IsEnabled.
            _mapAlarms(pIApp);

            // Bypass and halt controls are rebound with null and forced enabled, so they show for
            // every content.
            devicePictureBoxBPEnabled.Initialize(null);
            devicePictureBoxBPEnabled.IsEnabled = true;
            deviceLabelBPTmout.Initialize(null);
            deviceLabelBPText.Initialize(null);

            devicePictureBoxHtEnabled.Initialize(null);
            devicePictureBoxHtEnabled.IsEnabled = true;
            deviceLabelHtTmout.Initialize(null);
            deviceLabelHTText.Initialize(null);

            // Cleared so a channel from earlier content cannot survive a reload that has fewer H2S
            // inputs.
            channels[0] = channels[1] = null;
            IAnalogIns iAIns = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;

            bool b;
            // The first H2S input goes to slot 0 and every later one overwrites slot 1. With H2S
            // inputs A, B and C the result is {A, C}.
            for (int i = 0; i < iAIns.AnalogInputs.Count; i++)
            {
                IAnalogIn ai = iAIns.AnalogInputs[i];
                if (ai.SensorClass == edbSensorClass.H2S)
                {
                    if (channels[0] == null)
                        channels[0] = ai;
                    else
                        channels[1] = ai;
                }
            }

            // Channel-1 gauge and labels follow this flag; the gauge is set up only when the
            // channel exists.
            b = channels[0] != null;
            if (b)
                _assignGauge(deviceGaugeRound1, channels[0]);

            deviceGaugeRound1.IsEnabled = b;

            deviceLabelMode1.IsEnabled = b;
            deviceLabelLongZero1Text.IsEnabled = b;
            deviceLabelLongZero1Vl.IsEnabled = b;
            deviceLabelRRA1Text.IsEnabled = b;
            deviceLabelRRA1Vl1.IsEnabled = b;
            // The second RRA value label stays disabled whether or not the channel exists.
            deviceLabelRRA1Vl2.IsEnabled = false;
            deviceLabelZero1Text.IsEnabled = b;
            deviceLabelZero1Vl.IsEnabled = b;
            deviceLabelStart1Text.IsEnabled = b;
            deviceLabelStart1Tm.IsEnabled = b;
            deviceLabelStart1Vl.IsEnabled = b;
            deviceLabelEnd1Text.IsEnabled = b;
            deviceLabelEnd1Tm.IsEnabled = b;
            deviceLabelEnd1Vl.IsEnabled = b;


            b = channels[1] != null;
            if (b)
                _assignGauge(deviceGaugeRound2, channels[1]);

            deviceGaugeRound2.IsEnabled = b;

            deviceLabelMode2.IsEnabled = b;
            deviceLabelLongZero2Text.IsEnabled = b;
            deviceLabelLongZero2Vl.IsEnabled = b;
            deviceLabelRRA2Text.IsEnabled = b;
            deviceLabelRRA2Vl1.IsEnabled = b;
            deviceLabelRRA2Vl2.IsEnabled = false;
            deviceLabelZero2Text.IsEnabled = b;
            deviceLabelZero2Vl.IsEnabled = b;
            deviceLabelStart2Text.IsEnabled = b;
            deviceLabelStart2Tm.IsEnabled = b;
            deviceLabelStart2Vl.IsEnabled = b;
            deviceLabelEnd2Text.IsEnabled = b;
            deviceLabelEnd2Tm.IsEnabled = b;
            deviceLabelEnd2Vl.IsEnabled = b;

            // Tape usage labels depend only on the first channel.
            b = channels[0] != null;
            deviceLabel6.IsEnabled = b;
            deviceLabel8.IsEnabled = b;
            deviceLabel10.IsEnabled = b;
            deviceLabelTapeUsed.IsEnabled = b;
            deviceLabelTapeRemaining.IsEnabled = b;
            deviceLabelEstDays.IsEnabled = b;

            // Redrawn last so the background reflects the IsEnabled values set above.
            _updateSurface();
        }

        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE dat)
        {
            // Skipped while the client area is under 10 pixels, which also covers the time before
            // the first resize.
            if (!minimized)
            {
                // Refreshes all 32 pairs, including lamps and timers hidden by _mapAlarms.
                for (int i = 0; i < bAlms.Count; i++)
                {
                    bAlms[i].RefreshOutput(dat);
                    bTmrs[i].RefreshOutput(dat);
                }

                // Each result set rewrites the LED state, timeout and event text for bypass, then
                // the same for halt.
                devicePictureBoxBPEnabled.SetFieldValue(_getBypassHaltState(dat.BypassFlags));
                deviceLabelBPTmout.SetFieldValue(dat.BypassTmout);
                deviceLabelBPText.SetFieldValue(_getBypassHaltText(dat.BypassFlags, bypassCtrl));

                devicePictureBoxHtEnabled.SetFieldValue(_getBypassHaltState(dat.HaltFlags));
                deviceLabelHtTmout.SetFieldValue(dat.HaltTmout);
                deviceLabelHTText.SetFieldValue(_getBypassHaltText(dat.HaltFlags, haltCtrl));

                if (channels[0] != null)
                {
                    // The input's Ordinal indexes the result set's analog array.
                    deviceGaugeRound1.Value = dat.AIs[channels[0].Ordinal].OutputValue;

                    // Mode text is the analysis time text, " - ", then the channel's tape state.
                    string s = string.Format("{0} - {1}", dat.TapeAnalysisTime.Text, dat.TapeStats1.State);
                    deviceLabelMode1.SetFieldValue(s);

                    deviceLabelLongZero1Vl.SetFieldValue(dat.TapeStats1.MVFromLongTapeRun);
                    deviceLabelRRA1Vl1.SetFieldValue(dat.TapeStats1.RRA1);
                    deviceLabelRRA1Vl2.SetFieldValue(dat.TapeStats1.RRA2);
                    deviceLabelZero1Vl.SetFieldValue(dat.TapeStats1.MVZero);
                    deviceLabelStart1Tm.SetFieldValue(dat.TapeStats1.TmStart);
                    deviceLabelStart1Vl.SetFieldValue(dat.TapeStats1.MVStart);
                    deviceLabelEnd1Tm.SetFieldValue(dat.TapeStats1.TmEnd);
                    deviceLabelEnd1Vl.SetFieldValue(dat.TapeStats1.MVEnd);
                }

                if (channels[1] != null)
                {
                    deviceGaugeRound2.Value = dat.AIs[channels[1].Ordinal].OutputValue;

                    string s = string.Format("{0} - {1}", dat.TapeAnalysisTime.Text, dat.TapeStats2.State);
                    deviceLabelMode2.SetFieldValue(s);

                    deviceLabelLongZero2Vl.SetFieldValue(dat.TapeStats2.MVFromLongTapeRun);
                    deviceLabelRRA2Vl1.SetFieldValue(dat.TapeStats2.RRA1);
                    deviceLabelRRA2Vl2.SetFieldValue(dat.TapeStats2.RRA2);
                    deviceLabelZero2Vl.SetFieldValue(dat.TapeStats2.MVZero);
                    deviceLabelStart2Tm.SetFieldValue(dat.TapeStats2.TmStart);
                    deviceLabelStart2Vl.SetFieldValue(dat.TapeStats2.MVStart);
                    deviceLabelEnd2Tm.SetFieldValue(dat.TapeStats2.TmEnd);
                    deviceLabelEnd2Vl.SetFieldValue(dat.TapeStats2.MVEnd);
                }

                // Written even when no channel is bound; disabled labels still receive the value.
                deviceLabelTapeUsed.SetFieldValue(dat.TapeUsed);
                deviceLabelTapeRemaining.SetFieldValue(dat.TapeRemaining);
                deviceLabelEstDays.SetFieldValue(dat.DaysLeft);


                // Triggers OnPaint, which redraws every control onto the buffer.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Paints the static layer once per content or size change so OnPaint can blit it in one
        /// call.
        /// </summary>
        private void _updateSurface()
        {
            if (surface != null)
            {
                using (Graphics g = Graphics.FromImage(surface))
                {
                    // Clears to black, so disabled controls leave no trace.
                    g.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

                    foreach (Control c in this.Controls)
                    {
                        if (c is DeviceControl)
                        {
                            if (((DeviceControl)c).IsEnabled)       // Only if device content is enabled for data presentation
                                if (c.BackgroundImage != null)
                                    g.DrawImageUnscaled(c.BackgroundImage, c.Bounds);

                            // Every device control is hidden, enabled or not, so WinForms does not
                            // paint it as a child window; OnPaint draws it through Paint instead.
                            c.Visible = false;                      // Set to FALSE to augment DOUBLEBUFFER for UI painting
                        }
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Replaces the designer's fixed axis range (for example 700 to 1300) with the input's zero
        /// and span before binding.
        /// </summary>
        private void _assignGauge(DeviceGaugeRound gauge, IAnalogIn ai)
        {
            gauge.AxisMinimum = ai.InputZero;
            gauge.AxisMaximum = ai.InputSpan;
            gauge.Initialize(ai);
        }

        #region Controls collection methods
        /// <summary>
        /// Order matters: list index i must match AlarmSetups[i] in _mapAlarms and the timer at the
        /// same index.
        /// </summary>
        private void _capture()
        {
            bAlms.Add(deviceAlarmLamp1);
            bAlms.Add(deviceAlarmLamp2);
            bAlms.Add(deviceAlarmLamp3);
            bAlms.Add(deviceAlarmLamp4);
            bAlms.Add(deviceAlarmLamp5);
            bAlms.Add(deviceAlarmLamp6);
            bAlms.Add(deviceAlarmLamp7);
            bAlms.Add(deviceAlarmLamp8);
            bAlms.Add(deviceAlarmLamp9);
            bAlms.Add(deviceAlarmLamp10);
            bAlms.Add(deviceAlarmLamp11);
            bAlms.Add(deviceAlarmLamp12);
            bAlms.Add(deviceAlarmLamp13);
            bAlms.Add(deviceAlarmLamp14);
            bAlms.Add(deviceAlarmLamp15);
            bAlms.Add(deviceAlarmLamp16);
            bAlms.Add(deviceAlarmLamp17);
            bAlms.Add(deviceAlarmLamp18);
            bAlms.Add(deviceAlarmLamp19);
            bAlms.Add(deviceAlarmLamp20);
            bAlms.Add(deviceAlarmLamp21);
            bAlms.Add(deviceAlarmLamp22);
            bAlms.Add(deviceAlarmLamp23);
            bAlms.Add(deviceAlarmLamp24);
            bAlms.Add(deviceAlarmLamp25);
            bAlms.Add(deviceAlarmLamp26);
            bAlms.Add(deviceAlarmLamp27);
            bAlms.Add(deviceAlarmLamp28);
            bAlms.Add(deviceAlarmLamp29);
            bAlms.Add(deviceAlarmLamp30);
            bAlms.Add(deviceAlarmLamp31);
            bAlms.Add(deviceAlarmLamp32);

            bTmrs.Add(deviceTimer1);
            bTmrs.Add(deviceTimer2);
            bTmrs.Add(deviceTimer3);
            bTmrs.Add(deviceTimer4);
            bTmrs.Add(deviceTimer5);
            bTmrs.Add(deviceTimer6);
            bTmrs.Add(deviceTimer7);
            bTmrs.Add(deviceTimer8);
            bTmrs.Add(deviceTimer9);
            bTmrs.Add(deviceTimer10);
            bTmrs.Add(deviceTimer11);
            bTmrs.Add(deviceTimer12);
            bTmrs.Add(deviceTimer13);
            bTmrs.Add(deviceTimer14);
            bTmrs.Add(deviceTimer15);
            bTmrs.Add(deviceTimer16);
            bTmrs.Add(deviceTimer17);
            bTmrs.Add(deviceTimer18);
            bTmrs.Add(deviceTimer19);
            bTmrs.Add(deviceTimer20);
            bTmrs.Add(deviceTimer21);
            bTmrs.Add(deviceTimer22);
            bTmrs.Add(deviceTimer23);
            bTmrs.Add(deviceTimer24);
            bTmrs.Add(deviceTimer25);
            bTmrs.Add(deviceTimer26);
            bTmrs.Add(deviceTimer27);
            bTmrs.Add(deviceTimer28);
            bTmrs.Add(deviceTimer29);
            bTmrs.Add(deviceTimer30);
            bTmrs.Add(deviceTimer31);
            bTmrs.Add(deviceTimer32);
        }
        
        /// <summary>
        /// With 5 alarm setups, lamps and timers 1 to 5 are bound and shown, and 6 to 32 are hidden
        /// and disabled. AlarmSetups.Count must not exceed 32, the list length.
        /// </summary>
        private void _mapAlarms(IDeviceApplication pIApp)
        {
            IAlarms iAlm = pIApp[SectionCode.Setup_Alarms] as IAlarms;
            ICoreResultsF iRsFF = pIApp[SectionCode.Results_Core_System] as ICoreResultsF;

            int n = iAlm.AlarmSetups.Count;
            int i = 0;
            while (i < n)
            {
                // Only lamps get an alarm setup; the timer beside each one is only shown and
                // enabled.
                bAlms[i].Initialize(iAlm.AlarmSetups[i]);
                bAlms[i].Visible = bAlms[i].IsEnabled = true;
                bTmrs[i].Visible = bTmrs[i].IsEnabled = true;
                i++;
            }

            while (i < bAlms.Count)
            {
                bAlms[i].Visible = bAlms[i].IsEnabled = false;
                bTmrs[i].Visible = bTmrs[i].IsEnabled = false;
                i++;
            }
        }
        #endregion

        #region De-Coupled Look-up Methods


        /// <summary>
        /// 0x00 gives false, 0x03 gives false because the timeout bit is set, and 0x02 gives true.
        /// </summary>
        private static bool _getBypassHaltState(byte flags)
        {
            return flags == 0x00 ? false : ((flags & EVTFLAG_TMOUT) == EVTFLAG_TMOUT ? false : true);
        }

        /// <summary>
        /// Scans the eight bits from the lowest, shifting right after each one. Flags 0x12 produce
        /// "Remote Host" followed by ", " and Events[0].ObjectName. Names that are null are
        /// skipped, and the method returns null when nothing was added. iCtrl is used only when bit
        /// 4, 5, 6 or 7 is set.
        /// </summary>
        private string _getBypassHaltText(byte flags, IAdvancedControl iCtrl)
        {
            sbEvts.Remove(0, sbEvts.Length);
            for (int i = 0; i < 8; i++)
            {
                if ((flags & 0x01) != 0)
                {
                    string s = null;
                    if (i < 4)
                        s = evtText[i];
                    else
                    {
                        s = iCtrl.Events[i - 4].ObjectName;
                    }

                    if (s != null)
                    {
                        if (sbEvts.Length == 0)
                            sbEvts.Append(s);
                        else
                            sbEvts.AppendFormat(", {0}", s);
                    }
                }

                flags >>= 1;
            }

            return sbEvts.Length > 0 ? sbEvts.ToString() : null;
        }

        #endregion

        #region GDI+ Event Handlers
        protected override void OnResize(EventArgs e)                                       // Handles resizing of the control.
        {
            base.OnResize(e);

            // Added to resolve occasional InvalidParameterException error during debug initialization.
            Rectangle r = this.ClientRectangle;
            // Below 10 pixels in either direction, no buffer or surface is built and data updates
            // stop.
            minimized = r.Width < 10 || r.Height < 10;

            if (!minimized)
            {
                // Old buffer, surface and target graphics are released before new ones are made at
                // the new size.
                if (grafx != null)
                    grafx.Dispose();

                grafx = null;

                if (surface != null)
                    surface.Dispose();

                surface = null;

                BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
                bgc.MaximumBuffer = r.Size;                                         // Only when the control is resized.
                if (grafxTarget != null)
                    grafxTarget.Dispose();

                grafxTarget = this.CreateGraphics();
                // The buffer covers the client rectangle and renders to grafxTarget.
                grafx = bgc.Allocate(grafxTarget, r);
                grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // A new bitmap starts empty, so _updateSurface must repaint the backgrounds right
                // after.
                surface = new Bitmap(r.Width, r.Height);        // Surface for the entire UI.
                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)   // Overrides default behavior to disable erasure when DOUBLEBUFFER = true.
        {
            // When the buffer exists, erasing is skipped because OnPaint covers the whole client
            // area with the surface.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)                                   // Handles the graphics GDI+ UI painting.
        {
            if (grafx == null)
                base.OnPaint(e);
            else
            {
                // Each frame starts from a reset clip and transform, whatever earlier control
                // Paint calls left on the shared buffer graphics.
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();

                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);       // All-in-one operation for background

                // Controls paint in Controls order, so later ones draw over earlier ones; Paint is
                // called even though _updateSurface set them invisible.
                for (int i = 0; i < this.Controls.Count; i++)            // Apply attributes on forground control surf.
                    if (this.Controls[i] is DeviceControl)
                        ((DeviceControl)this.Controls[i]).Paint(grafx.Graphics);

                // Copies the finished frame to the control in one step.
                grafx.Render();
            }
        }

        #endregion
    }
}
