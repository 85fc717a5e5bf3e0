/*
 * Shows a device's inputs and outputs on one panel that draws its child device controls itself
 * rather than letting them paint as windows. The constructor groups the designer controls into
 * indexed arrays. OnContentChanged binds each display to a configured input or output taken from
 * the application's setup sections. OnReceiveAnalysisCoreDataUpdate pushes each result set into
 * the displays and invalidates the panel. OnResize rebuilds a buffered graphics and a background
 * bitmap, _updateSurface stamps the enabled controls' background images onto that bitmap and hides
 * the controls, and OnPaint draws the bitmap plus each enabled control into the buffer. iApp is
 * set by OnContentLoad or OnContentChanged and is needed for mouse and menu handling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Mibedor.ICE;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
	internal partial class UserControlIO : UserControl
	{
		public UserControlIO()
		{
			// Must run before the array assignments below, because the designer fields are null
			// until it has executed.
			InitializeComponent();  //initialize the components FIRST

			// Slot order matters: slot i is driven by Dos bit 13+i on data updates, and it
			// receives the i-th output whose ordinal is in 13..20.
			this.dbLeds[0] = devicePictureBox1;	//bypass
			this.dbLeds[1] = devicePictureBox2;	//alm 1
			this.dbLeds[2] = devicePictureBox3;	//alm 2
			this.dbLeds[3] = devicePictureBox4;	//control board fault
			this.dbLeds[4] = devicePictureBox5;	//stm 1
			this.dbLeds[5] = devicePictureBox6;	//stm 2
			this.dbLeds[6] = devicePictureBox7;	//stm 3
			this.dbLeds[7] = devicePictureBox8;	//cal

			// Only inputs with Ordinal above 2 land here, in list order; the first three analog
			// inputs go to deviceGaugeRound1 to 3.
			this.dbAnalogIns[0] = deviceGaugeRound4;
			this.dbAnalogIns[1] = deviceGaugeRound5;
			this.dbAnalogIns[2] = deviceGaugeRound6;
			this.dbAnalogIns[3] = deviceGaugeRound7;

			this.dbDiscreteIns[0] = deviceDiscreteInput1;
			this.dbDiscreteIns[1] = deviceDiscreteInput2;
			this.dbDiscreteIns[2] = deviceDiscreteInput3;
			this.dbDiscreteIns[3] = deviceDiscreteInput4;
			this.dbDiscreteIns[4] = deviceDiscreteInput5;
			this.dbDiscreteIns[5] = deviceDiscreteInput6;
			this.dbDiscreteIns[6] = deviceDiscreteInput7;
			this.dbDiscreteIns[7] = deviceDiscreteInput8;
			this.dbDiscreteIns[8] = deviceDiscreteInput9;
			this.dbDiscreteIns[9] = deviceDiscreteInput10;
			this.dbDiscreteIns[10] = deviceDiscreteInput11;
			this.dbDiscreteIns[11] = deviceDiscreteInput12;
			this.dbDiscreteIns[12] = deviceDiscreteInput13;
			this.dbDiscreteIns[13] = deviceDiscreteInput14;
			this.dbDiscreteIns[14] = deviceDiscreteInput15;
			this.dbDiscreteIns[15] = deviceDiscreteInput16;

			this.dbFrequencyOuts[0] = deviceAnalogIO3;
			this.dbFrequencyOuts[1] = deviceAnalogIO4;
			this.dbFrequencyOuts[2] = deviceAnalogIO5;
			this.dbFrequencyOuts[3] = deviceAnalogIO6;
			this.dbFrequencyOuts[4] = deviceAnalogIO7;

			this.dbDiscreteOuts[0] = deviceDiscreteOutput1;
			this.dbDiscreteOuts[1] = deviceDiscreteOutput2;
			this.dbDiscreteOuts[2] = deviceDiscreteOutput3;
			this.dbDiscreteOuts[3] = deviceDiscreteOutput4;
			this.dbDiscreteOuts[4] = deviceDiscreteOutput5;
			this.dbDiscreteOuts[5] = deviceDiscreteOutput6;
			this.dbDiscreteOuts[6] = deviceDiscreteOutput7;
			this.dbDiscreteOuts[7] = deviceDiscreteOutput8;
			this.dbDiscreteOuts[8] = deviceDiscreteOutput9;
			this.dbDiscreteOuts[9] = deviceDiscreteOutput10;
			this.dbDiscreteOuts[10] = deviceDiscreteOutput11;
			this.dbDiscreteOuts[11] = deviceDiscreteOutput12;
			this.dbDiscreteOuts[12] = deviceDiscreteOutput13;
			this.dbDiscreteOuts[13] = deviceDiscreteOutput14;
			this.dbDiscreteOuts[14] = deviceDiscreteOutput15;
			this.dbDiscreteOuts[15] = deviceDiscreteOutput16;
			this.dbDiscreteOuts[16] = deviceDiscreteOutput17;
			this.dbDiscreteOuts[17] = deviceDiscreteOutput18;
			this.dbDiscreteOuts[18] = deviceDiscreteOutput19;
			this.dbDiscreteOuts[19] = deviceDiscreteOutput20;
			this.dbDiscreteOuts[20] = deviceDiscreteOutput21;
			this.dbDiscreteOuts[21] = deviceDiscreteOutput22;
			this.dbDiscreteOuts[22] = deviceDiscreteOutput23;
			this.dbDiscreteOuts[23] = deviceDiscreteOutput24;
			this.dbDiscreteOuts[24] = deviceDiscreteOutput25;
			this.dbDiscreteOuts[25] = deviceDiscreteOutput26;
			this.dbDiscreteOuts[26] = deviceDiscreteOutput27;
			this.dbDiscreteOuts[27] = deviceDiscreteOutput28;
			this.dbDiscreteOuts[28] = deviceDiscreteOutput29;

			// Collects every child that is a DeviceControl, in Controls order, for painting and
			// hit testing; the context menu strip is not a child control.
			List<DeviceControl> list = new List<DeviceControl>();
			foreach (Control control in this.Controls)
				if (control is DeviceControl)
					list.Add(control as DeviceControl);
			this.allControls = list.ToArray();

			// All 29 discrete-output displays share one menu; _extractForDOControl reads the
			// target display from the strip's Tag.
			for (int i = 0; i < this.dbDiscreteOuts.Length; i++)
			{
				this.dbDiscreteOuts[i].ContextMenuStrip = this.contextMenuStripDOControl;
			}
		}

		/// <summary>
		/// Only stores the application; the bindings are made in OnContentChanged.
		/// </summary>
		public void OnContentLoad(IDeviceApplication pIApp)
		{
			this.iApp = pIApp;
		}

		public void OnContentChanged(IDeviceApplication pIApp)
		{
			this.iApp = pIApp;

			// Set when any Initialize call returns true; only then is the background surface
			// rebuilt.
			bool redraw = false;

			this.deviceClock1.Initialize(null);
			this.deviceBoardTemperature1.Initialize(null);

			int j = 0;
			IAnalogIns analogIns = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
			// Indexes 0 to 2 are read directly, so the section must hold at least three analog
			// inputs.
			if (this.deviceGaugeRound1.Initialize(analogIns.AnalogInputs[0])) redraw = true;
			if (this.deviceGaugeRound2.Initialize(analogIns.AnalogInputs[1])) redraw = true;
			if (this.deviceGaugeRound3.Initialize(analogIns.AnalogInputs[2])) redraw = true;
			for (int i = 0; i < analogIns.AnalogInputs.Count; i++)
			{
				IAnalogIn input = analogIns.AnalogInputs[i];
				// Ordinals 0..6 would place ordinals 3, 4, 5 and 6 into slots 0 to 3; the array
				// has four slots, so at most four such inputs fit.
				if ((input.Ordinal) > 2)
				{
					if (this.dbAnalogIns[j].Initialize(input))
						redraw = true;
					j += 1;
				}
			}
			// Slots with no matching input are given Initialize(null).
			for (; j < this.dbAnalogIns.Length; j++)
				if (this.dbAnalogIns[j].Initialize(null))
					redraw = true;

			j = 0;
			IDiscreteIns discreteIns = pIApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
			// Discrete inputs map one to one in list order into the 16 slots.
			for (int i = 0; i < discreteIns.DiscreteInputs.Count; i++)
			{
				IDiscreteIn input = discreteIns.DiscreteInputs[i];
				if (this.dbDiscreteIns[j].Initialize(input))
					redraw = true;
				j += 1;
			}
			for (; j < this.dbDiscreteIns.Length; j++)
				if (this.dbDiscreteIns[j].Initialize(null))
					redraw = true;

			IAnalogOuts analogOuts = pIApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
			// The first two analog outputs go to the wide bars, so the section must hold at least
			// two.
			if (this.deviceAnalogIO1.Initialize(analogOuts.AnalogOutputs[0])) redraw = true;
			if (this.deviceAnalogIO2.Initialize(analogOuts.AnalogOutputs[1])) redraw = true;

			j = 0;
			IFrequencyOuts frequencyOuts = pIApp[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
			// Frequency outputs fill the five bars in list order; leftover bars get null.
			for (int i = 0; i < frequencyOuts.FrequencyOutputs.Count; i++)
			{
				IFrequencyOut output = frequencyOuts.FrequencyOutputs[i];
				if (this.dbFrequencyOuts[j].Initialize(output))
					redraw = true;
				j += 1;
			}
			for (; j < this.dbFrequencyOuts.Length; j++)
				if (this.dbFrequencyOuts[j].Initialize(null))
					redraw = true;

			// k walks dbLeds and j walks dbDiscreteOuts, each advancing independently.
			int k = 0;
			j = 0;

			IDiscreteOuts discreteOuts = pIApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
			for (int i = 0; i < discreteOuts.DiscreteOutputs.Count; i++)
			{
				IDiscreteOut output = discreteOuts.DiscreteOutputs[i];
				// The eight ordinals 13..20 go to the LEDs. For example, 37 outputs with ordinals
				// 0..36 give 8 LEDs and 29 displays (0..12 and 21..36).
				if ((output.Ordinal >= 13) && (output.Ordinal <= 20))
				{
					if (this.dbLeds[k++].Initialize(output))
						redraw = true;
				}
				else
				{
					if (this.dbDiscreteOuts[j++].Initialize(output))
						redraw = true;
				}
			}
			for (; j < this.dbDiscreteOuts.Length; j++)
				if (this.dbDiscreteOuts[j].Initialize(null))
					redraw = true;

			// Repaints the background only when some binding reported a change.
			if (redraw) this._updateSurface();
		}

		/// <summary>
		/// minimized starts true and is cleared only by OnResize with a client area of at least 10
		/// by 10, so updates before then are ignored.
		/// </summary>
		public void OnReceiveAnalysisCoreDataUpdate(ICoreResultsE iRes)
		{
			if (!this.minimized)
			{
				this.deviceClock1.RefreshOutput(iRes);
				this.deviceBoardTemperature1.RefreshOutput(iRes);

				// 0x2000 is bit 13. Eight left shifts cover bits 13..20, matching the ordinal
				// range routed to dbLeds, so Dos = 0x6000 lights slots 0 and 1.
				uint bit = 0x00002000;
				for (int i = 0; i < this.dbLeds.Length; i++)
				{
					bool value = ((iRes.Dos & bit) == bit);
					this.dbLeds[i].SetFieldValue(value);
					bit <<= 1;
				}
				// The fixed gauges and bars refresh unconditionally, while array slots refresh
				// only when IsEnabled.
				this.deviceGaugeRound1.RefreshOutput(iRes);
				this.deviceGaugeRound2.RefreshOutput(iRes);
				this.deviceGaugeRound3.RefreshOutput(iRes);
				for (int i = 0; i < this.dbAnalogIns.Length; i++)
					if (this.dbAnalogIns[i].IsEnabled) this.dbAnalogIns[i].RefreshOutput(iRes);
				for (int i = 0; i < this.dbDiscreteIns.Length; i++)
					if (this.dbDiscreteIns[i].IsEnabled) this.dbDiscreteIns[i].RefreshOutput(iRes);
				this.deviceAnalogIO1.RefreshOutput(iRes);
				this.deviceAnalogIO2.RefreshOutput(iRes);
				for (int i = 0; i < this.dbFrequencyOuts.Length; i++)
					if (this.dbFrequencyOuts[i].IsEnabled) this.dbFrequencyOuts[i].RefreshOutput(iRes);
				for (int i = 0; i < this.dbDiscreteOuts.Length; i++)
					if (this.dbDiscreteOuts[i].IsEnabled) this.dbDiscreteOuts[i].RefreshOutput(iRes);

				// Triggers OnPaint, which composes the frame from the surface and the controls.
				this.Invalidate();
			}
		}

		/// <summary>
		/// Does nothing until OnResize has created surface. It fills the surface black, draws each
		/// enabled control's background image at its bounds, and hides every control so that only
		/// OnPaint's drawing shows.
		/// </summary>
		private void _updateSurface()
		{
			if (this.allControls != null)
			{
				if (this.surface != null)
				{
					using (Graphics g = Graphics.FromImage(this.surface))
					{
						g.FillRectangle(Brushes.Black, 0, 0, this.surface.Width, this.surface.Height);

						for (int i = 0; i < this.allControls.Length; i++)
						{
							if (this.allControls[i].IsEnabled && this.allControls[i].BackgroundImage != null)
								g.DrawImageUnscaled(this.allControls[i].BackgroundImage, this.allControls[i].Bounds);
							// Controls are hidden whether enabled or not; they stay in allControls
							// for hit testing and painting.
							this.allControls[i].Visible = false;
						}
					}
					this.Invalidate();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// The first control in allControls order whose bounds contain the point takes the
			// click; iApp.Context is read, so iApp must already be set.
			for (int i = 0; i < this.allControls.Length; i++)
				if (this.allControls[i].Bounds.Contains(e.Location))
				{
					this.allControls[i].DoMouseDown(e, true, this.iApp.Context);
					return;
				}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			Rectangle rectangle = this.ClientRectangle; ;
			// A width or height under 10 pixels counts as minimized, so the buffers are left
			// untouched and data updates are skipped.
			this.minimized = ((rectangle.Width < 10) || (rectangle.Height < 10));
			if (!this.minimized)
			{
				if (this.grafx != null) this.grafx.Dispose();
				this.grafx = null;
				if (this.surface != null) this.surface.Dispose();
				this.surface = null;

				BufferedGraphicsContext context = BufferedGraphicsManager.Current;
				// The shared context's maximum buffer is set to the client size before allocating
				// a buffer of that size.
				context.MaximumBuffer = rectangle.Size;
				this.grafx = context.Allocate(this.CreateGraphics(), rectangle);

				this.grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

				// The previous bitmap was disposed above, so a new one at client size is created
				// and repainted at once.
				this.surface = new Bitmap(rectangle.Width, rectangle.Height);
				this._updateSurface();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Once a buffer exists, OnPaint covers the whole client area from the surface, so the
			// base background erase is skipped.
			if (this.grafx == null)
				base.OnPaintBackground(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			//
			//	Reference: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnwxp/html/pdc_csharp_grfx.asp
			//
			if (this.grafx == null)
				base.OnPaint(e);
			else
			{
				// Clears clip and transform left from earlier frames so the surface lands at the
				// origin.
				this.grafx.Graphics.ResetClip();
				this.grafx.Graphics.ResetTransform();
				this.grafx.Graphics.DrawImageUnscaled(this.surface, 0, 0);
				for (int i = 0; i < this.allControls.Length; i++)
					if (this.allControls[i].IsEnabled)
						this.allControls[i].Paint(this.grafx.Graphics);
				// Copies the finished buffer to the graphics it was allocated with in OnResize.
				this.grafx.Render();
			}
		}

		private void autoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this._extractForDOControl(sender, edbDOControlMode.Auto);
		}

		private void offToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this._extractForDOControl(sender, edbDOControlMode.Off);
		}

		private void onToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this._extractForDOControl(sender, edbDOControlMode.On);
		}

		/// <summary>
		/// Returns true only when the sender is a menu item whose owning strip's Tag is a
		/// DeviceDiscreteDisplay. In that case it overrides the output identified by that display's
		/// SectionIndex with the chosen mode.
		/// </summary>
		private bool _extractForDOControl(object sender, edbDOControlMode mode)
		{
			DeviceDiscreteDisplay display = null;
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem != null)
			{
				ToolStrip strip = menuItem.Owner;
				if (strip != null)
				{
					display = strip.Tag as DeviceDiscreteDisplay;
					if (display != null)
					{
						this.iApp.OverrideDiscreteOutput((uint)(display.SectionIndex), mode);
					}
				}
			}
			return (display != null);
		}

		/// <summary>
		/// These array lengths cap how many configured items each category can show.
		/// </summary>
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound[] dbAnalogIns = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound[4];
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay[] dbDiscreteIns = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay[16];
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO[] dbFrequencyOuts = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO[5];
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay[] dbDiscreteOuts = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay[29];
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox[] dbLeds = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox[8];

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Starting true keeps data updates off until the first resize has built the buffers.
		/// </summary>
		private bool minimized = true;
		private Bitmap surface = null;
		private BufferedGraphics grafx;
		private DeviceControl[] allControls;
		private IDeviceApplication iApp;
	}
}
