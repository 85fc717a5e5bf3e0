using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Drawing;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// Report output: the laid-out report for screen and printer, and the report as text.
    /// </summary>
    internal sealed class Reporting
    {
        /// <summary>
        /// Appends the report lines to sb, one per line. Lines starting with '&lt;' are left out,
        /// but each line still adds "\n", so the line count matches Info. Null or empty lines
        /// become blank lines.
        /// </summary>
        public static void ToStringBuilder(ReportDocument doc, StringBuilder sb)
        {
            foreach (string s in doc.Info)
            {
                if (!string.IsNullOrEmpty(s) && s[0] != '<')
                    sb.Append(s);
                sb.Append("\n");
            }
        }

        /// <summary>
        /// Replaces the clipboard contents with the report lines as text.
        /// </summary>
        public static void ToClipboard(ReportDocument doc)
        {
            Clipboard.Clear();
            StringBuilder sb = new StringBuilder();
            ToStringBuilder(doc, sb);
            Clipboard.SetData(DataFormats.Text, sb.ToString());
        }

        /// <summary>
        /// A report laid out once with a palette on a Graphics; drawn as one strip (screen) or
        /// page by page (printer).
        /// </summary>
        public class GraphicDocument : IDisposable
        {
            DrawingTools.Palette palette;
            ReportLayout layout;
            System.Drawing.Bitmap titleBlock;

            public GraphicDocument(ReportDocument rptDoc, System.Drawing.Graphics gr, Font font)
            {
                this.palette = new DrawingTools.Palette(gr, font);
                this.titleBlock = _getTitleBlock(rptDoc, gr, palette.TextBrush);
                this.layout = new ReportLayout(rptDoc, palette, font);
            }
            public ReportDocument Doc { get { return layout.Doc; } }
            public int Height { get { return layout.Height; } }
            public int Width { get { return layout.Width; } }
            public System.Drawing.Bitmap TitleBlock { get { return titleBlock; } }
            public float LeftMargin
            {
                get { return this.palette.LeftMargin; }
                set { this.palette.LeftMargin = value; }
            }
            public float RightMargin
            {
                get { return this.palette.RightMargin; }
                set { this.palette.RightMargin = value; }
            }
            /// <summary>
            /// Splits the report into pages of pixelsPerPage and returns the page count.
            /// </summary>
            public int Paginate1(System.Drawing.Graphics gr, float pixelsPerPage)
            {
                palette.SetGraphics(gr);
                return layout.Paginate(pixelsPerPage);
            }
            public float CalculateYAtAreaBreak(int areaBreakIndex)
            {
                return layout.CalculateYAtAreaBreak(areaBreakIndex);
            }
            /// <summary>
            /// Scroll drawing: y is the scroll offset.
            /// </summary>
            public void Draw(System.Drawing.Graphics gr, System.Drawing.Rectangle clipRectangle, float y)
            {
                palette.SetGraphics(gr);
                layout.Draw(y, (float)clipRectangle.Height);
            }
            /// <summary>
            /// Print drawing: draws page pageIndex of the last Paginate1 from position y.
            /// </summary>
            public void Draw(System.Drawing.Graphics gr, int pageIndex, float y)
            {
                palette.SetGraphics(gr);
                layout.Draw(y, pageIndex);
            }

            /// <summary>
            /// Returns null when there are no title entries. Callers check TitleBlock for null
            /// before reserving space or drawing it.
            /// </summary>
            private static System.Drawing.Bitmap _getTitleBlock(ReportDocument doc, System.Drawing.Graphics gr, System.Drawing.Brush brush)
            {
                if (doc != null && doc.Title != null && doc.Title.Length > 0)
                {
                    List<string> lines = new List<string>();
                    for (int i = 0; i < doc.Title.Length; i++)
                    {
                        // Title entries may contain line breaks. Each line becomes its own row and
                        // blank rows are dropped; so is an entry with no text (a configuration
                        // with no customer name).
                        string[] l = (doc.Title[i] ?? "").Split('\r', '\n');
                        //	we do not want empty lines
                        foreach (string t in l)
                            if (t.Length > 0) lines.Add(t);
                    }
                    System.Drawing.Font ft = new System.Drawing.Font("Microsoft Sans Serif", 9.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    int hgt = (int)(gr.MeasureString("0Mg", ft).Height + 1);
                    int wid = 0;
                    for (int i = 0; i < lines.Count; i++)
                        wid = Math.Max((int)gr.MeasureString(lines[i], ft).Width, wid);
                    // 10 units of padding are added to the widest line. Text is drawn 2 units from
                    // the left.
                    wid += 10;

                    // The bitmap is two lines taller than the title text. That gives a half-line
                    // top margin, the "Created" line, and a half-line at the bottom.
                    int fullHgt = hgt * (lines.Count + 2);
                    System.Drawing.Bitmap ret = new System.Drawing.Bitmap(wid, fullHgt, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    float y = hgt / 2.0f;
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(ret))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.FillRectangle(System.Drawing.Brushes.LightGray, 0, 0, wid, fullHgt);
                        for (int i = 0; i < lines.Count; i++)
                        {
                            g.DrawString(lines[i], ft, brush, 2, y);
                            y += hgt;
                        }
                        g.DrawString(string.Format("Created: {0} {1:D2}:{2:D2}", doc.CreationDate.ToLongDateString(), doc.CreationDate.Hour, doc.CreationDate.Minute), ft, brush, 2, y);
                    }
                    return ret;
                }
                else
                    return null;
            }
            #region IDisposable Members

            public void Dispose()
            {
                if (titleBlock != null) titleBlock.Dispose();
                titleBlock = null;
            }
            #endregion
        }
    }
}
