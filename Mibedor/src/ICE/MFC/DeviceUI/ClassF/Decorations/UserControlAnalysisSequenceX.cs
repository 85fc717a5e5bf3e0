/*
 * Shows ten analysis result slots, a sequence panel and command buttons as one surface that the
 * control paints itself. The children are hidden. Their background images are drawn once into an
 * off-screen surface bitmap. Once a buffer exists, each paint copies that surface into it, draws
 * each enabled child's content and any lockout icons on top, and renders the buffer. OnContentLoad
 * binds the shared command buttons, OnContentChanged binds the slots to the configured analyses
 * and rebuilds the surface, and OnReceiveAnalysisCoreDataUpdate pushes each result set into the
 * slots before asking for a repaint. Mouse presses are hit-tested against the hidden children's
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
   /// <summary>Represents UserControlAnalysisSequenceX.</summary>
   internal class UserControlAnalysisSequenceX : UserControl
   {
	  #region Local variables
	  /// <summary>Graphics buffer.</summary>
	  private BufferedGraphics grafx;

	  /// <summary>The minimized flag.</summary>
	  private bool minimized = true;

	  /// <summary>The surface.</summary>
	  private Bitmap surface = null;

	  /// <summary>The bitmap lockout.</summary>
	  private Bitmap bmpLockout = null;

	  /// <summary>Local DeviceControl array.</summary>
	  private DeviceControl[] allControls;

	  /// <summary>Local devicebutton analysis array.</summary>
	  private DeviceButtonAnalysis[] dbAnalysis = new DeviceButtonAnalysis[10];

	  /// <summary>Local device application.</summary>
	  private IDeviceApplicationX iApp;

	  #endregion Local variables

	  #region Designer variables
	  /// <summary>Required designer variable.</summary>
	  private IContainer components = null;

	  /// <summary>
	  /// Halt, Run and Abort with suffix 1 and 2 form two per-machine groups along the top row; the
	  /// unsuffixed Halt, Unhalt, Clear Latches and Reset Sequence buttons sit below the sequence
	  /// panel.
	  /// </summary>
	  private DeviceButton deviceButtonUnhalt;
	  private DeviceButton deviceButtonHalt;
	  private DeviceButton deviceButtonClearLatches;
	  private DeviceButton deviceButtonAbort1;
	  private DeviceButton deviceButtonResetSequence;
	  /// <summary>
	  /// The ten result slots are stacked down the left column, each 45 px tall at a 49 px pitch (y
	  /// = 1, 50, 99 … 442), with number 1 at the top.
	  /// </summary>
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
	  private DeviceButton deviceButtonHalt1;
	  private DeviceButton deviceButtonRun1;
	  private DeviceButton deviceButtonRun2;
	  private DeviceButton deviceButtonHalt2;
	  private DeviceButton deviceButtonAbort2;
	  #endregion Designer variables

	  /// <summary>Constructor.</summary>
	  public UserControlAnalysisSequenceX()
	  {
		 // The designer fields must exist before the slots and control list below are filled from
		 // them.
		 InitializeComponent();

		 // The slot index is the designer number minus one. It is also the lockout bit index and
		 // the order in which analyses are bound.
		 dbAnalysis[0] = deviceButtonAnalysis1;
		 dbAnalysis[1] = deviceButtonAnalysis2;
		 dbAnalysis[2] = deviceButtonAnalysis3;
		 dbAnalysis[3] = deviceButtonAnalysis4;
		 dbAnalysis[4] = deviceButtonAnalysis5;
		 dbAnalysis[5] = deviceButtonAnalysis6;
		 dbAnalysis[6] = deviceButtonAnalysis7;
		 dbAnalysis[7] = deviceButtonAnalysis8;
		 dbAnalysis[8] = deviceButtonAnalysis9;
		 dbAnalysis[9] = deviceButtonAnalysis10;

		 // Controls keeps the designer's Add order, so allControls is both the paint order and the
		 // hit-test order in OnMouseDown.
		 var list = new List<DeviceControl>();
		 //=====================================================================
		 foreach (var ctr in Controls)
			if (ctr is DeviceControl) list.Add(ctr as DeviceControl);
		 //=====================================================================
		 allControls = list.ToArray();

		 // The lockout icon is a square 8 px smaller than a result button's height: 45 - 8 = 37
		 // px.
		 int sz = deviceButtonAnalysis1.Height - 8;
		 // The resource is copied into a new bitmap of the computed size, so the size of the
		 // stored image does not matter.
		 var bmp = Properties.Resources.encrypted;
		 bmpLockout = new Bitmap(bmp, new Size(sz, sz));
	  }

	  /// <summary>Per user control initialization.</summary>
	  public void OnContentLoad(IDeviceApplicationX pIApp)
	  {
		 // A null application is ignored, and any handlers already bound stay in place.
		 if (pIApp != null)
		 {
			// Kept for OnMouseDown, which sends the machine commands through it and passes its
			// Context to the children.
			iApp = pIApp;

			// Only these four buttons act through OnUserPress; the per-machine buttons are
			// dispatched in OnMouseDown instead.
			deviceButtonResetSequence.OnUserPress = pIApp.ResetStreamSequence;

			deviceButtonHalt.OnUserPress = pIApp.HaltAnalysis;
			deviceButtonUnhalt.OnUserPress = pIApp.UnhaltAnalysis;
			deviceButtonClearLatches.OnUserPress = pIApp.ClearLatches;
		 }
	  }

	  /// <summary>
	  /// Rebinds the ten result slots to the current analyses and repaints the static surface.
	  /// </summary>
	  public void OnContentChanged(IDeviceApplicationX pIApp)
	  {
		 if (pIApp != null)
		 {
			//===============================================================
			// Setup references:
			//===============================================================
			iApp = pIApp;

			// i counts the filled slots and carries over into the clearing loop below.
			int i = 0;

			// Slots fill in order, one per analysis, so at most ten analyses fit; an eleventh
			// would run past dbAnalysis.
			var theAnalyses = (pIApp as IDeviceApplication)[SectionCode.Setup_Analyses] as IHybridAnalyses;
			for (int ii = 0; ii < theAnalyses.Array.Count; ii++)
			   dbAnalysis[i++].Initialize(theAnalyses.Array[ii]);

			// Slots left over after the last analysis get null, e.g. three analyses leave slots 3
			// to 9 cleared.
			for ( ; i < dbAnalysis.Length; i++)
			   dbAnalysis[i].Initialize(null);

			// Each command button gets the same Initialize(null) call that unused result slots
			// get.
			deviceButtonUnhalt.Initialize(null);
			deviceButtonHalt.Initialize(null);
			deviceButtonClearLatches.Initialize(null);

			deviceButtonHalt1.Initialize(null);
			deviceButtonRun1.Initialize(null);
			deviceButtonAbort1.Initialize(null);
			deviceButtonHalt2.Initialize(null);
			deviceButtonRun2.Initialize(null);
			deviceButtonAbort2.Initialize(null);

			deviceButtonResetSequence.Initialize(null);

			var ios = (pIApp as IDeviceApplication)[SectionCode.Setup_IOChannels] as IAcanthaIOCards;

			// This runs after every Initialize call because _updateSurface checks each child's
			// IsEnabled. It draws nothing until OnResize has created the surface.
			_updateSurface();
		 }
	  }

	  /// <summary>
	  /// Sets each slot's lockout marker and value from one result set, then asks for a repaint.
	  /// </summary>
	  public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsF iRes)
	  {
		 //Assign to lockout indicator:
		 uint lockouts = iRes.Lockouts;
		 // Every slot gets its lockout flag, including unbound ones; only enabled slots receive
		 // the new values.
		 for (int i = 0; i < dbAnalysis.Length; i++)
		 {
			// Bit i of Lockouts belongs to slot i, and only bits 0 to 9 are read; 0x5 marks slots
			// 0 and 2.
			dbAnalysis[i].LockoutState = ((lockouts & (1u << i)) != 0);
			if (dbAnalysis[i].IsEnabled) dbAnalysis[i].RefreshOutput(iRes);
		 }
		 //=================================================
		 deviceControlAnalysisSequence1.RefreshOutputX(iRes);

		 // The lockout icons are drawn in OnPaint, so this repaint is what shows the new states.
		 Invalidate();
	  }

	  /// <summary>Update surface.</summary>
	  private void _updateSurface()
	  {
		 // Guards against calls from OnResize that arrive before the constructor has filled
		 // allControls.
		 if (allControls != null)
		 {
			if (surface != null)
			{
			   using (Graphics g = Graphics.FromImage(surface))
			   {
				  // The black fill matches BackColor and shows wherever no enabled child has a
				  // background.
				  g.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);
				  for (int i = 0; i < allControls.Length; i++)
				  {
					 // Disabled children leave black behind. Each image is drawn at its own size
					 // from the child's top-left corner and is not stretched to Bounds.
					 if (allControls[i].IsEnabled && (allControls[i].BackgroundImage != null))
						g.DrawImageUnscaled(allControls[i].BackgroundImage, allControls[i].Bounds);
					 // Children stay hidden because this control paints them itself, backgrounds
					 // here and content in OnPaint.
					 allControls[i].Visible = false;
				  }
			   }
			   Invalidate();
			}
		 }
	  }

	  /// <summary>Bubbles MouseDown event.</summary>
	  /// <param name="e">Mouse event arguments.</param>
	  protected override void OnMouseDown(MouseEventArgs e)
	  {
		 // Only the first control whose bounds hold the point gets the press, because of the
		 // break.
		 base.OnMouseDown(e);
		 //-------------------------------------------------------------------------------------------
		 for (int i = 0; i < allControls.Length; i++)
			if (allControls[i].Bounds.Contains(e.Location))
			{
			   // Machine index 0 is the first Halt/Run/Abort group and 1 the second; these presses
			   // never reach DoMouseDown.
			   if (allControls[i] == deviceButtonHalt1) iApp.SetMachineHaltState(0, true);
			   else if (allControls[i] == deviceButtonRun1) iApp.SetMachineHaltState(0, false);
			   else if (allControls[i] == deviceButtonAbort1) iApp.AbortMachine(0);

			   else if (allControls[i] == deviceButtonHalt2) iApp.SetMachineHaltState(1, true);
			   else if (allControls[i] == deviceButtonRun2) iApp.SetMachineHaltState(1, false);
			   else if (allControls[i] == deviceButtonAbort2) iApp.AbortMachine(1);
			   else allControls[i].DoMouseDown(e, true, iApp.Context);

			   break;
			}
	  }

	  /// <summary>Bubbles Resize event.</summary>
	  /// <param name="e">Event arguments.</param>
	  protected override void OnResize(EventArgs e)
	  {
		 base.OnResize(e);
		 //-------------------------------------------------------------------------------------------
		 var size = ClientRectangle;
		 // Below 10 px in either direction the old buffer and surface are kept and nothing is
		 // reallocated.
		 minimized = (size.Width < 10) || (size.Height < 10);
		 if (!minimized)
		 {
			// The buffer and surface are sized to the client area, so both are rebuilt on every
			// real resize.
			if (grafx != null) grafx.Dispose();
			grafx = null;
			if (surface != null) surface.Dispose();
			surface = null;

			var currentContext = BufferedGraphicsManager.Current;
			// Setting MaximumBuffer to the client size keeps the allocation below within the
			// shared context's reusable buffer.
			currentContext.MaximumBuffer = size.Size;

			// The buffer is allocated over ClientRectangle, so Render in OnPaint covers the whole
			// client area.
			grafx = currentContext.Allocate(CreateGraphics(), ClientRectangle);
			grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

			// The new surface starts empty; _updateSurface fills it, and its Invalidate schedules
			// the first buffered paint.
			surface = new Bitmap(size.Width, size.Height);
			_updateSurface();
		 }
	  }

	  protected override void OnPaintBackground(PaintEventArgs e)
	  {
		 // While the buffer exists it covers the whole client area, so the base background is
		 // skipped.
		 if (grafx == null) base.OnPaintBackground(e);
	  }

	  protected override void OnPaint(PaintEventArgs e)
	  {
		 // Until OnResize builds a buffer, standard painting is used, so no children or lockout
		 // icons appear.
		 if (grafx == null) base.OnPaint(e);
		 else
		 {
			// The buffer's Graphics persists between paints, so clip and transform are reset
			// before each frame.
			grafx.Graphics.ResetClip();
			grafx.Graphics.ResetTransform();

			// The surface goes down first so that child content and lockout icons overlay the
			// static backgrounds.
			grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
			// Children paint in allControls order, so a later child draws over an earlier one
			// where they overlap.
			for (int i = 0; i < allControls.Length; i++)
			   if (allControls[i].IsEnabled) allControls[i].Paint(grafx.Graphics);

			for (int i = 0; i < dbAnalysis.Length; i++)
			   if ((dbAnalysis[i].IsEnabled) && dbAnalysis[i].LockoutState)
			   {
				  // The icon sits 8 px in from the slot's right edge and 7 px below its top.
				  int x = dbAnalysis[i].Bounds.Right - (bmpLockout.Width + 8);
				  // For slot 0 at x 1 and width 274, with a 37 px icon: x = 275 - (37 + 8) = 230
				  // and y = 1 + 7 = 8, so the icon ends at 45, inside the slot's bottom edge at
				  // 46.
				  int y = dbAnalysis[i].Bounds.Top + 7;
				  grafx.Graphics.DrawImageUnscaled(bmpLockout, x, y);
			   }

			// Render copies the buffer onto the Graphics it was allocated for, not onto
			// e.Graphics.
			grafx.Render();
		 }
	  }

	  /// <summary>Sends a bit command to the device.</summary>
	  /// <param name="bitIndex">Bit index.</param>
	  /// <param name="state">Bit state.</param>
	  private void _sendCommand(uint bitIndex, bool state)
	  {
		 MemoryStream ms = new MemoryStream();
		 // The payload is a single byte: 1 when the bit is set, 0 when it is cleared.
		 ms.WriteByte((byte)(state ? 0x01 : 0x00));
		 //--------------------------------------------------------------------------------------
		 uint key = DeviceCore.CreateBitKey(OSAccessCode.Device_Control, 8, bitIndex);
		 // No name and no receive callback are given, so nothing here waits for or handles a
		 // reply.
		 CommAPI.Write(iApp.Link, (string)null, key, ms, (CommOnReceiveData)null);
	  }

	  /// <summary>Dispose any used resources.</summary>
	  protected override void Dispose(bool disposing)
	  {
		 // Only the designer container is disposed here; the designer buttons were constructed
		 // with it passed in.
		 if (disposing && (components != null))
		 {
			components.Dispose();
		 }
		 base.Dispose(disposing);
	  }

	  #region Component Designer generated code
	  /// <summary>Required method for Designer support.</summary>
	  private void InitializeComponent()
	  {
		 this.components = new Container();
		 ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlAnalysisSequenceX));
		 BorderInformation borderInformation1 = new BorderInformation();
		 this.deviceButtonUnhalt = new DeviceButton(this.components);
		 this.deviceButtonHalt = new DeviceButton(this.components);
		 this.deviceButtonClearLatches = new DeviceButton(this.components);
		 this.deviceButtonAbort1 = new DeviceButton(this.components);
		 this.deviceButtonResetSequence = new DeviceButton(this.components);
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
		 this.deviceButtonHalt1 = new DeviceButton(this.components);
		 this.deviceButtonRun1 = new DeviceButton(this.components);
		 this.deviceButtonRun2 = new DeviceButton(this.components);
		 this.deviceButtonHalt2 = new DeviceButton(this.components);
		 this.deviceButtonAbort2 = new DeviceButton(this.components);
		 this.SuspendLayout();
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
		 this.deviceButtonUnhalt.Location = new Point(511, 354);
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
		 this.deviceButtonHalt.Location = new Point(395, 354);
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
		 this.deviceButtonAbort1.Location = new Point(446, 1);
		 this.deviceButtonAbort1.Name = "deviceButtonAbort1";
		 this.deviceButtonAbort1.Size = new Size(60, 45);
		 this.deviceButtonAbort1.TabIndex = 31;
		 this.deviceButtonAbort1.Text = "Abort";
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
		 this.deviceButtonResetSequence.Location = new Point(284, 306);
		 this.deviceButtonResetSequence.Name = "deviceButtonResetSequence";
		 this.deviceButtonResetSequence.Size = new Size(449, 45);
		 this.deviceButtonResetSequence.TabIndex = 30;
		 this.deviceButtonResetSequence.Text = "Reset Analysis Sequence ";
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
		 // deviceButtonHalt1
		 // 
		 this.deviceButtonHalt1.BackgroundImage = ((Image)(resources.GetObject("deviceButtonHalt1.BackgroundImage")));
		 this.deviceButtonHalt1.BorderColorInside = Color.White;
		 this.deviceButtonHalt1.BorderColorOutside = Color.DarkGray;
		 this.deviceButtonHalt1.BorderWidth = 4;
		 this.deviceButtonHalt1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		 this.deviceButtonHalt1.ForeColor = Color.Red;
		 this.deviceButtonHalt1.IsEnabled = true;
		 this.deviceButtonHalt1.LanguageID = -1;
		 this.deviceButtonHalt1.Location = new Point(284, 1);
		 this.deviceButtonHalt1.Name = "deviceButtonHalt1";
		 this.deviceButtonHalt1.Size = new Size(78, 45);
		 this.deviceButtonHalt1.TabIndex = 37;
		 this.deviceButtonHalt1.Text = "Halt";
		 // 
		 // deviceButtonRun1
		 // 
		 this.deviceButtonRun1.BackgroundImage = ((Image)(resources.GetObject("deviceButtonRun1.BackgroundImage")));
		 this.deviceButtonRun1.BorderColorInside = Color.White;
		 this.deviceButtonRun1.BorderColorOutside = Color.DarkGray;
		 this.deviceButtonRun1.BorderWidth = 4;
		 this.deviceButtonRun1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		 this.deviceButtonRun1.ForeColor = Color.LawnGreen;
		 this.deviceButtonRun1.IsEnabled = true;
		 this.deviceButtonRun1.LanguageID = -1;
		 this.deviceButtonRun1.Location = new Point(365, 1);
		 this.deviceButtonRun1.Name = "deviceButtonRun1";
		 this.deviceButtonRun1.Size = new Size(78, 45);
		 this.deviceButtonRun1.TabIndex = 38;
		 this.deviceButtonRun1.Text = "Run";
		 // 
		 // deviceButtonRun2
		 // 
		 this.deviceButtonRun2.BackgroundImage = ((Image)(resources.GetObject("deviceButtonRun2.BackgroundImage")));
		 this.deviceButtonRun2.BorderColorInside = Color.White;
		 this.deviceButtonRun2.BorderColorOutside = Color.DarkGray;
		 this.deviceButtonRun2.BorderWidth = 4;
		 this.deviceButtonRun2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		 this.deviceButtonRun2.ForeColor = Color.LawnGreen;
		 this.deviceButtonRun2.IsEnabled = true;
		 this.deviceButtonRun2.LanguageID = -1;
		 this.deviceButtonRun2.Location = new Point(592, 1);
		 this.deviceButtonRun2.Name = "deviceButtonRun2";
		 this.deviceButtonRun2.Size = new Size(78, 45);
		 this.deviceButtonRun2.TabIndex = 41;
		 this.deviceButtonRun2.Text = "Run";
		 // 
		 // deviceButtonHalt2
		 // 
		 this.deviceButtonHalt2.BackgroundImage = ((Image)(resources.GetObject("deviceButtonHalt2.BackgroundImage")));
		 this.deviceButtonHalt2.BorderColorInside = Color.White;
		 this.deviceButtonHalt2.BorderColorOutside = Color.DarkGray;
		 this.deviceButtonHalt2.BorderWidth = 4;
		 this.deviceButtonHalt2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		 this.deviceButtonHalt2.ForeColor = Color.Red;
		 this.deviceButtonHalt2.IsEnabled = true;
		 this.deviceButtonHalt2.LanguageID = -1;
		 this.deviceButtonHalt2.Location = new Point(511, 1);
		 this.deviceButtonHalt2.Name = "deviceButtonHalt2";
		 this.deviceButtonHalt2.Size = new Size(78, 45);
		 this.deviceButtonHalt2.TabIndex = 40;
		 this.deviceButtonHalt2.Text = "Halt";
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
		 this.deviceButtonAbort2.Location = new Point(673, 1);
		 this.deviceButtonAbort2.Name = "deviceButtonAbort2";
		 this.deviceButtonAbort2.Size = new Size(60, 45);
		 this.deviceButtonAbort2.TabIndex = 39;
		 this.deviceButtonAbort2.Text = "Abort";
		 // 
		 // UserControlAnalysisSequenceX
		 // 
		 this.AutoScaleDimensions = new SizeF(6F, 13F);
		 this.AutoScaleMode = AutoScaleMode.Font;
		 this.BackColor = Color.Black;
		 this.Controls.Add(this.deviceButtonRun2);
		 this.Controls.Add(this.deviceButtonHalt2);
		 this.Controls.Add(this.deviceButtonAbort2);
		 this.Controls.Add(this.deviceButtonRun1);
		 this.Controls.Add(this.deviceButtonHalt1);
		 this.Controls.Add(this.deviceButtonUnhalt);
		 this.Controls.Add(this.deviceButtonHalt);
		 this.Controls.Add(this.deviceButtonClearLatches);
		 this.Controls.Add(this.deviceButtonAbort1);
		 this.Controls.Add(this.deviceButtonResetSequence);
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
		 this.Name = "UserControlAnalysisSequenceX";
		 this.Size = new Size(738, 554);
		 this.ResumeLayout(false);
	  }
	  #endregion Component Designer generated code
   }
}
