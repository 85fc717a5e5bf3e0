/*
 * Provides the 3D view context that drives camera, zoom, mouse and fly-in panels for the charting
 * form, and the strip chart object that turns one recorder channel into drawable per-cycle cells,
 * per-trace UI strips and simulation result lines. ChartContext walks its enabled StripChart3DX
 * objects to size the camera and per-trace Y scaling from the focus cell or the visible cells.
 * Mouse moves are converted to world X and passed to each chart, which finds the hovered cell and
 * later turns that X into a sample index for hover text. StripChart3DX keeps its cycle list in
 * step with the recorder, so every change of the recorder's selection is followed by
 * onSelectedCellChanged. Both classes read the owner's config flags (Render3D, MultiAnalysis,
 * ZoomOnMouseWheel), which pick the drawing path, the zoom source and the drag behaviour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Mibedor.ICE.Types;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.DXObjects;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using Microsoft.DirectX;
using Channel = Mibedor.ICE.Types.MultiChannelChartRecorder.Channel;

namespace Mibedor.ICE.UserForms.Diagnostics
{
	partial class FormViewCharting3DX : Mibedor.ICE.Desktop.DeskContent
	{
		#region 3D Context...
		/// <summary>
		/// Hosts the chart objects in a View3DX viewer and routes camera, zoom and mouse events
		/// between that viewer and the owning form.
		/// </summary>
		private class ChartContext : Object3DXContext, IDisposable
		{
			#region Constants and Fields ...
			public FormViewCharting3DX Owner;
			/// <summary>
			/// Camera X measured from the focus cell's FirstSecond, kept so a new focus cell can be
			/// viewed at the same relative position.
			/// </summary>
			private float previousOffsetX = 0.0f;
			#endregion Constants and Fields

			
			#region Constructor ...
			public ChartContext (string name, FormViewCharting3DX pOwner) : base (name, new View3DX())
			{
				// Starts at a small size and fills its parent through Dock.
				viewer.Size = new Size(100, 100);
				viewer.Dock = DockStyle.Fill;
				this.Owner = pOwner;
			}
			#endregion Constructor

			public override void Render()
			{
				viewer.Render(this);
			}
			
			#region Class Methods ...
			/// <summary>
			/// Restores the camera's offset inside the focus cell after the cell changes: with an
			/// offset of 5 and a new cell starting at 300, the camera moves to X 305.
			/// </summary>
			public void AdjustCycleOffset ()
			{
				if (Owner.activeChart != null && Owner.activeChart.FocusCell != null)
					CameraPositionX = Owner.activeChart.FocusCell.FirstSecond + previousOffsetX;
			}
			
			public void Activate()
			{
				// Assigns the context only when it differs, then renders in both cases.
				if (viewer.Context != this)
				    viewer.Context = this;
				viewer.Render(this);
			}
			
			public void TriggerChartLoad()
			{
				this.inhibitCameraMove = true;
			}
			
			/// <summary>
			/// Stores camera X relative to the focus cell start (camera 125, cell at 120 gives 5),
			/// or 0 when there is no active chart or focus cell.
			/// </summary>
			public override void OnCameraMoved ()
			{
				if (Owner.activeChart != null && Owner.activeChart.FocusCell != null)
					previousOffsetX = cameraPos.X - Owner.activeChart.FocusCell.FirstSecond;
				else
					previousOffsetX = 0.0f;
			}

			/// <summary>
			/// Fits the focus cells of all enabled strip charts into view. X bounds come from cell
			/// start and end seconds, Y bounds from the segments of enabled traces only. Every
			/// trace's Y scaling is first reset to factor 1 and offset 0, even when the later fit
			/// is skipped.
			/// </summary>
			public override void CameraZoomAll ()
			{
				RotateReset();
					float xMin = float.MaxValue;
					float xMax = float.MinValue;
                    float tMin = float.MaxValue;
					float tMax = float.MinValue;
					foreach (View3DX.I3DXObject objNow in objects)
					{
						if (objNow.Enabled && objNow is StripChart3DX)
						{
							StripChart3DX chartNow = objNow as StripChart3DX;
							for (int g = 0; g < chartNow.TraceUIs.Length; g++)
								chartNow.TraceUIs[g].SetYScaling(1.0f,0.0f);
							Cycle3DX cellNow = chartNow.FocusCell;
							if (cellNow != null)
							{
								xMin = Math.Min (cellNow.FirstSecond, xMin);
								xMax = Math.Max (cellNow.LastSecond, xMax);
								for (int g = 0; g < chartNow.TraceUIs.Length; g++)
								{
									if (chartNow.TraceUIs[g].Enabled)
									{
										tMin = Math.Min (cellNow.Segments[g].Minimum, tMin);
										tMax = Math.Max (cellNow.Segments[g].Maximum, tMax);
									}
								}
							}
						}
					}
					// Zero or inverted ranges, including the case where no chart has a focus cell
					// and the bounds keep their initial extremes, leave the camera as it is.
					if (xMin < xMax && tMin < tMax)
					{
					    ScaleTo (1.0f, 1.0f);
						float xRange = xMax - xMin;
						float tRange = tMax - tMin;
						float xPos = xMin + xRange * 0.5f;
						float tPos = tMin + tRange * 0.5f;
						// Sets the camera distance so the X range plus a 6.25% margin fits the
						// width.
						CameraPositionZ = xRange * 1.0625f / aspectRatioW;
						View3DX.RegionF r = ViewRegion;
						// Vertical scale that fits the value range plus 6.25% into the view
						// height: a range of 0 to 200 with a height of 10.625 gives 10.625 / 212.5
						// = 0.05.
						float aspect = r.Height / (tRange * 1.0625f);

						ScaleTo (1.0f, aspect);

						// The centre value is multiplied by the vertical scale because the world
						// is scaled on Y; with a centre of 100 and a scale of 0.05, camera Y
						// becomes 5.
						CameraMoveTo (xPos, tPos * aspect, cameraPos.Z);
					}
			}
			
			/// <summary>
			/// Gives each enabled trace its own Y scaling so that its values inside the visible X
			/// range fill the view height. In MultiAnalysis mode the values come from every cell
			/// the range touches, otherwise only from the focus cell.
			/// </summary>
			public override void CameraZoomBestFit ()
			{
				ScaleTo (1.0f, 1.0f);
				View3DX.RegionF r = ViewRegion;
					foreach (View3DX.I3DXObject objNow in objects)
					{
						if (objNow.Enabled && objNow is StripChart3DX)
						{
							StripChart3DX chartNow = objNow as StripChart3DX;
							for (int g = 0; g < chartNow.TraceUIs.Length; g++)
							{
								if (chartNow.TraceUIs[g].Enabled)
								{
									float min = float.MaxValue;
									float max = float.MinValue;
									if (Owner.config.MultiAnalysis)
									{
										min = chartNow.GetMinY (g, r.Left, r.Right);
										max = chartNow.GetMaxY (g, r.Left, r.Right);
									}
									else
									if (chartNow.FocusCell != null)
									{
										min = Math.Min (chartNow.FocusCell.GetMinimumTraceValue(g, r.Left, r.Right), min);
										max = Math.Max (chartNow.FocusCell.GetMaximumTraceValue(g, r.Left, r.Right), max);
									}

									// Skips traces that have no data in range, because the
									// sentinels are still in place, and traces with a flat range.
									if (min < float.MaxValue && max > float.MinValue && min < max)
									{
										float range = max - min;
										float dataOffset = min + (range * 0.5f);
										float aspect = r.Height / (range * 1.0625f);
										// Offset is the camera Y in unscaled units minus the data
										// midpoint: min 10, max 50 and height 8.5 give aspect 0.2;
										// with camera Y 2 the offset is 10 − 30 = −20.
										float offset = (cameraPos.Y / aspect) - dataOffset;
										chartNow.TraceUIs[g].SetYScaling (aspect, offset);
									}
								}
							}
						}
					}
			}
			#endregion Class Methods
		
			#region Mouse Interaction ...
			public override bool MouseMove (Device dev, System.Windows.Forms.MouseEventArgs e)
			{
				// World X of the cursor is the time axis, and each enabled chart uses it to find
				// the hovered cell.
				Vector3 pNow = ConvertScreenToWorld (e.X, e.Y);
				for (int g = 0; g < objects.Count; g++)
					if (objects[g].Enabled && objects[g] is StripChart3DX)
						((StripChart3DX)objects[g]).SetMousePoint (pNow.X);
				// Only on the master computer is the cursor X shown in the status label, with two
				// decimals.
				if (UserOptions.IsMasterComputer)
					Owner.toolStripStatusLabelSecretDiags.Text = string.Format ("{0:F2}", pNow.X);
				// Whether the move was handled is decided by the owner form.
				return Owner.ViewMouseMove (e);
			}

			public override bool MouseDown (Device dev, System.Windows.Forms.MouseEventArgs e)
			{
			    // Always returns false, whatever the owner does with the press; hover and leave
			    // below follow the same pattern.
			    Owner.ViewMouseDown(e);
				return false;
			}
			
			public override bool MouseHover(Device dev, System.Drawing.Point point)
			{
				Owner.ViewMouseHover(point);
				return false;
			}
			
			public override bool MouseLeave(Device dev, EventArgs e)
			{
			    Owner.ViewMouseLeave(e);
			    return false;
			}

			/// <summary>
			/// With mouse-wheel zoom enabled, a left drag pans; otherwise a left drag zooms.
			/// </summary>
			public override View3DX.LeftMouseAction DragType
			{
				get
				{
					if (Owner.config.ZoomOnMouseWheel)
						return View3DX.LeftMouseAction.MoveXY;
					else
						return View3DX.LeftMouseAction.ZoomXY;
				}
			}

			public override bool HasFlyIn(View3DX.E3DXFlyIn flyinType)
			{
				// We can't register LEFT flyin because it interferes with ToolStripContainer drag dop and rendering
				switch (flyinType)
				{
					// Top is the only fly-in this context offers.
					case View3DX.E3DXFlyIn.Top:
						return true;
					default:
						return false;
				}
			}
			
			public override void ShowFlyInMenu(View3DX.E3DXFlyIn flyinType)
			{
				switch (flyinType)
				{
					case View3DX.E3DXFlyIn.Left:
						break;
					case View3DX.E3DXFlyIn.Top:
						// Shows every trace strip and the top panel, and only when a chart is
						// active.
						if (Owner.activeChart != null)
						{
							Owner.activeChart.ShowAll ();
							Owner.toolStripContainer1.TopToolStripPanelVisible = true;
						}
						break;
					default:
						break;
				}
			}

			/// <summary>
			/// Left and right panels are always hidden. The top panel stays visible only if the
			/// active chart has at least one enabled trace, because ShowSelected returns that count
			/// and also hides the strips of disabled traces.
			/// </summary>
			public override void HideFlyIns()
			{
				Owner.toolStripContainer1.LeftToolStripPanelVisible = false;
				Owner.toolStripContainer1.RightToolStripPanelVisible = false;
				if (Owner.activeChart == null)
				    Owner.toolStripContainer1.TopToolStripPanelVisible = false;
				else
				{
					if (Owner.activeChart.ShowSelected() > 0)
					    Owner.toolStripContainer1.TopToolStripPanelVisible = true;
					else
					    Owner.toolStripContainer1.TopToolStripPanelVisible = false;
				}
				viewer.Render(this);
			}
			#endregion Mouse Interactions
	
			#region IDisposable Implementation
			/// <summary>
			/// Nulls the viewer after disposing it, so a second Dispose call does nothing.
			/// </summary>
			public void Dispose()
			{
				if (viewer != null)
				{
					viewer.Dispose();
					viewer = null;
				}
			}
			#endregion
		}
		#endregion



		#region Charting Cycle ...
		private partial class StripChart3DX : Object3DX, IDisposable
		{
			#region Class Structures ...
			/// <summary>
			/// Maps a value in vMin..vMax to a colour between cMin and cMax. Raw data is drawn at
			/// half alpha.
			/// </summary>
			public class GradientARGB
			{
				private float vMax = 100;
				private float vMin = 0;
				private Color cMax;
				private Color cMin;
				private Color cRaw;
				/// <summary>
				/// Per-unit colour steps stay 0 until SetScale or SetColor calls _init, so until
				/// then every value maps to cMax.
				/// </summary>
				private float rScale = 0;		// Red difference to Black or Color of range
				private float gScale = 0;		// Green difference to Black or Color of range
				private float bScale = 0;		// Blue difference to Black or Color of range

				public GradientARGB (Color colorMax)
				{
					this.cMin = Color.Black;
					this.cMax = colorMax;
					cRaw = _createRawColor (colorMax);
				}

				public GradientARGB (Color colorMin, Color colorMax)
				{
					this.cMin = colorMin;
					this.cMax = colorMax;
					cRaw = _createRawColor (colorMax);
				}
				
				public void SetScale (float valueMin, float valueMax)
				{
					vMax = valueMax;
					vMin = valueMin;
					_init();
				}
				
				public void SetColor (Color colorMax)
				{
					cMax = colorMax;
					cRaw = _createRawColor (colorMax);
					_init();
				}
				
				public Color GetColor2D (bool isRaw)
				{
					// Scale 
					return isRaw ? cRaw : cMax;
				}
				
				public int GetARGB2D (bool isRaw)
				{
					// Scale 
					return isRaw ? cRaw.ToArgb() : cMax.ToArgb();
				}

				/// <summary>
				/// Packs the gradient colour as an ARGB int, with alpha 127 for raw data and 255
				/// otherwise.
				/// </summary>
				public int this[float value, bool isRaw]
				{
					get
					{
						// Scale 
						float valueRelMax = vMax - value;
						byte a = (byte)(isRaw ? 127 : 255);
						byte r = (byte)(cMax.R - (valueRelMax * rScale));
						byte g = (byte)(cMax.G - (valueRelMax * gScale));
						byte b = (byte)(cMax.B - (valueRelMax * bScale));
						return ((a << 24) | (r << 16) | (g << 8) | b);
					}
				}
				
				/// <summary>
				/// Same gradient as the indexer, returned as a Color.
				/// </summary>
				public Color GetColor (float value, bool isRawData)
				{
					// Scale 
					float valueRelMax = vMax - value;
					byte r = (byte)(cMax.R - (valueRelMax * rScale));
					byte g = (byte)(cMax.G - (valueRelMax * gScale));
					byte b = (byte)(cMax.B - (valueRelMax * bScale));
					return Color.FromArgb (isRawData ? 127 : 255, r, g, b);
				}
				
				/// <summary>
				/// Each step is 75% of the colour span per value unit. With cMax.R 200, cMin.R 0
				/// and values 0..100, rScale is 1.5, so value 0 gives red 200 − 100 × 1.5 = 50. The
				/// bottom of the range is therefore only three quarters of the way to cMin.
				/// </summary>
				private void _init()
				{
					float range = vMax - vMin;
					if (range > 0)
					{
						rScale = ((float)(cMax.R - cMin.R) / range) * 0.75f;
						gScale = ((float)(cMax.G - cMin.G) / range) * 0.75f;
						bScale = ((float)(cMax.B - cMin.B) / range) * 0.75f;
					}
					else
					{
						rScale = 0;
						gScale = 0;
						bScale = 0;
					}
				}
				
				/// <summary>
				/// Clearing the sign bit turns alpha 255 (0xFF) into 127 (0x7F), which matches the
				/// raw alpha used by the indexer.
				/// </summary>
				private static Color _createRawColor (Color c)
				{
					int argb = c.ToArgb();
					argb &= int.MaxValue;
					return Color.FromArgb (argb);
				}
			}

			
			/// <summary>
			/// A simulation result line drawn as a coloured line strip. Set builds its vertices and
			/// Render uploads them on first use.
			/// </summary>
			public class ResultTrace
			{
				private StripChart3DX owner;
				private int color = 0;
				private int count = 0;
				private VertexBuffer res;
				private CustomVertex.PositionColored[] verts = null;
			
			    public ResultTrace (StripChart3DX pOwner, int pColor)
				{
					this.owner = pOwner;
					this.color = pColor;
				}
				
				/// <summary>
				/// Any previous GPU buffer is released here, and Render builds the new one lazily.
				/// </summary>
				public void Set (float x, float yMin, float z, float yRange, float[] values, bool autoScale)
				{
					if (this.res != null)
						this.res.Dispose();
					res = null;
					count = 0;
					verts = null;

					if (values != null)
					{
						int index;
						float min = float.MaxValue;
						float max = float.MinValue;
						double sum = 0;
						// Leading float.MinValue entries mark samples with no value; each one
						// skipped still advances x so the line starts at the right sample.
						for (index = 0; index < values.Length && values[index] == float.MinValue; index++)
							x++;
						int indexStart = index;
						// Only the first unbroken run of values is used; the next float.MinValue
						// ends it.
						for (; index < values.Length && values[index] != float.MinValue; index++)
						{
							sum += values[index];
							min = Math.Min (min, values[index]);
							max = Math.Max (max, values[index]);
						}
						int indexEnd = index;
						// Vertex count is one less than the run length: a run of 10 values gives 9
						// vertices, and after the later subtraction of 2 the strip is drawn with 7
						// primitives. Runs that give 2 or fewer vertices produce nothing.
						this.count = indexEnd - indexStart - 1;
						if (this.count > 2)
						{
							float vRange = max - min;
							if (vRange > 0)
							{
								float vFactor = yRange / vRange;
								// With auto-scale, min..max is stretched over yMin..yMin+yRange:
								// values 2..6 with yRange 8 and yMin 1 give a factor of 2, so a
								// value of 4 lands at 5. Without it, the formula reduces to the
								// raw value.
								if (!autoScale)
								{
									vFactor = 1.0f;
									min = yMin;
								}
								this.verts = new CustomVertex.PositionColored[this.count];
								for (int i = 0; i < this.verts.Length; i++)
								{
									float vScale = (float)((values[indexStart++] - min) * vFactor) + yMin;
									// Sample positions become world X through xFactor, one unit
									// per 15 samples.
									this.verts[i].X = x * xFactor;
									this.verts[i].Y = vScale;
									this.verts[i].Z = z;
									this.verts[i].Color = this.color;
									x++;
								}
								this.count -= 2;
							}
						}
						else
							this.count = 0;
					}
				}
				
				public void Render (Device dev, Sprite sprite)
				{
					if (this.verts != null)
					{
						// The buffer is created with the device on the first render after each
						// Set, in the default pool.
						if (this.res == null)
						{
							res = new VertexBuffer (typeof(CustomVertex.PositionColored), this.verts.Length, dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
							res.SetData (this.verts, 0, LockFlags.None);
						}
						dev.VertexFormat = CustomVertex.PositionColored.Format;
						dev.SetStreamSource (0, this.res, 0);
						dev.DrawPrimitives (PrimitiveType.LineStrip, 0, this.count);
					}
				}
			}
			#endregion Class Structures


			#region Constants and Fields ...
			/// <summary>
			/// Samples per world X unit. GetHoverText uses it to turn X back into a sample index.
			/// </summary>
			private const float	xTicks	= 15f;
			private const float xFactor	= 1/xTicks;
			private const float zDepth	= 1.0f;

			private ChartContext	owningContext = null;
			private MultiChannelChartRecorder.Channel chart;
			private TraceUI[]		traces;
			private List<Cycle3DX> cycles = new List<Cycle3DX>();
			private Cycle3DX focusCycle = null;
			private Cycle3DX mouseOverCycle = null;
			private float mouseOverTimeX = 0;
			private bool isInStartupState = true;
			/// <summary>
			/// A negative value shows all streams in the 3D render; otherwise only cycles from this
			/// stream ID are drawn.
			/// </summary>
			private int selectedStreamIndex = -1;
			public Color		BaseColor;
			private ResultTrace res1, res2, res3;

			// Clipping thresholds
			private int minCycleIndex = 0;
			/// <summary>
			/// Exclusive upper bound of the cycles drawn in 3D mode.
			/// </summary>
			private int maxCycleIndex = 0;
			#endregion Constants and 
			
			private FormViewCharting3DX Win
			{
				get { return this.owningContext.Owner; }
			}




			#region Constructor ...
			/// <summary>
			/// Order matters here. loadCells creates the traces and cells, the recorder then
			/// selects cycle 0, and onSelectedCellChanged sets the focus cell from that selection.
			/// Only after that is the clip range widened to the whole list.
			/// </summary>
			public StripChart3DX (ChartContext ctx, MultiChannelChartRecorder chartManager) : base (ctx, chartManager.FileName, 0.0f, 0.0f, zDepth, 100.0f, 100.0f, zDepth)
			{
				this.owningContext = ctx;
				// The chart takes the colour that is current in the config; loadCells later looks
				// it up again to continue the trace colour sequence from it.
				this.BaseColor = this.owningContext.Owner.config.GetCurrentColor();

				this.chart = chartManager[0];
				res1 = new ResultTrace (this, Color.LawnGreen.ToArgb());
				res2 = new ResultTrace (this, Color.Red.ToArgb());
				res3 = new ResultTrace (this, Color.Purple.ToArgb());
				loadCells();
				chart.SelectCycle(0);
				onSelectedCellChanged();
				this.minCycleIndex = 0;
				this.maxCycleIndex = this.cycles.Count;
			}
			#endregion Constructor


			public TraceUI[] TraceUIs
			{
				get { return traces; }
			}
			
			public Cycle3DX FocusCell
			{
				get { return focusCycle; }
			}
			
			public Cycle3DX this[int index]
			{
				get { return this.cycles[index]; }
			}
			
			public int Count
			{
				get { return this.cycles.Count; }
			}
			
			public int CurrentCycleDataLength
			{
				get { return chart.SelectedCycle[0].Length; }
			}


			public Channel Chart
			{
			    get { return this.chart; }
			}
			
			
			#region Changers ...
			/// <summary>
			/// Each navigation call moves the recorder's selection first, then syncs the focus cell
			/// from it.
			/// </summary>
			public void NextCycle ()
			// Called directly from input or via Ownder from hardware commands
			{
				this.chart.Next();
				onSelectedCellChanged();
			}
			
			public void PrevCycle ()
			// Called directly from input or via Ownder from hardware commands
			{
				this.chart.Previous();
				onSelectedCellChanged();
			}
			
			public void GoToLiveCycle ()
			// Called directly from input or via Ownder from hardware commands
			{
				this.chart.SelectCycle(this.chart.CycleCount-1);
				onSelectedCellChanged();
			}
			
			public void SetCycle (int index)
			{
				this.chart.SelectCycle(index);
				onSelectedCellChanged();
			}
			
			public void SetCycle (string comment)
			{
				this.chart.SelectCycle(comment);
				onSelectedCellChanged();
			}
			
			/// <summary>
			/// Removes the focus cycle from the recorder and from the local list, and pulls the
			/// clip bound down if the list got shorter. It then lays the remaining cells end to end
			/// again from 0: Renumber returns the next start, which is passed on to the next cell.
			/// The focus cell is picked again from the recorder's selection.
			/// </summary>
			public void DeleteCycle ()
			{
				if (this.focusCycle != null)
				{
					chart.DeleteCurrentCycle();
					cycles.Remove(focusCycle);
					if (this.maxCycleIndex > cycles.Count)
						this.maxCycleIndex = cycles.Count;
					focusCycle = null;
					float offset = 0;
					for (int g = 0; g < cycles.Count; g++)
						offset = cycles[g].Renumber (offset, g);
					onSelectedCellChanged();
				}
			}
			
			public int SelectedStreamIndex
			{
				get { return this.selectedStreamIndex; }
				set { this.selectedStreamIndex = value; }
			}
			#endregion Changers


			#region Class Methods ...
			public void RegisterStrips (Control ctrl)
			{
			    // Strips are added in reverse trace order.
			    for (int g = this.traces.Length-1; g >= 0; g--)
			        ctrl.Controls.Add (this.traces[g].StatusStrip);
			}
			
			public void SetBackgroundColor (Color c)
			{
				for (int g = 0; g < this.traces.Length; g++)
					this.traces[g].SetBackgroundColor (c);
			}
			
			/// <summary>
			/// Only the last cell receives new samples.
			/// </summary>
			public void OnRxSamples()
			{
				if (cycles.Count > 0)
					cycles[cycles.Count-1].OnRxSamples();
			}
			
			public void OnRxEvents (Channel.Cycle chartCycle)
			{
				// Cells that are not found are ignored.
				Cycle3DX entry = _findCycle (chartCycle);
				if (entry != null)
					entry.RebuildEvents();
			}
			
			/// <summary>
			/// Clears the startup flag, so 2D rendering calls Home only once.
			/// </summary>
			public void Home()
			{
				this.ScaleTo (1.0f, 1.0f);
				this.isInStartupState = false;
			}
			
			#endregion Class Methods

			/// <summary>
			/// Index of the first enabled trace, or −1 when none is enabled.
			/// </summary>
			public int FirstActiveTrace
			{
				get
				{
					for (int g = 0; g < this.traces.Length; g++)
						if (this.traces[g].Enabled)
							return g;
					return -1;
				}
			}
			
			#region Class Overrides ...
			public override void Reset()
			{
				for (int g = 0; g < cycles.Count; g++)
					cycles[g].Reset();
			}
			
			/// <summary>
			/// In 3D mode, draws the cells in the clip range for each enabled trace, filtered by
			/// stream. In 2D mode it needs a focus cell and draws either only that cell or, in
			/// MultiAnalysis, every cell, each moved to its FirstSecond.
			/// </summary>
			public override void Render (Device dev, Sprite sprite)
			{
				if (Win.config.Render3D)
				{
					for (int traceIndex = 0; traceIndex < this.traces.Length; traceIndex++)
					{
						if (this.traces[traceIndex].Enabled)
						{
							Matrix oldWorld = this.traces[traceIndex].GetAlteredWorld (dev.Transform.World1);
							for (int index = this.minCycleIndex; index < this.maxCycleIndex; index++)
								if (this.selectedStreamIndex < 0 || this.cycles[index].Cycle.DeviceReport.Results.StreamID == this.selectedStreamIndex)
								{
									// The world transform is assigned again before each cell, so
									// every cell starts from the trace's transform.
									dev.Transform.World = oldWorld;
									this.cycles[index].Render (dev, sprite, this.Win.isSimulation, this.Win.pointsOnly, traceIndex);
								}
							try
							{
								// The upper bound is read at maxCycleIndex, held to the last
								// cycle in the list; any exception is posted rather than
								// stopping the render.
								this.traces[traceIndex].SetTimeFrame (this.cycles[this.minCycleIndex].Cycle.StartTime, this.cycles[Math.Min (this.maxCycleIndex, this.cycles.Count-1)].Cycle.StartTime);
							}
							catch (Exception ex)
							{
								Program.PostException (ex, true);
							}
						}
					}
				}
				else
				if (focusCycle != null)
				{
					if (isInStartupState) Home();
					int indexStart = 0;
					int indexEnd = this.cycles.Count;
					if (!this.owningContext.Owner.config.MultiAnalysis)
					{
						indexStart = focusCycle.Ordinal;
						indexEnd = indexStart+1;
					}
					
					// Draw all cycles
					for (int traceIndex = 0; traceIndex < this.traces.Length; traceIndex++)
					{
						if (this.traces[traceIndex].Enabled)
						{
							Matrix oldWorld = this.traces[traceIndex].GetAlteredWorld (dev.Transform.World1);
							for (int cycleIndex = indexStart; cycleIndex < indexEnd; cycleIndex++)
							{
								// Cells are drawn at their own time offset on the X axis.
								dev.Transform.World = oldWorld * Matrix.Translation (cycles[cycleIndex].FirstSecond, 0.0f, 0.0f);
								cycles[cycleIndex].Render (dev, sprite, Win.isSimulation, this.Win.pointsOnly, traceIndex);
							}
						}
					}

					// Render resulting simulation bars
					if (Win.isSimulation)
					{
						// Simulation result lines use the first trace's transform and are drawn
						// only in the 2D path.
						dev.Transform.World = this.traces[0].GetAlteredWorld (dev.Transform.World1);
						this.res1.Render (dev, sprite);
						this.res2.Render (dev, sprite);
						this.res3.Render (dev, sprite);
					}
				}
			}
			
			public void OnContentChanged()
// 			Called from parent whenever parent gets or is activated
			{
				// Reset "magical" Z Axis information so that next render recognizes customized Z
				for (int g = 0; g < cycles.Count; g++)
					cycles[g].OnContentChanged();
				
				for (int g = 0; g < this.traces.Length; g++)
					this.traces[g].OnContentChanged();
			}
			
			/// <summary>
			/// Resets the chart scale, then passes the mode change to every trace and every cell.
			/// </summary>
			public void OnDataModeChanged (PresentationState pState)
			{
				this.ScaleTo (1.0f, 1.0f);
				for (int g = 0; g < this.traces.Length; g++)
					this.traces[g].OnDataModeChanged();
				for (int g = 0; g < cycles.Count; g++)
					cycles[g].OnDataModeChanged();
			}
			
			public void OnTraceColorChanged (int traceIndex)
			{
				for (int g = 0; g < cycles.Count; g++)
					cycles[g].OnTraceColorChanged(traceIndex);
			}

			/// <summary>
			/// Always records the mouse time. With at least one cell it clears the hovered cell,
			/// and sets it again only when the time lies in 0 up to the last cell's end: any cell
			/// in MultiAnalysis, otherwise only the focus cell. Every trace then gets the time,
			/// with a null cell when nothing is hovered.
			/// </summary>
			public void SetMousePoint (float timeX)
			{
				mouseOverTimeX = timeX;
				if (cycles.Count > 0)
				{
					mouseOverCycle = null;
					if (timeX >= 0 && timeX < cycles[cycles.Count-1].LastSecond)
					{
						if (Win.config.MultiAnalysis)
							mouseOverCycle = _findCell (timeX);
						else if (focusCycle != null)
							mouseOverCycle = focusCycle.Contains(timeX) ? focusCycle : null;
					}
						
					for (int g = 0; g < this.traces.Length; g ++)
						this.traces[g].SetMouseover (timeX, mouseOverCycle);
				}
			}
			
			public void Clear()
// 			Called by parent when chart crolling needs clearing...
			{
			    for (int g = 0; g < this.traces.Length; g++)
			        this.traces[g].Clear();
			}
			
			public int ShowAll()
			{
				for (int g = 0; g < this.traces.Length; g++)
					this.traces[g].StatusStrip.Visible = true;
			    return this.traces.Length;
			}
			
			/// <summary>
			/// Shows the strips of enabled traces and hides the others; the returned count decides
			/// the top panel in HideFlyIns.
			/// </summary>
			public int ShowSelected()
			{
			    int countEnabled = 0;
			    for (int g = 0; g < this.traces.Length; g++)
			    {
			        this.traces[g].StatusStrip.Visible = this.traces[g].Enabled;
			        if (this.traces[g].Enabled)
			            countEnabled++;
			    }
			    return countEnabled;
			}

			/// <summary>
			/// X is 0, Width is the largest sample count of any cell, and Y/Height span the
			/// smallest minimum to the largest maximum. With no cells it returns an empty
			/// rectangle.
			/// </summary>
			public RectangleF GetMaximums ()
			{
				RectangleF r = new RectangleF();
				
				if (cycles.Count > 0)
				{
					float v = float.MaxValue;
					float w = float.MinValue;
					float x = float.MinValue;
					for (int g = 0; g < cycles.Count; g++)
					{
						v = Math.Min (v, cycles[g].Minimum);
						w = Math.Max (w, cycles[g].Maximum);
						x = Math.Max (x, cycles[g].Cycle.SampleCount);
					}
					r.X		= 0;
					r.Width	= x;
					r.Y		= v;
					r.Height= w-v;
				}
				return r;
			}
			
			public string[] GetHoverText()
			// Called by drawing of displayed string text, 60 times per second
			{
				List<string> results = null;
				if (mouseOverCycle != null)
				{
					// Converts mouse X into a sample index inside the hovered cell: 2.0 units past
					// FirstSecond gives sample 30.
					float smpIndex		= (mouseOverTimeX - mouseOverCycle.FirstSecond) * xTicks;
					int smpIndexInt		= (int)smpIndex;
					for (int g = 0; g < traces.Length; g++)
					{
						if (this.traces[g].Enabled)
						{
							string[] info = chart.Information (smpIndexInt, 30, Win.isSimulation);
							if (info != null)
							{
								if (results == null)
								{
									results = new List<string> (info);
								}
								else
								{
									// A block whose first line already appears among the collected
									// lines is not added again.
									bool add = true;
									for (int gg = 0; gg < results.Count; gg++)
										if (results[gg] == info[0])
										{
											add = false;
											break;
										}
									if (add)
									{
										results.AddRange (info);
									}
								}
							}
						}
					}
				}
				// Returns null when no cell is hovered or nothing was found.
				return results == null ? null : results.ToArray();
			}
						
			public float GetDepth()
			{
				// Total depth grows by zDepth for each cell.
				return (this.cycles.Count * zDepth);
			}
			
			public float ZInterval
			{
				get { return 1.0f; }
			}
			
			public int MinCellIndex
			{
				get { return this.minCycleIndex; }
				set
				{
					// MinCellIndex clamps into 0..Count-1, and with an empty list the upper clamp
					// yields -1; MaxCellIndex is an exclusive bound and clamps into 0..Count.
					if (value < 0)
						this.minCycleIndex = 0;
					else if (value >= this.cycles.Count)
						this.minCycleIndex = this.cycles.Count-1;
					else
						this.minCycleIndex = value;
				}
			}
			public int MaxCellIndex
			{
				get { return this.maxCycleIndex; }
				set
				{
					if (value < 0)
						this.maxCycleIndex = 0;
					else if (value > this.cycles.Count)
						this.maxCycleIndex = this.cycles.Count;
					else
						this.maxCycleIndex = value;
				}
			}
			
			/// <summary>
			/// Largest value of a trace across the cells the time range touches. A start outside
			/// every cell falls back to the first cell, and an end outside every cell falls back to
			/// the last. With no cells it returns float.MinValue, which CameraZoomBestFit treats as
			/// no data.
			/// </summary>
			public float GetMaxY (int traceIndex, float startSeconds, float endSeconds)
			{
				float max = float.MinValue;
				int index = this._findCellIndex (startSeconds);
				int indexEnd = this._findCellIndex (endSeconds);
				if (index < 0)
					index = 0;
				if (indexEnd < 0)
					indexEnd = this.cycles.Count - 1;
				while (index <= indexEnd)
				{
					float v = cycles[index].GetMaximumTraceValue(traceIndex, startSeconds, endSeconds);
					if (v > max)
						max = v;
					index++;
				}
				return max;
			}
			
			/// <summary>
			/// Mirror of GetMaxY for the smallest value, with float.MaxValue when nothing is found.
			/// </summary>
			public float GetMinY (int traceIndex, float startSeconds, float endSeconds)
			{
				float min = float.MaxValue;
				int index = this._findCellIndex (startSeconds);
				int indexEnd = this._findCellIndex (endSeconds);
				if (index < 0)
					index = 0;
				if (indexEnd < 0)
					indexEnd = this.cycles.Count - 1;
				while (index <= indexEnd)
				{
					float v = cycles[index].GetMinimumTraceValue(traceIndex, startSeconds, endSeconds);
					if (v < min)
						min = v;
					index++;
				}
				return min;
			}
			#endregion Class Overrides

			
			#region Internal Implementation ...
			/// <summary>
			/// Searches from the last cell backwards, comparing recorder cycle references.
			/// </summary>
			private Cycle3DX _findCycle (Channel.Cycle cycle)
			{
				for (int index = cycles.Count-1; index >= 0; index--)
					if (cycles[index].Cycle == cycle)
						return cycles[index];
				return null;
			}

			/// <summary>
			/// First cell containing x, or null for negative x or when no cell contains it.
			/// </summary>
			private Cycle3DX _findCell (float x)
			{
				if (x >= 0)
				{
					for (int index = 0; index < cycles.Count; index ++)
						if (cycles[index].Contains (x))
							return cycles[index];
				}
				return null;
			}
			
			/// <summary>
			/// While polling the live cycle once it is initialized, the device's tick total is used
			/// in place of the stored sample count. Without a focus cell the count is 0.
			/// </summary>
			private float _getCurrentSampleCount()
			{
				if (focusCycle != null)
				{
				    if (Win.isPolling && focusCycle.Cycle == chart.LiveCycle)
				        if (focusCycle.Cycle.FlagInitialized)
				            return (float)focusCycle.Cycle.DeviceReport.Results.TotalTicks.Value;
				    return (float)focusCycle.Cycle.SampleCount;
				}
				else
					return 0;
			}
									
			/// <summary>
			/// Simulation reads the analog inputs from the form's device app, otherwise from the
			/// recorder's app.
			/// </summary>
			private IAnalogIn _getScaler (int traceIndex)
			{
			    if (Win.isSimulation)
			        return ((IAnalogIns)Win.DeviceApp[SectionCode.Setup_Analog_Input]).AnalogInputs[traceIndex];
			    else
			        return ((IAnalogIns)chart.Recorder.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[traceIndex];
			}
			
			private int _findCellIndex (float x)
			{
				if (x >= 0)
				{
					for (int index = 0; index < cycles.Count; index ++)
						if (cycles[index].Contains (x))
							return index;
				}
				return -1;
			}
			
			private void loadCells()
			{
				// Sets the colour cursor to this chart's base colour, if the config knows it, so
				// GetNextColor gives the traces the colours that follow it.
				int colorIndex = Win.config.GetColorIndex(this.BaseColor);
				if (colorIndex >= 0)
				    Win.config.CurrentColorIndex = colorIndex;
				IAnalogIn[] piece = ((IAnalogIns)chart.Recorder.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs.ToArray();
				// The trace count is limited to the smaller of the analog input count and the
				// recorder's trace count.
				int upto = Math.Min (piece.Length, Chart.TraceCount);
				this.traces = new TraceUI[upto];
				for (int g = 0; g < this.traces.Length; g++)
				    this.traces[g] = new TraceUI (this, piece[g], Win.config.GetNextColor(), g);
				
				float x = 0.0f;
				// Cells are placed end to end, each starting at the previous cell's LastSecond.
				for (int g = 0; g < chart.CycleCount; g++)
				{
					Channel.Cycle r = chart[g];
					Cycle3DX c = new Cycle3DX (this, x, g, r);
					this.cycles.Add (c);
					x = c.LastSecond;
				}
			}
			
			private void onSelectedCellChanged ()
			{
				// Wraps any recorder cycles added since the last call (for example during live
				// recording), continuing the end-to-end layout from the last cell.
				if (cycles.Count < Chart.CycleCount)
				{
					float x = cycles.Count > 0 ? cycles[cycles.Count-1].LastSecond : 0;
					while (cycles.Count < Chart.CycleCount)
					{
						Cycle3DX c = new Cycle3DX (this, x, cycles.Count, Chart[cycles.Count]);
						cycles.Add (c);
						x = c.LastSecond;
					}
				}
				// The focus cell uses the recorder's selected index, which relies on the local
				// list matching the recorder's order.
				focusCycle	= Chart.SelectedCycle != null ? cycles[Chart.SelectedCycleIndex] : null;
				if (focusCycle != null)
				{
					if (Win.isSimulation)
					{
						if (Chart.Simulator(0) != null)
						{
							// In simulation, a focus cell whose Z still holds float.MinValue is
							// sent OnRxSamples.
							if (focusCycle.Z == float.MinValue)
								focusCycle.OnRxSamples();
						}
					}
				}
					
			}
			
			public override string ToString()
			{
				return chart.ToString();
			}
			#endregion Internal Implementation


			#region IDisposable Implementation ...
			public void Dispose()
			{
			}
			#endregion IDisposable Implementation
		}
		#endregion Charting Cycle





		#region Context Info List ...
		/// <summary>
		/// Pairs each chart context menu caption with the description shown for it.
		/// </summary>
		static contextInfo[] ctxItems = new contextInfo[] {
			new contextInfo("DType", "Display sample points only or draw a line between the sample points"),
			new contextInfo("Data Filter", "Enable or disable discovery of components against the calibration table"),
			new contextInfo("Simulation", "Enable or disable modeling software"),
			new contextInfo("Execute Simulation", "Run modeling software against the current Chart"),
			new contextInfo("Force Simulation Results to Cal. Table", "Write results of Simulation on current Chart to Cal. Table related to the stream from which the Chart was collected"),
			new contextInfo("Simulation Analyis to Reports", "Process all Charts with simulation software and send results to an Analysis report format"),
			new contextInfo("Simulation Raw Data to Reports", "Process all Charts with simulation software and send results to a Raw Analysis report format"),
			new contextInfo("Simulation Cal. Table to Reports", "Process all Charts with simulation software and send results to a Calibration Table report format"),
			new contextInfo("Device Analysis To Calibration", "Write results of analysis to Cal. Table related to the stream from which the Chart was collected"),
			new contextInfo("Device Analysis to Reports", "Extract Device information from all Charts and send results to an Analysis report format"),
			new contextInfo("Device Raw Data to Report", "Extract Device information from all Charts and send results to a Raw Analysis report format"),
			new contextInfo("Device Cal. Table Data to Report", "Extract Device information from all Charts and send results to a Calibration Table report format"),
			new contextInfo("Delete Current Chart", "Removes the current Chart from this set of archived Charts (Note - Does not save back to file)"),
			new contextInfo("Select Chart by Comment", "Move to any Chart within the archive containing a comment"),
			new contextInfo("Select Chart by Number", "Move to a Chart within the archive by an index number"),
			new contextInfo("Show Report Group", "Create Reports specific this this Chart")
		};
		#endregion Context Menu
	}
}
