/*
 * Shows a stream-sequence panel made of two layers: a cached background bitmap holding the title
 * bands, headings and row borders, and live text drawn over it. RefreshOutput copies the elapsed
 * time, the analysis mode, the stream on analysis and the queued streams from a coordinator result
 * into fields. Paint later draws those fields at positions that _buildGraphic computed. Any
 * appearance setter disposes the cached BackgroundImage through _resetGraphic, and the next Paint
 * rebuilds it. This keeps the layout fields (ptAnaTime, ptStreams, wdStreamTxt, htStreamTxt) in
 * step with the current size and fonts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	/// <summary>
	/// MFC stream sequence indicator.
	/// </summary>
    internal class DeviceStreamSequence: DeviceControl
    {
        private const string defaultName = "Discrete Input";

        private string aTime = null;
        private string aMode = null;

        /// <summary>
        /// One displayed stream line: its text, and whether it is drawn in the purge colour instead
        /// of its normal colour.
        /// </summary>
        private struct sDat
        {
            public bool IsPurging;
            public string Text;
        };

        /// <summary>
        /// Slot 0 holds the stream on analysis and slots 1 to 7 hold queued streams, so at most
        /// seven queued entries are kept whatever StreamCount is; any rows beyond that stay empty.
        /// </summary>
        private sDat[] queue = new sDat[7 + 1];

        private BorderInformation border = new BorderInformation();
        private Font titleFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private Color titleColor = Color.WhiteSmoke;
        private Color titleBackColor = Color.Gray;
        /// <summary>
        /// Sets how many queued rows _buildGraphic lays out; it also drives the control height.
        /// </summary>
        private int streamCount = 7;

        /// <summary>
        /// Text origins for the live values, found by _buildGraphic in control coordinates; Paint
        /// adds its left/top offset to them.
        /// </summary>
        private PointF ptAnaTime;
        private PointF ptMode;
        private PointF ptOnAnalysis;
        private PointF[] ptStreams;

        /// <summary>
        /// Control border information.
        /// </summary>
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public BorderInformation Border
        {
            get { return border; }
            set
            {
                if (value != null)
                {
                    border = value;
                    _resetGraphic();
                }
            }
        }

        /// <summary>
        /// Title Font.
        /// </summary>
        public Font TitleFont
        {
            get { return titleFont; }
            set
            {
                titleFont = value;
                _resetGraphic();
            }
        }

        /// <summary>
        /// Text Color for title.
        /// </summary>
        public Color TitleColor
        {
            get { return titleColor; }
            set
            {
                titleColor = value;
                _resetGraphic();
            }
        }

        /// <summary>
        /// Background Color for title.
        /// </summary>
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
        /// Number of streams displayed.
        /// </summary>
        public int StreamCount
        {
            get { return streamCount; }
            set
            {
                streamCount = value;
                _resetGraphic();
            }
        }

        public DeviceStreamSequence() { }

        /// Initializes the control after attaching to a device.
        public override bool Initialize(IDeviceObject iObj)
        {
            // Builds the background now so the layout positions exist before the first results are
            // drawn.
            _buildGraphic();

            return true;
        }

        /// <summary>
        /// Responds to Coordinator Results.
        /// </summary>
        /// <param name="dat">Results from Coordinator.</param>
        public override void RefreshOutput(ICoreResults dat)
        {
            aTime = dat.Elapsed.Text;

            string desc = dat.App.AnalysisStateDesc(dat);
            // A halt that has been commanded but not yet reached is shown by appending a pending
            // note to the state description.
            if (dat.HaltCommanded && !dat.Halted) aMode = $"{desc} (Halt Pending)";
            else aMode = desc;

            queue[0].Text = dat.App.GetStreamTextOnAnalysis(dat);
            queue[0].IsPurging = dat.GetStreamState(dat.CurrentStream) == edbProductStreamState.Purging;

            int i = 0;
            // Queued entries are limited by both the result's queue length and the application's
            // stream count, then capped to the seven queue slots. For example, a queue of 10 with
            // StreamCount 5 fills slots 1 to 5, and the second loop sets slots 6 and 7 to null so
            // old names are not painted.
            int n = Math.Min(dat.StreamQueue.Length, dat.App.StreamCount);

            if (n >= queue.Length) n = queue.Length - 1;

            for (; i < n; i++)
            {
                // The purge flag is read only for the stream at the head of the queue, which goes
                // into slot 1.
                if (i == 0) queue[i + 1].IsPurging = dat.GetStreamState(dat.StreamQueue[i].StreamID) == edbProductStreamState.Purging;
                queue[i + 1].Text = dat.App.GetStreamTextInQueue(dat.StreamQueue, i);
            }

            for (; i < queue.Length - 1; i++)
            {
                queue[i + 1].Text = null;
            }
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            // A setter may have discarded the background, so it is rebuilt here; nothing is drawn
            // if the build still leaves no image.
            if (BackgroundImage == null) _buildGraphic();

            if (BackgroundImage != null)
            {
                float x = left;
                float y = top;

                EDrawing.DrawText(gr, aTime, Font, bOnAnalysis, ptAnaTime, x, y);
                EDrawing.DrawText(gr, aMode, Font, bMode, ptMode, x, y);

                // The on-analysis stream is green, or yellow while purging; queued streams are red
                // unless flagged as purging.
                _drawLeft(gr, queue[0].Text, Font, queue[0].IsPurging ? bOnPurge : bOnAnalysis, ptOnAnalysis, x, y);

                for (int i = 1; i < queue.Length; i++)
                {
                    // A queued entry is drawn only if it has text and a row was laid out for it,
                    // so a StreamCount below seven hides the later entries.
                    if (queue[i].Text != null && ptStreams != null && i - 1 < ptStreams.Length)
                        _drawLeft(gr, queue[i].Text, Font, queue[i].IsPurging ? bOnPurge : bInQueue, ptStreams[i - 1], x, y);
                }
            }
        }

        protected override void _resetGraphic()
        {
            // Disposing before clearing releases the bitmap's GDI resources at once rather than
            // leaving them to finalisation.
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
        }

        protected override void _buildGraphic()
        {
            _resetGraphic();

            // Nothing is built for a control 20 pixels wide or narrower, which leaves
            // BackgroundImage null.
            if (this.Width > 20)
            {
                // nLines counts data rows: the time/mode row, the on-analysis row and one row per
                // stream. The three heading bands are added separately, so nRows is StreamCount +
                // 5.
                int nLines = streamCount + 1 + 1;			// Heading + Anastime + Streams
                    int nRows = nLines + 3;	// ... + 3 title lines

                float fTitleHt, fDataHt;

                using (Graphics gr = this.CreateGraphics())
                {
                    fTitleHt = gr.MeasureString("Mg", titleFont).Height;
                    fDataHt = gr.MeasureString("Mg", this.Font).Height;

                    // Height is three title heights plus nLines data heights plus the border on
                    // both sides, enlarged by 25%. With StreamCount 7, a 20-pixel title, a
                    // 15-pixel data line and border width 2: 60 + 135 + 4 = 199, and 199 × 1.25
                    // truncates to 248.
                    float ht = fTitleHt * 3 + fDataHt * nLines;
                    ht += border.Width * 2;
                    ht *= 1.25f;

                    this.Size = new Size
                    (
                        this.Width,
                        (int)ht
                    );

                    gr.Dispose();
                }

                Bitmap bmp = new Bitmap(Width, Height);

                Rectangle rect = BorderInformation.DrawBorder(bmp, border);

                wdStreamTxt = rect.Width + 5;		// Text is larger than layout area.

                using (Graphics gr = Graphics.FromImage(bmp))
				{
					gr.FillRectangle(new SolidBrush(this.BackColor), rect);

					// Scales both row heights so the bands exactly fill the inner rectangle left
					// by the border; a measured total of 195 in an inner height of 240 gives a
					// ratio of about 1.23.
					float fRatio = rect.Height / (fTitleHt * 3 + fDataHt * nLines);
					fTitleHt *= fRatio;
					fDataHt *= fRatio;

					htStreamTxt = fDataHt;

					// Row order is title, time/mode, heading, on-analysis, heading, then one row
					// per stream starting at index 5.
					RectangleF[] rects = new RectangleF[nRows];
					float y = rect.Top;

					rects[0] = new RectangleF(rect.Left, y, rect.Width, fTitleHt);
					y += fTitleHt;
					rects[1] = new RectangleF(rect.Left, y, rect.Width, fDataHt);		// Anastime / Mode
					y += fDataHt;
					rects[2] = new RectangleF(rect.Left, y, rect.Width, fTitleHt);
					y += fTitleHt;
					rects[3] = new RectangleF(rect.Left, y, rect.Width, fDataHt);		// On Analysis
					y += fDataHt;
					rects[4] = new RectangleF(rect.Left, y, rect.Width, fTitleHt);
					y += fTitleHt;

					for (int i = 0; i < streamCount; i++)
					{
						rects[i + 5] = new RectangleF(rect.Left, y, rect.Width, fDataHt);
						y += fDataHt;
					}

					SolidBrush br = new SolidBrush(titleBackColor);
					gr.FillRectangle(br, rects[0]);
					gr.FillRectangle(br, rects[2]);		// Column Headings
					gr.FillRectangle(br, rects[4]);
					br.Dispose();

					for (int i = 0; i < rects.Length; i++) _drawThinBorder(gr, border, rects[i]);
					
					PointF pt2 = EDrawing.GetCentre(rects[2]);		// On Analysis
					PointF pt4 = EDrawing.GetCentre(rects[4]);		// On Queue

					SolidBrush brTitle = new SolidBrush(titleColor);

					// With Left 4 and Width 200, wd is 104, x1 is 56 and x2 is 160; the time and
					// mode values reuse these x positions under the two titles.
					float wd = rects[0].Left + rects[0].Width / 2;
					float x1 = rects[0].Left + (wd) / 2;
					float x2 = rects[0].Left + wd + (wd) / 2;

					EDrawing.DrawText(gr, Language.Name(465), titleFont, brTitle, x1, rects[0].Top + 2);
					EDrawing.DrawText(gr, Language.Name(466), titleFont, brTitle, x2, rects[0].Top + 2);

					EDrawing.DrawText(gr, Language.Name(467), titleFont, brTitle, pt2);
					EDrawing.DrawText(gr, Language.Name(468), titleFont, brTitle, pt4);


					brTitle.Dispose();

					// The time and mode values sit 2 pixels below the middle of row 1.
					y = rects[1].Y + fDataHt / 2 + 2;

					ptAnaTime = new PointF(x1, y);
					ptMode = new PointF(x2, y);

					// Stream text starts one pixel inside the left edge of its row and two pixels
					// below its top.
					ptOnAnalysis = new PointF(rects[3].Left + 1, rects[3].Top + 2);

					ptStreams = new PointF[streamCount];

					for (int i = 0; i < ptStreams.Length; i++)
					{
						ptStreams[i] = new PointF(rects[i + 5].Left + 1, rects[i + 5].Top + 2);
					}

					// In the designer, sample text is painted into the bitmap itself to preview
					// the layout and colours.
					if (this.DesignMode)
					{
						EDrawing.DrawText(gr, "000 of 380", Font, bOnAnalysis, ptAnaTime);
						EDrawing.DrawText(gr, "Analysis", Font, bMode, ptMode);

						_drawLeft(gr, "Stream #1", Font, bOnAnalysis, ptOnAnalysis, 0, 0);
						// The guards keep ptStreams indexes inside the array when StreamCount is 0
						// or 1.
						if (streamCount > 0) _drawLeft(gr, "Stream #2", Font, bOnPurge, ptStreams[0], 0, 0);
						if (streamCount > 1) _drawLeft(gr, "Stream #3", Font, bInQueue, ptStreams[1], 0, 0);
					}

					gr.Dispose();
				}

				this.BackgroundImage = bmp;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws at offset zero on the control's own surface; Paint's offsets let other callers
            // place it elsewhere.
            Paint(e.Graphics, 0, 0);
        }

        /// <summary>
        /// These brushes are static, so all instances share them, and nothing here disposes them.
        /// </summary>
        private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
        private static SolidBrush bOnPurge = new SolidBrush(Color.Yellow);
        private static SolidBrush bInQueue = new SolidBrush(Color.Red);
        private static SolidBrush bMode = new SolidBrush(Color.Cyan);
        /// <summary>
        /// NoWrap keeps each stream name on one line, clipped to the box that _drawLeft builds.
        /// </summary>
        private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);

        /// <summary>
        /// Size of each stream text box, set by _buildGraphic; both values stay 0 until it runs.
        /// </summary>
        private float wdStreamTxt;
        private float htStreamTxt;

        /// <summary>
        /// Draws text left-aligned in a box at pt shifted by x and y, sized by wdStreamTxt and
        /// htStreamTxt. Null text is skipped, which is how cleared queue slots disappear.
        /// </summary>
        private void _drawLeft(Graphics gr, string text, Font font, SolidBrush br, PointF pt, float x, float y)
        {
            if (text != null)
            {
                RectangleF rect = new RectangleF(x + pt.X, y + pt.Y, this.wdStreamTxt, this.htStreamTxt);
                gr.DrawString(text, font, br, rect, pFmt);
            }
        }

        /// <summary>
        /// Outlines a row in the inner border colour, then adds two-pixel bottom and right edges in
        /// the outer colour for a shaded look.
        /// </summary>
        private static void _drawThinBorder(Graphics gr, BorderInformation border, RectangleF rect)
        {
            gr.DrawRectangle(new Pen(border.ColorInside), rect.X + 0, rect.Y + 0, rect.Width - 0, rect.Height - 0);

            Pen p = new Pen(border.ColorOutside);

            gr.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Left + 1, rect.Bottom - 1, rect.Right, rect.Bottom - 1);

            gr.DrawLine(p, rect.Right, rect.Top, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Right - 1, rect.Top + 1, rect.Right - 1, rect.Bottom);
        }
    }
}
