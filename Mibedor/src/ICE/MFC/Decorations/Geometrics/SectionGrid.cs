/*
 * Hosts a Grid inside a scrolling CustomPanel and paints the parts that don't scroll away: column
 * headers along the top and a row index bar down the left, both shifted by the scroll offsets that
 * Grid.OnPaint reports. OnContentLoad binds an IDeviceArray in a fixed order: _init chooses the
 * data table, row height and index width; _createColumns builds one ColumnItem per user column and
 * chooses the drop mode; _resizeViewingArea measures the headers and sizes the grid.
 * _adjustScrollPanel then places the panel below the header bar and right of the index bar.
 * _getMouseActionsForLocation classifies mouse input on the headers and the index bar as row
 * selection, column press (tooltip) or column split (drag or double-click resize).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Mibedor.Devices;
using static Mibedor.Devices.ADeviceDictionary;
using static Mibedor.Devices.DeviceDataTable;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    internal partial class SectionGrid : UserControl
    {
        public delegate void OnSelectedCellChanged(object sender, int row, int col);
        /// <summary>
        /// The text is only stored in userText; _paint draws column and row labels and never this
        /// text.
        /// </summary>
        public override string Text { get => userText; set => userText = value; }
        public event OnSelectedCellChanged SelectedCellChanged;

        #region public interface
        /// <summary>
        /// Reads and writes the inner grid's flag, so grid must exist before this setter runs.
        /// </summary>
        public override bool AllowDrop { get => grid.AllowDrop; set { base.AllowDrop = value; grid.AllowDrop = value; } }

        /// <summary>
        /// _init must come first, because _createColumns reads the table that _init binds, and
        /// _resizeViewingArea needs the columns.
        /// </summary>
        public void OnContentLoad(IDeviceArray iArray)
        {
            _init(this, iArray);
            _createColumns(this);
            _resizeViewingArea(this);
            Invalidate();
        }

        /// <summary>
        /// Does nothing while any column is editing. Otherwise each column refreshes its
        /// dictionary, the grid resizes unless a local update is in progress, and both areas
        /// repaint.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            if (!grid.IsInEditMode)
            {
                if (grid.Columns != null)
                {
                    for (int c = 0; c < grid.Columns.Length; c++) grid.Columns[c].OnContentChanged(pIObj);
                }
                grid.OnContentChanged();
                grid.Invalidate();
                Invalidate();
            }
        }

        public void OnContentCommit()
        {
            grid.EndEdit();
        }

        public void OnLanguageChange()
        {
            if (!DesignMode && grid.Tbl != null) Invalidate();
        }

        /// <summary>
        /// Rebuilds and remeasures the columns only when the bound table reports that this
        /// serialization info changes its layout.
        /// </summary>
        public void OnDatatableLayoutChanged(DeviceDataTable.SerializationInfo sInfo)
        {
            if (grid.Tbl != null && grid.Tbl.GetDoLayoutChanged(sInfo))
            {
                _createColumns(this);
                _resizeViewingArea(this);
                Invalidate();
            }
        }

        public bool HasValidColumns { get => grid.Columns != null && grid.Columns.Length > 0; }
        public IDeviceArray CurrentArray { get => grid.Array; }
        #endregion

        #region Extended Keypad support
        /// <summary>
        /// Applies keys exactly as a drop would, using the current drop mode and the current cell.
        /// </summary>
        public void AddKeys(System.Collections.Generic.List<IVariableAttribute> keys)
        {
            grid.HandleDrop(keys);
        }

        /// <summary>
        /// When set, Grid._beginEdit hands it the editor control to type into, and ending or
        /// cancelling the edit hands it null.
        /// </summary>
        private UserControlExtendedASCIIKeypad extendedKeys = null;
        public void RegisterExtendedKeypad(UserControlExtendedASCIIKeypad ctrl)
        {
            extendedKeys = ctrl;
        }
        #endregion

        #region local members
        /// <summary>
        /// The grid's scroll position, taken from the panel's DisplayRectangle location, which is 0
        /// or negative once scrolled. _paint adds it to the header and index positions; mouse
        /// handling subtracts it to reach grid coordinates.
        /// </summary>
        private int ofsX = 0, ofsY = 0;
        /// <summary>
        /// Copy of the grid's current cell. _paint uses selRow to draw that index cell sunken.
        /// </summary>
        private int selRow = -1, selCol = -1;

        private enum eMouseAction { None, ViewButton, ColSplit, ColPress, RowSelect }
        /// <summary>
        /// Result of classifying a mouse position. X and Y hold the mouse position, except for
        /// ColSplit, where X holds the left edge of the column being resized in this control's
        /// coordinates.
        /// </summary>
        private class stateAction { public float X; public float Y; public eMouseAction Action = eMouseAction.None; public int Col = -1; public int Row = -1; }
        /// <summary>
        /// saMDown is classified at mouse-down and drives drag resizing. saMMove is reclassified on
        /// each move and drives the cursor and the header tooltips.
        /// </summary>
        private stateAction saMDown = new stateAction();
        private stateAction saMMove = new stateAction();
        private stateAction saMSelect = new stateAction();

        private string userText = string.Empty;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region local methods
        public SectionGrid()
        {
            // The grid is created before InitializeComponent and before the AllowDrop setter
            // below, because that setter forwards to grid.
            grid = new Grid(this);
            InitializeComponent();
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
            this.TabStop = true;
            this.AllowDrop = true;

            scrollPanel = new CustomPanel();
            // Placed right of the index bar and below the header bar, using the Grid's starting
            // sizes until content is loaded.
            _adjustScrollPanel(this);
            scrollPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            scrollPanel.AutoScroll = true;
            scrollPanel.BorderStyle = BorderStyle.None;
            scrollPanel.Name = "Panel1";
            scrollPanel.BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(scrollPanel);

            grid.Location = new Point(0, 0);
            grid.Size = new System.Drawing.Size(500, 500);
            // Only the panel scrolls. The grid keeps AutoScroll off and is sized to its full
            // content by _doResize and _resizeViewingArea.
            grid.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            grid.AutoScroll = false;
            grid.BorderStyle = BorderStyle.None;
            grid.Name = "Grid1";
            scrollPanel.Controls.Add(grid);
        }

        /// <summary>
        /// Returning the current scroll position keeps the panel from scrolling when the grid or an
        /// editor inside it gains focus.
        /// </summary>
        private class CustomPanel : Panel
        {
            protected override Point ScrollToControl(Control activeControl)
            {
                return this.DisplayRectangle.Location;
            }
        }

        private CustomPanel scrollPanel;
        private Grid grid;

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // The coordinates are shifted by the index bar width and the header height before Grid
            // converts them with its own PointToClient.
            grid.HandleDragEvent(drgevent, drgevent.X - grid.indexBarWidth, drgevent.Y - grid.columnBarHeight);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            grid.HandleDropEvent(drgevent, drgevent.X - grid.indexBarWidth, drgevent.Y - grid.columnBarHeight);
            // Arrays that add rows by key get an index bar as wide as the widest key text, so the
            // panel has to be placed again afterwards.
            if (grid.keyField != null)
            {
                _setRowHeaderWidth(this);
                _adjustScrollPanel(this);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!DesignMode) _paint(this, e);
        }

        private Point Pos = new Point(0, 0);
        private bool didMove = false;

        /// <summary>
        /// Over a column header, shows the column's description and header text 10 pixels left of
        /// and 44 above the cursor, but only when the cursor has moved since the last hover.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            if (didMove)
            {
                didMove = false;
                if (saMMove.Action == eMouseAction.ColPress)
                {
                    string desc = grid.Columns[saMMove.Col].Description;
                    string txt = grid.Columns[saMMove.Col].Text;

                    System.Drawing.Point pos = this.PointToClient(Cursor.Position);
                    Misc.ShowToolTip(desc, txt, this, pos.X - 10, pos.Y - 44);
                }
            }
        }

        /// <summary>
        /// While the mouse is captured for a column split, the new width is the mouse x minus the
        /// stored left edge; the Width setter removes the padding and keeps a minimum. Example:
        /// saMDown.X 120 and e.X 200 give 80. Without capture, the cursor changes only when the
        /// classification changes.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (Pos != e.Location)
            {
                Pos = e.Location;
                Misc.HideToolTip(this);
                didMove = true;
                ResetMouseEventArgs();

                if (Capture)
                {
                    if (saMDown.Action == eMouseAction.ColSplit)
                    {
                        int newWidth = e.X - (int)saMDown.X;
                        if (newWidth != 0)
                        {
                            grid.Columns[saMDown.Col].Width = newWidth;
                            Invalidate();
                            grid.Invalidate();
                        }
                    }
                }
                else if (_getMouseActionsForLocation(saMMove, e.Location))
                    Cursor = _getCursorForAction(saMMove.Action);
            }
        }

        /// <summary>
        /// Commits any grid edit before anything else. ColSplit captures the mouse for dragging. A
        /// row click with Shift selects from the first selected row to this one, Ctrl adds this
        /// row, and a plain click replaces the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            grid.EndEdit();
            Focus();

            _getMouseActionsForLocation(saMDown, e.Location);
            saMMove.X = e.X; saMMove.Y = e.Y;

            switch (saMDown.Action)
            {
                case eMouseAction.ViewButton: if (e.Button == MouseButtons.Left) { } break;
                case eMouseAction.ColSplit: Capture = true; break;
                case eMouseAction.ColPress: break;
                case eMouseAction.RowSelect:
                    Keys keys = ModifierKeys;
                    bool isShift = (keys & Keys.Shift) != 0;
                    bool isControl = (keys & Keys.Control) != 0;
                    if (isShift)
                    {
                        int fRow = grid.FirstSelectedRow;
                        if (fRow < 0)
                            grid.SelectRow(saMDown.Row);
                        else grid.SelectRows(fRow, saMDown.Row);
                    }
                    else if (isControl)
                        grid.SelectRow(saMDown.Row);
                    else
                    {
                        grid.SelectRow(-1);
                        grid.SelectRow(saMDown.Row);
                    }
                    break;
            }
            Cursor = _getCursorForAction(saMDown.Action);
        }

        /// <summary>
        /// Releasing a split drag remeasures the columns, so the grid size and the panel follow the
        /// new width.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (Capture)
            {
                Capture = false;
                if (saMDown.Action == eMouseAction.ColSplit)
                {
                    _resizeViewingArea(this);
                    Invalidate();
                    grid.Invalidate();
                }
            }
        }

        /// <summary>
        /// Double-clicking a split boundary fits the column to its header text plus 10. The resize
        /// happens only when the measured text is wider than 10.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (saMDown.Action == eMouseAction.ColSplit)
            {
                ColumnItem ci = grid.Columns[saMDown.Col];
                using (Graphics gr = CreateGraphics())
                {
                    float w = gr.MeasureString(ci.Text, Font).Width;
                    if (w > 10)
                    {
                        ci.Width = (int)w + 10;
                        _resizeViewingArea(this);
                        Invalidate();
                        grid.Invalidate();
                    }
                }
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            grid.CancelEdit();
            base.OnLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            grid.CancelEdit();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Stores the new cell for drawing the index bar and raises SelectedCellChanged with the
        /// same row and column.
        /// </summary>
        internal void grid_OnSelectedCellChanged(int row, int col)
        {
            selRow = row; selCol = col; Invalidate();
            if (SelectedCellChanged != null) SelectedCellChanged(this, row, col);
        }

        /// <summary>
        /// Called from every Grid paint. The headers and the index bar are repainted only when the
        /// scroll offset has actually changed.
        /// </summary>
        internal void grid_OnGridPaint(int xOfs, int yOfs)
        {
            if (xOfs != ofsX || yOfs != ofsY)
            {
                ofsX = xOfs; ofsY = yOfs;
                Invalidate();
            }
        }

        internal void grid_OnRowCountChanged()
        {
            _resizeViewingArea(this);
            Invalidate();
            grid.Invalidate();
        }

        /// <summary>
        /// Example: a 600x400 client area with an index bar of 40 and a header of 24 puts the panel
        /// at (40, 24) with size 560x376.
        /// </summary>
        private static void _adjustScrollPanel(SectionGrid sg)
        {
            sg.scrollPanel.SuspendLayout();
            sg.scrollPanel.Location = new Point(sg.grid.indexBarWidth, sg.grid.columnBarHeight);
            sg.scrollPanel.Size = new Size(sg.ClientRectangle.Width - sg.grid.indexBarWidth, sg.ClientRectangle.Height - sg.grid.columnBarHeight);
            sg.scrollPanel.ResumeLayout();
        }

        /// <summary>
        /// Lets every column recompute its padding, header height and default width through
        /// SetGraphics. The header bar becomes the tallest header + 2, with a minimum of 24. The
        /// grid is sized to the summed column widths and MaxDisplayedRow rows, at least one row.
        /// Example: widths 80 and 120 with 5 rows of 24 give a 200x120 grid.
        /// </summary>
        private static void _resizeViewingArea(SectionGrid sg)
        {
            sg.grid.columnBarHeight = 0;

            if (sg.grid.Columns != null)
            {
                float gridWidth = 0;
                using (Graphics gr = sg.grid.CreateGraphics())
                {
                    for (int c = 0; c < sg.grid.Columns.Length; c++)
                    {
                        sg.grid.Columns[c].SetGraphics(gr, sg.grid.Font, sg.grid.rowHeight);
                        sg.grid.columnBarHeight = Math.Max(sg.grid.columnBarHeight, sg.grid.Columns[c].HeaderHeight);
                        gridWidth += sg.grid.Columns[c].Width;
                    }
                }

                sg.grid.columnBarHeight += 2;

                if (gridWidth > 0)
                {
                    int hgt = sg.grid.MaxDisplayedRow > 0 ? sg.grid.MaxDisplayedRow : 1;
                    hgt *= sg.grid.rowHeight;
                    sg.grid.Size = new Size((int)gridWidth, hgt);
                }
            }

            if (sg.grid.columnBarHeight < 24) sg.grid.columnBarHeight = 24;

            _adjustScrollPanel(sg);
        }

        /// <summary>
        /// Clears the grid's child controls, then binds the table found for the array. A new table
        /// sizes itself automatically. The row height is the height of "M" + 10. The index bar
        /// width comes from the widest row label for the naming types, or from an "N of N" label,
        /// with a minimum of the "View" label width + 4. Passing a null array unbinds the grid.
        /// </summary>
        private static void _init(SectionGrid sg, IDeviceArray iArray)
        {
            sg.grid.Controls.Clear();

            if (iArray != null)
            {
                Graphics scgr = sg.grid.CreateGraphics();

                sg.grid.SetObject(DeviceDataTable.GetDataTable(iArray.App, iArray.ObjectID, iArray.ElementType,
                    new DrawingTools.Palette(scgr, sg.grid.Font, sg.grid.ForeColor)), iArray);
                if (sg.grid.Tbl.IsNew) sg.grid.Tbl.AutoSize(null, iArray);

                sg.grid.rowHeight = (int)scgr.MeasureString("M", sg.Font).Height + 10;

                switch (sg.grid.EnumType)
                {
                    case EnumerationType.Pivot:
                        {
                            float maxWidth = 0;
                            int cnt = sg.grid.Tbl.App.PivotCount;
                            for (int c = 0; c < cnt; c++)
                            {
                                SizeF size = scgr.MeasureString(sg.grid.Tbl.App.GetPivotName(c), sg.grid.Font);
                                if (size.Width > maxWidth) maxWidth = size.Width;
                            }
                            // The widest label + 8 pixels, or 28 when no label has width.
                            sg.grid.indexBarWidth = (int)(maxWidth > 0 ? maxWidth + 8 : 28);
                            break;
                        }

                    case EnumerationType.SectionNaming:
                        {
                            float maxWidth = 0;
                            int cnt = sg.grid.Array.Count;
                            IRowNaming rn = sg.grid.Array.Section as IRowNaming;
                            for (int c = 0; c < cnt; c++)
                            {
                                SizeF size = scgr.MeasureString(rn.GetRowName(c), sg.grid.Font);
                                if (size.Width > maxWidth) maxWidth = size.Width;
                            }
                            sg.grid.indexBarWidth = (int)(maxWidth > 0 ? maxWidth + 8 : 28);
                            break;
                        }
                        
                    case EnumerationType.ArrayNaming:
                        {
                            float maxWidth = 0;
                            int cnt = sg.grid.Array.Count;
                            IRowNaming rn = sg.grid.Array as IRowNaming;
                            for (int c = 0; c < cnt; c++)
                            {
                                SizeF size = scgr.MeasureString(rn.GetRowName(c), sg.grid.Font);
                                if (size.Width > maxWidth) maxWidth = size.Width;
                            }
                            sg.grid.indexBarWidth = (int)(maxWidth > 0 ? maxWidth + 8 : 28);
                            break;
                        }

                    default:
                        if (sg.grid.Array.Length > 0)
                        {
                            // Example: Length 12 measures "12 of 12".
                            string lbl = string.Format("{0} of {0}", sg.grid.Array.Length);
                            sg.grid.indexBarWidth = (int)scgr.MeasureString(lbl, sg.Font).Width + 8;
                        }
                        else
                        {
                            string lbl = string.Format(" 1  ");
                            sg.grid.indexBarWidth = (int)scgr.MeasureString(lbl, sg.Font).Width + 8;
                        }
                        break;
                }

                int w = (int)scgr.MeasureString("View", sg.Font).Width + 4;
                if (sg.grid.indexBarWidth < w) sg.grid.indexBarWidth = w;

                // The columns here are still the ones from the previous load, because
                // OnContentLoad calls _createColumns after _init.
                if (sg.grid.Array.Count > 0 && sg.grid.Columns != null && sg.grid.Columns.Length > 0)
                    sg.grid.SelectRow(0);
            }
            else sg.grid.SetObject(null, null);
        }

        /// <summary>
        /// Drop handling depends on the columns that hold variable attributes. Arrays marked
        /// AddByKeyOnly get AddRow (one such column) or AddMultiKey (several), with keyField set to
        /// the first of them. Other arrays get SetKey or MultiKey. When there is no such column the
        /// mode stays None. Assigning Columns triggers Grid._doResize.
        /// </summary>
        private static void _createColumns(SectionGrid sg)
        {
            sg.grid.dropMode = eDropMode.None;
            sg.grid.keyField = null;

            Column[] newColumns = sg.grid.Tbl != null ? sg.grid.Tbl.UserColumns : null;
            if (newColumns != null && newColumns.Length > 0)
            {
                System.Collections.Generic.List<System.Reflection.PropertyInfo> pInfos = new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
                for (int c = 0; c < newColumns.Length; c++)
                    if (newColumns[c].IsVariableAttribute)
                        pInfos.Add(newColumns[c].PInfo);

                if (pInfos.Count > 0)
                {
                    if (sg.grid.Array.HasAttribute(typeof(AddByKeyOnlyAttribute)))
                    {
                        sg.grid.dropMode = pInfos.Count > 1 ? eDropMode.AddMultiKey : eDropMode.AddRow;
                        sg.grid.keyField = pInfos[0];
                    }
                    else
                        sg.grid.dropMode = pInfos.Count > 1 ? eDropMode.MultiKey : eDropMode.SetKey;
                }

                ColumnItem[] cols = new ColumnItem[newColumns.Length];
                for (int c = 0; c < newColumns.Length; c++)
                    cols[c] = new ColumnItem(sg.grid, newColumns[c]);

                sg.grid.Columns = cols;
            }
            else sg.grid.Columns = null;
        }

        /// <summary>
        /// Sets the index bar to the widest key text among the rows plus 10, with a minimum of 40.
        /// It runs only when a key field is set.
        /// </summary>
        private static void _setRowHeaderWidth(SectionGrid sg)
        {
            if (sg != null && sg.grid.Tbl != null && sg.grid.Tbl.App != null && sg.grid.keyField != null)
            {
                using (Graphics g = sg.grid.CreateGraphics())
                {
                    int width = 0;
                    for (int r = 0; r < sg.grid.Array.Count; r++)
                    {
                        object obj = sg.grid.Array.GetMappedObject(r);
                        object key = sg.grid.keyField.GetValue(obj, null);

                        int w = (int)g.MeasureString(key.ToString(), sg.Font).Width + 10;
                        if (w > width) width = w;
                    }

                    if (width > 0) sg.grid.indexBarWidth = width;
                    if (sg.grid.indexBarWidth < 40) sg.grid.indexBarWidth = 40;
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// Always records the position in sa, but reports true only when the action, column or row
        /// differs from the stored ones. The top-left corner is ViewButton, and the index bar over
        /// a valid row is RowSelect. In the header, a point within 2 pixels of a column's right
        /// edge, or of its left edge when it is not the first column, is a split; the rest of a
        /// header is ColPress.
        /// </summary>
        private bool _getMouseActionsForLocation(stateAction sa, Point location)
        {
            sa.X = location.X; sa.Y = location.Y;

            if (grid.Columns != null && grid.Columns.Length != 0)
            {
                eMouseAction action = eMouseAction.None;
                int c = -1, r = -1;

                if (location.X < grid.indexBarWidth && location.Y < grid.columnBarHeight)
                {
                    action = eMouseAction.ViewButton;
                }
                else
                {
                    float x = location.X - grid.indexBarWidth;
                    float y = location.Y - grid.columnBarHeight;

                    // correct for scroll area
                    if (x >= 0) x -= ofsX; if (y >= 0) y -= ofsY;

                    // get indexes from point
                    Point pt = grid.PointToCell(new Point((int)x, (int)y));
                    c = pt.X; r = pt.Y;

                    // identify action
                    if (location.X < grid.indexBarWidth)
                    {
                        if (pt.Y >= 0) action = eMouseAction.RowSelect;
                    }
                    else if (location.Y < grid.columnBarHeight)
                    {
                        if (pt.X >= 0)
                        {
                            // left boundary of the column under mouse cursor
                            float w = 0;
                            for (int i = 0; i < pt.X; i++) w += grid.Columns[i].Width;

                            float r2 = w + grid.Columns[pt.X].Width;
                            if (Math.Abs(x - w) < 2.0f)
                            {
                                // mouse is on boundry of selected column
                                if (pt.X > 0)
                                {
                                    // The left edge of the column to the left is stored in this
                                    // control's coordinates, ready for the width computation in OnMouseMove.
                                    action = eMouseAction.ColSplit;
                                    c = pt.X - 1;
                                    sa.X = w - grid.Columns[c].Width + grid.indexBarWidth + ofsX;
                                }
                            }
                            else if (Math.Abs(r2 - x) < 2.0f)
                            {
                                action = eMouseAction.ColSplit;
                                // Example: widths 50 and 60, an index bar of 30 and no scroll:
                                // grid x 51 falls in column 0 with its right edge at 50, so the
                                // split stores left edge 30. Dragging to control x 110 then makes
                                // the column 80 wide.
                                sa.X = w + grid.indexBarWidth + ofsX;
                            }
                            else action = eMouseAction.ColPress;
                        }
                    }
                }

                // set new values if needed
                if (action != sa.Action || c != sa.Col || r != sa.Row)
                {
                    sa.Action = action;
                    sa.Col = c;
                    sa.Row = r;
                    return true;
                }
            }

            return false;
        }

        private static Cursor _getCursorForAction(eMouseAction action)
        {
            switch (action)
            {
                case eMouseAction.ColSplit: return Cursors.VSplit;
                default: return Cursors.Default;
            }
        }

        /// <summary>
        /// Draws the header cells from indexBarWidth + ofsX, then one index cell per row from
        /// columnBarHeight + ofsY, with a "*" cell for the add-row. Scrolled header and index cells
        /// can spill into the top-left corner, so the corner is painted last to cover them. The
        /// current row's index cell is drawn sunken.
        /// </summary>
        private static void _paint(SectionGrid sg, PaintEventArgs e)
        {
            if (sg.grid.Columns != null && sg.grid.Columns.Length != 0 && sg.grid.Tbl != null)
            {
                // draw header
                int cx = sg.grid.indexBarWidth + sg.ofsX;
                for (int c = 0; c < sg.grid.Columns.Length; c++)
                {
                    Rectangle r = new Rectangle(cx, 0, (int)sg.grid.Columns[c].Width, sg.grid.columnBarHeight);
                    _paintTextCentre(e.Graphics, r, sg.Font, sg.grid.Columns[c].Text,
                        DrawingTools.IndexAreaBrush);
                    ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
                    cx += (int)sg.grid.Columns[c].Width;
                }

                // draw index
                int rows = sg.grid.Array.Count;
                int cy = sg.grid.columnBarHeight + sg.ofsY;
                for (int i = 0; i < rows; i++)
                {
                    object obj = sg.grid.Array.GetMappedObject(i);

                    Rectangle r = new Rectangle(0, cy, sg.grid.indexBarWidth, sg.grid.rowHeight);
                    string rowName = null;
                    switch (sg.grid.EnumType)
                    {
                        // Enumeration types not listed here leave rowName null, which draws no
                        // label but still draws the border.
                        case EnumerationType.Numbered: rowName = sg.grid.Array.RowName(i); break;
                        case EnumerationType.Pivot:
                            if (i < sg.grid.Array.Count)
                            {
                                int j = ((IDeviceObject)obj).Ordinal;
                                rowName = sg.grid.Tbl.App.GetPivotName(j);
                            }
                            else rowName = string.Format("{0}", i + 1);
                            break;
                        case EnumerationType.SectionNaming:
                            rowName = (sg.grid.Array.Section as IRowNaming).GetRowName(i);
                            break;
                        case EnumerationType.ArrayNaming:
                            rowName = (sg.grid.Array as IRowNaming).GetRowName(i);
                            break;
                    }

                    if (rowName != null) _paintTextCentre(e.Graphics, r, sg.Font, rowName, DrawingTools.IndexAreaBrush);

                    if (i != sg.selRow) ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
                    else ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.SunkenInner);
                    cy += sg.grid.rowHeight;
                }

                // draw empty row?
                if (sg.grid.HasEmptyRow)
                {
                    Rectangle r = new Rectangle(0, cy, sg.grid.indexBarWidth, sg.grid.rowHeight);
                    _paintTextCentre(e.Graphics, r, sg.Font, "*", DrawingTools.IndexAreaBrush);
                    cy += sg.grid.rowHeight;
                }

                // blank corner between scroll and index columns
                if (sg.scrollPanel.HorizontalScroll.Visible)
                {
                    // Covers a strip fudgeFactor pixels high at the bottom of the index bar while
                    // the horizontal scroll bar is visible.
                    int fudgeFactor = 17;
                    e.Graphics.FillRectangle(DrawingTools.GridAreaBrush, 0, sg.ClientRectangle.Height - fudgeFactor, sg.grid.indexBarWidth, fudgeFactor);
                }

                // blank corner between column header and index columns
                Rectangle c_r = new Rectangle(0, 0, sg.grid.indexBarWidth, sg.grid.columnBarHeight);
                _paintTextCentre(e.Graphics, c_r, sg.Font, "", DrawingTools.IndexAreaBrush);
            }
        }

        /// <summary>
        /// Fills the rectangle, then shrinks it by half of the space the text leaves free and draws
        /// the text centred horizontally. Example: text measuring 40x14 in a 100x24 cell gives pads
        /// of 30 and 5. The StringFormat is created once and shared by every call.
        /// </summary>
        private static void _paintTextCentre(Graphics gr, Rectangle r, Font f, string txt, Brush bkColor)
        {
            if (ptcSF == null)
            {
                ptcSF = new StringFormat();
                ptcSF.Alignment = StringAlignment.Center;
            }

            RectangleF zr = new RectangleF(r.X, r.Y, r.Width, r.Height);
            gr.FillRectangle(bkColor, zr);

            if (!string.IsNullOrEmpty(txt))
            {
                float h_pad, v_pad;

                SizeF sz = gr.MeasureString(txt, f, r.Width);
                h_pad = (zr.Width - Math.Min(sz.Width, zr.Width)) / 2;
                v_pad = (zr.Height - Math.Min(sz.Height, zr.Height)) / 2;

                zr.Inflate(-h_pad, -v_pad);
                gr.DrawString(txt, f, DrawingTools.IndexTextBrush, zr, ptcSF);
            }
        }

        private static StringFormat ptcSF;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives the control a fixed 3D border and a default size. The inner panel and the grid are
        /// added by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SectionGrid
            // 
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Name = "SectionGrid";
            this.Size = new System.Drawing.Size(573, 424);
            this.ResumeLayout(false);
        }
    }
}
