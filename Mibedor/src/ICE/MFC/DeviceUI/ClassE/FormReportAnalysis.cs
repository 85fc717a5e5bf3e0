/*
 * Collects analysis results from a chart file, from the device's analysis archive, or from a saved
 * report file, and shows each set as a report tab page with a matching tree node. `_addReport`
 * keeps the `reports` list, `tabControlReports` and `treeView1` in step. A device read runs as an
 * asynchronous chain: the archive index read leads to `callbackProcIndex`, then `procGetNext` and
 * `procReceiveData` alternate one record at a time until the count or time window is met or reads
 * fail, and the collected results become a report. Each `TabPageReport` builds its `EntireReport`
 * on first presentation and nests stream and document pages whose tree nodes carry `ReportTag` or
 * `ReportDocument` tags. The tree's context menu uses those tags to copy, export, preview, save
 * and close reports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Drawing;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using EntireReport = Mibedor.Devices.ReportFormatting.EntireReport;
using GroupType = Mibedor.Devices.ReportFormatting.GroupType;

using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Application = System.Windows.Forms.Application;
using Font = System.Drawing.Font;
using Size = System.Drawing.Size;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
	[Report(ReportDocumentType.Analysis)]
    internal class FormReportAnalysis : DeskContent
    {
        /// <summary>
        /// Written as the first 16 bytes of every saved report file and compared in `_load`; a file
        /// whose leading bytes differ yields no report.
        /// </summary>
        private static Guid fileID = new Guid("3E4267E3-34AF-4BC1-9680-8284D337720C");
        private static byte[] utfHeader = new byte[] { 0xEF, 0xBB, 0xBF };
        /// <summary>
        /// When true, `procGetNext` issues no further read and `procReceiveData` ends the chain,
        /// adding the results collected so far.
        /// </summary>
        private bool requestToTerminate = false;
        /// <summary>
        /// Upper bound in DateTime ticks for date-based fetches; a record that started later than
        /// this is dropped and counted as skipped.
        /// </summary>
        private long fetchTicksNewestTime;
        /// <summary>
        /// Lower bound in ticks for date-based fetches; the first record that started earlier than
        /// this is dropped and ends the fetch.
        /// </summary>
        private long fetchTicksOldestTime;
        /// <summary>
        /// Chooses how `procReceiveData` decides to stop: by reaching the collection capacity
        /// (`ByCount`), or by the tick window (`ByDateTime`).
        /// </summary>
        private FetchType fetchType = FetchType.ByCount;
        /// <summary>
        /// Records dropped for being newer than the window; added to `CollectedCount` when
        /// computing the next archive key, so the chain moves past them instead of reading them
        /// again.
        /// </summary>
        private int fetchSkippedCount = 0;

        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonReadDevice;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpenOptions;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCount;
        private System.Windows.Forms.ProgressBar progressBarJobCompletion;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelNumType;
        private System.Windows.Forms.ToolStripButton toolStripButtonLoadReport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTreeView;
        private System.Windows.Forms.ToolStripMenuItem removeReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisToCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panelReports;
        private System.Windows.Forms.TabControl tabControlReports;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStripMenuItem saveReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;

        /// <summary>
        /// Full mode, with every toolbar control the layout creates.
        /// </summary>
        public FormReportAnalysis()
        {
            InitializeComponent();
            
            init();
        }

        /// <summary>
        /// With `asViewerOnly`, the device-read controls are hidden before `init` runs.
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
        /// Clears `tabPage1` and `tabPage2` so the tab control holds only report pages. Setting
        /// `SelectedIndex` to 0 runs `toolStripComboBox1_SelectedIndexChanged`, which sets the
        /// count label and visibility for Count mode.
        /// </summary>
        private void init()
        {
            tabControlReports.TabPages.Clear();

            toolStripComboBox1.SelectedIndex = 0;

            toolStripButtonOpenOptions.Visible = false;
        }

        /// <summary>
        /// Goes through `_addReport(object)`, so the page is stamped with the current time and
        /// marked `IsFromAnalyzer`, which enables Save for it.
        /// </summary>
        public void ShowChartReport(ChartRecorder recorder)
        {
            _addReport(recorder);
        }

        // device layout was changed, so refresh the presented reports
        public override void OnDatatableLayoutChanged(DeviceDataTable.SerializationInfo sInfo)
        {
            // `PresentReportData` keeps each page's existing `Report` object and only rebuilds its
            // stream pages and tree nodes.
            base.OnDatatableLayoutChanged(sInfo);

            for (int reportIndex = 0; reportIndex < reports.Count; reportIndex++)
                reports[reportIndex].PresentReportData();
        }

        // when this content is loaded refresh data
        public override void OnContentLoad()
        {
            for (int reportIndex = 0; reportIndex < reports.Count; reportIndex++)
                reports[reportIndex].PresentReportData();
        }

        // presentation is language specific so when the language is changed update the presenting data
        public override void OnLanguageChange()
        {
            for (int reportIndex = 0; reportIndex < reports.Count; reportIndex++)
            {
                // The report is told about the language first, so the pages rebuilt just after it
                // use the new texts.
                reports[reportIndex].Report.OnLanguageChanged();
                reports[reportIndex].PresentReportData();
            }
        }

        /// <summary>
        /// Opens a raw-data report file in its remembered directory, stores the chosen directory
        /// for next time, then parses the file in `_load`.
        /// </summary>
        private void toolStripButtonLoadReport_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog fileDialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.RawDataReport);
            fileDialog.CheckFileExists = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                FileSystem.SetDirectory(fileDialog.FileName, FileSystem.DirectoryOfType.RawDataReport);
                _load(fileDialog.FileName);
            }
        }

        private void toolStripButtonOpenOptions_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds a `ChartRecorder` from the chosen chart file, passing the progress methods so the
        /// bar tracks its loading. A report is added only if the recorder holds at least one cycle.
        /// </summary>
        private void toolStripButtonOpenFile_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog fileDialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
            fileDialog.CheckFileExists = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                FileSystem.SetDirectory(fileDialog.FileName, FileSystem.DirectoryOfType.ChartingFiles);
                Stream fileStream = FileSystem.OpenStream(fileDialog.FileName);

                ChartRecorder recorder = new ChartRecorder(DeviceApp, fileDialog.FileName, fileStream,
                    new ChartRecorder.OnLoaderInit(loadProgressInitialize),
                    new ChartRecorder.OnLoaderUpdate(loadProgressUpdate));

                // give the user a second to read final status
                for (int smallDelayCount = 0; smallDelayCount < 10; smallDelayCount++)
                {
                    progressBarJobCompletion.Value = progressBarJobCompletion.Maximum;
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Resets the bar to 0 before hiding it, so the next job starts from an empty bar.
                loadProgressUpdate(string.Empty, 0);
                progressBarJobCompletion.Visible = false;

                if (recorder.CycleCount > 0)
                {
                    // The three-argument constructor uses the file's creation time as the report
                    // time and leaves `IsFromAnalyzer` false, so Save is not offered for chart
                    // reports.
                    TabPageReport page = new TabPageReport(this, recorder,
                        File.GetCreationTime(fileDialog.FileName).Ticks);
                    _addReport(page);
                }
            }
        }

        /// <summary>
        /// Combo indices follow the item order in `InitializeComponent`: 0 Count, 1 Hourly, 2
        /// Daily, 3 Last Day, 4 Monthly, 5 Last Month. The count box is shown only for Count and
        /// Hourly.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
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
        /// Reads analysis records from the device archive, but only after the device's serial
        /// number is known to be valid. It sets the fetch mode and tick window, then starts the
        /// asynchronous read chain.
        /// </summary>
        private void toolStripButtonReadDevice_Click(object sender, System.EventArgs e)
        {
            if (!DeviceApp.CustomerData.IsSerialNumberValid)
            {
                MessageBox.Show("Plese read config. from device before continuing", "Device ID invalid",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                IAnalysisResults iResults = null;
                DateTime time = DateTime.Now;
                int count;

                // Non-numeric text counts as 0.
                if (!int.TryParse(toolStripTextBoxCount.Text, out count))
                    count = 0;

                // Only Count reads by number; every other choice reads by time window.
                fetchType = toolStripComboBox1.SelectedIndex == 0 ? FetchType.ByCount : FetchType.ByDateTime;

                // In Count mode the collection capacity is the number to read, raised to at least
                // 1, so "0" or "abc" reads one record. Time-window modes allocate room for 25000
                // records.
                if (fetchType == FetchType.ByCount)
                    iResults = DeviceApp.CreateResultsCollection(SectionCode.Result_Analysis, count < 1 ? 1 : count);
                else
                    iResults = DeviceApp.CreateResultsCollection(SectionCode.Result_Analysis, 25000);

                // The hour-of-day choices take a count outside 0 to 23 as hour 0.
                if (toolStripComboBox1.SelectedIndex >= 3 && (count < 0 || count > 23))
                    count = 0;
                switch (toolStripComboBox1.SelectedIndex)
                {
                    case 0: break;
                    // Hourly takes the window from `GetTicksRange`. A positive count moves the end
                    // to count hours after the start, since 36000000000 ticks is one hour.
                    // Example: a window starting at 08:00 with count 3 ends at 11:00.
                    case 1: ReportFormatting.GetTicksRange(ReportFormatting.GroupType.Hourly, out fetchTicksOldestTime, out fetchTicksNewestTime);
                        if (count > 0)
                            fetchTicksNewestTime = fetchTicksOldestTime + 36000000000L * count;
                        break;
                    // Daily uses the `GetTicksRange` window unchanged and ignores the count.
                    case 2: ReportFormatting.GetTicksRange(ReportFormatting.GroupType.Daily, out fetchTicksOldestTime, out fetchTicksNewestTime); break;
                    case 3:
                        // Last Day uses count as an hour of day; a count outside 0–23 is taken as
                        // 0. If that hour is not yet reached today, the
                        // window ends at that hour yesterday. Example: at 09:30 with count 10 the
                        // window runs from 10:00 two days back to 10:00 yesterday.
                        if (time.Hour >= count)
                           fetchTicksNewestTime = new DateTime(time.Year, time.Month, time.Day, count, 0, 0).Ticks;
                        else
                        {
                            time = new DateTime(time.Ticks - TimeSpan.TicksPerDay);
                            fetchTicksNewestTime = new DateTime(time.Year, time.Month, time.Day, count, 0, 0).Ticks;
                        }
                        // The Last Day window is always exactly one day long, ending at the chosen
                        // hour.
                        fetchTicksOldestTime = fetchTicksNewestTime - TimeSpan.TicksPerDay;
                        break;
                    case 4:
                        fetchTicksNewestTime = time.Ticks;
                        // Monthly runs from the first of this month at hour count up to now, with
                        // the same hour rule.
                        fetchTicksOldestTime = new DateTime(time.Year, time.Month, 1, count, 0, 0).Ticks;
                        break;
                    // Last Month ends on the first of this month at the chosen hour. Stepping one
                    // day back lands in the previous month, whose first day at that hour is the
                    // start. Example: in mid-month with count 0, the window runs from 00:00 on the
                    // first of last month to 00:00 on the first of this month.
                    case 5:
                        fetchTicksNewestTime = new DateTime(time.Year, time.Month, 1, count, 0, 0).Ticks;
                        time = new DateTime(fetchTicksNewestTime - TimeSpan.TicksPerDay);
                        fetchTicksOldestTime = new DateTime(time.Year, time.Month, 1, count, 0, 0).Ticks;
                        break;
                    // Any other index leaves `iResults` null, so no read starts.
                    default: iResults = null; break;
                }

                if (iResults != null)
                {
                    // The reader carries the results collection through every callback as its
                    // async object; `fetchSkippedCount` is reset so keys start from the newest
                    // record.
                    ArchiveRepeatReader reader = new ArchiveRepeatReader(DeviceApp, DeviceCore.ArchiveID.Analysis, iResults);
                    fetchSkippedCount = 0;
                    CommAPI.Read(DeviceApp.Link, "Archive Index", reader.InitKey, reader.InitSize, callbackProcIndex, reader);

                    // Count mode scales the bar to capacity + 1, so its maximum equals the
                    // capacity that `procReceiveData` reaches on the last record.
                    if (fetchType == FormReportAnalysis.FetchType.ByCount)
                        loadProgressInitialize(iResults.Array.Length + 1);
                }
            }
        }

        /// <summary>
        /// The bar runs from 0 to `cycleCount` - 1, with 0 as the floor; for example, 11 gives a
        /// range of 0 to 10.
        /// </summary>
        private void loadProgressInitialize(int cycleCount)
        {
            // scale progress bar
            progressBarJobCompletion.Minimum = 0;
            progressBarJobCompletion.Maximum = cycleCount > 0 ? cycleCount - 1 : 0;
            progressBarJobCompletion.Value = 0;
            progressBarJobCompletion.Visible = true;
            Application.DoEvents();
        }

        /// <summary>
        /// A `cycleIndex` of -1 leaves the bar where it is; any other value must lie between
        /// `Minimum` and `Maximum`, or `ProgressBar` throws. `DoEvents` lets the form repaint
        /// during long synchronous work.
        /// </summary>
        private void loadProgressUpdate(string updateText, int cycleIndex)
        {
            if (cycleIndex != -1)
                progressBarJobCompletion.Value = cycleIndex;
            Application.DoEvents();
        }

        /// <summary>
        /// Pins the bar at its maximum for about 50 ms of repaints, then resets it to 0 and hides
        /// it.
        /// </summary>
        private void loadProgressFinalize()
        {
            // give the user a second to read final status
            for (int smallDelayCount = 0; smallDelayCount < 5; smallDelayCount++)
            {
                progressBarJobCompletion.Value = progressBarJobCompletion.Maximum;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            loadProgressUpdate(string.Empty, 0);
            progressBarJobCompletion.Visible = false;
        }

        /// <summary>
        /// On success the reader parses the archive index and the first record read is issued. On
        /// any other code, nothing more happens and no report is added.
        /// </summary>
        private void callbackProcIndex(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                reader.ParseInitResponse(stream);
                procGetNext(reader);
            }
        }

        /// <summary>
        /// Each call issues exactly one read, and procReceiveData calls back here, so records are
        /// fetched one at a time in a chain. The key comes from the number read so far, counting skipped records.
        /// </summary>
        private void procGetNext(ArchiveRepeatReader reader)
        {
            if (!requestToTerminate)
            {
                // The status text numbers records from 1.
                string message = string.Format("Reading {0}", reader.CollectedCount + 1);
                // Skipped records advance the key as well: with 4 kept and 2 skipped, the key is
                // computed for index 6.
                uint key = reader.GetNextKeyAndParameters(reader.CollectedCount + fetchSkippedCount);
                CommAPI.Read(DeviceApp.Link,
                    message, key, (ushort)reader.ArchiveRecordSize, procReceiveData,
                    reader, reader.Stream);
            }
        }

        /// <summary>
        /// Handles one record per call and either issues the next read or ends the chain by adding
        /// the collected results as a report. Every path ends in exactly one of those two outcomes.
        /// </summary>
        private void procReceiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            IAnalysisResults iResults = reader.AsyncObject as IAnalysisResults;

            if( code == CommResponseCode.Success)
            {
                // A new element is appended first and then filled, so a rejected record must be
                // removed again from the end of the array. The stream is rewound so `Read` parses
                // the record from its start.
                IAnalysisResult iResult = iResults.Array.Add() as IAnalysisResult;
                stream.Seek(0, SeekOrigin.Begin);
                iResult.Read(stream);

                reader.CollectedCount++;
                reader.FailCount = 0;

                bool final = false;

                // A record newer than the window is dropped and the chain continues past it. The
                // first record older than the window is dropped and ends the fetch, so records
                // after it are never read.
                if (fetchType == FetchType.ByDateTime)
                {
                    if (iResult.StartedAt.Ticks > fetchTicksNewestTime)
                    {
                        iResults.Array.RemoveAt(iResults.Array.Count - 1);
                        reader.CollectedCount--;
                        fetchSkippedCount++;
                    }
                    else if (iResult.StartedAt.Ticks < fetchTicksOldestTime)
                    {
                        iResults.Array.RemoveAt(iResults.Array.Count - 1);
                        reader.CollectedCount--;
                        final = true;
                    }
                }
                else
                {
                    // In Count mode the fetch ends once `CollectedCount` reaches the capacity;
                    // with count 10 it stops after the tenth record.
                    loadProgressUpdate(string.Format("Analysis {0} of {1}", reader.CollectedCount, iResults.Array.Length), reader.CollectedCount);
                    if (reader.CollectedCount >= iResults.Array.Length)
                    {
                        loadProgressFinalize();
                        final = true;
                    }
                }

                // A stop request still keeps and shows what was read.
                if (requestToTerminate) final = true;

                if (final)
                    _addReport(iResults); // add results so far
                else
                    procGetNext(reader);
            }
            else
            {
                // `FailCount` is reset on every success, so each record gets one retry. Two
                // failures in a row end the chain and show the partial results.
                reader.FailCount++;
                if (reader.FailCount < 2)
                {
                    procGetNext(reader);
                }
                else
                {
                    _addReport(iResults); // add results so far
                }
            }
        }

        /// <summary>
        /// Expects the button's `Tag` to be an `AnalysisReportGroup`. It builds a palette from the
        /// form's graphics, font and colour and exports that group's results through
        /// `createCalvilixReport`.
        /// </summary>
        private void toolStripButtonToCSVLatest_Click(object sender, EventArgs e)
        {
            AnalysisReportGroup tag = (sender as ToolStripButton).Tag as AnalysisReportGroup;
            IAnalysisResult iResult = tag.Results;
            Mibedor.Devices.Drawing.IPalette iPalette = new Mibedor.ICE.MFC.Services.DrawingTools.Palette(
                this.CreateGraphics(), this.Font, this.ForeColor);

            createCalvilixReport(iResult, iPalette);
        }

        /// <summary>
        /// Expects the button's `Tag` to be a `ReportDocument` and copies it to the clipboard
        /// through `Reporting.ToClipboard`.
        /// </summary>
        private void toolStripButtonToCSV_Click(object sender, EventArgs e)
        {
            Mibedor.ICE.MFC.Services.Reporting.ToClipboard((sender as ToolStripButton).Tag as ReportDocument);
        }

        /// <summary>
        /// Turns one analysis result into text lines through `EntireReport.BuildCalvilixCustom`. It
        /// writes the three header bytes, then one byte per character (the character's low byte),
        /// with CR LF after each line. The bytes are saved to a file the user picks.
        /// </summary>
        private static void createCalvilixReport(IAnalysisResult iResult, Mibedor.Devices.Drawing.IPalette pIPalette)
        {
            EntireReport report = ReportFormatting.CreateReportObject(iResult, pIPalette);
            string[] array = report.BuildCalvilixCustom();
            List<byte> byteList = new List<byte>();

            // add utf8 header
            byteList.Add(0xEF);
            byteList.Add(0xBB);
            byteList.Add(0xBF);

            foreach (string text in array)
            {
                for (int curLetter = 0; curLetter < text.Length; curLetter++)
                    byteList.Add((byte)text[curLetter]);

                byteList.Add((byte)'\r');
                byteList.Add((byte)'\n');
            }

            DateTime time = DateTime.Now;
            SaveFileDialog dialog = new SaveFileDialog();
            // `Month` is 1-based, so January maps to enum value 0.
            edbDeviceMonth iMon = (edbDeviceMonth)((byte)(time.Month - 1));
            dialog.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*",
                "CSV", ".csv");
            // The proposed name joins the customer header, the 1-based stream number, the month
            // name, day and year, and a 12-hour time. `AM` is chosen for hours 0 to 11.
            dialog.FileName = string.Format("{0} stream {1} on {2} {3}, {4} at {5:00} {6:00} {7:00} {8} ",
                    _getBestHeader(iResult.App.CustomerData), iResult.StreamID + 1, iMon.ToString(), time.Day, time.Year,
                    EntireReport._convertHour24to12(time.Hour), time.Minute, time.Second, time.Hour < 12 ? "AM" : "PM");

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // `WriteAllBytes` replaces any existing file of that name.
                File.WriteAllBytes(dialog.FileName, byteList.ToArray());
            }
        }

        #region report management

        /// <summary>
        /// Null is ignored. Any other object is wrapped in a page stamped with the current time and
        /// marked `IsFromAnalyzer`; the type of `obj` later selects the report builder in
        /// `PresentReportData`.
        /// </summary>
        private void _addReport(object obj)
        {
            if (obj != null)
                _addReport(new TabPageReport(this, obj));
        }

        /// <summary>
        /// The list, the tab control and the tree's root nodes are filled together; `closeReport`
        /// and the remove menu item undo them.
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
        /// Removes the page from the list and the tab control;
        /// `removeReportToolStripMenuItem_Click` removes its tree node.
        /// </summary>
        private void closeReport(TabPageReport report)
        {
            if (report != null)
            {
                reports.Remove(report);
                tabControlReports.TabPages.Remove(report);
            }
        }
        #endregion

        #region save
        /// <summary>
        /// The item's `Tag` is set in `contextMenuStripTreeView_Opening` to the page owning the
        /// clicked tree node.
        /// </summary>
        private void saveReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPageReport report = (sender as ToolStripMenuItem).Tag as TabPageReport;
            _save(report);
        }

        /// <summary>
        /// Saves a report only if it holds at least one result group. The file holds, in order: the
        /// ID GUID, `TimeOfReport` as Int64, the device application, its customer data, the Int32
        /// group count, and each group. The first group's application stands for the whole file;
        /// `_load` reads it back in the same order.
        /// </summary>
        private void _save(TabPageReport report)
        {
            if (report != null)
            {
                List<AnalysisReportGroup> results = report.Report.GetAllResults();
                if (results.Count > 0)
                {
                    SaveFileDialog fileDialog = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.RawDataReport);
                    DateTime time = DateTime.FromBinary(report.TimeOfReport);
                    edbDeviceMonth iMon = (edbDeviceMonth)((byte)(time.Month - 1));

                    fileDialog.FileName = string.Format("{0} on {1} {2}, {3} at {4:00} {5:00} {6:00} {7} ",
                    _getBestHeader(results[0].IApp.CustomerData), iMon.ToString(), time.Day, time.Year,
                    EntireReport._convertHour24to12(time.Hour), time.Minute, time.Second, time.Hour < 12 ? "AM" : "PM");

                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        FileSystem.SetDirectory(fileDialog.FileName, FileSystem.DirectoryOfType.RawDataReport);

                        // `OpenOrCreate` keeps an existing file, so `SetLength(0)` is needed to
                        // drop its old contents before writing.
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(fileDialog.FileName, FileMode.OpenOrCreate)))
                        {
                            writer.BaseStream.SetLength(0);
                            writer.Write(fileID.ToByteArray());
                            writer.Write(report.TimeOfReport);
                            IDeviceApplication iApp = results[0].IApp;
                            ApplicationSerialization.DeviceToStream(writer.BaseStream, iApp);
                            iApp.CustomerData.Write(writer.BaseStream);

                            writer.Write(results.Count);
                            foreach (AnalysisReportGroup rpt in results)
                                rpt.Write(writer.BaseStream);

                            Guid endCheck = Serialization.ReadGuid(writer.BaseStream);

                            writer.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a file written by `_save` in the same field order. If the leading GUID differs,
        /// nothing else is read and no report is added. A file whose groups all fail to appear also
        /// adds none, because only a non-empty list makes a page.
        /// </summary>
        private void _load(string fileName)
        {
            long ticksOfSave = 0;
            List<AnalysisReportGroup> reportsFromFile = new List<AnalysisReportGroup>();

            using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Guid read = new Guid(Serialization.ReadBytes(reader.BaseStream, 16));

                if (read.Equals(fileID))
                {
                    ticksOfSave = reader.ReadInt64();
                    IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(reader.BaseStream);
                    iApp.CustomerData.Read(reader.BaseStream);
                    // Every group is built on the `Result_Analysis` section of the application
                    // just read from the file, not on the live device.
                    IDeviceObject iDevGen = iApp[SectionCode.Result_Analysis];
                    int rptsCount = reader.ReadInt32();
                    // The bar is scaled to count + 1, so its maximum equals the last value passed
                    // to `loadProgressUpdate`, which counts groups from 1.
                    loadProgressInitialize(rptsCount + 1);
                    for (int rptsIndex = 0; rptsIndex < rptsCount; rptsIndex++)
                    {
                        AnalysisReportGroup rpt = new AnalysisReportGroup(iDevGen);
                        rpt.Read(reader.BaseStream);
                        reportsFromFile.Add(rpt);

                        loadProgressUpdate("Analysis " + (rptsIndex + 1) + " of " + rptsCount, rptsIndex + 1);
                    }
                }
                reader.Close();
            }

            if (reportsFromFile.Count > 0)
                _addReport(new TabPageReport(this, reportsFromFile, ticksOfSave));
            loadProgressFinalize();
        }
        #endregion

        #region treeview
        /// <summary>
        /// Stores the node under the cursor in the menu's `Tag` for the click handlers and cancels
        /// the menu when there is none. CSV export and preview show only for single-analysis
        /// (`ReportTag`) nodes. Save shows only when the node's root page came from the analyzer.
        /// </summary>
        private void contextMenuStripTreeView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Drawing.Point point = treeView1.PointToClient(Cursor.Position);
            TreeNode node = treeView1.GetNodeAt(point);
            contextMenuStripTreeView.Tag = node;
            if (node != null)
            {
                analysisToCSVToolStripMenuItem.Visible = node.Tag is ReportTag;
                printPreviewToolStripMenuItem.Visible = node.Tag is ReportTag;

                // only save report per OBJECT
                TreeNode root = getRoot(node);
                TabPageReport page = root.Tag as TabPageReport;
                saveReportToolStripMenuItem.Tag = page;
                if( page != null && page.IsFromAnalyzer)
                    saveReportToolStripMenuItem.Visible = true;
                else
                    saveReportToolStripMenuItem.Visible = false;
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// Works from any node by first walking up to the report's root node.
        /// </summary>
        private void removeReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode rootNode = getRoot(contextMenuStripTreeView.Tag as TreeNode);

            if (rootNode != null)
            {
                closeReport(rootNode.Tag as TabPageReport);
                treeView1.Nodes.Remove(rootNode);
            }
        }

        /// <summary>
        /// Clears the clipboard first, then sets it only when the walk produced text.
        /// </summary>
        private void analysisToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tNode = contextMenuStripTreeView.Tag as TreeNode;

            if (tNode != null)
            {
                Clipboard.Clear();
                StringBuilder sb = new StringBuilder();
                _nodeToClipboard(tNode, sb);

                if (sb.Length > 0)
                    Clipboard.SetData(DataFormats.Text, sb.ToString());
            }
        }

        /// <summary>
        /// Root report nodes and untagged container nodes (stream nodes and the hourly grouping
        /// node) recurse into their children. A document node (`ReportDocument`) appends its whole
        /// document and does not descend, so its per-analysis children are not added twice. An
        /// analysis node (`ReportTag`) appends a document built for its single group.
        /// </summary>
        static void _nodeToClipboard(TreeNode tNode, StringBuilder sb)
        {
            if (tNode != null)
            {
                if (tNode.Tag is TabPageReport) // add stream reports
                {
                    foreach (TreeNode node in tNode.Nodes)
                        _nodeToClipboard(node, sb);
                }
                else if (tNode.Tag == null) // add group reports from a stream
                {
                    foreach (TreeNode node in tNode.Nodes)
                        _nodeToClipboard(node, sb);
                }
                else if (tNode.Tag is ReportDocument) // add calib report from a group
                {
                    Mibedor.ICE.MFC.Services.Reporting.ToStringBuilder(tNode.Tag as ReportDocument, sb);
                }
                else if (tNode.Tag is ReportTag)
                {
                    ReportTag tag = tNode.Tag as ReportTag;
                    ReportDocument doc = tag.Owner.Report.BuildSingleton(tag.Rpt);
                    Mibedor.ICE.MFC.Services.Reporting.ToStringBuilder(doc, sb);
                }
            }
        }

        /// <summary>
        /// Only single-analysis nodes export; the palette is built from this form's graphics, font
        /// and colour.
        /// </summary>
        private void analysisToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tNode = contextMenuStripTreeView.Tag as TreeNode;

            if (tNode != null && tNode.Tag is ReportTag)
            {
                Mibedor.Devices.Drawing.IPalette iPalette = new Mibedor.ICE.MFC.Services.DrawingTools.Palette(
                    this.CreateGraphics(), this.Font, this.ForeColor);

                ReportTag tag = tNode.Tag as ReportTag;
                createCalvilixReport(tag.Rpt.Results, iPalette);
            }
        }

        /// <summary>
        /// Navigation only: it brings the analysis's tab pages into view through `_showReportTag`.
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (contextMenuStripTreeView.Tag is TreeNode)
            {
                TreeNode node = contextMenuStripTreeView.Tag as TreeNode;
                ReportTag tag = node.Tag as ReportTag;

                if (tag != null)
                {
                    _showReportTag(tag);
                }

            }
        }

        /// <summary>
        /// Selecting an analysis node navigates the same way as Print Preview.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is ReportTag)
                _showReportTag(e.Node.Tag as ReportTag);
        }

        /// <summary>
        /// Walks up through `Parent` to the top-level node; null in gives null out.
        /// </summary>
        private TreeNode getRoot(TreeNode node)
        {
            if (node != null)
                while (node.Parent != null)
                    node = node.Parent;
            return node;
        }

        /// <summary>
        /// Links a tree node to one `AnalysisReportGroup` and, when known, to the tab pages and
        /// viewer line that show it. `AreaIndex` is -1 when there is no line. `Text` doubles as the
        /// `ToString` result.
        /// </summary>
        private class ReportTag
        {
            public string Text;
            public int AreaIndex = -1;
            public TabPageReport Owner;
            public TabPageReport.TabPageStream Stream;
            public TabPageReport.TabPageStream.TabPageDocument Doc;
            public AnalysisReportGroup Rpt;
            /// <summary>
            /// Leaves `Stream` and `Doc` null, so `_showReportTag` can select only the report's own
            /// tab. The label numbers the analysis from 1 within its stream.
            /// </summary>
            public ReportTag(TabPageReport owner, int streamIndex, int reportIndex)
            {
                Owner = owner;
                Rpt = owner.Report.GetStreamResult(streamIndex, reportIndex);
                Text = string.Format("{0} - {1} :: #{2}",
                    owner.Text, owner.Report.GetStreamName(streamIndex),
                    (reportIndex + 1));
            }
            /// <summary>
            /// Looks the group up by its index within the stream and records the viewer line to
            /// scroll to.
            /// </summary>
            public ReportTag(TabPageReport.TabPageStream.TabPageDocument page, int reportIndex, int lineIndex)
            {
                Owner = page.PageParent.PageParent;
                Stream = page.PageParent;
                Doc = page;
                AreaIndex = lineIndex;
                Rpt = Owner.Report.GetStreamResult(Stream.StreamIndex, reportIndex);
                Text = string.Format("{0} - {1} :: #{2}",
                    Owner.Text, Owner.Report.GetStreamName(Stream.StreamIndex),
                    (reportIndex + 1));
                AreaIndex = lineIndex;
            }
            /// <summary>
            /// Takes the group directly, as `TabPageDocument` does for each object in its document.
            /// The label number comes from the line index + 1.
            /// </summary>
            public ReportTag(TabPageReport.TabPageStream.TabPageDocument page,
                AnalysisReportGroup rpt, int lineIndex)
            {
                Owner = page.PageParent.PageParent;
                Stream = page.PageParent;
                Doc = page;
                AreaIndex = lineIndex;
                Rpt = rpt;
                Text = string.Format("{0} - {1} :: #{2}",
                    Owner.Text, Owner.Report.GetStreamName(Stream.StreamIndex),
                    (lineIndex + 1));
                AreaIndex = lineIndex;
            }
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Selects tabs from the outside in (report, then stream, then document) and stops at the
        /// first level the tag does not know. Only with a document does it scroll the viewer to
        /// `AreaIndex`.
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
                            tag.Stream.TabControlGroups.SelectedTab =  tag.Doc;
                            tag.Doc.Viewer.SetVerticalPosition(tag.AreaIndex);
                        }
                    }
                }
            }
        }
        #endregion

        #region helpers
        public override string ToString()
        {
            return Language.Name(250);
        }

        /// <summary>
        /// Uses the customer description with CR and LF replaced by spaces, so it fits in one-line
        /// titles and file names. When the description is null or empty, it falls back to the
        /// formatted serial number.
        /// </summary>
        private static string _getBestHeader(Customer cust)
        {
            string header = cust.Desc;

            if (string.IsNullOrEmpty(header))
                header = EntireReport.FormatSerialNumber( cust);
            else
                header = header.Replace('\r', ' ').Replace('\n', ' ');
            return header;
        }
        #endregion

        #region designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo box item order fixes the indices that the combo and read handlers switch on.
        /// `tabControlReports`, with `FlatButtons`, `Fixed` sizing and an item height of 1, hides
        /// its tab headers, so report pages are reached through the tree view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonLoadReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFileOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReadDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelNumType = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxCount = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonOpenOptions = new System.Windows.Forms.ToolStripButton();
            this.progressBarJobCompletion = new System.Windows.Forms.ProgressBar();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.contextMenuStripTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.analysisToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.removeReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelReports = new System.Windows.Forms.Panel();
            this.tabControlReports = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStripTreeView.SuspendLayout();
            this.panelReports.SuspendLayout();
            this.tabControlReports.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLoadReport,
            this.toolStripButtonFileOpen,
            this.toolStripButtonReadDevice,
            this.toolStripComboBox1,
            this.toolStripLabelNumType,
            this.toolStripTextBoxCount,
            this.toolStripButtonOpenOptions});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(1164, 38);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonLoadReport
            // 
            this.toolStripButtonLoadReport.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileopen1;
            this.toolStripButtonLoadReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLoadReport.Name = "toolStripButtonLoadReport";
            this.toolStripButtonLoadReport.Size = new System.Drawing.Size(75, 35);
            this.toolStripButtonLoadReport.Text = "Load Report";
            this.toolStripButtonLoadReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonLoadReport.ToolTipText = "Load Raw Data Report";
            this.toolStripButtonLoadReport.Click += new System.EventHandler(this.toolStripButtonLoadReport_Click);
            // 
            // toolStripButtonFileOpen
            // 
            this.toolStripButtonFileOpen.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileopen;
            this.toolStripButtonFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFileOpen.Name = "toolStripButtonFileOpen";
            this.toolStripButtonFileOpen.Size = new System.Drawing.Size(71, 35);
            this.toolStripButtonFileOpen.Text = "From Chart";
            this.toolStripButtonFileOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonFileOpen.ToolTipText = "Open Chart File";
            this.toolStripButtonFileOpen.Click += new System.EventHandler(this.toolStripButtonOpenFile_Click);
            // 
            // toolStripButtonReadDevice
            // 
            this.toolStripButtonReadDevice.Image = global::Mibedor.ICE.MFC.Properties.Resources.gotopage;
            this.toolStripButtonReadDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReadDevice.Name = "toolStripButtonReadDevice";
            this.toolStripButtonReadDevice.Size = new System.Drawing.Size(87, 35);
            this.toolStripButtonReadDevice.Text = "From Analyzer";
            this.toolStripButtonReadDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonReadDevice.Click += new System.EventHandler(this.toolStripButtonReadDevice_Click);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Items.AddRange(new object[] {
            "Count",
            "Hourly",
            "Daily",
            "Last Day",
            "Monthly",
            "Last Month"});
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(82, 38);
            this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            // 
            // toolStripLabelNumType
            // 
            this.toolStripLabelNumType.Name = "toolStripLabelNumType";
            this.toolStripLabelNumType.Size = new System.Drawing.Size(43, 35);
            this.toolStripLabelNumType.Text = "Read #";
            // 
            // toolStripTextBoxCount
            // 
            this.toolStripTextBoxCount.Name = "toolStripTextBoxCount";
            this.toolStripTextBoxCount.Size = new System.Drawing.Size(35, 38);
            this.toolStripTextBoxCount.Text = "10";
            // 
            // toolStripButtonOpenOptions
            // 
            this.toolStripButtonOpenOptions.Image = global::Mibedor.ICE.MFC.Properties.Resources.edit;
            this.toolStripButtonOpenOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpenOptions.Name = "toolStripButtonOpenOptions";
            this.toolStripButtonOpenOptions.Size = new System.Drawing.Size(87, 35);
            this.toolStripButtonOpenOptions.Text = "Format Report";
            this.toolStripButtonOpenOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonOpenOptions.ToolTipText = "Show calibration table in report";
            this.toolStripButtonOpenOptions.Click += new System.EventHandler(this.toolStripButtonOpenOptions_Click);
            // 
            // progressBarJobCompletion
            // 
            this.progressBarJobCompletion.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarJobCompletion.Location = new System.Drawing.Point(0, 38);
            this.progressBarJobCompletion.Name = "progressBarJobCompletion";
            this.progressBarJobCompletion.Size = new System.Drawing.Size(1164, 14);
            this.progressBarJobCompletion.TabIndex = 4;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitter1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 52);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1164, 5);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // contextMenuStripTreeView
            // 
            this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analysisToClipboardToolStripMenuItem,
            this.analysisToCSVToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveReportToolStripMenuItem,
            this.toolStripSeparator2,
            this.removeReportToolStripMenuItem});
            this.contextMenuStripTreeView.Name = "contextMenuStripTreeView";
            this.contextMenuStripTreeView.Size = new System.Drawing.Size(144, 126);
            this.contextMenuStripTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTreeView_Opening);
            // 
            // analysisToClipboardToolStripMenuItem
            // 
            this.analysisToClipboardToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.xls;
            this.analysisToClipboardToolStripMenuItem.Name = "analysisToClipboardToolStripMenuItem";
            this.analysisToClipboardToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.analysisToClipboardToolStripMenuItem.Text = "To Clipboard";
            this.analysisToClipboardToolStripMenuItem.ToolTipText = "Copy analysis data to Clipboard in CSV compatible format";
            this.analysisToClipboardToolStripMenuItem.Click += new System.EventHandler(this.analysisToClipboardToolStripMenuItem_Click);
            // 
            // analysisToCSVToolStripMenuItem
            // 
            this.analysisToCSVToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.userpref;
            this.analysisToCSVToolStripMenuItem.Name = "analysisToCSVToolStripMenuItem";
            this.analysisToCSVToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.analysisToCSVToolStripMenuItem.Text = "To CSV";
            this.analysisToCSVToolStripMenuItem.ToolTipText = "Create Speed of Sound calculation compatible file using selected analysis";
            this.analysisToCSVToolStripMenuItem.Click += new System.EventHandler(this.analysisToCSVToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.device_printer_preview;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(140, 6);
            // 
            // saveReportToolStripMenuItem
            // 
            this.saveReportToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.filesaveas;
            this.saveReportToolStripMenuItem.Name = "saveReportToolStripMenuItem";
            this.saveReportToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.saveReportToolStripMenuItem.Text = "Save To File";
            this.saveReportToolStripMenuItem.Click += new System.EventHandler(this.saveReportToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(140, 6);
            // 
            // removeReportToolStripMenuItem
            // 
            this.removeReportToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileclose;
            this.removeReportToolStripMenuItem.Name = "removeReportToolStripMenuItem";
            this.removeReportToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.removeReportToolStripMenuItem.Text = "Close Report";
            this.removeReportToolStripMenuItem.ToolTipText = "Close report and remove from menu";
            this.removeReportToolStripMenuItem.Click += new System.EventHandler(this.removeReportToolStripMenuItem_Click);
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.treeView1.ContextMenuStrip = this.contextMenuStripTreeView;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(202, 890);
            this.treeView1.TabIndex = 10;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(202, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 890);
            this.splitter2.TabIndex = 11;
            this.splitter2.TabStop = false;
            // 
            // panelReports
            // 
            this.panelReports.Controls.Add(this.tabControlReports);
            this.panelReports.Controls.Add(this.splitter2);
            this.panelReports.Controls.Add(this.treeView1);
            this.panelReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelReports.Location = new System.Drawing.Point(0, 57);
            this.panelReports.Name = "panelReports";
            this.panelReports.Size = new System.Drawing.Size(1164, 890);
            this.panelReports.TabIndex = 11;
            // 
            // tabControlReports
            // 
            this.tabControlReports.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlReports.Controls.Add(this.tabPage1);
            this.tabControlReports.Controls.Add(this.tabPage2);
            this.tabControlReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlReports.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControlReports.Location = new System.Drawing.Point(205, 0);
            this.tabControlReports.Name = "tabControlReports";
            this.tabControlReports.SelectedIndex = 0;
            this.tabControlReports.Size = new System.Drawing.Size(959, 890);
            this.tabControlReports.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlReports.TabIndex = 12;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(951, 881);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(951, 470);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // FormReportAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panelReports);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.progressBarJobCompletion);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormReportAnalysis";
            this.Size = new System.Drawing.Size(1164, 947);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStripTreeView.ResumeLayout(false);
            this.panelReports.ResumeLayout(false);
            this.tabControlReports.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        // underlying storage of items
        private List<TabPageReport> reports = new List<TabPageReport>();

        // report tab pages
        private class TabPageReport : TabPage
        {
            /// <summary>
            /// The form that created the page.
            /// </summary>
            private FormReportAnalysis owner;
            /// <summary>
            /// Holds one `TabPageStream` per stream; its headers are hidden, and the tree selects
            /// the page.
            /// </summary>
            public TabControl TabControlStreams;
            /// <summary>
            /// True from the two-argument constructor (device results and `ShowChartReport`), false
            /// from the three-argument one (chart files and loaded reports). Only true pages offer
            /// Save.
            /// </summary>
            public bool IsFromAnalyzer;
            /// <summary>
            /// Root tree node for this report; its `Tag` is the page itself, which `getRoot`
            /// callers rely on to find the page.
            /// </summary>
            public TreeNode TreeNodeStreams = null;
            /// <summary>
            /// Ticks used for the page title and the save file name, and written into saved files.
            /// </summary>
            public long TimeOfReport;
            /// <summary>
            /// One of `ChartRecorder`, `IAnalysisResults` or `List&lt;AnalysisReportGroup&gt;`; the
            /// type picks the `CreateReportObject` overload.
            /// </summary>
            public object BaseObject; // source
            /// <summary>
            /// Built once, on the first `PresentReportData`, and kept across later refreshes.
            /// </summary>
            public EntireReport Report;

            public TabPageReport(FormReportAnalysis pOwner,
                object obj)
            {
                TimeOfReport = DateTime.Now.Ticks;
                IsFromAnalyzer = true;
                _init(pOwner, obj);
            }

            public TabPageReport(FormReportAnalysis pOwner,
                object obj, long dt)
            {
                TimeOfReport = dt;
                IsFromAnalyzer = false;
                _init(pOwner, obj);
            }

            /// <summary>
            /// `TreeNodeStreams` must exist before `PresentReportData` runs, since that method
            /// names and fills it.
            /// </summary>
            private void _init(FormReportAnalysis pOwner,
                object obj)
            {
                // assign given ownership
                owner = pOwner;
                BaseObject = obj;

                // size to...something useable
                Size = new Size(Width, 700);

                // stream tab control
                TabControlStreams = new TabControl();
                TabControlStreams.SuspendLayout();
                // Layout is suspended while the nested tab control is configured and added, then
                // resumed.
                TabControlStreams.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                TabControlStreams.Location = new Point(0, 36);
                TabControlStreams.Name = "TabStreams";
                TabControlStreams.SelectedIndex = 0;
                _adjustTabControlAppearance(TabControlStreams);
                this.Controls.Add(TabControlStreams);
                this.TabControlStreams.ResumeLayout(false);

                TreeNodeStreams = new TreeNode();
                TreeNodeStreams.Tag = this;

                PresentReportData();
            }

            /// <summary>
            /// Returns one tag per analysis, stream by stream; for example, streams with 3 and 1
            /// analyses give 4 tags.
            /// </summary>
            public List<ReportTag> GenerateItems()
            {
                List<ReportTag> tags = new List<ReportTag>();

                for (int streamIndex = 0; streamIndex < Report.StreamCount; streamIndex++)
                {
                    int count = Report.GetStreamAnalysisCount(streamIndex);
                    for (int index = 0; index < count; index++)
                        tags.Add(new ReportTag(this, streamIndex, index));
                }

                return tags;
            }

            /// <summary>
            /// On the first call it builds `Report` from `BaseObject` and sets the tab and root
            /// node text to the customer header plus the report date and time. Every call then
            /// clears and rebuilds the stream pages and their tree nodes.
            /// </summary>
            public void PresentReportData()
            {
                if (Report == null)
                {
                    Mibedor.Devices.Drawing.IPalette iPalette = new Mibedor.ICE.MFC.Services.DrawingTools.Palette(
                        this.CreateGraphics(), this.Font, this.ForeColor);

                    if (BaseObject is ChartRecorder)
                        Report = ReportFormatting.CreateReportObject(BaseObject as ChartRecorder, iPalette);
                    else if (BaseObject is IAnalysisResults)
                        Report = ReportFormatting.CreateReportObject(BaseObject as IAnalysisResults, iPalette);
                    else if (BaseObject is List<AnalysisReportGroup>)
                        Report = ReportFormatting.CreateReportObject(BaseObject as List<AnalysisReportGroup>, iPalette);

                    DateTime time = new DateTime(TimeOfReport);
                    string modDate = string.Format("{0} {1}", time.ToShortDateString(), time.ToShortTimeString());
                    IDeviceApplication owner = Report.IApp;

                    if (owner != null)
                        Text = string.Format("{0} {1}", _getBestHeader(owner.CustomerData), modDate);
                    else
                        Text = modDate;
                    TreeNodeStreams.Text = Text;
                }

                // Clearing first keeps repeated calls (layout or language changes, content load)
                // from duplicating pages and nodes.
                TabControlStreams.TabPages.Clear();
                TreeNodeStreams.Nodes.Clear();

                if (Report != null)
                {
                    for (int streamIndex = 0; streamIndex < Report.StreamCount; streamIndex++)
                    {
                        TabPageStream tab = new TabPageStream(this, streamIndex);

                        TreeNodeStreams.Nodes.Add(tab.Node);
                        TabControlStreams.TabPages.Add(tab);
                    }
                }
            }

            /// <summary>
            /// Flat buttons with a fixed item size of height 1 hide the tab headers; the control
            /// fills its parent.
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
            /// One page per stream, holding a hidden-header tab control with an overview page, then
            /// hourly, daily and monthly document pages in that order. Each page's node is added
            /// under the stream node.
            /// </summary>
            public class TabPageStream : TabPage
            {
                public TabPageReport PageParent;
                public TabControl TabControlGroups;
                public int StreamIndex;
                public TreeNode Node;

                public TabPageStream(TabPageReport pParent, int streamIndex)
                {
                    PageParent = pParent;
                    StreamIndex = streamIndex;
                    Text = pParent.Report.GetStreamName(streamIndex);
                    Node = new TreeNode(Text);
                    TabControlGroups = new TabControl();
                    _adjustTabControlAppearance(TabControlGroups);

                    // add overview page
                    TabPageDocument overviewPage = new TabPageDocument(this, GroupType.Overview, 0);
                    Node.Nodes.Add(overviewPage.Node);
                    TabControlGroups.TabPages.Add(overviewPage);

                    // add all hourly pages
                    int iCount = pParent.Report.GetStreamSubSectionItemCount(streamIndex, GroupType.Hourly);
                    TreeNode nodeContainer;
                    // Hourly pages sit under an extra "Hourly" node only when there are two or
                    // more; a single hourly page hangs directly under the stream node. Daily and
                    // monthly pages always do.
                    if (iCount > 1)
                    {
                        nodeContainer = new TreeNode(GroupType.Hourly.ToString());
                        Node.Nodes.Add(nodeContainer);
                    }
                    else
                        nodeContainer = Node;

                    for (int hourIndex = 0; hourIndex < iCount; hourIndex++)
                    {
                        TabPageDocument hourlyPage = new TabPageDocument(this, GroupType.Hourly, hourIndex);

                        nodeContainer.Nodes.Add(hourlyPage.Node);
                        TabControlGroups.TabPages.Add(hourlyPage);
                    }

                    // add all daily pages
                    iCount = pParent.Report.GetStreamSubSectionItemCount(streamIndex, GroupType.Daily);
                    for (int dayIndex = 0; dayIndex < iCount; dayIndex++)
                    {
                        TabPageDocument dailyPage = new TabPageDocument(this, GroupType.Daily, dayIndex);

                        Node.Nodes.Add(dailyPage.Node);
                        TabControlGroups.TabPages.Add(dailyPage);
                    }

                    // add all monthly pages
                    iCount = pParent.Report.GetStreamSubSectionItemCount(streamIndex, GroupType.Monthly);
                    for (int monthIndex = 0; monthIndex < iCount; monthIndex++)
                    {
                        TabPageDocument monthlyPage = new TabPageDocument(this, GroupType.Monthly, monthIndex);

                        Node.Nodes.Add(monthlyPage.Node);
                        TabControlGroups.TabPages.Add(monthlyPage);
                    }

                    Controls.Add(TabControlGroups);
                }

                /// <summary>
                /// One page showing a single `ReportDocument` for a stream, group type and
                /// sub-index, in a `UserControlReportViewer`.
                /// </summary>
                public class TabPageDocument : TabPage
                {
                    public TabPageStream PageParent;
                    public GroupType GroupID;
                    public TreeNode Node;
                    public UserControlReportViewer Viewer;

                    public int StreamIndex
                    {
                        get { return PageParent.StreamIndex; }
                    }

                    public TabPageReport ReportParent
                    {
                        get { return PageParent.PageParent; }
                    }

                    public TabPageDocument(TabPageStream pParent, GroupType groupID,
                        int groupSubIndex)
                    {
                        PageParent = pParent;
                        GroupID = groupID;
                        EntireReport rpt = pParent.PageParent.Report;
                        int streamIndex = pParent.StreamIndex;
                        ReportDocument report = rpt.BuildReport(streamIndex, groupID, groupSubIndex);

                        // Only when `BuildReport` returns a document does the page get a title,
                        // tree node and viewer.
                        if (report != null)
                        {
                            Text = report.Title[0];

                            Node = new TreeNode(report.Title[0]);
                            // Tagging the node with the document lets the clipboard copy the whole
                            // document from it.
                            Node.Tag = report;

                            Viewer = new UserControlReportViewer();
                            Viewer.Dock = DockStyle.Fill;
                            Viewer.Value = report;
                            Controls.Add(Viewer);

                            // Adds one child node per group in the document, labelled with its
                            // start date and time. The object index serves as the viewer line that
                            // `_showReportTag` scrolls to.
                            int objectsCount = report.Objects.Count;
                            for (int objectIndex = 0; objectIndex < objectsCount; objectIndex++)
                            {
                                AnalysisReportGroup group = report.Objects[objectIndex] as AnalysisReportGroup;
                                ReportTag tag = new ReportTag(this, group, objectIndex);
                                string modDate = tag.Rpt.Results.StartedAt.ToShortDateString()
                                    + " "
                                    + tag.Rpt.Results.StartedAt.ToShortTimeString();
                                TreeNode node = new TreeNode(modDate);
                                node.Tag = tag;
                                Node.Nodes.Add(node);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fetch mode for device reads; see `fetchType`.
        /// </summary>
        enum FetchType { ByCount, ByDateTime }
    }
}
