/*
 * Drives a strip-chart viewer over a 3D rendering context, with one primary chart fed by live
 * device polling or loaded from a recording file, plus any number of comparison charts loaded from
 * other files. The charts list keeps the primary chart at index 0, even when that slot is null,
 * and comparison charts follow it. A PresentationState derived from polling, pause and simulation
 * flags and from the active chart's cycles decides which toolbar buttons are enabled and what the
 * status strip shows. User actions and device callbacks change the charts or the flags, then call
 * onDataModeChange or onChartChange to recompute that state, refresh the toolbar and ask the
 * context to render.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Drawing;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.UserForms.Diagnostics
{
    internal partial class FormViewCharting3DX : Mibedor.ICE.Desktop.DeskContent
    {
        /// <summary>
        /// Cached result of calcPresentationState; onDataModeChange compares the old and new value
        /// to see whether simulation mode flipped.
        /// </summary>
        private PresentationState presentation = PresentationState.Empty;
        private bool pointsOnly = false;
        /// <summary>
        /// Chart whose selected cycle the navigation buttons, comment box and status strip act on;
        /// onChartChange and the navigation handlers dereference it without a null check.
        /// </summary>
        private StripChart3DX activeChart = null;

        private ChartContext context3D;
        private Configuration config;

        private Grid3DX grid;
        /// <summary>
        /// Slot 0 is reserved for the primary (recording or live) chart and may be null; comparison
        /// charts are appended from index 1 on.
        /// </summary>
        private List<StripChart3DX> charts = new List<StripChart3DX>();

        private bool allowPopups = false;
        /// <summary>
        /// Starts paused, so live display only begins after Play is pressed while polling.
        /// </summary>
        private bool isPaused = true;
        private bool isSimulation = false;
        /// <summary>
        /// True only after setPolling has registered the sample and core-data callbacks with
        /// DeviceApp.
        /// </summary>
        private bool isPolling = false;
        private int toolTipMovements = 0;
        private bool isFiltered = true;

        private bool isUpdatingActiveChart = false;

        /// <summary>
        /// Any empty chart list or missing active chart forces isPaused back to true, so the next
        /// Play has to be pressed explicitly.
        /// </summary>
        private PresentationState calcPresentationState()
        {
            if (charts.Count < 1 || activeChart == null)
            {
                isPaused = true;
                return PresentationState.Empty;
            }
            else
                return getState(activeChart);
        }

        /// <summary>
        /// Live or Paused can only come from the primary chart while its current cycle is live and
        /// polling is on; every other case falls to the simulation check.
        /// </summary>
        private PresentationState getState(StripChart3DX mgr)
        {
            // A chart with no cycles reads as Empty even when it is loaded.
            if (mgr == null || mgr.Chart.CycleCount < 1)
                return PresentationState.Empty;
            else
            {
                if (charts[0] == mgr)
                    if (mgr.Chart.IsCurrentCycleLive && isPolling)
                        return isPaused ? PresentationState.Paused : PresentationState.Live;

                // Charts whose first cycle can be simulated report Simulated or Paused by the
                // isSimulation flag; the rest are plain Review.
                if (mgr.Chart.CanSimulate(0))
                    return isSimulation ? PresentationState.Simulated : PresentationState.Paused;
                else
                    return PresentationState.Review;
            }
        }

        /// <summary>
        /// Recomputes the state and refreshes the toolbar every time, but notifies the charts only
        /// when the state moves into or out of Simulated, so a change such as Live to Paused does
        /// not reach them.
        /// </summary>
        private void onDataModeChange()
        {
            bool wasSim = presentation == PresentationState.Simulated;
            presentation = calcPresentationState();
            bool isSim = presentation == PresentationState.Simulated;

            this.updateToolStripPresentation();

            if (wasSim != isSim)
            {
                for (int i = 0; i < charts.Count; i++)
                    if (charts[i] != null)
                        charts[i].OnDataModeChanged(presentation);
            }
        }

        /// <summary>
        /// Called after any cycle or chart change; it dereferences activeChart and its selected
        /// cycle, so activeChart must be set before it runs.
        /// </summary>
        private void onChartChange()
        {
            this.onDataModeChange();

            // Outside Live the strip is filled from the selected cycle's stored report; in Live it
            // is left to the core-data callback.
            if (presentation != PresentationState.Live)
                this.updateChartStatusStrip(null);

            // A cycle with a comment pops it up read-only; a cycle without one closes any box
            // still showing from the previous cycle.
            if (activeChart.Chart.SelectedCycle.Comment != null && activeChart.Chart.SelectedCycle.Comment.Length > 0)
                this.PopupUserComment(false);
            else
                if (this.toolTip.Visible)
                    this.CloseUserComment();

            this.UpdateArchiveNameDate();

            // The cycle offset is adjusted before rendering so the new selection is drawn in
            // place.
            this.context3D.AdjustCycleOffset();
            this.context3D.Render();
        }

        /// <summary>
        /// Enables toolbar items from the current presentation, polling flag and config; call it
        /// after any change to those, since setPolling and the state methods do not touch the
        /// toolbar on their own.
        /// </summary>
        private void updateToolStripPresentation()
        {
            // Navigation, best-fit, popup and info buttons need an active chart and are all
            // disabled in 3D render mode.
            bool validChart = (activeChart != null && !config.Render3D);
            bool isLive = presentation == PresentationState.Live;

            this.toolStrip1.SuspendLayout();
            // The grid item shows the disable icon while the grid is on and the ok icon while it
            // is off.
            this.toolStripMenuItemGrid.Image = config.GridEnable ? global::Mibedor.ICE.Properties.Resources.disable : global::Mibedor.ICE.Properties.Resources.button_ok;

            this.toolStripButtonPlayPause.Image = isLive ? global::Mibedor.ICE.Properties.Resources.pause : global::Mibedor.ICE.Properties.Resources.play;
            this.toolStripButtonPlayPause.Enabled = isPolling;

            this.toolStripLabelMode.Text = !isLive ? "Play Back" : "Live";
            this.toolStripLabelMode.ForeColor = !isLive ? Color.Red : Color.LawnGreen;
            this.toolStripLabelMode.Enabled = this.isPrimaryChartValid;

            this.toolStripMenuItemChartSelect.Enabled = charts.Count > 1 && !isLive;

            this.toolStripButtonChartResetArea.Enabled = validChart;
            // Stepping is blocked in Live; in review it follows the chart's own CanGoBack and
            // CanGoForward limits.
            this.toolStripButtonChartBeginning.Enabled = (validChart && !isLive) ? activeChart.Chart.CanGoBack : false;
            this.toolStripButtonChartPrev.Enabled = (validChart && !isLive) ? activeChart.Chart.CanGoBack : false;
            this.toolStripButtonChartNext.Enabled = (validChart && !isLive) ? activeChart.Chart.CanGoForward : false;
            this.toolStripButtonChartEnding.Enabled = (validChart && !isLive) ? activeChart.Chart.CanGoForward : false;
            this.toolStripButtonBestFit.Enabled = validChart;
            this.toolStripButtonPopups.Enabled = validChart;
            this.toolStripButtonPopups.Image = !allowPopups ? global::Mibedor.ICE.Properties.Resources.disable : global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripButtonInfo.Enabled = validChart;
            // Record depends only on a primary chart being present, not on the active chart.
            this.toolStripButtonRecord.Enabled = this.isPrimaryChartValid;
            this.toolStripButtonRecord.Image = this.isPolling ? global::Mibedor.ICE.Properties.Resources.power : global::Mibedor.ICE.Properties.Resources.record;

            // Opening a recording file is blocked while polling, since that would replace the
            // chart being recorded into.
            this.toolStripSplitButtonRecordingFile.Enabled = !this.isPolling;

            // The two numeric fields are shown only in 3D render mode.
            this.toolStripNumericUpDown1.Visible = config.Render3D;
            this.toolStripNumericUpDown2.Visible = config.Render3D;

            this.toolStrip1.ResumeLayout();

            this.UpdateArchiveNameDate();
        }

        /// <summary>
        /// Wraps a long name for the fixed-width label by inserting carriage returns; names of 16
        /// characters or fewer come back unchanged.
        /// </summary>
        private static string fitFileName(string fName)
        {
            if (fName.Length > 16)
            {
                // Word lengths are summed without the spaces, so a line can run a little past 14
                // visible characters. Example: "Sample stream test run" gives "Sample"(6), then
                // "stream" (12 ≤ 14, same line), then "test" (16 > 14, new line), then "run" (7),
                // which yields "Sample stream\rtest run".
                string[] spaces = fName.Split(' ');
                if (spaces.Length > 1)
                {
                    StringBuilder sb = new StringBuilder(spaces[0]);
                    int dLen = spaces[0].Length;

                    for (int i = 1; i < spaces.Length; i++)
                    {
                        // The dLen > 0 test keeps a word on the current line when the line is
                        // still empty, which happens when the name starts with a space.
                        if (dLen > 0 && (dLen + spaces[i].Length) > 14)
                        {
                            sb.AppendFormat("\r{0}", spaces[i]);
                            dLen = spaces[i].Length;
                        }
                        else
                        {
                            sb.AppendFormat(" {0}", spaces[i]);
                            dLen += spaces[i].Length;
                        }
                    }

                    return sb.ToString();
                }
                else
                {
                    // A name with no spaces is cut once after 16 characters, so a 20-character
                    // name becomes 16 characters, a carriage return and the last 4; longer names
                    // are not split again.
                    string s1 = fName.Substring(0, 16);
                    string s2 = fName.Substring((16), (fName.Length - 16));
                    return string.Format("{0}\r{1}", s1, s2);
                }
            }
            else
                return fName;
        }

        #region " Data Members "

        /// <summary>
        /// Describes the state for which we should know if data mode is changing.
        /// </summary>
        enum PresentationState
        {
            /// <summary>
            /// No chart, no active chart, or an active chart with no cycles.
            /// </summary>
            Empty,
            /// <summary>
            /// Primary chart on its live cycle while polling and not paused.
            /// </summary>
            Live,
            Paused,
            /// <summary>
            /// Chart that can simulate, with isSimulation set.
            /// </summary>
            Simulated,
            /// <summary>
            /// Chart that cannot simulate and is not live.
            /// </summary>
            Review
        }

        private static string configFileName
        {
            // Resolves Chart.ini in the directory of the running executable.
            get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Chart.ini"); }
        }

        /// <summary>
        /// True when slot 0 holds a primary chart; the list itself always has that slot after
        /// construction.
        /// </summary>
        private bool isPrimaryChartValid
        {
            get { return charts.Count > 0 && charts[0] != null; }
        }

        #region " Polling "

        /// <summary>
        /// Stopping clears the flag first and then detaches both callbacks from DeviceApp; starting
        /// needs both DeviceApp and a primary chart, and without them the flag stays false. The
        /// presentation is recomputed either way, but the toolbar is not refreshed here.
        /// </summary>
        private void setPolling(bool value)
        {
            if (value != this.isPolling)
            {
                if (value == false)
                {
                    this.isPolling = false;

                    if (this.DeviceApp != null)
                    {
                        this.DeviceApp.CancelRecordingDataPoll();
                        this.DeviceApp.RemoveCoreDataListener(this.onReceiveAnalysisCoreDataUpdate);
                    }
                }
                else
                {
                    if (this.DeviceApp != null && this.charts[0] != null)
                    {
                        // Samples are recorded into the primary chart's recorder, which ties
                        // polling to the chart in slot 0.
                        this.DeviceApp.StartRecordingData(this.onReceiveSamples, this.charts[0].Chart.Recorder);
                        this.DeviceApp.AddCoreDataListener(this.onReceiveAnalysisCoreDataUpdate, null);
                        this.isPolling = true;
                    }
                }
            }

            presentation = this.calcPresentationState();
        }

        /// <summary>
        /// Device callback for recorder events; if the primary chart has been removed it stops
        /// polling instead of handling the event.
        /// </summary>
        private void onReceiveSamples(SampleEventType eventType, Object asyncObject)
        {
            if (this.charts[0] == null)
            {
                this.setPolling(false);
            }
            else
            {
                switch (eventType)
                {
                    case SampleEventType.Samples:
                        {
                            // Samples are only pulled into the chart while Live; when paused or
                            // reviewing they are left in the recorder.
                            if (this.presentation == PresentationState.Live)
                            {
                                this.charts[0].OnRxSamples();
                                this.context3D.Render();
                            }
                        }
                        break;

                    case SampleEventType.NewAnalysis:
                        {
                            // A new analysis first takes in the remaining samples and then
                            // advances the primary chart to the next cycle, so the label is
                            // refreshed for the new cycle.
                            if (this.presentation == PresentationState.Live)
                            {
                                this.charts[0].OnRxSamples();
                                this.charts[0].NextCycle();

                                this.UpdateArchiveNameDate();
                            }
                        }
                        break;


                    case SampleEventType.CalibraionTable:
                        {

                        }
                        break;

                    case SampleEventType.TimedEvents:
                    case SampleEventType.Results:
                        {
                            if (this.presentation != PresentationState.Simulated)
                            { }
                        }
                        break;
                }

                // Runs for every event type, after any render the case itself made.
                this.context3D.Render();
            }
        }

        /// <summary>
        /// Core-data callback that feeds the status strip only while Live; a section that is not
        /// ICoreResults reaches updateChartStatusStrip as null, and any exception is passed to
        /// Program.PostException rather than thrown back to the caller.
        /// </summary>
        private void onReceiveAnalysisCoreDataUpdate(IDeviceSection dRec, Object asyncObj)
        {
            if (this.charts[0] == null)
            {
                this.setPolling(false);
            }
            else
                try
                {
                    ICoreResults res = dRec as ICoreResults;

                    if (this.presentation == PresentationState.Live)
                        this.updateChartStatusStrip(res);
                }
                catch (Exception ex)
                {
                    Program.PostException(ex, true);
                }
        }

        #endregion

        #region " Display the Status Strip "

        /// <summary>
        /// Fills the status labels for the current presentation; a null res in Live is treated as
        /// halted. In Paused nothing is changed, so the labels keep their last values.
        /// </summary>
        private void updateChartStatusStrip(ICoreResults res)
        {
            bool halted = false;

            MultiChannelChartRecorder.Channel.Cycle cycle = null;

            switch (this.presentation)
            {
                case PresentationState.Empty:
                    {
                        this.toolStripStatusLabelAnalysisTime.Text = string.Empty;
                        this.toolStripStatusLabelStream.Text = string.Empty;
                        this.toolStripStatusLabelCalTable.Text = string.Empty;
                        this.toolStripStatusLabelPurgingStream.Text = string.Empty;

                        this.toolStripStatusLabelMode.Text = string.Empty;
                    }
                    break;

                case PresentationState.Live:
                    {
                        // A halted or missing result leaves the timing, stream and table labels as
                        // they were, but the mode colour and purge caption are still set.
                        halted = res != null ? res.Halted : true;
                        cycle = this.charts[0].Chart.LiveCycle;

                        if (!halted)
                        {
                            // Tick counts are divided by 15 and elapsed is clamped to total:
                            // Elapsed 450 and TotalTicks 900 give "30 of 60", and Elapsed 960 with
                            // the same total gives "60 of 60".
                            int elapsedSec = res.Elapsed.Value / 15;
                            int totalSec = res.TotalTicks.Value / 15;

                            if (elapsedSec > totalSec)
                                elapsedSec = totalSec;

                            this.toolStripStatusLabelAnalysisTime.Text = string.Format("{0} of {1}", elapsedSec, totalSec);
                            this.toolStripStatusLabelStream.Text = this.DeviceApp.GetStreamTextOnAnalysis(res);
                            // The table index is shown one-based, so CurrentCalTbl 0 is displayed
                            // as 1.
                            this.toolStripStatusLabelCalTable.Text = string.Format("{0}", res.CurrentCalTbl + 1);
                            this.toolStripStatusLabelPurgingStream.Text = this.DeviceApp.GetStreamTextOnPurge(res);
                        }

                        this.toolStripStatusLabelPrg.Text = "Purging";
                        // The colour comes from the live cycle's stored report, so the primary
                        // chart must have a live cycle here.
                        this.toolStripStatusLabelMode.ForeColor = _streamColor(cycle.Chart.Recorder.IApp.GetStreamType(cycle.DeviceReport.Results.StreamID));
                        if (res != null) this.toolStripStatusLabelMode.Text = this.DeviceApp.AnalysisStateDesc(res);
                    }
                    break;

                case PresentationState.Review:
                case PresentationState.Simulated:
                    {
                        cycle = this.activeChart.Chart.SelectedCycle;
                        // Review reads the device report recorded with the cycle; Simulated reads
                        // the report produced by simulation.
                        Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt = this.presentation == PresentationState.Review ? cycle.DeviceReport : cycle.SimReport;

                        // If the chosen report is null, every label keeps its previous text.
                        if (rpt != null)
                        {
                            // Review text is built by the application stored with the recording;
                            // simulated text is built by the form's current DeviceApp.
                            IDeviceApplication iSrc = this.presentation == PresentationState.Review ? cycle.Chart.Recorder.IApp : this.DeviceApp;

                            this.toolStripStatusLabelAnalysisTime.Text = rpt.Results.TotalTicks.Text;
                            this.toolStripStatusLabelStream.Text = iSrc.GetStreamTextOnAnalysis(rpt.Results);
                            this.toolStripStatusLabelCalTable.Text = string.Format("{0}", rpt.Results.CalibrationTableID + 1);
                            this.toolStripStatusLabelPrg.Text = string.Empty;
                            this.toolStripStatusLabelPurgingStream.Text = string.Empty;

                            this.toolStripStatusLabelMode.ForeColor = _streamColor(iSrc.GetStreamType(rpt.Results.StreamID));
                            this.toolStripStatusLabelMode.Text = iSrc.AnalysisStateDesc(rpt.Results.StreamID, rpt.Results.RunEvent, rpt.Results.RunIndex, rpt.Results.TotalRuns);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Buffer and Sample streams map to green, Reference to yellow, and every other stream type
        /// to cyan.
        /// </summary>
        private static Color _streamColor(edbProductStreamType sType)
        {
            switch (sType)
            {
                case edbProductStreamType.Buffer:
                case edbProductStreamType.Sample:
                    return Color.LawnGreen;

                case edbProductStreamType.Reference:
                    return Color.Yellow;

                default:
                    return Color.Cyan;
            }
        }

        #endregion

        #endregion

        #region " Control Construction "

        /// <summary>
        /// Build order matters: config must exist before the context and grid use its colours, and
        /// slot 0 must be reserved before updateToolStripPresentation reads the charts list.
        /// </summary>
        public FormViewCharting3DX()
        {
            this.InitializeComponent();

            config = new Configuration();

            context3D = new ChartContext("Charting Context", this);
            context3D.Viewer.BackColor = config.BackGroundColor;
            context3D.Viewer.Visible = true;

            toolStripContainer1.ContentPanel.SuspendLayout();

            toolStripContainer1.ContentPanel.Controls.Add(context3D.Viewer);
            // The comment TextBox was added first and sits at index 0; putting the viewer at index
            // 1 keeps the TextBox in front of the 3D view.
            toolStripContainer1.ContentPanel.Controls.SetChildIndex(context3D.Viewer, 1);

            toolStripContainer1.ContentPanel.ResumeLayout();

            // Reserves the primary slot so charts[0] can be read and assigned without a bounds
            // check.
            charts.Add(null);
            grid = new Grid3DX(context3D, this);

            context3D.AddObject(grid);

            this.setBackgroundColors(config.BackGroundColor);

            updateToolStripPresentation();

            toolStripContainer1.LeftToolStripPanelVisible = false;

            grid.Enabled = config.GridEnable;

            toolStripComboBoxStreamSelect.Visible = false;

            // Each numeric field reports value changes back to its own handler on this form.
            toolStripNumericUpDown1.RegisterCallback(this.onCullFrontChanged);
            toolStripNumericUpDown2.RegisterCallback(this.onCullBackChanged);
        }

        /// <summary>
        /// The label is emptied in 3D mode, and otherwise shows the active chart's text for its
        /// selected cycle, wrapped by fitFileName.
        /// </summary>
        private void UpdateArchiveNameDate()
        {
            if (this.config.Render3D)
                this.toolStripLabelFileName.Text = null;
            else
                this.toolStripLabelFileName.Text = this.activeChart != null ? fitFileName(this.activeChart.Chart.ToString(this.activeChart.Chart.SelectedCycleIndex)) : null;
        }

        #endregion

        #region " Event Handlers "

        private void toolStripButtonChartResetArea_Click(object sender, EventArgs e)
        {
            // Zooms the camera to take in all objects and redraws.
            this.context3D.CameraZoomAll();
            this.context3D.Render();
        }

        private void toolStripButtonChartPrev_Click(object sender, EventArgs e)
        {
            this.activeChart.PrevCycle();
            this.onChartChange();
        }

        private void toolStripButtonChartNext_Click(object sender, EventArgs e)
        {
            this.activeChart.NextCycle();
            this.onChartChange();
        }

        private void toolStripButtonChartBeginning_Click(object sender, EventArgs e)
        {
            this.activeChart.SetCycle(0);
            this.onChartChange();
        }

        private void toolStripButtonChartEnding_Click(object sender, EventArgs e)
        {
            // Jumps to the live cycle and then steps back one.
            this.activeChart.GoToLiveCycle();
            this.activeChart.PrevCycle();
            this.onChartChange();
        }

        private void toolStripButtonBestFit_Click(object sender, EventArgs e)
        {
            // Repeats the toolbar's validChart test, so a click that arrives while the button
            // should be disabled does nothing.
            if (activeChart != null && !this.config.Render3D)
            {
                this.context3D.CameraZoomBestFit();
                this.context3D.Render();
            }
        }

        private void toolStripButtonPopups_Click(object sender, EventArgs e)
        {
            allowPopups = !allowPopups;
            this.updateToolStripPresentation();
        }

        /// <summary>
        /// Toggles a read-only view of the selected cycle's comment, centred on the form; while the
        /// user is editing the comment it does nothing.
        /// </summary>
        private void toolStripButtonInfo_MouseHover(object sender, EventArgs e)
        {
            if (activeChart != null)
            {
                if (!isToolTipEditing)
                {
                    if (!toolTip.Visible)
                    {
                        string[] org = this.activeChart.Chart.SelectedCycle.Comment;

                        if (org != null && org.Length > 0)
                        {
                            Point p = new Point(Width / 2, Height / 2);
                            this.showGraphInformationBox(org, p, false);
                        }
                    }
                    else
                        CloseUserComment();
                }
            }
        }

        /// <summary>
        /// Hides the box when the pointer leaves the button, unless the box is being edited.
        /// </summary>
        private void toolStripButtonInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!isToolTipEditing)
                if (toolTip.Visible)
                    CloseUserComment();
        }

        /// <summary>
        /// First click, or a click while the box is read-only, opens the comment for editing. A
        /// click while editing stores the text, but only when the box records a change it can undo;
        /// that replaces the cycle's comment lines, saves the chart and refreshes the comment menu
        /// options. The box is closed either way.
        /// </summary>
        private void toolStripButtonInfo_Click(object sender, EventArgs e)
        {
            if (activeChart != null)
            {
                if (!toolTip.Visible || (this.toolTip.Visible && this.toolTip.ReadOnly))
                {
                    this.PopupUserComment(true);

                    if (toolTip.Visible)
                        toolTip.Focus();
                }
                else
                {
                    if (toolTip.CanUndo)
                    {
                        activeChart.Chart.SelectedCycle.Comment = this.toolTip.Lines;
                        activeChart.Chart.Save();

                        this.updateCommentsMenuOptions();
                    }

                    CloseUserComment();
                }
            }
        }

        private void PopupUserComment(bool canEdit)
        {
            Point p = new Point(Width / 2, Height / 2);

            string[] org = this.activeChart.Chart.SelectedCycle.Comment;

            // An empty comment is shown as a single space line so the box always has content to
            // display or edit.
            if (org == null || org.Length < 1)
            {
                org = new string[1];
                org[0] = " ";
            }

            this.showGraphInformationBox(org, p, canEdit);
        }

        private void CloseUserComment()
        {
            this.toolTip.Visible = false;
            // Focus moves back to the form and the view is redrawn where the box was.
            this.Focus();
            this.context3D.Render();
        }

        private void toolStripButtonPlayPause_Click(object sender, EventArgs e)
        {
            // Resuming only works while polling and jumps the primary chart to its live cycle;
            // pausing just recomputes the state, which turns Live into Paused.
            if (isPaused)
            {
                if (isPolling)
                {
                    this.isPaused = false;
                    charts[0].GoToLiveCycle();
                    onChartChange();
                }
            }
            else
            {
                isPaused = true;
                this.onDataModeChange();
            }
        }

        private void toolStripButtonRecording_Click(object sender, EventArgs e)
        {
            // setPolling does not refresh the toolbar, so the refresh follows here.
            setPolling(!isPolling);
            this.updateToolStripPresentation();
        }

        private void toolStripSplitButtonRecordingFile_Click(object sender, EventArgs e)
        {
            if (!this.isPolling)
            {
                String fName = openChartingFileDialog();
                if (fName != null)
                {
                    // The new file replaces the primary chart, and removing it also stops polling.
                    removePrimaryChart();
                    StripChart3DX t = this.addChart(fName, true);
                    t.OnDataModeChanged(this.presentation);

                    // Adds a recent-file menu item for this path, so the same file can be reopened
                    // from the drop-down later.
                    this.AddFileBasedMenuItem(this.toolStripSplitButtonRecordingFile.DropDownItems,
                        string.Empty,
                        fName,
                        this.toolStripSplitButtonRecordingFileMenuItem_Click,
                        t);

                    // The top panel is hidden, pending messages are processed, and the panel is
                    // shown again, so the toolbar is laid out and drawn once more.
                    toolStripContainer1.TopToolStripPanel.Hide();
                    Application.DoEvents();
                    toolStripContainer1.TopToolStripPanel.Show();
                }
            }
        }

        private void toolStripSplitButtonRecordingFileMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.isPolling)
            {
                removePrimaryChart();
                // The item's Name holds the file path that is opened.
                this.addChart(((ToolStripMenuItem)sender).Name, true);
            }
        }

        private void toolStripSplitButtonRecordingFileMenuItemClose_Click(object sender, EventArgs e)
        {
            // Stops polling and empties slot 0, then refreshes the toolbar for the missing primary
            // chart.
            removePrimaryChart();
            this.updateToolStripPresentation();
        }

        private void toolStripSplitButtonRecordingFileMenuItemSave_Click(object sender, EventArgs e)
        {
            if (this.isPrimaryChartValid)
                this.charts[0].Chart.Save();
        }

        private void toolStripMenuItemSaveRecordingFileSaveAs_Click(object sender, EventArgs e)
        {
            // Save As is refused while polling and without a primary chart; the dialog starts at
            // the recorder's current file name and may name a new file.
            if (!this.isPolling && this.isPrimaryChartValid)
            {
                SaveFileDialog dlg = Services.FileSystem.GetSaveFileDialog(Services.FileSystem.DirectoryOfType.ChartingFiles);
                dlg.FileName = this.charts[0].Chart.Recorder.FileName;
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                    if (charts[0].Chart.SaveAs(dlg.FileName))
                        this.updateToolStripPresentation();
            }
        }

        private void toolStripSplitButtonCompare_Click(object sender, EventArgs e)
        {
            String fName = this.openChartingFileDialog();
            if (fName != null)
            {
                // Comparison charts are added after the primary one; the menu item gets the "Close
                // " prefix because the file is loaded now.
                StripChart3DX t = this.addChart(fName, false);

                this.AddFileBasedMenuItem(this.toolStripSplitButtonCompareFile.DropDownItems,
                    "Close ",
                    fName,
                    this.toolStripSplitButtonCompareMenuItem_Click,
                    t);
            }
        }

        /// <summary>
        /// The "Close " prefix on the item's text marks a loaded comparison: clicking such an item
        /// removes the chart and drops the prefix, and clicking one without it loads the file again
        /// from the item's Name and keeps the new chart in Tag.
        /// </summary>
        private void toolStripSplitButtonCompareMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;

            if (mi.Text.StartsWith("Close "))
            {
                mi.Text = mi.Text.Replace("Close ", "");
                this.removeChart(getChart(mi));
            }
            else
            {
                mi.Text = "Close " + mi.Text;
                mi.Tag = this.addChart(mi.Name, false);
            }
        }

        /// <summary>
        /// Shared by both split buttons through OwnerItem; it removes file items from the first
        /// file index on, keeping any whose text starts with "Close" (loaded comparisons).
        /// </summary>
        private void toolStripMenuItemFileResetList_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            ToolStripSplitButton root = (ToolStripSplitButton)mi.OwnerItem;

            for (int i = this.GetFirstFileNameIndex(root.DropDown.Items); i < root.DropDown.Items.Count; i++)
                if (!root.DropDown.Items[i].Text.StartsWith("Close"))
                {
                    root.DropDown.Items.RemoveAt(i);
                    // Steps the index back after RemoveAt, so the item that slid into this
                    // position is checked too.
                    i--;
                }
        }

        /// <summary>
        /// Returns null while polling or when the dialog is cancelled; on OK it stores the chosen
        /// directory for the next dialog.
        /// </summary>
        private String openChartingFileDialog()
        {
            if (!this.isPolling)
            {
                OpenFileDialog dlg = Services.FileSystem.GetOpenFileDialog(Services.FileSystem.DirectoryOfType.ChartingFiles);
                // Names of files that do not exist are accepted; addChart checks existence only
                // for comparison charts.
                dlg.CheckFileExists = false;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Services.FileSystem.SetDirectory(dlg.FileName, Services.FileSystem.DirectoryOfType.ChartingFiles);
                    return dlg.FileName;
                }
            }

            return null;
        }

        /// <summary>
        /// An empty or null name returns null without touching any state. The primary chart
        /// replaces slot 0 with a fresh trace-colour sequence; a comparison chart is appended only
        /// if its file exists.
        /// </summary>
        private StripChart3DX addChart(String fileName, bool isPrimaryChart)
        {
            StripChart3DX t = null;

            if (!String.IsNullOrEmpty(fileName))
            {
                if (isPrimaryChart)
                {
                    config.ResetTraceColorIndex();
                    charts[0] = new StripChart3DX(this.context3D, new MultiChannelChartRecorder(fileName, this.DeviceApp, null, null));

                    t = charts[0];
                    t.OnDataModeChanged(this.presentation);
                }
                else
                    if (System.IO.File.Exists(fileName))
                    {
                        t = new StripChart3DX(this.context3D, new MultiChannelChartRecorder(fileName, this.DeviceApp, null, null));
                        charts.Add(t);
                    }

                // The chart is added to the 3D context before onChartChange so the render that
                // follows can draw it.
                this.context3D.AddObject(t);

                this.updateChartSelect();
                this.onChartChange();

                // Only a new primary chart resets the camera to show everything.
                if (isPrimaryChart)
                    toolStripButtonChartResetArea_Click(null, null);

                this.context3D.TriggerChartLoad();
            }

            return t;
        }

        /// <summary>
        /// Polling is stopped first because it records into the primary chart's recorder.
        /// </summary>
        private void removePrimaryChart()
        {
            this.setPolling(false);

            if (charts.Count > 0 && charts[0] != null)
                this.removeChart(charts[0]);
        }

        private void removeChart(StripChart3DX t)
        {
            if (t != null)
            {
                context3D.RemoveObject(t);
                toolStripContainer1.ContentPanel.SuspendLayout();
                toolStripContainer1.ContentPanel.Invalidate();
                toolStripContainer1.ContentPanel.ResumeLayout();

                for (int i = 0; i < charts.Count; i++)
                {
                    if (charts[i] == t)
                    {
                        // The primary slot is set to null rather than removed, so index 0 stays
                        // reserved and comparison charts never shift into it.
                        if (i != 0)
                            charts.RemoveAt(i);
                        else
                            charts[0] = null;

                        this.updateChartSelect();
                        context3D.Render();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Left empty so the base control paints nothing here; the visible surface is drawn by the
        /// 3D context.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// A refresh request becomes a render of the 3D context instead of the base invalidate and
        /// repaint.
        /// </summary>
        public override void Refresh()
        {
            this.context3D.Render();
        }

        public override void OnPrepareShow()
        {
            // The marquee shows the primary recording's file name, or is cleared when there is
            // none.
            this.SetMarqueeText(this.isPrimaryChartValid ? this.charts[0].Chart.Recorder.FileName : null);

            this.context3D.Activate();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Whenever the control becomes visible, the 3D context is activated.
            if (this.Visible)
                this.context3D.Activate();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            // Both numeric fields receive DeviceApp once content is loaded, and again on each
            // language change.
            this.toolStripNumericUpDown1.OnLanguageChange(this.DeviceApp);
            this.toolStripNumericUpDown2.OnLanguageChange(this.DeviceApp);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Every loaded chart is notified before a single render.
            for (int i = 0; i < charts.Count; i++)
                if (charts[i] != null)
                    charts[i].OnContentChanged();

            this.context3D.Render();
        }

        public override void OnLanguageChange()
        {
            this.toolStripNumericUpDown1.OnLanguageChange(this.DeviceApp);
            this.toolStripNumericUpDown2.OnLanguageChange(this.DeviceApp);

            base.OnLanguageChange();
        }

        #endregion
    }
}
