/*
 * Shows recorded cycles from one or more chart channels in a DirectX 3D view hosted inside a
 * Windows Forms tool-strip container. The channel at index 0 of `channels` is the primary chart:
 * it supplies the selected cycle, the side-bar trace values, the top tool strips and the grid
 * extents, and selecting another chart moves that chart to the front. The nested ViewerContext
 * receives mouse and camera events from the view, passes them to the owning viewer, draws the
 * side-bar text and computes the zoom and fit scaling. Grid3DX builds a line-list vertex buffer
 * from the primary chart's extents. Settings live in a nested Configuration that reads a binary
 * Chart.ini beside the executable and rewrites it when most settings change, and context-menu
 * items and keyboard shortcuts both lead into the same private implementations.
 */
#region usings

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.DXObjects;
using static Mibedor.ICE.MFC.View3DX;
using Mibedor.ICE.MFC.Services;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.Devices.Utilities;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Properties;

#endregion

namespace Mibedor.ICE.MFC.Charting
{
    [Section(SectionCode.OS_Sample_Data)]
    class Cycle3DXViewer : ToolStripContainer
    {
        /// <summary>
        /// Invoked at the end of every changeCycle call with SelectedCycle, which is null when no
        /// channels are loaded.
        /// </summary>
        public delegate void OnCycleChanged(ChartChannel3DX.Cycle newCycle);
        /// <summary>
        /// Invoked by changeChart with the new front channel, or with null when the last channel
        /// has been removed.
        /// </summary>
        public delegate void OnPrimaryChartChanged(ChartChannel3DX newChart);

        #region Controls

        /// <summary>
        /// A read-only multiline TextBox used as the popup box for cycle comments and hover text;
        /// showGraphInformationBox sizes and places it, and its Visible and ReadOnly flags together
        /// decide whether it is in editing mode.
        /// </summary>
        private System.Windows.Forms.TextBox toolTip;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripScreenOptions;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOnOffGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOnOffPopups;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetBackgroudColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOnOffFloatCursorText;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLeftMouseButtonActionDragTraces;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLeftMouseButtonActionZoomBox;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLeftMouseButtonAction;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOnOffDots;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorMasterOptions;
        /// <summary>
        /// These items and their separator are hidden by the constructor unless BaseUserOptions
        /// reports a master computer.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDumpSamples;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRunTest;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBestFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetGridColor;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemChartToReports;

        #endregion

        #region Private members

        /// <summary>
        /// Owns the View3DX control and every drawable object; the viewer and the context reach
        /// each other through this field and ViewerContext.Owner.
        /// </summary>
        private Cycle3DXViewer.ViewerContext context3D;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Order matters: index 0 is the primary chart, and SelectChart reorders the list so that
        /// the chosen channel comes first.
        /// </summary>
        private List<ChartChannel3DX> channels = new List<ChartChannel3DX>();
        /// <summary>
        /// Starts off; togglePopup flips it, and ViewMouseHover shows hover text only while it is
        /// set.
        /// </summary>
        private bool isPopupEnabled = false;
        private Configuration config;
        private Cycle3DXViewer.Grid3DX grid;
        /// <summary>
        /// Counts mouse moves since the box was last shown; showGraphInformationBox resets it, and
        /// the third move hides a read-only box.
        /// </summary>
        private int toolTipMovements = 0;
        /// <summary>
        /// Side-bar entries for the traces of the current primary chart; changeChart rebuilds the
        /// list and ViewMouseMove fills in their text.
        /// </summary>
        private List<Cycle3DXViewer.ViewerContext.SideBarInfo> sbTraces = new List<ViewerContext.SideBarInfo>();
        /// <summary>
        /// The cyan cursor-time entry, created once in the constructor and never removed, so it
        /// stays first in the side bar.
        /// </summary>
        private Cycle3DXViewer.ViewerContext.SideBarInfo sbCsrTime;

        #endregion

        #region Public CallBacks

        /// <summary>
        /// Public fields; null means no listener, and each call site checks for null before
        /// invoking.
        /// </summary>
        public OnPrimaryChartChanged OnPrimaryChartChangedCallback = null;
        public OnCycleChanged OnCycleChangedCallback = null;

        #endregion

        #region Constructor/Destructors

        /// <summary>
        /// The order matters: the designer controls must exist before they are touched below, and
        /// config must be loaded before the viewer takes its background colour from it.
        /// </summary>
        public Cycle3DXViewer() : base()
        {
            InitializeComponent();

            // Reads Chart.ini if it exists; otherwise the field defaults of Configuration apply.
            config = new Configuration();
            context3D = new ViewerContext("Charting Context", this);
            context3D.Viewer.Dock = DockStyle.Fill;
            context3D.Viewer.BackColor = config.BackGroundColor;
            context3D.Viewer.Visible = true;
            // Keys are taken from the view control because that control holds focus while the
            // chart is in use.
            context3D.Viewer.KeyDown += new KeyEventHandler(viewer_KeyDown);

            ContentPanel.SuspendLayout();
            ContentPanel.Controls.Add(context3D.Viewer);
            // The toolTip box was added first and sits at child index 0, the front of the z-order;
            // putting the viewer at index 1 keeps the popup box drawn above the 3D view.
            ContentPanel.Controls.SetChildIndex(context3D.Viewer, 1);
            ContentPanel.ResumeLayout();

            // The grid is an ordinary scene object, so the context renders it with the channels;
            // its visibility follows the saved GridEnable.
            grid = new Grid3DX(context3D, this);
            context3D.AddObject(grid);

            LeftToolStripPanelVisible = false;
            grid.Enabled = config.GridEnable;
            // Created before any trace entries, so the cursor time is drawn as the first side-bar
            // line.
            sbCsrTime = context3D.AddSideBar(Color.Cyan);

            // Debug-style entries such as dumping samples stay available only on the master
            // computer.
            if(!BaseUserOptions.IsMasterComputer)
            {
                toolStripSeparatorMasterOptions.Visible = false;
                toolStripMenuItemDumpSamples.Visible = false;
                toolStripMenuItemRunTest.Visible = false;
                toolStripMenuItemChartToReports.Visible = false;
            }
        }

        #endregion

        #region Destroy the window (disposing)

        /// <summary>
        /// The context is disposed only on an explicit dispose with a component container; any
        /// exception it throws is swallowed so that components and the base still get disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                try { context3D.Dispose(); }
                catch { }

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IDE Generated code

