/*
 * Shows recorded analysis cycles as traces in a Direct3D chart, with tool strips for live polling,
 * file handling, archive download, comments and simulation overlays. A ChartRecorder comes from a
 * file, from a device when polling starts, or from archive chunks. loadCycle turns each cycle's
 * sample traces into Chart3DXTrace objects, linked Previous/Next within the cycle and appended to
 * traces. The nested Context draws the grid and calls back into render, which places the traces
 * according to the layout mode. updateSelectedTrace keeps selectedTraceIndex (into traces) and
 * selectedCycleIndex (into the recorder) in step and notifies both frames, the status strip and
 * the assist window. Initialize must run before use, because it sets iApp and creates context3D.
 */
namespace Mibedor.ICE.Charting {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using Microsoft.DirectX;
	using Microsoft.DirectX.Direct3D;
	using Mibedor.ICE;
	using Mibedor.ICE.Types;
	using Mibedor.ICE.Charting;
	using Mibedor.ICE.UserForms;
	using Mibedor.ICE.UserForms.Decorations;
	using Mibedor.ICE.UserForms.Properties;
	using Mibedor.ICE.Types.Classes;
	using Mibedor.ICE.Utilities;
	using Mibedor.ICE.Services;
	using Mibedor.ICE.Types.Interfaces;
	using Mibedor.ICE.UserForms.Measure;
	using Mibedor.ICE.Desktop.DeskContent;
	using Mibedor.ICE.Desktop.DXObjects;
	using Object3DXString = Mibedor.ICE.Desktop.DXObjects.Object3DXString;
	using AnalysisCycle = Mibedor.ICE.Types.ChartRecorder.AnalysisCycle;
	using RegionF = Mibedor.ICE.Desktop.View3DX.RegionF;
	using E3DXFlyIn = Mibedor.ICE.Desktop.View3DX.E3DXFlyIn;
	using LeftMouseAction = Mibedor.ICE.Desktop.View3DX.LeftMouseAction;
	using Mibedor.ICE.Desktop;
	using Mibedor.ICE.Devices.UI;
	using Mibedor.ICE.Devices.ClassE;
	using Mibedor.ICE.Devices.ClassE.Hybrid;
	using Mibedor.ICE.Devices.ClassE.UI;

	/// <summary>
	/// Class Chart3DXToolStripContainer
	/// </summary>
	internal class Chart3DXToolStripContainer : ToolStripContainer {
		/// <summary>
		/// Color colorUnSelected
		/// </summary>
		static Color colorUnSelected = Color.Orange;

		/// <summary>
		/// IDeviceApplication iApp
		/// </summary>
		IDeviceApplication iApp;

		/// <summary>
		/// IContainer components
		/// </summary>
		System.ComponentModel.IContainer components = null;
		/// <summary>
		/// ToolStrip toolStripGeneral
		/// </summary>
		ToolStrip toolStripGeneral;
		/// <summary>
		/// ToolStripSingleFrame toolStripSingleFrame
		/// </summary>
		ToolStripSingleFrame toolStripSingleFrame;
		/// <summary>
		/// ToolStripMultiFrame toolStripMultiFrame
		/// </summary>
		ToolStripMultiFrame toolStripMultiFrame;

		/// <summary>
		/// ChartRecorder recorder
		/// </summary>
		ChartRecorder recorder = null;

		/// <summary>
		/// List&lt;Chart3DXTrace&gt; traces
		/// </summary>
		List<Chart3DXTrace> traces = new List<Chart3DXTrace>();

		/// <summary>
		/// ResultTrace[] results
		/// </summary>
		ResultTrace[] results = new ResultTrace[3]; // factor, intercept, error
		/// <summary>
		/// Context3D context3D
		/// </summary>
		Context context3D;

		/// <summary>
		/// int selectedTraceIndex
		/// </summary>
		int selectedTraceIndex = -1;
		/// <summary>
		/// int selectedCycleIndex
		/// </summary>
		int selectedCycleIndex = -1;

		/// <summary>
		/// bool isPopupEnabled
		/// </summary>
		bool isPopupEnabled = false;
		/// <summary>
		/// bool isSimulation
		/// </summary>
		bool isSimulation = false;
		/// <summary>
		/// bool isPolling
		/// </summary>
		bool isPolling = false;
		/// <summary>
		/// bool isBorderMode
		/// </summary>
		bool isBorderMode = true;

		/// <summary>
		/// Point mousePoint
		/// </summary>
		Point mousePoint;
		/// <summary>
		/// int toolTipMovements
		/// </summary>
		int toolTipMovements = 0;
		/// <summary>
		/// string csrTime
		/// </summary>
		string csrTime = null;

		/// <summary>
		/// FormChartTrendAssist trendAssist
		/// </summary>
		FormChartTrendAssist trendAssist;

		/// <summary>
		/// ToolStripLabel toolStripLabelPopups
		/// </summary>
		private ToolStripLabel toolStripLabelPopups;
		/// <summary>
		/// ToolStripLabel toolStripButtonBestFit
		/// </summary>
		private ToolStripLabel toolStripButtonBestFit;
		/// <summary>
		/// ToolStripLabel toolStripButtonInfo
		/// </summary>
		private ToolStripLabel toolStripButtonInfo;
		/// <summary>
		/// ToolStripLabel toolStripButtonArchives
		/// </summary>
		private ToolStripLabel toolStripButtonArchives;
		/// <summary>
		/// ToolStripSplitButton toolStripSplitButtonRecordingFile
		/// </summary>
		private ToolStripSplitButton toolStripSplitButtonRecordingFile;
		/// <summary>
		/// ToolStripMenuItem toolStripMenuItemRecordingFileClose
		/// </summary>
		private ToolStripMenuItem toolStripMenuItemRecordingFileClose;
		/// <summary>
		/// ToolStripMenuItem toolStripMenuItemRecordingFileSave
		/// </summary>
		private ToolStripMenuItem toolStripMenuItemRecordingFileSave;
		/// <summary>
		/// ToolStripMenuItem toolStripMenuItemRecordingFileSaveAs
		/// </summary>
		private ToolStripMenuItem toolStripMenuItemRecordingFileSaveAs;
		/// <summary>
		/// ToolStripSeparator toolStripSeparatorRecordingFile1
		/// </summary>
		private ToolStripSeparator toolStripSeparatorRecordingFile1;
		/// <summary>
		/// ToolStripSeparator toolStripSeparatorRecordingFile2
		/// </summary>
		private ToolStripSeparator toolStripSeparatorRecordingFile2;
		/// <summary>
		/// ToolStripLabel toolStripButtonRecord
		/// </summary>
		private ToolStripLabel toolStripButtonRecord;
		/// <summary>
		/// ToolStripLabel toolStripButtonPlayPause
		/// </summary>
		private ToolStripLabel toolStripButtonPlayPause;
		/// <summary>
		/// ToolStripLabel toolStripButtonChartResetArea
		/// </summary>
		private ToolStripLabel toolStripButtonChartResetArea;
		/// <summary>
		/// TextBox toolTip
		/// </summary>
		private TextBox toolTip;
		/// <summary>
		/// ToolStripSeparator toolStripSeparator3
		/// </summary>
		private ToolStripSeparator toolStripSeparator3;
		/// <summary>
		/// ContextMenuStrip contextMenuStrip1
		/// </summary>
		private ContextMenuStrip contextMenuStrip1;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemSelectChartByComment
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemSelectChartByComment;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemDeleteChart
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemDeleteChart;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemShowDots
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemShowDots;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemShowReportGroup
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemShowReportGroup;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemSelectChartByNumber
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemSelectChartByNumber;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripItemDumpSamples
		/// </summary>
		private ToolStripMenuItem contextMenuStripItemDumpSamples;
		/// <summary>
		/// ToolStripMenuItem contextMenuStripMenuItemFloatCrsText
		/// </summary>
		private ToolStripMenuItem contextMenuStripMenuItemFloatCrsText;
		/// <summary>
		/// ToolStripMenuItem saveAsToolStripMenuItem
		/// </summary>
		private ToolStripMenuItem saveAsToolStripMenuItem;
		/// <summary>
		/// ToolStripMenuItem saveToolStripMenuItem
		/// </summary>
		private ToolStripMenuItem saveToolStripMenuItem;
		/// <summary>
		/// ToolStripMenuItem closeToolStripMenuItem
		/// </summary>
		private ToolStripMenuItem closeToolStripMenuItem;
		/// <summary>
		/// ToolStripSeparator toolStripSeparator6
		/// </summary>
		private ToolStripSeparator toolStripSeparator6;
		/// <summary>
		/// ToolStripSeparator toolStripSeparator7
		/// </summary>
		private ToolStripSeparator toolStripSeparator7;
		/// <summary>
		/// ToolStripSeparator toolStripSeparator4
		/// </summary>
		private ToolStripSeparator toolStripSeparator4;
		/// <summary>
		/// ToolStripMenuItem doTestToolStripMenuItem
		/// </summary>
		private ToolStripMenuItem doTestToolStripMenuItem;
		/// <summary>
		/// StatusStrip statusStripAnalysisInfo
		/// </summary>
		private StatusStrip statusStripAnalysisInfo;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelDevName
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelDevName;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelModeText
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelModeText;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelModeInfo
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelModeInfo;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelAnalysisTimeText
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelAnalysisTimeText;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelAnalysisTimeInfo
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelAnalysisTimeInfo;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelStreamText
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelStreamText;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelStreamInfo
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelStreamInfo;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelPurgeText
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelPurgeText;
		/// <summary>
		/// ToolStripStatusLabel toolStripStatusLabelPurgeInfo
		/// </summary>
		private ToolStripStatusLabel toolStripStatusLabelPurgeInfo;
		/// <summary>
		/// ToolStripProgressBar toolStripStatusProgressBarCompletion
		/// </summary>
		private ToolStripProgressBar toolStripStatusProgressBarCompletion;
		/// <summary>
		/// ToolStripMenuItem toolStripMenuItemChartToReports
		/// </summary>
		private ToolStripMenuItem toolStripMenuItemChartToReports;

