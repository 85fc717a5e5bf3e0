/*
 * Lays out a text report, held as a list of lines with angle-bracket tags, into drawable objects,
 * and then paints them to a screen or to printed pages. GraphicsReport parses the lines once,
 * building plain strings, dashed rules and tab-separated grids. It advances a shared Pallete
 * cursor as it goes, so the final cursor Y gives the report height. The Draw methods then reuse
 * that Pallete, resetting its Graphics and Y, and each object draws itself and moves the cursor
 * down. PrintedReport splits the objects into pages by their measured heights and draws the title
 * bitmap and one page's objects for each print callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;


using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.Services
{
    public sealed class Reporting
    {
        const string tab = "\t";

        public Reporting()
        {

        }

        /// <summary>
        /// Shared drawing state passed to every object: the target surface, current font, brush and
        /// pen, the margins and the X/Y cursor that Draw calls move.
        /// </summary>
        private class Pallete
        {
            public Graphics GraphicsArea;
            public float LeftMargin, RightMargin, LineHeight;
            public Font TextFont;
            public Brush TextBrush;
            public Pen LinePen;
            public float X, Y;
            /// <summary>
            /// GraphicsArea is assigned before SetFont because SetFont measures with it;
            /// RightMargin and the cursor start at 0 until a caller sets them.
            /// </summary>
            public Pallete(Graphics gr, Font font, Brush brush, Pen pen)
            {
                GraphicsArea = gr;
                LeftMargin = 0;
                SetFont(font);
                TextBrush = brush;
                LinePen = pen;
            }
            public void CarrigeReturn()
            {
                X = LeftMargin;
            }
            public void LineFeed()
            {
                Y += LineHeight;
            }
            public void Tab(float width)
            {
                X += width;
            }
            public void SetFont(Font font)
            {
                TextFont = font;
                // The line pitch is the measured height of "0M" in the current font plus 2 pixels
                // of spacing, so any font change through SetFont also changes every later
                // LineFeed.
                LineHeight = GraphicsArea.MeasureString("0M", TextFont).Height + 2;
            }
        }

        /// <summary>
        /// Common shape of the report's laid-out items: Size.Height is what pagination and
        /// scrolling add up, and Draw paints at the Pallete cursor and moves it down.
        /// </summary>
        private interface IGraphicsObject
        {
            bool CanSync { get; }
            float Y { get; }
            System.Drawing.SizeF Size { get; }
            int LineCount { get; }
            void Draw(Pallete pallete);
        }
        /// <summary>
        /// A horizontal rule made of a repeated separator character, optionally with a caption
        /// centred in it; used for area breaks and "&lt;lineof:-&gt;" lines.
        /// </summary>
        private class GraphicsLineBreak : IGraphicsObject
        {
            Font font;
            System.Drawing.Brush brush;
            string separator;
            string text;

            float y;
            System.Drawing.SizeF sz;
            public bool CanSync { get { return true; } }
            public float Y { get { return y; } }
            public System.Drawing.SizeF Size { get { return sz; } }
            public int LineCount { get { return 1; } }
            public void Draw(Pallete pallete)
            {
                // Items whose top is more than 15 pixels above the visible area are not painted,
                // but the line feed below still runs so the cursor stays in step.
                if (pallete.Y >= -15)
                {
                    float wid = pallete.RightMargin - pallete.LeftMargin;

                    if (text != null)
                    {
                        // The caption is centred between the margins, and the separator fills the
                        // gap on each side: left from LeftMargin to the caption start, right from
                        // the caption end to RightMargin.
                        float xt = pallete.LeftMargin + wid / 2;

                        float x0 = xt - sz.Width / 2;
                        pallete.GraphicsArea.DrawString(text, font, brush, x0, pallete.Y);

                        wid = x0 - pallete.LeftMargin;
                        // The 255-character separator is laid out inside a one-line rectangle, so
                        // only the part that fits the rectangle's width shows.
                        RectangleF r0 = new System.Drawing.RectangleF(pallete.LeftMargin, pallete.Y, wid, pallete.LineHeight);
                        pallete.GraphicsArea.DrawString(separator, font, brush, r0);

                        x0 += sz.Width;
                        wid = pallete.RightMargin - x0;
                        RectangleF r1 = new System.Drawing.RectangleF(x0, pallete.Y, wid, pallete.LineHeight);
                        pallete.GraphicsArea.DrawString(separator, font, brush, r1);
                    }
                    else
                    {
                        RectangleF r = new System.Drawing.RectangleF(pallete.LeftMargin, pallete.Y, wid, pallete.LineHeight);
                        pallete.GraphicsArea.DrawString(separator, font, brush, r);
                    }
                }
                pallete.LineFeed();
            }
            /// <summary>
            /// Captures the Pallete's current font and brush, so a font pushed just before
            /// construction styles the rule and caption.
            /// </summary>
            public GraphicsLineBreak(string word, char sepChar, Pallete pallete)
            {
                font = pallete.TextFont;
                brush = pallete.TextBrush;
                separator = new string(sepChar, 255);
                text = word;

                // An empty or null caption is measured as "M" so the rule still has a real height;
                // the stored text stays null so Draw takes the full-width branch.
                if (string.IsNullOrEmpty(word)) word = "M";

                y = pallete.Y;
                sz = pallete.GraphicsArea.MeasureString(word, font);

                pallete.LineFeed();
            }
        }
        /// <summary>
        /// A single line of text, used both for body lines and for each cell and header piece of a
        /// grid.
        /// </summary>
        private class GraphicsString : IGraphicsObject
        {
            Font font;
            System.Drawing.Brush brush;
            string text;
            float y;
            SizeF sz;
            public string Value { get { return text; } }
            /// <summary>
            /// Replaces the text and width but keeps the measured height; used when header pieces
            /// are merged and remeasured.
            /// </summary>
            public void SetData(string value, float width)
            {
                text = value;
                sz = new System.Drawing.SizeF(width, sz.Height);
            }
            public bool CanSync { get { return false; } }
            public float Y { get { return y; } }
            public System.Drawing.SizeF Size { get { return sz; } }
            public int LineCount { get { return 1; } }
            /// <summary>
            /// Draws at the cursor's X, which the caller has set by a carriage return or by grid
            /// tabbing.
            /// </summary>
            public void Draw(Pallete pallete)
            {
                if (pallete.Y >= -15) pallete.GraphicsArea.DrawString(text, font, brush, pallete.X, pallete.Y);
                pallete.LineFeed();
            }
            public GraphicsString(string word, Pallete pallete)
            {
                font = pallete.TextFont;
                brush = pallete.TextBrush;
                this.text = word;
                // Empty text is measured as "M" so blank lines and empty cells still take one line
                // of height.
                if (string.IsNullOrEmpty(word)) word = "M";
                this.y = 0;
                this.sz = pallete.GraphicsArea.MeasureString(word, this.font);
            }

            public override string ToString()
            {
                return string.Format("{0} - {1}", text, sz.Width);
            }
        }

        /// <summary>
        /// A table built from a header line and the tab-separated rows that follow it; header text
        /// is wrapped into several lines to fit each column's width.
        /// </summary>
        private class GraphicsGrid : IGraphicsObject
        {
            private struct ColumnHeader
            {
                public string Name;
                public GraphicsString[] Values;
                public float GraphicsWidth;

                /// <summary>
                /// Column width starts at the widest data cell, given as minWidth, grows to fit the
                /// longest header piece, then gets 3 pixels of padding.
                /// </summary>
                public void SetData(string text, Pallete pallete, float minWidth)
                {
                    this.Name = text.TrimStart(' ').TrimEnd(' ');
                    this.Values = _split(this.Name, pallete);

                    GraphicsWidth = minWidth;
                    int i = 0;
                    float w;
                    while (i < Values.Length)
                    {
                        w = GraphicsWidth;
                        GraphicsWidth = Math.Max(w, Values[i].Size.Width);
                        i++;
                    }
                    // Rejoins pieces that fit within the column width and reverses them, so header
                    // index 0 is the bottom header line.
                    Values = _mend(Values, pallete, GraphicsWidth);
                    GraphicsWidth += 3;
                }

                /// <summary>
                /// Splits header text on spaces, but keeps words of two characters or fewer
                /// attached to a neighbour. For example "No of Items" gives "No of" and "Items",
                /// and "Unit Price ea" gives "Unit" and "Price ea".
                /// </summary>
                private static GraphicsString[] _split(string text, Pallete pallete)
                {
                    string[] words = text.Split(' ');
                    List<string> texts = new List<string>();
                    for (int i = 0; i < words.Length; i++)
                    {
                        // A short word that opens the text has no previous piece to join, so it is
                        // paired with the next word and that word is skipped.
                        if (words[i].Length > 2)
                            texts.Add(words[i]);
                        else if (texts.Count > 0)
                            texts[texts.Count - 1] = string.Format("{0} {1}", texts[texts.Count - 1], words[i]);
                        else if (i < words.Length - 1)
                        {
                            texts.Add(string.Format("{0} {1}", words[i], words[i + 1]));
                            i++;
                        }
                        else
                            texts.Add(words[i]);
                    }
                    GraphicsString[] ret = new GraphicsString[texts.Count];
                    for (int i = 0; i < ret.Length; i++)
                        ret[i] = new GraphicsString(texts[i], pallete);
                    return ret;
                }
                /// <summary>
                /// Greedy merge: while a piece is narrower than the column, it tries joining the
                /// next piece with a space. If the measured result is still narrower, the join is
                /// kept and the same index is tried again; otherwise the loop moves on.
                /// </summary>
                private static GraphicsString[] _mend(GraphicsString[] values, Pallete pallete, float fixedWidth)
                {
                    List<GraphicsString> vals = new List<GraphicsString>(values);

                    int r = 0;
                    while (r < vals.Count - 1)
                    {
                        if (vals[r].Size.Width < fixedWidth)
                        {
                            string test = string.Format("{0} {1}", vals[r].Value, vals[r + 1].Value);
                            float testWidth = pallete.GraphicsArea.MeasureString(test, pallete.TextFont).Width;
                            if (testWidth < fixedWidth)
                            {
                                (vals[r] as GraphicsString).SetData(test, testWidth);
                                vals.RemoveAt(r + 1);
                            }
                            else
                                r++;
                        }
                        else
                            r++;
                    }
                    if (vals.Count > 1)
                        vals.Reverse();
                    return vals.ToArray();
                }

                public override string ToString()
                {
                    return string.Format("Column Header {0} - {1}", Name, GraphicsWidth);
                }
            }
            /// <summary>
            /// One data row; each tab-separated field becomes a GraphicsString measured in the
            /// current font.
            /// </summary>
            private struct TextRow
            {
                public GraphicsString[] Values;
                public TextRow(string line, Pallete pallete)
                {
                    string[] words = line.Split('\t');
                    this.Values = new GraphicsString[words.Length];
                    for (int i = 0; i < Values.Length; i++)
                    {
                        this.Values[i] = new GraphicsString(words[i], pallete);
                    }
                }
            }

            private ColumnHeader[] columnHeaders;
            private TextRow[] rows;

            /// <summary>
            /// Indices into the report's line list: the header text line and the first line after
            /// the grid, which _parse resumes from.
            /// </summary>
            private int firstLineIndex, lastLineIndex;
            private int columnLineCount, lineCount;

            private Font font;
            private System.Drawing.Brush brush;
            private float y;
            private System.Drawing.SizeF sz;

            public int FirstLine { get { return firstLineIndex; } }
            public int LastLine { get { return lastLineIndex; } }
            public int ColumnLineCount { get { return columnLineCount; } }

            public int ColumnCount { get { return columnHeaders.Length; } }
            public int RowCount { get { return rows.Length; } }
            /// <summary>
            /// Addresses header lines first and then data rows as one sequence of lines: row
            /// numbers below columnLineCount are header lines, and the rest are data rows offset by
            /// columnLineCount.
            /// </summary>
            public GraphicsString LineText(int row, int column)
            {
                if (row < columnLineCount)
                {
                    row = columnLineCount - 1 - row;
                    if (columnHeaders[column].Values.Length > row)
                        return columnHeaders[column].Values[row];
                    else
                        return null;
                }
                else
                {
                    row -= columnLineCount;
                    return rows[row].Values[column];
                }
            }
            public GraphicsString ColumnText(int row, int column)
            {
                // Flips the top-down line number into the bottom-up storage order of the header
                // pieces; it returns null when this column has fewer header lines than the tallest
                // one.
                row = columnLineCount - 1 - row;
                if (columnHeaders[column].Values.Length > row)
                    return columnHeaders[column].Values[row];
                else
                    return null;
            }
            public GraphicsString RowText(int row, int column)
            {
                return rows[row].Values[column];
            }
            public float ColumnWidth(int column)
            {
                return columnHeaders[column].GraphicsWidth;
            }

            public bool CanSync { get { return true; } }
            public float Y { get { return y; } }
            public System.Drawing.SizeF Size { get { return sz; } }
            public int LineCount { get { return lineCount; } }
            public void Draw(Pallete pallete)
            {
                _draw(this, pallete);
            }
            public GraphicsGrid(Pallete pallete, List<string> lines, int lineIndex)
            {
                _build(this, pallete, lines, lineIndex);
            }
            /// <summary>
            /// Builds the grid from the header line at lineIndex and the tab-separated rows after
            /// it. pallete.Y advances one line per header line and one per accepted row.
            /// </summary>
            private static void _build(GraphicsGrid grid, Pallete pallete, List<string> lines, int lineIndex)
            {
                // y records the cursor where the grid starts in the layout pass; font and brush
                // are captured now, so later push/pop tags do not affect the grid.
                grid.y = pallete.Y;
                grid.font = pallete.TextFont;
                grid.brush = pallete.TextBrush;
                grid.firstLineIndex = lineIndex;

                string[] headers = lines[lineIndex].Split('\t');
                for (int i = 0; i < headers.Length; i++) headers[i] = headers[i].TrimStart(' ').TrimEnd(' ');
                float[] minimumWidth = new float[headers.Length];
                // One line feed for the header line here; extra header lines are fed after the
                // column headers are wrapped, further down.
                pallete.LineFeed();
                lineIndex++;

                List<TextRow> rowItems = new List<TextRow>();
                string rln = null;
                while (lineIndex < lines.Count)
                {
                    rln = lines[lineIndex++];
                    // A <gridender> line that ends the grid is counted as consumed, so
                    // lastLineIndex points past it. An <areabreak> line is left for _parse.
                    if (rln == null || rln == "<gridender>" || rln == "<areabreak>")
                    {
                        if (rln == "<areabreak>") lineIndex--;
                        break;
                    }
                    TextRow r = new TextRow(rln, pallete);

                    // A row only joins the grid if it has exactly as many fields as the header,
                    // and each accepted row widens the column minima.
                    if (r.Values.Length == headers.Length)
                    {
                        for (int i = 0; i < minimumWidth.Length; i++) minimumWidth[i] = Math.Max(r.Values[i].Size.Width, minimumWidth[i]);
                        rowItems.Add(r);
                        pallete.LineFeed();
                    }
                    else
                    {
                        // A row with a different field count ends the grid and is handed back
                        // unread, so _parse handles it as an ordinary line or tag.
                        lineIndex--;
                        break;
                    }
                }
                grid.lastLineIndex = lineIndex;

                float totalWidth = 0;
                grid.rows = rowItems.ToArray();
                grid.columnHeaders = new ColumnHeader[headers.Length];
                grid.columnLineCount = 0;
                for (int j = 0; j < grid.columnHeaders.Length; j++)
                {
                    grid.columnHeaders[j].SetData(headers[j], pallete, minimumWidth[j]);
                    totalWidth += grid.columnHeaders[j].GraphicsWidth;
                    if (grid.columnHeaders[j].Values.Length > grid.columnLineCount) grid.columnLineCount = grid.columnHeaders[j].Values.Length;
                }
                // Starts at 1 because the first header line was already fed before the rows were
                // read.
                for (int k = 1; k < grid.columnLineCount; k++) pallete.LineFeed();
                grid.lineCount = grid.columnLineCount + grid.rows.Length;

                System.Drawing.SizeF c0 = pallete.GraphicsArea.MeasureString("M", grid.font);
                // The height counts lineCount lines at the height of "M" in the grid font, which
                // is the value Paginate and the scroll skipping in Draw add up.
                grid.sz = new System.Drawing.SizeF(totalWidth, c0.Height * grid.lineCount);
            }
            /// <summary>
            /// Paints header lines centred in each column, a rule under the headers, right-aligned
            /// rows each followed by a rule, and then vertical column lines from the header rule to
            /// the last row rule.
            /// </summary>
            private static void _draw(GraphicsGrid grid, Pallete pallete)
            {
                if (grid.columnHeaders != null)
                {
                    // Sets the shared pen, so later objects drawn with LinePen also draw solid
                    // lines.
                    pallete.LinePen.DashStyle = DashStyle.Solid;

                    for (int ln = 0; ln < grid.columnLineCount; ln++)
                    {
                        pallete.CarrigeReturn();
                        for (int i = 0; i < grid.columnHeaders.Length; i++)
                        {
                            GraphicsString v = grid.ColumnText(ln, i);
                            float wid = grid.ColumnWidth(i);
                            if (v != null && pallete.Y >= -15)
                            {
                                // Centres the piece: column start plus half the column width minus
                                // half the text width.
                                float xx = pallete.X + (wid / 2) - (v.Size.Width / 2);
                                pallete.GraphicsArea.DrawString(v.Value, grid.font, grid.brush, xx, pallete.Y);
                            }
                            pallete.Tab(wid);
                        }
                        pallete.LineFeed();
                    }
                    // This works out to two pixels above the current cursor Y, just below the last
                    // header line.
                    float y = pallete.Y - pallete.LineHeight; y += pallete.LineHeight - 2;
                    if (pallete.Y >= -15) pallete.GraphicsArea.DrawLine(pallete.LinePen, pallete.LeftMargin, y, pallete.LeftMargin + grid.Size.Width, y);
                    // Top end of the vertical column lines, one pixel below the cursor after the
                    // header lines.
                    float y0 = pallete.Y - 1;
                    //	render the standard text rows
                    for (int x = 0; x < grid.rows.Length; x++)
                    {
                        pallete.CarrigeReturn();
                        for (int i = 0; i < grid.columnHeaders.Length; i++)
                        {
                            GraphicsString v = grid.RowText(x, i);
                            float wid = grid.ColumnWidth(i);
                            // Right-aligns each cell with 2 pixels of space before the column's
                            // right edge.
                            float xx = pallete.X + (wid - v.Size.Width) - 2;
                            if (pallete.Y >= -15) pallete.GraphicsArea.DrawString(v.Value, grid.font, grid.brush, xx, pallete.Y);
                            pallete.Tab(wid);
                        }
                        pallete.LineFeed();
                        y = pallete.Y - 2;
                        if (pallete.Y >= -15) pallete.GraphicsArea.DrawLine(pallete.LinePen, pallete.LeftMargin, y, pallete.LeftMargin + grid.Size.Width, y);
                    }
                    pallete.CarrigeReturn();
                    y = pallete.Y - 2;

                    float tabHgt = y;


                    // Draws one vertical line at each column's left edge; after the loop X sits at
                    // the grid's right edge, where the closing line is drawn.
                    for (int i = 0; i < grid.columnHeaders.Length; i++)
                    {
                        if (pallete.Y >= -15) pallete.GraphicsArea.DrawLine(pallete.LinePen, pallete.X, y0, pallete.X, tabHgt);
                        pallete.Tab(grid.ColumnWidth(i));
                    }
                    pallete.GraphicsArea.DrawLine(pallete.LinePen, pallete.X, y0, pallete.X, tabHgt);
                }

            }
        }

        /// <summary>
        /// Owns the parsed object list and the Pallete and exposes size, pagination and drawing for
        /// screen or print.
        /// </summary>
        public class GraphicsReport : IDisposable
        {
            ReportDocument doc;
            Pallete pallete;

            Bitmap titleBlock;
            IGraphicsObject[] objects;
            float width, height;

            public GraphicsReport(ReportDocument rptDoc, Graphics gr, Font font, Brush brush, Pen pen)
            {
                this.doc = rptDoc;
                this.pallete = new Pallete(gr, font, brush, pen);
                this.titleBlock = _getTitleBlock(this.doc, pallete);
                // The title is built first and does not move the cursor, so the parse starts the
                // body layout at Y = 0.
                this.objects = _parse(this.doc, pallete);

                // After parsing, the cursor Y holds the total laid-out height; width is the widest
                // object's measured width.
                this.height = pallete.Y;
                this.width = 0;
                for (int i = 0; i < objects.Length; i++)
                    if (objects[i].Size.Width > width) width = objects[i].Size.Width;
            }
            public int Height { get { return (int)height; } }
            public int Width { get { return (int)width; } }
            public Bitmap TitleBlock { get { return titleBlock; } }
            public float LeftMargin
            {
                get { return this.pallete.LeftMargin; }
                set { this.pallete.LeftMargin = value; }
            }
            public float RightMargin
            {
                get { return this.pallete.RightMargin; }
                set { this.pallete.RightMargin = value; }
            }
            /// <summary>
            /// Packs consecutive objects into pages by their Size.Height. For example, with
            /// capacity 100 and heights 40, 40, 40 the result is [0,1] then [2], because the third
            /// object brings the total to 120 and starts a new page.
            /// </summary>
            public List<int[]> Paginate(Graphics gr, float pixelsPerPage)
            {
                List<int[]> ret = new List<int[]>();
                float p = 0;
                List<int> page = new List<int>();
                for (int i = 0; i < objects.Length; i++)
                {
                    p += objects[i].Size.Height;
                    if (p < pixelsPerPage)
                        page.Add(i);
                    else
                    {
                        ret.Add(page.ToArray());
                        page.Clear();
                        page.Add(i);
                        p = objects[i].Size.Height;
                    }
                }
                if (page.Count > 0)
                    ret.Add(page.ToArray());

                return ret;
            }
            /// <summary>
            /// Returns the summed height of all objects before the n-th line-break object, counting
            /// both area-break headers and "&lt;lineof:-&gt;" rules, and 0 when n is negative or
            /// there are not that many.
            /// </summary>
            public float CalculateYAtAreaBreak(int areaBreakIndex)
            {
                float p = 0;
                if (areaBreakIndex >= 0)
                {
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i] is GraphicsLineBreak)
                        {
                            if (areaBreakIndex == 0) return p;
                            else areaBreakIndex--;
                        }
                        p += objects[i].Size.Height;
                    }
                }
                return 0;
            }
            /// <summary>
            /// Screen drawing with a scroll offset y: the cursor starts at -y, whole objects above
            /// the top are skipped by their heights, and drawing stops once the cursor passes the
            /// clip height.
            /// </summary>
            public void Draw(Graphics gr, Rectangle clipRectangle, float y)
            {
                if (objects.Length > 0)
                {
                    pallete.GraphicsArea = gr;
                    pallete.Y = -y;
                    int i = 0;
                    // The skip loop stops before the last object, so at least one object is always
                    // drawn.
                    for (; i < objects.Length - 1; i++)
                    {
                        if (pallete.Y + objects[i].Size.Height >= 0) break;
                        pallete.Y += objects[i].Size.Height;
                    }
                    while (i < objects.Length && pallete.Y < clipRectangle.Height)
                    {
                        // Each object starts at the left margin because a grid leaves X at its
                        // right edge.
                        pallete.CarrigeReturn();
                        objects[i++].Draw(pallete);
                    }
                }
            }
            /// <summary>
            /// Print path: draws exactly the object indices chosen by Paginate, starting at the
            /// given Y.
            /// </summary>
            public void Draw(Graphics gr, int[] items, float y)
            {
                pallete.GraphicsArea = gr;
                pallete.Y = y;
                for (int i = 0; i < items.Length; i++)
                {
                    pallete.CarrigeReturn();
                    objects[items[i]].Draw(pallete);
                }
            }

            /// <summary>
            /// Turns each line into objects: area breaks become numbered rules in the header font,
            /// "&lt;gridheader&gt;" starts a grid, and "&lt;lineof:-&gt;" becomes a plain rule.
            /// Color and font tags change the Pallete for later lines, unknown tags are skipped,
            /// and any other line, empty included, becomes a text line.
            /// </summary>
            private static IGraphicsObject[] _parse(ReportDocument doc, Pallete pallete)
            {
                int page = 1;
                int pageCount = 0;
                Font headerFont = new Font("Microsoft Sans Serif", 9.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));

                List<IGraphicsObject> objs = new List<IGraphicsObject>();
                List<Brush> brushStack = new List<Brush>();
                List<Font> fontStack = new List<Font>();

                // Counted up front so every area-break caption can read "#n of total".
                for (int i = 0; i < doc.Info.Count; i++)
                    if (doc.Info[i] == "<areabreak>") pageCount++;

                int ln = 0;
                while (ln < doc.Info.Count)
                {
                    string item = doc.Info[ln];
                    ln++;
                    if (item.Length > 0 && item[0] == '<')
                    {
                        if (item == "<areabreak>")
                        {
                            _pushFont(pallete, fontStack, headerFont);
                            string hr = string.Format("#{0} of {1}", page, pageCount);
                            // The rule's constructor already feeds one line, and the LineFeed
                            // below adds a second, blank line after the caption.
                            objs.Add(new GraphicsLineBreak(hr, '-', pallete));
                            _popFont(pallete, fontStack);
                            page++;
                            pallete.LineFeed();
                        }
                        else if (item == "<gridheader>")
                        {
                            // ln already points past the "<gridheader>" tag, at the header text;
                            // the grid reports where parsing resumes.
                            GraphicsGrid g = new GraphicsGrid(pallete, doc.Info, ln);
                            ln = g.LastLine;
                            objs.Add(g);
                        }
                        else if (item == "<gridender>")
                        {
                            //	ignore
                        }
                        else if (item == "<lineof:->")
                        {
                            objs.Add(new GraphicsLineBreak(null, '-', pallete));
                            pallete.LineFeed();
                        }
                        else if (item.StartsWith("<colorpush:"))
                        {
                            // The value between the colon and ">" is handed to _pushColor as a
                            // whole number.
                            _pushColor(pallete, brushStack, item.Replace("<colorpush:", "").TrimEnd('>'));
                        }
                        else if (item == "<colorpop>")
                        {
                            _popColor(pallete, brushStack);
                        }
                        else if (item.StartsWith("<fontpush:"))
                        {
                            _pushFont(pallete, fontStack, item.Replace("<fontpush:", "").TrimEnd('>'));
                        }
                        else if (item == "<fontpop>")
                        {
                            _popFont(pallete, fontStack);
                        }
                    }
                    else
                    {
                        objs.Add(new GraphicsString(item, pallete));
                        pallete.LineFeed();
                    }
                }
                return objs.ToArray();
            }
            /// <summary>
            /// The text is parsed as a 32-bit ARGB value with the alpha in the high byte, so an
            /// opaque color is negative; for example -16776961 is 0xFF0000FF, opaque blue. The
            /// previous brush is saved for _popColor.
            /// </summary>
            private static void _pushColor(Pallete pallete, List<Brush> brushStack, string colorString)
            {
                brushStack.Add(pallete.TextBrush);
                int i = int.Parse(colorString);
                Color cr = Color.FromArgb(i);
                pallete.TextBrush = new SolidBrush(cr);
            }
            /// <summary>
            /// Popping with an empty stack leaves the brush unchanged.
            /// </summary>
            private static void _popColor(Pallete pallete, List<Brush> brushStack)
            {
                if (brushStack.Count > 0)
                {
                    pallete.TextBrush = brushStack[brushStack.Count - 1];
                    brushStack.RemoveAt(brushStack.Count - 1);
                }
            }
            private static void _pushFont(Pallete pallete, List<Font> fontStack, Font font)
            {
                // Converts the Font to the same "family,size,style" text that a "<fontpush:...>"
                // tag carries, with the size in invariant format so the parse below reads it back.
                _pushFont(pallete, fontStack, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", font.FontFamily.Name, font.Size, font.Style));
            }
            private static void _pushFont(Pallete pallete, List<Font> fontStack, string fontString)
            {
                fontStack.Add(pallete.TextFont);
                string[] t = fontString.Split(',');
                // Only the first three comma fields are read. A combined style such as "Bold,
                // Italic" splits into extra fields, so only "Bold" is matched.
                float pts = float.Parse(t[1], CultureInfo.InvariantCulture);
                FontStyle fStyle = FontStyle.Regular;
                string[] fsNames = System.Enum.GetNames(typeof(FontStyle));
                // GetNames and GetValues list the enum in the same order, so a matching name index
                // selects its value; a name that does not match leaves Regular.
                for (int i = 0; i < fsNames.Length; i++)
                    if (fsNames[i] == t[2])
                    {
                        Array arry = System.Enum.GetValues(typeof(FontStyle));
                        fStyle = (FontStyle)System.Enum.ToObject(typeof(FontStyle), arry.GetValue(i));
                        break;
                    }
                // SetFont also recomputes LineHeight, so later line feeds use the new font's
                // pitch.
                pallete.SetFont(new Font(t[0], pts, fStyle));
            }
            private static void _popFont(Pallete pallete, List<Font> fontStack)
            {
                if (fontStack.Count > 0)
                {
                    pallete.SetFont(fontStack[fontStack.Count - 1]);
                    fontStack.RemoveAt(fontStack.Count - 1);
                }
            }
            /// <summary>
            /// Renders the title lines and a creation stamp into a light-gray bitmap, or returns
            /// null when there is no document or no title.
            /// </summary>
            private static Bitmap _getTitleBlock(ReportDocument doc, Pallete pallete)
            {
                if (doc != null && doc.Title != null && doc.Title.Length > 0)
                {
                    List<string> lines = new List<string>();
                    for (int i = 0; i < doc.Title.Length; i++)
                    {
                        // A title entry may hold several lines; splitting on both CR and LF leaves
                        // empty entries for CRLF pairs, which the loop below drops.
                        string[] l = doc.Title[i].Split('\r', '\n');
                        //	we do not want empty lines
                        foreach (string t in l)
                            if (t.Length > 0) lines.Add(t);
                    }
                    Font ft = new Font("Microsoft Sans Serif", 9.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                    int hgt = (int)(pallete.GraphicsArea.MeasureString("0Mg", ft).Height + 1);
                    int wid = 0;
                    for (int i = 0; i < lines.Count; i++)
                        wid = Math.Max((int)pallete.GraphicsArea.MeasureString(lines[i], ft).Width, wid);
                    wid += 10;

                    // Room for the title lines, the creation line and a half line above and below.
                    // For example, 3 lines at 16 px give 16 * 5 = 80 px, with text starting at y =
                    // 8.
                    int fullHgt = (int)(hgt * (lines.Count + 2));
                    Bitmap ret = new Bitmap(wid, fullHgt, PixelFormat.Format32bppArgb);
                    float y = hgt / 2.0f;
                    using (Graphics gr = Graphics.FromImage(ret))
                    {
                        gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        gr.FillRectangle(System.Drawing.Brushes.LightGray, 0, 0, wid, fullHgt);
                        for (int i = 0; i < lines.Count; i++)
                        {
                            gr.DrawString(lines[i], ft, pallete.TextBrush, 2, y);
                            y += hgt;
                        }
                        // The creation stamp uses the long date form plus the hour and minute
                        // padded to two digits.
                        gr.DrawString(string.Format("Created: {0} {1:D2}:{2:D2}", doc.CreationDate.ToLongDateString(), doc.CreationDate.Hour, doc.CreationDate.Minute), ft, pallete.TextBrush, 2, y);
                        gr.Dispose();
                    }
                    return ret;
                }
                else
                    return null;
            }
            #region IDisposable Members

            public void Dispose()
            {

            }
            #endregion
        }

        /// <summary>
        /// PrintDocument that prints the report page by page, with the title bitmap on top of each
        /// page.
        /// </summary>
        public class PrintedReport : PrintDocument
        {
            GraphicsReport rpt;
            int topOfPage = 0;
            int currentPage = 0;
            List<int[]> pages = null;
            public PrintedReport(string name, GraphicsReport r)
            {
                this.DocumentName = name;
                this.rpt = r;
                // The body starts one pixel below the title, which is drawn at y = 1.
                if (rpt.TitleBlock != null)
                    topOfPage = rpt.TitleBlock.Height + 1;
            }
            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                // Resets the page counter for each print job.
                currentPage = 0;
            }
            protected override void OnQueryPageSettings(System.Drawing.Printing.QueryPageSettingsEventArgs e)
            {
                base.OnQueryPageSettings(e);
            }
            protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
            {
                // Pages are computed once, on the first page, and the list is kept after that.
                // Capacity is the bottom margin minus the title space minus 100; for example 1000
                // - 81 - 100 = 819.
                if (pages == null) pages = rpt.Paginate(e.Graphics, e.MarginBounds.Bottom - topOfPage - 100);
                if (currentPage < pages.Count)
                {
                    // Margins come from the printer page so rules and centred captions span the
                    // printable width.
                    rpt.LeftMargin = e.MarginBounds.Left;
                    rpt.RightMargin = e.MarginBounds.Right;

                    if(rpt.TitleBlock != null)
                        e.Graphics.DrawImageUnscaled(rpt.TitleBlock, (int)rpt.LeftMargin, 1);
                    // The body is drawn from topOfPage, measured from the page top, and then the
                    // counter moves to the next page.
                    rpt.Draw(e.Graphics, pages[currentPage++], topOfPage);
                }
                // Printing continues while page lists remain.
                e.HasMorePages = currentPage < pages.Count;
            }
        }

    }
}
