/*
 * Draws a two-column analysis status panel with a queue of up to ten waiting streams beneath it.
 * The static frame is rendered once into BackgroundImage: the border, the title rows and headings,
 * and the divider between the two analysis columns. Each Paint then draws only the changing text
 * at points computed during that build. RefreshOutputX copies both analysers' names, purge state,
 * elapsed time and mode, plus the queue entries, into fields that Paint reads. Changing a style
 * property discards the cached image, so the next Paint rebuilds the frame and recomputes every
 * text point first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    using Mibedor.Devices;
	using Mibedor.ICE.MFC.Decorations;
    using Mibedor.ICE.MFC.Decorations.Geometrics;

	
	#region Class DeviceControlAnalysisSequence

    internal class DeviceControlAnalysisSequence : DeviceControl
	{
		private const string defaultName = "Discrete Input";
		/// <summary>
		/// Sets both the queue array length and the number of queue rows laid out, so queue,
		/// ptQItems and rows 4 to 13 stay index-aligned.
		/// </summary>
		private const int maxAnalysis = 10;

        /// <summary>
        /// Shared by every instance; the brush chosen shows whether an entry is under analysis,
        /// purging, queued or a mode string.
        /// </summary>
        private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
        private static SolidBrush bOnPurge = new SolidBrush(Color.Yellow);
        private static SolidBrush bInQueue = new SolidBrush(Color.Red);
        private static SolidBrush bMode = new SolidBrush(Color.Cyan);

        /// <summary>
        /// Text to draw plus a purge flag that switches its brush from green or red to yellow.
        /// </summary>
        private struct sDat {
            public bool IsPurging;
            public string Text;
        }

		private sDat primaryDat, secondaryDat;
		private string aTime1 = null, aTime2 = null;
		private string aMode1 = null, aMode2 = null;

        private PointF ptOnAnalysis1, ptOnAnalysis2;
        private PointF ptAnaTime1, ptMode1;
        private PointF ptAnaTime2, ptMode2;
        private PointF[] ptQItems;
        private sDat[] queue = new sDat[maxAnalysis];
        /// <summary>
        /// Layout box used by _drawLeft for queue text; set by _buildGraphic, so it is zero until
        /// the first build.
        /// </summary>
        private float wdStreamTxt, htStreamTxt;

        private BorderInformation border = new BorderInformation();
        private Font titleFont = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        private Color titleColor = Color.WhiteSmoke;
        private Color titleBackColor = Color.Gray;


        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BorderInformation Border
        {
			get { return border; }
			set
            {
                // A null border is ignored, so Border never becomes null and _buildGraphic can
                // read its width.
                if (value != null) {
				    border = value;
				    _resetGraphic();
		        }
			}
		}
		
		public Font TitleFont
        {
			get { return titleFont; }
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
        /// Builds the frame right away so point fields exist before any output refresh is painted.
        /// </summary>
        public override bool Initialize(IDeviceObject iObj)
        {
            _buildGraphic();
            return true;
        }

        public override void RefreshOutput(ICoreResults iRes) { }

        /// <summary>
        /// Analysis IDs are indexes into the setup analyses list, and an ID past the end shows as
        /// empty text. A column counts as purging only when its current analysis is also the one
        /// being purged and purge ticks remain.
        /// </summary>
        public void RefreshOutputX(ICoreResultsF iRes)
        {
            ICoreResultsF r = iRes;
            IHybridAnalyses ia = iRes.App[SectionCode.Setup_Analyses] as IHybridAnalyses;

            primaryDat.Text = r.Stats1.AnalysisID < ia.Array.Count ? ia.Array[r.Stats1.AnalysisID].Name : String.Empty;
            primaryDat.IsPurging = r.Stats1.AnalysisID == r.Stats1.PurgingAnalysisID && r.Stats1.PurgeTicksRemaining.Value != 0;

            secondaryDat.Text = r.Stats2.AnalysisID < ia.Array.Count ? ia.Array[r.Stats2.AnalysisID].Name : String.Empty;
            secondaryDat.IsPurging = r.Stats2.AnalysisID == r.Stats2.PurgingAnalysisID && r.Stats2.PurgeTicksRemaining.Value != 0;

            aTime1 = String.Format("{0} of {1}", r.Stats1.Elapsed.Text, r.Stats1.Cycle.Text);
            aTime2 = String.Format("{0} of {1}", r.Stats2.Elapsed.Text, r.Stats2.Cycle.Text);

            aMode1 = r.Stats1.AnalysisState;
            aMode2 = r.Stats2.AnalysisState;

            // Reads the first ten StreamQueue slots; a StreamID of maxAnalysis or more marks the
            // slot empty, and its null Text makes Paint skip that row.
            for (int i = 0; i < queue.Length; i++) {
                if (r.StreamQueue[i].StreamID < maxAnalysis)
                {
                    byte sid = r.StreamQueue[i].StreamID;

                    // A queued stream shows yellow when either analyser is purging that stream
                    // while analysing a different one.
                    if (r.Stats1.AnalysisID != sid && r.Stats1.PurgingAnalysisID == sid) queue[i].IsPurging = true;
                    else if (r.Stats2.AnalysisID != sid && r.Stats2.PurgingAnalysisID == sid) queue[i].IsPurging = true;
                    else queue[i].IsPurging = false;
                    
                    queue[i].Text = r.App.GetStreamTextInQueue(r.StreamQueue, i);
                } else queue[i].Text = null;
            }
        }
		
		public override void Paint(Graphics gr, int left, int top)
		{
            // A reset style property leaves BackgroundImage null, so painting triggers the
            // rebuild; if Width is 20 or less nothing is built and no text is drawn.
            if (BackgroundImage == null) _buildGraphic();
            if (BackgroundImage != null) {
                float x = left, y = top;
                // Text points are relative to the control; left and top are passed through so the
                // same layout can be drawn at an offset.
                EDrawing.DrawText(gr, primaryDat.Text, Font, primaryDat.IsPurging ? bOnPurge : bOnAnalysis, ptOnAnalysis1, x, y);
                EDrawing.DrawText(gr, secondaryDat.Text, Font, secondaryDat.IsPurging ? bOnPurge : bOnAnalysis, ptOnAnalysis2, x, y);

                EDrawing.DrawText(gr, aTime1, Font, bOnAnalysis, ptAnaTime1, x, y);
                EDrawing.DrawText(gr, aMode1, Font, bMode, ptMode1, x, y);
                EDrawing.DrawText(gr, aTime2, Font, bOnAnalysis, ptAnaTime2, x, y);
                EDrawing.DrawText(gr, aMode2, Font, bMode, ptMode2, x, y);

                for (int i = 0; i < queue.Length; i++) if (queue[i].Text != null) _drawLeft(gr, queue[i].Text, Font, queue[i].IsPurging ? bOnPurge : bInQueue, ptQItems[i], x, y);
            }
		}

        #region --- Graphics ---

		protected override void _resetGraphic()
		{
			// Dispose releases the bitmap's GDI resources; nulling the reference is what signals
			// Paint to rebuild.
			if (BackgroundImage != null) BackgroundImage.Dispose();
			
			BackgroundImage = null;
		}
		
		protected override void _buildGraphic()
		{
			_resetGraphic();

			// Below this width no layout is attempted and the previous image stays discarded.
			if (Width > 20) {
                #region Definition

                const int titleLines = 2;
                const int streamLines = 12;
                // Fourteen rows: two title rows and twelve text rows, which are the names row, the
                // time and mode row, and the ten queue rows.
                const int lines = titleLines + streamLines;


                // Calculate Sizing so that we slightly exceed the 1:1.25 ratio (width to height) at the end.
                //

                float titleLineHt, streamLineHt, boxHt;

                using (Graphics g = this.CreateGraphics()) {
                    
                    titleLineHt = g.MeasureString("Mg", titleFont).Height;
                    streamLineHt = g.MeasureString("Mg", Font).Height;

                    boxHt = (titleLineHt * titleLines) + (streamLineHt * streamLines);

                    float borderHt = boxHt + border.Width * 2;
                    float totalHt = borderHt * 1.25f;

                    // Only the height is forced; width stays as set, so the control's height
                    // follows its font sizes.
                    Size = new Size(Width, (int)totalHt);

                    g.Dispose();
                }

                Bitmap bitmap = new Bitmap(Width, Height);


                // DrawBorder returns the inner area left after the border, and every row is laid
                // out inside it.
                Rectangle borderRect = BorderInformation.DrawBorder(bitmap, border);

                // Queue text boxes span the full inner width plus five pixels.
                wdStreamTxt = borderRect.Width + 5; // a little bit wider so we don't look too compact


                #endregion


                using (Graphics g = Graphics.FromImage(bitmap)) {

                    
                    #region Measurements and Locations

                    g.FillRectangle(new SolidBrush(BackColor), borderRect);

                    // Now Recreate the Line Heights based upon the Proportions...

                    float boxPropAdj = borderRect.Height / boxHt;

                    titleLineHt = titleLineHt * boxPropAdj;
                    streamLineHt = streamLineHt * boxPropAdj;

                    htStreamTxt = streamLineHt;
                    
                    // Row 0 holds the column headings, row 1 the analysis names, row 2 times and
                    // modes, row 3 the queue heading, and rows 4 to 13 the queue entries.
                    RectangleF[] rects = new RectangleF[lines];

                    float top = borderRect.Top;

                    rects[0] = new RectangleF(borderRect.Left, top, borderRect.Width, titleLineHt); top += titleLineHt;
                    rects[1] = new RectangleF(borderRect.Left, top, borderRect.Width, streamLineHt); top += streamLineHt;
                    rects[2] = new RectangleF(borderRect.Left, top, borderRect.Width, streamLineHt); top += streamLineHt;
                    rects[3] = new RectangleF(borderRect.Left, top, borderRect.Width, titleLineHt); top += titleLineHt;

                    for (int i = 0; i < maxAnalysis; i++) {
                        rects[i + 4] = new RectangleF(borderRect.Left, top, borderRect.Width, streamLineHt);
                        top += streamLineHt;
                    }


                    #endregion


                    #region Drawing

                    using (SolidBrush bgColor = new SolidBrush(titleBackColor)) {
                        g.FillRectangle(bgColor, rects[0]);
                        g.FillRectangle(bgColor, rects[3]);
                        bgColor.Dispose();
                    }

                    Pen p = new Pen(border.ColorOutside);

                    for (int i = 0; i < rects.Length; i++) _drawThinBorder(g, p, border, rects[i]);

                    PointF cRect1 = EDrawing.GetCentre(rects[0]);
                    PointF cRect4 = EDrawing.GetCentre(rects[3]);

                    SolidBrush textColor = new SolidBrush(titleColor);

                    // Example with Left 0 and Width 200: divider at x 100, first heading at 50,
                    // second at 150.
                    float cntrRect0_x = rects[0].Left + (rects[0].Width / 2);
                    float cntrRect0_Ax = rects[0].Left + cntrRect0_x / 2;
                    float cntrRect0_Px = rects[0].Left + cntrRect0_x + cntrRect0_x / 2;
                    EDrawing.DrawText(g, Language.Name(579), titleFont, textColor, cntrRect0_Ax, rects[0].Top + 2);
                    EDrawing.DrawText(g, Language.Name(580), titleFont, textColor, cntrRect0_Px, rects[0].Top + 2);
                    
                    // Three adjacent one-pixel lines form a three-pixel divider between the two
                    // analysis columns, running from the heading row through the time row.
                    g.DrawLine(p, cntrRect0_x - 1, rects[0].Top, cntrRect0_x - 1, rects[2].Bottom);
                    g.DrawLine(p, cntrRect0_x, rects[0].Top, cntrRect0_x, rects[2].Bottom);
                    g.DrawLine(p, cntrRect0_x + 1, rects[0].Top, cntrRect0_x + 1, rects[2].Bottom);
                    
                    EDrawing.DrawText(g, Language.Name(535), titleFont, textColor, cRect4);

                    textColor.Dispose();
                    p.Dispose();

                    #endregion


                    #region Set |Xs & Ys

                    // Moves text points half a stream line plus 2 pixels down from each row's top.
                    float fvAdj = streamLineHt / 2 + 2;

                    ptOnAnalysis1 = new PointF(cntrRect0_Ax, rects[1].Y + fvAdj);
                    ptOnAnalysis2 = new PointF(cntrRect0_Px, rects[1].Y + fvAdj);

                    // The time row is split into eighths: times at 1/8 and 5/8, modes at 3/8 and
                    // 7/8 minus 8 pixels. Example: width 200 gives 25, 67, 125 and 167.
                    float analysisLineWd = rects[3].Width / 8;

                    ptAnaTime1 = new PointF(rects[2].Left + (analysisLineWd * 1), rects[2].Y + fvAdj);
                    ptMode1 = new PointF(rects[2].Left + (analysisLineWd * 3) - 8, ptAnaTime1.Y);

                    ptAnaTime2 = new PointF(rects[2].Left + (analysisLineWd * 5), rects[2].Y + fvAdj);
                    ptMode2 = new PointF(rects[2].Left + (analysisLineWd * 7) - 8, ptAnaTime2.Y);
                    
                    ptQItems = new PointF[maxAnalysis];
                    // Queue text starts one pixel in and two down from its row, and is laid out in
                    // a wdStreamTxt by htStreamTxt box by _drawLeft.
                    for (int i = 0; i < ptQItems.Length; i++) ptQItems[i] = new PointF(rects[i + 4].Left + 1, rects[i + 4].Top + 2);


                    #endregion


                    #region Design Drawing

                    // At design time, sample values are baked into the bitmap so the layout can be
                    // previewed without live results.
                    if (DesignMode) {
                        EDrawing.DrawText(g, "Stream #1 Acid Gas (1 of 1)", Font, bOnAnalysis, ptOnAnalysis1);
                        EDrawing.DrawText(g, "Idle", Font, bOnAnalysis, ptOnAnalysis2);

                        EDrawing.DrawText(g, "0.00", Font, bOnAnalysis, ptAnaTime1);
                        EDrawing.DrawText(g, "0.00", Font, bOnAnalysis, ptAnaTime2);
                        
                        EDrawing.DrawText(g, "Analysis", Font, bOnAnalysis, ptMode1);
                        EDrawing.DrawText(g, "Analysis", Font, bOnAnalysis, ptMode2);

                        _drawLeft(g, "Stream #2", Font, bOnPurge, ptQItems[0], 0, 0);
                        _drawLeft(g, "Stream #3", Font, bInQueue, ptQItems[1], 0, 0);
                    }

                    #endregion


                    g.Dispose();
                }

                // The new bitmap replaces the disposed one, and Invalidate queues a repaint that
                // draws live text over it.
                BackgroundImage = bitmap;
				Invalidate();
			}
		}

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws with zero offsets, since the text points are already relative to the control.
            Paint(e.Graphics, 0, 0);
        }

        #endregion

        #region --- Drawing Operations ---

        /// <summary>
        /// Unlike EDrawing.DrawText with a point, this lays text into a fixed rectangle using pFmt,
        /// so a long stream name stays on one line within the box.
        /// </summary>
        void _drawLeft(Graphics gr, string text, Font font, SolidBrush br, PointF pt, float x, float y)
        {
            if (text != null) {
                RectangleF rf = new RectangleF(x + pt.X, y + pt.Y, wdStreamTxt, htStreamTxt);
                gr.DrawString(text, font, br, rf, pFmt);
            }
        }

        /// <summary>
        /// Outlines the row in the border's inside colour, then adds two-pixel bottom and right
        /// edges in the pen colour; the second line of each pair is offset one pixel inward.
        /// </summary>
        static void _drawThinBorder(Graphics gr, Pen p, BorderInformation border, RectangleF rect)
        {
            Pen transparent = new Pen(border.ColorInside);

            float x = rect.X + 0f, y = rect.Y + 0f;
            float wd = rect.Width - 0f, ht = rect.Height - 0f;
            
            // Internal Borders
            gr.DrawRectangle(transparent, x, y, wd, ht);
            
            // Bottom
            gr.DrawLine(p, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Left + 1, (rect.Bottom - 1), rect.Right, rect.Bottom - 1);
            
            // Right
            gr.DrawLine(p, rect.Right, rect.Top, rect.Right, rect.Bottom);
            gr.DrawLine(p, rect.Right - 1, (rect.Top + 1), (rect.Right - 1), rect.Bottom);
        }

        #endregion


        #region --- Working Variables ---

        /// <summary>
        /// NoWrap keeps each queue entry on one line inside its row box.
        /// </summary>
        private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);
		
		#endregion
	}
	#endregion
}
