/*
 * Provides the scrollable cell area inside SectionGrid. It binds a DeviceDataTable and an
 * IDeviceArray, paints each row through ColumnItem.DrawValue, and tracks the current cell
 * (cellAtXY) together with a list of selected row indices. Mouse, keyboard and drag-drop input is
 * routed to the ColumnItem edit methods. Results go back to SectionGrid through
 * grid_OnSelectedCellChanged, grid_OnRowCountChanged and grid_OnGridPaint. Rows map to pixels
 * through rowHeight and columns through summed ColumnItem.Width, with no header offset, because
 * SectionGrid draws the headers outside this panel. When the array can add items, an extra empty
 * row appears after the last one, and beginning an edit there creates it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Mibedor.Devices;
using static Mibedor.Devices.DeviceDataTable;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    internal partial class SectionGrid : UserControl
    {
        internal enum eViewState { All, Selected };

        /// <summary>
        /// SectionGrid._createColumns sets this from the table's variable-attribute columns. It
        /// decides what dropped or keypad-entered keys do in HandleDrop and whether _canDrop
        /// accepts a drag.
        /// </summary>
        internal enum eDropMode { None, AddRow, SetKey, MultiKey, AddMultiKey }
        private class Grid : Panel
        {
            #region local data members
            private DeviceDataTable tbl;
            private IDeviceArray iArray;
            private DeviceDataTable.EnumerationType eType;

            // local columns and dimensions
            internal class Cell
            {
                public ColumnItem Column;
                public object RowData;
                public int ColIndex;
                public int RowIndex;
                public char StartKey;
                public bool StartKeyValid;

                public bool IsSelRow(int row) { return RowIndex == row; }
                public bool IsSelCol(int col) { return ColIndex == col; }

                public Rectangle DisplayRect = new Rectangle(0, 0, 0, 0);
            }

            /// <summary>
            /// A single Cell instance that is changed in place. _setNewCellPosition is where it
            /// moves to another cell.
            /// </summary>
            private Cell cellAtXY = new Cell();
            private ColumnItem[] columns = null;
            /// <summary>
            /// Selected row indices in the order they were added. SelectRow does not check for
            /// repeats, so the list can hold duplicates, which _deleteSelected tolerates.
            /// </summary>
            private List<int> selRows = new List<int>();

            private SectionGrid owner = null;
            /// <summary>
            /// While true, OnContentChanged skips _doResize. _moveSelected sets it during a swap,
            /// and callers can set it through SetInhibitUpdateMode.
            /// </summary>
            private bool isLocalUpdate = false;
            #endregion

            #region public members
            internal bool HasEmptyRow { get => (iArray != null ? iArray.CanAddItem : false); }
            /// <summary>
            /// Rows to draw, counting the empty add-row. Example: 3 items in an array that can add
            /// gives 4; no array gives 0.
            /// </summary>
            internal int MaxDisplayedRow { get => iArray != null ? (iArray.CanAddItem ? iArray.Count + 1 : iArray.Count) : 0; }
            internal Mibedor.Devices.DeviceDataTable Tbl { get => tbl; }
            internal IDeviceArray Array { get => iArray; }
            internal DeviceDataTable.EnumerationType EnumType { get => eType; }
            /// <summary>
            /// The property that receives a dropped variable on rows created by a drop. It is set
            /// only for arrays marked AddByKeyOnly.
            /// </summary>
            internal PropertyInfo keyField = null;
            /// <summary>
            /// Starting values only. SectionGrid._init recomputes rowHeight and indexBarWidth, and
            /// _resizeViewingArea recomputes columnBarHeight.
            /// </summary>
            internal int indexBarWidth = 20, columnBarHeight = 14, rowHeight = 14;
            internal eViewState viewState = eViewState.Selected;
            internal eDropMode dropMode = eDropMode.None;

            const int WM_DESTROY = 0x0002;
            const int WM_MOVE = 0x0003;
            const int WM_MOVING = 0x0216;
            #endregion

            #region public methods
            /// <summary>
            /// Selectable with a tab stop, so the panel can take focus and receive keys in
            /// ProcessCmdKey and OnKeyPress.
            /// </summary>
            public Grid(SectionGrid parent)
            {
                owner = parent;
                this.DoubleBuffered = true;

                SetStyle(ControlStyles.Selectable, true);
                TabIndex = 0;
                TabStop = true;
                AllowDrop = true;

                BackColor = DrawingTools.IndexAreaBrush.Color;
            }

            /// <summary>
            /// Binds the table and the array. The enumeration type derived from the array decides
            /// how SectionGrid labels the rows.
            /// </summary>
            public void SetObject(DeviceDataTable pTbl, IDeviceArray pIArray)
            {
                tbl = pTbl;
                iArray = pIArray;
                eType = DeviceDataTable.GetEnumType(iArray);
                isLocalUpdate = false;
            }

            #region drag/drop handlers
            /// <summary>
            /// Sets the drag effect to Copy|Move when _canDrop accepts the position and to None
            /// otherwise. x and y go through PointToClient, so they are treated as screen
            /// coordinates.
            /// </summary>
            internal void HandleDragEvent(DragEventArgs drgevent, int x, int y)
            {
                if (_canDrop(drgevent, x, y))
                {
                    drgevent.Effect = DragDropEffects.Copy | DragDropEffects.Move;
                }
                else drgevent.Effect = DragDropEffects.None;
            }

            /// <summary>
            /// Moves the current cell to the drop point when the drop lands outside it, clearing
            /// the row selection. The variable attributes on the dragged tree's leaves are then
            /// applied through HandleDrop.
            /// </summary>
            internal void HandleDropEvent(DragEventArgs drgevent, int x, int y)
            {
                if (_canDrop(drgevent, x, y))
                {
                    // check if drop into new cell
                    System.Drawing.Point clientPos = this.PointToClient(new Point(x, y));
                    if (!cellAtXY.DisplayRect.Contains(clientPos))
                    {
                        selRows.Clear();
                        System.Drawing.Point pt = _pointToCell(clientPos);
                        _setNewCellPosition(pt.Y, pt.X);
                    }

                    // addkey or setkey
                    List<IVariableAttribute> keys = _getDropNodes(drgevent.Data.GetData(typeof(TreeNode)) as TreeNode);
                    HandleDrop(keys);
                }
            }

            /// <summary>
            /// send a list of dragged keys to the grid's current data table
            /// </summary>
            /// <param name="keys">input keys</param>
            internal void HandleDrop(List<IVariableAttribute> keys)
            {
                int oldCount = Array.Count;

                foreach (IVariableAttribute iva in keys)
                {
                    switch (dropMode)
                    {
                        case eDropMode.AddMultiKey:
                            if (cellAtXY.RowIndex >= 0 && cellAtXY.RowIndex < Array.Count)
                            {
                                if (cellAtXY.Column != null) cellAtXY.Column.SetRowValue(cellAtXY.RowData, iva);
                            }
                            else
                            {
                                if ((cellAtXY.RowData = Array.Add()) != null) keyField.SetValue(cellAtXY.RowData, iva, null);
                            }
                            break;

                        case eDropMode.AddRow:
                            // The row is added between BeginUpdate and CancelUpdates on the
                            // application. Array.Update is called only after the key has been set
                            // on the new item.
                            Tbl.App.BeginUpdate();
                            object newItem = Array.Add();
                            Tbl.App.CancelUpdates();

                            if (newItem != null)
                            {
                                keyField.SetValue(newItem, iva, null);
                                Array.Update();
                            }
                            break;

                        case eDropMode.SetKey:
                        case eDropMode.MultiKey:
                            if (cellAtXY.Column == null) break;
                            if (cellAtXY.Column.EType == EditType.DropKeyList)
                            {
                                if (cellAtXY.RowData is IUserArchive)
                                {
                                    TDeviceArray<IVariableAttribute> list = ((cellAtXY.RowData as IUserArchive)).Array;
                                    list.AddItem(iva);
                                }
                            }
                            else cellAtXY.Column.SetRowValue(cellAtXY.RowData, iva);
                            break;
                    }
                }

                // A changed row count makes SectionGrid resize the viewing area and repaint both
                // areas. Otherwise only this panel is repainted.
                if (Array.Count != oldCount)
                {
                    owner.grid_OnRowCountChanged();
                }
                else this.Invalidate();
            }
            #endregion

            #region selection methods
            /// <summary>
            /// handles row selection for left/right/mouse click
            /// </summary>
            /// <param name="row"></param>
            internal void SelectRow(int row)
            {
                if (row < 0) selRows.Clear();
                else
                {
                    selRows.Add(row);
                    _setNewCellPosition(row, 0);
                }
                this.Invalidate();
            }

            /// <summary>
            /// Selects first through last inclusive, in order from first, so FirstSelectedRow stays
            /// the anchor. Example: SelectRows(5, 2) gives 5, 4, 3, 2.
            /// </summary>
            internal void SelectRows(int first, int last)
            {
                selRows.Clear();

                while (first != last)
                {
                    if (first > last) selRows.Add(first--);
                    else selRows.Add(first++);
                }
                selRows.Add(last);

                this.Invalidate();
            }

            internal int FirstSelectedRow { get => selRows.Count > 0 ? selRows[0] : -1; }
            internal int LastSelectedRow { get => selRows.Count > 0 ? selRows[selRows.Count - 1] : -1; }
            #endregion

            #region edit methods
            internal void EndEdit()
            {
                _endEdit();
            }

            internal void CancelEdit()
            {
                _cancelEdit();
            }
            #endregion

            internal Point PointToCell(Point screenLocation)
            {
                return _pointToCell(screenLocation);
            }

            /// <summary>
            /// ColumnItem.ctx_Closing uses this rectangle to leave a menu open when the click falls
            /// inside the current cell.
            /// </summary>
            internal System.Drawing.Rectangle SelectedCellRectangle { get { return cellAtXY.DisplayRect; } }

            internal ColumnItem[] Columns
            {
                get => columns;
                // Assigning columns resizes the panel at once, and _doResize also ends any open
                // edit.
                set
                {
                    columns = value;
                    _doResize();
                }
            }

            internal SectionGrid Owner { get => owner; }

            internal void OnContentChanged() { if (!isLocalUpdate) _doResize(); }

            internal bool IsLocalUpdate { get => isLocalUpdate; }
            internal void SetInhibitUpdateMode(bool state) { isLocalUpdate = state; }

            /// <summary>
            /// True when any column holds an edit row. SectionGrid ignores content changes while
            /// this is true.
            /// </summary>
            internal bool IsInEditMode
            {
                get
                {
                    if (columns != null)
                    {
                        for (int c = 0; c < columns.Length; c++)
                            if (columns[c].IsInEditMode) return true;
                    }
                    return false;
                }
            }
            #endregion

            #region internal methods
            /// <summary>
            /// Width is the sum of the column widths + 4, or the current width when that sum is 0.
            /// Height is rowHeight times the row count, counting the empty row only when the array
            /// has items; with no items the current height is kept. Example: 3 items that can add,
            /// with rowHeight 14, give a height of 56. Any open edit is committed at the end.
            /// </summary>
            private void _doResize()
            {
                if (columns != null)
                {
                    float gridWidth = 0;
                    for (int c = 0; c < columns.Length; c++) gridWidth += columns[c].Width;
                    gridWidth = gridWidth > 0 ? gridWidth + 4 : this.Width;

                    int rowCount = 0;
                    if (Array.Count > 0)
                    {
                        rowCount = Array.Count;
                        if (HasEmptyRow) rowCount++;
                    }

                    int hgt = rowCount < 1 ? this.ClientRectangle.Height : rowCount * rowHeight;
                    if (hgt != this.ClientRectangle.Height || gridWidth != this.ClientRectangle.Width)
                        this.Size = new System.Drawing.Size((int)gridWidth, hgt);
                }
                _endEdit();
            }

            /// <summary>
            /// When the window is destroyed, an open editor for the current cell is cancelled
            /// without a repaint, so its menu or text box does not outlive the grid.
            /// </summary>
            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg == WM_DESTROY)
                {
                    if (cellAtXY.Column != null)
                        cellAtXY.Column.CancelEdit(false);
                }

                base.DefWndProc(ref m);
            }
            #endregion

            #region event handlers
            protected override void OnDragOver(DragEventArgs drgevent)
            {
                base.OnDragOver(drgevent);
                HandleDragEvent(drgevent, drgevent.X, drgevent.Y);
            }

            protected override void OnDragEnter(DragEventArgs drgevent)
            {
                base.OnDragEnter(drgevent);
                HandleDragEvent(drgevent, drgevent.X, drgevent.Y);
            }

            protected override void OnDragDrop(DragEventArgs drgevent)
            {
                base.OnDragDrop(drgevent);
                HandleDropEvent(drgevent, drgevent.X, drgevent.Y);
            }

            /// <summary>
            /// First reports the scroll position (the parent's DisplayRectangle location) to
            /// SectionGrid, so the headers and the index bar follow it. Painting starts one row
            /// above the first row in the clip area and runs through MaxDisplayedRow. A selected
            /// row highlights every cell; otherwise only the current cell is highlighted. The panel
            /// grows by one row whenever rows run past its height.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                owner.grid_OnGridPaint(this.Parent.DisplayRectangle.X, this.Parent.DisplayRectangle.Y);

                if (columns != null && columns.Length != 0)
                {
                    // Example: clip Y 70 with rowHeight 14 gives row 5, and painting starts at row
                    // 4.
                    int row = e.ClipRectangle.Y / rowHeight;
                    if (row > 0) row--;

                    Rectangle r = new Rectangle(0, row * rowHeight, 0, rowHeight);

                    for (int i = row; i < MaxDisplayedRow; i++)
                    {
                        // Despite its name, isSelCol is true when row i is the current cell's row.
                        // It is combined with the column check below.
                        bool isSelCol = cellAtXY.IsSelRow(i);
                        bool isSelRow = _isSelRow(i);

                        object rowData = Array.GetMappedObject(i);
                        r.X = 0;
                        for (int c = 0; c < columns.Length; c++)
                        {
                            bool isSelected = isSelRow || (isSelCol && cellAtXY.IsSelCol(c));
                            r.Width = (int)columns[c].Width;
                            columns[c].DrawValue(e.Graphics, r, rowData, isSelected);
                            r.X += r.Width;
                        }
                        r.Y += rowHeight;
                        if (r.Y >= this.Height && i < (MaxDisplayedRow - 1)) this.Height += rowHeight;
                    }
                }
            }

            /// <summary>
            /// Hover tooltips appear only after the cursor has moved since the last hover.
            /// </summary>
            private Point Pos = new Point(0, 0);
            private bool didMove = false;

            /// <summary>
            /// Over a DropKey cell, shows a tooltip for the cell's variable attribute, placed 10
            /// pixels left of and 44 above the cursor.
            /// </summary>
            protected override void OnMouseHover(EventArgs e)
            {
                base.OnMouseHover(e);

                if (didMove)
                {
                    didMove = false;

                    Point xy = this.PointToClient(Cursor.Position);
                    Point ptCell = _pointToCell(xy);
                    if (ptCell.X >= 0 && ptCell.Y >= 0)
                    {
                        if (columns[ptCell.X].EType == EditType.DropKey)
                        {
                            IVariableAttribute va = columns[ptCell.X].GetRowValue(Array.GetMappedObject(ptCell.Y)) as IVariableAttribute;
                            Misc.ShowToolTip(va, this, xy.X - 10, xy.Y - 44);
                        }
                    }
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                if (Pos != Cursor.Position)
                {
                    Pos = Cursor.Position;
                    Misc.HideToolTip(this);
                    didMove = true;
                    // Re-arms hover detection, so OnMouseHover fires again after every move.
                    ResetMouseEventArgs();
                }
            }

            protected override void OnEnter(EventArgs e)
            {
                base.OnEnter(e);
                Cursor = Cursors.Default;
            }

            /// <summary>
            /// A click outside the current cell moves to the clicked cell and clears the selection.
            /// With the left button, text editor cells only repaint, columns without an editor act
            /// at once (a checkbox flips), and menu columns open or close only when the click falls
            /// on the arrow square at the cell's right end. Other buttons offer the fixed-value
            /// options menu for a variable value, or the add-fixed-value menu on a DropKey cell
            /// whose row is null.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (columns != null && columns.Length != 0)
                {
                    if (!cellAtXY.DisplayRect.Contains(e.Location))
                    {
                        selRows.Clear();
                        System.Drawing.Point pt = _pointToCell(e.Location);
                        _setNewCellPosition(pt.Y, pt.X);
                    }

                    if (cellAtXY.Column != null)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (cellAtXY.Column.IsTextEditor) Invalidate();
                            else if (cellAtXY.Column.CustomControl == null) _beginEdit();
                            else
                            {
                                // The arrow square is as wide as the row. Example: a cell at X
                                // 100, 80 wide and 20 high, reacts only to x >= 160.
                                if (e.X >= cellAtXY.DisplayRect.Right - cellAtXY.DisplayRect.Height)
                                {
                                    if (!cellAtXY.Column.IsInEditMode) _beginEdit();
                                    else _endEdit();
                                }
                                else Invalidate();
                            }
                        }
                        else
                        {
                            if (cellAtXY.RowData != null)
                            {
                                object va = cellAtXY.Column.GetRowValue(cellAtXY.RowData);
                                if (va is IVariableAttribute) _postVariableAttributeOptionMenu(va as IVariableAttribute);
                            }
                            else if (cellAtXY.Column.EType == EditType.DropKey)
                                _postVariableAttributeAddOptionMenu();
                        }
                    }
                }
                base.OnMouseDown(e);
                this.Focus();
            }

            /// <summary>
            /// A double-click opens the editor of a column that has one, or commits an edit already
            /// open.
            /// </summary>
            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);

                if (cellAtXY.Column != null)
                {
                    if (!cellAtXY.Column.IsInEditMode)
                    {
                        if (cellAtXY.Column.CustomControl != null)
                            _beginEdit();
                    }
                    else _endEdit();
                }
            }

            /// <summary>
            /// A printable key on a text column opens the editor with that key as its first
            /// character.
            /// </summary>
            protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
            {
                if (cellAtXY.Column != null && cellAtXY.Column.IsTextEditor)
                {
                    cellAtXY.StartKey = e.KeyChar;
                    cellAtXY.StartKeyValid = true;

                    _beginEdit();
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Handles keys only while no edit is open. Ctrl+Up and Ctrl+Down move the selected
            /// row, Space opens non-text editors, and Delete removes the selected rows. Arrow keys,
            /// Return and Tab move the current cell with wrap-around. While editing, Escape cancels
            /// the edit and returns false, so the key continues to be processed.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (Tbl != null)
                {
                    if (cellAtXY.Column == null || !cellAtXY.Column.IsInEditMode)
                    {
                        int r = cellAtXY.RowIndex, c = cellAtXY.ColIndex;
                        switch (keyData)
                        {
                            case Keys.Control | Keys.Up: _moveSelected(-1); return true;
                            case Keys.Control | Keys.Down: _moveSelected(1); return true;
                            case Keys.Escape: _cancelEdit(); return true;

                            case Keys.Left: c--; break;
                            case Keys.Right: c++; break;
                            case Keys.Up: r--; break;
                            case Keys.Down: r++; break;

                            // go to next field, wrap around if needed
                            case Keys.Return: r++; if (r >= MaxDisplayedRow) c++; break;
                            // Example: Tab in the last column moves to the next row; the column
                            // then wraps to 0 below.
                            case Keys.Tab: c++; if (c >= columns.Length) r++; break;

                            case Keys.Space:
                                {
                                    if (cellAtXY.Column != null && !cellAtXY.Column.IsTextEditor)
                                        _beginEdit();
                                    return true;
                                }

                            case Keys.Delete:
                                {
                                    if (_deleteSelected()) this.Invalidate();
                                    return true;
                                }

                            default: return false;
                        }

                        // Both indices wrap around: -1 goes to the last column or row, and one
                        // past the end goes to 0.
                        if (c < 0) c = columns.Length - 1; else if (c >= columns.Length) c = 0;
                        if (r < 0) r = MaxDisplayedRow - 1; else if (r >= MaxDisplayedRow) r = 0;

                        _setNewCellPosition(r, c);
                        selRows.Clear();
                        this.Invalidate();
                        return true;
                    }
                    else if (cellAtXY.Column != null)
                    {
                        if (keyData == Keys.Escape)
                        {
                            cellAtXY.Column.CancelEdit(false);
                            this.Invalidate();
                        }
                    }
                }
                return false;
            }

            protected override void OnLeave(EventArgs e)
            {
                _cancelEdit();
                base.OnLeave(e);
            }
            #endregion

            #region Variable Attribute menu items
            /// <summary>
            /// Offers two actions for the cell's variable attribute, opening the menu at the cell's
            /// top-left corner on screen. The captions are looked up through Language.Name.
            /// </summary>
            private void _postVariableAttributeOptionMenu(IVariableAttribute iVa)
            {
                ToolStripMenuItem miDVFV = new ToolStripMenuItem(Language.Name(514, Tbl.App));
                ToolStripMenuItem miDVFC = new ToolStripMenuItem(Language.Name(515, Tbl.App));

                miDVFV.Click += new EventHandler(_setFixedValue);
                miDVFC.Click += new EventHandler(_clearVa);

                ContextMenuStrip cm = new ContextMenuStrip();
                cm.Items.AddRange(new ToolStripItem[] { miDVFV, miDVFC });
                cm.Show(this.PointToScreen(cellAtXY.DisplayRect.Location));
            }

            /// <summary>
            /// Calls Invalidate on the cell's variable attribute itself and then repaints the grid.
            /// </summary>
            private void _clearVa(object sender, EventArgs e)
            {
                if (cellAtXY.Column != null && cellAtXY.RowData != null)
                {
                    object va = cellAtXY.Column.GetRowValue(cellAtXY.RowData);
                    if (va is IVariableAttribute)
                    {
                        (va as IVariableAttribute).Invalidate();
                        this.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Opens a modal fixed-value dialog for the cell's variable attribute. When a fixed
            /// value is set, _onSetFixedValue writes the dialog's attribute back to the cell.
            /// </summary>
            private void _setFixedValue(object sender, EventArgs e)
            {
                if (cellAtXY.Column != null && cellAtXY.RowData != null)
                {
                    object va = cellAtXY.Column.GetRowValue(cellAtXY.RowData);
                    if (va is IVariableAttribute)
                    {
                        DialogVaFixedEntry dialog = new DialogVaFixedEntry(this, va as IVariableAttribute);
                        dialog.Location = this.PointToScreen(cellAtXY.DisplayRect.Location);
                        dialog.CallbackIfFixedValueSet = _onSetFixedValue;
                        dialog.ShowDialog();
                    }
                }
            }

            // va from temporary or stored objects
            private void _postVariableAttributeAddOptionMenu()
            {
                ToolStripMenuItem miDVFV = new ToolStripMenuItem(Language.Name(514, Tbl.App));
                miDVFV.Click += new EventHandler(_addFixedValue);

                ContextMenuStrip cm = new ContextMenuStrip();
                cm.Items.AddRange(new ToolStripItem[] { miDVFV });
                cm.Show(this.PointToScreen(cellAtXY.DisplayRect.Location));
            }

            private void _onSetFixedValue(IVariableAttribute va)
            {
                if (cellAtXY.Column != null && cellAtXY.Column.EType == EditType.DropKey)
                {
                    cellAtXY.Column.SetRowValue(cellAtXY.RowData, va);
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Creates a fresh variable attribute for the array's section and lets the dialog fill
            /// it. _onAddFixedValue then applies it through HandleDrop, the same path as a dragged
            /// key.
            /// </summary>
            private void _addFixedValue(object sender, EventArgs e)
            {
                if (cellAtXY.Column != null && cellAtXY.Column.EType == EditType.DropKey)
                {
                    IVariableAttribute va = Tbl.App.CreateVariableAttribute(Array.Section, 0u, edbDataTypeCode.Invalid);
                    DialogVaFixedEntry dialog = new DialogVaFixedEntry(this, va);
                    dialog.Location = this.PointToScreen(cellAtXY.DisplayRect.Location);
                    dialog.CallbackIfFixedValueSet = _onAddFixedValue;
                    dialog.ShowDialog();
                }
            }

            private void _onAddFixedValue(IVariableAttribute va)
            {
                if (cellAtXY.Column != null && cellAtXY.Column.EType == EditType.DropKey)
                {
                    List<IVariableAttribute> vaList = new List<IVariableAttribute>(); vaList.Add(va);
                    HandleDrop(vaList);
                }
            }
            #endregion

            #region internal methods
            /// <summary>
            /// Keeps only the first selected row and swaps it with its neighbour in direction dir
            /// (-1 up, +1 down), as long as both indices lie within Array.Count. The current cell
            /// and the selection follow the row. isLocalUpdate suppresses the resize during the
            /// swap and is reset in finally even when the swap throws. Example: row 2 with dir -1
            /// swaps rows 2 and 1 and selects row 1.
            /// </summary>
            protected void _moveSelected(int dir)
            {
                if (Array.CanMoveItems)
                {
                    if (selRows.Count > 0)
                    {
                        isLocalUpdate = true;

                        try
                        {
                            // simple swap
                            while (selRows.Count > 1) selRows.RemoveAt(1);

                            int row = selRows[0];
                            int newRow = row + dir;

                            if (row >= 0 && row < Array.Count && newRow >= 0 && newRow < Array.Count)
                            {
                                Array.Swap(row, newRow);
                                _setNewCellPosition(newRow, cellAtXY.ColIndex);
                                selRows[0] = newRow;
                            }
                        }
                        finally
                        {
                            isLocalUpdate = false;
                        }
                    }
                }
            }

            /// <summary>
            /// Removes the rows from the highest index down, so that earlier removals don't shift
            /// the indices still to be removed. Duplicates and the empty add-row are skipped.
            /// Example: selRows [3, 1, 3] sorts to [1, 3, 3], removing row 3 once and then row 1.
            /// Returns true whenever the array allows removal, even if nothing was removed.
            /// </summary>
            protected bool _deleteSelected()
            {
                if (Array.CanRemoveItem)
                {
                    List<int> rows = new List<int>(selRows);
                    rows.Sort();
                    for (int c = rows.Count - 1; c >= 0; c--)
                        if (rows[c] < Array.Count && (c == rows.Count - 1 || rows[c] != rows[c + 1]))
                            Array.RemoveAt(rows[c]);
                    cellAtXY.RowData = null;
                    selRows.Clear();
                    return true;
                }
                else return false;
            }

            protected bool _isSelRow(int row)
            {
                for (int c = 0; c < selRows.Count; c++)
                    if (selRows[c] == row) return true;

                return false;
            }

            /// <summary>
            /// Maps a grid-space point to (column, row), giving -1 for a point off the columns or
            /// past MaxDisplayedRow. Each column reaches 2 pixels past its right edge. Example:
            /// widths 50 and 60 put x = 52 in column 0 and x = 53 in column 1. The row is y /
            /// rowHeight, provided a table is bound.
            /// </summary>
            protected Point _pointToCell(Point controlLocation)
            {
                int x = controlLocation.X, y = controlLocation.Y, ty = -1, tx = -1;
                float width = 0;
                if (x >= 0 && columns != null && columns.Length != 0)
                {
                    for (int c = 0; c < columns.Length; c++)
                    {
                        if (x <= width + columns[c].Width + 2.0) { tx = c; break; }
                        else width += columns[c].Width;
                    }
                }

                if (Tbl != null && y >= 0)
                {
                    ty = y / rowHeight;
                    if (ty >= MaxDisplayedRow) ty = -1;
                }

                return new Point(tx, ty);
            }

            /// <summary>
            /// Commits any edit open on the current cell before moving, so that switching cells
            /// never loses typed text. Indices are stored even when negative, and then the display
            /// rectangle is emptied. SectionGrid is notified on every call, including calls that
            /// land on the same cell.
            /// </summary>
            protected void _setNewCellPosition(int row, int col)
            {
                if (cellAtXY.Column != null && cellAtXY.Column.IsInEditMode)
                    cellAtXY.Column.EndEdit();

                cellAtXY.Column = null;
                cellAtXY.RowIndex = row; cellAtXY.ColIndex = col;

                if (col >= 0 && row >= 0)
                {
                    cellAtXY.Column = columns[col];
                    cellAtXY.RowData = Array.GetMappedObject(row);

                    float left = 0.0f;
                    for (int c = 0; c < col; c++) left += columns[c].Width;
                    int y = cellAtXY.RowIndex * rowHeight;
                    cellAtXY.DisplayRect = new System.Drawing.Rectangle((int)left, y, (int)cellAtXY.Column.Width, rowHeight);
                }
                else cellAtXY.DisplayRect = new System.Drawing.Rectangle(0, 0, 0, 0);

                owner.grid_OnSelectedCellChanged(cellAtXY.RowIndex, cellAtXY.ColIndex);
            }

            /// <summary>
            /// determines if the drag data can be dropped in the current mode
            /// </summary>
            /// <param name="e">drag input data</param>
            /// <returns>drop all okay</returns>
            protected bool _canDrop(DragEventArgs e, int x, int y)
            {
                if (Tbl != null && dropMode != eDropMode.None)
                {
                    try
                    {
                        TreeNode destNode = (e.Data.GetData(typeof(TreeNode))) as TreeNode;
                        if (destNode == null || !(destNode.Tag is IDeviceObject)) return false;
                    }
                    catch (Exception xe) { Program.PostException(xe, true); return false; }

                    // check dest cell context
                    Point ptCell = _pointToCell(this.PointToClient(new Point(x, y)));
                    EditType et = ptCell.X >= 0 ? columns[ptCell.X].EType : EditType.Undefined;

                    switch (dropMode)
                    {
                        case eDropMode.AddMultiKey:
                            return et == EditType.DropKey || HasEmptyRow;
                        case eDropMode.AddRow:
                            return HasEmptyRow;
                        case eDropMode.SetKey:
                            return ptCell.Y >= 0;

                        case eDropMode.MultiKey:
                            return et == EditType.DropKey;
                    }
                }

                return false;
            }

            /// <summary>
            /// Recursively extracts a list of tree nodes with receptor data objects 
            /// </summary>
            /// <param name="parent">current tree node</param>
            /// <returns>continuous list of all variable attributes in the tree</returns>
            protected List<IVariableAttribute> _getDropNodes(TreeNode parent)
            {
                List<IVariableAttribute> r = new List<IVariableAttribute>();
                if (parent.Nodes.Count == 0)
                {
                    if (parent.Tag is IDeviceObject)
                    {
                        uint off = ((IDeviceObject)parent.Tag).ByteOffset;
                        r.Add(Tbl.App.CreateVariableAttribute(Array.Section, parent.Tag as IDeviceObject));
                    }
                }
                else
                {
                    foreach (TreeNode tn in parent.Nodes)
                    {
                        List<IVariableAttribute> vaList = _getDropNodes(tn);
                        if (vaList.Count > 0)
                            r.AddRange(vaList);
                    }
                }
                return r;
            }

            /// <summary>
            /// Clears the row selection. When the current cell is on the empty add-row and no drop
            /// mode is set, the row is created first and the views are resized. The editor is then
            /// opened, and the extended keypad is told which control has focus. StartKeyValid is
            /// reset at the end, so a later edit does not reuse a stale key.
            /// </summary>
            protected void _beginEdit()
            {
                selRows.Clear();

                if (cellAtXY.Column != null)
                {
                    if (cellAtXY.RowData == null && cellAtXY.RowIndex >= 0 && dropMode == eDropMode.None)
                    {
                        cellAtXY.RowData = Array.Add();
                        if (cellAtXY.RowData != null)
                        {
                            _doResize();
                            owner.grid_OnRowCountChanged();
                        }
                    }

                    if (cellAtXY.RowData != null)
                    {
                        cellAtXY.Column.BeginEdit(cellAtXY.RowData, cellAtXY.DisplayRect, cellAtXY.StartKey, cellAtXY.StartKeyValid);
                        if (owner.extendedKeys != null) owner.extendedKeys.SetFocusControl(cellAtXY.Column.FocusControl);
                    }
                }
                cellAtXY.StartKeyValid = false;
                this.Invalidate();
            }

            /// <summary>
            /// Commits the current cell's edit, detaches the keypad and repaints.
            /// </summary>
            protected void _endEdit()
            {
                if (cellAtXY.Column != null) cellAtXY.Column.EndEdit();
                if (owner.extendedKeys != null) owner.extendedKeys.SetFocusControl(null);
                this.Invalidate();
            }

            /// <summary>
            /// Detaches the keypad, then cancels the current cell's edit or else clears the row
            /// selection. It returns without repainting when there was nothing to do.
            /// </summary>
            protected void _cancelEdit()
            {
                if (owner.extendedKeys != null) owner.extendedKeys.SetFocusControl(null);

                if (cellAtXY.Column != null) cellAtXY.Column.CancelEdit(false);
                else if (selRows.Count > 0) selRows.Clear();
                else return;
                this.Invalidate();
            }
            #endregion
        }
    }
}
