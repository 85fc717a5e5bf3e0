/*
 * Renders a fixed-layout status panel for two analysis runtimes and a ten-slot stream queue.
 * _buildGraphic measures the fonts and resets the control's height. It then draws the static grid,
 * titles and dividers into a bitmap kept as BackgroundImage, and stores the text anchor points in
 * fields. RefreshOutput copies names, purge flags, times, mode descriptions and queue texts from
 * the results object into fields. Paint draws those fields at the stored points. Each property
 * setter disposes the bitmap, and the next Paint rebuilds it, so the bitmap and the anchor points
 * come from the same build.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.ICE;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal class DeviceControlAnalysisSequence : DeviceControl
    {
        private const string defaultName = "Discrete Input";
        private const int maxAnalysis = 10;
        private string aTime1 = null;
        private string aTime2 = null;
        private string aMode1 = null;
        private string aMode2 = null;
        /// <summary>
        /// One slot per queue row; a null Text marks an empty slot, which Paint skips.
        /// </summary>
        private sDat[] queue = new sDat[maxAnalysis];
        private BorderInformation border = new BorderInformation();
        private Font titleFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Color titleColor = Color.WhiteSmoke;
        private Color titleBackColor = Color.Gray;
        private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);
        /// <summary>
        /// Name and purge flag of runtime 1 and runtime 2, filled by RefreshOutput.
        /// </summary>
        private sDat primaryDat;
        private sDat secondaryDat;
        /// <summary>
        /// Shared colour key: green for the stream under analysis, yellow while purging, red for a
        /// stream waiting in the queue, cyan for the mode text.
        /// </summary>
        private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
        private static SolidBrush bOnPurge = new SolidBrush(Color.Yellow);
        private static SolidBrush bInQueue = new SolidBrush(Color.Red);
        private static SolidBrush bMode = new SolidBrush(Color.Cyan);
        private struct sDat
        {
            public bool IsPurging;
            public string Text;
        }
        /// <summary>
        /// Anchor points in control coordinates, set by _buildGraphic; Paint adds its left/top
        /// offset to them.
        /// </summary>
        private PointF ptOnAnalysis1;
        private PointF ptOnAnalysis2;
        private PointF ptAnaTime1;
        private PointF ptMode1;
        private PointF ptAnaTime2;
        private PointF ptMode2;
        /// <summary>
        /// One point per queue row, index matching queue.
        /// </summary>
        private PointF[] ptQItems;
        /// <summary>
        /// Clip rectangle for _drawLeft: the inner width plus 5 and one scaled label row high.
        /// </summary>
        private float wdStreamTxt;
        private float htStreamTxt;

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BorderInformation Border
        {
            get { return border; }
            set
            {
                // A null value is ignored and the current border is kept.
                if (value != null)
                {
                    border = value;
                    _resetGraphic();
                }
            }
        }

        public Font TitleFont
        {
            get { return titleFont; }
            // Disposing the bitmap here makes the next Paint rebuild the layout with the new font;
            // the colour setters below work the same way.
            set
            {
                titleFont = value;
                _resetGraphic();
            }
        }

        public Color TitleColor
        {
            get { return titleColor; }
            set
            {
                titleColor = value;
                _resetGraphic();
            }
        }

        public Color TitleBackColor
        {
            get { return titleBackColor; }
            set
            {
                titleBackColor = value;
                _resetGraphic();
            }
        }

        /// <summary>
        /// Builds the layout at once so Paint has anchor points from the start; always returns
        /// true.
        /// </summary>
        public override bool Initialize(IDeviceObject iObj)
        {
            _buildGraphic();
            return true;
        }

        /// <summary>
        /// Only updates the text fields; nothing is redrawn until the next Paint.
        /// </summary>
        public override void RefreshOutput(ICoreResults dat)
        {
            ICoreResultsE dE = dat as ICoreResultsE;

            // Analysis #1
            primaryDat.Text = dE.AnalysisNameText(dE.AnalysisRuntime1);
            primaryDat.IsPurging = dE.IsPurging(dE.AnalysisRuntime1);

            // Analysis #2
            secondaryDat.Text = dE.AnalysisNameText(dE.AnalysisRuntime2);
            secondaryDat.IsPurging = dE.IsPurging(dE.AnalysisRuntime2);

            // Analysis times
            aTime1 = string.Format("{0} of {1}", dE.AnalysisRuntime1.Elapsed.Text, dE.AnalysisRuntime1.TotalTicks.Text);
            aTime2 = string.Format("{0} of {1}", dE.AnalysisRuntime2.Elapsed.Text, dE.AnalysisRuntime2.TotalTicks.Text);

            // Analysis mode
            aMode1 = dE.AnalysisStateDesc(dE.AnalysisRuntime1);
            aMode2 = dE.AnalysisStateDesc(dE.AnalysisRuntime2);

            // Walks all ten queue slots, one per queue row.
            for (int i = 0; i < queue.Length; i++)
            {
                // A stream ID of 10 or more blanks the slot, so Paint leaves that row empty.
                if (dE.StreamQueue[i].StreamID < maxAnalysis)
                {
                    byte s = dat.StreamQueue[i].StreamID;
                    // A queued stream counts as purging when a runtime purges it while analysing a
                    // different stream. If runtime 1 both analyses and purges s, the runtime 2
                    // test still decides.
                    if (dE.AnalysisRuntime1.StreamID != s && dE.AnalysisRuntime1.PurgingStream == s)
                    {
                        queue[i].IsPurging = true;
                    }
                    else if (dE.AnalysisRuntime2.StreamID != s && dE.AnalysisRuntime2.PurgingStream == s)
                    {
                        queue[i].IsPurging = true;
                    }
                    else queue[i].IsPurging = false;

                    queue[i].Text = dat.App.GetStreamTextInQueue(dE, i);
                }
                else queue[i].Text = null;
            }
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            // Lazy rebuild after a reset. If Width is 20 or less the bitmap stays null and nothing
            // is drawn.
            if (BackgroundImage == null) _buildGraphic();
            if (BackgroundImage != null)
            {
                float xpos = left;
                float ypos = top;

                EDrawing.DrawText(gr, primaryDat.Text, Font, primaryDat.IsPurging ? bOnPurge : bOnAnalysis, ptOnAnalysis1, xpos, ypos);
                EDrawing.DrawText(gr, secondaryDat.Text, Font, secondaryDat.IsPurging ? bOnPurge : bOnAnalysis, ptOnAnalysis2, xpos, ypos);

                EDrawing.DrawText(gr, aTime1, Font, bOnAnalysis, ptAnaTime1, xpos, ypos);
                EDrawing.DrawText(gr, aMode1, Font, bMode, ptMode1, xpos, ypos);
                EDrawing.DrawText(gr, aTime2, Font, bOnAnalysis, ptAnaTime2, xpos, ypos);
                EDrawing.DrawText(gr, aMode2, Font, bMode, ptMode2, xpos, ypos);

                // Queue texts are clipped to one row by _drawLeft instead of the positioning used
                // by EDrawing.DrawText.
                for (int i = 0; i < queue.Length; i++) if (queue[i].Text != null) _drawLeft(gr, queue[i].Text, Font, queue[i].IsPurging ? bOnPurge : bInQueue, ptQItems[i], xpos, ypos);
            }
        }

        protected override void _resetGraphic()
        {
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
        }

        protected override void _buildGraphic()
        {
            // Disposes any earlier bitmap before a new one replaces it.
            _resetGraphic();

            if (Width > 20)
            {
                // Fourteen rows: two title rows at title-font height and twelve label rows, two
                // for the runtimes plus ten for the queue.
                int cEvent = 2;
                int cLabels = 12;
                int cRows = cEvent + cLabels;
                float htQuery;
                float wdLabel;
                float htDesign;

                using (Graphics gr = CreateGraphics())
                {
                    // The height of "Mg" serves as the line height for each font; wdLabel also
                    // holds a height.
                    htQuery = gr.MeasureString("Mg", titleFont).Height;
                    wdLabel = gr.MeasureString("Mg", Font).Height;
                    htDesign = htQuery * cEvent + wdLabel * cLabels;
                    // Example: title rows 20, label rows 13, border width 2 gives htDesign 40 +
                    // 156 = 196 and a height of (196 + 4) * 1.25 = 250.
                    float xf = (htDesign + border.Width * 2) * 1.25F;
                    Size = new Size(Width, (int)xf);
                    gr.Dispose();
                }

                // Created after the Size change, so the bitmap takes the new height.
                Bitmap bmp = new Bitmap(Width, Height);
                Rectangle rectInner = BorderInformation.DrawBorder(bmp, border);
                wdStreamTxt = rectInner.Width + 5;

                using (Graphics gr = Graphics.FromImage(bmp))
                {
                    gr.FillRectangle(new SolidBrush(BackColor), rectInner);

                    // Stretches the rows to fill the inner rectangle. For example, an inner height
                    // of 242 over a design height of 196 gives a scale of about 1.235.
                    float scale = rectInner.Height / htDesign;
                    htQuery *= scale;
                    wdLabel *= scale;
                    htStreamTxt = wdLabel;

                    // Row order: runtime titles, runtime names, times and modes, queue title, then
                    // ten queue rows.
                    RectangleF[] rfRows = new RectangleF[cRows];
                    float ytop = rectInner.Top;
                    rfRows[0] = new RectangleF(rectInner.Left, ytop, rectInner.Width, htQuery);
                    ytop += htQuery;
                    rfRows[1] = new RectangleF(rectInner.Left, ytop, rectInner.Width, wdLabel);
                    ytop += wdLabel;
                    rfRows[2] = new RectangleF(rectInner.Left, ytop, rectInner.Width, wdLabel);
                    ytop += wdLabel;
                    rfRows[3] = new RectangleF(rectInner.Left, ytop, rectInner.Width, htQuery);
                    ytop += htQuery;
                    for (int i = 0; i < maxAnalysis; i++)
                    {
                        rfRows[i + 4] = new RectangleF(rectInner.Left, ytop, rectInner.Width, wdLabel);
                        ytop += wdLabel;
                    }

                    using (SolidBrush br = new SolidBrush(titleBackColor))
                    {
                        gr.FillRectangle(br, rfRows[0]);
                        gr.FillRectangle(br, rfRows[3]);
                        br.Dispose();
                    }

                    Pen p = new Pen(border.ColorOutside);
                    // Each row gets an inside-colour outline plus two-pixel outside-colour lines
                    // on its bottom and right edges.
                    for (int i = 0; i < rfRows.Length; i++) _drawThinBorder(gr, p, border, rfRows[i]);

                    PointF ptC = EDrawing.GetCentre(rfRows[0]);
                    PointF ptD = EDrawing.GetCentre(rfRows[3]);

                    float w;
                    float xc1;
                    float xc2;

                    using (SolidBrush br = new SolidBrush(titleColor))
                    {
                        // Analysis columns
                        w = rfRows[0].Left + rfRows[0].Width / 2f;
                        xc1 = rfRows[0].Left + w / 2f;
                        xc2 = rfRows[0].Left + w + w / 2f;
                        EDrawing.DrawText(gr, Language.Name(579, this), titleFont, br, xc1, rfRows[0].Top + 2);
                        EDrawing.DrawText(gr, Language.Name(580, this), titleFont, br, xc2, rfRows[0].Top + 2);
                        // Three adjacent lines make a divider three pixels wide, running from the
                        // top title row down through the times row.
                        gr.DrawLine(p, w - 1, rfRows[0].Top, w - 1, rfRows[2].Bottom);
                        gr.DrawLine(p, w, rfRows[0].Top, w, rfRows[2].Bottom);
                        gr.DrawLine(p, w + 1, rfRows[0].Top, w + 1, rfRows[2].Bottom);

                        // Queue columns
                        EDrawing.DrawText(gr, Language.Name(535, this), titleFont, br, ptD);

                        br.Dispose();
                        p.Dispose();
                    }

                    // Puts each text half a scaled label row plus 2 pixels below its row's top.
                    ytop = wdLabel / 2f + 2f;
                    ptOnAnalysis1 = new PointF(xc1, rfRows[1].Y + ytop);
                    ptOnAnalysis2 = new PointF(xc2, rfRows[1].Y + ytop);
                    // Splits the row into eighths. With width 400, wcol is 50: time 1 at 50, mode
                    // 1 at 142, time 2 at 250, mode 2 at 342, each plus the row's Left.
                    float wcol = rfRows[3].Width / 8f;
                    ptAnaTime1 = new PointF(rfRows[2].Left + wcol * 1, rfRows[2].Y + ytop);
                    ptMode1 = new PointF(rfRows[2].Left + wcol * 3 - 8, ptAnaTime1.Y);
                    ptAnaTime2 = new PointF(rfRows[2].Left + wcol * 5, rfRows[2].Y + ytop);
                    ptMode2 = new PointF(rfRows[2].Left + wcol * 7 - 8, ptAnaTime2.Y);

                    ptQItems = new PointF[maxAnalysis];
                    // Queue points sit 1 pixel in from the left and 2 pixels below each queue
                    // row's top.
                    for (int i = 0; i < ptQItems.Length; i++) ptQItems[i] = new PointF(rfRows[i + 4].Left + 1, rfRows[i + 4].Top + 2);

                    // In the designer, sample texts are drawn into the bitmap itself, since no
                    // results arrive there.
                    if (DesignMode)
                    {
                        EDrawing.DrawText(gr, "Stream #1 Acid Gas (1 of 1)", Font, bOnAnalysis, ptOnAnalysis1);
                        EDrawing.DrawText(gr, "Idle", Font, bOnAnalysis, ptOnAnalysis2);
                        EDrawing.DrawText(gr, "0.00", Font, bOnAnalysis, ptAnaTime1);
                        EDrawing.DrawText(gr, "0.00", Font, bOnAnalysis, ptAnaTime2);
                        EDrawing.DrawText(gr, "Analysis", Font, bOnAnalysis, ptMode1);
                        EDrawing.DrawText(gr, "Analysis", Font, bOnAnalysis, ptMode2);

                        _drawLeft(gr, "Stream #2", Font, bOnPurge, ptQItems[0], 0, 0);
                        _drawLeft(gr, "Stream #3", Font, bInQueue, ptQItems[1], 0, 0);

                    }

                    gr.Dispose();
                }

                // The bitmap takes the place of the one disposed at the start; Invalidate asks for
                // a repaint with the new layout.
                BackgroundImage = bmp;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws the dynamic texts without an offset, because the anchor points are already in
            // control coordinates.
            this.Paint(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Draws left-aligned, unwrapped text clipped to the wdStreamTxt by htStreamTxt rectangle
        /// at pt shifted by (x, y); null text draws nothing.
        /// </summary>
        private void _drawLeft(Graphics gr, string text, Font font, SolidBrush br, PointF pt, float x, float y)
        {
            if (text != null)
            {
                RectangleF rf = new RectangleF(x + pt.X, y + pt.Y, wdStreamTxt, htStreamTxt);
                gr.DrawString(text, font, br, rf, pFmt);
            }
        }

        private static void _drawThinBorder(Graphics gr, Pen p, BorderInformation border, RectangleF rect)
        {
            // All offsets are zero, so the inside-colour outline covers the full rectangle before
            // the edge lines are drawn over it.
            gr.DrawRectangle(new Pen(border.ColorInside), rect.X + 0F, rect.Y + 0F, rect.Width - 0F, rect.Height - 0F);
            gr.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            // The second bottom line and the second right line are inset by one pixel, making both
            // edges two pixels thick.
            gr.DrawLine(p, rect.Left + 1, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            gr.DrawLine(p, rect.Right, rect.Top, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Right - 1, rect.Top + 1, rect.Right - 1, rect.Bottom);
        }
    }
}
