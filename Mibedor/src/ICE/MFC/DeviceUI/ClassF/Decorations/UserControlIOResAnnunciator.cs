/*
 * Draws a live status panel for a device application: clock, board temperature, bypass and halt
 * LEDs with timers, one display per discrete input and output, and one alarm lamp with a timer per
 * alarm setup. OnLoad creates the LED and timer controls. OnContentChanged strips everything but
 * the clock and temperature, re-adds those LEDs and timers, lays out the per-channel controls from
 * the application's setup sections and snapshots every DeviceControl child into allControls. The
 * children are not left to paint themselves: _updateSurface draws their background images once
 * into a bitmap and hides them, and OnPaint copies that bitmap into a double buffer and has each
 * enabled control paint its current state on top. OnReceiveAnalysisCoreDataUpdate pushes each
 * result sample into the controls by list index. Mouse clicks and the discrete-output menu act on
 * the control under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Mibedor.Devices;

using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.Services;


namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal partial class UserControlIOResAnnunciator : UserControl
    {
        #region Access Database
        /// <summary>
        /// Filled in channel order by OnContentChanged; entry i is refreshed from
        /// iRes.DiscreteIns[i], so each result must carry at least as many inputs as this list
        /// holds (likewise for outputs).
        /// </summary>
        private List<DeviceDiscreteDisplay> dbDiscreteIns = new List<DeviceDiscreteDisplay>();
        private List<DeviceDiscreteDisplay> dbDiscreteOuts = new List<DeviceDiscreteDisplay>();
        /// <summary>
        /// bAlms and bTmrs are filled in step, one timer per lamp, and both are read with the same
        /// alarm index.
        /// </summary>
        private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
        private List<DeviceTimer> bTmrs = new List<DeviceTimer>();
        #endregion
        #region Validation Editors
        private DevicePictureBox devicePictureBoxBypass;
        private DeviceTimer deviceTimerBypass;
        private DevicePictureBox devicePictureBoxHalt;
        private DeviceTimer deviceTimerHalt;
        #endregion

        #region Variables

        /// <summary>
        /// Starts true, so data updates are ignored until OnResize sees a client area at least 10
        /// by 10 pixels.
        /// </summary>
        private bool minimized = true;
        /// <summary>
        /// Double buffer sized to the client area by OnResize; while null, painting falls back to
        /// the base class.
        /// </summary>
        private BufferedGraphics grafx;
        /// <summary>
        /// Holds the static background images of all device controls, redrawn by _updateSurface.
        /// </summary>
        private Bitmap surface = null;
        /// <summary>
        /// Snapshot taken at the end of OnContentChanged; its order decides which control wins a
        /// click.
        /// </summary>
        private DeviceControl[] allControls;
        private IDeviceApplication iApp;


        #endregion

        #region Construction/Destruction
        public UserControlIOResAnnunciator()
        {
            InitializeComponent();
        }

        #endregion


        #region Events & Methods
        /// <summary>
        /// The LEDs and timers built here are only added to Controls by OnContentChanged. With the
        /// designer clock height of 28, y is 32: the bypass LED sits at x 5, its timer at 45 (5 +
        /// 45 - 5) and 11 pixels lower, the halt LED at 103 and its timer at 143.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int y = deviceClock1.Height + 4;
            int x = 5;

            devicePictureBoxBypass = _createLEDDisplay("devicePictureBoxBypass", "Bypass", x, y);
            devicePictureBoxBypass.Initialize(null);
            devicePictureBoxBypass.IsEnabled = true;
            x += devicePictureBoxBypass.Width - 5;
            deviceTimerBypass = _createTimer("bypassTimer", "Timer#10", x, y+11);
            deviceTimerBypass.Initialize(null);
            deviceTimerBypass.IsEnabled = true;
            x += deviceTimerBypass.Width;
            devicePictureBoxHalt = _createLEDDisplay("devicePictureBoxHalt", "Halt", x, y);
            devicePictureBoxHalt.Initialize(null);
            devicePictureBoxHalt.IsEnabled = true;
            x += devicePictureBoxHalt.Width -5;
            deviceTimerHalt = _createTimer("haltTimer", "Timer#11", x, y + 11);
            deviceTimerHalt.Initialize(null);
            deviceTimerHalt.IsEnabled = true;


            deviceClock1.IsTimeCorrected = true;
        }
        /// <summary>
        /// Only stores the application; no controls are created until OnContentChanged.
        /// </summary>
        public void OnContentLoad(IDeviceApplication pIApp)
        {
            iApp = pIApp;
        }
        public void OnContentChanged(IDeviceApplication pIApp)
        {
            int x, y, colIndex;
            iApp = pIApp;

            deviceClock1.Initialize(null);
            deviceBoardTemperature1.Initialize(null);

            // Clears the previous layout, including the LEDs and timers, which are re-added just
            // below. The i-- re-checks the control that shifted into the removed slot.
            for (int i = 0; i < Controls.Count; i++)
                if ((Controls[i] is DeviceBoardTemperature) == false && (Controls[i] is DeviceClock) == false)
                {
                    Controls.RemoveAt(i);
                    i--;
                }

            Controls.Add(devicePictureBoxBypass);
            Controls.Add(devicePictureBoxHalt);
            Controls.Add(deviceTimerBypass);
            Controls.Add(deviceTimerHalt);

            // Inputs fill columns of 15, starting 4 pixels below the temperature display. With the
            // designer height of 58 and displays of 90x31, rows step by 32 from y 62. Input 15
            // lands at (2, 510), and input 16 starts a new column at (93, 62).
            x = 2;
            y = deviceBoardTemperature1.Height + 4;
            colIndex = 0;
            dbDiscreteIns.Clear();
            IDiscreteIns dIns = iApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            for (int i = 0; i < dIns.DiscreteInputs.Count; i++)
            {
                DeviceDiscreteDisplay dLbl = _createDiscreteDisplay(string.Format("discreteInput{0}", i + 1), string.Format("Discrete In#{0}", i + 1), x, y);
                dLbl.Initialize(dIns.DiscreteInputs[i]);
                dbDiscreteIns.Add(dLbl);
                y += dLbl.Height + 1;
                if (++colIndex >= 15)
                {
                    colIndex = 0;
                    x += dLbl.Width + 1;
                    y = deviceBoardTemperature1.Height + 4;
                }
                Controls.Add(dLbl);
            }
            dbDiscreteOuts.Clear();
            IDiscreteOuts dOuts = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

            // Outputs start one column to the right of the last input column and wrap after 15,
            // the same way as the inputs.
            if (dbDiscreteIns.Count > 0)
                x += dbDiscreteIns[dbDiscreteIns.Count - 1].Width + 1;

            y = deviceBoardTemperature1.Height + 4;
            var x_ = deviceBoardTemperature1.Location.X + deviceBoardTemperature1.Width + 4;
            colIndex = 0;
            for (int i = 0; i < dOuts.DiscreteOutputs.Count; i++)
            {
                IAcanthaIOChannelCfg ch = dOuts.DiscreteOutputs[i] as IAcanthaIOChannelCfg;
                DeviceDiscreteDisplay dLbl = _createDiscreteDisplay(string.Format("discreteOutput{0}", i + 1), string.Format("Discrete Out#{0}", i + 1), x, y);
                dLbl.Initialize(dOuts.DiscreteOutputs[i], i);
                // The menu strip is shared by every output display; the chosen item is resolved
                // back to a display in _extractForDOControl.
                dLbl.ContextMenuStrip = contextMenuStripDOControl;
                dLbl.Tag = dOuts.DiscreteOutputs[i];

                dbDiscreteOuts.Add(dLbl);
                Controls.Add(dLbl);

                y += dLbl.Height + 1;
                if (++colIndex >= 15)
                {
                    colIndex = 0;
                    x += dLbl.Width + 1;
                    y = deviceBoardTemperature1.Height + 4;
                }
            }




            #region Alarms

            bAlms.Clear();
            bTmrs.Clear();
            IAlarms alarms = iApp[SectionCode.Setup_Alarms] as IAlarms;


            // Alarms take one further column, one display width to the right, measured from the
            // outputs or, when there are none, from the inputs. They stack 18 pixels apart with no
            // wrap, each timer placed one pixel right of its 58-pixel lamp.
            y = deviceBoardTemperature1.Height + 4;
            if (dbDiscreteOuts.Count > 0)
                x += dbDiscreteOuts[0].Width + 1;
            else if (dbDiscreteIns.Count > 0)
                x += dbDiscreteIns[0].Width + 1;

            for (int i = 0; i < alarms.AlarmSetups.Count; i++)
            {
                DeviceAlarmLamp alm = _createAlarmLamp(string.Format("alarmLamp{0}", i + 1), string.Format("Alarm #{0}", i + 1), x, y);
                alm.Initialize(alarms.AlarmSetups[i]);
                bAlms.Add(alm);

               
                Controls.Add(alm);

                DeviceTimer t = _createTimer(string.Format("alarmTimer{0}", i + 1), string.Format("Timer #{0}", i + 1), alm.Width + x + 1, y);
                t.Initialize(null);
                t.IsEnabled = true;
                bTmrs.Add(t);

                Controls.Add(t);

                y += alm.Height;
            }

            // Every DeviceControl child is captured, including the LEDs and timers added above, so
            // each is covered by the surface drawing, painting and hit-testing.
            List<DeviceControl> ctrls = new List<DeviceControl>();

            foreach (Control c in Controls)
                if (c is DeviceControl)
                    ctrls.Add(c as DeviceControl);

            allControls = ctrls.ToArray();

            _updateSurface();

            #endregion

        }

        /// <summary>
        /// Dropped while minimized. Otherwise each control takes the value at its list index, and
        /// Invalidate makes OnPaint show the new state.
        /// </summary>
        public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsF iRes)
        {
            if (!minimized)
            { 
                deviceClock1.RefreshOutput(iRes.Timestamp);
                deviceBoardTemperature1.RefreshOutput(iRes.BoardTemp);

                devicePictureBoxBypass.SetFieldValue(iRes.Bypass);
                deviceTimerBypass.RefreshOutput(iRes.BypassTimeout);
                devicePictureBoxHalt.SetFieldValue(iRes.Halt);
                deviceTimerHalt.RefreshOutput(iRes.HaltTimeout);

                for (int i = 0; i < dbDiscreteIns.Count; i++)
                    dbDiscreteIns[i].RefreshOutput( iRes.DiscreteIns[i]);

                for (int i = 0; i < dbDiscreteOuts.Count; i++)
                    dbDiscreteOuts[i].RefreshOutput( iRes.DiscreteOuts[i]);

                for (int i = 0; i < bAlms.Count; i++)
                {
                    bAlms[i].RefreshOutput(iRes.Alarms[i].State, iRes.Alarms[i].Latched);
                    bTmrs[i].RefreshOutput(iRes.Alarms[i].Timeout);
                }
                Invalidate();
            }
        }
        #region Methods

        /// <summary>
        /// Does nothing until both allControls (from OnContentChanged) and surface (from OnResize)
        /// exist; both callers run it, so the panel is drawn whichever happens last. Every control
        /// is hidden, not just enabled ones, so from here on only OnPaint draws them and only
        /// OnMouseDown receives their clicks.
        /// </summary>
        private void _updateSurface()
        {
            if (allControls != null)
            {
                if (surface != null)
                {
                    using (Graphics gx = Graphics.FromImage(surface))
                    {

                        gx.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

                        for (int i = 0; i < allControls.Length; i++)
                        {
                            if (allControls[i].IsEnabled && allControls[i].BackgroundImage != null)
                                gx.DrawImageUnscaled(allControls[i].BackgroundImage, allControls[i].Bounds);
                            allControls[i].Visible = false;

                        }
                    }

                Invalidate();
                }
            }
        }
        #endregion

        #region Mouse Events
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The first control in allControls whose bounds hold the point gets the click with the
            // application's context, so iApp must already be set.
            for (int i = 0; allControls != null && i < allControls.Length; i++)
                if (allControls[i].Bounds.Contains(e.Location))
                {
                    allControls[i].DoMouseDown(e, true, iApp.Context);
                    return;
                }
        }
        #endregion

        #region Resize/Drawing
        /// <summary>
        /// A client area under 10 pixels in either direction only marks the panel as minimized and
        /// keeps the old buffers. Otherwise the buffer and bitmap are rebuilt at the new size, and
        /// MaximumBuffer is raised to that size before Allocate.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            Rectangle rectBounds = this.ClientRectangle;

            minimized = (rectBounds.Width < 10 || rectBounds.Height < 10);
            if (!minimized)
            {
                if (grafx != null)
                    grafx.Dispose();

                grafx = null;

                if (surface != null)
                    surface.Dispose();

                surface = null;

                BufferedGraphicsContext bctx = BufferedGraphicsManager.Current;
                bctx.MaximumBuffer = rectBounds.Size;
                grafx = bctx.Allocate(this.CreateGraphics(), rectBounds);

                grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

                surface = new Bitmap(rectBounds.Width, rectBounds.Height);

                _updateSurface();
            }
        }
        /// <summary>
        /// With a buffer present the background erase is skipped, because OnPaint covers the whole
        /// client area with the surface bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (grafx == null)
                base.OnPaintBackground(e);
        }
        /// <summary>
        /// The static bitmap goes down first and each enabled control paints its live state over
        /// it. Render writes to the Graphics the buffer was allocated with in OnResize, not to
        /// e.Graphics.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (DesignMode || grafx == null)
                base.OnPaint(e);
            else
            { 
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();

                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

                for (int i = 0; allControls != null && i < allControls.Length; i++)
                    if (allControls[i].IsEnabled)
                        allControls[i].Paint(grafx.Graphics);

                grafx.Render();
            }
        }

        #endregion

        
        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _extractForDOControl(sender, edbDOControlMode.Auto);
        }

        private void offToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _extractForDOControl(sender, edbDOControlMode.Off);
        }

        private void onToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _extractForDOControl(sender, edbDOControlMode.On);
        }

        /// <summary>
        /// The menu strip's Tag must hold the DeviceDiscreteDisplay the menu was opened on;
        /// otherwise no override is sent and false is returned.
        /// </summary>
        private bool _extractForDOControl(object sender, edbDOControlMode mode)
        {
            DeviceDiscreteDisplay display = null;
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item != null)
            {

                ToolStrip ownerItem = item.Owner;
                if (ownerItem != null)
                {
                    display = ownerItem.Tag as DeviceDiscreteDisplay;
                    if (display != null)
                    {
                        iApp.OverrideDiscreteOutput((uint)display.SectionIndex, mode);
                    }
                }
            }

            return display != null;

        }


        #endregion

        #region Private Methods
        /// <summary>
        /// The 90x31 size set here is the cell size used by the input, output and alarm column
        /// layout in OnContentChanged.
        /// </summary>
        private DeviceDiscreteDisplay _createDiscreteDisplay(string name, string text, int x, int y)
        {
            DeviceDiscreteDisplay dLbl = new DeviceDiscreteDisplay(components);

            dLbl.AIOValue = 0F;
            dLbl.BorderColorInside = Color.DarkGray;
            dLbl.BorderColorOutside = Color.Silver;
            dLbl.BorderWidth = 2;
            dLbl.DIOValue = true;
            dLbl.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Bold, GraphicsUnit.Point,  0);
            dLbl.BackColor = this.BackColor;
            dLbl.ForeColor = Color.LawnGreen;
            dLbl.IsEnabled = true;
            dLbl.Location = new Point(x, y);
            dLbl.Name = name;
            dLbl.Size = new Size(90, 31);
            dLbl.TabIndex = 188;
            dLbl.Text = text;
            dLbl.ValueFont = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);

            return dLbl;

        }
        /// <summary>
        /// Shows OffImage or OnImage as the bypass and halt values arrive through SetFieldValue.
        /// </summary>
        private DevicePictureBox _createLEDDisplay(string name, string text , int x, int y)
        {
            DevicePictureBox dLbl = new DevicePictureBox(components);

            dLbl.BorderColorInside = Color.Empty;
            dLbl.BorderColorOutside = Color.Empty;
            dLbl.BorderWidth = 0;
            dLbl.Context = DeviceContext.Hybrid;
            dLbl.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);

            dLbl.BackColor = this.BackColor;
            dLbl.ForeColor = Color.White;
            dLbl.IsEnabled = true;
            dLbl.Location = new Point(x, y);
            dLbl.Name = name;
            dLbl.ObjectID = -1;
            dLbl.OffImage = Resources.BlackLed;
            dLbl.OnImage = Resources.RedLed;
            dLbl.Size = new Size(45, 25);
            dLbl.TabIndex = 220;
            dLbl.Text = text;
            dLbl.TextAlign = ContentAlignment.TopCenter;

            return dLbl;

        }
        /// <summary>
        /// The 18-pixel height is the vertical step between alarm rows.
        /// </summary>
        private DeviceAlarmLamp _createAlarmLamp(string name, string text, int x, int y)
        {
            DeviceAlarmLamp dLbl = new DeviceAlarmLamp(components);

            dLbl.ActiveBackGroundColor = Color.Red;
            dLbl.ActiveForeGroundColor = Color.White;
            dLbl.BackColor = Color.DimGray;

            dLbl.BorderColorInside = Color.DarkGray;
            dLbl.BorderColorOutside = Color.DarkGray;
            dLbl.BorderWidth = 2;
            dLbl.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);

            dLbl.BackColor = this.BackColor;
            dLbl.ForeColor = Color.Silver;
            dLbl.IsEnabled = true;
            dLbl.Location = new Point(x, y);
            dLbl.Name = name;
            dLbl.Size = new Size(58, 18);
            dLbl.TabIndex = 173;
            dLbl.Text = text;
            dLbl.Value = false;

            return dLbl;

        }

        /// <summary>
        /// Shared by the bypass, halt and alarm timers, with a 58x18 size like the alarm lamps.
        /// </summary>
        private DeviceTimer _createTimer(string name, string text, int x, int y)
        {
            DeviceTimer dLbl = new DeviceTimer(components);

            dLbl.BorderColorInside = Color.Empty;
            dLbl.BorderColorOutside = Color.Empty;
            dLbl.BorderWidth = 0;

            dLbl.BackColor = this.BackColor;
            dLbl.ForeColor = Color.Yellow;
            dLbl.IsEnabled = true;
            dLbl.Location = new Point(x, y);
            dLbl.Name = name;
            dLbl.Size = new Size(58, 18);
            dLbl.TabIndex = 235;
            dLbl.Text = text;


            return dLbl;

        }

        #endregion





    }

}
