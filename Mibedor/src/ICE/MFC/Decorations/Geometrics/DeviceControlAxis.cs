/*
 * Lays out and draws a linear scale beside a plot rectangle, with its settings held in an
 * AxisLayout instance. getRenderOption turns the layout's direction and origin into one of four
 * sides, and every drawing helper switches on that side. A caller can shrink the plot area with
 * adjustRectangle, which sizes labels through getMaxStringSize, and reserve space for the title
 * with drawLinearAxisTitle. drawLinearTicks then draws the axis line, major and minor ticks and
 * value labels, placing each tick through renderTick. The public properties edit primaryAxis and
 * then call _buildGraphicTest, while AxisLayout also maps values to a fraction of its range, with
 * optional clipping and inverted scales.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Mibedor.Devices;
using System.ComponentModel;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Holds one axis layout, primaryAxis, that the designer-visible properties below read and
    /// write; the static helpers take their AxisLayout as an argument, so they can draw any axis,
    /// not only this one.
    /// </summary>
    class DeviceControlAxis : DeviceControl
    {
        #region debug

        /// <summary>
        /// Each property in this region reads or writes one setting (this one the axisEnabled flag,
        /// the rest fields of primaryAxis), and every setter calls _buildGraphicTest once the new
        /// value is stored.
        /// </summary>
        public bool AxisEnabled { get { return axisEnabled; } set { axisEnabled = value; _buildGraphicTest(); } }
        [Category("Scaling Axis")]
        [DisplayName("Axis Name")]
        [Description("Name assigned to the axis")]
        public string AxisName { get { return primaryAxis.name; } set { primaryAxis.name = value; _buildGraphicTest(); } }
        [Category("Scaling Axis")]
        [DisplayName("Axis Font")]
        [Description("Font used to display text on the axis")]
        public Font AxisFont { get { return primaryAxis.tickFont; } set { primaryAxis.tickFont = value; _buildGraphicTest(); } }
        [Category("Scaling Axis")]
        [DisplayName("Axis Text Enable")]
        [Description("Determines if text is displayed on the axis")]
        public bool AxisTextEnable { get { return primaryAxis.showText; } set { primaryAxis.showText = value; _buildGraphicTest(); } }
        /// <summary>
        /// tickTextOffset is the last term of AxisLayout.Padding, so raising it pushes labels
        /// further out and makes adjustRectangle leave the plot less room.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Text Offset")]
        [Description("Number of pixels between the end of the major tick line and start of the text")]
        public int AxisTickTextOffset { get { return primaryAxis.tickTextOffset; } set { primaryAxis.tickTextOffset = value; _buildGraphicTest(); } }
        [Category("Scaling Axis")]
        [DisplayName("Axis Color")]
        [Description("Color used to draw text and the ticks on the axis")]
        public Color AxisTickColor { get { return primaryAxis.tickColor; } set { primaryAxis.tickColor = value; _buildGraphicTest(); } }
        /// <summary>
        /// Goes through SetMax rather than a plain field store so that range and invertedScale are
        /// recomputed; a maximum below the minimum gives an inverted scale.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Value Maximum")]
        [Description("Maximum value that can be displayed on the axis")]
        public float AxisMaximum { get { return primaryAxis.max; } set { primaryAxis.SetMax(value); _buildGraphicTest(); } }
        /// <summary>
        /// Uses SetMin for the same reason as AxisMaximum: range and invertedScale follow the new
        /// minimum.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Value Minimum")]
        [Description("Minimum value that can be displayed on the axis")]
        public float AxisMinimum { get { return primaryAxis.min; } set { primaryAxis.SetMin(value); _buildGraphicTest(); } }
        /// <summary>
        /// The origin picks the side the axis is drawn on (see getRenderOption) and, in
        /// drawLinearTicks, the end of the axis where the minimum value sits.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Value Origin")]
        [Description("Determines where the axis minimum value is placed")]
        public PlotOrigin AxisOrigin { get { return primaryAxis.origin; } set { primaryAxis.origin = value; _buildGraphicTest(); } }
        /// <summary>
        /// Must not be zero: getMaxStringSize takes an integer modulus by it whenever text is shown
        /// and the range is not empty. drawLinearTicks draws interval + 1 major ticks, so 10 gives
        /// 11 labelled marks.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Interval (Major)")]
        [Description("The number of major intervals that will appear on the axis")]
        public int AxisMajorTicks { get { return primaryAxis.majorTickInterval; } set { primaryAxis.majorTickInterval = value; _buildGraphicTest(); } }
        /// <summary>
        /// drawLinearTicks draws minorTickInterval - 1 minor ticks in each major gap, so the
        /// default 1 draws none and 5 draws 4.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Interval (Minor)")]
        [Description("The number of minor intervals that will appear between each major interval on the axis")]
        public int AxisMinorTicks { get { return primaryAxis.minorTickInterval; } set { primaryAxis.minorTickInterval = value; _buildGraphicTest(); } }
        /// <summary>
        /// tickLineOffset is the gap between the rectangle edge and the inner end of every tick,
        /// and it is also the first term of Padding, MajorPadding and MinorPadding.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Tick Offset")]
        [Description("Number of pixels between the axis line and start of perpendicular lines")]
        public int AxisTickOffset { get { return primaryAxis.tickLineOffset; } set { primaryAxis.tickLineOffset = value; _buildGraphicTest(); } }
        /// <summary>
        /// majorTickLength sets where major ticks end (MajorPadding) and is part of Padding, the
        /// distance out to the labels.
        /// </summary>
        [Category("Scaling Axis")]
        [DisplayName("Axis Tick Size (Major)")]
        [Description("The number of pixels that will be drawn perpendicular to the axis for a major tick")]
        public int AxisMajorTickLength { get { return primaryAxis.majorTickLength; } set { primaryAxis.majorTickLength = value; _buildGraphicTest(); } }
        [Category("Scaling Axis")]
        [DisplayName("Axis Tick Size (Minor)")]
        [Description("The number of pixels that will be drawn perpendicular to the axis for a minor tick")]
        public int AxisMinorTickLength { get { return primaryAxis.minorTickLength; } set { primaryAxis.minorTickLength = value; _buildGraphicTest(); } }

        #endregion

        /// <summary>
        /// Default-constructed layout: horizontal, top-left origin, 0 to 100 with 10 major
        /// intervals.
        /// </summary>
        internal AxisLayout primaryAxis = new AxisLayout();
        bool axisEnabled = true;

        public DeviceControlAxis()
        {
        }

        public DeviceControlAxis(IVariableAttribute pIVar)
            : base(pIVar)
        {
        }

        /// <summary>
        /// A vertical axis goes on the right only for a right-hand origin, and a horizontal axis
        /// goes on the bottom only for a bottom origin. For example, Horizontal with BottomRight
        /// gives BottomOfHorizontal, and Vertical with BottomLeft gives LeftOfVertical.
        /// </summary>
        internal static RenderOption getRenderOption(AxisLayout axis)
        {
            switch (axis.render)
            {
                case RenderMethod.Vertical:
                    return (axis.origin == PlotOrigin.BottomRight || axis.origin == PlotOrigin.TopRight)
                        ? RenderOption.RightOfVertical : RenderOption.LeftOfVertical;
                case RenderMethod.Horizontal:
                    return (axis.origin == PlotOrigin.BottomLeft || axis.origin == PlotOrigin.BottomRight)
                        ? RenderOption.BottomOfHorizontal : RenderOption.TopOfHorizontal;
            }
            // Reached only for a render value outside the two enum members; None makes every
            // switch on the option below do nothing.
            return RenderOption.None;
        }

#region adjust rectangle methods

        /// <summary>
        /// Adjusts the rectangle used to draw the graphic area based on the layout.
        /// </summary>
        /// <param name="gr">Graphics object used for drawing.</param>
        /// <param name="axis">Axis instance being drawn.</param>
        /// <param name="plotBorder">Initial rectangle.</param>
        /// <returns>Rectangle used for displaying the graphic area.</returns>
        internal static Rectangle adjustRectangle(Graphics gr, AxisLayout axis, Rectangle plotBorder) {
            // sz is already twice the widest and tallest label, so each case reserves Padding plus
            // a label on the labelled side and half a label at each end of the axis.
            Size sz = DeviceControlAxis.getMaxStringSize(gr, axis);
            switch (getRenderOption(axis)) {
                case RenderOption.LeftOfVertical: {
                    // Example with the default Padding of 39 and sz of 30 x 20: X += 69, Width -=
                    // 69, Y += 10 and Height -= 20, so the right edge stays where it was.
                    plotBorder.X += axis.Padding + sz.Width;
                    plotBorder.Y += sz.Height / 2;
                    plotBorder.Width -= axis.Padding + sz.Width;
                    plotBorder.Height -= sz.Height;
                    break;
                }
                case RenderOption.RightOfVertical: {
                    // Right-hand labels: X stays put and only the width shrinks, moving the right
                    // edge in by Padding + label width.
                    plotBorder.Y += sz.Height / 2;
                    plotBorder.Width -= axis.Padding + sz.Width;
                    plotBorder.Height -= sz.Height;
                    break;
                }
                case RenderOption.TopOfHorizontal: {
                    // Top labels: the top edge moves down by Padding + label height, and half a
                    // label width is trimmed from each end.
                    plotBorder.X += sz.Width / 2;
                    plotBorder.Y += axis.Padding + sz.Height;
                    plotBorder.Width -= sz.Width;
                    plotBorder.Height -= axis.Padding + sz.Height;
                    break;
                }
                case RenderOption.BottomOfHorizontal: {
                    // Bottom labels: Y stays put and the bottom edge moves up by Padding + label
                    // height.
                    plotBorder.X += sz.Width / 2;
                    plotBorder.Width -= sz.Width;
                    plotBorder.Height -= axis.Padding + sz.Height;
                    break;
                }
            }
            return plotBorder;
        }

        /// <summary>
        /// Adjusts the rectangle used to draw the graphic area based on the layout.
        /// </summary>
        /// <param name="axis">Axis instance being drawn.</param>
        /// <param name="plotBorder">Initial rectangle.</param>
        /// <returns>Rectangle used for displaying the graphic area.</returns>
        internal static Rectangle adjustRectangle(AxisLayout axis, Rectangle plotBorder) {
            // Small pixel nudges with no label measurement. For example, RightOfVertical moves the
            // left edge 2 px right, pulls the right edge 1 px in, and grows the rectangle 1 px
            // above and below.
            switch (getRenderOption(axis)) {
                case RenderOption.LeftOfVertical: {
                    plotBorder.X += 1;
                    plotBorder.Y -= 1;
                    plotBorder.Width -= 1;
                    plotBorder.Height += 2;
                    break;
                }
                case RenderOption.RightOfVertical: {
                    plotBorder.X += 2;
                    plotBorder.Y -= 1;
                    plotBorder.Width -= 3;
                    plotBorder.Height += 2;
                    break;
                }
                case RenderOption.TopOfHorizontal: {
                    // Both horizontal cases move the top edge down 1 px, keep the bottom edge, and
                    // extend the right edge by 1 px.
                    plotBorder.Y += 1;
                    plotBorder.Height -= 1;
                    plotBorder.Width += 1;
                    break;
                }
                case RenderOption.BottomOfHorizontal: {
                    plotBorder.Y += 1;
                    plotBorder.Height -= 1;
                    plotBorder.Width += 1;
                    break;
                }
            }
            return plotBorder;
        }

#endregion

        /// <summary>
        /// Draws the title and updates the rectangle.
        /// </summary>
        /// <param name="gr">Source graphics layer.</param>
        /// <param name="rect">Initial source rectangle.</param>
        /// <param name="axis">AxisLayout used for drawing.</param>
        /// <returns>Adjusted rectangle to draw the axis in.</returns>
        internal static Rectangle drawLinearAxisTitle(Graphics gr, Rectangle rect, AxisLayout axis) {
            // When the axis has no name, nothing is drawn and the rectangle comes back unchanged.
            if (!string.IsNullOrEmpty(axis.name)) {
                // A vertical axis gets vertical text, and the measurement wraps at rect.Width.
                StringFormat sf = (axis.render == RenderMethod.Vertical) ? new StringFormat(StringFormatFlags.DirectionVertical) : new StringFormat();
                SizeF sz = gr.MeasureString(axis.name, axis.tickFont, rect.Width, sf);
                PointF point; point = new PointF();
                // The title goes at the centre of the side that getRenderOption picks, and the
                // rectangle loses that strip so later drawing stays clear of it.
                switch (getRenderOption(axis)) {
                    case RenderOption.TopOfHorizontal: {
                        point.X = rect.X + (rect.Width / 2) - (sz.Width / 2);
                        point.Y = rect.Y;
                        rect.Y += (int)sz.Height;
                        rect.Height -= (int)sz.Height;
                        break;
                    }
                    case RenderOption.BottomOfHorizontal: {
                        point.X = rect.X + (rect.Width / 2) - (sz.Width / 2);
                        // Bottom: the title sits on the bottom edge, and the height drops by the
                        // title height plus 2 px.
                        point.Y = rect.Y + rect.Height - sz.Height;
                        rect.Height -= (int)(sz.Height + 2);
                        break;
                    }
                    case RenderOption.LeftOfVertical: {
                        point.X = rect.X;
                        point.Y = rect.Y + (rect.Height / 2) - (sz.Width / 2);
                        // Left: a 4 px gap separates the title from what follows, so X and Width
                        // both move by the title width + 4.
                        rect.X += (int)(sz.Width + 4);
                        rect.Width -= (int)(sz.Width + 4);
                        break;
                    }
                    case RenderOption.RightOfVertical: {
                        // Right: the title is flush with the right edge, and only Width shrinks,
                        // with no gap.
                        point.X = rect.X + rect.Width - sz.Width;
                        point.Y = rect.Y + (rect.Height / 2) - (sz.Width / 2);
                        rect.Width -= (int)sz.Width;
                        break;
                    }
                }
                using (SolidBrush sb = new SolidBrush(axis.tickColor)) {
                    gr.DrawString(axis.name, axis.tickFont, sb, point, sf);
                    sb.Dispose();
                }
            }
            return rect;
        }

        internal static void drawLinearTicks(Graphics gr, Rectangle rect, AxisLayout axis)
        {
            #region validate drawing operation

            // Draws nothing when min equals max or when the rectangle is under 10 px in either
            // dimension.
            if (axis.max == axis.min) return;
            if (rect.Height < 10 || rect.Width < 10) return;

            #endregion

            RenderOption ro = getRenderOption(axis);
            // isHV is true for a vertical axis. isBR is true when the minimum sits at the bottom
            // (vertical) or the right (horizontal); ticks then start at the far end of the
            // rectangle and step backwards.
            bool isHV = (axis.render == RenderMethod.Vertical);
            bool isBR = isHV ? !axis.IsTop : !axis.IsLeft;

            Pen p = new Pen(axis.tickColor);
            Brush b = new SolidBrush(axis.tickColor);

            // Worked example: a vertical axis with bottom origin, Height 200 at Y 50, 10 majors
            // and a range of 0 to 100 gives major = -20, texth = 10 and a first tick at 250, so
            // label 0 is at the bottom and 100 at Y 50.
            float dh = isHV ? rect.Height : rect.Width;
            float major = (dh / (float)axis.majorTickInterval) * (isBR ? -1 : 1);
            // The minor spacing carries the same sign as major, so minor ticks step in the same
            // direction.
            float minor = major / (float)axis.minorTickInterval;
            float texth = (axis.max - axis.min) / (float)axis.majorTickInterval;
            float tval = axis.min;
            float tick = ((isHV) ? rect.Y : rect.X) + ((isBR) ? dh : 0);

            // The axis line runs along the rectangle edge on the labelled side.
            switch (ro) {
                case RenderOption.TopOfHorizontal: {
                    gr.DrawLine(p, rect.Left, rect.Top, rect.Right, rect.Top);
                    break;
                }
                case RenderOption.BottomOfHorizontal: {
                    gr.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    break;
                }
                case RenderOption.LeftOfVertical: {
                    gr.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Bottom);
                    break;
                }
                case RenderOption.RightOfVertical: {
                    gr.DrawLine(p, rect.Right, rect.Top, rect.Right, rect.Bottom);
                    break;
                }
            }
            // Inclusive bound: majorTickInterval + 1 major ticks, with one at each end of the
            // axis.
            for (int i = 0; i <= axis.majorTickInterval; i++) {
                Pen dp = p;
                Brush tb = b;
                if (axis.showText) {
                    using (GraphicsPath gp = new GraphicsPath()) {
                        // Labels show no decimals, so 33.3 appears as 33.
                        string strval = string.Format("{0:F0}", tval);
                        gp.AddString(strval, axis.tickFont.FontFamily, 0, axis.tickFont.Size, new Point(0, 0), StringFormat.GenericDefault);
                        RectangleF bounds = gp.GetBounds();
                        // Along the axis the label starts one label size before the tick. The
                        // perpendicular coordinate is then replaced by a position Padding outside
                        // the edge, and on the top and left sides it also steps back twice the
                        // label size.
                        PointF pf = new PointF(tick - bounds.Width, tick - bounds.Height);
                        switch (ro) {
                            case RenderOption.TopOfHorizontal: {
                                pf.Y = rect.Top - (axis.Padding + (bounds.Height * 2));
                                break;
                            }
                            case RenderOption.BottomOfHorizontal: {
                                pf.Y = rect.Bottom + axis.Padding;
                                break;
                            }
                            case RenderOption.LeftOfVertical: {
                                pf.X = rect.Left - (axis.Padding + (bounds.Width * 2));
                                break;
                            }
                            case RenderOption.RightOfVertical: {
                                pf.X = rect.Right + axis.Padding;
                                break;
                            }
                        }
                        gr.DrawString(strval, axis.tickFont, tb, pf);
                    }
                }
                // The major tick's outer end is MajorPadding, and minor ticks use MinorPadding;
                // both start tickLineOffset from the edge.
                renderTick(ro, gr, dp, tick, rect, axis.MajorPadding, axis.tickLineOffset);
                // Minor ticks fill only the gaps between majors, so none follow the last one.
                if (i < axis.majorTickInterval) {
                    float subtick = tick;
                    for (int j = 0; j < (axis.minorTickInterval - 1); j++) {
                        subtick += minor;
                        renderTick(ro, gr, dp, subtick, rect, axis.MinorPadding, axis.tickLineOffset);
                    }
                }
                // Position and label value advance together, so tick i carries min + i * texth.
                tick += major;
                tval += texth;
            }
        }

        /// <summary>
        /// Renders a tick marker to the device.
        /// </summary>
        /// <param name="ro">Option used to render.</param>
        /// <param name="gr">Graphics used to draw.</param>
        /// <param name="p">Pen for drawing.</param>
        /// <param name="tick">Position value in <see cref="RenderMethod"/> orientation.</param>
        /// <param name="r">Render rectangle.</param>
        /// <param name="padding">Tick padding for perpendicular position.</param>
        /// <param name="offset">Distance between the axis line and the start of the tick.</param>
        private static void renderTick(RenderOption ro, Graphics gr, Pen p, float tick, Rectangle r, int padding, int offset) {
            // Each case draws a line perpendicular to the edge, from offset to padding pixels
            // outside it. With defaults, a major tick runs from 4 to 14 px out and a minor one
            // from 4 to 9 px.
            switch (ro) {
                case RenderOption.TopOfHorizontal: {
                    gr.DrawLine(p, tick, r.Top - padding, tick, r.Top - offset);
                    break;
                }
                case RenderOption.BottomOfHorizontal: {
                    gr.DrawLine(p, tick, r.Bottom + offset, tick, r.Bottom + padding);
                    break;
                }
                case RenderOption.LeftOfVertical: {
                    gr.DrawLine(p, r.Left - padding, tick, r.Left - offset, tick);
                    break;
                }
                case RenderOption.RightOfVertical: {
                    gr.DrawLine(p, r.Right + offset, tick, r.Right + padding, tick);
                    break;
                }
            }
        }

        /// <summary>
        /// Generates the maximum size required for the user to display ticks.
        /// </summary>
        /// <param name="gr">Device used to create the string.</param>
        /// <param name="axis">Axis instance to use during processing.</param>
        /// <returns>Size that will be needed for the axis.</returns>
        internal static Size getMaxStringSize(Graphics gr, AxisLayout axis) {
            // Measures the text of every integer from (int)min to (int)max that is a multiple of
            // majorTickInterval (0, 10, ... 100 for the defaults), keeping the largest path width
            // and the largest height separately.
            float cx = 0.0f;
            float cy = 0.0f;
            // Returns an empty size when text is hidden or the span is zero; when min is above max
            // the loop does not run, so the size is also empty.
            if (axis.showText && (axis.max != axis.min)) {
                int start = (int)axis.min;
                int stop = (int)axis.max;
                for (int i = start; i <= stop; i++) {
                    if ((i % axis.majorTickInterval) == 0) {
                        using (GraphicsPath gp = new GraphicsPath()) {
                            gp.AddString(i.ToString(), axis.tickFont.FontFamily, 0, axis.tickFont.Size, new Point(0, 0), StringFormat.GenericDefault);
                            RectangleF bounds = gp.GetBounds();
                            if (bounds.Width > cx)
                                cx = bounds.Width;
                            if (bounds.Height > cy)
                                cy = bounds.Height;
                        }
                    }
                }
            }
            // Both sizes are doubled and truncated, so bounds of 17.6 x 9.2 give 35 x 18.
            return new Size((int)(cx * 2), (int)(cy * 2));
        }

        #region internal AxisLayout class

        /// <summary>
        /// Settings for one axis plus the range math; the static drawing helpers read its fields
        /// directly.
        /// </summary>
        internal class AxisLayout
        {
            internal string name = string.Empty;
            internal RenderMethod render = RenderMethod.Horizontal;
            internal PlotOrigin origin = PlotOrigin.TopLeft;
            internal System.Drawing.Color tickColor = System.Drawing.Color.Black;
            internal System.Drawing.Font tickFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            internal int tickTextOffset = 25;
            internal int tickLineOffset = 4;
            internal int majorTickInterval = 10;
            internal int minorTickInterval = 1;
            internal int majorTickLength = 10;
            internal int minorTickLength = 5;
            /// <summary>
            /// Change max and min through SetMin, SetMax or SetRange so that range and
            /// invertedScale stay in step with them.
            /// </summary>
            internal float max = 100.0f;
            internal float min = 0.0f;
            internal bool invertedScale = false;
            internal bool showText = true;
            /// <summary>
            /// Holds 1 / (max - min) after _setRangeInfo runs, or 1 when the two ends are equal.
            /// </summary>
            internal float range = 1.0f;

            internal void SetMin(float value) { _setRangeInfo(value, this.max, this); }
            internal void SetMax(float value) { _setRangeInfo(this.min, value, this); }
            internal void SetRange(float vmin, float vmax) { _setRangeInfo(vmin, vmax, this); }

            protected static void _setRangeInfo(float minimum, float maximum, AxisLayout obj)
            {
                obj.min = minimum;
                obj.max = maximum;
                // Example: min 0 and max 200 give range 0.005, so ToScale(50) = 0.25. Min 100 and
                // max 0 give range -0.01 with invertedScale true, so ToScale(25) = 0.75.
                obj.range = (minimum != maximum) ? (1.0f / (maximum - minimum)) : 1.0f;
                obj.invertedScale = (minimum > maximum);
            }

            internal float Clip(float value)
            {
                // With an inverted scale, max is the low bound and min the high one, so the checks
                // are swapped: for min 100 and max 0, a value of 120 clips to 100.
                if (this.invertedScale) {
                    if (value < max) return max;
                    if (value > min) return min;
                }
                else {
                    if (value < min) return min;
                    if (value > max) return max;
                }
                return value;
            }

            /// <summary>
            /// Clips first, so the result stays between 0 and 1 whenever min and max differ.
            /// </summary>
            internal float ToScaleClipped(float value)
            {
                return ToScale(Clip(value));
            }

            internal float ToScale(float value)
            {
                return (value - min) * range;
            }

            [Browsable(false)]
            internal bool IsTop { get { return ((origin == PlotOrigin.TopLeft) || (origin == PlotOrigin.TopRight)); } }
            [Browsable(false)]
            internal bool IsLeft { get { return ((origin == PlotOrigin.TopLeft) || (origin == PlotOrigin.BottomLeft)); } }
            /// <summary>
            /// Distance from the rectangle edge to the labels: 4 + 10 + 25 = 39 px with the
            /// defaults.
            /// </summary>
            [Browsable(false)]
            internal int Padding { get { return (this.tickLineOffset + this.majorTickLength + this.tickTextOffset); } }
            [Browsable(false)]
            internal int MajorPadding { get { return (this.tickLineOffset + this.majorTickLength); } }
            [Browsable(false)]
            internal int MinorPadding { get { return (this.tickLineOffset + this.minorTickLength); } }
            [Browsable(false)]
            internal float AxisScaler { get { return this.range; } }
        }

        #endregion

        public enum RenderMethod
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// Corner where the axis minimum sits. For a vertical axis its left or right half picks the
        /// side, and for a horizontal one its top or bottom half does.
        /// </summary>
        public enum PlotOrigin
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }

        /// <summary>
        /// One side of the plot rectangle, as derived by getRenderOption.
        /// </summary>
        internal enum RenderOption
        {
            None,
            LeftOfVertical,
            RightOfVertical,
            TopOfHorizontal,
            BottomOfHorizontal
        }
    }
}