		/// <summary>
		/// float minX
		/// </summary>
		private float minX {
			// An empty list yields float.MaxValue, which is larger than the float.MinValue that
			// maxX returns when empty. CameraZoomAll's minX < maxX test then fails, so the camera
			// is left alone when there is nothing to show. With any traces the x range starts at
			// 0.
			get { return traces.Count < 1 ? float.MaxValue : 0; }
		}
		/// <summary>
		/// float maxX
		/// </summary>
		private float maxX {
			// Gives the right edge of the data for CameraZoomAll. In InlineSingle only the
			// selected trace counts, and with no valid selection the result stays float.MinValue.
			// In the other layouts the trace with the largest LastSecond wins, and that trace is
			// remembered as limitTrace for the live-cycle check below.
			get {
				Chart3DXTrace limitTrace = null;
				float maxXVal = float.MinValue;
				if (traces.Count > 0) {
					if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle) {
						if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count) {
							limitTrace = traces[selectedTraceIndex];
							maxXVal = limitTrace.LastSecond;
						}
					} else {
						// The strict greater-than keeps the first trace found when several share
						// the same LastSecond.
						for (int i = 0; i < traces.Count; i++) {
							if (traces[i].LastSecond > maxXVal) {
								limitTrace = traces[i];
								maxXVal = limitTrace.LastSecond;
							}
						}
					}
				}
				// While the winning trace's cycle is still live and its device report is
				// initialised, the edge becomes the full cycle length. For example, CycleTicks
				// 1800 times 1/15 gives 120, so the grid spans the whole cycle before its samples
				// arrive. The 1/15 factor is the inverse of the fXt * 15 mapping used in
				// viewMouseMove.
				if (limitTrace != null && recorder.IsLiveCycle(limitTrace.Trace.Cycle)) {
					if (limitTrace.Trace.Cycle.FlagInitialized)
						maxXVal = limitTrace.Trace.Cycle.DeviceReport.Results.CycleTicks.Value * (1 / 15.0f);
				}
				return maxXVal;
			}
		}

		/// <summary>
		/// float minY
		/// </summary>
		private float minY {
			// Mirrors maxX but tracks the lowest Minimum. In InlineSingle only the selected trace
			// is used, and the result stays float.MaxValue when nothing is selected.
			get {
				Chart3DXTrace limitTrace = null;
				float minYVal = float.MaxValue;
				if (traces.Count > 0) {
					if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle) {
						if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count) {
							limitTrace = traces[selectedTraceIndex];
							minYVal = limitTrace.Minimum;
						}
					} else {
						for (int i = 0; i < traces.Count; i++) {
							if (traces[i].Minimum < minYVal) {
								limitTrace = traces[i];
								minYVal = limitTrace.Minimum;
							}
						}
					}
				}
				if (limitTrace != null && recorder.IsLiveCycle(limitTrace.Trace.Cycle)) { // when in progress, start with span of -ve-feed so that grid looks familiar
					// The replacement lasts only while the live trace's LastSecond is below 50.
					// After that the trace's own Minimum is used again, so the view can tighten
					// onto the real data.
					if (limitTrace.LastSecond < 50) minYVal = limitTrace.Trace.EUZero;
				}
				return minYVal;
			}
		}
		/// <summary>
		/// float maxY
		/// </summary>
		private float maxY {
			// Mirrors minY for the top edge, taking the highest Maximum. While a live trace is
			// still under 50 on LastSecond, EUSpan is used instead, as the pair to EUZero in minY.
			get {
				Chart3DXTrace limitTrace = null;
				float maxYVal = float.MinValue;
				if (traces.Count > 0) {
					if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle) {
						if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count) {
							limitTrace = traces[selectedTraceIndex];
							maxYVal = limitTrace.Maximum;
						}
					} else {
						for (int i = 0; i < traces.Count; i++) {
							if (traces[i].Maximum > maxYVal) {
								limitTrace = traces[i];
								maxYVal = limitTrace.Maximum;
							}
						}
					}
				}
				if (limitTrace != null && recorder.IsLiveCycle(limitTrace.Trace.Cycle)) { // when in progress, start with span of -ve-feed so that grid looks familiar
					if (limitTrace.LastSecond < 50) maxYVal = limitTrace.Trace.EUSpan;
				}
				return maxYVal;
			}
		}
		/// <summary>
		/// float getMinimumY
		/// </summary>
		/// <param name="t1">float t1</param>
		/// <param name="t2">float t2</param>
		/// <returns>float</returns>
		private float getMinimumY(float t1, float t2) {
			// Lowest y of the traces within the x window t1..t2; CameraZoomBestFit passes the
			// visible region's left and right edges. Unlike minY, the choice follows the
			// multi-frame DisplayAll toggle rather than the layout mode. With DisplayAll off only
			// the selected trace counts. An empty list or an invalid selection returns
			// float.MaxValue, which the caller treats as "no data".
			float yMin = float.MaxValue;
			if (traces.Count > 0) {
				if (!toolStripMultiFrame.DisplayAll) {
					if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count) {
						return traces[selectedTraceIndex].GetMinimumY(t1, t2);
					}
				} else {
					for (int i = 0; i < traces.Count; i++)
						yMin = Math.Min(yMin, traces[i].GetMinimumY(t1, t2));
				}
			}
			return yMin;
		}

		/// <summary>
		/// float getMaximumY
		/// </summary>
		/// <param name="t1">float t1</param>
		/// <param name="t2">float t2</param>
		/// <returns>float</returns>
		private float getMaximumY(float t1, float t2) {
			// Highest y within t1..t2, chosen the same way as getMinimumY. float.MinValue signals
			// that no trace contributed, and CameraZoomBestFit then leaves the view unchanged.
			float yMax = float.MinValue;
			if (traces.Count > 0) {
				if (!toolStripMultiFrame.DisplayAll) {
					if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count) {
						return traces[selectedTraceIndex].GetMaximumY(t1, t2);
					}
				} else {
					for (int i = 0; i < traces.Count; i++)
						yMax = Math.Max(yMax, traces[i].GetMaximumY(t1, t2));
				}
			}
			return yMax;
		}

		/// <summary>
		/// The four static colour handlers are shared by every label on the general strip and both
		/// frames. Items are orange at rest, cyan on hover or release, and yellow while pressed.
		/// Being static lets the nested frame classes subscribe them without an owner reference.
		/// </summary>
		private static void toolStripItem_MouseLeave(object sender, EventArgs e) {
			ToolStripItem b = sender as ToolStripItem;
			b.ForeColor = colorUnSelected;
		}

		private static void toolStripItem_MouseEnter(object sender, EventArgs e) {
			ToolStripItem b = sender as ToolStripItem;
			b.ForeColor = Color.Cyan;
		}

		private static void toolStripItem_MouseUp(object sender, MouseEventArgs e) {
			ToolStripItem b = sender as ToolStripItem;
			b.ForeColor = Color.Cyan;
		}
		private static void toolStripItem_MouseDown(object sender, MouseEventArgs e) {
			ToolStripItem b = sender as ToolStripItem;
			b.ForeColor = Color.Yellow;
		}

		/// <summary>
		/// One TextBox acts both as a read-only popup and as the comment editor, and ReadOnly tells
		/// them apart. The mouse handlers check this so they do not hide the box while the user is
		/// typing in it.
		/// </summary>
		private Boolean isToolTipEditing {
			get { return toolTip.Visible && !toolTip.ReadOnly; }
		}

		/// <summary>
		/// constructor Chart3DXToolStripContainer
		/// </summary>
		public Chart3DXToolStripContainer() {
			// Only builds the controls. iApp and context3D stay null until Initialize, which is
			// why OnCreateControl checks iApp first.
			InitializeComponent();
			// The test item is hidden here, and the shown code never adds it to any menu or strip.
			doTestToolStripMenuItem.Visible = false;
		}

		/// <summary>
		/// void Initialize
		/// </summary>
		/// <param name="pIApp">IDeviceApplication pIApp</param>
		public void Initialize(IDeviceApplication pIApp) {
			// Initialize must come before any call that touches context3D or iApp; almost every
			// handler below dereferences one of them.
			iApp = pIApp;

			// The context menu is built before the viewer exists; its Opening handler reads texts
			// from ctxItems and the recorder each time it opens.
			InitializeContextMenu();
			// Context creates its own View3DX viewer and keeps this container as owner, so every
			// frame it renders can call back into render.
			context3D = new Context("Charting Context", this);
			context3D.Viewer.BackColor = UserPreferences.ChartBackGroundColor;
			context3D.Viewer.Visible = true;

			ContentPanel.SuspendLayout();
			ContentPanel.Controls.Add(context3D.Viewer);
			// Index 0 in the ContentPanel stays with the toolTip TextBox added in
			// InitializeComponent. Putting the viewer at index 1 keeps the comment box drawn in
			// front of the 3D view.
			ContentPanel.Controls.SetChildIndex(context3D.Viewer, 1);
			ContentPanel.ResumeLayout();

			// With no recorder yet, this disables every button that needs one, such as Best Fit,
			// Pop-ups, Comment and Reset.
			updateToolStripPresentation();

			LeftToolStripPanelVisible = false;
			// Hides the left panel and then builds the bottom panel for the current layout
			// preference.
			setVisualControls();

			if (pIApp.Context == DeviceContext.GasChromatograph) toolStripButtonPlayPause.Text = "Live CGM";
		}

		/// <summary>
		/// bool BorderMode
		/// </summary>
		public bool BorderMode {
			// Turning borders off hides the bottom panel and the top panel. Turning them back on
			// restores only the bottom panel. Setting the current value again does nothing.
			get { return isBorderMode; }
			set {
				if (isBorderMode != value) {
					isBorderMode = value;
					BottomToolStripPanelVisible = value;
					if (!value) TopToolStripPanelVisible = value;
				}
			}
		}

		/// <summary>
		/// string configFileName
		/// </summary>
		private static string configFileName {
			// The path is built from the executable's directory, so it follows wherever the
			// application runs from.
			get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Chart.ini"); }
		}

		/// <summary>
		/// void SetAssistent
		/// </summary>
		/// <param name="pAssistent">FormChartTrendAssist pAssistent</param>
		public void SetAssistent(FormChartTrendAssist pAssistent) {
			// A null assistant is allowed; updateAssistWindow and onReceiveCoreDataUpdate check
			// for null before using trendAssist.
			trendAssist = pAssistent;
			if (trendAssist != null) trendAssist.SetVisualizer(iApp, this);
		}

		/// <summary>
		/// void ForcedCal
		/// </summary>
		public void ForcedCal() {
			// Only the lower bound of the selection is checked here. The calibration table is
			// updated only when the selected trace has a simulator and a report exists for the
			// current simulation mode.
			if (selectedTraceIndex >= 0) {
				Chart3DXTrace t = traces[selectedTraceIndex];
				ATraceSimulator sim = t.Trace.GetSimulator();
				if (sim != null) {
					AnalysisReportGroup report = t.GetReport(isSimulation);
					if (report != null) sim.UpdateCalibrationTable(report, iApp);
				}
			}
		}

		/// <summary>
		/// void OnChartingChanged
		/// </summary>
		/// <param name="cType">ChartChangeType cType</param>
		public void OnChartingChanged(ChartChangeType cType) {
			// Grid colour and tick count changes need context3D.Reset, because the grid line and
			// marks are built once from preferences and rebuilt only after Reset. A background
			// change only recolours the viewer. Y scaling reruns CameraZoomAll. Every case ends
			// with a render.
			switch (cType) {
				case ChartChangeType.GridColor:
				case ChartChangeType.AxisTicks:
					context3D.Reset();
					break;
				case ChartChangeType.BkColor:
					context3D.Viewer.BackColor = UserPreferences.ChartBackGroundColor;
					break;
				case ChartChangeType.YScaling:
					context3D.CameraZoomAll();
					break;
				case ChartChangeType.Layout:
					// A layout change rebuilds the bottom panel and then recolours the traces. In
					// InlineSingle every trace gets colour 0; in the other layouts each trace
					// takes the next colour after a reset. updateSelectedTrace is called directly
					// with the same index, because setSelectedTrace would skip an unchanged index.
					setVisualControls();
					if (recorder != null) {
						ColorManager.ResetColorIndex();
						bool multiColor = UserPreferences.ChartLayoutMode != UserPreferences.AnalysisLayoutMode.InlineSingle;
						for (int i = 0; i < traces.Count; i++)
							traces[i].AssignedColor = multiColor ? ColorManager.GetNextColor() : ColorManager.GetColor(0);
						updateSelectedTrace(selectedTraceIndex);
						context3D.Reset();
					}
					break;
				case ChartChangeType.TraceSpacing:
					break;
			}
			context3D.Render();
		}

		/// <summary>
		/// void setVisualControls
		/// </summary>
		private void setVisualControls() {
			// The bottom panel is emptied and refilled in this order: status strip, then the frame
			// for the layout, then the general strip. bottomToolStripPanel_SizeChanged relies on
			// the frame being Controls[1]. A layout value not listed in the switch leaves out the
			// frame.
			statusStripAnalysisInfo.TabIndex = 0;
			toolStripGeneral.TabIndex = 1;
			BottomToolStripPanel.SuspendLayout();
			BottomToolStripPanel.Controls.Clear();
			BottomToolStripPanel.Controls.Add(statusStripAnalysisInfo);
			switch (UserPreferences.ChartLayoutMode) {
				case UserPreferences.AnalysisLayoutMode.InlineSingle:
					toolStripSingleFrame.TabIndex = 2;
					BottomToolStripPanel.Controls.Add(toolStripSingleFrame);
					break;
				case UserPreferences.AnalysisLayoutMode.InlineMulti:
				case UserPreferences.AnalysisLayoutMode.InlineStacked:
				case UserPreferences.AnalysisLayoutMode._3DSpace:
					toolStripMultiFrame.TabIndex = 2;
					BottomToolStripPanel.Controls.Add(toolStripMultiFrame);
					break;
			}
			BottomToolStripPanel.Controls.Add(toolStripGeneral);
			BottomToolStripPanel.ResumeLayout();
			BottomToolStripPanel.PerformLayout();
		}

		/// <summary>
		/// void setSelectedTrace
		/// </summary>
		/// <param name="cycle">AnalysisCycle cycle</param>
		private void setSelectedTrace(AnalysisCycle cycle) {
			// Selects the first trace whose cycle is the given one. If loadCycle filtered out
			// every trace of that cycle, nothing matches and the selection does not change.
			for (int i = 0; i < traces.Count; i++)
				if (traces[i].Trace.Cycle == cycle) {
					setSelectedTrace(i);
					return;
				}
		}

		/// <summary>
		/// void setSelectedTrace
		/// </summary>
		/// <param name="t">Chart3DXTrace t</param>
		private void setSelectedTrace(Chart3DXTrace t) {
			// Selects by reference. A trace that is no longer in the list leaves the selection as
			// it is.
			for (int i = 0; i < traces.Count; i++)
				if (traces[i] == t) {
					setSelectedTrace(i);
					return;
				}
		}
		/// <summary>
		/// void setSelectedTrace
		/// </summary>
		/// <param name="traceIndex">int traceIndex</param>
		private void setSelectedTrace(int traceIndex) {
			// Clamps the request before applying it. With no recorder or no cycles the result is
			// -1. A negative index becomes -1. An index past the end becomes the last trace; for
			// example, 7 with 5 traces becomes 4. Re-selecting the current index is a no-op.
			if (recorder == null || recorder.CycleCount == 0) traceIndex = -1;
			else if (traceIndex < 0) traceIndex = -1;
			else if (traceIndex > traces.Count - 1) traceIndex = traces.Count - 1;
			if (traceIndex != selectedTraceIndex) updateSelectedTrace(traceIndex);
		}

		/// <summary>
		/// void updateSelectedTrace
		/// </summary>
		/// <param name="traceIndex">int traceIndex</param>
		private void updateSelectedTrace(int traceIndex) {
			// Callers pass -1 or a valid index into traces, because nothing is bounds-checked
			// here. The matching cycle is found by reference in the recorder, and
			// selectedCycleIndex stays -1 if the cycle is not there.
			selectedTraceIndex = traceIndex;
			selectedCycleIndex = -1;

			if (traceIndex >= 0) {
				AnalysisCycle c = traces[traceIndex].Trace.Cycle;
				for (int i = 0; i < recorder.CycleCount; i++) {
					if (c == recorder[i]) {
						selectedCycleIndex = i;
						break;
					}
				}
			}

			Chart3DXTrace t = selectedTraceIndex >= 0 ? traces[selectedTraceIndex] : null;
			AnalysisCycle ac = selectedCycleIndex >= 0 ? recorder[selectedCycleIndex] : null;
			// Both frames are told even though only one is on the bottom panel, so the hidden one
			// is already correct after a layout switch.
			toolStripSingleFrame.OnSelectedTraceChanged(t);
			toolStripMultiFrame.OnSelectedTraceChanged(t);
			// Any open comment box belonged to the previous selection, so it is closed first.
			if (toolTip.Visible) closeUserComment();
			if (t != null) {
				// Simulation results are per trace, so they are recomputed for the new selection.
				if (isSimulation) simDoExecute();
				// In InlineSingle a non-empty comment pops up read-only as soon as its trace is
				// selected.
				if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle) {
					if (t.Comment != null && t.Comment.Length > 0)
						popupUserComment(false);
				}
			}
			// Buttons, the view, the status strip and the assist window are refreshed after both
			// indexes have been set, because each of them reads those indexes.
			updateToolStripPresentation();
			context3D.Render();

			updateChartStatusStrip(null);
			updateAssistWindow();
		}

		/// <summary>
		/// bool isSelectedTraceLive
		/// </summary>
		/// <returns>bool</returns>
		private Boolean isSelectedTraceLive {
			// Returns false when nothing is selected or the index is stale, so callers may index
			// traces only after this returns true.
			get {
				if (selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count)
					return recorder.IsLiveCycle(traces[selectedTraceIndex].Trace.Cycle);
				return false;
			}
		}

		/// <summary>
		/// Chart3DXTrace delTrace
		/// </summary>
		/// <param name="cycle">AnalysisCycle cycle</param>
		/// <returns>Chart3DXTrace</returns>
		private Chart3DXTrace delTrace(AnalysisCycle cycle) {
			// Removes every trace of the cycle. Each removal shifts the list, so the scan starts
			// again from index 0 after every hit and stops when a full pass finds none. The last
			// removed trace is returned, or null if none matched. The last removal also makes
			// delTrace(int) delete the cycle from the recorder.
			Chart3DXTrace deleted = null;
			if (cycle != null) {
				bool found;
				do {
					found = false;
					for (int i = 0; i < traces.Count; i++)
						if (cycle == traces[i].Trace.Cycle) {
							found = true;
							deleted = delTrace(i);
							break;
						}
				} while (found);
			}
			return deleted;
		}

		/// <summary>
		/// Chart3DXTrace delTrace
		/// </summary>
		/// <param name="trace">Chart3DXTrace trace</param>
		/// <returns>Chart3DXTrace</returns>
		private Chart3DXTrace delTrace(Chart3DXTrace trace) {
			// Removes only the first matching entry. The argument is returned whether or not it
			// was found, so a non-null result does not prove a removal.
			if (trace != null) {
				for (int i = 0; i < traces.Count; i++) {
					if (trace == traces[i]) {
						delTrace(i);
						break;
					}
				}
			}
			return trace;
		}

		/// <summary>
		/// Chart3DXTrace delTrace
		/// </summary>
		/// <param name="index">int index</param>
		/// <returns>Chart3DXTrace</returns>
		private Chart3DXTrace delTrace(int index) {
			// An out-of-range index removes nothing and returns null.
			Chart3DXTrace trace = null;
			if (index >= 0 && index < traces.Count) {
				trace = traces[index];
				traces.RemoveAt(index);
				AnalysisCycle cycle = trace.AnalysisCycle;
				int remaining = 0;
				for (int i = 0; i < traces.Count; i++)
					if (traces[i].AnalysisCycle == cycle) remaining++;
				// The recorder keeps a cycle while any of its traces remain. For a cycle shown as
				// three traces, the cycle is deleted only when the third is removed.
				if (remaining == 0) recorder.DeleteCycle(cycle);
				toolStripSingleFrame.OnTraceRemoved(trace);
				toolStripMultiFrame.OnTraceRemoved(trace);
				// When a trace at or before the selection is removed, the selection steps back one.
				// This keeps the index inside the shorter list.
				if (selectedTraceIndex >= 0 && index <= selectedTraceIndex) {
					// For example, with trace 3 selected, removing index 1 leaves 2, which is
					// still the same trace, and removing index 3 selects the previous one.
					// Removing index 0 while it is selected leaves -1, which clears the selection
					// even when traces remain.
					if (traces.Count < 1) updateSelectedTrace(-1);
					else updateSelectedTrace(selectedTraceIndex - 1);
				}
				// The comments submenu lists traces, so it is rebuilt to drop the removed one.
				refreshCommentsSelectList();
			}
			return trace;
		}

		/// <summary>
		/// void AnalysisSelectedForDownload
		/// </summary>
		/// <param name="hdr">ArchivedChartInformation hdr</param>
		public void AnalysisSelectedForDownload(ArchivedChartInformation hdr) {
			// The progress bar gets TotalChunks + 1 steps. The first analysis chunk is requested
			// asynchronously, and hdr travels as the async object so that every reply continues
			// from the same download state.
			loadProgressInitialize(hdr.TotalChunks + 1);
			uint address;
			ushort count;
			address = hdr.NextAnalyisChunk(out count);
			CommAPI.Read(iApp.Link, null, address, count, new CommAPI.OnReceiveData(onRxArchiveData), hdr);
		}

		/// <summary>
		/// void onRxArchiveData
		/// </summary>
		/// <param name="code">ResponseCode  code</param>
		/// <param name="stream">Stream  stream</param>
		/// <param name="asyncObj">Object  asyncObj</param>
		private void onRxArchiveData(CommAPI.ResponseCode code, System.IO.MemoryStream stream, object asyncObj) {
			// Each successful reply requests the next chunk. All analysis chunks come first, then
			// the sample chunks, and when both are done the package is built. Any failed reply
			// closes the progress bar and ends the download with nothing added to the chart.
			if (code == CommAPI.ResponseCode.Success) {
				UInt32 address;
				UInt16 count;
				ArchivedChartInformation hdr = asyncObj as ArchivedChartInformation;
				// Progress follows hdr.CurrentChunk rather than counting replies.
				loadProgressUpdate(string.Empty, hdr.CurrentChunk);
				if (!hdr.IsAnalysisJobDone) {
					hdr.UpdateAnlaysisData(stream);
					address = hdr.NextAnalyisChunk(out count);
					// A zero count ends the analysis part. The first sample chunk is requested
					// here, and its reply is handled by the sample branch below.
					if (count > 0) {
						CommAPI.Read(iApp.Link, null, address, count, new CommAPI.OnReceiveData(onRxArchiveData), hdr);
					} else {
						address = hdr.NextSampleChunk(out count);
						CommAPI.Read(iApp.Link, null, address, count, new CommAPI.OnReceiveData(onRxArchiveData), hdr);
					}
				} else {
					// Sample replies keep requesting until the count is zero. The early return
					// prevents the completion block from running while reads are still pending.
					if (!hdr.IsSampleJobDone) {
						hdr.UpdateSampleData(stream);
						address = hdr.NextSampleChunk(out count);
						if (count > 0) {
							CommAPI.Read(iApp.Link, null, address, count, new CommAPI.OnReceiveData(onRxArchiveData), hdr);
							return;
						}
					}
					// Completion builds the package and refreshes its event list. A recorder is
					// created first if no chart is open. The new cycle then goes through
					// addNewCycle, as a live cycle would, so the selection and zoom rules apply.
					if (hdr.IsAnalysisJobDone && hdr.IsSampleJobDone) {
						loadProgressFinalize();
						hdr.CreatePackage();
						Hybrid.ArchivedAnalysisData package = hdr.Package;
						package.Report.RefreshEventList();
						if (recorder == null) loadChart(new ChartRecorder(iApp));
						AnalysisCycle c = recorder.AddCycle(0, package.Report, package.Data);
						addNewCycle(c);
					}
				}
			} else {
				loadProgressFinalize();
			}
		}


		/// <summary>
		/// void loadProgressInitialize
		/// </summary>
		/// <param name="cycleCount">int cycleCount</param>
		private void loadProgressInitialize(int cycleCount) {
			// Maximum is one below the count, so the last zero-based step fills the bar; for
			// example, 10 steps give a range of 0..9. DoEvents lets the bar paint while the work
			// stays on the UI thread.
			toolStripStatusProgressBarCompletion.Minimum = 0;
			toolStripStatusProgressBarCompletion.Maximum = cycleCount > 0 ? cycleCount - 1 : 0;
			toolStripStatusProgressBarCompletion.Value = 0;
			toolStripStatusProgressBarCompletion.Visible = true;
			Application.DoEvents();
		}

		/// <summary>
		/// void loadProgressUpdate
		/// </summary>
		/// <param name="updateText">string updateText</param>
		/// <param name="cycleIndex">int cycleIndex</param>
		private void loadProgressUpdate(string updateText, int cycleIndex) {
			// A cycleIndex of -1 repaints without moving the bar. updateText is not displayed.
			if (cycleIndex != -1) toolStripStatusProgressBarCompletion.Value = cycleIndex;
			Application.DoEvents();
		}

		/// <summary>
		/// void loadProgressFinalize
		/// </summary>
		private void loadProgressFinalize() {
			// Holds the bar full for five pumps of about 10 ms each, so the finish is visible,
			// then resets it to 0 and hides it.
			for (int i = 0; i < 5; i++) {
				toolStripStatusProgressBarCompletion.Value = toolStripStatusProgressBarCompletion.Maximum;
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			loadProgressUpdate(string.Empty, 0);
			toolStripStatusProgressBarCompletion.Visible = false;
		}

		/// <summary>
		/// void popupUserComment
		/// </summary>
		private void popupUserComment(bool canEdit) {
			// Anchors the box at the container's centre. An empty comment is replaced with a
			// single space, because showGraphInformationBox ignores null or empty arrays and the
			// editor would otherwise never open.
			if (recorder == null) return;
			if (selectedTraceIndex < 0) return;
			Point loc = new Point(Width / 2, Height / 2);
			String[] text = traces[selectedTraceIndex].Comment;
			if (text == null || text.Length == 0) {
				text = new string[1];
				text[0] = " "; // special case: line = null
			}
			showGraphInformationBox(text, loc, canEdit);
		}

		/// <summary>
		/// void closeUserComment
		/// </summary>
		private void closeUserComment() {
			// Focus returns to the container, and the render repaints the area the box covered.
			toolTip.Visible = false;
			Focus();
			context3D.Render();

		}

		/// <summary>
		/// void showGraphInformationBox
		/// </summary>
		/// <param name="lines">string[] lines</param>
		/// <param name="location">Point location</param>
		/// <param name="canEdit">bool canEdit</param>
		private void showGraphInformationBox(string[] lines, Point location, bool canEdit) {
			// In edit mode the box has a fixed size of 50 widths and 8 heights of "0". Read-only
			// mode uses the widest line, the tallest line times the line count, and 4 px of
			// padding. For example, 3 lines at most 120 wide and 15 high give width 124 and height
			// 49, and the final box is 128 by 49.
			if (lines != null && lines.Length > 0) {
				toolTip.Lines = lines;
				Graphics g = ContentPanel.CreateGraphics();
				float width = 0;
				float height = 0;
				SizeF sz;
				if (canEdit) {
					sz = g.MeasureString("0", toolTip.Font);
					height = sz.Height * 8;
					width = sz.Width * 50;
				} else {
					for (int i = 0; i < lines.Length; i++) {
						sz = g.MeasureString(lines[i], toolTip.Font);
						if (sz.Width > width) width = sz.Width;
						if (sz.Height > height) height = sz.Height;
					}
					height *= lines.Length;
					height += 4;
					width += 4;
				}
				// The box sits 2 px above the anchor and is centred on it horizontally.
				location.Y -= (int)height + 2;
				location.X -= (int)(width / 2);
				toolTip.Size = new System.Drawing.Size((int)(width + 4), (int)height);
				// The box is then clamped into the content panel. Right and bottom are tested
				// after left and top, so a box larger than the panel is aligned to the right and
				// bottom edges.
				Rectangle bounds = ContentPanel.ClientRectangle;
				if (location.X < bounds.Left) location.X = bounds.Left;
				if (location.X + toolTip.Size.Width > bounds.Right) location.X = bounds.Right - toolTip.Size.Width;
				if (location.Y < bounds.Top) location.Y = bounds.Top;
				if (location.Y + toolTip.Size.Height > bounds.Bottom) location.Y = bounds.Bottom - toolTip.Size.Height;
				toolTip.Location = location;
				toolTip.Visible = true;
				// ReadOnly is what isToolTipEditing checks. The move counter restarts, so
				// viewMouseMove hides a read-only box after three moves counted from now.
				toolTip.ReadOnly = !canEdit;
				toolTipMovements = 0;
			}
		}


		/// <summary>
		/// string openChartingFileDialog
		/// </summary>
		/// <param name="checkExists">bool checkExists</param>
		/// <returns>string</returns>
		private String openChartingFileDialog(bool checkExists) {
			// Returns null when cancelled. On OK the chosen directory is stored so the next dialog
			// opens there.
			OpenFileDialog dialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
			dialog.CheckFileExists = checkExists;
			if (dialog.ShowDialog() == DialogResult.OK) {
				FileSystem.SetDirectory(dialog.FileName, FileSystem.DirectoryOfType.ChartingFiles);
				return dialog.FileName;
			}
			return null;
		}
		/// <summary>
		/// void openChart
		/// </summary>
		/// <param name="fileName">string fileName</param>
		private ChartRecorder openChart(string fileName) {
			// A null or empty name returns null and leaves the current chart untouched. The loader
			// labels show progress while the recorder loads, and loadChart then replaces the open
			// chart.
			ChartRecorder t = null;
			if (!string.IsNullOrEmpty(fileName)) {
				initLoaderCallback();
				t = new ChartRecorder(iApp, fileName, null, new ChartRecorder.OnLoaderUpdate(onLoaderCallback));
				loadChart(t);
				terminateLoaderCallback();
			}
			return t;
		}

		/// <summary>
		/// void loadChart
		/// </summary>
		/// <param name="value">ChartRecorder value</param>
		private void loadChart(ChartRecorder value) {
			// closeChart runs first, so polling stops and the old traces are disposed before the
			// new recorder is wired to onChartUpdate.
			closeChart();
			recorder = value;
			if (recorder != null) {
				recorder.SetCallback(new ChartRecorder.OnChartUpdate(onChartUpdate));
				ColorManager.ResetColorIndex();
				for (int i = 0; i < recorder.CycleCount; i++) {
					AnalysisCycle c = recorder[i];
					if (c.FlagCompleted)
						loadCycle(c);
					else { // clean up incomplete cycles as they will NOT be part of polling sequence
						recorder.DeleteCycle(c);
						i--;
					}
				}
				// The first remaining cycle is selected. Reset then zooms to all data, so the
				// camera fits the new chart.
				if (recorder.CycleCount > 0) setSelectedTrace(recorder[0]);
				context3D.HideFlyIns();
				context3D.TriggerChartLoad();
				toolStripButtonChartResetArea_Click(null, null);
				context3D.Render();
			}
		}

		/// <summary>
		/// void closeChart
		/// </summary>
		private void closeChart() {
			// Polling stops first so no recorder callback arrives while the list is being cleared.
			// The traces are disposed before the list is emptied. recorder is nulled before
			// setSelectedTrace(-1), and the frames are told after the list is empty, so the combo
			// box clears too.
			if (isPolling) setPolling(false);
			for (int i = 0; i < traces.Count; i++) traces[i].Dispose();
			traces.Clear();
			recorder = null;
			TopToolStripPanel.Controls.Clear();
			toolStripSingleFrame.OnChartClosed();
			toolStripMultiFrame.OnChartClosed();
			setSelectedTrace(-1);
			if (trendAssist != null) trendAssist.SetContent(0, false);
			context3D.Render();
		}

		/// <summary>
		/// void addNewCycle
		/// </summary>
		/// <param name="cycle">AnalysisCycle cycle</param>
		private void addNewCycle(AnalysisCycle cycle) {
			// useFirstCycle is captured before loadCycle grows the list. The first trace of an
			// empty chart is selected and the camera zooms to fit.
			bool useFirstCycle = (traces.Count == 0);
			loadCycle(cycle);
			if (traces.Count > 0) {
				if (useFirstCycle) {
					updateSelectedTrace(0);
					context3D.CameraZoomAll();
				} else {
					if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle) {
						// Follows the newest cycle only if the user was on the latest trace. For
						// example, 4 traces with index 3 selected, plus one new trace, gives 5
						// traces, and 3 == 5 - 2 moves the selection to 4.
						if (selectedTraceIndex == traces.Count - 2) // if latest is selected, then move selection to new cycle
							updateSelectedTrace(traces.Count - 1);
					}
				}
			}
		}

		/// <summary>
		/// void loadCycle
		/// </summary>
		/// <param name="cycle">AnalysisCycle cycle</param>
		private void loadCycle(AnalysisCycle cycle) {
			// Gas chromatograph contexts keep only TCD traces and H2S contexts only H2S traces;
			// every other context keeps all traces. In InlineSingle and InlineMulti the colour
			// sequence restarts for each cycle, so matching sensors share a colour across cycles.
			// In the other layouts colours keep advancing.
			DeviceContext context = iApp.Context;
			if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle || UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineMulti)
				ColorManager.ResetColorIndex();
			List<Chart3DXTrace> plus = new List<Chart3DXTrace>();
			for (int i = 0; i < cycle.TraceCount; i++) {
				AnalysisCycle.SampleTrace strace = cycle[i];
				bool include = false;
				if (context == DeviceContext.GasChromatograph)
					include = strace.SensorClass == edbSensorClass.TCD; // for GC, only accept TCD
				else if (context == DeviceContext.H2S)
					include = strace.SensorClass == edbSensorClass.H2S;
				else
					include = true; // for all others, arbitrarily accept all
				if (include) {
					// The index passed is the list length before this cycle's traces are appended.
					Chart3DXTrace trace = new Chart3DXTrace(context3D, traces.Count, strace, ColorManager.GetNextColor().ToArgb());
					// Traces of one cycle are linked in sensor order. render walks these
					// Previous/Next links to draw a cycle as a group.
					if (plus.Count > 0) {
						trace.Previous = plus[plus.Count - 1];
						plus[plus.Count - 1].Next = trace;
					}
					plus.Add(trace);
					toolStripSingleFrame.OnTraceAdded(trace);
					toolStripMultiFrame.OnTraceAdded(trace);
				}
			}
			// The traces of a cycle are appended together after linking, so each cycle is a
			// contiguous run in traces. InlineMulti and _3DSpace rendering depend on that.
			if (plus.Count > 0) traces.AddRange(plus);
		}

		/// <summary>
		/// void initLoaderCallback
		/// </summary>
		private void initLoaderCallback() {
			// The purge labels are borrowed to show loading progress. terminateLoaderCallback
			// restores their purge captions.
			toolStripStatusLabelPurgeText.ForeColor = Color.LawnGreen;
			toolStripStatusLabelPurgeText.Text = "Loading";
			toolStripStatusLabelPurgeInfo.ForeColor = Color.LawnGreen;
			toolStripStatusLabelPurgeInfo.Text = "0 of 0";
			Application.DoEvents();
		}

		/// <summary>
		/// void terminateLoaderCallback
		/// </summary>
		private void terminateLoaderCallback() {
			toolStripStatusLabelPurgeText.ForeColor = Color.Yellow;
			toolStripStatusLabelPurgeText.Text = "Purging";
			toolStripStatusLabelPurgeInfo.ForeColor = Color.Cyan;
			toolStripStatusLabelPurgeInfo.Text = null;
			Application.DoEvents();
		}

		/// <summary>
		/// void onLoaderCallback
		/// </summary>
		/// <param name="updateText">string updateText</param>
		/// <param name="cycleIndex">int cycleIndex</param>
		private void onLoaderCallback(string updateText, int cycleIndex) {
			// Only the text is shown; cycleIndex is not used here.
			toolStripStatusLabelPurgeInfo.Text = updateText;
			Application.DoEvents();
		}


		/// <summary>
		/// void OnCreateControl
		/// </summary>
		protected override void OnCreateControl() {
			// Handle creation can happen before Initialize. The iApp check skips activation until
			// context3D exists.
			base.OnCreateControl();
			if (iApp != null) {
				updateToolStripPresentation();
				context3D.Activate();
			}
		}

		/// <summary>
		/// void OnPaint
		/// </summary>
		/// <param name="e">PaintEventArgs  e</param>
		protected override void OnPaint(PaintEventArgs e) {
			// do nothing
		}

		/// <summary>
		/// void OnPaintBackground
		/// </summary>
		/// <param name="e">PaintEventArgs  e</param>
		protected override void OnPaintBackground(PaintEventArgs e) {
			// do nothing
		}

		/// <summary>
		/// void Refresh
		/// </summary>
		public override void Refresh() {
			// Refresh goes straight to a Direct3D render instead of the base invalidation, because
			// OnPaint and OnPaintBackground are overridden to draw nothing.
			context3D.Render();
		}

		/// <summary>
		/// void OnContentLoad
		/// </summary>
		public void OnContentLoad() {
		}

		/// <summary>
		/// void OnContentChanged
		/// </summary>
		/// <param name="pIObj">IDeviceObject pIObj</param>
		public void OnContentChanged(IDeviceObject pIObj) {
			// Every trace re-reads its content. The assist window is refreshed when no object is
			// given or when calibration tables changed. The context3D check allows this call
			// before Initialize.
			for (int i = 0; i < traces.Count; i++) traces[i].OnContentChanged();
			if (pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables) updateAssistWindow();
			if (context3D != null) context3D.Render();
		}

		/// <summary>
		/// void OnLanguageChange
		/// </summary>
		public void OnLanguageChange() {
		}

		/// <summary>
		/// void OnCommLinkStatusChanged
		/// </summary>
		/// <param name="newState">bool newState</param>
		public void OnCommLinkStatusChanged(bool newState) {
			updateToolStripPresentation();
		}

		/// <summary>
		/// void SetPollingState
		/// </summary>
		/// <param name="state">bool state</param>
		public void SetPollingState(bool state) {
			// Only a stop request is applied. Starting is left to the Play button, which also
			// checks that the port is online.
			if (!state)
				setPolling(state);
		}

		/// <summary>
		/// void OnPrepareShutdown
		/// </summary>
		public void OnPrepareShutdown() {
			// Stops polling so the recorder listener and the data poll are released before
			// shutdown.
			setPolling(false);
		}

		/// <summary>
		/// void dispose
		/// </summary>
		/// <param name="disposing">bool disposing</param>
		protected override void Dispose(bool disposing) {
			// Follows the standard designer dispose pattern.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// void InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			statusStripAnalysisInfo = new System.Windows.Forms.StatusStrip();
			toolStripStatusLabelDevName = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelModeText = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelModeInfo = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelAnalysisTimeText = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelAnalysisTimeInfo = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelStreamText = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelStreamInfo = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelPurgeText = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusLabelPurgeInfo = new System.Windows.Forms.ToolStripStatusLabel();
			toolStripStatusProgressBarCompletion = new System.Windows.Forms.ToolStripProgressBar();
			toolStripMenuItemChartToReports = new System.Windows.Forms.ToolStripMenuItem();
			toolStripGeneral = new System.Windows.Forms.ToolStrip();
			doTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripLabelPopups = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonBestFit = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonChartResetArea = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonInfo = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonArchives = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonRecord = new System.Windows.Forms.ToolStripLabel();
			toolStripButtonPlayPause = new System.Windows.Forms.ToolStripLabel();
			saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			toolStripSplitButtonRecordingFile = new System.Windows.Forms.ToolStripSplitButton();
			toolStripSeparatorRecordingFile1 = new System.Windows.Forms.ToolStripSeparator();
			toolStripMenuItemRecordingFileClose = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItemRecordingFileSave = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItemRecordingFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparatorRecordingFile2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSplitButtonRecordingFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonRecordingFile_Click);
			this.toolStripMenuItemRecordingFileClose.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemClose_Click);
			this.toolStripMenuItemRecordingFileSave.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemSave_Click);
			this.toolStripMenuItemRecordingFileSaveAs.Click += new System.EventHandler(this.toolStripMenuItemSaveRecordingFileSaveAs_Click);
			toolTip = new System.Windows.Forms.TextBox();
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			toolStripSingleFrame = new ToolStripSingleFrame(this);
			toolStripMultiFrame = new ToolStripMultiFrame(this);
			statusStripAnalysisInfo.SuspendLayout();
			BottomToolStripPanel.SuspendLayout();
			ContentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip2
			// 
			statusStripAnalysisInfo.BackColor = System.Drawing.Color.Black;
			statusStripAnalysisInfo.BackgroundImage = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.background));
			statusStripAnalysisInfo.Dock = System.Windows.Forms.DockStyle.None;
			statusStripAnalysisInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				toolStripStatusLabelDevName,
				toolStripStatusLabelModeText,
				toolStripStatusLabelModeInfo,
				toolStripStatusLabelAnalysisTimeText,
				toolStripStatusLabelAnalysisTimeInfo,
				toolStripStatusLabelStreamText,
				toolStripStatusLabelStreamInfo,
				toolStripStatusLabelPurgeText,
				toolStripStatusLabelPurgeInfo,
				toolStripStatusProgressBarCompletion });
			statusStripAnalysisInfo.Location = new System.Drawing.Point(0, 0);
			statusStripAnalysisInfo.Name = "statusStrip2";
			statusStripAnalysisInfo.Size = new System.Drawing.Size(989, 22);
			statusStripAnalysisInfo.SizingGrip = false;
			statusStripAnalysisInfo.TabIndex = 4;
			statusStripAnalysisInfo.Text = "statusStrip2";
			// 
			// toolStripStatusLabelDevName
			// 
			toolStripStatusLabelDevName.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelDevName.Name = "toolStripStatusLabelDevName";
			// 
			// toolStripStatusLabelModeText
			// 
			toolStripStatusLabelModeText.Size = new System.Drawing.Size(81, 17);
			toolStripStatusLabelModeText.Text = string.Empty;
			// 
			// toolStripStatusLabelModeText
			// 
			toolStripStatusLabelModeText.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelModeText.Name = "toolStripStatusLabelModeText";
			toolStripStatusLabelModeText.Size = new System.Drawing.Size(41, 17);
			toolStripStatusLabelModeText.Text = "Mode:";
			// 
			// toolStripStatusLabelMode
			// 
			toolStripStatusLabelModeInfo.AutoSize = false;
			toolStripStatusLabelModeInfo.ForeColor = System.Drawing.Color.Red;
			toolStripStatusLabelModeInfo.Name = "toolStripStatusLabelMode";
			toolStripStatusLabelModeInfo.Size = new System.Drawing.Size(60, 17);
			toolStripStatusLabelModeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabelTm
			// 
			toolStripStatusLabelAnalysisTimeText.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelAnalysisTimeText.Name = "toolStripStatusLabelTm";
			toolStripStatusLabelAnalysisTimeText.Size = new System.Drawing.Size(37, 17);
			toolStripStatusLabelAnalysisTimeText.Text = "Time:";
			// 
			// toolStripStatusLabelAnalysisTime
			// 
			toolStripStatusLabelAnalysisTimeInfo.AutoSize = false;
			toolStripStatusLabelAnalysisTimeInfo.ForeColor = System.Drawing.Color.Cyan;
			toolStripStatusLabelAnalysisTimeInfo.Name = "toolStripStatusLabelAnalysisTime";
			toolStripStatusLabelAnalysisTimeInfo.Size = new System.Drawing.Size(80, 17);
			toolStripStatusLabelAnalysisTimeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabelRStrm
			// 
			toolStripStatusLabelStreamText.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelStreamText.Name = "toolStripStatusLabelRStrm";
			toolStripStatusLabelStreamText.Size = new System.Drawing.Size(55, 17);
			toolStripStatusLabelStreamText.Text = "Running:";
			// 
			// toolStripStatusLabelStream
			// 
			toolStripStatusLabelStreamInfo.AutoSize = false;
			toolStripStatusLabelStreamInfo.ForeColor = System.Drawing.Color.Cyan;
			toolStripStatusLabelStreamInfo.Name = "toolStripStatusLabelStream";
			toolStripStatusLabelStreamInfo.Size = new System.Drawing.Size(200, 17);
			toolStripStatusLabelStreamInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabelPrg
			// 
			toolStripStatusLabelPurgeText.ForeColor = System.Drawing.Color.Yellow;
			toolStripStatusLabelPurgeText.Name = "toolStripStatusLabelPrg";
			toolStripStatusLabelPurgeText.Size = new System.Drawing.Size(52, 17);
			toolStripStatusLabelPurgeText.Text = "Purging:";
			// 
			// toolStripStatusLabelPurgingStream
			// 
			toolStripStatusLabelPurgeInfo.AutoSize = false;
			toolStripStatusLabelPurgeInfo.ForeColor = System.Drawing.Color.Cyan;
			toolStripStatusLabelPurgeInfo.Name = "toolStripStatusLabelPurgingStream";
			toolStripStatusLabelPurgeInfo.Size = new System.Drawing.Size(200, 17);
			toolStripStatusLabelPurgeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusProgressBarCompletion
			// 
			toolStripStatusProgressBarCompletion.AutoSize = false;
			toolStripStatusProgressBarCompletion.ForeColor = System.Drawing.Color.LawnGreen;
			toolStripStatusProgressBarCompletion.Minimum = 0;
			toolStripStatusProgressBarCompletion.Maximum = 100;
			toolStripStatusProgressBarCompletion.Value = 0;
			toolStripStatusProgressBarCompletion.Size = new System.Drawing.Size(200, 8);
			toolStripStatusProgressBarCompletion.Visible = false;
			// 
			// toolStripMenuItemChartToReports
			// 
			toolStripMenuItemChartToReports.Name = "toolStripMenuItemChartToReports";
			toolStripMenuItemChartToReports.Size = new System.Drawing.Size(210, 22);
			toolStripMenuItemChartToReports.Text = "Chart to Analysis Reports";
			toolStripMenuItemChartToReports.ToolTipText = "Send all completed analysis on this chart to Analysis Reports";
			// 
			// toolStrip1
			// 
			toolStripGeneral.BackColor = System.Drawing.Color.Black;
			toolStripGeneral.BackgroundImage = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.background));
			toolStripGeneral.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			toolStripGeneral.Dock = System.Windows.Forms.DockStyle.None;
			toolStripGeneral.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			toolStripGeneral.ImageScalingSize = new System.Drawing.Size(32, 32);
			toolStripGeneral.Location = new System.Drawing.Point(3, 22);
			toolStripGeneral.Name = "toolStrip1";
			toolStripGeneral.Padding = new System.Windows.Forms.Padding(0);
			toolStripGeneral.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			toolStripGeneral.Size = new System.Drawing.Size(881, 57);
			toolStripGeneral.TabIndex = 2;
			toolStripGeneral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				toolStripButtonArchives,
				toolStripSplitButtonRecordingFile,
				toolStripButtonRecord,
				toolStripButtonPlayPause,
				toolStripLabelPopups,
				toolStripButtonBestFit,
				toolStripButtonInfo,
				toolStripButtonChartResetArea
			});
			// 
			// doTestToolStripMenuItem
			// 
			doTestToolStripMenuItem.Name = "doTestToolStripMenuItem";
			doTestToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			doTestToolStripMenuItem.Text = "Do Test";
			doTestToolStripMenuItem.Click += new System.EventHandler(this.doTestToolStripMenuItem_Click);
			// 
			// toolStripButtonPopups
			// 
			toolStripLabelPopups.AutoSize = false;
			toolStripLabelPopups.ForeColor = colorUnSelected;
			toolStripLabelPopups.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.disable));
			toolStripLabelPopups.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripLabelPopups.Name = "toolStripButtonPopups";
			toolStripLabelPopups.Size = new System.Drawing.Size(57, 51);
			toolStripLabelPopups.Text = "Pop-ups";
			toolStripLabelPopups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripLabelPopups.ToolTipText = "Enable/Disable peak information popups";
			toolStripLabelPopups.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripLabelPopups.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripLabelPopups.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripLabelPopups.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripLabelPopups.Click += new System.EventHandler(this.toolStripButtonPopups_Click);
			// 
			// toolStripButtonBestFit
			// 
			toolStripButtonBestFit.AutoSize = false;
			toolStripButtonBestFit.ForeColor = colorUnSelected;
			toolStripButtonBestFit.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.window_fullscreen));
			toolStripButtonBestFit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			toolStripButtonBestFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			toolStripButtonBestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripButtonBestFit.Name = "toolStripButtonBestFit";
			toolStripButtonBestFit.Size = new System.Drawing.Size(57, 51);
			toolStripButtonBestFit.Text = "Best Fit";
			toolStripButtonBestFit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonBestFit.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonBestFit.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonBestFit.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonBestFit.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
			// 
			// toolStripButtonInfo
			// 
			toolStripButtonInfo.AutoSize = false;
			toolStripButtonInfo.ForeColor = colorUnSelected;
			toolStripButtonInfo.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.info));
			toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.White;
			toolStripButtonInfo.Name = "toolStripButtonInfo";
			toolStripButtonInfo.Size = new System.Drawing.Size(57, 51);
			toolStripButtonInfo.Text = "Comment";
			toolStripButtonInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonInfo.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonInfo.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonInfo.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonInfo.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
			toolStripButtonInfo.MouseLeave += new System.EventHandler(this.toolStripButtonInfo_MouseLeave);
			toolStripButtonInfo.MouseHover += new System.EventHandler(this.toolStripButtonInfo_MouseHover);
			// 
			// toolStripButtonArchives
			// 
			toolStripButtonArchives.AutoSize = false;
			toolStripButtonArchives.ForeColor = colorUnSelected;
			toolStripButtonArchives.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.Comment));
			toolStripButtonArchives.ImageTransparentColor = System.Drawing.Color.White;
			toolStripButtonArchives.Name = "toolStripButtonArchives";
			toolStripButtonArchives.Size = new System.Drawing.Size(57, 51);
			toolStripButtonArchives.Text = "Archives";
			toolStripButtonArchives.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonArchives.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonArchives.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonArchives.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonArchives.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonArchives.Click += new System.EventHandler(this.toolStripButtonArchives_Click);
			// 
			// toolStripButtonRecord
			// 
			toolStripButtonRecord.AutoSize = false;
			toolStripButtonRecord.ForeColor = colorUnSelected;
			toolStripButtonRecord.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.record));
			toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.White;
			toolStripButtonRecord.Name = "toolStripButtonRecord";
			toolStripButtonRecord.Size = new System.Drawing.Size(57, 51);
			toolStripButtonRecord.Text = "Record";
			toolStripButtonRecord.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonRecord.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonRecord.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonRecord.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonRecord.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonRecord.Click += new System.EventHandler(this.toolStripButtonRecording_Click);
			// 
			// toolStripButtonPlayPause
			// 
			toolStripButtonPlayPause.AutoSize = false;
			toolStripButtonPlayPause.ForeColor = colorUnSelected;
			toolStripButtonPlayPause.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.play));
			toolStripButtonPlayPause.ImageTransparentColor = System.Drawing.Color.White;
			toolStripButtonPlayPause.Name = "toolStripButtonPlayPause";
			toolStripButtonPlayPause.Size = new System.Drawing.Size(57, 51);
			toolStripButtonPlayPause.Text = "Play";
			toolStripButtonPlayPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonPlayPause.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonPlayPause.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonPlayPause.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonPlayPause.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonPlayPause.Click += new System.EventHandler(this.toolStripButtonPlayPause_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new System.Drawing.Size(141, 6);
			// 
			// toolStripSplitButtonRecordingFile
			// 
			toolStripSplitButtonRecordingFile.AutoSize = false;
			toolStripSplitButtonRecordingFile.ForeColor = colorUnSelected;
			toolStripSplitButtonRecordingFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				toolStripMenuItemRecordingFileSave,
				toolStripMenuItemRecordingFileSaveAs,
				toolStripSeparatorRecordingFile1,
				toolStripMenuItemRecordingFileClose,
				toolStripSeparatorRecordingFile2
			});
			toolStripSplitButtonRecordingFile.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.FPDBW));
			toolStripSplitButtonRecordingFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			toolStripSplitButtonRecordingFile.Name = "toolStripSplitButtonRecordingFile";
			toolStripSplitButtonRecordingFile.Size = new System.Drawing.Size(57, 51);
			toolStripSplitButtonRecordingFile.Text = "File...";
			toolStripSplitButtonRecordingFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripSplitButtonRecordingFile.ToolTipText = "Open File for recording and/or viewing";
			toolStripSplitButtonRecordingFile.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripSplitButtonRecordingFile.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripSplitButtonRecordingFile.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripSplitButtonRecordingFile.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			// 
			// toolStripButtonChartResetArea
			// 
			toolStripButtonChartResetArea.AutoSize = false;
			toolStripButtonChartResetArea.ForeColor = Color.Cyan;
			toolStripButtonChartResetArea.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.reset));
			toolStripButtonChartResetArea.ImageTransparentColor = System.Drawing.Color.White;
			toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
			toolStripButtonChartResetArea.Size = new System.Drawing.Size(57, 51);
			toolStripButtonChartResetArea.Text = "Reset";
			toolStripButtonChartResetArea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			toolStripButtonChartResetArea.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
			toolStripButtonChartResetArea.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
			toolStripButtonChartResetArea.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
			toolStripButtonChartResetArea.MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
			toolStripButtonChartResetArea.Click += new System.EventHandler(this.toolStripButtonChartResetArea_Click);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparatorRecordingFile1.Name = "toolStripSeparator6";
			toolStripSeparatorRecordingFile1.Size = new System.Drawing.Size(120, 6);
			// 
			// toolStripSeparator7
			// 
			toolStripSeparatorRecordingFile2.Name = "toolStripSeparator7";
			toolStripSeparatorRecordingFile2.Size = new System.Drawing.Size(120, 6);
			// 
			// closeChartingFileToolStripMenuItem
			// 
			toolStripMenuItemRecordingFileClose.Name = "toolStripMenuItemRecodingFileClose";
			toolStripMenuItemRecordingFileClose.Size = new System.Drawing.Size(201, 22);
			toolStripMenuItemRecordingFileClose.Text = "Close Recording File";
			// 
			// saveChartingFileToolStripMenuItem
			// 
			toolStripMenuItemRecordingFileSave.Name = "toolStripMenuItemFileSave";
			toolStripMenuItemRecordingFileSave.Size = new System.Drawing.Size(201, 22);
			toolStripMenuItemRecordingFileSave.Text = "Save Recording File";
			// 
			// saveChartingFileAsToolStripMenuItem
			// 
			toolStripMenuItemRecordingFileSaveAs.Name = "toolStripMenuItemSaveRecordingAs";
			toolStripMenuItemRecordingFileSaveAs.Size = new System.Drawing.Size(201, 22);
			toolStripMenuItemRecordingFileSaveAs.Text = "Save Recording File As...";
			// 
			// toolTip
			// 
			toolTip.BackColor = System.Drawing.SystemColors.Info;
			toolTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			toolTip.Cursor = System.Windows.Forms.Cursors.Default;
			toolTip.Location = new System.Drawing.Point(354, 187);
			toolTip.Multiline = true;
			toolTip.Name = "toolTip";
			toolTip.ReadOnly = true;
			toolTip.Size = new System.Drawing.Size(100, 81);
			toolTip.TabIndex = 2;
			toolTip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			toolTip.Visible = false;
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(198, 6);
			// 
			// Chart3DXToolStripContainer
			// 
			#region Bottom Panel
			BottomToolStripPanel.BackColor = System.Drawing.Color.Black;
			BottomToolStripPanel.BackgroundImage = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.background));
			BottomToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			BottomToolStripPanel.Controls.Add(statusStripAnalysisInfo);
			BottomToolStripPanel.Controls.Add(toolStripGeneral);
			BottomToolStripPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			BottomToolStripPanel.Location = new System.Drawing.Point(0, 465);
			BottomToolStripPanel.Name = "";
			BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			BottomToolStripPanel.Size = new System.Drawing.Size(989, 79);
			BottomToolStripPanel.SizeChanged += new System.EventHandler(this.bottomToolStripPanel_SizeChanged);
			BottomToolStripPanel.AutoSize = false;
			#endregion
			// 
			// toolStripContainer1
			// 
			ContentPanel.BackColor = System.Drawing.Color.Black;
			ContentPanel.Controls.Add(this.toolTip);
			ContentPanel.ForeColor = System.Drawing.SystemColors.ControlLight;
			ContentPanel.Size = new System.Drawing.Size(989, 465);
			// 
			// Chart3DXToolStripContainer
			// 
			this.Dock = DockStyle.Fill;
			LeftToolStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
			LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
			LeftToolStripPanel.Name = "";
			LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
			LeftToolStripPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			LeftToolStripPanel.Size = new System.Drawing.Size(0, 465);
			this.Name = "Chart3DXViewer";
			RightToolStripPanel.Dock = System.Windows.Forms.DockStyle.Right;
			RightToolStripPanel.Location = new System.Drawing.Point(989, 0);
			RightToolStripPanel.Name = "";
			RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
			RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			RightToolStripPanel.Size = new System.Drawing.Size(0, 465);
			this.Size = new System.Drawing.Size(989, 544);
			this.Text = "toolStripContainer1";
			TopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
			TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
			TopToolStripPanel.Name = "";
			TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			TopToolStripPanel.Size = new System.Drawing.Size(989, 0);
			statusStripAnalysisInfo.ResumeLayout(false);
			statusStripAnalysisInfo.PerformLayout();
			toolStripGeneral.ResumeLayout(false);
			toolStripGeneral.PerformLayout();
			BottomToolStripPanel.ResumeLayout(false);
			BottomToolStripPanel.PerformLayout();
			ContentPanel.ResumeLayout(false);
			ContentPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// void InitializeContextMenu
		/// </summary>
		private void InitializeContextMenu() {
			contextMenuStripMenuItemFloatCrsText = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemShowDots = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemShowReportGroup = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemDeleteChart = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemSelectChartByComment = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemSelectChartByNumber = new System.Windows.Forms.ToolStripMenuItem();
			contextMenuStripItemDumpSamples = new System.Windows.Forms.ToolStripMenuItem();
			// The order of items added below fixes the indexes that contextMenuStrip1_Opening
			// relies on: 0 cursor text, 1 points/lines, 2 separator, 3 report, 4 separator, 5
			// delete, 6 by comment, 7 by number, 8 separator, 9 dump.
			contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
			contextMenuStrip1.SuspendLayout();
			// 
			// contextMenuStripMenuItemFloatCrsText
			// 
			contextMenuStripMenuItemFloatCrsText.Name = "toolStripMenuItemFloatCrsText";
			contextMenuStripMenuItemFloatCrsText.Size = new System.Drawing.Size(210, 22);
			contextMenuStripMenuItemFloatCrsText.Text = "Float Cursor Text";
			contextMenuStripMenuItemFloatCrsText.Click += new System.EventHandler(this.toolStripMenuItemFloatCrsText_Click);
			// 
			// contextMenuStripItemShowDots
			// 
			contextMenuStripItemShowDots.Name = "toolStripMenuItemShowDots";
			contextMenuStripItemShowDots.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemShowDots.Text = "Show Points";
			contextMenuStripItemShowDots.Click += new System.EventHandler(this.toolStripMenuItemShowDots_Click);
			// 
			// contextMenuStripItemShowReportGroup
			// 
			contextMenuStripItemShowReportGroup.Name = "showReportGroupToolStripMenuItem";
			contextMenuStripItemShowReportGroup.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemShowReportGroup.Text = "Analysis to Report";
			contextMenuStripItemShowReportGroup.ToolTipText = "Show current analysis report";
			contextMenuStripItemShowReportGroup.Click += new System.EventHandler(this.toolStripMenuItemAnalysisToReport_Click);
			// 
			// contextMenuStripItemDeleteChart
			// 
			contextMenuStripItemDeleteChart.Name = "toolStripMenuItemDeleteChart";
			contextMenuStripItemDeleteChart.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemDeleteChart.Text = "Delete Current Chart from File";
			contextMenuStripItemDeleteChart.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// contextMenuStripItemSelectChartByComment
			// 
			contextMenuStripItemSelectChartByComment.Name = "selectChartByCommentToolStripMenuItem";
			contextMenuStripItemSelectChartByComment.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemSelectChartByComment.Text = "Select Chart by Comment";
			contextMenuStripItemSelectChartByComment.Click += new System.EventHandler(this.selectChartByCommentToolStripMenuItem_Click);
			// 
			// contextMenuStripItemSelectChartByNumber
			// 
			contextMenuStripItemSelectChartByNumber.Name = "toolStripMenuItemSelByNumber";
			contextMenuStripItemSelectChartByNumber.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemSelectChartByNumber.Text = "Select Chart By Number";
			contextMenuStripItemSelectChartByNumber.Click += new System.EventHandler(this.toolStripMenuItemSelByNumber_Click);
			// 
			// contextMenuStripItemDumpSamples
			// 
			contextMenuStripItemDumpSamples.Name = "dumpSamplesToolStripMenuItem";
			contextMenuStripItemDumpSamples.Size = new System.Drawing.Size(232, 22);
			contextMenuStripItemDumpSamples.Text = "Dump Samples";
			// Starts hidden; Opening shows items 8 and 9 only when UserOptions.IsMasterComputer is
			// set.
			contextMenuStripItemDumpSamples.Visible = false;
			contextMenuStripItemDumpSamples.Click += new System.EventHandler(this.toolStripMenuItemDumpSamples_Click);
			// 
			// contextMenuStrip1
			// 
			contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				contextMenuStripMenuItemFloatCrsText,
				contextMenuStripItemShowDots,
				_createSeparator(8),
				contextMenuStripItemShowReportGroup,
				_createSeparator(9),
				contextMenuStripItemDeleteChart,
				contextMenuStripItemSelectChartByComment,
				contextMenuStripItemSelectChartByNumber,
				_createSeparator(10),
				contextMenuStripItemDumpSamples
			});
			contextMenuStrip1.Name = "contextMenuStrip1";
			contextMenuStrip1.Size = new System.Drawing.Size(233, 154);
			// The Opening handler rewrites captions every time the menu opens, and cancels the
			// menu when no chart is loaded.
			contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			contextMenuStrip1.ResumeLayout(false);
		}




		#region Charting Frames
		/// <summary>
		/// Implemented by both bottom frames. The owner calls the same notification on both,
		/// whichever of them is on the panel.
		/// </summary>
		interface IControlPanel {
			void OnChartClosed();
			void OnSelectedTraceChanged(Chart3DXTrace trace);
			void OnTraceAdded(Chart3DXTrace trace);
			void OnTraceRemoved(Chart3DXTrace trace);
			void OnTraceTextChanged(Chart3DXTrace trace);
		}

		#region ToolStripSingleFrame
		/// <summary>
		/// Class ToolStripSingleFrame
		/// </summary>
		private class ToolStripSingleFrame : ToolStrip, IControlPanel {
			/// <summary>
			/// Chart3DXToolStripContainer owner
			/// </summary>
			Chart3DXToolStripContainer owner;
			/// <summary>
			/// ToolStripLabel toolStripLabelChartBeginning
			/// </summary>
			private ToolStripLabel toolStripLabelChartBeginning;
			/// <summary>
			/// ToolStripLabel toolStripLabelChartPrev
			/// </summary>
			private ToolStripLabel toolStripLabelChartPrev;
			/// <summary>
			/// ToolStripLabel toolStripLabelChartNext
			/// </summary>
			private ToolStripLabel toolStripLabelChartNext;
			/// <summary>
			/// ToolStripLabel toolStripLabelChartEnding
			/// </summary>
			private ToolStripLabel toolStripLabelChartEnding;
			/// <summary>
			/// ToolStripLabel toolStripLabelFileName
			/// </summary>
			private ToolStripLabel toolStripLabelFileName;

			/// <summary>
			/// constructor ToolStripSingleFrame
			/// </summary>
			/// <param name="pOwner">Chart3DXToolStripContainer pOwner</param>
			public ToolStripSingleFrame(Chart3DXToolStripContainer pOwner) {
				// The navigation labels start disabled and are enabled by updateButtons once a
				// recorder with cycles exists.
				owner = pOwner;
				InitializeComponent();
				toolStripLabelChartBeginning.Click += new System.EventHandler(this.toolStripActionChartBeginning_Click);
				toolStripLabelChartPrev.Click += new System.EventHandler(this.toolStripActionChartPrev_Click);
				toolStripLabelChartNext.Click += new System.EventHandler(this.toolStripActionChartNext_Click);
				toolStripLabelChartEnding.Click += new System.EventHandler(this.toolStripActionChartEnding_Click);
				toolStripLabelChartBeginning.Enabled = false;
				toolStripLabelChartPrev.Enabled = false;
				toolStripLabelChartNext.Enabled = false;
				toolStripLabelChartEnding.Enabled = false;
			}

			/// <summary>
			/// void InitializeComponent
			/// </summary>
			private void InitializeComponent() {
				this.toolStripLabelChartBeginning = new System.Windows.Forms.ToolStripLabel();
				this.toolStripLabelChartPrev = new System.Windows.Forms.ToolStripLabel();
				this.toolStripLabelChartNext = new System.Windows.Forms.ToolStripLabel();
				this.toolStripLabelChartEnding = new System.Windows.Forms.ToolStripLabel();
				this.toolStripLabelFileName = new ToolStripLabel();
				this.SuspendLayout();
				// 
				// toolStripButtonPrev
				// 
				this.toolStripLabelChartBeginning.AutoSize = false;
				this.toolStripLabelChartBeginning.ForeColor = colorUnSelected;
				this.toolStripLabelChartBeginning.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				this.toolStripLabelChartBeginning.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				this.toolStripLabelChartBeginning.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.begining));
				this.toolStripLabelChartBeginning.ImageTransparentColor = System.Drawing.Color.White;
				this.toolStripLabelChartBeginning.Name = "toolStripLabelChartBeginning";
				this.toolStripLabelChartBeginning.Size = new System.Drawing.Size(40, 54);
				this.toolStripLabelChartBeginning.Text = "Start";

				// 
				// toolStripButtonPrev
				// 
				this.toolStripLabelChartPrev.AutoSize = false;
				this.toolStripLabelChartPrev.ForeColor = colorUnSelected;
				this.toolStripLabelChartPrev.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				this.toolStripLabelChartPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				this.toolStripLabelChartPrev.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.prev));
				this.toolStripLabelChartPrev.ImageTransparentColor = System.Drawing.Color.White;
				this.toolStripLabelChartPrev.Name = "toolStripLabelChartPrev";
				this.toolStripLabelChartPrev.Size = new System.Drawing.Size(40, 54);
				this.toolStripLabelChartPrev.Text = "Prev";

				// 
				// toolStripButtonNext
				// 
				this.toolStripLabelChartNext.AutoSize = false;
				this.toolStripLabelChartNext.ForeColor = colorUnSelected;
				this.toolStripLabelChartNext.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				this.toolStripLabelChartNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				this.toolStripLabelChartNext.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.next));
				this.toolStripLabelChartNext.ImageTransparentColor = System.Drawing.Color.White;
				this.toolStripLabelChartNext.Name = "toolStripLabelChartNext";
				this.toolStripLabelChartNext.Size = new System.Drawing.Size(40, 54);
				this.toolStripLabelChartNext.Text = "Next";

				// 
				// toolStripButtonPrev
				// 
				this.toolStripLabelChartEnding.AutoSize = false;
				this.toolStripLabelChartEnding.ForeColor = colorUnSelected;
				this.toolStripLabelChartEnding.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				this.toolStripLabelChartEnding.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				this.toolStripLabelChartEnding.Image = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.endoffile));
				this.toolStripLabelChartEnding.ImageTransparentColor = System.Drawing.Color.White;
				this.toolStripLabelChartEnding.Name = "toolStripLabelChartEnding";
				this.toolStripLabelChartEnding.Size = new System.Drawing.Size(40, 54);
				this.toolStripLabelChartEnding.Text = "End";


				this.toolStripLabelFileName.AutoSize = false;
				this.toolStripLabelFileName.BackColor = Color.DimGray;
				this.toolStripLabelFileName.DisplayStyle = ToolStripItemDisplayStyle.Text;
				this.toolStripLabelFileName.ForeColor = Color.Cyan;
				this.toolStripLabelFileName.Name = "toolStripLabelFileName";
				this.toolStripLabelFileName.Size = new System.Drawing.Size(100, 54);
				this.toolStripLabelFileName.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;

				// 
				// toolStrip1
				// 
				this.BackColor = System.Drawing.Color.Transparent;
				this.BackgroundImage = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.background));
				this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				this.Dock = System.Windows.Forms.DockStyle.None;
				this.GripStyle = ToolStripGripStyle.Hidden;
				this.ImageScalingSize = new System.Drawing.Size(32, 32);
				this.Location = new System.Drawing.Point(3, 22);
				this.Name = "toolStripInline";
				this.Padding = new System.Windows.Forms.Padding(0);
				this.RenderMode = ToolStripRenderMode.Professional;
				this.Size = new System.Drawing.Size(300, 57);
				this.Items.AddRange(new ToolStripItem[] {
					toolStripLabelChartBeginning,
					toolStripLabelChartPrev,
					toolStripLabelChartNext,
					toolStripLabelChartEnding,
					toolStripLabelFileName

						});
				this.ResumeLayout();
				this.PerformLayout();
				for (int i = 0; i < this.Items.Count; i++) {
					if (Items[i] is ToolStripLabel) {
						if (Items[i] == toolStripLabelFileName) continue;
						(Items[i] as ToolStripLabel).MouseEnter += new EventHandler(toolStripItem_MouseEnter);
						(Items[i] as ToolStripLabel).MouseLeave += new EventHandler(toolStripItem_MouseLeave);
						(Items[i] as ToolStripLabel).MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
						(Items[i] as ToolStripLabel).MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
					}
				}
			}

			/// <summary>
			/// void OnChartClosed
			/// </summary>
			public void OnChartClosed() {
				// Only the button states change on close; the file-name label keeps its text until
				// a selection change clears it.
				updateButtons();
			}

			/// <summary>
			/// void OnSelectedTraceChanged
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnSelectedTraceChanged(Chart3DXTrace trace) {
				updateButtons();
				updateInfo(trace);
			}

			/// <summary>
			/// void OnTraceAdded
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceAdded(Chart3DXTrace trace) {
				updateButtons();
			}

			/// <summary>
			/// void OnTraceRemoved
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceRemoved(Chart3DXTrace trace) {
				updateButtons();
			}

			/// <summary>
			/// void OnTraceTextChanged
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceTextChanged(Chart3DXTrace trace) {
				// The label is refreshed only when the edited trace is the one currently selected.
				if (trace != null)
					if (owner.selectedTraceIndex >= 0 && owner.selectedTraceIndex < owner.traces.Count)
						if (trace == owner.traces[owner.selectedTraceIndex]) updateInfo(trace);
			}

			/// <summary>
			/// void toolStripActionChartBeginning_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void toolStripActionChartBeginning_Click(object sender, System.EventArgs e) {
				// Navigation moves by cycle, not by trace. setSelectedTrace(cycle) then picks the
				// first trace of that cycle.
				if (owner.recorder != null) owner.setSelectedTrace(owner.recorder[0]);
			}

			/// <summary>
			/// void toolStripActionChartPrev_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void toolStripActionChartPrev_Click(object sender, System.EventArgs e) {
				// Steps back one cycle in the recorder. selectedCycleIndex must be above 0, which
				// also rules out "no selection" (-1).
				if (owner.recorder != null && owner.selectedCycleIndex > 0)
					owner.setSelectedTrace(owner.recorder[owner.selectedCycleIndex - 1]);
			}

			/// <summary>
			/// void toolStripActionChartNext_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void toolStripActionChartNext_Click(object sender, System.EventArgs e) {
				// Steps forward one cycle. With no selection, -1 passes the test and moves to
				// cycle 0.
				if (owner.recorder != null && owner.selectedCycleIndex < owner.recorder.CycleCount - 1)
					owner.setSelectedTrace(owner.recorder[owner.selectedCycleIndex + 1]);
			}

			/// <summary>
			/// void toolStripActionChartEnding_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void toolStripActionChartEnding_Click(object sender, System.EventArgs e) {
				// Jumps to the last cycle, provided the recorder holds any.
				if (owner.recorder != null && owner.recorder.CycleCount > 0)
					owner.setSelectedTrace(owner.recorder[owner.recorder.CycleCount - 1]);
			}

			/// <summary>
			/// void updateButtons
			/// </summary>
			private void updateButtons() {
				// With no cycles every button is off. Otherwise Start and Prev need a cycle before
				// the current one, and Next and End need one after it. For example, cycle 0 of 3
				// enables only Next and End.
				SuspendLayout();
				if (owner.recorder == null || owner.recorder.CycleCount == 0) {
					toolStripLabelChartBeginning.Enabled = false;
					toolStripLabelChartPrev.Enabled = false;
					toolStripLabelChartNext.Enabled = false;
					toolStripLabelChartEnding.Enabled = false;
				} else {
					toolStripLabelChartBeginning.Enabled = owner.selectedCycleIndex > 0;
					toolStripLabelChartPrev.Enabled = owner.selectedCycleIndex > 0;
					toolStripLabelChartNext.Enabled = owner.selectedCycleIndex < owner.recorder.CycleCount - 1;
					toolStripLabelChartEnding.Enabled = owner.selectedCycleIndex < owner.recorder.CycleCount - 1;
				}
				ResumeLayout();
			}

			/// <summary>
			/// void updateInfo
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			private void updateInfo(Chart3DXTrace trace) {
				// Wraps the cycle text for the two-line label. Words join with spaces until adding
				// the next word would take the running length past 14, and the separating spaces
				// are not counted. For example, "Cycle 12 Stream Alpha" gives lengths 5, 7 and 13;
				// Alpha would make 18, so it starts a new line: "Cycle 12 Stream\rAlpha".
				if (trace != null) {
					string txt = trace.AnalysisCycle.ToString();
					if (txt.Length > 8) {
						string[] words = txt.Split(' ');
						if (words.Length > 1) {
							StringBuilder lineBuilder = new StringBuilder(words[0]);
							int lineLength = words[0].Length;
							for (int i = 1; i < words.Length; i++) {
								if (lineLength > 0 && lineLength + words[i].Length > 14) { // only single word allowed per line
									lineBuilder.AppendFormat("\r{0}", words[i]);
									lineLength = words[i].Length;
								} else {
									lineBuilder.AppendFormat(" {0}", words[i]);
									lineLength += words[i].Length;

								}
							}
							toolStripLabelFileName.Text = lineBuilder.ToString();
						} else {
							// Text without spaces is cut after 16 characters. For example, a
							// 20-character word becomes 16 characters, a line break, and the last
							// 4.
							string line1 = txt.Substring(0, Math.Min(16, txt.Length));
							string line2 = txt.Substring(line1.Length);
							toolStripLabelFileName.Text = string.Format("{0}\r{1}", line1, line2);
						}
					}
				} else toolStripLabelFileName.Text = null;
			}
		}
		#endregion

		#region ToolStripMultiFrame
		/// <summary>
		/// Class ToolStripMultiFrame
		/// </summary>
		private class ToolStripMultiFrame : ToolStrip, IControlPanel {
			/// <summary>
			/// const int MinWidth
			/// </summary>
			public const int MinWidth = 600;

			/// <summary>
			/// Chart3DXToolStripContainer owner
			/// </summary>
			Chart3DXToolStripContainer owner;

			/// <summary>
			/// ToolStripLabel labelSaveCmp
			/// </summary>
			private ToolStripLabel labelSaveCmp;
			/// <summary>
			/// ToolStripLabel labelCur_All
			/// </summary>
			private ToolStripLabel labelCur_All;
			/// <summary>
			/// ToolStripLabel labelEdit
			/// </summary>
			private ToolStripLabel labelEdit;
			/// <summary>
			/// ToolStripLabel labelResults
			/// </summary>
			private ToolStripLabel labelResults;
			/// <summary>
			/// ToolStripLabel labelRemove
			/// </summary>
			private ToolStripLabel labelRemove;
			/// <summary>
			/// ToolStripLabel labelDesc
			/// </summary>
			private ToolStripLabel labelDesc;
			/// <summary>
			/// ToolStripLabel labelSave
			/// </summary>
			private ToolStripLabel labelSave;
			/// <summary>
			/// ToolStripComboBox comboBox1
			/// </summary>
			private ToolStripComboBox comboBox1;
			/// <summary>
			/// bool isLoading
			/// </summary>
			private bool isLoading = false;

			/// <summary>
			/// bool displayAll
			/// </summary>
			private bool displayAll = true;
			/// <summary>
			/// bool DisplayAll
			/// </summary>
			public bool DisplayAll {
				// Read by getMinimumY, getMaximumY and the InlineStacked branch of render. Only
				// labelCur_All changes it.
				get { return displayAll; }
			}

			/// <summary>
			/// constructor ToolStripMultiFrame
			/// </summary>
			/// <param name="pOwner">Chart3DXToolStripContainer pOwner</param>
			public ToolStripMultiFrame(Chart3DXToolStripContainer pOwner) {
				// The owner reference lets the labels and the combo box reach the owner's private
				// traces, selection and handlers.
				owner = pOwner;
				InitializeComponent();
			}

			/// <summary>
			/// void InitializeComponent
			/// </summary>
			private void InitializeComponent() {
				this.labelSaveCmp = new System.Windows.Forms.ToolStripLabel();
				this.labelCur_All = new System.Windows.Forms.ToolStripLabel();
				this.labelEdit = new System.Windows.Forms.ToolStripLabel();
				this.labelResults = new System.Windows.Forms.ToolStripLabel();
				this.labelRemove = new System.Windows.Forms.ToolStripLabel();
				this.labelDesc = new System.Windows.Forms.ToolStripLabel();
				this.labelSave = new System.Windows.Forms.ToolStripLabel();
				this.comboBox1 = new ToolStripComboBox();
				this.SuspendLayout();
				// 
				// toolStripLabelEditCmt
				// 
				this.labelEdit.Name = "labelEdit";
				this.labelEdit.AutoSize = false;
				this.labelEdit.Size = new System.Drawing.Size(70, 23);
				this.labelEdit.Text = "Edit?";
				this.labelEdit.Visible = false;
				// 
				// labelResults
				// 
				this.labelResults.Name = "labelResults";
				this.labelResults.AutoSize = false;
				this.labelResults.Size = new System.Drawing.Size(70, 23);
				this.labelResults.Text = "Results";
				this.labelResults.Click += new System.EventHandler(this.labelResults_Click);
				// 
				// labelDesc
				// 
				this.labelDesc.Name = "labelDesc";
				this.labelDesc.AutoSize = false;
				this.labelDesc.Size = new System.Drawing.Size(70, 23);
				this.labelDesc.Text = "Desc";
				this.labelDesc.Click += new System.EventHandler(this.labelDesc_Click);
				// 
				// labelSave
				// 
				this.labelSave.Name = "labelSave";
				this.labelSave.AutoSize = false;
				this.labelSave.Size = new System.Drawing.Size(70, 23);
				this.labelSave.Text = "Save?";
				this.labelSave.Visible = false;
				// 
				// labelRemove
				// 
				this.labelRemove.Name = "labelRemove";
				this.labelRemove.AutoSize = false;
				this.labelRemove.Size = new System.Drawing.Size(70, 23);
				this.labelRemove.Text = "Remove";
				this.labelRemove.Click += new System.EventHandler(this.labelRemove_Click);
				// 
				// labelCur_All
				// 
				this.labelCur_All.Name = "labelCur_All";
				this.labelCur_All.AutoSize = false;
				this.labelCur_All.Size = new System.Drawing.Size(70, 23);
				this.labelCur_All.Text = "Cur/All";
				this.labelCur_All.Click += new System.EventHandler(this.labelCur_All_Click);
				// 
				// toolStripLabelSaveCmpChanges
				// 
				this.labelSaveCmp.Name = "labelSaveCmp";
				this.labelSaveCmp.AutoSize = false;
				this.labelSaveCmp.Size = new System.Drawing.Size(70, 23);
				this.labelSaveCmp.Text = "Save Cmp?";
				this.labelSaveCmp.Visible = false;
				// 
				// comboBox1
				// 
				this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBox1.Name = "comboBox1";
				this.comboBox1.Size = new System.Drawing.Size(560, 21);
				this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
				this.comboBox1.BackColor = Color.LightGray;
				comboBox1.ComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
				comboBox1.ComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(comboBox1_DrawItem);
				comboBox1.ComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(comboBox1_MeasureItem);
				// 
				// toolStrip1
				// 
				this.BackColor = System.Drawing.Color.Transparent;
				this.BackgroundImage = ((System.Drawing.Image)(Mibedor.ICE.Properties.Resources.background));
				this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				this.Dock = System.Windows.Forms.DockStyle.None;
				this.GripStyle = ToolStripGripStyle.Hidden;
				this.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
				this.AutoSize = false;
				this.ShowItemToolTips = false;
				this.ForeColor = colorUnSelected;
				this.Name = "toolStripStacked";
				this.Padding = new System.Windows.Forms.Padding(0);
				this.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
				this.Size = new System.Drawing.Size(MinWidth, 57);
				this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
					labelEdit,
					labelResults,
					labelDesc,
					labelSave,
					labelRemove,
					labelCur_All,
					labelSaveCmp,
					comboBox1
				});
				this.Location = new System.Drawing.Point(3, 22);
				this.ResumeLayout();
				this.PerformLayout();
				for (int i = 0; i < this.Items.Count; i++) {
					if (Items[i] is ToolStripLabel) {
						(Items[i] as ToolStripLabel).MouseEnter += new EventHandler(toolStripItem_MouseEnter);
						(Items[i] as ToolStripLabel).MouseLeave += new EventHandler(toolStripItem_MouseLeave);
						(Items[i] as ToolStripLabel).MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
						(Items[i] as ToolStripLabel).MouseUp += new MouseEventHandler(toolStripItem_MouseUp);
					}
				}
			}

			/// <summary>
			/// void comboBox1_DrawItem
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">DrawItemEventArgs  e</param>
			private void comboBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
				// Draws a swatch of the trace colour, the height of the item minus 2, then the
				// trace text 18 px to the right.
				if (e.Index < 0) return;
				Chart3DXTrace trace = comboBox1.Items[e.Index] as Chart3DXTrace;
				if (trace != null) {
					Rectangle bnd = e.Bounds;
					int sz = e.Bounds.Height - 2;
					e.Graphics.FillRectangle(trace.Brush, bnd.X + 1, bnd.Y + 1, sz, sz);
					e.Graphics.DrawString(trace.ToString(), comboBox1.Font, Brushes.Black, bnd.X + 18, bnd.Y + 1);
				}
			}

			/// <summary>
			/// Fixed item size, because the DrawItem handler draws the swatch and text at fixed
			/// offsets.
			/// </summary>
			private void comboBox1_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e) {
				e.ItemHeight = 15;
				e.ItemWidth = 480;
			}
			/// <summary>
			/// void labelDesc_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void labelDesc_Click(object sender, System.EventArgs e) {
				// Desc reuses the Comment button, so it opens the editor or saves and closes it in
				// the same way.
				owner.toolStripButtonInfo_Click(null, null);
			}

			/// <summary>
			/// void labelResults_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void labelResults_Click(object sender, System.EventArgs e) {
				// Results opens the report for the selected cycle, as the context menu item does.
				owner.toolStripMenuItemAnalysisToReport_Click(null, null);
			}

			/// <summary>
			/// void labelRemove_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void labelRemove_Click(object sender, System.EventArgs e) {
				// Removal goes through the owner. delTrace then calls OnTraceRemoved, which
				// rebuilds this list from the remaining traces.
				if (!isLoading && comboBox1.SelectedIndex >= 0)
					owner.delTrace(comboBox1.SelectedItem as Chart3DXTrace);
			}

			/// <summary>
			/// void labelCur_All_Click
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void labelCur_All_Click(object sender, System.EventArgs e) {
				// Only a render follows the toggle, so the current zoom is kept; Best Fit
				// afterwards recomputes y for the new set.
				displayAll = !displayAll;
				owner.context3D.Render();
			}

			/// <summary>
			/// void comboBox1_SelectedIndexChanged
			/// </summary>
			/// <param name="sender">object sender</param>
			/// <param name="e">EventArgs  e</param>
			private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
				// A combo index is used directly as a traces index. This works because the list is
				// filled in traces order: loadCycle notifies in append order, and refreshCycleList
				// rebuilds from traces.
				if (!isLoading && comboBox1.SelectedIndex >= 0)
					owner.setSelectedTrace(comboBox1.SelectedIndex);
			}

			/// <summary>
			/// void OnChartClosed
			/// </summary>
			public void OnChartClosed() {
				refreshCycleList();
			}

			/// <summary>
			/// void OnSelectedTraceChanged
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnSelectedTraceChanged(Chart3DXTrace trace) {
				// isLoading is set while SelectedIndex is changed, so
				// comboBox1_SelectedIndexChanged does not call back into setSelectedTrace and
				// loop.
				if (isLoading) return;
				isLoading = true;
				comboBox1.SelectedIndex = _findIndex(comboBox1, trace);
				isLoading = false;
			}

			/// <summary>
			/// void OnTraceRemoved
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceRemoved(Chart3DXTrace trace) {
				refreshCycleList();
			}

			/// <summary>
			/// void OnTraceAdded
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceAdded(Chart3DXTrace trace) {
				// Duplicates are skipped by reference. isLoading stops the list change from being
				// read as a user selection.
				if (trace != null) {
					bool alreadyPresent = false;
					foreach (object item in comboBox1.Items)
						if (item == trace) {
							alreadyPresent = true;
							break;
						}
					if (!alreadyPresent) {
						isLoading = true;
						comboBox1.Items.Add(trace);
						isLoading = false;
					}
				}
			}

			/// <summary>
			/// void OnTraceTextChanged
			/// </summary>
			/// <param name="trace">Chart3DXTrace trace</param>
			public void OnTraceTextChanged(Chart3DXTrace trace) {
				refreshCycleList();
			}

			/// <summary>
			/// void refreshCycleList
			/// </summary>
			private void refreshCycleList() {
				// Rebuilds from the owner's traces and restores the previous selection by
				// reference. If that trace is gone, the list is left with no selection after
				// Clear.
				Chart3DXTrace t = comboBox1.SelectedItem as Chart3DXTrace;
				int selectedIndex = -1;
				isLoading = true;
				comboBox1.BeginUpdate();
				comboBox1.Items.Clear();
				for (int i = 0; i < owner.traces.Count; i++) {
					Chart3DXTrace trace = owner.traces[i];
					comboBox1.Items.Add(trace);
					if (t != null && t == trace) selectedIndex = comboBox1.Items.Count - 1;
				}
				comboBox1.EndUpdate();
				if (selectedIndex >= 0) comboBox1.SelectedIndex = selectedIndex;
				isLoading = false;
			}


			/// <summary>
			/// int _findIndex
			/// </summary>
			/// <param name="cb">ToolStripComboBox cb</param>
			/// <param name="trace">Chart3DXTrace trace</param>
			/// <returns>int</returns>
			private static int _findIndex(ToolStripComboBox cb, Chart3DXTrace trace) {
				// Returns -1 for null or a missing trace, which clears the combo selection when
				// assigned.
				if (trace != null) {
					for (int i = 0; i < cb.Items.Count; i++)
						if (cb.Items[i] == trace) return i;
				}
				return -1;
			}
		}
		#endregion
		#endregion

		#region Context
		/// <summary>
		/// Class Context
		/// </summary>
		private class Context : Object3DXContext {
			/// <summary>
			/// Chart3DXToolStripContainer owner
			/// </summary>
			Chart3DXToolStripContainer owner;

			/// <summary>
			/// float axisXScale
			/// </summary>
			float axisXScale = 1;
			/// <summary>
			/// float axisYScale
			/// </summary>
			float axisYScale = 1;
			/// <summary>
			/// Line line
			/// </summary>
			Line line;
			/// <summary>
			/// int lineColor
			/// </summary>
			int lineColor;
			/// <summary>
			/// Vector2[] axis
			/// </summary>
			Vector2[] axis;
			/// <summary>
			/// GraduationMark[] xMarks
			/// </summary>
			GraduationMark[] xMarks;
			/// <summary>
			/// GraduationMark[] yMarks
			/// </summary>
			GraduationMark[] yMarks;

			/// <summary>
			/// constructor Context
			/// </summary>
			/// <param name="name">string name</param>
			/// <param name="pOwner">Chart3DXToolStripContainer pOwner</param>
			public Context(string name, Chart3DXToolStripContainer pOwner) : base(name, new View3DX()) {
				// The viewer fills its parent; the initial size only applies until docking lays it
				// out.
				viewer.Size = new System.Drawing.Size(100, 100);
				viewer.Dock = DockStyle.Fill;
				owner = pOwner;
			}

			/// <summary>
			/// void Activate
			/// </summary>
			public void Activate() {
				// Binds the viewer to this context once, then draws at once.
				if (viewer.Context != this) viewer.Context = this;
				viewer.Render(this);
			}

			/// <summary>
			/// void TriggerChartLoad
			/// </summary>
			public void TriggerChartLoad() {
				// loadChart calls this after hiding the fly-ins and before the Reset button's
				// handler zooms to the new chart.
				inhibitCameraMove = true;
			}

			/// <summary>
			/// void Render
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="sprite">Sprite sprite</param>
			public override void Render(Device dev, Sprite sprite) {
				// The base scene is drawn first, then the owner's traces. The grid is built lazily
				// on the first render after construction or Reset, because its geometry needs the
				// device viewport.
				base.Render(dev, sprite);
				owner.render(dev, sprite);
				if (line == null) {
					bulidLineInfo(dev);
					line = new Line(dev);
					line.GlLines = false;
					line.Width = 1;
					getGridText();
				}
				// The grid and its labels are drawn only while the preference is on. Mark arrays
				// exist only when their configured count is above zero.
				if (UserPreferences.ChartGridEnable) {
					line.Draw(axis, lineColor);
					if (xMarks != null && xMarks.Length > 0) {
						for (int i = 0; i < xMarks.Length; i++) 
							xMarks[i].Text.Render(dev, sprite, this);
					}
					if (yMarks != null && yMarks.Length > 0) {
						for (int i = 0; i < yMarks.Length; i++)
							yMarks[i].Text.Render(dev, sprite, this);
					}
				}
			}

			/// <summary>
			/// void Reset
			/// </summary>
			public override void Reset() {
				// Disposing and nulling the line makes the next Render call bulidLineInfo again,
				// which picks up new grid colours and tick counts. Each trace is reset as well.
				base.Reset();
				if (line != null) line.Dispose();
				line = null;
				for (int i = 0; i < owner.traces.Count; i++)
					owner.traces[i].Reset();
			}

			/// <summary>
			/// void OnCameraMoved
			/// </summary>
			public override void OnCameraMoved() {
				// The marks have fixed screen positions. When the camera moves, the world values
				// under them change, so the labels are recomputed.
				getGridText();
			}

			/// <summary>
			/// void CameraZoomAll
			/// </summary>
			public override void CameraZoomAll() {
				// For example, with x 0..120 and y 0..100, w = 120 and h = 100, so the centre is
				// (60, 50) and the camera Z is 1.10625 * 120 = 132.75. A positive ChartYDefault
				// overrides the top. When the list is empty the guard fails and the camera keeps
				// its position.
				RotateReset();
				float minX = owner.minX;
				float maxX = owner.maxX;
				float minY = owner.minY;
				float maxY = owner.maxY;
				if (UserPreferences.ChartYDefault > 0) maxY = UserPreferences.ChartYDefault;
				if (minX < maxX && minY < maxY) {
					ScaleTo(1, 1);

					// set up camera
					float w = maxX - minX;
					float h = maxY - minY;
					float x = (minX + w * 0.5f);
					float y = (minY + h * 0.5f);
					this.CameraPositionZ = 1.10625f * w;
					// The view region is read with the camera at the new Z and a 1:1 scale. The y
					// scale is then set so the data height fills 85% of the visible height.
					RegionF rgn = ViewRegion;

					float rh = rgn.Height / h * 0.85f;
					ScaleTo(1, rh);
					CameraMoveTo(x, y, this.cameraPos.Z);
				}
			}

			/// <summary>
			/// void CameraZoomBestFit
			/// </summary>
			public override void CameraZoomBestFit() {
				// Keeps the camera's X and Z and refits only y, to the data inside the visible x
				// range. The sentinel checks skip the refit when no trace contributed.
				ScaleTo(1, 1);
				RegionF rgn = ViewRegion;
				float minY = owner.getMinimumY(rgn.Left, rgn.Right);
				float maxY = owner.getMaximumY(rgn.Left, rgn.Right);
				if (minY < float.MaxValue && maxY > float.MinValue && minY < maxY) {
					float h = maxY - minY;
					float y = (minY + h * 0.5f);
					float rh = rgn.Height / h * 0.85f;
					ScaleTo(1, rh);
					CameraMoveTo(this.cameraPos.X, y, this.cameraPos.Z);
				}
			}

			/// <summary>
			/// void CameraZoomToArea
			/// </summary>
			/// <param name="area">Rectangle  area</param>
			public override void CameraZoomToArea(System.Drawing.Rectangle area) {
				// Drags of 5 px or less in either direction are ignored. World y is taken as top
				// minus bottom, because screen y grows downward while world y grows upward.
				if (area.Width > 5 && area.Height > 5) {
					Vector3 tl = this.ConvertScreenToWorld(area.X, area.Y);
					Vector3 br = this.ConvertScreenToWorld(area.Right, area.Bottom);
					Vector3 ctr = this.ConvertScreenToWorld(area.X + area.Width / 2, area.Y + area.Height / 2);
				
					// set up camera
					this.ScaleTo(1, 1);
					float aw = br.X - tl.X;
					float ah = tl.Y - br.Y;
					// Z follows the selected width with a slightly smaller factor than
					// CameraZoomAll, and y is then scaled so the area fills 85% of the height.
					this.CameraPositionZ = aw * 1.0625f;
					RegionF rgn = ViewRegion;
					float rh = rgn.Height / ah * 0.85f;
					ScaleTo(1, rh);
					CameraMoveTo(ctr.X, ctr.Y, cameraPos.Z);
				}
			}

			/// <summary>
			/// bool MouseMove
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="e">MouseEventArgs  e</param>
			/// <returns>bool</returns>
			public override bool MouseMove(Device dev, MouseEventArgs e) {
				// Cursor world x goes to the owner. Returning true asks for a backdrop render, so
				// the cursor text follows every move.
				owner.viewMouseMove(FlatScreenToWorldX(e.X), e.Location);
				return true; // backdrop scene render request
			}

			/// <summary>
			/// bool MouseDown
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="e">MouseEventArgs  e</param>
			/// <returns>bool</returns>
			public override bool MouseDown(Device dev, MouseEventArgs e) {
				owner.viewMouseDown(e);
				return false; // no backdrop scene render request
			}

			/// <summary>
			/// bool MouseHover
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="point">Point  point</param>
			/// <returns>bool</returns>
			public override bool MouseHover(Device dev, Point point) {
				owner.viewMouseHover(point);
				return false; // no backdrop scene render request
			}

			/// <summary>
			/// bool MouseLeave
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="e">EventArgs e</param>
			/// <returns>bool</returns>
			public override bool MouseLeave(Device dev, EventArgs e) {
				owner.viewMouseLeave(e);
				return false; // no backdrop scene render request
			}

			/// <summary>
			/// bool HasFlyIn
			/// </summary>
			/// <param name="flyinType">E3DXFlyIn flyinType</param>
			/// <returns>bool</returns>
			public override bool HasFlyIn(E3DXFlyIn flyinType) {
				// Only the top fly-in is reported as present.
				return flyinType == E3DXFlyIn.Top;
			}

			/// <summary>
			/// void ShowFlyInMenu
			/// </summary>
			/// <param name="flyinType">E3DXFlyIn flyinType</param>
			public override void ShowFlyInMenu(E3DXFlyIn flyinType) {
				if (flyinType == E3DXFlyIn.Top) {
				}
			}

			/// <summary>
			/// void HideFlyIns
			/// </summary>
			public override void HideFlyIns() {
				// Hides the side and top panels of the owner container.
				owner.LeftToolStripPanelVisible = false;
				owner.RightToolStripPanelVisible = false;
				owner.TopToolStripPanelVisible = false;
			}

			/// <summary>
			/// LeftMouseAction DragType
			/// </summary>
			public override LeftMouseAction DragType {
				// The left drag action follows the preference: drag traces or zoom to an area.
				get { return UserPreferences.ChartDragTraces ? LeftMouseAction.DragTraces : LeftMouseAction.ZoomArea; }
			}

			/// <summary>
			/// Each mark is unprojected from its fixed screen point through the current camera. The
			/// label shows the world X (x marks) or world Y (y marks) to one decimal, and both ends
			/// of Axis move to that world point. Nothing happens until bulidLineInfo has created
			/// the line.
			/// </summary>
			private void getGridText() {
				if (line != null) {
					Vector3 v;
					if (xMarks != null && xMarks.Length > 0) {
						for (int i = 0; i < xMarks.Length; i++) {
							v.X = xMarks[i].X;
							v.Y = xMarks[i].Y;
							v.Z = 0;
							v.Unproject(viewer.ScreenDevice.Viewport, mCameraProjection, mCameraView, Matrix.Identity);
							xMarks[i].Text.Text = v.X.ToString("F1");
							xMarks[i].Axis[1].X = xMarks[i].Axis[0].X = v.X;
							xMarks[i].Axis[1].Y = xMarks[i].Axis[0].Y = v.Y;
						}
					}
					if (yMarks != null && yMarks.Length > 0) {
						for (int i = 0; i < yMarks.Length; i++) {
							v.X = yMarks[i].X;
							v.Y = yMarks[i].Y;
							v.Z = 0;
							v.Unproject(viewer.ScreenDevice.Viewport, mCameraProjection, mCameraView, Matrix.Identity);
							yMarks[i].Text.Text = v.Y.ToString("F1");
							yMarks[i].Axis[1].X = yMarks[i].Axis[0].X = v.X;
							yMarks[i].Axis[1].Y = yMarks[i].Axis[0].Y = v.Y;
						}
					}
				}
			}	
			/// <summary>
			/// For a viewport of 800 by 600 at X 0: width 700.25, height 525, left 50, right
			/// 750.25, bottom 575, top 50. axis is the L-shaped frame through top-left, bottom-left
			/// and bottom-right.
			/// </summary>
			private void bulidLineInfo(Device dev) {
				lineColor = UserPreferences.ChartGridColor.ToArgb();
				axis = new Vector2[3];

				float margins = 25f;
				float width = dev.Viewport.Width - margins * 4 + 0.25f; // values if altered MUST correspond to converter 1,2,5 scaling
				float height = dev.Viewport.Height - margins * 3; // do not use height of scene
				float left = dev.Viewport.X + margins * 2;
				float right = left + width;
				float bottom = dev.Viewport.Height - margins;
				float top = bottom - height;
				axis[0] = new Vector2(left, top);
				axis[1] = new Vector2(left, bottom);
				axis[2] = new Vector2(right, bottom);
				axisXScale = (dev.Viewport.Width) / width;
				axisYScale = (dev.Viewport.Height) / height;
				// Mark depth spans all cycles at the configured spacing, or 5000 when no chart is
				// loaded.
				float depth = owner.recorder != null ? owner.recorder.CycleCount * UserPreferences.ChartTraceSpacing : 5000f;

				// Mark count plus one gives ticks at both ends. For example, 4 marks on width
				// 700.25 step 175.0625, giving x at 50, 225.06, 400.13, 575.19 and 750.25.
				if (UserPreferences.ChartXGradMarks > 0) {
					int qty = (int)UserPreferences.ChartXGradMarks;
					this.xMarks = new GraduationMark[qty + 1];
					float x_inc = width / qty;
					float draw_x = left;
					float draw_y = bottom;
					for (int i = 0; i < this.xMarks.Length; ) {
						// Labels sit 12 px left of and 5 px below each x tick.
						xMarks[i++] = new GraduationMark(draw_x - 12, draw_y + 5, depth, draw_x, draw_y);
						draw_x += x_inc;
					}
				}
				if (UserPreferences.ChartYGradMarks > 0) {
					int qty = (int)UserPreferences.ChartYGradMarks;
					this.yMarks = new GraduationMark[qty + 1];
					float y_inc = height / qty;
					float draw_x = left;
					float draw_y = bottom;
					for (int i = 0; i < this.yMarks.Length; ) {
						// Labels sit 35 px left of and 10 px above each y tick, and the ticks
						// climb from the bottom by y_inc.
						yMarks[i++] = new GraduationMark(draw_x - 35, draw_y - 10, depth, draw_x, draw_y);
						draw_y -= y_inc;
					}
				}
			}
			private void buildVertexInfo(Device dev) {
			}
			/// <summary>
			/// Class GraduationMark
			/// </summary>
			private class GraduationMark {
				/// <summary>
				/// contructor GraduationMark
				/// </summary>
				/// <param name="x">float x</param>
				/// <param name="y">float y</param>
				/// <param name="depth">float depth</param>
				/// <param name="sX">float sX</param>
				/// <param name="sY">float sY</param>
				public GraduationMark(float x, float y, float depth, float sX, float sY) {
					// X and Y keep the screen point that getGridText unprojects. Axis starts in
					// screen units from z 0 to depth, and getGridText overwrites its x and y with
					// world values.
					this.X = sX;
					this.Y = sY;
					this.Text = new Object3DXString("|", UserPreferences.ChartGridColor, new PointF(x, y));
					this.Axis = new Vector3[2];
					this.Axis[0] = new Vector3(sX, sY, 0);
					this.Axis[1] = new Vector3(sX, sY, depth);
				}
				/// <summary>
				/// float X
				/// </summary>
				public float X;
				/// <summary>
				/// float Y
				/// </summary>
				public float Y;
				/// <summary>
				/// Object3DXString Text
				/// </summary>
				public Object3DXString Text;
				/// <summary>
				/// Vector3[] Axis
				/// </summary>
				public Vector3[] Axis;
			}

		}
		#endregion


		/// <summary>
		/// void toolStripMenuItemShowDots_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemShowDots_Click(object sender, System.EventArgs e) {
			// Switches the whole recorder between points and lines. The Opening handler labels the
			// item with the mode it would switch to.
			if (recorder != null) {
				recorder.IsPointsOnly = !recorder.IsPointsOnly;
				context3D.Render();
			}
		}

		/// <summary>
		/// void toolStripMenuItemAnalysisToReport_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemAnalysisToReport_Click(object sender, System.EventArgs e) {
			// The report follows the selected cycle and the current simulation mode. A null report
			// opens no window.
			if (recorder != null) {
				if (selectedCycleIndex >= 0) {
					AnalysisReportGroup agroup = recorder[selectedCycleIndex].GetReport(isSimulation);
					AnalysisReportFormatting.EntireReport report = AnalysisReportFormatting.CreateReportObject(agroup);
					if (report != null) {
						ReportDocument doc = report.BuildSingleton();
						FormSingleAnalysis rp = new FormSingleAnalysis(recorder.ToString(), doc);
						Misc.CenterWindow(rp);
					}
				}
			}
		}

		/// <summary>
		/// void toolStripMenuItemDelete_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemDelete_Click(object sender, System.EventArgs e) {
			// A cycle still being recorded cannot be deleted while polling. Only the selected
			// trace is removed, and its cycle leaves the recorder only when that trace was the
			// cycle's last.
			if (recorder != null && selectedTraceIndex >= 0) {
				if (isPolling && recorder.IsLiveCycle(traces[selectedTraceIndex].Trace.Cycle))
					MessageBox.Show("Cannot delete chart in progress", "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					delTrace(traces[selectedTraceIndex]);
			}
		}

		/// <summary>
		/// void selectChartByCommentToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void selectChartByCommentToolStripMenuItem_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// void toolStripMenuItemSelByNumber_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemSelByNumber_Click(object sender, System.EventArgs e) {
			// The device can supply its own word for "chart". The dialog's Index is one-based, so
			// 1 is subtracted before indexing the recorder.
			string chartText = this.iApp != null ? iApp.WordReplaceChart : null;
			if (string.IsNullOrEmpty(chartText)) chartText = "Chart";
			string titleSrt = string.Format("Select {0}", chartText);
			DialogCycleSelect page = new DialogCycleSelect(titleSrt, selectedCycleIndex, recorder);
			if (Misc.CenterDialog(page) == DialogResult.OK)
				setSelectedTrace(recorder[page.Index - 1]);
		}

		/// <summary>
		/// void toolStripMenuItemDumpSamples_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemDumpSamples_Click(object sender, System.EventArgs e) {
			// Copies the selected trace's samples to the clipboard as tab-separated lines, with
			// the trace name first. Each line's trailing tab is removed before its newline, so a
			// simulated row reads like "12.5\t12.4".
			if (selectedTraceIndex >= 0) {
				StringBuilder b = new StringBuilder();
				Chart3DXTrace trace = traces[selectedTraceIndex];
				b.AppendFormat("{0}\t", trace.Trace.Name);
				b.Remove(b.Length - 1, 1);
				b.Append("\n");
				int count = trace.SampleCount;
				for (int i = 0; i < count; i++) {
					if (isSimulation && trace.SimData != null)
						b.AppendFormat("{0}\t{1}\t", trace.Trace[i], trace.SimData[i]);
					else b.AppendFormat("{0}\t", trace.Trace[i]);
					b.Remove(b.Length - 1, 1);
					b.Append("\n");
				}
				Clipboard.Clear();
				Clipboard.SetText(b.ToString(), TextDataFormat.Text);
			}
		}

		/// <summary>
		/// void toolStripMenuItemStreamSelect_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemStreamSelect_Click(object sender, System.EventArgs e) {
			context3D.Render();
		}

		/// <summary>
		/// void toolStripMenuItemFloatCrsText_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemFloatCrsText_Click(object sender, System.EventArgs e) {
			// Only switching back to fixed text re-renders here; floating text is redrawn on the
			// next mouse move.
			UserPreferences.ChartFloatCursorText = !UserPreferences.ChartFloatCursorText;
			if (!UserPreferences.ChartFloatCursorText) context3D.Render();
		}

		/// <summary>
		/// Image getStateImage
		/// </summary>
		/// <param name="state">bool state</param>
		/// <returns>Image</returns>
		private static Image getStateImage(bool state) {
			return state ? Mibedor.ICE.Properties.Resources.button_ok : Mibedor.ICE.Properties.Resources.button_cancel;
		}

		/// <summary>
		/// void doTestToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void doTestToolStripMenuItem_Click(object sender, System.EventArgs e) {
			// Forces the 3D context to the viewer's current client size.
			context3D.Resize(context3D.Viewer.ClientRectangle.Width, context3D.Viewer.ClientRectangle.Height);
		}

		/// <summary>
		/// void viewMouseDown
		/// </summary>
		/// <param name="e">MouseEventArgs  e</param>
		private void viewMouseDown(MouseEventArgs e) {
			// A right click opens the context menu at the cursor; its Opening handler may cancel
			// it.
			if (e.Button == MouseButtons.Right) contextMenuStrip1.Show(Cursor.Position);
		}

		/// <summary>
		/// Hovering over Comment toggles a read-only view of the selected trace's comment: it opens
		/// when hidden and closes when shown. Both are skipped while the comment is being edited.
		/// </summary>
		void toolStripButtonInfo_MouseHover(object sender, EventArgs e) {
			if (recorder == null || selectedTraceIndex < 0) return;
			if (!isToolTipEditing) {
				if (!toolTip.Visible) {
					string[] info = traces[selectedTraceIndex].Comment;
					if (info != null && info.Length > 0) {
						Point loc = new Point(Width / 2, Height / 2);
						showGraphInformationBox(info, loc, false);
					}
				}
				else
					closeUserComment();
			}

		}

		/// <summary>
		/// Leaving the Comment button hides a read-only view, but never an open editor.
		/// </summary>
		void toolStripButtonInfo_MouseLeave(object sender, EventArgs e) {
			if (!isToolTipEditing)
				if (toolTip.Visible) closeUserComment();
		}

		/// <summary>
		/// bool viewMouseMove
		/// </summary>
		/// <param name="fXt">float fXt</param>
		/// <param name="location">Point location</param>
		/// <returns>bool</returns>
		private bool viewMouseMove(float fXt, Point location) {
			// A read-only popup vanishes on the third mouse move after it appeared. That move
			// returns early, without updating the cursor, and asks for a render so the area it
			// covered is repainted.
			if (!isToolTipEditing) {
				if (toolTip.Visible) {
					toolTipMovements++;
					if (toolTipMovements >= 3) {
						toolTip.Visible = false;
						toolTipMovements = 0;
						ContentPanel.Focus();
						return true; // return to force render of backdrop scene
					}
				}
			}
			mousePoint = location;
			// World x is multiplied by 15 to get a tick position; for example, x 12.3 gives 184
			// after truncation, and every trace updates its value at that tick.
			int x = (int) (fXt * 15);
			for (int i = 0; i < traces.Count; i++)
				traces[i].SetMouseTicks(x, isSimulation);
			csrTime = string.Format("t:{0:F1}", fXt);

			return false; // do not return to force render of backdrop scene
		}

		/// <summary>
		/// void viewMouseLeave
		/// </summary>
		/// <param name="e">EventArgs  e</param>
		private void viewMouseLeave(EventArgs e) {
			// A null csrTime stops render from drawing the cursor text block.
			csrTime = null;
		}

		/// <summary>
		/// void viewMouseHover
		/// </summary>
		/// <param name="point">Point point</param>
		private void viewMouseHover(Point point) {
			// Pop-ups need the Pop-ups toggle on, a loaded recorder and a selected trace. The
			// information comes from the recorder for the trace's ordinal at the tick under the
			// mouse, and is shown anchored at the hover point.
			if (isToolTipEditing) return;
			if (!toolTip.Visible) {
				if (isPopupEnabled && recorder != null && selectedTraceIndex >= 0) {
					Chart3DXTrace t = traces[selectedTraceIndex];
					List<string> infoItems = null;
					int xVal = t.MouseOverTicks;
					string[] info = recorder.Information(t.Trace.Ordinal, xVal, 30, isSimulation, true);
					if (info != null) {
						if (infoItems == null)
							infoItems = new List<string>(info);
						else {
							bool found_val = false;
							for (int j = 0; j < infoItems.Count; j++) {
								if (infoItems[j] == info[0]) {
									found_val = true;
									break;
								}
							}
							if (!found_val) infoItems.AddRange(info);
						}
					}
					if (info != null) showGraphInformationBox(info, point, false);
				}
			}
		}

		/// <summary>
		/// void render
		/// </summary>
		/// <param name="dev">Device dev</param>
		/// <param name="sprite">Sprite sprite</param>
		private void render(Device dev, Sprite sprite) {
			float incX = 0;
			float incZ = 0;
			float incY = 0;
			Matrix trans = Matrix.Translation(0, 0, 0) + Matrix.Scaling(1, 1, 1);
			dev.Transform.World = trans;
        	
			// Fixed cursor text starts at the top-left and stacks downward 12 px per line.
			// Floating text starts just above and left of the mouse and stacks upward.
			bool floatText = UserPreferences.ChartFloatCursorText;
			int mouseTxtX = 0;
			int mouseTxtY = 0;

			if (floatText) {
				mouseTxtX = mousePoint.X - 10;
				mouseTxtY = mousePoint.Y - 12;
			}

			if (csrTime != null) {
				Object3DXString.Render(dev, sprite, mouseTxtX, mouseTxtY, csrTime, Color.White);
				mouseTxtY = floatText ? mouseTxtY - 12 : mouseTxtY + 12;
			}

			// A stale or negative index gives null, so the single, stacked and 3D branches draw
			// nothing.
			Chart3DXTrace trace = selectedTraceIndex >= 0 && selectedTraceIndex < traces.Count ? traces[selectedTraceIndex] : null;
			switch (UserPreferences.ChartLayoutMode) {
				case UserPreferences.AnalysisLayoutMode.InlineSingle:
					// Rewinds to the first trace of the selected cycle and draws that cycle's
					// traces. Each later trace is raised by ChartTraceSpacing, and each gets a
					// cursor text line in its own colour.
					if (trace != null) {
						for (; trace.Previous != null; trace = trace.Previous) { }
						for (; trace != null; trace = trace.Next) {
							trace.Render(dev, sprite, isSimulation, false);
							incY += UserPreferences.ChartTraceSpacing;
							trans.Translate(incX, incY, incZ);
							dev.Transform.World = trans;
							if (csrTime != null) {
								Object3DXString.Render(dev, sprite, mouseTxtX, mouseTxtY, trace.MouseOverTicksText, trace.AssignedColor);
								mouseTxtY = floatText ? mouseTxtY - 12 : mouseTxtY + 12;
							}
						}
					}
					break;
				case UserPreferences.AnalysisLayoutMode.InlineMulti:
					// Cycles sit side by side. Each chain starting at traces[i] is drawn with its
					// traces stacked in y, i advancing once per trace, and the next cycle is
					// shifted right by the first trace's LastSecond. For example, a first cycle
					// ending at 120 puts the second at x 120. This relies on each cycle being a
					// contiguous run starting with its first trace.
					if (traces.Count > 0) {
						for (int i = 0; i < traces.Count; ) {
							trace = traces[i];
							float leftMostInY = trace.LastSecond;
							incY = 0;
							while (trace != null) {
								trans.Translate(incX, incY, incZ);
								dev.Transform.World = trans;
								trace.Render(dev, sprite, isSimulation, false);
								incY += UserPreferences.ChartTraceSpacing;
								trace = trace.Next;
								i++;
							}
							incX += leftMostInY;
						}
					}
					break;
				case UserPreferences.AnalysisLayoutMode.InlineStacked:
					// The selected trace is drawn first. With DisplayAll, every other trace
					// follows, each raised by one more spacing step.
					if (trace != null) {
						trace.Render(dev, sprite, isSimulation, false);
						incY += UserPreferences.ChartTraceSpacing;
						trans.Translate(incX, incY, incZ);
						dev.Transform.World = trans;
						if (csrTime != null) {
							Object3DXString.Render(dev, sprite, mouseTxtX, mouseTxtY, trace.MouseOverTicksText, trace.AssignedColor);
							mouseTxtY = floatText ? mouseTxtY - 12 : mouseTxtY + 12;
						}
					}
					if (toolStripMultiFrame.DisplayAll) {
						for (int i = 0; i < traces.Count; i++) {
							if (i == selectedTraceIndex)
								continue;
							traces[i].Render(dev, sprite, isSimulation, false);
							incY += UserPreferences.ChartTraceSpacing;
							trans.Translate(incX, incY, incZ);
							dev.Transform.World = trans;
							if (csrTime != null) {
								Object3DXString.Render(dev, sprite, mouseTxtX, mouseTxtY, traces[i].MouseOverTicksText, traces[i].AssignedColor);
								mouseTxtY = floatText ? mouseTxtY - 12 : mouseTxtY + 12;
							}
						}
					}
					break;
				case UserPreferences.AnalysisLayoutMode._3DSpace:
					// The selected cycle's chain is drawn at z 0 through the context rotation.
					// Every other cycle goes on its own plane further back by spacing + 20; for
					// example, spacing 30 gives z 0, 50, 100. The found flag stops the selected
					// cycle's own chain from taking a plane.
					if (trace != null) {
						AnalysisCycle c = trace.AnalysisCycle;
						for (; trace.Previous != null; trace = trace.Previous) { }
						incY = 0;
						for (; trace != null; trace = trace.Next) {
							trans.Translate(incX, incY, incZ);
							dev.Transform.World = trans * context3D.MRotation;
							trace.Render(dev, sprite, isSimulation, false);
							incY += UserPreferences.ChartTraceSpacing;
						}
						incZ += UserPreferences.ChartTraceSpacing + 20;

						for (int i = 0; i < traces.Count; ) {
							trace = traces[i];
							incY = 0;
							bool found = false;
							while (trace != null) {
								if (trace.AnalysisCycle == c) {
									trace = trace.Next;
								} else {
									trans.Translate(incX, incY, incZ);
									dev.Transform.World = trans * context3D.MRotation;
									trace.Render(dev, sprite, isSimulation, false);
									incY += UserPreferences.ChartTraceSpacing;
									trace = trace.Next;
									found = true;
								}
								i++;
							}
							if (found)
								incZ += UserPreferences.ChartTraceSpacing + 20;
						}
					}
					break;
			}
			// Simulation overlays are drawn last. When auto-scaled, a ResultTrace sets its own
			// world transform.
			if (isSimulation) {
				if (results[0] != null) results[0].Render(dev, sprite, 0);
				if (results[1] != null) results[1].Render(dev, sprite, 0);
				if (results[2] != null) results[2].Render(dev, sprite, 0);
			}

		}

		/// <summary>
		/// string ToString
		/// </summary>
		/// <returns>string</returns>
		public override String ToString() {
			// The caption comes from the language table, so it follows the UI language.
			return Language.Name(317);
		}
		/// <summary>
		/// Class ResultTrace
		/// </summary>
		private class ResultTrace {
			/// <summary>
			/// constructor ResultTrace
			/// </summary>
			/// <param name="pCtx">Context pCtx</param>
			/// <param name="pColor">int pColor</param>
			public ResultTrace(Context pCtx, int pColor) {
				// Only the context and colour are stored; Set supplies the data later.
				ctx = pCtx;
				color = pColor;
			}

			/// <summary>
			/// void Set
			/// </summary>
			/// <param name="x">float x</param>
			/// <param name="yRange">float yRange</param>
			/// <param name="pZ">float pZ</param>
			/// <param name="values">float[] values</param>
			/// <param name="pAutoScale">bool pAutoScale</param>
			public void Set(float x, float yRange, float pZ, float[] values, bool pAutoScale) {
				// Assigning new values drops the old vertex buffer and vertices. Leading
				// float.MinValue entries are skipped as absent samples, and only the first
				// unbroken run after them is considered.
				Values = values;
				autoScale = pAutoScale;
				z = pZ;
				if (res != null) res.Dispose();
				res = null;
				verticies = null;
				if (values != null) {
					int startIndex = 0;
					while (startIndex < values.Length && values[startIndex] == float.MinValue) startIndex++;
					int endIndex = startIndex;
					while (endIndex < values.Length && values[endIndex] != float.MinValue) endIndex++;
					if (endIndex > startIndex) endIndex--;

					count = endIndex - startIndex - 1;
					if (count > 0) {
						Misc.Statistics stats = Misc.CreateStatistics(values, startIndex, endIndex);
						float offsetv = 0;
						float minv = stats.Minimum;
						float maxv = stats.Maximum;
						float range = maxv - minv;
						// Flat data (range 0) builds no vertices, so nothing is drawn.
						if (range > 0) {
							// Auto-scaling clips to the mean plus or minus a quarter of the
							// standard deviation and then subtracts the mean. For example, a mean
							// of 10 and SD of 4 give the window 9..11; 11.7 clips to 11 and is
							// stored as +1. With yRange 400, scaleY = 400 / (2 * 0.5) = 400.
							if (autoScale) {
								offsetv = stats.Average;
								minv = offsetv - stats.StandardDeviation * 0.25f;
								maxv = offsetv + stats.StandardDeviation * 0.25f;
								range = maxv - minv;
							}
							// x starts at the first valid sample's position and advances 1/15 per
							// sample, matching the tick scale used elsewhere in the chart.
							x += startIndex * (1 / 15f);
							scaleY = yRange / (range * 0.5f);
							verticies = new CustomVertex.PositionColored[count];
							for (int i = 0; i < verticies.Length; i++) {
								float v = values[startIndex++];
								if (v < minv) v = minv;
								else if (v > maxv) v = maxv;
								v -= offsetv;
								verticies[i].X = x;
								verticies[i].Y = v;
								verticies[i].Z = z;
								verticies[i].Color = color;
								x += 1 / 15f;
							}
							count -= 2;
						}
					}
				}
			}

			/// <summary>
			/// void Reset
			/// </summary>
			public void Reset() {
				// Releases only the GPU buffer; the vertices are kept, so the next Render rebuilds
				// the buffer from them.
				if (res != null) res.Dispose();
				res = null;
			}

			/// <summary>
			/// void Render
			/// </summary>
			/// <param name="dev">Device dev</param>
			/// <param name="sprite">Sprite sprite</param>
			/// <param name="xOffset">float xOffset</param>
			public void Render(Device dev, Sprite sprite, float xOffset) {
				if (verticies != null) {
					// The buffer is created lazily on the render device from the stored vertices.
					if (res == null) {
						res = new VertexBuffer(typeof(CustomVertex.PositionColored), verticies.Length, dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
						res.SetData(verticies, 0, LockFlags.None);
					}
					// Translation is applied before scaling, so y' = (y + camY / scaleY) * scaleY
					// = y * scaleY + camY. The curve's zero stays at the camera's y however the
					// view is panned.
					if (autoScale) {
						float camY = ctx.CameraPositionY;
						camY /= scaleY;
						Matrix f0 = Matrix.Translation(xOffset, camY, 0);
						Matrix f1 = Matrix.Scaling(1, scaleY, 1);
						dev.Transform.World = f0 * f1; 
					}
					dev.VertexFormat = CustomVertex.PositionColored.Format;
					dev.SetStreamSource(0, res, 0);
					dev.DrawPrimitives(PrimitiveType.LineStrip, 0, count);
				}
			}

			/// <summary>
			/// float[] Values
			/// </summary>
			public float[] Values;
			/// <summary>
			/// Context ctx
			/// </summary>
			private Context ctx;
			/// <summary>
			/// int color
			/// </summary>
			private int color;
			/// <summary>
			/// CustomVertex.PositionColored[] verticies
			/// </summary>
			private CustomVertex.PositionColored[] verticies = null;
			/// <summary>
			/// int count
			/// </summary>
			private int count;
			/// <summary>
			/// VertexBuffer res
			/// </summary>
			private VertexBuffer res;
			/// <summary>
			/// float scaleY
			/// </summary>
			private float scaleY;
			/// <summary>
			/// float z
			/// </summary>
			private float z;
			/// <summary>
			/// bool autoScale
			/// </summary>
			private bool autoScale;
		}

		/// <summary>
		/// void onChartUpdate
		/// </summary>
		/// <param name="ct">ChartRecorder.ChangeType ct</param>
		/// <param name="asyncObj">object asyncObj</param>
		private void onChartUpdate(ChartRecorder.ChangeType ct, object asyncObj) {
			// A callback with no chart loaded stops polling. Report, event and calibration changes
			// go only to traces of the named cycle. An asyncObj that is not a cycle becomes null,
			// which matches no trace.
			if (recorder == null) {
				setPolling(false);
				return;
			}
			if (ct != ChartRecorder.ChangeType.Closed) {
				AnalysisCycle cycle = asyncObj is AnalysisCycle ? asyncObj as AnalysisCycle : null;
				switch (ct) {
					case ChartRecorder.ChangeType.CalibraionTable:
					case ChartRecorder.ChangeType.TimedEvents:
					case ChartRecorder.ChangeType.Results:
						for (int i = 0; i < traces.Count; i++)
							if (traces[i].Trace.Cycle == cycle) traces[i].OnRxAnalysisInfo(ct);
						break;
					case ChartRecorder.ChangeType.DropCycle:
						// Every trace of the dropped cycle is removed. The colour index then
						// points at the deleted trace's colour, so the next added cycle reuses it.
						if (UserPreferences.ChartLayoutMode == UserPreferences.AnalysisLayoutMode.InlineSingle)
							ColorManager.ResetColorIndex();
						Chart3DXTrace deleted = delTrace(cycle);
						if (deleted != null)
							ColorManager.CurrentColorIndex = ColorManager.GetColorIndex(deleted.AssignedColor);
						break;
					case ChartRecorder.ChangeType.AddCycle:
						addNewCycle(cycle);
						break;
				}
			}
			// Rendered on every callback, Closed included.
			context3D.Render();
		}

		/// <summary>
		/// void onReceiveCoreDataUpdate
		/// </summary>
		/// <param name="dRec">IDeviceSection dRec</param>
		/// <param name="asyncObj">object asyncObj</param>
		private void onReceiveCoreDataUpdate(IDeviceSection dRec, object asyncObj) {
			// The listener added in setPolling. With no chart loaded it stops polling, which also
			// removes this listener.
			if (recorder == null) {
				setPolling(false);
				return;
			}
			updateChartStatusStrip(dRec as ICoreResults);
			if (trendAssist != null) trendAssist.OnRecieveCoreUpdate(dRec as ICoreResults);
		}

		/// <summary>
		/// void updateChartStatusStrip
		/// </summary>
		/// <param name="res">ICoreResults res</param>
		private void updateChartStatusStrip(ICoreResults res) {
			// Live data for a live selection fills the labels from the incoming results. Otherwise
			// a selected cycle's stored report is used. When neither path sets nullData to false,
			// every info label is cleared at the end.
			bool nullData = true;
			if (recorder != null) {
				if (isSelectedTraceLive && res != null) {
					toolStripStatusLabelPurgeText.Text = "Purging";
					if (res is ICoreResultsE) {
						// Two processing slots exist; slot 0 reads AnalysisRuntime1 and any other
						// slot reads AnalysisRuntime2.
						IAnalysisRuntime sr = traces[selectedTraceIndex].Trace.Cycle.ProcessingSlot == 0 ? (res as ICoreResultsE).AnalysisRuntime1 : (res as ICoreResultsE).AnalysisRuntime2;
						IProductStream stream = iApp.GetStream(sr.StreamID);
						if (stream != null) {
							// Ticks are divided by 15 for display, and elapsed time is capped at
							// the total. For example, 1830 and 1800 ticks give 122 and 120, shown
							// as "120 of 120".
							int currSec = sr.Elapsed.Value / 15;
							int totalSec = sr.CycleTicks.Value / 15;
							if (currSec > totalSec) currSec = totalSec;
							toolStripStatusLabelAnalysisTimeInfo.Text = String.Format("{0} of {1}", currSec, totalSec);
							switch (sr.Mode) {
								case edbProductStreamType.Calibration:
								case edbProductStreamType.Baseline:
									toolStripStatusLabelModeInfo.Text = "Calibration";
									break;
								case edbProductStreamType.Reference:
									toolStripStatusLabelModeInfo.Text = "Reference";
									break;
								case edbProductStreamType.Process:
									toolStripStatusLabelModeInfo.Text = "Analyis";
									break;
							}
							// While the running stream is also purging, the label shows the
							// remaining purge ticks as "(-N)"; otherwise it shows the run count.
							if (sr.StreamID == sr.PurgingStream && sr.PurgeTicksRemaining > 0)
								toolStripStatusLabelStreamInfo.Text = String.Format("{0} (-{1})", stream.Name, sr.PurgeTicksRemaining);
							else toolStripStatusLabelStreamInfo.Text = String.Format("{0} ({1} of {2})", stream.Name, sr.CurrentRunCount, sr.TargetRunCount);
							stream = iApp.GetStream(sr.PurgingStream);
							if (stream != null) toolStripStatusLabelPurgeInfo.Text = stream.Name;
							else toolStripStatusLabelPurgeInfo.Text = string.Empty;
							nullData = false;
						}
					} else {
						if (selectedTraceIndex >= 0) {
							int currSec = res.Elapsed.Value / 15;
							int totalSec = res.TotalTicks.Value / 15;
							if (currSec > totalSec) currSec = totalSec;
							toolStripStatusLabelAnalysisTimeInfo.Text = String.Format("{0} of {1}", currSec, totalSec);
							toolStripStatusLabelStreamInfo.Text = res.App.GetStreamTextOnAnalysis(res);
							toolStripStatusLabelPurgeInfo.Text = res.App.GetStreamTextOnPurge(res);
							toolStripStatusLabelModeInfo.Text = res.App.AnalysisStateDesc(res);
							nullData = false;
						} else if (res != null) {
							toolStripStatusLabelDevName.Text = string.Empty;
							toolStripStatusLabelAnalysisTimeInfo.Text = string.Empty;
							toolStripStatusLabelStreamInfo.Text = string.Empty;
							toolStripStatusLabelPurgeInfo.Text = string.Empty;
							toolStripStatusLabelModeInfo.Text = "Halted";
						}
					}
				} else {
					if (selectedTraceIndex >= 0) {
						// Not live: the labels come from the selected cycle's stored report for
						// the current simulation mode. The mode colour follows the stream type
						// through _streamColor.
						AnalysisReportGroup asum = traces[selectedTraceIndex].Trace.Cycle.GetReport(isSimulation);
						if (asum != null) {
							toolStripStatusLabelAnalysisTimeInfo.Text = asum.Results.CycleTicks.Text;
							toolStripStatusLabelStreamInfo.Text = asum.IApp.GetStreamTextOnAnalysis(asum.Results);
							toolStripStatusLabelPurgeText.Text = string.Empty;
							toolStripStatusLabelPurgeInfo.Text = string.Empty;
							toolStripStatusLabelModeInfo.ForeColor = _streamColor(asum.IApp.GetStreamType(asum.Results.StreamID));
							toolStripStatusLabelModeInfo.Text = asum.IApp.AnalysisStateDesc(asum.Results.StreamID, asum.Results.RunEvent, asum.Results.RunIndex, asum.Results.TotalRuns);
							nullData = false;
						}
					}
				}
			}
			if (nullData) {
				toolStripStatusLabelDevName.Text = string.Empty;
				toolStripStatusLabelAnalysisTimeInfo.Text = string.Empty;
				toolStripStatusLabelStreamInfo.Text = string.Empty;
				toolStripStatusLabelPurgeInfo.Text = string.Empty;
				toolStripStatusLabelModeInfo.Text = string.Empty;
			}
		}

		/// <summary>
		/// Color _streamColor
		/// </summary>
		/// <param name="sType">edbProductStreamType sType</param>
		/// <returns>Color</returns>
		private static Color _streamColor(edbProductStreamType sType) {
			// Reference streams are yellow, calibration and baseline streams green, and all others
			// cyan.
			switch (sType) {
				case edbProductStreamType.Reference: return Color.Yellow;
				case edbProductStreamType.Calibration:
				case edbProductStreamType.Baseline: return Color.LawnGreen;
				default: return Color.Cyan;
			}

		}

		/// <summary>
		/// void setPolling
		/// </summary>
		/// <param name="value">bool value</param>
		private void setPolling(bool value) {
			// Only a real change does anything. Starting without a chart creates an empty recorder
			// through loadChart. Because isPolling is still false then, closeChart inside it does
			// not stop polling. Restarting an existing chart terminates its live cycles first, so
			// no cycle keeps running across a gap.
			if (value != isPolling) {
				if (value) {
					if (recorder == null) { // load from connected device
						ChartRecorder t = new ChartRecorder(iApp);
						loadChart(t);
					} else {// restarted polling, terminate any cycles in progress
						for (int i = 0; i < recorder.LiveCycles.Length; i++) recorder.TerminateCycle(i);
					}
					iApp.StartRecordingData(recorder);
					iApp.AddCoreDataListener(new Mibedor.ICE.Devices.UICoreDevice.OnReceiveSharedData(onReceiveCoreDataUpdate), null);
				} else {
					iApp.CancelRecordingDataPoll();
					iApp.RemoveCoreDataListener(new Mibedor.ICE.Devices.UICoreDevice.OnReceiveSharedData(onReceiveCoreDataUpdate));
				}
				// isPolling is updated after the device calls, and then the buttons reflect the
				// new state.
				isPolling = value;
				updateToolStripPresentation();
			}
		}

		/// <summary>
		/// bool SetSimulationMode
		/// </summary>
		/// <param name="value">bool value</param>
		/// <returns>bool</returns>
		public bool SetSimulationMode(bool value) {
			// Simulation can only be on with a selected trace; otherwise it is forced off. The
			// returned value is the mode actually in effect, and overlays are cleared whenever it
			// ends up off.
			if (selectedTraceIndex >= 0) {
				if (isSimulation != value) {
					isSimulation = value;
					if (isSimulation) simDoExecute();
				}
			} else isSimulation = false;
			if (!isSimulation) simClear();
			return isSimulation;
		}

		/// <summary>
		/// void simDoExecute
		/// </summary>
		private void simDoExecute() {
			// Callers ensure a valid selection. A trace without a simulator clears any overlays.
			ATraceSimulator sim = traces[selectedTraceIndex].ExecuteSimulation();
			if (sim != null) {
				RegionF rgn = context3D.ViewRegion;
				// The three result arrays become red, yellow and green overlays, sized to the
				// current view height.
				results[0] = simUpdateResult(results[0], sim.Results1, Color.Red, rgn);
				results[1] = simUpdateResult(results[1], sim.Results2, Color.Yellow, rgn);
				results[2] = simUpdateResult(results[2], sim.Results3, Color.LawnGreen, rgn);
				context3D.Render();
			} else simClear();
		}

		/// <summary>
		/// void simClear
		/// </summary>
		private void simClear() {
			// Releases the GPU buffers, drops all three overlays, and re-renders so they
			// disappear.
			for (int i = 0; i < results.Length; i++) {
				if (results[i] != null) results[i].Reset();
				results[i] = null;
			}
			context3D.Render();
		}

		/// <summary>
		/// ResultTrace simUpdateResult
		/// </summary>
		/// <param name="rt">ResultTrace rt</param>
		/// <param name="data">float[] data</param>
		/// <param name="color">Color color</param>
		/// <param name="region">RegionF region</param>
		/// <returns>ResultTrace</returns>
		private ResultTrace simUpdateResult(ResultTrace rt, float[] data, Color color, RegionF region) {
			// An existing overlay is reused. Data is placed at x 0 and z 0 with auto-scaling. Null
			// data releases the overlay and returns null.
			if (data != null) {
				if (rt == null) rt = new ResultTrace(context3D, color.ToArgb());
				rt.Set(0, region.Height, 0, data, true);
				return rt;
			} else {
				if (rt != null) rt.Reset();
				return null;
			}
		}

		/// <summary>
		/// Also run by loadChart after a chart loads, so every new chart starts fully zoomed out.
		/// </summary>
		private void toolStripButtonChartResetArea_Click(object sender, System.EventArgs e) {
			context3D.CameraZoomAll();
			context3D.Render();
		}

		private void toolStripButtonBestFit_Click(object sender, System.EventArgs e) {
			context3D.CameraZoomBestFit();
			context3D.Render();
		}

		/// <summary>
		/// Only the flag and the icon change; viewMouseHover checks the flag on the next hover.
		/// </summary>
		private void toolStripButtonPopups_Click(object sender, System.EventArgs e) {
			isPopupEnabled = !isPopupEnabled;
			updateToolStripPresentation();
		}

		/// <summary>
		/// void toolStripButtonInfo_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripButtonInfo_Click(object sender, System.EventArgs e) {
			// The first click, or a click while the read-only view is shown, opens the editor. The
			// next click saves and closes. CanUndo is used to detect a change. A change updates
			// the trace comment, saves the recorder, and refreshes both frames and the comment
			// menu.
			if (recorder != null) {
				if (!toolTip.Visible || (toolTip.Visible && toolTip.ReadOnly)) {
					popupUserComment(true);
					if (toolTip.Visible) toolTip.Focus();
				} else {
					if (toolTip.CanUndo) {
						Chart3DXTrace t = traces[selectedTraceIndex];
						t.Trace.Comment = toolTip.Lines;
						recorder.Save();
						toolStripSingleFrame.OnTraceTextChanged(t);
						toolStripMultiFrame.OnTraceTextChanged(t);
						refreshCommentsSelectList();
					}
					closeUserComment();
				}
			}
		}

		/// <summary>
		/// void toolStripButtonRecording_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripButtonRecording_Click(object sender, System.EventArgs e) {
			// Toggles recording on the open recorder; the icon switches between record and power.
			if (recorder != null) {
				recorder.IsRecording = !recorder.IsRecording;
				updateToolStripPresentation();
			}
		}

		/// <summary>
		/// void toolStripButtonPlayPause_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripButtonPlayPause_Click(object sender, System.EventArgs e) {
			// Starting needs the port online; stopping is always allowed.
			if (isPolling)
				setPolling(false);
			else if (CommAPI.PortIsOnline)
				setPolling(true);
		}

		/// <summary>
		/// void toolStripButtonArchives_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripButtonArchives_Click(object sender, System.EventArgs e) {
			// Archives are available only for ClassE devices. The dialog calls
			// AnalysisSelectedForDownload for the chosen analysis.
			if (iApp != null) {
				if (iApp.Link.Class == DeviceClass.ClassE) {
					FormDialogGCArchive a = new FormDialogGCArchive(iApp, this.AnalysisSelectedForDownload);
					Misc.CenterWindow(a);
				}
			}
		}


		/// <summary>
		/// void toolStripSplitButtonRecordingFile_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param> 
		private void toolStripSplitButtonRecordingFile_Click(object sender, System.EventArgs e) {
			// Opening a file is blocked while polling. A loaded file is added to the drop-down as
			// a recent entry, unless the path is already listed or no longer exists.
			if (!isPolling) {
				string fileName = openChartingFileDialog(false);
				if (fileName != null) {
					closeChart();
					ChartRecorder t = openChart(fileName);
					if (t != null) {
						_addFileBasedMenuItem(toolStripSplitButtonRecordingFile.DropDownItems, string.Empty, fileName, new EventHandler(this.toolStripSplitButtonRecordingFileMenuItem_Click), t);
						updateToolStripPresentation();
					}
				}
			}
		}

		/// <summary>
		/// Algorithm: string[] _getFileNames
		/// </summary>
		/// <param name="items">ToolStripItemCollection items</param>
		/// <returns>string[]</returns>
		private static string[] _getFileNames(ToolStripItemCollection items) {
			// Collects the Name of each entry after the first separator, which holds the full path
			// for recent files. Returns null when there are none.
			int index = _getFirstFileNameIndex(items);
			int cnt = 0;
			for (int i = index; i < items.Count; i++)
				if (items[i] is ToolStripMenuItem) cnt++;
			if (cnt > 0) {
				string[] strs = new string[cnt];
				cnt = 0;
				for (int i = index; i < items.Count; i++)
					strs[cnt++] = items[i].Name;
				return strs;
			}
			return null;
		}

		/// <summary>
		/// ToolStripMenuItem _getFileBasedMenuItem
		/// </summary>
		/// <param name="collection">ToolStripItemCollection collection</param>
		/// <param name="filePath">string filePath</param>
		/// <returns>ToolStripMenuItem</returns>
		private static ToolStripMenuItem _getFileBasedMenuItem(ToolStripItemCollection collection, string filePath) {
			// Matches on Name, which holds the full path, so two files with the same base name
			// stay distinct.
			for (int i = _getFirstFileNameIndex(collection); i < collection.Count; i++) 
				if (collection[i].Name == filePath) return collection[i] as ToolStripMenuItem;
			return null;
		}

		/// <summary>
		/// bool _addFileBasedMenuItem
		/// </summary>
		/// <param name="collection">ToolStripItemCollection collection</param>
		/// <param name="preText">string preText</param>
		/// <param name="filePath">string filePath</param>
		/// <param name="callback">EventHandler callback</param>
		/// <param name="t">ChartRecorder t</param>
		/// <returns>bool</returns>
		private static bool _addFileBasedMenuItem(ToolStripItemCollection collection, string preText, string filePath, EventHandler callback, ChartRecorder t) {
			// The caption is preText plus the file name without extension. Name keeps the full
			// path for reopening, and Tag holds the recorder.
			if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
				if (_getFileBasedMenuItem(collection, filePath) == null) {
					ToolStripMenuItem tsmFile = new ToolStripMenuItem(preText + System.IO.Path.GetFileNameWithoutExtension(filePath));
					tsmFile.Name = filePath;
					tsmFile.Tag = t;
					tsmFile.Click += new EventHandler(callback.Invoke);
					collection.Add(tsmFile);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// int _getFirstFileNameIndex
		/// </summary>
		/// <param name="collection">ToolStripItemCollection collection</param>
		/// <returns>int</returns>
		private static int _getFirstFileNameIndex(ToolStripItemCollection collection) {
			// Returns the position after the first separator, or the collection count when there
			// is no separator.
			for (int i = 0; i < collection.Count; i++)
				if (collection[i] is ToolStripSeparator) return i + 1;
			return collection.Count;
		}

		/// <summary>
		/// Gives a separator a name numbered by the index passed in.
		/// </summary>
		private static ToolStripSeparator _createSeparator(int index) {
			ToolStripSeparator sep = new ToolStripSeparator();
			sep.Name = string.Format("toolStripSeparator{0}", index);
			sep.Size = new System.Drawing.Size(229, 6); 
			return sep;
		}

		/// <summary>
		/// void toolStripSplitButtonRecordingFileMenuItem_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripSplitButtonRecordingFileMenuItem_Click(object sender, EventArgs e) {
			// Reopens from the path stored in the item's Name; ignored while polling.
			if (!isPolling) {
				closeChart();
				openChart(((ToolStripMenuItem)sender).Name);
			}
		}


		/// <summary>
		/// void toolStripSplitButtonRecordingFileMenuItemClose_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripSplitButtonRecordingFileMenuItemClose_Click(object sender, System.EventArgs e) {
			// Closes the chart and refreshes the buttons, so recorder-dependent actions turn off.
			closeChart();
			updateToolStripPresentation();
		}

		/// <summary>
		/// void toolStripSplitButtonRecordingFileMenuItemSave_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripSplitButtonRecordingFileMenuItemSave_Click(object sender, EventArgs e) {
			// A recorder with no file path, such as one created for polling or an archive
			// download, goes to Save As.
			if (recorder != null) {
				if (!String.IsNullOrEmpty(recorder.FilePath)) recorder.Save();
				else toolStripMenuItemSaveRecordingFileSaveAs_Click(null, null);
			}
		}

		/// <summary>
		/// void toolStripMenuItemSaveRecordingFileSaveAs_Click
		/// </summary>
		/// <param name="sender">object param</param>
		/// <param name="e">EventArgs  e</param>
		private void toolStripMenuItemSaveRecordingFileSaveAs_Click(object sender, System.EventArgs e) {
			// Save As is blocked while polling and starts from the recorder's current file name.
			if (!isPolling && recorder != null) {
				SaveFileDialog dlg = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
				dlg.FileName = recorder.FileName;
				dlg.CheckFileExists = false;
				dlg.CheckPathExists = true;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					recorder.SaveAs(dlg.FileName);
			}
		}

		/// <summary>
		/// Controls[1] is the layout frame placed by setVisualControls. The multi frame is kept at
		/// least 600 wide, the same as its MinWidth.
		/// </summary>
		private void bottomToolStripPanel_SizeChanged(object sender, EventArgs e) {
			if (BottomToolStripPanel.Controls.Count > 1 && BottomToolStripPanel.Controls[1] is ToolStripMultiFrame) 
				if (BottomToolStripPanel.Controls[1].Width < 600) BottomToolStripPanel.Controls[1].Width = 600;
		}

		/// <summary>
		/// void contextMenuStrip1_Opening
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">CancelEventArgs  e</param>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			// No chart cancels the menu. Each time it opens, captions and tooltips are rewritten
			// from ctxItems. Items 5 to 7 are hidden on every opening, and the separator and dump
			// item at 8 and 9 show only on a master computer.
			ContextMenuStrip ctxSender = (ContextMenuStrip)sender;
			if (recorder != null) {
				string chartText = this.recorder.IAppEnv.WordReplaceChart;
				if (string.IsNullOrEmpty(chartText)) chartText = "Chart";
				string devText = this.recorder.IAppEnv.WordReplaceDevice;
				if (string.IsNullOrEmpty(devText)) devText = "Device";

				// The caption names the mode the click would switch to: "Fixed" while text floats.
				ctxSender.Items[0].Text = UserPreferences.ChartFloatCursorText ? "Curson text - Fixed" : "Curson text - Float";
				ctxSender.Items[0].ToolTipText = ctxItems[0].Desc;
				ctxSender.Items[1].Text = recorder.IsPointsOnly ? "Lines" : "Points";
				ctxSender.Items[1].ToolTipText = ctxItems[1].Desc;
				ctxSender.Items[3].Text = ctxItems[2].Brief;
				ctxSender.Items[3].ToolTipText = ctxItems[2].Desc;
				ctxSender.Items[5].Visible = false;
				ctxSender.Items[5].Text = ctxItems[3].Brief;
				ctxSender.Items[5].ToolTipText = ctxItems[3].Desc;
				ctxSender.Items[6].Visible = false;
				ctxSender.Items[6].Text = ctxItems[4].Brief;
				ctxSender.Items[6].ToolTipText = ctxItems[4].Desc;
				ctxSender.Items[7].Visible = false;
				ctxSender.Items[7].Text = ctxItems[5].Brief;
				ctxSender.Items[7].ToolTipText = ctxItems[5].Desc;
				ctxSender.Items[8].Visible = UserOptions.IsMasterComputer;
				ctxSender.Items[9].Visible = UserOptions.IsMasterComputer;
			} else e.Cancel = true;
		}

		/// <summary>
		/// contextInfo Class
		/// Provide just a simple way of containing text for the context menu
		/// </summary>
		private struct contextInfo {
			/// <summary>
			/// Holds the short caption and tooltip for a context menu entry.
			/// </summary>
			public string Brief;
			public string Desc;
			public contextInfo(string brief, string desc) {
				Brief = brief;
				Desc = desc;
			}
		}

		/// <summary>
		/// contextInfo[] ctxItems
		/// </summary>
		static contextInfo[] ctxItems = new contextInfo[] { 
			new contextInfo("Cursor Text", "Determines if cursor values are in Top Left corner or above cursor"),
			new contextInfo("Display Type", "Display sample points only or draw a line between the sample points"),
			new contextInfo("Analysis Report", "Create Report specific to this Analysis"),
			new contextInfo("Delete Current Analysis", "Removes the current Analysis from this set of archived Analysis"),
			new contextInfo("Select Analysis by Comment", "Move to an Analysis within the archive containing a comment"),
			new contextInfo("Select Analysis by Number", "Move to an Analysis within the archive by an index number") 
		};

		/// <summary>
		/// List&lt;AnalysisReportGroup&gt; getReports 
		/// Gets an array of reports based upon simultion mode for each AnalysisCycle from Oldest to Latest
		/// </summary>
		/// <param name="simulated">bool simulated</param>
		/// <returns>List&lt;AnalysisReportGroup&gt;</returns>
		private List<AnalysisReportGroup> getReports(bool simulated) {
			// Builds reports oldest to newest while inserting at the front, so the list ends up
			// newest first. For example, cycles 0, 1, 2 give [2, 1, 0]. Cycles that are incomplete
			// or have no samples are skipped, though they still advance the progress count.
			List<AnalysisReportGroup> reports = new List<AnalysisReportGroup>();
			if (recorder != null) {
				FormCompletionStatus frm = new FormCompletionStatus("Analysis Processing", recorder.CycleCount);
				frm.Show(this);
				int cmp = 0;
				for (int i = 0; i < recorder.CycleCount; i++) {
					cmp++;
					frm.UpdateProgress(cmp, string.Format("Chart # {0}", cmp));
					AnalysisCycle cycle = recorder[i];
					if (cycle.FlagCompleted && cycle.SampleCount > 0) 
						reports.Insert(0, cycle.GetReport(simulated));
				}
				frm.Close();
			}
			return reports;
		}

		/// <summary>
		/// void updateToolStripPresentation Updates the toolstrip buttons which control this control
		/// </summary>
		private void updateToolStripPresentation() {
			// Archives and Play/Pause need the port online. Record needs the port online and a
			// chart. The file button is locked while polling. The viewing tools need a chart.
			bool isRecorder = recorder != null;

			toolStripGeneral.SuspendLayout();
			
			toolStripButtonArchives.Enabled = CommAPI.PortIsOnline;
			toolStripSplitButtonRecordingFile.Enabled = !isPolling;

			toolStripButtonRecord.Enabled = CommAPI.PortIsOnline & isRecorder;
			toolStripButtonRecord.Image = !isRecorder || !recorder.IsRecording ? Mibedor.ICE.Properties.Resources.record : Mibedor.ICE.Properties.Resources.power;
			toolStripButtonPlayPause.Enabled = CommAPI.PortIsOnline;
			toolStripButtonPlayPause.Image = isPolling ? Mibedor.ICE.Properties.Resources.pause : Mibedor.ICE.Properties.Resources.play;

			toolStripButtonBestFit.Enabled = isRecorder;

			toolStripLabelPopups.Enabled = isRecorder;
			toolStripLabelPopups.Image = !isPopupEnabled ? Mibedor.ICE.Properties.Resources.disable : Mibedor.ICE.Properties.Resources.button_ok;

			toolStripButtonInfo.Enabled = isRecorder;
			toolStripButtonChartResetArea.Enabled = isRecorder;

			toolStripGeneral.ResumeLayout();
		}

		/// <summary>
		/// This method refreshes AssistantWindow. Will be called very often
		/// </summary>
		private void updateAssistWindow() {
			// Only ClassE devices with a selected cycle and an existing report give the assistant
			// content: the calibration table ID and whether the trace can simulate. Any other case
			// resets it with SetContent(0, false). selectedTraceIndex is valid here because
			// updateSelectedTrace sets both indexes together.
			if (trendAssist != null) {
				Boolean assistViable = false;
				if (iApp.Link.Class == DeviceClass.ClassE) {
					if (recorder != null && selectedCycleIndex >= 0) {
						AnalysisCycle ac = recorder[selectedCycleIndex];
						AnalysisReportGroup ar = isSimulation ? ac.SimReport : ac.DeviceReport;
						if (ar != null) {
							trendAssist.SetContent(ar.Results.CalibrationTableID, traces[selectedTraceIndex].CanSimulate);
							assistViable = true;
						}
					}
				}
				if (!assistViable) trendAssist.SetContent(0, false);
			}
		}

		/// <summary>
		/// Method: void refreshCommentsSelectList
		/// In popup menu I have "Go to Sample >" menu item. 
		/// That sub menu is to contain list of SampleComments-s of current exsisting cycles.
		/// </summary>
		private void refreshCommentsSelectList() {
			// One entry is created per trace with a non-empty Brief. The submenu is disabled when
			// no trace has one.
			ToolStripMenuItem sub1 = contextMenuStripItemSelectChartByComment;
			sub1.DropDownItems.Clear();
			for (int i = 0; i < traces.Count; i++) {
				string s = traces[i].Brief;
				if (!string.IsNullOrEmpty(s)) {
					ToolStripMenuItem tsmiSub2 = new ToolStripMenuItem(s);
					tsmiSub2.Tag = traces[i];
					tsmiSub2.Click += new EventHandler(cycle_by_comment_Click);
					sub1.DropDownItems.Add(tsmiSub2);
				}
			}
			sub1.Enabled = sub1.DropDownItems.Count > 0;
		}

		/// <summary>
		/// void cycle_by_comment_Click
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">EventArgs e</param>
		private void cycle_by_comment_Click(object sender, EventArgs e) {
			// Matches by caption text, so when two traces share a Brief the first one in the list
			// is selected.
			if (recorder == null) return;
			ToolStripMenuItem temp = sender as ToolStripMenuItem;
			for (int i = 0; i < traces.Count; i++) {
				if (traces[i].Brief == temp.Text) {
					setSelectedTrace(i);
					break;
				}
			}
		}

	}
}
