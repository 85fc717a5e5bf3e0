/*
 * Shows archive records in a details list, one row per record: a timestamp column, an optional
 * index column, then one column per variable, or a single column for an alarm reader. Initialize
 * must run before any records arrive, because formatViewItem reads each column's tag to find the
 * data type of the value it formats. Records come in through OnReceivedRecordsComplete. Unfinished
 * batches are appended straight to the list; a finished reader is kept, its timestamp range is
 * measured, and refreshListView rebuilds the list filtered by date. The date pickers, column
 * clicks, selection buttons, copy and delete handlers all work on that list, and only the date
 * pickers replay the stored reader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Mibedor.Devices.Utilities;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal partial class UserControlRecordView : UserControl
    {
        /// <summary>
        /// Earliest and latest timestamps in the last finished reader. They start at
        /// UInt32.MaxValue and 0 so the first record's timestamp replaces both.
        /// </summary>
        uint minTsItems = UInt32.MaxValue;
        uint maxTsItems = 0;
        /// <summary>
        /// Inclusive filter bounds used by IsTimestampValid. _getTimestamps sets them before each
        /// rebuild.
        /// </summary>
        uint minimumTs = 0;
        uint maximumTs = 0;

        /// <summary>
        /// The last finished reader. refreshListView replays it whenever the date range changes.
        /// </summary>
        ArchiveReader items;


        /// <summary>
        /// Sorts rows by one column. It compares numerically when the first row's cell tag in that
        /// column is neither null nor a string, and by text otherwise.
        /// </summary>
        private class ListViewItemComparer : System.Collections.IComparer
        {
            private int col;
            bool canCompare = false;
            bool inv;
            public ListViewItemComparer(int column, bool invert, ListView lv)
            {
                col = column;
                inv = invert;
                // The numeric or text choice is made once, from the first row only. An empty list
                // gets text comparison.
                object fieldtag = (lv.Items.Count > 0) ? lv.Items[0].SubItems[col].Tag : null;
                canCompare = (fieldtag != null) && !(fieldtag is string);
            }

            /// <summary>
            /// Example: tags 2.5 and 10 give -1, which becomes 1 when inverted. Comparing the text
            /// would put "10" before "2.5". Equal numbers return 0.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = 0;
                ListViewItem.ListViewSubItem A = ((ListViewItem)x).SubItems[col];
                ListViewItem.ListViewSubItem B = ((ListViewItem)y).SubItems[col];
                double da = 0;
                double db = 0;
                if (canCompare)
                {
                    try
                    {
                        da = Convert.ToDouble(A.Tag);
                        db = Convert.ToDouble(B.Tag);
                    }
                    catch
                    {
                        // Once one tag fails to convert, this comparer uses text comparison for
                        // every later call, including the rest of the current sort.
                        canCompare = false;
                    }
                }
                if (!canCompare) returnVal = String.Compare(A.Text, B.Text);
                else if (da != db) returnVal = (da > db) ? 1 : -1;

                // Inverting the result gives descending order.
                return inv ? returnVal * -1 : returnVal;
            }
        }

        /// <summary>
        /// Backs the Value property. Nothing else in this class reads it.
        /// </summary>
        IUserArchive myValue = null;

        public IUserArchive Value
        {
            get { return myValue; }
            set { myValue = value; }
        }

        public UserControlRecordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by Initialize. When true, the columns hold one alarm column instead of one column
        /// per field.
        /// </summary>
        bool isAlarmReader = false;
        /// <summary>
        /// Set by AbortTask, acted on at the next batch delivery, and cleared by InitializeForRead.
        /// </summary>
        bool abortTask = false;
        /// <summary>
        /// When true, data columns start at position 2 instead of 1.
        /// </summary>
        bool hasIndexColumn = false;

        DeviceClass devClass = DeviceClass.ClassA;

        /// <summary>
        /// Only raises a flag. The reader's Abort is called when the next batch reaches
        /// OnReceivedRecordsComplete.
        /// </summary>
        public void AbortTask()
        {
            abortTask = true;
        }

        /// <summary>
        /// fields needs at least one element, because fields[0] is read for the device class.
        /// Example: three fields with includeIndex true give the columns Timestamp, Index, Column0,
        /// Column1, Column2, with the fields at positions 2 to 4. Each column's Tag holds its
        /// field. An alarm reader gets one column, tagged with the first field and titled by
        /// language entry 300.
        /// </summary>
        public void Initialize(TDeviceArray<IVariableAttribute> fields, bool includeIndex, bool alms)
        {
            
            devClass = fields[0].App.Link.Class;
            InitializeColumns(includeIndex);
            isAlarmReader = alms;
            if (isAlarmReader)
            {
                ColumnHeader h = new ColumnHeader();
                h.Text = Devices.Language.Name(300);
                h.Name = String.Format("Column{0}", 0);
                h.Tag = fields[0];
                listView1.Columns.Add(h);
            }
            else
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    ColumnHeader h = new ColumnHeader();
                    h.Text = fields[i].ObjectName;
                    h.Name = String.Format("Column{0}", i);
                    h.Tag = fields[i];
                    listView1.Columns.Add(h);
                }
            }

            // SetColumnAlign also clears any sorter, so the next full refresh applies the default
            // timestamp sort.
            SetColumnAlign();
        }

        /// <summary>
        /// Call before starting a new read, so a stale abort flag and old rows don't carry over.
        /// </summary>
        public void InitializeForRead()
        {
            abortTask = false;
            listView1.Items.Clear();
        }

        /// <summary>
        /// Called with the reader as records arrive. Partial batches are appended unfiltered. Once
        /// the reader reports completion, the whole list is rebuilt with range filtering.
        /// </summary>
        public void OnReceivedRecordsComplete(ArchiveReader pItems)
        {
            // The abort request goes to the reader before IsComplete is checked. Which branch runs
            // then depends on the reader.
            if (abortTask) pItems.Abort();
            if (pItems.IsComplete)
            {
                minTsItems = UInt32.MaxValue;
                maxTsItems = 0;
                items = pItems;
                if (items != null)
                {
                    minTsItems = UInt32.MaxValue;
                    maxTsItems = 0;
                    // Example: timestamps 500, 200 and 900 give minTsItems 200 and maxTsItems 900.
                    for (int i = 0; i < items.Length; i++)
                    {
                        uint ts = items[i].Timestamp;
                        if (minTsItems > ts) minTsItems = ts;
                        if (maxTsItems < ts) maxTsItems = ts;
                    }
                }

                refreshListView();
            }
            else
            {
                listView1.BeginUpdate();
                // Drains only the records not yet read. No date range is known yet, so these rows
                // are not filtered.
                while(pItems.HasUnreadRecords)
                {
                    IArchiveRecord r = pItems.Next();
                    listView1.Items.Add(formatViewItem(r));
                }
                listView1.EndUpdate();
            }
        }

        /// <summary>
        /// Clears every column, including those added by an earlier Initialize, before adding
        /// Timestamp and the optional Index column.
        /// </summary>
        void InitializeColumns(bool includeIndex)
        {
            listView1.Columns.Clear();

            listView1.Columns.Add("Timestamp");

            if (includeIndex)
                listView1.Columns.Add("Index");

            hasIndexColumn = includeIndex;
        }

        /// <summary>
        /// Builds a header from a member's attributes. It returns null when the member is null or
        /// marked Browsable(false). The text comes from DisplayName if present, otherwise from a
        /// caption made from the member name. The member itself is kept in Tag.
        /// </summary>
        private static ColumnHeader GetColumn(MemberInfo member)
        {
            if (member != null)
            {
                Boolean browsable = true;

                System.ComponentModel.BrowsableAttribute[] b = member.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute),false) as System.ComponentModel.BrowsableAttribute[];

                if (!(b == null) && (b.Length > 0))
                    browsable = b[0].Browsable;

                if (browsable)
                {
                    System.ComponentModel.DisplayNameAttribute[] d =
                         (member.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute),false) as System.ComponentModel.DisplayNameAttribute[]);
                    ColumnHeader h = new ColumnHeader();
                    
                    if ((d != null) && (d.Length > 0))
                        h.Text = d[0].DisplayName;
                    else
                        h.Text = Serialization.ToCaption(member.Name);

                    h.Name = member.Name;
                    h.Tag = member;
                    return h;
                }
            }
            return null;
        }

        /// <summary>
        /// Every column except the last is centred and the last is left aligned. All columns are
        /// sized to their header text.
        /// </summary>
        private void SetColumnAlign()
        {
            for (int i = 0; i < listView1.Columns.Count; i++)
            {
                if (i < (listView1.Columns.Count - 1))
                {
                    listView1.Columns[i].TextAlign = HorizontalAlignment.Center;
                    listView1.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    listView1.Columns[i].TextAlign = HorizontalAlignment.Left;
                    listView1.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            listView1.Sorting = SortOrder.None;
            listView1.ListViewItemSorter = null;
        }


        /// <summary>
        /// Rebuilds the whole list from the stored reader. The copy button stays disabled until the
        /// user selects rows again.
        /// </summary>
        private void refreshListView()
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            buttonCopyToClipBoard.Enabled = false;
            if ((items != null) && (items.Length > 0))
            {
                // Bounds must be current before the loop below filters by them.
                _getTimestamps();

                Cursor cur = Cursor;
                this.Cursor = Cursors.WaitCursor;
                // The reader is reset first, because earlier passes have already consumed its
                // records through Next.
                items.ResetIndex();

                while(items.HasUnreadRecords)
                {
                    IArchiveRecord r = items.Next();
                    if (IsTimestampValid(r.Timestamp))
                        listView1.Items.Add(formatViewItem(r));
                }

                // Applies the default sort only when no sorter exists, such as after Initialize:
                // timestamp column, descending, up caret (image 1). A sort the user chose survives
                // later refreshes. Cell 0 holds the raw uint timestamp, so this sort is numeric.
                if (listView1.ListViewItemSorter == null)
                {
                    listView1.Columns[0].ImageIndex = 1;
                    listView1.ListViewItemSorter = new ListViewItemComparer(0, true, listView1);
                }

                listView1.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

                Cursor = cur;
            }
            listView1.EndUpdate();
        }

        /// <summary>
        /// Both bounds are inclusive. With bounds 200 and 900, the values 200 and 900 pass and 901
        /// fails.
        /// </summary>
        private bool IsTimestampValid(uint ts)
        {
            return (ts >= minimumTs) && (ts <= maximumTs);
        }

        /// <summary>
        /// When Fixed is unchecked, the bounds follow the data and the pickers are updated to show
        /// them. Setting Value this way causes no refresh, since only CloseUp is handled. When
        /// Fixed is checked, the pickers drive the bounds as whole days: a From time of 14:30
        /// becomes 00:00:00 on that day, and To becomes 23:59:59 on its day.
        /// </summary>
        private void _getTimestamps()
        {
            if (!checkBoxFixed.Checked)
            {
                minimumTs = minTsItems;
                maximumTs = maxTsItems;
                dateTimePickerFrom.Value = DTTimestamp.ConvertToDateTime(minimumTs,devClass);
                dateTimePickerTo.Value = DTTimestamp.ConvertToDateTime(maximumTs, devClass);
            }
            else
            {
                DateTime d = dateTimePickerFrom.Value;
                d = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0);
                minimumTs = DTTimestamp.ConvertToTimestamp(d);
                d = dateTimePickerTo.Value;
                d = new DateTime(d.Year, d.Month, d.Day, 23, 59, 59);
                maximumTs = DTTimestamp.ConvertToTimestamp(d);
            }
        }

        /// <summary>
        /// The row text is the formatted timestamp, and the raw value is kept in tags for numeric
        /// sorting. Value i goes under column i + start. Example: with an index column, Items[0]
        /// lands in column 2. A column whose Tag is not an IVariableAttribute gets no cell for that
        /// value.
        /// </summary>
        private ListViewItem formatViewItem(IArchiveRecord vi)
        {
            ListViewItem item = new ListViewItem(DTTimestamp.Format(vi.Timestamp,devClass));
            item.SubItems[0].Tag = vi.Timestamp;
            item.Tag = vi.Timestamp;

            if (hasIndexColumn)
            {
                item.SubItems.Add(vi.Ordinal.ToString());
                item.SubItems[item.SubItems.Count - 1].Tag = vi.Ordinal;
            }

            int start = hasIndexColumn ? 2 : 1;

            for (int i = 0; i < vi.Items.Length; i++)
            {
                if ((listView1.Columns[i + start].Tag is IVariableAttribute))
                {
                    IVariableAttribute v = listView1.Columns[i + start].Tag as IVariableAttribute;
                    // The data type is looked up from the column's attribute for every value in
                    // every row.
                    edbDataTypeCode t = v.Section.App.GetDataType(v.Attribute);

                    if (devClass == DeviceClass.ClassF)
                    {
                        item.SubItems.Add(_formatObject2(vi.Items[i], t));			
                    }
                    else
                        item.SubItems.Add(_formatObject1(vi.Items[i], t));								                
                }
            }
            return item;
        }

        /// <summary>
        /// Formatter for classes other than ClassF. Numeric values are unboxed as float and dates
        /// and times as Int32; the boxed type must match exactly or the cast throws. Tag keeps the
        /// raw object for sorting. Enums show their name and null shows "Empty Field". Example for
        /// AnalysisTicks: 30 divided by 15 gives "2.00".
        /// </summary>
        private ListViewItem.ListViewSubItem _formatObject1(object field, edbDataTypeCode dt)
        {
            ListViewItem.ListViewSubItem f = new ListViewItem.ListViewSubItem();
            f.Tag = field;
            if (field != null)
            {
                Type t = field.GetType();
                if (t.IsEnum)
                {
                    f.Text = Enum.GetName(t, field);
                }
                else
                {
                    switch (dt)
                    {
                    case edbDataTypeCode.AnalysisTicks:
                        f.Text = String.Format("{0:F2}", (float)field / 15.0F);
                        break;
                    case edbDataTypeCode.Bit0:
                    case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2:
                    case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4:
                    case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6:
                    case edbDataTypeCode.Bit7:
                        f.Text = ((float)field == 0F)? "Off" : "On";
                        break;
                    case edbDataTypeCode.Float:
                    case edbDataTypeCode.Double:
                    case edbDataTypeCode.Accum:
                    case edbDataTypeCode.Average:
                    case edbDataTypeCode.FixedFloat:
                        f.Text = DTSingle.Format((float)field);
                        break;
                    case edbDataTypeCode.BoardTempC:
                    case edbDataTypeCode.BoardTempF:
                        f.Text = DTSingle.Format((float)field);
                        break;
                    case edbDataTypeCode.Date:
                        f.Text = Formatting.DeviceDateToString((Int32)field);
                        break;
                    case edbDataTypeCode.DateUS:
                        f.Text = Formatting.DeviceDateUSToString((Int32)field);
                        break;
                    case edbDataTypeCode.Time:
                        f.Text = Formatting.DeviceTimeToString((Int32)field);
                        break;
                    case edbDataTypeCode.UInt64:
                        f.Text = DTSingle.Format((float)field);
                        break;
                    case edbDataTypeCode.Timestamp:
                        // The float is truncated to a whole uint before formatting.
                        UInt32 ts = (UInt32)(float)field;
                        f.Text = DTTimestamp.Format(ts,devClass);
                        break;
                    case edbDataTypeCode.Byte:
                    case edbDataTypeCode.SByte:
                    case edbDataTypeCode.UInt16:
                    case edbDataTypeCode.Int16:
                    case edbDataTypeCode.UInt32:
                    case edbDataTypeCode.Int32:
                    case edbDataTypeCode.String:
                    case edbDataTypeCode.Int64:
                        f.Text = field.ToString();
                        break;
                    case edbDataTypeCode.TimerTicks:
                        f.Text = Formatting.DeviceTicks10HzToString((float)field);
                        break;
                    default:
                        f.Text = "Unknown Data Type";
                        break;
                    }
                }
            }
            else f.Text = "Empty Field";
            return f;
        }

        /// <summary>
        /// Formatter for ClassF, where values keep their own boxed types: bits unbox as Byte,
        /// Double as double, and Timestamp and TimerTicks as UInt32. A mismatched type makes the
        /// cast throw.
        /// </summary>
        private ListViewItem.ListViewSubItem _formatObject2(object field, edbDataTypeCode dt)
        {
            ListViewItem.ListViewSubItem f = new ListViewItem.ListViewSubItem();
            f.Tag = field;
            if (field != null)
            {
                Type t = field.GetType();
                if (t.IsEnum)
                {
                    f.Text = Enum.GetName(t, field);
                }
                else
                {
                    switch (dt)
                    {
                    case edbDataTypeCode.Bit0:
                    case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2:
                    case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4:
                    case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6:
                    case edbDataTypeCode.Bit7:
                        f.Text = ((Byte)field == 0) ? "Off" : "On";
                        break;
                    case edbDataTypeCode.Float:
                    case edbDataTypeCode.Average:
                    case edbDataTypeCode.BoardTempC:
                    case edbDataTypeCode.BoardTempF:
                    case edbDataTypeCode.FixedFloat:
                        f.Text = DTSingle.Format((float)field);
                        break;
                    case edbDataTypeCode.Double:
                        f.Text = DTDouble.Format((double)field);
                        break;
                    case edbDataTypeCode.Date:
                        f.Text = Formatting.DeviceDateToString((Int32)field);
                        break;
                    case edbDataTypeCode.DateUS:
                        f.Text = Formatting.DeviceDateUSToString((Int32)field);
                        break;
                    case edbDataTypeCode.Time:
                        f.Text = Formatting.DeviceTimeToString((Int32)field);
                        break;
                    case edbDataTypeCode.Timestamp:
                        f.Text = DTTimestamp.Format((UInt32)field, devClass);
                        break;
                    case edbDataTypeCode.Byte:
                    case edbDataTypeCode.SByte:
                    case edbDataTypeCode.UInt16:
                    case edbDataTypeCode.Int16:
                    case edbDataTypeCode.UInt32:
                    case edbDataTypeCode.Int32:
                    case edbDataTypeCode.UInt64:
                    case edbDataTypeCode.String:
                    case edbDataTypeCode.Int64:
                        f.Text = field.ToString();
                        break;
                    case edbDataTypeCode.TimerTicks:
                        f.Text = DTAnalysisTicks1000.Format((UInt32)field);
                        break;
                    default:
                        f.Text = "Unknown Data Type";
                        break;
                    }
                }


            }
            else f.Text = "Empty Field";
            return f;
        }

        /// <summary>
        /// A column's ImageIndex records its sort state: 0 means ascending, 1 means descending, and
        /// -1, the default for a new column, means unsorted. Clicking a sorted column flips its
        /// direction. Clicking an unsorted column clears the other columns' carets and sorts
        /// ascending. Setting ListViewItemSorter starts the sort, and an empty list ignores clicks.
        /// </summary>
        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (listView1.Items.Count > 0)
            {
                switch (listView1.Columns[e.Column].ImageIndex)
                {
                case 0:
                    listView1.Columns[e.Column].ImageIndex = 1;
                    listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, true, listView1);
                    break;
                case 1:
                    listView1.Columns[e.Column].ImageIndex = 0;
                    listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, false, listView1);
                    break;
                default:
                    for (int i = 0; i < listView1.Columns.Count; i++)
                    {
                        if (i == e.Column) listView1.Columns[i].ImageIndex = 0;
                        else listView1.Columns[i].ImageIndex = -1;
                    }
                    listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, false, listView1);
                    break;
                }
            }
        }

        /// <summary>
        /// Closing either date picker reapplies the range to the stored reader.
        /// </summary>
        private void OnCloseUpFrom(object sender, EventArgs e)
        {
            refreshListView();
        }

        private void OnCloseUpTo(object sender, EventArgs e)
        {
            refreshListView();
        }

        /// <summary>
        /// The copy button and the context menu are available only while at least one row is
        /// selected.
        /// </summary>
        private void OnItemSelectionChange(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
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
            DoAllSelection(true);
        }

        private void buttonDeselectAll_Click(object sender, EventArgs e)
        {
            DoAllSelection(false);
        }

        /// <summary>
        /// Selection is batched inside BeginUpdate and EndUpdate. Focus then returns from the
        /// button to the list.
        /// </summary>
        private void DoAllSelection(bool state)
        {
            listView1.BeginUpdate();
            foreach (ListViewItem i in listView1.Items)
                i.Selected = state;
            listView1.EndUpdate();
            listView1.Focus();
        }

        /// <summary>
        /// Builds tab-separated text. The header line uses each variable's ObjectPath, and other
        /// columns use their header text. Each selected row follows, with newlines between rows but
        /// none after the last. Example with two rows and three columns:
        /// "Timestamp\tIndex\tp\nA\tB\tC\nD\tE\tF".
        /// </summary>
        private void buttonCopyToClipBoard_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                Clipboard.Clear();
                StringBuilder txt = new StringBuilder();

                int jlast = listView1.SelectedItems.Count - 1;
                int j = 0;

                for (int i = 0; i < listView1.Columns.Count; i++)
                {
                    if (listView1.Columns[i].Tag is IVariableAttribute)
                        txt.Append(((IVariableAttribute)listView1.Columns[i].Tag).ObjectPath);
                    else
                        txt.Append(listView1.Columns[i].Text);
                    if (i == listView1.Columns.Count - 1)
                        txt.Append("\n");
                    else
                        txt.Append("\t");
                }

                foreach (ListViewItem item in listView1.SelectedItems)
                {
                    int lastsub = item.SubItems.Count - 1;
                    int index = 0;
                    foreach (ListViewItem.ListViewSubItem c in item.SubItems)
                    {
                        txt.Append(c.Text);
                        if (index == lastsub)
                        {
                            if (j < jlast)
                                txt.Append("\n");
                        }
                        else
                            txt.Append("\t");
                        index++;
                    }
                    j++;
                }
                Clipboard.SetData(DataFormats.Text, txt.ToString());
            }
        }

        /// <summary>
        /// Reuses the button handler, which does not use its arguments.
        /// </summary>
        private void OnItemCopy(object sender, EventArgs e)
        {
            buttonCopyToClipBoard_Click(null, null);
        }

        /// <summary>
        /// Always removes the first selected row, because each removal shrinks SelectedItems. Rows
        /// leave only the view; a date-range refresh replays them from the stored reader.
        /// </summary>
        private void OnItemDelete(object sender, EventArgs e)
        {
            while (listView1.SelectedItems.Count > 0)
            {
                listView1.Items.Remove(listView1.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Both this override and PrepareShow go through _modifyAppearance.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            _modifyAppearance();
        }

        private void listView1_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            if (isAlarmReader)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Sizes every column to its widest cell.
        /// </summary>
        private void buttonFitColumns_Click(object sender, EventArgs e)
        {
            listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        public void PrepareShow()
        {
            _modifyAppearance();
        }

        private void _modifyAppearance()
        {
        }
    }

}
