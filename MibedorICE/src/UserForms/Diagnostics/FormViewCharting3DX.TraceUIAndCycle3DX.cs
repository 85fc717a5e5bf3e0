/*
 * Builds one status strip per chart trace and keeps that trace's vertical offset and scale as a
 * world matrix. It also wraps one recorded cycle as a set of per-trace segments that become
 * Direct3D vertex buffers. The TraceUI constructor builds all labels and loads the shared icon
 * bitmaps once. Its buttons and colour dialog change the offset, colour or visibility and then
 * call the owning context's Render. Cycle3DX places its cycle on a seconds axis from firstSecond
 * to lastSecond, where each sample after the first adds xFactor. Its TraceSegment children build
 * vertices on their first Render and cache them until Reset, OnDataModeChanged or OnColorChanged
 * clears them.
 */
using System;

namespace Mibedor.ICE.UserForms.Diagnostics
{
	internal partial class FormViewCharting3DX : Desktop.DeskContent
	{
		#region StripChart3DX - manages resources for charting a data context
		private partial class StripChart3DX : Desktop.DXObjects.Object3DX, IDisposable
		{
			#region TraceUI
			/// <summary>
			/// Holds the status-strip controls and the world transform for one trace; myCellIndex
			/// picks both this trace's segment in each Cycle3DX and its colour slot in the window
			/// config.
			/// </summary>
			public class TraceUI
			{
				#region Fields
				/// <summary>
				/// Shared by every TraceUI and filled only by the first constructor call, while
				/// autohide_no is still null; later instances reuse the same bitmaps.
				/// </summary>
				private static System.Drawing.Bitmap autohide_no = null;
				private static System.Drawing.Bitmap autohide_yes = null;
				private static System.Drawing.Bitmap btn_up = null;
				private static System.Drawing.Bitmap btn_dn = null;

				/// <summary>
				/// Index of this trace, used for cell.Segments in SetMouseover and for
				/// config.SetColor and OnTraceColorChanged when the colour changes.
				/// </summary>
				private int myCellIndex;
				/// <summary>
				/// 24x24 colour swatch shown in toolStripStatusLabelColor; _setBmpColor repaints it
				/// in place, so the label keeps the same Image object.
				/// </summary>
				private System.Drawing.Bitmap bmpColor;
				private StripChart3DX owningChart;
				private StripChart3DX.GradientARGB gradient;
				private System.Windows.Forms.StatusStrip statusStrip1;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAutoHide;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelChannelName;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBtnUp;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBtnDn;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelBtnReset;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelColor;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTime;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPositionX;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSignal;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPositionY;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAnaInfo;
				private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTimeRange;

				private Types.Interfaces.IAnalogIn ai;
				/// <summary>
				/// Trace-local transform rebuilt by _updateWorld whenever yOffset, yScale or
				/// yScaleOffset changes; GetAlteredWorld combines it with the caller's matrix.
				/// </summary>
				private Microsoft.DirectX.Matrix mWorld;
				/// <summary>
				/// When false, SetMouseover clears the cursor readouts instead of updating them,
				/// and the pin icon shows autohide_yes.
				/// </summary>
				private bool enabled = true;
				/// <summary>
				/// Offset in world units, stepped by 1 per up/down click and set back to 0 by the
				/// reset button; _updateWorld applies it before scaling.
				/// </summary>
				private float yOffset = 0f;
				private float yScale = 1f;
				private float yScaleOffset = 0f;
				#endregion

				#region Properties
				public System.Windows.Forms.ToolStrip StatusStrip { get { return statusStrip1; } }
				public System.Drawing.Color GetColor2D(bool isRaw) { return gradient.GetColor2D(isRaw); }
				public int GetARGB(float value, bool isRaw) { return gradient[value, isRaw]; }
				public bool Enabled
				{
					get { return enabled; }
					// Setting true shows autohide_no and setting false shows autohide_yes, so the
					// icon always follows the flag.
					set { enabled = value; toolStripStatusLabelAutoHide.Image = _getPinType(value); }
				}
				public void SetBackgroundColor(System.Drawing.Color c)
				{
					toolStripStatusLabelPositionX.BackColor = c;
					toolStripStatusLabelPositionY.BackColor = c;
				}
				/// <summary>
				/// Both values go into mWorld right away; yScaleOffset is added to yOffset, so the
				/// reset button clears only the user's offset and leaves this one in place.
				/// </summary>
				public void SetYScaling(float scale, float offset)
				{
					yScale = scale;
					yScaleOffset = offset;
					_updateWorld();
				}
				/// <summary>
				/// The setter goes through _changeYOffset so mWorld is rebuilt at once; writing the
				/// field directly would leave the matrix stale.
				/// </summary>
				public float YOffset { get { return yOffset; } set { _changeYOffset(value); } }
				#endregion