        /// <summary>
        /// Designer layout: it creates the popup box and the screen-options context menu, wires
        /// each menu Click, and suspends layout of the container and its content panel until
        /// everything is set. The Opening handler refreshes the check marks from config each time
        /// the menu opens.
        /// </summary>
        private void InitializeComponent()
        {
            ContentPanel.SuspendLayout();
            this.SuspendLayout();
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.TextBox();
            this.toolStripMenuItemChartToReports = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.contextMenuStripScreenOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemBestFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemResetView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemOnOffGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnOffPopups = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetBackgroudColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetGridColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemOnOffDots = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnOffFloatCursorText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLeftMouseButtonAction = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLeftMouseButtonActionDragTraces = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLeftMouseButtonActionZoomBox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorMasterOptions = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDumpSamples = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRunTest = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripScreenOptions.SuspendLayout();
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.BackColor = System.Drawing.Color.Black;
            this.BottomToolStripPanel.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.background;
            this.BottomToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.Black;
            this.ContentPanel.Controls.Add(this.toolTip);
            this.ContentPanel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.ContentPanel.Size = new System.Drawing.Size(964, 519);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftToolStripPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "toolStripContainer1";
            this.Size = new System.Drawing.Size(989, 544);
            this.TabIndex = 0;
            this.Text = "toolStripContainer1";
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.SystemColors.Info;
            this.toolTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.toolTip.Location = new System.Drawing.Point(445, 165);
            this.toolTip.Multiline = true;
            this.toolTip.Name = "toolTip";
            this.toolTip.ReadOnly = true;
            this.toolTip.Size = new System.Drawing.Size(100, 81);
            this.toolTip.TabIndex = 2;
            this.toolTip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.Visible = false;
            // 
            // toolStripMenuItemChartToReports
            // 
            this.toolStripMenuItemChartToReports.Name = "toolStripMenuItemChartToReports";
            this.toolStripMenuItemChartToReports.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemChartToReports.Text = "Chart to Analysis Reports";
            this.toolStripMenuItemChartToReports.ToolTipText = "Send all completed analysis on this chart to Analysis Reports";
            // 
            // contextMenuStripScreenOptions
            // 
            this.contextMenuStripScreenOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItemBestFit,
                        this.toolStripMenuItemResetView,
                        this.toolStripSeparator3,
                        this.toolStripMenuItemOnOffGrid,
                        this.toolStripMenuItemOnOffPopups,
                        this.toolStripMenuItemSetBackgroudColor,
                        this.toolStripMenuItemSetGridColor,
                        this.toolStripSeparator2,
                        this.toolStripMenuItemOnOffDots,
                        this.toolStripMenuItemOnOffFloatCursorText,
                        this.toolStripMenuItemLeftMouseButtonAction,
                        this.toolStripSeparatorMasterOptions,
                        this.toolStripMenuItemDumpSamples,
                        this.toolStripMenuItemRunTest,
                        this.toolStripMenuItemChartToReports});
            this.contextMenuStripScreenOptions.Name = "contextMenuStripScreenOptions";
            this.contextMenuStripScreenOptions.Size = new System.Drawing.Size(211, 330);
            this.contextMenuStripScreenOptions.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripScreenOptions_Opening);
            // 
            // toolStripMenuItemBestFit
            // 
            this.toolStripMenuItemBestFit.Image = global::Mibedor.ICE.MFC.Properties.Resources.window_fullscreen;
            this.toolStripMenuItemBestFit.Name = "toolStripMenuItemBestFit";
            this.toolStripMenuItemBestFit.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemBestFit.Text = "Best Fit";
            this.toolStripMenuItemBestFit.Click += new System.EventHandler(this.toolStripMenuItemBestFit_Click);
            // 
            // toolStripMenuItemResetView
            // 
            this.toolStripMenuItemResetView.Image = global::Mibedor.ICE.MFC.Properties.Resources.reset;
            this.toolStripMenuItemResetView.Name = "toolStripMenuItemResetView";
            this.toolStripMenuItemResetView.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemResetView.Text = "Reset All";
            this.toolStripMenuItemResetView.Click += new System.EventHandler(this.toolStripMenuItemResetView_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(207, 6);
            // 
            // toolStripMenuItemOnOffGrid
            // 
            this.toolStripMenuItemOnOffGrid.Checked = true;
            this.toolStripMenuItemOnOffGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemOnOffGrid.Name = "toolStripMenuItemOnOffGrid";
            this.toolStripMenuItemOnOffGrid.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemOnOffGrid.Text = "Grid";
            this.toolStripMenuItemOnOffGrid.Click += new System.EventHandler(this.toolStripMenuItemOnOffGrid_Click);
            // 
            // toolStripMenuItemOnOffPopups
            // 
            this.toolStripMenuItemOnOffPopups.Image = global::Mibedor.ICE.MFC.Properties.Resources.disable;
            this.toolStripMenuItemOnOffPopups.Name = "toolStripMenuItemOnOffPopups";
            this.toolStripMenuItemOnOffPopups.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemOnOffPopups.Text = "Popups";
            this.toolStripMenuItemOnOffPopups.Click += new System.EventHandler(this.toolStripMenuItemOnOffPopups_Click);
            // 
            // toolStripMenuItemSetBackgroudColor
            // 
            this.toolStripMenuItemSetBackgroudColor.Name = "toolStripMenuItemSetBackgroudColor";
            this.toolStripMenuItemSetBackgroudColor.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemSetBackgroudColor.Text = "Background Color...";
            this.toolStripMenuItemSetBackgroudColor.Click += new System.EventHandler(this.toolStripMenuItemSetBackgroudColor_Click);
            // 
            // toolStripMenuItemSetGridColor
            // 
            this.toolStripMenuItemSetGridColor.Enabled = false;
            this.toolStripMenuItemSetGridColor.Name = "toolStripMenuItemSetGridColor";
            this.toolStripMenuItemSetGridColor.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemSetGridColor.Text = "Grid Color...";
            this.toolStripMenuItemSetGridColor.Click += new System.EventHandler(this.toolStripMenuItemSetGridColor_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(207, 6);
            // 
            // toolStripMenuItemOnOffDots
            // 
            this.toolStripMenuItemOnOffDots.Name = "toolStripMenuItemOnOffDots";
            this.toolStripMenuItemOnOffDots.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemOnOffDots.Text = "Display sample points";
            this.toolStripMenuItemOnOffDots.ToolTipText = "If enabled, will show no lines, only smaple dots";
            this.toolStripMenuItemOnOffDots.Click += new System.EventHandler(this.toolStripMenuItemOnOffDots_Click);
            // 
            // toolStripMenuItemOnOffFloatCursorText
            // 
            this.toolStripMenuItemOnOffFloatCursorText.Name = "toolStripMenuItemOnOffFloatCursorText";
            this.toolStripMenuItemOnOffFloatCursorText.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemOnOffFloatCursorText.Text = "Float Cursor Text";
            this.toolStripMenuItemOnOffFloatCursorText.Click += new System.EventHandler(this.toolStripMenuItemOnOffFloatCursorText_Click);
            // 
            // toolStripMenuItemLeftMouseButtonAction
            // 
            this.toolStripMenuItemLeftMouseButtonAction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.toolStripMenuItemLeftMouseButtonActionDragTraces,
                        this.toolStripMenuItemLeftMouseButtonActionZoomBox});
            this.toolStripMenuItemLeftMouseButtonAction.Name = "toolStripMenuItemLeftMouseButtonAction";
            this.toolStripMenuItemLeftMouseButtonAction.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemLeftMouseButtonAction.Text = "Left Mouse Button Action";
            // 
            // toolStripMenuItemLeftMouseButtonActionDragTraces
            // 
            this.toolStripMenuItemLeftMouseButtonActionDragTraces.Name = "toolStripMenuItemLeftMouseButtonActionDragTraces";
            this.toolStripMenuItemLeftMouseButtonActionDragTraces.Size = new System.Drawing.Size(135, 22);
            this.toolStripMenuItemLeftMouseButtonActionDragTraces.Text = "Drag Traces";
            this.toolStripMenuItemLeftMouseButtonActionDragTraces.Click += new System.EventHandler(this.toolStripMenuItemLeftMouseButtonActionDragTraces_Click);
            // 
            // toolStripMenuItemLeftMouseButtonActionZoomBox
            // 
            this.toolStripMenuItemLeftMouseButtonActionZoomBox.Name = "toolStripMenuItemLeftMouseButtonActionZoomBox";
            this.toolStripMenuItemLeftMouseButtonActionZoomBox.Size = new System.Drawing.Size(135, 22);
            this.toolStripMenuItemLeftMouseButtonActionZoomBox.Text = "Zoom Box";
            this.toolStripMenuItemLeftMouseButtonActionZoomBox.Click += new System.EventHandler(this.toolStripMenuItemLeftMouseButtonActionZoomBox_Click);
            // 
            // toolStripSeparatorMasterOptions
            // 
            this.toolStripSeparatorMasterOptions.Name = "toolStripSeparatorMasterOptions";
            this.toolStripSeparatorMasterOptions.Size = new System.Drawing.Size(207, 6);
            // 
            // toolStripMenuItemDumpSamples
            // 
            this.toolStripMenuItemDumpSamples.Name = "toolStripMenuItemDumpSamples";
            this.toolStripMenuItemDumpSamples.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemDumpSamples.Text = "Dump Samples";
            this.toolStripMenuItemDumpSamples.Click += new System.EventHandler(this.toolStripMenuItemDumpSamples_Click);
            // 
            // toolStripMenuItemRunTest
            // 
            this.toolStripMenuItemRunTest.Name = "toolStripMenuItemRunTest";
            this.toolStripMenuItemRunTest.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemRunTest.Text = "Run Test...";
            this.toolStripMenuItemRunTest.Click += new System.EventHandler(this.toolStripMenuItemRunTest_Click);
            // 
            // Cycle3DXViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Name = "Cycle3DXViewer";
            this.Size = new System.Drawing.Size(989, 544);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.contextMenuStripScreenOptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Configuration

        /// <summary>
        /// Rebuilt on every access as Chart.ini in the folder of the running executable, so every
        /// viewer instance shares one settings file.
        /// </summary>
        private static string configFileName { get {return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"Chart.ini");}}

        /// <summary>
        /// Field initializers are the defaults used when Chart.ini is missing or when an older file
        /// lacks a field; the constructor loads the file once.
        /// </summary>
        private class Configuration
        {
            /// <summary>
            /// The format number written by _save; _load reads each later field only when the
            /// stored number is above the level at which that field was introduced.
            /// </summary>
            const int versionCode = 6;
            System.Drawing.Color backGroundColor = Color.Black;
            Color gridColor = Color.Gray;
            bool gridEnable = false;
            /// <summary>
            /// Grid3DX treats these as division counts rather than distances: each interval is
            /// extent / (marks + 1).
            /// </summary>
            float xInterval = 25f;
            float yInterval = 25f;
            bool multiAnalysis = false;
            bool render3D = false;
            bool floatCursorText = false;
            bool dragTraces = true;

            #region Public Access

            /// <summary>
            /// Like most setters here, this one writes the whole file only when the value really
            /// changes, so setting the same value again does no I/O.
            /// </summary>
            public Color BackGroundColor
            {
                get { return backGroundColor; }
                set
                {
                    if (backGroundColor != value)
                    {
                        backGroundColor = value;
                        _save();
                    }
                }
            }
            public Color GridColor
            {
                get { return gridColor; }
                set
                {
                    if (gridColor != value)
                    {
                        gridColor = value;
                        _save();
                    }
                }
            }
            public bool GridEnable
            {
                get { return gridEnable; }
                set
                {
                    if (gridEnable != value)
                    {
                        gridEnable = value;
                        _save();
                    }
                }
            }
            public float XGradMarks
            {
                get { return xInterval; }
                set
                {
                    if (xInterval != value)
                    {
                        xInterval = value;
                        _save();
                    }
                }
            }
            public float YGradMarks
            {
                get { return yInterval; }
                set
                {
                    if (yInterval != value)
                    {
                        yInterval = value;
                        _save();
                    }
                }
            }
            public bool MultiAnalysis
            {
                get { return multiAnalysis; }
                set
                {
                    if (multiAnalysis != value)
                    {
                        multiAnalysis = value;
                        _save();
                    }
                }
            }
            public bool Render3D
            {
                get { return render3D; }
                set
                {
                    if (render3D != value)
                    {
                        render3D = value;
                        _save();
                    }
                }
            }
            /// <summary>
            /// Unlike the other setters, this one stores the value without calling _save; the new
            /// value reaches Chart.ini only when another setting change later rewrites the file.
            /// </summary>
            public bool FloatCursorText
            {
                get { return floatCursorText; }
                set { floatCursorText = value;}
            }
            public bool DragTraces
            {
                get { return dragTraces; }
                set 
                { 
                    if(dragTraces != value)
                    {
                        dragTraces = value;
                        _save();
                    }
                }
            }

            #endregion

            public Configuration()
            {
                _load();
            }

            #region Stream (read from/write to)

            /// <summary>
            /// A version-1 file stored the intervals as Int32 and might end before multiAnalysis;
            /// every other version stores floats and then nests newer fields by version. Example: a
            /// version-4 file reads render3D and skips the integer list, but leaves floatCursorText
            /// and dragTraces at their defaults.
            /// </summary>
            private void _load()
            {
                if (File.Exists(configFileName))
                {
                    using (BinaryReader stream = new BinaryReader(new FileStream(configFileName, FileMode.Open, FileAccess.Read)))
                    {
                        int v = stream.ReadInt32();
                        if (v == 1)
                        {
                            backGroundColor = colorFromStream(stream);
                            gridColor = colorFromStream(stream);
                            gridEnable = stream.ReadBoolean();
                            xInterval = (float)stream.ReadInt32();
                            yInterval = (float)stream.ReadInt32();
                            // Reads the optional trailing flag only if bytes remain, so a short
                            // version-1 file loads without an end-of-stream error.
                            if (stream.BaseStream.Position < stream.BaseStream.Length)
                                multiAnalysis = stream.ReadBoolean();
                        }
                        else
                        {
                            backGroundColor = colorFromStream(stream);
                            gridColor = colorFromStream(stream);
                            gridEnable = stream.ReadBoolean();
                            xInterval = stream.ReadSingle();
                            yInterval = stream.ReadSingle();
                            multiAnalysis = stream.ReadBoolean();
                            if (v > 2)
                            {
                                render3D = stream.ReadBoolean();
                                if(v > 3)
                                {
                                    // A count-prefixed list of Int32 values is read and thrown
                                    // away; _save writes a count of 0, so nothing follows it in
                                    // current files.
                                    int c = stream.ReadInt32();
                                    for (int i = 0; i < c; ++i)
                                        stream.ReadInt32();

                                    if (v > 4)
                                    {
                                        floatCursorText = stream.ReadBoolean();

                                        if(v > 5)
                                        {
                                            dragTraces = stream.ReadBoolean();
                                        }
                                    }
                                }
                            }
                        }

                        stream.Close();
                    }
                }
            }
            /// <summary>
            /// Writes the version-6 layout in the exact order _load reads it: version, two ARGB
            /// colours, gridEnable, two floats, multiAnalysis, render3D, a zero count,
            /// floatCursorText, dragTraces. Adding a field means raising versionCode and adding a
            /// matching nested branch in _load.
            /// </summary>
            private void _save()
            {
                using (BinaryWriter stream = new BinaryWriter(new FileStream(configFileName, FileMode.OpenOrCreate)))
                {
                    stream.Write(versionCode);
                    colorToStream(stream, backGroundColor);
                    colorToStream(stream, gridColor);
                    stream.Write(gridEnable);
                    stream.Write(xInterval);
                    stream.Write(yInterval);
                    stream.Write(multiAnalysis);
                    stream.Write(render3D);
                    stream.Write((Int32)0);
                    stream.Write(floatCursorText);
                    stream.Write(dragTraces);
                    stream.Close();
                }
            }
            /// <summary>
            /// Reads an Int32 count and then that many length-prefixed strings; a count of 0 or
            /// less gives null, not an empty array.
            /// </summary>
            private string[] filesFromStream(BinaryReader stream)
            {
                int count = stream.ReadInt32();
                string[] list = (count > 0 ? new string[count] : null);

                for (int i = 0; i < count; i++) list[i] = stream.ReadString();

                return list;
            }
            /// <summary>
            /// Writes a count of 0 for a null list, which filesFromStream reads back as null.
            /// </summary>
            private void filesToStream(BinaryWriter stream, string[] list)
            {
                int count = (list != null ? list.Length : 0);
                stream.Write(count);

                for (int i = 0; i < count; ++i) stream.Write(list[i]);
            }
            /// <summary>
            /// Four single bytes in A, R, G, B order, matching colorToStream.
            /// </summary>
            private Color colorFromStream(BinaryReader stream)
            {
                int A = stream.ReadByte();
                int R = stream.ReadByte();
                int G = stream.ReadByte();
                int B = stream.ReadByte();
                return Color.FromArgb(A, R, G, B);
            }
            private void colorToStream(BinaryWriter stream, Color value)
            {
                // Color channels are bytes, so each Write stores exactly one byte.
                stream.Write(value.A);
                stream.Write(value.R);
                stream.Write(value.G);
                stream.Write(value.B);
            }

            #endregion
        }

        #endregion

        #region Public Access methods

        #region Change cycle

        /// <summary>
        /// None leaves the current cycle in place but still runs the rest of changeCycle: comment
        /// popup, camera offset, render and callback.
        /// </summary>
        private enum CycleChangeCommand { First, Next, Previous, Last, Text, None };
        /// <summary>
        /// Replaces the trace side-bar entries with one entry per trace of the new chart, then
        /// swaps the top tool strips for the ones the chart registers. With a null chart only the
        /// cursor-time entry remains and the top panel is left empty.
        /// </summary>
        private void changeChart(ChartChannel3DX chart)
        {
            foreach (ViewerContext.SideBarInfo old in sbTraces)
                context3D.RemoveSideBarText(old);
            sbTraces.Clear();

            if (chart != null)
            {
                foreach (ChartChannel3DX.TraceUI trace in chart.TraceUIs)
                {
                    ViewerContext.SideBarInfo si = context3D.AddSideBar(trace);
                    sbTraces.Add(si);
                }
            }

            TopToolStripPanel.Controls.Clear();
            if (chart != null) chart.RegisterStrips(this.TopToolStripPanel);

            if (OnPrimaryChartChangedCallback != null) OnPrimaryChartChangedCallback(chart);
        }
        /// <summary>
        /// Any open popup is closed first so that a stale comment does not stay over the new cycle.
        /// Commands act only on channels[0]; with no channels the cycle does not change, but the
        /// render and the callback still run.
        /// </summary>
        private void changeCycle(CycleChangeCommand cmd, string text, bool inhibitUpdates)
        {
            if (toolTip.Visible) closeUserComment();

            if (channels.Count > 0)
            {
                switch (cmd)
                {
                    case CycleChangeCommand.First:
                        channels[0].SetCycle(0);
                        break;
                    case CycleChangeCommand.Next:
                        channels[0].NextCycle();
                        break;
                    case CycleChangeCommand.Previous:
                        channels[0].PrevCycle();
                        break;
                    case CycleChangeCommand.Last:
                        channels[0].SetCycle(channels[0].Count - 1);
                        break;
                    case CycleChangeCommand.Text:
                        channels[0].SetCycle(text);
                        break;
                }
            }

            // A cycle with a comment shows it read-only and centred right after the switch.
            if (SelectedCycle != null && SelectedCycle.Comment != null) popupUserComment(false);

            if (!inhibitUpdates)
            {
                // Keeps the camera at the same distance from the cycle start. Example: with the
                // camera at X=12 on a cycle starting at 10, previousOffsetX is 2, so switching to
                // a cycle starting at 40 puts the camera at 42.
                context3D.AdjustCycleOffset();
                context3D.Render();
            }

            if (OnCycleChangedCallback != null) OnCycleChangedCallback(SelectedCycle);
        }
        #endregion

        public void Activate()
        {
            context3D.Activate();
        }
        public void Render()
        {
            context3D.Render();
        }
        /// <summary>
        /// Passed straight to the context; bestFit and the grid layout both branch on this mode.
        /// </summary>
        public View3DX.E3DLayoputMode LayoutMode
        {
            get { return context3D.LayoutMode; }
            set { context3D.LayoutMode = value; }
        }
        public bool GridEnabled { get { return config.GridEnable; } }
        public Mibedor.ICE.MFC.Decorations.DXObjects.Object3DXContext ViewContext
        {
            get { return context3D;}
        }

        /// <summary>
        /// Public entry into the same sizing and placement logic that hover and comment popups use.
        /// </summary>
        public void ShowToolTip(string[] lines, Point location, bool canEdit)
        {
            showGraphInformationBox(lines, location, canEdit);
        }
        /// <summary>
        /// Handing focus back to the viewer matters, because an editable box would otherwise keep
        /// receiving keystrokes.
        /// </summary>
        public void CloseToolTip()
        {
            toolTip.Visible = false;
            this.Focus();
            context3D.Render();
        }

        /// <summary>
        /// Null channels and channels with a Count of 0 are ignored. Only the first channel added
        /// becomes primary and gets the side bar, tool strips and first cycle; later channels are
        /// drawn but do not change the primary.
        /// </summary>
        public void Add(ChartChannel3DX channel)
        {
            if (channel != null && channel.Count > 0)
            {
                context3D.AddObject(channel);
                channels.Add(channel);

                if (channels.Count == 1)
                {
                    changeChart(channel);
                    changeCycle(CycleChangeCommand.First, null, false);
                }
                else context3D.Render();
            }
        }
        /// <summary>
        /// Records the primary before removing the first matching entry, and rebuilds the side bar
        /// and strips only if the front channel changed, which happens when index 0 is removed.
        /// </summary>
        public void Remove(ChartChannel3DX _3DChannel)
        {
            if (_3DChannel != null)
            {
                context3D.RemoveObject(_3DChannel);
                ChartChannel3DX old = SelectedChart;
                for (int i = 0; i < channels.Count; ++i) if (channels[i] == _3DChannel) { channels.RemoveAt(i); break; }

                if (old != SelectedChart) changeChart(SelectedChart);
            }
        }
        /// <summary>
        /// Looks up the 3D wrapper; an unknown channel gives null, which Remove ignores.
        /// </summary>
        public void Remove(MultiChannelChartRecorder.Channel channel)
        {
            Remove(get3DWrapper(channel));
        }

        /// <summary>
        /// An index outside the list is ignored silently.
        /// </summary>
        public void SelectChart(int index)
        {
            if (index >= 0 && index < channels.Count)
            {
                SelectChart(channels[index]);
            }
        }
        /// <summary>
        /// An unknown channel is added to the scene and inserted at the front, starting at its
        /// first cycle. A known channel that is not at the front is moved there and keeps its
        /// current cycle; the front channel itself causes no change. Example: [A,B,C] with C
        /// selected becomes [C,A,B].
        /// </summary>
        public void SelectChart(ChartChannel3DX _3DChannel)
        {
            if (_3DChannel != null)
            {
                int pos = channels.IndexOf(_3DChannel);

                if (pos < 0)
                {
                    context3D.AddObject(_3DChannel);
                    channels.Insert(0, _3DChannel);
                    changeChart(_3DChannel);
                    changeCycle(CycleChangeCommand.First, null, false);
                }
                else if (pos > 0)
                {
                    channels.RemoveAt(pos);
                    channels.Insert(0, _3DChannel);
                    changeChart(_3DChannel);
                    changeCycle(CycleChangeCommand.None, null, false);
                }
            }
        }
        public void SelectChart(MultiChannelChartRecorder.Channel channel)
        {
            SelectChart(get3DWrapper(channel));
        }

        /// <summary>
        /// When off, only the primary chart stays enabled; the enabled flag also decides which
        /// channels the zoom methods and the grid consider.
        /// </summary>
        public void SetMultiviewing(bool state)
        {
            if (state)
            {
                foreach (ChartChannel3DX channel in channels) channel.Enabled = true;
            }
            else
            {
                for (int i = 0; i < channels.Count; ++i) channels[i].Enabled = (i == 0);
            }

            Refresh();
        }
        public ChartChannel3DX SelectedChart
        {
            get { return channels.Count > 0 ? channels[0] : null; }
        }
        public ChartChannel3DX.Cycle SelectedCycle
        {
            get { return channels.Count > 0? channels[0].SelectedCycle : null; }
        }

        /// <summary>
        /// Empties the list and redraws; no chart or cycle callback is raised.
        /// </summary>
        public void Clear()
        {
            channels.Clear();
            context3D.Render();
        }
        public void ResetView() { resetView(); }
        public void BestFit()
        {
            bestFit();
        }

        public void TogglePopups() { togglePopup(); }
        public void ToggleGrid() { toggleGrid(); }

        public void GoToFirst()
        {
            changeCycle(CycleChangeCommand.First, null, false);
        }
        public void GoToNext()
        {
            changeCycle(CycleChangeCommand.Next, null, false);
        }
        public void GoToPrevious()
        {
            changeCycle(CycleChangeCommand.Previous, null, false);
        }
        public void GoToLast()
        {
            changeCycle(CycleChangeCommand.Last, null, false);
        }
        public void GoToCycle(string text)
        {
            changeCycle(CycleChangeCommand.Text, text, false);
        }
        /// <summary>
        /// Calls SetCycle directly, so unlike the other GoTo methods it shows no comment popup,
        /// adjusts no camera offset, does not render and raises no OnCycleChanged.
        /// </summary>
        public void GoToCycle(int index)
        {
            channels[0].SetCycle(index);
        }

        /// <summary>
        /// Setting this to false also hides the top tool-strip panel at once, through the context
        /// setter.
        /// </summary>
        public bool AllowFlyins { get { return context3D.AllowFlyIns; } set { context3D.AllowFlyIns = value; } }

        /// <summary>
        /// Stores the expected total analysis length, which the zoom methods use to size the time
        /// axis of a live cycle.
        /// </summary>
        public void ReceiveCoreData(ICoreResults iRes)
        {
            context3D.EstimatedAnalysisTicks = iRes.TotalTicks.Value;
        }

        #endregion

        #region Override Public

        /// <summary>
        /// Suppresses the base painting, because all visible content comes from context3D rendering
        /// through DirectX.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
           /*don't remove this */ }
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        { /*don't remove this */}
        /// <summary>
        /// Redraws the 3D scene instead of invalidating the control; SetMultiviewing and the grid
        /// setters rely on this.
        /// </summary>
        public override void Refresh()
        {
            context3D.Render();
        }

        /// <summary>
        /// Re-binding when the control becomes visible makes the view draw this viewer's context
        /// again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) context3D.Activate();
        }

        #endregion

        #region Tool Tip Methods

        /// <summary>
        /// The box is centred in the control. A null or empty comment is replaced by a single
        /// space, because showGraphInformationBox ignores empty arrays and would show nothing.
        /// </summary>
        private void popupUserComment(bool canEdit)
        {
            Point location = new Point(Width / 2, Height / 2);
            String[] commentLines = channels[0].SelectedCycle.Comment;
            if (commentLines == null || commentLines.Length == 0) { commentLines = new String[1]; commentLines[0] = " "; }
            showGraphInformationBox(commentLines, location, canEdit);
        }
        private void closeUserComment()
        {
            toolTip.Visible = false;
            this.Focus();
            context3D.Render();
        }

        /// <summary>
        /// Editable boxes get a fixed size of 50 widths by 8 heights of "0". Read-only boxes use
        /// the widest line and tallest line height times the line count, plus 4px padding. The box
        /// sits 2px above the point, centred on it, and is clamped to the panel. Example: three
        /// 60x13 lines give tall 43 and wide 64, so the size is 68x43, and point (200,100) becomes
        /// location (168,55).
        /// </summary>
        private void showGraphInformationBox(string[] lines, Point location, bool canEdit)
        {
            if (lines != null && lines.Length != 0)
            {
                toolTip.Lines = lines;

                Graphics dc = ContentPanel.CreateGraphics();
                float wide = 0f;
                float tall = 0f;

                if (canEdit)
                {
                    SizeF sz = dc.MeasureString("0", toolTip.Font);
                    tall = sz.Height * 8f;
                    wide = sz.Width * 50f;
                }
                else
                {
                    for (int i = 0; i < lines.Length; ++i)
                    {
                        SizeF sz = dc.MeasureString(lines[i], toolTip.Font);
                        if (sz.Width > wide) wide = sz.Width;
                        if (sz.Height > tall) tall = sz.Height;
                    }

                    tall *= lines.Length;
                    tall += 4f;
                    wide += 4f;
                }

                location.Y -= ((int)tall + 2);
                location.X -= (int)(wide / 2);
                toolTip.Size = new Size((int)(wide + 4f), (int)tall);

                // Right and bottom are checked after left and top, so when the box is larger than
                // the panel, its right or bottom edge wins.
                Rectangle rect = ContentPanel.ClientRectangle;
                if (location.X < rect.Left) location.X = rect.Left;
                if (location.X + toolTip.Size.Width > rect.Right) location.X = rect.Right - toolTip.Size.Width;
                if (location.Y < rect.Top) location.Y = rect.Top;
                if (location.Y + toolTip.Size.Height > rect.Bottom) location.Y = rect.Bottom - toolTip.Size.Height;
                toolTip.Location = location;

                toolTip.Visible = true;
                toolTip.ReadOnly = !canEdit;
                // Restarts the move count so the new box survives two mouse moves.
                toolTipMovements = 0;
            }
        }
        /// <summary>
        /// An editable box stays open on mouse moves and blocks hover popups.
        /// </summary>
        private bool isToolTipEditing { get { return toolTip.Visible && !toolTip.ReadOnly; } }

        public void ViewMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// A visible read-only box is hidden on the third move; that call returns true and leaves
        /// the side bar alone. Otherwise the cursor time and each trace value are refreshed from
        /// the primary chart, and float.MinValue from MouseOverTicks means the cursor is not over
        /// data, so the texts are cleared.
        /// </summary>
        public bool ViewMouseMove(MouseEventArgs e)
        {
            if (!isToolTipEditing)
            {
                if (toolTip.Visible)
                {
                    ++toolTipMovements;
                    if (toolTipMovements >= 3)
                    {
                        toolTip.Visible = false;
                        toolTipMovements = 0;
                        ContentPanel.Focus();
                        return true;
                    }
                }
            }

            float csrTime = (channels.Count > 0 ? channels[0].MouseOverTicks : float.MinValue);
            if(csrTime != float.MinValue)
            {
                // Ticks are truncated to an int before DTAnalysisTicks15 formats them, and trace
                // values show four decimals.
                int csrTicks = (int)csrTime;
                sbCsrTime.Text = String.Format("t:{0}",DTAnalysisTicks15.Format(csrTicks));

                for (int i = 0; i < sbTraces.Count; ++i) sbTraces[i].Text = sbTraces[i].TraceRef.YAtTicks.ToString("F4");
            }
            else
            {
                sbCsrTime.Text = String.Empty;

                for (int i = 0; i < sbTraces.Count; ++i) sbTraces[i].Text = String.Empty;
            }
            return false;
        }

        /// <summary>
        /// Only clears the texts; nothing is rendered here.
        /// </summary>
        public void ViewMouseLeave(System.EventArgs e)
        {
            sbCsrTime.Text = String.Empty;
            
            for (int i = 0; i < sbTraces.Count; ++i) sbTraces[i].Text = String.Empty;
        }


        /// <summary>
        /// Hover text appears only when no box is open, popups are enabled and the primary chart
        /// returns non-null text.
        /// </summary>
        public void ViewMouseHover(Point point)
        {
            if (!isToolTipEditing && !toolTip.Visible)
            {
                if (isPopupEnabled && channels.Count > 0) 
                {
                    String[] hover = channels[0].GetHoverText();
                    if (hover != null)
                        this.showGraphInformationBox(hover, point, false);
                }
            }
        }

        #endregion

        #region Viewer Context Class Definitions

        /// <summary>
        /// Owns a new View3DX through the base class and keeps an Owner back-reference so it can
        /// read the viewer's channels and config and call its mouse handlers.
        /// </summary>
        private class ViewerContext : Object3DXContext, IDisposable
        {
            #region Private MEmbers

            /// <summary>
            /// Last mouse position, used to float the side bar next to the cursor.
            /// </summary>
            private System.Drawing.Point mousePoint;
            /// <summary>
            /// Camera X minus the selected cycle's FirstSecond; OnCameraMoved updates it and
            /// AdjustCycleOffset applies it again after a cycle change.
            /// </summary>
            private float previousOffsetX = 0f;
            public Cycle3DXViewer Owner;
            /// <summary>
            /// Every side-bar entry in drawing order, the cursor-time entry first and then the
            /// trace entries.
            /// </summary>
            private List<SideBarInfo> sideBar = new List<SideBarInfo>();
            private bool allowFlyIns = true;

			#endregion

			#region Class Members

			/// <summary>
			/// Zero means no estimate, so the zoom methods use the cycle's recorded end time
			/// instead.
			/// </summary>
			public int EstimatedAnalysisTicks = 0;

			#endregion

			#region Constructor

			public ViewerContext(string name, Cycle3DXViewer pOwner) : base(name, new View3DX())
            {
                viewer.Size = new Size(100, 100);
                viewer.Dock = DockStyle.Fill;
                Owner = pOwner;
            }

            #endregion

            #region Public Members

            /// <summary>
            /// The panel is hidden only when fly-ins are turned off; turning them on waits for the
            /// next fly-in to show it.
            /// </summary>
            public bool AllowFlyIns { get { return allowFlyIns; } set { allowFlyIns = value; if (!value) Owner.TopToolStripPanelVisible = false; } }
            public SideBarInfo AddSideBar(ChartChannel3DX.TraceUI trace)
            {
                SideBarInfo si = new ViewerContext.SideBarInfo(trace);
                sideBar.Add(si);
                return si;
            }
            public SideBarInfo AddSideBar(Color pColor)
            {
                SideBarInfo si = new ViewerContext.SideBarInfo(pColor);
                sideBar.Add(si);
                return si;
            }
            public void RemoveSideBarText(SideBarInfo string3DX)
            {
                sideBar.Remove(string3DX);
            }

            /// <summary>
            /// Moves the camera so that it keeps its offset from the start of the new selected
            /// cycle.
            /// </summary>
            public void AdjustCycleOffset()
            {
                if (Owner.channels.Count > 0)
                    CameraPositionX = Owner.channels[0].SelectedCycle.FirstSecond + previousOffsetX;
            }

            /// <summary>
            /// The view can serve other contexts, so it is bound to this one when needed before
            /// drawing.
            /// </summary>
            public void Activate()
            {
                if (viewer.Context != this) viewer.Context = this;
                viewer.Render(this);
            }

            public void TriggerChartLoad()
            {
                inhibitCameraMove = true;
            }

            #endregion

            #region Override overloads

            /// <summary>
            /// The base draws the scene first so the text lands on top. The side bar sits at (0,0)
            /// unless FloatCursorText is on, when it moves above and left of the cursor. Example:
            /// three entries with the mouse at (300,200) start at (290,152).
            /// </summary>
            public override void Render(Microsoft.DirectX.Direct3D.Device dev, Microsoft.DirectX.Direct3D.Sprite sprite)
            {
                base.Render(dev, sprite);
                int x = 0;
                int y = 0;

                if (Owner.config.FloatCursorText)
                {
                    x = mousePoint.X - 10;
                    y = mousePoint.Y - ((sideBar.Count + 1) * 12);
                }

                for (int i = 0; i < sideBar.Count; ++i)
                {
                    // Trace entries follow the trace's current Enabled flag, not the copy taken
                    // when the entry was created; hidden entries take no line.
                    if (sideBar[i].TraceRef != null)
                    {
                        if (sideBar[i].TraceRef.Enabled)
                        {
                            Object3DXString.Render(dev, x, y, sideBar[i].Text, sideBar[i].TextColor);
                            y += 12;
                        }
                    }
                    else if (sideBar[i].Enabled)
                    {
                        Object3DXString.Render(dev, x, y, sideBar[i].Text, sideBar[i].TextColor);
                        y += 12;
                    }
                }
            }

            /// <summary>
            /// Called after the camera moves; with no selected cycle the offset falls back to 0.
            /// </summary>
            public override void OnCameraMoved()
            {
                if (Owner.SelectedCycle != null)
                    previousOffsetX = cameraPos.X - Owner.SelectedCycle.FirstSecond;
                else
                    previousOffsetX = 0f;
            }

            /// <summary>
            /// Resets rotation and every trace's Y scaling, then fits the time span measured from 0
            /// (relative to the cycle start) and the union of the enabled traces' scale ranges,
            /// each with a 1/16 margin. Example: a 10s-30s cycle with traces 0..100 gives Z = 21.25
            /// / aspectRatioW, yScale = height / 106.25, and centre (10,50).
            /// </summary>
            public override void CameraZoomAll()
            {
                RotateReset();
				float minTime = float.MaxValue;
				float maxTime = float.MinValue;
                float minY = float.MaxValue;
                float maxY = float.MinValue;
               

                foreach (I3DXObject obj in objects)
                {
                    if (obj.Enabled && obj is ChartChannel3DX)
                    {
                        ChartChannel3DX chart = obj as ChartChannel3DX;

                        for (int i = 0; i < chart.TraceUIs.Length; ++i)
                            chart.TraceUIs[i].SetYScaling(1.0f, 0.0f);

                        ChartChannel3DX.Cycle cycle = chart.SelectedCycle;

                        if (cycle != null)
                        {
                            minTime = 0f;
                            // If this is the active cycle, estimate the remaining time in the analaysis
                            if (chart.IsSelectedCycleLiveCycle && EstimatedAnalysisTicks > 0)
                            {
                                // A live cycle is sized by the estimated total length, so the view
                                // does not need refitting while data is still coming in.
                                float estimated = minTime + (EstimatedAnalysisTicks / Chart3DXAnalysis.TicksPerSecond);
                                maxTime = Math.Max(estimated, maxTime);
                            }
                            else // If the analysis is complete, check the actual end point
                            {
                                float maxT = cycle.LastSecond - cycle.FirstSecond;
                                maxTime = Math.Max(maxT, maxTime);
                            }
                            
                            for (int i = 0; i < chart.TraceUIs.Length; ++i)
                            {
                                if (chart.TraceUIs[i].Enabled)
                                {
                                    minY = Math.Min(chart.TraceUIs[i].ScaleMin, minY);
                                    maxY = Math.Max(chart.TraceUIs[i].ScaleMax, maxY);
                                }
                            }
                        }
                    }
                }

                // Nothing changes if no enabled chart has a cycle or if either range is empty or
                // flat.
                if (minTime < maxTime && minY < maxY)
                {
                    ScaleTo(1f, 1f);

                    float totalT = maxTime - minTime;
                    float totalY = maxY - minY;

                    float centerT = minTime + (totalT * 0.5f);
                    float centerY = minY + (totalY * 0.5f);

                    CameraPositionZ = (totalT + (totalT * 0.0625f)) / aspectRatioW;
                    Mibedor.ICE.MFC.View3DX.RegionF cr = ViewRegion;                    
                    float yScale = cr.Height / (totalY + (0.0625f * totalY));
                    ScaleTo(1f, yScale);

                    CameraMoveTo(centerT, centerY, cameraPos.Z);
                }
            }

            /// <summary>
            /// Unlike CameraZoomAll, this uses absolute times: the span runs from the earliest
            /// FirstSecond of the enabled charts to the latest end or live estimate.
            /// </summary>
            public void CameraZoomToADCScaleAndTime()
            {
                RotateReset();
                float minTime = float.MaxValue;
                float maxTime = float.MinValue;
                
                foreach (I3DXObject obj in objects)
                {
                    if (obj.Enabled && obj is ChartChannel3DX)
                    {
                        ChartChannel3DX chart = obj as ChartChannel3DX;
                        ChartChannel3DX.Cycle cycle = chart.SelectedCycle;

                        if (cycle != null)
                        {
                            minTime = Math.Min(cycle.FirstSecond, minTime);
                            // If this is the active cycle, estimate the remaining time in the analaysis
                            if (chart.IsSelectedCycleLiveCycle && EstimatedAnalysisTicks > 0)
                            {
                                float estimated = minTime + (EstimatedAnalysisTicks / Chart3DXAnalysis.TicksPerSecond);
                                maxTime = Math.Max(estimated, maxTime);
                            }
                            else   // If the analysis is complete, check the actual end point
                                maxTime = Math.Max(cycle.LastSecond, maxTime);
                        }
                    }
                }


                if (minTime < maxTime)
                {
                    float totalT = maxTime - minTime;

                    float centerT = minTime + (totalT * 0.5f);

                    ScaleTo(1f, 1f);
                    foreach (I3DXObject obj in objects)
                    {
                        if (obj.Enabled && obj is ChartChannel3DX)
                        {
                            ChartChannel3DX chart = obj as ChartChannel3DX;
                            
                            ChartChannel3DX.Cycle cycle = chart.SelectedCycle;

                            for (int i = 0; i < chart.TraceUIs.Length; ++i)
                            {
                                float minV = chart.TraceUIs[i].ScaleMin;
                                float maxV = chart.TraceUIs[i].ScaleMax;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Scales each enabled trace on its own so that its data inside the visible X range
            /// fills the view height with a 1/16 margin. Example: values 20..60 and a view height
            /// of 10 give scaleY = 10 / 42.5 ≈ 0.235, and with the camera at Y 0 the offset is -40.
            /// </summary>
            public override void CameraZoomBestFit()
            {
                ScaleTo(1f, 1f);
                Mibedor.ICE.MFC.View3DX.RegionF cr = this.ViewRegion;
                foreach (I3DXObject obj in objects)
                {
                    if (obj.Enabled && obj is ChartChannel3DX)
                    {
                        ChartChannel3DX chart = obj as ChartChannel3DX;

                        for (int i = 0; i < chart.TraceUIs.Length; ++i)
                        {
                            if (chart.TraceUIs[i].Enabled)
                            {
                                float minY = float.MaxValue;
                                float maxY = float.MinValue;
                                // Inline multi layout asks the chart for the range across all its
                                // cycles in view; other modes use only the selected cycle.
                                if (LayoutMode == E3DLayoputMode.InlineMulti)
                                {
                                    minY = chart.GetMinY(i, cr.Left, cr.Right);
                                    maxY = chart.GetMaxY(i, cr.Left, cr.Right);
                                }
                                else if (chart.SelectedCycle != null)
                                {
                                    minY = Math.Min(chart.SelectedCycle.GetMinimumTraceValue(i, cr.Left, cr.Right), minY);
                                    maxY = Math.Max( chart.SelectedCycle.GetMaximumTraceValue(i, cr.Left, cr.Right), maxY);
                                }

                                // Traces with no data in view or a flat range keep their previous
                                // scaling.
                                if (minY < float.MaxValue && maxY > float.MinValue && minY < maxY)
                                {
                                    float hRange = maxY - minY;
                                    float vCenter = minY + (hRange * 0.5f);
                                    float scaleY = cr.Height / (hRange * 1.0625f);
                                    float offsetY = (cameraPos.Y / scaleY) - (vCenter);

                                    chart.TraceUIs[i].SetYScaling(scaleY, offsetY);
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// A box of 5 px or less in either direction is ignored as an accidental drag. Screen Y
            /// grows downward, so the top corner's world Y minus the bottom's gives the height.
            /// Only X gets the 1/16 margin, and the camera centres on the box's world centre.
            /// </summary>
            public override void CameraZoomToArea(Rectangle area)
            {
                if (area.Width > 5 && area.Height > 5)
                {
                    System.Drawing.Point sp1 = new System.Drawing.Point(area.X, area.Y);
                    System.Drawing.Point sp2 = new System.Drawing.Point(area.Right, area.Bottom);

                    Microsoft.DirectX.Vector3 v1 = ConvertScreenToWorld(sp1.X, sp1.Y);
                    Microsoft.DirectX.Vector3 v2 = ConvertScreenToWorld(sp2.X, sp2.Y);

                    Microsoft.DirectX.Vector3 vC = ConvertScreenToWorld(area.X + (area.Width / 2),
                                  area.Y + (area.Height / 2));

                    ScaleTo(1f, 1f);

                    float totalX = v2.X - v1.X;
                    float totalY = v1.Y - v2.Y;


                    CameraPositionZ = (totalX + (0.0625f * totalX)) / aspectRatioW;
                    Mibedor.ICE.MFC.View3DX.RegionF cr = ViewRegion;
                    float yScale = cr.Height / ((totalY + (0f * totalY)));
                    ScaleTo(1f, yScale);

                    CameraMoveTo(vC.X, vC.Y, cameraPos.Z);
                }
            }
        
            /// <summary>
            /// Each enabled chart gets the cursor's world X before the owner's handler runs, so
            /// MouseOverTicks is already current when ViewMouseMove reads it.
            /// </summary>
            public override bool MouseMove(Microsoft.DirectX.Direct3D.Device dev, System.Windows.Forms.MouseEventArgs e)
            {
                Mibedor.ICE.MFC.View3DX.RegionF cr = ViewRegion;

                this.mousePoint = e.Location;
                                
                Microsoft.DirectX.Vector3 vC = ConvertScreenToWorld(e.X,e.Y);
                for (int i = 0; i < objects.Count; ++i)
                {
                    if (objects[i].Enabled && objects[i] is ChartChannel3DX)
                    {
                        ((ChartChannel3DX)objects[i]).SetMousePoint(vC.X);
                    }
                }

                Owner.ViewMouseMove(e);

                return true;
            }

            public override bool MouseDown(Microsoft.DirectX.Direct3D.Device dev, MouseEventArgs e)
            {
                Owner.ViewMouseDown(e);

                return false;
            }

            public override bool MouseHover(Microsoft.DirectX.Direct3D.Device dev, Point point)
            {
                Owner.ViewMouseHover(point);

                return false;
            }

            public override bool MouseLeave(Microsoft.DirectX.Direct3D.Device dev, EventArgs e)
            {
                Owner.ViewMouseLeave(e);

                return false;
            }

            /// <summary>
            /// Only the top edge offers a fly-in, and only while fly-ins are allowed.
            /// </summary>
            public override bool HasFlyIn(View3DX.E3DXFlyIn flyinType)
            {
                if (flyinType == View3DX.E3DXFlyIn.Top)
                    return allowFlyIns;

                return false;
            }

            /// <summary>
            /// Shows every strip of the primary chart in the top panel; nothing happens with no
            /// channels.
            /// </summary>
            public override void ShowFlyInMenu(View3DX.E3DXFlyIn flyinType)
            {
                if (flyinType == View3DX.E3DXFlyIn.Top && allowFlyIns)
                {
                    if (Owner.channels.Count > 0)
                    {
                        Owner.channels[0].ShowAll();
                        Owner.TopToolStripPanelVisible = true;
                    }
                }
            }

            /// <summary>
            /// The side panels always close; the top panel stays open only if the primary chart
            /// still has selected strips to show and fly-ins are allowed.
            /// </summary>
            public override void HideFlyIns()
            {
                Owner.LeftToolStripPanelVisible = false;
                Owner.RightToolStripPanelVisible = false;
                if (Owner.channels.Count == 0)
                    Owner.TopToolStripPanelVisible = false;
                else if (Owner.channels[0].ShowSelected() > 0 && allowFlyIns)
                    Owner.TopToolStripPanelVisible = true;
                else
                    Owner.TopToolStripPanelVisible = false;

            }

			/// <summary>
			/// DragTraces true maps to action 0 and false to 1; the menu items and Ctrl+Alt+D or
			/// Ctrl+Alt+Z change it.
			/// </summary>
			public override LeftMouseAction DragType { get { return  (LeftMouseAction)(Owner.config.DragTraces ? 0 : 1); } }

			#endregion

			#region SideBarInfo

			/// <summary>
			/// Either bound to a trace, taking its colour from the trace with Enabled read live
			/// from it, or a plain coloured entry controlled by its own Enabled flag; ViewMouseMove
			/// sets Text.
			/// </summary>
			public class SideBarInfo
            {
                public bool Enabled;
                public String Text;
                public Color TextColor;
                public ChartChannel3DX.TraceUI TraceRef;

                public SideBarInfo(ChartChannel3DX.TraceUI trace)
                {
                    Enabled = trace.Enabled;
                    TextColor = trace.GetColor2D(true);
                    TraceRef = trace;
                }

                public SideBarInfo(Color c)
                {
                    Enabled = true;
                    Text = null;
                    TextColor = c;
                }
            }

            #endregion

            #region Context Dispose

            public void Dispose()
            {
            }

            #endregion
        }

        #endregion

        #region Grid

        /// <summary>
        /// Keeps a cached vertex buffer; Reset drops it so the next Render rebuilds it from the
        /// current extents, colour and mark counts. The property setters save through config, then
        /// reset and refresh when a chart is loaded.
        /// </summary>
        private class Grid3DX : Object3DX
        {
            Cycle3DXViewer owner;
            VertexBuffer vb = null;
            int vCount = 0;

            public Grid3DX(I3DXContext ctx, Cycle3DXViewer pOwner)
                : base(ctx, "Grid", 0, 0, 0, 10, 10, 10)
            {
                owner = pOwner;
            }

            public Color Color
            {
                get { return owner.config.GridColor; }
                set { owner.config.GridColor = value; _showReset(); }
            }
            public float HorizontalLines
            {
                get { return owner.config.XGradMarks; }
                set { owner.config.XGradMarks = value; _showReset(); }
            }
            public float VerticleLines
            {
                get { return owner.config.YGradMarks; }
                set { owner.config.YGradMarks = value; _showReset(); }
            }

            public override void Reset()
            {
                if (vb != null) vb.Dispose();
                vb = null;
            }
            /// <summary>
            /// Built lazily. While no build is possible (no channels, zero marks, empty extents)
            /// the buffer stays null, nothing is drawn, and the build is tried again on the next
            /// frame. An identity world matrix places the grid in world coordinates.
            /// </summary>
            public override void Render(Device dev, Sprite sprite)
            {
                if (Enabled)
                {
                    if (vb == null) buildVertexInfo(dev);
                    if (vb != null)
                    {
                        dev.Transform.World = Matrix.Identity;
                        dev.VertexFormat = CustomVertex.PositionColored.Format;
                        dev.SetStreamSource(0, vb, 0);
                        dev.DrawPrimitives(PrimitiveType.LineList, 0, vCount);
                    }
                }
            }

            private void _showReset()
            {
                Reset();
                if (owner.channels.Count > 0) owner.Refresh();
            }

            private void buildVertexInfo(Device dev)
            {
                if (owner.channels.Count > 0 &&
                    owner.config.XGradMarks > 0f && owner.config.YGradMarks > 0f)
                {
                    RectangleF ex = owner.channels[0].GetExtents();

                    if (ex.Width > 0f && ex.Height > 0f)
                    {
                        float xInterval = ex.Width / (owner.config.XGradMarks + 1f);
                        float yInterval = ex.Height / (owner.config.YGradMarks + 1f);
                        int argb = owner.config.GridColor.ToArgb();
                        List<CustomVertex.PositionColored> points = new List<CustomVertex.PositionColored>();
                        if (owner.LayoutMode == E3DLayoputMode._3DSpace)
                        {
                            float zInterval = owner.channels[0].ZInterval;
                            float xFrom = ex.Left - (xInterval * 2f);
                            float xTo = ex.Right + (xInterval * 2f);
                            float yFrom = ex.Top - (yInterval * 2f);
                            float yTo = ex.Bottom + (yInterval * 2f);
                            float depth =  owner.channels[0].GetDepth();

                            for (float x = xFrom; x <= xTo; x += xInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(x, yFrom, 0f, argb));
                                points.Add(new CustomVertex.PositionColored(x, yTo, 0f, argb));
                            }
                            for (float y = yFrom; y <= yTo; y += yInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(xFrom, y, 0f, argb));
                                points.Add(new CustomVertex.PositionColored(xTo, y, 0f, argb));
                            }
                            for (float y = yFrom; y <= yTo; y += yInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(xFrom, y, depth, argb));
                                points.Add(new CustomVertex.PositionColored(xFrom, y, 0f, argb));
                            }
                            for (float z = 0; z <= depth; z += zInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(xFrom, yFrom, z, argb));
                                points.Add(new CustomVertex.PositionColored(xFrom, yTo, z, argb));
                            }
                            for (float x = xFrom; x <= xTo; x += xInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(x, yFrom, depth, argb));
                                points.Add(new CustomVertex.PositionColored(x, yFrom, 0f, argb));
                            }
                            for (float z = 0; z <= depth; z += zInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(xFrom, yFrom, z, argb));
                                points.Add(new CustomVertex.PositionColored(xTo, yFrom, z, argb));
                            }

                        }
                        else
                        {
                            float z = (owner.channels[0].Count * ex.Width);
                            float xFrom = ex.Left - (z * 25f);
                            float xTo = ex.Right + (z * 25f);
                            float yFrom = ex.Top - (ex.Height * 25);
                            float yTo = ex.Bottom + (ex.Height * 25);
                            
                            for (float x = xFrom; x < xTo; x += xInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(x, yFrom, 0f, argb));
                                points.Add(new CustomVertex.PositionColored(x, yTo, 0f, argb));
                            }
                            for (float y = yFrom; y < yTo; y += yInterval)
                            {
                                points.Add(new CustomVertex.PositionColored(xFrom, y, 0f, argb));
                                points.Add(new CustomVertex.PositionColored(xTo, y, 0f, argb));
                            }
                        }
                        // Each line-list primitive uses two vertices, so 10 points draw 5 lines.
                        vCount = (points.Count >> 1);
                        
                        // The buffer lives in the default pool, so Reset disposes it and the next
                        // Render recreates it.
                        vb = new VertexBuffer(typeof(CustomVertex.PositionColored), points.Count,
                            dev, Usage.Dynamic, CustomVertex.PositionColored.Format, Pool.Default);

                        vb.SetData(points.ToArray(), 0, LockFlags.None);
                    }
                }
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Each key is marked handled up front and passed back as unhandled when the modifiers do
        /// not match. Ctrl+Space opens the menu centred on the control, Ctrl+Esc resets the view,
        /// and Ctrl+Alt+D, G, P and Z set drag mode, toggle the grid, toggle popups and set
        /// zoom-box mode; B runs best fit with any modifiers.
        /// </summary>
        private void viewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Space:
                    if (e.Control)
                    {
                        Point pt = PointToScreen(Misc.CalculateCenter(this, contextMenuStripScreenOptions));
                        contextMenuStripScreenOptions.Show(pt);
                    }
                    else e.Handled = false;
                    break;
                case Keys.Escape:
                    if (e.Control) resetView();
                    else e.Handled = false;
                    break;
                case Keys.B:
                    bestFit();
                    break;
                case Keys.D:
                    if (e.Control && e.Alt) config.DragTraces = true;
                    else e.Handled = false;
                    break;
                case Keys.G:
                    if (e.Control && e.Alt) toggleGrid();
                    else e.Handled = false;
                    break;
                case Keys.P:
                    if (e.Control && e.Alt) togglePopup();
                    else e.Handled = false;
                    break;
                case Keys.Z:
                    if (e.Control && e.Alt) config.DragTraces = false;
                    else e.Handled = false;
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        #endregion

        #region Menu Options Events

        /// <summary>
        /// Keyboard shortcuts change config without touching the menu, so the check marks are
        /// synced from config each time it opens.
        /// </summary>
        private void contextMenuStripScreenOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.toolStripMenuItemOnOffGrid.Checked = this.config.GridEnable;
            this.toolStripMenuItemOnOffFloatCursorText.Checked = this.config.FloatCursorText;
            this.toolStripMenuItemLeftMouseButtonActionDragTraces.Checked = this.config.DragTraces;
            this.toolStripMenuItemLeftMouseButtonActionZoomBox.Checked = !this.config.DragTraces;
        }
        private void toolStripMenuItemBestFit_Click(object sender, EventArgs e)
        {
            bestFit();
        }
        private void toolStripMenuItemResetView_Click(object sender, EventArgs e)
        {
            resetView();
        }
        private void toolStripMenuItemOnOffGrid_Click(object sender, EventArgs e)
        {
            toggleGrid();
        }
        private void toolStripMenuItemOnOffPopups_Click(object sender, EventArgs e)
        {
            togglePopup();
        }
        private void toolStripMenuItemOnOffFloatCursorText_Click(object sender, EventArgs e)
        {
            toggleCursorTextFloat();
        }
        private void toolStripMenuItemLeftMouseButtonActionDragTraces_Click(object sender, EventArgs e)
        {
            config.DragTraces = true;
        }
        private void toolStripMenuItemLeftMouseButtonActionZoomBox_Click(object sender, EventArgs e)
        {
            config.DragTraces = false;
        }
        private void toolStripMenuItemOnOffDots_Click(object sender, EventArgs e)
        {
            toggleDots();
        }
        private void toolStripMenuItemDumpSamples_Click(object sender, EventArgs e)
        {
            dumpSamples();
        }
        private void toolStripMenuItemSetBackgroudColor_Click(object sender, EventArgs e)
        {
            changeBackgroundColor();
        }
        private void toolStripMenuItemSetGridColor_Click(object sender, EventArgs e)
        {
            changeGridColor();
        }
        private void toolStripMenuItemRunTest_Click(object sender, EventArgs e)
        {
        }


        #endregion

        #region Menu Options Implementations

        /// <summary>
        /// No render is needed; the flag only matters for the next hover.
        /// </summary>
        private void togglePopup()
        {
            isPopupEnabled = !isPopupEnabled;
        }
        /// <summary>
        /// The config setter saves, and the grid object is kept in step so that the next render
        /// shows or hides it.
        /// </summary>
        private void toggleGrid()
        {
            config.GridEnable = !config.GridEnable;
            grid.Enabled = config.GridEnable;
            context3D.Render();
        }
        /// <summary>
        /// Turning floating text off re-renders at once so the side bar returns to the corner;
        /// turning it on takes effect at the next render.
        /// </summary>
        private void toggleCursorTextFloat()
        {
            config.FloatCursorText = !config.FloatCursorText;
            if (!config.FloatCursorText) context3D.Render();
        }
        /// <summary>
        /// Flips dot-only drawing on the primary chart's recorder only.
        /// </summary>
        private void toggleDots()
        {
            if (channels.Count > 0)
            {
                channels[0].Recorder.IsPointsOnly = !channels[0].Recorder.IsPointsOnly;
                context3D.Render();
            }
        }
        /// <summary>
        /// Skipped in the 3D space layout and when no chart is loaded.
        /// </summary>
        private void bestFit()
        {
            if (channels.Count > 0 && LayoutMode != E3DLayoputMode._3DSpace)
            {
                context3D.CameraZoomBestFit();
                context3D.Render();
            }
        }
        private void resetView()
        {
            context3D.CameraZoomAll();
            context3D.Render();
        }
        /// <summary>
        /// The dialog starts at the current colour, and cancelling leaves the setting as it was.
        /// </summary>
        private void changeBackgroundColor()
        {
            colorDialog1.Color = config.BackGroundColor;
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                config.BackGroundColor = colorDialog1.Color;
                context3D.Render();
            }
        }
        private void changeGridColor()
        {
            colorDialog1.Color = config.GridColor;
            if (colorDialog1.ShowDialog(this) == DialogResult.OK)
            {
                config.GridColor = colorDialog1.Color;
                context3D.Render();
            }
        }
        /// <summary>
        /// Copies the selected cycle of the primary chart to the clipboard as tab-separated text: a
        /// header of enabled trace names, then one row per sample. Each trailing tab is removed
        /// before the newline. The enabled-trace check ensures that removal always has a character
        /// to remove. Example: with A and C enabled, the output starts "A\tC\n".
        /// </summary>
        private void dumpSamples()
        {
            if (channels.Count > 0)
            {
                System.Text.StringBuilder buf = new StringBuilder();
                ChartChannel3DX.Cycle cycle = channels[0].SelectedCycle;
                int traceCount = cycle.Chart.TraceUIs.Length;
                int enabledCount = 0;

                for (int i = 0; i < traceCount; ++i) if (cycle.Chart.TraceUIs[i].Enabled) ++enabledCount;

                if (enabledCount > 0)
                {
                    for (int i = 0; i < traceCount; ++i)
                        if (cycle.Chart.TraceUIs[i].Enabled)
                            buf.AppendFormat("{0}\t", cycle.Chart.TraceUIs[i].Name);

                    buf.Remove(buf.Length - 1, 1);
                    buf.Append("\n");

                    int sampleCount = cycle.SampleCount;

                    for (int i = 0; i < sampleCount; ++i)
                    {
                        for (int j = 0; j < traceCount; ++j)
                            if (cycle.Chart.TraceUIs[j].Enabled)
                                buf.AppendFormat("{0}\t", cycle[j][i]);

                        buf.Remove(buf.Length - 1, 1);
                        buf.Append("\n");
                    }

                    System.Windows.Forms.Clipboard.Clear();
                    System.Windows.Forms.Clipboard.SetText(buf.ToString(), System.Windows.Forms.TextDataFormat.Text);
                }
            }
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Matches the underlying channel by reference and returns null when no wrapper holds it.
        /// </summary>
        private ChartChannel3DX get3DWrapper(MultiChannelChartRecorder.Channel channel)
        {
            if (channel != null)
            {
                for (int i = 0; i < channels.Count; ++i)
                    if (channel == channels[i].Channel)
                        return channels[i];
            }

            return null;
        }

        /// <summary>
        /// Returns a localized display name from the Language table.
        /// </summary>
        public override string ToString()
        {
            return Language.Name(317);
        }
        #endregion
    }
}
