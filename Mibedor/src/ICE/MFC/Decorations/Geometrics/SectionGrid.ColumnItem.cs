/*
 * Wraps one data-table Column for the grid: it works out the column's display width and header
 * height, picks a drawing routine and an editor (a text box or a context menu) from the column's
 * edit type, and moves values between a row object and that editor. Grid calls SetGraphics
 * whenever layout is measured, DrawValue for each cell while painting, and BeginEdit, EndEdit and
 * CancelEdit as the user edits. The editRow field holds the row under edit, and its being non-null
 * is the only sign of edit mode. Dictionary columns get a menu of dictionary items, some with a
 * submenu for an extra byte. Key-list columns get a menu of variables, and clicking one removes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Mibedor.Devices;
using static Mibedor.Devices.ADeviceDictionary;
using static Mibedor.Devices.DeviceDataTable;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    internal partial class SectionGrid : UserControl
    {
        /// <summary>
        /// Binds one Column to the Grid that owns it. Grid creates one instance per user column
        /// (see SectionGrid._createColumns) and reaches cells only through this class.
        /// </summary>
        private class ColumnItem
        {
            #region public interface

            public string Text { get => src.HeaderText; }

            /// <summary>
            /// The reported width is the stored column width plus widthPadding. The setter
            /// subtracts the padding and clamps the stored width to at least 10. Example: with
            /// padding 29, setting 30 gives w = 1, so 10 is stored and Width then reads 39.
            /// </summary>
            public float Width { get => src.Width + widthPadding; set { float w = value - widthPadding; src.Width = w >= 10 ? w : 10; } }

            public int HeaderHeight { get => this.headerHeight; }

            /// <summary>
            /// Holds the editor for this column: a TextBox for Text and Value, a ContextMenuStrip
            /// for DropDownDictionary and DropKeyList, and null for CheckBox and DropKey, which are
            /// changed without an editor.
            /// </summary>
            public Control CustomControl { get => this.customControl; }

            public Mibedor.Devices.DeviceDataTable.EditType EType { get => src.EditType; }

            public string Description { get => src.Description; }

            public int ObjectID { get => src.ObjectID; }
            #endregion

            #region private members
            private Grid owner = null;
            private Column src;
            /// <summary>
            /// Signature shared by the _draw* routines. _init picks one of them by edit type, and
            /// DrawValue calls it only after it has painted the cell background.
            /// </summary>
            private delegate void drawItem(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row);
            private drawItem drawingMethod = null;
            /// <summary>
            /// Pre-rendered backgrounds for drop-list cells, built by _buildDropDownImage at the
            /// column's full width and the row height. bmpDropUp is the vertically flipped copy,
            /// drawn while the selected cell is being edited.
            /// </summary>
            private Bitmap bmpDropDown = null;
            private Bitmap bmpDropUp = null;
            /// <summary>
            /// Row object under edit. _dataToControl sets it, and EndEdit, CancelEdit and the
            /// single-choice click handler clear it. IsInEditMode is simply editRow != null.
            /// </summary>
            private object editRow = null;
            /// <summary>
            /// Extra width reserved beside the stored column width. It stays 0 until SetGraphics
            /// sets it to rowHeight + 5 for drop lists and to 5 otherwise.
            /// </summary>
            private float widthPadding = 0;

            private int headerHeight;
            private Control customControl;
            private Point screenPt;

            /// <summary>
            /// IDs appended to menu names by _getContextMenu. Only contextID_Extra is checked again
            /// later: ctx_Closing uses the name's last character to tell extra-data submenus apart.
            /// </summary>
            const int contextID_VarList = 1;
            const int contextID_Dictionary = 2;
            const int contextID_Extra = 3;
            #endregion

            #region private static members
            /// <summary>
            /// Shared by every column and built once by _initializeMenuButtonImages. Indices 0 and
            /// 1 are the unchecked and checked radio button, and 2 and 3 the unchecked and checked
            /// checkbox; _setMenuItemState depends on this order.
            /// </summary>
            private static ImageList imageList;
            private static Font cmFont = new Font("Tahoma", 8);
            private static StringFormat sFmt = new StringFormat(StringFormatFlags.NoWrap);
            /// <summary>
            /// Set to true by ctxMulti_ItemClicked after a click on a dictionary item.
            /// </summary>
            private bool didClick = false;
            #endregion

            #region Constructor
            /// <summary>
            /// The image list must exist before _init, because _getContextMenu assigns imageList to
            /// each menu it creates. owner and src must be set before _init too, since the editors
            /// are built from both.
            /// </summary>
            public ColumnItem(Grid gr, Column ci)
            {
                _initializeMenuButtonImages();
                this.owner = gr;
                this.src = ci;

                _init(this);
            }

            /// <summary>
            /// Only dictionaries that are not app dictionaries are refreshed here, with XRef(null).
            /// The changed object passed in is not consulted.
            /// </summary>
            internal void OnContentChanged(IDeviceObject pIObj)
            {
                if (src.Dictionary != null && !src.Dictionary.IsAppDictionary)
                    src.Dictionary.XRef(null);
            }

            /// <summary>
            /// Called by SectionGrid._resizeViewingArea for every column with one shared Graphics.
            /// It recomputes the padding and the header height, gives unset columns a default
            /// width, sizes the editor and rebuilds the drop-down bitmap, so it must run before the
            /// grid paints with a new font or row height.
            /// </summary>
            internal void SetGraphics(Graphics gr, Font font, int rowHeight)
            {
                // Drop lists reserve a square as wide as the row height for the arrow. Example:
                // rowHeight 24 gives a padding of 29, and 5 for any other column.
                widthPadding = src.IsDropList ? rowHeight + 5 : 5;

                // The header text wraps at the stored column width. Its measured height plus 8
                // becomes HeaderHeight, and SectionGrid takes the largest of these as the header
                // bar height.
                SizeF sz = gr.MeasureString(this.Text, font, (int)src.Width);
                this.headerHeight = (int)(sz.Height + 8);

                // Measures every dictionary item name, keeping the widest width and the sum of the
                // heights. These size both the drop menu and a default width.
                float maxWidth = 0, totalHeight = 0;
                if (src.Dictionary != null)
                {
                    for (int d = 0; d < src.Dictionary.Length; d++)
                    {
                        sz = gr.MeasureString(src.Dictionary[d].Name, font);
                        if (sz.Width > maxWidth) maxWidth = sz.Width;
                        totalHeight += sz.Height;
                    }
                }

                // A stored width under 10 counts as unset. It is replaced by the widest dictionary
                // name + 1, or, when no name has width, by the last size measured, which is the
                // header text when the column has no dictionary.
                if (src.Width < 10)
                    src.Width = maxWidth > 0 ? (int)maxWidth + 1 : (int)sz.Width + 1;

                // SectionGrid._init clears the grid's Controls, so a text editor built earlier is
                // re-added here when it is missing.
                if (customControl is TextBox)
                    _addControlToGrid(customControl, this.owner);
                else if (customControl != null && src.IsDropList)
                    customControl.Size = new System.Drawing.Size((int)maxWidth + 24, (int)(totalHeight * 1.21f));

                _buildDropDownImage(this, rowHeight);
            }
            #endregion

            #region Edit Methods
            /// <summary>
            /// Text and Value columns start editing from a typed key (Grid.OnKeyPress). A mouse
            /// click on them only repaints.
            /// </summary>
            internal bool IsTextEditor { get => src.EditType == EditType.Text || src.EditType == EditType.Value; }
            internal bool IsInEditMode { get => editRow != null; }

            /// <summary>
            /// Does nothing for a null row. For dictionary columns the row is loaded into the
            /// dictionary first, and editing stops if the dictionary then reports itself invalid
            /// for display. DropKey only repaints. CheckBox flips the value at once without
            /// entering edit mode. Every other column opens its editor, but only when the row
            /// reports PropertyState.Ok for this property.
            /// </summary>
            internal void BeginEdit(object rowValue, Rectangle displayRect, char firstKey, bool isKeyValid)
            {
                if (rowValue != null)
                {
                    if (src.Dictionary != null)
                    {
                        // When PrepareForDisplay reports true, a freshly built dictionary menu
                        // replaces the current editor, so the menu reflects the dictionary as
                        // prepared for this row.
                        if (src.Dictionary.PrepareForDisplay(rowValue))
                            customControl = _getDictionaryContextMenu(this);
                        if (!src.Dictionary.IsValidForDisplay) return;
                    }

                    if (src.EditType == EditType.DropKey)
                        owner.Invalidate();
                    else if (src.EditType == EditType.CheckBox)
                    {
                        // The value is flipped through bool. DTBoolean properties take the bool
                        // directly; any other type takes the negated value converted, so an int
                        // property gets 1 or 0.
                        bool bVal = Convert.ToBoolean(src.GetValue(rowValue));
                        if (src.PInfo.PropertyType.Equals(typeof(DTBoolean)))
                            src.SetValue(rowValue, !bVal);
                        else src.SetValue(rowValue, Convert.ChangeType(!bVal, src.PInfo.PropertyType));
                        owner.Invalidate();
                    }
                    else if (customControl != null)
                    {
                        if (((IDeviceObject)rowValue).GetPropertyState(src.PInfo) == PropertyState.Ok)
                        {
                            // Sets editRow and loads the row's value into the editor. This is the
                            // step that puts the column into edit mode.
                            _dataToControl(this, rowValue);

                            switch (src.EditType)
                            {
                                // The text box covers the cell exactly and takes focus. When
                                // editing began from a keystroke, that key replaces the text.
                                // Example: typing '7' opens the editor with text "7" and the caret
                                // at position 1.
                                default:
                                    {
                                        customControl.Location = new Point(displayRect.X, displayRect.Y);
                                        customControl.Width = displayRect.Width;
                                        customControl.Height = displayRect.Height;
                                        customControl.Visible = true;
                                        customControl.Focus();
                                        if (isKeyValid)
                                        {
                                            customControl.Text = new string(firstKey, 1);
                                            (customControl as TextBox).SelectionStart = 1;
                                        }
                                        break;
                                    }

                                // Menus open just below the cell, at the cell's left edge plus one
                                // row height, converted to screen coordinates. An empty menu ends
                                // the edit at once through CancelEdit.
                                case EditType.DropDownDictionary:
                                case EditType.DropKeyList:
                                    {
                                        ContextMenuStrip cms = customControl as ContextMenuStrip;
                                        if (cms.Items.Count > 0)
                                        {
                                            screenPt = owner.PointToScreen(new Point(displayRect.X, displayRect.Y + owner.rowHeight));
                                            cms.Show(screenPt);
                                        }
                                        else CancelEdit(true);
                                        break;
                                    }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Commits by edit type: Text and Value write the text box text, and DropDownDictionary
            /// writes the value assembled by the dictionary. DropKeyList only closes its menu,
            /// because removals were already applied to the row on each click. editRow is cleared
            /// in every case, which ends edit mode.
            /// </summary>
            internal void EndEdit()
            {
                if (editRow != null)
                {
                    if (customControl != null)
                    {
                        switch (src.EditType)
                        {
                            case EditType.Text:
                            case EditType.Value:
                                src.SetValue(editRow, customControl.Text);
                                customControl.Hide();
                                break;

                            case EditType.DropDownDictionary:
                                src.SetValue(editRow, src.Dictionary.GetValue());
                                _closeContextMenu(customControl as ContextMenuStrip);
                                break;

                            case EditType.DropKeyList:
                                _closeContextMenu(customControl as ContextMenuStrip);
                                break;
                        }
                    }
                    editRow = null;
                }
            }

            /// <summary>
            /// Leaves edit mode without writing the editor back. Values already stored by the menu
            /// click handlers stay stored; only the text box text is discarded. Pass redraw as
            /// false when the caller repaints itself.
            /// </summary>
            internal void CancelEdit(bool redraw)
            {
                editRow = null;
                if (customControl != null)
                    if (customControl is ContextMenuStrip)
                        _closeContextMenu(customControl as ContextMenuStrip);
                    else customControl.Hide();

                if (redraw) owner.Invalidate();
            }

            /// <summary>
            /// Paints one cell. DropKey cells get a raised border and all others a sunken one,
            /// inside which the cell is shrunk by 2 pixels. With no row, no drawing routine or no
            /// display value, the cell is filled dim gray and left empty. Otherwise it is filled
            /// with the highlight or the grid colour and then drawn by drawingMethod.
            /// </summary>
            internal void DrawValue(Graphics gr, Rectangle r, object rowValue, bool selected)
            {
                if (src.EditType == EditType.DropKey)
                    ControlPaint.DrawBorder3D(gr, r, Border3DStyle.RaisedInner, Border3DSide.All);
                else ControlPaint.DrawBorder3D(gr, r, Border3DStyle.Sunken, Border3DSide.All);

                r.Inflate(-2, -2);

                // drawingMethod stays null for edit types that _init does not handle, so such
                // cells always show as empty gray.
                object value = rowValue != null && drawingMethod != null ? src.GetValueForDisplay(rowValue) : null;
                if (value == null) gr.FillRectangle(Brushes.DimGray, r);
                else
                {
                    if (selected) gr.FillRectangle(SystemBrushes.Highlight, r);
                    else gr.FillRectangle(DrawingTools.GridAreaBrush, r);
                }

                if (value != null)
                    drawingMethod(this, gr, r, value, selected, rowValue);
            }

            /// <summary>
            /// Pass-through used by Grid for drops and for fixed-value dialogs. It writes straight
            /// to the row and bypasses edit mode.
            /// </summary>
            public void SetRowValue(object rowValue, object value)
            {
                src.SetValue(rowValue, value);
            }

            internal object GetRowValue(object row)
            {
                return src.GetValue(row);
            }

            internal Control FocusControl { get => customControl; }
            #endregion

            #region ToString
            public override string ToString() { return src.ToString(); }
            #endregion

            #region Internal private methods

            /// <summary>
            /// Closes the menu and then every nested drop-down beneath it. A disposed menu is
            /// skipped. Each top-level item is cast to ToolStripMenuItem.
            /// </summary>
            private static void _closeContextMenu(ContextMenuStrip cm)
            {
                if (!cm.IsDisposed)
                {
                    cm.Close();
                    foreach (ToolStripItem tsi in cm.Items)
                    {
                        ToolStripMenuItem mi = (ToolStripMenuItem)tsi;  
                        _closeContextMenuItem(mi);
                    }
                }
            }

            /// <summary>
            /// Recurses through nested drop-downs. Items that are not menu items, such as the
            /// extra-data text box, are skipped.
            /// </summary>
            private static void _closeContextMenuItem(ToolStripMenuItem mi)
            {
                mi.DropDown.Close();
                foreach (object tsmi in mi.DropDownItems)
                    if (tsmi is ToolStripMenuItem)
                        _closeContextMenuItem(tsmi as ToolStripMenuItem);
            }

            /// <summary>
            /// Removes and disposes any previous editor, then chooses a drawing routine and a new
            /// editor by edit type. DropKey draws as a string and has no editor, and CheckBox has
            /// only a drawing routine.
            /// </summary>
            private static void _init(ColumnItem ci)
            {
                if (ci.customControl != null)
                {
                    ci.customControl.Dispose();
                    ci.owner.Controls.Remove(ci.customControl);
                }
                ci.customControl = null;

                switch (ci.src.EditType)
                {
                    case EditType.CheckBox:
                        ci.drawingMethod = _drawCheckBox; break;

                    case EditType.DropKeyList:
                        ci.drawingMethod = _drawDropDownVars;
                        ci.customControl = _getVarlistContextMenu(ci);
                        break;

                    case EditType.Value:
                        ci.drawingMethod = _drawValue;
                        ci.customControl = _getTextEditor(ci);
                        break;

                    case EditType.Text:
                        ci.drawingMethod = _drawString;
                        ci.customControl = _getTextEditor(ci);
                        break;

                    case EditType.DropDownDictionary:

                        ci.drawingMethod = _drawDropDown;
                        ci.customControl = _getDictionaryContextMenu(ci);
                        break;

                    case EditType.DropKey:
                        ci.drawingMethod = _drawString;
                        break;
                }
            }

            /// <summary>
            /// Adds the control to the owner only when it is not already a child. Any exception
            /// from Add is reported through Program.PostException and not rethrown.
            /// </summary>
            private static void _addControlToGrid(Control ctrl, Control owner)
            {
                if (ctrl != null && owner != null)
                    for (int c = 0; c < owner.Controls.Count; c++)
                        if (owner.Controls[c] == ctrl) return;

                try { owner.Controls.Add(ctrl); }
                catch (System.Exception x) { Program.PostException(x, true); }
            }
            #endregion

            #region customControl event handlers

            #region context menu handlers
            /// <summary>
            /// Decides, by close reason, whether a dictionary menu, key-list menu or extra-data
            /// submenu may close. Every menu built by this class hooks this handler. The grid is
            /// repainted whenever the close goes ahead.
            /// </summary>
            private void ctx_Closing(object sender, ToolStripDropDownClosingEventArgs e)
            {
                try
                {
                    switch (e.CloseReason)
                    {
                        case ToolStripDropDownCloseReason.AppClicked:
                            // A click inside the selected cell keeps the menu open, because
                            // Grid.OnMouseDown then handles that click itself (its arrow area
                            // toggles edit). A click anywhere else commits through EndEdit.
                            if (this.owner.SelectedCellRectangle.Contains(this.owner.PointToClient(Cursor.Position)))
                                e.Cancel = true;
                            else
                            {
                                EndEdit();
                                owner.Invalidate();
                                e.Cancel = false;
                            }
                            break;

                        // Key-list menus stay open when focus moves, for instance to one of their
                        // own child menus. Other menus close.
                        case ToolStripDropDownCloseReason.AppFocusChange:
                            // itself or child context menu item
                            if (src.EditType == EditType.DropKeyList)
                                e.Cancel = true;
                            else e.Cancel = false;
                            break;

                        // Escape and other keyboard closes discard the edit without writing the
                        // editor back.
                        case ToolStripDropDownCloseReason.Keyboard:
                            CancelEdit(false); e.Cancel = false;
                            break;

                        case ToolStripDropDownCloseReason.CloseCalled:
                            e.Cancel = false;
                            break;

                        // Only extra-data submenus, whose names end in the contextID_Extra digit,
                        // close when an item is clicked. Top-level menus stay open, so several
                        // entries can be toggled or removed one after another.
                        case ToolStripDropDownCloseReason.ItemClicked:
                            if (((ToolStripDropDown)sender).Name.EndsWith(contextID_Extra.ToString()))
                                e.Cancel = false;
                            else e.Cancel = true;
                            break;

                        default: e.Cancel = true; break;
                    }

                    if (!e.Cancel)
                        owner.Invalidate();
                }
                catch { }
            }

            /// <summary>
            /// Single-choice dictionary click: the clicked item becomes the checked entry and the
            /// dictionary's combined value is written to the row. If the item has a submenu, the
            /// checkmarks are refreshed and the submenu opens while editing continues. Otherwise
            /// editRow is cleared and the CancelEdit at the end just closes the menu, since the
            /// value is already stored.
            /// </summary>
            private void ctxSingleton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                if (editRow != null && e.ClickedItem.Tag is DictionaryItem)
                {
                    // The row captured here is put back into editRow after SetValue, so the
                    // submenu path continues on the same row.
                    object row = editRow;

                    ToolStripMenuItem tsMI = e.ClickedItem as ToolStripMenuItem;
                    DictionaryItem di = tsMI.Tag as DictionaryItem;
                    di.Dictionary.PrepareForDisplay(editRow);
                    di.Checked = true;
                    src.SetValue(editRow, di.Dictionary.GetValue());

                    editRow = row;

                    if (tsMI.DropDownItems.Count > 0)
                    {
                        _dataToControl(this, editRow);
                        tsMI.ShowDropDown();
                        return;
                    }
                    else editRow = null;
                }

                // Also reached when no edit is active or the clicked item carries no
                // DictionaryItem. In that case the menu is simply closed and the grid repainted.
                CancelEdit(true);
            }

            /// <summary>
            /// Multi-choice dictionary click: Toggle flips the item and returns its new state, and
            /// the combined value is written to the row at once. Checkmarks are then reloaded from
            /// the row, and the item's submenu is shown when the item is now checked and hidden
            /// when it is not. The menu stays open for further clicks.
            /// </summary>
            private void ctxMulti_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                if (editRow != null && e.ClickedItem.Tag is DictionaryItem)
                {
                    object row = editRow;
                    ToolStripMenuItem tsMI = e.ClickedItem as ToolStripMenuItem;
                    DictionaryItem di = tsMI.Tag as DictionaryItem;
                    bool isInCheckState = di.Toggle();
                    src.SetValue(editRow, di.Dictionary.GetValue());
                    editRow = row;
                    _dataToControl(this, editRow);

                    if (tsMI.DropDownItems.Count > 0)
                    {
                        if (isInCheckState) tsMI.ShowDropDown();
                        else tsMI.HideDropDown();
                    }
                    didClick = true;
                }
            }

            /// <summary>
            /// Stores the typed text as the item's extra byte only when it parses as a byte (0 to
            /// 255). Text such as "300" or "" leaves the stored value unchanged. The row itself is
            /// updated later, by EndEdit.
            /// </summary>
            private void ctxDD_ItemValueChanged(object sender, EventArgs e)
            {
                ToolStripTextBox tb = sender as ToolStripTextBox;
                if (tb.Visible && tb.OwnerItem != null && tb.OwnerItem.Tag is DictionaryItem)
                {
                    byte v;
                    if (byte.TryParse(tb.Text, out v))
                        (tb.OwnerItem.Tag as DictionaryItem).ExtraData = v;
                }
            }

            /// <summary>
            /// An extra-data submenu opens only under a checked dictionary item. On opening it
            /// shows the current extra byte: in the text box, or as the checked radio entry whose
            /// byte tag equals that value.
            /// </summary>
            private void ctxDD_Opening(object sender, System.ComponentModel.CancelEventArgs e)
            {
                ContextMenuStrip cm = sender as ContextMenuStrip;
                if (!((ToolStripMenuItem)cm.OwnerItem).Checked)
                    e.Cancel = true;
                else if (editRow != null && cm.Tag is DictionaryItem)
                {
                    DictionaryItem di = cm.Tag as DictionaryItem;
                    byte extra = di.ExtraData;
                    if (cm.Items[0] is ToolStripTextBox)
                        (cm.Items[0] as ToolStripTextBox).Text = extra.ToString();
                    else
                    {
                        for (int c = 0; c < cm.Items.Count; c++)
                        {
                            ToolStripMenuItem mi = cm.Items[c] as ToolStripMenuItem;
                            byte etd = (byte)mi.Tag;
                            _setMenuItemState(mi, etd == extra, ListStyle.Singleton);
                        }
                    }
                }
            }

            /// <summary>
            /// Clicking an enum entry stores its byte tag as the owning item's extra data and
            /// writes the dictionary's combined value to the row. Single-choice columns then end
            /// the edit. The text box carries no Tag, so clicks on it are ignored.
            /// </summary>
            private void ctxDD_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                if (editRow != null && e.ClickedItem.Tag != null)
                {
                    if (e.ClickedItem.OwnerItem.Tag is DictionaryItem)
                    {
                        DictionaryItem ti = e.ClickedItem.OwnerItem.Tag as DictionaryItem;
                        ti.ExtraData = Convert.ToByte(e.ClickedItem.Tag);
                        object newValue = ti.Dictionary.GetValue();
                        src.SetValue(editRow, newValue);
                        if (src.IsSingleton) CancelEdit(true);
                    }
                }
            }

            /// <summary>
            /// Builds the menu for the column's dictionary: one item per dictionary entry, each
            /// tagged with its DictionaryItem. The menu's Tag is the dictionary. Entries with extra
            /// data get a submenu listing enum names or holding a byte text box. IsSingleton
            /// decides whether clicks use single-choice or multi-choice handling.
            /// </summary>
            private static ContextMenuStrip _getDictionaryContextMenu(ColumnItem ci)
            {
                // create dictionary and check row value
                ADeviceDictionary dct = ci.src.Dictionary;

                // base handler
                ToolStripItemClickedEventHandler handler;
                // Both lambdas capture ci, so the menu always acts on the column that built it.
                if (ci.src.IsSingleton) handler = (sender, e) => ci.ctxSingleton_ItemClicked(sender, e);
                else handler = (sender, e) => ci.ctxMulti_ItemClicked(sender, e);

                ContextMenuStrip ctxMenu = _getContextMenu(contextID_Dictionary);
                ctxMenu.ItemClicked += new ToolStripItemClickedEventHandler(handler.Invoke);
                ctxMenu.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
                ctxMenu.Name = "enumContextMenuStrip";
                ctxMenu.Tag = dct;

                bool largeMenu = dct.Length > 50;
                for (int c = 0; c < dct.Length; c++)
                {
                    DictionaryItem e = dct[c];

                    #region build DictionaryItem menu item and optional extradata menu
                    ToolStripMenuItem tmi = new ToolStripMenuItem(dct[c].Name);
                    tmi.Tag = e;
                    tmi.CheckOnClick = false;
                    tmi.ImageIndex = -1;

                    // build context menu for extended data
                    if (dct[c].HasExtraData)
                    {
                        // Built through _getContextMenu with contextID_Extra, which gives the
                        // submenu the name suffix that ctx_Closing relies on.
                        tmi.DropDown = _getContextMenu(contextID_Extra);
                        tmi.DropDown.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
                        // The submenu's Tag is the DictionaryItem, which ctxDD_Opening reads to
                        // show the current extra byte.
                        tmi.DropDown.Tag = tmi.Tag;
                        tmi.DropDown.DropShadowEnabled = true;
                        tmi.DropDown.ImageList = imageList;
                        tmi.DropDown.Opening += new System.ComponentModel.CancelEventHandler(ci.ctxDD_Opening);
                        tmi.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(ci.ctxDD_ItemClicked);

                        if (dct[c].ExtraDataType.IsEnum)
                        {
                            // Localized names and enum values are paired by index, and each value
                            // is stored as a byte tag. Convert.ToByte throws OverflowException for
                            // enum values outside 0 to 255.
                            string[] names = Language.EnumGetValues(dct[c].ExtraDataType, ci.owner.Tbl.App);
                            Array values = Enum.GetValues(dct[c].ExtraDataType);

                            ToolStripMenuItem[] itemList = new ToolStripMenuItem[names.Length];
                            for (int e1 = 0; e1 < names.Length; e1++)
                            {
                                itemList[e1] = new ToolStripMenuItem(names[e1]);
                                itemList[e1].Tag = Convert.ToByte(values.GetValue(e1));
                                itemList[e1].CheckOnClick = false;
                                // Image 0 is the unchecked radio button. ctxDD_Opening then sets
                                // the real check state.
                                itemList[e1].ImageIndex = 0;
                            }
                            tmi.DropDown.Items.AddRange(itemList);
                        }
                        else
                        {
                            ToolStripTextBox tsTB = new ToolStripTextBox();
                            tsTB.TextChanged += new EventHandler(ci.ctxDD_ItemValueChanged);
                            tmi.DropDown.Items.Add(tsTB);
                        }
                    }
                    #endregion

                    ctxMenu.Items.Add(tmi);
                }

                return ctxMenu;
            }

            /// <summary>
            /// The key-list menu starts empty. _setVariableList fills it from the row each time
            /// editing begins.
            /// </summary>
            private static ContextMenuStrip _getVarlistContextMenu(ColumnItem ci)
            {
                ContextMenuStrip ctxMenu = _getContextMenu(contextID_VarList);
                ctxMenu.Name = "valistContextMenuStrip";
                ctxMenu.ItemClicked += new ToolStripItemClickedEventHandler(ci.ctxVars_ItemClicked);
                ctxMenu.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);

                return ctxMenu;
            }

            /// <summary>
            /// Removes the clicked variable from the row's IUserArchive array at the same index as
            /// its menu item, then rebuilds the menu from the shortened array. The menu stays open
            /// because ctx_Closing keeps top-level menus open on item clicks.
            /// </summary>
            private void ctxVars_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                if (editRow != null && editRow is IUserArchive)
                {
                    ContextMenuStrip ctxMenu = sender as ContextMenuStrip;
                    int idx = ctxMenu.Items.IndexOf(e.ClickedItem);
                    if (idx >= 0)
                    {
                        TDeviceArray<IVariableAttribute> vars = (editRow as IUserArchive).Array;
                        vars.RemoveAt(idx);
                        _setVariableList(ctxMenu, vars);
                    }
                }
            }

            /// <summary>
            /// Creates a menu named "contextMenuStrip" plus id, showing the shared image list in
            /// the image margin. Callers may rename it afterwards.
            /// </summary>
            private static ContextMenuStrip _getContextMenu(int id)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                cm.Name = "contextMenuStrip" + id.ToString();
                cm.ShowCheckMargin = false;
                cm.ShowImageMargin = true;
                cm.ShowItemToolTips = false;
                cm.DropShadowEnabled = true;
                cm.Font = cmFont;
                cm.ImageList = imageList;

                return cm;
            }
            #endregion
            #endregion

            #region control edit methods
            /// <summary>
            /// Creates a hidden text box and adds it to the grid; BeginEdit positions and shows it.
            /// For string properties the length limit comes from FieldSizeAttribute.ElementCount,
            /// or failing that from StringLengthAttribute.MaxCharacters. Without either attribute
            /// the TextBox default applies.
            /// </summary>
            private static TextBox _getTextEditor(ColumnItem ci)
            {
                TextBox tbx = new TextBox();

                tbx.Location = new Point(0, 0);
                tbx.Size = new System.Drawing.Size(100, 20);
                tbx.Name = "textBox1";
                tbx.TabIndex = 5;
                tbx.Visible = false;
                tbx.KeyDown += new System.Windows.Forms.KeyEventHandler(ci.tb_KeyDown);
                if (ci.src.PInfo.PropertyType == typeof(string))
                {
                    object attr = ci.src.GetAttribute(typeof(FieldSizeAttribute));
                    if (attr != null)
                        tbx.MaxLength = (attr as FieldSizeAttribute).ElementCount;
                    else
                    {
                        attr = ci.src.GetAttribute(typeof(StringLengthAttribute));
                        if (attr != null)
                            tbx.MaxLength = (attr as StringLengthAttribute).MaxCharacters;
                    }
                }

                ci.owner.Controls.Add(tbx);
                return tbx;
            }

            /// <summary>
            /// Return commits the text and Escape discards it. Both are marked handled so the text
            /// box does not process them further.
            /// </summary>
            private void tb_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    EndEdit();
                    owner.Invalidate();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    CancelEdit(true);
                    e.Handled = true;
                }
            }
            #endregion

            #region data/control methods

            /// <summary>
            /// Chooses radio-button images (Singleton, indices 0 and 1) or checkbox images (Multi,
            /// indices 2 and 3).
            /// </summary>
            enum ListStyle { Singleton, Multi };

            /// <summary>
            /// Enters edit mode by setting editRow, then loads the row into the editor. Text and
            /// Value get the formatted text. A dictionary is set from the display value before its
            /// checkmarks are refreshed. A key list rebuilds its items from the row's variable
            /// array.
            /// </summary>
            private static void _dataToControl(ColumnItem ci, object row)
            {
                ci.editRow = row;
                switch (ci.src.EditType)
                {
                    case EditType.Text:
                    case EditType.Value:
                        {
                            ci.customControl.Text = ci.src.GetValueText(row);
                            break;
                        }

                    case EditType.DropDownDictionary:
                        {
                            ci.src.Dictionary.SetValue(ci.src.GetValueForDisplay(row));
                            ContextMenuStrip ctxMenu = ci.customControl as ContextMenuStrip;
                            _setCheck(ctxMenu.Items, ci.src.IsSingleton ? ListStyle.Singleton : ListStyle.Multi);
                            break;
                        }

                    case EditType.DropKeyList:
                        {
                            ContextMenuStrip ctxMenu = ci.customControl as ContextMenuStrip;
                            _setVariableList(ctxMenu, ci.src.GetValueForDisplay(row) as TDeviceArray<IVariableAttribute>);
                            break;
                        }
                }
            }

            /// <summary>
            /// Applies each DictionaryItem's checked state to its menu item. Items without a
            /// DictionaryItem tag are searched recursively through their drop-downs. The return
            /// value is always true.
            /// </summary>
            private static bool _setCheck(ToolStripItemCollection list, ListStyle style)
            {
                for (int c = 0; c < list.Count; c++)
                {
                    ToolStripMenuItem tmi = list[c] as ToolStripMenuItem;
                    if (tmi != null)
                    {
                        if (tmi.Tag is DictionaryItem)
                        {
                            DictionaryItem e = tmi.Tag as DictionaryItem;
                            _setMenuItemState(tmi, e.Checked, style);
                        }
                        else _setCheck(tmi.DropDownItems, style);
                    }
                }
                return true;
            }

            /// <summary>
            /// Example: a checked Multi item gets image 3, and an unchecked Singleton item gets
            /// image 0.
            /// </summary>
            private static void _setMenuItemState(ToolStripMenuItem tmi, bool state, ListStyle style)
            {
                tmi.Checked = state;
                if (state) tmi.ImageIndex = style == ListStyle.Singleton ? 1 : 3;
                else tmi.ImageIndex = style == ListStyle.Singleton ? 0 : 2;
            }

            /// <summary>
            /// Removes items from the front until there are no more than the list holds, then
            /// overwrites or appends one item per variable. Example: 5 items and 3 variables leave
            /// items 0 to 2, each rewritten from the list.
            /// </summary>
            private static void _setVariableList(ContextMenuStrip cm, TDeviceArray<IVariableAttribute> src)
            {
                cm.ShowItemToolTips = BaseUserOptions.InfoEnabled;
                cm.Tag = src;

                while (cm.Items.Count > src.Count) cm.Items.RemoveAt(0);
                for (int i = 0; i < src.Count; i++)
                    _setMenuItem(i, cm, src[i]);
            }

            /// <summary>
            /// Reuses the item at index i when it exists and appends a new one otherwise. Every
            /// listed variable shows as a checked checkbox.
            /// </summary>
            private static void _setMenuItem(int i, ContextMenuStrip cm, IVariableAttribute ivk)
            {
                ToolStripMenuItem mi = (i < cm.Items.Count ? cm.Items[i] as ToolStripMenuItem : new ToolStripMenuItem());

                mi.Text = ivk.ObjectPath;
                mi.ToolTipText = ivk.ToString();
                mi.Tag = ivk;
                _setMenuItemState(mi, true, ListStyle.Multi);

                if (i >= cm.Items.Count) cm.Items.Add(mi);
            }

            #endregion

            #region grid drawing
            /// <summary>
            /// Runs its body only while the shared list is still null, drawing four 16x16 images in
            /// the order _setMenuItemState expects.
            /// </summary>
            private static void _initializeMenuButtonImages()
            {
                if (imageList == null)
                {
                    Rectangle r = new Rectangle(0, 0, 16, 16);
                    imageList = new ImageList();
                    imageList.ImageSize = r.Size;

                    for (int c = 0; c < 4; c++)
                    {
                        Bitmap bmp = new Bitmap(r.Width, r.Height);
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.FillRectangle(Brushes.Transparent, r);
                            switch (c)
                            {
                                case 0: ControlPaint.DrawRadioButton(g, r, ButtonState.Normal); break;
                                case 1: ControlPaint.DrawRadioButton(g, r, ButtonState.Checked); break;
                                case 2: ControlPaint.DrawCheckBox(g, r, ButtonState.Normal); break;
                                case 3: ControlPaint.DrawCheckBox(g, r, ButtonState.Checked); break;
                            }
                            g.Dispose();
                        }
                        imageList.Images.Add(bmp);
                    }
                }
            }

            /// <summary>
            /// Renders a drop-list cell background at the column width and the given height: a
            /// gradient fill, a square box at the right edge and a downward triangle inside it.
            /// Example: height 24 gives a 22-pixel box at x = Width - 23, y = 1, and a 12x12
            /// triangle area after the 5-pixel inset. Columns that are not drop lists lose their
            /// bitmap.
            /// </summary>
            private static void _buildDropDownImage(ColumnItem ci, int height)
            {
                if (ci.src.IsDropList && ci.Width > 0 && height > 0)
                {
                    if (ci.bmpDropDown != null) ci.bmpDropDown.Dispose();

                    // The gradient rectangle is half the bitmap height and TileFlipXY mirrors it,
                    // so the fill runs from one colour to the other and back over the full height.
                    Rectangle br = new Rectangle(0, 0, (int)ci.Width, height / 2);
                    LinearGradientBrush lBr = new LinearGradientBrush(br, DrawingTools.DropdownBackground1, DrawingTools.DropdownBackground2, 270f);
                    lBr.WrapMode = WrapMode.TileFlipXY;

                    ci.bmpDropDown = new Bitmap((int)ci.Width, height);
                    using (Graphics g = Graphics.FromImage(ci.bmpDropDown))
                    {
                        g.FillRectangle(lBr, 0f, 0f, ci.Width, (float)height);

                        // draw image box
                        int hv = height - 2;
                        Rectangle r = new Rectangle((int)ci.Width - hv - 1, 1, hv, hv);
                        g.DrawRectangle(DrawingTools.DropdownImagePen, r);

                        // draw image inside image box
                        r.Inflate(-5, -5);
                        Point[] pts = new Point[4];
                        pts[0] = new Point(r.Left, r.Top);
                        pts[1] = new Point(r.Right, r.Top);
                        pts[2] = new Point(r.Left + r.Width / 2, r.Bottom);
                        pts[3] = new Point(r.Left, r.Top);
                        g.FillPolygon(DrawingTools.DropdownImageBrush, pts);
                    }

                    if (ci.bmpDropUp != null) ci.bmpDropUp.Dispose();

                    ci.bmpDropUp = ci.bmpDropDown.Clone() as Bitmap;
                    // Rotate180FlipX amounts to a vertical flip, so the copy shows the arrow
                    // pointing up and the gradient inverted.
                    ci.bmpDropUp.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                else
                {
                    if (ci.bmpDropDown != null) ci.bmpDropDown.Dispose();
                    ci.bmpDropDown = null;
                }
            }

            /// <summary>
            /// Draws a square checkbox of side r.Height - 2, centred horizontally. Example: r at x
            /// 0 with size 100x20 gives side 18 and x = 50 - 9 = 41.
            /// </summary>
            private static void _drawCheckBox(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row)
            {
                bool _value = Convert.ToBoolean(value);
                int hgt = r.Height - 2;
                int xPos = r.Left + r.Width / 2 - hgt / 2;
                ControlPaint.DrawCheckBox(gr, xPos, r.Top + 1, hgt, hgt, _value ? ButtonState.Checked : ButtonState.Normal);
            }

            /// <summary>
            /// The dictionary formats the value for this row. A null result draws nothing, and a
            /// dictionary in error state draws its text in red.
            /// </summary>
            private static void _drawDropDown(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row)
            {
                if (ci.src.Dictionary.IsValidForDisplay)
                {
                    ci.src.Dictionary.PrepareForFormat(row, value);
                    string text = ci.src.Dictionary.Format(value);
                    if (text != null) _comboBoxToGraphics(ci, gr, r, text, selected, ci.src.Dictionary.IsInErrorState, row);
                }
            }

            /// <summary>
            /// Shows a count instead of the variables, for example "3 Used", or "Empty" when the
            /// list has none.
            /// </summary>
            private static void _drawDropDownVars(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row)
            {
                int count = (value as TDeviceArray<IVariableAttribute>).Count;
                string txt = count < 1 ? "Empty" : string.Format("{0} Used", count);
                _comboBoxToGraphics(ci, gr, r, txt, selected, false, row);
            }

            private static void _drawValue(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row)
            {
                _txtToGraphics(ci, gr, r, value != null ? value.ToString() : null, selected, row);
            }

            /// <summary>
            /// Variable attributes show their ObjectName, and any other value shows its ToString
            /// text.
            /// </summary>
            private static void _drawString(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected, object row)
            {
                if (value == null) _txtToGraphics(ci, gr, r, null, selected, row);
                else if (value is IVariableAttribute)
                    _txtToGraphics(ci, gr, r, (value as IVariableAttribute).ObjectName, selected, row);
                else _txtToGraphics(ci, gr, r, value.ToString(), selected, row);
            }

            /// <summary>
            /// The drop bitmap is drawn only when there is text, stretched over the whole cell. The
            /// up-arrow version is used while this selected cell is being edited. The text is then
            /// centred in the part left of the arrow square.
            /// </summary>
            private static void _comboBoxToGraphics(ColumnItem ci, Graphics gr, Rectangle r, string txt, bool selected, bool hasError, object row)
            {
                if (!string.IsNullOrEmpty(txt))
                {
                    if (selected && ci.IsInEditMode)
                        gr.DrawImage(ci.bmpDropUp, r);
                    else gr.DrawImage(ci.bmpDropDown, r);
                }

                Brush textBrush = !selected ? DrawingTools.DropDownTextUnselectedBrush : DrawingTools.DropDownTextSelectedBrush;
                if (hasError) textBrush = Brushes.Red;
                // Takes away a square as wide as the cell height, which the arrow box covers.
                // Example: a 120x20 cell leaves 100 pixels for text.
                r.Width -= r.Height;
                _txtToGraphicsCenter(ci, gr, r, txt, textBrush, row);
            }

            /// <summary>
            /// Centres the text vertically by shifting its rectangle by half the height difference.
            /// Example: text 18 high in a 20-high cell gives hgt = -1, so it is drawn 1 pixel
            /// lower. NoWrap keeps it on one line.
            /// </summary>
            private static void _txtToGraphics(ColumnItem ci, Graphics gr, Rectangle r, string value, bool selected, object row)
            {
                Brush textBrush = selected ? DrawingTools.BoxTextSelected : DrawingTools.GridTextBrush;
                if (!string.IsNullOrEmpty(value))
                {
                    SizeF sz = gr.MeasureString(value, ci.owner.Font);
                    int hgt = (int)sz.Height - r.Height;
                    hgt /= 2;
                    gr.DrawString(value, ci.owner.Font, textBrush, new RectangleF(r.X, r.Y - hgt, r.Width, r.Height), sFmt);
                }
            }

            /// <summary>
            /// Centres the text in both directions, clamping the left offset at 0 for text wider
            /// than the cell. Example: text 40x14 in a 100x20 cell gives xPos 29 and yPos 3.
            /// </summary>
            private static void _txtToGraphicsCenter(ColumnItem ci, Graphics gr, Rectangle r, string value, Brush br, object row)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    SizeF sz = gr.MeasureString(value, ci.owner.Font);
                    int w = (int)sz.Width + 1;
                    int h = (int)sz.Height;

                    int yPos = (r.Height - h) / 2;
                    int xPos = (r.Width - w) / 2; if (xPos < 0) xPos = 0;
                    RectangleF rf = new RectangleF(r.X + xPos, r.Y + yPos, r.Width, r.Height - yPos * 2);
                    gr.DrawString(value, ci.owner.Font, br, rf, sFmt);
                }
            }
            #endregion
        }
    }
}
