/*
 * Renders the sample traces of a recorded multi-channel chart in a Direct3D view and gives each
 * pen its own toolbar strip. Chart3DX keeps one TraceUI per used pen and one Cycle3DX per chart
 * cycle. Each Cycle3DX holds a Trace3DX per valid channel, and the Trace3DX turns samples into
 * coloured vertices and event glyphs. In 2D, cycles are laid end to end along x in seconds. In 3D
 * they are stacked in depth by ordinal. Incoming samples, events and results are passed down from
 * Chart3DX to the matching cycle and trace, which rebuild their vertex data on the next Render.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Mibedor.ICE.Utilities.Win32;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.MultiChannelChartRecorder;

using Mibedor.ICE.Desktop.View3DX;
using Mibedor.ICE.Desktop.DXObjects;

namespace Mibedor.ICE.Charting
{
	/// <summary>
	/// Wraps a Chart for drawing. The cycles list mirrors the chart's cycle order, so the chart's
	/// selected index can be used directly as an index into it.
	/// </summary>
	internal class Chart3DX : Object3DX
	{
		#region class GradientARGB
		/// <summary>
		/// Maps a sample value to a colour between a low and a high colour, with an optional
		/// half-transparent variant for raw data. The constructors leave all three scales at zero,
		/// so every value gives cMax until SetScale or SetColor runs _init.
		/// </summary>
		public class GradientARGB
		{
			/// <summary>
			/// Value range that the colour ramp spans. SetScale replaces these defaults.
			/// </summary>
			float vMax = 100f;
			float vMin = 0;
			float rScale = 0f;
			float gScale = 0f;
			float bScale = 0f;
			/// <summary>
			/// cMin is only read by _init. The one-colour constructor sets it to black.
			/// </summary>
			Color cMax;
			Color cMin;
			/// <summary>
			/// cMax with its alpha reduced by _createRawColor. It is returned whenever a caller
			/// asks for the raw 2D colour.
			/// </summary>
			Color cRaw;

            public Color GetColor2D(bool isRaw) { return isRaw ? cRaw : cMax; }
            public int GetARGB2D(bool isRaw) { return isRaw ? cRaw.ToArgb() : cMax.ToArgb();  }
			/// <summary>
			/// Gives the same colour as GetColor, packed as an ARGB int for vertex colours. The
			/// alpha is 0x7F for raw data and 0xFF otherwise.
			/// </summary>
			public int this[float value, bool isRaw]
			{
				get
				{
					// The distance below the top of the range sets how far each channel is pulled
					// back from cMax. For example, with cMax R=200, cMin black and scale 0..100,
					// rScale is 1.5, so a value of 60 gives R = 200 - 40*1.5 = 140.
					float vDelta = vMax - value;
					// This alpha replaces the colour's own alpha, so raw samples always draw at
					// about half opacity.
					byte aChannel = (byte)(isRaw ? 0x7F : 0xFF);
					byte rChannel = (byte)(cMax.R - vDelta * rScale);
					byte gChannel = (byte)(cMax.G - vDelta * gScale);
					byte bChannel = (byte)(cMax.B - vDelta * bScale);
					int retVal = (aChannel << 24) | (rChannel << 16) | (gChannel << 8) | (bChannel);
					return retVal;
				}
			}

			/// <summary>
			/// Sets cMin to black. No scale is computed here, so colours stay flat at cMax until
			/// SetScale is called.
			/// </summary>
			public GradientARGB(Color colorMax)
			{
				cMin = Color.Black;
				cMax = colorMax;
				cRaw = _createRawColor(colorMax);
			}
			public GradientARGB(Color colorMin, Color colorMax)
			{
				cMin = colorMin;
				cMax = colorMax;
				cRaw = _createRawColor(colorMax);
			}

			/// <summary>
			/// Stores the new value range and recomputes the per-channel slopes. _createVerts calls
			/// this with each trace's converted minimum and maximum before colouring 3D vertices.
			/// </summary>
			public void SetScale(float valueMin, float valueMax)
			{
				vMax = valueMax;
				vMin = valueMin;
				_init();
			}
			public void SetColor(Color colorMax)
			{
				cMax = colorMax;
				cRaw = _createRawColor(colorMax);
				_init();
			}
			/// <summary>
			/// Same arithmetic as the indexer, but returns a Color with alpha 0x7F or 0xFF.
			/// </summary>
			public Color GetColor(float value, bool isRawData)
			{
				float vDelta = vMax - value;
				byte rChannel = (byte)(cMax.R - vDelta * rScale);
				byte gChannel = (byte)(cMax.G - vDelta * gScale);
				byte bChannel = (byte)(cMax.B - vDelta * bScale);
				return Color.FromArgb(isRawData ? 0x7F : 0xFF, rChannel, gChannel, bChannel);
			}
			/// <summary>
			/// Computes per-channel slopes so that the range of values covers only 75% of the way
			/// from cMin to cMax. At vMin a channel sits a quarter of the way from cMin toward
			/// cMax. For example, R 200 versus 0 gives R = 50 at vMin.
			/// </summary>
			void _init()
			{
				// An empty or inverted range (vMax <= vMin) zeroes the slopes, so every value maps
				// to cMax rather than dividing by zero.
				float vBaseline = vMax - vMin;
				if (vBaseline > 0)
				{
					rScale = (cMax.R - cMin.R) / vBaseline * 0.75f;
					gScale = (cMax.G - cMin.G) / vBaseline * 0.75f;
					bScale = (cMax.B - cMin.B) / vBaseline * 0.75f;
				}
				else
				{
					rScale = 0;
					gScale = 0;
					bScale = 0;
				}
			}
			/// <summary>
			/// Clearing the top bit of the ARGB word halves the alpha, so a fully opaque colour
			/// (alpha 0xFF) becomes alpha 0x7F while R, G and B are kept.
			/// </summary>
			static Color _createRawColor(Color c)
			{
				int argb = c.ToArgb();
				argb &= 0x7FFFFFFF;
				return  Color.FromArgb(argb);
			}
		}
		#endregion
		#region class TraceUI
		/// <summary>
		/// Holds one pen's toolbar strip, its colour ramp, its vertical offset and scale as a world
		/// matrix, and an optional simulator whose result curves are drawn over the focused cycle.
		/// </summary>
		public class TraceUI
		{
			/// <summary>
			/// The four images are static and are loaded once, by the first TraceUI constructed.
			/// Every later instance shares the same Bitmap objects.
			/// </summary>
			static Bitmap autohide_no = null;
			static Bitmap autohide_yes = null;
			static Bitmap btn_up = null;
			static Bitmap btn_dn = null;

			public ToolStrip StatusStrip { get { return statusStrip1; } }
            public Color GetColor2D(bool isRaw) { return gradient.GetColor2D(isRaw); }
			public int GetARGB(float value, bool isRaw) { return gradient[value, isRaw]; }
			public bool Enabled { get { return pen.Enabled; } }
			public float ScaleMin { get { return pen.SourceAI.OutputZero; } }
			public float ScaleMax { get { return pen.SourceAI.OutputSpan; } }
            public void SetYScaling(float scale, float offset) { yScale = scale; yScaleOffset = offset; _updateWorld(); }

			public float YOffset 
			{
				get { return yOffset; } 
				set { _changeYOffset(value); } 
			}
            public bool IsSimActive { get { return simulator != null; } }
			public bool IsFiltered { get { return isFiltered; } }

			/// <summary>
			/// Non-null while simulation is switched on for this pen. IsSimActive reads it, and it
			/// decides whether the device report or the simulation report supplies events.
			/// </summary>
			ATraceSimulator simulator = null;
			
			bool isFiltered = true;
			/// <summary>
			/// Y value under the mouse cursor, written by Chart3DX.SetMousePoint. float.MinValue
			/// means there is no sample under the cursor.
			/// </summary>
			float yValue = float.MinValue;
			float yOffset = 0f;
			/// <summary>
			/// yScale and yScaleOffset are applied together with yOffset in _updateWorld. The
			/// defaults give an identity transform.
			/// </summary>
			float yScale = 1.0f;
			float yScaleOffset = 0.0f;

			/// <summary>
			/// Builds the strip controls and sets their initial images and colours from the pen.
			/// The owner chart must already have a Chart, because CanSimulate is queried at the
			/// end.
			/// </summary>
			public TraceUI(Chart3DX pOwner, TracePen pPen)
			{
				pen = pPen;
				owningChart = pOwner;
				gradient = new GradientARGB(pen.UserColor);
                // Both calls rebuild mWorld, so World is valid before any render.
                _changeYOffset(0f);
				_changeYScale(1f);

				// The top-left pixel of each image is taken as its transparent colour.
				if (autohide_no == null)
				{
					autohide_no = new Bitmap(Mibedor.ICE.Properties.Resources.autohide_no);
					autohide_no.MakeTransparent(autohide_no.GetPixel(0, 0));
					autohide_yes = new Bitmap(Mibedor.ICE.Properties.Resources.autohide_yes);
					autohide_yes.MakeTransparent(autohide_yes.GetPixel(0, 0));
					btn_up = new Bitmap(Mibedor.ICE.Properties.Resources.buttonUp_On);
					btn_up.MakeTransparent(btn_up.GetPixel(0, 0));
					btn_dn = new Bitmap(Mibedor.ICE.Properties.Resources.buttonDown_On);
					btn_dn.MakeTransparent(btn_dn.GetPixel(0, 0));
				}

				// A 24x24 swatch that _setBmpColor fills with the pen colour. It is shown by the
				// colour label, which opens the colour dialog on double-click.
				bmpColor = new Bitmap(24, 24);
				statusStrip1 = new StatusStrip();
                toolStripStatusLabelAutoHide = new ToolStripStatusLabel();
                toolStripStatusLabelChannelName = new ToolStripStatusLabel();
                toolStripStatusLabelBtnUp = new ToolStripStatusLabel();
                toolStripStatusLabelBtnDn = new ToolStripStatusLabel();
                toolStripStatusLabelBtnReset = new ToolStripStatusLabel();
                toolStripStatusLabelColor = new ToolStripStatusLabel();
                toolStripButtonSim = new ToolStripButton();
                toolStripButtonExec = new ToolStripButton();
				toolStripButtonFilter = new ToolStripButton();
                toolStripButtonResToCal = new ToolStripButton();
				statusStrip1.SuspendLayout();
				statusStrip1.BackgroundImage = Mibedor.ICE.Properties.Resources.background;
				statusStrip1.Dock = DockStyle.Top;
				statusStrip1.ImageScalingSize = new Size(18, 18);
				// This order sets the left-to-right order of the controls in the strip.
				statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabelAutoHide, toolStripStatusLabelChannelName, toolStripStatusLabelColor, toolStripStatusLabelBtnUp, toolStripStatusLabelBtnDn, toolStripStatusLabelBtnReset, toolStripButtonFilter, toolStripButtonSim, toolStripButtonExec, toolStripButtonResToCal });
				statusStrip1.Location = new Point(0, 0);
				statusStrip1.Name = "statusStrip1";
				statusStrip1.ShowItemToolTips = true;
				statusStrip1.Size = new Size(829, 24);
				statusStrip1.SizingGrip = false;
				statusStrip1.TabIndex = 2;
			
				// The pin image reflects the pen's initial Enabled state. _getPinType uses the
				// same mapping when the state is toggled.
				Bitmap bmpPin = pen.Enabled ? autohide_no : autohide_yes;
                toolStripStatusLabelAutoHide.DisplayStyle = ToolStripItemDisplayStyle.Image;
				toolStripStatusLabelAutoHide.Image = (Image)bmpPin;
				toolStripStatusLabelAutoHide.ImageTransparentColor = bmpPin.GetPixel(0, 0);
                toolStripStatusLabelAutoHide.Name = "toolStripStatusLabelAutoHide";
                toolStripStatusLabelAutoHide.Size = new Size(18, 19);
                toolStripStatusLabelAutoHide.DoubleClickEnabled = true;
                toolStripStatusLabelAutoHide.DoubleClick += new EventHandler(toolStripStatusLabelAutoHide_DoubleClick);

                toolStripStatusLabelChannelName.AutoSize = false;
                toolStripStatusLabelChannelName.BackColor = Color.Transparent;
                toolStripStatusLabelChannelName.ForeColor = gradient.GetColor2D(false);
                toolStripStatusLabelChannelName.Name = "toolStripStatusLabelChannelName";
                toolStripStatusLabelChannelName.Size = new Size(120, 19);
                toolStripStatusLabelChannelName.Text = pen.SourceAI.ObjectName; 
                toolStripStatusLabelChannelName.TextAlign = ContentAlignment.MiddleLeft;

				toolStripStatusLabelBtnUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
				toolStripStatusLabelBtnUp.Image = (Image)btn_up;
				toolStripStatusLabelBtnUp.ImageTransparentColor = btn_up.GetPixel(0, 0);
                toolStripStatusLabelBtnUp.Name = "toolStripStatusLabelBtnUp";
                toolStripStatusLabelBtnUp.Size = new Size(18, 19);
                toolStripStatusLabelBtnUp.Click += new EventHandler(toolStripStatusLabelBtnUp_Click);
                toolStripStatusLabelBtnUp.Padding = new Padding(20, 0, 0, 0);

				toolStripStatusLabelBtnDn.DisplayStyle = ToolStripItemDisplayStyle.Image;
				toolStripStatusLabelBtnDn.Image = (Image)btn_dn;
				toolStripStatusLabelBtnDn.ImageTransparentColor = btn_dn.GetPixel(0, 0);
                toolStripStatusLabelBtnDn.Name = "toolStripStatusLabelBtnDn";
                toolStripStatusLabelBtnDn.Size = new Size(18, 19);
                toolStripStatusLabelBtnDn.Click += new EventHandler(toolStripStatusLabelBtnDn_Click);
                toolStripStatusLabelBtnDn.Padding = new Padding(20, 0, 0, 0);

                toolStripStatusLabelBtnReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStripStatusLabelBtnReset.Image = (Image)Mibedor.ICE.Properties.Resources.reset;
                toolStripStatusLabelBtnReset.ImageTransparentColor = Color.White;
                toolStripStatusLabelBtnReset.Name = "toolStripStatusLabelBtnReset";
                toolStripStatusLabelBtnReset.Size = new Size(18, 19);
                toolStripStatusLabelBtnReset.Click += new EventHandler(toolStripStatusLabelBtnReset_Click);
                toolStripStatusLabelBtnReset.Padding = new Padding(20, 0, 0, 0);

                toolStripStatusLabelColor.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStripStatusLabelColor.Image = (Image)bmpColor;
                toolStripStatusLabelColor.Name = "toolStripStatusLabelColor";
                toolStripStatusLabelColor.Size = new Size(20, 20);
                toolStripStatusLabelColor.DoubleClickEnabled = true;
                toolStripStatusLabelColor.DoubleClick += new EventHandler(toolStripStatusLabelColor_DoubleClick);
                toolStripStatusLabelColor.Padding = new Padding(20, 0, 0, 0);

                toolStripButtonSim.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButtonSim.TextImageRelation = TextImageRelation.TextBeforeImage;
                toolStripButtonSim.Text = "Sim";
                toolStripButtonSim.Image = (Image)Mibedor.ICE.Properties.Resources.button_ok;
                toolStripButtonSim.ImageTransparentColor = Color.White;
                toolStripButtonSim.Name = "toolStripButtonSim";
                toolStripButtonSim.Size = new Size(18, 19);
                toolStripButtonSim.Click += new EventHandler(toolStripButtonSim_Click);
                toolStripButtonSim.Padding = new Padding(20, 0, 0, 0);
                toolStripButtonSim.ToolTipText = "Enable or disable modeling software";
			
				toolStripButtonExec.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStripButtonExec.Text = "Execute Sim";
                toolStripButtonExec.Image = (Image)Mibedor.ICE.Properties.Resources.launch;
                toolStripButtonExec.ImageTransparentColor = Color.White;
                toolStripButtonExec.Name = "toolStripButtonExec";
                toolStripButtonExec.Size = new Size(18, 19);
                toolStripButtonExec.Click += new EventHandler(toolStripButtonExec_Click);
                toolStripButtonExec.Padding = new Padding(10, 0, 0, 0);
                toolStripButtonExec.ToolTipText = "Run modeling software against trace from the selected analysis";

				toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				toolStripButtonFilter.TextImageRelation = TextImageRelation.TextBeforeImage;
				toolStripButtonFilter.Text = "Filter";
				toolStripButtonFilter.Image = (Image)Mibedor.ICE.Properties.Resources.button_ok;
				toolStripButtonFilter.ImageTransparentColor = Color.White;
				toolStripButtonFilter.Name = "toolStripButtonFilter";
				toolStripButtonFilter.Size = new Size(18, 19);
				toolStripButtonFilter.Click += new EventHandler(toolStripButtonFilter_Click);
				toolStripButtonFilter.Padding = new Padding(10, 0, 0, 0);
				toolStripButtonFilter.ToolTipText = "Enable or disable discovery of components against the calibration table";
			
                toolStripButtonResToCal.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButtonResToCal.TextImageRelation = TextImageRelation.TextBeforeImage;
                toolStripButtonResToCal.Text = "Forced Cal.";
                toolStripButtonResToCal.Image = (Image)Mibedor.ICE.Properties.Resources.edit;
                toolStripButtonResToCal.ImageTransparentColor = Color.White;
                toolStripButtonResToCal.Name = "toolStripButtonResToCal";
                toolStripButtonResToCal.Size = new Size(18, 19);
                toolStripButtonResToCal.Click += new EventHandler(toolStripButtonResToCal_Click);
                toolStripButtonResToCal.Padding = new Padding(5, 0, 0, 0);
                toolStripButtonResToCal.ToolTipText = _getCalUpdateOption(false);

				statusStrip1.ResumeLayout();
                // Paints the swatch and sets the text colour of every strip item to the pen's
                // full-opacity colour.
                _setBmpColor(gradient.GetColor2D(false));

				// if the chart does not have a valid reference sim, then exclude the option, as it will not have simulated data
				if (!owningChart.chart.CanSimulate(pen.Ordinal))
				{
					simulator = null;
					toolStripButtonSim.Visible = false;
					toolStripButtonExec.Visible = false;
				}
				// The Filter button is shown only for pens whose source sensor class is TCD.
				if (pen.SourceAI.SensorClass != edbSensorClass.TCD)
					toolStripButtonFilter.Visible = false;
			}
            public void OnContentChanged()
            {
                toolStripStatusLabelChannelName.Text = pen.SourceAI.ObjectName;
            }
			public void SetGradientScale(float min, float max)
			{
				gradient.SetScale(min, max);
			}

			public Microsoft.DirectX.Matrix World { get { return mWorld; } }
			public float YAtTicks { get { return yValue; } set { yValue = value; } }
			/// <summary>
			/// Runs the pen's simulator over this pen's trace in the selected cycle and rebuilds up
			/// to three result overlays. It returns true once Process has run, even if building the
			/// overlays then throws. That exception is posted rather than rethrown.
			/// </summary>
			public bool ExecuteSimulation()
			{
				bool wasSimActive = false;
				// Nothing happens without an active simulator and a selected cycle. In that case
				// the method returns false and the old overlays are left untouched.
				if (simulator != null && owningChart.SelectedCycle != null)
				{
                    // The Chart.Cycle is indexed by pen ordinal to get the trace data to simulate.
                    Chart.Cycle.Trace cycle = owningChart.SelectedCycle.Cycle[pen.Ordinal];
                    if (cycle != null)
                    {
                        simulator.Process(cycle, owningChart.IAppViewer);
                        owningChart.SelectedCycle[pen.Ordinal].OnEventsChanged();
                        wasSimActive = true;
                        // Overlays are sized to the visible view height and placed at z = 1. An
                        // existing ResultTrace is reused, and a missing result array clears its
                        // overlay.
                        try
                        {
                            float height = owningChart.viewer3D.ViewContext.ViewRegion.Height;
                            float yOffset = owningChart.viewer3D.ViewContext.CameraPositionY;
                            float x = 0f;
                            float z = 1.0f;
                            float deltaRange = cycle.Maximum - cycle.Minimum;
                            if (simulator.Results1 != null)
                            {
                                if (result1 == null)
                                    result1 = new ResultTrace(this, Color.LawnGreen.ToArgb());
                                result1.Set(x, height, z, simulator.Results1, simulator.AutoScale(0));
                            }
                            else
                                result1 = null;
                            if (simulator.Results2 != null)
                            {
                                if (result2 == null)
                                    result2 = new ResultTrace(this, Color.Red.ToArgb());
                                result2.Set(x, height, z, simulator.Results2, simulator.AutoScale(1));
                            }
                            else
                                result2 = null;
                            if (simulator.Results3 != null)
                            {
                                if (result3 == null)
                                    result3 = new ResultTrace(this, Color.Purple.ToArgb());
                                result3.Set(x, height, z, simulator.Results3, simulator.AutoScale(2));
                            }
                            else
                                result3 = null;
                        }
                        catch (Exception ex)
                        {
                            Program.PostException(ex, true);
                        }
                    }
                }
                // toolStripButtonResToCal_Click uses this value to decide whether the simulation
                // report may be written to the calibration table.
                return wasSimActive;
            }
            /// <summary>
            /// Draws whichever overlays exist. xOffset is the focused cycle's first second, and
            /// only auto-scaled overlays apply it.
            /// </summary>
            public void ShowResults(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite, float xOffset)
            {
                if (result1 != null)
                    result1.Render(dev, sprite, xOffset);
                if (result2 != null)
                    result2.Render(dev, sprite, xOffset);
                if (result3 != null)
                    result3.Render(dev, sprite, xOffset);
            }
            public string Name { get { return pen.SourceAI.Name; } }
            /// <summary>
            /// A single result curve from the simulator, drawn as a line strip in a fixed colour.
            /// Set builds CPU-side vertices, and Render creates the GPU buffer lazily on first
            /// draw.
            /// </summary>
            public class ResultTrace
            {
                float scaleY;
                int count;
                float z;
                bool autoScale;
                /// <summary>
                /// Stays null when there is no usable run of values or the run is flat. Render then
                /// draws nothing.
                /// </summary>
                Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verticies = null;
                Microsoft.DirectX.Direct3D.VertexBuffer res;
                TraceUI owner;
                int color;

                public ResultTrace(TraceUI pOwner, int pColor)
                {
                    owner = pOwner;
                    color = pColor;
                }
                /// <summary>
                /// Rebuilds the vertices from a result array, where float.MinValue marks a missing
                /// sample. Only the first contiguous run of non-missing values is used.
                /// </summary>
                public void Set(float x, float yRange, float pZ, float[] values, bool pAutoScale)
                {
                    autoScale = pAutoScale;
                    z = pZ;
                    // The old GPU buffer is dropped so that the next Render uploads the new
                    // vertices.
                    if (res != null)
                        res.Dispose();
                    res = null;
                    verticies = null;
                    if (values != null)
                    {
                        // Skips leading missing samples. When all values are missing, indexFirst
                        // ends at values.Length.
                        int indexFirst = 0;
                        for (; indexFirst < values.Length; indexFirst++)
                            if (values[indexFirst] != float.MinValue)
                                break;
                        // Scans forward to the next missing sample. The decrement below then moves
                        // indexLast back onto the last valid sample of the run.
                        int indexLast = indexFirst;
                        for (; indexLast < values.Length; indexLast++)
                            if (values[indexLast] == float.MinValue)
                                break;
                        if (indexLast > indexFirst)
                            indexLast--;
                        count = indexLast - indexFirst - 1;
                        if (count > 0)
                        {
                            // Minimum, maximum, average and standard deviation are taken over the
                            // valid run only, so they are not affected by the missing samples.
                            Utilities.Misc.Statistics s = Utilities.Misc.CreateStatistics(values, indexFirst, indexLast);
                            float offsetY = 0f;
                            float yMin = s.Minimum;
                            float yMax = s.Maximum;
                            float yDelta = yMax - yMin;
                            // A constant run (zero spread) produces no vertices.
                            if (yDelta > 0)
                            {
                                // Auto-scaling narrows the visible window to the average ±0.25
                                // standard deviations and centres the data on the average. For
                                // example, an average of 50 with a standard deviation of 8 shows
                                // the values 48..52.
                                if (autoScale)
                                {
                                    offsetY = s.Average;
                                    yMin = offsetY - s.StandardDeviation * 0.25f;
                                    yMax = offsetY + s.StandardDeviation * 0.25f;
                                    yDelta = yMax - yMin;
                                }
                                // Shifts the curve right by the skipped leading samples, so each
                                // vertex lines up in seconds with its sample in the cycle.
                                x += (indexFirst * xFactor);
                                // scaleY maps half the visible value spread onto the view height.
                                // For example, a height of 10 with yDelta 4 gives scaleY = 5.
                                scaleY = yRange / (yDelta / 2.0f);
                                verticies = new Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[count];
                                for (int i = 0; i < verticies.Length; i++)
                                {
                                    // Values are stored relative to offsetY and clamped to the
                                    // visible window. Outliers therefore sit flat on the window's
                                    // edge instead of leaving the view.
                                    float yData = values[indexFirst++] - offsetY;
                                    if (yData < yMin - offsetY) yData = yMin - offsetY;
                                    if (yData > yMax - offsetY) yData = yMax - offsetY;
                                    verticies[i].X = x;
                                    verticies[i].Y = yData;
                                    verticies[i].Z = z;
                                    verticies[i].Color = color;
                                    x += xFactor;
                                }
                                count -= 2;
                            }
                        }
                    }
                }

                /// <summary>
                /// Uploads the vertices to a dynamic default-pool buffer on first use after Set.
                /// Without auto-scaling it draws with whatever world transform the device already
                /// has.
                /// </summary>
                public void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite, float xOffset)
                {
                    if (verticies != null)
                    {
                        if (res == null)
                        {
                            res = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionColored), verticies.Length,
                                dev, Microsoft.DirectX.Direct3D.Usage.Dynamic, Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format, Microsoft.DirectX.Direct3D.Pool.Default);
                            res.SetData(verticies, 0, 0);
                        }
                        // The y translation is divided by scaleY because the scaling is applied
                        // after the translation. The net shift then equals the camera Y plus the
                        // pen's yOffset in view units.
                        if (autoScale)
                        {
                            float yOffset = owner.owningChart.viewer3D.ViewContext.CameraPositionY + owner.yOffset;
                            yOffset /= scaleY;
                            Microsoft.DirectX.Matrix mT = Microsoft.DirectX.Matrix.Translation(xOffset, yOffset, 0f);
                            Microsoft.DirectX.Matrix mS = Microsoft.DirectX.Matrix.Scaling(1f, scaleY, 1f);
                            dev.Transform.World = mT * mS;
                        }
                        dev.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format;
                        dev.SetStreamSource(0, res, 0);
                        dev.DrawPrimitives(Microsoft.DirectX.Direct3D.PrimitiveType.LineStrip, 0, count); 
                    }
                }
            }

            #region UI events
            /// <summary>
            /// Toggles the filter flag. _getOnOffImage shows the cancel image while the flag is on
            /// and the ok image while it is off.
            /// </summary>
            void toolStripButtonFilter_Click(object sender, EventArgs e)
			{
				isFiltered = !isFiltered;
				toolStripButtonFilter.Image = _getOnOffImage(isFiltered);
			}
			void toolStripButtonExec_Click(object sender, EventArgs e)
			{
				ExecuteSimulation();
                owningChart.viewer3D.Refresh();
			}
			/// <summary>
			/// Switching on fetches a simulator from the chart for this pen and runs it at once, so
			/// the overlays appear in the same click. Switching off only drops the simulator, and
			/// the overlays are then no longer drawn because IsSimActive is false.
			/// </summary>
			void toolStripButtonSim_Click(object sender, EventArgs e)
			{
				if (simulator != null)
					simulator = null;
				else
				{
					simulator = owningChart.chart.Simulator(pen.Ordinal);
					ExecuteSimulation();
				}
				owningChart.viewer3D.Refresh();
				toolStripButtonSim.Image = _getOnOffImage(simulator != null);
                toolStripButtonResToCal.ToolTipText = _getCalUpdateOption(simulator != null);
			}
            /// <summary>
            /// Writes calibration factors to the table from the device report when simulation is
            /// off, or from the simulation report after a fresh run when it is on.
            /// </summary>
            void toolStripButtonResToCal_Click(object sender, EventArgs e)
            {
                // With simulation off, a temporary simulator is fetched only to perform the write.
                // It is not kept in the simulator field.
                if (simulator == null)
                {
                    ATraceSimulator sim = owningChart.chart.Simulator(pen.Ordinal);
                    if (sim != null)
                    {
                        Chart.Cycle.Trace c = owningChart.SelectedCycle.Cycle[pen.Ordinal];
                        AnalysisReportGroup r = owningChart.SelectedCycle.Cycle.DeviceReport;
                        IDeviceApplication app = owningChart.IAppViewer;
                        sim.UpdateCalibrationTable(c, r, app);
                    }
                }
                else
                {
                    // The simulation report is written only if the simulation actually ran against
                    // the selected cycle.
                    if (ExecuteSimulation())
                    {
                        Chart.Cycle.Trace c = owningChart.SelectedCycle.Cycle[pen.Ordinal];
                        AnalysisReportGroup r = owningChart.SelectedCycle.Cycle.SimReport;
                        IDeviceApplication app = owningChart.IAppViewer;
                        simulator.UpdateCalibrationTable(c, r, app);
                    }
                }
            }
            void toolStripStatusLabelBtnReset_Click(object sender, EventArgs e)
            {
                _changeYOffset(0);
                owningChart.viewer3D.Refresh();
            }
            /// <summary>
            /// The Up and Down buttons move the pen by one unit of yOffset. Reset returns it to
            /// zero. Each click rebuilds the world matrix and repaints the view.
            /// </summary>
            void toolStripStatusLabelBtnDn_Click(object sender, EventArgs e)
            {
                _changeYOffset(yOffset - 1f);
                owningChart.viewer3D.Refresh();
            }
            void toolStripStatusLabelBtnUp_Click(object sender, EventArgs e)
            {
                _changeYOffset(yOffset + 1.0f);
                owningChart.viewer3D.Refresh();
            }
            /// <summary>
            /// Toggling Enabled hides or shows this pen in every Chart3DX render pass and in
            /// ShowSelected. The pin image is updated to match.
            /// </summary>
            void toolStripStatusLabelAutoHide_DoubleClick(object sender, EventArgs e)
            {
                pen.Enabled = !pen.Enabled;
                toolStripStatusLabelAutoHide.Image = _getPinType(pen.Enabled);
            }
            /// <summary>
            /// When the user confirms a colour, it updates the ramp, the swatch, the pen's stored
            /// colour and the vertices of this trace in every cycle. Cancelling changes nothing.
            /// </summary>
            void toolStripStatusLabelColor_DoubleClick(object sender, EventArgs e)
            {
                ColorDialog dlg = new ColorDialog();
                dlg.Color = gradient.GetColor2D(false);
                if (dlg.ShowDialog(owningChart.viewer3D) == DialogResult.OK)
                {
                    gradient.SetColor(dlg.Color);
                    _setBmpColor(dlg.Color);
                    pen.UserColor = dlg.Color;
                    owningChart.OnTraceColorChanged(pen.Ordinal);
                    owningChart.viewer3D.Refresh();
                }
            }
            #endregion

            #region data
			TracePen pen;
			Bitmap bmpColor;
			Chart3DX owningChart;
			GradientARGB gradient;
			StatusStrip statusStrip1;
			ToolStripStatusLabel toolStripStatusLabelAutoHide;
			ToolStripStatusLabel toolStripStatusLabelChannelName;
			ToolStripStatusLabel toolStripStatusLabelBtnUp;
			ToolStripStatusLabel toolStripStatusLabelBtnDn;
			ToolStripStatusLabel toolStripStatusLabelBtnReset;
			ToolStripStatusLabel toolStripStatusLabelColor;
			ToolStripButton toolStripButtonSim;
			ToolStripButton toolStripButtonExec;
			ToolStripButton toolStripButtonFilter;
			ToolStripButton toolStripButtonResToCal;
			Microsoft.DirectX.Matrix mWorld;
			ResultTrace result1;
			ResultTrace result2;
			ResultTrace result3;
			#endregion

            #region utility methods
            /// <summary>
            /// Builds the tooltip text for the calibration button. It names the simulation or the
            /// device as the source of the factors.
            /// </summary>
            static string _getCalUpdateOption(bool isSim)
            {
                string caption = isSim ? "Force Simulation " : "Force Device ";
                string desc = "will write new RF and RT to calibration/component table in ICE. User must then 'write' configuration to device before new factors take effect";
                return caption + desc;
            }
            /// <summary>
            /// Maps true to the cancel image and false to the ok image. The Sim and Filter buttons
            /// both use this mapping.
            /// </summary>
            static Image _getOnOffImage(bool state) { return state ? Mibedor.ICE.Properties.Resources.button_cancel : Mibedor.ICE.Properties.Resources.button_ok; }
            static Image _getPinType(bool state) { return state ? autohide_no : autohide_yes; }
			/// <summary>
			/// Fills the whole swatch bitmap with the colour and applies it as the text colour of
			/// every item in the strip.
			/// </summary>
			void _setBmpColor(Color c) 
			{
				using (Graphics g = Graphics.FromImage(bmpColor))
				{
					g.FillRectangle(new SolidBrush(c),0,0,bmpColor.Width, bmpColor.Height);
					g.Dispose();
				}
				statusStrip1.SuspendLayout();
				foreach (ToolStripItem item in statusStrip1.Items)
					item.ForeColor = c;
				statusStrip1.ResumeLayout();
			}
            void _changeYOffset(float y) { yOffset = y; _updateWorld(); }
            void _changeYScale(float y) { yScale = y; _updateWorld(); }
            /// <summary>
            /// Rebuilds the pen's world matrix. In DirectX's row-vector order the translation is
            /// applied before the scale, so the offset is scaled too. For example, yOffset 1 with
            /// yScale 2 maps y = 3 to (3 + 1) * 2 = 8.
            /// </summary>
            void _updateWorld()
			{
				Microsoft.DirectX.Matrix mOff = Microsoft.DirectX.Matrix.Translation(0f, yOffset + yScaleOffset, 0f);
				Microsoft.DirectX.Matrix mScale = Microsoft.DirectX.Matrix.Scaling(1, yScale, 1f);
				mWorld = mOff * mScale;
			}
			#endregion
		}
		#endregion
		#region class Cycle3DX
		/// <summary>
		/// Places one chart cycle on the time axis and holds its channel traces. Its x range in
		/// seconds starts at the offset it was given and grows as samples arrive.
		/// </summary>
		public class Cycle3DX
		{
			Chart3DX chart3D;
			Chart.Cycle cycle;
			Microsoft.DirectX.Matrix mXWorld;
			Trace3DX[] traces;
			float firstSecond;
			float lastSecond;
			float min;
			float max;
			
			Microsoft.DirectX.Matrix rotation = Microsoft.DirectX.Matrix.Zero;
			
			#region constructors
			/// <summary>
			/// offsetIndex is the x position in seconds where this cycle begins. Chart3DX passes
			/// the previous cycle's LastSecond so that cycles are laid end to end.
			/// </summary>
			public Cycle3DX(Chart3DX pChart, Chart.Cycle pCycle, float offsetIndex)
			{
				chart3D = pChart;
				// Limits the channel count to the pens the chart has TraceUIs for. The owning
				// chart's traces array must therefore already exist.
				int count = Math.Min(chart3D.traces.Length, pCycle.TraceCount);
				cycle = pCycle;
				firstSecond = offsetIndex;
				// Sample 0 lies at firstSecond. For example, 151 samples starting at 10 s end at
				// 10 + 150 * xFactor, which is about 20 s.
				lastSecond = offsetIndex + ((cycle[0].Length - 1) * xFactor);
				mXWorld = Microsoft.DirectX.Matrix.Translation(firstSecond, 0f, 0f);

				List<Trace3DX> lstTraces = new List<Trace3DX>();
				for (int j = 0; j < count; j++)
				{
					// some traces()'s may not be valid (e.g. reference data only contains rcvr and NC+3.3v and PC-HV)
					if (cycle[j] != null)
						lstTraces.Add(new Trace3DX(this, j));
				}
				// Null channels are skipped, so position j in traces may differ from channel
				// ordinal j.
				traces = lstTraces.ToArray();
				// The cycle's range is the union of its traces' converted minima and maxima. It
				// starts inverted, so a cycle with no traces keeps MaxValue and MinValue.
				min = float.MaxValue;
				max = float.MinValue;
				for (int i = 0; i < traces.Length; i++)
				{
					if (traces[i].Minimum < min)
						min = traces[i].Minimum;
					if (traces[i].Maximum > max)
						max = traces[i].Maximum;
				}
			}
			#endregion

            #region reporting methods
			/// <summary>
			/// Converts the time window to clamped sample indices and returns the trace's minimum Y
			/// over it. GetMaximumTraceValue does the same for the maximum.
			/// </summary>
			public float GetMinimumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
			{
				int sampleStart = convertSecondsToSampleIndex(minSeconds);
				int sampleStop = convertSecondsToSampleIndex(maxSeconds);
				return traces[traceIndex].GetMinimum(sampleStart, sampleStop);
			}
			public float GetMaximumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
			{
                int sampleStart = convertSecondsToSampleIndex(minSeconds);
                int sampleStop = convertSecondsToSampleIndex(maxSeconds);
				return traces[traceIndex].GetMaximum(sampleStart, sampleStop);
			}

			#region service request methods
			/// <summary>
			/// Extends the cycle's end time to the current length of channel 0, then lets each
			/// trace append its new samples.
			/// </summary>
			public void OnRxSamples()
			{
				lastSecond = firstSecond + ((cycle[0].Length - 1) * xFactor);
				for (int i = 0; i < traces.Length; i++)
					traces[i].OnRxSamples();
			}
			public void OnEventsChanged()
			{
				for (int i = 0; i < traces.Length; i++)
					traces[i].OnEventsChanged();
			}
			public void OnRxResults() 
			{
				for (int i = 0; i < traces.Length; i++)
					traces[i].OnRxResults();
			}
			public void Reset()
			{
				for (int i = 0; i < traces.Length; i++)
					traces[i].Reset();
			}
			/// <summary>
			/// Indices beyond this cycle's compact traces array are ignored, so cycles with fewer
			/// valid channels simply draw fewer traces.
			/// </summary>
			public void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite, int traceIndex)
			{
                if (traceIndex < traces.Length)
					traces[traceIndex].Render(dev, sprite);
			}
			public void OnContentChanged()
			{
				for (int i = 0; i < traces.Length; i++)
					traces[i].OnContentChanged();
			}
			public void OnDataModeChanged()
			{
				for (int i = 0; i < traces.Length; i++)
					traces[i].OnDataModeChanged();
			}
			public void OnTraceColorChanged(int traceIndex)
			{
				traces[traceIndex].OnColorChanged();
			}
			#endregion
			#endregion

            #region methods
            /// <summary>
            /// The range is half-open. A time equal to LastSecond belongs to the next cycle, which
            /// starts at that same x.
            /// </summary>
            public bool Contains(float traceSeconds) { return (traceSeconds >= firstSecond && traceSeconds < lastSecond); }
            /// <summary>
            /// Both the start and the end time are inclusive.
            /// </summary>
            public bool Contains(DateTime dt) { return (DateTime.Compare(dt, cycle.StartTime) >= 0 && DateTime.Compare(dt, cycle.EndTime) <= 0); }
            /// <summary>
            /// True when any comment line contains the caption as a substring. A null or empty
            /// caption, or a cycle without comments, gives false.
            /// </summary>
            public bool Contains(string caption)
            {
                if (!string.IsNullOrEmpty(caption))
                    if (cycle.Comment != null && cycle.Comment.Length > 0)
                    {
                        for (int i = 0; i < cycle.Comment.Length; i++)
                            if (cycle.Comment[i].Contains(caption))
                                return true;
                    }
                return false;
            }
			#endregion

            #region properties
            public IDeviceApplication IApp { get { return cycle.Chart.Recorder.IApp; } }
            public string[] Comment { get { return cycle.Comment; } set { cycle.Comment = value; } }
            public Chart.Cycle Cycle { get { return cycle; } }
			public Trace3DX[] Traces { get { return traces; } }
			public Trace3DX this[int index] { get { return traces[index]; } }
			public float FirstSecond { get { return firstSecond; } }
			public float LastSecond { get { return lastSecond; } }
			public float Minimum { get { return min; } }
			public float Maximum { get { return max; } }
			public float Z { get { return 1f; } }

			public int StreamID { get { return cycle.DeviceReport == null ? -1 : cycle.DeviceReport.Results.StreamID; } }
			public int SampleCount { get { return cycle.SampleCount;  } }
			public bool IsInitialized { get { return cycle.FlagInitialized; } }
			public bool IsCompete { get { return cycle.FlagCompleted; } }
			public AnalysisReportGroup GetReport(bool simulated) { return simulated ? cycle.SimReport : cycle.DeviceReport; }
			/// <summary>
			/// Switches the report's list mode only when it differs from the requested filter
			/// state, then returns the report. The report may be null.
			/// </summary>
			public AnalysisReportGroup GetReport(bool simulated, bool filtered)
			{
				AnalysisReportGroup report = simulated ? cycle.SimReport : cycle.DeviceReport;
				if (report != null)
				{
					if (report.IsFiltered != filtered)
						report.SetListMode(filtered);
				}
				return report;
			}
			public int Ordinal { get { return cycle.Ordinal;  } }
			public Microsoft.DirectX.Matrix XWorld { get { return mXWorld; } }
			#endregion
			#region private methods
			/// <summary>
			/// Converts seconds to a sample index at xTicks samples per second and clamps the
			/// result to [0, SampleCount - 1]. For example, firstSecond 10 and seconds 12 give
			/// index 30. An empty cycle clamps to 0.
			/// </summary>
			int convertSecondsToSampleIndex(float seconds)
			{
				int retVal = (int)((seconds - firstSecond) * xTicks);
				if (retVal >= cycle.SampleCount)
					retVal = cycle.SampleCount - 1;
				if (retVal < 0)
					retVal = 0;
				return retVal;
			}
			#endregion
			#region Object Overrides
			public override string ToString()
			{
				return cycle.ToString();
			}
			/// <summary>
			/// Treats this object as equal to the Chart.Cycle it wraps, or to another Cycle3DX
			/// wrapping the same cycle. _findCycle and the live-cycle check rely on this.
			/// </summary>
			public override bool Equals(object obj)
			{
				return obj == (object)cycle || (obj is Cycle3DX ? ((Cycle3DX)obj).cycle == cycle : base.Equals(obj));
			}
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
			#endregion
            #region class Trace3DX
            /// <summary>
            /// Turns one channel of a cycle into coloured vertices, a GPU vertex buffer and event
            /// glyphs. Vertices are built lazily on Render and extended in place as samples arrive.
            /// </summary>
            public class Trace3DX
			{
				Cycle3DX cycle3D;
				Chart.Cycle.Trace data;
                int visualSampleCount;
				float minRaw;
				float maxRaw;
				Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verticies;
				Microsoft.DirectX.Direct3D.VertexBuffer vertexBuffer;
				List<I3DXArtifact> artifacts;

				public float Minimum { get { return minRaw;  } }
				public float Maximum { get { return maxRaw;  } }
				public int SampleCount { get { return data.Length; } }
                /// <summary>
                /// Returns the vertex for a sample index. Indices past the data, or unbuilt
                /// vertices, give Vector3.Empty.
                /// </summary>
                public Microsoft.DirectX.Vector3 GetVector3(int ticks)
                {
                    if (ticks < data.Length && verticies != null)
                        return verticies[ticks].Position;
                    else
                        return Microsoft.DirectX.Vector3.Empty;
                }
                public Microsoft.DirectX.Vector3 GetVector3(float seconds)
                {
                    return GetVector3((int)((seconds - cycle3D.firstSecond) * xTicks));
                }
				/// <summary>
				/// Returns float.MinValue instead of a vertex Y when the tick is past the data or
				/// the vertices are not built. Chart3DX treats that value as "no value".
				/// </summary>
				public float GetYAtTick(int ticks)
				{
					return ticks < data.Length && verticies != null ? verticies[ticks].Position.Y  : float.MinValue;
				}
				public int this[int index] { get { return data[index]; } }

				#region constructors
                /// <summary>
                /// Takes the channel at this ordinal from the owning cycle and computes its
                /// converted range. No vertices are built until the first Render or OnRxSamples.
                /// </summary>
                public Trace3DX(Chart3DX.Cycle3DX pOwner, int pOrdinal)
				{
					cycle3D = pOwner;
					data = cycle3D.cycle[pOrdinal];
 					_setMinMax(this);
				}
				#endregion
				#region public methods
				/// <summary>
				/// Disposes the GPU buffer and resets every artifact. The vertex array is kept, so
				/// the next Render re-uploads it without rebuilding.
				/// </summary>
				public void Reset()
				{
                    visualSampleCount = 0;
					if (vertexBuffer != null)
						vertexBuffer.Dispose();
					vertexBuffer = null;
					if (artifacts != null)
					{
						for (int i = 0; i < artifacts.Count; i++)
							artifacts[i].Reset();
					}
				}
				/// <summary>
				/// Artifacts are drawn before the trace line. Any exception is posted and not
				/// rethrown, so one bad trace does not stop the other traces from rendering.
				/// </summary>
				public void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite)
				{
					try
					{
						// A trace with fewer than two samples still has no vertices after this
						// call, so nothing is drawn and the build is tried again on the next
						// frame.
						if (verticies == null)
							_buildVertexInfo(this);
						if (verticies != null)
						{
							if (artifacts != null)
							{
								for (int i = 0; i < artifacts.Count; i++)
									artifacts[i].Render(dev, sprite);
							}
							// The buffer is recreated after Reset, and also when
							// _updateVertexBuffer has disposed it because the vertex array outgrew
							// it.
							if (vertexBuffer == null || vertexBuffer.Disposed)
							{
								vertexBuffer = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionColored),
									verticies.Length,
									dev, Microsoft.DirectX.Direct3D.Usage.Dynamic,
									Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format,
									Microsoft.DirectX.Direct3D.Pool.Default);
								vertexBuffer.SetData(verticies, 0, 0);
                                // The vertex array can have spare capacity after OnRxSamples grows
                                // it, so only vertices backed by real samples are drawn.
                                visualSampleCount = Math.Min(data.Length, verticies.Length);
							}
							// The recorder's points-only mode draws each sample as a point instead
							// of joining samples into a line.
							Microsoft.DirectX.Direct3D.PrimitiveType primitive = data.Cycle.Chart.Recorder.IsPointsOnly ? Microsoft.DirectX.Direct3D.PrimitiveType.PointList : Microsoft.DirectX.Direct3D.PrimitiveType.LineStrip;
							dev.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format;
							// A strip of n vertices has n - 1 segments.
							int count = visualSampleCount - 1;
							dev.SetStreamSource(0, vertexBuffer, 0);
							dev.DrawPrimitives(primitive, 0, count); 
						}
					}
					catch (Exception ex)
					{
						Program.PostException(ex, true);
					}
				}
				#endregion
				#region service request methods
				public void OnContentChanged()
				{
					OnDataModeChanged();
				}
				/// <summary>
				/// Drops the buffer and vertices and recomputes the range, so the next Render
				/// rebuilds with the current z and colour mode.
				/// </summary>
				public void OnDataModeChanged()
				{
					Reset();
					verticies = null;
					_setMinMax(this);
				}
                public void OnColorChanged()
                {
                    // Disposes the GPU buffer and drops the vertices so that the next render
                    // rebuilds them with the new colour.
                    Reset();
                    verticies = null;
                }
				/// <summary>
				/// Appends only the samples that arrived since the last update. When no vertices
				/// exist yet, it does a full build instead.
				/// </summary>
				public void OnRxSamples()
                {
                    if (data.Length > visualSampleCount)
                    {
                        Chart.Cycle c = data.Cycle;
                        Recorder r = c.Chart.Recorder;
                        IDeviceApplication app = r.IApp;
                        IAnalogIns ains = (IAnalogIns)app[SectionCode.Setup_Analog_Input];
                        IAnalogIn ai = ains.AnalogInputs[data.Ordinal];

                        if (verticies == null)
                            _buildVertexInfo(this);
                        else
                        {
                            int delta = data.Length - visualSampleCount;
                            // resize the lists as needed
                            if (data.Length > verticies.Length)
                            {
                                // Grows the vertex array by at least 2048 entries so that a stream
                                // of small arrivals does not resize it every time. For example,
                                // 1000 vertices and 1010 samples grow it to 3048.
                                int delta2 = data.Length - verticies.Length;
                                if (delta2 < 2048)
                                    delta2 = 2048;
                                Array.Resize<Microsoft.DirectX.Direct3D.CustomVertex.PositionColored>(ref verticies, verticies.Length + delta2);
                            }
                            TraceUI ui = cycle3D.chart3D.traces[data.Ordinal];
                            bool is3D = cycle3D.chart3D.viewer3D.Is3D;
                            // In 3D the cycle ordinal is the depth, so each cycle sits on its own
                            // z plane. In 2D every cycle uses z = 1.
                            float z = is3D ? cycle3D.cycle.Ordinal : 1f;
                            while (visualSampleCount < data.Length)
                            {
                                float x = visualSampleCount * xFactor;
                                float y = data.GetScaledValue(visualSampleCount);

                                verticies[visualSampleCount].X = x;
                                verticies[visualSampleCount].Y = y;
                                verticies[visualSampleCount].Z = z;
                                // In 3D the colour follows the sample's height through the pen's
                                // ramp. In 2D every new sample gets the pen's flat raw colour.
                                verticies[visualSampleCount].Color = is3D ? ui.GetARGB(y, true) : ui.GetColor2D(true).ToArgb();
                                visualSampleCount++;
                            }
                            // If the existing buffer is too small, this returns null and Render
                            // allocates a buffer sized to the enlarged array.
                            vertexBuffer = _updateVertexBuffer(vertexBuffer, verticies, visualSampleCount);
                        }
                        // The range is recomputed through the device application's analog input
                        // for this channel.
                        minRaw = ai.ConvertRaw(data.Minimum);
                        maxRaw = ai.ConvertRaw(data.Maximum);
                    }
				}
				public void OnEventsChanged()
				{
					_buildArtifacts(this);
				}
				public void OnRxResults() 
				{
					_buildArtifacts(this);
				}
				#endregion
                #region reporting methods
				/// <summary>
				/// Scans vertex Y over [x1, x2). Unbuilt vertices or an empty range return
				/// float.MaxValue, which Chart3DX.GetMinY ignores when taking the lowest value.
				/// GetMaximum mirrors this with float.MinValue.
				/// </summary>
				public float GetMinimum(int x1, int x2)
				{
					Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verts = verticies;
					float min = float.MaxValue;
                    if (verts != null)
                    {
                        for (int i = x1; i < x2; i++)
                            if (verts[i].Y < min)
                                min = verts[i].Y;
                    }
					return min;
				}
				public float GetMaximum(int x1, int x2)
				{
                    Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verts = verticies;
					float max = float.MinValue;
                    if (verts != null)
                    {
                        for (int i = x1; i < x2; i++)
                            if (verts[i].Y > max)
                                max = verts[i].Y;
                    }
					return max;
				}
				#endregion
                #region private methods

				/// <summary>
				/// Copies the first count vertices into a locked, discarded buffer. When the buffer
				/// holds fewer than count vertices it is disposed and null is returned, so the
				/// caller allocates a new one.
				/// </summary>
				static Microsoft.DirectX.Direct3D.VertexBuffer _updateVertexBuffer(Microsoft.DirectX.Direct3D.VertexBuffer buffer, Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verts, int count)
				{
					try
					{
						if (buffer != null && !buffer.Disposed && verts != null)
						{
							// Discard lets the driver hand back fresh storage, so every vertex up
							// to count is rewritten.
							Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] ba = buffer.Lock(0, Microsoft.DirectX.Direct3D.LockFlags.Discard) as Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[];
							if (ba != null)
							{
								if (ba.Length < count)
								{
									buffer.Unlock();
									buffer.Dispose();
									return null;
								}
								for (int i = 0; i < count; i++)
									ba[i] = verts[i];
								buffer.Unlock();
							}
						}
					}
					catch (Microsoft.DirectX.Direct3D.Direct3DXException ) { }
					catch (Microsoft.DirectX.DirectXException ) { }
					catch (Exception ex)
					{
						Program.PostException(ex, true);
					}
					return buffer; 
				}
				/// <summary>
				/// Builds the full vertex array for the trace and then its event artifacts.
				/// visualSampleCount is set to the data length, so a later OnRxSamples appends only
				/// newer samples.
				/// </summary>
				static void _buildVertexInfo(Chart3DX.Cycle3DX.Trace3DX obj)
				{
					if (obj.data.Length > 0)
					{
						bool isSimActive = obj.cycle3D.chart3D.traces[obj.data.Ordinal].IsSimActive;
						IAnalogIn scaler = obj.data.Pen.SourceAI;
						bool is3D = obj.cycle3D.chart3D.viewer3D.Is3D;
						// The z value follows the same rule as in OnRxSamples: the cycle ordinal
						// in 3D and 1 in 2D.
						float z = is3D ? obj.cycle3D.Ordinal : 1f;
						TraceUI ui = obj.cycle3D.chart3D.traces[obj.data.Ordinal];
						List<ITimedEvent> events = null;
						if (isSimActive)
							events = obj.cycle3D.cycle.SimReport != null ? obj.cycle3D.cycle.SimReport.AllEvents : null;
						else
							events = obj.cycle3D.cycle.DeviceReport != null ? obj.cycle3D.cycle.DeviceReport.AllEvents : null;
						// Raw colouring is requested, so the vertices use the half-transparent
						// variant of the pen colour.
						obj.verticies = _createVerts(ui, z, obj.data, scaler, is3D, true);
						obj.minRaw = scaler.ConvertRaw(obj.data.Minimum);
						obj.maxRaw = scaler.ConvertRaw(obj.data.Maximum);
						obj.visualSampleCount = obj.data.Length;
						_buildArtifacts(obj);
					}
				}
				/// <summary>
				/// Replaces the trace's artifacts with glyphs and tick lines for this channel's
				/// events. The events come from the simulation report when simulation is on, and
				/// from the device report otherwise.
				/// </summary>
				static void _buildArtifacts(Chart3DX.Cycle3DX.Trace3DX obj)
				{
					bool isSimActive = obj.cycle3D.chart3D.traces[obj.data.Ordinal].IsSimActive;
					// the color of the trace is used to draw events, as the context of colors between white and a ramque will be difficult to see 
					TraceUI ui = obj.cycle3D.chart3D.traces[obj.data.Ordinal];
					AnalysisReportGroup report = isSimActive ? obj.cycle3D.cycle.SimReport : obj.cycle3D.cycle.DeviceReport;
					// A report with no events is switched to unfiltered list mode before its
					// events are read.
					if (report != null && report.AllEvents.Count < 1)
						report.SetListMode(false);

					// The old artifacts are disposed before the list is replaced, so their
					// resources are released.
					if (obj.artifacts != null)
					{
						for (int i = 0; i < obj.artifacts.Count; i++)
							obj.artifacts[i].Dispose();
					}
					obj.artifacts = null;
					float top = (obj.maxRaw - obj.minRaw) / 30f;
					Object3DXLines allEventLines = new Object3DXLines(ui.GetColor2D(false));

					obj.artifacts = new List<I3DXArtifact>();
					for (int i = 0; report != null && i < report.AllEvents.Count; i++)
					{
						Microsoft.DirectX.Vector3 vertex = obj.GetVector3(report.AllEvents[i].Ticks);
						// Events for other channels in the same report are skipped.
						if (report.AllEvents[i].SensorIndex == obj.data.Ordinal)
						{
							switch (report.AllEvents[i].Code)
							{
								case TimedEventEnum.kTE_StartSummation:
									obj.artifacts.Add(new Object3DXString("{", ui.GetColor2D(false), vertex, 0.5f));
									// find the next summation in the list, as if it is the last, the summation mark is not drawn
									Microsoft.DirectX.Vector3 v1 = obj.GetVector3(_findMidSumationTick(report.AllEvents, i + 1, report.AllEvents[i].Ticks));
									obj.artifacts.Add(new Object3DXString("Σ", ui.GetColor2D(false), v1, 1f));
									break;

								case TimedEventEnum.kTE_EndSummation:
									obj.artifacts.Add(new Object3DXString("}", ui.GetColor2D(false), vertex, 0.5f));
									break;

								case TimedEventEnum.kTE_CriticalEventEnter:
									obj.artifacts.Add(new Object3DXString("(", ui.GetColor2D(false), vertex, 0.5f));
									break;

								case TimedEventEnum.kTE_LoadEvent:
									obj.artifacts.Add(new Object3DXString("|", ui.GetColor2D(false), vertex, 0.5f));
									break;

								case TimedEventEnum.kTE_CriticalEventExit:
									obj.artifacts.Add(new Object3DXString(")", ui.GetColor2D(false), vertex, 0.5f));
									break;

								default:
									// add to an algorithmically created tick representation
									allEventLines.AddLine(vertex, top);
									break;
							}
						}
					}
					if (allEventLines.Count > 0)
						obj.artifacts.Add(allEventLines);
				}
				/// <summary>
				/// Converts the channel's stored minimum and maximum through the pen's analog input
				/// into the units used for vertex Y.
				/// </summary>
				static void _setMinMax(Chart3DX.Cycle3DX.Trace3DX obj)
				{
					obj.minRaw = obj.data.Pen.SourceAI.ConvertRaw(obj.data.Minimum);
					obj.maxRaw = obj.data.Pen.SourceAI.ConvertRaw(obj.data.Maximum);
				}
				/// <summary>
				/// Creates one vertex per sample at x = index * xFactor, with the converted value
				/// as y. Fewer than two samples return null.
				/// </summary>
				static Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] _createVerts(TraceUI trace, float z, Chart.Cycle.Trace values, IAnalogIn scaler, bool is3D, bool isRaw)
				{
					if (values != null && values.Length > 1)
					{
						int maxCycleLength = values.Length;
						Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verts = new Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[maxCycleLength];
						float vMin = float.MaxValue;
						float vMax = float.MinValue;
						for (int j = 0; j < maxCycleLength; j++)
						{
							float value = scaler.ConvertRaw(values[j]);
							verts[j].X = j * xFactor;
							verts[j].Y = value;
							verts[j].Z = z;
							if (value < vMin)
								vMin = value;
							if (value > vMax) 
								vMax = value;
							if (!is3D)
								verts[j].Color = trace.GetColor2D(isRaw).ToArgb();
						}
						// The ramp belongs to the TraceUI, so this call resets the scale for the
						// pen across all cycles. Vertices that were already built keep the colours
						// they had.
						if (is3D)
						{
							trace.SetGradientScale(vMin, vMax);
							for (int i = 0; i < maxCycleLength; i++)
								verts[i].Color = trace.GetARGB(verts[i].Y, isRaw);
						}
						return verts;
					}
					return null;
				}
				static Microsoft.DirectX.Direct3D.VertexBuffer _createVBuf(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verts)
				{
					if (verts != null && verts.Length > 1)
					{
						Microsoft.DirectX.Direct3D.VertexBuffer retVal = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionColored), verts.Length,
							dev, Microsoft.DirectX.Direct3D.Usage.Dynamic, Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format, Microsoft.DirectX.Direct3D.Pool.Default);
						retVal.SetData(verts, 0, 0);
						return retVal;
					}
					return null;
				}
				/// <summary>
				/// Returns the tick halfway between the summation start and the first
				/// kTE_EndSummation later in the list. For example, start 100 and end 140 give 120.
				/// </summary>
				static ushort _findMidSumationTick(List<ITimedEvent> events, int eventIndex, ushort startTicks)
				{
					while (eventIndex < events.Count)
					{
						if (events[eventIndex].Code == TimedEventEnum.kTE_EndSummation)
							return (ushort)(startTicks + (events[eventIndex].Ticks - startTicks)/2);
						eventIndex++;
					}
					// summation did not complete
					return startTicks;
				}
				#endregion
			}
			#endregion
		}
		#endregion
		/// <summary>
		/// xTicks is the number of samples per second on the x axis, and xFactor is its reciprocal
		/// in seconds per sample. Conversions between ticks and x use the pair.
		/// </summary>
		const float xTicks = 15f;
		const float xFactor = 0.06666667f;
		const float zDepth = 1.0f;

		#region constructors

		/// <summary>
		/// Cycles must be loaded before selecting cycle 0, because onSelectedCycleChanged indexes
		/// the cycles list by the chart's selected index.
		/// </summary>
		public Chart3DX(Chart3DXViewer pParent, Mibedor.ICE.Desktop.View3DX.I3DXContext ctx, Chart pChart)
			: base(ctx, pChart.ToString(), 0f, 0f, 1f, 100f, 100f, 1f)
		{
			viewer3D = pParent;
			chart = pChart;
			loadCycles();
            chart.SelectCycle(0);
			onSelectedCycleChanged();
			minCycleIndex = 0;
			// The 3D render range starts out covering every loaded cycle.
			maxCycleIndex = cycles.Count;
		}
		/// <summary>
		/// Strips are added from last to first. With top docking, WinForms lays out the last-added
		/// control first, so trace 0 ends up topmost.
		/// </summary>
		public void RegisterStrips(Control ctrl)
		{
			for (int i = traces.Length - 1; i >= 0; i--)
				ctrl.Controls.Add(traces[i].StatusStrip);
		}
		public void DeregisterStrips(Control ctrl)
		{
			for (int i = traces.Length - 1; i >= 0; i--)
				ctrl.Controls.Remove(traces[i].StatusStrip);
		}

        #endregion
		#region radio API
        public Chart Chart { get { return chart; } }
        public Recorder Recorder { get { return chart.Recorder; } }
        public string FileName { get { return chart.Recorder.FileName; } }
        public IDeviceApplication IAppRecorder { get { return chart.Recorder.IApp; } }
        public IDeviceApplication IAppViewer { get { return viewer3D.DeviceApp; } }
        public TraceUI[] TraceUIs { get { return traces; } }
		public List<string> Briefs { get { return chart.Briefs; } }
		public Cycle3DX SelectedCycle { get { return focusCycle; } }
		public Cycle3DX this[int index] { get { return cycles[index]; } }
		public int Count { get { return cycles.Count; } }
		public int CurrentCycleDataLength { get { return chart.SelectedCycle[0].Length; } }
		public bool CanGoBack { get { return chart.CanGoBack;  } }
		public bool CanGoForward { get { return chart.CanGoForward;  } }
		/// <summary>
		/// Each navigation call changes the chart's selection first and then resynchronises the
		/// focused cycle and any active simulations.
		/// </summary>
		public void NextCycle() 
		{ 
			chart.Next();
			onSelectedCycleChanged();
		}
		public void PrevCycle()
		{ 
			chart.Previous();
			onSelectedCycleChanged();
		}
		public void GoToLiveCycle()
		{ 
			chart.SelectCycle(chart.CycleCount - 1);
			onSelectedCycleChanged();
		}
		public void SetCycle(int index)
		{
			chart.SelectCycle(index);
			onSelectedCycleChanged();
		}
        public void SetCycle(string comment)
        {
            chart.SelectCycle(comment);
            onSelectedCycleChanged();
        }
        /// <summary>
        /// Removes the focused cycle from both the chart and the local list, trims the 3D render
        /// range if it now reaches past the end, and refocuses on whatever the chart selects next.
        /// </summary>
        public void DeleteCycle()
		{
			if (focusCycle != null)
			{
				chart.DeleteCurrentCycle();
				cycles.Remove(focusCycle);
				if (maxCycleIndex > cycles.Count)
					maxCycleIndex = cycles.Count;
				focusCycle = null;
				onSelectedCycleChanged();
			}
		}
        public int SelectedStreamIndex { get { return selectedStreamIndex;  } set { selectedStreamIndex = value; } }

		/// <summary>
		/// The last chart cycle counts as the live cycle. The check is false when nothing is
		/// selected.
		/// </summary>
		public bool IsSelectedCycleLiveCycle { get { return chart.SelectedCycleIndex >= 0 && chart.SelectedCycleIndex == chart.CycleCount - 1; } }

        public Cycle3DX LiveCycle { get { return _findCycle(chart.LiveCycle); } }

		public void Save() { chart.Save(); }
        public void SaveAs(string fileName) { chart.SaveAs(fileName); }
		#endregion
		#region private methods
		/// <summary>
		/// Searches from the newest cycle backwards and matches through Cycle3DX.Equals.
		/// </summary>
		Cycle3DX _findCycle(Chart.Cycle cycle)
		{
			for (int i = cycles.Count - 1; i >= 0; i--)
				if (cycles[i].Equals(cycle))
					return cycles[i];
			return null;
		}
		/// <summary>
		/// Returns the first cycle whose half-open second range holds x. Negative x gives null.
		/// </summary>
		Cycle3DX _findCycle(float x)
		{
			if (x >= 0)
			{
				for (int i = 0; i < cycles.Count; i++)
					if (cycles[i].Contains(x))
						return cycles[i];
			}
			return null;
		}
		/// <summary>
		/// For the live cycle, once initialised, the total tick count comes from the device
		/// report's results. Otherwise the stored sample count is used, and 0 when nothing is
		/// focused.
		/// </summary>
		float _getCurrentSampleCount()
		{
            if (focusCycle != null)
            {
                if (focusCycle.Equals(chart.LiveCycle))
                    if (focusCycle.IsInitialized)
                        return focusCycle.GetReport(false).Results.TotalTicks.Value;
                return focusCycle.SampleCount;
            }
            else
                return 0;
		}
		int _findCycleIndex(float x)
		{
			if (x >= 0)
			{
				for (int i = 0; i < cycles.Count; i++)
					if (cycles[i].Contains(x))
						return i;
			}
			return -1;
		}
		/// <summary>
		/// Creates TraceUIs for used pens only. Their position in traces is therefore not
		/// necessarily the pen index.
		/// </summary>
		void loadCycles()
		{
			List<TraceUI> lst = new List<TraceUI>();
			for (int i = 0; i < chart.Recorder.PenCount; i++)
				if (chart.Recorder.GetPen(i).IsUsed)
					lst.Add(new TraceUI(this, chart.Recorder.GetPen(i)));
			traces = lst.ToArray();

			// Each cycle starts at the previous cycle's last second. For example, a cycle spanning
			// 0..10 s is followed by one starting at 10 s.
			float last = 0f;
			for (int i = 0; i < chart.CycleCount ; i++)
			{
				Chart.Cycle src = chart[i];
				Cycle3DX trg = new Cycle3DX(this, src, last);
				cycles.Add(trg);
				last = trg.LastSecond;
			}
		}
		/// <summary>
		/// Appends wrappers for chart cycles that appeared since the last sync, then focuses the
		/// chart's selected cycle. For every pen with simulation on, it re-runs the simulation
		/// against the new focus and refreshes that cycle's events.
		/// </summary>
		void onSelectedCycleChanged()
		{
			// New cycles continue the time axis from the current last cycle's end, so existing x
			// positions stay unchanged.
			if (cycles.Count < chart.CycleCount)
			{
				float last = cycles.Count > 0 ? cycles[cycles.Count - 1].LastSecond : 0;
				while (cycles.Count < chart.CycleCount)
				{
					Cycle3DX cycle = new Cycle3DX(this, chart[cycles.Count], last);
					cycles.Add(cycle);
					last = cycle.LastSecond;
				}
			}
			focusCycle = chart.SelectedCycle != null ? cycles[chart.SelectedCycleIndex] : null;

			if (focusCycle != null)
			{
				for (int i = 0; i < traces.Length; i++)
				{
					if (traces[i].IsSimActive)
					{
						// resample with the correction scheme
						if (focusCycle.Z == float.MinValue)
							focusCycle.OnRxSamples();
						traces[i].ExecuteSimulation();
						focusCycle.OnEventsChanged();
					}
				}
			}
		}
		#endregion
		#region public methods

		/// <summary>
		/// Restores the base object's default scale and ends the startup state, so 2D Render calls
		/// this only on its first pass with a focused cycle.
		/// </summary>
		public void Home()
		{
			ScaleTo(1f, 1f);
			isInStartupState = false;
		}
		public int FirstActiveTrace
		{
			get
			{
				for (int i = 0; i < traces.Length; i++)
					if (traces[i].Enabled)
						return i;
				return -1;
			}
		}
		/// <summary>
		/// Resets only the GPU and artifact state of every cycle. The vertex arrays and the cycles
		/// themselves are kept.
		/// </summary>
		public override void Reset()
		{
			for (int i = 0; i < cycles.Count; i++)
				cycles[i].Reset();
		}
		/// <summary>
		/// In 3D, every enabled pen is drawn for each cycle in the index range, optionally limited
		/// to one stream ID. In 2D, only the focused cycle is drawn unless the viewer is in
		/// multi-analysis mode.
		/// </summary>
		public override void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite)
		{
			if (viewer3D.Is3D)
			{
				for (int iTrace = 0; iTrace < traces.Length; iTrace++)
				{
					if (traces[iTrace].Enabled)
					{
						Microsoft.DirectX.Matrix mTrace = traces[iTrace].World;
						// A selectedStreamIndex below zero means every stream is drawn.
						for (int iCycle = minCycleIndex; iCycle < maxCycleIndex; iCycle++)
							if (selectedStreamIndex < 0 || cycles[iCycle].StreamID == selectedStreamIndex)
							{
								dev.Transform.World = mTrace;
								cycles[iCycle].Render(dev, sprite, iTrace);
							}
					}
				}
			}
			else
			{
				if (focusCycle != null)
				{
					if (isInStartupState)
						Home();
					// Cycle ordinal is used as the list index here, so the single-cycle case draws
					// only the focused cycle.
					int iStart = 0;
					int iStop = cycles.Count;
					if (!viewer3D.IsMultiAnalysis)
					{
						iStart = focusCycle.Ordinal;
						iStop = iStart + 1;
					}
					for (int iTrace = 0; iTrace < traces.Length; iTrace++)
					{
						if (traces[iTrace].Enabled)
						{
							Microsoft.DirectX.Matrix mTrace = traces[iTrace].World;
							for (int iCycle = iStart; iCycle < iStop; iCycle++)
							{
								// Combines the pen's offset and scale with the cycle's x
								// translation, which moves the cycle from local x to its position
								// on the shared time axis.
								dev.Transform.World = Microsoft.DirectX.Matrix.Multiply(mTrace, cycles[iCycle].XWorld);
								cycles[iCycle].Render(dev, sprite, iTrace);
								// Simulation overlays are drawn only on the focused cycle, shifted
								// to that cycle's first second.
								if (traces[iTrace].IsSimActive && iCycle == focusCycle.Ordinal)
									traces[iTrace].ShowResults(dev, sprite, cycles[iCycle].FirstSecond);
							}
						}
					}
				}
			}
		}

		#endregion
        #region service request methods
        /// <summary>
        /// Only the last cycle receives new samples.
        /// </summary>
        public void OnRxSamples()
        {
            if (cycles.Count > 0)
                cycles[cycles.Count - 1].OnRxSamples();
        }
        public void OnRxEvents(Chart.Cycle cycle)
        {
            Cycle3DX cycle3D = _findCycle(cycle);
            if (cycle3D != null)
                cycle3D.OnEventsChanged();
        }
        public void OnRxResults(Chart.Cycle cycle)
        {
            Cycle3DX cycle3D = _findCycle(cycle);
            if (cycle3D != null)
                cycle3D.OnRxResults();
        }
        /// <summary>
        /// Rebuilds all trace geometry and refreshes channel names only for a new recording file,
        /// and only when the change is unspecified or comes from the analog input setup section.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            if (chart.Recorder.IsNewFile && (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input))
            {
                for (int i = 0; i < cycles.Count; i++)
                    cycles[i].OnContentChanged();
                for (int i = 0; i < traces.Length; i++)
                    traces[i].OnContentChanged();
            }
        }
		/// <summary>
		/// Resets the scale and drops every cycle's vertices. The next Render reads the viewer's
		/// current Is3D to choose z and colouring.
		/// </summary>
		public void OnDisplayModeChanged(bool is3D)
		{
			ScaleTo(1f, 1f);
			// rebuild the verticies for the new z axis
			for (int i = 0; i < cycles.Count; i++)
				cycles[i].OnDataModeChanged();
		}
		/// <summary>
		/// Rebuilds vertices at this trace index in every cycle, so the new colour appears across
		/// the whole chart.
		/// </summary>
		public void OnTraceColorChanged(int traceIndex)
		{
			for (int i = 0; i < cycles.Count; i++)
				cycles[i].OnTraceColorChanged(traceIndex);
		}
		#endregion
		#region radio API
		/// <summary>
		/// The last mouse x in seconds and the sample tick under it. The tick is -1 when the cursor
		/// is over no cycle.
		/// </summary>
		float mouseOverWarpTimeX = 0f;
		int mouseOverCycleTick = 0;
		/// <summary>
		/// Finds the cycle under the cursor and records each pen's Y value at that tick. A cursor
		/// outside all cycles sets every pen's value to float.MinValue.
		/// </summary>
		public void SetMousePoint(float warpTimeX)
		{
			mouseOverWarpTimeX = warpTimeX;
			mouseOverCycle = null;
			if (cycles.Count > 0)
			{
				// Outside multi-analysis mode, only the focused cycle can be hovered.
				if (warpTimeX >= 0 && warpTimeX < cycles[cycles.Count - 1].LastSecond)
				{
					if (viewer3D.IsMultiAnalysis)
						mouseOverCycle = _findCycle(warpTimeX);
					else
						mouseOverCycle = focusCycle != null ? (focusCycle.Contains(warpTimeX) ? focusCycle : null) : null;
				}
				if (mouseOverCycle != null)
				{
					// For example, a cycle starting at 10 s with the cursor at 10.5 s gives (0.5 *
					// 15), truncated to tick 7.
					mouseOverCycleTick = (int)((warpTimeX - mouseOverCycle.FirstSecond) * xTicks);
					for (int i = 0; i < traces.Length; i++)
						traces[i].YAtTicks = i < mouseOverCycle.Traces.Length ? mouseOverCycle.Traces[i].GetYAtTick(mouseOverCycleTick) : float.MinValue;
				}
				else
				{
					mouseOverCycleTick = -1;
					for (int i = 0; i < traces.Length; i++)
						traces[i].YAtTicks = float.MinValue;
				}
			}
		}
		/// <summary>
		/// Converts the first trace's vertex x at the cursor back to ticks. When that vertex is out
		/// of range, Vector3.Empty gives 0. Without a hovered cycle or traces it returns
		/// float.MinValue.
		/// </summary>
		public float MouseOverTicks
		{
			get
			{ 
				if (mouseOverCycle != null)
				{
					if (mouseOverCycle.Traces.Length > 0)
					{
						Microsoft.DirectX.Vector3 v3 = mouseOverCycle.Traces[0].GetVector3(mouseOverWarpTimeX);
						return v3.X * xTicks;
					}
				}
				return float.MinValue;
			}
		}
		/// <summary>
		/// Returns float.MinValue when no cycle is hovered, the tick is invalid or the index is
		/// outside the pen range.
		/// </summary>
		public float GetMouseOverValue(int traceIndex)
		{ 
			if (mouseOverCycle != null && mouseOverCycleTick >= 0 && traceIndex >= 0 && traceIndex < traces.Length)
				return mouseOverCycle.Traces[traceIndex].GetYAtTick(mouseOverCycleTick);
			else
				return float.MinValue;
		}

		public int ShowAll() 
		{ 
			for(int i =  0; i< traces.Length; i++)
				traces[i].StatusStrip.Visible = true;
			return traces.Length;
		}
		/// <summary>
		/// Shows the strips of enabled pens, hides the rest and returns how many are shown.
		/// </summary>
		public int ShowSelected()
		{
			int count = 0;
			for (int i = 0; i < traces.Length; i++)
			{
				traces[i].StatusStrip.Visible = traces[i].Enabled;
				if (traces[i].Enabled)
					count++;
			}
			return count;
		}
		/// <summary>
		/// The width is the largest sample count of any cycle, not a time in seconds. Y spans the
		/// lowest cycle minimum to the highest maximum. With no cycles an empty rectangle is
		/// returned.
		/// </summary>
		public RectangleF GetExtents()
		{
			RectangleF retVal = new RectangleF();
			if (cycles.Count > 0)
			{
				float cMin = float.MaxValue;
				float cMax = float.MinValue;
				float nSample = float.MinValue;
				for (int i = 0; i < cycles.Count; i++)
				{
					cMin = Math.Min(cMin, cycles[i].Minimum);
					cMax = Math.Max(cMax, cycles[i].Maximum);
					// Each cycle's sample count is taken from its Chart.Cycle.
					nSample = Math.Max(nSample, cycles[i].SampleCount);
				}
				retVal.X = 0.0f;
				retVal.Width = nSample;
				retVal.Y = cMin;
				retVal.Height = cMax - cMin;
			}
			return retVal;
		}
		/// <summary>
		/// Gathers information lines at the cursor tick for each enabled pen. A pen's lines are
		/// added only if their first line is not already in the list. It returns null when no cycle
		/// is hovered or no lines were found.
		/// </summary>
		public string[] GetHoverText()
		{
			List<string> lst = null;
			if (mouseOverCycle != null)
			{
				float localTicks = (mouseOverWarpTimeX - mouseOverCycle.FirstSecond) * xTicks;
				int traceTicks = (int)localTicks;
				for (int i = 0; i < traces.Length; i++)
				{
					if (traces[i].Enabled)
					{
						// The tick is local to the hovered cycle. 30 and the pen's simulation
						// state are passed to the chart as they stand.
						string[] s = chart.Information(traceTicks, 30, traces[i].IsSimActive);
						if (s != null)
						{
							if (lst == null)
								lst = new List<string>(s);
							else
							{
								bool bFound = false;
								for (int j = 0; j < lst.Count; j++)
								{
									if (lst[j] == s[0])
									{
										bFound = true;
										break;
									}
								}
								if (!bFound)
									lst.AddRange(s);
							}
						}
					}
				}
			}
			return lst != null ? lst.ToArray() : null;
		}
		#endregion

		#region UI methods

		/// <summary>
		/// Depth of the 3D stack, with one zDepth per cycle.
		/// </summary>
		public float GetDepth()
		{
			return cycles.Count * zDepth;
		}
		public float ZInterval { get { return zDepth; } }
		#endregion

		#region data
		Chart3DXViewer viewer3D;
		Chart chart;
		/// <summary>
		/// One entry per chart cycle, in chart order. It is appended to by loadCycles and
		/// onSelectedCycleChanged and shrunk by DeleteCycle.
		/// </summary>
		List<Cycle3DX> cycles = new List<Cycle3DX>();
		Cycle3DX focusCycle = null;
		Cycle3DX mouseOverCycle = null;
		TraceUI[] traces;
		bool isInStartupState = true;
		/// <summary>
		/// Stream ID used to filter 3D rendering. -1 shows every stream.
		/// </summary>
		int selectedStreamIndex = -1;
		int minCycleIndex = 0;
		int maxCycleIndex = 0;
		#endregion
		#region Object Overrides
		/// <summary>
		/// First cycle drawn in 3D. The setter clamps it to [0, Count - 1], so with no cycles any
		/// non-negative value gives -1.
		/// </summary>
		public int MinCycleIndex
		{
			get 
			{ 
				return minCycleIndex; 
			}
            set
            {
                if (value < 0)
                    minCycleIndex = 0;
                else if (value >= cycles.Count)
                    minCycleIndex = cycles.Count - 1;
                else
                    minCycleIndex = value;
            }
		}
		public int MaxCycleIndex
		{
			get { return maxCycleIndex; }
			set
			{
                // The value is clamped to [0, Count], because the render loop treats it as an exclusive bound.
                if (value < 0)
                    maxCycleIndex = 0;
                else if (value > cycles.Count)
                    maxCycleIndex = cycles.Count;
                else
                    maxCycleIndex = value;
			}
		}
		/// <summary>
		/// Takes the highest trace value over the cycles spanned by the time window. A start
		/// outside every cycle begins at the first cycle, and an end outside every cycle stops at
		/// the last. Each cycle clamps the window to its own samples.
		/// </summary>
		public float GetMaxY(int traceIndex, float startSeconds, float endSeconds)
		{
			float retVal = float.MinValue;
			int c1 = _findCycleIndex(startSeconds);
			int c2 = _findCycleIndex(endSeconds);
			// The clamped indices make the loop still visit every cycle between the ends when a
			// time falls past the data.
			if (c1 < 0) c1 = 0;
			if (c2 < 0) c2 = cycles.Count - 1;

			while (c1 <= c2)
			{
				float v = cycles[c1].GetMaximumTraceValue(traceIndex, startSeconds, endSeconds);
				if (v > retVal)
					retVal = v;
				c1++;
			}
			return retVal;
		}
		/// <summary>
		/// Works like GetMaxY, keeping the lowest value instead. Cycles without built vertices
		/// return float.MaxValue and do not lower the result.
		/// </summary>
		public float GetMinY(int traceIndex, float startSeconds, float endSeconds)
		{
			float retVal = float.MaxValue;
			int c1 = _findCycleIndex(startSeconds);
			int c2 = _findCycleIndex(endSeconds);
			if (c1 < 0) c1 = 0;
			if (c2 < 0) c2 = cycles.Count - 1;
			while (c1 <= c2)
			{
				float v = cycles[c1].GetMinimumTraceValue(traceIndex, startSeconds, endSeconds);
				if (v < retVal)
					retVal = v;
				c1++;
			}
			return retVal;
		}
		#endregion
		
		#region radio API
		/// <summary>
		/// Uses the wrapped chart's text, which is also the name passed to the base object in the
		/// constructor.
		/// </summary>
		public override string ToString()
		{
			return chart.ToString();
		}
		#endregion
	}
}
