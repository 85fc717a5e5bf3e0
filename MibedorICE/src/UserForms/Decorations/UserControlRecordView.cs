/*
 * Shows archive records in a details ListView, one row per record: a timestamp column, an optional
 * index column, then one column per field given to Initialize. A caller builds the columns with
 * Initialize, clears rows with InitializeForRead, then passes an ArchiveReader to
 * OnReceivedRecordsComplete one or more times. Each partial batch is appended as it arrives. Once
 * the reader reports complete, the timestamp span is measured and the whole list is rebuilt by
 * refreshListView, filtered by the date range from _getTimestamps. Column clicks swap the sorter
 * and header carat image, and selected rows can be copied as tab-separated text or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop.View3DX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Classes;

namespace Mibedor.ICE.UserForms.Decorations
{
	internal class UserControlRecordView : UserControl
	{
		/// <summary>
		/// Span of timestamps in the last complete reader. The minimum starts at 0xFFFFFFFF so the
		/// first record always lowers it.
		/// </summary>
		private uint minTsItems;
		private uint maxTsItems = 0;
		/// <summary>
		/// Inclusive filter bounds read by IsTimestampValid and written only by _getTimestamps.
		/// </summary>
		private uint minimumTs = 0;
		private uint maximumTs = 0;
		private ArchiveReader items = null;
		private bool is3D = false;
		private Vector3 position = new Vector3(0f, 0f, 15000f);
		private Vector3 angle;
		private float nearPlane = 0.1f;
        private float farPlane = 100000f;
		private IUserArchive myValue = null;
		private Button buttonSelectAll;
		private Button buttonDeselectAll;
		private Button buttonCopyToClipBoard;
		private ImageList imageList1;
		private IContainer components = null;
		private DateTimePicker dateTimePickerFrom;
		private Label label1;
		private DateTimePicker dateTimePickerTo;
		/// <summary>
		/// Set by Initialize; while true, the Is3D setter forces is3D back to false.
		/// </summary>
		private bool isAlarmReader = false;
		private Label label2;
		private CheckBox checkBoxFixed;
		/// <summary>
		/// Set by AbortTask, cleared by InitializeForRead, and acted on at the next
		/// OnReceivedRecordsComplete call.
		/// </summary>
		private bool abortTask = false;
		private ListView listView1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private Button buttonFitColumns;
		/// <summary>
		/// Shifts the field columns one place right, so formatViewItem uses offset 2 instead of 1.
		/// </summary>
		private bool hasIndexColumn = false;
		private Panel panel1;
		private Splitter splitter1;
		/// <summary>
		/// Orders rows by one column, numerically when row 0's sub-item Tag in that column is a
		/// non-null, non-string value, and by ordinal text comparison otherwise.
		/// </summary>
		private class ListViewItemComparer : System.Collections.IComparer
		{
			private int col;
			private bool canCompare = false;
			private bool inv = false;

			public ListViewItemComparer(int column, bool invert, ListView lv)
			{
				this.col = column;
				this.inv = invert;
				// Only the first row is probed; with no rows the comparer falls back to text.
				object obj = lv.Items.Count > 0 ? lv.Items[0].SubItems[this.col].Tag : null;
				this.canCompare = (obj != null && !(obj is string)) ? true : false;
			}

			public int Compare(object x, object y)
			{
				int cNR = 0;
				ListViewItem.ListViewSubItem o1 = ((ListViewItem)x).SubItems[this.col];
				ListViewItem.ListViewSubItem o2 = ((ListViewItem)y).SubItems[this.col];
				double n1 = 0;
				double n2 = 0;
				if (canCompare)
				{
					try
					{
						n1 = System.Convert.ToDouble(o1.Tag);
						n2 = System.Convert.ToDouble(o2.Tag);
					}
					catch
					{
						// A Tag that cannot convert switches this comparer instance to text
						// comparison for all later calls as well.
						canCompare = false;
					}
				}
				// Example: tags 5 and 12 give -1; with inv set the result is 1, so 12 sorts first.
				if (!canCompare)
					cNR = System.String.Compare(o1.Text, o2.Text);
				else if (n1 != n2)
					cNR = n1 > n2 ? 1 : -1;

				return (inv) ? cNR * -1 : cNR;
			}
		}

		public bool Is3D
		{
			get
			{
                return is3D;
			}
			set
			{
				// For an alarm reader the flag is reset without touching the buttons or panel
				// height.
				if (!isAlarmReader)
				{
					if (value != this.is3D)
					{
						is3D = value;
						this.buttonsToContext();
						this._modifyAppearance();
					}
				}
				else
				{
					this.is3D = false;
				}
			}
		}
		public UserControlRecordView()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Column Tags hold the IVariableAttribute so formatViewItem can look up the data type and
		/// the clipboard copy can write ObjectPath. This must run before records arrive, because
		/// formatViewItem indexes Columns by field position.
		/// </summary>
		public void Initialize(TDeviceArray<IVariableAttribute> fields, bool includeIndex, bool alms)
		{
			this.InitializeColumns(includeIndex);
			this.isAlarmReader = alms;
			for (int i = 0; i < fields.Count; i++)
			{
				ColumnHeader clm = new ColumnHeader();
				clm.Text = fields[i].ObjectName;
				clm.Name = string.Format("Column{0}", i);
				clm.Tag = fields[i];
				this.listView1.Columns.Add(clm);
			}
			this.SetColumnAlign();
		}
		public void AbortTask()
		{
			this.abortTask = true;
		}
		public void InitializeForRead()
		{
			this.abortTask = false;
			this.listView1.Items.Clear();
		}
		private void InitializeColumns(bool includeIndex)
		{
			this.listView1.Columns.Clear();
			this.listView1.Columns.Add("Timestamp");
			if (includeIndex)
				this.listView1.Columns.Add("Index");
			this.hasIndexColumn = includeIndex;
		}
		/// <summary>
		/// Builds a header from a reflected member, or returns null for a null member or one marked
		/// Browsable(false). The caption is the DisplayName attribute if present, else
		/// Serialization.ToCaption of the member name.
		/// </summary>
		private static ColumnHeader GetColumn(System.Reflection.MemberInfo member)
		{
			if (member != null)
			{
				bool browseable = true;
				System.ComponentModel.BrowsableAttribute[] attributes = member.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false) as System.ComponentModel.BrowsableAttribute[];
				if (attributes != null && attributes.Length > 0)
					browseable = attributes[0].Browsable;
				if (browseable)
				{
					System.ComponentModel.DisplayNameAttribute[] names = member.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false) as System.ComponentModel.DisplayNameAttribute[];
					ColumnHeader clm = new ColumnHeader();
					if (names != null && names.Length > 0)
						clm.Text = names[0].DisplayName;
					else
						clm.Text = Serialization.ToCaption(member.Name);
					clm.Name = member.Name;
					clm.Tag = member;
					return clm;
				}
			}
			return null;
		}
		/// <summary>
		/// Centres every column but the last, which is left-aligned, and sizes each one to its
		/// header text. Clearing the sorter lets refreshListView install its default timestamp
		/// sort.
		/// </summary>
		private void SetColumnAlign()
		{
			for (int i = 0; i < this.listView1.Columns.Count; i++)
			{
				if (i < this.listView1.Columns.Count - 1)
				{
					this.listView1.Columns[i].TextAlign = HorizontalAlignment.Center;
					this.listView1.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				}
				else
				{
					this.listView1.Columns[i].TextAlign = HorizontalAlignment.Left;
					this.listView1.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				}
			}
			this.listView1.Sorting = SortOrder.None;
			this.listView1.ListViewItemSorter = null;
		}
		/// <summary>
		/// Abort is requested before IsComplete is tested, so the reader's state after Abort
		/// decides which branch runs.
		/// </summary>
		public void OnReceivedRecordsComplete(ArchiveReader pItems)
		{
			if (this.abortTask)
				pItems.Abort();

			if (pItems.IsComplete)
			{
				// Example: timestamps 300, 100, 200 give min 100 and max 300.
				minTsItems = 0xFFFFFFFF;
				maxTsItems = 0;
				items = pItems;
				if (items != null)
				{
					minTsItems = 0xFFFFFFFF;
					maxTsItems = 0;
					for (int location = 0; location < items.Length; location++)
					{
						uint ts = items[location].Timestamp;
						if (minTsItems > ts)
							minTsItems = ts;
						if (maxTsItems < ts)
							maxTsItems = ts;
					}
				}
				this.refreshListView();
			}
			else
			{
				// An incomplete reader's unread records are appended unfiltered, wrapped in
				// Begin/EndUpdate so the list redraws once per batch.
				this.listView1.BeginUpdate();
				while (pItems.HasUnreadRecords)
				{
					IArchiveRecord ai = pItems.Next();
					this.listView1.Items.Add(this.formatViewItem(ai));
				}
				this.listView1.EndUpdate();
			}

		}
		public void PrepareShow()
		{
			this._modifyAppearance();
		}
		private void buttonsToContext()
		{
			if (this.is3D)
			{
				this.buttonCopyToClipBoard.Visible = false;
				this.buttonDeselectAll.Visible = false;
				this.buttonFitColumns.Visible = false;
				this.buttonSelectAll.Visible = false;
				// 28 pixels shows only the date-picker row at y=3; 56 also fits the button row at
				// y=29.
				panel1.Height = 0x1C;
			}
			else
			{
				this.buttonCopyToClipBoard.Visible = true;
				this.buttonDeselectAll.Visible = true;
				this.buttonFitColumns.Visible = true;
				this.buttonSelectAll.Visible = true;
				panel1.Height = 0x38;
			}
		}
		/// <summary>
		/// Rebuilds the rows from the stored reader. ResetIndex rewinds it so Next starts from the
		/// first record again. Copy stays disabled until a row is selected.
		/// </summary>
		private void refreshListView()
		{
            this.listView1.BeginUpdate();
            this.listView1.Items.Clear();
            this.buttonCopyToClipBoard.Enabled = false;
			if (items != null && items.Length > 0)
			{
				this._getTimestamps();
				Cursor cu = this.Cursor;
				this.Cursor = Cursors.WaitCursor;
				items.ResetIndex();
				while (items.HasUnreadRecords)
				{
					IArchiveRecord ai = items.Next();
					if (this.IsTimestampValid(ai.Timestamp))
						this.listView1.Items.Add(this.formatViewItem(ai));
				}
				// With no sorter, the default is column 0 inverted, i.e. newest timestamp first.
				// Image 1 is the CaratUp icon.
				if (this.listView1.ListViewItemSorter == null)
				{
					this.listView1.Columns[0].ImageIndex = 1;
					this.listView1.ListViewItemSorter = new ListViewItemComparer(0, true, listView1);
				}
				this.listView1.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
				this.Cursor = cu;
			}
            this.listView1.EndUpdate();
		}
		private bool IsTimestampValid(uint ts)
		{
			// Both ends are inclusive: with bounds 100..300, timestamps 100 and 300 pass and 301
			// fails.
			return System.Convert.ToBoolean(((ts >= this.minimumTs) && (ts <= this.maximumTs)) ? 1 : 0);
		}
		/// <summary>
		/// With Fixed unchecked, the bounds follow the records' span and the pickers are moved to
		/// show it. With Fixed checked, the picked dates are widened to whole days, from 00:00:00
		/// on the first to 23:59:59 on the last.
		/// </summary>
		private void _getTimestamps()
		{
			if (!this.checkBoxFixed.Checked)
			{
				this.minimumTs = this.minTsItems;
				this.maximumTs = this.maxTsItems;
				this.dateTimePickerFrom.Value = DTTimestamp.ConvertToDateTime(this.minimumTs);
				this.dateTimePickerTo.Value = DTTimestamp.ConvertToDateTime(this.maximumTs);
			}
			else
			{
				DateTime fm = dateTimePickerFrom.Value;
				fm = new DateTime(fm.Year, fm.Month, fm.Day, 0, 0, 0);
				this.minimumTs = DTTimestamp.ConvertToTimestamp(fm);
				DateTime to = dateTimePickerTo.Value;
				to = new DateTime(to.Year, to.Month, to.Day, 0x17, 0x3b, 0x3b);
				this.maximumTs = DTTimestamp.ConvertToTimestamp(to);
			}
		}
		/// <summary>
		/// The row text is the formatted timestamp, while Tags keep raw numbers so the comparer
		/// sorts numerically. With an index column, field 0 lands in column 2. A field whose column
		/// Tag is not an IVariableAttribute gets no sub-item, so later values shift left.
		/// </summary>
		private ListViewItem formatViewItem(IArchiveRecord vi)
		{

			ListViewItem lvi = new ListViewItem(DTTimestamp.Format(vi.Timestamp));
            lvi.SubItems[0].Tag = vi.Timestamp;
            lvi.Tag = vi.Timestamp;
			if (this.hasIndexColumn)
			{
				lvi.SubItems.Add(vi.Ordinal.ToString());
                lvi.SubItems[lvi.SubItems.Count-1].Tag = vi.Ordinal;
			}
			int offset = hasIndexColumn ? 2 : 1;
			for (int i = 0; i < vi.Items.Length; i++)
			{
				
				if (listView1.Columns[i + offset].Tag is IVariableAttribute)
				{
					IVariableAttribute reference = (listView1.Columns[i + offset].Tag as IVariableAttribute);
					lvi.SubItems.Add(_formatObject(vi.Items[i], reference.Section.App.GetDataType(reference.Attribute)));
				}
			}
			return lvi;
		}
		/// <summary>
		/// The Tag keeps the raw value for sorting. Enum values show their name whatever dt says,
		/// and null shows "Empty Field". Casts such as (float) unbox, so the boxed value must be
		/// exactly that type, or an InvalidCastException is thrown.
		/// </summary>
		private ListViewItem.ListViewSubItem _formatObject(object @field, edbDataTypeCode dt)
		{
			ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
			lvsi.Tag = @field;
			if (@field != null)
			{
				Type typ = @field.GetType();
				if (@field is Enum)
				{
					lvsi.Text = Enum.GetName(typ, @field);
				}
				else
				{
					switch (dt)
					{
					case edbDataTypeCode.String:
					case edbDataTypeCode.Int64:
					case edbDataTypeCode.Int32:
					case edbDataTypeCode.UInt32:
					case edbDataTypeCode.Int16:
					case edbDataTypeCode.UInt16:
					case edbDataTypeCode.SByte:
					case edbDataTypeCode.Byte:
						lvsi.Text = @field.ToString();
						break;
					case edbDataTypeCode.AnalysisTicks:
						// Example: 30f becomes 30 / 15 = "2.00".
						lvsi.Text = string.Format("{0:F2}", ((float)@field)/15.0F);
						break;
					case edbDataTypeCode.BoardTempC:
					case edbDataTypeCode.BoardTempF:
                        lvsi.Text = DTSingle.Format((Single)@field);
						break;
					case edbDataTypeCode.Bit0:
					case edbDataTypeCode.Bit1:
					case edbDataTypeCode.Bit2:
					case edbDataTypeCode.Bit3:
					case edbDataTypeCode.Bit4:
					case edbDataTypeCode.Bit5:
					case edbDataTypeCode.Bit6:
					case edbDataTypeCode.Bit7:
						// Any non-zero value reads as On.
						lvsi.Text = ((float)@field == 0.0f) ? "Off" : ("On");
						break;
					case edbDataTypeCode.Accum:
					case edbDataTypeCode.Average:
					case edbDataTypeCode.Double:
					case edbDataTypeCode.Float:
					case edbDataTypeCode.FixedFloat:
                        lvsi.Text = DTSingle.Format((Single)@field);
						break;
					case edbDataTypeCode.Timer10HzTicks:
						lvsi.Text = Formatting.DeviceTicks10HzToString((Single)@field);
						break;
					case edbDataTypeCode.Date:
						lvsi.Text = Formatting.DeviceDateToString((int)@field);
						break;
					case edbDataTypeCode.DateUS:
						lvsi.Text = Formatting.DeviceDateUSToString((int)@field);
						break;
					case edbDataTypeCode.Time:
						lvsi.Text = Formatting.DeviceTimeToString((int)@field);
						break;
					case edbDataTypeCode.UInt64:
                        lvsi.Text = DTSingle.Format((Single)@field);
						break;
					case edbDataTypeCode.Timestamp:
						// The fraction is truncated: 1234.9f becomes timestamp 1234.
						uint ts = (uint)((float)@field);
						lvsi.Text = DTTimestamp.Format(ts);
						break;
					default:
						// Codes not listed above fall here.
						lvsi.Text = "Unknown Data Type";
						break;
					}
				}
			}
			else
			{
				lvsi.Text = "Empty Field";
			}
			return lvsi;
		}
		/// <summary>
		/// A header's ImageIndex holds its sort state: 0 (CaratDn) is ascending and 1 (CaratUp) is
		/// descending. A click on a sorted column flips it. A click on an unsorted column clears
		/// the other carats and sorts ascending. Assigning a new sorter re-sorts the list; with no
		/// rows nothing changes.
		/// </summary>
		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (this.listView1.Items.Count > 0)
			{
				switch (this.listView1.Columns[e.Column].ImageIndex)
				{
					case 0:
						listView1.Columns[e.Column].ImageIndex = 1;
						this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, true, listView1);
						break;

					case 1:
						listView1.Columns[e.Column].ImageIndex = 0;
						this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, false, listView1);
						break;

					default:
						for (int i = 0; i < this.listView1.Columns.Count; i++)
						{
							if (i == e.Column)
								this.listView1.Columns[i].ImageIndex = 0;
							else
								this.listView1.Columns[i].ImageIndex = -1;
						}
						this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, false, listView1);
						break;
				}
			}
		}
		/// <summary>
		/// Rebuilds with the new range; if Fixed is unchecked, _getTimestamps resets both pickers
		/// to the record span.
		/// </summary>
		private void OnCloseUpFrom(object sender, EventArgs e)
		{
			this.refreshListView();
		}
		private void OnCloseUpTo(object sender, EventArgs e)
		{
			this.refreshListView();
		}
		/// <summary>
		/// The Copy/Delete menu is attached only while at least one row is selected.
		/// </summary>
		private void OnItemSelectionChange(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (this.listView1.SelectedItems.Count > 0)
			{
				buttonCopyToClipBoard.Enabled = true;
				listView1.ContextMenuStrip = contextMenuStrip1;
			}
			else
			{
				buttonCopyToClipBoard.Enabled = false;
				listView1.ContextMenuStrip = null;
			}
		}
		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			this.DoAllSelection(true);
		}
		private void buttonDeselectAll_Click(object sender, EventArgs e)
		{
			this.DoAllSelection(false);
		}
		private void DoAllSelection(bool state)
		{
			listView1.BeginUpdate();
			foreach (ListViewItem lvi in this.listView1.Items)
				lvi.Selected = state;
			listView1.EndUpdate();
			listView1.Focus();
		}
		/// <summary>
		/// Writes one header line, using ObjectPath for field columns and header text otherwise,
		/// then one line per selected row. Cells are tab-separated and no newline follows the last
		/// row. Example: two rows of A,B give "Timestamp\tA\tB\n" plus "t1\ta1\tb1\nt2\ta2\tb2".
		/// </summary>
		private void buttonCopyToClipBoard_Click(object sender, EventArgs e)
		{
			if (this.listView1.SelectedItems.Count > 0)
			{
				Clipboard.Clear();
				StringBuilder sb = new StringBuilder();
				int lastSel = this.listView1.SelectedItems.Count - 1;
				int selCtr = 0;
				for (int i = 0; i < listView1.Columns.Count; i++)
				{
					if (listView1.Columns[i].Tag is IVariableAttribute)
						sb.Append((listView1.Columns[i].Tag as IVariableAttribute).ObjectPath);
					else
						sb.Append(listView1.Columns[i].Text);
					if (i == listView1.Columns.Count - 1)
						sb.Append("\n");
					else
						sb.Append("\t");
				}
				foreach (ListViewItem lvi in listView1.SelectedItems)
				{
					int lastI = lvi.SubItems.Count - 1;
					int ctrI = 0;
					foreach (ListViewItem.ListViewSubItem sub in lvi.SubItems)
					{
						sb.Append(sub.Text);
						if (ctrI == lastI)
						{
							if (selCtr < lastSel)
								sb.Append("\n");
						}
						else
							sb.Append("\t");
						ctrI++;
					}
					selCtr++;
				}
                Clipboard.SetData(DataFormats.Text, sb.ToString());
			}
		}
		/// <summary>
		/// Reuses the button handler, which does not read its arguments.
		/// </summary>
		private void OnItemCopy(object sender, EventArgs e)
		{
			this.buttonCopyToClipBoard_Click(null, null);
		}
		/// <summary>
		/// Always removes the first selected row, because each removal shrinks SelectedItems and
		/// shifts the indices.
		/// </summary>
		private void OnItemDelete(object sender, EventArgs e)
		{
			while (listView1.SelectedItems.Count > 0)
			{
				listView1.Items.RemoveAt(listView1.SelectedItems[0].Index);
			}
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			this._modifyAppearance();
		}
		private void listView1_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
		{
			if (this.isAlarmReader)
			{

			}
			else
			{
			}
		}
		private void buttonFitColumns_Click(object sender, System.EventArgs e)
		{
			this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		}
		private void _modifyAppearance()
		{
		}
		public Mibedor.ICE.Types.Interfaces.IUserArchive Value
		{
			get
			{
				return myValue;
			}
			set
			{
				myValue = value;
			}
		}
		#region IRenderable Members

		public Vector3 Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}
		public Vector3 Angle
		{
			get
			{
				return this.angle;
			}
			set
			{
				this.angle = value;
			}
		}
		public float NearPlane
		{
			get
			{
				return this.nearPlane;
			}
			set
			{
				this.nearPlane = value;
			}
		}
		public float FarPlane
		{
			get
			{
				return this.farPlane;
			}
			set
			{
				this.farPlane = value;
			}
		}
		public bool Is3DActive
		{
			get
			{
				return false;
			}
		}
		public void ZoomTo(int x, int y, int width, int height)
		{
		}
		public void Reset()
		{
		}

		public void Render(Device dev, Sprite sprite)
		{
		}

		public void ViewMouseDown(MouseEventArgs e)
		{
		}

		public void ViewMouseMove(MouseEventArgs e)
		{
		}

		public void ViewMouseLeave(EventArgs e)
		{
		}

		public void ViewMouseHover(Point point)
		{
		}

		public bool HasFlyIn(E3DXFlyIn flyinType)
		{
			return false;
		}

		public void ShowFlyInMenu(E3DXFlyIn flyinType)
		{
		}

		public void HideFlyIns()
		{
		}

		#endregion

		
		/// <summary>
		/// The components container owns imageList1 and contextMenuStrip1, so disposing it releases
		/// both.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel1 is docked to the top and holds the pickers and buttons; listView1 fills the
		/// remaining space. The image list supplies the carat icons used as sort markers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlRecordView));
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.buttonDeselectAll = new System.Windows.Forms.Button();
			this.buttonCopyToClipBoard = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxFixed = new System.Windows.Forms.CheckBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonFitColumns = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.contextMenuStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Location = new System.Drawing.Point(5, 29);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(97, 23);
			this.buttonSelectAll.TabIndex = 0;
			this.buttonSelectAll.Text = "Select All";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonDeselectAll
			// 
			this.buttonDeselectAll.Location = new System.Drawing.Point(108, 29);
			this.buttonDeselectAll.Name = "buttonDeselectAll";
			this.buttonDeselectAll.Size = new System.Drawing.Size(97, 23);
			this.buttonDeselectAll.TabIndex = 1;
			this.buttonDeselectAll.Text = "De-select All";
			this.buttonDeselectAll.UseVisualStyleBackColor = true;
			this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
			// 
			// buttonCopyToClipBoard
			// 
			this.buttonCopyToClipBoard.Location = new System.Drawing.Point(211, 29);
			this.buttonCopyToClipBoard.Name = "buttonCopyToClipBoard";
			this.buttonCopyToClipBoard.Size = new System.Drawing.Size(328, 23);
			this.buttonCopyToClipBoard.TabIndex = 2;
			this.buttonCopyToClipBoard.Text = "Copy To Clipboard";
			this.buttonCopyToClipBoard.UseVisualStyleBackColor = true;
			this.buttonCopyToClipBoard.Click += new System.EventHandler(this.buttonCopyToClipBoard_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "CaratDn.ico");
			this.imageList1.Images.SetKeyName(1, "CaratUp.ico");
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Location = new System.Drawing.Point(107, 3);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerFrom.TabIndex = 4;
			this.dateTimePickerFrom.CloseUp += new System.EventHandler(this.OnCloseUpFrom);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(97, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Date Range:: From";
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Location = new System.Drawing.Point(339, 3);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerTo.TabIndex = 6;
			this.dateTimePickerTo.CloseUp += new System.EventHandler(this.OnCloseUpTo);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(313, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "To";
			// 
			// checkBoxFixed
			// 
			this.checkBoxFixed.AutoSize = true;
			this.checkBoxFixed.Location = new System.Drawing.Point(547, 5);
			this.checkBoxFixed.Name = "checkBoxFixed";
			this.checkBoxFixed.Size = new System.Drawing.Size(51, 17);
			this.checkBoxFixed.TabIndex = 8;
			this.checkBoxFixed.Text = "Fixed";
			this.checkBoxFixed.UseVisualStyleBackColor = true;
			// 
			// listView1
			// 
			this.listView1.AccessibleDescription = "";
			this.listView1.AccessibleName = "";
			this.listView1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 58);
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.Size = new System.Drawing.Size(626, 410);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 9;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnItemSelectionChange);
			this.listView1.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.listView1_ItemMouseHover);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(108, 48);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.copyToolStripMenuItem.Text = "Copy";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.OnItemCopy);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.OnItemDelete);
			// 
			// buttonFitColumns
			// 
			this.buttonFitColumns.Location = new System.Drawing.Point(543, 28);
			this.buttonFitColumns.Name = "buttonFitColumns";
			this.buttonFitColumns.Size = new System.Drawing.Size(72, 23);
			this.buttonFitColumns.TabIndex = 10;
			this.buttonFitColumns.Text = "Auto Fit";
			this.buttonFitColumns.UseVisualStyleBackColor = true;
			this.buttonFitColumns.Click += new System.EventHandler(this.buttonFitColumns_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonCopyToClipBoard);
			this.panel1.Controls.Add(this.buttonSelectAll);
			this.panel1.Controls.Add(this.buttonFitColumns);
			this.panel1.Controls.Add(this.buttonDeselectAll);
			this.panel1.Controls.Add(this.dateTimePickerFrom);
			this.panel1.Controls.Add(this.checkBoxFixed);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.dateTimePickerTo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(626, 58);
			this.panel1.TabIndex = 11;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 58);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 410);
			this.splitter1.TabIndex = 12;
			this.splitter1.TabStop = false;
			// 
			// UserControlRecordView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.panel1);
			this.Name = "UserControlRecordView";
			this.Size = new System.Drawing.Size(626, 468);
			this.contextMenuStrip1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

	}
}
