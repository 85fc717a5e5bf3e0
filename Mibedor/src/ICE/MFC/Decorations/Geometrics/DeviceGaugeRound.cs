using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.Decorations.Geometrics.Dialogs;

namespace Mibedor.ICE.MFC.Decorations.Geometrics {
  /// <summary>
  /// Round dial gauge drawn as a cached background bitmap (dial, ticks and names) plus a cached
  /// needle bitmap that Paint rotates over it for each reading.
  /// </summary>
  class DeviceGaugeRound : DeviceControlAxis {
    #region Public Enums and Members

    public enum Style { Circle, LeftHalf, RightHalf, UpperHalf, LowerHalf };
    public enum TickDirection { ClockWise, CounterClockWise }

    public Color TextColor { get { return this.ForeColor; } set { this.ForeColor = value; } }
    public int CenterOffset {
      get { return centerNudge; }
      set {
        centerNudge = value;
        _buildGraphic();
      }
    }
    public Style DrawingStyle {
      get { return style; }
      set {
        style = value;
        _buildGraphic();
      }
    }
    public Color ColorCenter {
      get { return colorCenter; }
      set {
        colorCenter = value;
        _buildGraphic();
      }
    }
    public Color ColorSurround {
      get { return colorSurround; }
      set {
        colorSurround = value;
        _buildGraphic();
      }
    }
    public Color NeedleColor {
      get { return needleColor; }
      set {
        needleColor = value;
        _buildGraphic();
      }
    }
    public int NeedleLength {
      get { return needleLength; }
      set {
        needleLength = value;
        _buildGraphic();
      }
    }
    public bool NeedleStroke {
      get { return needleStroke; }
      set {
        needleStroke = value;
        _buildGraphic();
      }
    }
    public TickDirection ArcDirection {
      get { return dir; }
      set {
        dir = value;
        _buildGraphic();
      }
    }
    public float ArcStart {
      get { return arcStartPrct; }
      set {
        arcStartPrct = value;
        _buildGraphic();
      }
    }
    public float ArcEnd {
      get { return arcEndPrct; }
      set {
        arcEndPrct = value;
        _buildGraphic();
      }
    }
    /// <summary>
    /// Setting Value only stores the reading; outside design mode nothing repaints until the next
    /// Paint call.
    /// </summary>
    public float Value {
      get { return reading; }
      set {
        reading = value;
        // draw the control for a value change only when we are in design mode
        // as drawing is handled through a DeviceView when not in design mode
        //
        if (DesignMode)
          Invalidate();
      }
    }
    public bool ShowDigits {
      get { return showDigits; }
      set {
        showDigits = value;
        _buildGraphic(); 
      }
    }

    #endregion

    #region Private Fields

    // control type members private 
    //
    TickDirection dir = TickDirection.ClockWise;
    /// <summary>
    /// ArcStart and ArcEnd are percentages of the style's raw arc that get trimmed off each end, so
    /// 10 and 10 keep the middle 80%.
    /// </summary>
    float arcStartPrct = 10.0f, arcEndPrct = 10.0f;
    /// <summary>
    /// These hold degrees and are overwritten by _buildGraphic; the initial values only matter if
    /// Paint runs before a build.
    /// </summary>
    float arcStart = -225, arcEnd = 45;

    // appearance members private 
    //
    private Style style = Style.Circle;
    private Color colorCenter = Color.CadetBlue;
    private Color colorSurround = Color.Navy;
    private Color needleColor = Color.Cyan;
    private int needleLength = 50;
    private Bitmap needleImage;
    private bool needleStroke, showDigits = true;
    private float needleOffset;
    private int centerNudge;
    private PointF center;
    private RectangleF clipRect;
    private float reading;
    private RectangleF digitRect;
    /// <summary>
    /// Stays -1 until Initialize supplies an ordinal; while it is -1, RefreshOutput ignores device
    /// results.
    /// </summary>
    private int myIndex = -1;

    #endregion

    #region Constructors

    public DeviceGaugeRound() { }
    public DeviceGaugeRound(System.ComponentModel.IContainer container) {
      container.Add(this);
    }
    #endregion

    #region Overrides

