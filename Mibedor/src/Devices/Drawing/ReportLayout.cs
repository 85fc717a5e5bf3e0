/*
 * Turns a report document's list of text lines and inline tags into a flat sequence of measured
 * drawing objects: text lines, separator lines, area headers and tab-separated grids. It then
 * either draws them as one scrolling strip or splits them into pages. _parse runs once in the
 * constructor, and each object constructor measures itself with the palette's current font and
 * advances palette.Y, so the push/pop state at parse time fixes each object's font and the layout
 * height. Paginate must run before the page-index Draw overload, which otherwise draws nothing;
 * PaginateOld instead returns index lists for the int[] overload.
 */
using Mibedor.Devices.Dictionaries;
using Mibedor.Devices.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Mibedor.Devices.Drawing
{
    class ReportLayout
    {
        #region Members

        private ReportDocument rDoc;
        private IPalette iPalette;
        /// <summary>
        /// Objects in document order; pagination and the scrolling draw both walk this array by
        /// index, so its order is the reading order.
        /// </summary>
        private IGraphicsObject[] objects;
        /// <summary>
        /// Set once in the constructor as the pixel extent of the whole laid-out report.
        /// </summary>
        private float width, height;
        /// <summary>
        /// Null until Paginate runs; each call to Paginate replaces it with a fresh list.
        /// </summary>
        private  List<Page> pages;

        #endregion

        #region Properties

        public IPalette Palette
        {
            get { return iPalette; }
        }

        public ReportDocument Doc
        {
            get { return rDoc; }
        }

        public int Height
        {
            get
            {
                return (int)height;
            }

        }

        public int Width
        {
            get
            {
                return (int)width;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// textFont only seeds the bold area-break title font; every other object uses whatever
        /// font the palette holds when that object is parsed.
        /// </summary>
        public ReportLayout(ReportDocument rDoc, IPalette iPalette, Font textFont)
        {
            this.rDoc = rDoc;
            this.iPalette = iPalette;
            objects = ReportLayout._parse(this.rDoc, iPalette, textFont);
            // Each parsed object fed palette.Y by its own height, so Y here is the starting Y plus
            // the report's total height.
            height = this.iPalette.Y;
            width = 0;

            for (int x = 0; x < objects.Length; x++)
                if (objects[x].Width > width) width = objects[x].Width;
        }
        #endregion

        #region Pagination

        /// <summary>
        /// Groups objects into pages no taller than pixelsPerPage, looking up to two objects ahead
        /// so that a header, its title and a grid, or a title and its grid, stay together. Grids
        /// are split across pages by rows. prevObj is the current object, thisObj and nextObj are
        /// the next two (null past the end), and the page count is returned.
        /// </summary>
        public int Paginate(float pixelsPerPage)
        {
            pages = new List<Page>();
            Page page = addPage(pixelsPerPage);

            for (int y = 0; y < objects.Length; y++)
            {
                IGraphicsObject prevObj = objects[y];
                IGraphicsObject thisObj = objects.Length > y + 1 ? objects[y + 1] : null;
                IGraphicsObject nextObj = objects.Length > y + 2 ? objects[y + 2] : null;

                // Pattern of header, any object, then grid: all three are placed together when
                // they fit, otherwise the grid is split by rows. The closing y += 2 plus the
                // loop's y++ skip the two look-ahead objects consumed here.
                if (nextObj is GraphicsGrid && prevObj is GraphicsAreaHeader)
                {
                    if ((page.Height + (prevObj.Height + thisObj.Height + nextObj.Height)) < pixelsPerPage)
                    {
                        page.Add(prevObj);
                        page.Add(thisObj);
                        page.Add(nextObj);
                    }
                    else
                    {
                        // Page Breaks inside GraphicsGrid
                        GraphicsGrid gGrid = nextObj as GraphicsGrid;
                        // Later slices are captioned with the middle object's text plus " -
                        // Cont.", measured in the grid's font.
                        string contLabel = string.Format("{0} - Cont.", thisObj.ToString());
                        // Despite its name, this is the height already used plus the height that
                        // the header, the caption and the grid's column header will take.
                        float thisPageEmptySpace = page.Height + prevObj.Height + thisObj.Height + gGrid.ColumnHeaderHeight;
                        float gridPageRoom = pixelsPerPage - thisPageEmptySpace;
                        // Example: pixelsPerPage 1000, page height 700, header 20, caption 20 and
                        // column header 40 give 780 used and 220 left; with RowHeight 20 that is
                        // 11 rows.
                        int fitRows = (int)(gridPageRoom / gGrid.RowHeight);
                        int rowCount = gGrid.RowCount;
                        int firstRow = 0;

                        // The grid starts on the current page only when more than four rows fit;
                        // otherwise the header, caption and every row go to new pages, with the
                        // header added on the first of them.
                        if (fitRows > 4)
                        {
                            page.Add(prevObj);
                            page.Add(thisObj);
                            page.Add(gGrid, firstRow, fitRows);
                            // From here on thisObj is the continuation caption, so each later page
                            // heads its slice with it instead of the original object.
                            thisObj = new GraphicsString(contLabel, iPalette, gGrid);
                            firstRow += fitRows;
                        }

                        while (firstRow < rowCount)
                        {
                            page = addPage(pixelsPerPage);
                            // Each new page still reserves room for prevObj (the area header), but
                            // it is added only to the page that holds the first row. On later
                            // pages the reserved header height is left empty.
                            thisPageEmptySpace = page.Height + prevObj.Height + thisObj.Height + gGrid.ColumnHeaderHeight;
                            gridPageRoom = pixelsPerPage - thisPageEmptySpace;
                            // Math.Min stops the last page from asking for more rows than are
                            // left. If a page has no room for even one row, one row is still
                            // placed so that firstRow moves on.
                            fitRows = Math.Max(1, Math.Min((int)(gridPageRoom / gGrid.RowHeight), rowCount - firstRow));

                            if (firstRow == 0) page.Add(prevObj);
                            page.Add(thisObj);
                            page.Add(gGrid, firstRow, fitRows);
                            thisObj = new GraphicsString(contLabel, iPalette, gGrid);
                            firstRow += fitRows;
                        }
                    }

                    y += 2;
                }
                else if (thisObj is GraphicsGrid)
                {
                    // Pattern of any object followed by a grid: the object is treated as the
                    // grid's title and kept with it. The split below mirrors the branch above
                    // without a header, and y++ skips the grid.
                    GraphicsGrid gGrid = thisObj as GraphicsGrid;

                    if ((page.Height + (prevObj.Height + gGrid.Height)) < pixelsPerPage)
                    {
                        page.Add(prevObj);
                        page.Add(gGrid);
                    }
                    else
                    {
                        // Page Breaks inside GraphicsGrid
                        string contLabel = string.Format("{0} - Cont.", prevObj.ToString());
                        float thisPageEmptySpace = page.Height + prevObj.Height + gGrid.ColumnHeaderHeight;
                        float gridPageRoom = pixelsPerPage - thisPageEmptySpace;
                        int fitRows = (int)(gridPageRoom / gGrid.RowHeight);
                        int rowCount = gGrid.RowCount;
                        int firstRow = 0;

                        // The same four-row minimum applies: with fewer rows free, the title and
                        // the whole grid move to the next page.
                        if (fitRows > 4)
                        {
                            page.Add(prevObj);
                            page.Add(gGrid, firstRow, fitRows);
                            // prevObj is reused as the caption variable; after the first slice it
                            // holds the " - Cont." caption built from the original title's text.
                            prevObj = new GraphicsString(contLabel, iPalette, gGrid);
                            firstRow += fitRows;
                        }

                        while (firstRow < rowCount)
                        {
                            page = addPage(pixelsPerPage);
                            thisPageEmptySpace = page.Height + prevObj.Height + gGrid.ColumnHeaderHeight;
                            gridPageRoom = pixelsPerPage - thisPageEmptySpace;
                            // Unlike the branch above, every page here adds its caption, so the
                            // room reserved for it is always filled.
                            fitRows = Math.Max(1, Math.Min((int)(gridPageRoom / gGrid.RowHeight), rowCount - firstRow));

                            page.Add(prevObj);
                            page.Add(gGrid, firstRow, fitRows);
                            prevObj = new GraphicsString(contLabel, iPalette, gGrid);
                            firstRow += fitRows;
                        }
                    }

                    y++;
                }
                else if (prevObj is GraphicsAreaHeader && thisObj != null)
                {
                    // Header followed by a non-grid object: the pair moves to a new page when
                    // their combined height would exceed the page, and otherwise joins the current
                    // one. A pair taller than a whole page is still placed together on one page.
                    float ht = page.Height + prevObj.Height + thisObj.Height;
                    if (ht > pixelsPerPage) page = addPage(pixelsPerPage);
                    page.Add(prevObj);
                    page.Add(thisObj);
                    y++;
                }
                else
                {
                    // Any other object is placed alone; one that does not fit starts a new page,
                    // even if the object is itself taller than a page.
                    if ((page.Height + prevObj.Height) < pixelsPerPage)
                    {
                        page.Add(prevObj);
                    }
                    else
                    {
                        // Page Break
                        page = addPage(pixelsPerPage);
                        page.Add(prevObj);
                    }
                }
            }

            return pages.Count;
        }

        #region Add Page
        /// <summary>
        /// The ordinal is the page's position in pages, counting from 0, and is shown as a 1-based
        /// number when the page is drawn.
        /// </summary>
        private Page addPage(float pixelsPerPage)
        {
            pages.Add(new Page(pages.Count, pixelsPerPage));
            return pages[pages.Count - 1];
        }
        #endregion

        /// <summary>
        /// Greedy split by object index, with no grouping and no grid splitting; each int[] lists
        /// the object indices of one page for Draw(float, int[]). Example with pixelsPerPage 100
        /// and heights 40, 40, 40: ypos 40 and 80 keep objects 0 and 1, then 120 closes that page
        /// and starts [2] with ypos 40, giving [0,1] and [2].
        /// </summary>
        public List<int[]> PaginateOld(float pixelsPerPage)
        {
            List<int[]> pages = new List<int[]>();
            float ypos = 0;
            List<int> page = new List<int>();

            for (int y = 0; y < objects.Length; y++)
            {
                ypos += objects[y].Height;
                if (ypos < pixelsPerPage) page.Add(y);
                else
                {
                    pages.Add(page.ToArray());
                    page.Clear();
                    page.Add(y);
                    ypos = objects[y].Height;
                }
            }
            // Emits the last page if it holds any object.
            if (page.Count > 0) pages.Add(page.ToArray());

            return pages;
        }

        #endregion

        #region CalculateY

        /// <summary>
        /// Returns the summed height of all objects before the areaBreakIndex-th GraphicsLineBreak,
        /// counting from 0. Both &lt;areabreak&gt; lines and &lt;lineof:-&gt; separators create
        /// GraphicsLineBreak objects, so both count. A negative index, or one past the last break,
        /// yields 0.
        /// </summary>
        public float CalculateYAtAreaBreak(int areaBreakIndex)
        {
            float yPos = 0;

            if (areaBreakIndex >= 0)
            {
                for (int x = 0; x < objects.Length; x++)
                {
                    if (objects[x] is GraphicsLineBreak)
                    {
                        if (areaBreakIndex == 0) return yPos;
                        else areaBreakIndex--;
                    }

                    yPos += objects[x].Height;
                }
            }

            return 0;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the report as one scrolling strip, where y is the scroll offset and
        /// clipRectangleHeight is the visible height. Objects wholly above the top are skipped by
        /// adding their heights, then objects are drawn until palette.Y passes the bottom.
        /// </summary>
        public void Draw(float y, float clipRectangleHeight)
        {
            if (objects.Length == 0) return;

            iPalette.Y = -y;

            int x;
            // The skip stops at the last object at most, so the index never runs past the end.
            // Example: heights 30, 30, 30 with y 45 give Y -45, then -15 after skipping object 0;
            // object 1 reaches 15, so drawing starts with it at Y -15.
            for (x = 0; x < objects.Length - 1; x++)
            {
                if (iPalette.Y + objects[x].Height >= 0) break;
                else iPalette.Y += objects[x].Height;
            }

            // Each object's Draw advances palette.Y by its own height, which is what ends this
            // loop. Objects starting at a Y down to -15 still draw, so a partly hidden object
            // shows its lower part.
            while (x < objects.Length && iPalette.Y < clipRectangleHeight)
            {
                iPalette.CarrigeReturn();
                objects[x++].Draw(iPalette);
            }
        }

        /// <summary>
        /// Draws the objects whose indices one PaginateOld page lists, stacked downward from y.
        /// </summary>
        public void Draw(float y, int[] items)
        {
            iPalette.Y = y;
            for (int x = 0; x < items.Length; x++)
            {
                iPalette.CarrigeReturn();
                objects[items[x]].Draw(iPalette);
            }
        }
        #endregion

        #region Draw page
        /// <summary>
        /// Draws one page produced by Paginate, starting at y; before Paginate runs, or with an
        /// index past the last page, nothing is drawn.
        /// </summary>
        public void Draw(float y, int pageIndex)
        {
            iPalette.Y = y;
            if (pages != null && pageIndex < pages.Count)
                pages[pageIndex].Draw(iPalette, pages.Count);
        }
        #endregion

        #region Parser
        /// <summary>
        /// Walks the document lines once. Tag lines, which start with '&lt;', create line breaks,
        /// grids and area headers or change the colour and font stacks, and unknown tags produce
        /// nothing. Every other line becomes one GraphicsString per text line. A grid consumes its
        /// own following lines and moves ptr past them.
        /// </summary>
        private static IGraphicsObject[] _parse(ReportDocument rDoc, IPalette palette, Font textFont)
        {
            // The title font is handed to _pushFont in its string form, because _pushFont builds
            // its font from a string.
            Font titleFont = new Font(textFont.FamilyName, textFont.Size + 1.25F, "Bold", textFont.Color.Argb);

            List<IGraphicsObject> objects = new List<IGraphicsObject>();

            //Layout Arguments
            List<int> colorStack = new List<int>();          // Used to implement <colorpush:text> and <colorpop> ;
            List<Font> fontStack = new List<Font>();          // Used to implement <fontpush:text> and <fontpop> ;

            // Pre processing 
            int totalAreas = 0;
            // Counted up front so each area break can show its position as #n of total; with three
            // <areabreak> lines the labels are #1 of 3, #2 of 3 and #3 of 3.
            for (int x = 0; x < rDoc.Info.Count; x++)
                if (rDoc.Info[x] == "<areabreak>") totalAreas++;

            int areaIndex = 1;
            // Main loop
            int ptr = 0;
            GraphicsAreaHeader lastAreaHeader = null;
            while (ptr < rDoc.Info.Count)
            {
                // Remembers the object count so the end of the iteration can tell whether this
                // line produced any object.
                int count = objects.Count;
                string line = rDoc.Info[ptr++];

                if (line.Length > 0 && line[0] == '<')
                {
                    if (line == "<areabreak>")
                    {
                        // The break label is measured in the title font, and the previous font is
                        // restored right after, so later lines are unaffected.
                        _pushFont(palette, fontStack, titleFont.ToString());
                        string text = string.Format("#{0} of {1}", areaIndex, totalAreas);
                        objects.Add(new GraphicsLineBreak(text, '-', palette));
                        _popFont(palette, fontStack);
                        areaIndex++;
                    }
                    else if (line == "<gridheader>")
                    {
                        // ptr already points at the line after <gridheader>, which the grid reads
                        // as its tab-separated column names. LastLine is the first line the grid
                        // did not consume, so parsing resumes there.
                        GraphicsGrid grid = new GraphicsGrid(palette, rDoc.Info, ptr);
                        ptr = grid.LastLine;
                        objects.Add(grid);
                    }
                    else if (line.StartsWith("<areaheader>"))
                    {
                        // The tag is removed and a trailing '>' is trimmed, so
                        // "<areaheader>Inputs>" gives the title "Inputs". This header then
                        // collects the heights of the objects that follow it.
                        lastAreaHeader = new GraphicsAreaHeader(line.Replace("<areaheader>", "").TrimEnd(new char[] { '>' }), palette);
                        objects.Add(lastAreaHeader);
                    }
                    else if (line == "<lineof:->") objects.Add(new GraphicsLineBreak(null, '-', palette));
                    else if (line.StartsWith("<colorpush:")) _pushColor(palette, colorStack, line.Replace("<colorpush:", "").TrimEnd(new char[] { '>' }));
                    else if (line == "<colorpop>") _popColor(palette, colorStack);
                    else if (line.StartsWith("<fontpush:")) _pushFont(palette, fontStack, line.Replace("<fontpush:", "").TrimEnd(new char[] { '>' }));
                    else if (line == "<fontpop>") _popFont(palette, fontStack);
                }
                else
                {
                    // Splits a line with embedded line ends at the first character after each run
                    // of '\r' or '\n'. Example: "A\r\nB" yields "A" and "B"; "A\n\nB" also yields
                    // only two objects, and an empty line yields none.
                    bool lookForCr = false;
                    int iStart = 0;

                    for (int x = 0; x < line.Length; x++)
                    {
                        if (line[x] == '\r' || line[x] == '\n') lookForCr = true;
                        else if (lookForCr)
                        {
                            string str = line.Substring(iStart, x - iStart).TrimEnd(new char[] { '\r', '\n' });
                            objects.Add(new GraphicsString(str, palette));
                            iStart = x;
                            lookForCr = false;
                        }
                    }

                    // Adds the text after the last split, or the whole line when it has no line
                    // ends.
                    if (iStart < line.Length)
                    {
                        string str = line.Substring(iStart, line.Length - iStart).TrimEnd(new char[] { '\r', '\n' });
                        objects.Add(new GraphicsString(str, palette));
                    }
                }

                // Only the last object created from this line adds to the current area header's
                // height, and a newly created header adds its own height. The header is never
                // cleared, so it keeps collecting, area breaks included, until the next
                // <areaheader> line.
                if (objects.Count > count)
                {
                    if (lastAreaHeader != null)
                    {
                        IGraphicsObject iObj = objects[objects.Count - 1];
                        lastAreaHeader.AddToArea(iObj);
                    }
                }
            }

            return objects.ToArray();
        }
        #endregion

        #region Push & Pop colors & fonts
        /// <summary>
        /// Saves the current colour before replacing it; the colour text must be a decimal integer
        /// ARGB value, since int.Parse throws otherwise.
        /// </summary>
        private static void _pushColor(IPalette palette, List<int> colorStack, string colorString)
        {
            colorStack.Add(palette.TextColorARGB);
            palette.TextColorARGB = int.Parse(colorString);
        }
        /// <summary>
        /// A pop with nothing pushed is ignored.
        /// </summary>
        private static void _popColor(IPalette palette, List<int> colorStack)
        {
            if (colorStack.Count > 0)
            {
                palette.TextColorARGB = colorStack[colorStack.Count - 1];
                colorStack.RemoveAt(colorStack.Count - 1);
            }
        }
        /// <summary>
        /// Saves the palette's current font, then switches to one built from the given font string.
        /// </summary>
        private static void _pushFont(IPalette palette, List<Font> fontStack, string fontString)
        {
            fontStack.Add(palette.GetFont());
            palette.SetFont(new Font(fontString));
        }
        /// <summary>
        /// As with colours, a pop on an empty stack changes nothing.
        /// </summary>
        private static void _popFont(IPalette palette, List<Font> fontStack)
        {
            if (fontStack.Count > 0)
            {
                palette.SetFont(fontStack[fontStack.Count - 1]);
                fontStack.RemoveAt(fontStack.Count - 1);
            }
        }
        #endregion

        #region IGraphicsObject

        /// <summary>
        /// Common shape of every laid-out element. Height is the vertical space its Draw consumes
        /// through palette.LineFeed. Only grids use the ranged Draw overload's range; the other
        /// types draw their single line.
        /// </summary>
        private interface IGraphicsObject
        {
            Font Font { get; }
            bool CanSync { get; }
            float Width { get; }
            float Height { get; }
            int LineCount { get; }
            void Draw(IPalette palette);
            void Draw(IPalette palette, int startLine, int lineCount);
        }

        #endregion

        #region GraphicsLineBreak

        /// <summary>
        /// Full-width separator line made of a repeated character, optionally with centred text
        /// such as an area-break label.
        /// </summary>
        private class GraphicsLineBreak : IGraphicsObject
        {
            #region Fields
            Font font;
            SizeF sz;
            string text;
            string separator;
            #endregion

            #region Properties

            public Font Font
            {
                get { return font; }
            }

            public bool CanSync
            {
                get { return true; }
            }

            public float Width
            {
                get { return sz.Width; }
            }

            public float Height
            {
                get { return sz.Height; }
            }

            public int LineCount
            {
                get { return 1; }
            }
            #endregion

            #region Methods
            public void Draw(IPalette palette)
            {
                GraphicsLineBreak._draw(this, palette);
            }

            public void Draw(IPalette palette, int startLine, int lineCount)
            {
                GraphicsLineBreak._draw(this, palette);
            }
            #endregion

            #region Constructor
            public GraphicsLineBreak(string word, char sepChar, IPalette palette)
            {
                font = palette.GetFont();
                // 255 copies of the character, drawn into rectangles sized to the gaps, so the
                // separator spans the available width without being measured.
                separator = new string(sepChar, 255);
                text = word;
                // A null or empty word is measured as "M", so a plain separator still takes one
                // text line of height; text keeps the null, which selects the plain branch when
                // drawn.
                if (string.IsNullOrEmpty(word)) word = "M";
                sz = palette.MeasureString(word);
                palette.LineFeed(sz.Height);
            }
            #endregion

            #region Draw
            private static void _draw(GraphicsLineBreak rec, IPalette palette)
            {
                // When Y is above -15, scrolled past the top, drawing is skipped, but the line
                // feed below still runs so that later objects keep their positions.
                if (palette.Y >= -15F)
                {
                    float width = palette.RightMargin - palette.LeftMargin;

                    palette.SetFont(rec.font);
                    if (rec.text != null)
                    {
                        // Centres the text between the margins, then fills the gap on each side of
                        // it with the separator.
                        float pos = palette.LeftMargin + width / 2F;
                        float xp = pos - rec.sz.Width / 2;
                        palette.DrawString(rec.text, xp, palette.Y);                            // T E X T
                        float hSep = xp - palette.LeftMargin;
                        RectangleF rSep = new RectangleF(palette.LeftMargin, palette.Y, hSep, rec.sz.Height);
                        palette.DrawString(rec.separator, rSep);
                        xp += rec.sz.Width;
                        hSep = palette.RightMargin - xp;
                        rSep = new RectangleF(xp, palette.Y, hSep, rec.sz.Height);
                        palette.DrawString(rec.separator, rSep);                                // S E P A R A T O R
                    }
                    else
                    {
                        RectangleF r = new RectangleF(
                              palette.LeftMargin,
                              palette.Y,
                              width,
                              rec.sz.Height);

                        palette.DrawString(rec.separator, r);                      // S E P A R A T O R
                    }
                }

                palette.LineFeed(rec.sz.Height);
            }
            #endregion
        }

        #endregion

        #region GraphicsString

        /// <summary>
        /// One line of text in the font that was current when the object was created.
        /// </summary>
        private class GraphicsString : IGraphicsObject
        {
            #region Fields
            Font font;
            SizeF sz;
            string text;
            #endregion

            #region Properties

            public Font Font
            {
                get { return font; }
            }

            public string Value
            {
                get { return text; }
            }

            /// <summary>
            /// Replaces the text and the width but keeps the height; used when column-header word
            /// lines are merged.
            /// </summary>
            public void SetData(string value, float width)
            {
                text = value;
                sz = new SizeF(width, sz.Height);
            }

            public bool CanSync
            {
                get { return false; }
            }

            public float Width
            {
                get { return sz.Width; }
            }

            public float Height
            {
                get { return sz.Height; }
            }

            public int LineCount
            {
                get { return 1; }
            }
            #endregion

            #region Methods
            public void Draw(IPalette palette)
            {
                this.Draw(palette, 0, 1);
            }

            /// <summary>
            /// startLine and lineCount are ignored, because a string is always one line.
            /// </summary>
            public void Draw(IPalette palette, int startLine, int lineCount)
            {
                if (palette.Y >= -15F)
                {
                    palette.SetFont(font);
                    palette.DrawString(text, palette.X, palette.Y);
                }
                palette.LineFeed(sz.Height);
            }
            #endregion

            #region Constructor
            /// <summary>
            /// Measures the untrimmed line, or "M" when the line is empty, so an empty line still
            /// takes one line of height. Like every object built while parsing, it advances
            /// palette.Y.
            /// </summary>
            public GraphicsString(string line, IPalette palette)
            {
                font = palette.GetFont();
                text = line.TrimEnd(new char[] { '\r', '\n' });
                if (string.IsNullOrEmpty(line)) line = "M";
                sz = palette.MeasureString(line);
                palette.LineFeed(sz.Height);
            }
            public GraphicsString(string line, IPalette palette, int startIndex, int length)
            {
                font = palette.GetFont();
                text = line.Substring(startIndex, length).TrimEnd(new char[] { '\r', '\n' });
                if (string.IsNullOrEmpty(line)) line = "M";
                sz = palette.MeasureString(line);
                palette.LineFeed(sz.Height);
            }
            /// <summary>
            /// Builds a continuation caption during pagination. It takes the font of the given
            /// object and, unlike the other constructors, does not move palette.Y, because layout
            /// is already finished by then.
            /// </summary>
            public GraphicsString(string line, IPalette palette, IGraphicsObject iObj)
            {
                font = iObj.Font;
                text = line.TrimEnd(new char[] { '\r', '\n' });
                sz = palette.MeasureString(text);
            }
            #endregion

            #region ToString
            public override string ToString()
            {
                return text;
            }
            #endregion
        }
        #endregion

        #region GraphicsAreaHeader

        /// <summary>
        /// Title line of an area; areaHeight totals the heights passed to AddToArea while parsing.
        /// </summary>
        private class GraphicsAreaHeader : IGraphicsObject
        {
            #region Fields
            Font font;
            SizeF sz;
            string text;
            float areaHeight;
            #endregion

            #region Properties

            public Font Font
            {
                get { return font; }
            }

            public string Value
            {
                get { return text; }
            }

            public float AreaHeight
            {
                get { return areaHeight; }
            }

            public bool CanSync
            {
                get { return false; }
            }

            public float Width
            {
                get { return sz.Width; }
            }

            public float Height
            {
                get { return sz.Height; }
            }

            public int LineCount
            {
                get { return 1; }
            }
            #endregion

            #region Methods
            public void AddToArea(IGraphicsObject iObj)
            {
                areaHeight += iObj.Height;
            }

            public void Draw(IPalette palette)
            {
                this.Draw(palette, 0, 1);
            }

            public void Draw(IPalette palette, int startLine, int lineCount)
            {
                if (palette.Y >= -15F && sz.Height > 0)
                {
                    palette.SetFont(font);
                    palette.DrawString(text, palette.X, palette.Y);
                }

                palette.LineFeed(sz.Height);
            }
            #endregion

            #region Constructor
            public GraphicsAreaHeader(string word, IPalette palette)
            {
                font = palette.GetFont();
                text = word;
                // An empty title has zero size, so it neither takes space nor draws.
                sz = string.IsNullOrEmpty(text) ? new SizeF(0, 0) : palette.MeasureString(word);
                areaHeight = 0;
                palette.LineFeed(sz.Height);
            }
            #endregion

            #region ToString
            public override string ToString()
            {
                return text;
            }
            #endregion
        }
        #endregion

        #region GraphicsGrid

        /// <summary>
        /// Table built from a column-name line and tab-separated data rows. Column names are broken
        /// into stacked header lines, and data cells are right-aligned. Pagination draws the grid
        /// in row slices, each repeating the column header.
        /// </summary>
        private class GraphicsGrid : IGraphicsObject
        {
            private struct ColumnHeader
            {
                public string Name;
                public GraphicsString[] Values;
                public float GraphicsWidth;

                public void SetData(string text, IPalette palette, float minWidth)
                {
                    Name = text.TrimStart(new char[] { ' ' }).TrimEnd(new char[] { ' ' });
                    Values = _split(this.Name, palette);
                    GraphicsWidth = minWidth;
                    for (int x = 0; x < Values.Length; x++)
                        GraphicsWidth = Math.Max(GraphicsWidth, Values[x].Width);

                    Values = _mend(Values, palette, GraphicsWidth);

                    GraphicsWidth += 3;
                }

                /// <summary>
                /// Splits on spaces and keeps words of one or two characters with a neighbour: "Vol
                /// DC In" becomes the single line "Vol DC In", and a leading short word joins the
                /// next, so "AC Input V" is also one line. A lone short word stays as it is.
                /// </summary>
                private static GraphicsString[] _split(string text, IPalette palette)
                {
                    // Parse the column name into words
                    string[] sArray = text.Split(new char[] { ' ' });

                    // Join words together that are shorter than three characters long
                    List<string> cArray = new List<string>();
                    for (int x = 0; x < sArray.Length; x++)
                    {
                        if (sArray[x].Length > 2) cArray.Add(sArray[x]);
                        else if (cArray.Count > 0) cArray[cArray.Count - 1] = string.Format("{0} {1}", cArray[cArray.Count - 1], sArray[x]);
                        else if (x < sArray.Length - 1) { cArray.Add(string.Format("{0} {1}", sArray[x], sArray[x + 1])); x++; }
                        else cArray.Add(sArray[x]);
                    }

                    // Create GraphicString object for each of the column name words
                    GraphicsString[] gArray = new GraphicsString[cArray.Count];
                    // Each GraphicsString constructor here moves palette.Y; _build resets Y
                    // afterwards.
                    for (int x = 0; x < gArray.Length; x++) gArray[x] = new GraphicsString(cArray[x], palette);

                    return gArray;
                }

                /// <summary>
                /// Greedily joins each line with the next while the joined text, measured in the
                /// palette's current font, stays narrower than the column. x only advances when a
                /// pair cannot be joined, so one line can absorb several following lines.
                /// </summary>
                private static GraphicsString[] _mend(GraphicsString[] values, IPalette palette, float fixedWidth)
                {
                    List<GraphicsString> lisGraphics = new List<GraphicsString>(values);

                    int x = 0;
                    while (x < lisGraphics.Count - 1)
                    {
                        // If the string is shorter than the widest column, then
                        // see if they will fit together, in that case do it

                        if (lisGraphics[x].Width < fixedWidth)
                        {
                            // See if the two strings will fit together
                            string str = string.Format("{0} {1}", lisGraphics[x].Value, lisGraphics[x + 1].Value);

                            float w = palette.MeasureString(str).Width;

                            if (w < fixedWidth)
                            {
                                // Mend the two Strings togheter
                                lisGraphics[x].SetData(str, w);
                                lisGraphics.RemoveAt(x + 1);
                            }
                            else x++;                                                       // 1/2 Can't mend
                        }
                        else x++;                                                           // 1/2 Width is long enough
                    }

                    // The header lines are drawn from the bottom up,
                    // so we need to reverse the list here
                    if (lisGraphics.Count > 1) lisGraphics.Reverse();

                    return lisGraphics.ToArray();
                }

                public override string ToString()
                {
                    return string.Format("Column Header {0} - {1}", Name, GraphicsWidth);
                }
            }

            /// <summary>
            /// One data row in which each tab-separated cell becomes a GraphicsString; a trailing
            /// tab yields an extra empty cell.
            /// </summary>
            private struct TextRow
            {
                public GraphicsString[] Values;
                public TextRow(string line, IPalette palette)
                {
                    string[] items = line.Split(new char[] { '\t' });
                    Values = new GraphicsString[items.Length];
                    for (int x = 0; x < Values.Length; x++)
                        Values[x] = new GraphicsString(items[x], palette);
                }
            }

            /// <summary>
            /// Space between the grid's top line and its first header line, counted in
            /// ColumnHeaderHeight.
            /// </summary>
            private const float colTopPadding = 5F;

            private ColumnHeader[] columnHeaders;
            private TextRow[] rows;
            private int firstLineIndex, lastLineIndex, columnLineCount;
            private float paddingHeight, headerLineHeight;
            private Font font;
            private SizeF sz;
            private float lineHeight;

            #region Properties

            public int FirstLine
            {
                get { return firstLineIndex; }
            }

            public int LastLine
            {
                get { return lastLineIndex; }
            }

            public int ColumnLineCount
            {
                get { return columnLineCount; }
            }

            public int ColumnCount
            {
                get { return columnHeaders.Length; }
            }

            public float ColumnHeaderHeight
            {
                get
                {
                    // Example: with TextHeight 16, two header lines of 14.5 plus the padding of 5
                    // give 34.
                    return colTopPadding + columnLineCount * headerLineHeight;
                }
            }

            public float RowHeight
            {
                get { return lineHeight; }
            }

            public int RowCount
            {
                get { return rows.Length; }
            }

            /// <summary>
            /// Addresses header lines and data rows as one sequence: indices below columnLineCount
            /// are header lines, and the rest are data rows offset by columnLineCount.
            /// </summary>
            public GraphicsString LineText(int row, int column)
            {
                if (row < columnLineCount)
                {
                    row = columnLineCount - 1 - row;
                    return columnHeaders[column].Values.Length > row ? columnHeaders[column].Values[row] : null;
                }

                row -= columnLineCount;
                return rows[row].Values[column];
            }

            /// <summary>
            /// Header lines are stored bottom line first, and counting from the bottom aligns
            /// shorter headers to the bottom. Example: with columnLineCount 3 and a two-line
            /// header, row 0 maps to index 2 and returns null (blank), while rows 1 and 2 return
            /// the top and bottom lines.
            /// </summary>
            public GraphicsString ColumnText(int row, int column)
            {
                row = columnLineCount - 1 - row;
                return columnHeaders[column].Values.Length > row ? columnHeaders[column].Values[row] : null;
            }

            public GraphicsString RowText(int row, int column)
            {
                return rows[row].Values[column];
            }

            public float ColumnWidth(int column)
            {
                return columnHeaders[column].GraphicsWidth;
            }

            public Font Font
            {
                get { return font; }
            }

            public bool CanSync
            {
                get { return true; }
            }

            public float Width
            {
                get { return sz.Width; }
            }

            public float Height
            {
                get { return sz.Height; }
            }

            public int LineCount
            {
                get { return rows.Length; }
            }
            #endregion

            #region Methods
            public void Draw(IPalette palette)
            {
                GraphicsGrid._draw(this, palette, 0, rows.Length);
            }

            public void Draw(IPalette palette, int startLine, int lineCount)
            {
                GraphicsGrid._draw(this, palette, startLine, lineCount);
            }
            #endregion

            #region Constructor
            public GraphicsGrid(IPalette palette, List<string> lines, int lineIndex)
            {
                _build(this, palette, lines, lineIndex);
            }
            #endregion

            #region Build
            private static void _build(GraphicsGrid grid, IPalette palette, List<string> lines, int lineIndex)
            {
                float w = 0;
                float h = 0;
                // Saved because measuring cells and header words moves palette.Y; Y is reset at
                // the end to exactly the grid's height below this point.
                float py = palette.Y;
                grid.font = palette.GetFont();
                // All three heights derive from the palette's text height; with TextHeight 16 they
                // are 4, 20 and 14.5.
                grid.paddingHeight = palette.TextHeight * .25F;
                grid.lineHeight = palette.TextHeight * 1.25F;
                grid.headerLineHeight = palette.TextHeight - 1.5F;

                grid.firstLineIndex = lineIndex;
                string[] columns = lines[lineIndex++].Split(new char[] { '\t' });
                for (int x = 0; x < columns.Length; x++)
                    columns[x] = columns[x].TrimStart(new char[] { ' ' }).TrimEnd(new char[] { ' ' });

                float[] widths = new float[columns.Length];
                List<TextRow> rows = new List<TextRow>();
                string tLine = null;

                // Reads data rows until a <gridender> line, which is consumed, or an <areabreak>,
                // which is left for the parser. A row whose cell count differs from the column
                // count also ends the grid and is left for the parser as text or a tag.
                while (lineIndex < lines.Count)
                {
                    tLine = lines[lineIndex++];
                    if (tLine == null || tLine == "<gridender>") break;
                    if (tLine == "<areabreak>")
                    {
                        lineIndex--;
                        break;
                    }
                    TextRow row = new TextRow(tLine, palette);
                    if (row.Values.Length == columns.Length)
                    {
                        for (int x = 0; x < widths.Length; x++)
                            widths[x] = Math.Max(row.Values[x].Width, widths[x]);

                        rows.Add(row);
                    }
                    else
                    {
                        lineIndex--;
                        break;
                    }
                }

                grid.lastLineIndex = lineIndex;
                grid.rows = rows.ToArray();
                grid.columnHeaders = new ColumnHeader[columns.Length];
                grid.columnLineCount = 0;
                // Every column's header is laid out here, and the tallest stack of header lines
                // sets columnLineCount for all columns.
                for (int x = 0; x < grid.columnHeaders.Length; x++)
                {
                    grid.columnHeaders[x].SetData(columns[x], palette, widths[x]);
                    w += grid.columnHeaders[x].GraphicsWidth;
                    if (grid.columnHeaders[x].Values.Length > grid.columnLineCount) grid.columnLineCount = grid.columnHeaders[x].Values.Length;
                }

                // Example: TextHeight 16, two header lines and 10 rows give 5 + 2 × 14.5 + 10 × 20
                // = 234.
                h = (GraphicsGrid.colTopPadding + grid.columnLineCount * grid.headerLineHeight) + grid.rows.Length * grid.lineHeight;

                grid.sz = new SizeF(w, h);
                palette.Y = py + h;
            }
            #endregion

            #region Draw

            /// <summary>
            /// Draws the header band, then only rows startLine to startLine + lineCount - 1, so a
            /// slice on a later page repeats the column header. Vertical column lines are drawn
            /// last, from the grid's top to the bottom of the last row drawn.
            /// </summary>
            private static void _draw(GraphicsGrid grid, IPalette palette, int startLine, int lineCount)
            {
                if (grid.columnHeaders != null)
                {
                    palette.DrawingPenIsDashed = false;

                    float py = palette.Y;
                    // Fills the header band across the grid's width and header height, then draws
                    // a line along its top.
                    palette.FillRectangle(-2894893, palette.LeftMargin, py, grid.Width, grid.ColumnHeaderHeight);
                    palette.DrawLine(palette.LeftMargin, py, palette.LeftMargin + grid.Width, py);
                    palette.LineFeed(GraphicsGrid.colTopPadding);
                    palette.SetFont(grid.Font);

                    for (int x = 0; x < grid.columnLineCount; x++)
                    {
                        palette.CarrigeReturn();
                        for (int y = 0; y < grid.columnHeaders.Length; y++)
                        {
                            GraphicsString gStr = grid.ColumnText(x, y);
                            float columnWidth = grid.ColumnWidth(y);

                            if (gStr != null && palette.Y >= -15F)
                            {
                                // Header word lines are centred in their column.
                                float xpos = palette.X + columnWidth / 2 - gStr.Width / 2;
                                palette.DrawString(gStr.Value, xpos, palette.Y);
                            }

                            // Tab steps across by the column width whether or not text was drawn,
                            // which keeps later columns aligned.
                            palette.Tab(columnWidth);
                        }

                        palette.LineFeed(grid.headerLineHeight);
                    }

                    palette.DrawLine(palette.LeftMargin, palette.Y, palette.LeftMargin + grid.Width, palette.Y);
                    int end = startLine + lineCount;

                    for (int x = startLine; x < end; x++)
                    {
                        palette.CarrigeReturn();
                        for (int y = 0; y < grid.columnHeaders.Length; y++)
                        {
                            GraphicsString gStr = grid.RowText(x, y);
                            float columnWidth = grid.ColumnWidth(y);

                            // Data cells are right-aligned 2 units inside the column's right edge
                            // and lowered by paddingHeight within the row.
                            float xpos = (palette.X + (columnWidth - gStr.Width)) - 2F;
                            float ypos = palette.Y + grid.paddingHeight;

                            palette.DrawString(gStr.Value, xpos, ypos);
                            palette.Tab(columnWidth);
                        }

                        palette.LineFeed(grid.lineHeight);
                        palette.DrawLine(palette.LeftMargin, palette.Y, palette.LeftMargin + grid.Width, palette.Y);
                    }

                    // Draws one vertical line at each column boundary plus a final one at the
                    // right edge, each spanning from py to the current Y.
                    palette.CarrigeReturn();
                    for (int x = 0; x < grid.columnHeaders.Length; x++)
                    {
                        palette.DrawLine(palette.X, py, palette.X, palette.Y);
                        palette.Tab(grid.ColumnWidth(x));
                    }

                    palette.DrawLine(palette.X, py, palette.X, palette.Y);
                }
            }
            #endregion
        }
        #endregion

        #region Page

        /// <summary>
        /// One output page: an ordered list of objects, each with the line range to draw, plus the
        /// height used so far, which Paginate checks against pixelsPerPage.
        /// </summary>
        private class Page
        {
            /// <summary>
            /// Pairs an object with the line range its ranged Draw receives.
            /// </summary>
            private class GraphicObjectInfo { public IGraphicsObject IObj;
                public int FirstLine, CountLines;
            public GraphicObjectInfo(IGraphicsObject iObj, int first, int count)
                {
                    IObj = iObj;
                    FirstLine = first;
                    CountLines = count;
                }
                public void Draw(IPalette palette) { IObj.Draw(palette, FirstLine, CountLines); }
            }

            private List<GraphicObjectInfo> list = new List<GraphicObjectInfo>();
            private int ordinal;
            private float height = 0, pixelsPerPage;
            #region Properties
            public float Height { get { return this.height; } }
            #endregion

            public Page(int pOrdinal, float pPixelsPerPage)
            {
                ordinal = pOrdinal;
                pixelsPerPage = pPixelsPerPage;
            }

            public void Add(IGraphicsObject iObj)
            {
                // A whole object draws all its lines; for a grid that is every row, and its Height
                // covers the full grid.
                list.Add(new GraphicObjectInfo(iObj, 0, iObj.LineCount));
                height += iObj.Height;
            }
            /// <summary>
            /// Adds a grid slice whose height is the column header plus count rows, matching what
            /// the ranged draw consumes.
            /// </summary>
            public void Add(GraphicsGrid iObj, int first, int count)
            {
                list.Add(new GraphicObjectInfo(iObj, first, count));
                height += iObj.ColumnHeaderHeight;
                height += count * iObj.RowHeight;
            }

            public void Draw(IPalette palette, int numberOfPages)
            {
                // The page-number position is taken before drawing, because drawing the objects
                // moves palette.Y. It sits 2 units below the page height and starts at the
                // midpoint between the margins.
                float page_number_x = palette.LeftMargin + (palette.RightMargin - palette.LeftMargin) / 2F;
                float page_number_y = palette.Y + pixelsPerPage + 2;

                for (int x = 0; x < list.Count; x++)
                {
                    palette.CarrigeReturn();
                    list[x].Draw(palette);
                }

                // Printed as a 1-based number over the total, for example 2/5 for ordinal 1 of
                // five pages.
                palette.DrawString(string.Format("{0}/{1}", ordinal + 1, numberOfPages), page_number_x, page_number_y);
            }
        }
        #endregion
    }
}
