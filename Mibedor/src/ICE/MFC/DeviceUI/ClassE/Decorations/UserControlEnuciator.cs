/*
 * Shows up to 32 alarm lamps with their timers, the bypass and halt state, and up to two H2S
 * detector channels with tape statistics. The constructor initialises the designer-built controls
 * and collects the lamps and timers into two lists that line up by index. OnContentChanged binds
 * these to the application's setup sections, finds the H2S inputs and enables the matching
 * controls. OnReceiveAnalysisCoreDataUpdate then pushes each result set into the controls. Drawing
 * never lets WinForms paint the children: OnResize allocates a back buffer and a bitmap of the
 * static backgrounds. OnPaint copies that bitmap and asks each DeviceControl to paint itself, so
 * nothing shows until a resize of at least 10 by 10 pixels has happened.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Speech.Synthesis;
using Mibedor.Devices;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
	internal partial class UserControlEnuciator : UserControl
	{
        /// <summary>
        /// bAlms and bTmrs run in parallel: index i in each is the same alarm slot. The update loop
        /// indexes bTmrs with bAlms.Count, so both lists must keep the same length.
        /// </summary>
        private List<DeviceAlarmLamp>			bAlms		= new List<DeviceAlarmLamp>();
        private List<DeviceTimer>				bTmrs		= new List<DeviceTimer>();
        /// <summary>
        /// Holds the filled background plus the BackgroundImage of every enabled device control. It
        /// stays null until OnResize sees a client area that is not minimized.
        /// </summary>
        private Bitmap							surface		= null;
        /// <summary>
        /// Starts true, so data updates are ignored until the first resize to at least 10 by 10
        /// pixels.
        /// </summary>
        private bool							minimized   = true;
        /// <summary>
        /// Back buffer allocated against grafxTarget. While it is null, OnPaint and
        /// OnPaintBackground fall back to the base UserControl behaviour.
        /// </summary>
        private BufferedGraphics				grafx;
        private Graphics						grafxTarget;
        /// <summary>
        /// Fills the whole surface before the control backgrounds are drawn. A new colour shows
        /// only after the next _updateSurface.
        /// </summary>
        public SolidBrush						backgroundBrush = new SolidBrush( Color.Black );

        private IMonitoredEvents                iSecEvents;
        private IAdvancedControl                bypassCtrl;
        private IAdvancedControl                haltCtrl;

        /// <summary>
        /// Slot 0 drives gauge 1, its labels and the tape-usage labels; slot 1 drives gauge 2. A
        /// null slot means no channel.
        /// </summary>
        private IAnalogIn[]						channels	= new IAnalogIn[] { null, null };

        private System.Text.StringBuilder       sbEvts       = new StringBuilder();
        /// <summary>
        /// _getBypassHaltState treats bit 0 of a bypass or halt flag byte as the timeout bit.
        /// _getBypassHaltText names bits 0 to 3 from evtText and bits 4 to 7 from the control's
        /// Events.
        /// </summary>
        private const byte                      EVTFLAG_TMOUT = 0x01;
        private const byte                      EVTFLAG_CMD = 0x02;
        private const byte                      EVTFLAG_LOCAL = 0x04;
        private const byte                      EVTFLAG_REMOTE = 0x08;
        private const byte                      EVTMASK_EVTS = 0xF0;
        /// <summary>
        /// Indexed by bit position 0 to 3 of the flag byte, so its order must match the low flag
        /// bits.
        /// </summary>
        private static string[]	                evtText		= new string[] { "Timeout", "Remote Host", "Display", "Remote Display" };

		public UserControlEnuciator()
		{
			InitializeComponent();

			// Runs Initialize with no bound object on each designer-created device control before
			// any configuration arrives.
			foreach ( Control control in Controls )
				if ( control is DeviceControl )
                    ( (DeviceControl)control ).Initialize( null );

			// Must run before OnContentChanged, because _mapAlarms and the update loop index the
			// lists it fills.
			_capture();
		}

		/// <summary>
		/// Set-only, like the other colour properties below; each one copies the value straight
		/// onto the listed child controls.
		/// </summary>
		public Color BypassAndHaltBackColor
		{
			set
			{
				devicePictureBoxBPEnabled.BackColor = value;
				devicePictureBoxHtEnabled.BackColor = value;
			}
		}

		public Color BypassAndHaltForeColor
		{
			set
			{
				devicePictureBoxBPEnabled.ForeColor = value;
				devicePictureBoxHtEnabled.ForeColor = value;
			}
		}

		public Color BypassAndHaltTimeout_BackColor
		{
			set
			{
				deviceLabelBPTmout.BackColor = value;
				deviceLabelHtTmout.BackColor = value;
			}
		}

		public Color BypassAndHaltTimeout_ForeColor
		{
			set
			{
				deviceLabelBPTmout.ForeColor = value;
				deviceLabelHtTmout.ForeColor = value;
			}
		}

		/// <summary>
		/// Applies to all 32 timers collected by _capture, including those _mapAlarms has disabled.
		/// </summary>
		public Color DeviceTimers_BackColor
		{
			set
			{
				for ( int i = 0; i < bTmrs.Count; ++i)
                    bTmrs[i].BackColor = value;
			}
		}

		public Color DeviceTimers_ForeColor
		{
			set
			{
				for ( int i = 0; i < bTmrs.Count; ++i )
                    bTmrs[i].ForeColor = value;
			}
		}

		public Color DeviceLabelHTText_ForeColor
		{
			set
			{
				deviceLabelHTText.ForeColor = value;
			}
		}

		public Color DeviceLabelHTText_BackColor
		{
			set
			{
				deviceLabelHTText.BackColor = value;
			}
		}

		public Color DeviceLabelBPText_ForeColor
		{
			set
			{
				deviceLabelBPText.ForeColor = value;
			}
		}

		public Color DeviceLabelBPText_BackColor
		{
			set
			{
				deviceLabelBPText.BackColor = value;
			}
		}
        /// <summary>
        /// Does nothing; all binding to the application happens in OnContentChanged.
        /// </summary>
        public void OnContentLoad( IDeviceApplication pIApp )
        {
        }

        /// <summary>
        /// Rebinds the whole display to pIApp. It assumes each requested section exists and casts
        /// to the expected interface, and that the advanced-controls array has at least two
        /// entries.
        /// </summary>
        public void OnContentChanged(IDeviceApplication pIApp)
        {
            iSecEvents = pIApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            IAdvancedControls iActCtrls = pIApp[SectionCode.Setup_Basic] as IAdvancedControls;
            // Entry 1 is used as the bypass control and entry 0 as the halt control. Their Events
            // lists supply the names for flag bits 4 to 7.
            bypassCtrl = iActCtrls.Array[1];
            haltCtrl = iActCtrls.Array[0];

            _mapAlarms(pIApp);

            // Bypass and halt controls are re-initialised with no bound object and forced enabled,
            // so they show whatever the channel configuration is.
            devicePictureBoxBPEnabled.Initialize(null);
            devicePictureBoxBPEnabled.IsEnabled = true;
            deviceLabelBPTmout.Initialize(null);
            deviceLabelBPText.Initialize(null);

            devicePictureBoxHtEnabled.Initialize(null);
            devicePictureBoxHtEnabled.IsEnabled = true;
            deviceLabelHtTmout.Initialize(null);
            deviceLabelHTText.Initialize(null);

            // Cleared first so a channel from an earlier configuration cannot survive a reload
            // without H2S inputs.
            channels[0] = channels[1] = null;
            IAnalogIns iAIs = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            for (int i = 0; i < iAIs.AnalogInputs.Count; i++)
            {
                IAnalogIn iAI = iAIs.AnalogInputs[i];
                // The first H2S input takes slot 0 and each later one overwrites slot 1. With H2S
                // inputs at positions 2, 5 and 7, slot 0 gets 2 and slot 1 ends with 7.
                if (iAI.SensorClass == edbSensorClass.H2S)
                {
                    if (channels[0] == null)
                        channels[0] = iAI;
                    else
                        channels[1] = iAI;
                }
            }

            // Every channel-1 control follows whether slot 0 is filled. The second RRA value label
            // is always disabled regardless.
            bool enabled = channels[0] != null;
            if (enabled)
                _assignGauge(deviceGaugeRound1, channels[0]);

            deviceGaugeRound1.IsEnabled = enabled;
            deviceLabelMode1.IsEnabled = enabled;
            deviceLabelLongZero1Text.IsEnabled = enabled;
            deviceLabelLongZero1Vl.IsEnabled = enabled;
            deviceLabelRRA1Text.IsEnabled = enabled;
            deviceLabelRRA1Vl1.IsEnabled = enabled;
            deviceLabelRRA1Vl2.IsEnabled = false;
            deviceLabelZero1Text.IsEnabled = enabled;
            deviceLabelZero1Vl.IsEnabled = enabled;
            deviceLabelStart1Text.IsEnabled = enabled;
            deviceLabelStart1Tm.IsEnabled = enabled;
            deviceLabelStart1Vl.IsEnabled = enabled;
            deviceLabelEnd1Text.IsEnabled = enabled;
            deviceLabelEnd1Tm.IsEnabled = enabled;
            deviceLabelEnd1Vl.IsEnabled = enabled;

            // Same enabling rule for channel 2, driven by slot 1.
            enabled = channels[1] != null;
            if (enabled)
                _assignGauge(deviceGaugeRound2, channels[1]);

            deviceGaugeRound2.IsEnabled = enabled;
            deviceLabelMode2.IsEnabled = enabled;
            deviceLabelLongZero2Text.IsEnabled = enabled;
            deviceLabelLongZero2Vl.IsEnabled = enabled;
            deviceLabelRRA2Text.IsEnabled = enabled;
            deviceLabelRRA2Vl1.IsEnabled = enabled;
            deviceLabelRRA2Vl2.IsEnabled = false;
            deviceLabelZero2Text.IsEnabled = enabled;
            deviceLabelZero2Vl.IsEnabled = enabled;
            deviceLabelStart2Text.IsEnabled = enabled;
            deviceLabelStart2Tm.IsEnabled = enabled;
            deviceLabelStart2Vl.IsEnabled = enabled;
            deviceLabelEnd2Text.IsEnabled = enabled;
            deviceLabelEnd2Tm.IsEnabled = enabled;
            deviceLabelEnd2Vl.IsEnabled = enabled;

            // The tape used, tape remaining and days labels depend only on channel 1 being
            // present.
            enabled = channels[0] != null;
            deviceLabel6.IsEnabled = enabled;
            deviceLabel8.IsEnabled = enabled;
            deviceLabel10.IsEnabled = enabled;
            deviceLabelTapeUsed.IsEnabled = enabled;
            deviceLabelTapeRemaining.IsEnabled = enabled;
            deviceLabelEstDays.IsEnabled = enabled;
            // The set of enabled controls may have changed, so the cached backgrounds are redrawn.
            _updateSurface();
        }

        /// <summary>
        /// Called per analysis result. It only updates control values and invalidates; while
        /// minimized the data is dropped.
        /// </summary>
        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE dat)
        {
            if (!minimized)
            {
                // Walks all 32 slots, disabled ones included, passing the same result set to each
                // lamp and timer.
                for (int i = 0; i < bAlms.Count; ++i)
                {
                    bAlms[i].RefreshOutput(dat);
                    bTmrs[i].RefreshOutput(dat);
                }

                devicePictureBoxBPEnabled.SetFieldValue(_getBypassHaltState(dat.BypassFlags));

                deviceLabelBPTmout.SetFieldValue(dat.BypassTmout);
                deviceLabelBPText.SetFieldValue(_getBypassHaltText(dat.BypassFlags, bypassCtrl));

                devicePictureBoxHtEnabled.SetFieldValue(_getBypassHaltState(dat.HaltFlags));

                deviceLabelHtTmout.SetFieldValue(dat.HaltTmout);
                deviceLabelHTText.SetFieldValue(_getBypassHaltText(dat.HaltFlags, haltCtrl));

                if (channels[0] != null)
                {
                    // The gauge reads dat.AIs at the channel's Ordinal, not at its position among
                    // the H2S inputs.
                    deviceGaugeRound1.Value = dat.AIs[channels[0].Ordinal].OutputValue;

                    // Gives text such as "<analysis time text> - <state>" for the mode line.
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

                deviceLabelTapeUsed.SetFieldValue(dat.TapeUsed);
                deviceLabelTapeRemaining.SetFieldValue(dat.TapeRemaining);
                deviceLabelEstDays.SetFieldValue(dat.DaysLeft);
                // Requests an OnPaint, which redraws every control from the back buffer.
                Invalidate();
            }
        }

        /// <summary>
        /// Does nothing until OnResize has created surface. It draws backgrounds only for enabled
        /// device controls; disabled ones leave plain brush colour. It hides every device control,
        /// including alarm slots _mapAlarms just made visible, so all drawing goes through OnPaint.
        /// </summary>
        private void _updateSurface()
        {
            if (surface != null)
            {
                using (Graphics xGfx = Graphics.FromImage(surface))
                {
                    xGfx.FillRectangle(backgroundBrush, 0, 0, surface.Width, surface.Height);
                    foreach (Control control in Controls)
                    {
                        if (control is DeviceControl)
                        {
                            if (((DeviceControl)control).IsEnabled)
                                if (control.BackgroundImage != null)
                                    xGfx.DrawImageUnscaled(control.BackgroundImage, control.Bounds);

                            control.Visible = false;
                        }
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Replaces the designer's fixed axis range with the input's zero and span before binding
        /// the gauge to the input.
        /// </summary>
        private void _assignGauge(DeviceGaugeRound gauge, IAnalogIn ai)
        {
            gauge.AxisMinimum = ai.InputZero;
            gauge.AxisMaximum = ai.InputSpan;
            gauge.Initialize(ai);
        }
        /// <summary>
        /// Order matters: index i holds lamp i+1 and timer i+1, matching the alarm setup and alarm
        /// timer at index i.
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
        /// Binds the first count slots to the alarm setups and core alarm timers by the same index,
        /// then disables and hides the rest. Count must not exceed 32, or the list indexer throws.
        /// </summary>
        private void _mapAlarms(IDeviceApplication pIApp)
        {
            int i = 0;
            IAlarms iAlms = pIApp[SectionCode.Setup_Alarms] as IAlarms;
            ICoreResultsE iCore = pIApp[SectionCode.Results_Core_System] as ICoreResultsE;
            int count = iAlms.AlarmSetups.Count;
            while (i < count)
            {
                bAlms[i].Initialize(iAlms.AlarmSetups[i]);
                bAlms[i].Visible = bAlms[i].IsEnabled = true;
                bTmrs[i].Initialize(iCore.AlarmTimers[i]);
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

        /// <summary>
        /// True only when some flag is set and the timeout bit is clear. 0x00 gives false, 0x11
        /// gives false, 0x10 gives true and 0x02 gives true.
        /// </summary>
        private static bool _getBypassHaltState(byte flags)
        {
            return flags == 0 ? false : (flags & EVTFLAG_TMOUT) == EVTFLAG_TMOUT ? false : true;
        }

        /// <summary>
        /// Shifts the flag byte right eight times, testing bit 0 each time. Flags 0x12 give "Remote
        /// Host, " followed by the ObjectName of iCtrl.Events[0]. Returns null when no bit yields a
        /// name. sbEvts is shared and cleared on each call.
        /// </summary>
        private string _getBypassHaltText(byte flags, IAdvancedControl iCtrl)
        {
            sbEvts.Remove(0, sbEvts.Length);
            for (int i = 0; i < 8; ++i)
            {
                if ((flags & 0x01) != 0)
                {
                    string sEvent = null;
                    if (i < 4)
                        sEvent = evtText[i];
                    else
                    {
                        TrapOnly oEvent = iCtrl.Events[i - 4];
                        sEvent = oEvent.ObjectName;
                    }

                    // Entries with a null name are skipped, so no stray comma appears.
                    if (sEvent != null)
                    {
                        if (sbEvts.Length == 0)
                            sbEvts.Append(sEvent);
                        else
                            sbEvts.Append(string.Format(", {0}", sEvent));
                    }
                }

                flags >>= 1;
            }

            return sbEvts.Length > 0 ? sbEvts.ToString() : null;
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Rectangle crect = ClientRectangle;
            // Below 10 pixels in either direction counts as minimized. The old buffer and surface
            // are then kept and updates stop.
            minimized = crect.Width < 10 || crect.Height < 10;

            if (!minimized)
            {
                if (grafx != null)
                    grafx.Dispose();
                grafx = null;

                if (surface != null)
                    surface.Dispose();
                surface = null;

                BufferedGraphicsContext context = BufferedGraphicsManager.Current;
                // Raises the buffer context limit to the client size so the allocation below fits
                // the whole area.
                context.MaximumBuffer = crect.Size;
                if (grafxTarget != null)
                    grafxTarget.Dispose();
                // The back buffer renders onto this Graphics; it is recreated with each buffer and
                // disposed when replaced.
                grafxTarget = CreateGraphics();
                grafx = context.Allocate(grafxTarget, crect);
                grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // A fresh bitmap at the new size, immediately filled by _updateSurface.
                surface = new Bitmap(crect.Width, crect.Height);
                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Once buffered, OnPaint covers the whole client area with surface, so skipping the
            // erase avoids drawing everything twice.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaint(e);
            else
            {
                // Clip and transform are reset so each frame starts from identity, whatever
                // earlier Paint calls left on the shared Graphics.
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

                // Controls are drawn in Controls order, so a later control paints over an earlier
                // one where they overlap.
                for (int i = 0; i < Controls.Count; i++)
                    if (Controls[i] is DeviceControl)
                        ((DeviceControl)Controls[i]).Paint(grafx.Graphics);

                // Copies the finished frame to the control's screen surface in one step.
                grafx.Render();
            }
        }
	}
}