    /// <summary>
    /// This optional method is called by the Design environment so that a 
    /// gauge can initialize itself using data a device's data properties.
    /// </summary>
    /// <param name="iObj">Reference to the parent IDeviceObject</param>
    /// 
    public override bool Initialize(Mibedor.Devices.IDeviceObject iObj) {
      // A null device object skips scaling and leaves didChange at whatever it already was.
      if (iObj != null) {
        myIndex = iObj.Ordinal;
        int analogIndex = _getMyIndex();
        DrawingTools.DialScale gs = DrawingTools.GetDialScaling(iObj.App.Context, analogIndex);
        // A negative scale index means no stored dial scaling exists, so the current axis range is
        // kept.
        if (gs.Index >= 0) {
          AxisMinimum = gs.Min;
          AxisMaximum = gs.Max;
        }
        FormatAxis();
        didChange = true;
      }
      base.Initialize(iObj);
      return didChange;
    }

    /// <summary>
    /// This method will be called during polling or during analyze to provide the control with
    /// up to date input/output values from the Core's eProcess and/or eTelemetry structures.
    /// </summary>
    /// <param name="res">Snapshot of the Core's current read and write memory.</param>
    ///
    public override void RefreshOutput(Mibedor.Devices.ICoreResults res) {
      // Out-of-range or unset indices leave the previous reading in place instead of throwing.
      if ((myIndex >= 0) && (myIndex < res.AIs.Length))
        reading = res.AIs[myIndex].OutputValue;
    }
    /// <summary>
    /// This overloaded method provides the option to update an instance of DeviceGaugeRound
    /// using a float argument. 
    /// </summary>
    /// <param name="res">An updated value.</param>
    ///
    public void RefreshOutput(float res) {
      reading = res;
    }
    /// <summary>
    /// This function paints a cached bitmap onto the client device context.
    /// </summary>
    /// <param name="gr">Graphics object used to paint on the client device.</param>
    /// <param name="left">Decoration's x-offset from the device's client area.</param>
    /// <param name="top">Decoration's y-offset from the device's client area.</param>
    /// 
    public override void Paint(Graphics gr, int left, int top) {
      // No needle exists until a build has succeeded, so nothing is painted before that, not even
      // the digits.
      if (needleImage != null) {
        // The clipped 0..1 axis fraction becomes degrees along the trimmed arc; for example, 0.5
        // over a 216 degree sweep gives 108.
        float axisScale = primaryAxis.ToScaleClipped(reading);
        axisScale *= arcEnd - arcStart;

        // although the needle is drawn outside of our gauge arc, we still want to clip the needle
        // using the "digit" rectangle since the needle drawing will be erased when new needle is drawn
        //
        RectangleF r = new RectangleF(left + clipRect.Left, top + clipRect.Top, clipRect.Width, clipRect.Height);
        // Clipping to the tick area keeps the needle and digits from spilling over the bordered
        // background.
        gr.SetClip(r);

        gr.TranslateTransform(left + center.X, top + center.Y);
        // The needle bitmap points along +X, which is 90 degrees less than the arc's angle
        // convention, hence the -90; counter-clockwise dials measure back from arcEnd.
        if (dir == TickDirection.ClockWise)
          gr.RotateTransform(arcStart - 90.0f + axisScale);
        else
          gr.RotateTransform(arcEnd - 90.0f - axisScale);

        // The needle bitmap's pivot sits half its height in from its left and top edges, so this
        // offset places the pivot on the dial centre.
        gr.DrawImage(needleImage, -needleOffset, -needleOffset);
        // Reset before the digits so the text is not drawn rotated.
        gr.ResetTransform();
        if (showDigits) {
          digitRect.X = (float)left;
          // The digit rectangle keeps its size from the build; only its position follows the
          // decoration's offset, pushed 14 pixels down.
          digitRect.Y = (float)(top + 14f );
          drawText(gr, string.Format("{0:F1}", reading), this.Font, this.ForeColor, style, digitRect, 0.25f);
        }
        gr.ResetClip();
      }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Picks a major tick count from the span only when the span is over 200; for example, a span
    /// of 300 gives 6 ticks and a span of 1000 gives 10. Smaller spans keep the current count.
    /// </summary>
    public void FormatAxis() {
      // does the current scale cover more than a factor of (+-)100%
      float delta = Math.Abs(AxisMaximum - AxisMinimum);
      float stepSize = delta / 100.0f;
      if (stepSize > 2.0f) {
        if (stepSize >= 5.0f)
          AxisMajorTicks = (int)(stepSize);
        else
          AxisMajorTicks = (int)(stepSize * 2);
      }
    }
    #endregion

    #region Protected Methods

    protected override void _resetGraphic() {
      if (this.BackgroundImage != null)
        this.BackgroundImage.Dispose();
      this.BackgroundImage = null;

      if (needleImage != null)
        needleImage.Dispose();
      needleImage = null;
    }

    /// <summary>
    /// Rebuilds both cached bitmaps from scratch; every appearance setter calls this, so each
    /// property change costs a full redraw.
    /// </summary>
    protected override void _buildGraphic() {
      _resetGraphic();
      Rectangle inner;
      // A null Graphics (no layer available) leaves both images null, so Paint draws nothing and
      // OnPaint will try again.
      Graphics gr = DeviceControl.getInitialLayer(this, out inner);
      if (gr != null) {
        Bitmap bm = this.BackgroundImage as Bitmap;

        float borderBy2 = BorderWidth * 0.45f;
        float radius;
        gr.SmoothingMode = SmoothingMode.HighQuality;

        // find control geometry based on draw-style
        //
        float cx = bm.Width / 2.0f;
        float cy = bm.Height / 2.0f;
        float cdx, cdy, outerRadius;
        switch (style) {
          case Style.LeftHalf:
          // Half styles use the short side as the radius, with the centre on the flat edge and
          // centerNudge pulling it inward.
          outerRadius = cy;
          cdx = bm.Width - centerNudge;
          cdy = outerRadius;
          break;
          case Style.RightHalf:
          outerRadius = cy;
          cdx = centerNudge;
          cdy = outerRadius;
          break;
          case Style.UpperHalf:
          outerRadius = cx;
          cdx = outerRadius;
          cdy = bm.Height - centerNudge;
          break;
          case Style.LowerHalf:
          outerRadius = cx;
          cdx = outerRadius;
          cdy = centerNudge;
          break;
          default: // Circle style
          radius = Math.Min(cx, cy);
          cdx = radius;
          cdy = radius;
          outerRadius = radius;
          break;
        }
        center = new PointF(cdx, cdy);
        // outer elispe defines background
        //
        drawElipse(gr, this, outerRadius);

        // compute clip rect of active tick arc
        //
        radius = outerRadius - BorderWidth;
        // centerNudge moves the centre inside the circle, so the arc ends lose alpha degrees where
        // the chord meets the border; for example, a nudge of 10 at radius 100 gives about 5.7
        // degrees.
        double alpha = Math.Atan((double)centerNudge / radius);
        float alphaAsAngle = (float)(alpha * rad2deg);
        float lenOpposite = (float)(Math.Cos(alpha) * radius) + borderBy2;
        float offset = (float)(radius - lenOpposite);
        float tickRadius = radius + centerNudge - borderBy2;
        float diam = radius * 2.0f;

        // a) build rect for tick painting, b) build rect for digit painting
        // c) determine arcs to map to tick intervals
        //
        RectangleF bounds, drawingTickArea;
        float angleToDigitArea;
        switch (style) {
          case Style.LeftHalf:
          arcStart = 180.0f - alphaAsAngle;
          arcEnd = 360.0f + alphaAsAngle;
          bounds = new RectangleF(this.Width - borderBy2, cdy - radius + offset, borderBy2, lenOpposite * 2.0f);
          drawingTickArea = new RectangleF(cdx - radius, cdy - radius, tickRadius, diam);
          angleToDigitArea = 0.0f;
          break;
          case Style.RightHalf:
          arcStart = 0.0f - alphaAsAngle;
          arcEnd = 180.0f + alphaAsAngle;
          bounds = new RectangleF(0, cdy - radius + offset, borderBy2, lenOpposite * 2.0f);
          drawingTickArea = new RectangleF(borderBy2, cdy - radius, tickRadius, diam);
          angleToDigitArea = 180.0f;
          break;
          case Style.UpperHalf:
          arcStart = 270.0f - alphaAsAngle;
          arcEnd = 450.0f + alphaAsAngle;
          bounds = new RectangleF(cdx - radius + offset, this.Height - borderBy2, lenOpposite * 2.0f, borderBy2);
          drawingTickArea = new RectangleF(cdx - radius, cdy - radius, diam, tickRadius);
          angleToDigitArea = 90.0f;
          break;
          case Style.LowerHalf:
          arcStart = 90.0f - alphaAsAngle;
          arcEnd = 270.0f + alphaAsAngle;
          bounds = new RectangleF(cdx - radius + offset, 0, lenOpposite * 2.0f, borderBy2);
          drawingTickArea = new RectangleF(cdx - radius, borderBy2, diam, tickRadius);
          angleToDigitArea = 270.0f;
          break;
          default:
          // Circle style rotates its start by a quarter turn for each plot origin, then shrinks
          // both ends by the nudge angle.
          arcStart = 0.0f;
          // full circle based on origin
          //
          switch (primaryAxis.origin) {
            case PlotOrigin.TopLeft: arcStart = 0.0f; break;
            case PlotOrigin.TopRight: arcStart = 90.0f; break;
            case PlotOrigin.BottomLeft: arcStart = 180.0f; break;
            case PlotOrigin.BottomRight: arcStart = 270.0f; break;
          }
          arcEnd = arcStart + 360.0f;
          arcStart += alphaAsAngle;
          arcEnd -= alphaAsAngle;
          // A zero-width bounds rectangle skips the edge fill further down.
          bounds = new RectangleF(0, 0, 0, 0);
          drawingTickArea = new RectangleF(cdx - radius, cdy - radius, diam, diam);
          angleToDigitArea = 0.0f;
          break;
        }
        float tickArc = arcEnd - arcStart;
        // we reassign arcStart & arcEnd to physical tick interval
        //
        arcStart = (arcStart + tickArc * (arcStartPrct / 100.0f));
        arcEnd = (arcEnd - tickArc * (arcEndPrct / 100.0f));

        // draw primary axis as arcTicks
        //
        drawArcTicks(gr, this, radius);

        // paint area for names and digit text
        //
        digitRect = new RectangleF(drawingTickArea.X, drawingTickArea.Y, drawingTickArea.Width, drawingTickArea.Height);
        drawNames(gr, this, drawingTickArea, radius, !showDigits);

        // is there an area to fill sunlit background?
        //
        if (bounds.Width > 0) {
          LinearGradientBrush lgb = new LinearGradientBrush(new RectangleF(0, 0, borderBy2, borderBy2),
            this.BorderColorInside, this.BorderColorOutside, angleToDigitArea);
          lgb.WrapMode = WrapMode.Tile;
          gr.FillRectangle(lgb, bounds);
          lgb.Dispose();
        }
        clipRect = new RectangleF(drawingTickArea.Left, drawingTickArea.Top, drawingTickArea.Width, drawingTickArea.Height);

        // re-add the BackgroundImage that we cleared prior to computing our contents' layout
        // its needed to properly compute the centerNudge attribute
        //
        this.BackgroundImage = bm;

        // build our needle, its position will be offset according to its diameter
        // which is dependent on our radius
        //
        needleImage = buildNeedle(needleColor, needleLength, radius / 5.0f, needleStroke, Color.Black);
        needleOffset = (float)needleImage.Height / 2.0f;

        gr.Dispose();
        Invalidate();
      }
    }

    /// <summary>
    /// We provide support for an externalized dialog editor to revise the DeviceGaugeRound's axis setting.
    /// The setting are stored in a Setting a table managed by the MFC Framework traditionally called
    /// the "Instrumentation" table.
    /// </summary>
    /// <param name="e">Mouse event arguments.</param>
    /// <param name="isPolling">True if the device's parent is currently polling.</param>
    /// <param name="ctx">Current context of the device design.</param>
    public override void DoMouseDown(MouseEventArgs e, bool isPolling, Devices.DeviceContext ctx) {
      if (e.Button == MouseButtons.Right) {
        int analogIndex = _getMyIndex();
        if (analogIndex >= 0) {
          DialogDialScale dialog = new DialogDialScale(this.Parent, this, ctx, analogIndex);
          dialog.Show();

          dialog.Location = Parent.PointToScreen(e.Location);
        }
      }
    }

    protected override void OnPaintBackground(PaintEventArgs pevent) {
      if (this.BackgroundImage == null)
        _buildGraphic();
      base.OnPaintBackground(pevent);
    }

    protected override void OnPaint(PaintEventArgs e) {
      // Builds lazily, because getInitialLayer may have had no size at construction time.
      if (this.BackgroundImage == null)
        _buildGraphic();
      Paint(e.Graphics, 0, 0);
    }
    #endregion

    #region Shared Methods
    protected const double rad2deg = 57.29577951308232;
    protected const double deg2rad = 0.017453292519943295;

    /// <summary>Creates a Bitmap graphic of a needle pointing to arc 0 on a Unit Circle. The needle can be of
    /// different designs depending on the parameters. By default, the needle has an arrow at its end and its
    /// center is determined by the starting tail of the needle. See the parameters to understand how this 
    /// configuration changes with the arguments.</summary>
    /// <param name="nColor">Fill color of needle outlined by an optional stroke.</param>
    /// <param name="length">Length of needle.</param>
    /// <param name="centerDiameter">Center of needle is based on a Diameter if you need to use the center to connect to a device.</param>
    /// <param name="stroked">If true, a line is drawn from the needle's center (fulcrum) to its arrow end.</param>
    /// <param name="strokeColor">Color of needle's optional stroke.</param>
    protected const float wdAngle = 15.0f;
    /// <summary>
    /// The path is an open circle from wdAngle to wdAngle+330, then a shaft, an arrow tip at the
    /// chord midpoint, and a return to the arc's start. The bitmap has a one-pixel margin.
    /// </summary>
    protected static Bitmap buildNeedle(Color nColor, int length, float centerDiameter, bool stroked, Color strokeColor) {
      float radius = centerDiameter / 2.0f;
      float needleLength = (float)(length - radius);
      int height = (int)(radius * 2.0f) + 1 ;
      int width = length + (int)(radius) + 1;

      // allocate graphic to hold needle image. We add a margin of one pixel around image
      //
      Bitmap bm = new Bitmap(width + 2, height + 2);

      // create graphics path for needle
      //
      using (GraphicsPath g = new GraphicsPath()) {
        RectangleF r = new RectangleF(1.0f, 1.0f, centerDiameter, centerDiameter);
        //  center pivot of needle is based on r
        //
        PointF pivot = new PointF(r.X + r.Width / 2.0f, r.Y + r.Height / 2.0f);

        // create the needle design 
        g.FillMode = FillMode.Winding;
        g.AddArc(r, 0.0f, wdAngle);
        PointF p = g.GetLastPoint();
        g.Reset();
        // 330 degrees leaves a 15 degree gap next to the first 15 degree arc, and the shaft starts
        // from that gap.
        g.AddArc(r, wdAngle, 330.0f);

        PointF q = g.GetLastPoint();
        // Midline between the two gap endpoints; the arrow tip is aimed here so the needle stays
        // symmetric.
        float tm = q.Y - (q.Y - p.Y) / 2.0f + 0.0f;

        g.AddLine(q.X, q.Y, q.X + needleLength * 0.9f, q.Y);
        q = g.GetLastPoint();
        g.AddLine(q.X, q.Y, q.X + needleLength * 0.1f, tm);
        q = g.GetLastPoint();
        g.AddLine(q.X, q.Y, q.X - needleLength * 0.1f, p.Y);
        q = g.GetLastPoint();
        g.AddLine(q.X, q.Y, p.X, p.Y);
        g.Flatten();

        // draw our completed path onto the bitmap
        //
        using (Graphics gr = Graphics.FromImage(bm)) {
          Pen pn = new Pen(strokeColor);
          SolidBrush sb = new SolidBrush(nColor);

          gr.SmoothingMode = SmoothingMode.HighQuality;
          gr.FillPath(sb, g);
          gr.DrawPath(pn, g);
          if (stroked) {
            gr.DrawLine(pn, pivot.X + needleLength * 0.15f, pivot.Y, pivot.X + length, pivot.Y);
          }

          pn.Dispose();
          sb.Dispose();
          gr.Dispose();
        }
        g.Dispose();
      }
      return bm;
    }
    /// <summary>Draws an elipse with colored surround onto a graphics device.
    /// </summary>
    /// <param name="gr">Device's graphics object.</param>
    /// <param name="ctrl">The DeviceGaugeRound member object.</param>
    /// <param name="radius">Outer elipse radius.</param>
    protected static void drawElipse(Graphics gr, DeviceGaugeRound ctrl, float radius) {
      RectangleF r = new RectangleF(ctrl.center.X - radius, ctrl.center.Y - radius, radius * 2.0f, radius * 2.0f);
      GraphicsPath gp = new GraphicsPath();
      gp.AddEllipse(r);

      ColorBlend cb = new ColorBlend(3);
      cb.Colors = new Color[3] { ctrl.colorSurround, ctrl.colorSurround, ctrl.colorCenter };
      cb.Positions = new float[3] { 0.0f, 0.425f, 1.0f };

      PathGradientBrush pgb = new PathGradientBrush(gp);
      pgb.CenterColor = ctrl.colorCenter;
      pgb.InterpolationColors = cb;

      gr.FillPath(pgb, gp);

      // draw border according to DeviceControl settings
      //
      DeviceControl.drawBorderRound(gr, r, ctrl, ctrl.colorSurround);
    }
    /// <summary>Draws the tick marks.
    /// </summary>
    /// <param name="gr">Device graphics object.</param>
    /// <param name="ctrl">The DeviceGaugeRound member object.</param>
    /// <param name="radius">Radius of the outer elipse.</param>
    protected static void drawArcTicks(Graphics gr, DeviceGaugeRound ctrl, float radius) {
      DeviceControlAxis.AxisLayout dax = ctrl.primaryAxis;
      float cx = ctrl.center.X, cy = ctrl.center.Y;
      float majorRadius = radius - dax.MajorPadding;
      float minorRadius = radius - dax.MinorPadding;
      float tickOffset = radius - dax.tickTextOffset;

      Pen pn = new Pen(dax.tickColor);
      Brush brush = new SolidBrush(dax.tickColor);

      // The sweep is in degrees; each major interval spans sweep/majorTickInterval, and the minor
      // interval splits that again.
      float sweep = Math.Abs(ctrl.arcEnd - ctrl.arcStart);
      // we convert degrees to radians intervals
      //
      float majorRadians = ((sweep) / (float)dax.majorTickInterval) * (float)deg2rad;
      float minorRadians = majorRadians / dax.minorTickInterval;

      float stride = (dax.max - dax.min) / dax.majorTickInterval;
      float curr = (ctrl.dir == TickDirection.ClockWise) ? dax.min : dax.max;

      // our tick starting point 
      //
      float rads = (ctrl.arcStart - 90.0f) * (float)deg2rad;
      if (ctrl.dir == TickDirection.CounterClockWise)
        stride *= -1.0f;
      float sine, cosine;

      // we plot each tick from 0 to majorTicksInterval
      // 
      int j = (sweep < 360.0f) ? dax.majorTickInterval + 1 : dax.majorTickInterval;
      for (int i = 0; i < j; i++) {
        Pen tnPen = pn;
        Brush tnBrush = brush;

        // if showing  the ticks/value of tick
        //
        if (dax.showText) {
          using (GraphicsPath gp = new GraphicsPath()) {
            // The labels are rounded to whole numbers, so fine scales can show repeated values.
            string txt = string.Format("{0:F0}", curr);
            gp.AddString(txt, dax.tickFont.FontFamily, 0, dax.tickFont.Size, new Point(0, 0), StringFormat.GenericDefault);
            RectangleF r = adjustTextRectForAngle(gp.GetBounds(), rads, txt.Length);
            // we add an adjustment after starting position so correct text angle advances too!
            //
            PointF pt = new PointF(cx + tickOffset * (float)Math.Cos(rads) - r.Width + r.Left,
              cy + tickOffset * (float)Math.Sin(rads) - r.Height - 0.5f * r.Top);
            gr.DrawString(txt, dax.tickFont, tnBrush, pt);
          }
        }

        // find angle in radians; draw actual tick mark
        //
        sine = (float)Math.Sin(rads);
        cosine = (float)Math.Cos(rads);
        gr.DrawLine(tnPen,
            cx + radius * cosine, cy + radius * sine,
            cx + majorRadius * cosine, cy + majorRadius * sine);

        // draw minor ticks per interval except for the last 
        //
          if (i < dax.majorTickInterval) {
            float minorRads = rads;
            for (int k = 0; k < dax.minorTickInterval - 1; k++) {
              minorRads += minorRadians;

              sine = (float)Math.Sin(minorRads);
              cosine = (float)Math.Cos(minorRads);
              gr.DrawLine(tnPen,
                  cx + radius * cosine, cy + radius * sine,
                  cx + minorRadius * cosine, cy + minorRadius * sine);
            }
          }

        // next tick start marign in Degrees and current value 
        //
        rads += majorRadians;
        curr += stride;
      }
      pn.Dispose();
      brush.Dispose();
    }


    /// <summary>DrawString on a Rotated Canvas will wreck havoc on the position we computed earlier. This function
    /// simply backs off the text "slice" (the X value in the recangle) when the rotation of the canvas is 90 degrees
    /// either going clockwise in in the opposite direction.
    /// </summary>
    /// <param name="r">Original layout rectangle.</param>
    /// <param name="radians">Angle of normalized rotated axis.</param>
    /// <param name="len">Length of the digit when text is expressed as a string.</param>
    /// <returns>Adjusted RectangleF.</returns>
    public static RectangleF adjustTextRectForAngle(RectangleF r, float radians, int len) {
      if (len < 2) {
        // The rotation is rounded down to whole degrees before the 90 and 270 checks; negative
        // angles stay negative and never match.
        int normalized = (int)(radians * (float)DeviceGaugeRound.rad2deg) % 360;
        bool computeDigit = false;
        if (normalized > 88 && normalized < 92)
          computeDigit = true;
        else if (normalized > 268 && normalized < 272)
          computeDigit = true;
        if (computeDigit) {
          r.X -= r.Width / 2.0f;
        }
      }
      return r;
    }

    protected static void drawNames(Graphics gr, DeviceGaugeRound ctrl, RectangleF inner, float radius, bool showName) {
      if (ctrl.AxisTextEnable && !string.IsNullOrEmpty(ctrl.AxisName))
        drawText(gr, ctrl.AxisName, ctrl.AxisFont, ctrl.AxisTickColor, ctrl.style, inner, 2.18f);
      if (showName && !string.IsNullOrEmpty(ctrl.Text))
        drawText(gr, ctrl.Text, ctrl.Font, ctrl.ForeColor, ctrl.style, inner, 0.25f);
    }

    protected static void drawText(Graphics gr, string text, Font f, Color c, Style style, RectangleF inner, float heightFactor) {
      // note: SizeF class is a struct
      //
      float tx, ty;
      StringFormat sf = new StringFormat(style == Style.LeftHalf || style == Style.RightHalf ? StringFormatFlags.DirectionVertical : StringFormatFlags.NoWrap);
      // The measure width is the rectangle width even in vertical mode, where it limits the text
      // height instead.
      SizeF size = gr.MeasureString(text, f, (int)inner.Width, sf);

      SolidBrush sb = new SolidBrush(c);
      try {
        switch (style) {
          case Style.Circle:
          tx = inner.Left + inner.Width / 2.0f - size.Width / 2.0f;
          ty = inner.Top + inner.Height / 2.0f;
          ty -= (heightFactor * size.Height);
          // Circle text is lifted two text heights above the centre, in addition to heightFactor,
          // so it clears the needle pivot.
          ty -= size.Height * 2;
          break;
          case Style.UpperHalf:
          tx = inner.Left + inner.Width / 2.0f - size.Width / 2.0f;
          ty = inner.Bottom - (heightFactor * size.Height + size.Height);
          break;
          case Style.LowerHalf:
          tx = inner.Left + inner.Width / 2.0f - size.Width / 2.0f;
          ty = inner.Top + heightFactor * size.Height;
          break;
          case Style.RightHalf:
          tx = inner.Left + (heightFactor * size.Width);
          ty = inner.Top + inner.Height / 2.0f - size.Height / 2.0f;
          break;
          case Style.LeftHalf:
          tx = inner.Right - (heightFactor * size.Width + size.Width);
          ty = inner.Top + inner.Height / 2.0f - size.Height / 2.0f;
          break;
          default:
          tx = inner.Left;
          ty = inner.Top;
          break;

        }
        gr.DrawString(text, f, sb, tx, ty, sf);

        sb.Dispose();
      }
      finally {
        if (sb != null)
          sb.Dispose();
      }
    }

    /// <summary>
    /// The trailing digits of the control's Name serve as the analog index; for example, "gauge12"
    /// gives 12, and a name without trailing digits gives -1.
    /// </summary>
    protected int _getMyIndex() {
      int i = Name.Length - 1;
      while (i >= 0 && Char.IsDigit(Name[i]))
          i--;

      if (i < Name.Length - 1) {
        string indexString = Name.Substring(i + 1);
        // Digits beyond int's range make this throw OverflowException.
        return int.Parse(indexString);
      }
      else
        return -1;
    }
    #endregion
  }
}
