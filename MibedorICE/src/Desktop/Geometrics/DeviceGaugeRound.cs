/*
 * Renders a round analog gauge control that draws its static dial once into BackgroundImage and
 * then rotates only a pre-rendered needle bitmap on each paint. _buildGraphic draws the face,
 * border strip, ticks, tick labels and names, and computes the center, the clip and digit
 * rectangles, and the arcStart/arcEnd angles. Paint reuses those angles so the needle lines up
 * with the ticks. Every appearance setter triggers a full rebuild, and OnPaint/OnPaintBackground
 * rebuild lazily when no background exists. Initialize takes the axis range from the dial scaling
 * found by the trailing digits of the control's Name, and RefreshOutput reads the needle value by
 * the device ordinal.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Desktop.Geometrics
{
	#region DeviceGaugeRound

	/// <summary>
	/// Round, linear gauge.
	/// </summary>
	internal class DeviceGaugeRound : DeviceControlAxis
	{
		private const double rad2deg = 180d / System.Math.PI; // convert radians to degrees
		private const double deg2rad = System.Math.PI / 180d; // convert degrees to radians

		//
		// Data
		//
		private Bitmap		needleImage;
		/// <summary>
		/// When true, buildNeedle also draws a line in the stroke colour along the needle's center
		/// line.
		/// </summary>
		private bool		needleStroke;
		/// <summary>
		/// Half the needle bitmap height, set after each build; drawing the bitmap at minus this
		/// offset puts the hub roughly on the rotation origin.
		/// </summary>
		private float		needleOffset;
		private TickDirection	dir = TickDirection.ClockWise;
		/// <summary>
		/// Percent of the computed sweep trimmed from its start (and, below, from its end) before
		/// ticks and needle use it.
		/// </summary>
		private float		arcStartPrct = 10F;
		private float		arcEndPrct = 10F;
		/// <summary>
		/// Degrees, overwritten by every successful build; these defaults only matter before the
		/// first build, when Paint does nothing anyway.
		/// </summary>
		private float		arcStart = -225F;
		private float		arcEnd = 45F;
		/// <summary>
		/// Pixels the dial center is pushed in from the flat edge for the half styles; it also
		/// widens or narrows the sweep through dialAngle.
		/// </summary>
		private int			centerNudge;
		private Style		style = Style.Circle;
		private Color		colorCenter = Color.CadetBlue;
		private Color		colorSurround = Color.Navy;
		private Color		needleColor = Color.Cyan;
		private int			needleLength = 50;
		/// <summary>
		/// Dial center in control coordinates, set in _buildGraphic and shared by drawElipse,
		/// drawArcTicks and Paint.
		/// </summary>
		private PointF		center;
		private RectangleF	clipRect;
		private float		reading;
		/// <summary>
		/// Starts as a copy of the inner rectangle; Paint overwrites its X and Y on every digit
		/// draw.
		/// </summary>
		private RectangleF	digitRect;
		private bool		showDigits = true;
		/// <summary>
		/// Device ordinal that indexes the analog inputs in RefreshOutput; -1 means no reading is
		/// taken.
		/// </summary>
		private int			myIndex = -1;
		/// <summary>
		/// Half-angle, in degrees, of the gap left in the hub circle where the needle shaft
		/// attaches.
		/// </summary>
		private const float wdAngle = 15F;

		#region Properties
		public Color TextColor
		{
			get { return ForeColor; }
			set { ForeColor = value; }
		}

		/// <summary>
		/// Each of these setters rebuilds both bitmaps immediately, so setting several properties
		/// in a row repeats the whole build.
		/// </summary>
		public int CenterOffset
		{
			get { return centerNudge; }
			set { centerNudge = value; _buildGraphic(); }
		}

		public Style DrawingStyle
		{
			get { return style; }
			set { style = value; _buildGraphic(); }
		}

		public Color ColorCenter
		{
			get { return colorCenter; }
			set { colorCenter = value; _buildGraphic(); }
		}

		public Color ColorSurround
		{
			get { return colorSurround; }
			set { colorSurround = value; _buildGraphic(); }
		}

		public Color NeedleColor
		{
			get { return needleColor; }
			set { needleColor = value; _buildGraphic(); }
		}

		public int NeedleLength
		{
			get { return needleLength; }
			set { needleLength = value; _buildGraphic(); }
		}

		public bool NeedleStroke
		{
			get { return needleStroke; }
			set { needleStroke = value; _buildGraphic(); }
		}

		public TickDirection ArcDirection
		{
			get { return dir; }
			set { dir = value; _buildGraphic(); }
		}

		/// <summary>
		/// Gets or sets the starting point for the gauge, as a percentage of maximum value.
		/// </summary>
		public float ArcStart
		{
			get { return arcStartPrct; }
			// Used as the percent of the sweep removed at the start, not as an axis value; see the
			// arcStart computation in _buildGraphic.
			set { arcStartPrct = value; _buildGraphic(); }
		}

		/// <summary>
		/// Gets or sets the ending point for the gauge, as a percentage of maximum value.
		/// </summary>
		public float ArcEnd
		{
			get { return arcEndPrct; }
			set { arcEndPrct = value; _buildGraphic(); }
		}
 
		public float Value
		{
			get { return reading; }
			// Outside the designer this only stores the reading and does not repaint the control.
			set { reading = value;
				  if( this.DesignMode ) Invalidate(); }
		}

		public bool ShowDigits
		{
			get { return showDigits; }
			set { showDigits = value; _buildGraphic(); }
		}
		#endregion

		#region constructor
		public DeviceGaugeRound() {}
		public DeviceGaugeRound(IContainer container)
		{
		    //
		    // Required for Windows.Forms Class Composition Designer support
		    //
		    container.Add(this);
		}
		#endregion

		/// <summary>
		/// Initialize to a Device Object, optionally reading from the device to refresh output values.
		/// </summary>
		/// <param name="iObj">The Device Object to initialize from.</param>
		public override bool Initialize(IDeviceObject iObj)
		{
			if(iObj != null)
			{
				myIndex = iObj.Ordinal;
				// The dial index comes from the trailing digits of Name, independent of the
				// ordinal stored just above.
				int dial = _getMyIndex();
				DrawingServices.DialScale s = DrawingServices.GetDialScaling(iObj.App.Context, dial);
				// A negative index leaves the axis range and the change flag untouched.
				if(s.Index >= 0)
				{
					AxisMinimum = s.Min;
					AxisMaximum = s.Max;
					FormatAxis();
					didChange = true;
				}
			}
			base.Initialize(iObj);
			return didChange;
		}

		/// <summary>
		/// Refresh control's values using the results from CoreRead().
		/// </summary>
		/// <param name="res">Core results object passed back from CoreRead().</param>
		public override void RefreshOutput(ICoreResults res)
		{
			// An out-of-range ordinal leaves the previous reading displayed unchanged.
			if(myIndex >= 0 && myIndex < res.AIs.Length)
				reading = res.AIs[myIndex].OutputValue;
		}

		public override void Paint(Graphics gr, int left, int top)
		{
			if(needleImage != null) // initialized = built
			{
				// The scaled reading is multiplied by the arc span in degrees; for example, 0.5 on
				// a 288-degree arc gives 144 degrees.
				float val = primaryAxis.ToScaleClipped(reading);
				val *= (arcEnd - arcStart);

				RectangleF cl = new RectangleF(
					(float)(left + clipRect.Left),
					(float)(top + clipRect.Top),
					(float)clipRect.Width,
					(float)clipRect.Height);
				gr.SetClip(cl);

				gr.TranslateTransform(
					(float)(left + center.X),
					(float)(top + center.Y));
				// The 90-degree pull-back matches drawArcTicks. Clockwise starts at arcStart and
				// moves forward. Counter-clockwise starts at arcEnd and moves back, where the
				// ticks label the maximum at arcStart, so a full-scale reading lands on the max
				// label either way.
				if(dir == TickDirection.ClockWise)
					gr.RotateTransform(arcStart - 90F + val);
				else
					gr.RotateTransform(arcEnd - 90F - val);
				// The needle bitmap points along +X from its hub, so the rotation alone aims it.
				gr.DrawImage(needleImage, -needleOffset, -needleOffset);
				// Reset before drawing the digits so the text is not rotated with the needle.
				gr.ResetTransform();
				if(this.showDigits)
				{
					// The digits rectangle keeps the inner width and height from the build but is
					// re-anchored to the paint origin, 14 pixels down.
					digitRect.X = (float)left;
					digitRect.Y = (float)(top + 14);
					drawText(gr, string.Format("{0:F1}", reading), this.Font, this.ForeColor, this.style, digitRect, 0.25F);
				}
				gr.ResetClip();
			}
		}

        /// <summary>
        /// Recalucates MajorTicks for better accuracy in the instrument.
        /// This is called by the dialog after setting the AxisMaximum and AxisMinimum.
        /// </summary>
        public void FormatAxis()
        {
            // Example: a range of 400 gives 4, which is below 5, so there are 8 major ticks; 1000
            // gives 10; a range of 150 gives 1.5 and keeps the current tick count.
            float range = (float)Math.Abs(AxisMaximum - AxisMinimum);
            float ticks = range / 100.0F;
            if(ticks > 2F)
            {
                if(ticks >= 5F)
                    AxisMajorTicks = (int) ticks;
                else
                    AxisMajorTicks = (int) (ticks * 2F);
            }
        }
        
		#region Rendering
		/// <summary>
		/// Disposes of current resources so we can rebuild.
		/// </summary>
		protected override void _resetGraphic()
		{
			// Nulling both references is what makes OnPaint rebuild and makes Paint skip the
			// needle until the rebuild finishes.
			if(BackgroundImage != null)
				BackgroundImage.Dispose();
			BackgroundImage = null;
			if(needleImage != null)
				needleImage.Dispose();
			needleImage = null;
		}

		/// <summary>
		/// Builds control rendering.
		/// </summary>
		protected override void _buildGraphic()
		{
			_resetGraphic();
			Rectangle inner;
			Graphics gr = getInitialLayer(this, out inner);
			// When no layer is available, nothing is built, needleImage stays null, and Paint
			// draws nothing.
			if(gr != null)
			{
				// at this point, backimage == bitmap containing outer rect border
				Bitmap outer = this.BackgroundImage as Bitmap;
				// Thickness of the flat-edge border strip and the inset used for the half-style
				// rectangles.
				float half = this.BorderWidth * 0.45F;
				gr.SmoothingMode = SmoothingMode.HighQuality;

				float rad;
				float cw = outer.Width / 2F;
				float ch = outer.Height / 2F;
				float x, y;
				// For the half styles the radius is half the control's span along the flat edge,
				// and the center sits on the opposite edge moved inward by centerNudge. For
				// example, LeftHalf puts the center near the right edge, so the arc bulges left.
				switch(style)
				{
					case Style.LeftHalf:
						rad = ch;
						x = (float)outer.Width - (float)centerNudge;
						y = rad;
						break;
					case Style.RightHalf:
						rad = ch;
						x = (float)centerNudge;
						y = rad;
						break;
					case Style.UpperHalf:
						rad = cw;
						x = rad;
						y = (float)outer.Height - (float)centerNudge;
						break;
					case Style.LowerHalf:
						rad = cw;
						x = rad;
						y = (float)centerNudge;
						break;
					default:
						// Circle uses the smaller half-dimension and centers at (rad, rad), which
						// is the top-left square of a non-square control.
						rad = Math.Min(cw, ch);
						x = rad;
						y = rad;
						break;
				}
				this.center = new PointF(x, y);
				drawElipse(gr, this, rad);
				// adjust rad to accomodate border
				rad -= this.BorderWidth;

				// use angles in tangent triangle to compute outer pos of dial
				double tangA = Math.Atan((double)this.centerNudge / (double)rad);
				// Example: a nudge of 0 gives 0 degrees; a nudge equal to the radius gives 45
				// degrees, stretching a half sweep from 180 to 270 degrees.
				float dialAngle = (float)(tangA * DeviceGaugeRound.rad2deg);
				// x0 is the half-length of the border strip along the flat edge; y0 offsets the
				// strip so it stays centered on the dial.
				float x0 = (float)(Math.Cos(tangA) * rad) + half;
				float y0 = (float)(rad - x0);

				// Depth of the inner rectangle across the flat edge: the radius plus the part of
				// the dial pushed past the center, less the strip.
				float r2 = rad + centerNudge - half;
				float dia = rad * 2F;

				float sweepStart, sweepEnd;
				RectangleF br, ir; // border, inner
				float gradAngle;
				switch(style)
				{
					case Style.LeftHalf:
						sweepStart = 180F - dialAngle;
						sweepEnd = 360F + dialAngle;
						br = new RectangleF(Width - half, y - rad + y0, half, x0*2);
						ir = new RectangleF(x - rad, y - rad, r2, dia);
						gradAngle = 0F;
						break;
					case Style.RightHalf:
						sweepStart = 0F - dialAngle;
						sweepEnd = 180F + dialAngle;
						br = new RectangleF(0F, y - rad + y0, half, x0*2);
						ir = new RectangleF(half, y - rad, r2, dia);
						gradAngle = 180F;
						break;
					case Style.UpperHalf:
						sweepStart = 270F - dialAngle;
						sweepEnd = 450F + dialAngle;
						br = new RectangleF(x - rad+y0, Height - half, x0*2, half);
						ir = new RectangleF(x - rad, y - rad, dia, r2);
						gradAngle = 90F;
						break;
					case Style.LowerHalf:
						sweepStart = 90F - dialAngle;
						sweepEnd = 270F + dialAngle;
						br = new RectangleF(x - rad+y0, 0, x0*2, half);
						ir = new RectangleF(x - rad, half, dia, r2);
						gradAngle = 270F;
						break;
					case Style.Circle:
					default:
						sweepStart = 0F;

						// The axis origin picks which quadrant the full circle starts from; an
						// origin other than these four keeps 0.
						switch(this.primaryAxis.origin)
						{
							case PlotOrigin.TopLeft:
								sweepStart = 0F;
								break;
							case PlotOrigin.TopRight:
								sweepStart = 90F;
								break;
							case PlotOrigin.BottomLeft:
								sweepStart = 180F;
								break;
							case PlotOrigin.BottomRight:
								sweepStart = 270F;
								break;
						}
						sweepEnd = sweepStart + 360F;
						// For a circle the nudge angle shrinks the sweep at both ends instead of
						// extending it.
						sweepStart += dialAngle;
						sweepEnd -= dialAngle;
						br = new RectangleF(0, 0, 0, 0);
						ir = new RectangleF(x - rad, y - rad, dia, dia);
						gradAngle = 0F;
						break;
				}
				// arc as percentage: ( (diff) (percentage) ) + origin
				float diff = sweepEnd - sweepStart;
				// Example: a circle from 0 to 360 with 10% trims gives arcStart 36 and arcEnd 324;
				// LeftHalf with no nudge (180 to 360) gives 198 and 342.
				arcStart = sweepStart + (diff * (this.arcStartPrct/100F));
				arcEnd = sweepEnd - (diff * (this.arcEndPrct/100F));
				// Must follow the arcStart/arcEnd assignment, because the ticks read those fields.
				drawArcTicks(gr, this, rad);

				this.digitRect = new RectangleF(ir.X, ir.Y, ir.Width, ir.Height);
				// When digits are shown, the control Text is suppressed, since both would use the
				// same 0.25 height factor and overlap.
				drawNames(gr, this, ir, rad, !this.showDigits);

				if(br.Width > 0F)
				{
					// The small rectangle with Tile wrap repeats the inside-to-outside gradient
					// across the whole strip.
					LinearGradientBrush fill = new LinearGradientBrush(
						new RectangleF(0, 0, half, half), // dummy size
						this.BorderColorInside,
						this.BorderColorOutside,
						gradAngle);
					fill.WrapMode = WrapMode.Tile;
					gr.FillRectangle(fill, br);
					fill.Dispose();
				}
				// Paint clips the needle and digits to this inner rectangle.
				this.clipRect = new RectangleF(ir.Left, ir.Top, ir.Width, ir.Height);
				this.BackgroundImage = outer;

				// The hub diameter is a fifth of the inner radius, so the hub scales with the
				// control while the needle length stays fixed in pixels.
				needleImage = buildNeedle(needleColor,
											needleLength,
											rad / 5F,
											needleStroke, Color.Black);
				this.needleOffset = needleImage.Height / 2F;

				gr.Dispose();
				Invalidate();
			}
		}
		#endregion

		public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
		{
			Debug.Assert(ctx != null);
			// Only the right button acts; the local index is parsed from Name, and a Name without
			// trailing digits opens no dialog.
			if(e.Button == MouseButtons.Right)
			{
				int myIndex = _getMyIndex();
				if(myIndex >= 0)
				{
					Dialogs.DialogDialScale f = new Dialogs.DialogDialScale(this.Parent, this, ctx, myIndex);
					f.Show();
					// The dialog is shown first and then moved to the click point converted to
					// screen coordinates.
					f.Location = Parent.PointToScreen(e.Location);
				}
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Lazy rebuild covers the first paint and any paint after _resetGraphic.
			if(this.BackgroundImage == null)
				_buildGraphic();
			base.OnPaintBackground(pevent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(this.BackgroundImage == null)
				_buildGraphic();

			Paint(e.Graphics, 0, 0);
		}

		#region Static
		/// <summary>
		/// Builds a needle at an angle with a hole in center.
		/// </summary>
		private static Bitmap buildNeedle(Color nColor, int length, float centerDiameter, bool stroked, Color strokeColor)
		{
			// Hub radius half, with rad as the shaft length beyond the hub so the whole needle is
			// about length pixels.
			float half = centerDiameter/2F;
			float rad = (float)length - half;

			int height = (int)(half*2F) + 1;
			int width = length + (int)(half + 1F);
			// The extra 2 pixels leave a one-pixel margin around the path, which starts at (1,1).
			Bitmap bmp = new Bitmap(width + 2, height + 2);

			using(GraphicsPath gp = new GraphicsPath())
			{
				RectangleF wheel = new RectangleF(1F, 1F, centerDiameter, centerDiameter);
				PointF wCenter = new PointF(wheel.X + wheel.Width/2F, wheel.Y + wheel.Height/2F);
				gp.FillMode = FillMode.Winding;
				// The first arc is only used to find the hub point 15 degrees below the center
				// line (y grows downward); the path is then cleared.
				gp.AddArc(wheel, 0F, wdAngle);
				PointF start = gp.GetLastPoint();
				gp.Reset();
				gp.AddArc(wheel, wdAngle, 330F);
				PointF end = gp.GetLastPoint();
				// midY is halfway between the two hub gap points, which puts the needle tip on the
				// hub's center line.
				float midY = end.Y - ((end.Y-start.Y)/2F) - 0F; // keeps thickness
				// The shaft runs 90% of rad straight, then the last 10% tapers to the tip and
				// back, and closes at the lower gap point.
				gp.AddLine(end.X, end.Y, end.X + rad*0.9F, end.Y);
				end = gp.GetLastPoint();
				gp.AddLine(end.X, end.Y, end.X + rad*0.1F, midY);
				end = gp.GetLastPoint();
				gp.AddLine(end.X, end.Y, end.X - rad*0.1F, start.Y);
				end = gp.GetLastPoint();
				gp.AddLine(end.X, end.Y, start.X, start.Y);
				// Flattening turns the hub arc into line segments before filling and outlining.
				gp.Flatten();

				using(Graphics g = Graphics.FromImage(bmp))
				{
					Pen p = new Pen(strokeColor);
					SolidBrush fill = new SolidBrush(nColor);
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.FillPath(fill, gp);
					g.DrawPath(p, gp);
					if(stroked)
					{
						g.DrawLine(p, wCenter.X + (rad*0.15F), wCenter.Y,
								wCenter.X + length, wCenter.Y);
					}

					p.Dispose();
					fill.Dispose();
					g.Dispose();
				}

				gp.Dispose();
			}
			return bmp;
		}

		protected static void drawElipse(Graphics gr, DeviceGaugeRound ctrl, float radius)
		{
			RectangleF rect = new RectangleF(
				ctrl.center.X - radius,
				ctrl.center.Y - radius,
				radius * 2F,
				radius * 2F);

			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(rect);
			// For a path gradient, position 0 is the ellipse edge and 1 is the center, so the
			// surround colour holds for the outer 42.5% and then blends to the center colour.
			ColorBlend cb = new ColorBlend(3);
			cb.Colors = new Color[] { ctrl.colorSurround, ctrl.colorSurround, ctrl.colorCenter };
			cb.Positions = new float[] { 0F, 0.425F, 1F };

			PathGradientBrush fill = new PathGradientBrush(gp);
			fill.CenterColor = ctrl.colorCenter;
			fill.InterpolationColors = cb;
			gr.FillPath(fill, gp);

			DeviceControl.drawBorderRound(gr, rect, ctrl, ctrl.colorSurround);
		}

		protected static void drawArcTicks(Graphics gr, DeviceGaugeRound ctrl, float radius)
		{
			AxisLayout a = ctrl.primaryAxis;
			float x = ctrl.center.X;
			float y = ctrl.center.Y;
			// Tick inner ends: major and minor tick lengths come from the axis paddings, and the
			// labels sit tickTextOffset inside the rim.
			float major = radius - a.MajorPadding;
			float minor = radius - a.MinorPadding;
			float text = radius - a.tickTextOffset;
			Pen p = new Pen(a.tickColor);
			Brush b = new SolidBrush(a.tickColor);

			// radians per unit
			float degrees = Math.Abs(ctrl.arcEnd - ctrl.arcStart);
			// Example: a 288-degree arc with 5 major intervals gives 57.6 degrees (about 1.005
			// radians) per major step.
			float majorUnit = (float)(degrees / a.majorTickInterval * System.Math.PI / 180D);
			float minorUnit = majorUnit / a.minorTickInterval;
			// arc increments per radian
			float majorIncrement = (float)(a.max - a.min) / a.majorTickInterval;

			// pull back 90' because we start on left and progress to right
			float rad = (ctrl.arcStart-90F) / (float)(rad2deg);
			// Counter-clockwise labels start at the maximum and count down while the angle still
			// advances.
			float arcAt = (ctrl.dir == TickDirection.ClockWise) ? a.min : a.max;
			if(ctrl.dir == TickDirection.CounterClockWise)
				majorIncrement *= -1F;

			float sin, cos;
			// since arcs wrap around, if degrees < 360, we need to extend one more
			// or we end up being short one tick line.  On arcs >= 360, we don't
			// need it and will wind up with a double line.
			int mCount = (degrees<360F) ? a.majorTickInterval+1 : a.majorTickInterval;
			for(int i=0; i<mCount; i++)
			{
				Pen drawPen = p;
				Brush drawBrush = b;

				// The text path is used only for measuring bounds; the label itself is drawn with
				// DrawString.
				if(a.showText)
				{
					using(GraphicsPath gpath = new GraphicsPath())
					{
						string t = string.Format("{0:F0}", arcAt);
						gpath.AddString(t, a.tickFont.FontFamily, 0, a.tickFont.Size, new Point(0,0), StringFormat.GenericDefault);
						RectangleF fRect = adjustTextRectForAngle(gpath.GetBounds(), rad, t.Length);
						PointF pt = new PointF();
						pt.X = x + text * (float)System.Math.Cos(rad) - fRect.Width
								+ fRect.Left;
						pt.Y = y + text * (float)System.Math.Sin(rad) - fRect.Height
								- 0.5F*(fRect.Top);
						gr.DrawString(t, a.tickFont, drawBrush, pt);
					}
				}
				sin = (float)System.Math.Sin(rad);
				cos = (float)System.Math.Cos(rad);
				gr.DrawLine(drawPen,
					x + radius*cos, y + radius*sin,
					x + major*cos, y + major*sin);

				// steps across a minor tick mark in between major ticks
				if(i < a.majorTickInterval)
				{
					float mrad = rad;
					// Draws minorTickInterval-1 marks between majors; for example, 5 draws 4
					// marks. None are drawn after the last major tick.
					for(int j=0; j<a.minorTickInterval-1; j++)
					{
						mrad += minorUnit;
						sin = (float)System.Math.Sin(mrad);
						cos = (float)System.Math.Cos(mrad);
						gr.DrawLine(drawPen,
							x + radius*cos, y + radius*sin,
							x + minor*cos, y + minor*sin);
					}
				}

				rad += majorUnit;
				arcAt += majorIncrement;
			}
			p.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// If an axis name/values are textual though, as in the case of "on"/"off", align to 
		/// center since it can't be determined by the angle of the text box.
		/// </summary>
		public static RectangleF adjustTextRectForAngle(RectangleF r, float radians, int len)
		{
			// Only single-character labels are recentered, and only when pointing within 2 degrees
			// of straight down (90) or straight up (270).
			if(len < 2) // short text helper
			{
				int deg = (int)((180F/System.Math.PI)*radians)%360;
				bool bAdjust = false;
				if(deg>88 && deg<92)
					bAdjust = true;
				else if(deg>268 && deg<272)
					bAdjust = true;
				if(bAdjust)
					r.X -= r.Width / 2F;
			}
			return r;
		}

		protected static void drawNames(Graphics gr, DeviceGaugeRound ctrl, RectangleF inner, float radius,
			bool showName)
		{
			// The axis name uses factor 2.18 and the control text uses 0.25, which places the name
			// further from the dial center than the text.
			if(ctrl.AxisTextEnable && !string.IsNullOrEmpty(ctrl.AxisName))
				drawText(gr, ctrl.AxisName, ctrl.AxisFont, ctrl.AxisTickColor, ctrl.style, inner, 2.18F);
			if(showName && !string.IsNullOrEmpty(ctrl.Text))
				drawText(gr, ctrl.Text, ctrl.Font, ctrl.ForeColor, ctrl.style, inner, 0.25F);
		}

		protected static void drawText(Graphics gr, string text, Font f, Color c, Style style, RectangleF inner, float heightFactor)
		{
			// The left and right half styles draw vertical text to fit their tall, narrow inner
			// area.
			StringFormat sf = new StringFormat((style==Style.LeftHalf || style==Style.RightHalf) ? StringFormatFlags.DirectionVertical : StringFormatFlags.NoWrap);
			SizeF size = gr.MeasureString(text, f, (int)inner.Width, sf);
			SolidBrush b = new SolidBrush(c);
			float x, y;
			try
			{
				switch(style)
				{
					case Style.Circle:
						x = inner.Left + inner.Width/2F - size.Width / 2F;
						y = inner.Top + inner.Height/2F;
						// Example: for a 10-pixel text height, factor 0.25 puts the top 22.5
						// pixels above the center, and 2.18 puts it 41.8 pixels above.
						y -= heightFactor * size.Height;
						y -= size.Height*2F;
						break;
					case Style.UpperHalf:
						x = inner.Left + inner.Width/2F - size.Width / 2F;
						y = inner.Bottom - (heightFactor*size.Height + size.Height);
						break;
					case Style.LowerHalf:
						x = inner.Left + inner.Width/2F - size.Width / 2F;
						y = inner.Top + heightFactor*size.Height;
						break;
					case Style.RightHalf:
						x = inner.Left + heightFactor*size.Width;
						y = inner.Top + inner.Height/2F - size.Height / 2F;
						break;
					case Style.LeftHalf:
						x = inner.Right - (heightFactor*size.Width + size.Width);
						y = inner.Top + inner.Height/2F - size.Height / 2F;;
						break;
					default:
						x = inner.Left;
						y = inner.Top;
						break;
				}
				gr.DrawString(text, f, b, x, y, sf);
			}
			finally
			{
				if(b != null) b.Dispose();
			}
		}
		#endregion

		protected int _getMyIndex()
		{
			// this is like this because of the possiblity of the scaling
			// items having their children names altered to differentiate them
			int dot = Name.Length-1;
			while(dot >= 0 && char.IsDigit(Name[dot])) dot--;
			// Example: "gauge12" returns 12, and "gauge" returns -1. int.Parse throws on a digit
			// run beyond the int range.
			if(dot < Name.Length-1)
			{
				string s = Name.Substring(dot+1);
				return int.Parse(s);
			}
			return -1;
		}
		//
		// Inline types
		//
		#region Inline types
		public enum Style
		{
			Circle,
			/// <summary>
			/// Half styles are named for the side the arc bulges toward; the center lies on the
			/// opposite edge.
			/// </summary>
			LeftHalf,
			RightHalf,
			UpperHalf,
			LowerHalf
		}

		public enum TickDirection
		{
			ClockWise,
			CounterClockWise
		}
		#endregion
	}
	#endregion
}
