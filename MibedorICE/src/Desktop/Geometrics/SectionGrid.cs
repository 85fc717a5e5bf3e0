/*
 * Shows a device array as an editable grid and lets the user edit, reorder, delete and drop keys
 * into its rows. The outer SectionGrid paints the column headers, the row-index bar and a "View"
 * corner button, and handles header mouse work such as resizing columns and toggling which columns
 * are shown. The nested Grid panel sits inside a scrolling panel, paints the cells and handles
 * cell navigation, editing and drag-and-drop. OnContentLoad gives the array to Grid, then reflects
 * over the element type's properties to build one ElementProperty and ColumnItem per column,
 * applies stored column settings and lays out the bars. Each ColumnItem picks an edit style and
 * owns its editor control or popup menu, while Grid's current cell routes begin, end and cancel
 * calls to the right column. Grid reports scroll offset, selection and row-count changes back to
 * its owner so the headers stay aligned with the cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.UserForms.Dialogs;

namespace Mibedor.ICE.Desktop.Geometrics
{
	/// <summary>
	/// Outer control: owns header and index-bar painting, column splitting, the view toggle and
	/// column persistence, and hosts the cell Grid inside scrollPanel.
	/// </summary>
	internal class SectionGrid : UserControl
	{
		/// <summary>
		/// Placed right of the index bar and below the column bar by _adjustScrollPanel, so headers
		/// drawn on this control stay fixed while the grid scrolls inside it.
		/// </summary>
		private CustomPanel scrollPanel;
		private SectionGrid.Grid grid;

		#region Constructor, Overides, Lifetime ...

		public SectionGrid()
		{
			// The grid has to exist before the AllowDrop assignment below, because the AllowDrop
			// override forwards to it, and before _adjustScrollPanel, which reads its bar sizes.
			grid = new Grid(this);

			InitializeComponent();

			// Performance
			this.DoubleBuffered = true;
			// Selectable plus TabStop let this control take focus, which OnMouseDown asks for so
			// keyboard input reaches it after a header click.
			this.SetStyle(ControlStyles.Selectable, true);
			this.TabStop = true;
			this.AllowDrop = true;

			scrollPanel = new CustomPanel();

			// At this point the grid still has its default bar sizes (index bar 20, column bar
			// 14); the panel is placed again once columns are measured.
			_adjustScrollPanel(this);

			scrollPanel.Anchor =
				AnchorStyles.Top |
					AnchorStyles.Bottom |
					AnchorStyles.Left |
					AnchorStyles.Right;
			scrollPanel.AutoScroll = true;
			scrollPanel.BorderStyle = BorderStyle.None;
			scrollPanel.Name = "Panel1";
			scrollPanel.BackgroundImageLayout = ImageLayout.Stretch;
			this.Controls.Add(scrollPanel);

			// The grid starts at the panel origin with a placeholder size; _resizeViewingArea and
			// Grid._doResize later size it to its rows and columns. It is anchored top-left so it
			// never stretches, and the panel's AutoScroll scrolls over it.
			grid.Location = new Point(0, 0);
			grid.Size = new Size(500, 500);
			grid.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			grid.AutoScroll = false;
			grid.BorderStyle = BorderStyle.None;
			grid.Name = "Grid1";
			scrollPanel.Controls.Add(grid);
		}

		/// <summary>
		/// Text is kept only in userText and is not passed to the base control.
		/// </summary>
		public override string Text { get { return userText; } set { userText = value; } }

		/// <summary>
		/// Raised from grid_OnSelectedCellChanged with the new row and column, both -1 when no cell
		/// is current.
		/// </summary>
		public event SectionGrid.OnSelectedCellChanged SelectedCellChanged;
		/// <summary>
		/// Every column built from the element type, hidden ones included; grid.Columns holds only
		/// the subset shown under the current view state.
		/// </summary>
		private List<ColumnItem> allColumns = new List<ColumnItem>();
		/// <summary>
		/// Last scroll position reported by Grid painting (the panel's DisplayRectangle origin,
		/// zero or negative); used to shift header painting and header hit tests.
		/// </summary>
		private int ofsX = 0;
		private int ofsY = 0;
		/// <summary>
		/// Row drawn sunken in the index bar; set from grid_OnSelectedCellChanged.
		/// </summary>
		private int selRow = -1;
		private int selCol = -1;
		/// <summary>
		/// saMDown holds the hit test taken at mouse press; saMMove holds the latest hover hit test
		/// and, during a press, the press position used by OnMouseUp.
		/// </summary>
		private stateAction saMDown = new stateAction();
		private stateAction saMMove = new stateAction();
		private stateAction saMSelect = new stateAction();
		private string userText = string.Empty;
		/// <summary>
		/// Optional on-screen keypad; Grid points it at the active editor control when an edit
		/// begins and clears it on end or cancel.
		/// </summary>
		private UserControlExtendedASCIIKeypad extendedKeys = null;
		/// <summary>
		/// Set by OnMouseMove only when the pointer really moved, so OnMouseHover shows a header
		/// tooltip once per stop.
		/// </summary>
		private bool didMove = false;
		private Point Pos = new Point(0, 0);
		private IContainer components = null;

		/// <summary>
		/// Reads come from the grid, writes go to both this control and the grid, so drops are
		/// accepted over the headers as well as over the cells.
		/// </summary>
		public override bool AllowDrop
		{
			get
			{
				return grid.AllowDrop;
			}
			set
			{
				base.AllowDrop = value;
				grid.AllowDrop = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.BorderStyle = BorderStyle.Fixed3D;
			this.Name = "SectionGrid";
			this.Size = new Size(573, 424);
			this.ResumeLayout(false);
		}

		#endregion Constructor, Overides, Lifetime ...

		#region Public Members

		/// <summary>
		/// SetObject must run first: _createColumns reads grid.Array and the header style that
		/// SetObject derives. In design mode no columns are built.
		/// </summary>
		public void OnContentLoad(IDeviceArray iArray)
		{
			grid.SetObject(iArray);
			if (!DesignMode)
				_createColumns(this);
			Invalidate();
		}

		/// <summary>
		/// Skipped while any cell is being edited, because ColumnItem.OnContentChanged rebuilds
		/// drop-down editors and would dispose a menu in use. Grid.OnContentChanged itself does
		/// nothing while a column is writing a value.
		/// </summary>
		public void OnContentChanged(IDeviceObject pIObj)
		{
			if (!grid.IsInEditMode)
			{
				if (allColumns != null && allColumns.Count > 0)
				{
					for (int i = 0; i < allColumns.Count; i++)
						allColumns[i].OnContentChanged(pIObj);
				}

				grid.OnContentChanged();
				grid.Invalidate();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Commits whatever the current cell's editor holds.
		/// </summary>
		public void OnContentCommit()
		{
			grid.EndEdit();
		}

		/// <summary>
		/// Only repaints: header text is read from ElementProperty.Name on each paint, so new
		/// language text appears, but column widths and bar sizes are not measured again.
		/// </summary>
		public void OnLanguageChange()
		{
			if (!DesignMode && grid.Array != null)
			{
				Invalidate();
			}
		}

		public IDeviceArray CurrentArray
		{
			get
			{
				return grid.GetObject();
			}
		}

		/// <summary>
		/// Counts allColumns, so it is true even when every column is hidden.
		/// </summary>
		public bool HasValidColumns
		{
			get
			{
				return allColumns != null && allColumns.Count >= 1;
			}
		}

		public Control LocalGrid
		{
			get
			{
				return grid;
			}
		}

		/// <summary>
		/// Applies keys through Grid.HandleDrop, the same path a tree-node drop takes, so the
		/// current cell and dropMode decide where they land.
		/// </summary>
		public void AddKeys(List<IVariableAttribute> keys)
		{
			grid.HandleDrop(keys);
		}

		public void RegisterExtendedKeypad(UserControlExtendedASCIIKeypad ctrl)
		{
			extendedKeys = ctrl;
		}

		#endregion Public Members

		#region Drawing, Layout

		/// <summary>
		/// Returning the current DisplayRectangle origin stops the panel from scrolling when the
		/// grid or an editor inside it takes focus.
		/// </summary>
		class CustomPanel : Panel
		{
			protected override Point ScrollToControl(Control activeControl)
			{
				return this.DisplayRectangle.Location;
			}
		}

		/// <summary>
		/// Drag coordinates are screen coordinates; they are shifted by the bar sizes here and Grid
		/// turns them into its own client coordinates with PointToClient.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			grid.HandleDragEvent(drgevent, drgevent.X - grid.indexBarWidth, drgevent.Y - grid.columnBarHeight);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			// With a keyField set, dropped keys become new rows named by their key, so the index
			// bar is resized to the widest key text and the panel is placed again.
			grid.HandleDropEvent(drgevent, drgevent.X - grid.indexBarWidth, drgevent.Y - grid.columnBarHeight);

			if (grid.keyField != null)
			{
				_setRowHeaderWidth(this);
				_adjustScrollPanel(this);
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!DesignMode)
				_paint(this, e);
		}

		/// <summary>
		/// Shows the column description under a header only on the first hover after a move;
		/// saMMove.Col is the column from the last hit test in OnMouseMove.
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
					string name = grid.Columns[saMMove.Col].Text;
					Point pt = this.PointToClient(Cursor.Position);
					UserOptions.ShowToolTip(
						desc,
						name,
						this,
						pt.X - 10,
						pt.Y - 44);
				}
			}
		}

		/// <summary>
		/// Acts only when the location really changed, which keeps repeated move messages at one
		/// point from hiding the tooltip or re-arming hover.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Pos != e.Location)
			{
				Pos = e.Location;
				UserOptions.HideToolTip(this);
				didMove = true;
				// ResetMouseEventArgs re-arms MouseHover so it fires again after this move.
				this.ResetMouseEventArgs();

				// Determine where mouse was first depressed
				if (this.Capture)
				{
					// During a captured split drag, saMDown.X holds the left edge of the column
					// being resized in control coordinates, so the new width is the pointer
					// distance from it. Example: edge at 120, pointer at 200 gives width 80;
					// widths under 4 are raised to 4.
					if (saMDown.Action == eMouseAction.ColSplit)
					{
						int ofs = e.X - saMDown.X;
						if (ofs != 0)
						{
							grid.Columns[saMDown.Col].Width = ofs;
							if (grid.Columns[saMDown.Col].Width < 4) grid.Columns[saMDown.Col].Width = 4;
							this.Invalidate();
							grid.Invalidate();
						}
					}
				}
				else if (_getMouseActionsForLocation(saMMove, e.Location))
					this.Cursor = _getCursorForAction(saMMove.Action);
			}
		}

		/// <summary>
		/// Ends any cell edit first and takes focus, then classifies the press into saMDown.
		/// saMMove.X/Y keep the press point so OnMouseUp can tell a drag from a click.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			grid.EndEdit();
			this.Focus();
			bool ok = _getMouseActionsForLocation(saMDown, e.Location);
			saMMove.X = e.X;
			saMMove.Y = e.Y;
			switch (saMDown.Action)
			{
				case eMouseAction.ViewButton:
					if (e.Button == MouseButtons.Left)
					{
						// Left click on the corner button toggles between all columns and only
						// visible ones, rebuilding grid.Columns from allColumns.
						grid.viewState = grid.viewState == eViewState.Selected ? eViewState.All : eViewState.Selected;
						_resizeViewingArea(this, true);
						this.Invalidate();
					}
					else
					{
						// Any other button opens the menu that toggles single columns on or off.
						_showContextMenuView();
					}
					break;

				case eMouseAction.ColSplit:
					// Capture keeps mouse moves coming here even when the pointer leaves the
					// header during the split drag.
					this.Capture = true;
					break;

				case eMouseAction.ColPress:
					break;

				// Shift extends from the first selected row to the clicked one, Ctrl adds the
				// clicked row, and a plain click clears the selection first. SelectRow also moves
				// the current cell to column 0 of that row.
				case eMouseAction.RowSelect:
					{
						Keys key = ModifierKeys;
						bool shift = ((key & Keys.Shift) != 0);
						bool ctrl = ((key & Keys.Control) != 0);

						if (shift)
						{
							int first = grid.FirstSelectedRow;
							if (first < 0)
								grid.SelectRow(saMDown.Row);
							else
								grid.SelectRows(first, saMDown.Row);
						}
						else if (ctrl)
						{
							grid.SelectRow(saMDown.Row);
						}
						else
						{
							grid.SelectRow(-1);
							grid.SelectRow(saMDown.Row);
						}
					}
					break;
			}
			this.Cursor = _getCursorForAction(saMDown.Action);
		}

		/// <summary>
		/// Releasing capture ends a split drag. Settings are stored only when the pointer ended
		/// more than 2 pixels from the press point, so a plain click on a splitter does not write
		/// them.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (this.Capture)
			{
				this.Capture = false;
				if (saMDown.Action == eMouseAction.ColSplit)
				{
					_resizeViewingArea(this, false);
					if (Math.Abs(saMMove.X - e.X) > 2)
						_commitColumnSettings(this);
					this.Invalidate();
					grid.Invalidate();
				}
			}
		}

		/// <summary>
		/// Double-clicking a splitter fits the column left of it to its header text plus 10 pixels,
		/// when the text measures over 10. Example: text 63.4 wide gives width 73.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (saMDown.Action == eMouseAction.ColSplit)
			{
				ColumnItem ci = grid.Columns[saMDown.Col];
				using (Graphics gr = this.CreateGraphics())
				{
					float newWidth = gr.MeasureString(ci.Text, this.Font).Width;
					if (newWidth > 10.0)
					{
						ci.Width = (int)newWidth + 10;

						_resizeViewingArea(this, false);
						this.Invalidate();
						grid.Invalidate();
					}
				}
			}
			base.OnMouseDoubleClick(e);
		}

		/// <summary>
		/// Leaving the control discards the current cell edit rather than committing it.
		/// </summary>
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
		/// Called by Grid._setNewCellPosition; storing the row makes _paint draw that index cell
		/// sunken, then the public event is raised.
		/// </summary>
		internal void grid_OnSelectedCellChanged(int row, int col)
		{
			this.selRow = row;
			this.selCol = col;
			this.Invalidate();

			if (this.SelectedCellChanged != null)
				this.SelectedCellChanged(this, row, col);
		}

		/// <summary>
		/// Grid calls this from every paint with the panel's scroll origin; repainting only when it
		/// changed keeps the headers following the scroll without a repaint on every grid paint.
		/// </summary>
		internal void grid_OnGridPaint(int xOfs, int yOfs)
		{
			if (xOfs != ofsX || yOfs != ofsY)
			{
				ofsX = xOfs;
				ofsY = yOfs;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Called after rows are added or removed, so the grid's height is recomputed from
		/// MaxDisplayedRow.
		/// </summary>
		internal void grid_OnRowCountChanged()
		{
			_resizeViewingArea(this, false);
			this.Invalidate();
			grid.Invalidate();
		}

		/// <summary>
		/// Puts the panel below the column bar and right of the index bar and gives it the rest of
		/// the client area. Example: index bar 40, column bar 24, client 500x400 gives a panel at
		/// (40,24) of 460x376.
		/// </summary>
		private static void _adjustScrollPanel(SectionGrid sg)
		{
			sg.scrollPanel.SuspendLayout();
			sg.scrollPanel.Location = new Point(sg.grid.indexBarWidth, sg.grid.columnBarHeight);
			sg.scrollPanel.Size = new Size(
				sg.ClientRectangle.Width - sg.grid.indexBarWidth,
				sg.ClientRectangle.Height - sg.grid.columnBarHeight);
			sg.scrollPanel.ResumeLayout();
		}

		/// <summary>
		/// When updateColumnView is set, rebuilds the shown column list from allColumns under the
		/// view state; assigning grid.Columns also runs Grid._doResize, which ends any edit. Then
		/// it measures each column, takes the tallest header plus 2 as the column bar height, and
		/// sizes the grid to total width by displayed rows times row height.
		/// </summary>
		private static void _resizeViewingArea(SectionGrid sg, bool updateColumnView)
		{
			if (updateColumnView)
			{
				List<ColumnItem> l = new List<ColumnItem>();
				if (sg.allColumns != null)
				{
					for (int i = 0; i < sg.allColumns.Count; i++)
					{
						if ((sg.grid.viewState == eViewState.All) || (sg.allColumns[i].Visible))
							l.Add(sg.allColumns[i]);
					}
				}
				sg.grid.Columns = l.ToArray();
			}

			sg.grid.columnBarHeight = 0;
			if (sg.grid.Columns != null)
			{
				int totalWidth = 0;
				using (Graphics gr = sg.grid.CreateGraphics())
				{
					// SetGraphics sets each column's header height and raises widths under 10, so
					// widths are summed only after it runs.
					for (int i = 0; i < sg.grid.Columns.Length; i++)
					{
						sg.grid.Columns[i].SetGraphics(gr, sg.grid.Font, sg.grid.rowHeight);
						sg.grid.columnBarHeight = Math.Max(sg.grid.columnBarHeight, sg.grid.Columns[i].HeaderHeight);
						totalWidth += sg.grid.Columns[i].Width;
					}
				}

				sg.grid.columnBarHeight += 2;
				if (totalWidth > 0)
				{
					// At least one row's height, so an empty array still gives the grid a visible
					// area. Example: widths 80 and 60, 5 items plus the empty row at row height 23
					// gives 140x138.
					int totalHeight = sg.grid.MaxDisplayedRow > 0 ? sg.grid.MaxDisplayedRow : 1;
					totalHeight *= sg.grid.rowHeight;
					sg.grid.Size = new Size(totalWidth, totalHeight);
				}
			}

			// With no columns measured, the column bar falls back to 24 pixels.
			if (sg.grid.columnBarHeight < 1)
				sg.grid.columnBarHeight = 24;

			_adjustScrollPanel(sg);
		}

		/// <summary>
		/// Rebuilds all columns for the current array. A public property of the element type
		/// becomes a column when it has no Browsable attribute or is browsable, carries an ObjectID
		/// of zero or more, and the application reports that ID visible. Array and DTSingles
		/// properties expand into one column per element: per pivot item when cross-referenced to
		/// the pivot table, otherwise per FieldSize element count.
		/// </summary>
		private static void _createColumns(SectionGrid sg)
		{
			// First remove any columns that may exist,
			// free anything we've managed

			sg.grid.Controls.Clear();
			sg.grid.dropMode = eDropMode.None;
			sg.grid.keyField = null;
			sg.allColumns.Clear();

			if (sg.grid.Array != null)
			{
				IDeviceApplication iApp = sg.grid.Array.App;

				// Now look for our attributes ..
				List<ElementProperty> cols = new List<ElementProperty>();
				PropertyInfo[] infos = sg.grid.Array.ElementType.GetProperties();
				foreach (PropertyInfo info in infos)
				{
					// When no Browsable attribute is present the array is empty, so the property
					// is included.
					BrowsableAttribute[] brws = info.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
					ElementProperty ep = null;

					if (brws.Length < 1)
						ep = new ElementProperty(iApp, info);
					else if (brws[0].Browsable)
						ep = new ElementProperty(iApp, info);

					if (ep != null)
						if (ep.ObjectID >= 0)
							if (iApp.GetColumnVisibility(ep.ObjectID))
							{
								bool done = false;
								if (ep.Info.PropertyType.IsArray || ep.Info.PropertyType.Equals(typeof(DTSingles)))
								{
									object att = ep.GetAttribute(typeof(CrossReferenceAttribute));
									if (att != null)
									{
										SectionCode cr = ((CrossReferenceAttribute)att).RelatedSection;
										switch (cr)
										{
											case SectionCode.Setup_Pivot_Table:
												{
													IPivotTable piv = sg.grid.Array.App[SectionCode.Setup_Pivot_Table] as IPivotTable;
													for (int x = 0; x < piv.PivotItems.Count; x++)
														cols.Add(new ElementProperty(iApp, ep, x, sg.grid.Array.App.GetPivotName(x)));
													done = true;
												}
												break;
										}
									}
									else
									{
										att = ep.GetAttribute(typeof(FieldSizeAttribute));
										if (att != null)
										{
											int ct = ((FieldSizeAttribute)att).ElementCount;
											for (int i = 0; i < ct; i++)
												cols.Add(new ElementProperty(iApp, ep, i));
											done = true;
										}
									}
								}

								// Properties not expanded above, including arrays with neither
								// attribute, become a single column.
								if (!done)
									cols.Add(ep);
							}
				}

				// Key-typed columns decide how drops behave: arrays marked AddByKeyOnly add rows
				// per dropped key, using the first key property as keyField; other arrays set keys
				// into existing cells. More than one key column selects the multi-key variants.
				if (cols.Count > 0)
				{
					// Next, try to sort the variable attribute targets up front

					List<PropertyInfo> v = new List<PropertyInfo>();
					for (int i = 0; i < cols.Count; i++)
						if (cols[i].IsVariableAttribute)
							v.Add(cols[i].Info);
					using (Graphics gr = sg.CreateGraphics())
					{
						// Calculate row height ...
						sg.grid.rowHeight = (int)gr.MeasureString("M", sg.Font).Height + 10;

						if (v.Count > 0)
						{
							if (sg.grid.Array.HasAttribute(typeof(AddByKeyOnlyAttribute)))
							{
								sg.grid.dropMode = ((v.Count > 1) ? eDropMode.AddMultiKey : eDropMode.AddRow);
								sg.grid.keyField = v[0];
							}
							else
								sg.grid.dropMode = ((v.Count > 1) ? eDropMode.MultiKey : eDropMode.SetKey);
						}

						// Size index column ...
						switch (sg.grid.HeaderStyle)
						{
							case eHeaderStyle.Pivot:
								{
									float maxWidth = 0;
									int pivotCount = sg.grid.Array.App.GetPivotCount;
									for (int i = 0; i < pivotCount; i++)
									{
										SizeF size = gr.MeasureString(sg.grid.Array.App.GetPivotName(i), sg.grid.Font);
										if (size.Width > maxWidth)
											maxWidth = size.Width;
									}
									sg.grid.indexBarWidth = (int)(maxWidth > 0 ? maxWidth + 8 : 28);
								}
								break;

							case eHeaderStyle.SectionNaming:
								{
									float maxWidth = 0;
									int pivotCount = sg.grid.Array.Count;
									IRowNaming iRn = sg.grid.Array.Section as IRowNaming;
									for (int i = 0; i < pivotCount; i++)
									{
										SizeF size = gr.MeasureString(iRn.GetRowName(i), sg.grid.Font);
										if (size.Width > maxWidth)
											maxWidth = size.Width;
									}
									sg.grid.indexBarWidth = (int)(maxWidth > 0 ? maxWidth + 8 : 28);
								}
								break;

							default:
								if (sg.grid.Array.Length > 0)
								{
									string constrain = string.Format("{0} of {0}", sg.grid.Array.Length);
									sg.grid.indexBarWidth = (int)gr.MeasureString(constrain, sg.Font).Width + 8;
								}
								else
								{
									string constrain = string.Format(" 1  ");
									sg.grid.indexBarWidth = (int)gr.MeasureString(constrain, sg.Font).Width + 8;
								}
								break;
						}

						// Ensure minimum width ...
						int viewWidth = (int)gr.MeasureString("View", sg.Font).Width + 4;
						// The bar is never narrower than the "View" caption plus 4, so the corner
						// button text fits.
						if (sg.grid.indexBarWidth < viewWidth)
							sg.grid.indexBarWidth = viewWidth;

						// Add all the columns ...
						for (int i = 0; i < cols.Count; i++)
							sg.allColumns.Add(new ColumnItem(sg.grid, cols[i]));
					}

					// Now grab and apply settings ..
					_mapColumnSettings(sg);
					_resizeViewingArea(sg, true);

					//Select a row ...
					if (sg.grid.Array.Count > 0 && sg.grid.Columns != null && sg.grid.Columns.Length != 0)
						sg.grid.SelectRow(0);
				}
			}
		}

		/// <summary>
		/// Index-bar sizing from key values, for arrays whose rows are named by keyField.
		/// </summary>
		private static void _setRowHeaderWidth(SectionGrid sg)
		{
			using (Graphics gr = sg.grid.CreateGraphics())
			{
				_setRowHeaderWidth(sg, gr);
				gr.Dispose();
			}
		}

		/// <summary>
		/// Measures the keyField value of every mapped row and uses the widest text plus 10, never
		/// under 40 pixels. Nothing changes unless a keyField is set.
		/// </summary>
		private static void _setRowHeaderWidth(SectionGrid sg, Graphics gr)
		{
			{
				if (sg != null && sg.grid.Array != null && sg.grid.Array.App != null)
					if (sg.grid.keyField != null)
					{
						int maxSize = 0;
						for (int i = 0; i < sg.grid.Array.Count; i++)
						{
							object obj = sg.grid.Array.GetMappedObject(i);
							object val = sg.grid.keyField.GetValue(obj, null);
							int width = (int)gr.MeasureString(val.ToString(), sg.Font).Width + 10;
							if (width > maxSize)
								maxSize = width;
						}
						if (maxSize > 0)
							sg.grid.indexBarWidth = maxSize;

						if (sg.grid.indexBarWidth < 40)
							sg.grid.indexBarWidth = 40;
					}
			}
		}

		/// <summary>
		/// Classifies a point in control coordinates. The top-left corner is the view button;
		/// elsewhere the point is moved into grid coordinates by the bar sizes and scroll offsets
		/// and mapped to a cell. The index bar over a row gives RowSelect; a header within 2 pixels
		/// of a column edge gives ColSplit, otherwise ColPress. Returns true only when action,
		/// column or row changed.
		/// </summary>
		private bool _getMouseActionsForLocation(stateAction sa, Point location)
		{
			sa.X = location.X;
			sa.Y = location.Y;

			if (grid.Columns != null && grid.Columns.Length != 0)
			{
				eMouseAction ma = eMouseAction.None;
				int newCol = -1;
				int newRow = -1;

				// Adjust location by offsets ..
				if (location.X < grid.indexBarWidth && location.Y < grid.columnBarHeight)
				{
					ma = eMouseAction.ViewButton;

				}
				else
				{
					int x = location.X - grid.indexBarWidth;
					int y = location.Y - grid.columnBarHeight;
					// Scroll offsets are zero or negative, so subtracting them adds the scrolled
					// distance; header and index-bar points keep a negative coordinate and so map
					// to row or column -1.
					if (x >= 0) x -= ofsX;
					if (y >= 0) y -= ofsY;

					Point pt = grid.PointToCell(new Point(x, y));

					newCol = pt.X;
					newRow = pt.Y;
					if (location.X < grid.indexBarWidth)
					{
						if (pt.Y >= 0)
							ma = eMouseAction.RowSelect;
					}
					else if (location.Y < grid.columnBarHeight)
					{
						if (pt.X >= 0)
						{
							// Calculate relevant bounds

							int selX = 0;
							int selMax;
							for (int i = 0; i < pt.X; i++)
								selX += grid.Columns[i].Width;
							selMax = selX + grid.Columns[pt.X].Width;

							// Near a column's left edge the split belongs to the column to its
							// left; the first column's left edge is not a splitter.
							if (System.Math.Abs(x - selX) < 2)
							{
								if (pt.X > 0)
								{
									ma = eMouseAction.ColSplit;
									newCol = pt.X - 1;
									// For a split, sa.X is rewritten to the left edge of the
									// column being resized in control coordinates. Example: widths
									// 80 and 60, index bar 40, no scroll, pointer at 121: x=81
									// maps to column 0, |80-81|<2 gives ColSplit on column 0 with
									// sa.X=40.
									sa.X = selX - grid.Columns[newCol].Width + grid.indexBarWidth + ofsX;
								}
							}
							else if (System.Math.Abs(selMax - x) < 2)
							{
								ma = eMouseAction.ColSplit;
								sa.X = selX + grid.indexBarWidth + ofsX;
							}
							else
								ma = eMouseAction.ColPress;
						}
					}
				}

				if (ma != sa.Action || newCol != sa.Col || newRow != sa.Row)
				{
					sa.Action = ma;
					sa.Col = newCol;
					sa.Row = newRow;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only a splitter changes the cursor; every other action uses the default cursor.
		/// </summary>
		private static Cursor _getCursorForAction(eMouseAction action)
		{
			switch (action)
			{
				case eMouseAction.ColSplit:
					return Cursors.VSplit;
			}
			return Cursors.Default;
		}

		/// <summary>
		/// Draws everything outside the scrolling panel: the column headers shifted by the
		/// horizontal scroll, the index cell of each row shifted by the vertical scroll, a "*" cell
		/// for the new-row slot, and the corner button last so it covers headers or index cells
		/// scrolled under it.
		/// </summary>
		private static void _paint(SectionGrid sg, PaintEventArgs e)
		{
			if (sg.grid.Columns != null && sg.grid.Columns.Length != 0)
			{
				int ofs = sg.grid.indexBarWidth + sg.ofsX;
				for (int i = 0; i < sg.grid.Columns.Length; i++)
				{
					Rectangle r = new Rectangle(ofs, 0, sg.grid.Columns[i].Width, sg.grid.columnBarHeight);
					_paintTextCentre(e.Graphics, r, sg.Font, sg.grid.Columns[i].Text, DrawingServices.IndexAreaBrush);
					ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);

					ofs += sg.grid.Columns[i].Width;
				}

				int rowCt = sg.grid.Array.Count;
				int yOfs = sg.grid.columnBarHeight + sg.ofsY;
				for (int i = 0; i < rowCt; i++)
				{
					object rowObj = sg.grid.Array.GetMappedObject(i);

					Rectangle r = new Rectangle(0, yOfs, sg.grid.indexBarWidth, sg.grid.rowHeight);
					string indexString = null;
					// Index text comes from the array's own row name, the pivot name for the row
					// object's Ordinal, or the section's row naming; other header styles leave the
					// cell without text.
					switch (sg.grid.HeaderStyle)
					{
						case eHeaderStyle.Numbered:
							indexString = sg.grid.Array.RowName(i);
							break;

						case eHeaderStyle.Pivot:
							if (i < sg.grid.Array.Count)
							{
								int ord = ((IDeviceObject)rowObj).Ordinal;
								indexString = sg.grid.Array.App.GetPivotName(ord);
							}
							else
								indexString = string.Format("{0}", i + 1);
							break;

						case eHeaderStyle.SectionNaming:
							indexString = ((IRowNaming)sg.grid.Array.Section).GetRowName(i);
							break;
					}

					if (indexString != null)
						_paintTextCentre(e.Graphics, r, sg.Font, indexString, DrawingServices.IndexAreaBrush);
					// The current row's index cell is drawn sunken, all others raised.
					if (i != sg.selRow)
						ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.RaisedInner);
					else
						ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.SunkenInner);
					yOfs += sg.grid.rowHeight;
				}

				// The extra row marks the slot where editing adds a new item.
				if (sg.grid.HasEmptyRow)
				{
					Rectangle r = new Rectangle(0, yOfs, sg.grid.indexBarWidth, sg.grid.rowHeight);
					_paintTextCentre(e.Graphics, r, sg.Font, "*", DrawingServices.IndexAreaBrush);
					yOfs += sg.grid.rowHeight;
				}

				//	https://connect.microsoft.com/VisualStudio/feedback/details/353380/place-a-scrollbar-1-sized-spacer-below-controls-at-designtime#ReportedBy_MS

				// So, we have to draw our own "title amendments" ...
				if (sg.scrollPanel.HorizontalScroll.Visible)
				{
					const int hScroll = 17;
					e.Graphics.FillRectangle(SystemBrushes.Control, 0, sg.ClientRectangle.Height - hScroll, sg.grid.indexBarWidth, hScroll);
				}

				// Draw those classic 3d sunken buttons ..
				Rectangle b = new Rectangle(0, 0,
					sg.grid.indexBarWidth, sg.grid.columnBarHeight);
				_paintTextCentre(e.Graphics, b, sg.Font, "View", SystemBrushes.ActiveCaption);
				// Sunken while all columns are shown, raised while only visible ones are.
				ControlPaint.DrawBorder3D(e.Graphics, b, sg.grid.viewState == eViewState.All
					? Border3DStyle.Sunken
					: Border3DStyle.Raised);
			}
		}

		#endregion Drawing, Layout

		#region Keyboard, Mouse, Context

		/// <summary>
		/// Builds a checked menu with one entry per column, hidden ones included, tagged with its
		/// ColumnItem and shown at the control's top-left in screen coordinates. Exceptions are
		/// passed to Program.PostException.
		/// </summary>
		private void _showContextMenuView()
		{
			try
			{
				List<ColumnItem> l = allColumns;
				if (l != null && l.Count > 0)
				{
					ContextMenuStrip ctx = new ContextMenuStrip();
					ctx.Name = "contextMenuStrip1";

					int width = 0;

					// Generic ...
					for (int i = 0; i < l.Count; i++)
					{
						ToolStripMenuItem ti = new ToolStripMenuItem(l[i].Text);
						ti.Click += new EventHandler(_menuView_Click);
						ti.CheckState = l[i].Visible ? CheckState.Checked : CheckState.Unchecked;
						ti.Tag = l[i];
						ctx.Items.Add(ti);

						if (l[i].Width > width)
							width = l[i].Width;
					}

					ctx.Size = new Size(width, grid.rowHeight * l.Count);

					ctx.Show(this.PointToScreen(this.DisplayRectangle.Location));
				}
			}
			catch (Exception ex)
			{
				Program.PostException(ex, true);
			}
		}

		/// <summary>
		/// Flips the column's visibility, stores the settings and rebuilds the shown column list.
		/// </summary>
		void _menuView_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsi = sender as ToolStripMenuItem;
			ColumnItem ci = tsi.Tag as ColumnItem;
			if (ci != null)
			{
				ci.Visible = !ci.Visible;
				_commitColumnSettings(this);

				_resizeViewingArea(this, true);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Stores width, visibility, ordering and seek order for each column under the section ID
		/// and the application's identity and revision; a column's position in allColumns is its
		/// stored ID, so stored data follows the reflection order of properties.
		/// </summary>
		private void _commitColumnSettings(SectionGrid sg)
		{
			if (sg.allColumns != null && sg.allColumns.Count > 0)
			{
				DrawingServices.ColumnInfo[] ci = new DrawingServices.ColumnInfo[sg.allColumns.Count];
				for (int i = 0; i < ci.Length; i++)
					ci[i] = sg.allColumns[i].GetStorageInformation(i);

				DrawingServices.SetColumnInfo(
					sg.grid.Array.Section.SectionID,
					sg.grid.Array.App.DiscoveryInfo.ApplicationUID,
					sg.grid.Array.App.DiscoveryInfo.ApplicationRevision,
					ci);
			}
		}

		/// <summary>
		/// For each column index, applies the first stored entry whose ColumnID equals it; columns
		/// with no entry keep their defaults, and a null result leaves all columns unchanged.
		/// </summary>
		private static void _mapColumnSettings(SectionGrid sg)
		{
			if (sg.allColumns != null && sg.allColumns.Count > 0)
			{
				DrawingServices.ColumnInfo[] ci =
					DrawingServices.GetColumnInfo(
					sg.grid.Array.Section.SectionID,
					sg.grid.Array.App.DiscoveryInfo.ApplicationUID,
					sg.grid.Array.App.DiscoveryInfo.ApplicationRevision);

				if (ci != null)
				{
					for (int i = 0; i < sg.allColumns.Count; i++)
					{
						for (int ii = 0; ii < ci.Length; ii++)
						{
							if (ci[ii].ColumnID == i)
							{
								sg.allColumns[i].Parse(ci[ii]);
								break;
							}
						}
					}
				}
			}
		}

		#endregion Keyboard, Mouse, Context

		#region Editing

		#region Helpers

		/// <summary>
		/// One StringFormat shared by all instances, created on first use.
		/// </summary>
		static StringFormat ptcSF = null;
		/// <summary>
		/// Fills the rectangle with the background brush, then shrinks it by half the spare space
		/// on each axis to centre the text. Example: a 100x24 cell and 60x14 text inflate by
		/// (-20,-5) to a 60x14 box.
		/// </summary>
		private static void _paintTextCentre(Graphics gr, Rectangle r, Font f, string txt, Brush bkColor)
		{
			if (ptcSF == null)
			{
				ptcSF = new StringFormat();
				ptcSF.Alignment = StringAlignment.Center;
			}

			RectangleF rfStart = new RectangleF(r.X, r.Y, r.Width, r.Height);

			// Preparing and clearing background ...
			gr.FillRectangle(bkColor, rfStart);

			// Now deal with contents ...
			if (!string.IsNullOrEmpty(txt))
			{
				SizeF szRf = gr.MeasureString(txt, f, r.Width);
				float xOfs = (rfStart.Width - Math.Min(szRf.Width, rfStart.Width)) / 2;
				float yOfs = (rfStart.Height - Math.Min(szRf.Height, rfStart.Height)) / 2;
				rfStart.Inflate(-xOfs, -yOfs);
				gr.DrawString(txt, f, Brushes.Black, rfStart, ptcSF);
			}
		}
		#endregion Helper Methods

		#region Element PropertyInfo Wrapper
		/// <summary>
		/// Describes one column: the element property, its attributes and ObjectID metadata, and
		/// for expanded arrays the element Ordinal (-1 means the whole property). name, when set,
		/// overrides the language lookup, as for pivot columns.
		/// </summary>
		private class ElementProperty
		{
			private DeviceContext context;
			private string name = null;

			public IDeviceApplication App;
			public System.Reflection.PropertyInfo Info;
			public object[] Attributes;
			public System.Type ElementType;
			public int Ordinal = -1;
			public int ObjectID = -1;
			public Units.Category UnitCategory = Units.Category.None;
			public byte BaseUnits = 0;
			public bool IsArray = false;

			/// <summary>
			/// Reads every attribute through Formatting.GetAllAttributes and takes ID, unit
			/// category and base unit from the first ObjectIDAttribute; the display context falls
			/// back to the application's context when the attributes give Generic.
			/// </summary>
			public ElementProperty(IDeviceApplication iApp, System.Reflection.PropertyInfo pi)
			{
				this.App = iApp;
				this.Info = pi;
				this.Attributes = Formatting.GetAllAttributes(pi);

				ObjectIDAttribute att = null;
				for (int i = 0; i < this.Attributes.Length; i++)
					if (this.Attributes[i] is ObjectIDAttribute)
					{
						att = this.Attributes[i] as ObjectIDAttribute;
						break;
					}

				if (att != null)
				{
					this.ObjectID = att.DbID;
					this.UnitCategory = att.Category;
					this.BaseUnits = att.BaseUnit;
				}

				this.context = Formatting.GetObjectContextFromAttributes(Attributes);
				if (this.context == DeviceContext.Generic)
					this.context = iApp.Context;

				// ElementType is the element type for CLR arrays. Property types whose name
				// contains TDeviceArray also count as arrays, with IVariableAttribute as the
				// element type when the full name mentions it.
				IsArray = pi.PropertyType.IsArray;
				ElementType = (pi.PropertyType.IsArray ? pi.PropertyType.GetElementType() : pi.PropertyType);
				if (pi.PropertyType.Name.Contains("TDeviceArray"))
				{
					IsArray = true;
					if (pi.PropertyType.FullName.Contains("IVariableAttribute"))
						ElementType = typeof(IVariableAttribute);
				}
			}

			/// <summary>
			/// Copies another wrapper's metadata and points at one element of it through
			/// arrayIndex.
			/// </summary>
			public ElementProperty(IDeviceApplication iApp, ElementProperty ePi, int arrayIndex)
			{
				this.App = iApp;
				this.Info = ePi.Info;
				this.Attributes = ePi.Attributes;
				this.Ordinal = arrayIndex;
				this.ObjectID = ePi.ObjectID;
				this.UnitCategory = ePi.UnitCategory;
				this.BaseUnits = ePi.BaseUnits;
				this.context = ePi.context;
				this.IsArray = ePi.IsArray;
				this.ElementType = ePi.ElementType;
			}

			/// <summary>
			/// Same copy with a fixed display name, which Name and ToString return instead of the
			/// language text.
			/// </summary>
			public ElementProperty(IDeviceApplication iApp, ElementProperty ePi, int arrayIndex, string pName)
			{
				this.App = iApp;
				this.Info = ePi.Info;
				this.Attributes = ePi.Attributes;
				this.Ordinal = arrayIndex;
				this.ObjectID = ePi.ObjectID;
				this.UnitCategory = ePi.UnitCategory;
				this.BaseUnits = ePi.BaseUnits;
				this.context = ePi.context;
				this.name = pName;
				this.IsArray = ePi.IsArray;
				this.ElementType = ePi.ElementType;
			}

			/// <summary>
			/// True for IVariableAttribute itself or any type implementing an interface of that
			/// name; this drives key columns and drop modes.
			/// </summary>
			public bool IsVariableAttribute
			{
				get
				{
					return ElementType.Equals(typeof(IVariableAttribute))
						|| ElementType.GetInterface(typeof(IVariableAttribute).Name) != null;
				}
			}

			/// <summary>
			/// Matches the exact attribute type only; derived attribute types are not found.
			/// </summary>
			public object GetAttribute(System.Type typeOfAttribute)
			{
				for (int i = 0; i < Attributes.Length; i++)
					if (Attributes[i].GetType().Equals(typeOfAttribute))
						return Attributes[i];
				return null;
			}

			/// <summary>
			/// Temperature and pressure columns append the user's preferred unit, e.g. "Name
			/// (unit)", so header text follows the conversion done in ColumnItem.
			/// </summary>
			public string Name
			{
				get
				{
					if (name != null) return name;

					switch (UnitCategory)
					{
						case Units.Category.Temperature:
							return string.Format("{0} ({1})",
								Language.Name(ObjectID, App, context),
								UserPreferences.UnitsText(Units.Category.Temperature)
								);

						case Units.Category.Pressure:
							return string.Format("{0} ({1})",
								Language.Name(ObjectID, App, context),
								UserPreferences.UnitsText(Units.Category.Pressure)
								);
					}
					return Language.Name(ObjectID, App, context);
				}
			}

			public string Description
			{
				get
				{
					return Language.Desc(ObjectID, context);
				}
			}

			/// <summary>
			/// Without a fixed name, uses the language name without the column's context.
			/// </summary>
			public override string ToString()
			{
				return name != null ? name : Language.Name(ObjectID, App);
			}
		}
		#endregion Element PropertyInfo Wrapper

		#region Column Item
		// Represents editor options for particular grid column
		// The effected device object is that specified by
		//		the parent
		private class ColumnItem
		{
			/// <summary>
			/// Suffixes of popup menu names; ctx_Closing tests for the contextID_Extra suffix to
			/// let extra-data submenus close on item clicks.
			/// </summary>
			private const int contextID_VarList = 1;
			private const int contextID_Dictionary = 2;
			private const int contextID_Extra = 3;

			/// <summary>
			/// Font and no-wrap format shared by every column's menus and cell text.
			/// </summary>
			static Font cmFont = new Font("Tahoma", 8.0f);
			static StringFormat sFmt = new StringFormat(StringFormatFlags.NoWrap);

			/// <summary>
			/// How the column edits: free text, a value type, a checkbox toggled in place, a single
			/// key, a list of keys, or a dictionary drop-down.
			/// </summary>
			public enum EditType
			{
				Text,
				Value,
				CheckBox,
				DropKey,
				DropKeyList,
				DropDownDictionary,
			}

			/// <summary>
			/// editRow holds the row under edit and is non-null only between _dataToControl and
			/// EndEdit or CancelEdit. singleton selects radio-style single choice over check-style
			/// multiple choice in menus.
			/// </summary>
			private Grid owner = null;
			private ElementProperty elementProperties;
			private StringConverter strConverter = null;
			private EditType editType = EditType.Text;
			private int width;
			private bool visible = true;
			private int seekOrdering = -1;
			private int headerHeight;
			private drawItem drawingMethod = null;
			private System.Windows.Forms.Control customControl;
			private Units.Category category;
			private DrawingServices.ColumnOrderingType cmpType;
			private Bitmap bmpDropDown = null;
			private Bitmap bmpDropUp = null;

			// Context Menu ..
			private bool singleton = false;
			private Point screenPt;
			/// <summary>
			/// Four 16x16 images shared by all columns: radio off, radio on, check off, check on,
			/// in that index order.
			/// </summary>
			private static ImageList imageList;
			private ADeviceDictionary dictionary = null;
			private object editRow = null;

			#region Properties

			public string Text
			{
				get
				{
					return elementProperties.Name;
				}
			}

			/// <summary>
			/// No bounds here; SetGraphics raises widths under 10 and the split drag clamps to 4.
			/// </summary>
			public int Width
			{
				get
				{
					return width;
				}
				set
				{
					width = value;
				}
			}

			public int HeaderHeight
			{
				get
				{
					return headerHeight;
				}
			}

			public Control CustomControl
			{
				get
				{
					return customControl;
				}
				set
				{
					customControl = value;
				}
			}

			public bool Visible
			{
				get
				{
					return visible;
				}
				set
				{
					visible = value;
				}
			}

			public EditType EType
			{
				get
				{
					return editType;
				}
			}

			public System.Reflection.PropertyInfo PInfo
			{
				get
				{
					return elementProperties.Info;
				}
			}

			public DrawingServices.ColumnOrderingType SortType
			{
				get
				{
					return cmpType;
				}
				set
				{
					cmpType = value;
				}
			}
			#endregion Properties

			/// <summary>
			/// Goes through _setValue, so unit conversion, type conversion and the unchanged-value
			/// check apply to keys too.
			/// </summary>
			public void SetKey(object parent, IVariableAttribute value)
			{
				_setValue(parent, value);
			}

			public string Description
			{
				get
				{
					return elementProperties.Description;
				}
			}

			/// <summary>
			/// The shared image list must exist before _init builds menus that reference it.
			/// </summary>
			internal ColumnItem(Grid gr, ElementProperty pPInfo)
			{
				_initializeMenuButtonImages();

				owner = gr;
				this.elementProperties = pPInfo;
				_init(this);
			}

			/// <summary>
			/// Re-cross-references dictionaries that are not application dictionaries, then
			/// rebuilds the editor for every style other than text and value, since dictionary
			/// contents may have changed. This disposes the previous menu.
			/// </summary>
			internal void OnContentChanged(IDeviceObject pIObj)
			{
				if (dictionary != null)
					if (!dictionary.IsAppDictionary)
						dictionary.XRef(null);

				// If we've swapped a dictionary in for an interface then
				// we need to actually choose the right editor now...
				//
				// Handles the case when upon dictionary load the dictionary
				// element the column refers to gets assigned into something else
				if (this.editType != EditType.Value && this.editType != EditType.Text)
					_initCtrl(this);
			}

			/// <summary>
			/// Header height is the header text wrapped to the current width plus 8. A column
			/// narrower than 10 takes the widest dictionary entry plus 1, or else the last measured
			/// width plus 1, and is never under 10. Text boxes are attached to the grid and drop
			/// lists sized to their entries before the drop-down image is built for the row height.
			/// </summary>
			internal void SetGraphics(Graphics gr, Font font, int rowHeight)
			{
				// Calculate min required column width
				SizeF size = gr.MeasureString(Text, font, width);
				headerHeight = (int)(size.Height + 8);

				float maxWidth = 0;
				float sumHeight = 0;
				if (this.dictionary != null)
				{
					for (int i = 0; i < this.dictionary.Length; i++)
					{
						size = gr.MeasureString(dictionary[i].Name, font);
						if (size.Width > maxWidth)
							maxWidth = size.Width;
						sumHeight += size.Height;
					}
				}

				if (this.Width < 10)
					width = maxWidth > 0 ? (int)maxWidth + 1 : (int)size.Width + 1;
				if (this.Width < 10)
					this.Width = 10;

				if (customControl is TextBox)
					_addControlToGrid(this.customControl, this.owner);
				else if (customControl != null && _isDropList(this))
					customControl.Size = new Size((int)maxWidth + 24, (int)(sumHeight * 1.21));

				// Create a drop down image based on the client control height ...
				_buildDropDownImage(this, rowHeight);
			}

			/// <summary>
			/// index is the column's position in allColumns and becomes its stored ColumnID.
			/// </summary>
			internal DrawingServices.ColumnInfo GetStorageInformation(int index)
			{
				return new DrawingServices.ColumnInfo(index,
					width, visible, cmpType, seekOrdering);
			}

			/// <summary>
			/// Overwrites width, ordering, seek order and visibility from stored settings.
			/// </summary>
			internal void Parse(DrawingServices.ColumnInfo ci)
			{
				width = ci.ColumnWidth;
				cmpType = ci.CmpType;
				seekOrdering = ci.ColumnSeekOrder;
				visible = ci.Visble;
			}

			internal bool IsTextEditor
			{
				get
				{
					return editType == EditType.Text || editType == EditType.Value;
				}
			}

			internal bool IsInEditMode
			{
				get
				{
					return editRow != null;
				}
			}

			/// <summary>
			/// Starts editing a row. Dictionaries prepare for the row first and may swap in a fresh
			/// menu; if not displayable the edit is dropped. DropKey cells only repaint and
			/// checkboxes flip at once without an edit session. Other editors start only when the
			/// property state is Ok: menus open below the cell (an empty menu cancels), and text
			/// boxes cover the cell, take focus and can be seeded with the typed key, caret after
			/// it.
			/// </summary>
			internal void BeginEdit(object row, Rectangle displayRect, char firstKey, bool isKeyValid)
			{
				if (row != null)
				{
					if (dictionary != null)
					{
						if (dictionary.PrepareForDisplay(row))
							customControl = _getDictionaryContextMenu(this);
						if (!dictionary.IsValidForDisplay)
							return;
					}

					if (editType == EditType.DropKey)
						owner.Invalidate();
					else if (editType == EditType.CheckBox)
					{
						// The checkbox value is written back converted to the property's own type.
						bool state = (bool)_getDisplayValue(row);
						_setValue(row, Convert.ChangeType(!state, elementProperties.Info.PropertyType));
						owner.Invalidate();
					}
					else if (customControl != null)
					{
						if (((IDeviceObject)row).GetPropertyState(elementProperties.Info) == PropertyState.Ok)
						{
							_dataToControl(this, row);
							if (editType == EditType.DropKeyList || editType == EditType.DropDownDictionary)
							{
								ContextMenuStrip cm = customControl as ContextMenuStrip;
								if (cm.Items.Count > 0)
								{
									screenPt = owner.PointToScreen(new Point(displayRect.X, displayRect.Y + owner.rowHeight));
									cm.Show(screenPt);
								}
								else
									CancelEdit(true);
							}
							else
							{
								customControl.Location = new Point(displayRect.X, displayRect.Y);
								customControl.Width = displayRect.Width;
								customControl.Height = displayRect.Height;
								customControl.Visible = true;
								customControl.Focus();
								if (isKeyValid)
								{
									customControl.Text = new string(firstKey, 1);
									((TextBox)customControl).SelectionStart = 1;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Commits by edit style: text goes through _setValue, which converts it to the
			/// property type; dictionaries write their combined value; key lists only close, since
			/// their changes apply on each click. editRow is cleared last.
			/// </summary>
			internal void EndEdit()
			{
				if (editRow != null)
				{
					if (customControl != null)
					{
						switch (editType)
						{
							case EditType.Text:
							case EditType.Value:
								_setValue(editRow, customControl.Text);
								customControl.Hide();
								break;

							case EditType.DropDownDictionary:
								_setValue(editRow, dictionary.GetValue());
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
			/// Clearing editRow first ends the session before the editor hides, so nothing is
			/// written.
			/// </summary>
			internal void CancelEdit(bool redraw)
			{
				editRow = null;
				if (customControl != null)
				{
					if (customControl is ContextMenuStrip)
						_closeContextMenu(customControl as ContextMenuStrip);
					else
						customControl.Hide();
				}
				if (redraw)
					owner.Invalidate();
			}

			/// <summary>
			/// Key cells get a raised border, all others a sunken one; the content sits 2 pixels
			/// inside. Unused properties show light grey unless selected; dictionaries get the row
			/// and value before drawing so Format can use them.
			/// </summary>
			internal void DrawValue(Graphics gr, Rectangle r, object row, bool selected)
			{
				if (editType == EditType.DropKey)
					ControlPaint.DrawBorder3D(gr, r, Border3DStyle.RaisedInner, Border3DSide.All);
				else
					ControlPaint.DrawBorder3D(gr, r, Border3DStyle.Sunken, Border3DSide.All);

				r.Inflate(-2, -2);
				if (selected)
					gr.FillRectangle(SystemBrushes.Highlight, r);

				if (row != null && drawingMethod != null)
				{
					if (((IDeviceObject)row).GetPropertyState(elementProperties.Info) != PropertyState.Unused)
					{
						object val = _getDisplayValue(row);
						if (dictionary != null)
							dictionary.PrepareForFormat(row, val);
						drawingMethod(this, gr, r, val, selected);
					}
					else if (!selected)
						gr.FillRectangle(Brushes.LightGray, r);
				}
			}

			internal object GetRowValue(object row)
			{
				return row != null ? _getRowValue(row, false) : null;
			}

			internal Control FocusControl
			{
				get
				{
					return customControl;
				}
			}

			public override string ToString()
			{
				return elementProperties.ToString();
			}

			/// <summary>
			/// Closes the menu and every nested drop-down, so no submenu stays on screen after the
			/// edit ends.
			/// </summary>
			private static void _closeContextMenu(ContextMenuStrip cm)
			{
				if (!cm.IsDisposed)
				{
					cm.Close();
					foreach (ToolStripMenuItem mi in cm.Items)
						_closeContextMenuItem(mi);
				}
			}

			private static void _closeContextMenuItem(ToolStripMenuItem mi)
			{
				mi.DropDown.Close();
				foreach (object item in mi.DropDownItems)
					if (item is ToolStripMenuItem)
						_closeContextMenuItem(item as ToolStripMenuItem);
			}

			/// <summary>
			/// Writes a value edited in user terms back to the row. Temperatures and pressures are
			/// first converted to the device's base unit as a float; a failed conversion leaves the
			/// value as given.
			/// </summary>
			private void _setValue(object row, object value)
			{
				// Convert from user units back to the device's base units ...
				try
				{
					switch (elementProperties.UnitCategory)
					{
						case Units.Category.Temperature:
							{
								double native = UserPreferences.ConvertToBase(Units.Category.Temperature, elementProperties.BaseUnits, Convert.ToDouble(value));
								value = Convert.ToSingle(native);
							}
							break;

						case Units.Category.Pressure:
							{
								double native = UserPreferences.ConvertToBase(Units.Category.Pressure, elementProperties.BaseUnits, Convert.ToDouble(value));
								value = Convert.ToSingle(native);
							}
							break;
					}
				}
				catch
				{
				}

				if (row != null)
				{
					// Marking a local update stops Grid.OnContentChanged from resizing and ending
					// the edit while the write raises change notices; finally always clears it.
					owner.SetInhibitUpdateMode(true);
					try
					{
						DTSingles singles = null;
						System.Array arr = null;
						System.Type targetType;
						object current = _getRowValue(row, true);

						// The target type is the property type, float for a DTSingles element, or
						// the CLR array's element type.
						if (elementProperties.Ordinal < 0)
							targetType = elementProperties.Info.PropertyType;
						else
						{
							object container = elementProperties.Info.GetValue(row, null);
							if (container is DTSingles)
							{
								singles = container as DTSingles;
								targetType = typeof(float);
							}
							else
							{
								arr = container as System.Array;
								targetType = arr.GetType().GetElementType();
							}
						}

						// Values of another runtime type are converted, enums through
						// Enum.ToObject and others through Convert.ChangeType; e.g. text "42" for
						// an int property becomes 42. Interface targets take the value as is.
						if (!targetType.IsInterface && !targetType.Equals(value.GetType()))
						{
							if (targetType.IsEnum)
								value = Enum.ToObject(targetType, value);
							else
								value = Convert.ChangeType(value, targetType);
						}

						// Nothing is written when the converted value equals the current native
						// value. An array element is set and the whole array written back through
						// the property setter.
						if (!value.Equals(current))
						{
							if (singles != null)
								singles[elementProperties.Ordinal] = (float)value;
							else if (arr != null)
							{
								arr.SetValue(value, elementProperties.Ordinal);
								elementProperties.Info.SetValue(row, arr, null);
							}
							else if (elementProperties.Info.CanWrite)
								elementProperties.Info.SetValue(row, value, null);
						}
					}
					catch (Exception ex)
					{
						Program.PostException(ex, true);
					}
					finally
					{
						owner.SetInhibitUpdateMode(false);
					}
				}
			}

			/// <summary>
			/// Reads the property and, for element columns, the element at Ordinal. With doNative
			/// false, temperature and pressure are converted to the user's unit as a float.
			/// </summary>
			private object _getRowValue(object row, bool doNative)
			{
				object val = elementProperties.Info.GetValue(row, null);
				if (elementProperties.Ordinal >= 0)
				{
					if (val is DTSingles)
						val = ((DTSingles)val)[elementProperties.Ordinal];
					else
						val = ((System.Array)val).GetValue(elementProperties.Ordinal);
				}

				// Convert into the user's preferred units ...
				if (!doNative)
				{
					switch (elementProperties.UnitCategory)
					{
						case Units.Category.Temperature:
							{
								double user = UserPreferences.ConvertToUser(Units.Category.Temperature, elementProperties.BaseUnits, Convert.ToDouble(val));
								val = Convert.ToSingle(user);
							}
							break;

						case Units.Category.Pressure:
							{
								double user = UserPreferences.ConvertToUser(Units.Category.Pressure, elementProperties.BaseUnits, Convert.ToDouble(val));
								val = Convert.ToSingle(user);
							}
							break;
					}
				}
				return val;
			}

			/// <summary>
			/// Value columns with a StringConverter that accepts the value's type display the
			/// converter's string instead of the raw value.
			/// </summary>
			private object _getDisplayValue(object row)
			{
				object val = _getRowValue(row, false);
				if (editType == EditType.Value)
					if (val != null && strConverter != null)
						if (strConverter.CanConvertFrom(val.GetType()))
							val = strConverter.ConvertTo(val, typeof(string));
				return val;
			}

			/// <summary>
			/// Chooses the edit style; the first matching rule wins, so the order matters. A
			/// DictionaryEntry attribute, classification, enum, bool, key type, cross-reference,
			/// trap interface, byte or uint cross-reference to known sections, other value types,
			/// and finally text are tested in that order. Menus default to single choice, and
			/// dictionaries replace that with their own IsMultiSelect.
			/// </summary>
			private static void _init(ColumnItem ci)
			{
				object cr;
				SectionCode scr = SectionCode.Invalid;
				ci.singleton = true;
				ci.dictionary = null;

				if ((cr = ci.elementProperties.GetAttribute(typeof(CrossReferenceAttribute))) != null)
					scr = ((CrossReferenceAttribute)cr).RelatedSection;

				if ((cr = ci.elementProperties.GetAttribute(typeof(DictionaryEntryAttribute))) != null)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = ci.owner.Array.App.PublishDictionary(
						((DictionaryEntryAttribute)cr).QueryCode);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(edbClassification)))
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = DictionaryEvents.Create(
						ci.elementProperties.ElementType,
						false,
						ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.IsEnum)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionaryEnumerator(
						ci.elementProperties.ElementType,
						ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(bool)))
					ci.editType = EditType.CheckBox;
				else if (ci.elementProperties.IsVariableAttribute)
				{
					// Key arrays edit as a removable list; a single key is set by drop or the
					// right-click menu.
					ci.editType = ci.elementProperties.IsArray ? EditType.DropKeyList : EditType.DropKey;
					ci.singleton = !ci.elementProperties.IsArray;
				}
				else if (scr == SectionCode.Setup_Discrete_Output)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionaryDiscreteOutputs(ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.GetInterface(typeof(ITrap).Name) != null)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = DictionaryEvents.Create(
						ci.elementProperties.ElementType,
						ci.elementProperties.IsArray,
						ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(byte))
					&& scr == SectionCode.Setup_Streams)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionarySectionSingleton(ci.owner.Array.App[SectionCode.Setup_Streams], false);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(byte))
					&& scr == SectionCode.Setup_Pivot_Table)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionarySectionSingleton(ci.owner.Array.App[SectionCode.Setup_Pivot_Table], false);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(byte))
					&& scr == SectionCode.Setup_Analog_Input)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionarySectionSingleton(ci.owner.Array.App[SectionCode.Setup_Analog_Input], false);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(byte))
					&& scr == SectionCode.Archive_Calibration_Tables)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionarySectionCalTable(ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.Equals(typeof(uint))
					&& scr == SectionCode.Setup_Properties)
				{
					ci.editType = EditType.DropDownDictionary;
					ci.dictionary = new DictionarySectionProperties(ci.owner.Array.App);
				}
				else if (ci.elementProperties.ElementType.IsValueType)
					ci.editType = EditType.Value;
				else
					ci.editType = EditType.Text;

				if (ci.dictionary != null)
					ci.singleton = !ci.dictionary.IsMultiSelect;

				// Get type converter if present ...
				cr = ci.elementProperties.GetAttribute(typeof(TypeConverterAttribute));
				if (cr != null)
				{
					TypeConverterAttribute tca = cr as TypeConverterAttribute;
					System.Type converterType = System.Type.GetType(tca.ConverterTypeName);
					if (converterType != null)
						if (converterType.BaseType.Equals(typeof(StringConverter)))
							ci.strConverter = System.Activator.CreateInstance(converterType) as StringConverter;
				}

				// Setup drawing method and init drop conttrols
				switch (ci.editType)
				{
					case EditType.CheckBox:
						ci.drawingMethod = new drawItem(_drawCheckBox);
						break;

					case EditType.DropKeyList:
						ci.drawingMethod = new drawItem(_drawDropDownVars);
						break;

					case EditType.Value:
						ci.drawingMethod = new drawItem(_drawValue);
						break;

					case EditType.Text:
						ci.drawingMethod = new drawItem(_drawString);
						break;

					case EditType.DropKey:
						ci.drawingMethod = new drawItem(_drawString);
						break;

					case EditType.DropDownDictionary:
						ci.drawingMethod = new drawItem(_drawDropDown);
						break;
				}

				// If essential, build a drop down control for usability:
				_initCtrl(ci);
			}

			/// <summary>
			/// Disposes the old editor and removes it from the grid, then builds a key-list menu, a
			/// text box or a dictionary menu. Checkbox and DropKey columns get no control, which
			/// Grid takes as a cue to begin edits directly.
			/// </summary>
			private static void _initCtrl(ColumnItem ci)
			{
				// Always by default, remove the existing surfaces, they will
				// be recreated if necessary for the present context
				if (ci.customControl != null)
				{
					ci.customControl.Dispose();
					ci.owner.Controls.Remove(ci.customControl);
				}
				ci.customControl = null;

				switch (ci.editType)
				{
					case EditType.DropKeyList:
						ci.customControl = _getVarlistContextMenu(ci);
						break;

					case EditType.Value:
						ci.customControl = _getTextEditor(ci);
						break;

					case EditType.Text:
						ci.customControl = _getTextEditor(ci);
						break;

					case EditType.DropDownDictionary:
						ci.customControl = _getDictionaryContextMenu(ci);
						break;
				}
			}

			/// <summary>
			/// Adding is skipped when the control is already a child of the owner; failures are
			/// passed to Program.PostException.
			/// </summary>
			private static void _addControlToGrid(Control ctrl, Control owner)
			{
				if (ctrl != null && owner != null)
				{
					for (int i = 0; i < owner.Controls.Count; i++)
						if (owner.Controls[i] == ctrl)
							return;
				}

				try
				{
					owner.Controls.Add(ctrl);
				}
				catch (Exception ex)
				{
					Program.PostException(ex, true);
				}
			}

			/// <summary>
			/// Decides whether a popup may close. Clicks inside the selected cell keep it open so
			/// the grid's own mouse-down toggles it, while clicks elsewhere commit. Focus changes
			/// keep key-list menus open and keyboard closes cancel the edit. Item clicks close only
			/// extra-data submenus, so the main menus stay open for further picks; unknown reasons
			/// keep them open.
			/// </summary>
			void ctx_Closing(object sender, ToolStripDropDownClosingEventArgs e)
			{
				try
				{
					switch (e.CloseReason)
					{
						case ToolStripDropDownCloseReason.AppClicked:
							if (owner.SelectedCellRectangle.Contains(
								owner.PointToClient(Cursor.Position)))
								e.Cancel = true;
							else
							{
								this.EndEdit();
								owner.Invalidate();
								e.Cancel = false;
							}

							break;

						case ToolStripDropDownCloseReason.AppFocusChange:
							e.Cancel = (editType == EditType.DropKeyList);
							break;

						case ToolStripDropDownCloseReason.Keyboard:
							this.CancelEdit(false);
							e.Cancel = false;
							break;

						case ToolStripDropDownCloseReason.CloseCalled:
							e.Cancel = false;
							break;

						case ToolStripDropDownCloseReason.ItemClicked:
							if (((ToolStripDropDown)sender).Name.EndsWith(((int)contextID_Extra).ToString()))
								e.Cancel = false;
							else
								e.Cancel = true;
							break;

						default:
							e.Cancel = true;
							break;
					}
					if (!e.Cancel)
						owner.Invalidate();
				}
				catch
				{
				}
			}

			/// <summary>
			/// Single-choice pick: marks the item, writes the dictionary value and restores
			/// editRow, which the write can clear through a content reload. An item with a submenu
			/// refreshes checks and opens it, keeping the edit alive; otherwise the edit ends with
			/// the value already written.
			/// </summary>
			void ctxSingleton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
			{
				if (editRow != null)
					if (e.ClickedItem.Tag is ADeviceDictionary.DictionaryItem)
					{
						// Calling SetValue will cause the column content to be re-loaded
						// and hence re'grab the editRow variable.

						// So we use a sneaky hack:
						object saved = this.editRow;

						// Update Selections ...
						ToolStripMenuItem tmsi = e.ClickedItem as ToolStripMenuItem;
						ADeviceDictionary.DictionaryItem di = tmsi.Tag as ADeviceDictionary.DictionaryItem;
						di.Checked = true;
						_setValue(editRow, di.Dictionary.GetValue());

						this.editRow = saved;
						if (tmsi.DropDownItems.Count > 0)
						{
							_dataToControl(this, editRow);
							tmsi.ShowDropDown();
							return;
						}
						this.editRow = null;
					}
				this.CancelEdit(true);
			}



			/// <summary>
			/// Multi-choice pick: toggles the item, writes the combined value and refreshes check
			/// marks. A submenu opens when its item became checked and hides when unchecked; the
			/// menu itself stays open.
			/// </summary>
			void ctxMulti_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
			{
				if (editRow != null)
					if (e.ClickedItem.Tag is ADeviceDictionary.DictionaryItem)
					{
						// Calling SetValue will cause the column content to be re-loaded
						// and hence re'grab the editRow variable.

						// So we use a sneaky hack:
						object saved = this.editRow;

						// Update Selections ...
						ToolStripMenuItem tmsi = e.ClickedItem as ToolStripMenuItem;
						ADeviceDictionary.DictionaryItem di = tmsi.Tag as ADeviceDictionary.DictionaryItem;

						// Toggle initial state
						bool hasChecked = di.Toggle();

						// And commit changes to object
						_setValue(editRow, di.Dictionary.GetValue());

						this.editRow = saved;
						_dataToControl(this, editRow);

						if (tmsi.DropDownItems.Count > 0)
							if (hasChecked)
								tmsi.ShowDropDown();
							else
								tmsi.HideDropDown();
					}
			}

			/// <summary>
			/// Stores typed extra data on the dictionary item when the text parses as a byte; e.g.
			/// "300" does not parse and is ignored. The row changes only when the dictionary value
			/// is next written.
			/// </summary>
			void ctxDD_ItemValueChanged(object sender, EventArgs e)
			{
				ToolStripTextBox tst = sender as ToolStripTextBox;
				if (tst.Visible)
					if (tst.OwnerItem != null)
						if (tst.OwnerItem.Tag is ADeviceDictionary.DictionaryItem)
						{
							byte bNew;
							if (byte.TryParse(tst.Text, out bNew))
							{
								ADeviceDictionary.DictionaryItem di = tst.OwnerItem.Tag as ADeviceDictionary.DictionaryItem;
								di.ExtraData = bNew;
							}
						}
			}

			/// <summary>
			/// A submenu may open only under a checked item. It then shows the item's current extra
			/// data, either in its text box or as the radio-checked enum entry.
			/// </summary>
			void ctxDD_Opening(object sender, CancelEventArgs e)
			{
				ContextMenuStrip cm = sender as ContextMenuStrip;
				if (!((ToolStripMenuItem)cm.OwnerItem).Checked)
					e.Cancel = true;
				else if (editRow != null)
					if (cm.Tag is ADeviceDictionary.DictionaryItem)
					{
						ADeviceDictionary.DictionaryItem di = cm.Tag as ADeviceDictionary.DictionaryItem;
						byte bCurrent = di.ExtraData;

						if (cm.Items[0] is ToolStripTextBox)
							((ToolStripTextBox)cm.Items[0]).Text = bCurrent.ToString();
						else
						{
							for (int i = 0; i < cm.Items.Count; i++)
							{
								ToolStripMenuItem tmi = cm.Items[i] as ToolStripMenuItem;
								byte bThis = (byte)tmi.Tag;
								_setMenuItemState(tmi, bThis == bCurrent, ListStyle.Singleton);
							}
						}
					}
			}

			/// <summary>
			/// Sets the item's extra data from the clicked byte tag and writes the dictionary
			/// value; single-choice columns then end the edit.
			/// </summary>
			void ctxDD_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
			{
				if (editRow != null)
					if (e.ClickedItem.Tag != null)
						if (e.ClickedItem.OwnerItem.Tag is ADeviceDictionary.DictionaryItem)
						{
							ADeviceDictionary.DictionaryItem di = e.ClickedItem.OwnerItem.Tag as ADeviceDictionary.DictionaryItem;
							di.ExtraData = Convert.ToByte(e.ClickedItem.Tag);

							object comp = di.Dictionary.GetValue();
							_setValue(editRow, comp);
							if (this.singleton)
								this.CancelEdit(true);
						}
			}

			/// <summary>
			/// Builds the dictionary popup: one item per entry tagged with its DictionaryItem,
			/// wired to the single or multi click handler. Entries with extra data get a submenu of
			/// enum choices tagged with their byte values, or a text box for free numbers.
			/// </summary>
			private static ContextMenuStrip _getDictionaryContextMenu(ColumnItem ci)
			{
				ToolStripItemClickedEventHandler clickEvent;
				ADeviceDictionary dict = ci.dictionary;

				if (ci.singleton)
					clickEvent = new ToolStripItemClickedEventHandler(ci.ctxSingleton_ItemClicked);
				else
					clickEvent = new ToolStripItemClickedEventHandler(ci.ctxMulti_ItemClicked);

				ContextMenuStrip cm = _getContextMenu(contextID_Dictionary);
				cm.ItemClicked += new ToolStripItemClickedEventHandler(clickEvent.Invoke);
				cm.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
				cm.Name = "enumContextMenuStrip";
				cm.Tag = dict;
				bool hasCats = false;

				// Generic ...
				for (int i = 0; i < dict.Length; i++)
				{
					ADeviceDictionary.DictionaryItem di = dict[i];
					ToolStripMenuItem ti = new ToolStripMenuItem(dict[i].Name);
					ti.Tag = di;
					ti.CheckOnClick = false;
					ti.ImageIndex = -1;

					if (dict[i].HasExtraData)
					{
						ti.DropDown = _getContextMenu(contextID_Extra);
						ti.DropDown.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
						ti.DropDown.Tag = ti.Tag;
						ti.DropDown.DropShadowEnabled = true;
						ti.DropDown.ImageList = imageList;
						ti.DropDown.Opening += new CancelEventHandler(ci.ctxDD_Opening);
						ti.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(ci.ctxDD_ItemClicked);
						if (dict[i].ExtraDataType.IsEnum)
						{
							string[] eValues = Language.EnumGetValues(dict[i].ExtraDataType, ci.owner.Array.App);
							System.Array ePalTypes = Enum.GetValues(dict[i].ExtraDataType);
							ToolStripMenuItem[] ts = new ToolStripMenuItem[eValues.Length];
							for (int ii = 0; ii < eValues.Length; ii++)
							{
								ts[ii] = new ToolStripMenuItem(eValues[ii]);
								// Tags come from the extra data enum by position, so the i-th label
								// is paired with the i-th value.
								ts[ii].Tag = Convert.ToByte(ePalTypes.GetValue(ii));
								ts[ii].CheckOnClick = false;
								ts[ii].ImageIndex = 0;
							}
							ti.DropDown.Items.AddRange(ts);
						}
						else
						{
							ToolStripTextBox tsbox = new ToolStripTextBox();
							tsbox.TextChanged += new EventHandler(ci.ctxDD_ItemValueChanged);
							ti.DropDown.Items.Add(tsbox);
						}
					}

					// Categorise ...
					bool found = false;
					if (hasCats)
					{
						string[] p = di.Name.Split(new char[] { ' ' });
						if (p[0].Length > 3)
						{
							for (int kk = 0; kk < cm.Items.Count; kk++)
							{
								string name = cm.Items[kk].Text;
								if (name.StartsWith(p[0]))
								{
									found = true;
									((ToolStripMenuItem)cm.Items[kk]).DropDownItems.Add(ti);
									break;
								}
							}
						}
					}
					if (!found)
						cm.Items.Add(ti);
				}

				// Adjust nested ...
				if (hasCats)
				{
					foreach (ToolStripMenuItem t in cm.Items)
					{
						string[] p = t.Text.Split(new char[] { ' ' });
						if (p.Length > 1)
							if (t.DropDownItems.Count > 0)
							{
								t.DropDown.ImageList = imageList;

								// Add a catch all for the matching part ...
								ToolStripMenuItem newMenu = new ToolStripMenuItem(t.Text.Replace(p[0], string.Empty));
								newMenu.Tag = t.Tag;
								newMenu.ImageIndex = -1; // Ensure checks work correctly

								t.DropDownItems.Insert(0, newMenu);
								for (int ii = 0; ii < t.DropDownItems.Count; ii++)
									t.DropDownItems[ii].Text = t.DropDownItems[ii].Text.Replace(p[0], string.Empty);
								t.Text = p[0];
								t.Tag = null;
								t.ImageIndex = -1;
								if (clickEvent != null)
									t.DropDownItemClicked += new ToolStripItemClickedEventHandler(clickEvent.Invoke);
								t.DropDown.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
							}
					}
				}
				return cm;
			}

			/// <summary>
			/// Key-list popup: items mirror the row's keys and a click removes one.
			/// </summary>
			private static ContextMenuStrip _getVarlistContextMenu(ColumnItem ci)
			{
				ContextMenuStrip ctx = _getContextMenu(contextID_VarList);
				ctx.Name = "valistContextMenuStrip";
				ctx.ItemClicked += new ToolStripItemClickedEventHandler(ci.ctxVars_ItemClicked);
				ctx.Closing += new ToolStripDropDownClosingEventHandler(ci.ctx_Closing);
				return ctx;
			}

			/// <summary>
			/// Only archive rows carry a key list; the clicked item's index equals the key's index,
			/// since _setVariableList keeps the menu in array order, and the menu is refreshed
			/// after removal.
			/// </summary>
			void ctxVars_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
			{
				if (editRow != null)
					if (editRow is IUserArchive)
					{
						ContextMenuStrip cm = (ContextMenuStrip)sender;
						int index = cm.Items.IndexOf(e.ClickedItem);
						if (index >= 0)
						{
							TDeviceArray<IVariableAttribute> eArr = ((IUserArchive)editRow).Array;
							eArr.RemoveAt(index);
							_setVariableList(cm, eArr);
						}
					}
			}

			/// <summary>
			/// Common popup styling; the image margin shows the radio and check images instead of
			/// the standard check margin.
			/// </summary>
			private static ContextMenuStrip _getContextMenu(int id)
			{
				ContextMenuStrip ctx = new ContextMenuStrip();
				ctx.Name = "contextMenuStrip" + id.ToString();
				ctx.ShowCheckMargin = false;
				ctx.ShowImageMargin = true;
				ctx.ShowItemToolTips = false;
				ctx.DropShadowEnabled = true;
				ctx.Font = cmFont;
				ctx.ImageList = imageList;
				return ctx;
			}


			/// <summary>
			/// Hidden editor hosted by the grid; string properties with a FieldSize attribute limit
			/// input to that many characters.
			/// </summary>
			private static TextBox _getTextEditor(ColumnItem ci)
			{
				TextBox tb = new TextBox();
				tb.Location = new System.Drawing.Point(0, 0);
				tb.Size = new System.Drawing.Size(100, 20);
				tb.Name = "textBox1";
				tb.TabIndex = 5;
				tb.Visible = false;
				tb.KeyDown += new KeyEventHandler(ci.tb_KeyDown);

				if (ci.elementProperties.Info.PropertyType == typeof(string))
				{
					object cr = ci.elementProperties.GetAttribute(typeof(FieldSizeAttribute));
					if (cr != null)
						tb.MaxLength = ((FieldSizeAttribute)cr).ElementCount;
				}

				ci.owner.Controls.Add(tb);
				return tb;
			}

			/// <summary>
			/// Return commits and repaints, Escape discards.
			/// </summary>
			void tb_KeyDown(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
				{
					this.EndEdit();
					owner.Invalidate();
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Escape)
				{
					this.CancelEdit(true);
					e.Handled = true;
				}
			}

			/// <summary>
			/// Starts the edit session by setting editRow, then loads the row value into the
			/// editor: text for text boxes, the dictionary state and its check marks for dictionary
			/// menus, the key items for key lists.
			/// </summary>
			private static void _dataToControl(ColumnItem ci, object row)
			{
				ci.editRow = row;
				object val = ci._getDisplayValue(row);
				switch (ci.editType)
				{
					case EditType.Text:
					case EditType.Value:
						ci.customControl.Text = val != null ? val.ToString() : null;
						break;

					case EditType.DropDownDictionary:
						ci.dictionary.SetValue(val);
						ContextMenuStrip cm = (ContextMenuStrip)ci.customControl;
						_setCheck(cm.Items, ci.singleton ? ListStyle.Singleton : ListStyle.Multi);
						break;

					case EditType.DropKeyList:
						cm = (ContextMenuStrip)ci.customControl;
						_setVariableList(cm, val as TDeviceArray<IVariableAttribute>);
						break;
				}
			}



			// Set the check state
			private static bool _setCheck(ToolStripItemCollection list, ListStyle style)
			{
				for (int i = 0; i < list.Count; i++)
				{
					ToolStripMenuItem tmsi = list[i] as ToolStripMenuItem;
					if (tmsi != null)
					{
						if (tmsi.Tag is ADeviceDictionary.DictionaryItem)
						{
							ADeviceDictionary.DictionaryItem di = tmsi.Tag as ADeviceDictionary.DictionaryItem;
							_setMenuItemState(tmsi, di.Checked, style);
						}
						else
							_setCheck(tmsi.DropDownItems, style);
					}
				}
				return true;
			}

			/// <summary>
			/// Image index 0 and 1 are radio off and on, 2 and 3 check off and on, matching the
			/// order built in _initializeMenuButtonImages.
			/// </summary>
			private static void _setMenuItemState(ToolStripMenuItem item, bool state, ListStyle style)
			{
				item.Checked = state;
				if (state)
					item.ImageIndex = (style == ListStyle.Singleton ? 1 : 3);
				else
					item.ImageIndex = (style == ListStyle.Singleton ? 0 : 2);
			}

			/// <summary>
			/// Drops surplus items from the front, then overwrites or appends so item i shows key i
			/// and the count matches the array.
			/// </summary>
			private static void _setVariableList(ContextMenuStrip cm, TDeviceArray<IVariableAttribute> src)
			{
				cm.ShowItemToolTips = UserOptions.InfoEnabled;
				cm.Tag = src;
				while (cm.Items.Count > src.Count)
					cm.Items.RemoveAt(0);
				for (int i = 0; i < src.Count; i++)
					_setMenuItem(i, cm, src[i]);
			}

			private static void _setMenuItem(int i, ContextMenuStrip cm, IVariableAttribute ivk)
			{
				ToolStripMenuItem tmsi;
				if (i < cm.Items.Count)
					tmsi = cm.Items[i] as ToolStripMenuItem;
				else
					tmsi = new ToolStripMenuItem();

				tmsi.Text = ivk.ObjectPath;
				tmsi.ToolTipText = ivk.ToString();
				tmsi.Tag = ivk;
				_setMenuItemState(tmsi, true, ListStyle.Multi);

				if (i >= cm.Items.Count)
					cm.Items.Add(tmsi);
			}

			/// <summary>
			/// Collects checked items that carry a tag.
			/// </summary>
			private static List<ToolStripMenuItem> _getCheckedItems(ToolStripItemCollection items)
			{
				List<ToolStripMenuItem> l = new List<ToolStripMenuItem>();
				foreach (ToolStripMenuItem tmsi in items)
				{
					if (tmsi.Checked)
						if (tmsi.Tag != null)
							l.Add(tmsi);
				}

				return l;
			}

			/// <summary>
			/// Sets the trap's event index from the item's tag, 255 when there is no item or the
			/// tag is outside 0..254, then its secondary byte from the checked sub-choice or the
			/// run-count text box (0 when blank or not a byte).
			/// </summary>
			private static void _updateMonitor(ToolStripMenuItem mi, ref ITrap iObj)
			{
				int ie = mi != null ? (int)mi.Tag : -1;
				byte iAct = (byte)((ie >= 0 && ie < 255) ? ie : 255);
				iObj.EventIndex = iAct;
				iObj.Secondary = 0;

				if (mi != null)
					if (mi.DropDownItems.Count > 0)
					{
						if (iObj is TrapAndInterval)
						{
							ToolStripMenuItem miSel = _getChecked(mi.DropDownItems, 0, out ie);
							if (miSel != null)
								iObj.Secondary = Convert.ToByte(miSel.Tag);
						}
						else if (iObj is TrapAndRuncount)
						{
							byte b = 0;
							ToolStripTextBox tb = mi.DropDownItems[0] as ToolStripTextBox;
							if (!string.IsNullOrEmpty(tb.Text))
								if (!byte.TryParse(tb.Text, out b))
									b = 0;
							iObj.Secondary = b;
						}
					}
			}



			// Updates interval for a range of evens starting at startAt ...
			private static bool _getCheckedMonitor(ToolStripItemCollection list, int startAt, out int endAt, ref ITrap iObj)
			{
				ToolStripMenuItem mi = _getChecked(list, startAt, out endAt);

				int ie = mi != null ? (int)mi.Tag : -1;
				byte iAct = (byte)((ie >= 0 && ie < 255) ? ie : 255);
				iObj.EventIndex = iAct;
				iObj.Secondary = 0;

				if (mi != null)
					if (mi.DropDownItems.Count > 0)
					{
						if (iObj is TrapAndInterval)
						{
							ToolStripMenuItem miSel = _getChecked(mi.DropDownItems, 0, out ie);
							if (miSel != null)
								iObj.Secondary = Convert.ToByte(miSel.Tag);
						}
						else if (iObj is TrapAndRuncount)
						{
							byte b = 0;
							ToolStripTextBox tb = mi.DropDownItems[0] as ToolStripTextBox;
							if (!string.IsNullOrEmpty(tb.Text))
								if (!byte.TryParse(tb.Text, out b))
									b = 0;
							iObj.Secondary = b;
						}
					}
				return mi != null;
			}

			/// <summary>
			/// Returns the first checked, tagged item from startAt on and sets endAt to its index
			/// plus 1; with none found it returns null and endAt is Count plus 1.
			/// </summary>
			private static ToolStripMenuItem _getChecked(ToolStripItemCollection list, int startAt, out int endAt)
			{
				ToolStripMenuItem tmsi = null;
				for (; startAt < list.Count; startAt++)
				{
					tmsi = list[startAt] as ToolStripMenuItem;
					if (tmsi.Checked)
						if (tmsi.Tag != null)
						{
							break;
						}
				}
				endAt = startAt + 1;
				return startAt < list.Count ? tmsi : null;
			}

			/// <summary>
			/// Builds a bit mask from the integer tags of checked items, ignoring tags of 32 or
			/// more. Example: tags 0 and 3 checked give 9.
			/// </summary>
			private static uint _getChecks(ToolStripItemCollection list)
			{
				uint l = 0;
				for (int i = 0; i < list.Count; i++)
				{
					ToolStripMenuItem tmsi = list[i] as ToolStripMenuItem;
					if (tmsi.Checked)
						if (tmsi.Tag != null)
						{
							int res = (int)tmsi.Tag;
							if (res < 32)
								l |= (uint)(1 << res);
						}
				}
				return l;
			}

			protected static bool _isDropList(ColumnItem ci)
			{
				switch (ci.editType)
				{
					case EditType.DropDownDictionary:
					case EditType.DropKeyList:
						return true;
				}
				return false;
			}



			enum ListStyle
			{
				Singleton = 0,
				Multi = 1,
			}

			/// <summary>
			/// Built once for all columns. Each image is drawn into its own bitmap and then added,
			/// in the order _setMenuItemState indexes.
			/// </summary>
			private static void _initializeMenuButtonImages()
			{
				if (imageList == null)
				{
					Rectangle r = new Rectangle(0, 0, 16, 16);
					imageList = new ImageList();
					imageList.ImageSize = r.Size;

					for (int i = 0; i < 4; i++)
					{
						Bitmap b = new Bitmap(r.Width, r.Height);
						using (Graphics g = Graphics.FromImage(b))
						{
							// ??? Wierd, drawing straight into ImageList messes it up ???
							g.FillRectangle(Brushes.Transparent, r);
							switch (i)
							{
								case 0:
									ControlPaint.DrawRadioButton(g, r, ButtonState.Normal);
									break;
								case 1:
									ControlPaint.DrawRadioButton(g, r, ButtonState.Checked);
									break;
								case 2:
									ControlPaint.DrawCheckBox(g, r, ButtonState.Normal);
									break;
								case 3:
									ControlPaint.DrawCheckBox(g, r, ButtonState.Checked);
									break;
							}
							g.Dispose();
						}
						imageList.Images.Add(b);
					}
				}
			}



			#endregion Helper Methods

			#region Drawing Methods

			/// <summary>
			/// Signature of the per-style cell painter chosen in _init.
			/// </summary>
			private delegate void drawItem(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected);

			/// <summary>
			/// For drop-list columns, paints a gradient strip the column's width by the row height
			/// with a square button at the right edge (side height minus 2) and a downward triangle
			/// inset 5 pixels. The "up" image is a vertically flipped copy used while the cell is
			/// open. Example: width 80 and height 23 give a 21-pixel button at x=58.
			/// </summary>
			protected static void _buildDropDownImage(ColumnItem ci, int height)
			{
				if (ColumnItem._isDropList(ci) && ci.Width > 0 && height > 0)
				{
					if (ci.bmpDropDown != null)
						ci.bmpDropDown.Dispose();

					// First create a suitable gradient
					Rectangle r = new Rectangle(0, 0, ci.width, height / 2);
					LinearGradientBrush ligb = new LinearGradientBrush(r,
						SystemColors.Control,
						SystemColors.ControlDark,
						270.0f);
					ligb.WrapMode = WrapMode.TileFlipXY;

					// Create the bitmap surface
					ci.bmpDropDown = new Bitmap(ci.width, height);
					using (Graphics gr = Graphics.FromImage(ci.bmpDropDown))
					{
						// Clear the area and set backing material
						gr.FillRectangle(ligb, 0, 0, ci.width, height);
						int sz = height - 2;

						Rectangle btn = new Rectangle(ci.width - sz - 1, 1, sz, sz);
						gr.DrawRectangle(Pens.Black, btn);

						btn.Inflate(-5, -5);
						Point[] pts = new Point[4];
						pts[0] = new Point(btn.Left, btn.Top);
						pts[1] = new Point(btn.Right, btn.Top);
						pts[2] = new Point(btn.Left + btn.Width / 2, btn.Bottom);
						pts[3] = new Point(btn.Left, btn.Top);
						gr.FillPolygon(Brushes.Black, pts);
					}

					if (ci.bmpDropUp != null)
						ci.bmpDropUp.Dispose();
					ci.bmpDropUp = ci.bmpDropDown.Clone() as Bitmap;
					ci.bmpDropUp.RotateFlip(RotateFlipType.Rotate180FlipX);
				}
				else
				{
					if (ci.bmpDropDown != null)
						ci.bmpDropDown.Dispose();
					ci.bmpDropDown = null;
				}
			}

			/// <summary>
			/// The check box is height minus 2 square and centred horizontally in the cell.
			/// </summary>
			protected static void _drawCheckBox(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected)
			{
				bool bCheck = Convert.ToBoolean(value);
				int szCb = r.Height - 2;
				int vw = r.Left + r.Width / 2 - szCb / 2;
				ControlPaint.DrawCheckBox(gr, vw, r.Top + 1, szCb, szCb, bCheck ? ButtonState.Checked : ButtonState.Normal);
			}

			/// <summary>
			/// Nothing is drawn while the dictionary is not displayable or Format returns null.
			/// </summary>
			protected static void _drawDropDown(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected)
			{
				if (ci.dictionary.IsValidForDisplay)
				{
					string udText = ci.dictionary.Format(value);
					if (udText != null)
						_comboBoxToGraphics(ci, gr, r, udText, selected, ci.dictionary.IsInErrorState);
				}
			}

			/// <summary>
			/// Shows "Empty" or the key count, e.g. "3 Used".
			/// </summary>
			protected static void _drawDropDownVars(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected)
			{
				TDeviceArray<IVariableAttribute> arr = (TDeviceArray<IVariableAttribute>)value;
				int used = arr.Count;
				string udText = used < 1 ? "Empty" : string.Format("{0} Used", used);
				_comboBoxToGraphics(ci, gr, r, udText, selected, false);
			}

			protected static void _drawValue(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected)
			{
				_txtToGraphics(ci, gr, r, value != null ? value.ToString() : null, selected);
			}

			protected static void _drawString(ColumnItem ci, Graphics gr, Rectangle r, object value, bool selected)
			{
				if (value == null)
					_txtToGraphics(ci, gr, r, null, selected);
				else if (value is IVariableAttribute)
					_txtToGraphics(ci, gr, r, ((IVariableAttribute)value).ObjectName, selected);
				else
					_txtToGraphics(ci, gr, r, value.ToString(), selected);
			}

			/// <summary>
			/// Uses the up image while the selected cell is being edited. Text is centred in the
			/// width left of the square button, in red when the dictionary reports an error.
			/// </summary>
			protected static void _comboBoxToGraphics(ColumnItem ci, Graphics gr, Rectangle r, string txt, bool selected, bool hasError)
			{
				// Draw drop down ...
				if (selected && ci.IsInEditMode)
					gr.DrawImage(ci.bmpDropUp, r);
				else
					gr.DrawImage(ci.bmpDropDown, r);

				Brush br = selected ? (Brush)Brushes.DarkCyan : SystemBrushes.ControlText;

				// Select Error Colour on invalid dictionary value ...
				if (hasError)
					br = Brushes.Red;

				r.Width -= r.Height;
				_txtToGraphicsCenter(ci, gr, r, txt, br);
			}

			/// <summary>
			/// Centres text vertically without wrapping. Example: text 14 high in a 19-high cell
			/// gives yKern -2, drawing 2 pixels down.
			/// </summary>
			protected static void _txtToGraphics(ColumnItem ci, Graphics gr, Rectangle r, string value, bool selected)
			{
				Brush txtBrush = selected
					? (Brush)SystemBrushes.HighlightText
					: (Brush)SystemBrushes.ControlText;

				if (!string.IsNullOrEmpty(value))
				{
					SizeF szRf = gr.MeasureString(value, ci.owner.Font);
					int yKern = ((int)szRf.Height - r.Height) / 2;
					gr.DrawString(value, ci.owner.Font, txtBrush,
						new RectangleF(
						r.X,
						r.Y - yKern,
						r.Width, r.Height),
						ColumnItem.sFmt);
				}
			}

			/// <summary>
			/// ofsH is the vertical offset and ofsV the horizontal one; the horizontal offset is
			/// clamped at 0 so text wider than the cell starts at its left edge.
			/// </summary>
			protected static void _txtToGraphicsCenter(ColumnItem ci, Graphics gr, Rectangle r, string value, Brush br)
			{
				if (!string.IsNullOrEmpty(value))
				{
					SizeF szRf = gr.MeasureString(value, ci.owner.Font);

					// Infer what the widt/height actually are
					int szW = (int)szRf.Width + 1;
					int szH = (int)szRf.Height;
					int ofsH = (r.Height - szH) / 2;
					int ofsV = (r.Width - szW) / 2;

					if (ofsV < 0)
						ofsV = 0;

					RectangleF rfStart = new RectangleF(
						r.X + ofsV,
						r.Y + ofsH,
						r.Width,
						r.Height - ofsH * 2);

					gr.DrawString(value, ci.owner.Font, br, rfStart, ColumnItem.sFmt);
				}
			}
			#endregion Drawing Methods


		}

		#endregion Column Item

		#region Grid Control
		// Essentially handles drawing with the user control
		// does not handle changing of client size.
		private class Grid : Panel
		{
			#region Internally Scoped

			/// <summary>
			/// The current cell: its column editor, row object, indexes, rectangle in grid
			/// coordinates and a pending first key for text edits.
			/// </summary>
			internal class Cell
			{
				public ColumnItem ColumnEditor;
				public object RowData;
				public int ColIndex;
				public int RowIndex;
				public Rectangle DisplayRect = new Rectangle(0, 0, 0, 0);
				public char StartKey;
				public bool StartKeyValid;

				public bool IsSelRow(int row)
				{
					return this.RowIndex == row;
				}

				public bool IsSelCol(int col)
				{
					return this.ColIndex == col;
				}
			}

			/// <summary>
			/// A single shared instance, rewritten in place by _setNewCellPosition.
			/// </summary>
			private Cell cellAtXY = new Cell();
			#endregion Internally Scoped

			#region Properties

			/// <summary>
			/// When the array can add items, one extra row after the last item serves as a new-item
			/// slot; MaxDisplayedRow counts it.
			/// </summary>
			internal bool HasEmptyRow
			{
				get
				{
					return iArray.CanAddItem;
				}
			}

			internal int MaxDisplayedRow
			{
				get
				{
					return this.HasEmptyRow ? iArray.Count + 1 : iArray.Count;
				}
			}

			internal IDeviceArray Array { get { return iArray; } }

			internal eHeaderStyle HeaderStyle { get { return hStyle; } }

			/// <summary>
			/// Setting the columns resizes the grid, which also ends any edit.
			/// </summary>
			internal ColumnItem[] Columns { get { return columns; } set { columns = value; _doResize(); } }

			internal SectionGrid Owner { get { return owner; } }

			internal bool IsLocalUpdate { get { return isLocalUpdate; } }

			internal bool IsInEditMode
			{
				get
				{
					if (columns != null)
						for (int i = 0; i < columns.Length; i++)
							if (columns[i].IsInEditMode)
								return true;
					return false;
				}
			}

			#endregion Properties

			#region Management

			private const int WM_DESTROY = 0x0002;
			private const int WM_MOVE = 0x0003;
			private const int WM_MOVING = 0x0216;

			ColumnItem[] columns = null;
			/// <summary>
			/// Rows in the order they were selected; the first entry is the anchor for shift-click
			/// ranges.
			/// </summary>
			List<int> selRows = new List<int>();

			SectionGrid owner = null;
			IDeviceArray iArray;
			eHeaderStyle hStyle = eHeaderStyle.Numbered;
			/// <summary>
			/// True while a column writes a value or rows are swapped, so content-change notices do
			/// not resize or end the edit.
			/// </summary>
			bool isLocalUpdate = false;

			/// <summary>
			/// Layout fields shared with the owner, which sets them while building columns and
			/// reads them for header painting and hit tests.
			/// </summary>
			internal PropertyInfo keyField = null;
			internal int indexBarWidth = 20;
			internal int columnBarHeight = 14;
			internal int rowHeight = 14;
			internal eViewState viewState = eViewState.Selected;
			internal eDropMode dropMode = eDropMode.None;
			bool didMove = false;
			private Point Pos = new Point(0, 0);

			public Grid(SectionGrid parent)
			{
				owner = parent;

				// Performance
				this.DoubleBuffered = true;
				this.SetStyle(ControlStyles.Selectable, true);
				this.TabIndex = 0;
				this.TabStop = true;
				this.AllowDrop = true;
			}

			/// <summary>
			/// Header style: a pivot-table cross-reference gives Pivot, any other cross-reference
			/// stays Numbered, and without one a section implementing IRowNaming gives
			/// SectionNaming. A null array leaves the style as it was.
			/// </summary>
			public void SetObject(IDeviceArray pIArray)
			{
				iArray = pIArray;
				if (iArray != null)
				{
					hStyle = eHeaderStyle.Numbered;
					CrossReferenceAttribute cr = pIArray.GetAttribute(typeof(CrossReferenceAttribute))
						as CrossReferenceAttribute;
					if (cr != null)
					{
						if (cr.RelatedSection == SectionCode.Setup_Pivot_Table)
							hStyle = eHeaderStyle.Pivot;
					}
					else
					{
						if (pIArray.Section.GetType().GetInterface(typeof(IRowNaming).Name, true) != null)
							hStyle = eHeaderStyle.SectionNaming;
					}

					isLocalUpdate = false;
				}
			}

			public IDeviceArray GetObject()
			{
				return iArray;
			}
			#endregion Management

			#region Drag Drop
			/// <summary>
			/// Offers copy or move when _canDrop accepts the point, otherwise refuses.
			/// </summary>
			internal void HandleDragEvent(DragEventArgs drgevent, int x, int y)
			{
				if (_canDrop(drgevent, x, y))
				{
					drgevent.Effect = DragDropEffects.Copy | DragDropEffects.Move;
				}
				else
					drgevent.Effect = DragDropEffects.None;
			}

			/// <summary>
			/// A drop outside the current cell first makes the cell under the point current, so the
			/// keys land there; keys come from the dragged tree node and all its leaves.
			/// </summary>
			internal void HandleDropEvent(DragEventArgs drgevent, int x, int y)
			{
				if (_canDrop(drgevent, x, y))
				{
					Point pt = this.PointToClient(new Point(x, y));
					if (!cellAtXY.DisplayRect.Contains(pt))
					{
						selRows.Clear();
						Point tmp = _pointToCell(pt);
						_setNewCellPosition(tmp.Y, tmp.X);
					}
					List<IVariableAttribute> keys = _getDropNodes((TreeNode)drgevent.Data.GetData(typeof(TreeNode)));
					HandleDrop(keys);
				}
			}

			/// <summary>
			/// Applies keys by drop mode: AddMultiKey sets the key into an existing row, or adds a
			/// row and sets keyField; AddRow adds one row per key and sets it before Update; SetKey
			/// and MultiKey append to archive key lists or set the key into the current cell. A
			/// changed row count triggers a relayout, otherwise only a repaint.
			/// </summary>
			internal void HandleDrop(List<IVariableAttribute> keys)
			{
				int ctBeforeDrop = iArray.Count;
				foreach (IVariableAttribute iVk in keys)
				{
					switch (this.dropMode)
					{
						case eDropMode.AddMultiKey:
							if (cellAtXY.RowIndex >= 0 && cellAtXY.RowIndex < iArray.Count)
							{
								if (cellAtXY.ColumnEditor != null)
									cellAtXY.ColumnEditor.SetKey(cellAtXY.RowData, iVk);
							}
							else if ((cellAtXY.RowData = iArray.Add()) != null)
								keyField.SetValue(cellAtXY.RowData, iVk, null);
							break;

						case eDropMode.AddRow:
							this.iArray.App.BeginUpdate();
							object tmp = iArray.Add();
							this.iArray.App.CancelUpdates();
							if (tmp != null)
							{
								keyField.SetValue(tmp, iVk, null);
								this.iArray.Update();
							}
							break;

						case eDropMode.SetKey:
						case eDropMode.MultiKey:
							if (cellAtXY.ColumnEditor == null)
								break;
							if (cellAtXY.ColumnEditor.EType == ColumnItem.EditType.DropKeyList)
							{
								if (cellAtXY.RowData is IUserArchive)
								{
									IUserArchive iuaX = (IUserArchive)cellAtXY.RowData;
									TDeviceArray<IVariableAttribute> arr = iuaX.Array;
									arr.AddItem(iVk);
								}
							}
							else
								cellAtXY.ColumnEditor.SetKey(cellAtXY.RowData, iVk);
							break;
					}
				}

				if (iArray.Count != ctBeforeDrop)
				{
					owner.grid_OnRowCountChanged();
				}
				else
					this.Invalidate();
			}
			#endregion Drag Drop

			#region Row Selection
			/// <summary>
			/// A negative row clears the selection; otherwise the row is added and becomes current
			/// at column 0. Repeated calls can add the same row twice.
			/// </summary>
			internal void SelectRow(int row)
			{
				if (row < 0)
					selRows.Clear();
				else
				{
					selRows.Add(row);
					_setNewCellPosition(row, 0);
				}
				this.Invalidate();
			}

			/// <summary>
			/// Fills the inclusive range stepping toward last, keeping first at index 0 as the
			/// anchor. Example: first 5, last 2 gives 5, 4, 3, 2.
			/// </summary>
			internal void SelectRows(int first, int last)
			{
				selRows.Clear();
				while (first != last)
				{
					if (first > last)
						selRows.Add(first--);
					else
						selRows.Add(first++);
				}
				selRows.Add(last);

				this.Invalidate();
			}

			internal int FirstSelectedRow
			{
				get
				{
					return selRows.Count > 0 ? selRows[0] : -1;
				}
			}

			internal int LastSelectedRow
			{
				get
				{
					return selRows.Count > 0 ? selRows[selRows.Count - 1] : -1;
				}
			}

			#endregion

			#region Interface Methods

			internal void EndEdit()
			{
				this._endEdit();
			}

			internal void CancelEdit()
			{
				this._cancelEdit();
			}

			internal Point PointToCell(Point screenLocation)
			{
				return _pointToCell(screenLocation);
			}

			internal Rectangle SelectedCellRectangle
			{
				get
				{
					return cellAtXY.DisplayRect;
				}
			}

			/// <summary>
			/// Ignored during local updates so a column's own write does not resize the grid and
			/// end its edit.
			/// </summary>
			internal void OnContentChanged()
			{
				if (!isLocalUpdate)
				{
					_doResize();
				}
			}

			internal void SetInhibitUpdateMode(bool state)
			{
				this.isLocalUpdate = state;
			}
			#endregion Interface Methods

			#region Componentry

			/// <summary>
			/// Width is the column widths plus 4, or the current width when that sum is 0. Height
			/// counts the new-item row only when the array has items, and keeps the current height
			/// with no rows. Example: widths 80 and 60 with 5 items and a new-item row at 23 give
			/// 144x138. Any edit is ended afterwards.
			/// </summary>
			private void _doResize()
			{
				if (columns != null)
				{
					// Calculate new desired width
					int totalWidth = 0;
					for (int i = 0; i < columns.Length; i++)
						totalWidth += columns[i].Width;
					totalWidth = totalWidth > 0 ? totalWidth + 4 : this.Width;

					// Calculate new desired height ...
					int rowCount = 0;
					if (iArray.Count > 0)
					{
						rowCount = iArray.Count;
						if (this.HasEmptyRow)
							rowCount++;
					}
					int totalHeight = rowCount < 1 ? this.ClientRectangle.Height : rowCount * rowHeight;

					if (totalHeight != this.ClientRectangle.Height ||
						totalWidth != this.ClientRectangle.Width)
						this.Size = new Size(totalWidth, totalHeight);
				}
				_endEdit();
			}
			#endregion Componentry

			#region Overrides, Lifetime

			/// <summary>
			/// On window destruction the active editor is cancelled without a repaint, which closes
			/// its popup or hides its text box.
			/// </summary>
			protected override void DefWndProc(ref Message m)
			{
				if (m.Msg == WM_DESTROY)
				{
					if (this.cellAtXY.ColumnEditor != null)
						this.cellAtXY.ColumnEditor.CancelEdit(false);
				}
				base.DefWndProc(ref m);
			}

			protected override void OnDragOver(DragEventArgs drgevent)
			{
				base.OnDragOver(drgevent);
				this.HandleDragEvent(drgevent, drgevent.X, drgevent.Y);
			}

			protected override void OnDragEnter(DragEventArgs drgevent)
			{
				base.OnDragEnter(drgevent);
				this.HandleDragEvent(drgevent, drgevent.X, drgevent.Y);
			}

			protected override void OnDragDrop(DragEventArgs drgevent)
			{
				base.OnDragDrop(drgevent);
				this.HandleDropEvent(drgevent, drgevent.X, drgevent.Y);
			}

			/// <summary>
			/// Reports the scroll origin first so the owner's headers follow. Painting starts one
			/// row above the clip top, e.g. clip Y 50 at row height 23 starts at row 1, and runs to
			/// the last displayed row. A cell is highlighted when its row is in the selection or it
			/// is the current cell.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				this.owner.grid_OnGridPaint(this.Parent.DisplayRectangle.X, this.Parent.DisplayRectangle.Y);
				if (columns != null && columns.Length != 0)
				{
					int firstRow = e.ClipRectangle.Y / rowHeight;
					if (firstRow > 0)
						firstRow--;
					Rectangle r = new Rectangle(0, firstRow * rowHeight, 0, rowHeight);
					for (int i = firstRow; i < MaxDisplayedRow; i++)
					{
						bool selRow = cellAtXY.IsSelRow(i);
						bool selRows = this._isSelRow(i);
						object rowObj = iArray.GetMappedObject(i);
						r.X = 0;
						for (int ii = 0; ii < columns.Length; ii++)
						{
							bool selCol = selRows || (selRow && cellAtXY.IsSelCol(ii));
							r.Width = columns[ii].Width;
							columns[ii].DrawValue(e.Graphics, r, rowObj, selCol);
							r.X += r.Width;
						}
						r.Y += rowHeight;
					}
				}
			}

			/// <summary>
			/// On the first hover after a move over a DropKey cell, shows a tooltip for the key
			/// stored in it.
			/// </summary>
			protected override void OnMouseHover(EventArgs e)
			{
				base.OnMouseHover(e);

				if (didMove)
				{
					didMove = false;
					Point pt = this.PointToClient(Cursor.Position);
					Point cell = this._pointToCell(pt);
					if (cell.X >= 0)
						if (cell.Y >= 0)
						{
							if (this.columns[cell.X].EType == ColumnItem.EditType.DropKey)
							{
								IVariableAttribute iGet =
									this.columns[cell.X].GetRowValue(
										this.iArray.GetMappedObject(cell.Y)) as IVariableAttribute;
								UserOptions.ShowToolTip(
									iGet,
									this,
									pt.X - 10,
									pt.Y - 44);
							}
						}
				}

			}

			/// <summary>
			/// Compares screen positions, so a move is recorded only when the cursor really moved.
			/// </summary>
			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);
				if (Pos != Cursor.Position)
				{
					Pos = Cursor.Position;
					UserOptions.HideToolTip(this);
					didMove = true;
					this.ResetMouseEventArgs();
				}
			}

			protected override void OnEnter(EventArgs e)
			{
				base.OnEnter(e);
				this.Cursor = Cursors.Default;
			}

			/// <summary>
			/// A click outside the current cell makes the clicked cell current and clears the row
			/// selection. A left click begins edits for cells without a control, toggles drop
			/// controls only in the square at their right edge, and only repaints text cells, which
			/// start editing from a key press or double click. Other buttons open the key option
			/// menu, or the add menu on an empty DropKey cell.
			/// </summary>
			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (columns != null && columns.Length != 0)
				{
					if (!cellAtXY.DisplayRect.Contains(e.Location))
					{
						selRows.Clear();
						Point tmp = _pointToCell(e.Location);
						_setNewCellPosition(tmp.Y, tmp.X);
					}

					if (cellAtXY.ColumnEditor != null)
					{
						if (e.Button == MouseButtons.Left)
						{
							if (cellAtXY.ColumnEditor.IsTextEditor)
								this.Invalidate();
							else if (cellAtXY.ColumnEditor.CustomControl == null)
								this._beginEdit();
							// If mouse in arrow pad with drop control, toggle the editor
							else if (e.X >= cellAtXY.DisplayRect.Right - cellAtXY.DisplayRect.Height)
							{
								if (!cellAtXY.ColumnEditor.IsInEditMode)
									this._beginEdit();
								else
									this._endEdit();
							}
							else
								this.Invalidate();
						}
						else
						{
							// Return the popup menu ....
							if (cellAtXY.RowData != null)
							{
								object oData = cellAtXY.ColumnEditor.GetRowValue(cellAtXY.RowData);
								if (oData is IVariableAttribute)
									_postVariableAttributeOptionMenu(oData as IVariableAttribute);
							}
							else if (cellAtXY.ColumnEditor.EType == ColumnItem.EditType.DropKey)
								_postVariableAttributeAddOptionMenu();
						}
					}
				}
				base.OnMouseDown(e);
				this.Focus();
			}

			/// <summary>
			/// Double click opens the current cell's editor when it has a control, or ends an edit
			/// in progress.
			/// </summary>
			protected override void OnMouseDoubleClick(MouseEventArgs e)
			{
				base.OnMouseDoubleClick(e);
				if (cellAtXY.ColumnEditor != null)
				{
					if (!cellAtXY.ColumnEditor.IsInEditMode)
					{
						if (cellAtXY.ColumnEditor.CustomControl != null)
							this._beginEdit();
					}
					else
						this._endEdit();
				}
			}

			/// <summary>
			/// Typing in a text or value cell starts the edit seeded with the typed character.
			/// </summary>
			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				// Allow text input via keypress...
				if (cellAtXY.ColumnEditor != null)
				{
					if (cellAtXY.ColumnEditor.IsTextEditor)
					{
						cellAtXY.StartKey = e.KeyChar;
						cellAtXY.StartKeyValid = true;
						this._beginEdit();
						e.Handled = true;
					}
				}
			}

			/// <summary>
			/// Keyboard navigation while no edit is active. Ctrl+Up/Down move the row, arrows move
			/// the cell, Enter moves down and at the last row steps to the next column, Tab moves
			/// right and after the last column steps to the next row. Space opens non-text editors
			/// and Delete removes selected rows.
			/// </summary>
			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (iArray != null)
				{
					// Allow navigation except when we're in a text box ...
					if (cellAtXY.ColumnEditor == null || !cellAtXY.ColumnEditor.IsInEditMode)
					{
						int rowNow = this.cellAtXY.RowIndex;
						int colNow = this.cellAtXY.ColIndex;
						switch (keyData)
						{
							case Keys.Control | Keys.Up:
								this._moveSelected(-1);
								return true;

							case Keys.Control | Keys.Down:
								this._moveSelected(1);
								return true;

							case Keys.Escape:
								this._cancelEdit();
								return true;

							case Keys.Left:
								colNow--;
								break;
							case Keys.Right:
								colNow++;
								break;
							case Keys.Up:
								rowNow--;
								break;
							case Keys.Down:
								rowNow++;
								break;

							case Keys.Enter:
								rowNow++;
								if (rowNow >= this.MaxDisplayedRow)
									colNow++;
								break;

							case Keys.Tab:
								colNow++;
								if (colNow >= this.columns.Length)
									rowNow++;
								break;

							case Keys.Space:
								if (cellAtXY.ColumnEditor != null)
									if (!cellAtXY.ColumnEditor.IsTextEditor)
									{
										this._beginEdit();
										return true;
									}
								return true;

							case Keys.Delete:
								if (this._deleteSelected())
									this.Invalidate();
								return true;


							default:
								return false;
						}

						// Moves off an edge wrap to the opposite side. Example: Tab in the last
						// column of row 3 gives column 0 of row 4; Enter on the last row gives row
						// 0 of the next column.
						if (colNow < 0)
							colNow = this.columns.Length - 1;
						else if (colNow >= this.columns.Length)
							colNow = 0;
						if (rowNow < 0)
							rowNow = this.MaxDisplayedRow - 1;
						else if (rowNow >= this.MaxDisplayedRow)
							rowNow = 0;

						this._setNewCellPosition(rowNow, colNow);
						this.selRows.Clear();
						this.Invalidate();
						return true;
					}

					// During an edit only Escape is acted on, and the method still returns false
					// so the key is not marked handled here.
					if (this.cellAtXY.ColumnEditor != null)
					{
						if (keyData == Keys.Escape)
						{
							cellAtXY.ColumnEditor.CancelEdit(false);
							this.Invalidate();
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Leaving the grid discards the current edit.
			/// </summary>
			protected override void OnLeave(EventArgs e)
			{
				this._cancelEdit();
				base.OnLeave(e);
			}

			#endregion Overrides, Lifetime

			#region Right Click Menu ...
			/// <summary>
			/// Offers two actions on a key cell, labelled from language entries: one opens the
			/// fixed-value dialog, the other invalidates the stored key.
			/// </summary>
			void _postVariableAttributeOptionMenu(IVariableAttribute iVa)
			{
				ToolStripMenuItem all = new ToolStripMenuItem(Language.Name(514, iArray.App));
				ToolStripMenuItem one = new ToolStripMenuItem(Language.Name(515, iArray.App));
				all.Click += new EventHandler(this._setFixedValue);
				one.Click += new EventHandler(this._clearVa);

				ContextMenuStrip cm = new ContextMenuStrip();
				cm.Items.AddRange(new ToolStripItem[] { all, one });
				cm.Show(this.PointToScreen(cellAtXY.DisplayRect.Location));
			}

			void _clearVa(object sender, EventArgs e)
			{
				if (cellAtXY.ColumnEditor != null)
					if (cellAtXY.RowData != null)
					{
						object oData = cellAtXY.ColumnEditor.GetRowValue(cellAtXY.RowData);
						if (oData is IVariableAttribute)
						{
							((IVariableAttribute)oData).Invalidate();
							this.Invalidate();
						}
					}
			}

			/// <summary>
			/// Opens the fixed-value dialog over the cell; when a value is set the callback writes
			/// it through SetKey.
			/// </summary>
			void _setFixedValue(object sender, EventArgs e)
			{
				if (cellAtXY.ColumnEditor != null)
					if (cellAtXY.RowData != null)
					{
						object oData = cellAtXY.ColumnEditor.GetRowValue(cellAtXY.RowData);
						if (oData is IVariableAttribute)
						{
							DialogVaFixedEntry dan = new DialogVaFixedEntry(this, (IVariableAttribute)oData);
							dan.Location = this.PointToScreen(cellAtXY.DisplayRect.Location);
							dan.CallbackIfFixedValueSet = new DialogVaFixedEntry.OnSetFixedValue(this._onSetFixedValue);
							dan.ShowDialog();
						}
					}
			}

			/// <summary>
			/// On an empty key cell offers a single action that creates a new key and opens the
			/// fixed-value dialog for it.
			/// </summary>
			void _postVariableAttributeAddOptionMenu()
			{
				ToolStripMenuItem all = new ToolStripMenuItem(Language.Name(514, iArray.App));
				all.Click += new EventHandler(this._addFixedValue);

				ContextMenuStrip cm = new ContextMenuStrip();
				cm.Items.AddRange(new ToolStripItem[] { all });
				cm.Show(this.PointToScreen(cellAtXY.DisplayRect.Location));
			}

			private void _onSetFixedValue(IVariableAttribute va)
			{
				if (this.cellAtXY.ColumnEditor != null)
					if (this.cellAtXY.ColumnEditor.EType == ColumnItem.EditType.DropKey)
					{
						this.cellAtXY.ColumnEditor.SetKey(cellAtXY.RowData, va);
						this.Invalidate();
					}
			}

			private void _addFixedValue(object sender, EventArgs e)
			{
				if (this.cellAtXY.ColumnEditor != null)
					if (this.cellAtXY.ColumnEditor.EType == ColumnItem.EditType.DropKey)
					{
						IVariableAttribute iNewVa = iArray.App.CreateVariableAttribute(this.iArray.Section, 0, edbDataTypeCode.Invalid);
						DialogVaFixedEntry dan = new DialogVaFixedEntry(this, iNewVa);
						dan.Location = this.PointToScreen(cellAtXY.DisplayRect.Location);
						dan.CallbackIfFixedValueSet = new DialogVaFixedEntry.OnSetFixedValue(this._onAddFixedValue);
						dan.ShowDialog();
					}
			}

			/// <summary>
			/// A confirmed new key goes through HandleDrop, so it is placed exactly as a dropped
			/// key would be.
			/// </summary>
			private void _onAddFixedValue(IVariableAttribute va)
			{
				if (this.cellAtXY.ColumnEditor != null)
					if (this.cellAtXY.ColumnEditor.EType == ColumnItem.EditType.DropKey)
					{
						List<IVariableAttribute> ivk = new List<IVariableAttribute>();
						ivk.Add(va);
						HandleDrop(ivk);
					}
			}
			#endregion Right Click Menu ...

			#region Helpers
			/// <summary>
			/// Moves only the first selected row by one place, dropping the rest of the selection;
			/// nothing happens when either index is outside the items. Example: row 3 with Ctrl+Up
			/// swaps rows 3 and 2 and makes row 2 current. The local-update flag keeps the swap's
			/// change notices from resizing the grid.
			/// </summary>
			protected void _moveSelected(int dir)
			{
				if (this.iArray.CanMoveItems)
				{
					if (selRows.Count > 0)
					{
						this.isLocalUpdate = true;

						try
						{
							while (selRows.Count > 1)
								selRows.RemoveAt(1);

							int iMoveFrom = selRows[0];
							int iMoveTo = iMoveFrom + dir;

							if ((iMoveFrom >= 0) && (iMoveFrom < iArray.Count) &&
								(iMoveTo >= 0) && (iMoveTo < iArray.Count))
							{
								iArray.Swap(iMoveFrom, iMoveTo);
								_setNewCellPosition(iMoveTo, cellAtXY.ColIndex);
								selRows[0] = iMoveTo;
							}

						}
						finally
						{
							this.isLocalUpdate = false;
						}
					}
				}
			}

			/// <summary>
			/// Removes selected rows from the highest index down so earlier removals do not shift
			/// later ones; duplicates and the new-item row are skipped. Example: selection {4,1,4}
			/// removes 4 then 1. Returns true whenever the array allows removal, even if nothing
			/// was removed.
			/// </summary>
			protected bool _deleteSelected()
			{
				if (this.iArray.CanRemoveItem)
				{
					List<int> rows = new List<int>(this.selRows);
					rows.Sort();
					for (int i = rows.Count - 1; i >= 0; i--)
						if (rows[i] < this.iArray.Count && (i == rows.Count - 1 || rows[i] != rows[i + 1]))
							this.iArray.RemoveAt(rows[i]);

					this.cellAtXY.RowData = null;
					this.selRows.Clear();
					return true;
				}
				return false;
			}

			protected bool _isSelRow(int row)
			{
				for (int i = 0; i < selRows.Count; i++)
					if (selRows[i] == row)
						return true;
				return false;
			}

			/// <summary>
			/// Column is the first whose right edge plus 2 pixels reaches x, or -1 past the last
			/// column or for negative x. Row is y divided by row height, or -1 when negative or
			/// past the displayed rows. Example: row height 23 and y 50 give row 2.
			/// </summary>
			protected Point _pointToCell(Point controlLocation)
			{
				int absoluteX = controlLocation.X;
				int absoluteY = controlLocation.Y;

				int row = -1;
				int col = -1;

				// Find Column ...
				int cursorAt = 0;
				if (absoluteX >= 0)
				{
					if (columns != null && columns.Length != 0)
					{
						for (int i = 0; i < columns.Length; i++)
							if (absoluteX > cursorAt + columns[i].Width + 2)
								cursorAt += columns[i].Width;
							else
							{
								col = i;
								break;
							}
					}
				}

				// Find Row
				if (iArray != null)
					if (absoluteY >= 0)
					{
						row = (absoluteY / rowHeight);
						if (row >= this.MaxDisplayedRow)
							row = -1;
					}

				return new Point(col, row);
			}

			/// <summary>
			/// Commits any open edit in the old cell before moving. A valid position gets its
			/// editor, row object and rectangle in grid coordinates; an invalid one gets an empty
			/// rectangle. The owner is notified in both cases.
			/// </summary>
			protected void _setNewCellPosition(int row, int col)
			{
				if (cellAtXY.ColumnEditor != null)
					if (cellAtXY.ColumnEditor.IsInEditMode)
						cellAtXY.ColumnEditor.EndEdit();
				cellAtXY.ColumnEditor = null;
				cellAtXY.RowIndex = row;
				cellAtXY.ColIndex = col;

				if (col >= 0 && row >= 0)
				{
					cellAtXY.ColumnEditor = columns[col];
					cellAtXY.RowData = iArray.GetMappedObject(row);

					int x = 0;
					for (int i = 0; i < col; i++)
						x += columns[i].Width;
					int y = cellAtXY.RowIndex * rowHeight;

					cellAtXY.DisplayRect = new Rectangle(x, y,
						cellAtXY.ColumnEditor.Width, rowHeight);
				}
				else
					cellAtXY.DisplayRect = new Rectangle(0, 0, 0, 0);

				owner.grid_OnSelectedCellChanged(cellAtXY.RowIndex, cellAtXY.ColIndex);
			}

			/// <summary>
			/// Accepts only dragged tree nodes tagged with a device object, and never when dropMode
			/// is None. Points outside any column count as non-key columns. Add modes need a key
			/// column or the new-item slot, SetKey any row, MultiKey a key column.
			/// </summary>
			protected bool _canDrop(DragEventArgs e, int x, int y)
			{
				if (iArray != null)
					if (dropMode != eDropMode.None)
					{
						// First validate ...
						try
						{
							TreeNode tn = e.Data.GetData(typeof(TreeNode)) as TreeNode;
							if (tn == null || !(tn.Tag is IDeviceObject))
								return false;
						}
						catch (Exception ex)
						{
							Program.PostException(ex, true);
							return false;
						}

						Point pt = _pointToCell(this.PointToClient(new Point(x, y)));
						ColumnItem.EditType et = pt.X >= 0
							? columns[pt.X].EType
							: ColumnItem.EditType.CheckBox;

						switch (this.dropMode)
						{
							// The target column needs to identify itself as a drop key
							case eDropMode.AddMultiKey:
								return et == ColumnItem.EditType.DropKey || this.HasEmptyRow;

							case eDropMode.AddRow:
								return this.HasEmptyRow;

							case eDropMode.SetKey:
								return pt.Y >= 0;

							// The target column needs to identify itself as a drop key
							case eDropMode.MultiKey:
								return et == ColumnItem.EditType.DropKey;
						}
					}
				return false;
			}

			/// <summary>
			/// A leaf node yields one new key built from its device object; an inner node yields
			/// the keys of its children, depth first in order.
			/// </summary>
			protected List<IVariableAttribute> _getDropNodes(TreeNode parent)
			{
				List<IVariableAttribute> keys = new List<IVariableAttribute>();

				if (parent.Nodes.Count == 0)
				{
					// Check tag is a VarAttr and return it ...
					if (parent.Tag is IDeviceObject)
					{
						uint ofs = ((IDeviceObject)parent.Tag).ByteOffset;
						keys.Add(iArray.App.CreateVariableAttribute(iArray.Section, parent.Tag as IDeviceObject));
					}
				}
				else
				{
					foreach (TreeNode ti in parent.Nodes)
					{
						List<IVariableAttribute> res = _getDropNodes(ti);
						if (res.Count > 0)
							keys.AddRange(res);
					}
				}
				return keys;
			}

			/// <summary>
			/// Clears the row selection. When the current cell is the new-item slot and the array
			/// is not in a drop mode, a new item is added and the layout grows before editing
			/// starts. The keypad is pointed at the editor, and the seed key is used once only.
			/// </summary>
			protected void _beginEdit()
			{
				this.selRows.Clear();
				if (cellAtXY.ColumnEditor != null)
				{
					if (cellAtXY.RowData == null)
						if (cellAtXY.RowIndex >= 0 && this.dropMode == eDropMode.None)
						{
							this.cellAtXY.RowData = iArray.Add();
							if (cellAtXY.RowData != null)
							{
								_doResize();
								this.owner.grid_OnRowCountChanged();
							}
						}

					if (cellAtXY.RowData != null)
					{
						cellAtXY.ColumnEditor.BeginEdit(
						cellAtXY.RowData,
						cellAtXY.DisplayRect,
						cellAtXY.StartKey,
						cellAtXY.StartKeyValid);

						if (this.owner.extendedKeys != null)
							this.owner.extendedKeys.SetFocusControl(cellAtXY.ColumnEditor.FocusControl);
					}
				}
				this.cellAtXY.StartKeyValid = false;
				this.Invalidate();
			}

			/// <summary>
			/// Commits the current cell's editor, detaches the keypad and repaints.
			/// </summary>
			protected void _endEdit()
			{
				if (cellAtXY.ColumnEditor != null)
					cellAtXY.ColumnEditor.EndEdit();
				if (this.owner.extendedKeys != null)
					this.owner.extendedKeys.SetFocusControl(null);
				this.Invalidate();
			}

			/// <summary>
			/// With no current editor, Escape clears the row selection; when nothing is selected it
			/// returns without a repaint.
			/// </summary>
			protected void _cancelEdit()
			{
				if (this.owner.extendedKeys != null)
					this.owner.extendedKeys.SetFocusControl(null);

				if (cellAtXY.ColumnEditor != null)
					cellAtXY.ColumnEditor.CancelEdit(false);
				else
				{
					if (selRows.Count > 0)
						selRows.Clear();
					else
						return;
				}

				this.Invalidate();
			}
			#endregion Helpers
		}

		#endregion Grid Control

		#region Editing

		/// <summary>
		/// One header hit test: the action, column and row (-1 for none) and the position, which
		/// for splits holds the left edge of the column being resized.
		/// </summary>
		private class stateAction
		{
			public eMouseAction Action = eMouseAction.None;
			public int Col = -1;
			public int Row = -1;
			public int X;
			public int Y;
		}

		#endregion

		#region Types

		public delegate void OnSelectedCellChanged(object sender, int row, int col);

		/// <summary>
		/// How drops apply: none, one new row per key, set a key into a cell, set keys into key
		/// columns, or add rows by key with multiple key columns.
		/// </summary>
		internal enum eDropMode
		{
			None = 0,
			AddRow = 1,
			SetKey = 2,
			MultiKey = 3,
			AddMultiKey = 4,
		}

		/// <summary>
		/// Source of index-bar text: array row names, pivot names, or the section's row names.
		/// </summary>
		private enum eHeaderStyle
		{
			Numbered = 0,
			Pivot = 1,
			SectionNaming = 2,
		}

		/// <summary>
		/// What a header-area point does: the corner view button, a column splitter, a header press
		/// or a row select in the index bar.
		/// </summary>
		private enum eMouseAction
		{
			None = 0,
			ViewButton = 1,
			ColSplit = 2,
			ColPress = 3,
			RowSelect = 4,
		}

		/// <summary>
		/// All shows every column; Selected shows only columns marked visible.
		/// </summary>
		internal enum eViewState
		{
			All = 0,
			Selected = 1,
		}

		#endregion Types

	}
}
