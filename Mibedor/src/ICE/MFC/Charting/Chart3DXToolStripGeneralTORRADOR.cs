/*
 * Builds the main chart toolbar from fixed-size labels and a file split button. Each click is
 * bound to a method on the owning container, and each hover and press goes to the container's
 * shared static mouse handlers. After construction, Initialize adapts the Play caption to the
 * device context. UpdatePresentation is then called with the current port, polling, chart,
 * recording and popup state to enable the items and swap their images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Main toolbar strip. Every click handler belongs to the owning container, and this strip only
    /// shows and hides the buttons.
    /// </summary>
    internal class Chart3DXToolStripGeneralTORRADOR : ToolStrip
    {
        /// <summary>
        /// Set once in the constructor, then used for handler binding and for reading the App
        /// context in Initialize.
        /// </summary>
        private Chart3DXToolStripContainer owner;
        
        private ToolStripLabel toolStripLabelPopups;
        private ToolStripLabel toolStripButtonBestFit;

        private ToolStripLabel toolStripButtonInfo;

        private ToolStripLabel toolStripButtonArchives;

        private ToolStripLabel toolStripButtonCalibrate;

        /// <summary>
        /// Its main button and each drop-down item raise separate owner handlers, and the
        /// RecordingFile property exposes this one control to outside code.
        /// </summary>
        private ToolStripSplitButton toolStripSplitButtonRecordingFile;
        private ToolStripMenuItem toolStripMenuItemRecordingFileClose;
        private ToolStripMenuItem toolStripMenuItemRecordingFileSave;
        private ToolStripMenuItem toolStripMenuItemRecordingFileSaveAs;

        private ToolStripSeparator toolStripSeparatorRecordingFile1;
        private ToolStripSeparator toolStripSeparatorRecordingFile2;

        private ToolStripLabel toolStripButtonRecord;
        private ToolStripLabel toolStripButtonPlayPause;
        private ToolStripLabel toolStripButtonChartResetArea;


        /// <summary>
        /// The owner must be set before InitializeComponent, which binds handlers to owner methods.
        /// A null owner throws there.
        /// </summary>
        public Chart3DXToolStripGeneralTORRADOR( Chart3DXToolStripContainer pOwner )
        {
            this.owner = pOwner;
            this.InitializeComponent();
        }


        // ----------------------------------------------------------------------
        // Initialize()
        // ----------------------------------------------------------------------
        public void Initialize()
        {
            // Call this after the owner's App is available. Only the gas chromatograph context
            // relabels Play, and other contexts keep "Play".
            if ( owner.App.Context== DeviceContext.GasChromatograph )
                toolStripButtonPlayPause.Text = "Live CGM";
        }
        /// <summary>
        /// All items are created and their handlers bound before SuspendLayout, and the nine
        /// top-level items are laid out once at ResumeLayout. The order in AddRange sets their
        /// left-to-right order on the strip, which differs from the field declaration order.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripLabelPopups = new ToolStripLabel();
            this.toolStripButtonCalibrate = new ToolStripLabel();
            this.toolStripButtonBestFit = new ToolStripLabel();
            this.toolStripButtonChartResetArea = new ToolStripLabel();
            this.toolStripButtonInfo = new ToolStripLabel();
            this.toolStripButtonArchives = new ToolStripLabel();
            this.toolStripButtonRecord = new ToolStripLabel();
            this.toolStripButtonPlayPause = new ToolStripLabel();

            this.toolStripSplitButtonRecordingFile = new ToolStripSplitButton();

            this.toolStripSeparatorRecordingFile1 = new ToolStripSeparator();
            this.toolStripMenuItemRecordingFileClose = new ToolStripMenuItem();
            this.toolStripMenuItemRecordingFileSave = new ToolStripMenuItem();
            this.toolStripMenuItemRecordingFileSaveAs = new ToolStripMenuItem();
            this.toolStripSeparatorRecordingFile2 = new ToolStripSeparator();
            // 
            // toolStripButtonRecordingFile
            // 
            this.toolStripSplitButtonRecordingFile.ButtonClick += new EventHandler( owner.ToolStripSplitButtonRecordingFile_Click );
            // 
            // toolStripMenuItemRecordingFileClose
            // 
            this.toolStripMenuItemRecordingFileClose.Click += new EventHandler( owner.ToolStripSplitButtonRecordingFileMenuItemClose_Click );
            // 
            // toolStripMenuItemRecordingFileSave
            // 
            this.toolStripMenuItemRecordingFileSave.Click += new EventHandler( owner.ToolStripSplitButtonRecordingFileMenuItemSave_Click );
            // 
            // toolStripMenuItemSaveRecordingFileSaveAs
            // 
            this.toolStripMenuItemRecordingFileSaveAs.Click += new EventHandler( owner.ToolStripMenuItemSaveRecordingFileSaveAs_Click );
            this.SuspendLayout();
            // 
            // toolStripStandardRecording
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Dock = DockStyle.None;
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.ImageScalingSize = new Size( 32, 32 );
            this.Location = new Point( 3, 22 );
            this.Name = "toolStrip1";
            this.Padding = new System.Windows.Forms.Padding( 0 );
            this.RenderMode = ToolStripRenderMode.Professional;
            this.Size = new Size( 881, 57 );
            this.TabIndex = 2;
            this.Items.AddRange( new ToolStripItem[] {
                this.toolStripButtonArchives,
                this.toolStripSplitButtonRecordingFile,
                this.toolStripButtonRecord,
                this.toolStripButtonPlayPause,
                this.toolStripButtonCalibrate,
                this.toolStripLabelPopups,
                this.toolStripButtonBestFit,
                this.toolStripButtonInfo,
                toolStripButtonChartResetArea } );
            // 
            // toolStripButtonPopups
            // 
            this.toolStripLabelPopups.AutoSize = false;
            this.toolStripLabelPopups.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripLabelPopups.Image = global::Mibedor.ICE.MFC.Properties.Resources.stop_TORRADOR_Blue;
            this.toolStripLabelPopups.ImageTransparentColor = Color.Magenta;
            this.toolStripLabelPopups.Name = "toolStripButtonPopups";
            this.toolStripLabelPopups.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripLabelPopups.Text = "Popups";
            this.toolStripLabelPopups.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripLabelPopups.ToolTipText = "Enable/Disable peak information popups";
            this.toolStripLabelPopups.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripLabelPopups.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripLabelPopups.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripLabelPopups.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripLabelPopups.Click += new EventHandler( owner.ToolStripButtonPopups_Click );
            // 
            // toolStripButtonCalibrate
            //
            this.toolStripButtonCalibrate.AutoSize = false;
            this.toolStripButtonCalibrate.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonCalibrate.Image = global::Mibedor.ICE.MFC.Properties.Resources.Dial_TORRADOR_Blue;
            this.toolStripButtonCalibrate.ImageTransparentColor = Color.White;
            this.toolStripButtonCalibrate.Name = "toolStripButtonCalibratr";
            this.toolStripButtonCalibrate.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonCalibrate.Text = "Cal.";
            this.toolStripButtonCalibrate.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonCalibrate.ToolTipText = "Enable/Disable calibration";
            this.toolStripButtonCalibrate.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonCalibrate.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonCalibrate.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonCalibrate.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonCalibrate.Click += new EventHandler( owner.ToolStripButtonCalibrate_Click );

            // 
            // toolStripButtonBestFit
            // 
            this.toolStripButtonBestFit.AutoSize = false;
            this.toolStripButtonBestFit.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonBestFit.Image = global::Mibedor.ICE.MFC.Properties.Resources.Bestfit_TORRADOR_Blue;
            this.toolStripButtonBestFit.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonBestFit.Text = "Best Fit";
            this.toolStripButtonBestFit.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonBestFit.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonBestFit.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonBestFit.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonBestFit.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonBestFit.Click += new EventHandler( owner.ToolStripButtonBestFit_Click );
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.AutoSize = false;
            this.toolStripButtonInfo.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonInfo.Image = global::Mibedor.ICE.MFC.Properties.Resources.Info_TORRADOR_Blue;
            this.toolStripButtonInfo.ImageTransparentColor = Color.White;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonInfo.Text = "Comment";
            this.toolStripButtonInfo.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonInfo.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonInfo.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonInfo.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonInfo.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonInfo.Click += new EventHandler( owner.ToolStripButtonInfo_Click );
            this.toolStripButtonInfo.MouseLeave += new EventHandler( owner.ToolStripButtonInfo_MouseLeave );
            this.toolStripButtonInfo.MouseHover += new EventHandler( owner.ToolStripButtonInfo_MouseHover );
            // 
            // toolStripButtonArchives
            // 
            this.toolStripButtonArchives.AutoSize = false;
            this.toolStripButtonArchives.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonArchives.Image = global::Mibedor.ICE.MFC.Properties.Resources.Archives_TORRADOR_Blue;
            this.toolStripButtonArchives.ImageTransparentColor = Color.White;
            this.toolStripButtonArchives.Name = "toolStripButtonArchives";
            this.toolStripButtonArchives.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonArchives.Text = "Archives";
            this.toolStripButtonArchives.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonArchives.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonArchives.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonArchives.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonArchives.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonArchives.Click += new EventHandler( owner.ToolStripButtonArchives_Click );
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.AutoSize = false;
            this.toolStripButtonRecord.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonRecord.Image = global::Mibedor.ICE.MFC.Properties.Resources.record_Unclicked_TORRADOR_Blue;
            this.toolStripButtonRecord.ImageTransparentColor = Color.White;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonRecord.Text = "Record";
            this.toolStripButtonRecord.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonRecord.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonRecord.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonRecord.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonRecord.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonRecord.Click += new EventHandler( owner.ToolStripButtonRecording_Click );
            // 
            // toolStripButtonPlayPause
            // 
            this.toolStripButtonPlayPause.AutoSize = false;
            this.toolStripButtonPlayPause.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonPlayPause.Image = global::Mibedor.ICE.MFC.Properties.Resources.Play_TORRADOR_Blue;
            this.toolStripButtonPlayPause.ImageTransparentColor = Color.White;
            this.toolStripButtonPlayPause.Name = "toolStripButtonPlayPause";
            this.toolStripButtonPlayPause.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonPlayPause.Text = "Play";
            this.toolStripButtonPlayPause.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonPlayPause.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonPlayPause.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonPlayPause.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonPlayPause.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonPlayPause.Click += new EventHandler( owner.ToolStripButtonPlayPause_Click );
            // 
            // toolStripButtonRecordingFile
            // 
            this.toolStripSplitButtonRecordingFile.AutoSize = false;
            this.toolStripSplitButtonRecordingFile.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripSplitButtonRecordingFile.DropDownItems.AddRange( new ToolStripItem[] {
                this.toolStripMenuItemRecordingFileSave,
                this.toolStripMenuItemRecordingFileSaveAs,
                this.toolStripSeparatorRecordingFile1,
                this.toolStripMenuItemRecordingFileClose,
                this.toolStripSeparatorRecordingFile2 } );
            this.toolStripSplitButtonRecordingFile.Image = global::Mibedor.ICE.MFC.Properties.Resources.NewFile_Test_TORRADOR_Blue;
            this.toolStripSplitButtonRecordingFile.ImageTransparentColor = Color.Magenta;
            this.toolStripSplitButtonRecordingFile.Name = "toolStripSplitButtonRecordingFile";
            this.toolStripSplitButtonRecordingFile.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripSplitButtonRecordingFile.Text = "File...";
            this.toolStripSplitButtonRecordingFile.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonRecordingFile.ToolTipText = "Open File for recording and/or viewing";
            this.toolStripSplitButtonRecordingFile.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripSplitButtonRecordingFile.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripSplitButtonRecordingFile.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripSplitButtonRecordingFile.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            // 
            // toolStripButtonChartResetArea
            // 
            this.toolStripButtonChartResetArea.AutoSize = false;
            this.toolStripButtonChartResetArea.ForeColor = Color.Cyan;
            this.toolStripButtonChartResetArea.Image = global::Mibedor.ICE.MFC.Properties.Resources.Reset_TORRADOR_Blue;
            this.toolStripButtonChartResetArea.ImageTransparentColor = Color.White;
            this.toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
            this.toolStripButtonChartResetArea.Size = new System.Drawing.Size( 57, 51 );
            this.toolStripButtonChartResetArea.Text = "Reset";
            this.toolStripButtonChartResetArea.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonChartResetArea.MouseEnter += Chart3DXToolStripContainer.ToolStripItem_MouseEnter;
            this.toolStripButtonChartResetArea.MouseLeave += Chart3DXToolStripContainer.ToolStripItem_MouseLeave;
            this.toolStripButtonChartResetArea.MouseDown += Chart3DXToolStripContainer.ToolStripItem_MouseDown;
            this.toolStripButtonChartResetArea.MouseUp += Chart3DXToolStripContainer.ToolStripItem_MouseUp;
            this.toolStripButtonChartResetArea.Click += new EventHandler( owner.ToolStripButtonChartResetArea_Click );
            //
            // toolStripSeparator6
            // 
            this.toolStripSeparatorRecordingFile1.Name = "toolStripSeparator6";
            this.toolStripSeparatorRecordingFile1.Size = new System.Drawing.Size( 120, 6 );
            //
            // toolStripSeparator7
            // 
            this.toolStripSeparatorRecordingFile2.Name = "toolStripSeparator7";
            this.toolStripSeparatorRecordingFile2.Size = new System.Drawing.Size( 120, 6 );
            // 
            // toolStripMenuItemRecodingFileClose
            // 
            this.toolStripMenuItemRecordingFileClose.Name = "toolStripMenuItemRecodingFileClose";
            this.toolStripMenuItemRecordingFileClose.Size = new System.Drawing.Size( 201, 22 );
            this.toolStripMenuItemRecordingFileClose.Text = "Close Recording File";
            // 
            // toolStripMenuItemFileSave
            // 
            this.toolStripMenuItemRecordingFileSave.Name = "toolStripMenuItemFileSave";
            this.toolStripMenuItemRecordingFileSave.Size = new System.Drawing.Size( 201, 22 );
            this.toolStripMenuItemRecordingFileSave.Text = "Save Recording File";
            // 
            // toolStripMenuItemSaveRecordingAs
            // 
            this.toolStripMenuItemRecordingFileSaveAs.Name = "toolStripMenuItemSaveRecordingAs";
            this.toolStripMenuItemRecordingFileSaveAs.Size = new System.Drawing.Size( 201, 22 );
            this.toolStripMenuItemRecordingFileSaveAs.Text = "Save Recording File As...";
            // 
            // Chart3DXToolStripContainer
            // 
            this.Dock = DockStyle.Fill;
            this.Size = new System.Drawing.Size( 989, 544 );
            this.Text = "toolStripContainer1";
            this.ResumeLayout( false );
            this.PerformLayout();
        }


        // ----------------------------------------------------------------------
        // UpdatePresentation()
        // ----------------------------------------------------------------------
        public void UpdatePresentation( bool portOnline, bool isPolling, bool hasChart, bool isRecording, bool popupEnabled )
        {
		    // Recording needs both an online port and a chart. The record image shows as active
		    // only when a chart exists, even if isRecording is still true.
		    this.SuspendLayout();
		    this.toolStripButtonArchives.Enabled = portOnline;
		    // The file button is blocked while polling, so the recording file can't change under a
		    // live acquisition.
		    this.toolStripSplitButtonRecordingFile.Enabled = !isPolling;
		    // For example, an online port with no chart leaves Record disabled while Archives and
		    // Play stay enabled.
		    this.toolStripButtonRecord.Enabled = (portOnline & hasChart);
		    this.toolStripButtonRecord.Image = hasChart & isRecording
                ? global::Mibedor.ICE.MFC.Properties.Resources.record_TORRADOR_Blue
                : global::Mibedor.ICE.MFC.Properties.Resources.record_Unclicked_TORRADOR_Blue;
		    this.toolStripButtonPlayPause.Enabled = portOnline;
		    // The image shows Pause while polling and Play when idle. Only the image changes here,
		    // so a caption set by Initialize is kept.
		    this.toolStripButtonPlayPause.Image = isPolling
                ? global::Mibedor.ICE.MFC.Properties.Resources.Pause_TORRADOR_Blue
                : global::Mibedor.ICE.MFC.Properties.Resources.Play_TORRADOR_Blue;
		    this.toolStripButtonBestFit.Enabled = hasChart;
		    this.toolStripLabelPopups.Enabled = hasChart;
		    // The Popups image still reflects popupEnabled when the label is disabled for lack of
		    // a chart.
		    this.toolStripLabelPopups.Image = popupEnabled
                ? global::Mibedor.ICE.MFC.Properties.Resources.button_ok
                : global::Mibedor.ICE.MFC.Properties.Resources.stop_TORRADOR_Blue;
		    this.toolStripButtonCalibrate.Enabled = hasChart;
		    this.toolStripButtonInfo.Enabled = hasChart;
		    this.toolStripButtonChartResetArea.Enabled = hasChart;
		    this.ResumeLayout();
        }

        /// <summary>
        /// Only the file split button is exposed, and no other item of this strip can be reached
        /// from outside.
        /// </summary>
        public ToolStripSplitButton RecordingFile
        {
            get { return toolStripSplitButtonRecordingFile; }
        }
    }
}
