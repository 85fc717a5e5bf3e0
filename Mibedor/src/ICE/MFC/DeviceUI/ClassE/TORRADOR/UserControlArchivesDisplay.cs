/*
 * Shows one stream's archived gas-analysis results as a grid of labels in a TableLayoutPanel. The
 * grid has either one row per analysis cycle (Period.NA) or one row per hourly, daily or monthly
 * group with per-group averages. The constructor computes stream data, then callGetDisplayTable
 * builds the grid: the per-cycle view fills its first RowChunk cycles on the calling thread and
 * raises the completion event, whose handler fills the remaining rows on a pool thread, while
 * averaged views are built whole at once. Later report objects arrive through the static update
 * event and append rows once tbleFinishedLoading is true, with background fills placing labels
 * through synchronizationContext. The date filter rebuilds everything via restartTableBuilding
 * after cancelling and waiting for running fills, and the grid can be copied to Excel or captured
 * from the screen for printing.
 */
using Mibedor.Devices;
using static Mibedor.Devices.Calculations.GPA2145_16;
using Mibedor.Devices.Communications;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Mibedor.Devices.DeviceEvents;
using static Mibedor.Devices.ReportFormatting;
using Mibedor.ICE.MFC.Desktop;
using PdfiumViewer;
using System.Reflection;
using System.Runtime;
using System.Timers;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal class UserControlArchivesDisplay : GCUserControl
    {
        #region Private Fileds

        /// <summary>
        /// Zero-based position of the shown stream. It indexes the setup arrays in getComponents,
        /// getCalcs and getNormOrUnnormValues, is matched against Stream.Ordinal when scanning
        /// ReportProp.StreamStats, and is shown one-based, so index 0 prints as "Stream 1". The
        /// parameterless constructor leaves it at -1.
        /// </summary>
        int streamIndex = -1;

        List<IArchiveRecord> archiveRecords = new List<IArchiveRecord>();
        /// <summary>
        /// Receives the result of StreamDataX.Calculate in getTableData, computed from the stream's
        /// overview mole fractions. The calculation columns do not read it; getCalcValue takes its
        /// values from each cycle's own GPAStreamData.
        /// </summary>
        StreamDataX GPAStreamData = new StreamDataX();
        /// <summary>
        /// Selects the table shape: NA gives one row per cycle from StrmMasterCycleList, while
        /// Hourly, Daily and Monthly give one row per group from the StreamStats list of the same
        /// name. Monthly also hides the date filter controls.
        /// </summary>
        Period period = Period.NA;
        /// <summary>
        /// Holds the report all rows are read from. TblUpdate_SubscribingMethod replaces it with
        /// each report object the update event delivers, so later reads of StreamStats see the
        /// newest report.
        /// </summary>
        private EntireReport ReportProp;

        /// <summary>
        /// Cycles shown by the per-cycle table, after the date filter when it is on. Grid row r (r
        /// ≥ 1) shows element r − 1, row 0 being the header. displayTable, finishTableCreation and
        /// the update handler each reload it.
        /// </summary>
        List<AnalysisCycle> StrmMasterCycleList = null;
        /// <summary>
        /// Groups shown by an averaged table, with the same row mapping as StrmMasterCycleList;
        /// each group's MasterList holds the cycles averaged into its row.
        /// </summary>
        List<GroupStatistics> StrmMasterCycleList_Avgs = null;

        /// <summary>
        /// Position of this stream in ReportProp.StreamStats as returned by
        /// Populate.getStreamStatsIndex, which need not equal streamIndex. getCycleList_Averages
        /// indexes StreamStats with it; it is refreshed by callGetDisplayTable and by each update.
        /// </summary>
        int streamStatsIndex = -1;

        /// <summary>
        /// Becomes true once the initial table is complete: when the background fill ends, or as
        /// soon as an averaged table is built. Incremental updates are ignored until then.
        /// </summary>
        bool tbleFinishedLoading = false;

        /// <summary>
        /// Context passed in by the creator and used for grid changes made from pool threads: Send
        /// runs the delegate and waits for it, Post queues it and returns at once. Only the full
        /// constructor assigns it.
        /// </summary>
        readonly SynchronizationContext synchronizationContext;

        /// <summary>
        /// Its token goes with the completion event to finishTableCreation. ValidateBeforeLeaving
        /// and restartTableBuilding cancel it; restartTableBuilding then replaces it, because a
        /// cancelled source stays cancelled and every later token taken from it would start out
        /// cancelled.
        /// </summary>
        private CancellationTokenSource finishTblTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Each update run takes its token at the start and checks it before every cell; only
        /// restartTableBuilding cancels and replaces it.
        /// </summary>
        private CancellationTokenSource updateTblTokenSource = new CancellationTokenSource();

        /// <summary>
        /// These flags are set and cleared from pool threads. They keep one update run from
        /// overlapping another, and a rebuild waits for them to clear.
        /// </summary>
        private bool finishTableIsRunning = false;
        private bool updateTableIsRunning = false;

        /// <summary>
        /// Turned on by restartTableBuilding, that is by the first date search, and not turned off
        /// anywhere in this class. The date range applies only while it is on and both fromDate and
        /// toDate differ from DateTime.MinValue.
        /// </summary>
        private bool filterIsOn = false;

        /// <summary>
        /// Current grid, replaced by a new TableLayoutPanel each time createDisplayTable runs; row
        /// 0 holds header labels and row r ≥ 1 the cycle or group at index r − 1.
        /// </summary>
        private TableLayoutPanel table;

        /// <summary>
        /// Width of the Time Stamp header and cells when period is not NA, leaving room for group
        /// names; the per-cycle table uses AvgsColWidth for that column too.
        /// </summary>
        private const int NonAvgsColWidth = 500;
        /// <summary>
        /// Default width of header and content labels, including the calculation headers.
        /// </summary>
        private const int AvgsColWidth = 110;

        /// <summary>
        /// Number of grid rows, header included, that displayTable fills before raising the
        /// completion event. With RowChunk 10 and 25 cycles, RowCount is 26, more than 11, so rows
        /// 0–10 are filled at once and rows 11–25 are left to finishTableCreation; with 8 cycles
        /// all 9 rows are filled.
        /// </summary>
        private int initialTbleRows;
        /// <summary>
        /// First row finishTableCreation fills; displayTable sets it equal to initialTbleRows.
        /// </summary>
        private int currTbleRowBeingDisplayed;

        #endregion Private Fileds

        /// <summary>
        /// Describes one periodic-sampling entry of the device setup: a clone of its variable, the
        /// Period its clear schedule maps to, the results stream whose byte range holds the
        /// variable, and for component or calculation variables the referenced object among that
        /// stream's active ones. getColListForAverages filters these records, and
        /// CheckColumnVisibility hides averaged-table columns that none of them refer to.
        /// </summary>
        private class AverageRec
        {
            private IVariableAttribute iVar = null;
            public IVariableAttribute IVar { get { return iVar; } set { iVar = value; } }

            private int _streamIndex;
            public int StreamIndex { get { return _streamIndex; } set { _streamIndex = value; } }

            private edbGlobalComponentID _assComponent;
            public edbGlobalComponentID AssociatedComponent { get { return _assComponent; } set { _assComponent = value; } }

            private IDeviceObject _assComponentObj;
            public IDeviceObject AssCompObj { get { return _assComponentObj; } set { _assComponentObj = value; } }

            public OptionType OType { get { return _oType; } set { _oType = value; } }

            private OptionType _oType = OptionType.None;

            /// <summary>
            /// The edbSchedule form of the interval, used by ToString; TimeIntervalLocal holds the
            /// same choice as this class's Period and is what getColListForAverages compares.
            /// </summary>
            private edbSchedule _timeInterval;
            public edbSchedule TimeInterval { get { return _timeInterval; } set { _timeInterval = value; } }

            private Period _timeIntervalLocal;
            public Period TimeIntervalLocal { get { return _timeIntervalLocal; } set { _timeIntervalLocal = value; } }

            /// <summary>
            /// Static, so every AverageRec shares it; each getStream call overwrites it with the
            /// first array child of the results-stream section, and _populateOptions reads it
            /// straight after within the same constructor call.
            /// </summary>
            private static IDeviceArray _iArrayResultsStreams;

            /// <summary>
            /// Order matters: getTimeInterval needs only the sample, while getStream fills
            /// _streamIndex and _oType and then calls _populateOptions, which needs both. The
            /// record keeps the object returned through ICloneable rather than the sample's own
            /// variable reference.
            /// </summary>
            public AverageRec(IPeriodSample pItem)
            {
                this.iVar = (pItem.Variable as ICloneable).Clone() as IVariableAttribute;

                getTimeInterval(pItem);
                getStream(this.iVar);
            }

            /// <summary>
            /// Maps the type of the schedule object behind the sample's ClearOn flag generator: an
            /// hour schedule gives Hourly, a day schedule Daily, a day-of-month schedule Monthly.
            /// Any other type gives edbSchedule.Invalid and Period.NA, and because averaged tables
            /// compare TimeIntervalLocal with Hourly, Daily or Monthly, such records never count
            /// there.
            /// </summary>
            private void getTimeInterval(IPeriodSample pItem)
            {
                bool found = false;

                if (pItem.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleHour)
                {
                    found = true;
                    _timeInterval = edbSchedule.Hourly;
                    TimeIntervalLocal = Period.Hourly;
                }
                else if (pItem.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleDay)
                {
                    found = true;
                    _timeInterval = edbSchedule.Daily;
                    TimeIntervalLocal = Period.Daily;
                }
                else if (pItem.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleDOM)
                {
                    found = true;
                    _timeInterval = edbSchedule.Monthly;
                    TimeIntervalLocal = Period.Monthly;
                }

                if (!found)
                {
                    _timeInterval = edbSchedule.Invalid;
                    TimeIntervalLocal = Period.NA;
                }
            }

            /// <summary>
            /// Finds the results stream whose byte range holds the variable, then the option type
            /// of the matching variable. Each stream covers [ByteOffset, ByteOffset + BitSize / 8):
            /// a stream at ByteOffset 200 with BitSize 4096 covers bytes 200 to 711, so a variable
            /// at AreaOffset 300 falls in it with relative offset 100. The first variable-list
            /// entry with no IVa whose bounds contain that relative offset sets _oType.
            /// _streamIndex is only written when some stream contains the offset.
            /// </summary>
            private void getStream(IVariableAttribute iVar)
            {
                IDeviceSection iSection = iVar.App[SectionCode.Results_Stream];

                for (int iAgg = 0; iAgg < iSection.Children.Length; iAgg++)
                    if ((iSection.Children[iAgg] != null) && iSection.Children[iAgg].IsArray)
                    {
                        _iArrayResultsStreams = iSection.Children[iAgg] as IDeviceArray;
                        break;
                    }

                VariableSelect.gcVariable[] variableList = VariableSelect.GetVariableItemsList_All();

                for (int i = 0; i < _iArrayResultsStreams.Count; i++)
                {
                    IHybridStreamResults stream = _iArrayResultsStreams.GetAbsObject(i) as IHybridStreamResults;
                    uint oFs = stream.ByteOffset;
                    // Shifting right by 3 divides the bit size by 8, giving the end of the stream
                    // in bytes; the range is half-open, so AreaOffset equal to oFe belongs to the
                    // next stream.
                    uint oFe = oFs + (uint)(stream.BitSize >> 3);

                    //found stream
                    if (oFs <= iVar.AreaOffset && iVar.AreaOffset < oFe)
                    {
                        _streamIndex = i;
                        uint relativeVarOffset = iVar.AreaOffset - oFs;

                        for (int j = 0; j < variableList.Length; j++)
                        {
                            if ((variableList[j].IVa == null) && (variableList[j].IsBoundedBy(relativeVarOffset)))
                            {
                                _oType = variableList[j].OType;
                                if (_oType != OptionType.None) _populateOptions(variableList, _oType, iVar);
                                break;
                            }
                        }

                        break;
                    }
                }
            }

            /// <summary>
            /// Sets _assComponentObj to the first list entry whose Ordinal equals that of the
            /// variable's ReferenceObject. With no ReferenceObject or no match the field stays
            /// null, and getColListForAverages then drops the record.
            /// </summary>
            private void getComponent(List<IDeviceObject> list, IVariableAttribute iVar)
            {
                if (iVar.ReferenceObject != null)
                {
                    int index;

                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Ordinal == iVar.ReferenceObject.Ordinal)
                        {
                            index = i;
                            this._assComponentObj = list[i];
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Same search as getComponent but matched on ObjectID, used for calculation variables.
            /// </summary>
            private void getCalculaion(List<IDeviceObject> list, IVariableAttribute iVar)
            {
                if (iVar.ReferenceObject != null)
                {
                    int index;

                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].ObjectID == iVar.ReferenceObject.ObjectID)
                        {
                            index = i;
                            this._assComponentObj = list[i];
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Fetches the stream found by getStream again and searches the list that fits the
            /// option type: active components, active liquid-volume components or active weight
            /// components by ordinal, or active calculations by ObjectID. Other option types, and a
            /// negative _streamIndex, leave AssCompObj unset.
            /// </summary>
            private void _populateOptions(VariableSelect.gcVariable[] variableList, OptionType oType, IVariableAttribute iVar)
            {
                if (oType == OptionType.None) return;
                else
                {
                    if (_streamIndex < 0) return;
                    IHybridStreamResults iStream = _iArrayResultsStreams.GetAbsObject(_streamIndex) as IHybridStreamResults; //< DeviceSection obj is the same as the device stored in DeviceArray

                    switch (oType)
                    {
                        case OptionType.Component:
                            if (oType == OptionType.Component) this.getComponent(iStream.GetActiveComponents(), iVar);
                            else this.getComponent(iStream.GetActiveComponents(), iVar);
                            break;

                        case OptionType.LiquidVolume:
                            if (oType == OptionType.Component) this.getComponent(iStream.GetActiveLVComponents(), iVar);
                            else this.getComponent(iStream.GetActiveLVComponents(), iVar);
                            break;

                        case OptionType.MoleWeight:
                            if (oType == OptionType.Component) this.getComponent(iStream.GetActiveWtComponents(), iVar);
                            else this.getComponent(iStream.GetActiveWtComponents(), iVar);
                            break;

                        case OptionType.Calculation:
                            if (oType == OptionType.Calculation) this.getCalculaion(iStream.GetActiveCalculations(), iVar);
                            else this.getCalculaion(iStream.GetActiveCalculations(), iVar);
                            break;
                    }
                }
            }

            /// <summary>
            /// Shows the stream one-based, so index 2 prints as "Stream 3"; it calls ToString on
            /// AssCompObj, so that must be set first.
            /// </summary>
            public override string ToString()
            {
                return (_assComponentObj.ToString() + " - Stream " + (_streamIndex + 1).ToString() + " - " + _timeInterval.ToString());
            }
        }

        /// <summary>
        /// Pairs a calculation result object with the result set it reads. getCalcs sets IsPrimary
        /// or IsSecondary only in its ISO branch, so records from the other branch have both false;
        /// getCalcValue looks only at IsSecondary.
        /// </summary>
        private class CalcRecord
        {
            #region Encapsulated Fields

            // Instantiated Instance.
            public IDeviceObject CalculationObj
            {
                get { return this.calculationObj; }
                set { this.calculationObj = value; }
            }

            // isPrimary Boolean.
            public bool IsPrimary
            {
                get { return this.isPrimary; }
                set { this.isPrimary = value; }
            }

            // isSecondary Boolean.
            public bool IsSecondary
            {
                get { return this.isSecondary; }
                set { this.isSecondary = value; }
            }

            #endregion Encapsulated Fields

            #region Private Declarations

            // Field Declaration for Calculation.
            private IDeviceObject calculationObj = null;

            private bool isPrimary = false;

            private bool isSecondary = false;
            #endregion Private Declarations

            public CalcRecord(IDeviceObject _obj)
            {
                this.calculationObj = _obj;
            }
        }

        /// <summary>
        /// Archive kind shown by the control; NA is the per-cycle view and is titled "Analysis".
        /// </summary>
        public enum Period
        {
            Hourly,
            Daily,
            Weekly,
            Monthly,
            NA
        }

        /// <summary>
        /// Builds the designer layout only: no data, no context and no event subscriptions.
        /// </summary>
        public UserControlArchivesDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the stream, period, report and context before callGetDisplayTable, since building
        /// the table reads ReportProp and, for the per-cycle view, raises the completion event that
        /// the handler subscribed above must receive. All Records Loaded starts from the state
        /// given by the caller and gates when Table Loaded is checked. The title is set last, from
        /// the stream name found in ReportProp and the period.
        /// </summary>
        public UserControlArchivesDisplay(object _mainForm, int pStreamindex, Period _period, EntireReport _reportObj, bool _allRecsLoaded, SynchronizationContext _syncContext)
        {
            InitializeComponent();
            
            // Double buffering paints the control from an off-screen buffer while many labels are
            // added.
            DoubleBuffered = true;

            this.streamIndex = pStreamindex;
            this.period = _period;

            // The main form is cast with as, so an object of any other type yields null here.
            MainFormGC mainForm = _mainForm as MainFormGC;
            dg = mainForm;

            //set checkbox to correct all records loaded status
            checkBox_AllRecsLoaded.Checked = _allRecsLoaded;
            this.synchronizationContext = _syncContext;

            // These events are static, so each subscription keeps this control reachable until it
            // is removed. Removal happens in ValidateBeforeLeaving, in callGetDisplayTable when
            // there is no data (and, for the completion fill, for an averaged view), and in
            // restartTableBuilding.
            UpdateTableEventClass.updateTblEvent += new UpdateTableEventClass.UpdateTbleDelegate(TblUpdate_SubscribingMethod);
            UpdateTableEventClass.UpdateTbleCtrlsEvent += new UpdateTableEventClass.UpdateTbleCtrlsDelegate(TblCtrlsUpdate_SubscribingMethod);
            UpdateTableEventClass.FinishTbleCreationEvent += new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);
            UpdateTableEventClass.UpdateAllRecsLoadedDisplayEvent += new UpdateTableEventClass.UpdateAllRecsLoadedDisplayDelegate(updateAllRecsLoadedDisplay_SubscribingMthd);
            // The pickers only update fromDate and toDate; the grid changes when the search button
            // is clicked.
            dateTimePicker_From.ValueChanged += new EventHandler(DateTimePicker_From_ValueChanged);
            dateTimePicker_To.ValueChanged += new EventHandler(DateTimePicker_To_ValueChanged);

            this.ReportProp = _reportObj;

            callGetDisplayTable();

            TimeFilterVisibility();

            //SET ARCHIVE TITLE
            string streamDispName = createStreamDisplayName();
            string archiveTypeString = createStreamArchiveTypeString();

            // Joins the two parts with a hyphen, so a stream named "Stream 1" with Daily gives
            // "Stream 1-Daily"; an unknown stream leaves the name empty and gives "-Daily".
            labelArchivesTitle.Text = streamDispName + "-" + archiveTypeString;
        }

        /// <summary>
        /// Scans ReportProp.StreamStats for the entry whose Stream.Ordinal equals streamIndex and
        /// returns that stream's text; returns an empty string when ReportProp is null or no entry
        /// matches.
        /// </summary>
        private string createStreamDisplayName()
        {
            string dispName = string.Empty;

            if (ReportProp != null)
            {
                for (int j = 0; j < ReportProp.StreamStats.Count; j++)
                {
                    StreamStatistics s = ReportProp.StreamStats[j];
                    if (s.Stream.Ordinal == this.streamIndex)
                    {
                        dispName = s.Stream.ToString();
                        return dispName;
                    }
                }
            }

            return dispName;
        }

        /// <summary>
        /// Maps the period to the title suffix; NA, the per-cycle view, is titled "Analysis".
        /// </summary>
        private string createStreamArchiveTypeString()
        {
            string typeString = string.Empty;
            switch (this.period)
            {
                case Period.Hourly:
                    typeString = "Hourly";
                    break;
                case Period.Daily:
                    typeString = "Daily";
                    break;
                case Period.Weekly:
                    typeString = " Weekly";
                    break;
                case Period.Monthly:
                    typeString = "Monthly";
                    break;
                case Period.NA:
                    typeString = "Analysis";
                    break;
                default:
                    typeString = string.Empty;
                    break;
            }

            return typeString;
        }

        /// <summary>
        /// Runs when the static all-records-loaded event fires. The order matters: the first call
        /// checks All Records Loaded through the context and waits, so the second call, which only
        /// acts while that box is checked, then checks Table Loaded.
        /// </summary>
        private void updateAllRecsLoadedDisplay_SubscribingMthd()
        {
            updateAllRecsLoaded_CB_OnMainThread();
            updateTableLoaded_CB_OnMainThread();
        }

        /// <summary>
        /// Monthly hides the pickers, their labels and the search button, so a monthly table is
        /// never filtered by date; every other period shows them.
        /// </summary>
        private void TimeFilterVisibility()
        {
            if (period == Period.Monthly)
            {
                dateTimePicker_To.Visible = false;
                dateTimePicker_From.Visible = false;
                button_SearchDateFilter.Visible = false;
                label_From.Visible = false;
                label_To.Visible = false;
            }
            else
            {
                dateTimePicker_To.Visible = true;
                dateTimePicker_From.Visible = true;
                button_SearchDateFilter.Visible = true;
                label_From.Visible = true;
                label_To.Visible = true;
            }
        }

        /// <summary>
        /// Resolves streamStatsIndex, then computes stream data. With data, NA builds the chunked
        /// per-cycle table, and the other periods build the whole averaged table after dropping the
        /// completion handler, so a later completion event cannot start a per-cycle fill on this
        /// control. Without data the update, controls and completion handlers are removed and the
        /// grid stays empty; the all-records-loaded handler stays subscribed.
        /// </summary>
        private void callGetDisplayTable()
        {
            bool StreamDataWasFound = false;

            // The averaged list getters index StreamStats with this value, so it has to be current
            // before any table is built.
            streamStatsIndex = Populate.getStreamStatsIndex(streamIndex, ReportProp);

            StreamDataWasFound = getTableData();

            if (StreamDataWasFound)
            {
                if (period == Period.NA)
                {
                    displayTable();
                }
                else
                {
                    // The averaged table is built whole here and takes no completion fill.
                    UpdateTableEventClass.FinishTbleCreationEvent -= new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);
                    displayAveragesTable();
                }
            }
            else
            {
                UpdateTableEventClass.updateTblEvent -= new UpdateTableEventClass.UpdateTbleDelegate(TblUpdate_SubscribingMethod);
                UpdateTableEventClass.UpdateTbleCtrlsEvent -= new UpdateTableEventClass.UpdateTbleCtrlsDelegate(TblCtrlsUpdate_SubscribingMethod);
                UpdateTableEventClass.FinishTbleCreationEvent -= new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);
            }
        }

        /// <summary>
        /// Returns false, after a message box, when the report has no statistics for this stream.
        /// Otherwise it takes the CalItem.Span of each overview component as a mole percentage,
        /// converts them to fractions and passes them with fixed numeric arguments and
        /// UnitSystem.FPS to StreamDataX.Calculate, which fills GPAStreamData.
        /// </summary>
        private bool getTableData()
        {
            int streamOrdinal = Populate.getStreamStatsIndex(streamIndex, ReportProp);

            if (streamOrdinal != -1) //Stream stats were found
            {
                
                List<AnalysisCycle.ComponentSpecifications> molePercentages = ReportProp.StreamStats[streamOrdinal].Overview.AllComponents;
                //note that these molefractions are the same across all cycle estimates for this stream.
                //the molefractions come from the Stream test strain spec

                //convert to fracs
                float[] molarFracs = ConvertToFracs(molePercentages);

                StreamDataX.Calculate(GPAStreamData, molarFracs, 101.325f, 15, 101.5598f, UnitSystem.FPS, true);
                return true;
            }
            else
            {
                MessageBox.Show("There is currently no data to show for this stream");
                return false;
            }
        }

        /// <summary>
        /// Divides each percentage by 100 and keeps the list order, so Spans of 85.5, 10 and 4.5
        /// become 0.855, 0.1 and 0.045; an empty list gives an empty array.
        /// </summary>
        private float[] ConvertToFracs(List<AnalysisCycle.ComponentSpecifications> molePercentages)
        {
            List<float> list = new List<float>();
            float[] outputArray = null;

            for (int i = 0; i < molePercentages.Count; i++)
            {
                //note that these molepercents are the same across all cycle estimates for this stream.
                //the molefractions come from the Stream test strain spec
                AnalysisCycle.ComponentSpecifications c = molePercentages[i];

                float perc = c.CalItem.Span;

                float frac = perc / 100.0f;
                list.Add(frac);
            }
            outputArray = list.ToArray();
            return outputArray;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void onRecieveRecords(ArchiveReader reader)
        {
        }

        private void onUpdate(CommProgressType typ, int value, string message)
        {
        }

        /// <summary>
        /// Detaches the update, controls and completion handlers, cancels the completion token so a
        /// running fill stops at its next check, and removes the grid's labels, then returns the
        /// base class's answer.
        /// </summary>
        public override bool ValidateBeforeLeaving()
        {
            UpdateTableEventClass.updateTblEvent -= new UpdateTableEventClass.UpdateTbleDelegate(TblUpdate_SubscribingMethod);
            UpdateTableEventClass.UpdateTbleCtrlsEvent -= new UpdateTableEventClass.UpdateTbleCtrlsDelegate(TblCtrlsUpdate_SubscribingMethod);
            UpdateTableEventClass.FinishTbleCreationEvent -= new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);

            finishTblTokenSource.Cancel(true);

            if (table != null)
            {
                table.Controls.Clear();
            }

            return base.ValidateBeforeLeaving();
        }

        /// <summary>
        /// Returns this stream's cycles. Without an active filter it returns the matching
        /// StreamStatistics' MasterList itself, or null when no entry has this stream's ordinal;
        /// with the filter it returns a new list of the cycles whose start day lies within fromDate
        /// and toDate, both ends included.
        /// </summary>
        private List<AnalysisCycle> getMasterCycleList()
        {
            if (fromDate != DateTime.MinValue && toDate != DateTime.MinValue && filterIsOn)
            {
                List<AnalysisCycle> mcl;

                List<AnalysisCycle> returnCycList = new List<AnalysisCycle>();

                for (int i = 0; i < ReportProp.StreamStats.Count; i++)
                {
                    StreamStatistics s = ReportProp.StreamStats[i];
                    if (s.Stream.Ordinal == streamIndex)
                    {
                        mcl = s.MasterList;

                        foreach (AnalysisCycle cyc in mcl)
                        {
                            string cycString = cyc.ToString();
                            int pos = cycString.IndexOf("@");
                            // The cycle's start date is laid out as yyyy-MM-dd, whatever the
                            // culture's short date. The year is read from characters 0–3, the
                            // month from 5–6 and the day from 8–9.
                            string dateString = cyc.RptGroup.Results.StartedAt.ToString("yyyy-MM-dd");

                            int cycYr = -1;
                            int.TryParse(dateString.Substring(0, 4), out cycYr);

                            int cycMth = -1;
                            int.TryParse(dateString.Substring(5, 2), out cycMth);

                            int cycDay = -1;
                            int.TryParse(dateString.Substring(8, 2), out cycDay);

                            // The time of day is dropped, so a cycle started late on the To day
                            // still matches: toDate is midnight of that day and the comparison is
                            // between whole days.
                            DateTime cycDate = new DateTime(cycYr, cycMth, cycDay);

                            if (cycDate >= fromDate && cycDate <= toDate)
                            {
                                returnCycList.Add(cyc);
                            }
                        }
                        return returnCycList;
                    }
                }
            }
            else
            {
                List<AnalysisCycle> returnCycList;

                for (int i = 0; i < ReportProp.StreamStats.Count; i++)
                {
                    StreamStatistics s = ReportProp.StreamStats[i];
                    if (s.Stream.Ordinal == streamIndex)
                    {
                        returnCycList = s.MasterList;
                        return returnCycList;
                    }
                }

                return null;
            }
            
            return null;
        }

        /// <summary>
        /// Returns this stream's Hourly, Daily or Monthly groups from
        /// StreamStats[streamStatsIndex]. With the filter on, the result is a new list of the
        /// groups whose first day, taken from MinTicks, lies within fromDate and toDate; otherwise
        /// it is the stored list itself.
        /// </summary>
        private List<GroupStatistics> getCycleList_Averages()
        {
            List<GroupStatistics> returnCycList = new List<GroupStatistics>();
            List<GroupStatistics> cycList = null;

            if (fromDate != DateTime.MinValue && toDate != DateTime.MinValue && filterIsOn)
            {
                switch (period)
                {
                    case Period.Hourly:
                        cycList = ReportProp.StreamStats[streamStatsIndex].Hourly;
                        break;

                    case Period.Daily:
                        cycList = ReportProp.StreamStats[streamStatsIndex].Daily;
                        break;

                    case Period.Weekly:
                        break;

                    case Period.Monthly:
                        cycList = ReportProp.StreamStats[streamStatsIndex].Monthly;
                        break;
                }

                for (int j = 0; j < cycList.Count; j++)
                {
                    GroupStatistics c = cycList[j];
                    foreach (GroupStatistics cyc in cycList)
                    {
                        string cycString = cyc.ToString();
                        // The group's first day, in the same yyyy-MM-dd layout as the cycle date.
                        int pos = cycString.IndexOf(":");
                        int pos2 = cycString.IndexOf(">");
                        string dateString = new DateTime(cyc.MinTicks).ToString("yyyy-MM-dd");
                        string subGroupString = cycString.Substring(pos, 10);

                        int cycYr = -1;
                        int.TryParse(dateString.Substring(0, 4), out cycYr);

                        int cycMth = -1;
                        int.TryParse(dateString.Substring(5, 2), out cycMth);

                        int cycDay = -1;
                        int.TryParse(dateString.Substring(8, 2), out cycDay);

                        DateTime cycDate = new DateTime(cycYr, cycMth, cycDay);

                        // Both ends are inclusive and compared as whole days, as in
                        // getMasterCycleList.
                        if (cycDate >= fromDate && cycDate <= toDate)
                        {
                            returnCycList.Add(cyc);
                        }
                    }
                    return returnCycList;
                }
            }
            else
            {

                switch (period)
                {
                    case Period.Hourly:
                        returnCycList = ReportProp.StreamStats[streamStatsIndex].Hourly;
                        break;

                    case Period.Daily:
                        returnCycList = ReportProp.StreamStats[streamStatsIndex].Daily;
                        break;

                    case Period.Weekly:
                        break;

                    case Period.Monthly:
                        returnCycList = ReportProp.StreamStats[streamStatsIndex].Monthly;
                        break;
                }
            }
            return returnCycList;
        }

        /// <summary>
        /// Builds the per-cycle table. Columns are 0 time stamp, 1 stream, 2 unnormalized total,
        /// then one per component, then one per calculation: with 12 components and 5 calculations,
        /// components fill 3–14 and calculations 15–19. The NA table has 3 + 17 = 20 columns, so
        /// the trailing "Fo Label" header at list index 20 is never placed. Only the first
        /// initialTbleRows rows are filled here; the rest come from finishTableCreation.
        /// </summary>
        private void displayTable()
        {
            IDeviceObject[] components = getComponents();

            List<CalcRecord> calcs = getCalcs(components.Count());

            List<Label> colList = createColList(components, calcs);

            int numOfComponents = getColItemsSum(components, calcs);

             // Must be loaded before createDisplayTable, which sizes the NA table from this list's
             // count.
             StrmMasterCycleList = getMasterCycleList();
            List<Mibedor.Devices.Calculations.GPA2145_16.StreamDataX.StreamDataObject> GPAStreamDataList = GPAStreamData.SendStreamDataAsList();

            table = createDisplayTable(numOfComponents);

            table.ColumnStyles.Clear();

            // A table of at most RowChunk cycles plus header is filled entirely here; otherwise
            // only the header and the first RowChunk cycles are.
            if (table.RowCount <= this.RowChunk + 1)
            {
                this.initialTbleRows = table.RowCount;
                this.currTbleRowBeingDisplayed = table.RowCount;
            }
            else
            {
                int maxCount = ReportProp.StreamStats[streamStatsIndex].MasterList.Count<AnalysisCycle>();
                this.initialTbleRows = this.RowChunk + 1;
                this.currTbleRowBeingDisplayed = initialTbleRows;
            }

            for (int row = 0; row < initialTbleRows; row++)
            {
                for (int col = 0; col < table.ColumnCount; col++)
                {
                    if (row == 0)
                    {
                        Label lbl = colList[col];
                        addLabelToTable(lbl, col, row);
                    }
                    if (row != 0)
                    {
                        int cycIdx = row - 1;
                        if (col == 0)
                        {
                            // TrimStart with a char array removes any leading run of the
                            // characters C, y, c, l, e, space and @, not the literal prefix, and
                            // stops at the first other character; "Cycle @ 5" becomes "5".
                            string cycName = StrmMasterCycleList[cycIdx].ToString().TrimStart("Cycle".ToArray().Concat(" @ ").ToArray());
                            Label lbl = createContentLabel(col, row, cycName ?? "");
                            addLabelToTable(lbl, col, row);
                        }
                        else if (col == 1)
                        {
                            Label lbl = createContentLabel(col, row, "Stream " + (this.streamIndex + 1).ToString());
                            addLabelToTable(lbl, col, row);
                        }
                        else if (col == 2)
                        {
                            Label lbl = createContentLabel(col, row, StrmMasterCycleList[cycIdx].UnnormalizedTotal.ToString() ?? "");
                            addLabelToTable(lbl, col, row);
                        }
                        else if ((col - 3) < components.Count<IDeviceObject>())
                        {
                            // The component's PivotID is the index into the cycle's Normalized or
                            // Unnormalized array that getNormOrUnnormValues reads.
                            IHybridCalTableIndex calTblInx = components[col - 3] as IHybridCalTableIndex;
                            int pivotInx = calTblInx.PivotID;

                            string normVal = getNormOrUnnormValues(pivotInx, cycIdx, -1).ToString();
                            Label lbl = createContentLabel(col, row, normVal ?? "");
                            addLabelToTable(lbl, col, row);
                        }
                        else //insert calculation returns
                        {
                            int componentsCount = components.Count<IDeviceObject>();

                            int calcInx = -1;

                            calcInx = col - (3 + componentsCount);

                            // calcs is null only when no calculation exists, and then the NA table
                            // has no calculation columns, since getColItemsSum counted components
                            // only.
                            if (calcs != null)
                            {
                                IDeviceObject obj = calcs[calcInx].CalculationObj;

                                int ordinal = obj.Ordinal;

                                string calcVal = getCalcValue(cycIdx, calcs[calcInx]);
                                Label lbl = createContentLabel(col, row, calcVal ?? "");
                                addLabelToTable(lbl, col, row);
                            }
                        }
                    }
                }
            }

            // Forces the first rows to paint, and DoEvents handles pending messages, before the
            // rest of the table is started.
            table.Invalidate();
            table.Update();

            Application.DoEvents();

            // The token comes from the current source, so a later ValidateBeforeLeaving or
            // restartTableBuilding can stop this fill; raising the event reaches
            // FinishTbleCreation_SubscribingMethod, which runs finishTableCreation off the UI
            // thread.
            CancellationToken token = finishTblTokenSource.Token;
            UpdateTableEventClass.FinishTbleCreation_RaiseEvevnt(token);
        }

        /// <summary>
        /// Keeps one label per cell by removing any label already at the position before adding the
        /// new one. It runs on the UI thread; updateUIFromThread does the same for pool threads.
        /// </summary>
        private void addLabelToTable(Label lbl, int col, int row)
        {
            Label control = this.table.GetControlFromPosition(col, row) as Label;

            if (control == null)
            {
                this.table.Controls.Add(lbl, col, row);
            }
            else
            {
                this.table.Controls.Remove(control);
                this.table.Controls.Add(lbl, col, row);
            }
        }

        /// <summary>
        /// Builds the whole averaged table on the UI thread. Its ColumnCount is 4 plus components
        /// and calculations, so it includes the "Fo Label" column, and the calculation branch skips
        /// any column whose calculation index reaches calcs.Count: with 12 components and 5
        /// calculations, column 20 gives index 5 and stays empty. Each cell adds an AutoSize column
        /// style and runs CheckColumnVisibility for its column.
        /// </summary>
        private void displayAveragesTable()
        {
            IDeviceObject[] components = getComponents();

            List<CalcRecord> calcs = getCalcs(components.Count());

            List<Label> colLabelList = createColList(components, calcs);

            int numOfComponents = getColItemsSum(components, calcs);

            StrmMasterCycleList_Avgs = getCycleList_Averages();

            List<StreamDataX.StreamDataObject> GPAStreamDataList = GPAStreamData.SendStreamDataAsList();

            table = createDisplayTable(numOfComponents);

            table.ColumnStyles.Clear();

            for (int row = 0; row < table.RowCount; row++)
            {
                for (int col = 0; col < table.ColumnCount; col++)
                {
                    //Set up column styles
                    ColumnStyle newColStyle = new ColumnStyle(SizeType.AutoSize, 100);
                    // Styles were cleared before the loop and row 0 adds one per column in order,
                    // so the style at index col exists when CheckColumnVisibility changes it.
                    this.table.ColumnStyles.Add(newColStyle);

                    CheckColumnVisibility(colLabelList, col);

                    if (row == 0)
                    {
                        Label lbl = colLabelList[col];
                        this.table.Controls.Add(lbl, col, 0);
                    }
                    if (row != 0)
                    {
                        int cycIdx = row - 1;
                        if (col == 0)
                        {
                            string cycName = getTimeStampValue(cycIdx);

                            Label lbl = new Label();

                            if (period == Period.NA)
                            {
                                lbl = createContentLabel(col, row, cycName ?? "");
                            }
                            else
                            {
                                lbl = createContentLabel(col, row, cycName ?? "", NonAvgsColWidth);
                            }

                            this.table.Controls.Add(lbl, col, row);
                        }
                        else if (col == 1)
                        {
                            Label lbl = createContentLabel(col, row, "Stream " + (this.streamIndex + 1).ToString());
                            this.table.Controls.Add(lbl, col, row);
                        }
                        else if (col == 2)
                        {
                            // Column 2 shows the mean of the group's statistic read by
                            // getAvgTotUnormValue instead of a single cycle's total.
                            string avrgUnormTotal = getAvgTotUnormValue(cycIdx);

                            Label lbl = createContentLabel(col, row, avrgUnormTotal ?? "");
                            this.table.Controls.Add(lbl, col, row);
                        }
                        else if (col - 3 < components.Count<IDeviceObject>())
                        {
                            IHybridCalTableIndex calTblInx = components[col - 3] as IHybridCalTableIndex;
                            int pivotInx = calTblInx.PivotID;

                            // In this view getNormOrUnnormValues averages the component over every
                            // cycle in the group.
                            string normVal = getNormOrUnnormValues(pivotInx, cycIdx, row - 1).ToString();
                            Label lbl = createContentLabel(col, row, normVal ?? "");
                            this.table.Controls.Add(lbl, col, row);
                        }
                        else //insert calculation returns
                        {
                            int componentsCount = components.Count<IDeviceObject>();

                            int calcInx = -1;

                            calcInx = col - (3 + componentsCount);

                            if (calcs != null)
                                if (calcInx < calcs.Count)
                                {
                                    IDeviceObject calObj = calcs[calcInx].CalculationObj;

                                    string calcVal = getCalcValue(cycIdx, calcs[calcInx]);

                                    Label lbl = createContentLabel(col, row, calcVal ?? "");

                                    this.table.Controls.Add(lbl, col, row);
                                }
                        }
                    }
                }
            }

            // The averaged table is complete once this loop ends, so it is marked loaded straight
            // away, and groups archived from now on may be appended.
            checkBox_TableLoaded.Checked = true;
            tbleFinishedLoading = true;
        }

        /// <summary>
        /// Hides a column by giving its style Absolute width 0, which button_CopyToExcel_Click
        /// later treats as hidden. A header tagged with a device object stays visible when some
        /// sampling record of this stream and period refers to it: a component (Ordinal not -1)
        /// matches a record whose object's Ordinal equals its calibration table PivotID, and a
        /// calculation matches on equal ObjectID when the id is one of the listed cases. Untagged
        /// headers stay visible except "Fo Label".
        /// </summary>
        private void CheckColumnVisibility(List<Label> colLabelList, int currCol)
        {
            List<AverageRec> IVarList = this.getColListForAverages();

            bool foundMatch = false;

            object x = colLabelList[currCol].Tag;

            if (x is IDeviceObject)
            {
                IDeviceObject obj = colLabelList[currCol].Tag as IDeviceObject;

                if (obj != null)
                {
                    for (int i = 0; i < IVarList.Count; i++)
                    {
                        // AssCompObj is never null here, because getColListForAverages keeps only
                        // records that have one.
                        IDeviceObject iObjCompAvgRec = IVarList[i].AssCompObj;

                        if (obj.Ordinal != -1)
                        {
                            IHybridCalTableIndex calObj = obj as IHybridCalTableIndex;

                            if (iObjCompAvgRec.Ordinal == calObj.GlobalCalibrationTableItem.PivotID)
                            {
                                foundMatch = true;
                                break;
                            }
                        }

                        if (obj.ObjectID == iObjCompAvgRec.ObjectID)
                        {
                            switch (obj.ObjectID)
                            {
                                case 720: //  720,  "Gross Dry BTU",              //
                                    foundMatch = true;
                                    break;

                                case 488: //  488,  "Total Molar Mass",           //
                                    foundMatch = true;
                                    break;

                                case 286: //  286,  "Z factor",                   //
                                    foundMatch = true;
                                    break;

                                case 721: //  721,  "GrossSatBTU",                //
                                    foundMatch = true;
                                    break;

                                case 722: //  722,  "GrossActualBTU",             //
                                    foundMatch = true;
                                    break;

                                case 723: //  723,  "NetDryBTU",                  //
                                    foundMatch = true;
                                    break;

                                case 724: //  724,  "NetSatBTU",                  //
                                    foundMatch = true;
                                    break;

                                case 725: //  725,  "NetActualBTU",               //
                                    foundMatch = true;
                                    break;

                                case 726: //  726,  "GPM",                        //
                                    foundMatch = true;
                                    break;

                                case 727: //  727,  "GPM C2+",                    //
                                    foundMatch = true;
                                    break;

                                case 728: //  728,  "GPM C3+",                    //
                                    foundMatch = true;
                                    break;

                                case 729: //  729,  "GPM C4+",                    //
                                    foundMatch = true;
                                    break;

                                case 730: //  730,  "GPM C5+",                    //
                                    foundMatch = true;
                                    break;

                                case 731: //  731,  "GPM C6+",                    //
                                    foundMatch = true;
                                    break;

                                case 732: //  732,  "Real Gas Relative Density",  //
                                    foundMatch = true;
                                    break;

                                case 733: //  733,  "Real Liquid Relative Density",//
                                    foundMatch = true;
                                    break;

                                case 291: //  291,  "Wobbe",                      //
                                    foundMatch = true;
                                    break;

                                case 734: //  734,  "Gas Density",                //
                                    foundMatch = true;
                                    break;

                                case 735: //  735,  "Liquid Density",             //
                                    foundMatch = true;
                                    break;

                                case 736: //  736,  "Reid Vapor Pressure",         //
                                    foundMatch = true;
                                    break;
                            }
                        }
                    }

                    // Reached only for tagged headers; a visible column keeps the AutoSize style
                    // added by displayAveragesTable.
                    if (!foundMatch)
                    {
                        table.ColumnStyles[currCol].SizeType = SizeType.Absolute;
                        table.ColumnStyles[currCol].Width = 0f;
                    }
                }
            }
            else
            {
                string labelTxt = colLabelList[currCol].Text;
                if (labelTxt == "Fo Label")
                {
                    table.ColumnStyles[currCol].SizeType = SizeType.Absolute;
                    table.ColumnStyles[currCol].Width = 0f;
                }
            }
        }

        /// <summary>
        /// Creates one AverageRec per entry of the periodic-sampling setup, in array order and
        /// without filtering; getColListForAverages does the filtering.
        /// </summary>
        private List<AverageRec> GetArchiveAverageData()
        {
            IPeriodSamples iPeriodSamples = this.dg.IApp[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

            List<AverageRec> list = new List<AverageRec>();

            // get list of variable items
            for (int i = 0; i < iPeriodSamples.Array.Count; i++)
            {
                IPeriodSample pItem = iPeriodSamples.Array[i];

                list.Add(new AverageRec(pItem));
            }

            return list;
        }

        /// <summary>
        /// Keeps the sampling records that belong to this stream and period and that refer to a
        /// component or calculation found among the stream's active ones. The list is rebuilt from
        /// the device setup on every call.
        /// </summary>
        private List<AverageRec> getColListForAverages()
        {
            List<AverageRec> AvgRecords = GetArchiveAverageData();

            List<AverageRec> usedAvgRecords = new List<AverageRec>();

            if (AvgRecords.Count > 0)
            {
                for (int i = 0; i < AvgRecords.Count; i++)
                {
                    AverageRec r = AvgRecords[i];

                    if (r.StreamIndex == streamIndex)
                    {
                        if (r.TimeIntervalLocal == period)
                        {
                            if ((r.OType == OptionType.Calculation || r.OType == OptionType.Component) && r.AssCompObj != null)
                            {
                                usedAvgRecords.Add(r);
                            }
                        }
                    }
                }
            }

            return usedAvgRecords;
        }

        /// <summary>
        /// Header style shared by all three overloads; this one uses AvgsColWidth and font size 8,
        /// the next takes a width, and the last also a font size, which createColList sets to 6 for
        /// calculation names.
        /// </summary>
        private Label createHeaderLabel(string title)
        {
            Label l = new Label();

            l.Text = title ?? "";
            l.BackColor = ColorTranslator.FromHtml("#4472c4");
            l.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Font = new Font("Ariel", 8, FontStyle.Bold);
            l.ForeColor = Color.White;
            l.Width = AvgsColWidth;

            return l;
        }

        private Label createHeaderLabel(string title, int colWidth)
        {
            Label l = new Label();

            l.Text = title ?? "";
            l.BackColor = ColorTranslator.FromHtml("#4472c4");
            l.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Font = new Font("Ariel", 8, FontStyle.Bold);
            l.ForeColor = Color.White;
            l.Width = colWidth;

            return l;
        }

        private Label createHeaderLabel(string title, int colWidth, int fontSize)
        {
            Label l = new Label();

            l.Text = title ?? "";
            l.BackColor = ColorTranslator.FromHtml("#4472c4");
            l.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Font = new Font("Ariel", fontSize, FontStyle.Bold);
            l.ForeColor = Color.White;
            l.Width = colWidth;

            return l;
        }

        /// <summary>
        /// Only row and text matter: even rows from 2 up get the light background, so rows 2, 4 and
        /// 6 are shaded and 1, 3 and 5 are not, and the header row 0 never is.
        /// </summary>
        private Label createContentLabel(int col, int row, string text)
        {
            Label l = new Label();
            l.Text = "Content";

            if (RowIsEven(row))
            {
                l.BackColor = ColorTranslator.FromHtml("#cfd5ea");
            }
            l.Text = text;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Width = AvgsColWidth;

            return l;
        }

        /// <summary>
        /// Same as the overload above with a caller-chosen width; the averaged table uses
        /// NonAvgsColWidth for its time stamp column.
        /// </summary>
        private Label createContentLabel(int col, int row, string text, int colWidth)
        {
            Label l = new Label();
            l.Text = "Content";

            if (RowIsEven(row))
            {
                l.BackColor = ColorTranslator.FromHtml("#cfd5ea");
            }
            l.Text = text;
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Width = colWidth;

            return l;
        }

        /// <summary>
        /// Returns false for row 0 so header labels are never shaded.
        /// </summary>
        private bool RowIsEven(int row)
        {
            if (row != 0)
            {
                if (row % 2 == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the data columns after the three fixed ones: components plus calculations, or
        /// components alone when calcs is null. With 12 components and 5 calculations it returns
        /// 17.
        /// </summary>
        private int getColItemsSum(IDeviceObject[] components, List<CalcRecord> calcs)
        {
            int colSum = -1;
            if (calcs == null)
            {
                colSum = components.Count();
            }
            else
            {
                colSum = components.Count() + calcs.Count();
            }

            return colSum;
        }

        /// <summary>
        /// Builds headers in column order: Time Stamp, Stream, Un-Norm Tot, one per component, one
        /// per calculation, then the zero-width "Fo Label". Component and calculation headers carry
        /// their device object in Tag, which CheckColumnVisibility reads; the three fixed headers
        /// and "Fo Label" have no Tag.
        /// </summary>
        private List<Label> createColList(IDeviceObject[] components, List<CalcRecord> calcs)
        {
            List<Label> colList = new List<Label>();

            if (this.period == Period.NA)
            {
                Label lbl = createHeaderLabel("Time Stamp");
                colList.Add(lbl);
            }
            else
            {
                Label lbl = createHeaderLabel("Time Stamp", NonAvgsColWidth);
                colList.Add(lbl);
            }
            Label lbl2 = createHeaderLabel("Stream");
            colList.Add(lbl2);

            Label lbl3 = createHeaderLabel("Un-Norm Tot");
            colList.Add(lbl3);

            for (int i = 0; i < components.Count(); i++)
            {
                IDeviceObject obj = components[i] as IDeviceObject;

                string componentName = obj.ObjectName;
                string componentName2 = ComponentsIDClass.getComponentName(obj.Ordinal);

                Label lbl = createHeaderLabel(obj.ObjectName ?? "");
                lbl.Tag = obj;

                colList.Add(lbl);
            }

            if (calcs != null)
            {
                for (int i = 0; i < calcs.Count(); i++)
                {
                    CalcRecord calc = calcs[i];
                    IDeviceObject obj = calc.CalculationObj as IDeviceObject;

                    string calName = obj.ObjectName;

                    Label lbl = createHeaderLabel(calName ?? "", AvgsColWidth, 6);
                    lbl.Tag = obj;
                    colList.Add(lbl);
                }
            }

            Label lblFo = createHeaderLabel("Fo Label", 0);
            colList.Add(lblFo);

            return colList;
        }

        /// <summary>
        /// Returns one component value as text; pIndex is the component's PivotID. The stream
        /// setup's Normalize flag picks Normalized or Unnormalized arrays. NA reads cycle
        /// cycleIndex directly. Other periods sum the value over the group's non-null cycles and
        /// divide by the group's full cycle count: 80, 82 and 84 give 246 / 3 = 82. An empty group
        /// gives 0 / 0, which is NaN for float. When IApp is null the result is "Load Error".
        /// </summary>
        private string getNormOrUnnormValues(int pIndex, int cycleIndex, int cycle)
        {
            if (this.dg.IApp != null)
            {
                IProductStreams iArrayStreamsSetup = this.dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

                IHybridProductStream iStream2145 = iArrayStreamsSetup.Array[streamIndex] as IHybridProductStream;

                float normVal = -1;

                if (period == Period.NA)
                {
                    if (cycleIndex <= this.StrmMasterCycleList.Count)
                    {
                        if (iStream2145.Normalize)
                        {
                            float[] normalizedMPs = this.StrmMasterCycleList[cycleIndex].Normalized;

                            normVal = (float)normalizedMPs[pIndex];
                        }
                        else
                        {
                            float[] unnormalizedMPS = this.StrmMasterCycleList[cycleIndex].Unnormalized;

                            normVal = (float)unnormalizedMPS[pIndex];
                        }
                    }
                    else
                    {
                        return "Load Error";
                    }
                }
                else
                {
                    if (cycleIndex <= this.StrmMasterCycleList_Avgs.Count)
                    {
                        float newValue = 0;
                        AnalysisCycle sampleCycle = null;

                        GroupStatistics grpStats = null;

                        switch (period)
                        {
                            case Period.Hourly:
                                grpStats = this.StrmMasterCycleList_Avgs[cycleIndex];
                                break;

                            case Period.Daily:
                                grpStats = this.StrmMasterCycleList_Avgs[cycleIndex];
                                break;

                            case Period.Weekly:
                                break;

                            case Period.Monthly:
                                grpStats = this.StrmMasterCycleList_Avgs[cycleIndex];
                                break;
                        }

                        int strCycCnt = grpStats.MasterList.Count;

                        for (int i = 0; i < grpStats.MasterList.Count; i++)
                        {
                            sampleCycle = grpStats.MasterList[i];
                            if (sampleCycle != null)
                            {
                                if (iStream2145.Normalize)
                                {
                                    newValue = newValue += sampleCycle.Normalized[pIndex];
                                }
                                else
                                {
                                    newValue = newValue += sampleCycle.Unnormalized[pIndex];
                                }
                            }
                        }

                        // Null cycles add nothing but still count in the divisor strCycCnt.
                        float avg = newValue / strCycCnt; //divide total by divisor

                        normVal = avg;
                        return normVal.ToString();
                    }
                    else
                    {
                        return "Load Error";
                    }
                }

                return normVal.ToString();
            }
            else
            {
                return "Load Error";
            }
        }

        /// <summary>
        /// Collects the calculation result objects of this stream's results entry. For an
        /// application with major version 7 or above and option code "ISO", the children of the
        /// fifth and sixth active children become primary and secondary records, primaries first.
        /// Otherwise the active children from index 2 + NumOfComponents onward are taken, so from
        /// 14 with 12 components. Returns null rather than an empty list when nothing is found,
        /// which the callers test.
        /// </summary>
        private List<CalcRecord> getCalcs(int NumOfComponents)
        {
            List<CalcRecord> calcs = null;

            IProductStreamResults iPS = this.dg.IApp[SectionCode.Results_Stream] as IProductStreamResults;
            IDeviceObject[] findConvertResultsStreams = iPS.Array.GetActiveChildren();

            IDeviceObject objResultsStream = findConvertResultsStreams[streamIndex];

            IDeviceObject[] resultsExclFlowAndTotal = objResultsStream.GetActiveChildren();

            if ((dg.IApp.DiscoveryInfo.Major >= 7) && (dg.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO"))
            {
                int begIdxFlag = 0;
                List<CalcRecord> calcList = new List<CalcRecord>();
                //even if there arent any selected, you will still be able to choose secondary or primary names, even though they have no values to display if you dont select anything in the calculations variables.
                for (int i = begIdxFlag; i < resultsExclFlowAndTotal[4].Children.Count(); i++)
                {
                    if (resultsExclFlowAndTotal[4].Children.Count() > 0)
                    {
                        IDeviceObject obj = resultsExclFlowAndTotal[4].Children[i];
                        CalcRecord calcRec = new CalcRecord(obj);
                        calcRec.IsPrimary = true;
                        calcRec.IsSecondary = false;
                        calcList.Add(calcRec);
                    }
                }

                for (int i = begIdxFlag; i < resultsExclFlowAndTotal[5].Children.Count(); i++)
                {
                    if (resultsExclFlowAndTotal[5].Children.Count() > 0)
                    {
                        IDeviceObject obj = resultsExclFlowAndTotal[5].Children[i];
                        CalcRecord calcRec = new CalcRecord(obj);
                        calcRec.IsPrimary = false;
                        calcRec.IsSecondary = true;
                        calcList.Add(calcRec);
                    }
                }
                if (calcList.Count() > 0)
                {
                    calcs = calcList;
                }
            }
            else
            {
                //calcs will be added at the index after the components
                int begIdxFlag = 2 + NumOfComponents;

                List<CalcRecord> calcList = new List<CalcRecord>();

                for (int i = begIdxFlag; i < resultsExclFlowAndTotal.Count(); i++)
                {
                    IDeviceObject obj = resultsExclFlowAndTotal[i];
                    CalcRecord calcRec = new CalcRecord(obj);
                    calcList.Add(calcRec);
                }
                if (calcList.Count() > 0)
                {
                    calcs = calcList;
                }
            }

            return calcs;
        }

        /// <summary>
        /// Returns one calculation value as text. NA reads cycle cycleIndex: the ISO ids read the
        /// primary or secondary ISO result set, the GPA ids read the cycle's
        /// GPAStreamData.FinalData, and an id with no case returns null, shown as an empty cell.
        /// Other periods average the GPA value over the group's cycles; the ISO ids have no case
        /// there, so each cycle adds 0 for them.
        /// </summary>
        private string getCalcValue(int cycleIndex, CalcRecord calcRec)
        {
            IDeviceObject obj = calcRec.CalculationObj;
            int id = obj.ObjectID;

            string value = null;

            if (period == Period.NA)
            {
                // The ISO ids read the primary or secondary result set by the IsSecondary flag set
                // in getCalcs. A record with both flags false reads the primary set.
                var iso = calcRec.IsSecondary ? StrmMasterCycleList[cycleIndex].MonSecISOResults : StrmMasterCycleList[cycleIndex].MonPriISOResults;

                switch (id)
                {
                    case 840:
                        {
                            value = iso.CompressionFactorZ + "";
                        }
                        break;

                    case 841:
                        {
                            value = iso.Molar_GrossCalorificValue + "";
                        }
                        break;

                    case 842:
                        {
                            value = iso.Molar_NetCalorificValue + "";
                        }
                        break;

                    case 843:
                        {
                            value = iso.Mass_GrossCalorificValue + "";
                        }
                        break;

                    case 844:
                        {
                            value = iso.Mass_NetCalorificValue + "";
                        }
                        break;

                    case 845:
                        {
                            value = iso.Volume_GrossCalorificValue + "";
                        }
                        break;

                    case 846:
                        {
                            value = iso.Volume_NetCalorificValue + "";
                        }
                        break;

                    case 847:
                        {
                            value = iso.RealGas_GrossCalorificValue + "";
                        }
                        break;

                    case 848:
                        {
                            value = iso.RealGas_NetCalorificValue + "";
                        }
                        break;

                    case 849:
                        {
                            value = iso.IdealGas_RelativeDensity + "";
                        }
                        break;

                    case 850:
                        {
                            value = iso.IdealGas_Density + "";
                        }
                        break;

                    case 851:
                        {
                            value = iso.IdealGas_GrossWobbeIndex + "";
                        }
                        break;

                    case 852:
                        {
                            value = iso.IdealGas_NetWobbeIndex + "";
                        }
                        break;

                    case 853:
                        {
                            value = iso.RealGas_RelativeDensity + "";
                        }
                        break;

                    case 854:
                        {
                            value = iso.RealGas_Density + "";
                        }
                        break;

                    case 855:
                        {
                            value = iso.RealGas_GrossWobbeIndex + "";
                        }
                        break;

                    case 856:
                        {
                            value = iso.RealGas_NetWobbeIndex + "";
                        }
                        break;

                    case 868:
                        {
                            value = iso.RealGas_GrossCalorificValue + "";
                        }
                        break;

                    case 869:
                        {
                            value = iso.RealGas_NetCalorificValue + "";
                        }
                        break;

                    case 857:
                        {
                            value = iso.MolarVolume + "";
                        }
                        break;

                    case 858:
                        {
                            value = iso.MolarMass + "";
                        }
                        break;

                    case 859:
                        {
                            value = iso.ZAir + "";
                        }
                        break;

                    case 720: //  720,  "Gross Dry BTU",              //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GrossDryBtu + "";
                        break;

                    case 488: //  488,  "Total Molar Mass",           //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.TotMolarMass + "";
                        break;

                    case 286: //  286,  "Z factor",                   //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.ZFactor + "";
                        break;

                    case 721: //  721,  "GrossSatBTU",                //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GrossSatBtu + "";
                        break;

                    case 722: //  722,  "GrossActualBTU",             //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GrossActualBtu + "";
                        break;

                    case 723: //  723,  "NetDryBTU",                  //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.NetDryBtu + "";
                        break;

                    case 724: //  724,  "NetSatBTU",                  //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.NetSatBtu + "";
                        break;

                    case 725: //  725,  "NetActualBTU",               //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.NetActualBtu + "";
                        break;

                    case 726: //  726,  "GPM",                        //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.Gpm + "";
                        break;

                    case 727: //  727,  "GPM C2+",                    //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GpmC2_Plus + "";
                        break;

                    case 728: //  728,  "GPM C3+",                    //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GpmC3_Plus + "";
                        break;

                    case 729: //  729,  "GPM C4+",                    //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GpmC4_Plus + "";
                        break;

                    case 730: //  730,  "GPM C5+",                    //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GpmC5_Plus + "";
                        break;

                    case 731: //  731,  "GPM C6+",                    //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GpmC6_Plus + "";
                        break;

                    case 732: //  732,  "Real Gas Relative Density",  //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.RealGasRelativeDensity + "";
                        break;

                    case 733: //  733,  "Real Liquid Relative Density",//
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.RealLiquidRelativeDensity + "";
                        break;

                    case 291: //  291,  "Wobbe",                      //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.Wobbe + "";
                        break;

                    case 734: //  734,  "Gas Density",                //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.GasDensity + "";
                        break;

                    case 735: //  735,  "Liquid Density",             //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.LiquidDensity + "";
                        break;

                    case 736: //  736,  "Reid Vapor Pressure",         //
                        value = StrmMasterCycleList[cycleIndex].GPAStreamData.FinalData.ReidVaporPressure + "";
                        break;
                }
            }
            else
            {
                List<AnalysisCycle> sampleCycleList = null;

                switch (period)
                {
                    case Period.Hourly:
                        sampleCycleList = StrmMasterCycleList_Avgs[cycleIndex].MasterList;
                        break;

                    case Period.Daily:
                        sampleCycleList = StrmMasterCycleList_Avgs[cycleIndex].MasterList;
                        break;

                    case Period.Weekly:
                        break;

                    case Period.Monthly:
                        sampleCycleList = StrmMasterCycleList_Avgs[cycleIndex].MasterList;
                        break;
                }

                float newValue = 0;
                float avg;
                // Each pass overwrites value with one cycle's field; only the parsed number is
                // carried forward in newValue.
                for (int i = 0; i < sampleCycleList.Count(); i++)
                {
                    AnalysisCycle sampleCycle = sampleCycleList[i];
                    switch (id)
                    {
                        case 720: //  720,  "Gross Dry BTU",              //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GrossDryBtu + "";
                            break;

                        case 488: //  488,  "Total Molar Mass",           //
                            value = sampleCycleList[i].GPAStreamData.FinalData.TotMolarMass + "";
                            break;

                        case 286: //  286,  "Z factor",                   //
                            value = sampleCycleList[i].GPAStreamData.FinalData.ZFactor + "";
                            break;

                        case 721: //  721,  "GrossSatBTU",                //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GrossSatBtu + "";
                            break;

                        case 722: //  722,  "GrossActualBTU",             //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GrossActualBtu + "";
                            break;

                        case 723: //  723,  "NetDryBTU",                  //
                            value = sampleCycleList[i].GPAStreamData.FinalData.NetDryBtu + "";
                            break;

                        case 724: //  724,  "NetSatBTU",                  //
                            value = sampleCycleList[i].GPAStreamData.FinalData.NetSatBtu + "";
                            break;

                        case 725: //  725,  "NetActualBTU",               //
                            value = sampleCycleList[i].GPAStreamData.FinalData.NetActualBtu + "";
                            break;

                        case 726: //  726,  "GPM",                        //
                            value = sampleCycleList[i].GPAStreamData.FinalData.Gpm + "";
                            break;

                        case 727: //  727,  "GPM C2+",                    //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GpmC2_Plus + "";
                            break;

                        case 728: //  728,  "GPM C3+",                    //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GpmC3_Plus + "";
                            break;

                        case 729: //  729,  "GPM C4+",                    //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GpmC4_Plus + "";
                            break;

                        case 730: //  730,  "GPM C5+",                    //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GpmC5_Plus + "";
                            break;

                        case 731: //  731,  "GPM C6+",                    //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GpmC6_Plus + "";
                            break;

                        case 732: //  732,  "Real Gas Relative Density",  //
                            value = sampleCycleList[i].GPAStreamData.FinalData.RealGasRelativeDensity + "";
                            break;

                        case 733: //  733,  "Real Liquid Relative Density",//
                            value = sampleCycleList[i].GPAStreamData.FinalData.RealLiquidRelativeDensity + "";
                            break;

                        case 291: //  291,  "Wobbe",                      //
                            value = sampleCycleList[i].GPAStreamData.FinalData.Wobbe + "";
                            break;

                        case 734: //  734,  "Gas Density",                //
                            value = sampleCycleList[i].GPAStreamData.FinalData.GasDensity + "";

                            break;

                        case 735: //  735,  "Liquid Density",             //
                            value = sampleCycleList[i].GPAStreamData.FinalData.LiquidDensity + "";
                            break;

                        case 736: //  736,  "Reid Vapor Pressure",         //
                            value = sampleCycleList[i].GPAStreamData.FinalData.ReidVaporPressure + "";
                            break;
                    }

                    // Each value is formatted with the current culture and parsed back the same
                    // way; a failed parse, or an id without a case leaving value null, adds 0
                    // while the cycle still counts in the divisor.
                    float.TryParse(value, out float target);

                    float thisVal = target;
                    newValue = newValue += thisVal;
                }

                avg = newValue / sampleCycleList.Count(); //example (11+14+18)/3

                value = avg + "";
            }

            return value;
        }

        /// <summary>
        /// Mean of StatisticsGPA[19].Values for the group: values 99.8, 100.1 and 100.4 give 300.3
        /// / 3 = 100.1. An empty Values collection gives 0 / 0, which is NaN for float.
        /// </summary>
        private string getAvgTotUnormValue(int cycleIndex)
        {
            float newValue = 0;

            for (int i = 0; i < this.StrmMasterCycleList_Avgs[cycleIndex].StatisticsGPA[19].Values.Count(); i++)
            {
                float thisVal = this.StrmMasterCycleList_Avgs[cycleIndex].StatisticsGPA[19].Values[i];
                newValue = newValue += thisVal;
            }

            float avg = newValue / StrmMasterCycleList_Avgs[cycleIndex].StatisticsGPA[19].Values.Count();

            return avg + "";
        }

        /// <summary>
        /// Returns the calibration table items of this stream's analysis setup; their order is the
        /// order of the component headers and columns. The local arrays named components in other
        /// methods hide the designer field of the same name.
        /// </summary>
        private IDeviceObject[] getComponents()
        {
            IHybridAnalyses iArray = this.dg.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses; //< The GC Class E app uses its own classes.

            IHybridAnalysis iAnalysis = iArray.Array[streamIndex];
            IDeviceObject[] components = iAnalysis.CalibrationTableItems.Children;

            return components;
        }

        /// <summary>
        /// Group text for column 0, with any leading run of the period word's letters, spaces and
        /// colons removed one character at a time, so "Daily : 7" becomes "7". Weekly returns an
        /// empty string.
        /// </summary>
        private string getTimeStampValue(int cycleIndex)
        {
            string value = string.Empty;

            switch (period)
            {
                case Period.Hourly:
                    {
                        value = StrmMasterCycleList_Avgs[cycleIndex].ToString().TrimStart("Hourly".ToArray().Concat(" : ").ToArray());
                        return value;
                    }
                case Period.Daily:
                    {
                        value = StrmMasterCycleList_Avgs[cycleIndex].ToString().TrimStart("Daily".ToArray().Concat(" : ").ToArray());
                        return value;
                    }
                case Period.Weekly:
                    {
                        break;
                    }
                case Period.Monthly:
                    {
                        value = StrmMasterCycleList_Avgs[cycleIndex].ToString().TrimStart("Monthly".ToArray().Concat(" : ").ToArray());
                        return value;
                    }
            }
            return value;
        }

        /// <summary>
        /// Creates the grid and docks it in panelTableDisplay. Averaged periods count rows from
        /// getCycleList_Averages, so the current filter applies, and add a fourth fixed column for
        /// "Fo Label": 17 data columns give 21. NA uses the count of StrmMasterCycleList, 0 when it
        /// is null, and 3 + data columns. The header row adds 1 in both cases.
        /// </summary>
        private TableLayoutPanel createDisplayTable(int componentsNum)
        {
            int cycCount = 0;

            if (StrmMasterCycleList != null)
            {
                cycCount = StrmMasterCycleList.Count;
            }

            int componentsCount = componentsNum;

            TableLayoutPanel tbl = new TableLayoutPanel();

            switch (this.period)
            {
                case Period.Hourly:
                    tbl.RowCount = getCycleList_Averages().Count + 1;
                    tbl.ColumnCount = 4 + componentsCount;
                    break;

                case Period.Daily:
                    tbl.RowCount = getCycleList_Averages().Count + 1;
                    tbl.ColumnCount = 4 + componentsCount;
                    break;

                case Period.Weekly:
                    break;

                case Period.Monthly:
                    tbl.RowCount = getCycleList_Averages().Count + 1;
                    tbl.ColumnCount = 4 + componentsCount;
                    break;

                case Period.NA:
                    tbl.RowCount = 1 + cycCount;
                    tbl.ColumnCount = 3 + componentsCount;
                    break;

                default:
                    tbl.RowCount = 1 + cycCount;
                    break;
            }

            this.panelTableDisplay.Controls.Add(tbl);
            tbl.AutoScroll = true;
            tbl.Dock = DockStyle.Fill;

            return tbl;
        }

        /// <summary>
        /// Day bounds of the filter, at midnight of the picked days; DateTime.MinValue means unset.
        /// setDatetimeForFilter writes both whenever a picker changes or the search button is
        /// clicked.
        /// </summary>
        private DateTime fromDate = DateTime.MinValue;
        private DateTime toDate = DateTime.MinValue;

        /// <summary>
        /// Cycles filled synchronously by displayTable before finishTableCreation fills the rest.
        /// </summary>
        private int RowChunk = 10;

        /// <summary>
        /// Handles a new report from the static update event. It skips the work if another update
        /// is running; otherwise, on a pool thread, it takes the new report, reloads the shown list
        /// and, once tbleFinishedLoading is set and the report has more cycles than the grid has
        /// data rows, grows RowCount and fills the new rows. With 25 cycles shown (26 rows) and 28
        /// reported, 29 &gt; 26, so rows 26–28 get cycles 25–27. Cancelling updateTblTokenSource
        /// stops it between cells.
        /// </summary>
        public async void TblUpdate_SubscribingMethod(object rptObj)
        {
            //CHECK IF UPDATE TABLE IS RUNNING
            if (!updateTableIsRunning)
            {
                CancellationToken token = updateTblTokenSource.Token;

                await Task.Run(() =>
                {
                    updateTableIsRunning = true;

                    if (table != null)
                    {
                        // Later reads of StreamStats, here and in the table builders, see this
                        // report from now on.
                        ReportProp = rptObj as EntireReport; //<update reportProp object
                        // The row count before growing is the first new row to fill.
                        int winStartCycle = table.RowCount;
                        int lastCycle = -1;

                        IDeviceObject[] components = getComponents();
                        List<CalcRecord> calcs = getCalcs(components.Count());
                        streamStatsIndex = Populate.getStreamStatsIndex(streamIndex, ReportProp);

                        if (period == Period.NA)
                        {
                            StrmMasterCycleList = getMasterCycleList();
                        }
                        else
                        {
                            StrmMasterCycleList_Avgs = getCycleList_Averages();
                        }

                        int TestCycleLen = getMasterCycleList().Count;

                        // Rows are appended only after the initial fill has ended, so this handler
                        // never writes into rows the completion fill still owns.
                        if (tbleFinishedLoading && (TestCycleLen + 1 > table.RowCount))
                        {
                            if (period == Period.NA)
                            {
                                lastCycle = StrmMasterCycleList.Count + 1;
                                // updateTblRowCount posts the change and returns, so the row count
                                // is updated on the UI thread while this loop goes on.
                                if (!token.IsCancellationRequested) updateTblRowCount(StrmMasterCycleList.Count + 1);
                            }
                            else
                            {
                                lastCycle = StrmMasterCycleList_Avgs.Count + 1;
                                if (!token.IsCancellationRequested) updateTblRowCount(StrmMasterCycleList_Avgs.Count + 1);
                            }

                            if (!token.IsCancellationRequested)
                            {
                                for (int row = winStartCycle; row < lastCycle; row++)
                                {
                                    for (int col = 0; col < table.ColumnCount; col++)
                                    {
                                        if (!token.IsCancellationRequested)
                                        {
                                            if (row != 0)
                                            {
                                                int cycIdx = row - 1;
                                                if (col == 0 && !token.IsCancellationRequested)
                                                {
                                                    string cycleLine;
                                                    if (period == Period.NA)
                                                    {
                                                        cycleLine = StrmMasterCycleList[cycIdx].ToString();
                                                    }
                                                    else
                                                    {
                                                        cycleLine = StrmMasterCycleList_Avgs[cycIdx].ToString();
                                                    }

                                                    string cycName = cycleLine.TrimStart("Cycle".ToArray().Concat(" @ ").ToArray());

                                                    Label lbl = createContentLabel(col, row, cycName ?? "");

                                                    // Labels reach the grid only through
                                                    // updateUIFromThread, which waits for the UI thread
                                                    // to place each one.
                                                    if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                }
                                                else if (col == 1 && !token.IsCancellationRequested)
                                                {
                                                    Label lbl = createContentLabel(col, row, "Stream " + (this.streamIndex + 1).ToString());

                                                    if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                }
                                                else if (col == 2 && !token.IsCancellationRequested)
                                                {
                                                    Label lbl;
                                                    if (period == Period.NA)
                                                    {
                                                        lbl = createContentLabel(col, row, StrmMasterCycleList[cycIdx].UnnormalizedTotal.ToString() ?? "");
                                                    }
                                                    else
                                                    {
                                                        string avrgUnormTotal = getAvgTotUnormValue(cycIdx);

                                                        lbl = createContentLabel(col, row, avrgUnormTotal ?? "");
                                                    }

                                                    if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                }
                                                else if ((col - 3 < components.Count<IDeviceObject>()) && !token.IsCancellationRequested)
                                                {
                                                    IHybridCalTableIndex calTblInx = components[col - 3] as IHybridCalTableIndex;
                                                    int pivotInx = calTblInx.PivotID;

                                                    string normVal = getNormOrUnnormValues(pivotInx, cycIdx, -1).ToString();
                                                    Label lbl = createContentLabel(col, row, normVal ?? "");

                                                    if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                }
                                                else //insert calculation returns
                                                {
                                                    if (!token.IsCancellationRequested)
                                                    {
                                                        int componentsCount = components.Count<IDeviceObject>();

                                                        int calcInx = -1;

                                                        calcInx = col - (3 + componentsCount);

                                                        // An averaged table's last column ("Fo Label") has no calculation.
                                                        if (calcs != null && calcInx < calcs.Count && !token.IsCancellationRequested)
                                                        {
                                                            IDeviceObject obj = calcs[calcInx].CalculationObj;
                                                            int ordinal = obj.Ordinal;

                                                            string calcVal = getCalcValue(cycIdx, calcs[calcInx]);
                                                            Label lbl = createContentLabel(col, row, calcVal ?? "");

                                                            if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Cancellation ends the current row; the check around
                                            // the row body then skips every later row.
                                            updateTableIsRunning = false;
                                            break;
                                        }
                                    }
                                    if (!token.IsCancellationRequested)
                                    {
                                        // Handles UI messages after each row so filled rows paint
                                        // while the fill continues.
                                        callDoEventsOnMainThread();
                                    }
                                }
                            }
                        }
                        updateTableIsRunning = false;
                    }
                    else
                    {
                        updateTableIsRunning = false;
                    }
                });
            }
            // Runs after the task ends, or at once when an update was already running; Table
            // Loaded is checked only while All Records Loaded is.
            if (checkBox_AllRecsLoaded.Checked)
            {
                updateTableLoaded_CB_OnMainThread();
            }
            updateTableIsRunning = false;
        }

        /// <summary>
        /// Fills the rows displayTable left empty. It reloads StrmMasterCycleList, so the filter
        /// applies, then on a pool thread grows RowCount to cycles + 1 and fills rows from
        /// currTbleRowBeingDisplayed onward: 25 cycles with 11 rows shown fill rows 11–25. Each
        /// path that returns normally then sets tbleFinishedLoading, letting updates append, and
        /// asks for Table Loaded to be checked. finishTableIsRunning stays true until the fill
        /// returns, so restartTableBuilding can wait for it.
        /// </summary>
        private async void finishTableCreation(CancellationToken token)
        {
            finishTableIsRunning = true;

            // Captured before the task, so the fill starts exactly where displayTable stopped.
            int lastRowCreated = this.currTbleRowBeingDisplayed;
            IDeviceObject[] components = getComponents();
            List<CalcRecord> calcs = getCalcs(components.Count());

            StrmMasterCycleList = getMasterCycleList();
            await Task.Run(() =>
            {
                // When displayTable already showed every cycle, nothing is filled and the table is
                // only marked loaded.
                if (StrmMasterCycleList.Count + 1 > this.currTbleRowBeingDisplayed)
                {
                    int maxCount = StrmMasterCycleList.Count + 1;

                    updateTblRowCount(maxCount);

                    if (!token.IsCancellationRequested)
                    {
                        for (int row = lastRowCreated; row < maxCount; row++)
                        {
                            if (!token.IsCancellationRequested)
                            {
                                for (int col = 0; col < table.ColumnCount; col++)
                                {
                                    if (!token.IsCancellationRequested)
                                    {
                                        if (row != 0 && !token.IsCancellationRequested)
                                        {
                                            int cycIdx = row - 1;
                                            if (col == 0 && !token.IsCancellationRequested)
                                            {
                                                string cycName = StrmMasterCycleList[cycIdx].ToString().TrimStart("Cycle".ToArray().Concat(" @ ").ToArray());
                                                Label lbl = createContentLabel(col, row, cycName ?? "");

                                                if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                            }
                                            else if (col == 1 && !token.IsCancellationRequested)
                                            {
                                                Label lbl = createContentLabel(col, row, "Stream " + (this.streamIndex + 1).ToString());

                                                if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                            }
                                            else if (col == 2 && !token.IsCancellationRequested)
                                            {
                                                Label lbl = createContentLabel(col, row, StrmMasterCycleList[cycIdx].UnnormalizedTotal.ToString() ?? "");

                                                if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                            }
                                            else if ((col - 3 < components.Count<IDeviceObject>()) && !token.IsCancellationRequested)
                                            {
                                                IHybridCalTableIndex calTblInx = components[col - 3] as IHybridCalTableIndex;
                                                int pivotInx = calTblInx.PivotID;

                                                string normVal = getNormOrUnnormValues(pivotInx, cycIdx, -1).ToString();
                                                Label lbl = createContentLabel(col, row, normVal ?? "");

                                                if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                            }
                                            else //insert calculation returns
                                            {
                                                int componentsCount = components.Count<IDeviceObject>();
                                                int calcInx = -1;
                                                calcInx = col - (3 + componentsCount);

                                                if (!token.IsCancellationRequested)
                                                {
                                                    if (calcs != null)
                                                    {
                                                        IDeviceObject obj = calcs[calcInx].CalculationObj;
                                                        int ordinal = obj.Ordinal;

                                                        string calcVal = getCalcValue(cycIdx, calcs[calcInx]);
                                                        Label lbl = createContentLabel(col, row, calcVal ?? "");

                                                        if (!token.IsCancellationRequested) updateUIFromThread(lbl, col, row);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!token.IsCancellationRequested)
                                {
                                    callDoEventsOnMainThread();
                                }
                            }
                        }
                    }
                }
                else
                {
                    tbleFinishedLoading = true;
                    updateTableLoaded_CB_OnMainThread();
                }
                tbleFinishedLoading = true;
                updateTableLoaded_CB_OnMainThread();
            });
            finishTableIsRunning = false;
        }

        /// <summary>
        /// Places a label delivered by the controls event; BeginInvoke queues the add on the grid's
        /// thread and returns, and unlike updateUIFromThread it does not remove a label already in
        /// that cell.
        /// </summary>
        private void TblCtrlsUpdate_SubscribingMethod(object lbl, int col, int row)
        {
            Label label = lbl as Label;

            table.BeginInvoke(new MethodInvoker(() =>
            {
                this.table.Controls.Add(label, col, row);
            })
            );
        }

        /// <summary>
        /// Detaches itself before starting so a later raise of the static event cannot start a
        /// second fill here; restartTableBuilding subscribes it again. finishTableCreation returns
        /// void and hands back control at its first await, so this await finishes early;
        /// finishTableIsRunning, not this method, marks the end of the fill.
        /// </summary>
        public async void FinishTbleCreation_SubscribingMethod(CancellationToken token)
        {
            UpdateTableEventClass.FinishTbleCreationEvent -= new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);

            await Task.Run(() => finishTableCreation(token));
        }

        /// <summary>
        /// Send blocks the pool thread until the UI thread has replaced any label at the cell with
        /// lbl, so each cell keeps at most one label; an exception there is rethrown to the caller
        /// of Send.
        /// </summary>
        private void updateUIFromThread(Label lbl, int col, int row)
        {
            synchronizationContext.Send(new SendOrPostCallback(o =>
            {
                try
                {
                    Label control = this.table.GetControlFromPosition(col, row) as Label;

                    if (control == null)
                    {
                        this.table.Controls.Add(lbl, col, row);
                    }
                    else
                    {
                        this.table.Controls.Remove(control);
                        this.table.Controls.Add(lbl, col, row);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }), null);
        }

        //makes call to update tableLayout row Count property on mainThread
        private void updateTblRowCount(int value)
        {
            // Post queues the change and returns before RowCount is updated.
            synchronizationContext.Post(new SendOrPostCallback(o =>
            {
                try
                {
                    this.table.RowCount = value;
                }
                catch (Exception)
                {
                    throw;
                }
            }), null);
        }

        /// <summary>
        /// Runs DoEvents on the UI thread and waits for it, letting pending paints and input run
        /// during a background fill.
        /// </summary>
        private void callDoEventsOnMainThread()
        {
            synchronizationContext.Send(new SendOrPostCallback(o =>
            {
                Application.DoEvents();
            }), null);
        }

        private void updateColStylesOnMainThread()
        {
            synchronizationContext.Send(new SendOrPostCallback(o =>
            {
                ColumnStyle colStyle = new ColumnStyle(SizeType.AutoSize, 100);
                this.table.ColumnStyles.Add(colStyle);
            }), null);
        }

        /// <summary>
        /// Reads All Records Loaded on the calling thread and checks Table Loaded only while it is
        /// checked; the fills call this when they finish.
        /// </summary>
        private void updateTableLoaded_CB_OnMainThread()
        {
            if (checkBox_AllRecsLoaded.Checked)
            {
                synchronizationContext.Send(new SendOrPostCallback(o =>
                {
                    checkBox_TableLoaded.Checked = true;
                }), null);
            }
        }

        /// <summary>
        /// Checks All Records Loaded on the UI thread and waits until that is done.
        /// </summary>
        private void updateAllRecsLoaded_CB_OnMainThread()
        {
            synchronizationContext.Send(new SendOrPostCallback(o =>
            {
                checkBox_AllRecsLoaded.Checked = true;
            }), null);
        }

        /// <summary>
        /// Starts a visible Excel instance with a new workbook and copies the label text cell by
        /// cell. Worksheet cells are 1-based, so grid row r goes to sheet row r + 1. colCount
        /// advances only for cells that hold a label, so empty cells leave no gap in the row.
        /// Header texts from row 0 are bolded, and the columns are fitted to their text at the end.
        /// </summary>
        private void button_CopyToExcel_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = null;

            try
            {
                // start excel and open it
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                excelApp.Visible = true;
                Microsoft.Office.Interop.Excel.Workbook wb = excelApp.Workbooks.Add("");
                ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.ActiveSheet;

                ws.Cells.Style.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                if (this.period == Period.NA)
                {
                    //for each table row
                    for (int row = 0; row < this.table.RowCount; row++)
                    {
                        int colCount = 1;
                        //for each column
                        for (int col = 0; col < this.table.ColumnCount; col++)
                        {
                            Label lbl = this.table.GetControlFromPosition(col, row) as Label;

                            if (lbl != null)
                            {
                                ws.Cells[row + 1, colCount] = (lbl as Label).Text ?? "";
                                colCount = colCount + 1;

                                if (row == 0)
                                {
                                    ws.Cells[row + 1, col + 1].Font.Bold = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //for each table row
                    for (int row = 0; row < this.table.RowCount; row++)
                    {
                        int colCount = 1;
                        //for each column
                        for (int col = 0; col < this.table.ColumnCount; col++)
                        {
                            Label lbl = this.table.GetControlFromPosition(col, row) as Label;

                            if (lbl != null)
                            {
                                // Averaged tables hide columns by giving them width 0, so those
                                // columns are left out of the sheet; per-cycle tables copy every
                                // labelled column.
                                if (this.table.ColumnStyles[col].Width != 0)  // we are using column widths of zero as visibility
                                {
                                    ws.Cells[row + 1, colCount] = (lbl as Label).Text ?? "";
                                    colCount = colCount + 1;

                                    if (row == 0)
                                    {
                                        ws.Cells[row + 1, colCount - 1].Font.Bold = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            if (ws != null)
            {
                ws.Columns.AutoFit();
            }
        }

        /// <summary>
        /// Keeps the filter dates in step with the picker; the grid is rebuilt only by the search
        /// button.
        /// </summary>
        private void DateTimePicker_From_ValueChanged(object sender, EventArgs e)
        {
            setDatetimeForFilter();
        }

        private void DateTimePicker_To_ValueChanged(object sender, EventArgs e)
        {
            setDatetimeForFilter();
        }

        /// <summary>
        /// Rebuilds the grid under the current filter. The steps run in this order: detach handlers
        /// so no new work starts, cancel both tokens, wait until both running flags clear, then
        /// clear the old grid, reset tbleFinishedLoading, resubscribe, create fresh token sources
        /// and build again. Building before the wait would let an old fill write into the new grid,
        /// since the fills place labels through the table field.
        /// </summary>
        private void restartTableBuilding()
        {
            UpdateTableEventClass.updateTblEvent -= new UpdateTableEventClass.UpdateTbleDelegate(TblUpdate_SubscribingMethod);
            UpdateTableEventClass.UpdateTbleCtrlsEvent -= new UpdateTableEventClass.UpdateTbleCtrlsDelegate(TblCtrlsUpdate_SubscribingMethod);
            UpdateTableEventClass.FinishTbleCreationEvent -= new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);

            finishTblTokenSource.Cancel(true);
            updateTblTokenSource.Cancel(true);

            if (table != null)
            {
                table.Controls.Clear();
            }
            // Fills still running stop at their cancelled tokens and clear their own flags. Their
            // labels come through this thread, so it keeps handling messages while it waits.
            while (finishTableIsRunning || updateTableIsRunning)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            if (!updateTableIsRunning && !finishTableIsRunning)
            {
                if (table != null)
                {
                    table.Controls.Clear();
                    panelTableDisplay.Controls.Clear();
                    // Reset after the wait, so the true that a cancelled finishTableCreation
                    // leaves behind does not let updates append before the new table is complete.
                    tbleFinishedLoading = false;
                }

                UpdateTableEventClass.updateTblEvent += new UpdateTableEventClass.UpdateTbleDelegate(TblUpdate_SubscribingMethod);
                UpdateTableEventClass.UpdateTbleCtrlsEvent += new UpdateTableEventClass.UpdateTbleCtrlsDelegate(TblCtrlsUpdate_SubscribingMethod);
                UpdateTableEventClass.FinishTbleCreationEvent += new UpdateTableEventClass.FinishTbleCreationDelegate(FinishTbleCreation_SubscribingMethod);
                UpdateTableEventClass.UpdateAllRecsLoadedDisplayEvent += new UpdateTableEventClass.UpdateAllRecsLoadedDisplayDelegate(updateAllRecsLoadedDisplay_SubscribingMthd);

                // Cancelled sources stay cancelled, so fresh ones are needed for the fills started
                // by callGetDisplayTable.
                finishTblTokenSource = new CancellationTokenSource();
                updateTblTokenSource = new CancellationTokenSource();

                // Turns the date range on for every later load of the cycle or group lists.
                filterIsOn = true;

                callGetDisplayTable();
            }
        }

        /// <summary>
        /// Takes the picked dates, clears Table Loaded and rebuilds the grid.
        /// </summary>
        private void button_SearchDateFilter_Click(object sender, EventArgs e)
        {
            setDatetimeForFilter();
            checkBox_TableLoaded.Checked = false;
            restartTableBuilding();
        }

        /// <summary>
        /// Shows an existing UserControlArchives window, or, when showWindow returns false, passes
        /// a new one titled "Archives" to addWindow.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (!this.dg.showWindow(typeof(UserControlArchives))) this.dg.addWindow(new UserControlArchives(this.dg, "Archives"));
        }

        /// <summary>
        /// Drops the time of day from both pickers, so fromDate and toDate are midnight and
        /// filtering compares whole days.
        /// </summary>
        private void setDatetimeForFilter()
        {
            toDate = new DateTime(dateTimePicker_To.Value.Year, dateTimePicker_To.Value.Month, dateTimePicker_To.Value.Day, 0, 0, 0);
            fromDate = new DateTime(dateTimePicker_From.Value.Year, dateTimePicker_From.Value.Month, dateTimePicker_From.Value.Day, 0, 0, 0);
        }

        /// <summary>
        /// Draws the bitmap captured by button_PrintArchive_Click at the top-left of the page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(bitmap, 0, 0);
        }

        /// <summary>
        /// Captures the control's client area from the screen: a new Panel added at location (0, 0)
        /// gives the control's top-left in screen coordinates, and CopyFromScreen copies a
        /// client-sized block from there into bitmap. Anything on screen over the control is
        /// captured too. The print dialog is then shown for printDocument1, whose PrintPage handler
        /// draws that bitmap.
        /// </summary>
        private void button_PrintArchive_Click(object sender, EventArgs e)
        {
            Panel p = new Panel();
            this.Controls.Add(p);
            Graphics g = p.CreateGraphics();
            Size s = this.ClientSize;
            bitmap = new Bitmap(s.Width, s.Height, g);
            g = Graphics.FromImage(bitmap);
            Point p2 = this.PointToScreen(p.Location);
            g.CopyFromScreen(p2.X, p2.Y, 0, 0, s);
            printDialog1.Document = printDocument1;
            printDialog1.ShowDialog();
        }

        /// <summary>
        /// Last captured image, replaced on each print click.
        /// </summary>
        private Bitmap bitmap;

        #region Component Designer generated code

        /// <summary>
        /// Designer component container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelMainContent;
        private System.Windows.Forms.Panel panelTableDisplay;
        private System.Windows.Forms.Label labelArchivesTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_SearchDateFilter;
        private System.Windows.Forms.Label label_To;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.Button button_PrintArchive;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button_CopyToExcel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBox_AllRecsLoaded;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dateTimePicker_To;
        private System.Windows.Forms.DateTimePicker dateTimePicker_From;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox checkBox_TableLoaded;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both status checkboxes are disabled, so only code changes them, and
        /// button1 is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMainContent = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBox_TableLoaded = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox_AllRecsLoaded = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_From = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button_CopyToExcel = new System.Windows.Forms.Button();
            this.button_SearchDateFilter = new System.Windows.Forms.Button();
            this.label_To = new System.Windows.Forms.Label();
            this.label_From = new System.Windows.Forms.Label();
            this.button_PrintArchive = new System.Windows.Forms.Button();
            this.panelTableDisplay = new System.Windows.Forms.Panel();
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.panelMainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMainContent
            // 
            this.panelMainContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMainContent.BackColor = System.Drawing.Color.White;
            this.panelMainContent.Controls.Add(this.pictureBox1);
            this.panelMainContent.Controls.Add(this.panel3);
            this.panelMainContent.Controls.Add(this.panel2);
            this.panelMainContent.Controls.Add(this.panel1);
            this.panelMainContent.Controls.Add(this.panelTableDisplay);
            this.panelMainContent.Controls.Add(this.labelArchivesTitle);
            this.panelMainContent.Location = new System.Drawing.Point(0, 0);
            this.panelMainContent.Margin = new System.Windows.Forms.Padding(2);
            this.panelMainContent.Name = "panelMainContent";
            this.panelMainContent.Size = new System.Drawing.Size(770, 544);
            this.panelMainContent.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Mibedor.ICE.MFC.Properties.Resources.TORRADOR_Back_Blue_100;
            this.pictureBox1.Location = new System.Drawing.Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(27, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBox_TableLoaded);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Location = new System.Drawing.Point(397, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(113, 37);
            this.panel3.TabIndex = 3;
            // 
            // checkBox_TableLoaded
            // 
            this.checkBox_TableLoaded.AutoSize = true;
            this.checkBox_TableLoaded.Enabled = false;
            this.checkBox_TableLoaded.Location = new System.Drawing.Point(85, 20);
            this.checkBox_TableLoaded.Name = "checkBox_TableLoaded";
            this.checkBox_TableLoaded.Size = new System.Drawing.Size(15, 14);
            this.checkBox_TableLoaded.TabIndex = 1;
            this.checkBox_TableLoaded.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label1.Location = new System.Drawing.Point(3, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Table Loaded:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBox_AllRecsLoaded);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(250, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(141, 37);
            this.panel2.TabIndex = 2;
            // 
            // checkBox_AllRecsLoaded
            // 
            this.checkBox_AllRecsLoaded.AutoSize = true;
            this.checkBox_AllRecsLoaded.Enabled = false;
            this.checkBox_AllRecsLoaded.Location = new System.Drawing.Point(112, 20);
            this.checkBox_AllRecsLoaded.Name = "checkBox_AllRecsLoaded";
            this.checkBox_AllRecsLoaded.Size = new System.Drawing.Size(15, 14);
            this.checkBox_AllRecsLoaded.TabIndex = 1;
            this.checkBox_AllRecsLoaded.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label3.Location = new System.Drawing.Point(3, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "All Records Loaded:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.dateTimePicker_To);
            this.panel1.Controls.Add(this.dateTimePicker_From);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button_CopyToExcel);
            this.panel1.Controls.Add(this.button_SearchDateFilter);
            this.panel1.Controls.Add(this.label_To);
            this.panel1.Controls.Add(this.label_From);
            this.panel1.Controls.Add(this.button_PrintArchive);
            this.panel1.Location = new System.Drawing.Point(2, 42);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(767, 78);
            this.panel1.TabIndex = 0;
            // 
            // dateTimePicker_To
            // 
            this.dateTimePicker_To.Location = new System.Drawing.Point(395, 22);
            this.dateTimePicker_To.Name = "dateTimePicker_To";
            this.dateTimePicker_To.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_To.TabIndex = 10;
            // 
            // dateTimePicker_From
            // 
            this.dateTimePicker_From.Location = new System.Drawing.Point(199, 22);
            this.dateTimePicker_From.Name = "dateTimePicker_From";
            this.dateTimePicker_From.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_From.TabIndex = 9;
            // 
            // button1
            // 
            this.button1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_Blue;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(94, 13);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(38, 37);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // button_CopyToExcel
            // 
            this.button_CopyToExcel.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.NewPage_TORRADOR_Blue;
            this.button_CopyToExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_CopyToExcel.FlatAppearance.BorderSize = 0;
            this.button_CopyToExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_CopyToExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_CopyToExcel.Location = new System.Drawing.Point(10, 13);
            this.button_CopyToExcel.Margin = new System.Windows.Forms.Padding(2);
            this.button_CopyToExcel.Name = "button_CopyToExcel";
            this.button_CopyToExcel.Size = new System.Drawing.Size(38, 37);
            this.button_CopyToExcel.TabIndex = 8;
            this.button_CopyToExcel.UseVisualStyleBackColor = true;
            this.button_CopyToExcel.Click += new System.EventHandler(this.button_CopyToExcel_Click);
            // 
            // button_SearchDateFilter
            // 
            this.button_SearchDateFilter.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ManifineGlass_TORRADOR_Blue;
            this.button_SearchDateFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SearchDateFilter.FlatAppearance.BorderSize = 0;
            this.button_SearchDateFilter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SearchDateFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SearchDateFilter.Location = new System.Drawing.Point(563, 16);
            this.button_SearchDateFilter.Margin = new System.Windows.Forms.Padding(2);
            this.button_SearchDateFilter.Name = "button_SearchDateFilter";
            this.button_SearchDateFilter.Size = new System.Drawing.Size(28, 28);
            this.button_SearchDateFilter.TabIndex = 7;
            this.button_SearchDateFilter.UseVisualStyleBackColor = true;
            this.button_SearchDateFilter.Click += new System.EventHandler(this.button_SearchDateFilter_Click);
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_To.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label_To.Location = new System.Drawing.Point(367, 22);
            this.label_To.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_To.Name = "label_To";
            this.label_To.Size = new System.Drawing.Size(27, 15);
            this.label_To.TabIndex = 6;
            this.label_To.Text = "To:";
            // 
            // label_From
            // 
            this.label_From.AutoSize = true;
            this.label_From.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_From.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label_From.Location = new System.Drawing.Point(150, 22);
            this.label_From.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_From.Name = "label_From";
            this.label_From.Size = new System.Drawing.Size(44, 15);
            this.label_From.TabIndex = 3;
            this.label_From.Text = "From:";
            // 
            // button_PrintArchive
            // 
            this.button_PrintArchive.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Print_TORRADOR_Blue;
            this.button_PrintArchive.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_PrintArchive.FlatAppearance.BorderSize = 0;
            this.button_PrintArchive.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_PrintArchive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_PrintArchive.Location = new System.Drawing.Point(52, 11);
            this.button_PrintArchive.Margin = new System.Windows.Forms.Padding(2);
            this.button_PrintArchive.Name = "button_PrintArchive";
            this.button_PrintArchive.Size = new System.Drawing.Size(38, 37);
            this.button_PrintArchive.TabIndex = 2;
            this.button_PrintArchive.UseVisualStyleBackColor = true;
            this.button_PrintArchive.Click += new System.EventHandler(this.button_PrintArchive_Click);
            // 
            // panelTableDisplay
            // 
            this.panelTableDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTableDisplay.Location = new System.Drawing.Point(30, 125);
            this.panelTableDisplay.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableDisplay.Name = "panelTableDisplay";
            this.panelTableDisplay.Size = new System.Drawing.Size(738, 391);
            this.panelTableDisplay.TabIndex = 4;
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.labelArchivesTitle.Location = new System.Drawing.Point(50, 20);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(79, 14);
            this.labelArchivesTitle.TabIndex = 3;
            this.labelArchivesTitle.Text = "Archive Name";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // UserControlArchivesDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMainContent);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserControlArchivesDisplay";
            this.Size = new System.Drawing.Size(770, 544);
            this.panelMainContent.ResumeLayout(false);
            this.panelMainContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
