/*
 * A WinForms panel that shows ten analysis slots, a sequence display and a row of command buttons,
 * and draws all of them itself. The designer-created child controls are hidden. Their background
 * images are baked into one bitmap surface whenever the control is resized or its content changes.
 * Each paint copies that surface into a double buffer, lets the enabled controls draw over it and
 * adds lockout markers. OnContentChanged binds analyses to slots, result updates refresh values
 * and lockouts, and presses are routed by hit-testing the child bounds. Presses need iApp, which
 * only OnContentLoad or OnContentChanged sets.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
	internal class UserControlSeq : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Off-screen buffer, reallocated on every resize that is not minimized. While it is null,
		/// OnPaint and OnPaintBackground fall back to the base behaviour.
		/// </summary>
		private BufferedGraphics grafx;

		/// <summary>
		/// Every DeviceControl child, in Controls order, fixed once in the constructor. This order
		/// decides which control wins a press on overlapping bounds.
		/// </summary>
		private DeviceControl[] allControls;

		/// <summary>
		/// Stays null until a non-null application reaches OnContentLoad or OnContentChanged. The
		/// abort paths, DoMouseDown and _sendCommand all read it.
		/// </summary>
		private IDeviceApplication iApp;
		
		private DeviceButton deviceButtonUnhalt;

		private DeviceButton deviceButtonHalt;
		private DeviceButton deviceButtonClearLatches;
		private DeviceButton deviceButtonAbort1;
		private DeviceButton deviceButtonResetSequence;
		private DeviceButton deviceButtonRunSequence;
		private DeviceButtonAnalysis deviceButtonAnalysis10;
		private DeviceButtonAnalysis deviceButtonAnalysis9;
		private DeviceButtonAnalysis deviceButtonAnalysis8;
		private DeviceButtonAnalysis deviceButtonAnalysis7;
		private DeviceButtonAnalysis deviceButtonAnalysis6;
		private DeviceButtonAnalysis deviceButtonAnalysis5;
		private DeviceButtonAnalysis deviceButtonAnalysis4;
		private DeviceButtonAnalysis deviceButtonAnalysis3;
		private DeviceButtonAnalysis deviceButtonAnalysis2;
		private DeviceButtonAnalysis deviceButtonAnalysis1;
		/// <summary>
		/// Slot-ordered view of the ten analysis buttons, so index i matches analysis i in the
		/// setup array and bit i of the lockout word.
		/// </summary>
		private DeviceButtonAnalysis[] dbAnalysis = new DeviceButtonAnalysis[10];
		private DeviceControlAnalysisSequence deviceControlAnalysisSequence1;

		private DeviceButton deviceButtonAbort2;

		bool minimized = true;

		/// <summary>
		/// Client-sized bitmap that holds the baked backgrounds. It is null until the first resize
		/// that is not minimized.
		/// </summary>
		Bitmap surface = null;
		/// <summary>
		/// Scaled once in the constructor and reused for every lockout marker.
		/// </summary>
		Bitmap bmpLockout = null;

        private DeviceButton deviceButtonLongTapeRun;

		///	<summary>
		///	Required designer variable.
		///	</summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// InitializeComponent has to run first, because the buttons and Controls read below are
		/// created there.
		/// </summary>
		public UserControlSeq() {
			InitializeComponent();

			dbAnalysis[0] = this.deviceButtonAnalysis1;
			dbAnalysis[1] = this.deviceButtonAnalysis2;
			dbAnalysis[2] = this.deviceButtonAnalysis3;
			dbAnalysis[3] = this.deviceButtonAnalysis4;
			dbAnalysis[4] = this.deviceButtonAnalysis5;
			dbAnalysis[5] = this.deviceButtonAnalysis6;
			dbAnalysis[6] = this.deviceButtonAnalysis7;
			dbAnalysis[7] = this.deviceButtonAnalysis8;
			dbAnalysis[8] = this.deviceButtonAnalysis9;
			dbAnalysis[9] = this.deviceButtonAnalysis10;

            List < DeviceControl > all = new List < DeviceControl > ();
            // Controls follows the designer's Add order: long tape run first, the sequence display
            // last.
            foreach (System.Windows.Forms.Control c in this.Controls) if (c is DeviceControl) all.Add(c as DeviceControl);
            allControls = all.ToArray();

            // The lockout marker is a square sized to the button height less 8; a 45 pixel button
            // gives 37 pixels.
            int lockoutSZ = deviceButtonAnalysis1.Height - 8;
            bmpLockout = new Bitmap(Resources.encrypted, new Size(lockoutSZ, lockoutSZ));
        }

        #region view helper

		/// <summary>
		/// A null application leaves the callbacks and iApp unchanged.
		/// </summary>
		public void OnContentLoad(IDeviceApplication pIApp) {
			if (pIApp != null) {
				this.iApp = pIApp;

                // Only these five buttons use OnUserPress. The remaining actions are handled in
                // OnMouseDown.
                this.deviceButtonRunSequence.OnUserPress = new DeviceButton.Action(pIApp.RunStreamSequence);
				this.deviceButtonResetSequence.OnUserPress = new DeviceButton.Action(pIApp.ResetStreamSequence);
				this.deviceButtonHalt.OnUserPress = new DeviceButton.Action(pIApp.HaltAnalysis);
				this.deviceButtonUnhalt.OnUserPress = new DeviceButton.Action(pIApp.UnhaltAnalysis);
				this.deviceButtonClearLatches.OnUserPress = new DeviceButton.Action(pIApp.ClearLatches);
			}
		}

		/// <summary>
		/// Rebinds the slots and re-initialises every button, then rebuilds the surface last so the
		/// baked backgrounds match the new IsEnabled states. A null application does nothing.
		/// </summary>
		public void OnContentChanged(IDeviceApplication pIApp) {
			if (pIApp != null) {
				this.iApp = pIApp;

				int index = 0;
				// The setup analyses section supplies the list that fills the slots in order.
				IHybridAnalyses a = (pIApp[SectionCode.Setup_Analyses] as IHybridAnalyses);
				for (int i=0; i<a.Array.Count; i++) {
                    // Analyses fill slots in order from the first; slots past the configured count
                    // are initialised with null.
                    this.dbAnalysis[index++].Initialize(a.Array[i]);
                }
                for (; index < this.dbAnalysis.Length; index++) {
                    this.dbAnalysis[index].Initialize(null);
				}

				this.deviceButtonUnhalt.Initialize(null);
				this.deviceButtonHalt.Initialize(null);
                this.deviceButtonClearLatches.Initialize(null);
				this.deviceButtonAbort1.Initialize(null);
				this.deviceButtonAbort2.Initialize(null);
                this.deviceButtonResetSequence.Initialize(null);
				this.deviceButtonRunSequence.Initialize(null);
                this.deviceButtonLongTapeRun.Initialize(null);

                IApplicationIO o = pIApp[SectionCode.Setup_IOChannels] as IApplicationIO;
                // Long tape run is enabled only when the IO setup has a stepper. Disabled controls
                // are neither baked into the surface nor painted.
                this.deviceButtonLongTapeRun.IsEnabled = o.HasStepper;


                _updateSurface();
			}
		}

		/// <summary>
		/// Lockout state is set on all ten slots whether enabled or not, but values are refreshed
		/// only on enabled ones. A single Invalidate then repaints everything, markers included.
		/// </summary>
		public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE iRes) {
			ushort lockouts = iRes.Lockouts;
			for (int i=0; i<dbAnalysis.Length; i++) {
				// Bit i of the lockout word drives slot i, so only the low ten bits are read; e.g.
				// 0x0005 marks analyses 1 and 3 as locked out.
				this.dbAnalysis[i].LockoutState = ( (lockouts & (1<<i)) != 0);
				if (this.dbAnalysis[i].IsEnabled) this.dbAnalysis[i].RefreshOutput(iRes);
			}
            this.deviceControlAnalysisSequence1.RefreshOutput(iRes);
            Invalidate();
		}

		/// <summary>
		/// Clears the surface to black, then copies each enabled control's background at its own
		/// bounds, so the surface lines up with the client coordinates used in OnPaint.
		/// </summary>
		private void _updateSurface() {
			if (allControls != null) {
				// The surface exists only after the first resize that is not minimized. Until then
				// this does nothing.
				if (surface != null) {
					using (Graphics grfx = Graphics.FromImage(surface)) {
						grfx.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
						for (int i=0; i<allControls.Length; i++) {
							if (allControls[i].IsEnabled && (allControls[i].BackgroundImage != null)) grfx.DrawImageUnscaled(allControls[i].BackgroundImage, allControls[i].Bounds);
							// Child controls stay hidden: their backgrounds are baked into the
							// surface, OnPaint draws them and OnMouseDown hit-tests them.
							allControls[i].Visible = false;
						}
					}
					Invalidate();
				}
			}
		}
		#endregion view helper

		#region mouse down
		/// <summary>
		/// The children are hidden, so they get no mouse input of their own and every press lands
		/// here and is hit-tested against their bounds.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseDown (e);
			for (int i=0; i<allControls.Length; i++) {
				if (this.allControls[i].Bounds.Contains(e.Location)) {
                    // The first control in Controls order whose bounds hold the point takes the
                    // press. Long tape run (only when enabled) and both aborts skip DoMouseDown and
                    // write a control bit straight to the device.
                    if (allControls[i] == deviceButtonLongTapeRun) { if (deviceButtonLongTapeRun.IsEnabled) _sendCommand(4u, true); }
                    else if (allControls[i] == this.deviceButtonAbort1) {
						// The analysis is halted before the abort bit is sent.
						this.iApp.HaltAnalysis();
                        _sendCommand(5u, true);
					} else if (allControls[i] == this.deviceButtonAbort2) {
						this.iApp.HaltAnalysis();
                        _sendCommand(6u, true);
                    } else allControls[i].DoMouseDown(e, true, this.iApp.Context);
                    break;
				}
			}
		}
		#endregion mouse down

		#region resize
		/// <summary>
		/// A resize that is not minimized disposes the old buffer and surface before creating
		/// replacements at the new client size.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			Rectangle rc = this.ClientRectangle;
			// Below 10 pixels in either direction nothing is reallocated, and the previous buffer
			// and surface are kept.
			this.minimized = (rc.Width < 10) || (rc.Height < 10);
			if (!minimized) {
				if (this.grafx != null) this.grafx.Dispose();
				this.grafx = null;

				if (this.surface != null) this.surface.Dispose();
                this.surface = null;

				BufferedGraphicsContext context = BufferedGraphicsManager.Current;
				// Matching the maximum buffer to the client size lets the context keep this buffer
				// instead of a temporary one per paint.
				context.MaximumBuffer = rc.Size;
				// The buffer targets a Graphics created for this control, so Render draws straight
				// onto it.
				this.grafx = context.Allocate(this.CreateGraphics(), rc);
				grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

				surface = new Bitmap(rc.Width, rc.Height);
				// A new surface is blank until the control backgrounds are redrawn onto it.
				this._updateSurface();
			}
		}
		#endregion resize

		#region paint
		/// <summary>
		/// Once the buffer exists, OnPaint covers the whole area, so erasing the background first
		/// would only flicker.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {
			if (this.grafx == null) base.OnPaintBackground (e);
		}

		/// <summary>
		/// Drawing order matters: the surface first, then the enabled controls, then the lockout
		/// markers on top. Render copies the finished frame to the screen in one step.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			if (this.grafx == null) base.OnPaint (e);
			else {
				// The buffer is reused across paints, so clip and transform are reset.
				this.grafx.Graphics.ResetClip();
				this.grafx.Graphics.ResetTransform();

                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
				for (int i=0; i<allControls.Length; i++) if (allControls[i].IsEnabled) allControls[i].Paint(grafx.Graphics);

				for (int i=0; i<dbAnalysis.Length; i++) {
					if (dbAnalysis[i].IsEnabled && dbAnalysis[i].LockoutState) {
						// The marker sits 8 pixels in from the right edge and 7 down. For example,
						// slot 2 at x 1, width 274 and top 50 has its right edge at 275, so a
						// 37-pixel marker goes at x 230, y 57 and ends at 94, inside the
						// 45-pixel-high button.
						int x = dbAnalysis[i].Bounds.Right - (bmpLockout.Width + 8);
						int y = dbAnalysis[i].Bounds.Top + 7;
						grafx.Graphics.DrawImageUnscaled(bmpLockout, x, y);
                    }
				}
                grafx.Render();
            }
		}
        #endregion paint

        /// <summary>
        /// Writes a single byte, 1 or 0, to bit bitIndex of group 4 in the Device_Control area.
        /// Here 4 is long tape run, 5 and 6 are the two aborts.
        /// </summary>
        private void _sendCommand(uint bitIndex, bool state) {

            MemoryStream ms = new MemoryStream();
            ms.WriteByte((byte)(state ? 0x01 : 0x00));
            uint bitKey = DeviceCore.CreateBitKey(OSAccessCode.Device_Control, 4, bitIndex);
            // The write goes over the application's link, so iApp must already be set.
            CommAPI.Write(iApp.Link, null, bitKey, ms, null);
        }

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each device button is built with the components container, so Dispose releases it
		/// through that container. The Controls.Add order at the end fixes allControls order and
		/// hit-test priority. Long tape run starts hidden, and _updateSurface hides the rest.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSeq));
            Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation borderInformation2 = new Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation();
            this.deviceButtonLongTapeRun = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonAbort2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonUnhalt = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonHalt = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonClearLatches = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonAbort1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonResetSequence = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonRunSequence = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonAnalysis10 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis9 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis8 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis7 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis6 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis5 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis4 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis3 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis2 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceButtonAnalysis1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceButtonAnalysis(this.components);
            this.deviceControlAnalysisSequence1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.DeviceControlAnalysisSequence();
            this.SuspendLayout();
            // 
            // deviceButtonLongTapeRun
            // 
            this.deviceButtonLongTapeRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonLongTapeRun.BackgroundImage")));
            this.deviceButtonLongTapeRun.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonLongTapeRun.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonLongTapeRun.BorderWidth = 4;
            this.deviceButtonLongTapeRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonLongTapeRun.ForeColor = System.Drawing.Color.PowderBlue;
            this.deviceButtonLongTapeRun.IsEnabled = true;
            this.deviceButtonLongTapeRun.LanguageID = -1;
            this.deviceButtonLongTapeRun.Location = new System.Drawing.Point(339, 447);
            this.deviceButtonLongTapeRun.Name = "deviceButtonLongTapeRun";
            this.deviceButtonLongTapeRun.Size = new System.Drawing.Size(335, 40);
            this.deviceButtonLongTapeRun.TabIndex = 37;
            this.deviceButtonLongTapeRun.Text = "Long Tape Run";
            this.deviceButtonLongTapeRun.Visible = false;
            // 
            // deviceButtonAbort2
            // 
            this.deviceButtonAbort2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAbort2.BackgroundImage")));
            this.deviceButtonAbort2.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonAbort2.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonAbort2.BorderWidth = 4;
            this.deviceButtonAbort2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAbort2.ForeColor = System.Drawing.Color.LightCoral;
            this.deviceButtonAbort2.IsEnabled = true;
            this.deviceButtonAbort2.LanguageID = -1;
            this.deviceButtonAbort2.Location = new System.Drawing.Point(512, 2);
            this.deviceButtonAbort2.Name = "deviceButtonAbort2";
            this.deviceButtonAbort2.Size = new System.Drawing.Size(221, 45);
            this.deviceButtonAbort2.TabIndex = 36;
            this.deviceButtonAbort2.Text = "Abort Current Run";
            // 
            // deviceButtonUnhalt
            // 
            this.deviceButtonUnhalt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonUnhalt.BackgroundImage")));
            this.deviceButtonUnhalt.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonUnhalt.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonUnhalt.BorderWidth = 4;
            this.deviceButtonUnhalt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonUnhalt.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceButtonUnhalt.IsEnabled = true;
            this.deviceButtonUnhalt.LanguageID = -1;
            this.deviceButtonUnhalt.Location = new System.Drawing.Point(512, 354);
            this.deviceButtonUnhalt.Name = "deviceButtonUnhalt";
            this.deviceButtonUnhalt.Size = new System.Drawing.Size(110, 45);
            this.deviceButtonUnhalt.TabIndex = 35;
            this.deviceButtonUnhalt.Text = "Run";
            // 
            // deviceButtonHalt
            // 
            this.deviceButtonHalt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonHalt.BackgroundImage")));
            this.deviceButtonHalt.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonHalt.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonHalt.BorderWidth = 4;
            this.deviceButtonHalt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonHalt.ForeColor = System.Drawing.Color.Red;
            this.deviceButtonHalt.IsEnabled = true;
            this.deviceButtonHalt.LanguageID = -1;
            this.deviceButtonHalt.Location = new System.Drawing.Point(396, 354);
            this.deviceButtonHalt.Name = "deviceButtonHalt";
            this.deviceButtonHalt.Size = new System.Drawing.Size(110, 45);
            this.deviceButtonHalt.TabIndex = 34;
            this.deviceButtonHalt.Text = "Halt";
            // 
            // deviceButtonClearLatches
            // 
            this.deviceButtonClearLatches.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonClearLatches.BackgroundImage")));
            this.deviceButtonClearLatches.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonClearLatches.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonClearLatches.BorderWidth = 4;
            this.deviceButtonClearLatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonClearLatches.ForeColor = System.Drawing.Color.PowderBlue;
            this.deviceButtonClearLatches.IsEnabled = true;
            this.deviceButtonClearLatches.LanguageID = -1;
            this.deviceButtonClearLatches.Location = new System.Drawing.Point(339, 402);
            this.deviceButtonClearLatches.Name = "deviceButtonClearLatches";
            this.deviceButtonClearLatches.Size = new System.Drawing.Size(335, 40);
            this.deviceButtonClearLatches.TabIndex = 33;
            this.deviceButtonClearLatches.Text = "Clear Alarm Latches";
            // 
            // deviceButtonAbort1
            // 
            this.deviceButtonAbort1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAbort1.BackgroundImage")));
            this.deviceButtonAbort1.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonAbort1.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonAbort1.BorderWidth = 4;
            this.deviceButtonAbort1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAbort1.ForeColor = System.Drawing.Color.LightCoral;
            this.deviceButtonAbort1.IsEnabled = true;
            this.deviceButtonAbort1.LanguageID = -1;
            this.deviceButtonAbort1.Location = new System.Drawing.Point(284, 2);
            this.deviceButtonAbort1.Name = "deviceButtonAbort1";
            this.deviceButtonAbort1.Size = new System.Drawing.Size(221, 45);
            this.deviceButtonAbort1.TabIndex = 31;
            this.deviceButtonAbort1.Text = "Abort Current Run";
            // 
            // deviceButtonResetSequence
            // 
            this.deviceButtonResetSequence.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonResetSequence.BackgroundImage")));
            this.deviceButtonResetSequence.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonResetSequence.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonResetSequence.BorderWidth = 4;
            this.deviceButtonResetSequence.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonResetSequence.ForeColor = System.Drawing.Color.GreenYellow;
            this.deviceButtonResetSequence.IsEnabled = true;
            this.deviceButtonResetSequence.LanguageID = -1;
            this.deviceButtonResetSequence.Location = new System.Drawing.Point(512, 306);
            this.deviceButtonResetSequence.Name = "deviceButtonResetSequence";
            this.deviceButtonResetSequence.Size = new System.Drawing.Size(222, 45);
            this.deviceButtonResetSequence.TabIndex = 30;
            this.deviceButtonResetSequence.Text = "Reset Analysis Sequence ";
            // 
            // deviceButtonRunSequence
            // 
            this.deviceButtonRunSequence.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonRunSequence.BackgroundImage")));
            this.deviceButtonRunSequence.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonRunSequence.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonRunSequence.BorderWidth = 4;
            this.deviceButtonRunSequence.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonRunSequence.ForeColor = System.Drawing.Color.Lime;
            this.deviceButtonRunSequence.IsEnabled = true;
            this.deviceButtonRunSequence.LanguageID = -1;
            this.deviceButtonRunSequence.Location = new System.Drawing.Point(284, 306);
            this.deviceButtonRunSequence.Name = "deviceButtonRunSequence";
            this.deviceButtonRunSequence.Size = new System.Drawing.Size(221, 45);
            this.deviceButtonRunSequence.TabIndex = 29;
            this.deviceButtonRunSequence.Text = "Run Analysis Sequence";
            // 
            // deviceButtonAnalysis10
            // 
            this.deviceButtonAnalysis10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis10.BackgroundImage")));
            this.deviceButtonAnalysis10.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis10.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis10.BorderWidth = 4;
            this.deviceButtonAnalysis10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis10.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceButtonAnalysis10.IsEnabled = true;
            this.deviceButtonAnalysis10.Location = new System.Drawing.Point(2, 442);
            this.deviceButtonAnalysis10.LockoutState = false;
            this.deviceButtonAnalysis10.Name = "deviceButtonAnalysis10";
            this.deviceButtonAnalysis10.ShownValue = 0F;
            this.deviceButtonAnalysis10.ShowValue = false;
            this.deviceButtonAnalysis10.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis10.TabIndex = 28;
            this.deviceButtonAnalysis10.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis10.ValueDecimals = 0;
            this.deviceButtonAnalysis10.ValueDigits = 0;

            // 
            // deviceButtonAnalysis9
            // 
            this.deviceButtonAnalysis9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis9.BackgroundImage")));
            this.deviceButtonAnalysis9.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis9.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis9.BorderWidth = 4;
            this.deviceButtonAnalysis9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis9.IsEnabled = true;
            this.deviceButtonAnalysis9.Location = new System.Drawing.Point(2, 393);
            this.deviceButtonAnalysis9.LockoutState = false;
            this.deviceButtonAnalysis9.Name = "deviceButtonAnalysis9";
            this.deviceButtonAnalysis9.ShownValue = 0F;
            this.deviceButtonAnalysis9.ShowValue = false;
            this.deviceButtonAnalysis9.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis9.TabIndex = 27;
            this.deviceButtonAnalysis9.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis9.ValueDecimals = 0;
            this.deviceButtonAnalysis9.ValueDigits = 0;

            // 
            // deviceButtonAnalysis8
            // 
            this.deviceButtonAnalysis8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis8.BackgroundImage")));
            this.deviceButtonAnalysis8.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis8.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis8.BorderWidth = 4;
            this.deviceButtonAnalysis8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis8.IsEnabled = true;
            this.deviceButtonAnalysis8.Location = new System.Drawing.Point(1, 344);
            this.deviceButtonAnalysis8.LockoutState = false;
            this.deviceButtonAnalysis8.Name = "deviceButtonAnalysis8";
            this.deviceButtonAnalysis8.ShownValue = 0F;
            this.deviceButtonAnalysis8.ShowValue = false;
            this.deviceButtonAnalysis8.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis8.TabIndex = 26;
            this.deviceButtonAnalysis8.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis8.ValueDecimals = 0;
            this.deviceButtonAnalysis8.ValueDigits = 0;

            // 
            // deviceButtonAnalysis7
            // 
            this.deviceButtonAnalysis7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis7.BackgroundImage")));
            this.deviceButtonAnalysis7.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis7.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis7.BorderWidth = 4;
            this.deviceButtonAnalysis7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis7.IsEnabled = true;
            this.deviceButtonAnalysis7.Location = new System.Drawing.Point(1, 295);
            this.deviceButtonAnalysis7.LockoutState = false;
            this.deviceButtonAnalysis7.Name = "deviceButtonAnalysis7";
            this.deviceButtonAnalysis7.ShownValue = 0F;
            this.deviceButtonAnalysis7.ShowValue = false;
            this.deviceButtonAnalysis7.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis7.TabIndex = 25;
            this.deviceButtonAnalysis7.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis7.ValueDecimals = 0;
            this.deviceButtonAnalysis7.ValueDigits = 0;

            // 
            // deviceButtonAnalysis6
            // 
            this.deviceButtonAnalysis6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis6.BackgroundImage")));
            this.deviceButtonAnalysis6.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis6.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis6.BorderWidth = 4;
            this.deviceButtonAnalysis6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis6.IsEnabled = true;
            this.deviceButtonAnalysis6.Location = new System.Drawing.Point(1, 246);
            this.deviceButtonAnalysis6.LockoutState = false;
            this.deviceButtonAnalysis6.Name = "deviceButtonAnalysis6";
            this.deviceButtonAnalysis6.ShownValue = 0F;
            this.deviceButtonAnalysis6.ShowValue = false;
            this.deviceButtonAnalysis6.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis6.TabIndex = 24;
            this.deviceButtonAnalysis6.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis6.ValueDecimals = 0;
            this.deviceButtonAnalysis6.ValueDigits = 0;

            // 
            // deviceButtonAnalysis5
            // 
            this.deviceButtonAnalysis5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis5.BackgroundImage")));
            this.deviceButtonAnalysis5.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis5.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis5.BorderWidth = 4;
            this.deviceButtonAnalysis5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis5.IsEnabled = true;
            this.deviceButtonAnalysis5.Location = new System.Drawing.Point(1, 197);
            this.deviceButtonAnalysis5.LockoutState = false;
            this.deviceButtonAnalysis5.Name = "deviceButtonAnalysis5";
            this.deviceButtonAnalysis5.ShownValue = 0F;
            this.deviceButtonAnalysis5.ShowValue = false;
            this.deviceButtonAnalysis5.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis5.TabIndex = 23;
            this.deviceButtonAnalysis5.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis5.ValueDecimals = 0;
            this.deviceButtonAnalysis5.ValueDigits = 0;

            // 
            // deviceButtonAnalysis4
            // 
            this.deviceButtonAnalysis4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis4.BackgroundImage")));
            this.deviceButtonAnalysis4.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis4.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis4.BorderWidth = 4;
            this.deviceButtonAnalysis4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis4.IsEnabled = true;
            this.deviceButtonAnalysis4.Location = new System.Drawing.Point(1, 148);
            this.deviceButtonAnalysis4.LockoutState = false;
            this.deviceButtonAnalysis4.Name = "deviceButtonAnalysis4";
            this.deviceButtonAnalysis4.ShownValue = 0F;
            this.deviceButtonAnalysis4.ShowValue = false;
            this.deviceButtonAnalysis4.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis4.TabIndex = 22;
            this.deviceButtonAnalysis4.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis4.ValueDecimals = 0;
            this.deviceButtonAnalysis4.ValueDigits = 0;

            // 
            // deviceButtonAnalysis3
            // 
            this.deviceButtonAnalysis3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis3.BackgroundImage")));
            this.deviceButtonAnalysis3.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis3.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis3.BorderWidth = 4;
            this.deviceButtonAnalysis3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis3.IsEnabled = true;
            this.deviceButtonAnalysis3.Location = new System.Drawing.Point(1, 99);
            this.deviceButtonAnalysis3.LockoutState = false;
            this.deviceButtonAnalysis3.Name = "deviceButtonAnalysis3";
            this.deviceButtonAnalysis3.ShownValue = 0F;
            this.deviceButtonAnalysis3.ShowValue = false;
            this.deviceButtonAnalysis3.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis3.TabIndex = 21;
            this.deviceButtonAnalysis3.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis3.ValueDecimals = 0;
            this.deviceButtonAnalysis3.ValueDigits = 0;

            // 
            // deviceButtonAnalysis2
            // 
            this.deviceButtonAnalysis2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis2.BackgroundImage")));
            this.deviceButtonAnalysis2.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis2.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis2.BorderWidth = 4;
            this.deviceButtonAnalysis2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis2.IsEnabled = true;
            this.deviceButtonAnalysis2.Location = new System.Drawing.Point(1, 50);
            this.deviceButtonAnalysis2.LockoutState = false;
            this.deviceButtonAnalysis2.Name = "deviceButtonAnalysis2";
            this.deviceButtonAnalysis2.ShownValue = 0F;
            this.deviceButtonAnalysis2.ShowValue = false;
            this.deviceButtonAnalysis2.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis2.TabIndex = 20;
            this.deviceButtonAnalysis2.Text = "Stream #1 Total Sulphur";
            this.deviceButtonAnalysis2.ValueDecimals = 0;
            this.deviceButtonAnalysis2.ValueDigits = 0;

            // 
            // deviceButtonAnalysis1
            // 
            this.deviceButtonAnalysis1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAnalysis1.BackgroundImage")));
            this.deviceButtonAnalysis1.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceButtonAnalysis1.BorderColorOutside = System.Drawing.Color.White;
            this.deviceButtonAnalysis1.BorderWidth = 4;
            this.deviceButtonAnalysis1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAnalysis1.IsEnabled = true;
            this.deviceButtonAnalysis1.Location = new System.Drawing.Point(1, 1);
            this.deviceButtonAnalysis1.LockoutState = false;
            this.deviceButtonAnalysis1.Name = "deviceButtonAnalysis1";
            this.deviceButtonAnalysis1.ShownValue = 0F;
            this.deviceButtonAnalysis1.ShowValue = false;
            this.deviceButtonAnalysis1.Size = new System.Drawing.Size(274, 45);
            this.deviceButtonAnalysis1.TabIndex = 19;
            this.deviceButtonAnalysis1.Text = "Stream #1 H2S";
            this.deviceButtonAnalysis1.ValueDecimals = 0;
            this.deviceButtonAnalysis1.ValueDigits = 0;

            // 
            // deviceControlAnalysisSequence1
            // 
            this.deviceControlAnalysisSequence1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceControlAnalysisSequence1.BackgroundImage")));
            borderInformation2.ColorInside = System.Drawing.Color.Gainsboro;
            borderInformation2.ColorOutside = System.Drawing.Color.DarkGray;
            borderInformation2.Width = 5;
            this.deviceControlAnalysisSequence1.Border = borderInformation2;
            this.deviceControlAnalysisSequence1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceControlAnalysisSequence1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceControlAnalysisSequence1.BorderWidth = 0;
            this.deviceControlAnalysisSequence1.IsEnabled = true;
            this.deviceControlAnalysisSequence1.Location = new System.Drawing.Point(284, 50);
            this.deviceControlAnalysisSequence1.Name = "deviceControlAnalysisSequence1";
            this.deviceControlAnalysisSequence1.Size = new System.Drawing.Size(449, 254);
            this.deviceControlAnalysisSequence1.TabIndex = 18;
            this.deviceControlAnalysisSequence1.Text = "deviceControlAnalysisSequence1";
            this.deviceControlAnalysisSequence1.TitleBackColor = System.Drawing.Color.Gray;
            this.deviceControlAnalysisSequence1.TitleColor = System.Drawing.Color.WhiteSmoke;
            this.deviceControlAnalysisSequence1.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // 
            // UserControlSeq
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceButtonLongTapeRun);
            this.Controls.Add(this.deviceButtonAbort2);
            this.Controls.Add(this.deviceButtonUnhalt);
            this.Controls.Add(this.deviceButtonHalt);
            this.Controls.Add(this.deviceButtonClearLatches);
            this.Controls.Add(this.deviceButtonAbort1);
            this.Controls.Add(this.deviceButtonResetSequence);
            this.Controls.Add(this.deviceButtonRunSequence);
            this.Controls.Add(this.deviceButtonAnalysis10);
            this.Controls.Add(this.deviceButtonAnalysis9);
            this.Controls.Add(this.deviceButtonAnalysis8);
            this.Controls.Add(this.deviceButtonAnalysis7);
            this.Controls.Add(this.deviceButtonAnalysis6);
            this.Controls.Add(this.deviceButtonAnalysis5);
            this.Controls.Add(this.deviceButtonAnalysis4);
            this.Controls.Add(this.deviceButtonAnalysis3);
            this.Controls.Add(this.deviceButtonAnalysis2);
            this.Controls.Add(this.deviceButtonAnalysis1);
            this.Controls.Add(this.deviceControlAnalysisSequence1);
            this.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "UserControlSeq";
            this.Size = new System.Drawing.Size(738, 554);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
	}
}
