/*
 * Reads records from one user archive on the device and shows them in a list view whose columns
 * depend on the page type. The constructor builds the columns and starts an ArchiveReader. The
 * reader sends progress to onProgressUpdate and batches of records to OnRecieveRecords. Once the
 * read is complete, OnRecieveRecords builds report statistics from the records and calls one of
 * the two refreshListView overloads to fill the rows. The fields abortTask, timeFilerOn,
 * fromTimeStamp, toTimestamp, items and streamStatsIndexNum carry state between the buttons, the
 * reader callback and the refresh code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using ArchivePageType = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.ArchivePageType;
using ArchiveDataType = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.ArchiveDataType;
using Mibedor.Devices.Utilities;
using EntireReport = Mibedor.Devices.ReportFormatting.EntireReport;
using StreamStatistics = Mibedor.Devices.ReportFormatting.StreamStatistics;
using GroupStatistics = Mibedor.Devices.ReportFormatting.GroupStatistics;
using AnalysisCycle = Mibedor.Devices.ReportFormatting.AnalysisCycle;
using Mibedor.Devices.Drawing;
using static Mibedor.ICE.MFC.Services.DrawingTools;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using DeviceEvents = Mibedor.Devices.DeviceEvents;



namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    #region ArchivePage

    /// <summary>
    /// Holds one archive page. Rows are rebuilt from scratch after each completed read. The list
    /// view passed to the constructor becomes a child of panelTableContainer and is used by every
    /// fill and export path.
    /// </summary>
    internal class UserControl_ArchivesWindowSubPg : GCUserControl
    {
        /// <summary>
        /// Smallest and largest record timestamps of the last completed read, found in
        /// OnRecieveRecords. They start at UInt32.MaxValue and 0, so the first record replaces
        /// both. Example: timestamps 500, 200 and 900 give 200 and 900.
        /// </summary>
        UInt32 minTsItems; UInt32 maxTsItems;
        /// <summary>
        /// The archive being read, taken from the constructor's object argument with an as-cast, so
        /// it is null when that object is not an IUserArchive. The Read methods check it for null,
        /// and its Array of fields supplies the column tags.
        /// </summary>
        IUserArchive iUserArch = null;
        /// <summary>
        /// The list view shown in the page, supplied by the caller. Its Tag carries the schedule
        /// value that refreshListView casts to edbSchedule, and its text also forms the last part
        /// of the title.
        /// </summary>
        ListView listView = null;
        /// <summary>
        /// minimumTs and maximumTs hold today's first and last second as device timestamps, set by
        /// _getTimestamps. items keeps the reader of the last completed read so refreshListView can
        /// walk its records again through ResetIndex. recsToLoad is the count given to the
        /// constructor, where -1 asks init for 20 records.
        /// </summary>
        UInt32 minimumTs; UInt32 maximumTs; ArchiveReader items; int recsToLoad = 0;
        /// <summary>
        /// Chooses which columns initListViewBuilder creates, which title text getPageTypeString
        /// returns and which refresh branch fills the rows. It is set once, in the constructor.
        /// </summary>
        ArchivePageType pageType = ArchivePageType.invalid;
        /// <summary>
        /// Inclusive bounds of the time filter, rounded to whole days by the ranged
        /// ReadRecsForArchSubWindow. They are compared against only while timeFilerOn is true.
        /// </summary>
        UInt32 fromTimeStamp; UInt32 toTimestamp;
        /// <summary>
        /// Set by initListViewBuilder from its alms argument. When true, the builder adds a single
        /// column titled from Language.Name and tagged with the first field.
        /// </summary>
        Boolean isAlarmReader = false;
        /// <summary>
        /// Device class of the connected link, read in the constructor and passed to DTTimestamp so
        /// timestamps convert and format according to that class. ClassA is only the value held
        /// before the constructor assigns it.
        /// </summary>
        private DeviceClass devClass = DeviceClass.ClassA;

        /// <summary>
        /// Builds only the designer controls. The archive, list view and page type stay at their
        /// defaults, and no read is started.
        /// </summary>
        public UserControl_ArchivesWindowSubPg()
        {

            InitializeComponent();
        }
        /// <summary>
        /// Connects the page to one archive and one list view, then starts the first read. The
        /// order of steps matters: the fields must be set before the title is built and before init
        /// runs, because getPageTypeString reads pageType and init reads iUserArch, listView and
        /// recsToLoad. Example title: an archive whose ToString is "S1", a Components page and a
        /// list view Tag of Hourly give "S1-Components-Hourly". A Tag of "Invalid" gives
        /// "S1-Components-" instead.
        /// </summary>
        public UserControl_ArchivesWindowSubPg(object _iArchive, ListView _listView, int _recsToLoad, Mibedor.ICE.MFC.Desktop.MainFormGC _mainFrom, ArchivePageType _pageType)
        {
            InitializeComponent();
            this.devClass = _mainFrom.IApp.Link.Class;
            iUserArch = _iArchive as IUserArchive;
            listView = _listView;
            recsToLoad = _recsToLoad;
            this.dg = _mainFrom;
            pageType = _pageType;

            string titleTag = string.Empty;
            if (listView.Tag.ToString() != "Invalid")
                titleTag = listView.Tag.ToString() ?? "";
            else
                titleTag = string.Empty;

            string theText = _iArchive.ToString() + "-" + getPageTypeString() + "-" + titleTag;
            labelArchivesTitle.Text = theText;

            // One ToolTip instance serves all four icon buttons.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.button_AutofitIcon, "Autofit Columns");
            toolTip1.SetToolTip(this.button_CopyToExcelIcon, "Send to Excel");
            toolTip1.SetToolTip(this.button_PrintArchiveIcon, "Print");
            toolTip1.SetToolTip(this.button_ReadRefreshIcon, "Read Records From Device");

            // The list view is moved into the table panel and stretched to fill it. Details view
            // is needed so that the columns and sub-items built later are shown.
            this.panelTableContainer.Controls.Add(listView);
            listView.Dock = DockStyle.Fill;
            listView.ForeColor = System.Drawing.Color.Black;
            listView.View = System.Windows.Forms.View.Details;

            init();
        }
        /// <summary>
        /// Maps pageType to the middle part of the title. For example, Calculations_ISOPri gives
        /// "Pri Calcs" and Calculations_GPA gives "Calcs". The invalid value and any value not
        /// listed give an empty string.
        /// </summary>
        private String getPageTypeString()
        {
            switch (pageType)
            {
                case ArchivePageType.Components:
                    {
                        return "Components";
                    }
                case ArchivePageType.Calculations_ISOPri:
                    {
                        return "Pri Calcs";
                    }
                case ArchivePageType.Calculations_ISOSec:
                    {
                        return "Sec Calcs";
                    }
                case ArchivePageType.Calculations_GPA:
                    {
                        return "Calcs";
                    }
                case ArchivePageType.OvenDiags:
                    {
                        return "Oven Diags";
                    }
                case ArchivePageType.AnalysisOnly:
                    {
                        return "Analysis";
                    }
                case ArchivePageType.invalid:
                    {
                        return string.Empty;
                    }
                default:
                    {
                        return string.Empty;
                    }


            }
        }
        /// <summary>
        /// Runs when the page is left. It sets abortTask so the next reader callback aborts a read
        /// still in progress, and it empties the rows before the base check decides whether leaving
        /// is allowed.
        /// </summary>
        public override Boolean ValidateBeforeLeaving()
        {
            abortTask = true;
            listView.Items.Clear();
            return base.ValidateBeforeLeaving();
        }
        public override Boolean OnShowing()
        {
            return base.OnShowing();
        }
        /// <summary>
        /// Empty override. Because base.OnLoad is not called, whatever the base class does on load
        /// does not run for this page.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
        }
        /// <summary>
        /// Rebuilds the columns and starts a read of the count given to the constructor, using the
        /// same -1 rule as the overload below.
        /// </summary>
        void init()
        {
            // Columns are rebuilt before every read so that refreshed rows line up with the field
            // order. includeIndex and alms are both false here, so data columns follow the
            // Timestamp column directly.
            initListViewBuilder(iUserArch.Array, listView, false, false);
            if (iUserArch != null)
            {
                ArchiveReader readArchs;
                if (recsToLoad == -1)
                {
                    // The reader gets start position 0, the record count, OnRecieveRecords as the
                    // record callback and onProgressUpdate as the progress callback. Launch then
                    // begins the read.
                    readArchs = new ArchiveReader(iUserArch, this.OnRecieveRecords, 0, 20, this.onProgressUpdate);

                }
                else
                {
                    readArchs = new ArchiveReader(iUserArch, this.OnRecieveRecords, 0, recsToLoad, this.onProgressUpdate);

                }
                readArchs.Launch();
            }
        }
        /// <summary>
        /// Same steps as init(), but the count is passed in. Both ReadRecsForArchSubWindow
        /// overloads use this version, so the count typed by the user replaces the constructor's
        /// count.
        /// </summary>
        void init(int _recsToLoad)
        {
            initListViewBuilder(iUserArch.Array, listView, false, false);
            if (iUserArch != null)
            {
                ArchiveReader readArchs;
                // A value of -1 in the argument requests a default read of 20 records.
                if (_recsToLoad == -1)
                {
                    readArchs = new ArchiveReader(iUserArch, this.OnRecieveRecords, 0, 20, this.onProgressUpdate);

                }
                else
                {
                    readArchs = new ArchiveReader(iUserArch, this.OnRecieveRecords, 0, _recsToLoad, this.onProgressUpdate);

                }
                readArchs.Launch();
            }
        }
        /// <summary>
        /// Rebuilds the list view's columns for the current pageType. Column 0 is always Timestamp,
        /// added by InitializeColumns. The other columns come from the archive fields, from the
        /// calculation children returned by getCalcArray, or from both. Each column's Tag keeps the
        /// object later used to find that column's values. Page types such as Calculations_GPA or
        /// invalid match no branch and keep only the Timestamp column.
        /// </summary>
        void initListViewBuilder(TDeviceArray<IVariableAttribute> fields, ListView listView, Boolean includeIndex, Boolean alms)
        {
            InitializeColumns(listView, includeIndex);


            isAlarmReader = alms;


            if (isAlarmReader)
            {
                // In alarm mode only one extra column is added. It is tagged with the first field,
                // and its title comes from Language.Name.
                ColumnHeader column = new ColumnHeader();
                column.Text = Language.Name(300);
                column.Name = string.Format("Column{0}", 0);
                column.Tag = fields[0];
                listView.Columns.Add(column);
            }
            else
            {

                // Pri and Sec pages take their columns from entries 4 and 5 of getCalcArray. Each
                // column's Tag is the child object, whose ObjectID refreshListView later matches
                // against the ISO statistics of the same group.
                if (pageType == ArchivePageType.Calculations_ISOPri)
                {
                    IDeviceObject[] CalcArray1 = getCalcArray();

                    for (Int32 index = 0; index < CalcArray1[4].Children.Length; index++)
                    {
                        IDeviceObject item = CalcArray1[4].Children[index];

                        ColumnHeader column = new ColumnHeader();
                        column.Text = CalcArray1[4].Children[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = CalcArray1[4].Children[index];
                        listView.Columns.Add(column);



                    }
                }
                else if (pageType == ArchivePageType.Calculations_ISOSec)
                {
                    IDeviceObject[] CalcArray2 = getCalcArray();
                    for (Int32 index = 0; index < CalcArray2[5].Children.Length; index++)
                    {
                        IDeviceObject item = CalcArray2[5].Children[index];

                        ColumnHeader column = new ColumnHeader();
                        column.Text = CalcArray2[5].Children[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = CalcArray2[5].Children[index];
                        listView.Columns.Add(column);



                    }

                }
                else if (pageType == ArchivePageType.OvenDiags || pageType == ArchivePageType.Components)
                {
                    // Oven Diags and Components pages get one column per archive field, in field
                    // order, each tagged with its IVariableAttribute. formatViewItem relies on
                    // that order to put field i in column i plus its offset.
                    for (Int32 index = 0; index < fields.Count; index++)
                    {
                        ColumnHeader column = new ColumnHeader();
                        column.Text = fields[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = fields[index];
                        listView.Columns.Add(column);

                    }
                }
                else if (pageType == ArchivePageType.AnalysisOnly)
                {
                    // AnalysisOnly lays out three groups in order: archive fields, then the Pri
                    // children, then the Sec children. customColumnHeader.Tag2 marks each column's
                    // group so the refresh code knows which statistics list to search. Column
                    // names restart at Column0 in each group, so the code here finds columns by
                    // position and Tag rather than by Name.
                    IDeviceObject[] CalcArray1 = getCalcArray();
                    for (Int32 index = 0; index < fields.Count; index++)
                    {

                        customColumnHeader column = new customColumnHeader();
                        column.Text = fields[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = fields[index];
                        column.Tag2 = ArchiveDataType.Component;
                        listView.Columns.Add(column);
                    }
                    for (Int32 index = 0; index < CalcArray1[4].Children.Length; index++)
                    {
                        IDeviceObject item = CalcArray1[4].Children[index];

                        customColumnHeader column = new customColumnHeader();
                        column.Text = CalcArray1[4].Children[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = CalcArray1[4].Children[index];
                        column.Tag2 = ArchiveDataType.CalculationIsoPri;
                        listView.Columns.Add(column);



                    }
                    for (Int32 index = 0; index < CalcArray1[5].Children.Length; index++)
                    {
                        IDeviceObject item = CalcArray1[5].Children[index];

                        customColumnHeader column = new customColumnHeader();
                        column.Text = CalcArray1[5].Children[index].ObjectName;
                        column.Name = string.Format("Column{0}", index);
                        column.Tag = CalcArray1[5].Children[index];
                        column.Tag2 = ArchiveDataType.CalculationIsoSec;
                        listView.Columns.Add(column);



                    }
                }
            }

            // Applied last so every column, including Timestamp, gets its alignment and a width
            // based on its header.
            SetColumnAlign(listView);
        }
        /// <summary>
        /// Centers every column except the last, which is left aligned, and sizes each one to its
        /// header text. Example: with columns Timestamp, A and B, Timestamp and A are centered and
        /// B is left aligned.
        /// </summary>
        void SetColumnAlign(ListView listView)
        {
            for (Int32 index = 0; index < listView.Columns.Count; index++)
            {
                if (index < listView.Columns.Count - 1)
                {
                    listView.Columns[index].TextAlign = HorizontalAlignment.Center;
                    listView.Columns[index].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                else
                {
                    listView.Columns[index].TextAlign = HorizontalAlignment.Left;
                    listView.Columns[index].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            // Clearing the sorter here matters. refreshListView installs its newest-first comparer
            // only when ListViewItemSorter is null, so each rebuild of the columns lets the next
            // refresh sort again.
            listView.Sorting = SortOrder.None;
            listView.ListViewItemSorter = null;

        }
        /// <summary>
        /// Clears all columns and starts over with Timestamp, then adds Index when includeIndex is
        /// true. hasIndexColumn records that choice for the row formatters.
        /// </summary>
        void InitializeColumns(ListView listView, Boolean includeIndex)
        {
            listView.Columns.Clear();
            listView.Columns.Add("Timestamp");
            if (includeIndex)
                listView.Columns.Add("Index");
            hasIndexColumn = includeIndex;
        }
        /// <summary>
        /// Takes the first non-null child of the Results_Stream section that is an array.
        /// GetAbsObject with this archive's stream ordinal then picks that stream's object, and its
        /// active children are returned as the calculation groups.
        /// </summary>
        private IDeviceObject[] getCalcArray()
        {
            IDeviceArray arr = null;
            IDeviceSection section = this.dg.IApp[SectionCode.Results_Stream] as IDeviceSection;
            for (Int32 index = 0; index < section.Children.Length; index++)
            {
                if (section.Children[index] != null && section.Children[index].IsArray)
                {
                    arr = section.Children[index] as IDeviceArray;
                    break;
                }
            }
            // The stream ordinal comes from matching the archive name against the configured
            // streams. getAssoc_Stream returns -1 when no name matches.
            Int32 indexStreamOrdinal = getAssoc_Stream();

            {
                IDeviceObject streamObject = arr.GetAbsObject(indexStreamOrdinal) as IDeviceObject;


                // Callers read entries 4 and 5 of this array for the Pri and Sec calculation
                // children, following the layout listed below.
                IDeviceObject[] calcArray = streamObject.GetActiveChildren();

                //0 SequenceTeam  - index0
                //1 AnalysisTeam
                // 2 PhysPropsTeam
                //3 Calculations Basic
                //4 Calculations Iso Pri
                //5 Calculations Iso Sec 
                //6 Calculations GPA
                //7 Comps
                //8 CeppCalcs
                //9 SG2Reistance
                //10 C2PredQReistance
                //11 C1Reistance

                return calcArray;
            }

        }
        /// <summary>
        /// Finds the stream whose Name equals the archive's Name and returns that stream's Ordinal.
        /// The first match wins, and -1 means no stream has that name. Example: an archive named
        /// "Stream 2" and a stream of that name with Ordinal 1 gives 1.
        /// </summary>
        private Int32 getAssoc_Stream()
        {
            IProductStreams streams = this.dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            String userArchName = iUserArch.Name;

            //checking all sream names to see if they match the array name
            for (Int32 index = 0; index < streams.Array.Count; index++)
            {
                IProductStream stream = streams.Array[index];
                if (stream.Name == userArchName)
                {
                    return stream.Ordinal;
                }
            }
            return -1;
        }
        /// <summary>
        /// Maps reader progress onto the main form's progress values. Initialize sets the range to
        /// 0..value, Clear and Idle reset the value to 0, Update moves it to value, and Message is
        /// ignored. Example: Initialize with 50 followed by Update with 25 leaves the progress
        /// halfway.
        /// </summary>
        private void onProgressUpdate(CommProgressType typ, Int32 value, String message)
        {
            switch (typ)
            {
                case CommProgressType.Initialize:
                    {
                        this.dg.ProgressMin = 0;
                        this.dg.ProgressMax = value;
                        break;
                    }
                case CommProgressType.Clear:
                case CommProgressType.Idle:
                    {
                        this.dg.ProgressVal = 0;
                        break;
                    }
                case CommProgressType.Message:
                    break;
                case CommProgressType.Update:
                    {
                        this.dg.ProgressVal = value;
                        this.dg.ProgressUpdate(value);
                        // DoEvents lets the form handle pending window messages between updates,
                        // such as repaints and button clicks, while the read goes on.
                        Application.DoEvents();
                        break;
                    }
            }
        }
        /// <summary>
        /// Set by the Abort button and by ValidateBeforeLeaving, and cleared at the start of each
        /// new read. OnRecieveRecords checks it on every callback and, when it is set, asks the
        /// reader to abort.
        /// </summary>
        Boolean abortTask = false;
        /// <summary>
        /// Shared switch for the time filter. The check box and the ranged Read overload turn it
        /// on, and the plain Read overload turns it off. While it is on, every refresh path skips
        /// rows outside fromTimeStamp..toTimestamp.
        /// </summary>
        Boolean timeFilerOn = false;
        /// <summary>
        /// Mirrors whether InitializeColumns added the Index column. The row formatters use it to
        /// start data in column 2 instead of column 1.
        /// </summary>
        Boolean hasIndexColumn = false;
        /// <summary>
        /// Position, within the report's StreamStats, of the statistics for this archive's stream,
        /// found in OnRecieveRecords. The report overload of refreshListView fills no rows while
        /// this is -1.
        /// </summary>
        Int32 streamStatsIndexNum = -1;
        /// <summary>
        /// Callback from ArchiveReader, both for each batch and on completion. While the read runs,
        /// it only drains new records. Once IsComplete is true, it stores the reader in items,
        /// records the timestamp range, builds a one-stream report from the records, and calls the
        /// refresh overload that fits pageType.
        /// </summary>
        public void OnRecieveRecords(ArchiveReader pItems)
        {

            // Abort is requested on the reader, but this call still continues with the records
            // already received.
            if (abortTask)
            {
                pItems.Abort();
            }
            if (pItems.IsComplete)
            {
                // These start values let any real timestamp replace them. With no records, the
                // minimum stays at UInt32.MaxValue and the maximum stays at 0.
                minTsItems = UInt32.MaxValue;
                maxTsItems = 0;
                items = pItems;
                if (items != null)
                {
                    minTsItems = UInt32.MaxValue;
                    maxTsItems = 0;
                }
                for (Int32 index = 0; index < items.Length; index++)
                {
                    UInt32 ts = items[index].Timestamp;
                    if (minTsItems > ts)
                        minTsItems = ts;
                    if (maxTsItems < ts)
                        maxTsItems = ts;
                }


                IAnalysisResults liveResults = this.dg.IApp[SectionCode.Result_Analysis] as IAnalysisResults;
                IPivotTable PivotTable = this.dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                EntireReport rptObject = null;
                IUserArchive iArchive = iUserArch;
                // Oven Diags archives give -1 here, so they skip the report building below, and
                // rptObject and calTbl stay null. The OvenDiags page then uses the refresh
                // overload that needs neither of them.
                Int32 StreamIndex = getAssociatedStreamIndex(iArchive);
                IHybridSensorMoleComponentCalTable calTbl = null;
                if (StreamIndex != -1)
                {
                    IHybridAnalyses analyses = this.dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                    // The stream ordinal is used directly as the index into the analyses array.
                    // That analysis supplies the calibration table, through
                    // VirtualCalibrationTableIndex and the TCD sensor class, and the timed event
                    // table used for the report.
                    IHybridAnalysis anal = analyses.Array[StreamIndex];
                    Int32 VTIndex = anal.VirtualCalibrationTableIndex;
                    IHybridMoleComponentCalTables calTblText = this.dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    IHybridSensorMoleComponentCalTable CalTbl = calTblText.GetTable(VTIndex, edbSensorClass.TCD);
                    calTbl = CalTbl;
                    // arrgArray puts the calibration items in pivot-table order. Record value i is
                    // paired with arrgArray[i], so a record's value order must match that order.
                    List<IMoleComponentCalItem> arrgArray = rearrangeCalTable(calTbl);
                    ITimedEventTables TimedEventTbls = this.dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                    ITimedEventTable TimedEventTbl = TimedEventTbls.Tables[anal.TimedEventTableIndex];

                    //--construct AnalysisReportGroup ...Group A which is the set of all analyses in a single Live result archive
                    List<AnalysisReportGroup> groupList = new List<AnalysisReportGroup>();
                    //-----gather all the analysiResults in the group
                    for (Int32 index = 0; index < pItems.Length; index++)
                    {
                        UInt32 ts = pItems[index].Timestamp;

                        // This local items is a new DTArray for each record and is separate from
                        // the field items, which holds the reader.
                        DTArray<IAnalysisResultItem> items = new DTArray<IAnalysisResultItem>(pItems[index].Items.Length, liveResults);

                        //add the raw array as local wrapper 
                        for (Int32 i = 0; i < pItems[index].Items.Length; i++)
                        {
                            Object rawValue = pItems[index].Items[i];
                            TestLocalArchiveWrapper localAwa = new TestLocalArchiveWrapper(arrgArray[i], rawValue);


                            items.AddItem(localAwa);
                        }

                        //--Make the onlyLiveResults
                        IAnalysisResult onlyLiveResults = new LocalArchiveWapperContainer(items, ts, anal);


                        AnalysisReportGroup m_Group = new AnalysisReportGroup(this.dg.IApp, onlyLiveResults, CalTbl, TimedEventTbl);
                        groupList.Add(m_Group);





                    }
                    //this "report" only calculate one group of analyses ....the Live results analyses that were stored in memory
                    //use this as the "Report" i.e. contains all the stats and the MoleComponent collections etc...
                    rptObject = ReportFormatting.CreateReportObject(groupList, new Mibedor.ICE.MFC.Services.DrawingTools.Palette(this.CreateGraphics(), this.Font, this.ForeColor));



                    // CreateReportObject builds the statistics from all the groups, drawing with a
                    // Palette made from this control's graphics, font and fore color. The loop
                    // below then finds the entry for this archive's stream by its ordinal.
                    streamStatsIndexNum = -1;
                    //loop through StreamStats to find the stream that matches
                    for (Int32 index = 0; index < rptObject.StreamStats.Count; index++)
                    {
                        StreamStatistics stream = rptObject.StreamStats[index];
                        if (stream.Stream.Ordinal == StreamIndex)
                        {
                            // There is no break, so if several statistics share the ordinal the
                            // last one wins. If none match, the index stays -1. refreshListView
                            // uses this index into StreamStats.
                            streamStatsIndexNum = index;
                        }
                    }
                }

                // OvenDiags pages show raw records. Every other page type shows statistics, which
                // need the report and calibration table built above.
                if (pageType == ArchivePageType.OvenDiags)
                {

                    refreshListView();
                }
                else
                {
                    refreshListView(rptObject, calTbl);
                }
            }

            else
            {
                // While the read is still running, each new batch is drained from the reader. Rows
                // are added as they arrive only when the archive's ObjectName is "Oven Diags".
                // Other pages wait for the completed read and a full refresh.
                while (pItems.HasUnreadRecords)
                {


                    IArchiveRecord item = pItems.Next();
                    if (iUserArch.ObjectName == "Oven Diags")
                    {
                        listView.Items.Add(formateListviewItem(item));
                    }
                }
            }
        }
        /// <summary>
        /// Orders the calibration items by the pivot table: for each pivot property in turn, every
        /// item whose PivotID equals that property's Ordinal is appended. Example: pivot ordinals 3
        /// then 1, with items whose PivotIDs are 1, 3 and 3, give the two items with 3 first and
        /// then the item with 1. Items that match no property are left out, and an item that
        /// matches several properties appears once per match.
        /// </summary>
        private List<IMoleComponentCalItem> rearrangeCalTable(IHybridSensorMoleComponentCalTable calTbl)
        {
            IPivotTable PivotTable = this.dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            List<IMoleComponentCalItem> CalTableMoleComponentCalItems = new List<IMoleComponentCalItem>();

            for (int i = 0; i < PivotTable.Properties.Count; i++)
            {
                IPivotItem PPi = PivotTable.Properties[i];
                for (int j = 0; j < calTbl.Array.Count; j++)
                {
                    IMoleComponentCalItem CalTablei = calTbl.Array[j];
                    if (PPi.Ordinal == CalTablei.PivotID)
                    {
                        CalTableMoleComponentCalItems.Add(CalTablei);

                    }
                }

            }


            return CalTableMoleComponentCalItems;

        }
        /// <summary>
        /// Fills rows straight from the stored reader records; the OvenDiags page uses this
        /// version. Rows are added between BeginUpdate and EndUpdate so the control redraws once,
        /// and a wait cursor shows while they are added. With no stored records the list stays
        /// empty.
        /// </summary>
        void refreshListView()
        {
            listView.BeginUpdate();
            listView.Items.Clear();

            if (items != null && items.Length > 0)
            {
                // Sets minimumTs and maximumTs to the first and last second of the current day.
                _getTimestamps();

                Cursor old = Cursor;

                Cursor = Cursors.WaitCursor;
                // ResetIndex rewinds the reader so every stored record is walked again, including
                // records already shown while the read was in progress.
                items.ResetIndex();
                while (items.HasUnreadRecords)
                {
                    IArchiveRecord item = items.Next();
                    // Records stamped later than the current time are skipped, so a record with a
                    // future device timestamp is not shown.
                    UInt32 CIS_Time = DTTimestamp.ConvertToTimestamp(DateTime.Now);
                    if (item.Timestamp > CIS_Time)
                        continue;

                    // Both filter bounds are inclusive. With bounds 1000 and 2000, records at 1000
                    // and 2000 are shown and a record at 2001 is not.
                    if (timeFilerOn)
                    {
                        DateTime be = DTTimestamp.ConvertToDateTime(item.Timestamp, devClass);
                        DateTime ta = DTTimestamp.ConvertToDateTime(toTimestamp, devClass);
                        DateTime tt = DTTimestamp.ConvertToDateTime(fromTimeStamp, devClass);

                        if (item.Timestamp >= fromTimeStamp && item.Timestamp <= toTimestamp)
                        {
                            listView.Items.Add(formatViewItem(item));
                        }
                    }
                    else
                    {

                        listView.Items.Add(formatViewItem(item));
                    }
                }

                // The comparer is built after the rows exist, because it checks the first row's
                // Timestamp tag to decide whether to compare numerically. That tag is the raw
                // UInt32 timestamp, so sorting is numeric, and with invert set to true the newest
                // row comes first. Setting the property sorts the items at once.
                if (listView.ListViewItemSorter == null)
                {
                    listView.Columns[0].ImageIndex = 1;

                    listView.ListViewItemSorter = new ListViewItemComparer(0,true,  listView);
                }
                // Column 0 is sized to its content first, then all columns are sized to their
                // headers.
                listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                Cursor = old;
            }
            listView.EndUpdate();
        }
        /// <summary>
        /// Fills rows from the report statistics for every page type except OvenDiags. The stream
        /// record is found by ordinal so that its Normalize flag can choose between normalized and
        /// unnormalized values. Each page type and schedule builds StreamDisplayaluesContainer rows
        /// of averaged values and passes them to formatViewItem.
        /// </summary>
        void refreshListView(EntireReport rptObject, IHybridSensorMoleComponentCalTable CalTbl)
        {

            IProductStreams streams = this.dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            // The stream is found by the ordinal of the archive's associated stream.
            IHybridProductStream stream = null;
            Int32 streamOrdinal = getAssociatedStreamIndex(iUserArch);
            for (Int32 index = 0; index < streams.Array.Count; index++)
            {
                if (streams.Array[index].Ordinal == streamOrdinal)
                {
                    stream = streams.Array[index] as IHybridProductStream;
                    break;
                }
            }

            listView.BeginUpdate();
            listView.Items.Clear();

            // Nothing is shown unless a completed read exists and the statistics for the stream
            // were found.
            if (items != null && items.Length > 0 && streamStatsIndexNum != -1)
            {
                Cursor old = Cursor;

                Cursor = Cursors.WaitCursor;
                items.ResetIndex();

                if (pageType == ArchivePageType.Components)
                {

                    // listView.Tag selects which buckets of the stream statistics become rows: the
                    // Hourly, Daily or Monthly groups. Each GroupStatistics gives one row. The Tag
                    // must hold a boxed edbSchedule for this cast to succeed.
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Hourly)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Hourly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Hourly[m];


                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Hourly[m].ToString();
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Hourly[m].MinTicks);
                            // The row text comes from the group's ToString. The filter instead
                            // uses the group's MinTicks, read as a DateTime binary value and
                            // converted to a device timestamp, so a group is kept when its
                            // earliest time falls inside the range.
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            //Reminder (row indexs are"normal" column indexs start at 1->N)(to stay within bounds)
                            Single sum = 0;
                            // Components rows hold one averaged value per archive field. Column j,
                            // counted after Timestamp, writes to slot j - 1 of subItemsArray. For
                            // each cycle, the column's field is matched by object name to a
                            // calibration item. That item's PivotID indexes the Normalized or
                            // Unnormalized values, depending on the stream's Normalize flag.
                            ccontainer.subItemsArray = new Single[iUserArch.Array.Count]; //columns
                            for (Int32 i = 0; i < stats.MasterList.Count; i++)
                            {
                                for (Int32 j = 0; j <= iUserArch.Array.Count; j++)
                                {
                                    IVariableAttribute v = listView.Columns[j].Tag as IVariableAttribute;
                                    if (v != null)
                                    {
                                        IDeviceObject v2 = v.ReferenceObject;

                                        Int32 ObjectTableIndex = -1;
                                        for (Int32 z = 0; z < CalTbl.Array.Count; z++)
                                        {
                                            if (v2.ObjectName == CalTbl.Array[z].ToString())
                                            {
                                                ObjectTableIndex = CalTbl.Array[z].PivotID;
                                                break;
                                            }
                                        }

                                        AnalysisCycle Cycle = stats.MasterList[i];
                                        if (stream.Normalize)
                                        {
                                            sum = sum + Cycle.Normalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Normalized[ObjectTableIndex];
                                        }
                                        else
                                        {
                                            sum = sum + Cycle.Unnormalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Unnormalized[ObjectTableIndex];
                                        }
                                    }
                                }
                            }
                            // Turns the per-column totals into means over the group's cycles.
                            // Example: three cycles giving 1.0, 2.0 and 3.0 in a column make a
                            // total of 6.0, which becomes 2.0.
                            for (Int32 z = 0; z < ccontainer.subItemsArray.Length; z++)
                            {
                                Single Sum = ccontainer.subItemsArray[z];
                                Single avg = Sum / stats.MasterList.Count;
                                ccontainer.subItemsArray[z] = avg;
                            }

                            // containerBundle collects the rows built for this schedule, while the
                            // list view receives each row through formatViewItem.
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }
                    }
                    else if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Daily)
                    {
                        // Daily groups go through the same steps as the Hourly branch above.
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Daily.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Daily[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Daily[m].ToString();
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Daily[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            //Reminder (row indexs are"normal" column indexs start at 1->N)(to stay within bounds)
                            Single sum = 0;
                            ccontainer.subItemsArray = new Single[iUserArch.Array.Count]; //columns
                            for (Int32 i = 0; i < stats.MasterList.Count; i++)
                            {
                                for (Int32 j = 0; j <= iUserArch.Array.Count; j++)
                                {
                                    IVariableAttribute v = listView.Columns[j].Tag as IVariableAttribute;
                                    if (v != null)
                                    {
                                        IDeviceObject v2 = v.ReferenceObject;

                                        Int32 ObjectTableIndex = -1;
                                        for (Int32 z = 0; z < CalTbl.Array.Count; z++)
                                        {
                                            if (v2.ObjectName == CalTbl.Array[z].ToString())
                                            {
                                                ObjectTableIndex = CalTbl.Array[z].PivotID;
                                                break;
                                            }
                                        }

                                        AnalysisCycle Cycle = stats.MasterList[i];
                                        if (stream.Normalize)
                                        {
                                            sum = sum + Cycle.Normalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Normalized[ObjectTableIndex];
                                        }
                                        else
                                        {
                                            sum = sum + Cycle.Unnormalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Unnormalized[ObjectTableIndex];
                                        }
                                    }
                                }
                            }
                            for (Int32 z = 0; z < ccontainer.subItemsArray.Length; z++)
                            {
                                Single Sum = ccontainer.subItemsArray[z];
                                Single avg = Sum / stats.MasterList.Count;
                                ccontainer.subItemsArray[z] = avg;
                            }

                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }
                    }
                    else if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Monthly)
                    {

                        // Monthly groups go through the same steps as the Hourly branch above.
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Monthly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Monthly[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Monthly[m].ToString();
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Monthly[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            //Reminder (row indexs are"normal" column indexs start at 1->N)(to stay within bounds)
                            Single sum = 0;
                            ccontainer.subItemsArray = new Single[iUserArch.Array.Count]; //columns
                            for (Int32 i = 0; i < stats.MasterList.Count; i++)
                            {
                                for (Int32 j = 0; j <= iUserArch.Array.Count; j++)
                                {
                                    IVariableAttribute v = listView.Columns[j].Tag as IVariableAttribute;
                                    if (v != null)
                                    {
                                        IDeviceObject v2 = v.ReferenceObject;

                                        Int32 ObjectTableIndex = -1;
                                        for (Int32 z = 0; z < CalTbl.Array.Count; z++)
                                        {
                                            if (v2.ObjectName == CalTbl.Array[z].ToString())
                                            {
                                                ObjectTableIndex = CalTbl.Array[z].PivotID;
                                                break;
                                            }
                                        }

                                        AnalysisCycle Cycle = stats.MasterList[i];
                                        if (stream.Normalize)
                                        {
                                            sum = sum + Cycle.Normalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Normalized[ObjectTableIndex];
                                        }
                                        else
                                        {
                                            sum = sum + Cycle.Unnormalized[ObjectTableIndex];
                                            ccontainer.subItemsArray[j - 1] = ccontainer.subItemsArray[j - 1] + Cycle.Unnormalized[ObjectTableIndex];
                                        }
                                    }
                                }
                            }
                            for (Int32 z = 0; z < ccontainer.subItemsArray.Length; z++)
                            {
                                Single Sum = ccontainer.subItemsArray[z];
                                Single avg = Sum / stats.MasterList.Count;
                                ccontainer.subItemsArray[z] = avg;
                            }

                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    // Column sizing and restoring the cursor happen once, after whichever schedule
                    // branch ran.
                    listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    Cursor = old;
                }
                else if (pageType == ArchivePageType.Calculations_ISOPri)
                {

                    // Pri calculation rows have one slot per column after Timestamp, which is
                    // Columns.Count - 1 slots. Each column's tag ObjectID is matched to an entry
                    // of StatisticsPriISO, and the slot gets the mean of that entry's Values.
                    // Example: Values 2, 4 and 6 give 4. Columns with no matching entry keep the
                    // default value 0.
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Hourly)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Hourly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Hourly[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Hourly[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Hourly[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsPriISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsPriISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsPriISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsPriISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsPriISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    // The schedule checks here are separate if statements rather than else-if.
                    // Since listView.Tag holds one value, at most one of them runs.
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Daily)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Daily.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Daily[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Daily[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Daily[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsPriISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsPriISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsPriISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsPriISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsPriISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));

                        }


                    }
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Monthly)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Monthly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Monthly[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Monthly[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Monthly[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsPriISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsPriISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsPriISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsPriISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsPriISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    Cursor = old;
                }
                else if (pageType == ArchivePageType.Calculations_ISOSec)
                {
                    // Sec calculation rows repeat the Pri steps but search StatisticsSecISO
                    // instead.
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Hourly)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Hourly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Hourly[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Hourly[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Hourly[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsSecISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsSecISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsSecISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsSecISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsSecISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Daily)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Daily.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Daily[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Daily[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Daily[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsSecISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsSecISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsSecISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsSecISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsSecISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    if ((DeviceEvents.edbSchedule)listView.Tag == DeviceEvents.edbSchedule.Monthly)
                    {
                        StreamDisplayValuesContainerBundle containerBundle = new StreamDisplayValuesContainerBundle();
                        for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].Monthly.Count; m++)
                        {
                            GroupStatistics stats = rptObject.StreamStats[streamStatsIndexNum].Monthly[m];

                            StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();
                            ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].Monthly[m].ToString();
                            ccontainer.subItemsArray = new Single[listView.Columns.Count - 1]; //columns
                            //-----check for timestamp filtering
                            DateTime timeM = DateTime.FromBinary(rptObject.StreamStats[streamStatsIndexNum].Monthly[m].MinTicks);
                            UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                            if (timeFilerOn)
                            {
                                if (t < fromTimeStamp || t > toTimestamp)
                                    continue;
                            }

                            for (Int32 i = 1; i < listView.Columns.Count; i++)//segment
                            {
                                IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;//references compiled object
                                Int32 tagID = tag.ObjectID;
                                for (Int32 statIndex = 0; statIndex < stats.StatisticsSecISO.Length; statIndex++)
                                {
                                    float valueSum = 0;
                                    if (tagID == stats.StatisticsSecISO[statIndex].ObjectID)//set avg values
                                    {
                                        for (Int32 valueIndex = 0; valueIndex < stats.StatisticsSecISO[statIndex].Values.Length; valueIndex++)
                                        {
                                            valueSum += stats.StatisticsSecISO[statIndex].Values[valueIndex];
                                        }
                                        float avg = valueSum / stats.StatisticsSecISO[statIndex].Values.Length;
                                        ccontainer.subItemsArray[i - 1] = avg;
                                        break;
                                    }
                                }
                            }
                            containerBundle.bundleOfArrays.Add(ccontainer);
                            listView.Items.Add(formatViewItem(ccontainer));
                        }

                    }
                    listView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                    listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    Cursor = old;
                }
                else if (pageType == ArchivePageType.AnalysisOnly)
                {

                    // AnalysisOnly shows one row per analysis cycle of the stream rather than one
                    // per time bucket. Calculation values come from the Overview group statistics
                    // at the same position m, so each Overview Values array must have at least as
                    // many entries as MasterList.
                    for (Int32 m = 0; m < rptObject.StreamStats[streamStatsIndexNum].MasterList.Count; m++)//Rows
                    {
                        AnalysisCycle stats = rptObject.StreamStats[streamStatsIndexNum].MasterList[m];
                        GroupStatistics overview_Stats = rptObject.StreamStats[streamStatsIndexNum].Overview;

                        List<Single> containerBundle = new List<Single>();
                        StreamDisplayaluesContainer ccontainer = new StreamDisplayaluesContainer();

                        // The row time is recovered from the cycle's ToString by removing "Cycle"
                        // and "@" and parsing what remains with DateTime.Parse. That text must
                        // therefore hold a parseable date once those parts are removed.
                        ccontainer.Timestamp = rptObject.StreamStats[streamStatsIndexNum].MasterList[m].ToString();
                        String name = ccontainer.Timestamp.Replace("Cycle", "");
                        String name2 = name.Replace("@", "");
                        DateTime timeM = DateTime.Parse(name2);
                        UInt32 t = DTTimestamp.ConvertToTimestamp(timeM);

                        if (timeFilerOn)
                        {
                            if (t >= fromTimeStamp && t <= toTimestamp)
                            {

                            }
                            else
                            {
                                continue;
                            }
                        }
                        // The analysis, calibration table and pivot order are looked up again for
                        // every row, in the same way as in OnRecieveRecords.
                        Int32 StreamIndex = getAssociatedStreamIndex(iUserArch);
                        IHybridAnalyses analyses = this.dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                        IHybridAnalysis anal = analyses.Array[StreamIndex];
                        Int32 VTIndex = anal.VirtualCalibrationTableIndex;
                        IHybridMoleComponentCalTables calTblText = this.dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                        IHybridSensorMoleComponentCalTable analysisCalTbl = calTblText.GetTable(VTIndex, edbSensorClass.TCD);
                        List<IMoleComponentCalItem> arrgArray = rearrangeCalTable(analysisCalTbl);

                        List<int> IDArray = new List<int>();
                        for (int i = 0; i < arrgArray.Count; i++)
                        {
                            IDArray.Add((int)arrgArray[i].PivotID);
                        }

                        // Component values are added first, in pivot-table order. Each is taken by
                        // PivotID from the cycle's normalized or unnormalized values, according to
                        // the stream's Normalize flag.
                        for (Int32 index = 0; index < IDArray.Count; index++)//segment
                        {
                            Single id;
                            if (stream.Normalize)
                                id = stats.Normalized[IDArray[index]];
                            else
                                id = stats.Unnormalized[IDArray[index]];
                            containerBundle.Add(id);
                        }


                        // The calculation columns then add their values in column order. Pri
                        // columns search the Overview StatisticsPriISO by ObjectID, and Sec
                        // columns search StatisticsSecISO, each taking Values[m] for this row. The
                        // Timestamp column has no Tag and adds nothing.
                        for (Int32 i = 0; i < listView.Columns.Count; i++)//segment
                        {
                            customColumnHeader column = listView.Columns[i] as customColumnHeader;

                            IDeviceObject tag = listView.Columns[i].Tag as IDeviceObject;
                            if (tag != null)//references compiled object
                            {
                                if ((ArchiveDataType)column.Tag2 == ArchiveDataType.CalculationIsoPri)
                                {
                                    Int32 id = tag.ObjectID;
                                    for (Int32 statIndex = 0; statIndex < overview_Stats.StatisticsPriISO.Length; statIndex++)
                                    {

                                        GroupStatistics.Stats stat = overview_Stats.StatisticsPriISO[statIndex];
                                        if (stat.ObjectID == id)
                                        {
                                            containerBundle.Add(stat.Values[m]);
                                            break;
                                        }
                                    }



                                }

                                if (tag != null)//references compiled object
                                {
                                    if ((ArchiveDataType)column.Tag2 == ArchiveDataType.CalculationIsoSec)
                                    {
                                        Int32 id = tag.ObjectID;
                                        for (Int32 statIndex = 0; statIndex < overview_Stats.StatisticsSecISO.Length; statIndex++)
                                        {

                                            GroupStatistics.Stats stat = overview_Stats.StatisticsSecISO[statIndex];
                                            if (stat.ObjectID == id)
                                            {
                                                containerBundle.Add(stat.Values[m]);
                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        // Values enter the row in the order they were added, one sub-item per
                        // value after the time text.
                        ccontainer.subItemsArray = containerBundle.ToArray();
                        listView.Items.Add(formatViewItem(ccontainer));
                    }
                    Cursor = old;

                }
            }

            listView.EndUpdate();
        }
        /// <summary>
        /// For any archive whose field array's parent is not named "Oven Diags", the stream is read
        /// from the first field: the Ordinal of its reference object's parent's parent. Oven Diags
        /// archives return -1.
        /// </summary>
        Int32 getAssociatedStreamIndex(IUserArchive iua)
        {
            if (iua.Array.Parent.ObjectName != "Oven Diags")
            {
                Int32 StreamIndex = iua.Array[0].ReferenceObject.Parent.Parent.Ordinal;
                return StreamIndex;
            }
            else
                return -1;
        }
        /// <summary>
        /// Turns one archive record into a row. The first cell is the timestamp formatted for the
        /// device class, followed by the optional Index cell and one formatted cell per field.
        /// </summary>
        ListViewItem formatViewItem(IArchiveRecord vi)
        {
            ListViewItem viewItem = new ListViewItem(DTTimestamp.Format(vi.Timestamp, devClass));
            // The raw timestamp is kept in the first cell's Tag so that ListViewItemComparer can
            // sort by number rather than by the formatted text.
            viewItem.SubItems[0].Tag = vi.Timestamp;
            viewItem.Tag = vi.Timestamp;
            if (hasIndexColumn)
            {
                viewItem.SubItems.Add(vi.Ordinal.ToString());
                viewItem.SubItems[viewItem.SubItems.Count - 1].Tag = vi.Ordinal;
            }
            // Data starts after Timestamp, and after Index when that column is present. Field i
            // goes to column i + 1, or to column i + 2 when Index is shown. A field whose column
            // Tag is not an IVariableAttribute gets no cell.
            Int32 Offset = hasIndexColumn ? 2 : 1;
            for (Int32 i = 0; i < vi.Items.Length; i++)
            {
                if (listView.Columns[i + Offset].Tag is IVariableAttribute)
                {
                    IVariableAttribute aix = listView.Columns[i + Offset].Tag as IVariableAttribute;
                    // The field's data type is looked up through its attribute's section and app,
                    // and formatObject uses it to choose the display form.
                    viewItem.SubItems.Add(formatObject(vi.Items[i], aix.Section.App.GetDataType(aix.Attribute)));
                }
            }
            return viewItem;
        }
        /// <summary>
        /// Turns one row of averaged statistics into a list row. The edited time text goes in the
        /// first cell, and the unedited text goes in the item's Tag.
        /// </summary>
        ListViewItem formatViewItem(StreamDisplayaluesContainer vi)
        {
            // Removes the schedule prefixes and replaces "<->" with "-". Example: "Hourly :A<->B"
            // becomes "A-B".
            String nameTS = vi.Timestamp.Replace("Hourly :", "");
            nameTS = nameTS.Replace("Daily :", "");
            nameTS = nameTS.Replace("Monthly :", "");
            nameTS = nameTS.Replace("<->", "-");

            ListViewItem viewItem = new ListViewItem(nameTS);
            viewItem.Tag = vi.Timestamp;
            {
                // Each average becomes one sub-item through Single.ToString, in slot order, so
                // slot k lands in column k + 1.
                for (Int32 i = 0; i < vi.subItemsArray.Length; i++)
                {
                    Single j = vi.subItemsArray[i];
                    viewItem.SubItems.Add(j.ToString());
                }
            }

            return viewItem;
        }
        /// <summary>
        /// Builds a row in exactly the same way as formatViewItem(IArchiveRecord). It is the
        /// version used while records are still arriving in OnRecieveRecords.
        /// </summary>
        ListViewItem formateListviewItem(IArchiveRecord vi)
        {
            ListViewItem viewItem = new ListViewItem(DTTimestamp.Format(vi.Timestamp, devClass));
            viewItem.SubItems[0].Tag = vi.Timestamp;
            viewItem.Tag = vi.Timestamp;
            if (hasIndexColumn)
            {
                viewItem.SubItems.Add(vi.Ordinal.ToString());
                viewItem.SubItems[viewItem.SubItems.Count - 1].Tag = vi.Ordinal;
            }
            Int32 Offset = hasIndexColumn ? 2 : 1;
            for (Int32 i = 0; i < vi.Items.Length; i++)
            {
                if (listView.Columns[i + Offset].Tag is IVariableAttribute)
                {
                    IVariableAttribute aix = listView.Columns[i + Offset].Tag as IVariableAttribute;
                    viewItem.SubItems.Add(formatObject(vi.Items[i], aix.Section.App.GetDataType(aix.Attribute)));
                }
            }
            return viewItem;
        }
        /// <summary>
        /// Turns one raw field value into a display cell. The choice of form depends on the value
        /// itself for enums and on the data type code for everything else. A null field shows
        /// "Empty Field", and an unlisted type shows "Unknown Data Type".
        /// </summary>
        ListViewItem.ListViewSubItem formatObject(Object field, edbDataTypeCode dt)
        {
            ListViewItem.ListViewSubItem lviSubItem = new ListViewItem.ListViewSubItem();
            // Tag keeps the raw value, while Text holds the display form.
            lviSubItem.Tag = field;
            if (field != null)
            {
                Type vType = field.GetType();
                // Enum values show their name and skip the data-type switch.
                if (field is Enum)
                {
                    lviSubItem.Text = Enum.GetName(vType, field);
                    return lviSubItem;
                }
                switch (dt)
                {
                    case edbDataTypeCode.AnalysisTicks:
                        {
                            // AnalysisTicks values are divided by 15 and shown with two decimals.
                            // Example: 30 becomes "2.00".
                            lviSubItem.Text = String.Format("{0:F2}", (Single)field / 15.0F);
                            break;
                        }
                    case edbDataTypeCode.Bit0:
                    case edbDataTypeCode.Bit1:
                    case edbDataTypeCode.Bit2:
                    case edbDataTypeCode.Bit3:
                    case edbDataTypeCode.Bit4:
                    case edbDataTypeCode.Bit5:
                    case edbDataTypeCode.Bit6:
                    case edbDataTypeCode.Bit7:
                        {
                            // Any non-zero value reads "On".
                            lviSubItem.Text = (Single)field == 0.0F ? "Off" : "On";
                            break;
                        }
                    // (Single)field is an unboxing cast, so these cases need the field to be a
                    // boxed Single; any other boxed type throws InvalidCastException. The Date and
                    // Time cases unbox an Int32 instead.
                    case edbDataTypeCode.Float:
                    case edbDataTypeCode.Double:
                    case edbDataTypeCode.Accum:
                    case edbDataTypeCode.Average:
                    case edbDataTypeCode.FixedFloat:
                        {
                            lviSubItem.Text = DTSingle.Format((Single)field);
                            break;
                        }
                    case edbDataTypeCode.BoardTempF:
                    case edbDataTypeCode.BoardTempC:
                        {
                            lviSubItem.Text = DTSingle.Format((Single)field);
                            break;
                        }
                    case edbDataTypeCode.Date:
                        {
                            lviSubItem.Text = Formatting.DeviceDateToString((Int32)field);
                            break;
                        }
                    case edbDataTypeCode.DateUS:
                        {
                            lviSubItem.Text = Formatting.DeviceDateUSToString((Int32)field);
                            break;
                        }
                    case edbDataTypeCode.Time:
                        {
                            lviSubItem.Text = Formatting.DeviceTimeToString((Int32)field);
                            break;
                        }
                    case edbDataTypeCode.UInt64:
                        {
                            lviSubItem.Text = DTSingle.Format((Single)field);
                            break;
                        }
                    case edbDataTypeCode.Timestamp:
                        {
                            // The Single is truncated to a whole UInt32 before it is formatted as
                            // a device timestamp.
                            UInt32 v = (UInt32)(Single)field;
                            lviSubItem.Text = DTTimestamp.Format(v, devClass);

                            break;
                        }

                    case edbDataTypeCode.Byte:
                    case edbDataTypeCode.SByte:
                    case edbDataTypeCode.UInt16:
                    case edbDataTypeCode.Int16:
                    case edbDataTypeCode.UInt32:
                    case edbDataTypeCode.Int32:
                    case edbDataTypeCode.String:
                    case edbDataTypeCode.Int64:
                        {
                            lviSubItem.Text = field.ToString();
                            break;
                        }
                    case edbDataTypeCode.TimerTicks:
                        {
                            lviSubItem.Text = Formatting.DeviceTicks10HzToString((Single)field);
                            break;
                        }
                    default:
                        {
                            lviSubItem.Text = "Unknown Data Type";
                            break;
                        }

                }
            }
            else
                lviSubItem.Text = "Empty Field";

            return lviSubItem;
        }

        /// <summary>
        /// At any time during a day, minimumTs becomes that day at 00:00:00 and maximumTs becomes
        /// that day at 23:59:59, both as device timestamps.
        /// </summary>
        void _getTimestamps()
        {
            DateTime Today_Min = DateTime.Now;
            Today_Min = new DateTime(Today_Min.Year, Today_Min.Month, Today_Min.Day, 0, 0, 0);
            minimumTs = DTTimestamp.ConvertToTimestamp(Today_Min);

            DateTime Today_Max = DateTime.Now;
            Today_Max = new DateTime(Today_Max.Year, Today_Max.Month, Today_Max.Day, 23, 59, 59);
            maximumTs = DTTimestamp.ConvertToTimestamp(Today_Max);
        }
        /// <summary>
        /// Copies the rows currently shown in the list view, not the raw archive records.
        /// </summary>
        private void button_CopyToExcelIcon_Click(object sender, EventArgs e)
        {
            SendToExcel();
        }

        /// <summary>
        /// Sizes the columns to their header text only, not to their cell content.
        /// </summary>
        private void button_AutofitIcon_Click(object sender, EventArgs e)
        {
            listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// Reads again using the count typed in the box. Nothing happens when the box is empty or
        /// when parseRecords rejects the count. With the time filter checked and both pickers
        /// enabled, the ranged overload runs with the picker values. Otherwise the plain overload
        /// runs, which turns the filter off.
        /// </summary>
        private void button_ReadRefreshIcon_Click(object sender, EventArgs e)
        {

            int numRecsToLoad = 0;
            if (textBox_NumOfRecsToLoad.Text != string.Empty)
            {
                numRecsToLoad = parseRecords(textBox_NumOfRecsToLoad.Text);
                if (numRecsToLoad == -1)
                {

                }
                else
                {

                    if (checkBox_TimeFiler.Checked)
                    {
                        if (dateTimePicker_From.Enabled && dateTimePicker_To.Enabled)
                        {
                            ReadRecsForArchSubWindow(numRecsToLoad, dateTimePicker_From.Value, dateTimePicker_To.Value);
                        }
                        else
                        {

                        }
                    }
                    else
                    {
                        ReadRecsForArchSubWindow(numRecsToLoad);
                    }


                }
            }
            else
            {

            }

        }

        /// <summary>
        /// Only sets the flag. The read stops when OnRecieveRecords next runs and sees it.
        /// </summary>
        private void button_Abort_Click(object sender, EventArgs e)
        {
            abortTask = true;
        }

        /// <summary>
        /// Enables the date pickers together with the filter flag. Unchecking also stops filtering
        /// for any later refresh, even without a new read.
        /// </summary>
        private void checkBox_TimeFiler_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_TimeFiler.Checked)
            {
                dateTimePicker_To.Enabled = true;
                dateTimePicker_From.Enabled = true;
                timeFilerOn = true;
            }
            else
            {
                dateTimePicker_To.Enabled = false;
                dateTimePicker_From.Enabled = false;
                timeFilerOn = false;
            }

        }
        /// <summary>
        /// reads data from archives
        /// </summary>
        /// <param name="recsToLoad">the number of recs to load</param>
        public void ReadRecsForArchSubWindow(int recsToLoad)
        {
            if (iUserArch != null)
            {
                // The filter is switched off here so that rows are not limited by a range left
                // over from an earlier ranged read.
                timeFilerOn = false;
                abortTask = false;
                listView.Items.Clear();
                init(recsToLoad);
            }
        }
        /// <summary>
        /// reads data from archives...this one filters the timestamp recorders
        /// i.e. give me all the records insides the timestamp range that is selected
        /// </summary>
        /// <param name="recsToLoad">the number of recs to load</param>
        /// <param name="fromDate">from timestamp...inclusive</param>
        /// <param name="toDate">to timestamp...inclusive</param>
        public void ReadRecsForArchSubWindow(int recsToLoad, DateTime fromDate, DateTime toDate)
        {
            if (iUserArch != null)
            {
                abortTask = false;
                listView.Items.Clear();
                timeFilerOn = true;

                // Both dates are widened to whole days. Example: a From of 10:15 and a To of 14:30
                // on the same day become 00:00:00 and 23:59:59 of that day, and rows at both ends
                // are kept.
                DateTime newFromDateandTime = roundFromDate(fromDate); //need to round date+time to always be the "start of date"
                fromTimeStamp = DTTimestamp.ConvertToTimestamp(newFromDateandTime);
                DateTime newToDateandTime = roundToDate(toDate);    //need to round date+time to always be the "end of date"
                toTimestamp = DTTimestamp.ConvertToTimestamp(newToDateandTime);

                init(recsToLoad);
            }
        }
        /// <summary>
        /// Returns midnight at the start of the given day, dropping the time of day.
        /// </summary>
        private DateTime roundFromDate(DateTime fromTime)
        {
            Int32 minu = fromTime.Hour;
            Int32 day = fromTime.Day;
            Int32 month = fromTime.Month;
            Int32 year = fromTime.Year;


            DateTime newTime = new DateTime(year, month, day, 0, 0, 0);

            return newTime;
        }
        private DateTime roundToDate(DateTime toTime)
        {
            Int32 minu = toTime.Hour;
            Int32 day = toTime.Day;
            Int32 month = toTime.Month;
            Int32 year = toTime.Year;

            // newHour + minu - 1 equals 24 - minu + minu - 1, which is 23 for any hour. The result
            // is therefore 23:59:59 of the given day; for 14:30, the hour is 10 + 14 - 1 = 23.
            Int32 newHour = 24 - minu;

            DateTime newTime = new DateTime(year, month, day, newHour + minu - 1, 59, 59);

            return newTime;
        }
        /// <summary>
        /// applys data from the archives to an excel application
        /// </summary>
        public void SendToExcel()
        {
            // Starts a visible Excel instance through interop and writes to the active sheet of a
            // new workbook. Row 1 holds the column headers, and the list rows follow. Worksheet
            // cells are 1-based, so list item r - 1 goes to sheet row r + 1 and column i goes to
            // column i + 1. Example: with 3 list rows, r runs from 0 to 3 and fills sheet rows 1
            // to 4. Each list row must have at least as many sub-items as there are columns.
            Excel.Application xlApp;
            Excel.Workbook xlWorkBook;
            Excel.Worksheet xlWorkSheet;
            try
            {
                xlApp = new Excel.Application();

                xlApp.Visible = true; // makes excel visible
                xlWorkBook = xlApp.Workbooks.Add("");
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.ActiveSheet;
                // Centers all cells before any values are written.
                xlWorkSheet.Cells.Style.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                for (Int32 r = 0; r < listView.Items.Count + 1; r++)
                {
                    Int32 col = 1;
                    for (Int32 i = 0; i < listView.Columns.Count; i++)
                    {
                        if (r == 0)
                        {

                            xlWorkSheet.Cells[r + 1, col] = (String)listView.Columns[i].Text ?? "";

                        }
                        else
                        {
                            xlWorkSheet.Cells[r + 1, col] = (String)listView.Items[r - 1].SubItems[i].Text ?? "";
                        }
                        col++;
                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
            // Column widths are fitted after all values are written.
            if (xlWorkSheet != null)
            {
                xlWorkSheet.Columns.AutoFit();
            }
        }
        /// <summary>
        /// Returns the typed count when it is a whole number above zero, and -1 otherwise. Example:
        /// "25" gives 25, while "0", "-3" and "abc" all give -1.
        /// </summary>
        private Int32 parseRecords(String text)
        {

            Int32 recnum = 0;
            if (Int32.TryParse(text, out recnum))
            {
                if (recnum > 0)
                {
                    return recnum;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        private System.Windows.Forms.Panel panel_MasterPanel;
        private System.Windows.Forms.Panel panel_TopPanel;
        private System.Windows.Forms.Button button_AutofitIcon;
        private System.Windows.Forms.Button button_PrintArchiveIcon;
        private System.Windows.Forms.Button button_CopyToExcelIcon;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBox_TimeFiler;
        private System.Windows.Forms.Button button_ReadRefreshIcon;
        private System.Windows.Forms.DateTimePicker dateTimePicker_To;
        private System.Windows.Forms.Label label_To;
        private System.Windows.Forms.DateTimePicker dateTimePicker_From;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.TextBox textBox_NumOfRecsToLoad;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Abort;
        private System.Windows.Forms.Label labelArchivesTitle;
        private System.Windows.Forms.Panel panelTableContainer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer components, if any were created, before the base control cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. A white master panel holds a top panel and a table panel. The top panel
        /// contains the title label, the Excel, print and autofit icon buttons, and a sub-panel
        /// with the date pickers, time filter check box, record count box, read button and Abort
        /// button. The table panel stays empty until the constructor adds the list view. Both date
        /// pickers start disabled until the time filter is checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_MasterPanel = new System.Windows.Forms.Panel();
            this.panel_TopPanel = new System.Windows.Forms.Panel();
            this.button_AutofitIcon = new System.Windows.Forms.Button();
            this.button_PrintArchiveIcon = new System.Windows.Forms.Button();
            this.button_CopyToExcelIcon = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_TimeFiler = new System.Windows.Forms.CheckBox();
            this.button_ReadRefreshIcon = new System.Windows.Forms.Button();
            this.dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
            this.label_To = new System.Windows.Forms.Label();
            this.dateTimePicker_From = new System.Windows.Forms.DateTimePicker();
            this.label_From = new System.Windows.Forms.Label();
            this.textBox_NumOfRecsToLoad = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Abort = new System.Windows.Forms.Button();
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.panelTableContainer = new System.Windows.Forms.Panel();
            this.panel_MasterPanel.SuspendLayout();
            this.panel_TopPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_MasterPanel
            // 
            this.panel_MasterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_MasterPanel.BackColor = System.Drawing.Color.White;
            this.panel_MasterPanel.Controls.Add(this.panel_TopPanel);
            this.panel_MasterPanel.Controls.Add(this.panelTableContainer);
            this.panel_MasterPanel.Location = new System.Drawing.Point(0, 0);
            this.panel_MasterPanel.Name = "panel_MasterPanel";
            this.panel_MasterPanel.Size = new System.Drawing.Size(779, 517);
            this.panel_MasterPanel.TabIndex = 1;
            // 
            // panel_TopPanel
            // 
            this.panel_TopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_TopPanel.BackColor = System.Drawing.Color.White;
            this.panel_TopPanel.Controls.Add(this.button_AutofitIcon);
            this.panel_TopPanel.Controls.Add(this.button_PrintArchiveIcon);
            this.panel_TopPanel.Controls.Add(this.button_CopyToExcelIcon);
            this.panel_TopPanel.Controls.Add(this.panel1);
            this.panel_TopPanel.Controls.Add(this.labelArchivesTitle);
            this.panel_TopPanel.Location = new System.Drawing.Point(3, 3);
            this.panel_TopPanel.Name = "panel_TopPanel";
            this.panel_TopPanel.Size = new System.Drawing.Size(771, 120);
            this.panel_TopPanel.TabIndex = 6;
            // 
            // button_AutofitIcon
            // 
            this.button_AutofitIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Bestfit_TORRADOR_Blue;
            this.button_AutofitIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_AutofitIcon.FlatAppearance.BorderSize = 0;
            this.button_AutofitIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_AutofitIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_AutofitIcon.Location = new System.Drawing.Point(100, 57);
            this.button_AutofitIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_AutofitIcon.Name = "button_AutofitIcon";
            this.button_AutofitIcon.Size = new System.Drawing.Size(38, 37);
            this.button_AutofitIcon.TabIndex = 11;
            this.button_AutofitIcon.UseVisualStyleBackColor = true;
            this.button_AutofitIcon.Click += new System.EventHandler(this.button_AutofitIcon_Click);
            // 
            // button_PrintArchiveIcon
            // 
            this.button_PrintArchiveIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Print_TORRADOR_Blue;
            this.button_PrintArchiveIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_PrintArchiveIcon.FlatAppearance.BorderSize = 0;
            this.button_PrintArchiveIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_PrintArchiveIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_PrintArchiveIcon.Location = new System.Drawing.Point(58, 57);
            this.button_PrintArchiveIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_PrintArchiveIcon.Name = "button_PrintArchiveIcon";
            this.button_PrintArchiveIcon.Size = new System.Drawing.Size(38, 37);
            this.button_PrintArchiveIcon.TabIndex = 13;
            this.button_PrintArchiveIcon.UseVisualStyleBackColor = true;
            // 
            // button_CopyToExcelIcon
            // 
            this.button_CopyToExcelIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.NewPage_TORRADOR_Blue;
            this.button_CopyToExcelIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_CopyToExcelIcon.FlatAppearance.BorderSize = 0;
            this.button_CopyToExcelIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_CopyToExcelIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_CopyToExcelIcon.Location = new System.Drawing.Point(16, 57);
            this.button_CopyToExcelIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_CopyToExcelIcon.Name = "button_CopyToExcelIcon";
            this.button_CopyToExcelIcon.Size = new System.Drawing.Size(38, 37);
            this.button_CopyToExcelIcon.TabIndex = 12;
            this.button_CopyToExcelIcon.UseVisualStyleBackColor = true;
            this.button_CopyToExcelIcon.Click += new System.EventHandler(this.button_CopyToExcelIcon_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox_TimeFiler);
            this.panel1.Controls.Add(this.button_ReadRefreshIcon);
            this.panel1.Controls.Add(this.dateTimePicker_To);
            this.panel1.Controls.Add(this.label_To);
            this.panel1.Controls.Add(this.dateTimePicker_From);
            this.panel1.Controls.Add(this.label_From);
            this.panel1.Controls.Add(this.textBox_NumOfRecsToLoad);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button_Abort);
            this.panel1.Location = new System.Drawing.Point(173, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(547, 82);
            this.panel1.TabIndex = 7;
            // 
            // checkBox_TimeFiler
            // 
            this.checkBox_TimeFiler.AutoSize = true;
            this.checkBox_TimeFiler.Location = new System.Drawing.Point(430, 8);
            this.checkBox_TimeFiler.Name = "checkBox_TimeFiler";
            this.checkBox_TimeFiler.Size = new System.Drawing.Size(74, 17);
            this.checkBox_TimeFiler.TabIndex = 17;
            this.checkBox_TimeFiler.Text = "Time Filter";
            this.checkBox_TimeFiler.UseVisualStyleBackColor = true;
            this.checkBox_TimeFiler.CheckedChanged += new System.EventHandler(this.checkBox_TimeFiler_CheckedChanged);
            // 
            // button_ReadRefreshIcon
            // 
            this.button_ReadRefreshIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ManifineGlass_TORRADOR_Blue;
            this.button_ReadRefreshIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_ReadRefreshIcon.FlatAppearance.BorderSize = 0;
            this.button_ReadRefreshIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_ReadRefreshIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ReadRefreshIcon.Location = new System.Drawing.Point(159, 38);
            this.button_ReadRefreshIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_ReadRefreshIcon.Name = "button_ReadRefreshIcon";
            this.button_ReadRefreshIcon.Size = new System.Drawing.Size(28, 28);
            this.button_ReadRefreshIcon.TabIndex = 16;
            this.button_ReadRefreshIcon.UseVisualStyleBackColor = true;
            this.button_ReadRefreshIcon.Click += new System.EventHandler(this.button_ReadRefreshIcon_Click);
            // 
            // dateTimePicker_To
            // 
            this.dateTimePicker_To.Enabled = false;
            this.dateTimePicker_To.Location = new System.Drawing.Point(261, 4);
            this.dateTimePicker_To.Name = "dateTimePicker_To";
            this.dateTimePicker_To.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_To.TabIndex = 15;
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_To.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label_To.Location = new System.Drawing.Point(229, 8);
            this.label_To.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_To.Name = "label_To";
            this.label_To.Size = new System.Drawing.Size(27, 15);
            this.label_To.TabIndex = 14;
            this.label_To.Text = "To:";
            // 
            // dateTimePicker_From
            // 
            this.dateTimePicker_From.Enabled = false;
            this.dateTimePicker_From.Location = new System.Drawing.Point(52, 4);
            this.dateTimePicker_From.Name = "dateTimePicker_From";
            this.dateTimePicker_From.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_From.TabIndex = 13;
            // 
            // label_From
            // 
            this.label_From.AutoSize = true;
            this.label_From.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_From.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label_From.Location = new System.Drawing.Point(3, 4);
            this.label_From.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_From.Name = "label_From";
            this.label_From.Size = new System.Drawing.Size(44, 15);
            this.label_From.TabIndex = 12;
            this.label_From.Text = "From:";
            // 
            // textBox_NumOfRecsToLoad
            // 
            this.textBox_NumOfRecsToLoad.Location = new System.Drawing.Point(87, 43);
            this.textBox_NumOfRecsToLoad.Name = "textBox_NumOfRecsToLoad";
            this.textBox_NumOfRecsToLoad.Size = new System.Drawing.Size(67, 20);
            this.textBox_NumOfRecsToLoad.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label1.Location = new System.Drawing.Point(3, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Num of Recs";
            // 
            // button_Abort
            // 
            this.button_Abort.Location = new System.Drawing.Point(204, 41);
            this.button_Abort.Name = "button_Abort";
            this.button_Abort.Size = new System.Drawing.Size(74, 23);
            this.button_Abort.TabIndex = 11;
            this.button_Abort.Text = "Abort";
            this.button_Abort.UseVisualStyleBackColor = true;
            this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.labelArchivesTitle.Location = new System.Drawing.Point(12, 12);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(50, 14);
            this.labelArchivesTitle.TabIndex = 6;
            this.labelArchivesTitle.Text = "Archives";
            // 
            // panelTableContainer
            // 
            this.panelTableContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTableContainer.BackColor = System.Drawing.Color.White;
            this.panelTableContainer.Location = new System.Drawing.Point(3, 128);
            this.panelTableContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableContainer.Name = "panelTableContainer";
            this.panelTableContainer.Size = new System.Drawing.Size(771, 387);
            this.panelTableContainer.TabIndex = 5;
            // 
            // UserControl_ArchivesWindowSubPg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_MasterPanel);
            this.Name = "UserControl_ArchivesWindowSubPg";
            this.Size = new System.Drawing.Size(779, 517);
            this.panel_MasterPanel.ResumeLayout(false);
            this.panel_TopPanel.ResumeLayout(false);
            this.panel_TopPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region custom sorting
        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        /// 
        private class ListViewItemComparer : System.Collections.IComparer
        {

            /// <summary>
            /// Index of the sub-item being compared; 0 is the timestamp cell.
            /// </summary>
            private int col;

            private Boolean canCompare;

            /// <summary>
            /// When true, every comparison result is negated, which reverses the order.
            /// </summary>
            private Boolean inv;

            /// <summary>
            /// The choice between number and text comparison is made once, from the first item's
            /// tag in the chosen column. A null or string tag selects text comparison, and any
            /// other tag selects numeric comparison. With no items in the list, text comparison is
            /// chosen.
            /// </summary>
            public ListViewItemComparer(int column, Boolean invert, ListView lv)
                
            {
                col = column;
                
                this.inv = invert;

                System.Object firstTag = lv.Items.Count > 0 ? lv.Items[0].SubItems[col].Tag : null;

                this.canCompare = firstTag is String || firstTag == null ? false : true;
                
            }



            /// <summary>
            /// Compares two rows by their sub-items in column col. It uses the tags as doubles when
            /// canCompare holds, and the cell text through String.Compare otherwise. Equal numbers
            /// give 0.
            /// </summary>
            public int Compare(object x, object y)
            {
                int returnVal = 0;
                ListViewItem.ListViewSubItem a = ((ListViewItem)x).SubItems[col];
                ListViewItem.ListViewSubItem b = ((ListViewItem)y).SubItems[col];
                double valuedx = 0;
                double valuedy = 0;
                if (canCompare)
                {
                    try
                    {
                         valuedx = System.Convert.ToDouble(a.Tag);
                         valuedy = System.Convert.ToDouble(b.Tag);



                    }
                    catch
                    {
                        canCompare = false;
                    }

                }
                if (!canCompare)
                    returnVal = String.Compare(a.Text, b.Text);

                else
                {
                    if (valuedx != valuedy)
                        returnVal = valuedx > valuedy ? 1 : -1;
                    else
                        returnVal = 0;
                    
                }

                // Negates the result when inv is set. Example: tags 100 and 200 compare as -1, and
                // with inv true the method returns 1, so 200 sorts before 100.
                return inv ? returnVal *= -1 : returnVal;
            }
        }

        /// <summary>
        /// A ColumnHeader with a second object slot, Tag2. On AnalysisOnly pages, Tag2 holds the
        /// column's ArchiveDataType group while Tag holds the device object.
        /// </summary>
        private class customColumnHeader : ColumnHeader
        {

            Object tag2;
            public Object Tag2
            {
                get
                {
                    return tag2;
                }
                set
                {
                    tag2 = value;
                }
            }
        }
        #endregion
    }
    #endregion // ArchivePage
}
