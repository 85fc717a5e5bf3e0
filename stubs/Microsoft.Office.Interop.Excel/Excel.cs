// Stand-in for Microsoft.Office.Interop.Excel (Excel driven through COM, a host program not on this
// machine): an invisible application whose workbooks hold the values written into their cells or
// pasted from the clipboard as text. It runs no macros. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108 }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }

        /// <summary>There is no macro engine, so every macro is reported as unavailable, as Excel does for a missing one.</summary>
        public object Run(object Macro)
        {
            throw new COMException(string.Format("Cannot run the macro '{0}'. The macro may not be available in this workbook or all macros may be disabled.", Macro));
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            books.Add(book);
            return book;
        }

        /// <summary>Opens a workbook file; a missing file fails as in Excel. The sheet starts empty.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            if (!File.Exists(Filename))
                throw new COMException(string.Format("Sorry, we couldn't find {0}. Is it possible it was moved, renamed or deleted?", Filename));
            return Add(Filename);
        }
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public object ActiveSheet { get { return sheet; } }
    }

    public class Worksheet
    {
        internal readonly Dictionary<long, Range> cells = new Dictionary<long, Range>();

        public Worksheet()
        {
            Cells = new Range(this, 0, 0);
            Columns = new Range(this, 0, 0);
        }

        public Range Cells { get; private set; }

        public Range Columns { get; private set; }

        /// <summary>Range["A1"]: the indexed Range property of the COM sheet.</summary>
        public RangeProperty Range { get { return new RangeProperty(this); } }

        /// <summary>One cell in A1 notation, such as "A1" or "C12".</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            string name = ((string)Cell1).ToUpperInvariant();
            int column = 0, i = 0;
            for (; i < name.Length && char.IsLetter(name[i]); i++)
                column = column * 26 + (name[i] - 'A' + 1);
            return Cells[int.Parse(name.Substring(i)), column];
        }

        /// <summary>Pastes the clipboard text from the destination cell on: one row a line, one cell a tab.</summary>
        public void Paste(object Destination, object Link)
        {
            Range start = (Range)Destination;
            string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int r = 0; r < lines.Length; r++)
            {
                string[] values = lines[r].Split('\t');
                for (int c = 0; c < values.Length; c++)
                    Cells[start.Row + r, start.Column + c] = values[c];
            }
        }

        internal Range cell(int row, int column)
        {
            long key = ((long)row << 32) | (uint)column;
            Range range;
            if (!cells.TryGetValue(key, out range))
                cells[key] = range = new Range(this, row, column);
            return range;
        }
    }

    public class RangeProperty
    {
        private readonly Worksheet sheet;

        internal RangeProperty(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get { return sheet.get_Range(Cell1, Cell2); }
        }
    }

    public class Style
    {
        public object HorizontalAlignment { get; set; }
    }

    public class Font
    {
        public object Bold { get; set; }
    }

    /// <summary>A cell (Row and Column from 1) or, with both zero, all cells of its sheet.</summary>
    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            Style = new Style();
            Font = new Font();
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public object Value2 { get; set; }

        public Style Style { get; private set; }

        public Font Font { get; private set; }

        /// <summary>The cell at RowIndex, ColumnIndex (from 1); setting it stores the value there.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return sheet.cell(Row + Convert.ToInt32(RowIndex) - (Row > 0 ? 1 : 0), Column + Convert.ToInt32(ColumnIndex) - (Column > 0 ? 1 : 0)); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        /// <summary>Column widths are not kept, so there is nothing to fit.</summary>
        public object AutoFit()
        {
            return true;
        }
    }
}