				#region Constructors
				public TraceUI(
					StripChart3DX pOwner,
					Types.Interfaces.IAnalogIn pAi,
					System.Drawing.Color pColor,
					int cellIndex)
				{
					myCellIndex = cellIndex;
					owningChart = pOwner;
					gradient = new StripChart3DX.GradientARGB(pColor);
					// Sets up mWorld with zero offset and unit scale, so GetAlteredWorld has a
					// valid matrix before any button is used.
					_changeYOffset(0);
					_changeYScale(1);

					if (autohide_no == null)
					{
						autohide_no = new System.Drawing.Bitmap(Properties.Resources.autohide_no);
						// The top-left pixel's colour is made transparent; the same is done for
						// each shared icon.
						autohide_no.MakeTransparent(autohide_no.GetPixel(0, 0));

						autohide_yes = new System.Drawing.Bitmap(Properties.Resources.autohide_yes);
						autohide_yes.MakeTransparent(autohide_yes.GetPixel(0, 0));

						btn_up = new System.Drawing.Bitmap(Properties.Resources.buttonUp_On);
						btn_up.MakeTransparent(btn_up.GetPixel(0, 0));

						btn_dn = new System.Drawing.Bitmap(Properties.Resources.buttonDown_On);
						btn_dn.MakeTransparent(btn_dn.GetPixel(0, 0));
					}

					ai = pAi;
					bmpColor = new System.Drawing.Bitmap(24, 24);
					statusStrip1 = new System.Windows.Forms.StatusStrip();
					toolStripStatusLabelAutoHide = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelChannelName = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelTime = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelPositionX = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelSignal = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelPositionY = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelAnaInfo = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelBtnUp = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelBtnDn = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelBtnReset = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelColor = new System.Windows.Forms.ToolStripStatusLabel();
					toolStripStatusLabelTimeRange = new System.Windows.Forms.ToolStripStatusLabel();
					// Layout stays suspended while the twelve labels are set up and is resumed
					// only after the last one.
					statusStrip1.SuspendLayout();

					statusStrip1.BackgroundImage = Properties.Resources.background;
					statusStrip1.Dock = System.Windows.Forms.DockStyle.Top;
					statusStrip1.ImageScalingSize = new System.Drawing.Size(18, 18);
					// The order of this array is the left-to-right order on the strip: pin, name,
					// swatch, up, down, reset, then the readouts and the time range.
					statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        toolStripStatusLabelAutoHide, toolStripStatusLabelChannelName,
						toolStripStatusLabelColor, toolStripStatusLabelBtnUp, 
						toolStripStatusLabelBtnDn, toolStripStatusLabelBtnReset,
						toolStripStatusLabelTime, 
						toolStripStatusLabelPositionX, toolStripStatusLabelSignal, 
						toolStripStatusLabelPositionY,toolStripStatusLabelAnaInfo,
						toolStripStatusLabelTimeRange }
					);
					statusStrip1.Location = new System.Drawing.Point(0, 0);
					statusStrip1.Name = "statusStrip1";
					statusStrip1.ShowItemToolTips = true;
					statusStrip1.Size = new System.Drawing.Size(829, 24);
					statusStrip1.SizingGrip = false;
					statusStrip1.TabIndex = 2;

					toolStripStatusLabelAutoHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
					toolStripStatusLabelAutoHide.Image = autohide_no;
					toolStripStatusLabelAutoHide.ImageTransparentColor = autohide_no.GetPixel(0,0);
					toolStripStatusLabelAutoHide.Name = "toolStripStatusLabelAutoHide";
					toolStripStatusLabelAutoHide.Size = new System.Drawing.Size(18, 19);
					toolStripStatusLabelAutoHide.DoubleClickEnabled = true;
					// Double-clicking the pin icon toggles Enabled.
					toolStripStatusLabelAutoHide.DoubleClick += new EventHandler(toolStripStatusLabelAutoHide_DoubleClick);

					toolStripStatusLabelChannelName.AutoSize = false;
					toolStripStatusLabelChannelName.BackColor = System.Drawing.Color.Transparent;
					toolStripStatusLabelChannelName.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelChannelName.Name = "toolStripStatusLabelChannelName";
					toolStripStatusLabelChannelName.Size = new System.Drawing.Size(120, 19);
					toolStripStatusLabelChannelName.Text = ai.ObjectName;
					toolStripStatusLabelChannelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

