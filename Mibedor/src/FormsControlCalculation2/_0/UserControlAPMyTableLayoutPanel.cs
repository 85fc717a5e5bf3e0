/*
 * A TableLayoutPanel that lets the user drag inner column borders to resize columns and moves
 * focus between child controls with the arrow keys and Return. Mouse moves with no button held
 * hit-test thin splitter rectangles around each inner border and remember the one under the
 * pointer; a press turns it into the drag target; moves with the left button held then set that
 * column to an absolute width. The cached widths in colWidths and the hit zones in tlpCols are
 * rebuilt on resize, on mouse up and after every width change. Column styles are rewritten to
 * absolute widths only once colWidths has been filled, so that rewrite takes effect from the
 * second mouse move onward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace FormsControlCalculation2._0
{
    internal class UserControlAPMyTableLayoutPanel : TableLayoutPanel
    {

        /// <summary>
        /// Width in pixels of the hit zone centred on each inner column border.
        /// </summary>
        public int SplitterSize { get; set; }

        /// <summary>
        /// Pointer position at the last button press; the drag offset is measured from its X.
        /// </summary>
        private Point mdown = Point.Empty;
        /// <summary>
        /// Column being dragged, or -1 when no drag is active; only colDown sets it to a column.
        /// </summary>
        private int colSizing = -1;
        /// <summary>
        /// Splitter under the pointer while no button is held, or -1 when the pointer is over none.
        /// </summary>
        private int currentCol = -1;
        /// <summary>
        /// Width the dragged column had when the button went down.
        /// </summary>
        private int oldWidth = -1;
        /// <summary>
        /// Set once nomalizeColStyles has rewritten the styles, so the rewrite runs a single time.
        /// </summary>
        private bool normalCol = false;
        /// <summary>
        /// Rectangle n lies on the right edge of column n, so a hit on rectangle n resizes column
        /// n; the last column has no rectangle.
        /// </summary>
        private List<RectangleF> tlpCols = new List<RectangleF>();
        /// <summary>
        /// Cached pixel widths of the columns; empty until the first mouse move fills it.
        /// </summary>
        private int[] colWidths = new int[] { };

        public UserControlAPMyTableLayoutPanel()
        {
            MouseDown += SplitTablePanel_MouseDown;
            MouseMove += SplitTablePanel_MouseMove;
            MouseUp += SplitTablePanel_MouseUp;
            MouseLeave += SplitTablePanel_MouseLeave;
            Resize += SplitTablePanel_Resize;

            SplitterSize = 6;
            // Double buffering reduces flicker while columns repaint during a drag.
            DoubleBuffered = true;
        }

        private void SplitTablePanel_Resize(object sender, EventArgs e)
        {
            // The hit zones depend on the client height and the column widths, so they are rebuilt
            // whenever the panel changes size.
            getColRectangles(SplitterSize);
        }

        private void SplitTablePanel_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void SplitTablePanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Rebuilding after a drag keeps the hit zones on the borders' new positions.
            getColRectangles(SplitterSize);
        }

        private void SplitTablePanel_MouseMove(object sender, MouseEventArgs e)
        {
            // True when the pointer is over a splitter or a drag is in progress, so the resize
            // cursor shows in both cases.
            bool moved = colMove(sender, e);
                
            // If there was movement, set the cursor.
            if (moved)
                Cursor = Cursors.SizeWE; 
            else
                Cursor = Cursors.Default;

        }

        /// <summary>
        /// With the left button held, the new width is the start width plus the horizontal distance
        /// from the press: start width 120, press at X 200, pointer now at 230 gives 150. With no
        /// button held, it scans the hit zones and records the first one containing the pointer.
        /// </summary>
        private bool colMove(object sender, MouseEventArgs e)
        {
            bool result = false;

            // On the very first call colWidths is still empty, so this returns at once; the widths
            // are filled just below and the styles are rewritten on the next move.
            if (!normalCol)
                nomalizeColStyles();

            if (!(tlpCols.Count > 0))
                getColRectangles(SplitterSize);

            if (colWidths.Length == 0)
                colWidths = GetColumnWidths();

            if (e.Button == MouseButtons.Left)
            {
                // A left-button move that began away from any splitter changes nothing.
                if (colSizing < 0)
                    return false;

                int width = oldWidth + e.X - mdown.X;
                sizeCol(colSizing, width);
                result =  true;
            }
            else
            {
                // Cleared first so a later press away from every splitter starts no drag.
                currentCol = -1;
                for (int count = 0; count < tlpCols.Count; count++)
                {
                    if (tlpCols[count].Contains(e.Location))
                    {
                        currentCol = count;
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private void SplitTablePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // colDown does not read mdown; the press position is stored afterwards as the drag
            // origin.
            mdown = Point.Empty;
            colDown();
            mdown = e.Location;
        }
        
        /// <summary>
        /// Turns the hovered splitter into the drag target and remembers that column's start width
        /// from the cached widths.
        /// </summary>
        private void colDown()
        {
            colSizing = -1;
            if(currentCol < 0)
                return;

            colSizing = currentCol;
            oldWidth = colWidths[colSizing];
        }

        /// <summary>
        /// Each rectangle is size wide, centred on a running sum of column widths and spans the
        /// full client height. For widths 100, 80 and 60 with size 6, this gives rectangles
        /// starting at X 97 and 177.
        /// </summary>
        private void getColRectangles(float size)
        {
            float halfSize = size / 2f;
            float left = 0f;
            int height = this.ClientSize.Height;

            int[] cw = GetColumnWidths();
            tlpCols.Clear();

            for (int count = 0; count < cw.Length - 1; count++)
            {
                left += cw[count];
                tlpCols.Add(new RectangleF(left - halfSize, 0, size, height));
            }
        }

        /// <summary>
        /// Sets the column held in colSizing to an absolute width. A width of zero returns at once,
        /// and a negative width leaves the style unchanged.
        /// </summary>
        private void sizeCol(int col,  int newWidth)
        {
            if (newWidth == 0)
                return;

            if (colSizing <0)
                return;

            this.SuspendLayout();

            colWidths = GetColumnWidths();
            
            if (!(colSizing < colWidths.Length))
                 return;

            if(newWidth > 0 )
                ColumnStyles[colSizing] = new ColumnStyle(SizeType.Absolute, newWidth);

            this.ResumeLayout();


            // Both caches are refreshed so the next move and press see the new border positions.
            colWidths = GetColumnWidths();
            getColRectangles(SplitterSize);
            
        }

        /// <summary>
        /// Gives every column but the last an absolute style equal to its current pixel width, and
        /// the last a 100 percent style so it takes up the remaining space. This way, dragging one
        /// border changes that column while the last column absorbs the difference.
        /// </summary>
        private void nomalizeColStyles()
        {
            if (colWidths.Length == 0)
                return;

            colWidths = GetColumnWidths();
            ColumnStyles.Clear();

            for (int count = 0; count < (ColumnCount - 1); count++)
            {
                ColumnStyle cs = new ColumnStyle(SizeType.Absolute, colWidths[count]);
                ColumnStyles.Add(cs);
            }

            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            normalCol = true;
        }

        /// <summary>
        /// Arrow keys move focus to the neighbouring cell of the active child and return true to
        /// consume the key. Left stops at column 1 and Up stops at row 2. Keys outside these cases
        /// go on to normal processing.
        /// </summary>
        protected override bool  ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control active = FindForm().ActiveControl;

            if (active.Parent == this)
            {
                int column = GetColumn(active);
                int row = GetRow(active);

                // Handle keyboard navigation
                if (keyData == Keys.Left && column > 1)
                {
                    Control leftControl = GetControlFromPosition(column - 1, row);

                    if (leftControl != null)
                        leftControl.Focus();
                    return true;
                }
                else if (keyData == Keys.Left && column == 1)
                {
                    DoubleBuffered = true;
                    // In column 1, Left moves focus one cell to the right, and the key still
                    // reaches base processing.
                    Control rightControl = GetControlFromPosition(column + 1, row);
                    if (rightControl != null)
                    {
                        rightControl.Focus();
                    }

                }
                else if (keyData == Keys.Right)
                {
                    Control rightControl = GetControlFromPosition(column + 1, row);

                    if (rightControl != null)
                        rightControl.Focus();
                    return true;
                }
                else if (keyData == Keys.Down)
                {
                    Control downControl = GetControlFromPosition(column, row + 1);

                    if (downControl != null)
                        downControl.Focus();

                    return true;
                }
                else if (keyData == Keys.Up && row > 2)
                {
                    Control upControl = GetControlFromPosition(column, row - 1);

                    if (upControl != null)
                       upControl.Focus();

                    return true;
                }
                else if (keyData == Keys.Up && row == 2)
                {
                    // In row 2, Up moves focus one cell to the right, and the key is not consumed.
                    Control rightControl = GetControlFromPosition(column +1, row);
                    if (rightControl != null)
                    {
                        rightControl.Focus();
                    }
                }
                else if(keyData == Keys.Return)
                {
                    // Return moves focus one row down and is still passed on to base processing.
                    Control downControl = GetControlFromPosition(column, row + 1);
                    if (downControl != null)
                    {
                        downControl.Focus();
                    }
                }
            }

    return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
