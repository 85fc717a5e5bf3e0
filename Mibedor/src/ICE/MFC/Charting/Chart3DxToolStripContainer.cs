/*
 * Shows recorded analysis cycles as traces in a Direct3D view inside a tool strip container, with
 * a status strip, a frame tool strip and a general tool strip docked along the bottom. A
 * ChartRecorder holds the cycles, and each completed cycle is wrapped in a Chart3DXAnalysis kept
 * in the analyses list. selectedAnalysisIndex picks the analysis that the status strip, the
 * comment box, the calibration overlay and the zoom refer to. Cycles arrive in three ways: by
 * opening a chart file, by live polling through the device application's core-data listener, or by
 * a chunked archive download driven by CommAPI.Read replies. The nested Context forwards mouse and
 * camera events to the container and calls its render method on every frame, and render places the
 * traces according to the chart layout preference. Initialize must run after construction and
 * before most other members, because context3D, analysisItems and the context menu items are
 * created there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Drawing;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using static Mibedor.Devices.Hardware.ClassE.Hybrid;
using Mibedor.ICE.MFC.Decorations.DXObjects;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassF;
using static Mibedor.ICE.MFC.Desktop.DeskContent;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Properties;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;
using Application = System.Windows.Forms.Application;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// The public static colors below are read when InitializeComponent builds the controls and
    /// when the hover handlers run. Color is a struct, so each control receives its own copy.
    /// Changing a static color therefore reaches only controls built afterwards and items handled
    /// by a later hover event.
    /// </summary>
    internal class Chart3DXToolStripContainer : ToolStripContainer
    {
        /// <summary>
        /// Text colors for tool strip items. The handlers below apply Color_ButtonTextHover on
        /// enter, Color_ButtonDowTxt on press, Color_ButtonUpTxt on release and Color_UnSelected on
        /// leave.
        /// </summary>
        public static Color Color_ButtonTxt = Color.Black;
        public static Color Color_ButtonEnterTxt = Color.Blue;
        public static Color Color_ButtonUpTxt = Color.Blue;
        public static Color Color_ButtonDowTxt = Color.Blue;

        /// <summary>
        /// Caption labels on the status strip, such as "Mode:" and "Time:", use
        /// Color_DisplayLabelNames. The value labels beside them use Color_DisplayLabelText.
        /// </summary>
        public static Color Color_DisplayLabelNames = Color.Black;
        public static Color Color_DisplayLabelText = Color.Blue;

        /// <summary>
        /// Color_ChromViewerScreen paints the content panel behind the 3D viewer.
        /// Color_BomttomcontainerBackColor paints both the bottom tool strip panel and the status
        /// strip on it.
        /// </summary>
        public static Color Color_ChromViewerScreen = Color.White;
        /// <summary>
        /// ColorTranslator.FromHtml parses the hex string once, when the type is first used.
        /// </summary>
        public static Color Color_DisplayLblDisplayContainer = System.Drawing.ColorTranslator.FromHtml("#4472c4");
        public static Color Color_BomttomcontainerBackColor = Color.White;

        /// <summary>
        /// Color is a struct, so this copies Color_ButtonTxt at type load. Later changes to
        /// Color_ButtonTxt do not reach it.
        /// </summary>
        public static Color Color_UnSelected = Color_ButtonTxt;
        /// <summary>
        /// Applied by ToolStripItem_MouseEnter.
        /// </summary>
        public static Color Color_ButtonTextHover = Color.Blue;
        /// <summary>
        /// Shared hover handlers; sender must be a ToolStripItem.
        /// </summary>
        public static void ToolStripItem_MouseLeave(object sender, EventArgs e)
        {
            // The as cast yields null for a sender that is not a ToolStripItem, and the assignment
            // on the next line then throws NullReferenceException. The other three handlers behave
            // the same way.
            ToolStripItem currentCtrl = sender as ToolStripItem;
            // After a click, MouseUp leaves the item in Color_ButtonUpTxt. This handler is what
            // returns the item to Color_UnSelected once the pointer leaves.
            currentCtrl.ForeColor = Color_UnSelected;
        }
        public static void ToolStripItem_MouseEnter(object sender, EventArgs e)
        {
            ToolStripItem currentCtrl = sender as ToolStripItem;
            currentCtrl.ForeColor = Color_ButtonTextHover;
        }
        public static void ToolStripItem_MouseUp(object sender, MouseEventArgs e)
        {
            ToolStripItem currentCtrl = sender as ToolStripItem;
            // Enter, press and release all default to blue. With the stock colors, leaving the
            // item is therefore the only visible change.
            currentCtrl.ForeColor = Color_ButtonUpTxt;
        }
        public static void ToolStripItem_MouseDown(object sender, MouseEventArgs e)
        {
            ToolStripItem currentCtrl = sender as ToolStripItem;
            currentCtrl.ForeColor = Color_ButtonDowTxt;
        }

        private IContainer components = null;

        /// <summary>
        /// The device application passed to Initialize. It stays null until then, and
        /// OnCreateControl treats a non-null value as the sign that context3D has been created.
        /// </summary>
        private Mibedor.Devices.IDeviceApplication iApp;
        /// <summary>
        /// The open chart's recorder, or null when no chart is open. loadChart installs it and
        /// closeChart clears it. The class F archive path can also create one directly. Most
        /// handlers return early while it is null.
        /// </summary>
        private ChartRecorder recorder = null;
        /// <summary>
        /// One entry per loaded cycle. selectedAnalysisIndex indexes this list, with -1 meaning
        /// none.
        /// </summary>
        private List<Chart3DXAnalysis> analyses = new List<Chart3DXAnalysis>();
        /// <summary>
        /// Calibration overlay for the selected analysis. There is no separate calibration flag.
        /// isCalibration reads whether this object currently holds an analysis, so the object's
        /// state is the calibration on/off state.
        /// </summary>
        private Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXCalibrate analysisItems;
        /// <summary>
        /// The Direct3D context that owns the viewer control. It calls back into render and into
        /// the view mouse handlers of this container.
        /// </summary>
        private Chart3DXToolStripContainer.Context context3D;
        /// <summary>
        /// The three tool strips are built in InitializeComponent with this container as owner.
        /// setVisualControls decides which of the two frame strips sits on the bottom panel for the
        /// current layout.
        /// </summary>
        private Chart3DXToolStripGeneralTORRADOR toolStripGeneral;
        private Chart3DXToolStripSingleFrameTORRADOR toolStripSingleFrame;
        private Chart3DXToolStripMultiFrame toolStripMultiFrame;
        /// <summary>
        /// A TextBox used as a pop-up box for comments and hover text. It starts hidden. ReadOnly
        /// true means view mode and ReadOnly false means edit mode, and several handlers branch on
        /// that difference.
        /// </summary>
        private TextBox toolTip;

        /// <summary>
        /// Overlay slots drawn in calibration when diagnostics are on. simClear resets and empties
        /// them.
        /// </summary>
        private DiagnosticTrace[] results = new DiagnosticTrace[3];

        /// <summary>
        /// Changed only inside updateSelectedAnalysis. Its values are -1 or an index into analyses.
        /// Deletions step it back so that it stays within the shortened list.
        /// </summary>
        private int selectedAnalysisIndex = -1;
        /// <summary>
        /// Toggled by the pop-ups button. viewMouseHover shows hover text only while this is true.
        /// </summary>
        private bool isPopupEnabled = false;
        /// <summary>
        /// Toggled from the context menu. render draws the diagnostic slots only while this is on
        /// and calibration is active.
        /// </summary>
        private bool isDiagnosticsEnabled = false;
        /// <summary>
        /// Written only at the end of setPolling, after the start or stop work is done. Several
        /// file and menu handlers refuse to act while it is true.
        /// </summary>
        private bool isPolling = false;
        /// <summary>
        /// Last mouse position over the viewer, stored by viewMouseMove. render anchors floating
        /// cursor text to it.
        /// </summary>
        private Point mousePoint;
        /// <summary>
        /// Number of mouse moves seen while a read-only box is visible. showGraphInformationBox and
        /// the auto-hide both set it back to 0.
        /// </summary>
        private int toolTipMovements = 0;
        /// <summary>
        /// Cursor time text; null hides the cursor readout and is set on mouse leave.
        /// </summary>
        private string csrTime = null;

        /// <summary>
        /// The context menu items are created in InitializeContextMenu, not in InitializeComponent,
        /// so they stay null until Initialize has run. refreshCommentsSelectList dereferences one
        /// of them, which ties closeChart and loadCycle to that order.
        /// </summary>
        private ToolStripSeparator contextMenuStripSeparator1;
        private ToolStripSeparator contextMenuStripSeparator2;
        private ToolStripSeparator contextMenuStripSeparator3;
        private ToolStripSeparator contextMenuStripSeparator4;
        private ToolStripMenuItem contextMenuStripItemSelectChartByComment;
        private ToolStripMenuItem contextMenuStripItemDeleteChart;
        private ToolStripMenuItem contextMenuStripItemShowDots;
        private ToolStripMenuItem contextMenuStripItemShowReportGroup;
        private ToolStripMenuItem contextMenuStripItemSelectChartByNumber;
        private ToolStripMenuItem contextMenuStripItemDumpSamples;
        private ToolStripMenuItem contextMenuStripMenuItemFloatCrsText;
        private ToolStripMenuItem contextMenuStripMenuItemForceCal;
        private ToolStripMenuItem contextMenuStripMenuItemDiagnostic;
        private ToolStripMenuItem contextMenuStripMeniItemCalHint;

        /// <summary>
        /// contextMenuStrip1 is the chart menu and is refilled every time it opens.
        /// contextMenuStrip2 is filled by analysisItems.SetObjectOptions when the user right-clicks
        /// a calibration item.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;

        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem doTestToolStripMenuItem;
        /// <summary>
        /// The status strip pairs fixed captions with value labels. updateChartStatusStrip writes
        /// the value labels, and a file load borrows the purge pair for load progress text.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStripAnalysisInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDevName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelModeText;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelModeInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAnalysisTimeText;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAnalysisTimeInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStreamText;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStreamInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPurgeText;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPurgeInfo;
        /// <summary>
        /// Hidden except while an archive download is running. The load progress methods show it,
        /// move it and hide it again.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripStatusProgressBarCompletion;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemChartToReports;

        /// <summary>
        /// Disposes the components container when one exists, then lets the base class tear down
        /// the panels and the controls added to them.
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
        /// Builds the bottom status strip, the general and frame tool strips and the hidden comment
        /// box, then sizes and docks the container panels. It also subscribes
        /// RestoreMinimizedScreen_Listner to the static TORRADOR_Callbacks event, so that static
        /// event holds a reference to this instance for as long as the subscription stands. Only
        /// the status strip and the general strip go onto the bottom panel here. setVisualControls
        /// later rebuilds that panel with the frame strip that matches the layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStripAnalysisInfo = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDevName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelModeText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelModeInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelAnalysisTimeText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelAnalysisTimeInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelStreamText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelStreamInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPurgeText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPurgeInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusProgressBarCompletion = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripMenuItemChartToReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripGeneral = new Chart3DXToolStripGeneralTORRADOR(this);
            TORRADOR_Callbacks.RestoreMinimizedScreenEvent += new TORRADOR_Callbacks.RestoreMinimizedScreenDelegate(RestoreMinimizedScreen_Listner);
            this.doTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTip = new System.Windows.Forms.TextBox();
            this.toolStripSingleFrame = new Chart3DXToolStripSingleFrameTORRADOR(this);
            this.toolStripMultiFrame = new Chart3DXToolStripMultiFrame(this);
            this.statusStripAnalysisInfo.SuspendLayout();
            this.BottomToolStripPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStripAnalysisInfo
            // 
            this.statusStripAnalysisInfo.BackColor = Color_BomttomcontainerBackColor;
            this.statusStripAnalysisInfo.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStripAnalysisInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripStatusLabelDevName,
                this.toolStripStatusLabelModeText,
                this.toolStripStatusLabelModeInfo,
                this.toolStripStatusLabelAnalysisTimeText,
                this.toolStripStatusLabelAnalysisTimeInfo,
                this.toolStripStatusLabelStreamText,
                this.toolStripStatusLabelStreamInfo,
                this.toolStripStatusLabelPurgeText,
                this.toolStripStatusLabelPurgeInfo,
                this.toolStripStatusProgressBarCompletion});
            this.statusStripAnalysisInfo.Location = new System.Drawing.Point(0, 0);
            this.statusStripAnalysisInfo.Name = "statusStrip2";
            this.statusStripAnalysisInfo.Size = new System.Drawing.Size(989, 22);
            this.statusStripAnalysisInfo.SizingGrip = false;
            this.statusStripAnalysisInfo.TabIndex = 4;
            this.statusStripAnalysisInfo.Text = "statusStrip2";
            // 
            // toolStripStatusLabelDevName
            // 
            this.toolStripStatusLabelDevName.ForeColor = Color_DisplayLabelText;
            this.toolStripStatusLabelDevName.Name = "toolStripStatusLabelDevName";
            this.toolStripStatusLabelModeText.Size = new System.Drawing.Size(81, 17);
            this.toolStripStatusLabelModeText.Text = string.Empty;
            // 
            // toolStripStatusLabelModeText
            // 
            this.toolStripStatusLabelModeText.ForeColor = Color_DisplayLabelNames;
            this.toolStripStatusLabelModeText.Name = "toolStripStatusLabelModeText";
            this.toolStripStatusLabelModeText.Size = new System.Drawing.Size(41, 17);
            this.toolStripStatusLabelModeText.Text = "Mode:";
            // 
            // toolStripStatusLabelModeInfo
            // 
            this.toolStripStatusLabelModeInfo.AutoSize = false;
            this.toolStripStatusLabelModeInfo.ForeColor = Color_DisplayLabelText;
            this.toolStripStatusLabelModeInfo.Name = "toolStripStatusLabelMode";
            this.toolStripStatusLabelModeInfo.Size = new System.Drawing.Size(60, 17);
            this.toolStripStatusLabelModeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelAnalysisTimeText
            // 
            this.toolStripStatusLabelAnalysisTimeText.ForeColor = Color_DisplayLabelNames;
            this.toolStripStatusLabelAnalysisTimeText.Name = "toolStripStatusLabelTm";
            this.toolStripStatusLabelAnalysisTimeText.Size = new System.Drawing.Size(37, 17);
            this.toolStripStatusLabelAnalysisTimeText.Text = "Time:";
            // 
            // toolStripStatusLabelAnalysisTimeInfo
            // 
            this.toolStripStatusLabelAnalysisTimeInfo.AutoSize = false;
            this.toolStripStatusLabelAnalysisTimeInfo.ForeColor = Color_DisplayLabelText;
            this.toolStripStatusLabelAnalysisTimeInfo.Name = "toolStripStatusLabelAnalysisTime";
            this.toolStripStatusLabelAnalysisTimeInfo.Size = new System.Drawing.Size(80, 17);
            this.toolStripStatusLabelAnalysisTimeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelStreamText
            // 
            this.toolStripStatusLabelStreamText.ForeColor = Color_DisplayLabelNames;
            this.toolStripStatusLabelStreamText.Name = "toolStripStatusLabelRStrm";
            this.toolStripStatusLabelStreamText.Size = new System.Drawing.Size(55, 17);
            this.toolStripStatusLabelStreamText.Text = "Running:";
            // 
            // toolStripStatusLabelStreamInfo
            // 
            this.toolStripStatusLabelStreamInfo.AutoSize = false;
            this.toolStripStatusLabelStreamInfo.ForeColor = Color_DisplayLabelText;
            this.toolStripStatusLabelStreamInfo.Name = "toolStripStatusLabelStream";
            this.toolStripStatusLabelStreamInfo.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabelStreamInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelPurgeText
            // 
            this.toolStripStatusLabelPurgeText.ForeColor = Color_DisplayLabelNames;
            this.toolStripStatusLabelPurgeText.Name = "toolStripStatusLabelPrg";
            this.toolStripStatusLabelPurgeText.Size = new System.Drawing.Size(52, 17);
            this.toolStripStatusLabelPurgeText.Text = "Purging:";
            // 
            // toolStripStatusLabelPurgeInfo
            // 
            this.toolStripStatusLabelPurgeInfo.AutoSize = false;
            this.toolStripStatusLabelPurgeInfo.ForeColor = Color_DisplayLabelText;
            this.toolStripStatusLabelPurgeInfo.Name = "toolStripStatusLabelPurgingStream";
            this.toolStripStatusLabelPurgeInfo.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabelPurgeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusProgressBarCompletion
            // 
            this.toolStripStatusProgressBarCompletion.AutoSize = false;
            this.toolStripStatusProgressBarCompletion.ForeColor = System.Drawing.Color.LawnGreen;
            this.toolStripStatusProgressBarCompletion.Minimum = 0;
            this.toolStripStatusProgressBarCompletion.Maximum = 100;
            this.toolStripStatusProgressBarCompletion.Value = 0;
            this.toolStripStatusProgressBarCompletion.Size = new System.Drawing.Size(200, 8);
            this.toolStripStatusProgressBarCompletion.Visible = false;
            // 
            // toolStripMenuItemChartToReports
            // 
            this.toolStripMenuItemChartToReports.Name = "toolStripMenuItemChartToReports";
            this.toolStripMenuItemChartToReports.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemChartToReports.Text = "Chart to Analysis Reports";
            this.toolStripMenuItemChartToReports.ToolTipText = "Send all completed analysis on this chart to Analysis Reports";
            // 
            // doTestToolStripMenuItem
            // 
            this.doTestToolStripMenuItem.Name = "doTestToolStripMenuItem";
            this.doTestToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.doTestToolStripMenuItem.Text = "Do Test";
            this.doTestToolStripMenuItem.Click += new System.EventHandler(this.doTestToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(141, 6);
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.SystemColors.Info;
            this.toolTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.toolTip.Location = new System.Drawing.Point(354, 187);
            this.toolTip.Multiline = true;
            this.toolTip.Name = "toolTip";
            this.toolTip.ReadOnly = true;
            this.toolTip.Size = new System.Drawing.Size(100, 81);
            this.toolTip.TabIndex = 2;
            this.toolTip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.Visible = false;
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.BackColor = Color_BomttomcontainerBackColor;
            this.BottomToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BottomToolStripPanel.Controls.Add(this.statusStripAnalysisInfo);
            this.BottomToolStripPanel.Controls.Add(this.toolStripGeneral);
            this.BottomToolStripPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 465);
            this.BottomToolStripPanel.Name = "";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(989, 79);
            this.BottomToolStripPanel.SizeChanged += new System.EventHandler(this.bottomToolStripPanel_SizeChanged);
            this.BottomToolStripPanel.AutoSize = false;
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = Color_ChromViewerScreen;
            this.ContentPanel.Controls.Add(this.toolTip);
            this.ContentPanel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.ContentPanel.Size = new System.Drawing.Size(989, 465);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.LeftToolStripPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 465);
            this.Name = "Chart3DXViewer";
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightToolStripPanel.Location = new System.Drawing.Point(989, 0);
            this.RightToolStripPanel.Name = "";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 465);
            this.Size = new System.Drawing.Size(989, 544);
            this.Text = "toolStripContainer1";
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(989, 0);
            this.statusStripAnalysisInfo.ResumeLayout(false);
            this.statusStripAnalysisInfo.PerformLayout();
            this.toolStripGeneral.ResumeLayout(false);
            this.toolStripGeneral.PerformLayout();
            this.BottomToolStripPanel.ResumeLayout(false);
            this.BottomToolStripPanel.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static string configFileName
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Chart.ini");
            }
        }

        /// <summary>
        /// Gathers port, polling, recorder and recording state into one call so the general strip
        /// can set its buttons. With no recorder, recording is reported as false. Callers run it
        /// after polling, recording, pop-up, selection or link state changes.
        /// </summary>
        private void updateToolStripPresentation()
        {
            bool recorderIsNotNull = recorder != null;
            bool isRecording = recorderIsNotNull ? recorder.IsRecording : false;

            toolStripGeneral.UpdatePresentation(CommAPI.PortIsOnline, isPolling, recorderIsNotNull, isRecording, isPopupEnabled);
        }

        /// <summary>
        /// Rebuilds the select-by-comment submenu from the analyses list. Callers run it after an
        /// add, a delete, a comment edit or a close, so the submenu matches the list. The Opening
        /// handler offers the submenu only when it has entries.
        /// </summary>
        private void refreshCommentsSelectList()
        {
            ToolStripMenuItem parentMenuItem = contextMenuStripItemSelectChartByComment;

            parentMenuItem.DropDownItems.Clear();

            for (int index = 0; index < analyses.Count; index++)
            {
                string brief = analyses[index].Brief;

                // Only analyses with a non-empty Brief get an entry. The parent is disabled when
                // none qualify.
                if (!string.IsNullOrEmpty(brief))
                {
                    ToolStripMenuItem childMenuItem = new ToolStripMenuItem(brief);

                    // The analysis is stored in Tag, but cycle_by_comment_Click finds the analysis
                    // by matching the item text instead of reading this Tag.
                    childMenuItem.Tag = analyses[index];
                    childMenuItem.Click += new EventHandler(cycle_by_comment_Click);
                    parentMenuItem.DropDownItems.Add(childMenuItem);
                }
            }
            parentMenuItem.Enabled = parentMenuItem.DropDownItems.Count > 0;
        }

        private void cycle_by_comment_Click(object sender, EventArgs e)
        {
            // Nothing happens when no chart is open.
            if (recorder != null)
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                int index;

                // Matches on the menu text, so when two analyses share a Brief the first in the
                // list is selected.
                for (index = 0; index < analyses.Count; index++) if (analyses[index].Brief == menuItem.Text)
                    {
                        SetSelectedAnalysis(index);
                        break;
                    }
            }
        }

        /// <summary>
        /// Only builds the controls. Initialize must follow before the container renders or takes
        /// input, since the 3D context, the calibration items and the context menu are created
        /// there.
        /// </summary>
        public Chart3DXToolStripContainer()
        {
            InitializeComponent();

            // The test item is kept but hidden.
            doTestToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Applies one charting preference change. Every case ends in context3D.Render, so this
        /// expects Initialize to have run.
        /// </summary>
        public void OnChartingChanged(ChartChangeType cType)
        {
            switch (cType)
            {
                case ChartChangeType.GridColor:
                case ChartChangeType.AxisTicks:
                    // Context.Reset disposes the grid line. The next Render rebuilds it with the
                    // current grid color, the current tick counts and the current depth.
                    context3D.Reset();
                    break;
                case ChartChangeType.BkColor:
                    // Only the viewer's background changes. It is rebuilt from the stored ARGB
                    // value of the preference.
                    context3D.Viewer.BackColor = Color.FromArgb(BaseUserPreferences.ChartBackGroundColor.Argb);
                    break;
                case ChartChangeType.YScaling:
                    // A Y scaling change refits the whole chart, both time and value ranges, not
                    // just the visible span.
                    context3D.CameraZoomAll();
                    break;
                case ChartChangeType.Layout:
                    {
                        // Puts the frame strip that matches the new layout on the bottom panel.
                        // This runs even when no chart is open.
                        setVisualControls();

                        if (recorder != null)
                        {
                            // The base colors and the color index are reset so that the
                            // reassignment below starts from a fresh palette position instead of
                            // continuing from the last added cycle.
                            ColorManager.resetBaseColors();
                            ColorManager.ResetColorIndex();

                            // InlineSingle gives every analysis palette color 0. All other layouts
                            // step through the palette from a freshly reset index.
                            bool isInline = BaseUserPreferences.ChartLayoutMode != BaseUserPreferences.AnalysisLayoutMode.InlineSingle;

                            // The colors are reassigned before re-selecting, so the selected
                            // analysis renders with its new color.
                            for (int index = 0; index < analyses.Count; index++) analyses[index].AssignedColor = isInline ? ColorManager.GetNextColor() : ColorManager.GetColor(0);

                            // Called directly rather than through SetSelectedAnalysis, whose
                            // equal-index check would skip the refresh. The current selection
                            // therefore redraws, reapplies calibration and updates both frame
                            // strips with its new color.
                            updateSelectedAnalysis(selectedAnalysisIndex);
                            // Besides dropping the grid geometry, Context.Reset calls Reset on
                            // every analysis and on analysisItems.
                            context3D.Reset();
                        }
                        break;
                    }
                case ChartChangeType.TraceSpacing:
                    // TraceSpacing needs no extra step here, because render reads the spacing
                    // preference on every frame.
                    break;
            }
            // Every change, including TraceSpacing, ends with a redraw.
            context3D.Render();
        }

        /// <summary>
        /// Starts or stops live recording, and a request for the state already in force does
        /// nothing. Starting with no open chart builds a new recorder and installs it through
        /// loadChart. Starting with a chart open reuses its recorder.
        /// </summary>
        private void setPolling(bool value)
        {
            if (value != isPolling)
            {
                if (value)
                {
                    if (recorder == null)
                    {
                        ChartRecorder chartRecorder = new ChartRecorder(iApp);
                        // loadChart begins with closeChart, which calls setPolling(false) only
                        // when isPolling is true. The flag is still false at this point, so no
                        // nested stop runs.
                        loadChart(chartRecorder);
                    }
                    else
                    {
                        // An existing recorder is reused. TerminateCycle runs for every live slot
                        // index before recording starts again.
                        for (int index = 0; index < recorder.LiveCycles.Length; index++) recorder.TerminateCycle(index);
                    }
                    // The listener passes each core-data update to onReceiveCoreDataUpdate, which
                    // refreshes the status strip. The async object is null.
                    iApp.AddCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveCoreDataUpdate), null);
                    iApp.StartRecordingData(recorder);
                }
                else
                {
                    // The recording poll is cancelled before the listener is removed.
                    iApp.CancelRecordingDataPoll();
                    // A new delegate to the same instance method compares equal, so this removes
                    // the listener that was added earlier.
                    iApp.RemoveCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveCoreDataUpdate));
                }
                // isPolling changes only after the start or stop work, which the re-entry note
                // above depends on.
                isPolling = value;
                // Refreshes the general strip so that it reflects the new polling state.
                updateToolStripPresentation();
            }
        }

        /// <summary>
        /// Needs to run before the container is shown or rendered. It binds the device application,
        /// fills the general strip, builds the context menu, creates the calibration items and the
        /// 3D context, then docks the viewer and lays out the bottom panel.
        /// </summary>
        public void Initialize(Mibedor.Devices.IDeviceApplication pIApp)
        {
            iApp = pIApp;

            toolStripGeneral.Initialize();
            // The context menu items are created here. refreshCommentsSelectList and the Opening
            // handler rely on them existing.
            InitializeContextMenu();

            // Changes to either the component list or the event list rerun the simulation.
            analysisItems = new Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXCalibrate(iApp, 
                new Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXCalibrate.OnComponentListChanged(callbackCalibrationListChanged), 
                new Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXCalibrate.OnEventListChanged(callbackCalibrationListChanged));
            // The Context constructor docks its viewer to fill, so the viewer takes the whole
            // content panel once it is added.
            context3D = new Chart3DXToolStripContainer.Context("Charting Context", this);
            context3D.Viewer.BackColor = Color.FromArgb(BaseUserPreferences.ChartBackGroundColor.Argb);
            context3D.Viewer.Visible = true;

            ContentPanel.SuspendLayout();
            ContentPanel.Controls.Add(context3D.Viewer);
            // Index 1 keeps the tooltip text box, added first at index 0, above the 3D viewer.
            ContentPanel.Controls.SetChildIndex(context3D.Viewer, 1);
            ContentPanel.ResumeLayout();

            updateToolStripPresentation();
            LeftToolStripPanelVisible = false;

            // Places the frame strip that matches the current layout preference on the bottom
            // panel.
            setVisualControls();
        }

        /// <summary>
        /// Replaces any open chart with the given recorder. loadChart closes the current chart,
        /// drops the recorder's incomplete cycles and selects the first remaining cycle. A null
        /// recorder just closes the chart.
        /// </summary>
        public void Load(ChartRecorder recorder)
        {
            loadChart(recorder);
        }

        public IDeviceApplication App
        {
            get { return iApp; }
        }

        public void Render()
        {
            context3D.Render();
        }

        public ChartRecorder Recorder
        {
            get { return recorder; }
        }

        /// <summary>
        /// Returns the list itself, not a copy. Entries added or removed through it skip the frame
        /// strip, selection and comment-menu updates that DeleteAnalysis and loadCycle perform.
        /// </summary>
        public List<Chart3DXAnalysis> Analyses
        {
            get { return analyses; }
        }

        /// <summary>
        /// -1 when nothing is selected.
        /// </summary>
        public int SelectedAnalysisIndex
        {
            get { return selectedAnalysisIndex; }
        }

        /// <summary>
        /// Finds the analysis that wraps the given cycle, comparing by reference. A cycle with no
        /// analysis leaves the selection unchanged.
        /// </summary>
        public void SetSelectedAnalysis(ChartRecorder.AnalysisCycle cycle)
        {
            for (int index = 0; index < analyses.Count; index++) if (analyses[index].Source == cycle)
                {
                    SetSelectedAnalysis(index);
                    return;
                }
        }
        /// <summary>
        /// The same search by analysis reference. An analysis not in the list changes nothing.
        /// </summary>
        public void SetSelectedAnalysis(Chart3DXAnalysis analysis)
        {
            for (int index = 0; index < analyses.Count; index++) if (analyses[index] == analysis)
                {
                    SetSelectedAnalysis(index);
                    return;
                }
        }
        /// <summary>
        /// With no recorder, or with a recorder holding no cycles, the index becomes -1 whatever
        /// analyses contains.
        /// </summary>
        public void SetSelectedAnalysis(int analysisIndex)
        {
            // -1 means no selection. An index past the end is clamped to the last entry. Example:
            // with 5 analyses, 9 becomes 4.
            if (recorder == null || recorder.CycleCount == 0) analysisIndex = -1;
            else if (analysisIndex < 0) analysisIndex = -1;
            else if (analysisIndex > analyses.Count - 1) analysisIndex = analyses.Count - 1;

            // Re-selecting the current index does nothing, so there is no re-render and no
            // calibration reset.
            if (analysisIndex != selectedAnalysisIndex) updateSelectedAnalysis(analysisIndex);
        }

        /// <summary>
        /// A null cycle returns null without searching, and so does a cycle that no analysis wraps.
        /// </summary>
        public Chart3DXAnalysis DeleteAnalysis(ChartRecorder.AnalysisCycle cycle)
        {
            Chart3DXAnalysis result = null;

            if (cycle != null)
            {
                bool searchAgain;

                // Each removal shifts the list, so the scan restarts from 0 until no analysis
                // refers to the cycle. The last one removed is returned.
                do
                {
                    searchAgain = false;

                    for (int index = 0; index < analyses.Count; index++) if (cycle == analyses[index].Source)
                        {
                            searchAgain = true;
                            result = DeleteAnalysis(index);
                            break;
                        }
                } while (searchAgain);
            }
            return result;
        }

        public Chart3DXAnalysis DeleteAnalysis(Chart3DXAnalysis analysis)
        {

            // A null analysis, or one not in the list, removes nothing.
            if (analysis != null)
            {
                for (int index = 0; index < analyses.Count; index++)
                {
                    if (analysis == analyses[index])
                    {
                        DeleteAnalysis(index);
                        break;
                    }
                }
            }
            // Returns the argument whether or not it was found in the list.
            return analysis;
        }

        /// <summary>
        /// Removes the entry at index, drops its cycle from the recorder, and updates the frame
        /// strips, the selection and the comment submenu. An index outside 0..Count-1 changes
        /// nothing and returns null. An open recorder is needed, because DeleteCycle is called on
        /// it.
        /// </summary>
        public Chart3DXAnalysis DeleteAnalysis(int index)
        {
            Chart3DXAnalysis result = null;
            int i;

            if (index >= 0 && index < analyses.Count)
            {
                result = analyses[index];
                // The entry is removed first, so the selection adjustment below works against the
                // shortened list.
                analyses.RemoveAt(index);
                ChartRecorder.AnalysisCycle cycle = result.Source;
                // The recorder drops the cycle before the frame strips are told.
                recorder.DeleteCycle(cycle);

                int traceCount = result.GetTraceCount(false);
                for (i = 0; i < traceCount; i++){
                    toolStripSingleFrame.OnAnalysisRemoved(result);
                    toolStripMultiFrame.OnAnalysisRemoved(result);
                }

                // When the removed entry was at or before the selection, the selection steps back
                // one. Example: 2 becomes 1, and 0 becomes -1 (none). When the list is empty it
                // clears.
                if (selectedAnalysisIndex >= 0 && index <= selectedAnalysisIndex)
                {
                    // When the removed entry sat before the selection, the stepped-back index
                    // points at the same analysis, now one slot lower. Example: removing 0 with
                    // selection 2 moves the old entry 2 to slot 1, and 1 is selected. When the
                    // removed entry was the selection itself, the entry before it becomes
                    // selected.
                    if (analyses.Count < 1) updateSelectedAnalysis(-1);
                    else updateSelectedAnalysis(selectedAnalysisIndex - 1);
                }
                refreshCommentsSelectList();
            }
            return result;
        }

        /// <summary>
        /// Sets the selection without range checks, so callers pass -1 or a valid index. It
        /// notifies both frame strips, closes an open comment box, may pop up the new analysis's
        /// comment, reapplies calibration, and refreshes the tool strip, the scene and the status
        /// strip.
        /// </summary>
        private void updateSelectedAnalysis(int analysisIndex)
        {
            // The calibration state is captured before the index changes and reapplied at 667. The
            // setter rebuilds calibration for the new selection, and no selection turns it off.
            bool calibrationOn = isCalibration;

            selectedAnalysisIndex = analysisIndex;

            Chart3DXAnalysis selectAnalysis = selectedAnalysisIndex >= 0 ? analyses[selectedAnalysisIndex] : null;
            toolStripSingleFrame.OnSelectedAnalysisChanged(selectAnalysis);
            toolStripMultiFrame.OnSelectedAnalysisChanged(selectAnalysis);

            // An open comment box belongs to the previous selection.
            if (toolTip.Visible) closeUserComment();

            if (selectAnalysis != null)
            {
                // In the InlineSingle layout, an analysis with a non-empty comment shows it at
                // once in a read-only box.
                if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                    if (selectAnalysis.Comment != null)
                        if (selectAnalysis.Comment.Length > 0)
                            popupUserComment(false);
            }
            else calibrationOn = false;

            isCalibration = calibrationOn;
            updateToolStripPresentation();
            context3D.Render();
            // Passing null makes the status strip show the stored report of the new selection
            // until the next core-data update arrives.
            updateChartStatusStrip(null);
        }

        /// <summary>
        /// True only when the selection is within range and the recorder reports its cycle as live.
        /// </summary>
        private bool isSelectedTraceLive
        {
            get
            {
                if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count) return recorder.IsLiveCycle(analyses[selectedAnalysisIndex].Source);
                return false;
            }
        }

        private bool isCalibration
        {
            get
            {
                // Calibration counts as on exactly while analysisItems holds an analysis.
                return analysisItems.TheAnalysis != null;
            }
            set
            {
                // Every assignment, even of the current value, ends any drag and clears the
                // calibration items.
                if (analysisItems.IsDragging) context3D.SetCursor(Cursors.Arrow);
                analysisItems.EndDrag();
                analysisItems.Clear();

                // With no analyses only the clearing above happens, and simClear is not reached.
                if (analyses.Count > 0)
                {
                    // selectedAnalysis is null when nothing is selected. Turning calibration on
                    // needs a selected analysis to simulate, which is why updateSelectedAnalysis
                    // passes false whenever the selection is -1.
                    Chart3DXAnalysis selectedAnalysis = selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count ? analyses[selectedAnalysisIndex] : null;

                    if (value)
                    {
                        // The simulation is prepared on the analysis before the items bind to it,
                        // then run once so the overlay matches.
                        selectedAnalysis.InitializeSimulation(iApp);
                        analysisItems.Initialize(selectedAnalysis, context3D.Viewer.Height, context3D, iApp);
                        // run_simulation checks should_run_simulation again, so it runs only if
                        // isCalibration now reads true.
                        run_simulation();
                    }
                    else
                    {
                        if (selectedAnalysis != null) selectedAnalysis.EndSimulation();
                        // simClear also redraws, so the cleared diagnostics disappear at once.
                        simClear();
                    }
                }
            }
        }

        /// <summary>
        /// Refits Y to the data inside the visible time span, leaves X alone, then redraws.
        /// </summary>
        public void ToolStripButtonBestFit_Click(object sender, EventArgs e)
        {
            context3D.CameraZoomBestFit();
            context3D.Render();
        }

        /// <summary>
        /// Turns hover pop-ups on or off. viewMouseHover reads the flag.
        /// </summary>
        public void ToolStripButtonPopups_Click(object sender, EventArgs e)
        {
            isPopupEnabled = !isPopupEnabled;
            updateToolStripPresentation();
        }

        public void ToolStripButtonCalibrate_Click(object sender, EventArgs e)
        {
            // The getter reads analysisItems.TheAnalysis, so the toggle follows whatever the
            // setter left there.
            isCalibration = !isCalibration;
            // The zoom runs after the toggle because CameraZoomAll uses less height while
            // calibrating.
            context3D.CameraZoomAll();
            context3D.Render();

            // The hint appears only when calibration has just been turned on and the user has not
            // opted out of the hint.
            if (isCalibration && BaseUserPreferences.ShowCalibrationHint)
            {
                contextMenuStripMeniItemCalHint_Click(null, null);
            }
        }

        /// <summary>
        /// Hovering the info button toggles the read-only comment box. It opens the selected
        /// analysis's comment when no box is showing, and it closes a box that is showing. Nothing
        /// happens while the box is being edited.
        /// </summary>
        public void ToolStripButtonInfo_MouseHover(object sender, EventArgs e)
        {
            if (recorder != null && selectedAnalysisIndex >= 0)
            {
                if (!isToolTipEditing)
                {
                    if (!toolTip.Visible)
                    {
                        string[] lines = analyses[selectedAnalysisIndex].Comment;

                        if (lines != null && lines.Length > 0)
                        {
                            // The anchor is the container's centre, and showGraphInformationBox
                            // places the box just above it. Example: at the designer size of 989 x
                            // 544 the anchor is (494, 272).
                            Point location = new Point(Width / 2, Height / 2);
                            showGraphInformationBox(lines, location, false);
                        }
                    }
                    else closeUserComment();
                }
            }
        }

        /// <summary>
        /// Leaving the button closes a read-only box but never an open edit.
        /// </summary>
        public void ToolStripButtonInfo_MouseLeave(object sender, EventArgs e)
        {
            if (!isToolTipEditing) if (toolTip.Visible) closeUserComment();
        }

        /// <summary>
        /// The info button works in two clicks. The first click opens the comment for editing. The
        /// second click stores any change and closes the box.
        /// </summary>
        public void ToolStripButtonInfo_Click(object sender, EventArgs e)
        {
            if (recorder != null)
            {
                // A click while a read-only box is showing reopens it as editable.
                if (!toolTip.Visible || (toolTip.Visible && toolTip.ReadOnly))
                {
                    // popupUserComment needs a selection. With none, the box stays hidden and
                    // focus does not move.
                    popupUserComment(true);
                    if (toolTip.Visible) toolTip.Focus();
                }
                else
                {
                    // CanUndo serves as the edited flag, so unchanged text is not written back.
                    if (toolTip.CanUndo)
                    {
                        // Any selection change closes the box, so this index is still the one
                        // whose comment was opened.
                        Chart3DXAnalysis analysis = analyses[selectedAnalysisIndex];

                        analysis.Comment = toolTip.Lines;
                        // When the chart came from a file, the whole chart is saved again so the
                        // comment persists.
                        if (!string.IsNullOrEmpty(recorder.FilePath))
                        {
                            using (BinaryWriter writer = new BinaryWriter(new FileStream(recorder.FilePath, FileMode.OpenOrCreate)))
                            {
                                recorder.Save(writer.BaseStream);
                                writer.BaseStream.Close();
                            }
                        }
                        // Both frame strips are told so that any text they show for the analysis
                        // updates. The comment submenu is then rebuilt from the new comments.
                        toolStripSingleFrame.OnAnalysisTextChanged(analysis);
                        toolStripMultiFrame.OnAnalysisTextChanged(analysis);
                        refreshCommentsSelectList();
                    }
                    // The box closes whether or not anything changed.
                    closeUserComment();
                }
            }
        }

        /// <summary>
        /// Flips the recorder's recording flag. The click is ignored when no chart is open.
        /// </summary>
        public void ToolStripButtonRecording_Click(object sender, EventArgs e)
        {
            if (recorder != null)
            {
                recorder.IsRecording = !recorder.IsRecording;
                updateToolStripPresentation();
            }
        }

        public void ToolStripButtonPlayPause_Click(object sender, EventArgs e)
        {
            // Starting needs the port online. Stopping is always allowed.
            if (isPolling) setPolling(false);
            else if (CommAPI.PortIsOnline) setPolling(true);
        }

        /// <summary>
        /// Opens the archive dialog that matches the device class. Class E downloads a chosen
        /// archive through AnalysisSelectedForDownload. Class F hands the dialog the recorder.
        /// Other device classes and a null application do nothing.
        /// </summary>
        public void ToolStripButtonArchives_Click(object sender, EventArgs e)
        {
            if (iApp != null)
            {
                if (iApp.Link.Class == DeviceClass.ClassE)
                {
                    // The dialog calls AnalysisSelectedForDownload with the header of the archive
                    // the user picked, and that call starts the chunked read.
                    FormDialogGCArchive_TORRADOR dlg = new FormDialogGCArchive_TORRADOR(iApp, new FormDialogGCArchive_TORRADOR.OnUserSeclected(AnalysisSelectedForDownload));
                    Misc.CenterWindow(dlg);
                }
                else if (iApp.Link.Class == DeviceClass.ClassF)
                {
                    // A class F recorder is made without loadChart, so its cycles reach the view
                    // only through the onChartUpdate callback set next.
                    if (recorder == null) recorder = new ChartRecorder(iApp);

                    recorder.SetCallback(new ChartRecorder.OnChartUpdate(onChartUpdate));

                    FormDialogChartArchive dlg = new FormDialogChartArchive(iApp, recorder);
                    Misc.CenterWindow(dlg);
                }
            }
        }

        /// <summary>
        /// Opens a chart file the user picks, but only while not polling. The current chart is
        /// closed before the new file is read, so the old chart is gone even if the new one does
        /// not load.
        /// </summary>
        public void ToolStripSplitButtonRecordingFile_Click(object sender, EventArgs e)
        {
            if (!isPolling)
            {
                string fileName = openChartingFileDialog(true);

                if (fileName != null)
                {
                    // openChart closes once more inside loadChart. That second close has no
                    // analyses left to dispose.
                    closeChart();

                    ChartRecorder chartRecorder = openChart(fileName);
                    if (chartRecorder != null)
                    {
                        // Only a file that opened successfully is added to the recent list.
                        _addFileBasedMenuItem(toolStripGeneral.RecordingFile.DropDownItems, string.Empty, fileName, new EventHandler(toolStripSplitButtonRecordingFileMenuItem_Click), chartRecorder);
                        updateToolStripPresentation();
                    }
                }
            }
        }

        /// <summary>
        /// Reopens a recent file from its stored path. The click is ignored while polling.
        /// </summary>
        private void toolStripSplitButtonRecordingFileMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!isPolling)
            {
                closeChart();
                // The item's Name holds the full path stored by _addFileBasedMenuItem.
                openChart(((ToolStripMenuItem)sender).Name);
            }
        }

        /// <summary>
        /// Closing stops polling first when needed, then the general strip is refreshed to match.
        /// </summary>
        public void ToolStripSplitButtonRecordingFileMenuItemClose_Click(object sender, System.EventArgs e)
        {
            closeChart();
            updateToolStripPresentation();
        }

        /// <summary>
        /// Writes the chart back to its own file when it has one. A chart without a path goes
        /// through Save As.
        /// </summary>
        public void ToolStripSplitButtonRecordingFileMenuItemSave_Click(object sender, System.EventArgs e)
        {
            if (recorder != null)
                if (!string.IsNullOrEmpty(recorder.FilePath))
                {
                    using (BinaryWriter writer = new BinaryWriter(new FileStream(recorder.FilePath, FileMode.OpenOrCreate)))
                    {
                        recorder.Save(writer.BaseStream);
                        writer.BaseStream.Close();
                    }
                }
                else ToolStripMenuItemSaveRecordingFileSaveAs_Click(null, null);
        }

        /// <summary>
        /// Saves under a new name, but only while not polling and with a chart open. The dialog
        /// opens in the charting folder with the recorder's file name filled in, and
        /// CheckFileExists is off so that a new name can be typed.
        /// </summary>
        public void ToolStripMenuItemSaveRecordingFileSaveAs_Click(object sender, System.EventArgs e)
        {
            if (!isPolling && recorder != null)
            {
                SaveFileDialog dlg = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.ChartingFiles);

                dlg.FileName = recorder.FileName;
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    using (BinaryWriter writer = new BinaryWriter(new FileStream(dlg.FileName, FileMode.OpenOrCreate)))
                    {
                        // SaveAs receives the chosen name together with the open stream.
                        recorder.SaveAs(dlg.FileName, writer.BaseStream);
                        writer.BaseStream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Fits the whole chart to the view, unlike the best-fit button, which refits only Y.
        /// </summary>
        public void ToolStripButtonChartResetArea_Click(object sender, EventArgs e)
        {
            context3D.CameraZoomAll();
            context3D.Render();
        }

        /// <summary>
        /// Starts a class E archive download for the chosen header. The progress bar appears at 0,
        /// and only the first analysis chunk is requested here. Each reply to onRxArchiveData then
        /// requests the next chunk.
        /// </summary>
        public void AnalysisSelectedForDownload(ArchivedChartInformation hdr)
        {
            // Chunk progress runs 0..TotalChunks, because loadProgressInitialize uses count - 1 as
            // the maximum. Example: 20 chunks give a maximum of 20.
            loadProgressInitialize(hdr.TotalChunks + 1);

            uint iChunk;
            ushort nChunk;
            iChunk = hdr.NextAnalyisChunk(out nChunk);
            // Only one read is outstanding at a time. Each reply in onRxArchiveData issues the
            // next read and passes the same hdr along.
            CommAPI.Read(iApp.Link, null, iChunk, nChunk, new CommOnReceiveData(onRxArchiveData), hdr);
        }

        /// <summary>
        /// Handles each archive reply. The header carried in asyncObj tracks progress. Analysis
        /// chunks are read until NextAnalyisChunk reports none left, then sample chunks until
        /// NextSampleChunk reports none left. After both, the assembled package becomes a new cycle
        /// on the chart.
        /// </summary>
        private void onRxArchiveData(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                uint iChunk;
                ushort nChunk;
                ArchivedChartInformation hdr = asyncObj as ArchivedChartInformation;

                // CurrentChunk has to stay between 0 and TotalChunks, the range set in
                // AnalysisSelectedForDownload, because a progress bar value outside its range
                // throws ArgumentOutOfRangeException.
                loadProgressUpdate(string.Empty, hdr.CurrentChunk);

                // Analysis chunks are fetched first. When none are left, the first sample chunk is
                // requested straight away.
                if (!hdr.IsAnalysisJobDone)
                {
                    // This reply's stream is consumed as analysis data before the next chunk is
                    // requested.
                    hdr.UpdateAnlaysisData(stream);
                    iChunk = hdr.NextAnalyisChunk(out nChunk);

                    // A chunk count of zero marks the end of the analysis part.
                    if (nChunk > 0)
                    {
                        CommAPI.Read(iApp.Link, null, iChunk, nChunk, new CommOnReceiveData(onRxArchiveData), hdr);
                    }
                    else
                    {
                        iChunk = hdr.NextSampleChunk(out nChunk);
                        CommAPI.Read(iApp.Link, null, iChunk, nChunk, new CommOnReceiveData(onRxArchiveData), hdr);
                    }
                }
                else
                {
                    if (!hdr.IsSampleJobDone)
                    {
                        // Sample data from this reply is stored before the next sample chunk is
                        // looked up.
                        hdr.UpdateSampleData(stream);

                        iChunk = hdr.NextSampleChunk(out nChunk);
                        if (nChunk > 0)
                        {
                            CommAPI.Read(iApp.Link, null, iChunk, nChunk, new CommOnReceiveData(onRxArchiveData), hdr);
                            // More sample chunks follow. The completion step below runs only after
                            // the last one.
                            return;
                        }
                    }
                    // Reached after the last sample reply, and also when a reply arrives after
                    // both parts are already finished.
                    if (hdr.IsAnalysisJobDone && hdr.IsSampleJobDone)
                    {
                        loadProgressFinalize();

                        // CreatePackage assembles what the chunks delivered, and Package holds the
                        // result.
                        hdr.CreatePackage();

                        ArchivedAnalysisData package = hdr.Package;
                        package.Report.RefreshEventList();


                        // A downloaded archive with no open chart gets a fresh recorder through
                        // loadChart.
                        if (recorder == null) loadChart(new ChartRecorder(iApp));

                        // The package's report and data become a new cycle of the recorder.
                        ChartRecorder.AnalysisCycle cycle = recorder.AddCycle(0, package.Report, package.Data);

                        // addNewCycle wraps the cycle in an analysis and selects it if it is the
                        // first one.
                        addNewCycle(cycle);
                    }
                }
            }
            else
            {
                // A failed read ends the download. Partial data in hdr is not added.
                loadProgressFinalize();
            }
        }
        
        #region LOAD Progress Bar
        /// <summary>
        /// The maximum is cycleCount - 1, or 0 for a count of zero or less. Example: a count of 1
        /// gives a bar that runs from 0 to 0.
        /// </summary>
        private void loadProgressInitialize(int cycleCount)
        {
            toolStripStatusProgressBarCompletion.Minimum = 0;
            toolStripStatusProgressBarCompletion.Maximum = cycleCount > 0 ? cycleCount - 1 : 0;
            toolStripStatusProgressBarCompletion.Value = 0;
            toolStripStatusProgressBarCompletion.Visible = true;

            // DoEvents lets the status strip repaint while the caller keeps the UI thread busy.
            Application.DoEvents();
        }

        /// <summary>
        /// An index of -1 leaves the bar where it is but still lets the UI repaint.
        /// </summary>
        private void loadProgressUpdate(string updateText, int cycleIndex)
        {
            if (cycleIndex != -1)
            {
                toolStripStatusProgressBarCompletion.Value = cycleIndex;
            }
            Application.DoEvents();
        }

        private void loadProgressFinalize()
        {
            // The bar is held at its maximum for 5 passes of about 10 ms each, pumping messages so
            // the full bar is drawn before it hides.
            for (int count = 0; count < 5; count++){
                toolStripStatusProgressBarCompletion.Value = toolStripStatusProgressBarCompletion.Maximum;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            // The bar returns to 0, so the next load starts empty.
            loadProgressUpdate(string.Empty, 0);

            toolStripStatusProgressBarCompletion.Visible = false;
        }
        #endregion

        /// <summary>
        /// Opens the selected analysis's comment in the pop-up box, editable or read-only, centred
        /// on the container. Nothing happens when no chart is open or nothing is selected.
        /// </summary>
        private void popupUserComment(bool canEdit)
        {
            if (recorder != null && selectedAnalysisIndex >= 0)
            {

                Point location = new Point(Width / 2, Height / 2);
                string[] lines = analyses[selectedAnalysisIndex].Comment;

                if (lines == null || lines.Length == 0)
                {
                    // An empty comment is replaced by a single space. showGraphInformationBox
                    // ignores empty arrays, so without this the box would not open for a first
                    // edit.
                    lines = new string[1];
                    lines[0] = " ";
                }

                showGraphInformationBox(lines, location, canEdit);
            }
        }

        /// <summary>
        /// Hides the pop-up box, gives focus back to the container so that the text box stops
        /// taking keys, and redraws the scene.
        /// </summary>
        private void closeUserComment()
        {
            toolTip.Visible = false;
            Focus();

            context3D.Render();
        }

        /// <summary>
        /// Shows the open dialog in the charting folder and returns the chosen path, or null when
        /// the user cancels. checkExists decides whether the dialog insists on an existing file.
        /// </summary>
        private string openChartingFileDialog(bool checkExists)
        {
            OpenFileDialog dlg = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);

            dlg.CheckFileExists = checkExists;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is remembered for the next charting dialog.
                FileSystem.SetDirectory(dlg.FileName, FileSystem.DirectoryOfType.ChartingFiles);
                return dlg.FileName;
            }
            return null;
        }

        /// <summary>
        /// Reads a chart file into a new recorder and installs it with loadChart. An empty or null
        /// name does nothing and returns null. A path that cannot be opened makes FileMode.Open
        /// throw.
        /// </summary>
        private ChartRecorder openChart(string fileName)
        {
            ChartRecorder chartRecorder = null;

            if (!string.IsNullOrEmpty(fileName))
            {
                // The purge labels switch to load progress before reading, so the text from
                // onLoaderCallback shows during the load.
                initLoaderCallback();

                using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.FileStream(fileName, System.IO.FileMode.Open)))
                {
                    // The stream is closed right after the constructor returns, so the recorder
                    // reads everything it needs from the file while it is being built.
                    chartRecorder = new ChartRecorder(iApp, fileName, reader.BaseStream, null,
                        new ChartRecorder.OnLoaderUpdate(onLoaderCallback));
                    reader.BaseStream.Close();
                }
                loadChart(chartRecorder);

                // Puts the purge labels back to their purging caption and colors once the chart is
                // installed.
                terminateLoaderCallback();
            }
            return chartRecorder;
        }

        /// <summary>
        /// Installs a recorder as the open chart. The old chart is closed first. The recorder's
        /// completed cycles then become analyses, the first remaining cycle is selected, and the
        /// camera fits the whole chart. A null value only closes the chart.
        /// </summary>
        private void loadChart(ChartRecorder value)
        {
            closeChart();

            recorder = value;

            if (recorder != null)
            {
                // The callback is set before any cycle is processed, so later changes from the
                // recorder reach onChartUpdate.
                recorder.SetCallback(new ChartRecorder.OnChartUpdate(onChartUpdate));

                // The color index restarts for each chart, so the chart's first cycle takes the
                // start of the palette.
                ColorManager.ResetColorIndex();
                ChartRecorder.AnalysisCycle cycle;

                for (int i = 0; i < recorder.CycleCount; i++)
                {
                    cycle = recorder[i];

                    // Example: cycles A (completed), B (not completed) and C (completed) load A,
                    // delete B, and then find C at slot 1 because i was stepped back.
                    if (cycle.FlagCompleted) loadCycle(cycle);
                    else
                    {
                        // Incomplete cycles are removed from the recorder. i steps back because
                        // the next cycle has moved into this slot.
                        recorder.DeleteCycle(cycle);
                        i--;
                    }
                }
                // The first remaining cycle is selected.
                if (recorder.CycleCount > 0) SetSelectedAnalysis(recorder[0]);

                context3D.HideFlyIns();
                context3D.SetMenuUpInhibit();
                // Fits the camera to all of the data and redraws.
                ToolStripButtonChartResetArea_Click(null, null);
                context3D.Render();

            }
        }

        /// <summary>
        /// Clears the open chart. Polling stops, every analysis is disposed, the recorder reference
        /// is dropped, the top panel is emptied, and the frame strips, the selection, the scene and
        /// the comment submenu are reset.
        /// </summary>
        private void closeChart()
        {
            // Polling is stopped while the recorder still exists. setPolling(false) cancels the
            // recording poll and removes the core-data listener.
            if (isPolling) setPolling(false);

            // Each analysis is disposed before the list is cleared.
            for (int i = 0; i < analyses.Count; i++) analyses[i].Dispose();

            analyses.Clear();
            recorder = null;
            // Controls.Clear removes the top panel's controls without disposing them.
            TopToolStripPanel.Controls.Clear();
            toolStripSingleFrame.OnChartClosed();
            toolStripMultiFrame.OnChartClosed();

            // The recorder is already null here, so this always resolves to -1.
            SetSelectedAnalysis(-1);

            context3D.Render();

            refreshCommentsSelectList();
        }

        private void addNewCycle(ChartRecorder.AnalysisCycle cycle)
        {
            // True when the list was empty before this cycle was added.
            bool anyAnalysis = analyses.Count == 0;

            loadCycle(cycle);

            if (analyses.Count > 0)
            {
                if (anyAnalysis)
                {
                    updateSelectedAnalysis(0);
                    context3D.CameraZoomAll();
                }
                else if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                {
                    // In InlineSingle the selection follows the newest cycle only if the previous
                    // newest was selected. Example: after the add there are 4; selection 2 moves
                    // to 3, and selection 1 stays.
                    if (selectedAnalysisIndex == analyses.Count - 2) updateSelectedAnalysis(analyses.Count - 1);
                }
            }
        }

        private void loadCycle(ChartRecorder.AnalysisCycle cycle)
        {
            var ctx = iApp.Context;

            // In the inline layouts the color index is reset for each analysis, so every analysis
            // gets the first palette color. The stacked and 3D layouts step through the palette.
            if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle || 
                BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineMulti) ColorManager.ResetColorIndex();

            Chart3DXAnalysis anaysis = new Chart3DXAnalysis(context3D, cycle, ColorManager.GetNextColor().ToArgb());

            analyses.Add(anaysis);

            // Both frame strips learn of the new analysis before the comment submenu is rebuilt.
            toolStripSingleFrame.OnAnalysisAdded(anaysis);
            toolStripMultiFrame.OnAnalysisAdded(anaysis);

            refreshCommentsSelectList();
        }

        private void initLoaderCallback()
        {
            // During a file load the purge labels are borrowed for load progress.
            // terminateLoaderCallback restores them to "Purging".
            toolStripStatusLabelPurgeText.ForeColor = Color.LawnGreen;
            toolStripStatusLabelPurgeText.Text = "Loading";
            toolStripStatusLabelPurgeInfo.ForeColor = Color.LawnGreen;
            toolStripStatusLabelPurgeInfo.Text = "0 of 0";
            Application.DoEvents();
        }

        /// <summary>
        /// Puts the purge caption back to "Purging" in red, with an empty cyan value.
        /// </summary>
        private void terminateLoaderCallback()
        {
            toolStripStatusLabelPurgeText.ForeColor = Color.Red;
            toolStripStatusLabelPurgeText.Text = "Purging";
            toolStripStatusLabelPurgeInfo.ForeColor = Color.Cyan;
            toolStripStatusLabelPurgeInfo.Text = null;
            Application.DoEvents();
        }

        /// <summary>
        /// The loader's progress text replaces the purge value, and the UI repaints straight away.
        /// </summary>
        private void onLoaderCallback(string updateText, int cycleIndex)
        {
            toolStripStatusLabelPurgeInfo.Text = updateText;
            Application.DoEvents();
        }

        /// <summary>
        /// Receives chart changes from the recorder. With no recorder it only stops polling.
        /// Otherwise it passes calibration, event and result updates to the matching analyses,
        /// removes dropped cycles, adds new ones, and redraws.
        /// </summary>
        private void onChartUpdate(ChartRecorder.ChangeType changeType, object asyncObj)
        {
            if (recorder == null) setPolling(false);
            else
            {
                if (changeType != ChartRecorder.ChangeType.None)
                {
                    // anaCycle is null when asyncObj carries anything other than a cycle.
                    ChartRecorder.AnalysisCycle anaCycle = asyncObj is ChartRecorder.AnalysisCycle ?
                        asyncObj as ChartRecorder.AnalysisCycle : null;

                    switch (changeType)
                    {
                        case ChartRecorder.ChangeType.CalibraionTable:
                        case ChartRecorder.ChangeType.TimedEvents:
                        case ChartRecorder.ChangeType.Results:
                            for (int i = 0; i < analyses.Count; i++) if (analyses[i].Source == anaCycle)
                                    analyses[i].OnRxAnalysisInfo(changeType);
                            break;
                        case ChartRecorder.ChangeType.DropCycle:
                            // The dropped analysis's color index becomes current, so the next
                            // added cycle reuses that color.
                            if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                                ColorManager.ResetColorIndex();
                            Chart3DXAnalysis deleteAnalysis = DeleteAnalysis(anaCycle);
                            if (deleteAnalysis != null)
                                ColorManager.CurrentColorIndex = ColorManager.GetColorIndex(deleteAnalysis.AssignedColor);
                            break;
                        case ChartRecorder.ChangeType.AddCycle:
                            addNewCycle(anaCycle);
                            break;
                    }
                }
                // The scene redraws after every callback, including ChangeType.None.
                context3D.Render();
            }
        }

        /// <summary>
        /// Core-data listener added by setPolling. If the chart has been closed in the meantime, it
        /// stops polling. Otherwise it refreshes the status strip. A result that is not
        /// ICoreResults arrives as null, and the strip then shows the stored report.
        /// </summary>
        private void onReceiveCoreDataUpdate(IDeviceSection iCoreResults, object asyncObj)
        {
            if (recorder == null) setPolling(false);
            else
            {
                updateChartStatusStrip(iCoreResults as ICoreResults);
            }
        }

        /// <summary>
        /// Fills the status strip value labels. The live branch reads class E, class F or other
        /// runtime data from res. The stored branch reads the selected analysis's report. When
        /// neither fills the labels, the values are blanked.
        /// </summary>
        private void updateChartStatusStrip(ICoreResults res)
        {
            // Each branch that fills the labels clears this flag.
            bool resetStatusStrip = true;

            if (recorder != null)
            {
                // Live figures are shown only when the selected analysis is the live cycle and
                // results arrived. Otherwise, including the null call from updateSelectedAnalysis,
                // the text comes from the stored report.
                if (isSelectedTraceLive && res != null)
                {
                    // The stored-report branch blanks this caption, so the live branch writes it
                    // back.
                    toolStripStatusLabelPurgeText.Text = "Purging";

                    if (res is ICoreResultsE) // classE
                    {
                        // Processing slot 0 reads AnalysisRuntime1. Every other slot reads
                        // AnalysisRuntime2.
                        IAnalysisRuntime analysisRuntime = analyses[selectedAnalysisIndex].Source.ProcessingSlot == 0 ?
                            ((ICoreResultsE)res).AnalysisRuntime1 : ((ICoreResultsE)res).AnalysisRuntime2;

                        // A stream that cannot be found leaves resetStatusStrip set, and the
                        // values are blanked at the end.
                        IProductStream productStream = iApp.GetStream(analysisRuntime.StreamID);

                        if (productStream != null)
                        {

                            // Elapsed and cycle are both divided by the same 15, so the pair stays
                            // comparable. Elapsed is capped at cycle so the text never reads past
                            // the end. Example: 465 and 450 would give 31 and 30, and are shown as
                            // "30 of 30".
                            int elapsed = analysisRuntime.Elapsed.Value / 15;
                            int cycle = analysisRuntime.Cycle.Value / 15;
                            if (elapsed > cycle) elapsed = cycle;

                            toolStripStatusLabelAnalysisTimeInfo.Text = string.Format("{0} of {1}", elapsed.ToString(), cycle.ToString());

                            // A mode other than those listed leaves the mode text as it was.
                            switch (analysisRuntime.Mode)
                            {
                                case edbProductStreamType.Calibration:
                                case edbProductStreamType.Baseline:
                                    toolStripStatusLabelModeInfo.Text = "Calibration";
                                    break;
                                case edbProductStreamType.Reference:
                                    toolStripStatusLabelModeInfo.Text = "Reference";
                                    break;
                                case edbProductStreamType.Process:
                                    toolStripStatusLabelModeInfo.Text = "Analysis";
                                    break;
                            }

                            // Shows "Name (-12)" while the running stream is also the one purging
                            // with ticks left. Otherwise it shows "Name (3 of 5)" for the current
                            // and target run counts.
                            if (analysisRuntime.StreamID == analysisRuntime.PurgingStream && analysisRuntime.PurgeTicksRemaining > 0)
                            {
                                toolStripStatusLabelStreamInfo.Text = string.Format("{0} (-{1})", productStream.Name, analysisRuntime.PurgeTicksRemaining);
                            }
                            else
                            {
                                int cntAnalysis = analysisRuntime.CurrentRunCount;
                                int totAnalysis = analysisRuntime.TargetRunCount;

                                toolStripStatusLabelStreamInfo.Text = string.Format("{0} ({1} of {2})", productStream.Name, cntAnalysis, totAnalysis);
                            }
                            // The purge label names the stream that is currently purging, or is
                            // emptied when that ID has no stream.
                            productStream = iApp.GetStream(analysisRuntime.PurgingStream);
                            if (productStream != null)
                                toolStripStatusLabelPurgeInfo.Text = productStream.Name;
                            else
                                toolStripStatusLabelPurgeInfo.Text = string.Empty;

                            resetStatusStrip = false;
                        }
                    }
                    else if (res is ICoreResultsF) // classF
                    {
                        // This local is also named analyses and hides the field, so the list of
                        // Chart3DXAnalysis is reached through this.analyses below.
                        IHybridAnalyses analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                        IAnalysisRuntimeX runtime = null;

                        // Slots 1, 2 and 3 map to Stats2, Stats3 and Stats4. Slot 0 and any other
                        // value fall back to Stats1.
                        switch (this.analyses[selectedAnalysisIndex].Source.ProcessingSlot)
                        {
                            case 1: runtime = ((ICoreResultsF)res).Stats2; break;
                            case 2: runtime = ((ICoreResultsF)res).Stats3; break;
                            case 3: runtime = ((ICoreResultsF)res).Stats4; break;
                            default: runtime = ((ICoreResultsF)res).Stats1; break;
                        }

                        // The hybrid analyses array is indexed by AnalysisID. A null entry skips
                        // the update and the strip is blanked at the end.
                        IHybridAnalysis analysis = analyses.Array[runtime.AnalysisID];

                        if (analysis != null)
                        {
                            // Class F runtimes already carry seconds, so unlike the class E branch
                            // there is no division by 15.
                            uint elapsed = runtime.Elapsed.UInt32Seconds;
                            uint cycle = runtime.Cycle.UInt32Seconds;
                            if (elapsed > cycle) elapsed = cycle;

                            toolStripStatusLabelAnalysisTimeInfo.Text = string.Format("{0} of {1}", elapsed.ToString(), cycle.ToString());

                            switch (runtime.Mode)
                            {
                                case edbProductStreamType.Calibration:
                                case edbProductStreamType.Baseline:
                                    toolStripStatusLabelModeInfo.Text = "Calibration";
                                    break;
                                case edbProductStreamType.Reference:
                                    toolStripStatusLabelModeInfo.Text = "Reference";
                                    break;
                                case edbProductStreamType.Process:
                                    toolStripStatusLabelModeInfo.Text = "Analysis";
                                    break;
                            }

                            // The class F purge test compares analysis IDs rather than stream IDs,
                            // and shows the remaining purge time in seconds.
                            if (runtime.AnalysisID == runtime.PurgingAnalysisID && runtime.PurgeTicksRemaining.Value != 0)
                            {
                                toolStripStatusLabelStreamInfo.Text = string.Format("{0} (-{1})", analysis.Name, runtime.PurgeTicksRemaining.UInt32Seconds);
                            }
                            else
                            {
                                int cntAnalysis = runtime.CurrentRunCount;
                                int totAnalysis = runtime.TargetRunCount;

                                toolStripStatusLabelStreamInfo.Text = string.Format("{0} ({1} of {2})", analysis.Name, cntAnalysis, totAnalysis);
                            }
                            analysis = analyses.Array[runtime.PurgingAnalysisID];

                            if (analysis != null)
                                toolStripStatusLabelPurgeInfo.Text = analysis.Name;
                            else
                                toolStripStatusLabelPurgeInfo.Text = string.Empty;

                            resetStatusStrip = false;
                        }
                    }
                    else if (selectedAnalysisIndex >= 0)
                    {
                        int elapsed = res.Elapsed.Value / 15;
                        int totalTicks = res.TotalTicks.Value / 15;

                        if (elapsed > totalTicks) elapsed = totalTicks;

                        toolStripStatusLabelAnalysisTimeInfo.Text = string.Format("{0} of {1}", elapsed.ToString(), totalTicks.ToString());
                        toolStripStatusLabelStreamInfo.Text = res.App.GetStreamTextOnAnalysis(res);
                        toolStripStatusLabelPurgeInfo.Text = res.App.GetStreamTextOnPurge(res);
                        toolStripStatusLabelModeInfo.Text = res.App.AnalysisStateDesc(res);

                        resetStatusStrip = false;
                    }
                    else if (res != null)
                    {
                        toolStripStatusLabelDevName.Text = string.Empty;
                        toolStripStatusLabelAnalysisTimeInfo.Text = string.Empty;
                        toolStripStatusLabelStreamInfo.Text = string.Empty;
                        toolStripStatusLabelPurgeInfo.Text = string.Empty;
                        toolStripStatusLabelModeInfo.Text = "Halted";
                    }
                }
                else
                {
                    if (selectedAnalysisIndex >= 0)
                    {
                        // While calibrating the report comes from GetReport(true), and otherwise
                        // from GetReport(false). A null report leaves the strip to be blanked.
                        AnalysisReportGroup reportGroup = analyses[selectedAnalysisIndex].GetReport(isCalibration);

                        if (reportGroup != null)
                        {
                            // A stored report has no elapsed time, so only the cycle length is
                            // shown, without an "of".
                            toolStripStatusLabelAnalysisTimeInfo.Text = reportGroup.Results.CycleSeconds.ToString();
                            toolStripStatusLabelStreamInfo.Text = reportGroup.IApp.GetStreamTextOnAnalysis(reportGroup.Results);
                            toolStripStatusLabelPurgeText.Text = string.Empty;
                            toolStripStatusLabelPurgeInfo.Text = string.Empty;

                            // The mode text color is chosen by _streamColor from the report
                            // stream's type.
                            toolStripStatusLabelModeInfo.ForeColor = _streamColor(reportGroup.IApp.GetStreamType(reportGroup.Results.StreamID));
                            toolStripStatusLabelModeInfo.Text = reportGroup.IApp.AnalysisStateDesc(reportGroup.Results.StreamID,
                                    reportGroup.Results.RunEvent, reportGroup.Results.RunIndex, reportGroup.Results.TotalRuns);

                            resetStatusStrip = false;
                        }
                    }
                }
            }
            // Any branch that did not fill the strip blanks the value labels. The fixed captions
            // such as "Mode:" stay.
            if (resetStatusStrip)
            {
                toolStripStatusLabelDevName.Text = string.Empty;
                toolStripStatusLabelAnalysisTimeInfo.Text = string.Empty;
                toolStripStatusLabelStreamInfo.Text = string.Empty;
                toolStripStatusLabelPurgeInfo.Text = string.Empty;
                toolStripStatusLabelModeInfo.Text = string.Empty;
            }
        }

        private static Color _streamColor(edbProductStreamType sType)
        {
            switch (sType)
            {
                case edbProductStreamType.Calibration: return Color_DisplayLabelText;
                case edbProductStreamType.Baseline: return Color_DisplayLabelText;
                case edbProductStreamType.Reference: return Color_DisplayLabelText;
                default: return Color_DisplayLabelText;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // context3D exists only after Initialize, and a set iApp shows that Initialize has
            // run.
            if (iApp != null)
            {
                updateToolStripPresentation();
                // Activate binds the viewer to this context when needed and renders one frame.
                context3D.Activate();
            }
        }

        /// <summary>
        /// Left empty so the container paints nothing itself. The 3D viewer fills the content
        /// panel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The background is not erased either. The docked viewer covers the content area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Only the 3D scene is redrawn; base.Refresh is not called.
        /// </summary>
        public override void Refresh()
        {
            context3D.Render();
        }

        public void OnContentLoad()
        {
        }

        /// <summary>
        /// Tells every analysis that device content changed, then redraws. The null check lets this
        /// run before Initialize without touching the missing context.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            for (int index = 0; index < analyses.Count; index++) analyses[index].OnContentChanged();
            if (context3D != null) context3D.Render();
        }

        public void OnLanguageChange()
        {
        }

        /// <summary>
        /// A link state change only affects which buttons the general strip enables.
        /// </summary>
        public void OnCommLinkStatusChanged(bool newState)
        {
            updateToolStripPresentation();
        }
        public void SetPollingState(bool state)
        {
            // Only a request to stop is honoured here.
            if (!state) setPolling(state);
        }

        /// <summary>
        /// Stops polling before shutdown. It does nothing when not polling.
        /// </summary>
        public void OnPrepareShutdown()
        {
            setPolling(false);
        }

        public void RestoreMinimizedScreen_Listner()
        {
        }

        #region CONTROLS VISUALS

        private void setVisualControls()
        {
            // Tab order along the bottom is status strip 0, general strip 1 and frame strip 2.
            statusStripAnalysisInfo.TabIndex = 0;
            toolStripGeneral.TabIndex = 1;

            // The bottom panel is rebuilt in order: status strip, then the frame strip for the
            // layout, then the general strip.
            BottomToolStripPanel.SuspendLayout();
            // Controls.Clear detaches the strips without disposing them, so the same instances are
            // added back below.
            BottomToolStripPanel.Controls.Clear();
            BottomToolStripPanel.Controls.Add(statusStripAnalysisInfo);

            // A layout not listed here gets no frame strip.
            switch (BaseUserPreferences.ChartLayoutMode)
            {
                case BaseUserPreferences.AnalysisLayoutMode.InlineSingle:
                    toolStripSingleFrame.TabIndex = 2;
                    BottomToolStripPanel.Controls.Add(toolStripSingleFrame);
                    break;

                case BaseUserPreferences.AnalysisLayoutMode.InlineMulti:
                case BaseUserPreferences.AnalysisLayoutMode.InlineStacked:
                case BaseUserPreferences.AnalysisLayoutMode._3DSpace:
                    toolStripMultiFrame.TabIndex = 2;
                    BottomToolStripPanel.Controls.Add(toolStripMultiFrame);
                    break;
            }

            BottomToolStripPanel.Controls.Add(toolStripGeneral);

            BottomToolStripPanel.ResumeLayout();
            BottomToolStripPanel.PerformLayout();
        }

        #endregion

        private void bottomToolStripPanel_SizeChanged(object sender, EventArgs e)
        {
            if (BottomToolStripPanel.Size.Width > 0 && BottomToolStripPanel.Size.Height > 0)
            {
                foreach (Control ctrl in BottomToolStripPanel.Controls) if (ctrl is Chart3DXToolStripMultiFrame)
                    {
                        // The multi-frame strip is kept at least 600 px wide.
                        if (ctrl.Width < 600) ctrl.Width = 600;
                        break;
                    }
            }
        }

        private static ToolStripMenuItem _getFileBasedMenuItem(ToolStripItemCollection collection, string filePath)
        {
            // File entries are the items after the first separator, matched on Name, which holds
            // the full path.
            for (int i = _getFirstFileNameIndex(collection); i < collection.Count; i++) if (collection[i].Name == filePath)
                    return collection[i] as ToolStripMenuItem;
            return null;
        }

        private static bool _addFileBasedMenuItem(ToolStripItemCollection collection, string preText, string filePath, EventHandler callback, ChartRecorder t)
        {
            // Empty or missing paths and paths already listed add nothing and return false.
            if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath))
            {
                if (_getFileBasedMenuItem(collection, filePath) == null)
                {
                    // The item text is preText followed by the file name without its extension.
                    // Example: an empty preText and a path ending in Run7.chr give the text
                    // "Run7".
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(preText + System.IO.Path.GetFileNameWithoutExtension(filePath));

                    menuItem.Name = filePath;
                    menuItem.Tag = t;
                    // callback.Invoke is wrapped in a new EventHandler, so the item calls the
                    // given handler with its own sender and arguments.
                    menuItem.Click += new EventHandler(callback.Invoke);

                    collection.Add(menuItem);
                    return true;
                }
            }
            return false;
        }
        private static int _getFirstFileNameIndex(ToolStripItemCollection collection)
        {
            // With no separator there are no file entries, and the count is returned as the start
            // index.
            for (int i = 0; i < collection.Count; i++) if (collection[i] is ToolStripSeparator) return i + 1;
            return collection.Count;
        }

        private static string[] _getFileNames(ToolStripItemCollection items)
        {
            int startIndex = _getFirstFileNameIndex(items);
            int count = 0, i;

            for (i = startIndex; i < items.Count; i++) if (items[i] is ToolStripMenuItem) count++;

            // Returns null rather than an empty array when no file entries exist.
            if (count > 0)
            {
                string[] results = new string[count];
                count = 0;

                for (i = startIndex; i < items.Count; i++) results[count++] = items[i].Name;
                return results;
            }
            return null;
        }

        /// <summary>
        /// Fills, sizes, places and shows the pop-up box. A null or empty lines array does nothing.
        /// </summary>
        private void showGraphInformationBox(string[] lines, Point location, bool canEdit)
        {
            if (lines != null && lines.Length > 0)
            {
                toolTip.Lines = lines;

                // The panel's Graphics is used only to measure text in the box's font.
                Graphics graphics = ContentPanel.CreateGraphics();
                float width = 0, height = 0;

                // The editable box has a fixed size of 50 "0" widths by 8 lines. The read-only box
                // fits the widest line, with the tallest line height times the line count plus 4.
                if (canEdit)
                {
                    // Example: if "0" measures 7 x 15 px, the editable box comes out 354 x 120
                    // once the 4 px of width are added.
                    SizeF size = graphics.MeasureString("0", toolTip.Font);
                    height = size.Height * 8;
                    width = size.Width * 50;
                }
                else
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        SizeF size = graphics.MeasureString(lines[i], toolTip.Font);

                        if (size.Width > width) width = size.Width;
                        if (size.Height > height) height = size.Height;
                    }
                    height = (height * (float)lines.Length) + 4;
                    width += 4;
                }

                // The box sits above the point and is centred on it, then clamped inside the
                // content panel. Example: point (400, 300) and a 116 x 58 measured box give
                // location (342, 240) and size 120 x 58.
                location.Y -= (int)height + 2; location.X -= (int)(width / 2);
                toolTip.Size = new Size((int)(width + 4), (int)height);
                Rectangle area = ContentPanel.ClientRectangle;

                if (location.X < area.Left) location.X = area.Left;
                if ((location.X + toolTip.Size.Width) > area.Right) location.X = area.Right - toolTip.Size.Width;
                if (location.Y < area.Top) location.Y = area.Top;
                if ((location.Y + toolTip.Size.Height) > area.Bottom) location.Y = area.Bottom - toolTip.Size.Height;

                toolTip.Location = location;
                toolTip.Visible = true;
                // ReadOnly marks edit mode. isToolTipEditing and the hover and move handlers
                // depend on it.
                toolTip.ReadOnly = !canEdit;
                // A newly shown box starts its auto-hide count from 0.
                toolTipMovements = 0;
            }
        }

        private bool isToolTipEditing
        {
            get
            {
                return toolTip.Visible && !toolTip.ReadOnly;
            }
        }

        #region Context Menu

        /// <summary>
        /// Creates the context menu items and the two menus. contextMenuStrip1 gets only an Opening
        /// handler, and its items are added each time it opens.
        /// </summary>
        private void InitializeContextMenu()
        {
            contextMenuStripMenuItemFloatCrsText = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemShowDots = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemShowReportGroup = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemDeleteChart = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemSelectChartByComment = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemSelectChartByNumber = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripItemDumpSamples = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripMenuItemForceCal = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripMenuItemDiagnostic = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripMeniItemCalHint = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            contextMenuStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            contextMenuStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            contextMenuStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            contextMenuStrip1.SuspendLayout();
            contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip();
            contextMenuStrip2.SuspendLayout();
            // 
            // toolStripMenuItemFloatCrsText
            //
            this.contextMenuStripMenuItemFloatCrsText.Name = "toolStripMenuItemFloatCrsText";
            this.contextMenuStripMenuItemFloatCrsText.Size = new System.Drawing.Size(210, 22);
            this.contextMenuStripMenuItemFloatCrsText.Text = "Float Cursor Text";
            this.contextMenuStripMenuItemFloatCrsText.ToolTipText = "Determines if cursor values are in Top Left corner or above cursor";
            this.contextMenuStripMenuItemFloatCrsText.Click += new System.EventHandler(this.toolStripMenuItemFloatCrsText_Click);
            // 
            // toolStripMenuItemShowDots
            // 
            this.contextMenuStripItemShowDots.Name = "toolStripMenuItemShowDots";
            this.contextMenuStripItemShowDots.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemShowDots.Text = "Show Points";
            this.contextMenuStripItemShowDots.ToolTipText = "Display sample points only or draw a line between the sample points";
            this.contextMenuStripItemShowDots.Click += new System.EventHandler(this.toolStripMenuItemShowDots_Click);
            // 
            // showReportGroupToolStripMenuItem
            // 
            this.contextMenuStripItemShowReportGroup.Name = "showReportGroupToolStripMenuItem";
            this.contextMenuStripItemShowReportGroup.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemShowReportGroup.Text = "Analysis Report";
            this.contextMenuStripItemShowReportGroup.ToolTipText = "Show Report specific to this Analysis";
            this.contextMenuStripItemShowReportGroup.Click += new System.EventHandler(this.ToolStripMenuItemAnalysisToReport_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.contextMenuStripItemDeleteChart.Name = "toolStripMenuItemDeleteChart";
            this.contextMenuStripItemDeleteChart.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemDeleteChart.Text = "Delete Analysis";
            this.contextMenuStripItemDeleteChart.ToolTipText = "Remove current Analysis from set of displayed Analyses";
            this.contextMenuStripItemDeleteChart.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // selectChartByCommentToolStripMenuItem
            // 
            this.contextMenuStripItemSelectChartByComment.Name = "selectChartByCommentToolStripMenuItem";
            this.contextMenuStripItemSelectChartByComment.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemSelectChartByComment.Text = "Select Analysis by Comment";
            this.contextMenuStripItemSelectChartByComment.ToolTipText = "Show Analysis containing a comment";
            this.contextMenuStripItemSelectChartByComment.Click += new System.EventHandler(this.selectChartByCommentToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSelByNumber
            // 
            this.contextMenuStripItemSelectChartByNumber.Name = "toolStripMenuItemSelByNumber";
            this.contextMenuStripItemSelectChartByNumber.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemSelectChartByNumber.Text = "Select Analysis by Number";
            this.contextMenuStripItemSelectChartByNumber.ToolTipText = "Move to Analysis within range";
            this.contextMenuStripItemSelectChartByNumber.Click += new System.EventHandler(this.toolStripMenuItemSelByNumber_Click);
            // 
            // dumpSamplesToolStripMenuItem
            // 
            this.contextMenuStripItemDumpSamples.Name = "dumpSamplesToolStripMenuItem";
            this.contextMenuStripItemDumpSamples.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripItemDumpSamples.Text = "Dump Samples";
            this.contextMenuStripItemDumpSamples.ToolTipText = "Dump raw samples to clipboard";
            this.contextMenuStripItemDumpSamples.Click += new System.EventHandler(this.toolStripMenuItemDumpSamples_Click);
            // 
            // forcedCalToolStripMenuItem
            // 
            this.contextMenuStripMenuItemForceCal.Name = "contextMenuStripMenuItemForceCal";
            this.contextMenuStripMenuItemForceCal.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripMenuItemForceCal.Text = "Forced Cal.";
            this.contextMenuStripMenuItemForceCal.ToolTipText = "Write current information to calibration table";
            this.contextMenuStripMenuItemForceCal.Click += new System.EventHandler(this.toolStripMenuItemForceCal_Click);
            // 
            // diagnosticsToolStripMenuItem
            // 
            this.contextMenuStripMenuItemDiagnostic.Name = "toolStripMenuItemDiagnostic";
            this.contextMenuStripMenuItemDiagnostic.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripMenuItemDiagnostic.Text = "Diagnostics";
            this.contextMenuStripMenuItemDiagnostic.ToolTipText = "Enable/Disable display of diagnostics information";
            this.contextMenuStripMenuItemDiagnostic.Click += new System.EventHandler(this.contextMenuStripMenuItemDiagnostic_Click);
            // 
            // contextMenuStripMeniItemCalHint
            // 
            this.contextMenuStripMeniItemCalHint.Name = "contextMenuStripMeniItemCalHint";
            this.contextMenuStripMeniItemCalHint.Size = new System.Drawing.Size(232, 22);
            this.contextMenuStripMeniItemCalHint.Text = "Calibration Hint";
            this.contextMenuStripMeniItemCalHint.ToolTipText = "Show the Calibration Hint dialog";
            this.contextMenuStripMeniItemCalHint.Click += new System.EventHandler(this.contextMenuStripMeniItemCalHint_Click);
            // 
            // toolStripSeparator1
            // 
            this.contextMenuStripSeparator1.Name = "toolStripSeparator1";
            this.contextMenuStripSeparator1.Size = new System.Drawing.Size(198, 6);
            // 
            // toolStripSeparator2
            // 
            this.contextMenuStripSeparator2.Name = "toolStripSeparator2";
            this.contextMenuStripSeparator2.Size = new System.Drawing.Size(198, 6);
            // 
            // toolStripSeparator3
            // 
            this.contextMenuStripSeparator3.Name = "toolStripSeparator3";
            this.contextMenuStripSeparator3.Size = new System.Drawing.Size(198, 6);
            // 
            // toolStripSeparator4
            // 
            this.contextMenuStripSeparator4.Name = "toolStripSeparator4";
            this.contextMenuStripSeparator4.Size = new System.Drawing.Size(198, 6);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(233, 154);
            // All items are added by contextMenuStrip1_Opening. None are added here.
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the chart menu for the current state. The opening is cancelled when no chart or
        /// no analysis is loaded.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip ctxMenu = (ContextMenuStrip)sender;

            // The menu is rebuilt on each opening from the same item instances. Trace entries are
            // created fresh each time.
            ctxMenu.Items.Clear();

            if (recorder != null && analyses.Count > 0)
            {
                // The label names the mode a click switches to. With floating text on, it reads
                // "Fixed".
                contextMenuStripMenuItemFloatCrsText.Text = BaseUserPreferences.ChartFloatCursorText ? "Curson text - Fixed" : "Curson text - Float";
                ctxMenu.Items.Add(contextMenuStripMenuItemFloatCrsText);
                // In the same way, "Lines" is shown while points-only drawing is on.
                contextMenuStripItemShowDots.Text = recorder.IsPointsOnly ? "Lines" : "Points";
                ctxMenu.Items.Add(contextMenuStripItemShowDots);
                ctxMenu.Items.Add(contextMenuStripSeparator1);
                ctxMenu.Items.Add(contextMenuStripItemShowReportGroup);
                if (analyses.Count > 0) ctxMenu.Items.Add(contextMenuStripMenuItemForceCal);

                // A new "Trace Control" group is built on every opening, and Items.Clear has
                // already dropped the previous one.
                ToolStripMenuItem menuItemGroup = new ToolStripMenuItem("Trace Control");

                ctxMenu.Items.Add(menuItemGroup);

                for (int penIndex = 0; penIndex < recorder.PenEnables.Length; penIndex++)
                {
                    // Example: pen 0, currently enabled, gives the label "Disable Trace #1".
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(string.Format("{0} Trace #{1}",
                            recorder.PenEnables[penIndex] ? "Disable" : "Enable", penIndex + 1));

                    menuItem.Click += new EventHandler(toolStripMenuItemTraceEnable_Click);
                    // The pen index rides in Tag and is bounds-checked again on click.
                    menuItem.Tag = penIndex;

                    menuItemGroup.DropDownItems.Add(menuItem);
                }

                // While calibrating, the calibration options replace delete and select. Those
                // appear only when there is more than one analysis.
                if (isCalibration)
                {
                    ctxMenu.Items.Add(contextMenuStripSeparator2);
                    ctxMenu.Items.Add(analysisItems.ToolStripComponentOptions);
                    ctxMenu.Items.Add(analysisItems.ToolStripEventOptions);
                    contextMenuStripMenuItemDiagnostic.Text = isDiagnosticsEnabled ? "Diagnostics Disable" : "Diagnostics Enable";
                    ctxMenu.Items.Add(contextMenuStripMenuItemDiagnostic);
                    ctxMenu.Items.Add(contextMenuStripMeniItemCalHint);
                }
                else if (analyses.Count > 1)
                {
                    ctxMenu.Items.Add(contextMenuStripSeparator3);
                    ctxMenu.Items.Add(contextMenuStripItemDeleteChart);
                    if (contextMenuStripItemSelectChartByComment.DropDownItems.Count > 0)
                        ctxMenu.Items.Add(contextMenuStripItemSelectChartByComment);
                    ctxMenu.Items.Add(contextMenuStripItemSelectChartByNumber);
                }
                // Sample dumping is offered only on the master computer, whatever the calibration
                // state.
                if (BaseUserOptions.IsMasterComputer)
                {
                    ctxMenu.Items.Add(contextMenuStripSeparator4);
                    ctxMenu.Items.Add(contextMenuStripItemDumpSamples);
                }
                e.Cancel = false;
            }
            else e.Cancel = true;
        }

        /// <summary>
        /// Flips one recorder pen flag and redraws. The InlineSingle branch of render reads
        /// PenEnables directly to decide which traces to draw.
        /// </summary>
        private void toolStripMenuItemTraceEnable_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            int index = Convert.ToInt32(menuItem.Tag);

            if (recorder != null && index < recorder.PenEnables.Length)
            {
                recorder.PenEnables[index] = !recorder.PenEnables[index];
                Render();
            }
        }

        /// <summary>
        /// Switches between cursor text at the top-left and cursor text above the mouse. Only the
        /// switch to fixed text forces a redraw here.
        /// </summary>
        private void toolStripMenuItemFloatCrsText_Click(object sender, EventArgs e)
        {
            BaseUserPreferences.ChartFloatCursorText = !BaseUserPreferences.ChartFloatCursorText;
            if (!BaseUserPreferences.ChartFloatCursorText) context3D.Render();
        }

        /// <summary>
        /// Toggles points-only drawing on the recorder and redraws.
        /// </summary>
        private void toolStripMenuItemShowDots_Click(object sender, EventArgs e)
        {
            if (recorder != null)
            {
                recorder.IsPointsOnly = !recorder.IsPointsOnly;
                context3D.Render();
            }
        }

        /// <summary>
        /// Shows the selected analysis's report in a dialog, using the calibration report while
        /// calibrating. Nothing opens when no report object can be built.
        /// </summary>
        public void ToolStripMenuItemAnalysisToReport_Click(object sender, EventArgs e)
        {
            if (recorder != null && selectedAnalysisIndex >= 0)
            {
                Chart3DXAnalysis analysis = analyses[selectedAnalysisIndex];
                AnalysisReportGroup reportGroup = analysis != null ? analysis.GetReport(isCalibration) : null;
                // CreateReportObject receives a Palette built from this control's Graphics, font
                // and text color.
                ReportFormatting.EntireReport reportFormat = ReportFormatting.CreateReportObject(reportGroup, new ICE.MFC.Services.DrawingTools.Palette(CreateGraphics(), Font, ForeColor));

                if (reportFormat != null)
                {
                    ReportDocument document = reportFormat.BuildSingleton();
                    FormSingleAnalysis dlg = new FormSingleAnalysis(recorder.ToString(), document);
                    Misc.CenterWindow(dlg);
                }
            }
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            if (recorder != null && selectedAnalysisIndex >= 0)
            {
                // The live cycle cannot be deleted while polling.
                if (isPolling && recorder.IsLiveCycle(analyses[selectedAnalysisIndex].Source))
                    MessageBox.Show("Cannot delete chart in progress", "Delete Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                else DeleteAnalysis(analyses[selectedAnalysisIndex]);
            }
        }
        /// <summary>
        /// The parent item only opens its drop-down. Each child entry carries its own click
        /// handler.
        /// </summary>
        private void selectChartByCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets the user pick a cycle by number. The title uses the application's word for a chart,
        /// or "Chart" when the application has none.
        /// </summary>
        private void toolStripMenuItemSelByNumber_Click(object sender, EventArgs e)
        {
            string replacement = iApp != null ? iApp.WordReplaceChart : null;

            if (string.IsNullOrEmpty(replacement)) replacement = "Chart";

            string title = string.Format("Select {0}", replacement);
            DialogCycleSelect dlg = new DialogCycleSelect(title, selectedAnalysisIndex, recorder);
            // The dialog's Index counts from 1, so Index 3 selects recorder[2]. That cycle is then
            // mapped back to its analysis by reference, so the recorder and the analyses list need
            // not share positions.
            if (Misc.CenterDialog(dlg) == DialogResult.OK)
                SetSelectedAnalysis(recorder[dlg.Index - 1]);
        }

        /// <summary>
        /// Copies the selected analysis's raw samples to the clipboard as tab-separated text.
        /// </summary>
        private void toolStripMenuItemDumpSamples_Click(object sender, EventArgs e)
        {
            if (selectedAnalysisIndex >= 0)
            {
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                Chart3DXAnalysis analysis = analyses[selectedAnalysisIndex];
                int count = analysis.GetTraceCount(false);
                int i, j;

                // Output is tab-separated text: a header of trace names, then one row per sample
                // index. Example: "A\tB\n1.2\t3.4\n". The trailing tab of each row is removed.
                for (i = 0; i < count; i++)
                    buffer.AppendFormat("{0}\t", analysis.GetTrace(false, i).Source.Name);
                buffer.Remove(buffer.Length - 1, 1);
                buffer.Append("\n");
                // The row count comes from the cycle's sample count, and every trace is read at
                // each sample index.
                j = analysis.Source.GetSampleCount();
                for (i = 0; i < j; i++)
                {
                    for (int k = 0; k < count; k++)
                        buffer.AppendFormat("{0}\t", analysis.GetTrace(false, k).Source[i]);
                    buffer.Remove(buffer.Length - 1, 1);
                    buffer.Append("\n");
                }
                // The clipboard is cleared before the text is set.
                Clipboard.Clear();
                Clipboard.SetText(buffer.ToString(), TextDataFormat.Text);
            }
        }

        /// <summary>
        /// After an OK/Cancel warning, writes the selected analysis's data to the calibration
        /// table. Cancel does nothing.
        /// </summary>
        private void toolStripMenuItemForceCal_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Forced calibration will modify measurement sensitive information and can harm the operation of the analyzer", "Warning!!!",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                Chart3DXAnalysis analysis = analyses[selectedAnalysisIndex];

                // While calibrating, the simulation runs first and ForcedCal is told to use its
                // result.
                if (!isCalibration)
                {
                    analysis.ForcedCal(iApp, false);
                }
                else
                {
                    analysis.InitializeSimulation(iApp);
                    analysis.ExecuteSimulation();
                    analysis.ForcedCal(iApp, true);
                }
                // After ForcedCal, the calibration items are realigned and the scene is redrawn.
                analysisItems.AlignComponents();
                context3D.Render();
            }
        }

        /// <summary>
        /// Flips diagnostics display and redraws. render shows the diagnostic slots only during
        /// calibration.
        /// </summary>
        private void contextMenuStripMenuItemDiagnostic_Click(object sender, EventArgs e)
        {
            isDiagnosticsEnabled = !isDiagnosticsEnabled;
            context3D.Render();
        }

        private void contextMenuStripMeniItemCalHint_Click(object sender, EventArgs e)
        {
            // The checkbox means "do not show again", so the preference is inverted on the way in
            // and the way out.
            bool initialCheckboxState = !BaseUserPreferences.ShowCalibrationHint;
            string dialogMessage = Resources.CalibrationHints;

            DialogUserInformation dlg = new DialogUserInformation("Calibrate", dialogMessage, false, initialCheckboxState);
            Misc.CenterDialog(dlg);
            BaseUserPreferences.ShowCalibrationHint = !dlg.CheckBoxChecked;
        }

        #endregion

        /// <summary>
        /// Resizes the 3D context to the viewer's client area. The constructor hides the menu item
        /// that calls it.
        /// </summary>
        private void doTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            context3D.Resize(context3D.Viewer.ClientRectangle.Width, context3D.Viewer.ClientRectangle.Height);
        }
        #region Context

        /// <summary>
        /// Direct3D context for the chart. It forwards mouse and camera events to the owner and
        /// draws the axis frame and grid marks.
        /// </summary>
        private class Context : Object3DXContext
        {
            /// <summary>
            /// The container whose analyses, calibration items, render method and mouse handlers
            /// this context uses.
            /// </summary>
            private Chart3DXToolStripContainer owner;
            /// <summary>
            /// Grid line drawer. It is null until the first Render, and null again after Reset,
            /// which triggers a rebuild of the grid.
            /// </summary>
            private Line line;
            /// <summary>
            /// Grid color as ARGB, read from the preferences when the grid is rebuilt.
            /// </summary>
            private int lineColor;
            /// <summary>
            /// The three screen points of the L-shaped axis frame.
            /// </summary>
            private Vector2[] axis;
            /// <summary>
            /// Tick marks along X and Y. They are built with the grid and relabelled on every
            /// camera move.
            /// </summary>
            private GraduationMark[] xMarks, yMarks;

            /// <summary>
            /// Passes a new View3DX viewer to the base context. The viewer fills its parent once it
            /// is added.
            /// </summary>
            public Context(string name, Chart3DXToolStripContainer pOwner)
                : base(name, new View3DX())
            {
                viewer.Size = new Size(100, 100);
                viewer.Dock = DockStyle.Fill;
                owner = pOwner;
            }

            /// <summary>
            /// Binds the viewer to this context when the viewer points at another object, then
            /// draws one frame.
            /// </summary>
            public void Activate()
            {
                // The viewer's context is reassigned only when it is another object.
                if (!object.ReferenceEquals(viewer.Context, this)) viewer.Context = this;
                viewer.Render(this);
            }

            /// <summary>
            /// Sets the base class's inhibitCameraMove flag. The container calls this after a right
            /// click and after loading a chart.
            /// </summary>
            public void SetMenuUpInhibit()
            {
                inhibitCameraMove = true;
            }

            public void SetCursor(Cursor cursor)
            {
                viewer.Cursor = cursor;
            }

            /// <summary>
            /// The screen X becomes a world time, and the drag goes to viewMouseDrag together with
            /// the raw location.
            /// </summary>
            public override void ObjectMoveTo(Point location)
            {
                owner.viewMouseDrag(FlatScreenToWorldX(location.X), location);
            }

            /// <summary>
            /// The base scene draws first, then the owner's traces, then the grid on top.
            /// </summary>
            public override void Render(Device dev, Sprite sprite)
            {
                base.Render(dev, sprite);

                owner.render(dev, sprite);

                // Grid geometry and marks are built once per device. Reset disposes line, so the
                // next frame rebuilds them with the current grid color and tick settings.
                if (line == null)
                {
                    // The tick geometry is built before the line object, and getGridText labels it
                    // at once using the current camera.
                    bulidLineInfo(dev);
                    line = new Line(dev);
                    line.GlLines = false;
                    line.Width = 1f;
                    getGridText();
                }

                // The grid preference controls only drawing. The geometry is built either way.
                if (BaseUserPreferences.ChartGridEnable)
                {
                    line.Draw(axis, lineColor);

                    if (xMarks != null && xMarks.Length > 0) for (int i = 0; i < xMarks.Length; i++) xMarks[i].Text.Render(this);
                    if (yMarks != null && yMarks.Length > 0) for (int i = 0; i < yMarks.Length; i++) yMarks[i].Text.Render(this);
                }
            }

            /// <summary>
            /// Reset drops cached geometry here and in every analysis and calibration item.
            /// OnChartingChanged relies on this for grid color and tick changes.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                if (line != null) line.Dispose();
                line = null;
                for (int i = 0; i < owner.analyses.Count; i++) owner.analyses[i].Reset();
                owner.analysisItems.Reset();
            }

            /// <summary>
            /// Tick labels depend on the camera, so they are recomputed after every move.
            /// </summary>
            public override void OnCameraMoved()
            {
                getGridText();
            }

            public override void CameraZoomAll()
            {
                // Any rotation is reset before the fit.
                RotateReset();
                // With no analyses, minSeconds is float.MaxValue, so the minX < maxX test below
                // fails and the camera is left alone.
                float minX = owner.minSeconds;
                float maxX = owner.maxSeconds;
                float y1 = owner.minY;
                float y2 = owner.maxY;

                // A positive ChartYDefault fixes the top of the Y range. When the measured range
                // is inverted, as with the empty sentinels, the bottom falls back to 0.
                if (BaseUserPreferences.ChartYDefault > 0f)
                {
                    //sanity check
                    if (y2 < y1) y1 = 0f;
                    y2 = BaseUserPreferences.ChartYDefault;
                
                }

                if (minX < maxX && y1 < y2)
                {
                    ScaleTo(1f, 1f);

                    float w = maxX - minX;
                    float h = y2 - y1;
                    // The camera aims at the centre of the time range and the Y range. Example:
                    // 0..300 s and 0..100 give (150, 50).
                    float x = minX + w * 0.5F;
                    float y = y1 + h * 0.5F;

                    // The camera backs off in proportion to the time span. Example: 300 s wide
                    // puts the camera at Z = 331.875.
                    CameraPositionZ = w * 1.10625F;

                    // Calibration uses only 75% of the view height, leaving room for the
                    // calibration items. The 0.85 keeps a 15% margin. Example: region height 200
                    // and data height 100 give a ratio of 1.7, or 1.275 while calibrating.
                    float fMax = ViewRegion.Height; if (owner.isCalibration) fMax *= 0.75F;
                    float ratio = fMax / h * 0.85F;
                    ScaleTo(1f, ratio);
                    CameraMoveTo(x, y, cameraPos.Z);
                }
            }

            public override void CameraZoomBestFit()
            {
                ScaleTo(1f, 1f);

                View3DX.RegionF r = ViewRegion;
                float minY = owner.getMinimumY(r.Left, r.Right);
                float maxY = owner.getMaximumY(r.Left, r.Right);

                // float.MaxValue and float.MinValue come back when no trace has data in the
                // visible time span. The zoom is then skipped, and X is never changed here.
                if (minY < float.MaxValue && maxY > float.MinValue && minY < maxY)
                {
                    float h = maxY - minY;
                    float y = minY + h * 0.5F;
                    // Example: a view height of 200 and data from 10 to 50 give h 40, centre 30
                    // and ratio 4.25.
                    float ratio = r.Height / h * 0.85F;
                    ScaleTo(1f, ratio);
                    CameraMoveTo(cameraPos.X, y, cameraPos.Z);
                }
            }

            public override void CameraZoomToArea(Rectangle area)
            {
                // Rectangles of 5 px or less on a side are ignored, so a plain click does not
                // zoom.
                if (area.Width > 5 && area.Height > 5)
                {
                    // Three screen points are converted: the two corners give the size, and the
                    // centre gives the new aim point.
                    Vector3 p1 = ConvertScreenToWorld(area.X, area.Y);
                    Vector3 p2 = ConvertScreenToWorld(area.Right, area.Bottom);
                    Vector3 pos = ConvertScreenToWorld(area.X + (area.Width / 2), area.Y + (area.Height / 2));

                    ScaleTo(1f, 1f);
                    float x = (p2.X - p1.X);
                    // Screen Y grows downward while world Y grows upward, which is why the top
                    // corner minus the bottom corner gives the height.
                    float y = (p1.Y - p2.Y);

                    // This uses a smaller depth factor (1.0625) than CameraZoomAll (1.10625), so
                    // an area zoom frames slightly tighter.
                    CameraPositionZ = x * 1.0625F;

                    View3DX.RegionF r = ViewRegion;
                    // Example: a world height of 40 in a view 200 high gives ratio 4.25, the same
                    // as the best fit.
                    float ratio = r.Height / y * 0.85F;
                    ScaleTo(1f, ratio);
                    CameraMoveTo(pos.X, pos.Y, cameraPos.Z);
                }
            }

            public override bool MouseMove(Device dev, MouseEventArgs e)
            {
                // The screen X becomes a world time for the container. This override returns true
                // in every case.
                owner.viewMouseMove(FlatScreenToWorldX(e.X), e.Location);
                return true;
            }

            public override bool MouseDown(Device dev, MouseEventArgs e)
            {
                // MouseDown, MouseHover, MouseUp and MouseLeave all return false after forwarding.
                owner.viewMouseDown(e);
                return false;
            }

            public override bool MouseHover(Device dev, Point point)
            {
                owner.viewMouseHover(point);
                return false;
            }

            public override bool MouseUp(Device dev, Point point)
            {
                owner.viewMouseUp(point);
                return false;
            }

            public override bool MouseLeave(Device dev, EventArgs e)
            {
                owner.viewMouseLeave(e);
                return false;
            }

            public override bool HasFlyIn(View3DX.E3DXFlyIn flyinType)
            {
                // Only the top fly-in is reported.
                return flyinType == View3DX.E3DXFlyIn.Top;
            }

            public override void ShowFlyInMenu(View3DX.E3DXFlyIn flyinType)
            {
                if (flyinType == View3DX.E3DXFlyIn.Top)
                {
                }
            }

            public override void HideFlyIns()
            {
                // Hiding the fly-ins hides all three side tool panels.
                owner.LeftToolStripPanelVisible = false;
                owner.RightToolStripPanelVisible = false;
                owner.TopToolStripPanelVisible = false;
            }
            /// <summary>
            /// While a calibration item is being dragged, the left mouse action reports Rotate.
            /// Otherwise it reports None.
            /// </summary>
            public override View3DX.LeftMouseAction DragType
            {
                get { return owner.analysisItems.IsDragging ? View3DX.LeftMouseAction.Rotate : View3DX.LeftMouseAction.None; }
            }
            private void getGridText()
            {
                // Nothing happens before the grid exists, so camera moves before the first Render
                // leave the "|" placeholders in place.
                if (line != null)
                {
                    #region GraduationMark
                    if (xMarks != null && xMarks.Length > 0)
                    {
                        Vector3 v;

                        for (int i = 0; i < xMarks.Length; i++)
                        {
                            v = new Vector3
                            {
                                X = xMarks[i].X,
                                Y = xMarks[i].Y,
                                Z = 0f
                            };
                            // Each tick's screen point is unprojected through the current camera,
                            // so the label shows the world value at that spot. X ticks show X and
                            // Y ticks show Y, with one decimal place.
                            v.Unproject(viewer.device.Viewport, mCameraProjection, mCameraView, Matrix.Identity);
                            xMarks[i].Text.Text = v.X.ToString("F1");
                            // Both ends of the mark's depth line move to the tick's world X and Y,
                            // so the line stays on the tick after the camera changes.
                            xMarks[i].Axis[0].X = xMarks[i].Axis[1].X = v.X;
                            xMarks[i].Axis[0].Y = xMarks[i].Axis[1].Y = v.Y;
                        }
                    }

                    if (yMarks != null && yMarks.Length > 0)
                    {
                        Vector3 v;

                        for (int i = 0; i < yMarks.Length; i++)
                        {
                            v = new Vector3
                            {
                                X = yMarks[i].X,
                                Y = yMarks[i].Y,
                                Z = 0f
                            };
                            v.Unproject(viewer.device.Viewport, mCameraProjection, mCameraView, Matrix.Identity);
                            yMarks[i].Text.Text = v.Y.ToString("F1");
                            yMarks[i].Axis[0].X = yMarks[i].Axis[1].X = v.X;
                            yMarks[i].Axis[0].Y = yMarks[i].Axis[1].Y = v.Y;
                        }
                    }

                    #endregion
                }
            }

            private void bulidLineInfo(Device dev)
            {
                lineColor = BaseUserPreferences.ChartGridColor.Argb;
                axis = new Vector2[3];

                // The plot frame is inset from the viewport. Example: an 800 x 600 viewport at X 0
                // gives width 700.25, height 525, left 50, right 750.25, bottom 575 and top 50.
                float offset = 25f;
                float width = dev.Viewport.Width - (offset * 4f) + 0.25f;
                float height = dev.Viewport.Height - (offset * 3f);

                float left = dev.Viewport.X + offset * 2f;
                float right = left + width;
                float bottom = dev.Viewport.Height - offset;
                float top = bottom - height;

                // Three points draw an L: top-left down to bottom-left, then across to
                // bottom-right.
                axis[0] = new Vector2(left, top);
                axis[1] = new Vector2(left, bottom);
                axis[2] = new Vector2(right, bottom);

                // Each grid mark extends back in depth by one trace spacing per cycle. Example: 20
                // cycles at spacing 50 reach 1000. Without a recorder the depth is 5000.
                float maxZ = owner.recorder != null ? owner.recorder.CycleCount * BaseUserPreferences.ChartTraceSpacing :
                            5000f;


                #region Set Up Mark
                if (BaseUserPreferences.ChartXGradMarks > 0f)
                {
                    int gradMarks = (int)BaseUserPreferences.ChartXGradMarks;

                    // N marks need N+1 ticks to include both ends. Example: 10 marks over 700.25
                    // px put a tick every 70.025 px.
                    xMarks = new GraduationMark[gradMarks + 1];

                    float xOffset = width / (float)gradMarks;
                    float x = left;
                    float y = bottom;

                    for (int i = 0; i < xMarks.Length; i++)
                    {
                        // X labels sit 12 px left of and 5 px below their tick. Y labels at 2249
                        // sit 35 px left and 10 px up.
                        xMarks[i] = new GraduationMark(x - 12f, y + 5f, maxZ, x, y);
                        x += xOffset;
                    }
                }

                if (BaseUserPreferences.ChartYGradMarks > 0f)
                {
                    int gradMarks = (int)BaseUserPreferences.ChartYGradMarks;

                    yMarks = new GraduationMark[gradMarks + 1];

                    float yOffset = height / (float)gradMarks;
                    float x = left;
                    float y = bottom;

                    for (int i = 0; i < yMarks.Length; i++)
                    {
                        // Example: 5 Y marks over a height of 525 put ticks at 575, 470, 365, 260,
                        // 155 and 50.
                        yMarks[i] = new GraduationMark(x - 35f, y - 10f, maxZ, x, y);
                        y -= yOffset;
                    }
                }

                #endregion
            }

            #region GraduationMark class

            private class GraduationMark
            {
                /// <summary>
                /// Screen position of the tick, used as the input to unprojection.
                /// </summary>
                public float X, Y;
                /// <summary>
                /// Label drawn next to the tick.
                /// </summary>
                public Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString Text;
                /// <summary>
                /// The two end points of the tick's depth line.
                /// </summary>
                public Vector3[] Axis;

                /// <summary>
                /// X and Y are the tick's screen anchor, unprojected on every camera move. Axis
                /// runs from depth 0 to the given depth. Text starts as "|" until getGridText
                /// replaces it.
                /// </summary>
                public GraduationMark(float x, float y, float depth, float sX, float sY)
                {
                    X = sX;
                    Y = sY;
                    Text = new Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString("|", Color.FromArgb(BaseUserPreferences.ChartGridColor.Argb), new PointF(x, y));
                    Axis = new Vector3[2];
                    Axis[0] = new Vector3(sX, sY, 0f);
                    Axis[1] = new Vector3(sX, sY, depth);
                }
            }

            #endregion
        }

        #endregion

        #region Mouse Handling

        /// <summary>
        /// A right click opens a menu. A left press begins a drag only over a draggable calibration
        /// item. Other buttons are ignored.
        /// </summary>
        private void viewMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click on a draggable calibration item shows that item's menu, and only
                // when it has entries. Any other right click shows the chart menu.
                if (analysisItems.IsDragging || analysisItems.CanDrag)
                {
                    context3D.SetCursor(Cursors.Arrow);
                    analysisItems.SetObjectOptions(contextMenuStrip2);
                    if (contextMenuStrip2.Items.Count > 0) contextMenuStrip2.Show(Cursor.Position);
                }
                else contextMenuStrip1.Show(Cursor.Position);
                // Every right click, whichever menu opens, sets the camera-move inhibit flag.
                context3D.SetMenuUpInhibit();
            }
            else if (e.Button == MouseButtons.Left && analysisItems.CanDrag) analysisItems.BeginDrag();
        }

        /// <summary>
        /// Updates the cursor readout and the calibration hover state. Context.MouseMove ignores
        /// the returned value.
        /// </summary>
        private bool viewMouseMove(float fXt, Point location)
        {
            if (!isToolTipEditing)
            {
                if (toolTip.Visible)
                {
                    toolTipMovements++;
                    // The third mouse move over the chart hides a read-only box. That move returns
                    // early and skips the cursor update.
                    if (toolTipMovements >= 3)
                    {
                        toolTip.Visible = false;
                        toolTipMovements = 0;
                        ContentPanel.Focus();
                        return true;
                    }
                }
            }

            // The position is stored even for negative times, so floating text still follows the
            // mouse.
            mousePoint = location;

            // Negative times lie left of the trace origin and leave the cursor readout unchanged.
            if (fXt >= 0f)
            {
                // Every analysis receives the mouse time, not only the selected one, so the
                // readouts in stacked layouts follow as well.
                for (int i = 0; i < analyses.Count; i++) analyses[i].SetMouseTicks(fXt);
                // Example: a time of 12.34 s reads "t:12.3".
                csrTime = string.Format("t:{0:F1}", fXt);
            }

            // The hand cursor shows only while calibrating and over an item that can be dragged.
            if (isCalibration && analysisItems.MouseMove(fXt, context3D.FlatScreenToWorldY(location.Y)))
            {
                if (analysisItems.CanDrag) context3D.SetCursor(Cursors.Hand);
                else context3D.SetCursor(Cursors.Arrow);
            }
            return false;
        }

        /// <summary>
        /// Leaving the view clears the time readout and finishes any drag, which reruns the
        /// simulation.
        /// </summary>
        private void viewMouseLeave(EventArgs e)
        {
            csrTime = null;
            objectDragStop();
        }

        /// <summary>
        /// Shows hover text for the selected analysis when pop-ups are on and no box is open. The
        /// box is placed above the hover point.
        /// </summary>
        private void viewMouseHover(Point point)
        {
            if (!isToolTipEditing && !toolTip.Visible)
            {
                if (isPopupEnabled)
                    if (recorder != null && selectedAnalysisIndex >= 0)
                    {
                        Chart3DXAnalysis analysis = analyses[selectedAnalysisIndex];
                        List<string> textBuffer = null;
                        string[] texts;

                        texts = analysis.GetMouseOverInformation(30, isCalibration);

                        if (texts != null)
                        {
                            if (textBuffer == null) textBuffer = new List<string>(texts);
                            else
                            {
                                bool foundText = false;
                                for (int i = 0; i < textBuffer.Count; i++)
                                    if (textBuffer[i] == texts[0])
                                    {
                                        foundText = true;
                                        break;
                                    }

                                if (!foundText) textBuffer.AddRange(texts);
                            }
                        }

                        if (textBuffer != null) showGraphInformationBox(textBuffer.ToArray(), point, false);
                    }

            }
        }
        /// <summary>
        /// Releasing the button ends any drag.
        /// </summary>
        private void viewMouseUp(Point location)
        {
            objectDragStop();
        }

        /// <summary>
        /// During a drag, the time readout follows the pointer and the item moves with it.
        /// </summary>
        private void viewMouseDrag(float fXt, Point location)
        {
            csrTime = string.Format("t:{0:F1}", fXt);
            analysisItems.DoDrag(fXt, location);
        }

        private void objectDragStop()
        {
            // Ending a drag, whether by mouse up or by leaving the view, reruns the simulation
            // with the new positions.
            if (analysisItems.IsDragging)
            {
                context3D.SetCursor(Cursors.Arrow);
                analysisItems.EndDrag();
                if (should_run_simulation) run_simulation();
            }
        }

        #endregion

        private bool should_run_simulation
        {
            get
            {
                // The index is range-checked so the simulation never reads outside analyses.
                return isCalibration && (analyses != null) && (selectedAnalysisIndex >= 0) &&
                        (selectedAnalysisIndex < analyses.Count);
            }
        }

        /// <summary>
        /// Runs the selected analysis's simulation and redraws, but only while
        /// should_run_simulation holds.
        /// </summary>
        private void run_simulation()
        {
            if (should_run_simulation)
            {
                analyses[selectedAnalysisIndex].ExecuteSimulation();
                context3D.Render();
            }
        }

        private void simClear()
        {
            // Each slot is reset and cleared, so Render skips it until it is set again.
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i] != null) results[i].Reset();
                results[i] = null;
            }
            context3D.Render();
        }

        /// <summary>
        /// Both list-change callbacks end here. The analysis argument is not used, and the
        /// simulation runs on the selected analysis.
        /// </summary>
        private void callbackCalibrationListChanged(Chart3DXAnalysis analysis)
        {
            run_simulation();
        }

        #region 3D Support

        private float minSeconds
        {
            get
            {
                // 0 is the start of time whenever any analysis exists. float.MaxValue signals that
                // there is nothing to fit.
                return analyses.Count < 1 ? float.MaxValue : 0;
            }
        }

        /// <summary>
        /// InlineSingle uses only the selected analysis, and the other layouts take the largest
        /// LastSecond. Example: analyses ending at 280 s and 300 s give 300 in a stacked layout.
        /// With no selection in InlineSingle, the value stays float.MinValue and CameraZoomAll
        /// skips the fit.
        /// </summary>
        private float maxSeconds
        {
            get
            {
                Chart3DXAnalysis analysis = null;
                float max = float.MinValue;

                if (analyses.Count > 0)
                {
                    if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                    {
                        if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count)
                        {
                            analysis = analyses[selectedAnalysisIndex];
                            max = analysis.LastSecond;
                        }
                    }
                    else
                    {
                        for (int index = 0; index < analyses.Count; index++)
                        {
                            if (analyses[index].LastSecond > max)
                            {
                                analysis = analyses[index];
                                max = analysis.LastSecond;
                            }
                        }
                    }
                }

                // A live cycle that is initialized spans its full planned cycle length, so the
                // time axis does not grow while samples arrive.
                if (analysis != null && recorder.IsLiveCycle(analysis.Source))
                    if (analysis.Source.FlagInitialized)
                        max = analysis.Source.Report.Results.CycleSeconds;
                return max;
            }
        }

        /// <summary>
        /// The smallest Minimum, with the analysis picked the same way as in maxSeconds.
        /// </summary>
        private float minY
        {
            get
            {
                Chart3DXAnalysis analysis = null;
                float min = float.MaxValue;

                if (analyses.Count > 0)
                {
                    if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                    {
                        if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count)
                        {
                            analysis = analyses[selectedAnalysisIndex];
                            min = analysis.Minimum;
                        }
                    }
                    else
                    {
                        for (int index = 0; index < analyses.Count; index++)
                        {
                            if (analyses[index].Minimum < min)
                            {
                                analysis = analyses[index];
                                min = analysis.Minimum;
                            }
                        }
                    }
                }

                // In its first 50 s, a live cycle uses the EU zero and span as its Y range, so the
                // first few samples do not set a narrow scale.
                if (analysis != null && recorder.IsLiveCycle(analysis.Source))
                    if (analysis.LastSecond < 50.0F) min = analysis.EUZero;
                return min;
            }
        }

        /// <summary>
        /// The largest Maximum, with the analysis picked the same way. A live cycle under 50 s
        /// reports its EU span instead.
        /// </summary>
        private float maxY
        {
            get
            {
                Chart3DXAnalysis analysis = null;
                float max = float.MinValue;

                if (analyses.Count > 0)
                {
                    if (BaseUserPreferences.ChartLayoutMode == BaseUserPreferences.AnalysisLayoutMode.InlineSingle)
                    {
                        if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count)
                        {
                            analysis = analyses[selectedAnalysisIndex];
                            max = analysis.Maximum;
                        }
                    }
                    else
                    {
                        for (int index = 0; index < analyses.Count; index++)
                        {
                            if (analyses[index].Maximum > max)
                            {
                                analysis = analyses[index];
                                max = analysis.Maximum;
                            }
                        }
                    }
                }

                if (analysis != null && recorder.IsLiveCycle(analysis.Source))
                    if (analysis.LastSecond < 50.0F) max = analysis.EUSpan;
                return max;
            }
        }

        private float getMinimumY(float t1, float t2)
        {
            float min = float.MaxValue;

            if (analyses.Count > 0)
            {
                // Without DisplayAll only the selected analysis counts. With it, the range is
                // taken across all of them. The MaxValue and MinValue start values are what
                // CameraZoomBestFit tests for.
                if (!toolStripMultiFrame.DisplayAll)
                {
                    if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count)
                        return analyses[selectedAnalysisIndex].GetMinimumY(t1, t2);
                }
                else for (int index = 0; index < analyses.Count; index++)
                        min = Math.Min(min, analyses[index].GetMinimumY(t1, t2));
            }
            return min;
        }

        private float getMaximumY(float t1, float t2)
        {
            float max = float.MinValue;

            if (analyses.Count > 0)
            {
                if (!toolStripMultiFrame.DisplayAll)
                {
                    if (selectedAnalysisIndex >= 0 && selectedAnalysisIndex < analyses.Count)
                        return analyses[selectedAnalysisIndex].GetMaximumY(t1, t2);
                }
                else for (int index = 0; index < analyses.Count; index++)
                        max = Math.Max(max, analyses[index].GetMaximumY(t1, t2));
            }
            return max;
        }

        /// <summary>
        /// Draws the cursor readout and then the traces for the current layout. The InlineSingle
        /// and InlineStacked branches draw the calibration overlay first. InlineMulti places
        /// analyses along X, and _3DSpace places them along depth.
        /// </summary>
        private void render(Device dev, Sprite sprite)
        {
            // x and z hold running offsets: x along time or depth, and z upward between traces.
            float x = 0f, z = 0f;
            Matrix worldMatrix = Matrix.Translation(0f, 0f, 0f) +
                Matrix.Scaling(1f, 1f, 1f);
            // Floating cursor text follows the mouse. Fixed text starts at (0, 0).
            bool mouseInfomation = BaseUserPreferences.ChartFloatCursorText;
            int csrTimeX = 0;
            int csrTimeY = 0;

            dev.Transform.World = worldMatrix;

            // Floating text starts just above and left of the mouse and stacks upward in 12 px
            // steps. Fixed text starts at the top-left corner and stacks downward. Example: mouse
            // at (300, 200) puts the time at (290, 188) and the next line at 176.
            if (mouseInfomation)
            {
                csrTimeX = mousePoint.X - 10;
                csrTimeY = mousePoint.Y - 12;
            }

            if (csrTime != null)
            {
                Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString.Render(dev, csrTimeX, csrTimeY, csrTime, Color.FromArgb(BaseUserPreferences.ChartTraceColor.Argb));
                csrTimeY = mouseInfomation ? csrTimeY - 12 : csrTimeY + 12;
            }

            // analysis is null when the selection is -1 or out of range, and the single-analysis
            // branches then draw nothing.
            Chart3DXAnalysis analysis = selectedAnalysisIndex < 0 || selectedAnalysisIndex >= analyses.Count ? null : analyses[selectedAnalysisIndex];
            int n;

            switch (BaseUserPreferences.ChartLayoutMode)
            {
                case BaseUserPreferences.AnalysisLayoutMode.InlineSingle:
                    {
                        if (analysis != null)
                        {
                            if (isCalibration)
                            {
                                analysisItems.Render(dev, sprite, context3D);
                                if (isDiagnosticsEnabled)
                                {
                                    if (results[0] != null) results[0].Render(dev, sprite, 0f);
                                    if (results[1] != null) results[1].Render(dev, sprite, 0f);
                                    if (results[2] != null) results[2].Render(dev, sprite, 0f);
                                    // DiagnosticTrace.Render replaces the world transform when it
                                    // auto-scales, so the base matrix is restored before the
                                    // traces draw.
                                    dev.Transform.World = worldMatrix;
                                }
                            }

                            worldMatrix.Translate(0f, z, 0f);
                            // Only traces that have a pen flag are drawn. Extra traces beyond
                            // PenEnables are skipped.
                            n = Math.Min(analysis.GetTraceCount(false), recorder.PenEnables.Length);

                            for (int i = 0; i < n; i++)
                            {
                                Chart3DXTrace trace = analysis.GetTrace(false, i);

                                if (recorder.PenEnables[i])
                                {
                                    trace.Reset();
                                    // The first enabled trace draws with the world transform that
                                    // was in place before the loop, and each later one draws one
                                    // spacing higher. Example: spacing 50 with pens 1 and 3
                                    // enabled and pen 2 off gives offsets 0 and 50.
                                    trace.Render(isCalibration, false);
                                    // Each enabled trace is raised by one trace spacing. A
                                    // disabled pen takes no room, so the traces above it move
                                    // down.
                                    z += BaseUserPreferences.ChartTraceSpacing;

                                    worldMatrix.Translate(0f, z, 0f);
                                    dev.Transform.World = worldMatrix;

                                    if (csrTime != null)
                                    {
                                        // The trace's mouse ticks are converted to seconds, and
                                        // the value at that time is printed in the trace's color.
                                        float sec = DTAnalysisTicks15.ConvertToSeconds((ushort)trace.MouseOverTicks);
                                        float yAtSec = trace.GetYAtTime(sec);

                                        Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString.Render(dev, csrTimeX, csrTimeY,
                                                string.Format("mV:{0}", yAtSec), trace.AssignedColor);
                                        csrTimeY = mouseInfomation ? csrTimeY - 12 : csrTimeY + 12;
                                    }
                                }
                            }
                        }
                        break;
                    }

                case BaseUserPreferences.AnalysisLayoutMode.InlineMulti:
                    {
                        for (int index = 0; index < analyses.Count; index++)
                        {
                            // InlineMulti lays the analyses end to end along X, each starting
                            // where the previous one's last second ended. Example: lengths of 300
                            // s and 280 s put the second at x 300 and the third at x 580.
                            float _xInc = analyses[index].LastSecond;
                            z = 0f;

                            // In InlineMulti, z restarts at 0 for each analysis, and the world
                            // transform is set before each trace rather than after it.
                            int count = analyses[index].GetTraceCount(isCalibration);
                            for (int i = 0; i < count; i++)
                            {
                                if (analyses[index].IsTraceEnabled(i))
                                {
                                    Chart3DXTrace trace = analyses[index].GetTrace(isCalibration, i);

                                    worldMatrix.Translate(x, z, 0f);
                                    dev.Transform.World = worldMatrix;

                                    trace.Reset();
                                    // Traces here always draw with the non-calibration flag.
                                    trace.Render(false, false);
                                    z += BaseUserPreferences.ChartTraceSpacing;
                                }
                            }
                            x += _xInc;
                        }
                        break;
                    }
                case BaseUserPreferences.AnalysisLayoutMode.InlineStacked:
                    {
                        if (analysis != null)
                        {
                            if (isCalibration)
                            {
                                analysisItems.Render(dev, sprite, context3D);
                                if (isDiagnosticsEnabled)
                                {
                                    if (results[0] != null) results[0].Render(dev, sprite, 0f);
                                    if (results[1] != null) results[1].Render(dev, sprite, 0f);
                                    if (results[2] != null) results[2].Render(dev, sprite, 0f);
                                    dev.Transform.World = worldMatrix;
                                }
                            }

                            worldMatrix.Translate(0f, z, 0f);

                            int count = analysis.GetTraceCount(isCalibration);
                            for (int i = 0; i < count; i++)
                            {
                                if (analysis.IsTraceEnabled(i))
                                {
                                    Chart3DXTrace trace = analysis.GetTrace(isCalibration, i);

                                    trace.Reset();
                                    trace.Render(isCalibration, false);
                                    z += BaseUserPreferences.ChartTraceSpacing;

                                    worldMatrix.Translate(0f, z, 0f);
                                    dev.Transform.World = worldMatrix;

                                    if (csrTime != null)
                                    {
                                        Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString.Render(dev, csrTimeX, csrTimeY, trace.MouseOverSecondsText, trace.AssignedColor);
                                        csrTimeY = mouseInfomation ? csrTimeY - 12 : csrTimeY + 12;
                                    }
                                }
                            }
                        }
                        // With DisplayAll, the other analyses keep stacking above the selected
                        // one, continuing from the same z.
                        if (toolStripMultiFrame.DisplayAll)
                        {
                            for (int index = 0; index < analyses.Count; index++) if (index != selectedAnalysisIndex)
                                {
                                    int count = analyses[index].GetTraceCount(isCalibration);
                                    for (int i = 0; i < count; i++) if (analyses[index].IsTraceEnabled(i))
                                        {
                                            Chart3DXTrace trace = analyses[index].GetTrace(isCalibration, i);

                                            trace.Render(isCalibration, false);
                                            z += BaseUserPreferences.ChartTraceSpacing;

                                            worldMatrix.Translate(0f, z, 0f);
                                            dev.Transform.World = worldMatrix;

                                            if (csrTime != null)
                                            {
                                                Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXString.Render(dev, csrTimeX, csrTimeY, trace.MouseOverSecondsText, trace.AssignedColor);
                                                csrTimeY = mouseInfomation ? csrTimeY - 12 : csrTimeY + 12;
                                            }
                                        }
                                }
                        }
                        break;
                    }
                case BaseUserPreferences.AnalysisLayoutMode._3DSpace:
                    {
                        if (analysis != null)
                        {
                            int count = analysis.GetTraceCount(isCalibration);
                            z = 0f;

                            for (int i = 0; i < count; i++)
                            {
                                Chart3DXTrace trace = analysis.GetTrace(isCalibration, i);

                                // In 3D space, z is the vertical offset and x is the depth. The
                                // selected analysis draws all of its traces, while the others draw
                                // only enabled ones.
                                worldMatrix.Translate(0f, z, x);
                                // The camera rotation is applied after the offset, so the whole
                                // stack turns together.
                                dev.Transform.World = worldMatrix * context3D.MRotation;

                                trace.Reset();
                                trace.Render(false, false);
                                z += BaseUserPreferences.ChartTraceSpacing;
                            }

                            // Example: spacing 50 puts the first of the other analyses 70 deep.
                            x += BaseUserPreferences.ChartTraceSpacing + 20f;

                            for (int index = 0; index < analyses.Count; index++) if (index != selectedAnalysisIndex)
                                {
                                    bool drawn = false;

                                    z = 0f;
                                    count = analyses[index].GetTraceCount(isCalibration);

                                    for (int i = 0; i < count; i++) if (analyses[index].IsTraceEnabled(i))
                                        {
                                            Chart3DXTrace trace = analyses[index].GetTrace(isCalibration, i);

                                            worldMatrix.Translate(0f, z, x);
                                            dev.Transform.World = worldMatrix * context3D.MRotation;

                                            trace.Render(false, false);
                                            z += BaseUserPreferences.ChartTraceSpacing;
                                            drawn = true;
                                        }

                                    // Only an analysis that drew something moves the next one
                                    // back. Each step is trace spacing + 20. Example: spacing 50
                                    // gives 70 per analysis.
                                    if (drawn) x += BaseUserPreferences.ChartTraceSpacing + 20f;
                                }
                        }
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// The display name is read from the language table.
        /// </summary>
        public override string ToString()
        {
            return Language.Name(317);
        }

        #region DiagnosticTrace class

        /// <summary>
        /// Line-strip overlay used for calibration diagnostics. Render only draws it when Set has
        /// produced vertices.
        /// </summary>
        private class DiagnosticTrace
        {
            /// <summary>
            /// Used only to read the camera Y when auto-scaling.
            /// </summary>
            private Chart3DXToolStripContainer.Context ctx;
            /// <summary>
            /// ARGB color given to every vertex.
            /// </summary>
            private int color;
            /// <summary>
            /// Primitive count passed to DrawPrimitives. Set lowers it by 2 after building the
            /// vertices. Example: 3 vertices leave a count of 1.
            /// </summary>
            private int count;
            /// <summary>
            /// Device vertex buffer. Render creates it when it is first needed, and Reset or Set
            /// drops it.
            /// </summary>
            private VertexBuffer res;
            /// <summary>
            /// Y scale factor worked out by Set and used when auto-scaling.
            /// </summary>
            private float scaleY;
            private float z;
            private bool autoScale;
            /// <summary>
            /// The last values array passed to Set, kept as given.
            /// </summary>
            public float[] Values;
            /// <summary>
            /// Vertices built by Set. Null means Render draws nothing.
            /// </summary>
            private CustomVertex.PositionColored[] verticies = null;

            /// <summary>
            /// Nothing is drawn until Set has built vertices.
            /// </summary>
            public DiagnosticTrace(Chart3DXToolStripContainer.Context pCtx, int pColor)
            {
                ctx = pCtx;
                color = pColor;
            }

            /// <summary>
            /// Rebuilds the trace from values, where float.MinValue marks a gap. Only the first run
            /// of real values is used. Example: markers at index 0 and 6 with data in 1..5 gives
            /// i=1, j=5 and count=3, so vertices come from values[1], values[2] and values[3].
            /// </summary>
            public void Set(float x, float yRange, float pZ, float[] values, bool pAutoScale, float xFactor)
            {
                Values = values;
                autoScale = pAutoScale;
                z = pZ;

                // Any previous buffer and vertices are dropped first, so a null input or one made
                // only of gap markers leaves the trace blank.
                if (res != null) res.Dispose();
                res = null;
                verticies = null;

                if (values != null)
                {
                    int i = 0;
                    // i stops at the first real value, or at values.Length when every entry is
                    // float.MinValue. In that case count comes out negative and nothing is built.
                    for (; i < values.Length; i++) if (values[i] != float.MinValue) break;
                    int j = i;
                    for (; j < values.Length; j++) if (values[j] == float.MinValue) break;
                    if (j > i) j--;
                    count = j - i - 1;

                    if (count > 0)
                    {
                        // The statistics cover the located run from i to j.
                        Miscellaneous.Statistics stats = Miscellaneous.CreateStatistics(values, i, j);
                        float avg = 0f, min = stats.Minimum, max = stats.Maximum, delta = max - min;

                        // When all used values are equal, delta is 0 and verticies stays null, so
                        // Render draws nothing for this trace.
                        if (delta > 0f)
                        {
                            // Auto-scaling narrows the band to a quarter of a standard deviation
                            // either side of the average. Example: avg 10 and deviation 4 give min
                            // 9, max 11 and delta 2.
                            if (autoScale)
                            {
                                avg = stats.Average;
                                min = avg - stats.StandardDeviation * 0.25f;
                                max = avg + stats.StandardDeviation * 0.25f;
                                delta = max - min;
                            }

                            // The first vertex starts i steps along, so leading gap markers still
                            // take up horizontal room.
                            x += i * xFactor;
                            // With no auto-scaling, avg stays 0, so y is the raw value and
                            // clamping to the data's own min and max changes nothing. Example: min
                            // 2, max 6 and yRange 100 give scaleY = 100 / 2 = 50.
                            scaleY = yRange / (delta * 0.5f);

                            verticies = new CustomVertex.PositionColored[count];
                            for (int k = 0; k < verticies.Length; k++)
                            {
                                float y = values[i++] - avg;
                                if (y < min - avg) y = min - avg;
                                if (y > max - avg) y = max - avg;

                                verticies[k].X = x;
                                verticies[k].Y = y;
                                verticies[k].Z = z;
                                verticies[k].Color = color;
                                // Each vertex steps right by xFactor.
                                x += xFactor;
                            }
                            count -= 2;
                        }
                    }
                }
            }

            /// <summary>
            /// Only the device buffer is dropped. The vertices stay, so the next Render rebuilds
            /// the buffer from them.
            /// </summary>
            public void Reset()
            {
                if (res != null) res.Dispose();
                res = null;
            }

            /// <summary>
            /// Draws the vertex line strip. Without auto-scaling it uses the world transform left
            /// by the caller, and xOffset is applied only when auto-scaling.
            /// </summary>
            public void Render(Device dev, Sprite sprite, float xOffset)
            {
                if (verticies != null)
                {
                    // A Pool.Default vertex buffer belongs to the device. It is created on the
                    // first Render that has a device, and again after Reset disposes it.
                    if (res == null)
                    {
                        res = new Microsoft.DirectX.Direct3D.VertexBuffer(typeof(CustomVertex.PositionColored), verticies.Length, dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);
                        // The vertices are copied into the device buffer once, when the buffer is
                        // created.
                        res.SetData(verticies, 0, LockFlags.None);
                    }

                    if (autoScale)
                    {
                        float yOffset = ctx.CameraPositionY;

                        // World is translate * scale, so the offset is applied before scaling.
                        // Dividing by scaleY first makes the final shift equal the camera Y.
                        // Example: camera Y 300 and scaleY 50 give a pre-scale offset of 6, which
                        // becomes 300.
                        yOffset /= scaleY;
                        Matrix translate = Matrix.Translation(xOffset, yOffset, 0f);
                        Matrix scale = Matrix.Scaling(1f, scaleY, 1f);

                        dev.Transform.World = translate * scale;
                    }
                    dev.VertexFormat = CustomVertex.PositionColored.Format;
                    dev.SetStreamSource(0, res, 0);
                    dev.DrawPrimitives(PrimitiveType.LineStrip, 0, count);
                }
            }
        }
        #endregion
    }
}