					toolStripStatusLabelTime.BackColor = System.Drawing.Color.Transparent;
					toolStripStatusLabelTime.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelTime.Name = "toolStripStatusLabelTime";
					toolStripStatusLabelTime.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
					toolStripStatusLabelTime.Size = new System.Drawing.Size(44, 19);
					toolStripStatusLabelTime.Text = "Time";
					toolStripStatusLabelTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

					toolStripStatusLabelSignal.BackColor = System.Drawing.Color.Transparent;
					toolStripStatusLabelSignal.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelSignal.Name = "toolStripStatusLabelSignal";
					toolStripStatusLabelSignal.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
					toolStripStatusLabelSignal.Size = new System.Drawing.Size(49, 19);
					toolStripStatusLabelSignal.Text = "Signal";
					toolStripStatusLabelSignal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

					// AutoSize is off with a fixed width, so the strip layout does not shift as
					// the cursor readout text changes length; the Y readout below does the same.
					toolStripStatusLabelPositionX.AutoSize = false;
					toolStripStatusLabelPositionX.BackColor = System.Drawing.Color.Black;
					toolStripStatusLabelPositionX.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
					toolStripStatusLabelPositionX.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
					toolStripStatusLabelPositionX.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelPositionX.Name = "toolStripStatusLabelPositionX";
					toolStripStatusLabelPositionX.Size = new System.Drawing.Size(140, 19);
					toolStripStatusLabelPositionX.Text = "0:00:00";
					toolStripStatusLabelPositionX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


					toolStripStatusLabelPositionY.AutoSize = false;
					toolStripStatusLabelPositionY.BackColor = System.Drawing.Color.Black;
					toolStripStatusLabelPositionY.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
					toolStripStatusLabelPositionY.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
					toolStripStatusLabelPositionY.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelPositionY.Name = "toolStripStatusLabelPositionY";
					toolStripStatusLabelPositionY.Size = new System.Drawing.Size(120, 19);
					toolStripStatusLabelPositionY.Text = "0.00";
					toolStripStatusLabelPositionY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

					toolStripStatusLabelAnaInfo.BackColor = System.Drawing.Color.Transparent;
					toolStripStatusLabelAnaInfo.ForeColor = gradient.GetColor2D(false);
					toolStripStatusLabelAnaInfo.Name = "toolStripStatusLabelAnaInfo";
					toolStripStatusLabelAnaInfo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
					toolStripStatusLabelAnaInfo.Size = new System.Drawing.Size(49, 19);
					toolStripStatusLabelAnaInfo.Text = string.Empty;
					toolStripStatusLabelAnaInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

					toolStripStatusLabelBtnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
					toolStripStatusLabelBtnUp.Image = btn_up;
					toolStripStatusLabelBtnUp.ImageTransparentColor = btn_up.GetPixel(0, 0);
					toolStripStatusLabelBtnUp.Name = "toolStripStatusLabelBtnUp";
					toolStripStatusLabelBtnUp.Size = new System.Drawing.Size(18, 19);
					toolStripStatusLabelBtnUp.Click += new EventHandler(toolStripStatusLabelBtnUp_Click);
					toolStripStatusLabelBtnUp.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);

					toolStripStatusLabelBtnDn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
					toolStripStatusLabelBtnDn.Image = btn_dn;
					toolStripStatusLabelBtnDn.ImageTransparentColor = btn_dn.GetPixel(0, 0);
					toolStripStatusLabelBtnDn.Name = "toolStripStatusLabelBtnDn";
					toolStripStatusLabelBtnDn.Size = new System.Drawing.Size(18, 19);
					toolStripStatusLabelBtnDn.Click += new EventHandler(toolStripStatusLabelBtnDn_Click);
					toolStripStatusLabelBtnDn.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);

					toolStripStatusLabelBtnReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
					toolStripStatusLabelBtnReset.Image = Properties.Resources.reset;
					toolStripStatusLabelBtnReset.ImageTransparentColor = System.Drawing.Color.White;
					toolStripStatusLabelBtnReset.Name = "toolStripStatusLabelBtnReset";
					toolStripStatusLabelBtnReset.Size = new System.Drawing.Size(18, 19);
					toolStripStatusLabelBtnReset.Click += new EventHandler(toolStripStatusLabelBtnReset_Click);
					toolStripStatusLabelBtnReset.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);

					toolStripStatusLabelColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
					toolStripStatusLabelColor.Image = bmpColor;
					toolStripStatusLabelColor.Name = "toolStripStatusLabelColor";
					toolStripStatusLabelColor.Size = new System.Drawing.Size(20, 20);
					toolStripStatusLabelColor.DoubleClickEnabled = true;
					toolStripStatusLabelColor.DoubleClick += new EventHandler(toolStripStatusLabelColor_DoubleClick);
					toolStripStatusLabelColor.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);

					toolStripStatusLabelTimeRange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
					toolStripStatusLabelTimeRange.Name = "toolStripStatusLabelTimeRange";
					toolStripStatusLabelTimeRange.Size = new System.Drawing.Size(200, 20);
					// Starts hidden; OnDataModeChanged at the end of the constructor sets its real
					// visibility from the Render3D setting.
					toolStripStatusLabelTimeRange.Visible = false;

					statusStrip1.ResumeLayout();

					// Paints the swatch and sets every strip item's ForeColor to the trace colour,
					// replacing the ForeColor values set one by one above.
					_setBmpColor(gradient.GetColor2D(false));
					OnDataModeChanged();
				}
				#endregion

				#region Operators
				/// <summary>
				/// Refreshes only the channel name label from ai.ObjectName; the other labels keep
				/// their text.
				/// </summary>
				public void OnContentChanged()
				{
					toolStripStatusLabelChannelName.Text = ai.ObjectName;
				}
				/// <summary>
				/// In 3D mode only the time range label is shown; in 2D mode the time, signal, X/Y
				/// position and info readouts are shown and the time range is hidden.
				/// </summary>
				public void OnDataModeChanged()
				{
					statusStrip1.SuspendLayout();
					bool render3D = owningChart.Win.config.Render3D;
					toolStripStatusLabelTime.Visible = !render3D;
					toolStripStatusLabelSignal.Visible = !render3D;
					toolStripStatusLabelPositionX.Visible = !render3D;
					toolStripStatusLabelPositionY.Visible = !render3D;
					toolStripStatusLabelAnaInfo.Visible = !render3D;
					toolStripStatusLabelTimeRange.Visible = render3D;
					statusStrip1.ResumeLayout();
				}
				public void UpdateStatusDecorations(float seconds, float y, string anainfo)
				{
					// Converts seconds to ticks with xTicks and truncates toward zero; the label
					// shows the formatted tick value followed by the raw tick count, joined by " -
					// ".
					float tix = seconds * xTicks;
					int itix = (int)tix;
					toolStripStatusLabelPositionX.Text =
						string.Format(
							"{0} - {1}",
							Types.Classes.DTAnalysisTicks.Format(itix),
							itix);

					// Values below 1000, including all negatives, get four decimals and the rest
					// get three; for example 12.5 shows as 12.5000 and 1500 shows as 1500.000.
					if (y < 1000)
						toolStripStatusLabelPositionY.Text =
							string.Format(
							"{0:F4}",
							y);
					else
						toolStripStatusLabelPositionY.Text =
							string.Format(
							"{0:F3}",
							y);

					toolStripStatusLabelAnaInfo.Text = anainfo;
				}
				/// <summary>
				/// Blanks the X, Y and info readouts; SetMouseover calls it when there is no cell,
				/// the trace is disabled or 3D mode is on.
				/// </summary>
				public void Clear()
				{
					toolStripStatusLabelPositionX.Text = null;
					toolStripStatusLabelPositionY.Text = null;
					toolStripStatusLabelAnaInfo.Text = null;
				}
				/// <summary>
				/// Reads this trace's segment in the given cell at timeX; the vertex X is passed on
				/// as the seconds value and Y as the signal value, and the chart's text for
				/// cell.Ordinal becomes the info text.
				/// </summary>
				public void SetMouseover(float timeX, Cycle3DX cell)
				{
					if (cell != null && enabled && !owningChart.Win.config.Render3D)
					{
						Microsoft.DirectX.Vector3 value =
							cell.Segments[myCellIndex].GetVector3(timeX);

						UpdateStatusDecorations(
							value.X,
							value.Y,
							owningChart.Chart.ToString(cell.Ordinal));
					}
					else
						Clear();
				}
				public void SetGradientScale(float min, float max)
				{
					gradient.SetScale(min, max);
				}
				/// <summary>
				/// Shows the oldest time first, then the newest, each as short date and short time
				/// in the current culture.
				/// </summary>
				public void SetTimeFrame(DateTime newest, DateTime oldest)
				{
					toolStripStatusLabelTimeRange.Text =
						string.Format(
							"{0} {1} - {2} {3}",
							oldest.ToShortDateString(),
							oldest.ToShortTimeString(),
							newest.ToShortDateString(),
							newest.ToShortTimeString());
				}
				/// <summary>
				/// Multiplies in row-vector order, so the trace's own offset and scale are applied
				/// first and mContext after them.
				/// </summary>
				public Microsoft.DirectX.Matrix GetAlteredWorld(Microsoft.DirectX.Matrix mContext)
				{
					return mWorld * mContext;
				}
				#endregion

				#region Event Handlers
				/// <summary>
				/// Sets only yOffset back to 0; yScale and yScaleOffset are kept. The Render call
				/// makes the change visible right away.
				/// </summary>
				private void toolStripStatusLabelBtnReset_Click(object sender, EventArgs e)
				{
					_changeYOffset(0);
					owningChart.owningContext.Render();
				}
				private void toolStripStatusLabelBtnDn_Click(object sender, EventArgs e)
				{
					_changeYOffset(yOffset - 1);
					owningChart.owningContext.Render();
				}
				private void toolStripStatusLabelBtnUp_Click(object sender, EventArgs e)
				{
					_changeYOffset(yOffset + 1);
					owningChart.owningContext.Render();
				}
				private void toolStripStatusLabelAutoHide_DoubleClick(object sender, EventArgs e)
				{
					Enabled = !enabled;
				}
				/// <summary>
				/// Uses the window's shared colorDialog1 and starts it at the current colour. On OK
				/// the gradient, swatch, stored config colour and chart are all updated and then
				/// redrawn; on Cancel nothing changes.
				/// </summary>
				private void toolStripStatusLabelColor_DoubleClick(object sender, EventArgs e)
				{
					System.Windows.Forms.ColorDialog dlg =
						owningChart.Win.colorDialog1;
					dlg.Color = gradient.GetColor2D(false);
					if (dlg.ShowDialog(owningChart.Win) == System.Windows.Forms.DialogResult.OK)
					{
						gradient.SetColor(dlg.Color);
						_setBmpColor(dlg.Color);
						owningChart.Win.config.SetColor(myCellIndex, dlg.Color);
						// Lets the chart drop cached vertices for this trace index so the next
						// render rebuilds them in the new colour.
						owningChart.OnTraceColorChanged(myCellIndex);
						owningChart.owningContext.Render();
					}
				}
				#endregion

				#region Fields and functions
				private static System.Drawing.Image _getPinType(bool state)
				{
					return state ? autohide_no : autohide_yes;
				}
				/// <summary>
				/// Repaints the whole swatch bitmap with c, then sets ForeColor on every item in
				/// the strip, so all label text follows the trace colour.
				/// </summary>
				private void _setBmpColor(System.Drawing.Color c)
				{
					using (System.Drawing.Graphics g =
						System.Drawing.Graphics.FromImage(bmpColor))
					{
						g.FillRectangle(
							new System.Drawing.SolidBrush(c),
							0,
							0,
							bmpColor.Width,
							bmpColor.Height);
						g.Dispose();
					}
					statusStrip1.SuspendLayout();
					foreach (System.Windows.Forms.ToolStripItem item in statusStrip1.Items)
					{
						item.ForeColor = c;
					}
					statusStrip1.ResumeLayout();
				}
				private void _changeYOffset(float y)
				{
					yOffset = y;
					_updateWorld();
				}
				private void _changeYScale(float y)
				{
					yScale = y;
					_updateWorld();
				}
				/// <summary>
				/// In row-vector order the translation comes before the scaling, so y' = (y +
				/// yOffset + yScaleOffset) * yScale; for example yOffset 2, yScaleOffset 0.5 and
				/// yScale 2 map y = 1 to 7.
				/// </summary>
				private void _updateWorld()
				{
					mWorld =
						Microsoft.DirectX.Matrix.Translation(0f, yOffset + yScaleOffset, 0f) *
						Microsoft.DirectX.Matrix.Scaling(1f, yScale, 1f);
				}
				#endregion
			}
			#endregion

			#region Cycle3DX
			public partial class Cycle3DX
			{
				#region TraceSegment
				public partial class TraceSegment
				{
					#region Fields
					/// <summary>
					/// Owning cycle; its firstSecond anchors GetVector3(float) and its cycle
					/// indexer supplies src.
					/// </summary>
					private Cycle3DX cell;
					private Types.MultiChannelChartRecorder.Channel.Cycle.Trace src;
					private int ordinal;
					/// <summary>
					/// Number of vertices loaded into the current vertex buffer; it is set when the
					/// buffer is created and cleared by Reset. The SampleCount property reports
					/// src.Length instead.
					/// </summary>
					private int sampleCount;
					private float minRaw;
					private float maxRaw;
					/// <summary>
					/// Cached vertices, built on the first Render and set to null by
					/// OnDataModeChanged and OnColorChanged to force a rebuild.
					/// </summary>
					private Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] verticies;
					private Microsoft.DirectX.Direct3D.VertexBuffer vertexBuffer;
					private System.Collections.Generic.List<Desktop.View3DX.I3DXArtifact> artifacts;
					#endregion



					#region Properties
					public float Minimum { get { return minRaw; } }
					public float Maximum { get { return maxRaw; } }
					public int SampleCount { get { return src.Length; } }
					/// <summary>
					/// Returns Vector3.Empty when the tick is past the source length or no vertices
					/// have been built yet.
					/// </summary>
					public Microsoft.DirectX.Vector3 GetVector3(int ticks)
					{
						if (ticks < src.Length)
						{
							if (verticies != null)
							{
								return verticies[ticks].Position;
							}
						}
						return Microsoft.DirectX.Vector3.Empty;
					}
					/// <summary>
					/// Makes seconds relative to the cell's firstSecond, converts them to ticks
					/// with xTicks, truncates, and looks up that vertex.
					/// </summary>
					public Microsoft.DirectX.Vector3 GetVector3(float seconds)
					{
						float realSeconds = seconds - cell.firstSecond;
						int tixSecond = (int)(realSeconds * xTicks);
						return GetVector3(tixSecond);
					}
					#endregion



					#region Constructors
					public TraceSegment(
						Cycle3DX pOwner,
						int pOrdinal)
					{
						cell = pOwner;
						ordinal = pOrdinal;
						// Takes the trace at this ordinal from the owning cycle; the owning cycle
						// must have its cycle field set before segments are built.
						src = cell.cycle[ordinal];
						_setMinMax(this);
					}
					#endregion


					#region Operators and Handlers
					/// <summary>
					/// Disposes the GPU buffer and resets the artifacts but keeps the vertices, so
					/// the next Render only uploads them again without rebuilding.
					/// </summary>
					public void Reset()
					{
						sampleCount = 0;
						if (vertexBuffer != null) vertexBuffer.Dispose();
						vertexBuffer = null;

						if (artifacts != null)
						{
							for (int i = 0; i < artifacts.Count; ++i)
							{
								artifacts[i].Reset();
							}
						}
					}
					/// <summary>
					/// Builds the vertices if none are cached, draws the artifacts, then
					/// (re)creates the vertex buffer when it is missing or disposed, and draws
					/// points or a line strip. Exceptions are posted through Program.PostException
					/// rather than thrown.
					/// </summary>
					public void Render(
						Microsoft.DirectX.Direct3D.Device dev,
						Microsoft.DirectX.Direct3D.Sprite sprite,
						bool diagsOn,
						bool pointsOnly)
					{
						try
						{
							if (verticies == null)
								_buildVertexInfo(this, diagsOn);

							if (verticies != null)
							{
								if (artifacts != null)
								{
									for (int i = 0; i < artifacts.Count; ++i)
									{
										artifacts[i].Render(dev, sprite);
									}
								}


								if (vertexBuffer == null || vertexBuffer.Disposed)
								{
									vertexBuffer = new Microsoft.DirectX.Direct3D.VertexBuffer(
										typeof(Microsoft.DirectX.Direct3D.CustomVertex.PositionColored),
										verticies.Length,
										dev,
										Microsoft.DirectX.Direct3D.Usage.Dynamic,
										Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format,
										Microsoft.DirectX.Direct3D.Pool.Default);

									vertexBuffer.SetData(verticies, 0, Microsoft.DirectX.Direct3D.LockFlags.None);
									// The count is capped by both the source length and the vertex
									// array, so the draw never reads past the uploaded data.
									sampleCount = Math.Min(src.Length, verticies.Length);
								}

								Microsoft.DirectX.Direct3D.PrimitiveType pt =
									pointsOnly ?
									Microsoft.DirectX.Direct3D.PrimitiveType.PointList :
									Microsoft.DirectX.Direct3D.PrimitiveType.LineStrip;

								dev.VertexFormat = Microsoft.DirectX.Direct3D.CustomVertex.PositionColored.Format;
								// A line strip of n vertices has n - 1 segments; for example 100
								// samples draw 99 lines.
								int primitives = sampleCount - 1;

								dev.SetStreamSource(0, vertexBuffer, 0);
								dev.DrawPrimitives(pt, 0, primitives);
							}
						}
						catch (Exception exc)
						{
							Program.PostException(exc, true);
						}
					}
					/// <summary>
					/// Rebuilds only when the window is in simulation mode; otherwise a content
					/// change leaves the cached vertices in place.
					/// </summary>
					public void OnContentChanged()
					{
						if (cell.chart3D.Win.isSimulation)
							OnDataModeChanged();
					}
					/// <summary>
					/// Frees the GPU data, drops the vertices and recomputes the min/max, so the
					/// next Render rebuilds everything from the source.
					/// </summary>
					public void OnDataModeChanged()
					{
						Reset();
						verticies = null;
						_setMinMax(this);
					}
					/// <summary>
					/// Drops the vertices without recomputing the min/max, since only the colour
					/// changed; the next Render rebuilds them.
					/// </summary>
					public void OnColorChanged()
					{
						Reset();
						verticies = null;
					}
					#endregion
				}
				#endregion

				#region Fields
				private StripChart3DX chart3D;
				private Types.MultiChannelChartRecorder.Channel.Cycle cycle;
				/// <summary>
				/// Holds segments only for non-null traces, so an index in this array can differ
				/// from the trace's index in the cycle.
				/// </summary>
				private TraceSegment[] traceSegments;
				/// <summary>
				/// Start of this cycle on the shared seconds axis; Renumber moves it and lastSecond
				/// together.
				/// </summary>
				private float firstSecond;
				private float lastSecond;
				private float min;
				private float max;
				private int ordinal;

				private Microsoft.DirectX.Matrix rotation =
					Microsoft.DirectX.Matrix.Zero;
				#endregion

				#region Properties
				public Types.MultiChannelChartRecorder.Channel.Cycle Cycle { get { return cycle; } }
				public TraceSegment[] Segments { get { return traceSegments; } }
				public float FirstSecond { get { return firstSecond; } }
				public float LastSecond { get { return lastSecond; } }
				public float Minimum { get { return min; } }
				public float Maximum { get { return max; } }
				public float Z { get { return 1f; } }
				/// <summary>
				/// Turns the seconds window into clamped sample indices and lets the chosen segment
				/// find the minimum over that range; GetMaximumTraceValue does the same for the
				/// maximum.
				/// </summary>
				public float GetMinimumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
				{
					int min_ix = convertSecondsToSampleIndex(minSeconds);
					int max_ix = convertSecondsToSampleIndex(maxSeconds);
					return traceSegments[traceIndex].GetMinimum(min_ix, max_ix);
				}
				public float GetMaximumTraceValue(int traceIndex, float minSeconds, float maxSeconds)
				{
					int min_ix = convertSecondsToSampleIndex(minSeconds);
					int max_ix = convertSecondsToSampleIndex(maxSeconds);
					return traceSegments[traceIndex].GetMaximum(min_ix, max_ix);
				}
				#endregion

				#region Constructors
				public Cycle3DX(
					StripChart3DX pOwner,
					float offsetIndex,
					int pOrdinal,
					Types.MultiChannelChartRecorder.Channel.Cycle pCycle)
				{
					chart3D = pOwner;
					// Only as many traces as the chart has trace UIs are wrapped, even if the
					// cycle holds more.
					int len = Math.Min(chart3D.traces.Length, pCycle.TraceCount);
					cycle = pCycle;
					firstSecond = offsetIndex;
					// The last sample's position: with 101 samples, lastSecond = offsetIndex + 100
					// * xFactor.
					lastSecond = offsetIndex + (((float)(cycle[0].Length - 1)) * xFactor);
					ordinal = pOrdinal;

					System.Collections.Generic.List<TraceSegment> list =
						new System.Collections.Generic.List<TraceSegment>();

					for (int i = 0; i < len; ++i)
					{
						if (cycle[i] != null)
						{
							list.Add(new TraceSegment(this, i));
						}
					}

					traceSegments = list.ToArray();

					// Starts from the extremes so the first segment replaces both; with no
					// segments, min stays float.MaxValue and max stays float.MinValue.
					min = float.MaxValue;
					max = float.MinValue;

					for (int i = 0; i < traceSegments.Length; ++i)
					{
						if (traceSegments[i].Minimum < min) min = traceSegments[i].Minimum;
						if (traceSegments[i].Maximum > max) max = traceSegments[i].Maximum;
					}
				}
				#endregion

				#region event handlers
				/// <summary>
				/// Extends lastSecond as samples arrive, then brings each segment up to date.
				/// </summary>
				public void OnRxSamples()
				{
					lastSecond = firstSecond + (((float)(cycle[0].Length - 1)) * xFactor);
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].SyncToTrace();
				}
				public void RebuildEvents()
				{
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].SyncToEvents();
				}
				public void BuildArtifacts(bool isSim)
				{
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].BuildArtifacts(isSim);
				}
				public void Reset()
				{
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].Reset();
				}
				/// <summary>
				/// Ignores a traceIndex past the end of Segments.
				/// </summary>
				public void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite, bool diagsOn, bool pointsOnly, int traceIndex)
				{
					if (traceIndex < traceSegments.Length)
						traceSegments[traceIndex].Render(dev, sprite, diagsOn, pointsOnly);
				}
				public void OnContentChanged()
				{
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].OnContentChanged();
				}
				public void OnDataModeChanged()
				{
					for (int i = 0; i < traceSegments.Length; ++i)
						traceSegments[i].OnDataModeChanged();
				}
				public void OnTraceColorChanged(int traceIndex)
				{
					traceSegments[traceIndex].OnColorChanged();
				}
				#endregion



				#region Operators
				/// <summary>
				/// Does nothing without a first simulator. All three result sets are placed at x =
				/// 0 in 3D mode or at firstSecond otherwise, at y = trace 0's minimum and z = 1,
				/// with trace 0's value span as the extent. Each set gets its matching AutoScale
				/// slot.
				/// </summary>
				public void PostSimulationResults()
				{
					if (chart3D.Chart.Simulator(0) != null)
					{
						try
						{
							float vix = chart3D.Win.config.Render3D ? 0 : firstSecond;
							float viy = traceSegments[0].Minimum;
							float viz = 1;
							float extent = traceSegments[0].Maximum - traceSegments[0].Minimum;
							chart3D.res1.Set(vix, viy, viz, extent,
								chart3D.Chart.Simulator(0).Results1,
								chart3D.Chart.Simulator(0).AutoScale(0));
							chart3D.res2.Set(vix, viy, viz, extent,
								chart3D.Chart.Simulator(0).Results2,
								chart3D.Chart.Simulator(0).AutoScale(1));
							chart3D.res3.Set(vix, viy, viz, extent,
								chart3D.Chart.Simulator(0).Results3,
								chart3D.Chart.Simulator(0).AutoScale(2));
						}
						catch (Exception exc)
						{
							Program.PostException(exc, true);
						}
					}
				}

				/// <summary>
				/// Moves the cycle to a new start and ordinal and rebuilds every segment. The new
				/// lastSecond is returned, so a caller can pass it as the next cycle's start.
				/// </summary>
				public float Renumber(float startIndex, int pOrdinal)
				{
					ordinal = pOrdinal;
					firstSecond = startIndex;
					lastSecond = firstSecond + (((float)(cycle[0].Length - 1)) * xFactor);
					OnDataModeChanged();
					return lastSecond;
				}
				#endregion

				#region Queries
				/// <summary>
				/// Half-open range: firstSecond counts as inside and lastSecond does not.
				/// </summary>
				public bool Contains(float traceSeconds)
				{
					return
						(traceSeconds >= firstSecond && traceSeconds < lastSecond);
				}

				/// <summary>
				/// Inclusive at both ends, unlike the seconds overload.
				/// </summary>
				public bool Contains(DateTime dt)
				{
					return
						(
						(DateTime.Compare(dt, cycle.StartTime) >= 0) &&
						(DateTime.Compare(dt, cycle.EndTime) <= 0)
						);
				}
				/// <summary>
				/// False for a null or empty caption or when there are no comment lines; otherwise
				/// a case-sensitive substring match against each comment line.
				/// </summary>
				public bool Contains(string caption)
				{
					if (!string.IsNullOrEmpty(caption))
						if (cycle.Comment != null && cycle.Comment.Length > 0)
						{
							for (int ix = 0; ix < cycle.Comment.Length; ++ix)
								if (cycle.Comment[ix].Contains(caption))
									return true;
						}

					return false;
				}
				public int Ordinal
				{
					get
					{
						return ordinal;
					}
				}
				#endregion

				#region Funtions and Fields
				/// <summary>
				/// Makes seconds relative to firstSecond, converts to ticks and truncates, then
				/// clamps to 0..SampleCount-1. For example a negative offset gives 0, and an empty
				/// cycle first gives -1, which then also clamps to 0.
				/// </summary>
				private int convertSecondsToSampleIndex(float seconds)
				{
					int tixSecond = (int)((seconds - firstSecond) * xTicks);
					if (tixSecond >= cycle.SampleCount) tixSecond = cycle.SampleCount - 1;
					if (tixSecond < 0) tixSecond = 0;
					return tixSecond;
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
}
