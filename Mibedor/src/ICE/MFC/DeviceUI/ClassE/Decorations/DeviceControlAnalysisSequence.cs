/*
 * Draws a panel that shows two analysis runtimes side by side, with up to ten queued streams below
 * them. _buildGraphic measures the fonts and resizes the control to fit fourteen rows. It then
 * paints the frame, row borders and headings into a bitmap kept as BackgroundImage, and records
 * where each changing text goes. RefreshOutput copies names, purge flags, times, state
 * descriptions and queue texts from the latest results into fields. Paint draws those fields over
 * the background at the recorded points, and setting a title or border property drops the bitmap
 * so the next Paint rebuilds it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using System.ComponentModel;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal class DeviceControlAnalysisSequence : DeviceControl
    {
        private const string defaultName = "Discrete Input";
        /// <summary>
        /// Sets both the number of queue rows laid out and the number of queue slots read per
        /// refresh; it also bounds which stream IDs are shown.
        /// </summary>
        private const int maxAnalysis = 10;

        /// <summary>
        /// One line of changing text; IsPurging selects the dark green brush instead of the
        /// analysing or queued brush when drawn.
        /// </summary>
        private struct sDat
        {
            public bool IsPurging;
            public string Text;
        }
        /// <summary>
        /// Elapsed/cycle texts and state descriptions for the two runtimes, filled by RefreshOutput
        /// and drawn by Paint; Paint passes them to EDrawing.DrawText even before the first
        /// refresh, while they are still null.
        /// </summary>
        private string aTime1 = null;
        private string aTime2 = null;
        private string aMode1 = null;
        private string aMode2 = null;
        private sDat primaryDat, secondaryDat;
        private sDat[] queue = new sDat[maxAnalysis];
        /// <summary>
        /// Drawing positions computed by _buildGraphic relative to the control's top-left; Paint
        /// adds its left/top offset to them.
        /// </summary>
        private PointF ptOnAnalysis1, ptOnAnalysis2;
        private PointF ptAnaTime1,ptMode1, ptAnaTime2, ptMode2;
        /// <summary>
        /// Allocated only in _buildGraphic, so it is null until a build with Width above 20
        /// succeeds; Paint reads it only after BackgroundImage exists.
        /// </summary>
        private PointF[] ptQItems;
        private BorderInformation border = new BorderInformation();
        private Font titleFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Color titleColor = Color.WhiteSmoke;
        private Color titleBackColor = Color.Gray;
        /// <summary>
        /// Static brushes shared by every instance: lawn green for analysing or times, green for
        /// purging, red for waiting in queue, cyan for state text.
        /// </summary>
        private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
        private static SolidBrush bOnPurge = new SolidBrush(Color.Green);
        private static SolidBrush bInQueue = new SolidBrush(Color.Red);
        private static SolidBrush bMode = new SolidBrush(Color.Cyan);
        /// <summary>
        /// Clip box for queue entries: the painted width plus 5, and the scaled subtitle row
        /// height.
        /// </summary>
        private float wdStreamTxt, htStreamTxt;
        private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BorderInformation Border
        {
            get { return this.border; }
            set
            {
                // A null border is ignored, keeping the old one and the current bitmap.
                if (value != null)
                {
                    this.border = value;
                    _resetGraphic();
                }
            }
        }
        public Font TitleFont
        {
            get { return this.titleFont; }
            set { this.titleFont = value; _resetGraphic(); }
        }
        public Color TitleColor
        {
            get { return this.titleColor; }
            set { this.titleColor = value; _resetGraphic(); }
        }
        public Color TitleBackColor
        {
            get { return this.titleBackColor; }
            set { this.titleBackColor = value; _resetGraphic(); }
        }
        /// <summary>
        /// The device object is not used; only the background and layout are built.
        /// </summary>
        public override bool Initialize(IDeviceObject iObj)
        {
            _buildGraphic();
            return true;
        }
        /// <summary>
        /// Expects ICoreResultsE results. StreamQueue is read at indices 0 to 9, so it must hold at
        /// least maxAnalysis entries.
        /// </summary>
        public override void RefreshOutput(ICoreResults dat)
        {
            ICoreResultsE coreResults = dat as ICoreResultsE;
            this.primaryDat.Text = coreResults.AnalysisNameText(coreResults.AnalysisRuntime1);
            this.primaryDat.IsPurging = coreResults.IsPurging(coreResults.AnalysisRuntime1);
            this.secondaryDat.Text = coreResults.AnalysisNameText(coreResults.AnalysisRuntime2);
            this.secondaryDat.IsPurging = coreResults.IsPurging(coreResults.AnalysisRuntime2);
            // Produces text such as "3.2 of 10.0" from the runtime's Elapsed and Cycle texts.
            this.aTime1 = String.Format("{0} of {1}", coreResults.AnalysisRuntime1.Elapsed.Text, coreResults.AnalysisRuntime1.Cycle.Text);
            this.aTime2 = String.Format("{0} of {1}", coreResults.AnalysisRuntime2.Elapsed.Text, coreResults.AnalysisRuntime2.Cycle.Text);
            this.aMode1 = coreResults.AnalysisStateDesc(coreResults.AnalysisRuntime1);
            this.aMode2 = coreResults.AnalysisStateDesc(coreResults.AnalysisRuntime2);
            for (int i = 0; i < this.queue.Length; i++)
            {
                // Slots whose stream ID is maxAnalysis or more get null text, and Paint skips
                // them.
                if (coreResults.StreamQueue[i].StreamID < maxAnalysis)
                {
                    byte id = dat.StreamQueue[i].StreamID;
                    // A queued stream is drawn as purging when a runtime is purging that stream
                    // without also analysing it; a stream a runtime is analysing stays in the
                    // queued colour.
                    if (coreResults.AnalysisRuntime1.StreamID != id && coreResults.AnalysisRuntime1.PurgingStream == id)
                        this.queue[i].IsPurging = true;
                    else if (coreResults.AnalysisRuntime2.StreamID != id && coreResults.AnalysisRuntime2.PurgingStream == id)
                        this.queue[i].IsPurging = true;
                    else
                        this.queue[i].IsPurging = false;
                    this.queue[i].Text = dat.App.GetStreamTextInQueue(coreResults.StreamQueue, i);
                }
                else
                    this.queue[i].Text = null;
            }
        }
        public override void Paint(Graphics gr, int left, int top)
        {
            // The background is rebuilt lazily after a property setter has dropped it. If Width is
            // 20 or less the rebuild makes nothing, and nothing is drawn.
            if (this.BackgroundImage == null) _buildGraphic();
            if (this.BackgroundImage != null)
            {
                float x = ((float)left), y = ((float)top);
                EDrawing.DrawText(gr, this.primaryDat.Text, this.Font, (primaryDat.IsPurging ? bOnPurge : bOnAnalysis), this.ptOnAnalysis1, x, y);
                EDrawing.DrawText(gr, this.secondaryDat.Text, this.Font, (secondaryDat.IsPurging ? bOnPurge : bOnAnalysis), this.ptOnAnalysis2, x, y);
                EDrawing.DrawText(gr, this.aTime1, this.Font, bOnAnalysis, this.ptAnaTime1, x, y);
                EDrawing.DrawText(gr, this.aMode1, this.Font, bMode, this.ptMode1, x, y);
                EDrawing.DrawText(gr, this.aTime2, this.Font, bOnAnalysis, this.ptAnaTime2, x, y);
                EDrawing.DrawText(gr, this.aMode2, this.Font, bMode, this.ptMode2, x, y);
                for (int i = 0; i < this.queue.Length; i++)
                    if (this.queue[i].Text != null)
                        this._drawLeft(gr, this.queue[i].Text, this.Font, this.queue[i].IsPurging ? bOnPurge : bInQueue, this.ptQItems[i], x, y);
            }
        }
        /// <summary>
        /// Disposes the old bitmap before dropping it, so that repeated property changes do not
        /// hold image memory.
        /// </summary>
        protected override void _resetGraphic()
        {
            if (this.BackgroundImage != null) this.BackgroundImage.Dispose();
            this.BackgroundImage = null;
        }
        protected override void _buildGraphic()
        {
            this._resetGraphic();
            // Controls 20 pixels wide or narrower get no background, layout points or queue
            // positions.
            if (this.Width > 20)
            {
                const int tCnt = 2, sCnt = 12;
                const int rectCnt = tCnt + sCnt;
                float htTitle;
                float htSubtitle;
                float htDeco;
                using (Graphics gr = this.CreateGraphics())
                {
                    // "Mg" spans an ascender and a descender, giving a full line height for each
                    // font.
                    htTitle = gr.MeasureString("Mg", this.titleFont).Height;
                    htSubtitle = gr.MeasureString("Mg", this.Font).Height;
                    htDeco = htTitle * tCnt + htSubtitle * sCnt;
                    // Adds the border on both sides and 25% slack. For example, title 20 and
                    // subtitle 13 give htDeco 40 + 156 = 196; with border width 3 the height is
                    // (196 + 6) * 1.25 = 252.5, stored as 252.
                    float htTotal = (htDeco + this.border.Width * 2) * 1.25f;
                    this.Size = new Size(this.Width, ((int)htTotal));
                    gr.Dispose();
                }
                // Uses the height just set, so the bitmap matches the resized control.
                Bitmap bmp = new Bitmap(this.Width, this.Height);
                Rectangle rPaint = BorderInformation.DrawBorder(bmp, this.border);
                this.wdStreamTxt = rPaint.Width + 5;
                using (Graphics gr = Graphics.FromImage(bmp))
                {
                    gr.FillRectangle(new SolidBrush(this.BackColor), rPaint);
                    // Stretches the measured row heights to fill the painted area exactly: if
                    // rPaint.Height were 245 with htDeco 196, the factor is 1.25, giving title
                    // rows of 25 and subtitle rows of 16.25.
                    float bitWise = rPaint.Height / htDeco;
                    htTitle *= bitWise;
                    htSubtitle *= bitWise;
                    this.htStreamTxt = htSubtitle;
                    // Row order: 0 heading, 1 stream names, 2 times and modes, 3 queue heading, 4
                    // to 13 the queue entries.
                    RectangleF[] rects = new RectangleF[rectCnt];
                    float yPos = rPaint.Top;
                    //Title
                    rects[0] = new RectangleF(rPaint.Left, yPos, rPaint.Width, htTitle); yPos += htTitle;
                    rects[1] = new RectangleF(rPaint.Left, yPos, rPaint.Width, htSubtitle); yPos += htSubtitle;
                    //Sub-section
                    rects[2] = new RectangleF(rPaint.Left, yPos, rPaint.Width, htSubtitle); yPos += htSubtitle;
                    rects[3] = new RectangleF(rPaint.Left, yPos, rPaint.Width, htTitle); yPos += htTitle;
                    //List
                    for (int i = 0; i < maxAnalysis; i++)
                    {
                        rects[i + 4] = new RectangleF(rPaint.Left, yPos, rPaint.Width, htSubtitle); yPos += htSubtitle;
                    }
                    using (SolidBrush b = new SolidBrush(this.titleBackColor))
                    {
                        gr.FillRectangle(b, rects[0]);
                        gr.FillRectangle(b, rects[3]);
                        b.Dispose();
                    }
                    Pen p = new Pen(this.border.ColorOutside);
                    for (int i = 0; i < rects.Length; i++)
                        DeviceControlAnalysisSequence._drawThinBorder(gr, p, this.border, rects[i]);
                    PointF ptStreamLbl = EDrawing.GetCentre(rects[0]);
                    PointF ptQueueLbl = EDrawing.GetCentre(rects[3]);
                    float third, x, mid;
                    using (SolidBrush b = new SolidBrush(this.titleColor))
                    {
                        // With rect Left 0 and Width 200, third is 100 (the midline), x is 50 and
                        // mid is 150, the centres of the two halves; the three lines at 99 to 101
                        // form a 3-pixel divider from the heading down through row 2.
                        third = rects[0].Left + (rects[0].Width / 2f);
                        x = rects[0].Left + third / 2f;
                        mid = rects[0].Left + third + third / 2f;
                        EDrawing.DrawText(gr, Language.Name(Mibedor.Devices.E.FieldE.AnalysisCurrentCycle), this.titleFont, b, x, rects[0].Top + 2);
                        EDrawing.DrawText(gr, Language.Name(Mibedor.Devices.E.FieldE.AnalysisNextCycle), this.titleFont, b, mid, rects[0].Top + 2);
                        gr.DrawLine(p, third - 1, rects[0].Top, third - 1, rects[2].Bottom);
                        gr.DrawLine(p, third + 0, rects[0].Top, third + 0, rects[2].Bottom);
                        gr.DrawLine(p, third + 1, rects[0].Top, third + 1, rects[2].Bottom);
                        EDrawing.DrawText(gr, Language.Name(Mibedor.Devices.E.FieldE.QueueCurrent), this.titleFont, b, ptQueueLbl);
                    }
                    p.Dispose();

                    // Vertical offset to the middle of a subtitle row, plus 2 pixels, shared by
                    // rows 1 and 2.
                    yPos = htSubtitle/2f + 2;
                    this.ptOnAnalysis1 = new PointF(x, rects[1].Y + yPos);
                    this.ptOnAnalysis2 = new PointF(mid, rects[1].Y + yPos);
                    // Splits row 2 into eighths: times at 1/8 and 5/8, modes at 3/8 and 7/8, with
                    // modes pulled 8 pixels left.
                    var width = rects[3].Width / 8f;
                    this.ptAnaTime1 = new PointF(rects[2].Left + width * 1, rects[2].Y + yPos);
                    this.ptMode1 = new PointF(rects[2].Left + width * 3 - 8, this.ptAnaTime1.Y);
                    this.ptAnaTime2 = new PointF(rects[2].Left + width * 5, rects[2].Y + yPos);
                    this.ptMode2 = new PointF(rects[2].Left + width * 7 - 8, this.ptAnaTime2.Y);
                    this.ptQItems = new PointF[maxAnalysis];
                    for (int i = 0; i < this.ptQItems.Length; i++)
                        this.ptQItems[i] = new PointF(rects[i + 4].Left + 1, rects[i + 4].Top + 2);
                    // In the designer, sample texts are painted into the bitmap itself so the
                    // layout can be seen without live data.
                    if (DesignMode)
                    {
                        EDrawing.DrawText(gr, "Stream #1 Acid Gas (1 of 1)", this.Font, bOnAnalysis, this.ptOnAnalysis1);
                        EDrawing.DrawText(gr, "Idle", this.Font, bOnAnalysis, this.ptOnAnalysis2);
                        EDrawing.DrawText(gr, "0.00", this.Font, bOnAnalysis, this.ptAnaTime1);
                        EDrawing.DrawText(gr, "0.00", this.Font, bOnAnalysis, this.ptAnaTime2);
                        EDrawing.DrawText(gr, "Analysis", this.Font, bOnAnalysis, this.ptMode1);
                        EDrawing.DrawText(gr, "Analysis", this.Font, bOnAnalysis, this.ptMode2);
                        _drawLeft(gr, "Stream #2", this.Font, bOnPurge, this.ptQItems[0], 0, 0);
                        this._drawLeft(gr, "Stream #3", this.Font, bInQueue, this.ptQItems[1], 0, 0);
                    }
                    gr.Dispose();
                }
                this.BackgroundImage = bmp;
                // Forces a repaint so the new background and the resized control are shown.
                this.Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            this.Paint(e.Graphics, 0, 0);
        }
        /// <summary>
        /// Draws into a box of fixed size with the NoWrap format, so long queue texts are clipped
        /// to a single line rather than wrapped into the next row.
        /// </summary>
        private void _drawLeft(Graphics gr, String text, Font font, SolidBrush br, PointF pt, float x, float y)
        {
            if (text != null)
            {
                RectangleF r = new RectangleF(x + pt.X, y + pt.Y, this.wdStreamTxt, this.htStreamTxt);
                gr.DrawString(text, font, br, r, this.pFmt);
            }
        }
        /// <summary>
        /// Outlines the rectangle in the inside colour, then doubles the bottom and right edges in
        /// the outside colour, giving each row a two-pixel shaded edge.
        /// </summary>
        private static void _drawThinBorder(Graphics gr, Pen p, BorderInformation border, RectangleF rect)
        {
            gr.DrawRectangle(new Pen(border.ColorInside), rect.X + 0, rect.Y + 0, rect.Width - 0.0f, rect.Height - 0.0f);
            gr.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Left + 1, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            gr.DrawLine(p, rect.Right, rect.Top, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Right - 1, rect.Top + 1, rect.Right - 1, rect.Bottom);
        }
    }
}
