/*
 * A Windows Forms panel that shows ten analysis buttons, sequence command buttons and a sequence
 * panel for a device application, and paints them all itself through a double buffer instead of
 * letting the child controls draw. The constructor collects every DeviceControl child and scales a
 * lockout icon. OnResize allocates the buffer and a background surface bitmap, and
 * OnContentChanged binds analyses to buttons and rebuilds that surface.
 * OnReceiveAnalysisCoreDataUpdate applies lockout bits and refreshes values, then invalidates, so
 * OnPaint draws the surface, the controls and the icons. OnMouseDown hit-tests presses and uses
 * iApp, which only OnContentLoad or OnContentChanged set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.UI.Rendering;
using Mibedor.ICE.UI.Rendering.Decorations;

using Mibedor.ICE.Desktop.Geometrics;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
	/// <summary>
	/// Main display for the Class E Analyzer
	/// </summary>
	internal class UserControlSeq : UserControl
	{
		#region Fields
		/// <summary>
		/// Stays null until the first resize to at least 10 x 10, and OnPaint and OnPaintBackground
		/// fall back to default painting while it is null.
		/// </summary>
		private BufferedGraphics grafx = null;
		private DeviceButtonAnalysis[] dbAnalysis = new DeviceButtonAnalysis[10];
		/// <summary>
		/// Filled once in the constructor and used for surface drawing, painting and hit-testing.
		/// </summary>
		private DeviceControl[] allControls = null;

		private IDeviceApplication iApp = null;
		/// <summary>
		/// Only OnResize writes and reads this flag.
		/// </summary>
		private bool minimized = true;
		/// <summary>
		/// Holds the black background plus each enabled control's background image, rebuilt by
		/// _updateSurface and drawn first in every OnPaint.
		/// </summary>
		private Bitmap surface = null;
		private Bitmap bmpLockout = null;

		private IContainer components = null;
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
		private DeviceControlAnalysisSequence deviceControlAnalysisSequence1;
		private DeviceButton deviceButtonAbort2;
		private DeviceButton deviceButtonLongTapeRun;
		
		#endregion
		#region Constructors / Dispose
		public UserControlSeq()
		{
			this.InitializeComponent();

			// Array order must follow button numbering, since the index is also the lockout bit
			// number.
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

			// Only direct DeviceControl children are kept, in Controls order, which also decides
			// which control wins a press in OnMouseDown.
			List<DeviceControl> controls = new List<DeviceControl>();
			foreach (Control c in Controls)
				if (c is DeviceControl)
					controls.Add(c as DeviceControl);
			allControls = controls.ToArray();

			#region Bitmap lockout
			// The lockout icon is square, sized to the button height minus 8. A 45 px button gives
			// a 37 x 37 icon.
			int iW = this.deviceButtonAnalysis1.Height - 8;
			Bitmap bmpSrc = Properties.Resources.encrypted;
			bmpLockout = new Bitmap(bmpSrc, new Size(iW, iW));
			#endregion
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Events
		/// <summary>
		/// The abort and long tape run buttons get no handler here, because OnMouseDown sends their
		/// commands itself.
		/// </summary>
		public void OnContentLoad(IDeviceApplication pIApp)
		{
			iApp = pIApp;
			deviceButtonRunSequence.OnUserPress = pIApp.RunStreamSequence;
			deviceButtonResetSequence.OnUserPress = pIApp.ResetStreamSequence;
			deviceButtonHalt.OnUserPress = pIApp.HaltAnalysis;
			deviceButtonUnhalt.OnUserPress = pIApp.UnhaltAnalysis;
			deviceButtonClearLatches.OnUserPress = pIApp.ClearLatches;
		}

		public void OnContentChanged(IDeviceApplication pIApp)
		{
			iApp = pIApp;

			// Analysis controls
			int index = 0;
			// The analysis count must not exceed the ten slots of dbAnalysis. For example, three
			// analyses fill slots 0 to 2, and slots 3 to 9 get null.
			IHybridAnalyses hyaAnalyses = pIApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
			// Analyses fill the buttons in order, and slots past the last analysis are initialized
			// with null.
			for (int i = 0; i < hyaAnalyses.Array.Count; i++)
				dbAnalysis[index++].Initialize((IDeviceObject)hyaAnalyses.Array[i]);
			for (; index < dbAnalysis.Length; index++) dbAnalysis[index].Initialize(null);

			// The command buttons are initialized with no device object.
			deviceButtonUnhalt.Initialize(null);
			deviceButtonHalt.Initialize(null);
			deviceButtonClearLatches.Initialize(null);
			deviceButtonAbort1.Initialize(null);
			deviceButtonAbort2.Initialize(null);
			deviceButtonResetSequence.Initialize(null);
			deviceButtonRunSequence.Initialize(null);
			deviceButtonLongTapeRun.Initialize(null);

			IApplicationIO io = pIApp[SectionCode.Setup_IOChannels] as IApplicationIO;
			// Long tape run is enabled only when the IO setup reports a stepper.
			this.deviceButtonLongTapeRun.Enabled = io.HasStepper;

			// The surface is rebuilt after initialization so it matches each control's current
			// IsEnabled and BackgroundImage.
			_updateSurface();
		}

		/// <summary>
		/// Only updates button state; the Invalidate at the end schedules OnPaint to show it.
		/// </summary>
		public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE iRes)
		{
			ushort lockouts = iRes.Lockouts;
			for (int i = 0; i < dbAnalysis.Length; i++)
			{
				// Bit i of Lockouts drives analysis button i+1. For example, 0x0005 sets lockout
				// on buttons 1 and 3. Only the low ten bits are read.
				dbAnalysis[i].LockoutState = ((lockouts & (ushort)(1 << i)) != 0);
				// Lockout state is set for every button, but output refreshes only for enabled
				// ones.
				if (dbAnalysis[i].IsEnabled)
					dbAnalysis[i].RefreshOutput(iRes);
			}

			// The sequence panel is refreshed without checking IsEnabled.
			this.deviceControlAnalysisSequence1.RefreshOutput(iRes);
			this.Invalidate();
		}
		#endregion
		#region Overrides
		private void _updateSurface()
		{
			// The surface exists only after a resize to at least 10 x 10 pixels. Until then
			// nothing is drawn, and OnResize calls this again once it is created.
			if (allControls == null) return;
			if (surface == null) return;

			// The surface is filled black, then each enabled control's background image is drawn
			// unscaled at its bounds.
			using (Graphics gType = Graphics.FromImage(surface))
			{
				gType.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
				for (int i = 0; i < allControls.Length; i++)
				{
					if (allControls[i].IsEnabled && allControls[i].BackgroundImage != null)
						gType.DrawImageUnscaled(allControls[i].BackgroundImage, allControls[i].Bounds);

					// Child controls are hidden because this control paints them itself from the
					// surface bitmap and hit-tests their bounds in OnMouseDown.
					allControls[i].Visible = false;
				}
			}

			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			for (int i = 0; i < allControls.Length; i++)
			{
				if (allControls[i].Bounds.Contains(e.Location))
				{
					// Only the first control whose bounds contain the point handles the press.
					// Long tape run and both abort buttons send device commands here instead of
					// going through DoMouseDown.
					if (allControls[i] == this.deviceButtonLongTapeRun)
						this._sendCommand(4, true);
					else if (allControls[i] == this.deviceButtonAbort1)
					{
						// Analysis is halted before the abort command is sent.
						iApp.HaltAnalysis();
						// Abort1 uses bit index 5 and Abort2 uses 6, and long tape run uses 4. All
						// three always pass true, so the payload byte is 1.
						this._sendCommand(5, true);
					}
					else if (allControls[i] == this.deviceButtonAbort2)
					{
						iApp.HaltAnalysis();
						this._sendCommand(6, true);
					}
					else
						allControls[i].DoMouseDown(e, true, iApp.Context);
					return;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			Rectangle rClient = this.ClientRectangle;
			// When either side is under 10 px, the existing buffer and surface are kept unchanged.
			minimized = ((rClient.Width < 10) || (rClient.Height < 10));
			if (!minimized)
			{
				// The old buffer and surface are disposed before new ones are made, so each resize
				// releases the previous allocations.
				if (grafx != null) grafx.Dispose();
				grafx = null;
				if (surface != null) surface.Dispose();
				surface = null;

				BufferedGraphicsContext context = BufferedGraphicsManager.Current;
				// Raising MaximumBuffer to the client size lets the context keep this buffer
				// rather than allocate a temporary one.
				context.MaximumBuffer = rClient.Size;
				// The buffer is tied to a Graphics from CreateGraphics, so Render draws straight
				// onto the control.
				grafx = context.Allocate(this.CreateGraphics(), rClient);
				grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

				// The surface matches the client size, for example 738 x 554 at the designer size.
				surface = new Bitmap(rClient.Width, rClient.Height);
				this._updateSurface();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Once the buffer exists, OnPaint covers the whole client area, so the default
			// background is not painted.
			if (grafx == null) base.OnPaintBackground(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (grafx == null) {
				base.OnPaint(e);
			}
			else
			{
				// Clip and transform are reset so the whole buffer is redrawn each time.
				grafx.Graphics.ResetClip();
				grafx.Graphics.ResetTransform();
				// The drawing order is surface, then enabled controls, then lockout icons, so the
				// icons stay on top.
				grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

				for (int i = 0; i < allControls.Length; i++)
					if (allControls[i].IsEnabled)
						allControls[i].Paint(grafx.Graphics);
				
				for (int i = 0; i < dbAnalysis.Length; i++)
				{
					if (dbAnalysis[i].IsEnabled && dbAnalysis[i].LockoutState)
					{
						// For button 1 at (1, 1), sized 274 x 45 with a 37 px icon: Right is 275,
						// iX = 275 - 45 = 230 and iY = 8.
						int iX = dbAnalysis[i].Bounds.Right - (bmpLockout.Width + 8);
						int iY = dbAnalysis[i].Bounds.Top + 7;
						grafx.Graphics.DrawImageUnscaled(bmpLockout, iX, iY);
					}
				}

				// Render copies to the Graphics the buffer was allocated with, not to e.Graphics.
				grafx.Render();
			}
		}
		#endregion
		#region Private
		/// <summary>
		/// Builds a bit key from OSAccessCode.Device_Control, 4 and bitIndex, then writes the
		/// one-byte stream over iApp.Link.
		/// </summary>
		private void _sendCommand(uint bitIndex, bool state)
		{
			System.IO.MemoryStream mem = new System.IO.MemoryStream();
			// The payload is a single byte, 1 for set and 0 for clear.
			mem.WriteByte((state ? (byte)1 : (byte)0));
			uint iBitkey = DeviceCore.CreateBitKey(OSAccessCode.Device_Control, 4, bitIndex);
			CommAPI.Write(iApp.Link, null, iBitkey, mem, null);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The Controls.Add order here sets the order of allControls, so it decides which
		/// overlapping control takes a press.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSeq));
			BorderInformation borderInformation1 = new BorderInformation();
			this.deviceButtonLongTapeRun = new DeviceButton(this.components);
			this.deviceButtonAbort2 = new DeviceButton(this.components);
			this.deviceButtonUnhalt = new DeviceButton(this.components);
			this.deviceButtonHalt = new DeviceButton(this.components);
			this.deviceButtonClearLatches = new DeviceButton(this.components);
			this.deviceButtonAbort1 = new DeviceButton(this.components);
			this.deviceButtonResetSequence = new DeviceButton(this.components);
			this.deviceButtonRunSequence = new DeviceButton(this.components);
			this.deviceButtonAnalysis10 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis9 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis8 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis7 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis6 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis5 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis4 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis3 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis2 = new DeviceButtonAnalysis(this.components);
			this.deviceButtonAnalysis1 = new DeviceButtonAnalysis(this.components);
			this.deviceControlAnalysisSequence1 = new DeviceControlAnalysisSequence();
			this.SuspendLayout();
			// 
			// deviceButtonLongTapeRun
			// 
			this.deviceButtonLongTapeRun.BackgroundImage = ((Image)(resources.GetObject("deviceButtonLongTapeRun.BackgroundImage")));
			this.deviceButtonLongTapeRun.BorderColorInside = Color.White;
			this.deviceButtonLongTapeRun.BorderColorOutside = Color.DarkGray;
			this.deviceButtonLongTapeRun.BorderWidth = 4;
			this.deviceButtonLongTapeRun.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonLongTapeRun.ForeColor = Color.PowderBlue;
			this.deviceButtonLongTapeRun.IsEnabled = true;
			this.deviceButtonLongTapeRun.LanguageID = -1;
			this.deviceButtonLongTapeRun.Location = new Point(339, 447);
			this.deviceButtonLongTapeRun.Name = "deviceButtonLongTapeRun";
			this.deviceButtonLongTapeRun.Size = new Size(335, 40);
			this.deviceButtonLongTapeRun.TabIndex = 37;
			this.deviceButtonLongTapeRun.Text = "Long Tape Run";
			// 
			// deviceButtonAbort2
			// 
			this.deviceButtonAbort2.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAbort2.BackgroundImage")));
			this.deviceButtonAbort2.BorderColorInside = Color.White;
			this.deviceButtonAbort2.BorderColorOutside = Color.DarkGray;
			this.deviceButtonAbort2.BorderWidth = 4;
			this.deviceButtonAbort2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAbort2.ForeColor = Color.LightCoral;
			this.deviceButtonAbort2.IsEnabled = true;
			this.deviceButtonAbort2.LanguageID = -1;
			this.deviceButtonAbort2.Location = new Point(512, 2);
			this.deviceButtonAbort2.Name = "deviceButtonAbort2";
			this.deviceButtonAbort2.Size = new Size(221, 45);
			this.deviceButtonAbort2.TabIndex = 36;
			this.deviceButtonAbort2.Text = "Abort Current Run";
			// 
			// deviceButtonUnhalt
			// 
			this.deviceButtonUnhalt.BackgroundImage = ((Image)(resources.GetObject("deviceButtonUnhalt.BackgroundImage")));
			this.deviceButtonUnhalt.BorderColorInside = Color.White;
			this.deviceButtonUnhalt.BorderColorOutside = Color.DarkGray;
			this.deviceButtonUnhalt.BorderWidth = 4;
			this.deviceButtonUnhalt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonUnhalt.ForeColor = Color.LawnGreen;
			this.deviceButtonUnhalt.IsEnabled = true;
			this.deviceButtonUnhalt.LanguageID = -1;
			this.deviceButtonUnhalt.Location = new Point(512, 354);
			this.deviceButtonUnhalt.Name = "deviceButtonUnhalt";
			this.deviceButtonUnhalt.Size = new Size(110, 45);
			this.deviceButtonUnhalt.TabIndex = 35;
			this.deviceButtonUnhalt.Text = "Run";
			// 
			// deviceButtonHalt
			// 
			this.deviceButtonHalt.BackgroundImage = ((Image)(resources.GetObject("deviceButtonHalt.BackgroundImage")));
			this.deviceButtonHalt.BorderColorInside = Color.White;
			this.deviceButtonHalt.BorderColorOutside = Color.DarkGray;
			this.deviceButtonHalt.BorderWidth = 4;
			this.deviceButtonHalt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonHalt.ForeColor = Color.Red;
			this.deviceButtonHalt.IsEnabled = true;
			this.deviceButtonHalt.LanguageID = -1;
			this.deviceButtonHalt.Location = new Point(396, 354);
			this.deviceButtonHalt.Name = "deviceButtonHalt";
			this.deviceButtonHalt.Size = new Size(110, 45);
			this.deviceButtonHalt.TabIndex = 34;
			this.deviceButtonHalt.Text = "Halt";
			// 
			// deviceButtonClearLatches
			// 
			this.deviceButtonClearLatches.BackgroundImage = ((Image)(resources.GetObject("deviceButtonClearLatches.BackgroundImage")));
			this.deviceButtonClearLatches.BorderColorInside = Color.White;
			this.deviceButtonClearLatches.BorderColorOutside = Color.DarkGray;
			this.deviceButtonClearLatches.BorderWidth = 4;
			this.deviceButtonClearLatches.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonClearLatches.ForeColor = Color.PowderBlue;
			this.deviceButtonClearLatches.IsEnabled = true;
			this.deviceButtonClearLatches.LanguageID = -1;
			this.deviceButtonClearLatches.Location = new Point(339, 402);
			this.deviceButtonClearLatches.Name = "deviceButtonClearLatches";
			this.deviceButtonClearLatches.Size = new Size(335, 40);
			this.deviceButtonClearLatches.TabIndex = 33;
			this.deviceButtonClearLatches.Text = "Clear Alarm Latches";
			// 
			// deviceButtonAbort1
			// 
			this.deviceButtonAbort1.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAbort1.BackgroundImage")));
			this.deviceButtonAbort1.BorderColorInside = Color.White;
			this.deviceButtonAbort1.BorderColorOutside = Color.DarkGray;
			this.deviceButtonAbort1.BorderWidth = 4;
			this.deviceButtonAbort1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAbort1.ForeColor = Color.LightCoral;
			this.deviceButtonAbort1.IsEnabled = true;
			this.deviceButtonAbort1.LanguageID = -1;
			this.deviceButtonAbort1.Location = new Point(284, 2);
			this.deviceButtonAbort1.Name = "deviceButtonAbort1";
			this.deviceButtonAbort1.Size = new Size(221, 45);
			this.deviceButtonAbort1.TabIndex = 31;
			this.deviceButtonAbort1.Text = "Abort Current Run";
			// 
			// deviceButtonResetSequence
			// 
			this.deviceButtonResetSequence.BackgroundImage = ((Image)(resources.GetObject("deviceButtonResetSequence.BackgroundImage")));
			this.deviceButtonResetSequence.BorderColorInside = Color.White;
			this.deviceButtonResetSequence.BorderColorOutside = Color.DarkGray;
			this.deviceButtonResetSequence.BorderWidth = 4;
			this.deviceButtonResetSequence.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonResetSequence.ForeColor = Color.GreenYellow;
			this.deviceButtonResetSequence.IsEnabled = true;
			this.deviceButtonResetSequence.LanguageID = -1;
			this.deviceButtonResetSequence.Location = new Point(512, 306);
			this.deviceButtonResetSequence.Name = "deviceButtonResetSequence";
			this.deviceButtonResetSequence.Size = new Size(222, 45);
			this.deviceButtonResetSequence.TabIndex = 30;
			this.deviceButtonResetSequence.Text = "Reset Analysis Sequence ";
			// 
			// deviceButtonRunSequence
			// 
			this.deviceButtonRunSequence.BackgroundImage = ((Image)(resources.GetObject("deviceButtonRunSequence.BackgroundImage")));
			this.deviceButtonRunSequence.BorderColorInside = Color.White;
			this.deviceButtonRunSequence.BorderColorOutside = Color.DarkGray;
			this.deviceButtonRunSequence.BorderWidth = 4;
			this.deviceButtonRunSequence.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonRunSequence.ForeColor = Color.Lime;
			this.deviceButtonRunSequence.IsEnabled = true;
			this.deviceButtonRunSequence.LanguageID = -1;
			this.deviceButtonRunSequence.Location = new Point(284, 306);
			this.deviceButtonRunSequence.Name = "deviceButtonRunSequence";
			this.deviceButtonRunSequence.Size = new Size(221, 45);
			this.deviceButtonRunSequence.TabIndex = 29;
			this.deviceButtonRunSequence.Text = "Run Analysis Sequence";
			// 
			// deviceButtonAnalysis10
			// 
			this.deviceButtonAnalysis10.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis10.BackgroundImage")));
			this.deviceButtonAnalysis10.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis10.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis10.BorderWidth = 4;
			this.deviceButtonAnalysis10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis10.ForeColor = Color.WhiteSmoke;
			this.deviceButtonAnalysis10.IsEnabled = true;
			this.deviceButtonAnalysis10.Location = new Point(2, 442);
			this.deviceButtonAnalysis10.LockoutState = false;
			this.deviceButtonAnalysis10.Name = "deviceButtonAnalysis10";
			this.deviceButtonAnalysis10.ShownValue = 0F;
			this.deviceButtonAnalysis10.ShowValue = false;
			this.deviceButtonAnalysis10.Size = new Size(274, 45);
			this.deviceButtonAnalysis10.TabIndex = 28;
			this.deviceButtonAnalysis10.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis10.ValueDecimals = 0;
			this.deviceButtonAnalysis10.ValueDigits = 0;
			// 
			// deviceButtonAnalysis9
			// 
			this.deviceButtonAnalysis9.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis9.BackgroundImage")));
			this.deviceButtonAnalysis9.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis9.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis9.BorderWidth = 4;
			this.deviceButtonAnalysis9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis9.IsEnabled = true;
			this.deviceButtonAnalysis9.Location = new Point(2, 393);
			this.deviceButtonAnalysis9.LockoutState = false;
			this.deviceButtonAnalysis9.Name = "deviceButtonAnalysis9";
			this.deviceButtonAnalysis9.ShownValue = 0F;
			this.deviceButtonAnalysis9.ShowValue = false;
			this.deviceButtonAnalysis9.Size = new Size(274, 45);
			this.deviceButtonAnalysis9.TabIndex = 27;
			this.deviceButtonAnalysis9.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis9.ValueDecimals = 0;
			this.deviceButtonAnalysis9.ValueDigits = 0;
			// 
			// deviceButtonAnalysis8
			// 
			this.deviceButtonAnalysis8.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis8.BackgroundImage")));
			this.deviceButtonAnalysis8.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis8.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis8.BorderWidth = 4;
			this.deviceButtonAnalysis8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis8.IsEnabled = true;
			this.deviceButtonAnalysis8.Location = new Point(1, 344);
			this.deviceButtonAnalysis8.LockoutState = false;
			this.deviceButtonAnalysis8.Name = "deviceButtonAnalysis8";
			this.deviceButtonAnalysis8.ShownValue = 0F;
			this.deviceButtonAnalysis8.ShowValue = false;
			this.deviceButtonAnalysis8.Size = new Size(274, 45);
			this.deviceButtonAnalysis8.TabIndex = 26;
			this.deviceButtonAnalysis8.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis8.ValueDecimals = 0;
			this.deviceButtonAnalysis8.ValueDigits = 0;
			// 
			// deviceButtonAnalysis7
			// 
			this.deviceButtonAnalysis7.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis7.BackgroundImage")));
			this.deviceButtonAnalysis7.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis7.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis7.BorderWidth = 4;
			this.deviceButtonAnalysis7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis7.IsEnabled = true;
			this.deviceButtonAnalysis7.Location = new Point(1, 295);
			this.deviceButtonAnalysis7.LockoutState = false;
			this.deviceButtonAnalysis7.Name = "deviceButtonAnalysis7";
			this.deviceButtonAnalysis7.ShownValue = 0F;
			this.deviceButtonAnalysis7.ShowValue = false;
			this.deviceButtonAnalysis7.Size = new Size(274, 45);
			this.deviceButtonAnalysis7.TabIndex = 25;
			this.deviceButtonAnalysis7.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis7.ValueDecimals = 0;
			this.deviceButtonAnalysis7.ValueDigits = 0;
			// 
			// deviceButtonAnalysis6
			// 
			this.deviceButtonAnalysis6.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis6.BackgroundImage")));
			this.deviceButtonAnalysis6.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis6.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis6.BorderWidth = 4;
			this.deviceButtonAnalysis6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis6.IsEnabled = true;
			this.deviceButtonAnalysis6.Location = new Point(1, 246);
			this.deviceButtonAnalysis6.LockoutState = false;
			this.deviceButtonAnalysis6.Name = "deviceButtonAnalysis6";
			this.deviceButtonAnalysis6.ShownValue = 0F;
			this.deviceButtonAnalysis6.ShowValue = false;
			this.deviceButtonAnalysis6.Size = new Size(274, 45);
			this.deviceButtonAnalysis6.TabIndex = 24;
			this.deviceButtonAnalysis6.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis6.ValueDecimals = 0;
			this.deviceButtonAnalysis6.ValueDigits = 0;
			// 
			// deviceButtonAnalysis5
			// 
			this.deviceButtonAnalysis5.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis5.BackgroundImage")));
			this.deviceButtonAnalysis5.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis5.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis5.BorderWidth = 4;
			this.deviceButtonAnalysis5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis5.IsEnabled = true;
			this.deviceButtonAnalysis5.Location = new Point(1, 197);
			this.deviceButtonAnalysis5.LockoutState = false;
			this.deviceButtonAnalysis5.Name = "deviceButtonAnalysis5";
			this.deviceButtonAnalysis5.ShownValue = 0F;
			this.deviceButtonAnalysis5.ShowValue = false;
			this.deviceButtonAnalysis5.Size = new Size(274, 45);
			this.deviceButtonAnalysis5.TabIndex = 23;
			this.deviceButtonAnalysis5.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis5.ValueDecimals = 0;
			this.deviceButtonAnalysis5.ValueDigits = 0;
			// 
			// deviceButtonAnalysis4
			// 
			this.deviceButtonAnalysis4.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis4.BackgroundImage")));
			this.deviceButtonAnalysis4.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis4.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis4.BorderWidth = 4;
			this.deviceButtonAnalysis4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis4.IsEnabled = true;
			this.deviceButtonAnalysis4.Location = new Point(1, 148);
			this.deviceButtonAnalysis4.LockoutState = false;
			this.deviceButtonAnalysis4.Name = "deviceButtonAnalysis4";
			this.deviceButtonAnalysis4.ShownValue = 0F;
			this.deviceButtonAnalysis4.ShowValue = false;
			this.deviceButtonAnalysis4.Size = new Size(274, 45);
			this.deviceButtonAnalysis4.TabIndex = 22;
			this.deviceButtonAnalysis4.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis4.ValueDecimals = 0;
			this.deviceButtonAnalysis4.ValueDigits = 0;
			// 
			// deviceButtonAnalysis3
			// 
			this.deviceButtonAnalysis3.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis3.BackgroundImage")));
			this.deviceButtonAnalysis3.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis3.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis3.BorderWidth = 4;
			this.deviceButtonAnalysis3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis3.IsEnabled = true;
			this.deviceButtonAnalysis3.Location = new Point(1, 99);
			this.deviceButtonAnalysis3.LockoutState = false;
			this.deviceButtonAnalysis3.Name = "deviceButtonAnalysis3";
			this.deviceButtonAnalysis3.ShownValue = 0F;
			this.deviceButtonAnalysis3.ShowValue = false;
			this.deviceButtonAnalysis3.Size = new Size(274, 45);
			this.deviceButtonAnalysis3.TabIndex = 21;
			this.deviceButtonAnalysis3.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis3.ValueDecimals = 0;
			this.deviceButtonAnalysis3.ValueDigits = 0;
			// 
			// deviceButtonAnalysis2
			// 
			this.deviceButtonAnalysis2.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis2.BackgroundImage")));
			this.deviceButtonAnalysis2.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis2.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis2.BorderWidth = 4;
			this.deviceButtonAnalysis2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis2.IsEnabled = true;
			this.deviceButtonAnalysis2.Location = new Point(1, 50);
			this.deviceButtonAnalysis2.LockoutState = false;
			this.deviceButtonAnalysis2.Name = "deviceButtonAnalysis2";
			this.deviceButtonAnalysis2.ShownValue = 0F;
			this.deviceButtonAnalysis2.ShowValue = false;
			this.deviceButtonAnalysis2.Size = new Size(274, 45);
			this.deviceButtonAnalysis2.TabIndex = 20;
			this.deviceButtonAnalysis2.Text = "Stream #1 Total Sulphur";
			this.deviceButtonAnalysis2.ValueDecimals = 0;
			this.deviceButtonAnalysis2.ValueDigits = 0;
			// 
			// deviceButtonAnalysis1
			// 
			this.deviceButtonAnalysis1.BackgroundImage = ((Image)(resources.GetObject("deviceButtonAnalysis1.BackgroundImage")));
			this.deviceButtonAnalysis1.BorderColorInside = Color.Silver;
			this.deviceButtonAnalysis1.BorderColorOutside = Color.White;
			this.deviceButtonAnalysis1.BorderWidth = 4;
			this.deviceButtonAnalysis1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAnalysis1.IsEnabled = true;
			this.deviceButtonAnalysis1.Location = new Point(1, 1);
			this.deviceButtonAnalysis1.LockoutState = false;
			this.deviceButtonAnalysis1.Name = "deviceButtonAnalysis1";
			this.deviceButtonAnalysis1.ShownValue = 0F;
			this.deviceButtonAnalysis1.ShowValue = false;
			this.deviceButtonAnalysis1.Size = new Size(274, 45);
			this.deviceButtonAnalysis1.TabIndex = 19;
			this.deviceButtonAnalysis1.Text = "Stream #1 H2S";
			this.deviceButtonAnalysis1.ValueDecimals = 0;
			this.deviceButtonAnalysis1.ValueDigits = 0;
			// 
			// deviceControlAnalysisSequence1
			// 
			this.deviceControlAnalysisSequence1.BackgroundImage = ((Image)(resources.GetObject("deviceControlAnalysisSequence1.BackgroundImage")));
			borderInformation1.ColorInside = Color.Gainsboro;
			borderInformation1.ColorOutside = Color.DarkGray;
			borderInformation1.Width = 5;
			this.deviceControlAnalysisSequence1.Border = borderInformation1;
			this.deviceControlAnalysisSequence1.BorderColorInside = Color.Empty;
			this.deviceControlAnalysisSequence1.BorderColorOutside = Color.Empty;
			this.deviceControlAnalysisSequence1.BorderWidth = 0;
			this.deviceControlAnalysisSequence1.IsEnabled = true;
			this.deviceControlAnalysisSequence1.Location = new Point(284, 50);
			this.deviceControlAnalysisSequence1.Name = "deviceControlAnalysisSequence1";
			this.deviceControlAnalysisSequence1.Size = new Size(449, 254);
			this.deviceControlAnalysisSequence1.TabIndex = 18;
			this.deviceControlAnalysisSequence1.Text = "deviceControlAnalysisSequence1";
			this.deviceControlAnalysisSequence1.TitleBackColor = Color.Gray;
			this.deviceControlAnalysisSequence1.TitleColor = Color.WhiteSmoke;
			this.deviceControlAnalysisSequence1.TitleFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			// 
			// UserControlSeq
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Black;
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
			this.ForeColor = Color.WhiteSmoke;
			this.Name = "UserControlSeq";
			this.Size = new Size(738, 554);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
