/*
 * Draws a pie whose slices are each item's Amount as a share of TotalSize, not of the items' sum,
 * starting at InitialAngle and going clockwise. Each slice gets its name and percentage written
 * along its middle. A thicker outline is then drawn and, if enabled, Consumed and Remaining
 * percentages appear at the bottom corners. Setters and resizing invalidate, but editing the Items
 * list in place does not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    public class PieChart : Control
    {
        private IContainer components = null;

        /// <summary>
        /// Denominator for every slice; if the items sum to less, the rest of the circle stays
        /// empty and counts as Remaining.
        /// </summary>
        private double totalSize = 100;
        private List<Item> items = new List<Item>();
        /// <summary>
        /// Degrees clockwise from the positive x-axis, as GDI+ measures them; 270 puts the first
        /// slice at the top.
        /// </summary>
        private float startAngle = 270;
        private bool showStats = true;
        private Color lineColor = Color.Silver;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "PieChart";
            this.Size = new System.Drawing.Size(272, 297);
            this.ResumeLayout(false);
        }

        public float InitialAngle
        {
            get { return startAngle; }
            set
            {
                startAngle = value;
                this.Invalidate();
            }
        }

        public double TotalSize
        {
            get
            {
                return totalSize;
            }
            set
            {
                totalSize = value;
                this.Invalidate();
            }
        }

        public bool ShowStatistics
        {
            get
            {
                return showStats;
            }
            set
            {
                showStats = value;
                this.Invalidate();
            }
        }

        public Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Hidden keeps the designer from writing the list into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Item> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
                this.Invalidate();
            }
        }

        public PieChart()
        {
            InitializeComponent();
            DoubleBuffered = true;
            if (DesignMode) _initForTest();
        }

        /// <summary>
        /// Replaces the items with three samples totalling 47.8 of the default 100.
        /// </summary>
        private void _initForTest()
        {
            items.Clear();
            items.Add(new Item("Daily Components", 11.25));
            items.Add(new Item("Oven Temp.", 15.80));
            items.Add(new Item("Stream #1 Averages", 20.75));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // At 50 pixels or less in either dimension, or with no items or a TotalSize not above
            // 0, only the base painting happens.
            if (Height > 50 && Width > 50)
            {
                if (totalSize > 0 && items.Count > 0)
                {
                    float txtHeight = showStats ? e.Graphics.MeasureString("M", Font).Height * 2f + 4f : 0f;
                    // Leaves a 6-pixel margin on each side of a square that fits the smaller
                    // dimension.
                    float bounds = Math.Min(Width, Height) - 12;
                    float rad = bounds / 2.0f;
                    PointF pCenter = new PointF(Width / 2, Height / 2);
                    RectangleF rect = new RectangleF(pCenter.X - rad, pCenter.Y - rad, bounds, bounds);
                    Pen pen = new Pen(lineColor, 1.75f);
                    SolidBrush brush = new SolidBrush(ForeColor);
                    float rTxt = rad - 10;
                    float lastAngle = startAngle;
                    double cumulativeTotal = 0;

                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    for (int x = 0; x < items.Count; x++)
                    {
                        // E.g. with the sample items and TotalSize 100, the sweeps are 40.5, 56.88
                        // and 74.7 degrees, leaving about 188 degrees undrawn.
                        double frac = items[x].Amount / totalSize;
                        float sweepAngle = (float)frac * 360.0f;

                        // Zero or negative amounts draw nothing but still count toward the
                        // consumed total and shift the angle by their sweep.
                        if (frac > 0)
                        {
                            e.Graphics.DrawPie(pen, rect, lastAngle, sweepAngle);

                            string txt1 = items[x].Name;
                            string txt2 = string.Format("{0:F1}%", frac * 100.0);
                            SizeF sz1 = e.Graphics.MeasureString(txt1, Font);
                            float offset = rTxt - sz1.Width;
                            // With the origin at the centre and the axes rotated to the slice's
                            // mid-angle, the x-axis runs along the slice: the name ends 10 pixels
                            // inside the rim above that axis, and the percentage sits below it.
                            e.Graphics.TranslateTransform(pCenter.X, pCenter.Y);
                            e.Graphics.RotateTransform(lastAngle + sweepAngle / 2.0f);
                            e.Graphics.DrawString(txt1, Font, brush, offset, -sz1.Height);
                            sz1 = e.Graphics.MeasureString(txt2, Font);
                            e.Graphics.DrawString(txt2, Font, brush, offset + (sz1.Width / 2) - (sz1.Width / 2), 0f);
                            // Without the reset, the next slice's translate and rotate would add
                            // to this one.
                            e.Graphics.ResetTransform();
                        }

                        cumulativeTotal += items[x].Amount;
                        lastAngle += sweepAngle;
                    }

                    // The same pen is widened for the outer ring drawn over the slice edges.
                    pen.Width = 3.5f;
                    e.Graphics.DrawEllipse(pen, rect);

                    if (showStats)
                    {
                        string tof;
                        // Consumed sits left-aligned at the box's bottom-left and Remaining
                        // right-aligned at its bottom-right, each with its percentage centred
                        // under the label; with the samples they read 47.8% and 52.2%.
                        float y, x = rect.Left - 2f;
                        float tx;
                        y = rect.Bottom - txtHeight;
                        // Halved to one line's height plus 2, the step from each label to its
                        // value.
                        txtHeight /= 2f;
                        tof = "Consumed";
                        SizeF sz = e.Graphics.MeasureString(tof, Font);
                        e.Graphics.DrawString(tof, Font, brush, x, y);
                        tx = x + sz.Width / 2.0f;
                        tof = string.Format("{0:F1}%", (cumulativeTotal / totalSize) * 100.0);
                        sz = e.Graphics.MeasureString(tof, Font);
                        e.Graphics.DrawString(tof, Font, brush, tx - sz.Width / 2f, y + txtHeight);

                        x = rect.Right + 2f;
                        tof = "Remaining";
                        sz = e.Graphics.MeasureString(tof, Font);
                        e.Graphics.DrawString(tof, Font, brush, x - sz.Width, y);
                        tx = x - sz.Width / 2.0f;
                        tof = string.Format("{0:F1}%", ((totalSize - cumulativeTotal) / totalSize) * 100.0);
                        sz = e.Graphics.MeasureString(tof, Font);
                        e.Graphics.DrawString(tof, Font, brush, tx - sz.Width / 2f, y + txtHeight);
                    }

                    pen.Dispose();
                    brush.Dispose();
                }
            }
        }

        public class Item
        {
            public string Name;
            public double Amount;

            public Item(string name, double amount)
            {
                Name = name;
                Amount = amount;
            }
        }
    }
}
