/*
 * Shows up to 32 alarm lamps with matching timers, bypass and halt status, and up to two H2S
 * channel panels with gauges and tape statistics. The constructor collects the lamps and timers
 * into two parallel lists. OnContentChanged then reads configuration sections from the device
 * application, binds alarm setups to those lists, chooses the H2S channels, enables or disables
 * each panel and rebuilds a cached background bitmap. OnReceiveAnalysisCoreDataUpdate pushes each
 * results snapshot into the sub-controls and invalidates the control. Painting is double-buffered:
 * OnResize allocates the buffer and bitmap, and OnPaint composites them. OnContentChanged must run
 * before data updates, because the channels and the bypass and halt controls are set there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using System.Text;
namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls {
  internal class GCS_Enuciator : System.Windows.Forms.UserControl {
    #region [Constructor / Destructor]

    /// <summary>
    /// The designer fields must exist before _capture reads them, so InitializeComponent comes
    /// first. Each DeviceControl is initialized with null here and gets real bindings later in
    /// OnContentChanged.
    /// </summary>
    public GCS_Enuciator() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Initialize any of the 'data aware' sub-controls
      foreach(Control oCtrl in this.Controls)
        if(oCtrl is DeviceControl)
          ((DeviceControl)oCtrl).Initialize(null);

      // capture all alarm objects on this form into their respective lists
      this._capture();
    }
    #endregion

    #region [IContent implementation ]
    /// <summary>
    /// Left empty; all binding to the device application happens in OnContentChanged.
    /// </summary>
    public void OnContentLoad(IDeviceApplication pIApp) { }

    /// <summary>
    /// Each section is fetched by SectionCode and cast with 'as'. If a section is absent or of
    /// another type, the cast yields null and the next member access throws.
    /// </summary>
    public void OnContentChanged(IDeviceApplication pIApp) {
      this.iSecEvents = pIApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

      IAdvancedControls m_oCtrls = pIApp[SectionCode.Setup_Basic] as IAdvancedControls;
      this.bypassCtrl = m_oCtrls.Array[1];  // 1 == bypass array node
      this.haltCtrl = m_oCtrls.Array[0];  // 0 == halt array node

      // Relies on bAlms and bTmrs having been filled by the constructor.
      this._mapAlarms(pIApp);

      // The bypass and halt indicators are always enabled, whatever the channel setup, so their
      // backgrounds are always drawn on the surface.
      this.devicePictureBoxBPEnabled.Initialize(null);
      this.devicePictureBoxBPEnabled.IsEnabled = true;
      this.deviceLabelBPTmout.Initialize(null);
      this.deviceLabelBPText.Initialize(null);

      this.devicePictureBoxHtEnabled.Initialize(null);
      this.devicePictureBoxHtEnabled.IsEnabled = true;
      this.deviceLabelHtTmout.Initialize(null);
      this.deviceLabelHTText.Initialize(null);

      // initialize all 'data aware' gauges and labels - with selection based on availability of H2S channels
      this.channels[0] = this.channels[1] = null;
      // Both slots were cleared just above, so a reconfiguration with no H2S inputs leaves both
      // panels disabled. The first H2S input found takes slot 0, and each later one overwrites
      // slot 1. With H2S inputs A, B and C, slot 0 holds A and slot 1 holds C.
      IAnalogIns m_oAnas = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
      for(int m_iX = 0; m_iX < m_oAnas.AnalogInputs.Count; m_iX++) {
        IAnalogIn m_oAI = m_oAnas.AnalogInputs[m_iX];
        if(m_oAI.SensorClass == edbSensorClass.H2S) {

          if(this.channels[0] == null) {
            this.channels[0] = m_oAI;

          } else {
            this.channels[1] = m_oAI;

          }
        }
      }

      // special configuration for first display channel
      {
        // The gauge is bound only when a channel exists. The second RRA value label is disabled in
        // either case, so it is never drawn onto the surface.
        bool m_bEnable = this.channels[0] != null;
        if(m_bEnable) this._assignGauge(this.deviceGaugeRound1, this.channels[0]);
        this.deviceGaugeRound1.IsEnabled = m_bEnable;

        this.deviceLabelMode1.IsEnabled = m_bEnable;
        this.deviceLabelLongZero1Text.IsEnabled = m_bEnable;
        this.deviceLabelLongZero1Vl.IsEnabled = m_bEnable;
        this.deviceLabelRRA1Text.IsEnabled = m_bEnable;
        this.deviceLabelRRA1Vl1.IsEnabled = m_bEnable;
        this.deviceLabelRRA1Vl2.IsEnabled = false;
        this.deviceLabelZero1Text.IsEnabled = m_bEnable;
        this.deviceLabelZero1Vl.IsEnabled = m_bEnable;
        this.deviceLabelStart1Text.IsEnabled = m_bEnable;
        this.deviceLabelStart1Tm.IsEnabled = m_bEnable;
        this.deviceLabelStart1Vl.IsEnabled = m_bEnable;
        this.deviceLabelEnd1Text.IsEnabled = m_bEnable;
        this.deviceLabelEnd1Tm.IsEnabled = m_bEnable;
        this.deviceLabelEnd1Vl.IsEnabled = m_bEnable;
      }
      // special configuration for second display channel
      {
        bool m_bEnable = this.channels[1] != null;
        if(m_bEnable) this._assignGauge(this.deviceGaugeRound2, this.channels[1]);
        this.deviceGaugeRound2.IsEnabled = m_bEnable;

        this.deviceLabelMode2.IsEnabled = m_bEnable;
        this.deviceLabelLongZero2Text.IsEnabled = m_bEnable;
        this.deviceLabelLongZero2Vl.IsEnabled = m_bEnable;
        this.deviceLabelRRA2Text.IsEnabled = m_bEnable;
        this.deviceLabelRRA2Vl1.IsEnabled = m_bEnable;
        this.deviceLabelRRA2Vl2.IsEnabled = false;
        this.deviceLabelZero2Text.IsEnabled = m_bEnable;
        this.deviceLabelZero2Vl.IsEnabled = m_bEnable;
        this.deviceLabelStart2Text.IsEnabled = m_bEnable;
        this.deviceLabelStart2Tm.IsEnabled = m_bEnable;
        this.deviceLabelStart2Vl.IsEnabled = m_bEnable;
        this.deviceLabelEnd2Text.IsEnabled = m_bEnable;
        this.deviceLabelEnd2Tm.IsEnabled = m_bEnable;
        this.deviceLabelEnd2Vl.IsEnabled = m_bEnable;

      }

      {
        // The tape usage labels follow channel 0 only; with no first H2S channel they are disabled
        // even if slot 1 were set.
        bool m_bEnable = this.channels[0] != null;
        this.deviceLabel6.IsEnabled = m_bEnable;
        this.deviceLabel8.IsEnabled = m_bEnable;
        this.deviceLabel10.IsEnabled = m_bEnable;
        this.deviceLabelTapeUsed.IsEnabled = m_bEnable;
        this.deviceLabelTapeRemaining.IsEnabled = m_bEnable;
        this.deviceLabelEstDays.IsEnabled = m_bEnable;
      }

      // Must come after every IsEnabled flag is final, because the surface draws backgrounds only
      // for enabled controls. It does nothing until OnResize has created the surface.
      this._updateSurface();
    }

    /// <summary>
    /// Ignored while minimized. That flag starts true and clears only after a resize to at least
    /// 10x10, so updates that arrive before the first real layout are dropped.
    /// </summary>
    public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE dat) {
      if(!this.minimized) {
        // The main form is found lazily by walking up the Parent chain to the first GCUserControl,
        // which is then read as UserControl_AlarmLogs. While mainForm is still null, for example
        // before the control is parented, the lookup repeats on every update.
        if(this.mainForm == null) {
          //Find main form
          if(this.Parent != null) {
            Control ctrl = this;
            while(ctrl != null && (!(ctrl is GCUserControl))) {
              ctrl = ctrl.Parent;
            }

            if(ctrl != null) {
              UserControl_AlarmLogs log = ctrl as UserControl_AlarmLogs;
              this.mainForm = log.MainForm;
            }
          }
        }

        // Loops over bAlms.Count and uses the same index for bTmrs and AlarmAckList. The three
        // collections must therefore stay aligned, with index n referring to the same alarm in
        // each.
        for(int m_iX = 0; m_iX < this.bAlms.Count; m_iX++) {
          this.bAlms[m_iX].RefreshOutput(dat);
          this.bTmrs[m_iX].RefreshOutput(dat);
          //Set alarm ack states in main form
          if(mainForm != null) {
            mainForm.AlarmAckList[m_iX] = this.bAlms[m_iX].Acknowledged;
          }
        }

        // The indicator lamp uses _getBypassHaltState and the text label uses _getBypassHaltText.
        // Event names for bits 4 to 7 come from the control captured in OnContentChanged.
        this.devicePictureBoxBPEnabled.SetFieldValue(_getBypassHaltState(dat.BypassFlags));
        this.deviceLabelBPTmout.SetFieldValue(dat.BypassTmout);
        this.deviceLabelBPText.SetFieldValue(_getBypassHaltText(dat.BypassFlags, this.bypassCtrl));

        this.devicePictureBoxHtEnabled.SetFieldValue(_getBypassHaltState(dat.HaltFlags));
        this.deviceLabelHtTmout.SetFieldValue(dat.HaltTmout);
        this.deviceLabelHTText.SetFieldValue(_getBypassHaltText(dat.HaltFlags, this.haltCtrl));

        if(this.channels[0] != null) {
          // The gauge reads dat.AIs at the channel's Ordinal, not at its position in the
          // AnalogInputs list.
          this.deviceGaugeRound1.Value = dat.AIs[this.channels[0].Ordinal].OutputValue;

          // The mode text joins the analysis time and the tape state with " - ", for example
          // "<time> - <state>".
          string m_sModeText = string.Format("{0} - {1}", dat.TapeAnalysisTime.Text, dat.TapeStats1.State);
          this.deviceLabelMode1.SetFieldValue(m_sModeText);
          this.deviceLabelLongZero1Vl.SetFieldValue(dat.TapeStats1.MVFromLongTapeRun);
          this.deviceLabelRRA1Vl1.SetFieldValue(dat.TapeStats1.RRA1);
          this.deviceLabelRRA1Vl2.SetFieldValue(dat.TapeStats1.RRA2);
          this.deviceLabelZero1Vl.SetFieldValue(dat.TapeStats1.MVZero);

          this.deviceLabelStart1Tm.SetFieldValue(dat.TapeStats1.TmStart);
          this.deviceLabelStart1Vl.SetFieldValue(dat.TapeStats1.MVStart);

          this.deviceLabelEnd1Tm.SetFieldValue(dat.TapeStats1.TmEnd);
          this.deviceLabelEnd1Vl.SetFieldValue(dat.TapeStats1.MVEnd);
        }

        if(this.channels[1] != null) {
          this.deviceGaugeRound2.Value = dat.AIs[this.channels[1].Ordinal].OutputValue;

          string m_sModeText = string.Format("{0} - {1}", dat.TapeAnalysisTime.Text, dat.TapeStats2.State);
          this.deviceLabelMode2.SetFieldValue(m_sModeText);
          this.deviceLabelLongZero2Vl.SetFieldValue(dat.TapeStats2.MVFromLongTapeRun);
          this.deviceLabelRRA2Vl1.SetFieldValue(dat.TapeStats2.RRA1);
          this.deviceLabelRRA2Vl2.SetFieldValue(dat.TapeStats2.RRA2);
          this.deviceLabelZero2Vl.SetFieldValue(dat.TapeStats2.MVZero);

          this.deviceLabelStart2Tm.SetFieldValue(dat.TapeStats2.TmStart);
          this.deviceLabelStart2Vl.SetFieldValue(dat.TapeStats2.MVStart);

          this.deviceLabelEnd2Tm.SetFieldValue(dat.TapeStats2.TmEnd);
          this.deviceLabelEnd2Vl.SetFieldValue(dat.TapeStats2.MVEnd);

        }

        this.deviceLabelTapeUsed.SetFieldValue(dat.TapeUsed);
        this.deviceLabelTapeRemaining.SetFieldValue(dat.TapeRemaining);
        this.deviceLabelEstDays.SetFieldValue(dat.DaysLeft);

        // Triggers OnPaint, which redraws from the buffer; the sub-controls themselves are hidden.
        this.Invalidate();
      }
    }
    #endregion

    #region [Properties]
    /// <summary>
    /// Write-only; one value is applied to both the bypass and the halt indicator.
    /// </summary>
    public Color BypassAndHaltBackColor {
      set {
        this.devicePictureBoxBPEnabled.BackColor = value;
        this.devicePictureBoxHtEnabled.BackColor = value;
      }
    }

    public Color BypassAndHaltForeColor {
      set {
        this.devicePictureBoxBPEnabled.ForeColor = value;
        this.devicePictureBoxHtEnabled.ForeColor = value;
      }
    }

    public Color BypassAndHaltTimeout_BackColor {
      set {
        this.deviceLabelBPTmout.BackColor = value;
        this.deviceLabelHtTmout.BackColor = value;
      }
    }

    public Color BypassAndHaltTimeout_ForeColor {
      set {
        this.deviceLabelBPTmout.ForeColor = value;
        this.deviceLabelHtTmout.ForeColor = value;
      }
    }

    /// <summary>
    /// Applies to every captured timer, enabled or not.
    /// </summary>
    public Color DeviceTimers_BackColor {
      set {
        for(int m_iX = 0; m_iX < this.bTmrs.Count; m_iX++) {
          DeviceTimer m_oTmr = this.bTmrs[m_iX];
          m_oTmr.BackColor = value;
        }
      }
    }

    public Color DeviceTimers_ForeColor {
      set {
        for(int m_iX = 0; m_iX < this.bTmrs.Count; m_iX++) {
          DeviceTimer m_oTmr = this.bTmrs[m_iX];
          m_oTmr.ForeColor = value;
        }
      }
    }

    #region [ColorBypassAndHaltText]
    /// <summary>
    /// Unlike the paired properties above, each of these colours a single text label.
    /// </summary>
    public Color DeviceLabelHTText_ForeColor {
      set { this.deviceLabelHTText.ForeColor = value; }
    }

    public Color DeviceLabelHTText_BackColor {
      set { this.deviceLabelHTText.BackColor = value; }
    }

    public Color DeviceLabelBPText_ForeColor {
      set { this.deviceLabelBPText.ForeColor = value; }
    }

    public Color DeviceLabelBPText_BackColor {
      set { this.deviceLabelBPText.BackColor = value; }
    }
    #endregion
    #endregion

    #region [Private data members]
    // A BufferedGraphics object that acts as the graphics buffer
    private BufferedGraphics grafx;
    /// <summary>
    /// Monitored-events section captured in OnContentChanged.
    /// </summary>
    private IMonitoredEvents iSecEvents;
    /// <summary>
    /// Supplies the ObjectName of Events[0..3] for flag bits 4 to 7 of the bypass and halt text.
    /// </summary>
    private IAdvancedControl bypassCtrl;
    private IAdvancedControl haltCtrl;

    /// <summary>
    /// Two display slots; null means no H2S channel, which disables that panel and skips its
    /// updates.
    /// </summary>
    readonly Mibedor.Devices.IAnalogIn[] channels = new Mibedor.Devices.IAnalogIn[2];

    /// <summary>
    /// Index n of bAlms and of bTmrs refer to the same alarm, in the order set by _capture.
    /// </summary>
    private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
    private List<DeviceTimer> bTmrs = new List<DeviceTimer>();

    /// <summary>
    /// Bitmap the size of the client area, created in OnResize. It holds the fill colour plus the
    /// background images of enabled sub-controls.
    /// </summary>
    private System.Drawing.Bitmap surface = null;
    /// <summary>
    /// True until OnResize sees a client area at least 10 pixels in each dimension.
    /// </summary>
    private bool minimized = true;
    /// <summary>
    /// Public; a new colour takes effect at the next _updateSurface.
    /// </summary>
    public SolidBrush backgroundBrush = new SolidBrush(Color.Black);
    /// <summary>
    /// Resolved on the first data update that finds a GCUserControl ancestor.
    /// </summary>
    MainFormGC mainForm = null;
    #endregion

    #region [Private helper methods - component initialization]
    /// <summary>
    /// Repaints the whole bitmap, then draws each enabled DeviceControl's background image at its
    /// Bounds. Every DeviceControl, enabled or not, is set invisible so WinForms does not paint it;
    /// its live content comes from Paint in OnPaint instead.
    /// </summary>
    private void _updateSurface() {
      if(surface != null) {
        using(System.Drawing.Graphics m_oSurfaceG = Graphics.FromImage(this.surface)) {
          m_oSurfaceG.FillRectangle(backgroundBrush, 0, 0, surface.Width, surface.Height);

          // finally - draw the background bitmaps for the fixed "enabled" fields on this user control
          foreach(Control oCtrl in this.Controls) {
            if(oCtrl is DeviceControl) {
              if(((DeviceControl)oCtrl).IsEnabled)
                if(oCtrl.BackgroundImage != null) m_oSurfaceG.DrawImageUnscaled(oCtrl.BackgroundImage, oCtrl.Bounds);
              oCtrl.Visible = false;
            }
          }
        }

        this.Invalidate();
      }
    }

    /// <summary>
    /// Replaces the designer axis range (700 to 1300 mV and 800 to 1100 mV) with the input's zero
    /// and span. For example, zero 0 and span 50 give an axis of 0 to 50.
    /// </summary>
    private void _assignGauge(DeviceGaugeRound gauge, IAnalogIn ai) {
      gauge.AxisMinimum = ai.InputZero;
      gauge.AxisMaximum = ai.InputSpan;
      gauge.Initialize(ai);
    }

    /// <summary>
    /// Index 0 holds lamp 1 and timer 1, up to index 31 holding lamp 32 and timer 32. _mapAlarms
    /// matches these indices to AlarmSetups and AlarmTimers.
    /// </summary>
    private void _capture() {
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
    /// Binds the first AlarmSetups.Count slots to a setup and a timer result and shows them; the
    /// rest are hidden and disabled. With 5 setups, indices 0 to 4 show and 5 to 31 hide. More than
    /// 32 setups, or fewer AlarmTimers than setups, makes the indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void _mapAlarms(IDeviceApplication pIApp) {
      IAlarms m_oMetaA = pIApp[SectionCode.Setup_Alarms] as IAlarms;
      ICoreResultsE m_oResC = pIApp[SectionCode.Results_Core_System] as ICoreResultsE;

      int m_iCount = m_oMetaA.AlarmSetups.Count;
      int m_iX = 0;
      for(; m_iX < m_iCount; m_iX++) {
        this.bAlms[m_iX].Initialize(m_oMetaA.AlarmSetups[m_iX]);
        this.bAlms[m_iX].Visible = this.bAlms[m_iX].IsEnabled = true;

        this.bTmrs[m_iX].Initialize(m_oResC.AlarmTimers[m_iX]);
        this.bTmrs[m_iX].Visible = this.bTmrs[m_iX].IsEnabled = true;
      }

      // m_iX carries on from where the first loop stopped.
      for(; m_iX < this.bAlms.Count; m_iX++) {
        this.bAlms[m_iX].Visible = this.bAlms[m_iX].IsEnabled = false;
        this.bTmrs[m_iX].Visible = this.bTmrs[m_iX].IsEnabled = false;
      }
    }

    /// <summary>
    /// Names for flag bits 0 to 3 in _getBypassHaltText.
    /// </summary>
    static readonly string[] evtText = new string[] { "Timeout", "Remote Host", "Display", "Remote Display" };
    #endregion

    #region [Private helper methods - data display processing]
    /// <summary>
    /// True only when flags is non-zero and bit 0 is clear. For example, 0x00 gives false, 0x01 and
    /// 0x03 give false, and 0x02 and 0x10 give true.
    /// </summary>
    static private bool _getBypassHaltState(byte flags) {
      if(flags == 0) return false;
      else {
        const byte m_bEVT_TMOUT = 0x01;
        return ((flags & m_bEVT_TMOUT) == m_bEVT_TMOUT ? false : true);
      }
    }

    /// <summary>
    /// Shared buffer, cleared at the start of each call.
    /// </summary>
    private StringBuilder sbEvts = new StringBuilder();
    /// <summary>
    /// Scans bits 0 to 7 from low to high. Bits 0 to 3 map to evtText and bits 4 to 7 to
    /// iCtrl.Events[bit - 4].ObjectName. Names are joined with ", " and null names are skipped. For
    /// example, flags 0x12 gives "Remote Host, " followed by the ObjectName of Events[0]. The
    /// method returns null when no named bit is set.
    /// </summary>
    private string _getBypassHaltText(byte flags, IAdvancedControl iCtrl) {
      this.sbEvts.Remove(0, this.sbEvts.Length);

      for(int m_iX = 0; m_iX < 8; m_iX++) {
        if((flags & (byte)1) != 0) {
          string m_sEvt = null;
          if(m_iX < 4)
            m_sEvt = evtText[m_iX];
          else {
            DeviceEvents.TrapOnly m_oTrap = iCtrl.Events[m_iX - 4];
            m_sEvt = m_oTrap.ObjectName;
          }

          if(m_sEvt != null) {
            if(this.sbEvts.Length == 0) this.sbEvts.Append(m_sEvt);
            else this.sbEvts.AppendFormat(", {0}", m_sEvt);
          }
        }

        flags >>= 1;
      }

      return (this.sbEvts.Length > 0 ? this.sbEvts.ToString() : null);
    }

    /// <summary>
    /// Trailing numbers are bit positions; EVTMASK_EVTS covers bits 4 to 7, which map to the
    /// control's events.
    /// </summary>
    const byte EVTFLAG_TMOUT = 0x01;                                                                   // 0
    const byte EVTFLAG_CMD = 0x02;                                                                   // 1
    const byte EVTFLAG_LOCAL = 0x04;                                                                   // 2
    const byte EVTFLAG_REMOTE = 0x08;                                                                   // 3
    const byte EVTMASK_EVTS = 0xF0;
    #endregion

    #region [Event overrides - graphical extensions of base control]
    /// <summary>
    /// A client area under 10 pixels in either dimension counts as minimized, and the existing
    /// buffer and bitmap are kept. Otherwise both are disposed and reallocated at the new client
    /// size, and the surface is rebuilt.
    /// </summary>
    protected override void OnResize(System.EventArgs e) {
      base.OnResize(e);

      Rectangle rc = this.ClientRectangle;
      minimized = (rc.Width < 10 || rc.Height < 10);
      if(!minimized) {
        if(grafx != null) grafx.Dispose();
        grafx = null;
        if(surface != null) surface.Dispose();
        surface = null;

        BufferedGraphicsContext ctx = BufferedGraphicsManager.Current;
        ctx.MaximumBuffer = rc.Size;
        grafx = ctx.Allocate(this.CreateGraphics(), rc);

        grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

        this.surface = new System.Drawing.Bitmap(rc.Width, rc.Height);
        this._updateSurface();
      }
    }

    /// <summary>
    /// Once the buffer exists, the surface covers the whole client area, so background erasing is
    /// skipped.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e) {
      if(grafx == null) base.OnPaintBackground(e);
    }

    /// <summary>
    /// Falls back to base painting until the first sized resize. After that, each frame composites
    /// the cached surface and then each DeviceControl's Paint into the buffer, in Controls order,
    /// so later controls draw over earlier ones. Render copies the buffer to the screen.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      // either..
      if(this.grafx == null) base.OnPaint(e);

      // .. or this
      else {
        grafx.Graphics.ResetClip();
        grafx.Graphics.ResetTransform();

        grafx.Graphics.DrawImageUnscaled(this.surface, 0, 0);

        // finally - allow the user controls to cascade paint their 'canvasses'
        for(int m_iX = 0; m_iX < this.Controls.Count; m_iX++)
          if(this.Controls[m_iX] is DeviceControl)
            ((DeviceControl)this.Controls[m_iX]).Paint(this.grafx.Graphics);
        grafx.Render();
      }
    }

    /// <summary>
    /// Marks only lamps whose Value is true; the new states reach AlarmAckList on the next data
    /// update.
    /// </summary>
    public void AcknowledgeAll() {
      foreach(var alarm in bAlms) {
        if(alarm.Value) {
          alarm.Acknowledged = true;
        }
      }
      _updateSurface();
    }

    #endregion

    #region	[.NET generated]

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // components owns every designer-created sub-control, since each was constructed with it.
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GCS_Enuciator));
      this.deviceTimer32 = new DeviceTimer(components);
      this.deviceTimer31 = new DeviceTimer(components);
      this.deviceTimer30 = new DeviceTimer(components);
      this.deviceTimer29 = new DeviceTimer(components);
      this.deviceTimer28 = new DeviceTimer(components);
      this.deviceTimer27 = new DeviceTimer(components);
      this.deviceTimer26 = new DeviceTimer(components);
      this.deviceTimer25 = new DeviceTimer(components);
      this.deviceTimer24 = new DeviceTimer(components);
      this.deviceTimer23 = new DeviceTimer(components);
      this.deviceTimer22 = new DeviceTimer(components);
      this.deviceTimer21 = new DeviceTimer(components);
      this.deviceTimer20 = new DeviceTimer(components);
      this.deviceTimer19 = new DeviceTimer(components);
      this.deviceTimer18 = new DeviceTimer(components);
      this.deviceTimer17 = new DeviceTimer(components);
      this.deviceTimer16 = new DeviceTimer(components);
      this.deviceTimer15 = new DeviceTimer(components);
      this.deviceTimer14 = new DeviceTimer(components);
      this.deviceTimer13 = new DeviceTimer(components);
      this.deviceTimer12 = new DeviceTimer(components);
      this.deviceTimer11 = new DeviceTimer(components);
      this.deviceTimer10 = new DeviceTimer(components);
      this.deviceTimer9 = new DeviceTimer(components);
      this.deviceTimer8 = new DeviceTimer(components);
      this.deviceTimer7 = new DeviceTimer(components);
      this.deviceTimer6 = new DeviceTimer(components);
      this.deviceTimer5 = new DeviceTimer(components);
      this.deviceTimer4 = new DeviceTimer(components);
      this.deviceTimer3 = new DeviceTimer(components);
      this.deviceTimer2 = new DeviceTimer(components);
      this.deviceTimer1 = new DeviceTimer(components);
      this.deviceAlarmLamp32 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp31 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp30 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp29 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp28 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp27 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp26 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp25 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp24 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp23 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp22 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp21 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp20 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp19 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp18 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp17 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp16 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp15 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp14 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp13 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp12 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp11 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp10 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp9 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp8 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp7 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp6 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp5 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp4 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp3 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp2 = new DeviceAlarmLamp(components);
      this.deviceAlarmLamp1 = new DeviceAlarmLamp(components);
      this.deviceLabelHtTmout = new DeviceLabel(components);
      this.deviceLabelBPTmout = new DeviceLabel(components);
      this.devicePictureBoxHtEnabled = new DevicePictureBox(components);
      this.devicePictureBoxBPEnabled = new DevicePictureBox(components);
      this.deviceLabelBPText = new DeviceLabel(components);
      this.deviceLabelHTText = new DeviceLabel(components);
      this.deviceLabelEstDays = new DeviceLabel(components);
      this.deviceLabelTapeRemaining = new DeviceLabel(components);
      this.deviceLabelTapeUsed = new DeviceLabel(components);
      this.deviceLabel10 = new DeviceLabel(components);
      this.deviceLabel8 = new DeviceLabel(components);
      this.deviceLabel6 = new DeviceLabel(components);
      this.deviceLabelLongZero2Vl = new DeviceLabel(components);
      this.deviceLabelLongZero2Text = new DeviceLabel(components);
      this.deviceLabelLongZero1Vl = new DeviceLabel(components);
      this.deviceLabelLongZero1Text = new DeviceLabel(components);
      this.deviceLabelRRA2Vl2 = new DeviceLabel(components);
      this.deviceLabelRRA1Vl2 = new DeviceLabel(components);
      this.deviceGaugeRound2 = new DeviceGaugeRound(components);
      this.deviceLabelEnd2Tm = new DeviceLabel(components);
      this.deviceLabelStart2Tm = new DeviceLabel(components);
      this.deviceLabelEnd2Vl = new DeviceLabel(components);
      this.deviceLabelStart2Vl = new DeviceLabel(components);
      this.deviceLabelZero2Vl = new DeviceLabel(components);
      this.deviceLabelRRA2Vl1 = new DeviceLabel(components);
      this.deviceLabelEnd2Text = new DeviceLabel(components);
      this.deviceLabelStart2Text = new DeviceLabel(components);
      this.deviceLabelZero2Text = new DeviceLabel(components);
      this.deviceLabelRRA2Text = new DeviceLabel(components);
      this.deviceLabelMode2 = new DeviceLabel(components);
      this.deviceLabelMode1 = new DeviceLabel(components);
      this.deviceLabelEnd1Tm = new DeviceLabel(components);
      this.deviceLabelEnd1Vl = new DeviceLabel(components);
      this.deviceLabelStart1Tm = new DeviceLabel(components);
      this.deviceLabelStart1Vl = new DeviceLabel(components);
      this.deviceLabelZero1Vl = new DeviceLabel(components);
      this.deviceLabelRRA1Vl1 = new DeviceLabel(components);
      this.deviceLabelEnd1Text = new DeviceLabel(components);
      this.deviceLabelStart1Text = new DeviceLabel(components);
      this.deviceLabelZero1Text = new DeviceLabel(components);
      this.deviceLabelRRA1Text = new DeviceLabel(components);
      this.deviceGaugeRound1 = new DeviceGaugeRound(components);
      this.SuspendLayout();
      // 
      // deviceTimer32
      // 
      this.deviceTimer32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer32.BackgroundImage")));
      this.deviceTimer32.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer32.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer32.BorderWidth = 0;
      this.deviceTimer32.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer32.IsEnabled = true;
      this.deviceTimer32.Location = new System.Drawing.Point(65, 544);
      this.deviceTimer32.Name = "deviceTimer32";
      this.deviceTimer32.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer32.TabIndex = 300;
      this.deviceTimer32.Text = "deviceTimer32";
      // 
      // deviceTimer31
      // 
      this.deviceTimer31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer31.BackgroundImage")));
      this.deviceTimer31.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer31.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer31.BorderWidth = 0;
      this.deviceTimer31.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer31.IsEnabled = true;
      this.deviceTimer31.Location = new System.Drawing.Point(65, 527);
      this.deviceTimer31.Name = "deviceTimer31";
      this.deviceTimer31.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer31.TabIndex = 299;
      this.deviceTimer31.Text = "deviceTimer31";
      // 
      // deviceTimer30
      // 
      this.deviceTimer30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer30.BackgroundImage")));
      this.deviceTimer30.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer30.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer30.BorderWidth = 0;
      this.deviceTimer30.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer30.IsEnabled = true;
      this.deviceTimer30.Location = new System.Drawing.Point(65, 510);
      this.deviceTimer30.Name = "deviceTimer30";
      this.deviceTimer30.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer30.TabIndex = 298;
      this.deviceTimer30.Text = "deviceTimer30";
      // 
      // deviceTimer29
      // 
      this.deviceTimer29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer29.BackgroundImage")));
      this.deviceTimer29.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer29.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer29.BorderWidth = 0;
      this.deviceTimer29.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer29.IsEnabled = true;
      this.deviceTimer29.Location = new System.Drawing.Point(65, 493);
      this.deviceTimer29.Name = "deviceTimer29";
      this.deviceTimer29.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer29.TabIndex = 297;
      this.deviceTimer29.Text = "deviceTimer29";
      // 
      // deviceTimer28
      // 
      this.deviceTimer28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer28.BackgroundImage")));
      this.deviceTimer28.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer28.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer28.BorderWidth = 0;
      this.deviceTimer28.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer28.IsEnabled = true;
      this.deviceTimer28.Location = new System.Drawing.Point(65, 476);
      this.deviceTimer28.Name = "deviceTimer28";
      this.deviceTimer28.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer28.TabIndex = 296;
      this.deviceTimer28.Text = "deviceTimer28";
      // 
      // deviceTimer27
      // 
      this.deviceTimer27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer27.BackgroundImage")));
      this.deviceTimer27.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer27.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer27.BorderWidth = 0;
      this.deviceTimer27.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer27.IsEnabled = true;
      this.deviceTimer27.Location = new System.Drawing.Point(65, 459);
      this.deviceTimer27.Name = "deviceTimer27";
      this.deviceTimer27.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer27.TabIndex = 295;
      this.deviceTimer27.Text = "deviceTimer27";
      // 
      // deviceTimer26
      // 
      this.deviceTimer26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer26.BackgroundImage")));
      this.deviceTimer26.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer26.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer26.BorderWidth = 0;
      this.deviceTimer26.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer26.IsEnabled = true;
      this.deviceTimer26.Location = new System.Drawing.Point(65, 442);
      this.deviceTimer26.Name = "deviceTimer26";
      this.deviceTimer26.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer26.TabIndex = 294;
      this.deviceTimer26.Text = "deviceTimer26";
      // 
      // deviceTimer25
      // 
      this.deviceTimer25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer25.BackgroundImage")));
      this.deviceTimer25.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer25.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer25.BorderWidth = 0;
      this.deviceTimer25.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer25.IsEnabled = true;
      this.deviceTimer25.Location = new System.Drawing.Point(65, 425);
      this.deviceTimer25.Name = "deviceTimer25";
      this.deviceTimer25.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer25.TabIndex = 293;
      this.deviceTimer25.Text = "deviceTimer25";
      // 
      // deviceTimer24
      // 
      this.deviceTimer24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer24.BackgroundImage")));
      this.deviceTimer24.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer24.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer24.BorderWidth = 0;
      this.deviceTimer24.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer24.IsEnabled = true;
      this.deviceTimer24.Location = new System.Drawing.Point(65, 407);
      this.deviceTimer24.Name = "deviceTimer24";
      this.deviceTimer24.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer24.TabIndex = 292;
      this.deviceTimer24.Text = "deviceTimer24";
      // 
      // deviceTimer23
      // 
      this.deviceTimer23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer23.BackgroundImage")));
      this.deviceTimer23.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer23.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer23.BorderWidth = 0;
      this.deviceTimer23.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer23.IsEnabled = true;
      this.deviceTimer23.Location = new System.Drawing.Point(65, 391);
      this.deviceTimer23.Name = "deviceTimer23";
      this.deviceTimer23.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer23.TabIndex = 291;
      this.deviceTimer23.Text = "deviceTimer23";
      // 
      // deviceTimer22
      // 
      this.deviceTimer22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer22.BackgroundImage")));
      this.deviceTimer22.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer22.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer22.BorderWidth = 0;
      this.deviceTimer22.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer22.IsEnabled = true;
      this.deviceTimer22.Location = new System.Drawing.Point(65, 374);
      this.deviceTimer22.Name = "deviceTimer22";
      this.deviceTimer22.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer22.TabIndex = 290;
      this.deviceTimer22.Text = "deviceTimer22";
      // 
      // deviceTimer21
      // 
      this.deviceTimer21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer21.BackgroundImage")));
      this.deviceTimer21.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer21.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer21.BorderWidth = 0;
      this.deviceTimer21.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer21.IsEnabled = true;
      this.deviceTimer21.Location = new System.Drawing.Point(65, 357);
      this.deviceTimer21.Name = "deviceTimer21";
      this.deviceTimer21.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer21.TabIndex = 289;
      this.deviceTimer21.Text = "deviceTimer21";
      // 
      // deviceTimer20
      // 
      this.deviceTimer20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer20.BackgroundImage")));
      this.deviceTimer20.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer20.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer20.BorderWidth = 0;
      this.deviceTimer20.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer20.IsEnabled = true;
      this.deviceTimer20.Location = new System.Drawing.Point(65, 340);
      this.deviceTimer20.Name = "deviceTimer20";
      this.deviceTimer20.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer20.TabIndex = 288;
      this.deviceTimer20.Text = "deviceTimer20";
      // 
      // deviceTimer19
      // 
      this.deviceTimer19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer19.BackgroundImage")));
      this.deviceTimer19.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer19.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer19.BorderWidth = 0;
      this.deviceTimer19.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer19.IsEnabled = true;
      this.deviceTimer19.Location = new System.Drawing.Point(65, 323);
      this.deviceTimer19.Name = "deviceTimer19";
      this.deviceTimer19.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer19.TabIndex = 287;
      this.deviceTimer19.Text = "deviceTimer19";
      // 
      // deviceTimer18
      // 
      this.deviceTimer18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer18.BackgroundImage")));
      this.deviceTimer18.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer18.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer18.BorderWidth = 0;
      this.deviceTimer18.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer18.IsEnabled = true;
      this.deviceTimer18.Location = new System.Drawing.Point(65, 306);
      this.deviceTimer18.Name = "deviceTimer18";
      this.deviceTimer18.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer18.TabIndex = 286;
      this.deviceTimer18.Text = "deviceTimer18";
      // 
      // deviceTimer17
      // 
      this.deviceTimer17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer17.BackgroundImage")));
      this.deviceTimer17.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer17.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer17.BorderWidth = 0;
      this.deviceTimer17.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer17.IsEnabled = true;
      this.deviceTimer17.Location = new System.Drawing.Point(65, 289);
      this.deviceTimer17.Name = "deviceTimer17";
      this.deviceTimer17.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer17.TabIndex = 285;
      this.deviceTimer17.Text = "deviceTimer17";
      // 
      // deviceTimer16
      // 
      this.deviceTimer16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer16.BackgroundImage")));
      this.deviceTimer16.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer16.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer16.BorderWidth = 0;
      this.deviceTimer16.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer16.IsEnabled = true;
      this.deviceTimer16.Location = new System.Drawing.Point(65, 272);
      this.deviceTimer16.Name = "deviceTimer16";
      this.deviceTimer16.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer16.TabIndex = 284;
      this.deviceTimer16.Text = "deviceTimer16";
      // 
      // deviceTimer15
      // 
      this.deviceTimer15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer15.BackgroundImage")));
      this.deviceTimer15.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer15.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer15.BorderWidth = 0;
      this.deviceTimer15.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer15.IsEnabled = true;
      this.deviceTimer15.Location = new System.Drawing.Point(65, 255);
      this.deviceTimer15.Name = "deviceTimer15";
      this.deviceTimer15.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer15.TabIndex = 283;
      this.deviceTimer15.Text = "deviceTimer15";
      // 
      // deviceTimer14
      // 
      this.deviceTimer14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer14.BackgroundImage")));
      this.deviceTimer14.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer14.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer14.BorderWidth = 0;
      this.deviceTimer14.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer14.IsEnabled = true;
      this.deviceTimer14.Location = new System.Drawing.Point(65, 238);
      this.deviceTimer14.Name = "deviceTimer14";
      this.deviceTimer14.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer14.TabIndex = 282;
      this.deviceTimer14.Text = "deviceTimer14";
      // 
      // deviceTimer13
      // 
      this.deviceTimer13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer13.BackgroundImage")));
      this.deviceTimer13.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer13.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer13.BorderWidth = 0;
      this.deviceTimer13.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer13.IsEnabled = true;
      this.deviceTimer13.Location = new System.Drawing.Point(65, 221);
      this.deviceTimer13.Name = "deviceTimer13";
      this.deviceTimer13.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer13.TabIndex = 281;
      this.deviceTimer13.Text = "deviceTimer13";
      // 
      // deviceTimer12
      // 
      this.deviceTimer12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer12.BackgroundImage")));
      this.deviceTimer12.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer12.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer12.BorderWidth = 0;
      this.deviceTimer12.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer12.IsEnabled = true;
      this.deviceTimer12.Location = new System.Drawing.Point(65, 204);
      this.deviceTimer12.Name = "deviceTimer12";
      this.deviceTimer12.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer12.TabIndex = 280;
      this.deviceTimer12.Text = "deviceTimer12";
      // 
      // deviceTimer11
      // 
      this.deviceTimer11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer11.BackgroundImage")));
      this.deviceTimer11.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer11.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer11.BorderWidth = 0;
      this.deviceTimer11.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer11.IsEnabled = true;
      this.deviceTimer11.Location = new System.Drawing.Point(65, 187);
      this.deviceTimer11.Name = "deviceTimer11";
      this.deviceTimer11.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer11.TabIndex = 279;
      this.deviceTimer11.Text = "deviceTimer11";
      // 
      // deviceTimer10
      // 
      this.deviceTimer10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer10.BackgroundImage")));
      this.deviceTimer10.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer10.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer10.BorderWidth = 0;
      this.deviceTimer10.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer10.IsEnabled = true;
      this.deviceTimer10.Location = new System.Drawing.Point(65, 170);
      this.deviceTimer10.Name = "deviceTimer10";
      this.deviceTimer10.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer10.TabIndex = 278;
      this.deviceTimer10.Text = "deviceTimer10";
      // 
      // deviceTimer9
      // 
      this.deviceTimer9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer9.BackgroundImage")));
      this.deviceTimer9.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer9.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer9.BorderWidth = 0;
      this.deviceTimer9.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer9.IsEnabled = true;
      this.deviceTimer9.Location = new System.Drawing.Point(65, 153);
      this.deviceTimer9.Name = "deviceTimer9";
      this.deviceTimer9.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer9.TabIndex = 277;
      this.deviceTimer9.Text = "deviceTimer9";
      // 
      // deviceTimer8
      // 
      this.deviceTimer8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer8.BackgroundImage")));
      this.deviceTimer8.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer8.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer8.BorderWidth = 0;
      this.deviceTimer8.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer8.IsEnabled = true;
      this.deviceTimer8.Location = new System.Drawing.Point(65, 136);
      this.deviceTimer8.Name = "deviceTimer8";
      this.deviceTimer8.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer8.TabIndex = 276;
      this.deviceTimer8.Text = "deviceTimer8";
      // 
      // deviceTimer7
      // 
      this.deviceTimer7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer7.BackgroundImage")));
      this.deviceTimer7.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer7.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer7.BorderWidth = 0;
      this.deviceTimer7.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer7.IsEnabled = true;
      this.deviceTimer7.Location = new System.Drawing.Point(65, 119);
      this.deviceTimer7.Name = "deviceTimer7";
      this.deviceTimer7.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer7.TabIndex = 275;
      this.deviceTimer7.Text = "deviceTimer7";
      // 
      // deviceTimer6
      // 
      this.deviceTimer6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer6.BackgroundImage")));
      this.deviceTimer6.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer6.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer6.BorderWidth = 0;
      this.deviceTimer6.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer6.IsEnabled = true;
      this.deviceTimer6.Location = new System.Drawing.Point(65, 102);
      this.deviceTimer6.Name = "deviceTimer6";
      this.deviceTimer6.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer6.TabIndex = 274;
      this.deviceTimer6.Text = "deviceTimer6";
      // 
      // deviceTimer5
      // 
      this.deviceTimer5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer5.BackgroundImage")));
      this.deviceTimer5.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer5.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer5.BorderWidth = 0;
      this.deviceTimer5.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer5.IsEnabled = true;
      this.deviceTimer5.Location = new System.Drawing.Point(65, 85);
      this.deviceTimer5.Name = "deviceTimer5";
      this.deviceTimer5.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer5.TabIndex = 273;
      this.deviceTimer5.Text = "deviceTimer5";
      // 
      // deviceTimer4
      // 
      this.deviceTimer4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer4.BackgroundImage")));
      this.deviceTimer4.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer4.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer4.BorderWidth = 0;
      this.deviceTimer4.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer4.IsEnabled = true;
      this.deviceTimer4.Location = new System.Drawing.Point(65, 67);
      this.deviceTimer4.Name = "deviceTimer4";
      this.deviceTimer4.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer4.TabIndex = 272;
      this.deviceTimer4.Text = "deviceTimer4";
      // 
      // deviceTimer3
      // 
      this.deviceTimer3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer3.BackgroundImage")));
      this.deviceTimer3.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer3.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer3.BorderWidth = 0;
      this.deviceTimer3.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer3.IsEnabled = true;
      this.deviceTimer3.Location = new System.Drawing.Point(65, 50);
      this.deviceTimer3.Name = "deviceTimer3";
      this.deviceTimer3.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer3.TabIndex = 271;
      this.deviceTimer3.Text = "deviceTimer3";
      // 
      // deviceTimer2
      // 
      this.deviceTimer2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer2.BackgroundImage")));
      this.deviceTimer2.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer2.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer2.BorderWidth = 0;
      this.deviceTimer2.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer2.IsEnabled = true;
      this.deviceTimer2.Location = new System.Drawing.Point(65, 33);
      this.deviceTimer2.Name = "deviceTimer2";
      this.deviceTimer2.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer2.TabIndex = 270;
      this.deviceTimer2.Text = "deviceTimer2";
      // 
      // deviceTimer1
      // 
      this.deviceTimer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer1.BackgroundImage")));
      this.deviceTimer1.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceTimer1.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceTimer1.BorderWidth = 0;
      this.deviceTimer1.ForeColor = System.Drawing.Color.Yellow;
      this.deviceTimer1.IsEnabled = true;
      this.deviceTimer1.Location = new System.Drawing.Point(65, 16);
      this.deviceTimer1.Name = "deviceTimer1";
      this.deviceTimer1.Size = new System.Drawing.Size(58, 18);
      this.deviceTimer1.TabIndex = 269;
      this.deviceTimer1.Text = "deviceTimer1";
      // 
      // deviceAlarmLamp32
      // 
      this.deviceAlarmLamp32.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp32.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp32.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp32.BackgroundImage")));
      this.deviceAlarmLamp32.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp32.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp32.BorderWidth = 2;
      this.deviceAlarmLamp32.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp32.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp32.IsEnabled = true;
      this.deviceAlarmLamp32.Location = new System.Drawing.Point(3, 544);
      this.deviceAlarmLamp32.Name = "deviceAlarmLamp32";
      this.deviceAlarmLamp32.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp32.TabIndex = 268;
      this.deviceAlarmLamp32.Text = "12345678";
      this.deviceAlarmLamp32.Value = false;
      // 
      // deviceAlarmLamp31
      // 
      this.deviceAlarmLamp31.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp31.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp31.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp31.BackgroundImage")));
      this.deviceAlarmLamp31.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp31.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp31.BorderWidth = 2;
      this.deviceAlarmLamp31.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp31.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp31.IsEnabled = true;
      this.deviceAlarmLamp31.Location = new System.Drawing.Point(3, 527);
      this.deviceAlarmLamp31.Name = "deviceAlarmLamp31";
      this.deviceAlarmLamp31.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp31.TabIndex = 267;
      this.deviceAlarmLamp31.Text = "12345678";
      this.deviceAlarmLamp31.Value = false;
      // 
      // deviceAlarmLamp30
      // 
      this.deviceAlarmLamp30.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp30.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp30.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp30.BackgroundImage")));
      this.deviceAlarmLamp30.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp30.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp30.BorderWidth = 2;
      this.deviceAlarmLamp30.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp30.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp30.IsEnabled = true;
      this.deviceAlarmLamp30.Location = new System.Drawing.Point(3, 510);
      this.deviceAlarmLamp30.Name = "deviceAlarmLamp30";
      this.deviceAlarmLamp30.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp30.TabIndex = 266;
      this.deviceAlarmLamp30.Text = "12345678";
      this.deviceAlarmLamp30.Value = false;
      // 
      // deviceAlarmLamp29
      // 
      this.deviceAlarmLamp29.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp29.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp29.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp29.BackgroundImage")));
      this.deviceAlarmLamp29.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp29.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp29.BorderWidth = 2;
      this.deviceAlarmLamp29.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp29.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp29.IsEnabled = true;
      this.deviceAlarmLamp29.Location = new System.Drawing.Point(3, 493);
      this.deviceAlarmLamp29.Name = "deviceAlarmLamp29";
      this.deviceAlarmLamp29.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp29.TabIndex = 265;
      this.deviceAlarmLamp29.Text = "12345678";
      this.deviceAlarmLamp29.Value = false;
      // 
      // deviceAlarmLamp28
      // 
      this.deviceAlarmLamp28.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp28.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp28.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp28.BackgroundImage")));
      this.deviceAlarmLamp28.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp28.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp28.BorderWidth = 2;
      this.deviceAlarmLamp28.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp28.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp28.IsEnabled = true;
      this.deviceAlarmLamp28.Location = new System.Drawing.Point(3, 476);
      this.deviceAlarmLamp28.Name = "deviceAlarmLamp28";
      this.deviceAlarmLamp28.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp28.TabIndex = 264;
      this.deviceAlarmLamp28.Text = "12345678";
      this.deviceAlarmLamp28.Value = false;
      // 
      // deviceAlarmLamp27
      // 
      this.deviceAlarmLamp27.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp27.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp27.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp27.BackgroundImage")));
      this.deviceAlarmLamp27.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp27.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp27.BorderWidth = 2;
      this.deviceAlarmLamp27.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp27.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp27.IsEnabled = true;
      this.deviceAlarmLamp27.Location = new System.Drawing.Point(3, 459);
      this.deviceAlarmLamp27.Name = "deviceAlarmLamp27";
      this.deviceAlarmLamp27.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp27.TabIndex = 263;
      this.deviceAlarmLamp27.Text = "12345678";
      this.deviceAlarmLamp27.Value = false;
      // 
      // deviceAlarmLamp26
      // 
      this.deviceAlarmLamp26.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp26.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp26.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp26.BackgroundImage")));
      this.deviceAlarmLamp26.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp26.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp26.BorderWidth = 2;
      this.deviceAlarmLamp26.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp26.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp26.IsEnabled = true;
      this.deviceAlarmLamp26.Location = new System.Drawing.Point(3, 442);
      this.deviceAlarmLamp26.Name = "deviceAlarmLamp26";
      this.deviceAlarmLamp26.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp26.TabIndex = 262;
      this.deviceAlarmLamp26.Text = "12345678";
      this.deviceAlarmLamp26.Value = false;
      // 
      // deviceAlarmLamp25
      // 
      this.deviceAlarmLamp25.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp25.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp25.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp25.BackgroundImage")));
      this.deviceAlarmLamp25.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp25.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp25.BorderWidth = 2;
      this.deviceAlarmLamp25.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp25.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp25.IsEnabled = true;
      this.deviceAlarmLamp25.Location = new System.Drawing.Point(3, 425);
      this.deviceAlarmLamp25.Name = "deviceAlarmLamp25";
      this.deviceAlarmLamp25.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp25.TabIndex = 261;
      this.deviceAlarmLamp25.Text = "12345678";
      this.deviceAlarmLamp25.Value = false;
      // 
      // deviceAlarmLamp24
      // 
      this.deviceAlarmLamp24.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp24.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp24.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp24.BackgroundImage")));
      this.deviceAlarmLamp24.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp24.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp24.BorderWidth = 2;
      this.deviceAlarmLamp24.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp24.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp24.IsEnabled = true;
      this.deviceAlarmLamp24.Location = new System.Drawing.Point(3, 408);
      this.deviceAlarmLamp24.Name = "deviceAlarmLamp24";
      this.deviceAlarmLamp24.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp24.TabIndex = 260;
      this.deviceAlarmLamp24.Text = "12345678";
      this.deviceAlarmLamp24.Value = false;
      // 
      // deviceAlarmLamp23
      // 
      this.deviceAlarmLamp23.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp23.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp23.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp23.BackgroundImage")));
      this.deviceAlarmLamp23.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp23.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp23.BorderWidth = 2;
      this.deviceAlarmLamp23.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp23.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp23.IsEnabled = true;
      this.deviceAlarmLamp23.Location = new System.Drawing.Point(3, 391);
      this.deviceAlarmLamp23.Name = "deviceAlarmLamp23";
      this.deviceAlarmLamp23.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp23.TabIndex = 259;
      this.deviceAlarmLamp23.Text = "12345678";
      this.deviceAlarmLamp23.Value = false;
      // 
      // deviceAlarmLamp22
      // 
      this.deviceAlarmLamp22.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp22.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp22.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp22.BackgroundImage")));
      this.deviceAlarmLamp22.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp22.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp22.BorderWidth = 2;
      this.deviceAlarmLamp22.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp22.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp22.IsEnabled = true;
      this.deviceAlarmLamp22.Location = new System.Drawing.Point(3, 374);
      this.deviceAlarmLamp22.Name = "deviceAlarmLamp22";
      this.deviceAlarmLamp22.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp22.TabIndex = 258;
      this.deviceAlarmLamp22.Text = "12345678";
      this.deviceAlarmLamp22.Value = false;
      // 
      // deviceAlarmLamp21
      // 
      this.deviceAlarmLamp21.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp21.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp21.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp21.BackgroundImage")));
      this.deviceAlarmLamp21.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp21.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp21.BorderWidth = 2;
      this.deviceAlarmLamp21.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp21.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp21.IsEnabled = true;
      this.deviceAlarmLamp21.Location = new System.Drawing.Point(3, 357);
      this.deviceAlarmLamp21.Name = "deviceAlarmLamp21";
      this.deviceAlarmLamp21.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp21.TabIndex = 257;
      this.deviceAlarmLamp21.Text = "12345678";
      this.deviceAlarmLamp21.Value = false;
      // 
      // deviceAlarmLamp20
      // 
      this.deviceAlarmLamp20.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp20.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp20.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp20.BackgroundImage")));
      this.deviceAlarmLamp20.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp20.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp20.BorderWidth = 2;
      this.deviceAlarmLamp20.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp20.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp20.IsEnabled = true;
      this.deviceAlarmLamp20.Location = new System.Drawing.Point(3, 340);
      this.deviceAlarmLamp20.Name = "deviceAlarmLamp20";
      this.deviceAlarmLamp20.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp20.TabIndex = 256;
      this.deviceAlarmLamp20.Text = "12345678";
      this.deviceAlarmLamp20.Value = false;
      // 
      // deviceAlarmLamp19
      // 
      this.deviceAlarmLamp19.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp19.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp19.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp19.BackgroundImage")));
      this.deviceAlarmLamp19.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp19.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp19.BorderWidth = 2;
      this.deviceAlarmLamp19.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp19.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp19.IsEnabled = true;
      this.deviceAlarmLamp19.Location = new System.Drawing.Point(3, 323);
      this.deviceAlarmLamp19.Name = "deviceAlarmLamp19";
      this.deviceAlarmLamp19.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp19.TabIndex = 255;
      this.deviceAlarmLamp19.Text = "12345678";
      this.deviceAlarmLamp19.Value = false;
      // 
      // deviceAlarmLamp18
      // 
      this.deviceAlarmLamp18.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp18.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp18.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp18.BackgroundImage")));
      this.deviceAlarmLamp18.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp18.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp18.BorderWidth = 2;
      this.deviceAlarmLamp18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp18.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp18.IsEnabled = true;
      this.deviceAlarmLamp18.Location = new System.Drawing.Point(3, 306);
      this.deviceAlarmLamp18.Name = "deviceAlarmLamp18";
      this.deviceAlarmLamp18.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp18.TabIndex = 254;
      this.deviceAlarmLamp18.Text = "12345678";
      this.deviceAlarmLamp18.Value = false;
      // 
      // deviceAlarmLamp17
      // 
      this.deviceAlarmLamp17.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp17.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp17.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp17.BackgroundImage")));
      this.deviceAlarmLamp17.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp17.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp17.BorderWidth = 2;
      this.deviceAlarmLamp17.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp17.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp17.IsEnabled = true;
      this.deviceAlarmLamp17.Location = new System.Drawing.Point(3, 289);
      this.deviceAlarmLamp17.Name = "deviceAlarmLamp17";
      this.deviceAlarmLamp17.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp17.TabIndex = 253;
      this.deviceAlarmLamp17.Text = "12345678";
      this.deviceAlarmLamp17.Value = false;
      // 
      // deviceAlarmLamp16
      // 
      this.deviceAlarmLamp16.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp16.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp16.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp16.BackgroundImage")));
      this.deviceAlarmLamp16.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp16.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp16.BorderWidth = 2;
      this.deviceAlarmLamp16.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp16.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp16.IsEnabled = true;
      this.deviceAlarmLamp16.Location = new System.Drawing.Point(3, 272);
      this.deviceAlarmLamp16.Name = "deviceAlarmLamp16";
      this.deviceAlarmLamp16.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp16.TabIndex = 252;
      this.deviceAlarmLamp16.Text = "12345678";
      this.deviceAlarmLamp16.Value = false;
      // 
      // deviceAlarmLamp15
      // 
      this.deviceAlarmLamp15.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp15.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp15.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp15.BackgroundImage")));
      this.deviceAlarmLamp15.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp15.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp15.BorderWidth = 2;
      this.deviceAlarmLamp15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp15.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp15.IsEnabled = true;
      this.deviceAlarmLamp15.Location = new System.Drawing.Point(3, 255);
      this.deviceAlarmLamp15.Name = "deviceAlarmLamp15";
      this.deviceAlarmLamp15.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp15.TabIndex = 251;
      this.deviceAlarmLamp15.Text = "12345678";
      this.deviceAlarmLamp15.Value = false;
      // 
      // deviceAlarmLamp14
      // 
      this.deviceAlarmLamp14.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp14.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp14.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp14.BackgroundImage")));
      this.deviceAlarmLamp14.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp14.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp14.BorderWidth = 2;
      this.deviceAlarmLamp14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp14.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp14.IsEnabled = true;
      this.deviceAlarmLamp14.Location = new System.Drawing.Point(3, 238);
      this.deviceAlarmLamp14.Name = "deviceAlarmLamp14";
      this.deviceAlarmLamp14.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp14.TabIndex = 250;
      this.deviceAlarmLamp14.Text = "12345678";
      this.deviceAlarmLamp14.Value = false;
      // 
      // deviceAlarmLamp13
      // 
      this.deviceAlarmLamp13.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp13.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp13.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp13.BackgroundImage")));
      this.deviceAlarmLamp13.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp13.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp13.BorderWidth = 2;
      this.deviceAlarmLamp13.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp13.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp13.IsEnabled = true;
      this.deviceAlarmLamp13.Location = new System.Drawing.Point(3, 221);
      this.deviceAlarmLamp13.Name = "deviceAlarmLamp13";
      this.deviceAlarmLamp13.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp13.TabIndex = 249;
      this.deviceAlarmLamp13.Text = "12345678";
      this.deviceAlarmLamp13.Value = false;
      // 
      // deviceAlarmLamp12
      // 
      this.deviceAlarmLamp12.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp12.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp12.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp12.BackgroundImage")));
      this.deviceAlarmLamp12.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp12.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp12.BorderWidth = 2;
      this.deviceAlarmLamp12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp12.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp12.IsEnabled = true;
      this.deviceAlarmLamp12.Location = new System.Drawing.Point(3, 204);
      this.deviceAlarmLamp12.Name = "deviceAlarmLamp12";
      this.deviceAlarmLamp12.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp12.TabIndex = 248;
      this.deviceAlarmLamp12.Text = "12345678";
      this.deviceAlarmLamp12.Value = false;
      // 
      // deviceAlarmLamp11
      // 
      this.deviceAlarmLamp11.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp11.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp11.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp11.BackgroundImage")));
      this.deviceAlarmLamp11.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp11.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp11.BorderWidth = 2;
      this.deviceAlarmLamp11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp11.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp11.IsEnabled = true;
      this.deviceAlarmLamp11.Location = new System.Drawing.Point(3, 187);
      this.deviceAlarmLamp11.Name = "deviceAlarmLamp11";
      this.deviceAlarmLamp11.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp11.TabIndex = 247;
      this.deviceAlarmLamp11.Text = "12345678";
      this.deviceAlarmLamp11.Value = false;
      // 
      // deviceAlarmLamp10
      // 
      this.deviceAlarmLamp10.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp10.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp10.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp10.BackgroundImage")));
      this.deviceAlarmLamp10.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp10.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp10.BorderWidth = 2;
      this.deviceAlarmLamp10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp10.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp10.IsEnabled = true;
      this.deviceAlarmLamp10.Location = new System.Drawing.Point(3, 170);
      this.deviceAlarmLamp10.Name = "deviceAlarmLamp10";
      this.deviceAlarmLamp10.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp10.TabIndex = 246;
      this.deviceAlarmLamp10.Text = "12345678";
      this.deviceAlarmLamp10.Value = false;
      // 
      // deviceAlarmLamp9
      // 
      this.deviceAlarmLamp9.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp9.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp9.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp9.BackgroundImage")));
      this.deviceAlarmLamp9.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp9.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp9.BorderWidth = 2;
      this.deviceAlarmLamp9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp9.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp9.IsEnabled = true;
      this.deviceAlarmLamp9.Location = new System.Drawing.Point(3, 153);
      this.deviceAlarmLamp9.Name = "deviceAlarmLamp9";
      this.deviceAlarmLamp9.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp9.TabIndex = 245;
      this.deviceAlarmLamp9.Text = "12345678";
      this.deviceAlarmLamp9.Value = false;
      // 
      // deviceAlarmLamp8
      // 
      this.deviceAlarmLamp8.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp8.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp8.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp8.BackgroundImage")));
      this.deviceAlarmLamp8.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp8.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp8.BorderWidth = 2;
      this.deviceAlarmLamp8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp8.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp8.IsEnabled = true;
      this.deviceAlarmLamp8.Location = new System.Drawing.Point(3, 136);
      this.deviceAlarmLamp8.Name = "deviceAlarmLamp8";
      this.deviceAlarmLamp8.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp8.TabIndex = 244;
      this.deviceAlarmLamp8.Text = "12345678";
      this.deviceAlarmLamp8.Value = false;
      // 
      // deviceAlarmLamp7
      // 
      this.deviceAlarmLamp7.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp7.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp7.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp7.BackgroundImage")));
      this.deviceAlarmLamp7.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp7.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp7.BorderWidth = 2;
      this.deviceAlarmLamp7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp7.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp7.IsEnabled = true;
      this.deviceAlarmLamp7.Location = new System.Drawing.Point(3, 119);
      this.deviceAlarmLamp7.Name = "deviceAlarmLamp7";
      this.deviceAlarmLamp7.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp7.TabIndex = 243;
      this.deviceAlarmLamp7.Text = "12345678";
      this.deviceAlarmLamp7.Value = false;
      // 
      // deviceAlarmLamp6
      // 
      this.deviceAlarmLamp6.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp6.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp6.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp6.BackgroundImage")));
      this.deviceAlarmLamp6.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp6.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp6.BorderWidth = 2;
      this.deviceAlarmLamp6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp6.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp6.IsEnabled = true;
      this.deviceAlarmLamp6.Location = new System.Drawing.Point(3, 102);
      this.deviceAlarmLamp6.Name = "deviceAlarmLamp6";
      this.deviceAlarmLamp6.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp6.TabIndex = 242;
      this.deviceAlarmLamp6.Text = "12345678";
      this.deviceAlarmLamp6.Value = false;
      // 
      // deviceAlarmLamp5
      // 
      this.deviceAlarmLamp5.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp5.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp5.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp5.BackgroundImage")));
      this.deviceAlarmLamp5.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp5.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp5.BorderWidth = 2;
      this.deviceAlarmLamp5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp5.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp5.IsEnabled = true;
      this.deviceAlarmLamp5.Location = new System.Drawing.Point(3, 85);
      this.deviceAlarmLamp5.Name = "deviceAlarmLamp5";
      this.deviceAlarmLamp5.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp5.TabIndex = 241;
      this.deviceAlarmLamp5.Text = "12345678";
      this.deviceAlarmLamp5.Value = false;
      // 
      // deviceAlarmLamp4
      // 
      this.deviceAlarmLamp4.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp4.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp4.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp4.BackgroundImage")));
      this.deviceAlarmLamp4.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp4.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp4.BorderWidth = 2;
      this.deviceAlarmLamp4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp4.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp4.IsEnabled = true;
      this.deviceAlarmLamp4.Location = new System.Drawing.Point(3, 68);
      this.deviceAlarmLamp4.Name = "deviceAlarmLamp4";
      this.deviceAlarmLamp4.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp4.TabIndex = 240;
      this.deviceAlarmLamp4.Text = "12345678";
      this.deviceAlarmLamp4.Value = false;
      // 
      // deviceAlarmLamp3
      // 
      this.deviceAlarmLamp3.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp3.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp3.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp3.BackgroundImage")));
      this.deviceAlarmLamp3.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp3.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp3.BorderWidth = 2;
      this.deviceAlarmLamp3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp3.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp3.IsEnabled = true;
      this.deviceAlarmLamp3.Location = new System.Drawing.Point(3, 51);
      this.deviceAlarmLamp3.Name = "deviceAlarmLamp3";
      this.deviceAlarmLamp3.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp3.TabIndex = 239;
      this.deviceAlarmLamp3.Text = "12345678";
      this.deviceAlarmLamp3.Value = false;
      // 
      // deviceAlarmLamp2
      // 
      this.deviceAlarmLamp2.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp2.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp2.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp2.BackgroundImage")));
      this.deviceAlarmLamp2.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp2.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp2.BorderWidth = 2;
      this.deviceAlarmLamp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp2.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp2.IsEnabled = true;
      this.deviceAlarmLamp2.Location = new System.Drawing.Point(3, 34);
      this.deviceAlarmLamp2.Name = "deviceAlarmLamp2";
      this.deviceAlarmLamp2.Size = new System.Drawing.Size(58, 17);
      this.deviceAlarmLamp2.TabIndex = 238;
      this.deviceAlarmLamp2.Text = "12345678";
      this.deviceAlarmLamp2.Value = false;
      // 
      // deviceAlarmLamp1
      // 
      this.deviceAlarmLamp1.ActiveBackGroundColor = System.Drawing.Color.Red;
      this.deviceAlarmLamp1.ActiveForeGroundColor = System.Drawing.Color.White;
      this.deviceAlarmLamp1.BackColor = System.Drawing.Color.DimGray;
      this.deviceAlarmLamp1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp1.BackgroundImage")));
      this.deviceAlarmLamp1.BorderColorInside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp1.BorderColorOutside = System.Drawing.Color.DarkGray;
      this.deviceAlarmLamp1.BorderWidth = 2;
      this.deviceAlarmLamp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceAlarmLamp1.ForeColor = System.Drawing.Color.Silver;
      this.deviceAlarmLamp1.IsEnabled = true;
      this.deviceAlarmLamp1.Location = new System.Drawing.Point(3, 16);
      this.deviceAlarmLamp1.Name = "deviceAlarmLamp1";
      this.deviceAlarmLamp1.Size = new System.Drawing.Size(58, 18);
      this.deviceAlarmLamp1.TabIndex = 237;
      this.deviceAlarmLamp1.Text = "12345678";
      this.deviceAlarmLamp1.Value = false;
      // 
      // deviceLabelHtTmout
      // 
      this.deviceLabelHtTmout.BackColor = System.Drawing.Color.Black;
      this.deviceLabelHtTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelHtTmout.BackgroundImage")));
      this.deviceLabelHtTmout.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelHtTmout.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelHtTmout.BorderWidth = 0;
      this.deviceLabelHtTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelHtTmout.ForeColor = System.Drawing.Color.Yellow;
      this.deviceLabelHtTmout.IsEnabled = true;
      this.deviceLabelHtTmout.Location = new System.Drawing.Point(192, 52);
      this.deviceLabelHtTmout.Name = "deviceLabelHtTmout";
      this.deviceLabelHtTmout.ObjectID = -1;
      this.deviceLabelHtTmout.Size = new System.Drawing.Size(55, 23);
      this.deviceLabelHtTmout.TabIndex = 342;
      this.deviceLabelHtTmout.Text = "0:00:00";
      this.deviceLabelHtTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelBPTmout
      // 
      this.deviceLabelBPTmout.BackColor = System.Drawing.Color.Black;
      this.deviceLabelBPTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelBPTmout.BackgroundImage")));
      this.deviceLabelBPTmout.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelBPTmout.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelBPTmout.BorderWidth = 0;
      this.deviceLabelBPTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelBPTmout.ForeColor = System.Drawing.Color.Yellow;
      this.deviceLabelBPTmout.IsEnabled = true;
      this.deviceLabelBPTmout.Location = new System.Drawing.Point(192, 16);
      this.deviceLabelBPTmout.Name = "deviceLabelBPTmout";
      this.deviceLabelBPTmout.ObjectID = -1;
      this.deviceLabelBPTmout.Size = new System.Drawing.Size(55, 23);
      this.deviceLabelBPTmout.TabIndex = 341;
      this.deviceLabelBPTmout.Text = "0:00:00";
      this.deviceLabelBPTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // devicePictureBoxHtEnabled
      // 
      this.devicePictureBoxHtEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxHtEnabled.BackgroundImage")));
      this.devicePictureBoxHtEnabled.BorderColorInside = System.Drawing.Color.Empty;
      this.devicePictureBoxHtEnabled.BorderColorOutside = System.Drawing.Color.Empty;
      this.devicePictureBoxHtEnabled.BorderWidth = 0;
      this.devicePictureBoxHtEnabled.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.devicePictureBoxHtEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.devicePictureBoxHtEnabled.ForeColor = System.Drawing.Color.White;
      this.devicePictureBoxHtEnabled.IsEnabled = true;
      this.devicePictureBoxHtEnabled.Location = new System.Drawing.Point(129, 50);
      this.devicePictureBoxHtEnabled.Name = "devicePictureBoxHtEnabled";
      this.devicePictureBoxHtEnabled.ObjectID = -1;
      this.devicePictureBoxHtEnabled.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
      this.devicePictureBoxHtEnabled.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
      this.devicePictureBoxHtEnabled.Size = new System.Drawing.Size(57, 25);
      this.devicePictureBoxHtEnabled.TabIndex = 340;
      this.devicePictureBoxHtEnabled.Text = "Halt";
      this.devicePictureBoxHtEnabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // devicePictureBoxBPEnabled
      // 
      this.devicePictureBoxBPEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxBPEnabled.BackgroundImage")));
      this.devicePictureBoxBPEnabled.BorderColorInside = System.Drawing.Color.Empty;
      this.devicePictureBoxBPEnabled.BorderColorOutside = System.Drawing.Color.Empty;
      this.devicePictureBoxBPEnabled.BorderWidth = 0;
      this.devicePictureBoxBPEnabled.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.devicePictureBoxBPEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.devicePictureBoxBPEnabled.ForeColor = System.Drawing.Color.White;
      this.devicePictureBoxBPEnabled.IsEnabled = true;
      this.devicePictureBoxBPEnabled.Location = new System.Drawing.Point(129, 16);
      this.devicePictureBoxBPEnabled.Name = "devicePictureBoxBPEnabled";
      this.devicePictureBoxBPEnabled.ObjectID = -1;
      this.devicePictureBoxBPEnabled.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
      this.devicePictureBoxBPEnabled.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
      this.devicePictureBoxBPEnabled.Size = new System.Drawing.Size(57, 25);
      this.devicePictureBoxBPEnabled.TabIndex = 339;
      this.devicePictureBoxBPEnabled.Text = "Bypass";
      this.devicePictureBoxBPEnabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // deviceLabelBPText
      // 
      this.deviceLabelBPText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelBPText.BackgroundImage")));
      this.deviceLabelBPText.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelBPText.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelBPText.BorderWidth = 0;
      this.deviceLabelBPText.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelBPText.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelBPText.IsEnabled = true;
      this.deviceLabelBPText.Location = new System.Drawing.Point(258, 18);
      this.deviceLabelBPText.Name = "deviceLabelBPText";
      this.deviceLabelBPText.ObjectID = -1;
      this.deviceLabelBPText.Size = new System.Drawing.Size(290, 20);
      this.deviceLabelBPText.TabIndex = 338;
      this.deviceLabelBPText.Text = "Bypass";
      this.deviceLabelBPText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelHTText
      // 
      this.deviceLabelHTText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelHTText.BackgroundImage")));
      this.deviceLabelHTText.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelHTText.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelHTText.BorderWidth = 0;
      this.deviceLabelHTText.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelHTText.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelHTText.IsEnabled = true;
      this.deviceLabelHTText.Location = new System.Drawing.Point(258, 54);
      this.deviceLabelHTText.Name = "deviceLabelHTText";
      this.deviceLabelHTText.ObjectID = -1;
      this.deviceLabelHTText.Size = new System.Drawing.Size(290, 20);
      this.deviceLabelHTText.TabIndex = 337;
      this.deviceLabelHTText.Text = "Halt";
      this.deviceLabelHTText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEstDays
      // 
      this.deviceLabelEstDays.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEstDays.BackgroundImage")));
      this.deviceLabelEstDays.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelEstDays.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelEstDays.BorderWidth = 0;
      this.deviceLabelEstDays.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelEstDays.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabelEstDays.IsEnabled = true;
      this.deviceLabelEstDays.Location = new System.Drawing.Point(249, 353);
      this.deviceLabelEstDays.Name = "deviceLabelEstDays";
      this.deviceLabelEstDays.ObjectID = -1;
      this.deviceLabelEstDays.Size = new System.Drawing.Size(74, 23);
      this.deviceLabelEstDays.TabIndex = 336;
      this.deviceLabelEstDays.Text = "0.0";
      this.deviceLabelEstDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelTapeRemaining
      // 
      this.deviceLabelTapeRemaining.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTapeRemaining.BackgroundImage")));
      this.deviceLabelTapeRemaining.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelTapeRemaining.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelTapeRemaining.BorderWidth = 0;
      this.deviceLabelTapeRemaining.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelTapeRemaining.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabelTapeRemaining.IsEnabled = true;
      this.deviceLabelTapeRemaining.Location = new System.Drawing.Point(249, 328);
      this.deviceLabelTapeRemaining.Name = "deviceLabelTapeRemaining";
      this.deviceLabelTapeRemaining.ObjectID = -1;
      this.deviceLabelTapeRemaining.Size = new System.Drawing.Size(74, 23);
      this.deviceLabelTapeRemaining.TabIndex = 335;
      this.deviceLabelTapeRemaining.Text = "0.0";
      this.deviceLabelTapeRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelTapeUsed
      // 
      this.deviceLabelTapeUsed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTapeUsed.BackgroundImage")));
      this.deviceLabelTapeUsed.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabelTapeUsed.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabelTapeUsed.BorderWidth = 0;
      this.deviceLabelTapeUsed.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelTapeUsed.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabelTapeUsed.IsEnabled = true;
      this.deviceLabelTapeUsed.Location = new System.Drawing.Point(249, 302);
      this.deviceLabelTapeUsed.Name = "deviceLabelTapeUsed";
      this.deviceLabelTapeUsed.ObjectID = -1;
      this.deviceLabelTapeUsed.Size = new System.Drawing.Size(74, 23);
      this.deviceLabelTapeUsed.TabIndex = 334;
      this.deviceLabelTapeUsed.Text = "0.0";
      this.deviceLabelTapeUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabel10
      // 
      this.deviceLabel10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel10.BackgroundImage")));
      this.deviceLabel10.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabel10.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabel10.BorderWidth = 0;
      this.deviceLabel10.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabel10.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabel10.IsEnabled = true;
      this.deviceLabel10.Location = new System.Drawing.Point(129, 353);
      this.deviceLabel10.Name = "deviceLabel10";
      this.deviceLabel10.ObjectID = 341;
      this.deviceLabel10.Size = new System.Drawing.Size(114, 23);
      this.deviceLabel10.TabIndex = 333;
      this.deviceLabel10.Text = "Est. Time (Days)";
      this.deviceLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabel8
      // 
      this.deviceLabel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel8.BackgroundImage")));
      this.deviceLabel8.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabel8.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabel8.BorderWidth = 0;
      this.deviceLabel8.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabel8.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabel8.IsEnabled = true;
      this.deviceLabel8.Location = new System.Drawing.Point(129, 328);
      this.deviceLabel8.Name = "deviceLabel8";
      this.deviceLabel8.ObjectID = 340;
      this.deviceLabel8.Size = new System.Drawing.Size(114, 23);
      this.deviceLabel8.TabIndex = 332;
      this.deviceLabel8.Text = "Tape Remaining (Ft)";
      this.deviceLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabel6
      // 
      this.deviceLabel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel6.BackgroundImage")));
      this.deviceLabel6.BorderColorInside = System.Drawing.Color.Empty;
      this.deviceLabel6.BorderColorOutside = System.Drawing.Color.Empty;
      this.deviceLabel6.BorderWidth = 0;
      this.deviceLabel6.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabel6.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.deviceLabel6.IsEnabled = true;
      this.deviceLabel6.Location = new System.Drawing.Point(129, 302);
      this.deviceLabel6.Name = "deviceLabel6";
      this.deviceLabel6.ObjectID = 339;
      this.deviceLabel6.Size = new System.Drawing.Size(114, 23);
      this.deviceLabel6.TabIndex = 331;
      this.deviceLabel6.Text = "Tape Used (Ft)";
      this.deviceLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelLongZero2Vl
      // 
      this.deviceLabelLongZero2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero2Vl.BackgroundImage")));
      this.deviceLabelLongZero2Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelLongZero2Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelLongZero2Vl.BorderWidth = 2;
      this.deviceLabelLongZero2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelLongZero2Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelLongZero2Vl.IsEnabled = true;
      this.deviceLabelLongZero2Vl.Location = new System.Drawing.Point(415, 205);
      this.deviceLabelLongZero2Vl.Name = "deviceLabelLongZero2Vl";
      this.deviceLabelLongZero2Vl.ObjectID = -1;
      this.deviceLabelLongZero2Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelLongZero2Vl.TabIndex = 330;
      this.deviceLabelLongZero2Vl.Text = "0.0";
      this.deviceLabelLongZero2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelLongZero2Text
      // 
      this.deviceLabelLongZero2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero2Text.BackgroundImage")));
      this.deviceLabelLongZero2Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelLongZero2Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelLongZero2Text.BorderWidth = 2;
      this.deviceLabelLongZero2Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelLongZero2Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelLongZero2Text.IsEnabled = true;
      this.deviceLabelLongZero2Text.Location = new System.Drawing.Point(328, 205);
      this.deviceLabelLongZero2Text.Name = "deviceLabelLongZero2Text";
      this.deviceLabelLongZero2Text.ObjectID = 382;
      this.deviceLabelLongZero2Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelLongZero2Text.TabIndex = 329;
      this.deviceLabelLongZero2Text.Text = "Long Tape Zero";
      this.deviceLabelLongZero2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelLongZero1Vl
      // 
      this.deviceLabelLongZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero1Vl.BackgroundImage")));
      this.deviceLabelLongZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelLongZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelLongZero1Vl.BorderWidth = 2;
      this.deviceLabelLongZero1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelLongZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelLongZero1Vl.IsEnabled = true;
      this.deviceLabelLongZero1Vl.Location = new System.Drawing.Point(216, 205);
      this.deviceLabelLongZero1Vl.Name = "deviceLabelLongZero1Vl";
      this.deviceLabelLongZero1Vl.ObjectID = -1;
      this.deviceLabelLongZero1Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelLongZero1Vl.TabIndex = 328;
      this.deviceLabelLongZero1Vl.Text = "0.0";
      this.deviceLabelLongZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelLongZero1Text
      // 
      this.deviceLabelLongZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero1Text.BackgroundImage")));
      this.deviceLabelLongZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelLongZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelLongZero1Text.BorderWidth = 2;
      this.deviceLabelLongZero1Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelLongZero1Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelLongZero1Text.IsEnabled = true;
      this.deviceLabelLongZero1Text.Location = new System.Drawing.Point(129, 205);
      this.deviceLabelLongZero1Text.Name = "deviceLabelLongZero1Text";
      this.deviceLabelLongZero1Text.ObjectID = 382;
      this.deviceLabelLongZero1Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelLongZero1Text.TabIndex = 327;
      this.deviceLabelLongZero1Text.Text = "Long Tape Zero";
      this.deviceLabelLongZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelRRA2Vl2
      // 
      this.deviceLabelRRA2Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Vl2.BackgroundImage")));
      this.deviceLabelRRA2Vl2.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA2Vl2.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA2Vl2.BorderWidth = 2;
      this.deviceLabelRRA2Vl2.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA2Vl2.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelRRA2Vl2.IsEnabled = true;
      this.deviceLabelRRA2Vl2.Location = new System.Drawing.Point(476, 222);
      this.deviceLabelRRA2Vl2.Name = "deviceLabelRRA2Vl2";
      this.deviceLabelRRA2Vl2.ObjectID = -1;
      this.deviceLabelRRA2Vl2.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelRRA2Vl2.TabIndex = 326;
      this.deviceLabelRRA2Vl2.Text = "0.0";
      this.deviceLabelRRA2Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelRRA1Vl2
      // 
      this.deviceLabelRRA1Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl2.BackgroundImage")));
      this.deviceLabelRRA1Vl2.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA1Vl2.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA1Vl2.BorderWidth = 2;
      this.deviceLabelRRA1Vl2.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA1Vl2.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelRRA1Vl2.IsEnabled = true;
      this.deviceLabelRRA1Vl2.Location = new System.Drawing.Point(277, 222);
      this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
      this.deviceLabelRRA1Vl2.ObjectID = -1;
      this.deviceLabelRRA1Vl2.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelRRA1Vl2.TabIndex = 325;
      this.deviceLabelRRA1Vl2.Text = "0.0";
      this.deviceLabelRRA1Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceGaugeRound2
      // 
      this.deviceGaugeRound2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.deviceGaugeRound2.ArcDirection = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
      this.deviceGaugeRound2.ArcEnd = 7F;
      this.deviceGaugeRound2.ArcStart = 7F;
      this.deviceGaugeRound2.AxisEnabled = true;
      this.deviceGaugeRound2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceGaugeRound2.AxisMajorTickLength = ((short)(10));
      this.deviceGaugeRound2.AxisMajorTicks = ((short)(6));
      this.deviceGaugeRound2.AxisMaximum = 1100F;
      this.deviceGaugeRound2.AxisMinimum = 800F;
      this.deviceGaugeRound2.AxisMinorTickLength = ((short)(5));
      this.deviceGaugeRound2.AxisMinorTicks = ((short)(10));
      this.deviceGaugeRound2.AxisName = "mV";
      this.deviceGaugeRound2.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
      this.deviceGaugeRound2.AxisTextEnable = true;
      this.deviceGaugeRound2.AxisTickColor = System.Drawing.Color.Yellow;
      this.deviceGaugeRound2.AxisTickOffset = ((short)(0));
      this.deviceGaugeRound2.AxisTickTextOffset = ((short)(18));
      this.deviceGaugeRound2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound2.BackgroundImage")));
      this.deviceGaugeRound2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.deviceGaugeRound2.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceGaugeRound2.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceGaugeRound2.BorderWidth = 3;
      this.deviceGaugeRound2.CenterOffset = ((short)(-15));
      this.deviceGaugeRound2.ColorCenter = System.Drawing.Color.CadetBlue;
      this.deviceGaugeRound2.ColorSurround = System.Drawing.Color.Navy;
      this.deviceGaugeRound2.Cursor = System.Windows.Forms.Cursors.Default;
      this.deviceGaugeRound2.DrawingStyle = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.Style.UpperHalf;
      this.deviceGaugeRound2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceGaugeRound2.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceGaugeRound2.IsEnabled = true;
      this.deviceGaugeRound2.Location = new System.Drawing.Point(327, 97);
      this.deviceGaugeRound2.Name = "deviceGaugeRound2";
      this.deviceGaugeRound2.NeedleColor = System.Drawing.Color.Red;
      this.deviceGaugeRound2.NeedleLength = ((short)(90));
      this.deviceGaugeRound2.NeedleStroke = true;
      this.deviceGaugeRound2.ShowDigits = true;
      this.deviceGaugeRound2.Size = new System.Drawing.Size(192, 89);
      this.deviceGaugeRound2.TabIndex = 324;
      this.deviceGaugeRound2.Text = "Detector";
      this.deviceGaugeRound2.TextColor = System.Drawing.Color.LawnGreen;
      this.deviceGaugeRound2.Value = 900F;
      // 
      // deviceLabelEnd2Tm
      // 
      this.deviceLabelEnd2Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Tm.BackgroundImage")));
      this.deviceLabelEnd2Tm.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd2Tm.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd2Tm.BorderWidth = 2;
      this.deviceLabelEnd2Tm.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd2Tm.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelEnd2Tm.IsEnabled = true;
      this.deviceLabelEnd2Tm.Location = new System.Drawing.Point(477, 276);
      this.deviceLabelEnd2Tm.Name = "deviceLabelEnd2Tm";
      this.deviceLabelEnd2Tm.ObjectID = -1;
      this.deviceLabelEnd2Tm.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelEnd2Tm.TabIndex = 323;
      this.deviceLabelEnd2Tm.Text = "0:00";
      this.deviceLabelEnd2Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelStart2Tm
      // 
      this.deviceLabelStart2Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Tm.BackgroundImage")));
      this.deviceLabelStart2Tm.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart2Tm.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart2Tm.BorderWidth = 2;
      this.deviceLabelStart2Tm.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart2Tm.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelStart2Tm.IsEnabled = true;
      this.deviceLabelStart2Tm.Location = new System.Drawing.Point(477, 258);
      this.deviceLabelStart2Tm.Name = "deviceLabelStart2Tm";
      this.deviceLabelStart2Tm.ObjectID = -1;
      this.deviceLabelStart2Tm.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelStart2Tm.TabIndex = 322;
      this.deviceLabelStart2Tm.Text = "0:00";
      this.deviceLabelStart2Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEnd2Vl
      // 
      this.deviceLabelEnd2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Vl.BackgroundImage")));
      this.deviceLabelEnd2Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd2Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd2Vl.BorderWidth = 2;
      this.deviceLabelEnd2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd2Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelEnd2Vl.IsEnabled = true;
      this.deviceLabelEnd2Vl.Location = new System.Drawing.Point(415, 276);
      this.deviceLabelEnd2Vl.Name = "deviceLabelEnd2Vl";
      this.deviceLabelEnd2Vl.ObjectID = -1;
      this.deviceLabelEnd2Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelEnd2Vl.TabIndex = 321;
      this.deviceLabelEnd2Vl.Text = "0.0";
      this.deviceLabelEnd2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelStart2Vl
      // 
      this.deviceLabelStart2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Vl.BackgroundImage")));
      this.deviceLabelStart2Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart2Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart2Vl.BorderWidth = 2;
      this.deviceLabelStart2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart2Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelStart2Vl.IsEnabled = true;
      this.deviceLabelStart2Vl.Location = new System.Drawing.Point(415, 258);
      this.deviceLabelStart2Vl.Name = "deviceLabelStart2Vl";
      this.deviceLabelStart2Vl.ObjectID = -1;
      this.deviceLabelStart2Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelStart2Vl.TabIndex = 320;
      this.deviceLabelStart2Vl.Text = "0.0";
      this.deviceLabelStart2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelZero2Vl
      // 
      this.deviceLabelZero2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Vl.BackgroundImage")));
      this.deviceLabelZero2Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelZero2Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelZero2Vl.BorderWidth = 2;
      this.deviceLabelZero2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelZero2Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelZero2Vl.IsEnabled = true;
      this.deviceLabelZero2Vl.Location = new System.Drawing.Point(415, 240);
      this.deviceLabelZero2Vl.Name = "deviceLabelZero2Vl";
      this.deviceLabelZero2Vl.ObjectID = -1;
      this.deviceLabelZero2Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelZero2Vl.TabIndex = 319;
      this.deviceLabelZero2Vl.Text = "0.0";
      this.deviceLabelZero2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelRRA2Vl1
      // 
      this.deviceLabelRRA2Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Vl1.BackgroundImage")));
      this.deviceLabelRRA2Vl1.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA2Vl1.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA2Vl1.BorderWidth = 2;
      this.deviceLabelRRA2Vl1.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA2Vl1.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelRRA2Vl1.IsEnabled = true;
      this.deviceLabelRRA2Vl1.Location = new System.Drawing.Point(415, 222);
      this.deviceLabelRRA2Vl1.Name = "deviceLabelRRA2Vl1";
      this.deviceLabelRRA2Vl1.ObjectID = -1;
      this.deviceLabelRRA2Vl1.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelRRA2Vl1.TabIndex = 318;
      this.deviceLabelRRA2Vl1.Text = "0.0";
      this.deviceLabelRRA2Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEnd2Text
      // 
      this.deviceLabelEnd2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Text.BackgroundImage")));
      this.deviceLabelEnd2Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd2Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd2Text.BorderWidth = 2;
      this.deviceLabelEnd2Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd2Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelEnd2Text.IsEnabled = true;
      this.deviceLabelEnd2Text.Location = new System.Drawing.Point(328, 276);
      this.deviceLabelEnd2Text.Name = "deviceLabelEnd2Text";
      this.deviceLabelEnd2Text.ObjectID = 335;
      this.deviceLabelEnd2Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelEnd2Text.TabIndex = 317;
      this.deviceLabelEnd2Text.Text = "Value @ End";
      this.deviceLabelEnd2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelStart2Text
      // 
      this.deviceLabelStart2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Text.BackgroundImage")));
      this.deviceLabelStart2Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart2Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart2Text.BorderWidth = 2;
      this.deviceLabelStart2Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart2Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelStart2Text.IsEnabled = true;
      this.deviceLabelStart2Text.Location = new System.Drawing.Point(328, 258);
      this.deviceLabelStart2Text.Name = "deviceLabelStart2Text";
      this.deviceLabelStart2Text.ObjectID = 334;
      this.deviceLabelStart2Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelStart2Text.TabIndex = 316;
      this.deviceLabelStart2Text.Text = "Value @ Start";
      this.deviceLabelStart2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelZero2Text
      // 
      this.deviceLabelZero2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Text.BackgroundImage")));
      this.deviceLabelZero2Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelZero2Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelZero2Text.BorderWidth = 2;
      this.deviceLabelZero2Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelZero2Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelZero2Text.IsEnabled = true;
      this.deviceLabelZero2Text.Location = new System.Drawing.Point(328, 240);
      this.deviceLabelZero2Text.Name = "deviceLabelZero2Text";
      this.deviceLabelZero2Text.ObjectID = 333;
      this.deviceLabelZero2Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelZero2Text.TabIndex = 315;
      this.deviceLabelZero2Text.Text = "Value @ Zero";
      this.deviceLabelZero2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelRRA2Text
      // 
      this.deviceLabelRRA2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Text.BackgroundImage")));
      this.deviceLabelRRA2Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA2Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA2Text.BorderWidth = 2;
      this.deviceLabelRRA2Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA2Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelRRA2Text.IsEnabled = true;
      this.deviceLabelRRA2Text.Location = new System.Drawing.Point(328, 222);
      this.deviceLabelRRA2Text.Name = "deviceLabelRRA2Text";
      this.deviceLabelRRA2Text.ObjectID = 331;
      this.deviceLabelRRA2Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelRRA2Text.TabIndex = 314;
      this.deviceLabelRRA2Text.Text = "Analysis RRA";
      this.deviceLabelRRA2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelMode2
      // 
      this.deviceLabelMode2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode2.BackgroundImage")));
      this.deviceLabelMode2.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelMode2.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelMode2.BorderWidth = 2;
      this.deviceLabelMode2.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelMode2.ForeColor = System.Drawing.Color.Aqua;
      this.deviceLabelMode2.IsEnabled = true;
      this.deviceLabelMode2.Location = new System.Drawing.Point(328, 187);
      this.deviceLabelMode2.Name = "deviceLabelMode2";
      this.deviceLabelMode2.ObjectID = -1;
      this.deviceLabelMode2.Size = new System.Drawing.Size(193, 18);
      this.deviceLabelMode2.TabIndex = 313;
      this.deviceLabelMode2.Text = "deviceLabel1";
      this.deviceLabelMode2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelMode1
      // 
      this.deviceLabelMode1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode1.BackgroundImage")));
      this.deviceLabelMode1.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelMode1.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelMode1.BorderWidth = 2;
      this.deviceLabelMode1.Context = Mibedor.Devices.DeviceContext.Hybrid;
      this.deviceLabelMode1.ForeColor = System.Drawing.Color.Aqua;
      this.deviceLabelMode1.IsEnabled = true;
      this.deviceLabelMode1.Location = new System.Drawing.Point(129, 187);
      this.deviceLabelMode1.Name = "deviceLabelMode1";
      this.deviceLabelMode1.ObjectID = -1;
      this.deviceLabelMode1.Size = new System.Drawing.Size(193, 18);
      this.deviceLabelMode1.TabIndex = 312;
      this.deviceLabelMode1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEnd1Tm
      // 
      this.deviceLabelEnd1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Tm.BackgroundImage")));
      this.deviceLabelEnd1Tm.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd1Tm.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd1Tm.BorderWidth = 2;
      this.deviceLabelEnd1Tm.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd1Tm.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelEnd1Tm.IsEnabled = true;
      this.deviceLabelEnd1Tm.Location = new System.Drawing.Point(278, 276);
      this.deviceLabelEnd1Tm.Name = "deviceLabelEnd1Tm";
      this.deviceLabelEnd1Tm.ObjectID = -1;
      this.deviceLabelEnd1Tm.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelEnd1Tm.TabIndex = 311;
      this.deviceLabelEnd1Tm.Text = "0:00";
      this.deviceLabelEnd1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEnd1Vl
      // 
      this.deviceLabelEnd1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Vl.BackgroundImage")));
      this.deviceLabelEnd1Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd1Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd1Vl.BorderWidth = 2;
      this.deviceLabelEnd1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd1Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelEnd1Vl.IsEnabled = true;
      this.deviceLabelEnd1Vl.Location = new System.Drawing.Point(216, 276);
      this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
      this.deviceLabelEnd1Vl.ObjectID = -1;
      this.deviceLabelEnd1Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelEnd1Vl.TabIndex = 310;
      this.deviceLabelEnd1Vl.Text = "0.0";
      this.deviceLabelEnd1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelStart1Tm
      // 
      this.deviceLabelStart1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Tm.BackgroundImage")));
      this.deviceLabelStart1Tm.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart1Tm.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart1Tm.BorderWidth = 2;
      this.deviceLabelStart1Tm.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart1Tm.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelStart1Tm.IsEnabled = true;
      this.deviceLabelStart1Tm.Location = new System.Drawing.Point(278, 258);
      this.deviceLabelStart1Tm.Name = "deviceLabelStart1Tm";
      this.deviceLabelStart1Tm.ObjectID = -1;
      this.deviceLabelStart1Tm.Size = new System.Drawing.Size(45, 18);
      this.deviceLabelStart1Tm.TabIndex = 309;
      this.deviceLabelStart1Tm.Text = "0:00";
      this.deviceLabelStart1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelStart1Vl
      // 
      this.deviceLabelStart1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Vl.BackgroundImage")));
      this.deviceLabelStart1Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart1Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart1Vl.BorderWidth = 2;
      this.deviceLabelStart1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart1Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelStart1Vl.IsEnabled = true;
      this.deviceLabelStart1Vl.Location = new System.Drawing.Point(216, 258);
      this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
      this.deviceLabelStart1Vl.ObjectID = -1;
      this.deviceLabelStart1Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelStart1Vl.TabIndex = 308;
      this.deviceLabelStart1Vl.Text = "0.0";
      this.deviceLabelStart1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelZero1Vl
      // 
      this.deviceLabelZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Vl.BackgroundImage")));
      this.deviceLabelZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelZero1Vl.BorderWidth = 2;
      this.deviceLabelZero1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelZero1Vl.IsEnabled = true;
      this.deviceLabelZero1Vl.Location = new System.Drawing.Point(216, 240);
      this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
      this.deviceLabelZero1Vl.ObjectID = -1;
      this.deviceLabelZero1Vl.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelZero1Vl.TabIndex = 307;
      this.deviceLabelZero1Vl.Text = "0.0";
      this.deviceLabelZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelRRA1Vl1
      // 
      this.deviceLabelRRA1Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl1.BackgroundImage")));
      this.deviceLabelRRA1Vl1.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA1Vl1.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA1Vl1.BorderWidth = 2;
      this.deviceLabelRRA1Vl1.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA1Vl1.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceLabelRRA1Vl1.IsEnabled = true;
      this.deviceLabelRRA1Vl1.Location = new System.Drawing.Point(216, 222);
      this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
      this.deviceLabelRRA1Vl1.ObjectID = -1;
      this.deviceLabelRRA1Vl1.Size = new System.Drawing.Size(62, 18);
      this.deviceLabelRRA1Vl1.TabIndex = 306;
      this.deviceLabelRRA1Vl1.Text = "0.0";
      this.deviceLabelRRA1Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // deviceLabelEnd1Text
      // 
      this.deviceLabelEnd1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Text.BackgroundImage")));
      this.deviceLabelEnd1Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelEnd1Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelEnd1Text.BorderWidth = 2;
      this.deviceLabelEnd1Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelEnd1Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelEnd1Text.IsEnabled = true;
      this.deviceLabelEnd1Text.Location = new System.Drawing.Point(129, 276);
      this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
      this.deviceLabelEnd1Text.ObjectID = 335;
      this.deviceLabelEnd1Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelEnd1Text.TabIndex = 305;
      this.deviceLabelEnd1Text.Text = "Value @ End";
      this.deviceLabelEnd1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelStart1Text
      // 
      this.deviceLabelStart1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Text.BackgroundImage")));
      this.deviceLabelStart1Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelStart1Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelStart1Text.BorderWidth = 2;
      this.deviceLabelStart1Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelStart1Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelStart1Text.IsEnabled = true;
      this.deviceLabelStart1Text.Location = new System.Drawing.Point(129, 258);
      this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
      this.deviceLabelStart1Text.ObjectID = 334;
      this.deviceLabelStart1Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelStart1Text.TabIndex = 304;
      this.deviceLabelStart1Text.Text = "Value @ Start";
      this.deviceLabelStart1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelZero1Text
      // 
      this.deviceLabelZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Text.BackgroundImage")));
      this.deviceLabelZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelZero1Text.BorderWidth = 2;
      this.deviceLabelZero1Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelZero1Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelZero1Text.IsEnabled = true;
      this.deviceLabelZero1Text.Location = new System.Drawing.Point(129, 240);
      this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
      this.deviceLabelZero1Text.ObjectID = 333;
      this.deviceLabelZero1Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelZero1Text.TabIndex = 303;
      this.deviceLabelZero1Text.Text = "Value @ Zero";
      this.deviceLabelZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceLabelRRA1Text
      // 
      this.deviceLabelRRA1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Text.BackgroundImage")));
      this.deviceLabelRRA1Text.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceLabelRRA1Text.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceLabelRRA1Text.BorderWidth = 2;
      this.deviceLabelRRA1Text.Context = Mibedor.Devices.DeviceContext.H2S;
      this.deviceLabelRRA1Text.ForeColor = System.Drawing.Color.White;
      this.deviceLabelRRA1Text.IsEnabled = true;
      this.deviceLabelRRA1Text.Location = new System.Drawing.Point(129, 222);
      this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
      this.deviceLabelRRA1Text.ObjectID = 331;
      this.deviceLabelRRA1Text.Size = new System.Drawing.Size(87, 18);
      this.deviceLabelRRA1Text.TabIndex = 302;
      this.deviceLabelRRA1Text.Text = "Analysis RRA";
      this.deviceLabelRRA1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // deviceGaugeRound1
      // 
      this.deviceGaugeRound1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.deviceGaugeRound1.ArcDirection = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
      this.deviceGaugeRound1.ArcEnd = 7F;
      this.deviceGaugeRound1.ArcStart = 7F;
      this.deviceGaugeRound1.AxisEnabled = true;
      this.deviceGaugeRound1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceGaugeRound1.AxisMajorTickLength = ((short)(10));
      this.deviceGaugeRound1.AxisMajorTicks = ((short)(6));
      this.deviceGaugeRound1.AxisMaximum = 1300F;
      this.deviceGaugeRound1.AxisMinimum = 700F;
      this.deviceGaugeRound1.AxisMinorTickLength = ((short)(5));
      this.deviceGaugeRound1.AxisMinorTicks = ((short)(10));
      this.deviceGaugeRound1.AxisName = "mV";
      this.deviceGaugeRound1.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
      this.deviceGaugeRound1.AxisTextEnable = true;
      this.deviceGaugeRound1.AxisTickColor = System.Drawing.Color.Yellow;
      this.deviceGaugeRound1.AxisTickOffset = ((short)(0));
      this.deviceGaugeRound1.AxisTickTextOffset = ((short)(18));
      this.deviceGaugeRound1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound1.BackgroundImage")));
      this.deviceGaugeRound1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.deviceGaugeRound1.BorderColorInside = System.Drawing.Color.DimGray;
      this.deviceGaugeRound1.BorderColorOutside = System.Drawing.Color.Silver;
      this.deviceGaugeRound1.BorderWidth = 3;
      this.deviceGaugeRound1.CenterOffset = ((short)(-15));
      this.deviceGaugeRound1.ColorCenter = System.Drawing.Color.CadetBlue;
      this.deviceGaugeRound1.ColorSurround = System.Drawing.Color.Navy;
      this.deviceGaugeRound1.Cursor = System.Windows.Forms.Cursors.Default;
      this.deviceGaugeRound1.DrawingStyle = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.Style.UpperHalf;
      this.deviceGaugeRound1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.deviceGaugeRound1.ForeColor = System.Drawing.Color.LawnGreen;
      this.deviceGaugeRound1.IsEnabled = true;
      this.deviceGaugeRound1.Location = new System.Drawing.Point(129, 97);
      this.deviceGaugeRound1.Name = "deviceGaugeRound1";
      this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
      this.deviceGaugeRound1.NeedleLength = ((short)(90));
      this.deviceGaugeRound1.NeedleStroke = true;
      this.deviceGaugeRound1.ShowDigits = true;
      this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 89);
      this.deviceGaugeRound1.TabIndex = 301;
      this.deviceGaugeRound1.Text = "Detector";
      this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
      this.deviceGaugeRound1.Value = 900F;
      // 
      // GCS_Enuciator
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.deviceLabelHtTmout);
      this.Controls.Add(this.deviceLabelBPTmout);
      this.Controls.Add(this.devicePictureBoxHtEnabled);
      this.Controls.Add(this.devicePictureBoxBPEnabled);
      this.Controls.Add(this.deviceLabelBPText);
      this.Controls.Add(this.deviceLabelHTText);
      this.Controls.Add(this.deviceLabelEstDays);
      this.Controls.Add(this.deviceLabelTapeRemaining);
      this.Controls.Add(this.deviceLabelTapeUsed);
      this.Controls.Add(this.deviceLabel10);
      this.Controls.Add(this.deviceLabel8);
      this.Controls.Add(this.deviceLabel6);
      this.Controls.Add(this.deviceLabelLongZero2Vl);
      this.Controls.Add(this.deviceLabelLongZero2Text);
      this.Controls.Add(this.deviceLabelLongZero1Vl);
      this.Controls.Add(this.deviceLabelLongZero1Text);
      this.Controls.Add(this.deviceLabelRRA2Vl2);
      this.Controls.Add(this.deviceLabelRRA1Vl2);
      this.Controls.Add(this.deviceGaugeRound2);
      this.Controls.Add(this.deviceLabelEnd2Tm);
      this.Controls.Add(this.deviceLabelStart2Tm);
      this.Controls.Add(this.deviceLabelEnd2Vl);
      this.Controls.Add(this.deviceLabelStart2Vl);
      this.Controls.Add(this.deviceLabelZero2Vl);
      this.Controls.Add(this.deviceLabelRRA2Vl1);
      this.Controls.Add(this.deviceLabelEnd2Text);
      this.Controls.Add(this.deviceLabelStart2Text);
      this.Controls.Add(this.deviceLabelZero2Text);
      this.Controls.Add(this.deviceLabelRRA2Text);
      this.Controls.Add(this.deviceLabelMode2);
      this.Controls.Add(this.deviceLabelMode1);
      this.Controls.Add(this.deviceLabelEnd1Tm);
      this.Controls.Add(this.deviceLabelEnd1Vl);
      this.Controls.Add(this.deviceLabelStart1Tm);
      this.Controls.Add(this.deviceLabelStart1Vl);
      this.Controls.Add(this.deviceLabelZero1Vl);
      this.Controls.Add(this.deviceLabelRRA1Vl1);
      this.Controls.Add(this.deviceLabelEnd1Text);
      this.Controls.Add(this.deviceLabelStart1Text);
      this.Controls.Add(this.deviceLabelZero1Text);
      this.Controls.Add(this.deviceLabelRRA1Text);
      this.Controls.Add(this.deviceGaugeRound1);
      this.Controls.Add(this.deviceTimer32);
      this.Controls.Add(this.deviceTimer31);
      this.Controls.Add(this.deviceTimer30);
      this.Controls.Add(this.deviceTimer29);
      this.Controls.Add(this.deviceTimer28);
      this.Controls.Add(this.deviceTimer27);
      this.Controls.Add(this.deviceTimer26);
      this.Controls.Add(this.deviceTimer25);
      this.Controls.Add(this.deviceTimer24);
      this.Controls.Add(this.deviceTimer23);
      this.Controls.Add(this.deviceTimer22);
      this.Controls.Add(this.deviceTimer21);
      this.Controls.Add(this.deviceTimer20);
      this.Controls.Add(this.deviceTimer19);
      this.Controls.Add(this.deviceTimer18);
      this.Controls.Add(this.deviceTimer17);
      this.Controls.Add(this.deviceTimer16);
      this.Controls.Add(this.deviceTimer15);
      this.Controls.Add(this.deviceTimer14);
      this.Controls.Add(this.deviceTimer13);
      this.Controls.Add(this.deviceTimer12);
      this.Controls.Add(this.deviceTimer11);
      this.Controls.Add(this.deviceTimer10);
      this.Controls.Add(this.deviceTimer9);
      this.Controls.Add(this.deviceTimer8);
      this.Controls.Add(this.deviceTimer7);
      this.Controls.Add(this.deviceTimer6);
      this.Controls.Add(this.deviceTimer5);
      this.Controls.Add(this.deviceTimer4);
      this.Controls.Add(this.deviceTimer3);
      this.Controls.Add(this.deviceTimer2);
      this.Controls.Add(this.deviceTimer1);
      this.Controls.Add(this.deviceAlarmLamp32);
      this.Controls.Add(this.deviceAlarmLamp31);
      this.Controls.Add(this.deviceAlarmLamp30);
      this.Controls.Add(this.deviceAlarmLamp29);
      this.Controls.Add(this.deviceAlarmLamp28);
      this.Controls.Add(this.deviceAlarmLamp27);
      this.Controls.Add(this.deviceAlarmLamp26);
      this.Controls.Add(this.deviceAlarmLamp25);
      this.Controls.Add(this.deviceAlarmLamp24);
      this.Controls.Add(this.deviceAlarmLamp23);
      this.Controls.Add(this.deviceAlarmLamp22);
      this.Controls.Add(this.deviceAlarmLamp21);
      this.Controls.Add(this.deviceAlarmLamp20);
      this.Controls.Add(this.deviceAlarmLamp19);
      this.Controls.Add(this.deviceAlarmLamp18);
      this.Controls.Add(this.deviceAlarmLamp17);
      this.Controls.Add(this.deviceAlarmLamp16);
      this.Controls.Add(this.deviceAlarmLamp15);
      this.Controls.Add(this.deviceAlarmLamp14);
      this.Controls.Add(this.deviceAlarmLamp13);
      this.Controls.Add(this.deviceAlarmLamp12);
      this.Controls.Add(this.deviceAlarmLamp11);
      this.Controls.Add(this.deviceAlarmLamp10);
      this.Controls.Add(this.deviceAlarmLamp9);
      this.Controls.Add(this.deviceAlarmLamp8);
      this.Controls.Add(this.deviceAlarmLamp7);
      this.Controls.Add(this.deviceAlarmLamp6);
      this.Controls.Add(this.deviceAlarmLamp5);
      this.Controls.Add(this.deviceAlarmLamp4);
      this.Controls.Add(this.deviceAlarmLamp3);
      this.Controls.Add(this.deviceAlarmLamp2);
      this.Controls.Add(this.deviceAlarmLamp1);
      this.Name = "GCS_Enuciator";
      this.Size = new System.Drawing.Size(703, 566);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Container passed to each sub-control's constructor in InitializeComponent.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Timer n and lamp n sit at list index n - 1 after _capture.
    /// </summary>
    private DeviceTimer deviceTimer32;
    private DeviceTimer deviceTimer31;
    private DeviceTimer deviceTimer30;
    private DeviceTimer deviceTimer29;
    private DeviceTimer deviceTimer28;
    private DeviceTimer deviceTimer27;
    private DeviceTimer deviceTimer26;
    private DeviceTimer deviceTimer25;
    private DeviceTimer deviceTimer24;
    private DeviceTimer deviceTimer23;
    private DeviceTimer deviceTimer22;
    private DeviceTimer deviceTimer21;
    private DeviceTimer deviceTimer20;
    private DeviceTimer deviceTimer19;
    private DeviceTimer deviceTimer18;
    private DeviceTimer deviceTimer17;
    private DeviceTimer deviceTimer16;
    private DeviceTimer deviceTimer15;
    private DeviceTimer deviceTimer14;
    private DeviceTimer deviceTimer13;
    private DeviceTimer deviceTimer12;
    private DeviceTimer deviceTimer11;
    private DeviceTimer deviceTimer10;
    private DeviceTimer deviceTimer9;
    private DeviceTimer deviceTimer8;
    private DeviceTimer deviceTimer7;
    private DeviceTimer deviceTimer6;
    private DeviceTimer deviceTimer5;
    private DeviceTimer deviceTimer4;
    private DeviceTimer deviceTimer3;
    private DeviceTimer deviceTimer2;
    private DeviceTimer deviceTimer1;
    private DeviceAlarmLamp deviceAlarmLamp32;
    private DeviceAlarmLamp deviceAlarmLamp31;
    private DeviceAlarmLamp deviceAlarmLamp30;
    private DeviceAlarmLamp deviceAlarmLamp29;
    private DeviceAlarmLamp deviceAlarmLamp28;
    private DeviceAlarmLamp deviceAlarmLamp27;
    private DeviceAlarmLamp deviceAlarmLamp26;
    private DeviceAlarmLamp deviceAlarmLamp25;
    private DeviceAlarmLamp deviceAlarmLamp24;
    private DeviceAlarmLamp deviceAlarmLamp23;
    private DeviceAlarmLamp deviceAlarmLamp22;
    private DeviceAlarmLamp deviceAlarmLamp21;
    private DeviceAlarmLamp deviceAlarmLamp20;
    private DeviceAlarmLamp deviceAlarmLamp19;
    private DeviceAlarmLamp deviceAlarmLamp18;
    private DeviceAlarmLamp deviceAlarmLamp17;
    private DeviceAlarmLamp deviceAlarmLamp16;
    private DeviceAlarmLamp deviceAlarmLamp15;
    private DeviceAlarmLamp deviceAlarmLamp14;
    private DeviceAlarmLamp deviceAlarmLamp13;
    private DeviceAlarmLamp deviceAlarmLamp12;
    private DeviceAlarmLamp deviceAlarmLamp11;
    private DeviceAlarmLamp deviceAlarmLamp10;
    private DeviceAlarmLamp deviceAlarmLamp9;
    private DeviceAlarmLamp deviceAlarmLamp8;
    private DeviceAlarmLamp deviceAlarmLamp7;
    private DeviceAlarmLamp deviceAlarmLamp6;
    private DeviceAlarmLamp deviceAlarmLamp5;
    private DeviceAlarmLamp deviceAlarmLamp4;
    private DeviceAlarmLamp deviceAlarmLamp3;
    private DeviceAlarmLamp deviceAlarmLamp2;
    private DeviceAlarmLamp deviceAlarmLamp1;
    /// <summary>
    /// Bypass and halt timeout labels, indicators and event-text labels, updated on every data
    /// snapshot.
    /// </summary>
    private DeviceLabel deviceLabelHtTmout;
    private DeviceLabel deviceLabelBPTmout;
    private DevicePictureBox devicePictureBoxHtEnabled;
    private DevicePictureBox devicePictureBoxBPEnabled;
    private DeviceLabel deviceLabelBPText;
    private DeviceLabel deviceLabelHTText;
    private DeviceLabel deviceLabelEstDays;
    private DeviceLabel deviceLabelTapeRemaining;
    private DeviceLabel deviceLabelTapeUsed;
    private DeviceLabel deviceLabel10;
    private DeviceLabel deviceLabel8;
    private DeviceLabel deviceLabel6;
    private DeviceLabel deviceLabelLongZero2Vl;
    private DeviceLabel deviceLabelLongZero2Text;
    private DeviceLabel deviceLabelLongZero1Vl;
    private DeviceLabel deviceLabelLongZero1Text;
    private DeviceLabel deviceLabelRRA2Vl2;
    private DeviceLabel deviceLabelRRA1Vl2;
    /// <summary>
    /// Gauge for channel slot 1, rebound by _assignGauge when a second H2S input exists.
    /// </summary>
    private DeviceGaugeRound deviceGaugeRound2;
    private DeviceLabel deviceLabelEnd2Tm;
    private DeviceLabel deviceLabelStart2Tm;
    private DeviceLabel deviceLabelEnd2Vl;
    private DeviceLabel deviceLabelStart2Vl;
    private DeviceLabel deviceLabelZero2Vl;
    private DeviceLabel deviceLabelRRA2Vl1;
    private DeviceLabel deviceLabelEnd2Text;
    private DeviceLabel deviceLabelStart2Text;
    private DeviceLabel deviceLabelZero2Text;
    private DeviceLabel deviceLabelRRA2Text;
    private DeviceLabel deviceLabelMode2;
    private DeviceLabel deviceLabelMode1;
    private DeviceLabel deviceLabelEnd1Tm;
    private DeviceLabel deviceLabelEnd1Vl;
    private DeviceLabel deviceLabelStart1Tm;
    private DeviceLabel deviceLabelStart1Vl;
    private DeviceLabel deviceLabelZero1Vl;
    private DeviceLabel deviceLabelRRA1Vl1;
    private DeviceLabel deviceLabelEnd1Text;
    private DeviceLabel deviceLabelStart1Text;
    private DeviceLabel deviceLabelZero1Text;
    private DeviceLabel deviceLabelRRA1Text;
    /// <summary>
    /// Gauge for channel slot 0, rebound by _assignGauge when a first H2S input exists.
    /// </summary>
    private DeviceGaugeRound deviceGaugeRound1;
    #endregion
  }
}
