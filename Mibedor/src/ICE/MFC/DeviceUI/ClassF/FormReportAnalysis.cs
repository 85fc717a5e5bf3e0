/*
 * Shows analysis reports gathered from three sources as tabs of nested tab pages mirrored by a
 * tree of nodes: a saved report file, a chart recording file, or records read one at a time from a
 * connected analyzer. A TabPageReport wraps one source object, builds a
 * ReportFormatting.EntireReport from it once, and then rebuilds one TabPageStream per stream. Each
 * stream holds TabPageDocument pages for the overview and the hourly, daily and monthly groups.
 * Tree nodes carry their page or a ReportTag in Tag, so selecting or right-clicking a node can
 * jump to the matching page and line, copy text, export a CSV file, save the report or close it.
 * Reading from the device is an asynchronous chain: an index read, then one record request per
 * reply, filtered by count or by a time window held in form fields, until the collection ends and
 * becomes a new report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Mibedor.Devices;
using Utilities = Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware.ClassF;
using Mibedor.Devices.Drawing;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;
using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
    /// <summary>
    /// Each report added is kept in three places at once: the reports list, a page in
    /// tabControlReports and a root node in treeView1. _addReport adds to all three, while closing
    /// a report removes the list entry and page in closeReport and the root node in the menu
    /// handler.
    /// </summary>
    [Report(ReportDocumentType.Analysis)]
    class FormReportAnalysis : Mibedor.ICE.MFC.Desktop.DeskContent
    {
        /// <summary>
        /// Written as the first 16 bytes of every file _save produces and compared by _load, which
        /// reads the rest of a file only when these bytes match.
        /// </summary>
        private static Guid fileID = new Guid("3E4267E3-34AF-4BC1-9680-8284D337720C");
        private static byte[] utfHeader = new byte[] { 0xEF, 0xBB, 0xBF };

        /// <summary>
        /// Links a tree node to one analysis result and, when built from a document page, to the
        /// report, stream and document pages that show it, so _showReportTag can bring that result
        /// into view; ToString returns Text.
        /// </summary>
        private class ReportTag
        {
            public String Text;
            public int AreaIndex = -1;
            public TabPageReport Owner;
            public TabPageReport.TabPageStream Stream;
            public TabPageReport.TabPageStream.TabPageDocument Doc;
            public AnalysisReportGroup Rpt;

            /// <summary>
            /// Built from indices only: Stream and Doc stay null and AreaIndex stays -1, so
            /// navigating to such a tag selects only the report tab. The label number is
            /// reportIndex + 1, so the first result reads #1.
            /// </summary>
            public ReportTag(TabPageReport owner, int streamIndex, int reportIndex)
            {
                Owner = owner;
                Rpt = owner.Report.GetStreamResult(streamIndex, reportIndex);
                Text = string.Format("{0} - {1} :: #{2}", owner.Text, owner.Report.GetStreamName(streamIndex), reportIndex + 1);
            }

            /// <summary>
            /// Records the full page path plus the line index, so navigation can select the stream
            /// and document tabs and scroll the viewer to that line; the result itself is looked up
            /// by stream index and reportIndex.
            /// </summary>
            public ReportTag(TabPageReport.TabPageStream.TabPageDocument page, int reportIndex, int lineIndex)
            {
                Owner = page.PageParent.PageParent;
                Stream = page.PageParent;
                Doc = page;
                AreaIndex = lineIndex;
                Rpt = Owner.Report.GetStreamResult(Stream.StreamIndex, reportIndex);
                Text = string.Format("{0} - {1} :: #{2}", Owner.Text, Owner.Report.GetStreamName(Stream.StreamIndex), reportIndex + 1);
                AreaIndex = lineIndex;
            }

            public ReportTag(TabPageReport.TabPageStream.TabPageDocument page, AnalysisReportGroup rpt, int lineIndex)
            {
                Owner = page.PageParent.PageParent;
                Stream = page.PageParent;
                Doc = page;
                AreaIndex = lineIndex;
                Rpt = rpt;
                Text = string.Format("{0} - {1} :: #{2}", Owner.Text, Owner.Report.GetStreamName(Stream.StreamIndex), lineIndex + 1);
                AreaIndex = lineIndex;
            }

            public override String ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// One loaded or collected report: it wraps the source object, owns a tab control with one
        /// page per stream, and owns the root tree node whose Tag points back to this page, so any
        /// node can find its report through getRoot.
        /// </summary>
        private class TabPageReport : TabPage
        {
            private FormReportAnalysis owner;
            public TabControl TabControlStreams;
            public bool IsFromAnalyzer;
            /// <summary>
            /// Ticks of the report's time: now for the first constructor, the caller's value for
            /// the second. It feeds the tab title and the name and contents of a saved file.
            /// </summary>
            public long TimeOfReport;
            /// <summary>
            /// The source the report is built from: a ChartRecorder, an IAnalysisResults or a list
            /// of AnalysisReportGroup, matching the cases tested in PresentReportData.
            /// </summary>
            public object BaseObject;
            public ReportFormatting.EntireReport Report;
            public TreeNode TreeNodeStreams = null;

            /// <summary>
            /// Stamps the report with the current time and marks it as read from the analyzer,
            /// which makes Save To File visible in the tree menu.
            /// </summary>
            public TabPageReport(FormReportAnalysis pOwner, object obj)
            {
                TimeOfReport = DateTime.Now.Ticks;
                IsFromAnalyzer = true;
                _init(pOwner, obj);
            }

            /// <summary>
            /// Uses the given time and marks the report as not from the analyzer, so the tree menu
            /// hides Save To File for it; chart files and loaded report files come through here.
            /// </summary>
            public TabPageReport(FormReportAnalysis pOwner, object obj, long dt)
            {
                TimeOfReport = dt;
                IsFromAnalyzer = false;
                _init(pOwner, obj);
            }

            /// <summary>
            /// Order matters here: the stream tab control and the root node must exist before
            /// PresentReportData fills them.
            /// </summary>
            private void _init(FormReportAnalysis pOwner, object obj)
            {
                owner = pOwner;
                BaseObject = obj;
                Size = new Size(Width, 700);

                TabControlStreams = new TabControl();
                TabControlStreams.SuspendLayout();
                TabControlStreams.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                TabControlStreams.Location = new Point(0, 36);
                TabControlStreams.Name = "TabStreams";
                TabControlStreams.SelectedIndex = 0;
                _adjustTabControlAppearance(TabControlStreams);
                Controls.Add(TabControlStreams);
                TabControlStreams.ResumeLayout(false);

                TreeNodeStreams = new TreeNode();
                TreeNodeStreams.Tag = this;
                PresentReportData();
            }

            /// <summary>
            /// Lists one tag per analysis result in every stream, walking streams in order and
            /// results within each; with two streams holding 3 and 0 results it returns 3 tags.
            /// These tags carry no page path.
            /// </summary>
            public List<ReportTag> GenerateItems()
            {
                List<ReportTag> list = new List<ReportTag>();
                for (int i = 0; i < Report.StreamCount; i++)
                {
                    int cnt = Report.GetStreamAnalysisCount(i);
                    for (int j = 0; j < cnt; j++)
                        list.Add(new ReportTag(this, i, j));
                }
                return list;
            }

            /// <summary>
            /// The report object is built only on the first call, while Report is null; later calls
            /// keep it and only rebuild the stream pages and child nodes, which is how layout, load
            /// and language changes refresh the view.
            /// </summary>
            public void PresentReportData()
            {
                if (Report == null)
                {
                    // A palette made from this page's graphics, font and fore color is handed to
                    // the report builder.
                    IPalette iPalette = new Services.DrawingTools.Palette(CreateGraphics(), Font, ForeColor);
                    // The runtime type of the source picks the matching CreateReportObject
                    // overload.
                    if (BaseObject is ChartRecorder)
                        Report = ReportFormatting.CreateReportObject(BaseObject as ChartRecorder, iPalette);
                    else if (BaseObject is IAnalysisResults)
                        Report = ReportFormatting.CreateReportObject(BaseObject as IAnalysisResults, iPalette);
                    else if (BaseObject is List<AnalysisReportGroup>)
                        Report = ReportFormatting.CreateReportObject(BaseObject as List<AnalysisReportGroup>, iPalette);

                    DateTime dt = new DateTime(TimeOfReport);
                    String str = String.Format("{0} {1}", dt.ToShortDateString(), dt.ToShortTimeString());

                    // The title starts with the customer header when the report has a device
                    // application and is otherwise only the date and time; the tree root shows the
                    // same text.
                    IDeviceApplication iApp = Report.IApp;
                    if (iApp != null)
                        Text = String.Format("{0} {1}", FormReportAnalysis._getBestHeader(iApp.CustomerData), str);
                    else
                        Text = str;
                    TreeNodeStreams.Text = Text;
                }

                // Old stream pages and nodes are cleared first so repeated calls do not add
                // duplicates; one page and one child node are then made per stream.
                TabControlStreams.TabPages.Clear();
                TreeNodeStreams.Nodes.Clear();
                if (Report != null)
                {
                    for (int i = 0; i < Report.StreamCount; i++)
                    {
                        TabPageStream page = new TabPageStream(this, i);
                        TreeNodeStreams.Nodes.Add(page.Node);
                        TabControlStreams.TabPages.Add(page);
                    }
                }
            }

            /// <summary>
            /// Fills the parent, uses flat buttons and fixes tab items at one pixel high, so the
            /// tab headers take almost no space and pages are switched through the tree view and
            /// _showReportTag instead.
            /// </summary>
            private static void _adjustTabControlAppearance(TabControl ctrl)
            {
                ctrl.Size = new Size(100, 100);
                ctrl.Dock = DockStyle.Fill;
                ctrl.Appearance = TabAppearance.FlatButtons;
                ctrl.SizeMode = TabSizeMode.Fixed;
                ctrl.ItemSize = new Size(0, 1);
            }

            /// <summary>
            /// One stream of the report: a tab control with a document page per group, and a tree
            /// node whose children match those pages. Its Node has no Tag, which _nodeToClipboard
            /// treats as a grouping node and descends into.
            /// </summary>
            public class TabPageStream : TabPage
            {
                public TabPageReport PageParent;
                public int StreamIndex;
                public TreeNode Node;
                public TabControl TabControlGroups;

                public TabPageStream(TabPageReport pParent, int streamIndex)
                {
                    PageParent = pParent;
                    StreamIndex = streamIndex;
                    Text = pParent.Report.GetStreamName(streamIndex);
                    Node = new TreeNode(Text);
                    TabControlGroups = new TabControl();
                    _adjustTabControlAppearance(TabControlGroups);

                    #region Overview Sheet
                    // Overview Sheet
                    TabPageDocument tabPageDoc = new TabPageDocument(this, ReportFormatting.GroupType.Overview, 0);
                    // The overview page is always added first, as index 0 of the Overview group,
                    // before any time-based groups.
                    Node.Nodes.Add(tabPageDoc.Node);
                    TabControlGroups.TabPages.Add(tabPageDoc);
                    #endregion
                    #region Hourly
                    // Hourly
                    int cnt = pParent.Report.GetStreamSubSectionItemCount(streamIndex, ReportFormatting.GroupType.Hourly);
                    // Hourly documents get their own intermediate node only when there are two or
                    // more; with one or none they hang straight off the stream node. The
                    // intermediate node has no Tag, so clipboard copies treat it like the stream
                    // node.
                    TreeNode nHourly;
                    if (cnt > 1)
                    {
                        nHourly = new TreeNode(ReportFormatting.GroupType.Hourly.ToString());
                        Node.Nodes.Add(nHourly);
                    }
                    else
                        nHourly = Node;
                    for (int i = 0; i < cnt; i++)
                    {
                        tabPageDoc = new TabPageDocument(this, ReportFormatting.GroupType.Hourly, i);
                        nHourly.Nodes.Add(tabPageDoc.Node);
                        TabControlGroups.TabPages.Add(tabPageDoc);
                    }
                    #endregion
                    #region Daily
                    // Daily
                    cnt = pParent.Report.GetStreamSubSectionItemCount(streamIndex, ReportFormatting.GroupType.Daily);
                    // Daily documents, and monthly ones below, are added directly under the stream
                    // node, in the same order as their tab pages.
                    for (int i = 0; i < cnt; i++)
                    {
                        tabPageDoc = new TabPageDocument(this, ReportFormatting.GroupType.Daily, i);
                        Node.Nodes.Add(tabPageDoc.Node);
                        TabControlGroups.TabPages.Add(tabPageDoc);
                    }
                    #endregion
                    #region Monthly
                    // Monthly
                    cnt = pParent.Report.GetStreamSubSectionItemCount(streamIndex, ReportFormatting.GroupType.Monthly);
                    for (int i = 0; i < cnt; i++)
                    {
                        tabPageDoc = new TabPageDocument(this, ReportFormatting.GroupType.Monthly, i);
                        Node.Nodes.Add(tabPageDoc.Node);
                        TabControlGroups.TabPages.Add(tabPageDoc);
                    }
                    #endregion

                    this.Controls.Add(TabControlGroups);
                }

                /// <summary>
                /// One report document for a stream and group; its viewer shows the document and
                /// its tree node lists one child per object in the document.
                /// </summary>
                public class TabPageDocument : TabPage
                {
                    public TabPageStream PageParent;
                    public int StreamIndex { get { return PageParent.StreamIndex; } }
                    public TabPageReport ReportParent { get { return PageParent.PageParent; } }
                    public ReportFormatting.GroupType GroupID;
                    public TreeNode Node;
                    public UserControlReportViewer Viewer;

                    public TabPageDocument(TabPageStream pParent, ReportFormatting.GroupType groupID, int groupSubIndex)
                    {
                        PageParent = pParent;
                        GroupID = groupID;
                        ReportFormatting.EntireReport report = pParent.PageParent.Report;
                        int streamID = pParent.StreamIndex;
                        // BuildReport picks the document by stream, group and sub-index; when it
                        // returns null the page stays empty and Node and Viewer stay null.
                        ReportDocument doc = report.BuildReport(streamID, groupID, groupSubIndex);
                        if (doc != null)
                        {
                            // The first title line names both the tab and the tree node, and the
                            // node's Tag holds the document, so copying that node writes the whole
                            // document.
                            Text = doc.Title[0];
                            Node = new TreeNode(doc.Title[0]);
                            Node.Tag = doc;

                            Viewer = new UserControlReportViewer();
                            Viewer.Dock = DockStyle.Fill;
                            Viewer.Value = doc;
                            this.Controls.Add(Viewer);

                            // Each document object gets a child node labelled with its start date
                            // and time and tagged with a ReportTag whose AreaIndex is its position
                            // i, which later scrolls the viewer to that object.
                            int cnt = doc.Objects.Count;
                            for (int i = 0; i < cnt; i++)
                            {
                                AnalysisReportGroup rpt = doc.Objects[i] as AnalysisReportGroup;
                                ReportTag tag = new ReportTag(this, rpt, i);
                                String s = String.Format("{0} {1}", tag.Rpt.Results.StartedAt.ToShortDateString(), tag.Rpt.Results.StartedAt.ToShortTimeString());
                                TreeNode tnode1 = new TreeNode(s);
                                tnode1.Tag = tag;
                                Node.Nodes.Add(tnode1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// How records read from the device are filtered: ByCount stops after a fixed number,
        /// ByDateTime keeps only records whose start time falls inside the fetch window.
        /// </summary>
        private enum FetchType { ByCount, ByDateTime }

        protected System.Windows.Forms.ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonFileOpen;
        private ToolStripButton toolStripButtonReadDevice;
        private ToolStripButton toolStripButtonOpenOptions;
        private ToolStripTextBox toolStripTextBoxCount;
        private ProgressBar progressBarJobCompletion;
        private Splitter splitter1;
        private ToolStripComboBox toolStripComboBox1;
        private ToolStripLabel toolStripLabelNumType;
        private ToolStripButton toolStripButtonLoadReport;
        private ContextMenuStrip contextMenuStripTreeView;
        private ToolStripMenuItem removeReportToolStripMenuItem;
        private ToolStripMenuItem analysisToClipboardToolStripMenuItem;
        private ToolStripMenuItem analysisToCSVToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private TreeView treeView1;
        private Splitter splitter2;
        private Panel panelReports;
        private TabControl tabControlReports;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStripMenuItem saveReportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When true, no further record is requested and the next successful reply ends the
        /// collection with what was gathered.
        /// </summary>
        private bool requestToTerminate = false;
        /// <summary>
        /// Set at the start of each device read from the combo box choice and read by
        /// procReceiveData to choose the filter.
        /// </summary>
        private FetchType fetchType = FetchType.ByCount;
        /// <summary>
        /// Window bounds in ticks for ByDateTime reads, filled by the switch in
        /// toolStripButtonReadDevice_Click.
        /// </summary>
        private long fetchTicksNewestTime, fetchTicksOldestTime;
        /// <summary>
        /// Records passed over because they are newer than the window; added to the read position
        /// so the next request moves past them without storing them. Reset at the start of each
        /// device read.
        /// </summary>
        private int fetchSkippedCount = 0;
        /// <summary>
        /// Reports in the order they were added; the refresh handlers walk this list.
        /// </summary>
        private List<TabPageReport> reports = new List<TabPageReport>();

        public FormReportAnalysis()
        {
            InitializeComponent();

            init();
        }

        /// <summary>
        /// As a viewer only, the controls that read from a device are hidden, while loading from
        /// files stays available.
        /// </summary>
        public FormReportAnalysis(bool asViewerOnly)
        {
            InitializeComponent();
            if (asViewerOnly)
            {
                toolStripComboBox1.Visible = false;
                toolStripButtonReadDevice.Visible = false;
                toolStripComboBox1.Visible = false;
                toolStripLabelNumType.Visible = false;
                toolStripTextBoxCount.Visible = false;
            }
            init();
        }

        /// <summary>
        /// Clears the designer's placeholder tab pages and selects the first read mode, which
        /// raises SelectedIndexChanged and sets the count label and box for reading by count. The
        /// format button is hidden in every case.
        /// </summary>
        private void init()
        {
            tabControlReports.TabPages.Clear();

            toolStripComboBox1.SelectedIndex = 0;
            toolStripButtonOpenOptions.Visible = false;
        }

        /// <summary>
        /// Adds the recorder as a new report stamped with the current time and marked as from the
        /// analyzer.
        /// </summary>
        public void ShowChartReport(ChartRecorder recorder)
        {
            _addReport(recorder);
        }

        /// <summary>
        /// After a data table layout change every report rebuilds its stream pages from its
        /// existing report object.
        /// </summary>
        public override void OnDatatableLayoutChanged(DeviceDataTable.SerializationInfo sInfo)
        {
            base.OnDatatableLayoutChanged(sInfo);
            for (int k = 0; k < reports.Count; k++)
                reports[k].PresentReportData();
        }

        public override void OnContentLoad()
        {
            for (int k = 0; k < reports.Count; k++)
                reports[k].PresentReportData();
        }

        /// <summary>
        /// Each report object is notified before its pages are rebuilt, so the new pages are drawn
        /// from the notified object.
        /// </summary>
        public override void OnLanguageChange()
        {
            for (int k = 0; k < reports.Count; k++)
            {
                reports[k].Report.OnLanguageChanged();
                reports[k].PresentReportData();
            }
        }

        /// <summary>
        /// Remembers the chosen folder for later dialogs of the same type, then loads the file as a
        /// saved report.
        /// </summary>
        private void toolStripButtonLoadReport_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDlg = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.RawDataReport);

            ofDlg.CheckFileExists = true;
            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                FileSystem.SetDirectory(ofDlg.FileName, FileSystem.DirectoryOfType.RawDataReport);
                _load(ofDlg.FileName);
            }
        }

        private void toolStripButtonOpenOptions_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens a chart file, builds a ChartRecorder from it with the progress callbacks, and adds
        /// a report only when at least one cycle was read; the report time is the file's creation
        /// time.
        /// </summary>
        private void toolStripButtonOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDlg = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);

            ofDlg.CheckFileExists = true;
            if (DialogResult.OK == ofDlg.ShowDialog())
            {
                FileSystem.SetDirectory(ofDlg.FileName, FileSystem.DirectoryOfType.ChartingFiles);
                Stream stream = FileSystem.OpenStream(ofDlg.FileName);
                ChartRecorder recorder = new ChartRecorder(DeviceApp, ofDlg.FileName, stream, loadProgressInitialize, loadProgressUpdate);

                // In case the processing is too fast we will allow the progress bar to get to the end before removing it
                for (int i = 0; i < 10; i++)
                {
                    progressBarJobCompletion.Value = progressBarJobCompletion.Maximum;
                    Application.DoEvents();
                    // Ten passes of 10 ms hold the full bar for about 100 ms while DoEvents lets
                    // it repaint.
                    System.Threading.Thread.Sleep(10);
                }

                loadProgressUpdate(String.Empty, 0);
                progressBarJobCompletion.Visible = false;
                // A recorder with no cycles adds no report and leaves no page behind.
                if (recorder.CycleCount > 0)
                {
                    TabPageReport page = new TabPageReport(this, recorder, File.GetCreationTime(ofDlg.FileName).Ticks);
                    _addReport(page);
                }
            }
        }

        /// <summary>
        /// Index 0 reads by count and index 1 by hours, so both show the number box with a matching
        /// label; indices 2 and above hide it.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (toolStripComboBox1.SelectedIndex == 0)
            {
                toolStripTextBoxCount.Visible = true;
                toolStripLabelNumType.Visible = true;
                toolStripLabelNumType.Text = "# to Read";
            }
            else if (toolStripComboBox1.SelectedIndex == 1)
            {
                toolStripTextBoxCount.Visible = true;
                toolStripLabelNumType.Visible = true;
                toolStripLabelNumType.Text = "# of Hours";
            }
            else
            {
                toolStripTextBoxCount.Visible = false;
                toolStripLabelNumType.Visible = false;
            }
        }

        /// <summary>
        /// Builds an empty results collection, works out how far to read from the combo box choice
        /// and the number box, then starts the asynchronous read chain with a request for the
        /// archive index, which callbackProcIndex continues.
        /// </summary>
        private void toolStripButtonReadDevice_Click(object sender, EventArgs e)
        {
            IAnalysisResults results = null;
            DateTime dtCurrent = DateTime.Now;
            int day = dtCurrent.Day;
            int count;
            // A number box that does not parse counts as 0.
            if (!Int32.TryParse(toolStripTextBoxCount.Text, out count))
                count = 0;
            // Index 0 reads by count; every other choice reads by time window.
            fetchType = toolStripComboBox1.SelectedIndex == 0 ? FetchType.ByCount : FetchType.ByDateTime;
            if (fetchType == FetchType.ByCount)
                results = DeviceApp.CreateResultsCollection(SectionCode.Result_Analysis, count < 1 ? 1 : count);
            else
                results = DeviceApp.CreateResultsCollection(SectionCode.Result_Analysis, 25000);

            // The hour-of-day choices take a count outside 0 to 23 as hour 0.
            if (toolStripComboBox1.SelectedIndex >= 3 && (count < 0 || count > 23))
                count = 0;
            switch (toolStripComboBox1.SelectedIndex)
            {
                case 0: // Count
                    break;
                case 1: // Hourly
                    // The hourly range comes from GetTicksRange; a positive count replaces its end
                    // with the start plus that many hours, so a count of 6 gives a six-hour window
                    // from the range start.
                    ReportFormatting.GetTicksRange(ReportFormatting.GroupType.Hourly, out fetchTicksOldestTime, out fetchTicksNewestTime);
                    if (count > 0)
                        fetchTicksNewestTime = fetchTicksOldestTime + TimeSpan.TicksPerHour * count;
                    break;
                case 2: // Daily
                    // The daily choice uses the range from GetTicksRange as it is and ignores the
                    // count.
                    ReportFormatting.GetTicksRange(ReportFormatting.GroupType.Daily, out fetchTicksOldestTime, out fetchTicksNewestTime);
                    break;
                // The number box is read here as the hour of day at which the 24-hour window ends,
                // even though the box is hidden for this choice. At 14:30 with a count of 6, the
                // window runs from yesterday 06:00 to today 06:00. With a count of 20 it runs from
                // the day before yesterday 20:00 to yesterday 20:00. A count outside 0 to 23 is
                // taken as 0.
                case 3: // The last twenty four hours
                    if (dtCurrent.Hour >= count)
                        fetchTicksNewestTime = new DateTime(dtCurrent.Year, dtCurrent.Month, dtCurrent.Day, count, 0, 0).Ticks;
                    else
                    {
                        // Stepping back one day in ticks before taking year, month and day lets
                        // the window roll over month and year boundaries.
                        DateTime dtTemp = new DateTime(dtCurrent.Ticks - TimeSpan.TicksPerDay);
                        fetchTicksNewestTime = new DateTime(dtTemp.Year, dtTemp.Month, dtTemp.Day, count, 0, 0).Ticks;
                    }
                    fetchTicksOldestTime = fetchTicksNewestTime - TimeSpan.TicksPerDay;
                    break;
                // The window runs from the first of this month at hour count up to now. A count
                // outside 0 to 23 is taken as 0.
                case 4: // This month
                    fetchTicksNewestTime = dtCurrent.Ticks;
                    fetchTicksOldestTime = new DateTime(dtCurrent.Year, dtCurrent.Month, 1, count, 0, 0).Ticks;
                    break;
                case 5: // Previous Month
                    // The window ends on the first of this month at hour count. One day before
                    // that falls in the previous month, whose first day at hour count starts the
                    // window; with a count of 0 the window covers the whole previous month from
                    // midnight to midnight.
                    fetchTicksNewestTime = new DateTime(dtCurrent.Year, dtCurrent.Month, 1, count, 0, 0).Ticks;
                    DateTime d2 = new DateTime(fetchTicksNewestTime - TimeSpan.TicksPerDay); // last month
                    fetchTicksOldestTime = new DateTime(d2.Year, d2.Month, 1, count, 0, 0).Ticks;    // previous month
                    break;
                // Any other index leaves results null, so no read starts.
                default:
                    results = null;
                    break;
            }

            if (results != null)
            {
                // The reader carries the results collection as its async object, and
                // fetchSkippedCount is reset so each read starts at position 0.
                ArchiveRepeatReader reader = new ArchiveRepeatReader(DeviceApp, ArchiveID.Analysis, results);
                fetchSkippedCount = 0;
                CommAPI.Read(DeviceApp.Link, "Archive Index", reader.InitKey, reader.InitSize, new CommOnReceiveData(callbackProcIndex), reader);
                // Only count mode sets up the progress bar, with one more step than the records
                // wanted; a time window read shows no progress.
                if (fetchType == FetchType.ByCount)
                    loadProgressInitialize(results.Array.Length + 1);
            }
        }

        /// <summary>
        /// The maximum is one less than the count given, and 0 for a count of 0 or less; callers
        /// pass the record count plus one, so with 10 records the bar runs 0 to 10 and a final
        /// update of 10 fills it.
        /// </summary>
        private void loadProgressInitialize(int cycleCount)
        {
            progressBarJobCompletion.Minimum = 0;
            progressBarJobCompletion.Maximum = cycleCount > 0 ? cycleCount - 1 : 0;
            progressBarJobCompletion.Value = 0;
            progressBarJobCompletion.Visible = true;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// An index of -1 leaves the bar as it is, and the text is not shown here. DoEvents lets
        /// the form repaint and handle input during long loads on the UI thread.
        /// </summary>
        private void loadProgressUpdate(String updateText, int cycleIndex)
        {
            if (cycleIndex != -1)
                progressBarJobCompletion.Value = cycleIndex;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Holds the bar full for five passes of 10 ms, then resets and hides it.
        /// </summary>
        private void loadProgressFinalize()
        {
            for (int i = 0; i < 5; i++)
            {
                progressBarJobCompletion.Value = progressBarJobCompletion.Maximum;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            loadProgressUpdate(String.Empty, 0);
            progressBarJobCompletion.Visible = false;
        }

        /// <summary>
        /// Runs when the index read completes; on success the reader parses the index and the first
        /// record is requested. On any other code the chain stops here and no report is added.
        /// </summary>
        private void callbackProcIndex(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                reader.ParseInitResponse(stream);
                procGetNext(reader);
            }
        }

        /// <summary>
        /// This requests one record at position CollectedCount plus the records skipped. The reply arrives in
        /// procReceiveData through reader.Stream.
        /// </summary>
        private void procGetNext(ArchiveRepeatReader reader)
        {
            if (!requestToTerminate)
            {
                // The request label is one-based, so the first request reads as Reading 1.
                String s = String.Format("Reading {0}", reader.CollectedCount + 1);
                uint key = reader.GetNextKeyAndParameters(reader.CollectedCount + fetchSkippedCount, 1);
                CommAPI.Read(DeviceApp.Link, s, key, (ushort)reader.ArchiveRecordSize, new CommOnReceiveData(procReceiveData), reader, reader.Stream);
            }
        }

        /// <summary>
        /// Handles one record reply: the record is appended and read from the stream, then kept,
        /// dropped or used to end the collection, and either the next record is requested or the
        /// collected results become a new report.
        /// </summary>
        private void procReceiveData(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            IAnalysisResults arAll = reader.AsyncObject as IAnalysisResults;
            if (code == CommResponseCode.Success)
            {
                // The item is added before it is known to be wanted; rejected items are removed
                // again just below, with CollectedCount moved back so the count covers only kept
                // records.
                IAnalysisResult arItem = arAll.Array.Add() as IAnalysisResult;
                arItem.Read(stream);
                reader.CollectedCount++;
                reader.FailCount = 0;
                bool terminateCollection = false;
                if (fetchType == FetchType.ByDateTime)
                {
                    // A record newer than the window is dropped and counted as skipped, so the
                    // next request moves one position further. A record older than the window is
                    // dropped and ends the collection, so no records after it are read.
                    if (arItem.StartedAt.Ticks > fetchTicksNewestTime)
                    {
                        arAll.Array.RemoveAt(arAll.Array.Count - 1);
                        reader.CollectedCount--;
                        fetchSkippedCount++;
                    }
                    else if (arItem.StartedAt.Ticks < fetchTicksOldestTime)
                    {
                        arAll.Array.RemoveAt(arAll.Array.Count - 1);
                        reader.CollectedCount--;
                        terminateCollection = true;
                    }
                }
                else
                {
                    // In count mode the bar tracks CollectedCount, and the collection ends once it
                    // reaches the collection's length; with 10 wanted, the tenth kept record
                    // finishes it.
                    loadProgressUpdate(String.Format("Analysis {0} of {1}", reader.CollectedCount, arAll.Array.Length), reader.CollectedCount);
                    if (reader.CollectedCount >= arAll.Array.Length)
                    {
                        loadProgressFinalize();
                        terminateCollection = true;
                    }
                }
                if (requestToTerminate)
                    terminateCollection = true;

                // Ending the collection adds a report from the results even when no record was
                // kept.
                if (terminateCollection)
                    _addReport(arAll);
                else
                    procGetNext(reader);
            }
            else
            {
                // FailCount is reset by every successful reply, so only failures in a row count:
                // the first failure retries the same position, and a second failure in a row ends
                // the collection with the records kept so far.
                reader.FailCount++;
                if (reader.FailCount < 2)
                    procGetNext(reader);
                else
                    _addReport(arAll);
            }
        }

        /// <summary>
        /// Expects the sender's Tag to hold an AnalysisReportGroup and exports its result as a CSV
        /// file.
        /// </summary>
        private void toolStripButtonToCSVLatest_Click(object sender, EventArgs e)
        {
            AnalysisReportGroup rpt = (sender as ToolStripButton).Tag as AnalysisReportGroup;
            IAnalysisResult results = rpt.Results;
            IPalette iPalette = new Services.DrawingTools.Palette(CreateGraphics(), Font, ForeColor);
            createCalvilixReport(results, iPalette);
        }

        /// <summary>
        /// Expects the sender's Tag to hold a ReportDocument and copies it to the clipboard.
        /// </summary>
        private void toolStripButtonToCSV_Click(object sender, EventArgs e)
        {
            ReportDocument doc = (sender as ToolStripButton).Tag as ReportDocument;
            Reporting.ToClipboard(doc);
        }

        /// <summary>
        /// Builds a report for one result, turns its custom line list into bytes and saves them
        /// where the user chooses; nothing is written if the dialog is cancelled.
        /// </summary>
        private static void createCalvilixReport(IAnalysisResult iResult, IPalette pIPalette)
        {
            ReportFormatting.EntireReport report = ReportFormatting.CreateReportObject(iResult, pIPalette);
            String[] lines = report.BuildCalvilixCustom();
            List<byte> bytes = new List<byte>();

            // Three fixed bytes lead the file; then each character of each line is cast to one
            // byte, keeping only its low eight bits, and each line ends with a carriage return and
            // line feed.
            bytes.Add(0xEF);
            bytes.Add(0xBB);
            bytes.Add(0xBF);
            for (int i = 0; i < lines.Length; i++)
            {
                String s = lines[i];
                for (int j = 0; j < s.Length; j++)
                    bytes.Add((byte)s[j]);
                bytes.Add((byte)'\r');
                bytes.Add((byte)'\n');
            }

            DateTime dt = DateTime.Now;
            SaveFileDialog sDlg = new SaveFileDialog();
            // The month 1 to 12 is shifted down by one before the cast to edbDeviceMonth, whose
            // name then goes into the file name.
            edbDeviceMonth month = (edbDeviceMonth)(dt.Month - 1);
            sDlg.Filter = String.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "CSV", ".csv");
            // The suggested name holds the customer header, the one-based stream number and the
            // current time in 12-hour form; at 14:05:09 the hour from _convertHour24to12 is
            // followed by 05 09 PM.
            sDlg.FileName = String.Format("{0} stream {1} on {2} {3}, {4} at {5:00} {6:00} {7:00} {8} ",
                _getBestHeader(iResult.App.CustomerData),
                iResult.StreamID + 1,
                month.ToString(), dt.Day, dt.Year,
                ReportFormatting.EntireReport._convertHour24to12(dt.Hour), dt.Minute, dt.Second,
                dt.Hour < 12 ? "AM" : "PM");
            if (sDlg.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllBytes(sDlg.FileName, bytes.ToArray());
            }
        }

        /// <summary>
        /// Uses the customer description with line breaks turned into spaces so it fits on one line
        /// in titles and file names; an empty or null description falls back to the formatted
        /// serial number.
        /// </summary>
        private static String _getBestHeader(Mibedor.Devices.Hardware.Customer cust)
        {
            String str = cust.Desc;
            if (string.IsNullOrEmpty(str))
                str = Mibedor.Devices.ReportFormatting.EntireReport.FormatSerialNumber(cust);
            else
                str = str.Replace('\r', ' ').Replace('\n', ' ');
            return str;
        }

        /// <summary>
        /// A null source is ignored; any other is wrapped in a report page stamped with the current
        /// time and marked as from the analyzer.
        /// </summary>
        private void _addReport(object obj)
        {
            if (obj != null)
                _addReport(new TabPageReport(this, obj));
        }

        /// <summary>
        /// Adds the page to the list, the tab control and the tree together, keeping the three in
        /// step.
        /// </summary>
        private void _addReport(TabPageReport page)
        {
            if (page != null)
            {
                reports.Add(page);
                tabControlReports.TabPages.Add(page);
                treeView1.Nodes.Add(page.TreeNodeStreams);
            }
        }

        /// <summary>
        /// Removes the report from the list and tab control only; the caller removes its tree node.
        /// </summary>
        private void closeReport(TabPageReport report)
        {
            if (report != null)
            {
                reports.Remove(report);
                tabControlReports.TabPages.Remove(report);
            }
        }

        /// <summary>
        /// The menu item's Tag is set to the report of the right-clicked node when the context menu
        /// opens.
        /// </summary>
        private void saveReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPageReport report = (sender as ToolStripMenuItem).Tag as TabPageReport;
            _save(report);
        }

        /// <summary>
        /// Saves every result of the report in a binary file: the 16-byte file ID, the Int64 report
        /// time, the device application, the customer data, an Int32 count and then each result
        /// group, which is the order _load reads back. A report with no results saves nothing and
        /// shows no dialog.
        /// </summary>
        private void _save(TabPageReport report)
        {
            if (report != null)
            {
                List<AnalysisReportGroup> revalResults = report.Report.GetAllResults();
                if (revalResults.Count > 0)
                {
                    SaveFileDialog sDlg = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.RawDataReport);
                    // The suggested file name uses the stored report time with the same month and
                    // 12-hour layout as the CSV export.
                    DateTime dt = DateTime.FromBinary(report.TimeOfReport);
                    SaveFileDialog ofDlg = new SaveFileDialog();
                    edbDeviceMonth month = (edbDeviceMonth)(dt.Month - 1);
                    sDlg.FileName = String.Format("{0} on {1} {2}, {3} at {4:00} {5:00} {6:00} {7} ",
                        _getBestHeader(revalResults[0].IApp.CustomerData),
                        month.ToString(), dt.Day, dt.Year,
                        ReportFormatting.EntireReport._convertHour24to12(dt.Hour), dt.Minute, dt.Second,
                        dt.Hour < 12 ? "AM" : "PM");
                    if (sDlg.ShowDialog() == DialogResult.OK)
                    {
                        FileSystem.SetDirectory(sDlg.FileName, FileSystem.DirectoryOfType.RawDataReport);
                        // OpenOrCreate keeps an existing file's bytes, so the length is cut to
                        // zero before writing to drop any longer old content.
                        using (BinaryWriter writerX = new BinaryWriter(new FileStream(sDlg.FileName, FileMode.OpenOrCreate)))
                        {
                            writerX.BaseStream.SetLength(0);
                            writerX.Write(fileID.ToByteArray());
                            writerX.Write(report.TimeOfReport);
                            // The device application and customer data come from the first result
                            // only, so all results are stored under that one device.
                            IDeviceApplication iApp = revalResults[0].IApp;
                            Utilities.ApplicationSerialization.DeviceToStream(writerX.BaseStream, iApp);
                            iApp.CustomerData.Write(writerX.BaseStream);
                            writerX.Write(revalResults.Count);
                            foreach (AnalysisReportGroup rpt in revalResults)
                                rpt.Write(writerX.BaseStream);
                            Guid gID = Utilities.Serialization.ReadGuid(writerX.BaseStream);
                            writerX.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a file written by _save in the same field order, building one result group per
        /// stored count against the analysis section of the restored device application. A file
        /// whose first 16 bytes differ from the file ID yields no report, though the progress bar
        /// still runs its finishing steps.
        /// </summary>
        private void _load(String fileName)
        {
            long timeOfReport = 0;
            List<AnalysisReportGroup> list = new List<AnalysisReportGroup>();
            using (BinaryReader readerX = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Guid givenID = new Guid(Utilities.Serialization.ReadBytes(readerX.BaseStream, 16));
                if (givenID.Equals(fileID))
                {
                    timeOfReport = readerX.ReadInt64();
                    IDeviceApplication iApp = Utilities.ApplicationSerialization.DeviceFromStream(readerX.BaseStream);
                    iApp.CustomerData.Read(readerX.BaseStream);
                    IDeviceObject obj = iApp[SectionCode.Result_Analysis];
                    int cnt = readerX.ReadInt32();
                    // The bar is set for cnt + 1 so its maximum equals cnt, and update i + 1
                    // reaches it on the last group.
                    loadProgressInitialize(cnt + 1);
                    for (int i = 0; i < cnt; i++)
                    {
                        AnalysisReportGroup rpt = new AnalysisReportGroup(obj);
                        rpt.Read(readerX.BaseStream);
                        list.Add(rpt);
                        loadProgressUpdate(string.Format("Analysis {0} of {1}", i + 1, cnt), i + 1);
                    }
                }
                readerX.Close();
            }

            // Loaded reports use the stored time and are not marked as from the analyzer, so they
            // cannot be saved again from the tree menu.
            if (list.Count > 0)
                _addReport(new TabPageReport(this, list, timeOfReport));

            loadProgressFinalize();
        }

        /// <summary>
        /// Finds the node under the cursor and stores it in the menu's Tag for the item handlers;
        /// clicking empty space cancels the menu.
        /// </summary>
        private void contextMenuStripTreeView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Drawing.Point pos = treeView1.PointToClient(Cursor.Position);
            TreeNode node = treeView1.GetNodeAt(pos);
            contextMenuStripTreeView.Tag = node;

            if (node != null)
            {
                // CSV export and print preview apply only to single result nodes tagged with a
                // ReportTag.
                analysisToCSVToolStripMenuItem.Visible = node.Tag is ReportTag;
                printPreviewToolStripMenuItem.Visible = node.Tag is ReportTag;
                TreeNode tNodeRoot = getRoot(node);
                TabPageReport tagRoot = tNodeRoot.Tag as TabPageReport;
                saveReportToolStripMenuItem.Tag = tagRoot;
                // Save is offered only when the node's root report came from the analyzer.
                if (tagRoot != null && tagRoot.IsFromAnalyzer)
                    saveReportToolStripMenuItem.Visible = true;
                else
                    saveReportToolStripMenuItem.Visible = false;
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Works from any node of a report: the root is found, the whole report is closed and its
        /// node removed.
        /// </summary>
        private void removeReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tNode = getRoot(contextMenuStripTreeView.Tag as TreeNode);
            if (tNode != null)
            {
                closeReport(tNode.Tag as TabPageReport);
                treeView1.Nodes.Remove(tNode);
            }
        }

        /// <summary>
        /// The clipboard is cleared first, so when the selected node yields no text the clipboard
        /// is left empty.
        /// </summary>
        private void analysisToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tNode = contextMenuStripTreeView.Tag as TreeNode;
            if (tNode != null)
            {
                Clipboard.Clear();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                _nodeToClipboard(tNode, sb);
                if (sb.Length > 0)
                    Clipboard.SetData(DataFormats.Text, sb.ToString());
            }
        }

        /// <summary>
        /// Walks the node: report roots and nodes without a Tag, such as stream and hourly grouping
        /// nodes, pass on to their children; a document node writes its whole document without
        /// descending further; a result node writes a one-result document built for it. Nodes with
        /// any other Tag add nothing.
        /// </summary>
        private static void _nodeToClipboard(TreeNode tNode, System.Text.StringBuilder sb)
        {
            if (tNode != null)
            {
                if (tNode.Tag is TabPageReport)
                {
                    foreach (TreeNode child in tNode.Nodes)
                        _nodeToClipboard(child, sb);
                }
                else if (tNode.Tag == null)
                {
                    foreach (TreeNode child in tNode.Nodes)
                        _nodeToClipboard(child, sb);
                }
                else if (tNode.Tag is ReportDocument)
                {
                    Reporting.ToStringBuilder((tNode.Tag as ReportDocument), sb);
                }
                else if (tNode.Tag is ReportTag)
                {
                    ReportTag rTag = tNode.Tag as ReportTag;
                    ReportDocument rpt = rTag.Owner.Report.BuildSingleton(rTag.Rpt);
                    Reporting.ToStringBuilder(rpt, sb);
                }
            }
        }

        /// <summary>
        /// Exports the single result of the right-clicked node as a CSV file; other nodes do
        /// nothing.
        /// </summary>
        private void analysisToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tNode = contextMenuStripTreeView.Tag as TreeNode;
            if (tNode != null && tNode.Tag is ReportTag)
            {
                IPalette iPalette = new Services.DrawingTools.Palette(CreateGraphics(), Font, ForeColor);
                ReportTag rTag = tNode.Tag as ReportTag;
                createCalvilixReport(rTag.Rpt.Results, iPalette);
            }
        }

        /// <summary>
        /// Brings the right-clicked result into view; nodes without a ReportTag do nothing.
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object breaker = contextMenuStripTreeView.Tag;
            if (breaker != null && contextMenuStripTreeView.Tag is TreeNode)
            {
                TreeNode tNode = contextMenuStripTreeView.Tag as TreeNode;
                ReportTag rTag = tNode.Tag as ReportTag;
                if (rTag != null)
                {
                    _showReportTag(rTag);
                }
            }
        }

        /// <summary>
        /// Only result nodes move the view when selected; report, stream and document nodes leave
        /// the tabs as they are.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is ReportTag)
                _showReportTag(e.Node.Tag as ReportTag);
        }

        /// <summary>
        /// Climbs parents to the top-level node; a null node is returned as null.
        /// </summary>
        private TreeNode getRoot(TreeNode node)
        {
            if (node != null)
            {
                while (node.Parent != null)
                    node = node.Parent;
            }
            return node;
        }

        /// <summary>
        /// Selects pages from the outside in: the report tab, then its stream tab, then the
        /// document tab, and finally scrolls the viewer to AreaIndex. It stops at the first level
        /// the tag leaves null, so index-only tags just select the report.
        /// </summary>
        private void _showReportTag(ReportTag tag)
        {
            if (tag != null)
            {
                if (tag.Owner != null)
                {
                    tabControlReports.SelectedTab = tag.Owner;
                    if (tag.Stream != null)
                    {
                        tag.Owner.TabControlStreams.SelectedTab = tag.Stream;
                        if (tag.Doc != null)
                        {
                            tag.Stream.TabControlGroups.SelectedTab = tag.Doc;
                            tag.Doc.Viewer.SetVerticalPosition(tag.AreaIndex);
                        }
                    }
                }
            }
        }

        public override string ToString() { return Mibedor.Devices.Language.Name(250); }

        /// <summary>
        /// Disposes the designer container's components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, progress bar, splitter and a panel holding the tree view, a splitter
        /// and the report tab control. The combo box items must stay in this order because the read
        /// handler switches on their indices, and init removes the two placeholder tab pages again.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolStrip1 = new ToolStrip();
            toolStripButtonLoadReport = new ToolStripButton();
            toolStripButtonFileOpen = new ToolStripButton();
            toolStripButtonReadDevice = new ToolStripButton();
            toolStripComboBox1 = new ToolStripComboBox();
            toolStripLabelNumType = new ToolStripLabel();
            toolStripTextBoxCount = new ToolStripTextBox();
            toolStripButtonOpenOptions = new ToolStripButton();
            progressBarJobCompletion = new ProgressBar();
            splitter1 = new Splitter();
            contextMenuStripTreeView = new ContextMenuStrip(components);
            analysisToClipboardToolStripMenuItem = new ToolStripMenuItem();
            analysisToCSVToolStripMenuItem = new ToolStripMenuItem();
            printPreviewToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            saveReportToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            removeReportToolStripMenuItem = new ToolStripMenuItem();
            treeView1 = new TreeView();
            splitter2 = new Splitter();
            panelReports = new Panel();
            tabControlReports = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            toolStrip1.SuspendLayout();
            contextMenuStripTreeView.SuspendLayout();
            panelReports.SuspendLayout();
            tabControlReports.SuspendLayout();
            SuspendLayout();

            // toolStrip1
            toolStrip1.AutoSize = false;
            toolStrip1.BackgroundImageLayout = ImageLayout.None;
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripButtonLoadReport,
                toolStripButtonFileOpen,
                toolStripButtonReadDevice,
                toolStripComboBox1,
                toolStripLabelNumType,
                toolStripTextBoxCount,
                toolStripButtonOpenOptions });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Padding = new Padding(0, 0, 2, 0);
            toolStrip1.Size = new Size(1164, 38);
            toolStrip1.TabIndex = 3;
            toolStrip1.Text = "toolStrip1";

            // toolStripButtonLoadReport
            toolStripButtonLoadReport.Image = Resources.fileopen1;
            toolStripButtonLoadReport.ImageTransparentColor = Color.Magenta;
            toolStripButtonLoadReport.Name = "toolStripButtonLoadReport";
            toolStripButtonLoadReport.Size = new Size(75, 35);
            toolStripButtonLoadReport.Text = "Load Report";
            toolStripButtonLoadReport.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonLoadReport.ToolTipText = "Load Raw Data Report";
            toolStripButtonLoadReport.Click += new EventHandler(toolStripButtonLoadReport_Click);

            // toolStripButtonFileOpen
            toolStripButtonFileOpen.Image = Resources.fileopen;
            toolStripButtonFileOpen.ImageTransparentColor = Color.Magenta;
            toolStripButtonFileOpen.Name = "toolStripButtonFileOpen";
            toolStripButtonFileOpen.Size = new Size(71, 35);
            toolStripButtonFileOpen.Text = "From Chart";
            toolStripButtonFileOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonFileOpen.ToolTipText = "Open Chart File";
            toolStripButtonFileOpen.Click += new EventHandler(toolStripButtonOpenFile_Click);

            // toolStripButtonReadDevice
            toolStripButtonReadDevice.Image = Resources.gotopage;
            toolStripButtonReadDevice.ImageTransparentColor = Color.Magenta;
            toolStripButtonReadDevice.Name = "toolStripButtonReadDevice";
            toolStripButtonReadDevice.Size = new Size(87, 35);
            toolStripButtonReadDevice.Text = "From Analyzer";
            toolStripButtonReadDevice.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonReadDevice.Click += new EventHandler(toolStripButtonReadDevice_Click);

            // toolStripComboBox1
            toolStripComboBox1.Items.AddRange(new object[] {
                "Count",
                "Hourly",
                "Daily",
                "Last Day",
                "Monthly",
                "Last Month" });
            toolStripComboBox1.Name = "toolStripComboBox1";
            toolStripComboBox1.Size = new Size(82, 38);
            toolStripComboBox1.SelectedIndexChanged += new EventHandler(toolStripComboBox1_SelectedIndexChanged);

            // toolStripLabelNumType
            toolStripLabelNumType.Name = "toolStripLabelNumType";
            toolStripLabelNumType.Size = new Size(43, 35);
            toolStripLabelNumType.Text = "Read #";

            // toolStripTextBoxCount
            toolStripTextBoxCount.Name = "toolStripTextBoxCount";
            toolStripTextBoxCount.Size = new Size(35, 38);
            toolStripTextBoxCount.Text = "10";

            // toolStripButtonOpenOptions
            toolStripButtonOpenOptions.Image = Resources.edit;
            toolStripButtonOpenOptions.ImageTransparentColor = Color.Magenta;
            toolStripButtonOpenOptions.Name = "toolStripButtonOpenOptions";
            toolStripButtonOpenOptions.Size = new Size(87, 35);
            toolStripButtonOpenOptions.Text = "Format Report";
            toolStripButtonOpenOptions.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonOpenOptions.ToolTipText = "Show calibration table in report";
            toolStripButtonOpenOptions.Click += new EventHandler(toolStripButtonOpenOptions_Click);

            // progressBarJobCompletion
            progressBarJobCompletion.Dock = DockStyle.Top;
            progressBarJobCompletion.Location = new Point(0, 38);
            progressBarJobCompletion.Name = "progressBarJobCompletion";
            progressBarJobCompletion.Size = new Size(1164, 14);
            progressBarJobCompletion.TabIndex = 4;

            // splitter1
            splitter1.BackColor = Color.WhiteSmoke;
            splitter1.Cursor = Cursors.SizeNS;
            splitter1.Dock = DockStyle.Top;
            splitter1.Location = new Point(0, 52);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(1164, 5);
            splitter1.TabIndex = 6;
            splitter1.TabStop = false;

            // contextMenuStripTreeView
            contextMenuStripTreeView.Items.AddRange(new ToolStripItem[] {
                analysisToClipboardToolStripMenuItem,
                analysisToCSVToolStripMenuItem,
                printPreviewToolStripMenuItem,
                toolStripSeparator1,
                saveReportToolStripMenuItem,
                toolStripSeparator2,
                removeReportToolStripMenuItem });
            contextMenuStripTreeView.Name = "contextMenuStripTreeView";
            contextMenuStripTreeView.Size = new Size(144, 126);
            contextMenuStripTreeView.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripTreeView_Opening);

            // analysisToClipboardToolStripMenuItem
            analysisToClipboardToolStripMenuItem.Image = Resources.xls;
            analysisToClipboardToolStripMenuItem.Name = "analysisToClipboardToolStripMenuItem";
            analysisToClipboardToolStripMenuItem.Size = new Size(143, 22);
            analysisToClipboardToolStripMenuItem.Text = "To Clipboard";
            analysisToClipboardToolStripMenuItem.ToolTipText = "Copy analysis data to Clipboard in CSV compatible format";
            analysisToClipboardToolStripMenuItem.Click += new EventHandler(analysisToClipboardToolStripMenuItem_Click);

            // analysisToCSVToolStripMenuItem
            analysisToCSVToolStripMenuItem.Image = Resources.userpref;
            analysisToCSVToolStripMenuItem.Name = "analysisToCSVToolStripMenuItem";
            analysisToCSVToolStripMenuItem.Size = new Size(143, 22);
            analysisToCSVToolStripMenuItem.Text = "To CSV";
            analysisToCSVToolStripMenuItem.ToolTipText = "Create Speed of Sound calculation compatible file using selected analysis";
            analysisToCSVToolStripMenuItem.Click += new EventHandler(analysisToCSVToolStripMenuItem_Click);

            // printPreviewToolStripMenuItem
            printPreviewToolStripMenuItem.Image = Resources.device_printer_preview;
            printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            printPreviewToolStripMenuItem.Size = new Size(143, 22);
            printPreviewToolStripMenuItem.Text = "Print Preview";
            printPreviewToolStripMenuItem.Click += new EventHandler(printPreviewToolStripMenuItem_Click);

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(140, 6);

            // saveReportToolStripMenuItem
            saveReportToolStripMenuItem.Image = Resources.filesaveas;
            saveReportToolStripMenuItem.Name = "saveReportToolStripMenuItem";
            saveReportToolStripMenuItem.Size = new Size(143, 22);
            saveReportToolStripMenuItem.Text = "Save To File";
            saveReportToolStripMenuItem.Click += new EventHandler(saveReportToolStripMenuItem_Click);

            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(140, 6);

            // removeReportToolStripMenuItem
            removeReportToolStripMenuItem.Image = Resources.fileclose;
            removeReportToolStripMenuItem.Name = "removeReportToolStripMenuItem";
            removeReportToolStripMenuItem.Size = new Size(143, 22);
            removeReportToolStripMenuItem.Text = "Close Report";
            removeReportToolStripMenuItem.ToolTipText = "Close report and remove from menu";
            removeReportToolStripMenuItem.Click += new EventHandler(removeReportToolStripMenuItem_Click);

            // treeView1
            treeView1.BackColor = SystemColors.ActiveCaption;
            treeView1.ContextMenuStrip = contextMenuStripTreeView;
            treeView1.Dock = DockStyle.Left;
            treeView1.Location = new Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(202, 890);
            treeView1.TabIndex = 10;
            treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);

            // splitter2
            splitter2.Location = new Point(202, 0);
            splitter2.Name = "splitter2";
            splitter2.Size = new Size(3, 890);
            splitter2.TabIndex = 11;
            splitter2.TabStop = false;

            // panelReports
            panelReports.Controls.Add(tabControlReports);
            panelReports.Controls.Add(splitter2);
            panelReports.Controls.Add(treeView1);
            panelReports.Dock = DockStyle.Fill;
            panelReports.Location = new Point(0, 57);
            panelReports.Name = "panelReports";
            panelReports.Size = new Size(1164, 890);
            panelReports.TabIndex = 11;

            // tabControlReports
            tabControlReports.Appearance = TabAppearance.FlatButtons;
            tabControlReports.Controls.Add(tabPage1);
            tabControlReports.Controls.Add(tabPage2);
            tabControlReports.Dock = DockStyle.Fill;
            tabControlReports.ItemSize = new Size(0, 1);
            tabControlReports.Location = new Point(205, 0);
            tabControlReports.Name = "tabControlReports";
            tabControlReports.SelectedIndex = 0;
            tabControlReports.Size = new Size(959, 890);
            tabControlReports.SizeMode = TabSizeMode.Fixed;
            tabControlReports.TabIndex = 12;

            // tabPage1
            tabPage1.Location = new Point(4, 5);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(951, 881);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "tabPage1";
            tabPage1.UseVisualStyleBackColor = true;

            // tabPage2
            tabPage2.Location = new Point(4, 5);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(951, 470);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "tabPage2";
            tabPage2.UseVisualStyleBackColor = true;

            // FormReportAnalysis
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            Controls.Add(panelReports);
            Controls.Add(splitter1);
            Controls.Add(progressBarJobCompletion);
            Controls.Add(toolStrip1);
            Name = "FormReportAnalysis";
            Size = new Size(1164, 947);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            contextMenuStripTreeView.ResumeLayout(false);
            panelReports.ResumeLayout(false);
            tabControlReports.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
