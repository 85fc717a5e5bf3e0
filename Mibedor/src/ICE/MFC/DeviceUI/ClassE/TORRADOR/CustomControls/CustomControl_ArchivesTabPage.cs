/*
 * Shows one device archive as a tab page whose ListView is filled from an ArchiveReader. The
 * constructor and the ReadRecsForTabPage overloads rebuild the columns through initListViewBuilder
 * and then launch a reader. The reader calls back into OnRecieveRecords, and once it reports
 * completion the stored reader is replayed by refreshListView, which formats each record and, when
 * a date window is set, keeps only records inside that window. Reader progress is forwarded to the
 * main form's progress bar, and abortCurrentRead sets a flag that the next callback turns into an
 * Abort on the reader. The page also opens a trend popup when a column header is clicked, exports
 * the grid to Excel, and sorts rows with a nested comparer that prefers numeric Tags over text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System.Runtime.InteropServices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Microsoft.Office.Interop.Excel;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    /// <summary>
    /// Tab page that owns the caller's ListView, rebuilds its columns for the archive it was given,
    /// and fills it from archive reads it launches itself.
    /// </summary>
    internal class CustomControl_ArchivesTabPage : TabPage
    {
        ///BEGIN Data Members
        //Min and max timestamps of the received records
        private uint minTsItems;
        /// <summary>
        /// Earliest and latest record timestamps found in the last completed read; for an empty
        /// read they stay at uint.MaxValue and 0.
        /// </summary>
        private uint maxTsItems;

        //Min and Max tstamps
        private uint minimumTs;
        /// <summary>
        /// Bounds of the current local day, set by _getTimestamps each time refreshListView has
        /// records to show.
        /// </summary>
        private uint maximumTs;

        /// <summary>
        /// The reader from the last completed read; refreshListView rewinds it with ResetIndex and
        /// walks it again on every refresh.
        /// </summary>
        private ArchiveReader items;
        //The abortTask flag lets a few long-running master-level functions bail-out prematurely.
        private bool abortTask = false;
        /// <summary>
        /// Inclusive lower bound of the date window, as a device timestamp of local midnight on the
        /// chosen from-day.
        /// </summary>
        private uint fromTimeStamp;
        /// <summary>
        /// Inclusive upper bound of the date window, as a device timestamp of 23:59:59 on the
        /// chosen to-day.
        /// </summary>
        private uint toTimestamp;
        /// <summary>
        /// When true, refreshListView keeps only records whose timestamp lies between fromTimeStamp
        /// and toTimestamp; each setupTabPage overload sets it for its own read.
        /// </summary>
        private bool timeFilerOn = false;
        /// <summary>
        /// The ListView shown on this page; the constructor replaces the initial instance with the
        /// one passed in, so the caller and this page share it.
        /// </summary>
        public ListView listView = new ListView();
        /// <summary>
        /// The archive being shown; it is null when the constructor argument is not an
        /// IUserArchive, and the ReadRecsForTabPage overloads then do nothing.
        /// </summary>
        public IUserArchive IUserArch = null;
        private bool isAlarmReader = false;
        /// <summary>
        /// Set by InitializeColumns; record formatting and the column-click handler use it to know
        /// whether data columns start at position 1 or 2.
        /// </summary>
        private bool hasIndexColumn = false;
        MainFormGC mainform = null;
        /// <summary>
        /// Selects how columns are built in initListViewBuilder and which aggregation the
        /// report-based refreshListView runs; it starts as invalid.
        /// </summary>
        LocalEnums.LocalEnums.ArchivePageType pageType = LocalEnums.LocalEnums.ArchivePageType.invalid;
        /// <summary>
        /// Index into the report's StreamStats list used by the report-based refreshListView.
        /// </summary>
        private int streamStatsIndexNum = -1;

        /// <summary>
        /// Device class read from the main form's link; the date filter uses it to convert
        /// timestamps to DateTime.
        /// </summary>
        DeviceClass devClass = DeviceClass.ClassA;
        /// END Data Members

        /// <summary>
        /// The Designer
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// CustomControl_ArchivesTabPage constructor
        /// </summary>
        /// <param name="iArchiveUnconvObj"></param>
        /// <param name="_listView"></param>
        /// <param name="includeIndex"></param>
        /// <param name="alms"></param>
        /// <param name="recsToLoad"></param>
        public CustomControl_ArchivesTabPage(object iArchiveUnconvObj, ListView _listView, bool includeIndex, bool alms, int recsToLoad, MainFormGC _mainForm)
        {
            // Creates the components container before anything else so Dispose has something to
            // release.
            InitializeComponent();

            // Every value taken from _mainForm here is needed by setupTabPage below, which builds
            // columns and starts a read during construction.
            devClass = _mainForm.IApp.Link.Class;
            listView = _listView;
            mainform = _mainForm;
            IUserArch = iArchiveUnconvObj as IUserArchive;
            // The tab caption is the ListView's Name.
            Text = listView.Name;
            // Construction already launches a read; records arrive through OnRecieveRecords.
            setupTabPage(includeIndex, alms, recsToLoad);

            //Have to assign an event handler here :-(.  Any row click events ought be
            //assigned to the CustomForm_Archives class
            listView.ColumnClick += new ColumnClickEventHandler(ListView_ColumnClick);

        }
        /// <summary>
        /// The column header click event for the ArchivesTabPage.  Will only 
        /// work for numerical data.  More of a test case really
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Parallel lists: data holds the parsed cell values and ts the timestamp text of the
            // same rows, so both stay index-aligned.
            List<float> data = new List<float>();
            List<string> ts = new List<string>();
            foreach (ListViewItem lvi in listView.Items)
            {
                string val = lvi.SubItems[e.Column].Text;
                float fl = -1.0F;
                // Rows whose cell text does not parse as a float are skipped in both lists, so
                // clicking the Timestamp column normally yields too few values and shows the
                // message instead.
                if (float.TryParse(val, out fl))
                {
                    data.Add(fl);
                    ts.Add(lvi.Text);
                }

            }
            // Ten parsed values are the minimum; for example 9 numeric rows and any number of text
            // rows still give the error box.
            if (data.Count >= 10)
            {
                // The column index is reduced to skip the Timestamp column, and the Index column
                // when present, when picking the archive field.
                UC_TrendArchData_Popup td = new UC_TrendArchData_Popup(this, mainform, IUserArch.Array[e.Column - (hasIndexColumn ? 2 : 1)], data, ts);
                // The popup is centred on screen by a helper; nothing here waits for it to close.
                Misc.CenterDialog(td);
            }
            else
            {
                MessageBox.Show("You need a minimum of 10 records to show the trend data.", "Error - Not Enough Records");
            }
        }
        /// <summary>
        /// Entry point for a combo box selection change event
        /// </summary>
        public void ReadRecsForTabPage(int recsToLoad)
        {
            // Re-reading always passes includeIndex false, so a page built with an Index column
            // loses it on its next reload.
            if (IUserArch != null)
            {
                abortTask = false;
                // The alarm archive is recognised by its object ID and gets the single
                // date-and-time data column instead of one column per field.
                if (IUserArch.ObjectID == (int)Language.EnumCode.TAG_Alarm_Archive)
                {
                    setupTabPage(false, true, recsToLoad);
                }
                else
                {
                    setupTabPage(false, false, recsToLoad);
                }
            }
        }
        /// <summary>
        /// Entry point for a combo box selection change event with date filters
        /// </summary>
        public void ReadRecsForTabPage(int recsToLoad, DateTime fromDate, DateTime toDate)
        {
            // Both dates are turned into device timestamps before the reader is launched, because
            // refreshListView filters against fromTimeStamp and toTimestamp once the read
            // completes.
            if (IUserArch != null)
            {
                abortTask = false;
                //round the dates to mach what is provided by dtTimestamp
                DateTime roundFrom = roundFromDate(fromDate);
                // Example: a from-date at 14:30 becomes 00:00:00 of the same day, so the window
                // always starts at the beginning of a whole day.
                fromTimeStamp = DTTimestamp.ConvertToTimestamp(roundFrom);
                DateTime roundTo = roundToDate(toDate);
                // Example: a to-date at 09:00 becomes 23:59:59 of the same day, so the last day is
                // included in full.
                toTimestamp = DTTimestamp.ConvertToTimestamp(roundTo);
                setupTabPage(false, false, fromDate, toDate, recsToLoad);
            }
        }
        /// <summary>
        /// Configure a CustomControl_ArchivesTabPage on startup.
        /// </summary>
        /// <param name="includeIndex"></param>
        /// <param name="alms"></param>
        /// <param name="recsToLoad"></param>
        private void setupTabPage(bool includeIndex, bool alms, int recsToLoad)
        {

            // Columns are rebuilt from the archive fields before the read starts, so record
            // formatting can look up each column's Tag to choose a data type.
            initListViewBuilder(IUserArch.Array, listView, includeIndex, alms);

            if (IUserArch != null)
            {
                // Clearing the flag stops a date window from an earlier filtered read from hiding
                // records in this unfiltered one.
                timeFilerOn = false;
                ArchiveReader ar;
                // A count of -1 means no explicit count was chosen, and 20 records are requested
                // instead; any other value is passed to the reader unchanged.
                if(recsToLoad == -1)
                {
                    ar = new ArchiveReader(IUserArch, new ArchiveReader.OnRecievedRecords(OnRecieveRecords), 0, 20, new Devices.Communications.CommOnProgressUpdate(onProgressUpdate));
                }
                else
                {
                    ar = new ArchiveReader(IUserArch, new ArchiveReader.OnRecievedRecords(OnRecieveRecords), 0, recsToLoad, new Devices.Communications.CommOnProgressUpdate(onProgressUpdate));
                }
                // Launch starts the read; records are delivered to OnRecieveRecords and progress
                // to onProgressUpdate.
                ar.Launch();
            }
        }
        /// <summary>
        /// Method for time constrained reads.
        /// </summary>
        /// <param name="includeIndex"></param>
        /// <param name="alms"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        private void setupTabPage(bool includeIndex, bool alms, DateTime fromDate, DateTime toDate, int recsToLoad)
        {
            // Same column rebuild as the unfiltered overload; the date range is not used here but
            // applied later in refreshListView.
            initListViewBuilder(IUserArch.Array, listView, includeIndex, alms);
            if (IUserArch != null)
            {
                ArchiveReader ar;
                bool displayOldest = true;
                // Turns on the window check that refreshListView applies against fromTimeStamp and
                // toTimestamp.
                timeFilerOn = true;
                ar = new ArchiveReader(IUserArch, new ArchiveReader.OnRecievedRecords(OnRecieveRecords), 0, recsToLoad, new Devices.Communications.CommOnProgressUpdate(onProgressUpdate));
                ar.Launch();
            }
        }

        /// <summary>
        /// initListViewBuilder provides support for making the column headers
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="listView"></param>
        /// <param name="includeIndex"></param>
        /// <param name="alms"></param>
        private void initListViewBuilder(TDeviceArray<IVariableAttribute> fields, ListView listView, bool includeIndex, bool alms)
        {
            // Starts from an empty header set with Timestamp, plus Index when requested, so data
            // columns begin at position 1 or 2.
            InitializeColumns(listView, includeIndex);
            isAlarmReader = alms;
            // Three layouts: alarm archives get one data column, the Calculations_ISOPri page type
            // gets one column per child of a stream object, and anything else gets one column per
            // archive field.
            if (isAlarmReader)
            {
                //special for alarms, just need a def at [0]
                ColumnHeader ch = new ColumnHeader();
                ch.Text = Language.Name((Int32)Language.EnumCode.TAG_Date_and_Time);
                ch.Name = string.Format("Column{0}", 0);
                // Only the first field is kept as the Tag, so formatting an alarm record adds a
                // value only for the first record item.
                ch.Tag = fields[0];
                listView.Columns.Add(ch);
            }
            else if (pageType == LocalEnums.LocalEnums.ArchivePageType.Calculations_ISOPri)
            {
                ADeviceDictionary streamDict = mainform.IApp.PublishDictionary(12);
                IDeviceArray streamArray = null;
                IDeviceSection iSection = mainform.IApp[SectionCode.Results_Stream];
                // Uses the first child of the Results_Stream section that is an array; any later
                // arrays are ignored.
                for(int i = 0; i < iSection.Children.Length; i++)
                {
                    if(iSection.Children[i] != null && iSection.Children[i].IsArray)
                    {
                        streamArray = iSection.Children[i] as IDeviceArray;
                        break;
                    }
                }
                // Takes the object at absolute position 2 of that array and reads the children of
                // element 4 of its active children.
                IDeviceObject streamDictInstObj = streamArray.GetAbsObject(2) as IDeviceObject;
                IDeviceObject[] tempObj = streamDictInstObj.GetActiveChildren();
                for (int i = 0; i < tempObj[4].Children.Length; i++)
                {
                    IDeviceObject testTempObj = tempObj[4].Children[i];
                    ColumnHeader ch = new ColumnHeader();
                    ch.Text = tempObj[4].Children[i].ObjectName;   
                    ch.Name = string.Format("Column{0}", i);
                    // These Tags are IDeviceObject values; the report-based refreshListView
                    // matches them to statistics by ObjectID.
                    ch.Tag = tempObj[4].Children[i];
                    listView.Columns.Add(ch);
                }
            }
            else
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    ColumnHeader ch = new ColumnHeader();
                    // Each header shows the field's object name and keeps the field itself in Tag
                    // for later type lookup during formatting.
                    ch.Text = fields[i].ObjectName;
                    ch.Name = string.Format("Column{0}", i);
                    ch.Tag = fields[i];
                    listView.Columns.Add(ch);
                }
            }
            // Alignment and sizing run after every column exists, because the last column is
            // treated differently from the others.
            SetColumnAlign(listView);
        }
		/// <param name="listView"></param>
		/// <param name="includeIndex"></param>
        private void InitializeColumns(ListView listView, bool includeIndex)
        {
            // Clearing removes any columns from an earlier read, so calling this again does not
            // duplicate headers.
            listView.Columns.Clear();
            listView.Columns.Add("Timestamp");
            if (includeIndex)
                listView.Columns.Add("Index");
            // Recorded here so formatting and the column-click offset agree with the headers just
            // built.
            hasIndexColumn = includeIndex;
        }
		/// <param name="listView"></param>
        private void SetColumnAlign(ListView listView)
        {
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                // Every column but the last is centred; the last is left-aligned, and all are
                // sized to their header text.
                if (i < listView.Columns.Count - 1)
                {
                    listView.Columns[i].TextAlign = HorizontalAlignment.Center;
                    listView.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    listView.Columns[i].TextAlign = HorizontalAlignment.Left;
                    listView.Columns[i].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            // Dropping the sorter lets refreshListView see null and install a fresh timestamp
            // comparer for the new rows.
            listView.Sorting = SortOrder.None;
            listView.ListViewItemSorter = null;
        }

		/// <param name="pItems"></param>
        public void OnRecieveRecords(ArchiveReader pItems)
        {
			// The abort request is only acted on here, when the reader next calls back; after
			// Abort the rest of this callback still runs.
			if (abortTask == true)
			{
				pItems.Abort();
			}
            // The reader calls this both while records are arriving and once more when the read is
            // complete.
            if (pItems.IsComplete == true)
            {
                // Passing Update with -1 through the progress handler resets the main form's
                // progress display.
                onProgressUpdate(Devices.Communications.CommProgressType.Update, -1, null);//clear progress
                minTsItems = uint.MaxValue;
                maxTsItems = 0;
            
                items = pItems;
                if (items != null)
                {
                    minTsItems = uint.MaxValue;
                    maxTsItems = 0;
                }
                // Scans all received records for the earliest and latest timestamp; with no
                // records the starting values remain.
                for (int i = 0; i < items.Length; i++)
                {
                    uint mTs = items[i].Timestamp;
                    if (minTsItems > mTs) minTsItems = mTs;
                    if (maxTsItems < mTs) maxTsItems = mTs;
                }

                IAnalysisResults ar = mainform.IApp[SectionCode.Result_Analysis] as IAnalysisResults;
                IPivotTable pt = mainform.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                ReportFormatting.EntireReport rpt = null;
                IUserArchive iua = IUserArch;
                // Looks up the stream index for the archive; it returns -1 for the Oven Diags and
                // Alarm Results archives.
                int associatedStreamIndex = this.getAssociatedStreamIndex(iua);
                IHybridSensorMoleComponentCalTable CalTbl = null;
                if (IUserArch.ObjectName == "Oven Diags")
                {
                    // Either branch rebuilds the whole list from the stored reader, and
                    // refreshListView rewinds it first, so records drained during earlier partial
                    // callbacks are shown again.
                    this.refreshListView();
                }
                else
                {
                    this.refreshListView();
                }
            }
            else
            {
                // Partial callback: every unread record is consumed, but only the Oven Diags
                // archive appends rows as they come; other archives show nothing until completion.
                while (pItems.HasUnreadRecords)
                {
                    IArchiveRecord avr = pItems.Next();
                    if (IUserArch.ObjectName == "Oven Diags")
                    {
                        listView.Items.Add(formatListviewItem(avr));
                    }
                }
            }
        }

		/// <param name="typ"></param>
		/// <param name="value"></param>
		/// <param name="message"></param>
        private void onProgressUpdate(Devices.Communications.CommProgressType typ, int value, string message)
        {
            // Translates reader progress events into the main form's progress bar range and value.
            switch (typ)
            {
                case Devices.Communications.CommProgressType.Initialize:
                    // Initialize sets the range to 0 up to the count given by the reader.
                    mainform.ProgressMin = 0.0F;
                    mainform.ProgressMax = value;
                    break;
                case Devices.Communications.CommProgressType.Clear:
                    //fall-thru
                case Devices.Communications.CommProgressType.Idle:
                    // Clear and Idle both reset the bar to zero.
                    mainform.ProgressVal = 0.0F;
                    break;
                // Message events are ignored, including their text.
                case Devices.Communications.CommProgressType.Message:
                    break;
                case Devices.Communications.CommProgressType.Update:
                    mainform.ProgressVal = value;
                    mainform.ProgressUpdate(value);
                    // Pumps pending window messages so the form repaints and handles input while
                    // the read is in progress.
                    System.Windows.Forms.Application.DoEvents();
                    break;
            }
        }
		/// <param name="iua"></param>
		/// <returns></returns>
        private int getAssociatedStreamIndex(IUserArchive iua)
        {
            // For any archive other than Oven Diags and Alarm Results, the stream index is the
            // Ordinal of the grandparent of the first field's reference object.
            if ((iua.Array.Parent.ObjectName != "Oven Diags") && (iua.Array.Parent.ObjectName != "Alarm Results"))
            {
                int itemsNum = iua.Array[0].ReferenceObject.Parent.Parent.Ordinal;
                return itemsNum;
            }
            else
            {
                return -1;
            }
        }
		/// <param name="vi"></param>
		/// <returns></returns>
        private ListViewItem formatListviewItem(IArchiveRecord vi)
        {
            // Column 0 shows formatted text, while its Tag holds the raw timestamp so the comparer
            // can sort rows numerically rather than by text.
            ListViewItem lvi = new ListViewItem(DTTimestamp.Format(vi.Timestamp, DeviceClass.ClassE));
            lvi.SubItems[0].Tag = vi.Timestamp;
            lvi.Tag = vi.Timestamp;
            if (hasIndexColumn)
            {
                // The Index cell keeps the record ordinal as both text and Tag.
                lvi.SubItems.Add(vi.Ordinal.ToString());
                lvi.SubItems[lvi.SubItems.Count - 1].Tag = vi.Ordinal;
            }

            // Record item i goes under column i plus 1, or i plus 2 with an Index column; the list
            // needs a column for every record item.
            int offset = hasIndexColumn ? 2 : 1;
            for (int i = 0; i < vi.Items.Length; i++)
            {
                // Only columns tagged with an IVariableAttribute get a cell, and that attribute's
                // data type, looked up from its section's app, chooses the text format.
                if (listView.Columns[i + offset].Tag is IVariableAttribute)
                {
                    IVariableAttribute iva = listView.Columns[i + offset].Tag as IVariableAttribute;
                    lvi.SubItems.Add(_formatObject(vi.Items[i], iva.Section.App.GetDataType(iva.Attribute)));
                }
            }
            return lvi;
        }

        /// <summary>
        /// Rebuilds the rows from the stored reader; BeginUpdate and EndUpdate wrap the work so the
        /// list repaints once, and EndUpdate is reached even when there are no records.
        /// </summary>
        private void refreshListView()
        {
            listView.BeginUpdate();
            listView.Items.Clear();

            if ((items != null) && (items.Length > 0))
            {
                // Refreshes the current-day bounds in minimumTs and maximumTs.
                _getTimestamps();

                Cursor oldCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;

                // Log the entries in the listview
                items.ResetIndex();
                while (items.HasUnreadRecords)
                {
                    IArchiveRecord ar = items.Next();

                    DateTime dateToday = System.DateTime.Now;
                    DateTime extralongDay = dateToday.AddMinutes(10);
                    DateTime beginDateToday = dateToday.Date;
                    uint todayFuture = DTTimestamp.ConvertToTimestamp(extralongDay);
                    uint todayPast   = DTTimestamp.ConvertToTimestamp(beginDateToday);
                    DateTime arDate = DTTimestamp.ConvertToDateTime(ar.Timestamp, DeviceClass.ClassE);
                    DateTime arDateDay = arDate.Date;
                    bool isItemGood = true;

                // With the date filter on, the raw timestamps are compared against the inclusive
                // bounds; a record at exactly 23:59:59 of the to-day is kept.
                if (timeFilerOn == true)
                {
                    System.DateTime recordTime = DTTimestamp.ConvertToDateTime(ar.Timestamp, devClass);
                    DateTime toTime = DTTimestamp.ConvertToDateTime(toTimestamp, devClass);
                    DateTime fromTime = DTTimestamp.ConvertToDateTime(fromTimeStamp, devClass);

                        // Don't add any entries outside the time range
                        if (ar.Timestamp >= fromTimeStamp && ar.Timestamp <= toTimestamp)
                        {
                            listView.Items.Add(formatViewItem(ar));
                        }
                }
                else
                {
                           // Without a filter every record is added.
                           listView.Items.Add(formatViewItem(ar));
                }
                }

                // A sorter is only installed when none is set; SetColumnAlign clears it whenever
                // columns are rebuilt.
                if (listView.ListViewItemSorter == null)
                {
                    listView.Columns[0].ImageIndex = 1;
                    // Sorts on column 0 with inversion on, so rows with larger timestamps come
                    // first; assigning the sorter makes the ListView sort right away.
                    listView.ListViewItemSorter = new ListViewItemComparer(0, true, listView);
                }

                // The timestamp column is sized to its content, then all columns are sized to
                // their headers.
                listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                // Restores the cursor saved before the wait cursor was shown.
                this.Cursor = oldCursor;
            }
            listView.EndUpdate();
        }
        /// <summary>
        /// Formats a list view based on a report object not involving the archives
        /// </summary>
        private void refreshListView(ReportFormatting.EntireReport rptObject, IHybridSensorMoleComponentCalTable CalTbl)
        {
            listView.BeginUpdate();
            listView.Items.Clear();

            if ((items != null) && (items.Length > 0))
            {
                Cursor oldCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;

                items.ResetIndex();

                // listView.Tag must hold a boxed edbSchedule, since each branch casts it directly
                // to pick Hourly, Daily or Monthly.
                if (pageType == LocalEnums.LocalEnums.ArchivePageType.Components)
                {
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Hourly)
                    {
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        // One row is produced per statistics group of the selected stream for the
                        // chosen schedule.
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Hourly.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Hourly[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Hourly[i].ToString();
                            float ttNormc6 = 0.0f;
                            // One slot per archive field; column a of the list fills slot a - 1.
                            strCont.subItemsArray = new float[IUserArch.Array.Count];
                            for (int j = 0; j < grStats.MasterList.Count; j++)
                            {
                                // The range runs one past the field count because column 0 is the
                                // untagged Timestamp column; its Tag is not an IVariableAttribute,
                                // so a - 1 is never -1 when there is no Index column.
                                for (int a = 0; a <= IUserArch.Array.Count; a++)
                                {
                                    IVariableAttribute iVar = listView.Columns[a].Tag as IVariableAttribute;
                                    if (iVar != null)
                                    {
                                        IDeviceObject refDeviceObj = iVar.ReferenceObject;
                                        int pivotId = -1;
                                        IMoleComponentCalItem calItem = null;
                                        // Finds the calibration item whose string form matches the
                                        // reference object's name; pivotId keeps -1 when none
                                        // matches.
                                        for (int h = 0; h < CalTbl.Array.Count; h++)
                                        {
                                            if (refDeviceObj.ObjectName == CalTbl.Array[h].ToString())
                                            {
                                                pivotId = CalTbl.Array[h].PivotID;
                                                calItem = CalTbl.Array[h];
                                                break;
                                            }
                                        }
                                        ReportFormatting.AnalysisCycle analysCycle = grStats.MasterList[j];
                                        ttNormc6 = ttNormc6 += analysCycle.Normalized[pivotId];
                                        // Adds this cycle's normalized value for the component
                                        // into the column's running total.
                                        strCont.subItemsArray[a - 1] = strCont.subItemsArray[a - 1] += analysCycle.Normalized[pivotId];
                                    }
                                }
                            }
                            for (int k = 0; k < strCont.subItemsArray.Length; k++)
                            {
                                float tempFlt = strCont.subItemsArray[k];
                                // Averages each total over the group's cycles; example: cycles
                                // 2.0, 4.0 and 6.0 sum to 12.0 and give 4.0. An empty group
                                // divides by zero and gives NaN.
                                tempFlt = tempFlt / grStats.MasterList.Count;
                                strCont.subItemsArray[k] = tempFlt;
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            // Each averaged row is added to the list as soon as its group is done.
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    else if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Daily)
                    {
                        // Same per-column averaging as the hourly branch, over the daily groups.
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Daily.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Daily[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Daily[i].ToString();
                            float ttNormc6 = 0.0f;
                            strCont.subItemsArray = new float[IUserArch.Array.Count];
                            for (int j = 0; j < grStats.MasterList.Count; j++)
                            {
                                for (int a = 0; a <= IUserArch.Array.Count; a++)
                                {
                                    IVariableAttribute iVar = listView.Columns[a].Tag as IVariableAttribute;
                                    if (iVar != null)
                                    {
                                        IDeviceObject refDeviceObj = iVar.ReferenceObject;
                                        int pivotId = -1;
                                        IMoleComponentCalItem calItem = null;
                                        for (int h = 0; h < CalTbl.Array.Count; h++)
                                        {
                                            if (refDeviceObj.ObjectName == CalTbl.Array[h].ToString())
                                            {
                                                pivotId = CalTbl.Array[h].PivotID;
                                                calItem = CalTbl.Array[h];
                                                break;
                                            }
                                        }
                                        ReportFormatting.AnalysisCycle analysCycle = grStats.MasterList[j];
                                        ttNormc6 = ttNormc6 += analysCycle.Normalized[pivotId];
                                        strCont.subItemsArray[a - 1] = strCont.subItemsArray[a - 1] += analysCycle.Normalized[pivotId];
                                    }
                                }
                            }
                            for (int k = 0; k < strCont.subItemsArray.Length; k++)
                            {
                                float tempFlt = strCont.subItemsArray[k];
                                tempFlt = tempFlt / grStats.MasterList.Count;
                                strCont.subItemsArray[k] = tempFlt;
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    else if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Monthly)
                    {
                        // Same per-column averaging as the hourly branch, over the monthly groups.
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Monthly.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Monthly[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Monthly[i].ToString();
                            float ttNormc6 = 0.0f;
                            strCont.subItemsArray = new float[IUserArch.Array.Count];
                            for (int j = 0; j < grStats.MasterList.Count; j++)
                            {
                                for (int a = 0; a <= IUserArch.Array.Count; a++)
                                {
                                    IVariableAttribute iVar = listView.Columns[a].Tag as IVariableAttribute;
                                    if (iVar != null)
                                    {
                                        IDeviceObject refDeviceObj = iVar.ReferenceObject;
                                        int pivotId = -1;
                                        IMoleComponentCalItem calItem = null;
                                        for (int h = 0; h < CalTbl.Array.Count; h++)
                                        {
                                            if (refDeviceObj.ObjectName == CalTbl.Array[h].ToString())
                                            {
                                                pivotId = CalTbl.Array[h].PivotID;
                                                calItem = CalTbl.Array[h];
                                                break;
                                            }
                                        }
                                        ReportFormatting.AnalysisCycle analysCycle = grStats.MasterList[j];
                                        ttNormc6 = ttNormc6 += analysCycle.Normalized[pivotId];
                                        strCont.subItemsArray[a - 1] = strCont.subItemsArray[a - 1] += analysCycle.Normalized[pivotId];
                                    }
                                }
                            }
                            for (int k = 0; k < strCont.subItemsArray.Length; k++)
                            {
                                float tempFlt = strCont.subItemsArray[k];
                                tempFlt = tempFlt / grStats.MasterList.Count;
                                strCont.subItemsArray[k] = tempFlt;
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    // Sizing runs once after whichever schedule branch filled the rows.
                    listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    this.Cursor = oldCursor;
                }
                else if (pageType == LocalEnums.LocalEnums.ArchivePageType.Calculations_ISOPri)
                {
                    // For ISO statistics each schedule is tested with its own if, not else-if, so
                    // exactly one matches a given Tag value.
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Hourly)
                    {
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Hourly.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Hourly[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Hourly[i].ToString();
                            // One slot per column after Timestamp; column col fills slot col - 1.
                            strCont.subItemsArray = new float[listView.Columns.Count - 1];
                            for (int col = 1; col < listView.Columns.Count; col++)
                            {
                                //get itemId from listView
                                IDeviceObject colIdObject = listView.Columns[col].Tag as IDeviceObject;
                                // Column Tags here are the stream-object children set up in
                                // initListViewBuilder, matched to statistics by ObjectID.
                                int colObjID = colIdObject.ObjectID;
                                for (int grStatsObjIndex = 0; grStatsObjIndex < grStats.StatisticsPriISO.Length; grStatsObjIndex++)
                                {
                                    float valueSum = 0.0F;
                                    // The first statistics entry with the same ObjectID supplies
                                    // the value; columns with no match keep 0.
                                    if (colObjID == grStats.StatisticsPriISO[grStatsObjIndex].ObjectID)
                                    {
                                        for (int subValIndex = 0; subValIndex < grStats.StatisticsPriISO[grStatsObjIndex].Values.Length; subValIndex++)
                                        {
                                            valueSum += grStats.StatisticsPriISO[grStatsObjIndex].Values[subValIndex];
                                        }
                                        // Plain mean of the entry's values; example: 1, 2 and 3
                                        // give 2. An empty Values array gives NaN.
                                        float averageValue = valueSum / grStats.StatisticsPriISO[grStatsObjIndex].Values.Length;
                                        strCont.subItemsArray[col - 1] = averageValue;
                                        break;
                                    }
                                }
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Daily)
                    {
                        // Same ObjectID matching and averaging as the hourly branch, over the
                        // daily groups.
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Daily.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Daily[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Daily[i].ToString();
                            strCont.subItemsArray = new float[listView.Columns.Count - 1];
                            for (int col = 1; col < listView.Columns.Count; col++)
                            {
                                //get itemId from listView
                                IDeviceObject colIdObject = listView.Columns[col].Tag as IDeviceObject;
                                int colObjID = colIdObject.ObjectID;
                                for (int grStatsObjIndex = 0; grStatsObjIndex < grStats.StatisticsPriISO.Length; grStatsObjIndex++)
                                {
                                    float valueSum = 0.0F;
                                    if (colObjID == grStats.StatisticsPriISO[grStatsObjIndex].ObjectID)
                                    {
                                        for (int subValIndex = 0; subValIndex < grStats.StatisticsPriISO[grStatsObjIndex].Values.Length; subValIndex++)
                                        {
                                            valueSum += grStats.StatisticsPriISO[grStatsObjIndex].Values[subValIndex];
                                        }
                                        float averageValue = valueSum / grStats.StatisticsPriISO[grStatsObjIndex].Values.Length;
                                        strCont.subItemsArray[col - 1] = averageValue;
                                        break;
                                    }
                                }
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Monthly)
                    {
                        // Same ObjectID matching and averaging as the hourly branch, over the
                        // monthly groups.
                        StreamDisplayValuesContainerBundle bundle = new StreamDisplayValuesContainerBundle();
                        for (int i = 0; i < rptObject.StreamStats[streamStatsIndexNum].Monthly.Count; i++)
                        {
                            ReportFormatting.GroupStatistics grStats = rptObject.StreamStats[streamStatsIndexNum].Monthly[i];
                            StreamDisplayaluesContainer strCont = new StreamDisplayaluesContainer();
                            strCont.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Monthly[i].ToString();
                            strCont.subItemsArray = new float[listView.Columns.Count - 1];
                            for (int col = 1; col < listView.Columns.Count; col++)
                            {
                                //get itemId from listView
                                IDeviceObject colIdObject = listView.Columns[col].Tag as IDeviceObject;
                                int colObjID = colIdObject.ObjectID;
                                for (int grStatsObjIndex = 0; grStatsObjIndex < grStats.StatisticsPriISO.Length; grStatsObjIndex++)
                                {
                                    float valueSum = 0.0F;
                                    if (colObjID == grStats.StatisticsPriISO[grStatsObjIndex].ObjectID)
                                    {
                                        for (int subValIndex = 0; subValIndex < grStats.StatisticsPriISO[grStatsObjIndex].Values.Length; subValIndex++)
                                        {
                                            valueSum += grStats.StatisticsPriISO[grStatsObjIndex].Values[subValIndex];
                                        }
                                        float averageValue = valueSum / grStats.StatisticsPriISO[grStatsObjIndex].Values.Length;
                                        strCont.subItemsArray[col - 1] = averageValue;
                                        break;
                                    }
                                }
                            }
                            bundle.bundleOfArrays.Add(strCont);
                            listView.Items.Add(formatViewItem(strCont));
                        }
                    }
                    // Sizing runs once after whichever schedule branch filled the rows.
                    listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    this.Cursor = oldCursor;
                }
            }
            // Ends the batch update started at the top, whether or not any rows were added.
            listView.EndUpdate();
        }
        /// <param name="field"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        private ListViewItem.ListViewSubItem _formatObject(object field, edbDataTypeCode dt)
        {
            // The raw value is kept in Tag so the comparer can sort this column by number.
            ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
            lvsi.Tag = field;
            if (field != null)
            {
                Type t = field.GetType();
                // is field an enum?
                if (field is Enum)
                {
                    lvsi.Text = Enum.GetName(t, field);
                }
                else
                {
                    switch (dt)
                    {
                        case edbDataTypeCode.AnalysisTicks:
                            // The float branches unbox with a float cast, so they expect the item
                            // to be a boxed float; any other boxed type throws
                            // InvalidCastException. Example: 30 ticks show as "2.00".
                            lvsi.Text = string.Format("{0:F2}", (float)field / 15.0f);
                            break;
                        case edbDataTypeCode.Bit0:
                        case edbDataTypeCode.Bit1:
                        case edbDataTypeCode.Bit2:
                        case edbDataTypeCode.Bit3:
                        case edbDataTypeCode.Bit4:
                        case edbDataTypeCode.Bit5:
                        case edbDataTypeCode.Bit6:
                        case edbDataTypeCode.Bit7:
                            // Each bit type shows "Off" for zero and "On" for any other value.
                            lvsi.Text = ((float)field == 0.0f) ? "Off" : "On";
                            break;
                        case edbDataTypeCode.Float:
                        case edbDataTypeCode.Double:
                        case edbDataTypeCode.Accum:
                        case edbDataTypeCode.Average:
                        case edbDataTypeCode.FixedFloat:
                            lvsi.Text = DTSingle.Format((float)field);
                            break;
                        case edbDataTypeCode.BoardTempF:
                        case edbDataTypeCode.BoardTempC:
                            lvsi.Text = DTSingle.Format((float)field);
                            break;
                        case edbDataTypeCode.Date:
                            // Date, DateUS and Time values are unboxed as Int32 before conversion
                            // to text.
                            lvsi.Text = Mibedor.Devices.Utilities.Formatting.DeviceDateToString((Int32)field);
                            break;
                        case edbDataTypeCode.DateUS:
                            lvsi.Text = Mibedor.Devices.Utilities.Formatting.DeviceDateUSToString((Int32)field);
                            break;
                        case edbDataTypeCode.Time:
                            lvsi.Text = Mibedor.Devices.Utilities.Formatting.DeviceTimeToString((Int32)field);
                            break;
                        case edbDataTypeCode.UInt64:
                            lvsi.Text = DTSingle.Format((float)field);
                            break;
                        case edbDataTypeCode.Timestamp:
                            // A timestamp stored as a float is truncated to UInt32 ticks and
                            // formatted as a ClassE timestamp.
                            UInt32 ticks = (UInt32)(float)field;
                            lvsi.Text = DTTimestamp.Format(ticks, DeviceClass.ClassE);
                            break;
                        case edbDataTypeCode.Byte:
                        case edbDataTypeCode.SByte:
                        case edbDataTypeCode.UInt16:
                        case edbDataTypeCode.Int16:
                        case edbDataTypeCode.UInt32:
                        case edbDataTypeCode.Int32:
                        case edbDataTypeCode.String:
                        case edbDataTypeCode.Int64:
                            // Integer and string types fall back to the value's own ToString.
                            lvsi.Text = field.ToString();
                            break;
                        case edbDataTypeCode.TimerTicks:
                            lvsi.Text = Formatting.DeviceTicks10HzToString((float)field);
                            break;
                        default:
                            // Data types not listed above show a fixed placeholder instead of a
                            // value.
                            lvsi.Text = "Unknown Data Type";
                            break;
                    }
                }
            }
            else
            {
                // A null item shows a placeholder and its Tag stays null.
                lvsi.Text = "Empty Field";
            }
            return lvsi;
        }
        /// <summary>
        /// Sets the min and max timestamps to bracket the current local day.
        /// </summary>
        private void _getTimestamps()
        {
            // Both bounds are built from separate reads of the current time, so each uses the
            // local date at the moment it is computed.
            System.DateTime dt = System.DateTime.Now;
            dt = new System.DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);  //use local midnight as begin
            minimumTs = DTTimestamp.ConvertToTimestamp(dt);
            dt = System.DateTime.Now;
            dt = new System.DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59);//use local 2359 as end
            maximumTs = DTTimestamp.ConvertToTimestamp(dt);
        }

        /// <summary>
        /// Format the ListViewItem into a Tag, with a DateTimeString subItem.
        /// </summary>
        /// <param name="vi"></param>
        private ListViewItem formatViewItem(IArchiveRecord vi)
        {
            // Same layout as formatListviewItem: raw timestamp in Tag, optional Index cell, then
            // one cell per tagged data column.
            ListViewItem lvi = new ListViewItem(DTTimestamp.Format(vi.Timestamp, DeviceClass.ClassE));
            lvi.SubItems[0].Tag = vi.Timestamp;
            lvi.Tag = vi.Timestamp;
            if (hasIndexColumn)
            {
                lvi.SubItems.Add(vi.Ordinal.ToString());
                lvi.SubItems[lvi.SubItems.Count - 1].Tag = vi.Ordinal;
            }

            // Record item i goes under column i plus 1, or i plus 2 when an Index column is
            // present.
            int offset = hasIndexColumn ? 2 : 1;
            for (int i = 0; i < vi.Items.Length; i++)
            {
                if (listView.Columns[i + offset].Tag is IVariableAttribute)
                {
                    IVariableAttribute iva = listView.Columns[i + offset].Tag as IVariableAttribute;
                    lvi.SubItems.Add(_formatObject(vi.Items[i], iva.Section.App.GetDataType(iva.Attribute)));
                }
            }
            return lvi;
        }
        /// <summary>
        /// Formats the items for inclusion in the listViewItem for a list of pre-archived components
        /// </summary>
        /// <param name="vi"></param>
        private ListViewItem formatViewItem(StreamDisplayaluesContainer vi)
        {
            // Strips the schedule prefix from the group label and shortens its range marker;
            // example: "Daily :A<->B" becomes "A-B".
            string timestampString = vi.Timestamp.Replace("Hourly :", "");
            timestampString = timestampString.Replace("Daily :", "");
            timestampString = timestampString.Replace("Monthly :", "");
            timestampString = timestampString.Replace("<->", "-");
            ListViewItem lvi = new ListViewItem(timestampString);  // add the formatted timestamp
            // The unmodified label stays in Tag; a string Tag makes the comparer fall back to
            // comparing text.
            lvi.Tag = vi.Timestamp;  //now add all the other items to the list view item
            for (int i = 0; i < vi.subItemsArray.Length; i++)
            {
                // Each averaged value is shown with float.ToString and no Tag.
                lvi.SubItems.Add(vi.subItemsArray[i].ToString());
            }
            return lvi;
        }

        /// <summary>
        /// Channel a fromTime to 00:00:00
        /// </summary>
        /// <param name="fromTime"></param>
        /// <returns></returns>
        private DateTime roundFromDate(DateTime fromTime)
        {
            int h = fromTime.Hour;
            int d = fromTime.Day;
            int m = fromTime.Month;
            int y = fromTime.Year;

            // Keeps only the calendar day of fromTime and sets the time to midnight.
            return new DateTime(y, m, d, 0, 0, 0);
        }

        /// <summary>
        /// Channel a ToTime to 23:59:59
        /// </summary>
        /// <param name="toTime"></param>
        /// <returns></returns>
        private DateTime roundToDate(DateTime toTime)
        {
            int h = toTime.Hour;
            int d = toTime.Day;
            int m = toTime.Month;
            int y = toTime.Year;
            // offsetSec plus h minus 1 is always 23; example: h = 14 gives 10, and 10 + 14 - 1 =
            // 23, so the result is 23:59:59 of the same day.
            int offsetSec = 24 - h;

            return new DateTime(y, m, d, (offsetSec + h - 1), 59, 59);
        }
        /// <summary>
        /// As quickly as we can, resize columns to get everything in to view.
        /// </summary>
        public void AutoSizeColumnsForTabPage()
        {
            // Sizes every column to its header text only, not to cell content.
            listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// Sends data contained within tabpage to excel
        /// </summary>
        public void SendToExcel()
        {
            // The progress bar runs from 0 to the number of rows being exported.
            mainform.ProgressMin = 0.0F;
            mainform.ProgressMax = listView.Items.Count;
            mainform.ProgressVal = 0.0F;

            Microsoft.Office.Interop.Excel.Application xlApp;
            Workbook wb;
            Worksheet ws = null;
            Range uaRange;

            try
            {
                // Creates the COM object registered under the given CLSID and casts it to the
                // Excel Application interface.
                xlApp =
                    (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(
                         Marshal.GetTypeFromCLSID(
                             new Guid("00024500-0000-0000-C000-000000000046")));
                // Excel is shown before the cells are filled, so the user can watch the rows
                // arrive.
                xlApp.Visible = true;
                wb = xlApp.Workbooks.Add("");
                ws = (Worksheet)wb.ActiveSheet;
                ws.Cells.Style.HorizontalAlignment = XlHAlign.xlHAlignCenter;

                // Row 0 writes the headers and rows 1 to N write the items; Excel cells are
                // 1-based, hence rowCnt + 1 and cellCnt starting at 1.
                for (int rowCnt = 0; rowCnt < listView.Items.Count + 1; rowCnt++)
                {
                    // The progress bar is updated only once the row count reaches ten or more
                    // beyond the current progress value.
                    if (rowCnt >= (mainform.ProgressVal + 10.0F))
                    {
                        mainform.ProgressUpdate(rowCnt);
                    }
                    int cellCnt = 1;

                    for (int columnCnt = 0; columnCnt < listView.Columns.Count; columnCnt++)
                    {
                        if (rowCnt == 0)
                        {
                            string str = listView.Columns[columnCnt].Text ?? "";
                            ws.Cells[rowCnt + 1, cellCnt] = str ?? "";
                        }
                        else
                        {
                            // Reads one cell per column, so every item must have at least as many
                            // subitems as the list has columns.
                            string str = listView.Items[rowCnt - 1].SubItems[columnCnt].Text ?? "";
                            ws.Cells[rowCnt + 1, cellCnt] = str ?? "";
                        }
                        cellCnt++;
                    }
                }        
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged, which skips the AutoFit below.
                throw;
            }
            if (ws != null)
            {
                // Fits every column to its content once all cells are written.
                ws.Columns.AutoFit();
            }
        }

        /// <summary>
        /// Public call to notify ArchiveReader to finish.
        /// </summary>
        public void abortCurrentRead()
        {
            // Only sets the flag; OnRecieveRecords calls Abort on the reader at its next callback.
            abortTask = true;
        }

        #region IComparer class
        /// <summary>
        /// Comparer class to support ListView column clicking, ascending/descending order swap.
        /// </summary>
        private class ListViewItemComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Index of the subitem being compared.
            /// </summary>
            int col;

            /// <summary>
            /// Column number to sort at, ascending or descending.
            /// </summary>
            /// <param name="column"></param>
            /// <param name="invert"></param>
            public ListViewItemComparer(int column, bool invert, ListView lv)
            {
                col = column;
                inv = invert;
                // The first row's subitem Tag decides the mode: a non-null, non-string Tag selects
                // numeric comparison, and an empty list selects text.
                object obj = (lv.Items.Count > 0) ? lv.Items[0].SubItems[col].Tag : null;
                canCompare = (obj != null) && (!(obj is string));
            }

            bool canCompare;
            bool inv;

            /// <summary>
            /// IComparer interface.
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                int returnVal = 0;
                // Both arguments are cast to ListViewItem, so the comparer only works inside a
                // ListView's sort.
                ListViewItem.ListViewSubItem s1 = ((ListViewItem)x).SubItems[col];
                ListViewItem.ListViewSubItem s2 = ((ListViewItem)y).SubItems[col];
                double f1 = 0.0, f2 = 0.0;
                if (canCompare)
                {
                    try
                    {
                        // Tags are converted to double; if either conversion fails, this comparer
                        // switches to text comparison for all later calls.
                        f1 = Convert.ToDouble(s1.Tag);
                        f2 = Convert.ToDouble(s2.Tag);
                    }
                    catch
                    {
                        canCompare = false;
                    }
                }
                // Text mode uses string.Compare on the cell text; numeric mode returns 0 for equal
                // values and 1 or -1 otherwise.
                if (!canCompare)
                    returnVal = string.Compare(s1.Text, s2.Text);
                else if (f1 != f2)
                    returnVal = (f1 > f2) ? 1 : -1;

                // Inversion flips the sign, so with invert true the larger value sorts first.
                return inv ? returnVal * -1 : returnVal;
            }
        }
        #endregion

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on an explicit dispose, then lets the TabPage
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the empty components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
