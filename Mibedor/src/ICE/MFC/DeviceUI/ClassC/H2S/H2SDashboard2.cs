/*
 * Shows a device's alarm lamps and timers, tape figures, channel states and bypass and halt flags
 * on one double-buffered panel. The constructor initializes each DeviceControl with no object and
 * collects 32 lamps and 32 timers into two lists. OnContentChanged binds those lists to the
 * device's alarm setups, enables channel rows from the calibration tables, then rebuilds the
 * static backdrop. OnResize allocates a buffer and a bitmap the size of the client area.
 * _updateSurface draws enabled controls' background images onto that bitmap and hides the real
 * controls. OnPaint then draws the bitmap and has each DeviceControl paint itself, while
 * OnReceiveAnalysisCoreDataUpdate pushes each results record into the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.H2S
{
    [Category("!Paged")]
    internal partial class H2SDashboard2 : DeskContent
    {
        /// <summary>
        /// bAlms and bTmrs are parallel lists: index i in both is the same alarm slot, so _capture
        /// must add them in matching order.
        /// </summary>
        private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
        private List<DeviceTimer> bTmrs = new List<DeviceTimer>();
        /// <summary>
        /// Backdrop bitmap; null until OnResize sees a usable size, and _updateSurface does nothing
        /// while it is null.
        /// </summary>
        private Bitmap surface = null;

        /// <summary>
        /// Last value given to SetPollingState; handed to each control's DoMouseDown.
        /// </summary>
        private bool isPolling = false;
        /// <summary>
        /// True while the client area is under 10 pixels in either direction; starts true until the
        /// first resize.
        /// </summary>
        private bool minimized = true;

        public H2SDashboard2()
        {
            InitializeComponent();
            foreach (Control c in Controls) if (c is DeviceControl) ((DeviceControl)c).Initialize(null);
            // Must run before OnContentChanged, because _mapAlarms indexes both lists.
            _capture();
        }

        #region Overrides
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // All three mapping steps set IsEnabled before _updateSurface runs, because it reads
            // IsEnabled to choose which backgrounds to draw.
            _mapAlarms();
            _mapLEDs();
            _mapChannels();
            _updateSurface();
        }

        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsPD dat)
        {
            // Only the lamps read the record here; timers are not refreshed by this method.
            for (Int32 i = 0; i < bAlms.Count; ++i) bAlms[i].RefreshOutput(dat);

            deviceLabelLongTapeZero.SetFieldValue(dat.LongTapeRunZero);
            deviceLabelTapeUsed.SetFieldValue(dat.TapeUsed);
            deviceLabelTapeRemaining.SetFieldValue(dat.TapeRemaining);
            deviceLabelEstDays.SetFieldValue(dat.EstDaysRemaining);
            // Consecutive failures and channel codes exist only on the extended results type; with
            // a plain record these labels keep their last values.
            ICoreResultsPD_9_8 extended = dat as ICoreResultsPD_9_8;
            if (extended != null)
            {
                deviceLabelConsecFailures.SetFieldValue(extended.ConsecutiveFails);
                deviceLabelCh1OpStat.SetFieldValue(extended.AI1Code);
                deviceLabelCh2OpStat.SetFieldValue(extended.AI2Code);
            }

            // Bits 20 and 21 of Dos drive the bypass and halt Enabled LEDs. Bits 5, 6 and 7 of
            // each flag word drive SCADA, Local and Remote in both groups.
            UInt32 dos = dat.Dos;
            UInt32 bpf = dat.BypassFlags;
            devicePictureBoxBPEnabled.SetFieldValue(Miscellaneous.GetBitState(dos, 20));
            devicePictureBoxBPScada.SetFieldValue(Miscellaneous.GetBitState(bpf, 5));
            devicePictureBoxBPLocal.SetFieldValue(Miscellaneous.GetBitState(bpf, 6));
            devicePictureBoxBPRemote.SetFieldValue(Miscellaneous.GetBitState(bpf, 7));
            // The timeout is shown in the format chosen by the user's ticks preference.
            deviceLabelBPTmout.SetFieldValue(FormatSeconds(dat.BypassTmout));

            UInt32 htf = dat.HaltFlags;
            devicePictureBoxHtEnabled.SetFieldValue(Miscellaneous.GetBitState(dos, 21));
            devicePictureBoxHTScada.SetFieldValue(Miscellaneous.GetBitState(htf, 5));
            devicePictureBoxHtLocal.SetFieldValue(Miscellaneous.GetBitState(htf, 6));
            devicePictureBoxHtRemote.SetFieldValue(Miscellaneous.GetBitState(htf, 7));
            deviceLabelHtTmout.SetFieldValue(FormatSeconds(dat.HaltTmout));
        }

        public override void SetPollingState(Boolean enable)
        {
            // Only stored here; it takes effect on the next mouse down.
            isPolling = enable;
        }
        #endregion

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

        private void _mapAlarms()
        {
            // Expects both sections to be present and at most 32 alarm setups, each with a timer,
            // since the loop indexes all three lists with the same i.
            IAlarms ali = DeviceApp[SectionCode.Setup_Alarms] as IAlarms;
            ICoreResultsPD coreResults = DeviceApp[SectionCode.Results_Core_System] as ICoreResultsPD;
            Int32 n = ali.AlarmSetups.Count;
            Int32 i = 0;
            // Binds slots 0 to n-1; with 20 setups, lamps and timers 1 through 20 are enabled and
            // shown.
            while (i < n)
            {
                bAlms[i].Initialize(ali.AlarmSetups[i]);
                bAlms[i].IsEnabled = bAlms[i].Visible = true;
                bTmrs[i].Initialize(coreResults.AlarmTimers[i]);
                bTmrs[i].IsEnabled = bTmrs[i].Visible = true;
                ++i;
            }
            // Continues from i = n; in that example it disables and hides slots 21 to 32.
            while (i < bAlms.Count)
            {
                bAlms[i].IsEnabled = bAlms[i].Visible = false;
                bTmrs[i].IsEnabled = bTmrs[i].Visible = false;
                ++i;
            }
        }

        /// <summary>
        /// Both LED groups and their timeout labels are enabled unconditionally, unlike the channel
        /// rows.
        /// </summary>
        private void _mapLEDs()
        {
            // Bypass
            devicePictureBoxBPEnabled.IsEnabled =
            devicePictureBoxBPLocal.IsEnabled =
            devicePictureBoxBPRemote.IsEnabled =
            devicePictureBoxBPScada.IsEnabled =
            deviceLabelBPTmout.IsEnabled = true;
            // Halt
            devicePictureBoxHtEnabled.IsEnabled =
            devicePictureBoxHtLocal.IsEnabled =
            devicePictureBoxHtRemote.IsEnabled =
            devicePictureBoxHTScada.IsEnabled =
            deviceLabelHtTmout.IsEnabled = true;
        }

        private void _mapChannels()
        {
            // Non-null only when the core results section is the extended type.
            ICoreResultsPD_9_8 rx = DeviceApp[SectionCode.Results_Core_System] as ICoreResultsPD_9_8;
            deviceLabelConsecLbl.IsEnabled = rx != null;
            deviceLabelConsecFailures.IsEnabled = rx != null;
            // Channel rows start disabled and are enabled only if some calibration item names that
            // sensor. Tables holding only Primary items leave the secondary row off.
            deviceLabelCh1.IsEnabled = deviceLabelCh1OpStat.IsEnabled = false;
            deviceLabelCh2.IsEnabled = deviceLabelCh2OpStat.IsEnabled = false;
            if (rx != null)
            {
                IMoleComponentCalTables tabs = DeviceApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
                if (tabs != null)
                {
                    for (Int32 i = 0; i < tabs.Tables.Count; ++i)
                    {
                        IMoleComponentCalTable tab = tabs.Tables[i];
                        for (Int32 j = 0; j < tab.Array.Count; ++j)
                        {
                            // Items that are not of the PD item type are skipped.
                            IMoleComponentCalItemPD itm = tab.Array[j] as IMoleComponentCalItemPD;
                            if (itm != null)
                            {
                                if (itm.Sensor == edbSensorSelection.Primary)
                                    deviceLabelCh1.IsEnabled = deviceLabelCh1OpStat.IsEnabled = true;
                                else if (itm.Sensor == edbSensorSelection.Secondary)
                                    deviceLabelCh2.IsEnabled = deviceLabelCh2OpStat.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }
        
        private void _updateSurface()
        {
            // Before the first OnResize this is a no-op; OnResize calls it again once the bitmap
            // exists.
            if (surface != null)
            {
                using (Graphics g = Graphics.FromImage(surface))
                {
                    // necessary to prevent leftovers...
                    g.FillRectangle(
                        Brushes.Black,
                        0,
                        0,
                        surface.Width,
                        surface.Height
                        );
                    // look over controls
                    foreach (Control c in Controls)
                    {
                        // own ones display
                        if (c is DeviceControl)
                        {
                            // A disabled control leaves black in the backdrop. Every DeviceControl
                            // is hidden whether enabled or not, so child windows do not cover what
                            // OnPaint draws itself.
                            if (((DeviceControl)c).IsEnabled)
                                if (c.BackgroundImage != null)
                                    g.DrawImageUnscaled(c.BackgroundImage, c.Bounds);
                            // hide
                            c.Visible = false;
                        }
                    }
                }
                // Queues OnPaint, which combines the new backdrop with the controls.
                Invalidate(); // paint
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Hidden controls get no mouse events, so the panel hit-tests them in Controls order.
            // The first control whose bounds hold the point takes the click; if it is not a
            // DeviceControl, nothing is forwarded.
            for (Int32 i = 0; i < Controls.Count; ++i) if (Controls[i].Bounds.Contains(e.Location))
                {
                    // DoMouseDown receives the polling flag and the device context.
                    if (Controls[i] is DeviceControl) ((DeviceControl)Controls[i]).DoMouseDown(e, isPolling, DeviceApp.Context); // pass along
                    break; // stop at first one found
                }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // re-capture minimized state
            Rectangle r = ClientRectangle;
            // A size of 897 by 619 passes. A minimized height of 0 skips reallocation and keeps
            // the old buffer and bitmap.
            minimized = r.Width < 10 || r.Height < 10;
            if (!minimized)
            {
                // destroy any old
                if (grafx != null) grafx.Dispose();
                grafx = null;
                if (surface != null) surface.Dispose();
                surface = null;
                // get double-buffered double-buffer...
                BufferedGraphicsContext ctx = BufferedGraphicsManager.Current;
                // Sets the context's maximum to the client size so the allocation below fits
                // within it.
                ctx.MaximumBuffer = r.Size;
                // Bound to a Graphics for this control's window, so Render draws straight to the
                // screen.
                grafx = ctx.Allocate(CreateGraphics(), r);
                grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // base image of non-controls
                surface = new Bitmap(r.Width, r.Height);
                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Background erasing is skipped once a buffer exists, because OnPaint covers the whole
            // area with the backdrop bitmap.
            if (grafx == null) base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null) base.OnPaint(e);
            else
            {
                // Clears any clip or transform left by the controls' Paint calls on the previous
                // pass.
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
                // Controls paint in collection order, so later ones draw over earlier ones.
                for (Int32 i = 0; i < Controls.Count; ++i) if (Controls[i] is DeviceControl) ((DeviceControl)Controls[i]).Paint(grafx.Graphics);       // repaint all
                // Copies the finished buffer to the window in one step.
                grafx.Render();
            }
        }

        /// <summary>
        /// The input is UInt16, so at most 65535 seconds. With 3725, hh_mm_ss gives "1:02:05",
        /// mm_ss gives "62:05" and any other setting gives "3725".
        /// </summary>
        private static String FormatSeconds(UInt16 value)
        {
            switch (BaseUserPreferences.TicksFormat)
            {
                case BaseUserPreferences.TicksDisplayFormat.hh_mm_ss_ss:
                    return Format_hh_mm_ss(value);
                case BaseUserPreferences.TicksDisplayFormat.mm_ss_ss:
                    return Format_mm_ss(value);
                default:
                    return Format_ss(value);
            }
        }

        public static String Format_ss(Int32 value)
        {
            return value.ToString();
        }

        public static String Format_mm_ss(Int32 value)
        {
            // Minutes are not capped at 59; 125 becomes "2:05", with seconds padded to two digits.
            Int32 min = value / 60;
            value -= min * 60;
            Int32 sec = value;
            return String.Format("{0}:{1:D2}", min, sec);
        }

        public static String Format_hh_mm_ss(Int32 value)
        {
            // Hours are not padded; 59 becomes "0:00:59".
            Int32 hrs = value / 3600;
            value -= hrs * 3600;
            Int32 min = value / 60;
            value -= min * 60;
            Int32 sec = value;
            return String.Format("{0}:{1:D2}:{2:D2}", hrs, min, sec);
        }
    }
}
