/*
 * Builds a fixed panel of device display controls (stream buttons, discrete displays, alarm lamps,
 * analog gauges, a stream sequence and six command buttons) and paints them itself instead of
 * letting WinForms draw each child. The constructor groups the designer children into typed lists.
 * OnContentLoad and OnContentChanged bind those lists to sections read from the owner, then
 * repaint a static bitmap of the enabled children's backgrounds and hide every device child.
 * OnPaint copies that bitmap into a buffered graphics and lets each child draw its live state on
 * top, while ShowData pushes poll results into the children and invalidates. Since the children
 * are hidden, OnMouseDown hit-tests their bounds and forwards clicks. OnResize must have allocated
 * the buffer and bitmap before any of this drawing takes effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop.Geometrics;

namespace Mibedor.ICE.Devices.ClassC.AnalogEx
{
	internal class AExControlView1 : UserControl
	{
		#region Members
		/// <summary>
		/// Stays null with the parameterless constructor, and then _mapControls binds nothing.
		/// </summary>
		private IDeviceApplication owner;
		/// <summary>
		/// Each list's order is fixed by _capture, and list index i is matched to item i of the
		/// owner's configuration and of the results in ShowData.
		/// </summary>
		private List<DeviceButtonStream> bStreams = new List<DeviceButtonStream>();
		private List<DeviceDiscreteDisplay> bDO = new List<DeviceDiscreteDisplay>();
		private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
		private List<DeviceAnalogIO> bAOs = new List<DeviceAnalogIO>();
		/// <summary>
		/// True when the client area is under 10 pixels wide or high; OnResize then keeps the
		/// previous buffers.
		/// </summary>
		private bool minimized = true;
		/// <summary>
		/// Back buffer created in OnResize; while it is null, painting falls back to the base
		/// class.
		/// </summary>
		private BufferedGraphics grafx;
		/// <summary>
		/// Bitmap the size of the client area that holds the static backgrounds of enabled
		/// children; it is redrawn by _updateSurface.
		/// </summary>
		private Bitmap surface = null;
		/// <summary>
		/// Holds the number of stream buttons mapped by the last _mapStreams call: 3 polls give 3,
		/// and 14 polls give 10.
		/// </summary>
		private int enabledStreamCount = 1;
		/// <summary>
		/// Passed to a child's DoMouseDown when it is clicked.
		/// </summary>
		private bool isPolling = false;
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Leaves owner null, so the view shows the designer defaults and binds no commands.
		/// </summary>
		public AExControlView1()
		{
			InitializeComponent();

			// Must follow InitializeComponent, because the device fields are only created there.
			_capture();
		}

		public AExControlView1(IDeviceApplication pIApp)
		{
			owner = pIApp;
			InitializeComponent();

			_capture();
		}
		#endregion

		#region User Methods
		/// <summary>
		/// Read on each click and handed to the clicked child.
		/// </summary>
		public bool IsPolling
		{
			get { return isPolling; }
			set { isPolling = value; }
		}

		// Called prior to drawing a view
		public void OnContentLoad()
		{
			// Loading and changing content both run the same full remap.
			_mapControls();
		}

		// Called to apply changes if configuration is dirty or clean
		public void OnContentChanged()
		{
			_mapControls();
		}

		// Called when the polling state changes (if you need to know)
		public void SetPollingState(bool enable)
		{
		}

		// ICore user method that accepts IO data from the device stream and the 
		// core will display the data, if the method is declared.
		public void ShowData(ICoreResults res)
		{
			//  Streams
			for (int loop = 0; loop < bStreams.Count; loop++)
			{
				// Only stream buttons that _mapStreams left enabled are refreshed; buttons with no
				// poll behind them are skipped.
				if (bStreams[loop].IsEnabled)
					bStreams[loop].RefreshOutput(res);
			}
			//  Discretes
			for (int loop = 0; loop < bDO.Count; loop++)
			{
				// _mapDI0 never changes IsEnabled, so all twelve displays keep the designer value
				// of true and are refreshed.
				if (bDO[loop].IsEnabled)
					bDO[loop].RefreshOutput(res);
			}
			//  Alarms
			for (int loop = 0; loop < bAlms.Count; loop++)
				bAlms[loop].RefreshOutput(res);
			//  Stream Seq
			deviceStreamSequence1.RefreshOutput(res);
			//  Analogs
			for (int loop = 0; loop < bAOs.Count; loop++)
				bAOs[loop].Value = res.AOs[loop].InputValue;
			
			// Schedules OnPaint, which draws the new values from the children onto the back
			// buffer.
			this.Invalidate();
		}
		#endregion

		#region Copied Methods
		// We'll put all our controls in a list for easier access
		private void _capture()
		{
			// The command buttons get no data object; their action comes from the OnUserPress
			// delegates set in _mapControls.
			deviceButtonAbort.Initialize(null);
			deviceButtonResetSeq.Initialize(null);
			deviceButtonRunSeq.Initialize(null);
			deviceButtonHaltAnalysis.Initialize(null);
			deviceButtonCancelHalt.Initialize(null);
			deviceButtonClearLatches.Initialize(null);

			// Stream1 is index 0, so it takes poll 0 in _mapStreams.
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

			// Relays R1 to R4 take discrete outputs 0 to 3, and virtual VI1 to VI8 take 4 to 11.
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

			// Lamp1 to Lamp32 take alarm setups 0 to 31 in order.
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

			// Gauge i shows res.AOs[i] in ShowData, so the results must carry at least eight
			// analog entries.
			bAOs.Add(deviceAnalogIO1);
			bAOs.Add(deviceAnalogIO2);
			bAOs.Add(deviceAnalogIO3);
			bAOs.Add(deviceAnalogIO4);
			bAOs.Add(deviceAnalogIO5);
			bAOs.Add(deviceAnalogIO6);
			bAOs.Add(deviceAnalogIO7);
			bAOs.Add(deviceAnalogIO8);

			deviceStreamSequence1.Initialize(null);
		}

		// We'll map aspects of the virtual analog to our controls
		private void _mapControls()
		{
			// Nothing is rebound without an owner. The surface is rebuilt last so that it reflects
			// the enable and visibility states just set by the map methods.
			if (owner != null)
			{
				//  Stream Sequence
				deviceStreamSequence1.Enabled = true;
				//  Buttons
				deviceButtonAbort.OnUserPress		= owner.AbortCurrentStream;
				// Each assignment replaces the previous delegate, so repeated content changes do
				// not stack handlers.
				deviceButtonResetSeq.OnUserPress	= owner.ResetStreamSequence;
				deviceButtonRunSeq.OnUserPress		= owner.RunStreamSequence;
				deviceButtonHaltAnalysis.OnUserPress	= owner.HaltAnalysis;
				deviceButtonCancelHalt.OnUserPress		= owner.UnhaltAnalysis;
				deviceButtonClearLatches.OnUserPress	= owner.ClearLatches;
				//  Streams
				_mapStreams();
				//  Digital Outputs are Discrete
				_mapDI0();
				// Digital Inputs are Alarms
				_mapAlarms();
				//  Analog Outputs
				_mapAnalogOutputs();

				//  OK
				_updateSurface();
			}
		}

		private void _mapStreams()
		{
			// The as cast yields null when the section does not implement the interface, and then
			// the stream buttons keep their current state.
			IModbusMasterRead mastr = owner[SectionCode.Setup_Streams] as IModbusMasterRead;
			if (mastr != null)
			{
				// Caps the mapping at the 10 buttons. Example: with 3 polls, buttons 0 to 2 are
				// enabled and initialized, and buttons 3 to 9 are disabled and hidden.
				int enableCount = Math.Min(mastr.Polls.Count, bStreams.Count);
				int index = 0;
				enabledStreamCount = enableCount;
				//  Map and enable polls as port indicates
				for (int loop = 0; loop < enableCount; loop++)
				{
					DeviceButtonStream stream = bStreams[index];
					// index equals loop inside this loop, so both refer to the same button.
					bStreams[loop].IsEnabled = stream.Visible = true;

					bStreams[index].Initialize(mastr.Polls[index]);
					index++;
				}
				//  Make the remaining ones invisible
				while (index < bStreams.Count)
				{
					// Disabled buttons are skipped by ShowData, and _updateSurface does not draw
					// their backgrounds.
					DeviceButtonStream stream = bStreams[index];
					bStreams[index].IsEnabled = stream.Visible = false;
					index++;
				}
			}
		}

		private void _mapDI0()
		{
			IDiscreteOuts outs = owner[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

			if (outs != null)
			{
				// Indexes all 12 displays, so DiscreteOutputs must hold at least 12 entries; no
				// display is ever disabled here.
				for (int loop = 0; loop < bDO.Count; loop++)
					bDO[loop].Initialize(outs.DiscreteOutputs[loop]);
			}
		}

		private void _mapAlarms()
		{
			IAlarms alarms = owner[SectionCode.Setup_Alarms] as IAlarms;

			if (alarms != null)
			{
				// bAlms is indexed by the setup position, so AlarmSetups must hold no more than 32
				// entries. Example: 5 setups enable lamps 0 to 4 and hide lamps 5 to 31.
				int loop = 0;
				//  Valid records
				while (loop < alarms.AlarmSetups.Count)
				{
					bAlms[loop].Initialize(alarms.AlarmSetups[loop]);
					DeviceAlarmLamp lmp = bAlms[loop];
					bAlms[loop].IsEnabled = lmp.Visible = true;
					loop++;
				}
				//  Make the remaining ones invisible
				while (loop < bAlms.Count)
				{
					DeviceAlarmLamp lmp = bAlms[loop];
					bAlms[loop].IsEnabled = lmp.Visible = false;
					loop++;
				}
			}
		}

		private void _mapAnalogOutputs()
		{
			IAnalogOuts ao = owner[SectionCode.Setup_Analog_Output] as IAnalogOuts;
			if (ao != null)
			{
				// The axis runs from InputZero to InputSpan of the matching output, and it is set
				// before Initialize receives that output.
				for (int index = 0; index < ao.AnalogOutputs.Count; index++)
				{
					bAOs[index].Enabled = true;
					bAOs[index].AxisMaximum = ao.AnalogOutputs[index].InputSpan;
					bAOs[index].AxisMinimum = ao.AnalogOutputs[index].InputZero;
					bAOs[index].Initialize(ao.AnalogOutputs[index]);
				}
				// Sets the WinForms Enabled property rather than IsEnabled, so these gauges still
				// have their backgrounds drawn and still receive values in ShowData.
				for (int index = ao.AnalogOutputs.Count; index < bAOs.Count; index++)
					bAOs[index].Enabled = false;
			}
		}

		// Updates background image of the UserControl
		private void _updateSurface()
		{
			// Does nothing until OnResize has created the bitmap.
			if (surface != null)
			{
				using (Graphics gx = Graphics.FromImage(surface))
				{
					//  Background
					gx.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

					foreach (Control c in Controls)
					{
						if (c is DeviceControl)
						{
							// Each background image is drawn unscaled at the child's bounds, once
							// per rebuild instead of once per paint.
							if (((DeviceControl)c).IsEnabled)
								if (c.BackgroundImage != null)
									gx.DrawImageUnscaled(c.BackgroundImage, c.Bounds);
							// Every device child is hidden, enabled or not, so only OnPaint draws
							// them and their clicks reach this control instead.
							c.Visible = false;
						}
					}
				}

				this.Invalidate();
			}
		}
		#endregion

		#region User Commands
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Hidden children get no mouse events, so the click point is tested against each
			// child's bounds in Controls order.
			for (int loop = 0; loop < Controls.Count; loop++)
			{
				if (Controls[loop].Bounds.Contains(e.Location))
				{
					if (Controls[loop] is DeviceControl)
						((DeviceControl)Controls[loop]).DoMouseDown(e, isPolling, owner.Context);
					// The loop stops at the first hit even when that child is not a device
					// control, so overlapping children behind it are never reached.
					break;
				}
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			Rectangle rect = ClientRectangle;
			// Example: 805×547 reallocates; 805×5 counts as minimized and keeps the old buffer and
			// bitmap.
			minimized = rect.Width < 10 || rect.Height < 10;

			if (!minimized)
			{
				//  Dispose of current backbuffer
				if (grafx != null) grafx.Dispose();
				// The old buffer and bitmap are released before their replacements are made at the
				// new size.
				grafx = null;
				if (surface != null) surface.Dispose();
				surface = null;
				//  Redefine...
				BufferedGraphicsContext context = BufferedGraphicsManager.Current;
				// Sets the largest buffer the shared context keeps to the current client size.
				context.MaximumBuffer = rect.Size;
				// The buffer targets this control's window and is shown by grafx.Render in
				// OnPaint.
				grafx = context.Allocate(this.CreateGraphics(), rect);
				grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				//  ... and surface
				surface = new Bitmap(rect.Width, rect.Height);
				//  Ok
				_updateSurface();
			}
		}

		// Don't draw, it clears our back-buffer.
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//  Only if we don't have a back-buffer
			if (grafx == null)
				base.OnPaintBackground(e);
		}

		// Draw our back-buffer if we have one.
		protected override void OnPaint(PaintEventArgs e)
		{
			if (grafx == null)
				base.OnPaint(e);
			else
			{
				// The buffer graphics persists across paints, so clip and transform are cleared
				// before each frame.
				grafx.Graphics.ResetClip();
				grafx.Graphics.ResetTransform();
				//  Create an image to our backing surface (copy vs. control redraw)
				grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
				//  Led's and stuff are dynamic
				for (int loop = 0; loop < Controls.Count; loop++)
				{
					// Every device child draws itself onto the buffer, including hidden and
					// disabled ones, with round gauges taking the same Paint call as the rest.
					if (Controls[loop] is DeviceControl)
						if (Controls[loop] is DeviceGaugeRound)
							((DeviceControl)Controls[loop]).Paint(grafx.Graphics);
						else
							((DeviceControl)Controls[loop]).Paint(grafx.Graphics);
				}
				//  Ok
				grafx.Render();
			}
		}

		/// <summary>
		/// When disposing, the bitmap and the designer container are released first, and the
		/// container disposes the device controls built with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//  Anything not disposed of manually
			if (disposing)
				surface.Dispose();
			//  Dispose of our components
			if (disposing && (components != null))
				components.Dispose();
			//  Bass class
			base.Dispose(disposing);
		}

		#endregion
		
		#region Designer generated code
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// These fields are set only in InitializeComponent; their locations and sizes are the
		/// bounds that _updateSurface and OnMouseDown use.
		/// </summary>
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream10;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream9;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream deviceButtonStream1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp32;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp31;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp30;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp29;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp28;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp27;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp26;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp25;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp24;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp23;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp22;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp21;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp20;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp19;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp18;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp17;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp16;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp15;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp14;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp13;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp12;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp11;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp10;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp9;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp deviceAlarmLamp1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO1;
		/// <summary>
		/// The stream sequence is built without the components container, unlike the other device
		/// controls.
		/// </summary>
		private Mibedor.ICE.Desktop.Geometrics.DeviceStreamSequence deviceStreamSequence1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonClearLatches;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonHaltAnalysis;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonAbort;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonResetSeq;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonRunSeq;
		private Mibedor.ICE.Desktop.Geometrics.DeviceButton deviceButtonCancelHalt;

		/// <summary>
		/// Creates and lays out every child with IsEnabled set to true and adds them to Controls in
		/// the order OnMouseDown searches; the view is 805×547.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AExControlView1));
			BorderInformation borderInformation1 = new BorderInformation();
			this.deviceButtonStream10 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream9 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream8 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream7 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream6 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream5 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream4 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream3 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream2 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceButtonStream1 = new Mibedor.ICE.Desktop.Geometrics.DeviceButtonStream(this.components);
			this.deviceDiscreteDisplayR4 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayR3 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayR2 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayR1 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI8 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI7 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI6 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI5 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI4 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI3 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI2 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteDisplayVI1 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceAlarmLamp32 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp31 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp30 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp29 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp28 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp27 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp26 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp25 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp24 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp23 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp22 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp21 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp20 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp19 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp18 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp17 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp16 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp15 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp14 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp13 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp12 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp11 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp10 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp9 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp8 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp7 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp6 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp5 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp4 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp3 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp2 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAlarmLamp1 = new Mibedor.ICE.Desktop.Geometrics.DeviceAlarmLamp(this.components);
			this.deviceAnalogIO1 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceStreamSequence1 = new Mibedor.ICE.Desktop.Geometrics.DeviceStreamSequence();
			this.deviceAnalogIO2 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO3 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO4 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO5 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO6 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO7 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO8 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceButtonClearLatches = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.deviceButtonHaltAnalysis = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.deviceButtonAbort = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.deviceButtonResetSeq = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.deviceButtonRunSeq = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.deviceButtonCancelHalt = new Mibedor.ICE.Desktop.Geometrics.DeviceButton(this.components);
			this.SuspendLayout();
			// 
			// deviceButtonStream10
			// 
			this.deviceButtonStream10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream10.BackgroundImage")));
			this.deviceButtonStream10.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream10.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream10.BorderWidth = 3;
			this.deviceButtonStream10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream10.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream10.IsEnabled = true;
			this.deviceButtonStream10.Location = new System.Drawing.Point(5, 337);
			this.deviceButtonStream10.Name = "deviceButtonStream10";
			this.deviceButtonStream10.ShownValue = 0F;
			this.deviceButtonStream10.ShowValue = false;
			this.deviceButtonStream10.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream10.TabIndex = 154;
			this.deviceButtonStream10.Text = "Stream";
			this.deviceButtonStream10.ValueDecimals = 2;
			this.deviceButtonStream10.ValueDigits = 6;
			// 
			// deviceButtonStream9
			// 
			this.deviceButtonStream9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream9.BackgroundImage")));
			this.deviceButtonStream9.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream9.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream9.BorderWidth = 3;
			this.deviceButtonStream9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream9.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream9.IsEnabled = true;
			this.deviceButtonStream9.Location = new System.Drawing.Point(5, 300);
			this.deviceButtonStream9.Name = "deviceButtonStream9";
			this.deviceButtonStream9.ShownValue = 0F;
			this.deviceButtonStream9.ShowValue = false;
			this.deviceButtonStream9.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream9.TabIndex = 153;
			this.deviceButtonStream9.Text = "Stream";
			this.deviceButtonStream9.ValueDecimals = 2;
			this.deviceButtonStream9.ValueDigits = 6;
			// 
			// deviceButtonStream8
			// 
			this.deviceButtonStream8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream8.BackgroundImage")));
			this.deviceButtonStream8.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream8.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream8.BorderWidth = 3;
			this.deviceButtonStream8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream8.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream8.IsEnabled = true;
			this.deviceButtonStream8.Location = new System.Drawing.Point(5, 263);
			this.deviceButtonStream8.Name = "deviceButtonStream8";
			this.deviceButtonStream8.ShownValue = 0F;
			this.deviceButtonStream8.ShowValue = false;
			this.deviceButtonStream8.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream8.TabIndex = 152;
			this.deviceButtonStream8.Text = "Stream";
			this.deviceButtonStream8.ValueDecimals = 2;
			this.deviceButtonStream8.ValueDigits = 6;
			// 
			// deviceButtonStream7
			// 
			this.deviceButtonStream7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream7.BackgroundImage")));
			this.deviceButtonStream7.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream7.BorderWidth = 3;
			this.deviceButtonStream7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream7.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream7.IsEnabled = true;
			this.deviceButtonStream7.Location = new System.Drawing.Point(5, 226);
			this.deviceButtonStream7.Name = "deviceButtonStream7";
			this.deviceButtonStream7.ShownValue = 0F;
			this.deviceButtonStream7.ShowValue = false;
			this.deviceButtonStream7.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream7.TabIndex = 151;
			this.deviceButtonStream7.Text = "Stream";
			this.deviceButtonStream7.ValueDecimals = 2;
			this.deviceButtonStream7.ValueDigits = 6;
			// 
			// deviceButtonStream6
			// 
			this.deviceButtonStream6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream6.BackgroundImage")));
			this.deviceButtonStream6.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream6.BorderWidth = 3;
			this.deviceButtonStream6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream6.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream6.IsEnabled = true;
			this.deviceButtonStream6.Location = new System.Drawing.Point(5, 189);
			this.deviceButtonStream6.Name = "deviceButtonStream6";
			this.deviceButtonStream6.ShownValue = 0F;
			this.deviceButtonStream6.ShowValue = false;
			this.deviceButtonStream6.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream6.TabIndex = 150;
			this.deviceButtonStream6.Text = "Stream";
			this.deviceButtonStream6.ValueDecimals = 2;
			this.deviceButtonStream6.ValueDigits = 6;
			// 
			// deviceButtonStream5
			// 
			this.deviceButtonStream5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream5.BackgroundImage")));
			this.deviceButtonStream5.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream5.BorderWidth = 3;
			this.deviceButtonStream5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream5.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream5.IsEnabled = true;
			this.deviceButtonStream5.Location = new System.Drawing.Point(5, 152);
			this.deviceButtonStream5.Name = "deviceButtonStream5";
			this.deviceButtonStream5.ShownValue = 0F;
			this.deviceButtonStream5.ShowValue = false;
			this.deviceButtonStream5.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream5.TabIndex = 149;
			this.deviceButtonStream5.Text = "Stream";
			this.deviceButtonStream5.ValueDecimals = 2;
			this.deviceButtonStream5.ValueDigits = 6;
			// 
			// deviceButtonStream4
			// 
			this.deviceButtonStream4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream4.BackgroundImage")));
			this.deviceButtonStream4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream4.BorderWidth = 3;
			this.deviceButtonStream4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream4.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream4.IsEnabled = true;
			this.deviceButtonStream4.Location = new System.Drawing.Point(5, 115);
			this.deviceButtonStream4.Name = "deviceButtonStream4";
			this.deviceButtonStream4.ShownValue = 0F;
			this.deviceButtonStream4.ShowValue = false;
			this.deviceButtonStream4.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream4.TabIndex = 148;
			this.deviceButtonStream4.Text = "Stream";
			this.deviceButtonStream4.ValueDecimals = 2;
			this.deviceButtonStream4.ValueDigits = 6;
			// 
			// deviceButtonStream3
			// 
			this.deviceButtonStream3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream3.BackgroundImage")));
			this.deviceButtonStream3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream3.BorderWidth = 3;
			this.deviceButtonStream3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream3.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream3.IsEnabled = true;
			this.deviceButtonStream3.Location = new System.Drawing.Point(5, 77);
			this.deviceButtonStream3.Name = "deviceButtonStream3";
			this.deviceButtonStream3.ShownValue = 0F;
			this.deviceButtonStream3.ShowValue = false;
			this.deviceButtonStream3.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream3.TabIndex = 147;
			this.deviceButtonStream3.Text = "Stream";
			this.deviceButtonStream3.ValueDecimals = 2;
			this.deviceButtonStream3.ValueDigits = 6;
			// 
			// deviceButtonStream2
			// 
			this.deviceButtonStream2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream2.BackgroundImage")));
			this.deviceButtonStream2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream2.BorderWidth = 3;
			this.deviceButtonStream2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream2.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream2.IsEnabled = true;
			this.deviceButtonStream2.Location = new System.Drawing.Point(5, 40);
			this.deviceButtonStream2.Name = "deviceButtonStream2";
			this.deviceButtonStream2.ShownValue = 0F;
			this.deviceButtonStream2.ShowValue = false;
			this.deviceButtonStream2.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream2.TabIndex = 146;
			this.deviceButtonStream2.Text = "Stream";
			this.deviceButtonStream2.ValueDecimals = 2;
			this.deviceButtonStream2.ValueDigits = 6;
			// 
			// deviceButtonStream1
			// 
			this.deviceButtonStream1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream1.BackgroundImage")));
			this.deviceButtonStream1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonStream1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonStream1.BorderWidth = 3;
			this.deviceButtonStream1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonStream1.ForeColor = System.Drawing.Color.White;
			this.deviceButtonStream1.IsEnabled = true;
			this.deviceButtonStream1.Location = new System.Drawing.Point(5, 3);
			this.deviceButtonStream1.Name = "deviceButtonStream1";
			this.deviceButtonStream1.ShownValue = 0F;
			this.deviceButtonStream1.ShowValue = false;
			this.deviceButtonStream1.Size = new System.Drawing.Size(154, 33);
			this.deviceButtonStream1.TabIndex = 145;
			this.deviceButtonStream1.Text = "Stream";
			this.deviceButtonStream1.ValueDecimals = 2;
			this.deviceButtonStream1.ValueDigits = 6;
			// 
			// deviceDiscreteDisplayR4
			// 
			this.deviceDiscreteDisplayR4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR4.BackgroundImage")));
			this.deviceDiscreteDisplayR4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayR4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayR4.BorderWidth = 3;
			this.deviceDiscreteDisplayR4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayR4.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayR4.IsEnabled = true;
			this.deviceDiscreteDisplayR4.Location = new System.Drawing.Point(280, 376);
			this.deviceDiscreteDisplayR4.Name = "deviceDiscreteDisplayR4";
			this.deviceDiscreteDisplayR4.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayR4.TabIndex = 158;
			this.deviceDiscreteDisplayR4.Text = "Relay #4";
			this.deviceDiscreteDisplayR4.DIOValue = true;
			this.deviceDiscreteDisplayR4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayR3
			// 
			this.deviceDiscreteDisplayR3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR3.BackgroundImage")));
			this.deviceDiscreteDisplayR3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayR3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayR3.BorderWidth = 3;
			this.deviceDiscreteDisplayR3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayR3.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayR3.IsEnabled = true;
			this.deviceDiscreteDisplayR3.Location = new System.Drawing.Point(188, 376);
			this.deviceDiscreteDisplayR3.Name = "deviceDiscreteDisplayR3";
			this.deviceDiscreteDisplayR3.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayR3.TabIndex = 157;
			this.deviceDiscreteDisplayR3.Text = "Relay #3";
			this.deviceDiscreteDisplayR3.DIOValue = true;
			this.deviceDiscreteDisplayR3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayR2
			// 
			this.deviceDiscreteDisplayR2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR2.BackgroundImage")));
			this.deviceDiscreteDisplayR2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayR2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayR2.BorderWidth = 3;
			this.deviceDiscreteDisplayR2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayR2.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayR2.IsEnabled = true;
			this.deviceDiscreteDisplayR2.Location = new System.Drawing.Point(96, 376);
			this.deviceDiscreteDisplayR2.Name = "deviceDiscreteDisplayR2";
			this.deviceDiscreteDisplayR2.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayR2.TabIndex = 156;
			this.deviceDiscreteDisplayR2.Text = "Relay #2";
			this.deviceDiscreteDisplayR2.DIOValue = true;
			this.deviceDiscreteDisplayR2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayR1
			// 
			this.deviceDiscreteDisplayR1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR1.BackgroundImage")));
			this.deviceDiscreteDisplayR1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayR1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayR1.BorderWidth = 3;
			this.deviceDiscreteDisplayR1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayR1.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayR1.IsEnabled = true;
			this.deviceDiscreteDisplayR1.Location = new System.Drawing.Point(5, 376);
			this.deviceDiscreteDisplayR1.Name = "deviceDiscreteDisplayR1";
			this.deviceDiscreteDisplayR1.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayR1.TabIndex = 155;
			this.deviceDiscreteDisplayR1.Text = "Relay #1";
			this.deviceDiscreteDisplayR1.DIOValue = true;
			this.deviceDiscreteDisplayR1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI8
			// 
			this.deviceDiscreteDisplayVI8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI8.BackgroundImage")));
			this.deviceDiscreteDisplayVI8.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI8.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI8.BorderWidth = 3;
			this.deviceDiscreteDisplayVI8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI8.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI8.IsEnabled = true;
			this.deviceDiscreteDisplayVI8.Location = new System.Drawing.Point(281, 453);
			this.deviceDiscreteDisplayVI8.Name = "deviceDiscreteDisplayVI8";
			this.deviceDiscreteDisplayVI8.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI8.TabIndex = 166;
			this.deviceDiscreteDisplayVI8.Text = "Virtual #8";
			this.deviceDiscreteDisplayVI8.DIOValue = true;
			this.deviceDiscreteDisplayVI8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI7
			// 
			this.deviceDiscreteDisplayVI7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI7.BackgroundImage")));
			this.deviceDiscreteDisplayVI7.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI7.BorderWidth = 3;
			this.deviceDiscreteDisplayVI7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI7.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI7.IsEnabled = true;
			this.deviceDiscreteDisplayVI7.Location = new System.Drawing.Point(189, 453);
			this.deviceDiscreteDisplayVI7.Name = "deviceDiscreteDisplayVI7";
			this.deviceDiscreteDisplayVI7.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI7.TabIndex = 165;
			this.deviceDiscreteDisplayVI7.Text = "Virtual #7";
			this.deviceDiscreteDisplayVI7.DIOValue = true;
			this.deviceDiscreteDisplayVI7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI6
			// 
			this.deviceDiscreteDisplayVI6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI6.BackgroundImage")));
			this.deviceDiscreteDisplayVI6.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI6.BorderWidth = 3;
			this.deviceDiscreteDisplayVI6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI6.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI6.IsEnabled = true;
			this.deviceDiscreteDisplayVI6.Location = new System.Drawing.Point(97, 453);
			this.deviceDiscreteDisplayVI6.Name = "deviceDiscreteDisplayVI6";
			this.deviceDiscreteDisplayVI6.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI6.TabIndex = 164;
			this.deviceDiscreteDisplayVI6.Text = "Virtual #6";
			this.deviceDiscreteDisplayVI6.DIOValue = true;
			this.deviceDiscreteDisplayVI6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI5
			// 
			this.deviceDiscreteDisplayVI5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI5.BackgroundImage")));
			this.deviceDiscreteDisplayVI5.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI5.BorderWidth = 3;
			this.deviceDiscreteDisplayVI5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI5.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI5.IsEnabled = true;
			this.deviceDiscreteDisplayVI5.Location = new System.Drawing.Point(5, 453);
			this.deviceDiscreteDisplayVI5.Name = "deviceDiscreteDisplayVI5";
			this.deviceDiscreteDisplayVI5.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI5.TabIndex = 163;
			this.deviceDiscreteDisplayVI5.Text = "Virtual #5";
			this.deviceDiscreteDisplayVI5.DIOValue = true;
			this.deviceDiscreteDisplayVI5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI4
			// 
			this.deviceDiscreteDisplayVI4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI4.BackgroundImage")));
			this.deviceDiscreteDisplayVI4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI4.BorderWidth = 3;
			this.deviceDiscreteDisplayVI4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI4.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI4.IsEnabled = true;
			this.deviceDiscreteDisplayVI4.Location = new System.Drawing.Point(281, 414);
			this.deviceDiscreteDisplayVI4.Name = "deviceDiscreteDisplayVI4";
			this.deviceDiscreteDisplayVI4.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI4.TabIndex = 162;
			this.deviceDiscreteDisplayVI4.Text = "Virtual #4";
			this.deviceDiscreteDisplayVI4.DIOValue = true;
			this.deviceDiscreteDisplayVI4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI3
			// 
			this.deviceDiscreteDisplayVI3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI3.BackgroundImage")));
			this.deviceDiscreteDisplayVI3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI3.BorderWidth = 3;
			this.deviceDiscreteDisplayVI3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI3.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI3.IsEnabled = true;
			this.deviceDiscreteDisplayVI3.Location = new System.Drawing.Point(189, 414);
			this.deviceDiscreteDisplayVI3.Name = "deviceDiscreteDisplayVI3";
			this.deviceDiscreteDisplayVI3.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI3.TabIndex = 161;
			this.deviceDiscreteDisplayVI3.Text = "Virtual #3";
			this.deviceDiscreteDisplayVI3.DIOValue = true;
			this.deviceDiscreteDisplayVI3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI2
			// 
			this.deviceDiscreteDisplayVI2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI2.BackgroundImage")));
			this.deviceDiscreteDisplayVI2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI2.BorderWidth = 3;
			this.deviceDiscreteDisplayVI2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI2.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI2.IsEnabled = true;
			this.deviceDiscreteDisplayVI2.Location = new System.Drawing.Point(97, 414);
			this.deviceDiscreteDisplayVI2.Name = "deviceDiscreteDisplayVI2";
			this.deviceDiscreteDisplayVI2.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI2.TabIndex = 160;
			this.deviceDiscreteDisplayVI2.Text = "Virtual #2";
			this.deviceDiscreteDisplayVI2.DIOValue = true;
			this.deviceDiscreteDisplayVI2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceDiscreteDisplayVI1
			// 
			this.deviceDiscreteDisplayVI1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI1.BackgroundImage")));
			this.deviceDiscreteDisplayVI1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteDisplayVI1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteDisplayVI1.BorderWidth = 3;
			this.deviceDiscreteDisplayVI1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceDiscreteDisplayVI1.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteDisplayVI1.IsEnabled = true;
			this.deviceDiscreteDisplayVI1.Location = new System.Drawing.Point(5, 414);
			this.deviceDiscreteDisplayVI1.Name = "deviceDiscreteDisplayVI1";
			this.deviceDiscreteDisplayVI1.Size = new System.Drawing.Size(90, 34);
			this.deviceDiscreteDisplayVI1.TabIndex = 159;
			this.deviceDiscreteDisplayVI1.Text = "Virtual #1";
			this.deviceDiscreteDisplayVI1.DIOValue = true;
			this.deviceDiscreteDisplayVI1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.deviceAlarmLamp32.Location = new System.Drawing.Point(743, 529);
			this.deviceAlarmLamp32.Name = "deviceAlarmLamp32";
			this.deviceAlarmLamp32.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp32.TabIndex = 206;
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
			this.deviceAlarmLamp31.Location = new System.Drawing.Point(743, 512);
			this.deviceAlarmLamp31.Name = "deviceAlarmLamp31";
			this.deviceAlarmLamp31.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp31.TabIndex = 205;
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
			this.deviceAlarmLamp30.Location = new System.Drawing.Point(743, 495);
			this.deviceAlarmLamp30.Name = "deviceAlarmLamp30";
			this.deviceAlarmLamp30.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp30.TabIndex = 204;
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
			this.deviceAlarmLamp29.Location = new System.Drawing.Point(743, 478);
			this.deviceAlarmLamp29.Name = "deviceAlarmLamp29";
			this.deviceAlarmLamp29.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp29.TabIndex = 203;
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
			this.deviceAlarmLamp28.Location = new System.Drawing.Point(743, 461);
			this.deviceAlarmLamp28.Name = "deviceAlarmLamp28";
			this.deviceAlarmLamp28.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp28.TabIndex = 202;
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
			this.deviceAlarmLamp27.Location = new System.Drawing.Point(743, 444);
			this.deviceAlarmLamp27.Name = "deviceAlarmLamp27";
			this.deviceAlarmLamp27.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp27.TabIndex = 201;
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
			this.deviceAlarmLamp26.Location = new System.Drawing.Point(743, 427);
			this.deviceAlarmLamp26.Name = "deviceAlarmLamp26";
			this.deviceAlarmLamp26.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp26.TabIndex = 200;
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
			this.deviceAlarmLamp25.Location = new System.Drawing.Point(743, 410);
			this.deviceAlarmLamp25.Name = "deviceAlarmLamp25";
			this.deviceAlarmLamp25.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp25.TabIndex = 199;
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
			this.deviceAlarmLamp24.Location = new System.Drawing.Point(743, 393);
			this.deviceAlarmLamp24.Name = "deviceAlarmLamp24";
			this.deviceAlarmLamp24.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp24.TabIndex = 198;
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
			this.deviceAlarmLamp23.Location = new System.Drawing.Point(743, 376);
			this.deviceAlarmLamp23.Name = "deviceAlarmLamp23";
			this.deviceAlarmLamp23.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp23.TabIndex = 197;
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
			this.deviceAlarmLamp22.Location = new System.Drawing.Point(743, 359);
			this.deviceAlarmLamp22.Name = "deviceAlarmLamp22";
			this.deviceAlarmLamp22.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp22.TabIndex = 196;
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
			this.deviceAlarmLamp21.Location = new System.Drawing.Point(743, 342);
			this.deviceAlarmLamp21.Name = "deviceAlarmLamp21";
			this.deviceAlarmLamp21.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp21.TabIndex = 195;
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
			this.deviceAlarmLamp20.Location = new System.Drawing.Point(743, 325);
			this.deviceAlarmLamp20.Name = "deviceAlarmLamp20";
			this.deviceAlarmLamp20.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp20.TabIndex = 194;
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
			this.deviceAlarmLamp19.Location = new System.Drawing.Point(743, 308);
			this.deviceAlarmLamp19.Name = "deviceAlarmLamp19";
			this.deviceAlarmLamp19.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp19.TabIndex = 193;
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
			this.deviceAlarmLamp18.Location = new System.Drawing.Point(743, 291);
			this.deviceAlarmLamp18.Name = "deviceAlarmLamp18";
			this.deviceAlarmLamp18.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp18.TabIndex = 192;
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
			this.deviceAlarmLamp17.Location = new System.Drawing.Point(743, 274);
			this.deviceAlarmLamp17.Name = "deviceAlarmLamp17";
			this.deviceAlarmLamp17.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp17.TabIndex = 191;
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
			this.deviceAlarmLamp16.Location = new System.Drawing.Point(743, 257);
			this.deviceAlarmLamp16.Name = "deviceAlarmLamp16";
			this.deviceAlarmLamp16.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp16.TabIndex = 190;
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
			this.deviceAlarmLamp15.Location = new System.Drawing.Point(743, 240);
			this.deviceAlarmLamp15.Name = "deviceAlarmLamp15";
			this.deviceAlarmLamp15.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp15.TabIndex = 189;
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
			this.deviceAlarmLamp14.Location = new System.Drawing.Point(743, 223);
			this.deviceAlarmLamp14.Name = "deviceAlarmLamp14";
			this.deviceAlarmLamp14.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp14.TabIndex = 188;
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
			this.deviceAlarmLamp13.Location = new System.Drawing.Point(743, 206);
			this.deviceAlarmLamp13.Name = "deviceAlarmLamp13";
			this.deviceAlarmLamp13.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp13.TabIndex = 187;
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
			this.deviceAlarmLamp12.Location = new System.Drawing.Point(743, 189);
			this.deviceAlarmLamp12.Name = "deviceAlarmLamp12";
			this.deviceAlarmLamp12.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp12.TabIndex = 186;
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
			this.deviceAlarmLamp11.Location = new System.Drawing.Point(743, 172);
			this.deviceAlarmLamp11.Name = "deviceAlarmLamp11";
			this.deviceAlarmLamp11.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp11.TabIndex = 185;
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
			this.deviceAlarmLamp10.Location = new System.Drawing.Point(743, 155);
			this.deviceAlarmLamp10.Name = "deviceAlarmLamp10";
			this.deviceAlarmLamp10.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp10.TabIndex = 184;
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
			this.deviceAlarmLamp9.Location = new System.Drawing.Point(743, 138);
			this.deviceAlarmLamp9.Name = "deviceAlarmLamp9";
			this.deviceAlarmLamp9.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp9.TabIndex = 183;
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
			this.deviceAlarmLamp8.Location = new System.Drawing.Point(743, 121);
			this.deviceAlarmLamp8.Name = "deviceAlarmLamp8";
			this.deviceAlarmLamp8.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp8.TabIndex = 182;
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
			this.deviceAlarmLamp7.Location = new System.Drawing.Point(743, 104);
			this.deviceAlarmLamp7.Name = "deviceAlarmLamp7";
			this.deviceAlarmLamp7.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp7.TabIndex = 181;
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
			this.deviceAlarmLamp6.Location = new System.Drawing.Point(743, 87);
			this.deviceAlarmLamp6.Name = "deviceAlarmLamp6";
			this.deviceAlarmLamp6.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp6.TabIndex = 180;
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
			this.deviceAlarmLamp5.Location = new System.Drawing.Point(743, 70);
			this.deviceAlarmLamp5.Name = "deviceAlarmLamp5";
			this.deviceAlarmLamp5.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp5.TabIndex = 179;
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
			this.deviceAlarmLamp4.Location = new System.Drawing.Point(743, 53);
			this.deviceAlarmLamp4.Name = "deviceAlarmLamp4";
			this.deviceAlarmLamp4.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp4.TabIndex = 178;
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
			this.deviceAlarmLamp3.Location = new System.Drawing.Point(743, 36);
			this.deviceAlarmLamp3.Name = "deviceAlarmLamp3";
			this.deviceAlarmLamp3.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp3.TabIndex = 177;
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
			this.deviceAlarmLamp2.Location = new System.Drawing.Point(743, 19);
			this.deviceAlarmLamp2.Name = "deviceAlarmLamp2";
			this.deviceAlarmLamp2.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp2.TabIndex = 176;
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
			this.deviceAlarmLamp1.Location = new System.Drawing.Point(743, 2);
			this.deviceAlarmLamp1.Name = "deviceAlarmLamp1";
			this.deviceAlarmLamp1.Size = new System.Drawing.Size(58, 17);
			this.deviceAlarmLamp1.TabIndex = 175;
			this.deviceAlarmLamp1.Text = "12345678";
			this.deviceAlarmLamp1.Value = false;
			// 
			// deviceAnalogIO1
			// 
			this.deviceAnalogIO1.AxisEnabled = true;
			this.deviceAnalogIO1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO1.AxisMajorTickLength = 5;
			this.deviceAnalogIO1.AxisMajorTicks = 10;
			this.deviceAnalogIO1.AxisMaximum = 100F;
			this.deviceAnalogIO1.AxisMinimum = 0F;
			this.deviceAnalogIO1.AxisMinorTickLength = 3;
			this.deviceAnalogIO1.AxisMinorTicks = 5;
			this.deviceAnalogIO1.AxisName = "";
			this.deviceAnalogIO1.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO1.AxisTextEnable = true;
			this.deviceAnalogIO1.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO1.AxisTickOffset = 0;
			this.deviceAnalogIO1.AxisTickTextOffset = 25;
			this.deviceAnalogIO1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO1.BackgroundImage")));
			this.deviceAnalogIO1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO1.BorderWidth = 3;
			this.deviceAnalogIO1.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO1.CaratEnable = false;
			this.deviceAnalogIO1.CaratValue = 0F;
			this.deviceAnalogIO1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO1.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO1.IsEnabled = true;
			this.deviceAnalogIO1.Location = new System.Drawing.Point(443, 3);
			this.deviceAnalogIO1.Name = "deviceAnalogIO1";
			this.deviceAnalogIO1.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO1.TabIndex = 167;
			this.deviceAnalogIO1.Text = "AO #1";
			this.deviceAnalogIO1.Value = 0F;
			this.deviceAnalogIO1.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceStreamSequence1
			// 
			this.deviceStreamSequence1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceStreamSequence1.BackgroundImage")));
			borderInformation1.ColorInside = System.Drawing.Color.Gainsboro;
			borderInformation1.ColorOutside = System.Drawing.Color.DarkGray;
			borderInformation1.Width = 5;
			this.deviceStreamSequence1.Border = borderInformation1;
			this.deviceStreamSequence1.BorderColorInside = System.Drawing.Color.Empty;
			this.deviceStreamSequence1.BorderColorOutside = System.Drawing.Color.Empty;
			this.deviceStreamSequence1.BorderWidth = 1;
			this.deviceStreamSequence1.IsEnabled = true;
			this.deviceStreamSequence1.Location = new System.Drawing.Point(164, 3);
			this.deviceStreamSequence1.Name = "deviceStreamSequence1";
			this.deviceStreamSequence1.Size = new System.Drawing.Size(273, 243);
			this.deviceStreamSequence1.StreamCount = 7;
			this.deviceStreamSequence1.TabIndex = 207;
			this.deviceStreamSequence1.TitleBackColor = System.Drawing.Color.Gray;
			this.deviceStreamSequence1.TitleColor = System.Drawing.Color.WhiteSmoke;
			this.deviceStreamSequence1.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// deviceAnalogIO2
			// 
			this.deviceAnalogIO2.AxisEnabled = true;
			this.deviceAnalogIO2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO2.AxisMajorTickLength = 5;
			this.deviceAnalogIO2.AxisMajorTicks = 10;
			this.deviceAnalogIO2.AxisMaximum = 100F;
			this.deviceAnalogIO2.AxisMinimum = 0F;
			this.deviceAnalogIO2.AxisMinorTickLength = 3;
			this.deviceAnalogIO2.AxisMinorTicks = 5;
			this.deviceAnalogIO2.AxisName = "";
			this.deviceAnalogIO2.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO2.AxisTextEnable = true;
			this.deviceAnalogIO2.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO2.AxisTickOffset = 0;
			this.deviceAnalogIO2.AxisTickTextOffset = 25;
			this.deviceAnalogIO2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO2.BackgroundImage")));
			this.deviceAnalogIO2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO2.BorderWidth = 3;
			this.deviceAnalogIO2.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO2.CaratEnable = false;
			this.deviceAnalogIO2.CaratValue = 0F;
			this.deviceAnalogIO2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO2.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO2.IsEnabled = true;
			this.deviceAnalogIO2.Location = new System.Drawing.Point(443, 67);
			this.deviceAnalogIO2.Name = "deviceAnalogIO2";
			this.deviceAnalogIO2.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO2.TabIndex = 208;
			this.deviceAnalogIO2.Text = "AO #1";
			this.deviceAnalogIO2.Value = 0F;
			this.deviceAnalogIO2.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO3
			// 
			this.deviceAnalogIO3.AxisEnabled = true;
			this.deviceAnalogIO3.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO3.AxisMajorTickLength = 5;
			this.deviceAnalogIO3.AxisMajorTicks = 10;
			this.deviceAnalogIO3.AxisMaximum = 100F;
			this.deviceAnalogIO3.AxisMinimum = 0F;
			this.deviceAnalogIO3.AxisMinorTickLength = 3;
			this.deviceAnalogIO3.AxisMinorTicks = 5;
			this.deviceAnalogIO3.AxisName = "";
			this.deviceAnalogIO3.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO3.AxisTextEnable = true;
			this.deviceAnalogIO3.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO3.AxisTickOffset = 0;
			this.deviceAnalogIO3.AxisTickTextOffset = 25;
			this.deviceAnalogIO3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO3.BackgroundImage")));
			this.deviceAnalogIO3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO3.BorderWidth = 3;
			this.deviceAnalogIO3.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO3.CaratEnable = false;
			this.deviceAnalogIO3.CaratValue = 0F;
			this.deviceAnalogIO3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO3.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO3.IsEnabled = true;
			this.deviceAnalogIO3.Location = new System.Drawing.Point(443, 131);
			this.deviceAnalogIO3.Name = "deviceAnalogIO3";
			this.deviceAnalogIO3.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO3.TabIndex = 209;
			this.deviceAnalogIO3.Text = "AO #1";
			this.deviceAnalogIO3.Value = 0F;
			this.deviceAnalogIO3.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO4
			// 
			this.deviceAnalogIO4.AxisEnabled = true;
			this.deviceAnalogIO4.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO4.AxisMajorTickLength = 5;
			this.deviceAnalogIO4.AxisMajorTicks = 10;
			this.deviceAnalogIO4.AxisMaximum = 100F;
			this.deviceAnalogIO4.AxisMinimum = 0F;
			this.deviceAnalogIO4.AxisMinorTickLength = 3;
			this.deviceAnalogIO4.AxisMinorTicks = 5;
			this.deviceAnalogIO4.AxisName = "";
			this.deviceAnalogIO4.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO4.AxisTextEnable = true;
			this.deviceAnalogIO4.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO4.AxisTickOffset = 0;
			this.deviceAnalogIO4.AxisTickTextOffset = 25;
			this.deviceAnalogIO4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO4.BackgroundImage")));
			this.deviceAnalogIO4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO4.BorderWidth = 3;
			this.deviceAnalogIO4.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO4.CaratEnable = false;
			this.deviceAnalogIO4.CaratValue = 0F;
			this.deviceAnalogIO4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO4.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO4.IsEnabled = true;
			this.deviceAnalogIO4.Location = new System.Drawing.Point(443, 195);
			this.deviceAnalogIO4.Name = "deviceAnalogIO4";
			this.deviceAnalogIO4.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO4.TabIndex = 210;
			this.deviceAnalogIO4.Text = "AO #1";
			this.deviceAnalogIO4.Value = 0F;
			this.deviceAnalogIO4.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO5
			// 
			this.deviceAnalogIO5.AxisEnabled = true;
			this.deviceAnalogIO5.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO5.AxisMajorTickLength = 5;
			this.deviceAnalogIO5.AxisMajorTicks = 10;
			this.deviceAnalogIO5.AxisMaximum = 100F;
			this.deviceAnalogIO5.AxisMinimum = 0F;
			this.deviceAnalogIO5.AxisMinorTickLength = 3;
			this.deviceAnalogIO5.AxisMinorTicks = 5;
			this.deviceAnalogIO5.AxisName = "";
			this.deviceAnalogIO5.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO5.AxisTextEnable = true;
			this.deviceAnalogIO5.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO5.AxisTickOffset = 0;
			this.deviceAnalogIO5.AxisTickTextOffset = 25;
			this.deviceAnalogIO5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO5.BackgroundImage")));
			this.deviceAnalogIO5.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO5.BorderWidth = 3;
			this.deviceAnalogIO5.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO5.CaratEnable = false;
			this.deviceAnalogIO5.CaratValue = 0F;
			this.deviceAnalogIO5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO5.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO5.IsEnabled = true;
			this.deviceAnalogIO5.Location = new System.Drawing.Point(443, 259);
			this.deviceAnalogIO5.Name = "deviceAnalogIO5";
			this.deviceAnalogIO5.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO5.TabIndex = 211;
			this.deviceAnalogIO5.Text = "AO #1";
			this.deviceAnalogIO5.Value = 0F;
			this.deviceAnalogIO5.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO6
			// 
			this.deviceAnalogIO6.AxisEnabled = true;
			this.deviceAnalogIO6.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO6.AxisMajorTickLength = 5;
			this.deviceAnalogIO6.AxisMajorTicks = 10;
			this.deviceAnalogIO6.AxisMaximum = 100F;
			this.deviceAnalogIO6.AxisMinimum = 0F;
			this.deviceAnalogIO6.AxisMinorTickLength = 3;
			this.deviceAnalogIO6.AxisMinorTicks = 5;
			this.deviceAnalogIO6.AxisName = "";
			this.deviceAnalogIO6.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO6.AxisTextEnable = true;
			this.deviceAnalogIO6.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO6.AxisTickOffset = 0;
			this.deviceAnalogIO6.AxisTickTextOffset = 25;
			this.deviceAnalogIO6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO6.BackgroundImage")));
			this.deviceAnalogIO6.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO6.BorderWidth = 3;
			this.deviceAnalogIO6.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO6.CaratEnable = false;
			this.deviceAnalogIO6.CaratValue = 0F;
			this.deviceAnalogIO6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO6.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO6.IsEnabled = true;
			this.deviceAnalogIO6.Location = new System.Drawing.Point(443, 323);
			this.deviceAnalogIO6.Name = "deviceAnalogIO6";
			this.deviceAnalogIO6.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO6.TabIndex = 212;
			this.deviceAnalogIO6.Text = "AO #1";
			this.deviceAnalogIO6.Value = 0F;
			this.deviceAnalogIO6.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO7
			// 
			this.deviceAnalogIO7.AxisEnabled = true;
			this.deviceAnalogIO7.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO7.AxisMajorTickLength = 5;
			this.deviceAnalogIO7.AxisMajorTicks = 10;
			this.deviceAnalogIO7.AxisMaximum = 100F;
			this.deviceAnalogIO7.AxisMinimum = 0F;
			this.deviceAnalogIO7.AxisMinorTickLength = 3;
			this.deviceAnalogIO7.AxisMinorTicks = 5;
			this.deviceAnalogIO7.AxisName = "";
			this.deviceAnalogIO7.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO7.AxisTextEnable = true;
			this.deviceAnalogIO7.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO7.AxisTickOffset = 0;
			this.deviceAnalogIO7.AxisTickTextOffset = 25;
			this.deviceAnalogIO7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO7.BackgroundImage")));
			this.deviceAnalogIO7.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO7.BorderWidth = 3;
			this.deviceAnalogIO7.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO7.CaratEnable = false;
			this.deviceAnalogIO7.CaratValue = 0F;
			this.deviceAnalogIO7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO7.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO7.IsEnabled = true;
			this.deviceAnalogIO7.Location = new System.Drawing.Point(443, 387);
			this.deviceAnalogIO7.Name = "deviceAnalogIO7";
			this.deviceAnalogIO7.Size = new System.Drawing.Size(294, 62);
			this.deviceAnalogIO7.TabIndex = 213;
			this.deviceAnalogIO7.Text = "AO #1";
			this.deviceAnalogIO7.Value = 0F;
			this.deviceAnalogIO7.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceAnalogIO8
			// 
			this.deviceAnalogIO8.AxisEnabled = true;
			this.deviceAnalogIO8.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO8.AxisMajorTickLength = 5;
			this.deviceAnalogIO8.AxisMajorTicks = 10;
			this.deviceAnalogIO8.AxisMaximum = 100F;
			this.deviceAnalogIO8.AxisMinimum = 0F;
			this.deviceAnalogIO8.AxisMinorTickLength = 3;
			this.deviceAnalogIO8.AxisMinorTicks = 5;
			this.deviceAnalogIO8.AxisName = "";
			this.deviceAnalogIO8.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO8.AxisTextEnable = true;
			this.deviceAnalogIO8.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO8.AxisTickOffset = 0;
			this.deviceAnalogIO8.AxisTickTextOffset = 25;
			this.deviceAnalogIO8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO8.BackgroundImage")));
			this.deviceAnalogIO8.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO8.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO8.BorderWidth = 3;
			this.deviceAnalogIO8.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO8.CaratEnable = false;
			this.deviceAnalogIO8.CaratValue = 0F;
			this.deviceAnalogIO8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceAnalogIO8.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO8.IsEnabled = true;
			this.deviceAnalogIO8.Location = new System.Drawing.Point(443, 451);
			this.deviceAnalogIO8.Name = "deviceAnalogIO8";
			this.deviceAnalogIO8.Size = new System.Drawing.Size(294, 61);
			this.deviceAnalogIO8.TabIndex = 214;
			this.deviceAnalogIO8.Text = "AO #1";
			this.deviceAnalogIO8.Value = 0F;
			this.deviceAnalogIO8.ValueColor = System.Drawing.Color.Cyan;
			// 
			// deviceButtonClearLatches
			// 
			this.deviceButtonClearLatches.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonClearLatches.BackgroundImage")));
			this.deviceButtonClearLatches.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonClearLatches.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonClearLatches.BorderWidth = 3;
			this.deviceButtonClearLatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonClearLatches.ForeColor = System.Drawing.Color.PowderBlue;
			this.deviceButtonClearLatches.IsEnabled = true;
			this.deviceButtonClearLatches.LanguageID = 464;
			this.deviceButtonClearLatches.Location = new System.Drawing.Point(164, 334);
			this.deviceButtonClearLatches.Name = "deviceButtonClearLatches";
			this.deviceButtonClearLatches.Size = new System.Drawing.Size(130, 37);
			this.deviceButtonClearLatches.TabIndex = 220;
			this.deviceButtonClearLatches.Text = "Clear Latches";
			// 
			// deviceButtonHaltAnalysis
			// 
			this.deviceButtonHaltAnalysis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonHaltAnalysis.BackgroundImage")));
			this.deviceButtonHaltAnalysis.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonHaltAnalysis.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonHaltAnalysis.BorderWidth = 3;
			this.deviceButtonHaltAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonHaltAnalysis.ForeColor = System.Drawing.Color.Tomato;
			this.deviceButtonHaltAnalysis.IsEnabled = true;
			this.deviceButtonHaltAnalysis.LanguageID = 463;
			this.deviceButtonHaltAnalysis.Location = new System.Drawing.Point(306, 293);
			this.deviceButtonHaltAnalysis.Name = "deviceButtonHaltAnalysis";
			this.deviceButtonHaltAnalysis.Size = new System.Drawing.Size(64, 37);
			this.deviceButtonHaltAnalysis.TabIndex = 219;
			this.deviceButtonHaltAnalysis.Text = "Halt";
			// 
			// deviceButtonAbort
			// 
			this.deviceButtonAbort.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAbort.BackgroundImage")));
			this.deviceButtonAbort.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonAbort.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonAbort.BorderWidth = 3;
			this.deviceButtonAbort.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonAbort.ForeColor = System.Drawing.Color.YellowGreen;
			this.deviceButtonAbort.IsEnabled = true;
			this.deviceButtonAbort.LanguageID = 462;
			this.deviceButtonAbort.Location = new System.Drawing.Point(164, 293);
			this.deviceButtonAbort.Name = "deviceButtonAbort";
			this.deviceButtonAbort.Size = new System.Drawing.Size(130, 37);
			this.deviceButtonAbort.TabIndex = 217;
			this.deviceButtonAbort.Text = "Abort Current Poll";
			// 
			// deviceButtonResetSeq
			// 
			this.deviceButtonResetSeq.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonResetSeq.BackgroundImage")));
			this.deviceButtonResetSeq.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonResetSeq.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonResetSeq.BorderWidth = 3;
			this.deviceButtonResetSeq.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonResetSeq.ForeColor = System.Drawing.Color.YellowGreen;
			this.deviceButtonResetSeq.IsEnabled = true;
			this.deviceButtonResetSeq.LanguageID = 461;
			this.deviceButtonResetSeq.Location = new System.Drawing.Point(306, 252);
			this.deviceButtonResetSeq.Name = "deviceButtonResetSeq";
			this.deviceButtonResetSeq.Size = new System.Drawing.Size(130, 37);
			this.deviceButtonResetSeq.TabIndex = 216;
			this.deviceButtonResetSeq.Text = "Reset Poll Sequence";
			// 
			// deviceButtonRunSeq
			// 
			this.deviceButtonRunSeq.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonRunSeq.BackgroundImage")));
			this.deviceButtonRunSeq.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonRunSeq.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonRunSeq.BorderWidth = 3;
			this.deviceButtonRunSeq.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonRunSeq.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceButtonRunSeq.IsEnabled = true;
			this.deviceButtonRunSeq.LanguageID = 460;
			this.deviceButtonRunSeq.Location = new System.Drawing.Point(164, 252);
			this.deviceButtonRunSeq.Name = "deviceButtonRunSeq";
			this.deviceButtonRunSeq.Size = new System.Drawing.Size(130, 37);
			this.deviceButtonRunSeq.TabIndex = 215;
			this.deviceButtonRunSeq.Text = "Run Poll Sequence";
			// 
			// deviceButtonCancelHalt
			// 
			this.deviceButtonCancelHalt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonCancelHalt.BackgroundImage")));
			this.deviceButtonCancelHalt.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceButtonCancelHalt.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceButtonCancelHalt.BorderWidth = 3;
			this.deviceButtonCancelHalt.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.deviceButtonCancelHalt.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceButtonCancelHalt.IsEnabled = true;
			this.deviceButtonCancelHalt.LanguageID = 280;
			this.deviceButtonCancelHalt.Location = new System.Drawing.Point(376, 293);
			this.deviceButtonCancelHalt.Name = "deviceButtonCancelHalt";
			this.deviceButtonCancelHalt.Size = new System.Drawing.Size(60, 37);
			this.deviceButtonCancelHalt.TabIndex = 221;
			this.deviceButtonCancelHalt.Text = "Run";
			// 
			// AExControlView1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.deviceButtonCancelHalt);
			this.Controls.Add(this.deviceButtonClearLatches);
			this.Controls.Add(this.deviceButtonHaltAnalysis);
			this.Controls.Add(this.deviceButtonAbort);
			this.Controls.Add(this.deviceButtonResetSeq);
			this.Controls.Add(this.deviceButtonRunSeq);
			this.Controls.Add(this.deviceAnalogIO8);
			this.Controls.Add(this.deviceAnalogIO7);
			this.Controls.Add(this.deviceAnalogIO6);
			this.Controls.Add(this.deviceAnalogIO5);
			this.Controls.Add(this.deviceAnalogIO4);
			this.Controls.Add(this.deviceAnalogIO3);
			this.Controls.Add(this.deviceAnalogIO2);
			this.Controls.Add(this.deviceStreamSequence1);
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
			this.Controls.Add(this.deviceAnalogIO1);
			this.Controls.Add(this.deviceDiscreteDisplayVI8);
			this.Controls.Add(this.deviceDiscreteDisplayVI7);
			this.Controls.Add(this.deviceDiscreteDisplayVI6);
			this.Controls.Add(this.deviceDiscreteDisplayVI5);
			this.Controls.Add(this.deviceDiscreteDisplayVI4);
			this.Controls.Add(this.deviceDiscreteDisplayVI3);
			this.Controls.Add(this.deviceDiscreteDisplayVI2);
			this.Controls.Add(this.deviceDiscreteDisplayVI1);
			this.Controls.Add(this.deviceDiscreteDisplayR4);
			this.Controls.Add(this.deviceDiscreteDisplayR3);
			this.Controls.Add(this.deviceDiscreteDisplayR2);
			this.Controls.Add(this.deviceDiscreteDisplayR1);
			this.Controls.Add(this.deviceButtonStream10);
			this.Controls.Add(this.deviceButtonStream9);
			this.Controls.Add(this.deviceButtonStream8);
			this.Controls.Add(this.deviceButtonStream7);
			this.Controls.Add(this.deviceButtonStream6);
			this.Controls.Add(this.deviceButtonStream5);
			this.Controls.Add(this.deviceButtonStream4);
			this.Controls.Add(this.deviceButtonStream3);
			this.Controls.Add(this.deviceButtonStream2);
			this.Controls.Add(this.deviceButtonStream1);
			this.Name = "AExControlView1";
			this.Size = new System.Drawing.Size(805, 547);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
