/*
 * Builds the chart window's general toolbar: a row of fixed-size image-over-text labels plus a
 * "File..." split button with save, save-as and close entries. Every item's hover and press events
 * go to static handlers on Chart3DXToolStripContainer, and its click goes to an instance handler
 * on the owning container. The owner must therefore exist before InitializeComponent runs. After
 * construction, Initialize adjusts a caption from the owner's device context. UpdatePresentation
 * is then called whenever port, polling, chart, recording or popup state changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Properties;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Charting
{
    class Chart3DXToolStripGeneralICE : ToolStrip
    {
        private Chart3DXToolStripContainer owner;

        private ToolStripLabel toolStripLabelPopups;
        private ToolStripLabel toolStripButtonBestFit;
        private ToolStripLabel toolStripButtonInfo;
        private ToolStripLabel toolStripButtonArchives;
        private ToolStripLabel toolStripButtonCalibrate;
        private ToolStripSplitButton toolStripSplitButtonRecordingFile;
        private ToolStripMenuItem toolStripMenuItemRecordingFileClose;
        private ToolStripMenuItem toolStripMenuItemRecordingFileSave;
        private ToolStripMenuItem toolStripMenuItemRecordingFileSaveAs;
        private ToolStripSeparator toolStripSeparatorRecordingFile1;
        private ToolStripSeparator toolStripSeparatorRecordingFile2;

        private ToolStripLabel toolStripButtonRecord;
        private ToolStripLabel toolStripButtonPlayPause;
        private ToolStripLabel toolStripButtonChartResetArea;        

        public Chart3DXToolStripGeneralICE(Chart3DXToolStripContainer pOwner)
        {
            // Assigned before InitializeComponent because the click delegates created there bind
            // to this owner's methods; a null owner makes construction throw.
            owner = pOwner;
            
            InitializeComponent();
        }

        public void Initialize()
        {
            // Only the gas chromatograph context relabels play/pause; other contexts keep "Play".
            // Needs owner.App to be set when called.
            if (owner.App.Context == DeviceContext.GasChromatograph)
                toolStripButtonPlayPause.Text = "Live CGM";
        }

        /// <summary>
        /// The AddRange order sets the toolbar's left-to-right order. Dock and Size are assigned
        /// twice, and the later Fill and 989x544 take effect.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripLabelPopups = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonCalibrate = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonChartResetArea = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonArchives = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonRecord = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonPlayPause = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitButtonRecordingFile = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparatorRecordingFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRecordingFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecordingFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecordingFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorRecordingFile2 = new System.Windows.Forms.ToolStripSeparator();
            
            this.toolStripSplitButtonRecordingFile.ButtonClick += new System.EventHandler(this.owner.ToolStripSplitButtonRecordingFile_Click);
            this.toolStripMenuItemRecordingFileClose.Click += new System.EventHandler(this.owner.ToolStripSplitButtonRecordingFileMenuItemClose_Click);
            this.toolStripMenuItemRecordingFileSave.Click += new System.EventHandler(this.owner.ToolStripSplitButtonRecordingFileMenuItemSave_Click);
            this.toolStripMenuItemRecordingFileSaveAs.Click += new System.EventHandler(this.owner.ToolStripMenuItemSaveRecordingFileSaveAs_Click);

            this.SuspendLayout();

            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = Resources.background;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.Location = new System.Drawing.Point(3, 22);
            this.Name = "toolStrip1";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.Size = new System.Drawing.Size(881, 57);
            this.TabIndex = 2;

            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripButtonArchives,
                this.toolStripSplitButtonRecordingFile,
                this.toolStripButtonRecord,
                this.toolStripButtonPlayPause,
                this.toolStripButtonCalibrate,
                this.toolStripLabelPopups,
                this.toolStripButtonBestFit,
                this.toolStripButtonInfo,         
                this.toolStripButtonChartResetArea
            });

            // 
            // toolStripButtonPopups
            // 
            this.toolStripLabelPopups.AutoSize = false;
            this.toolStripLabelPopups.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripLabelPopups.Image = Resources.disable;
            this.toolStripLabelPopups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripLabelPopups.Name = "toolStripButtonPopups";
            this.toolStripLabelPopups.Size = new System.Drawing.Size(57, 51);
            this.toolStripLabelPopups.Text = "Popups";
            this.toolStripLabelPopups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripLabelPopups.ToolTipText = "Enable/Disable peak information popups";
            this.toolStripLabelPopups.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripLabelPopups.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripLabelPopups.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripLabelPopups.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripLabelPopups.Click += new System.EventHandler(this.owner.ToolStripButtonPopups_Click);

            // 
            // toolStripButtonCalibrate
            // 
            this.toolStripButtonCalibrate.AutoSize = false;
            this.toolStripButtonCalibrate.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonCalibrate.Image = Resources.setup;
            this.toolStripButtonCalibrate.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonCalibrate.Name = "toolStripButtonCalibratr";
            this.toolStripButtonCalibrate.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonCalibrate.Text = "Cal.";
            this.toolStripButtonCalibrate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCalibrate.ToolTipText = "Enable/Disable calibration";
            this.toolStripButtonCalibrate.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonCalibrate.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonCalibrate.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonCalibrate.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonCalibrate.Click += new System.EventHandler(this.owner.ToolStripButtonCalibrate_Click);

            // 
            // toolStripButtonBestFit
            // 
            this.toolStripButtonBestFit.AutoSize = false;
            this.toolStripButtonBestFit.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonBestFit.Image = Resources.window_fullscreen;
            this.toolStripButtonBestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonBestFit.Text = "Best Fit";
            this.toolStripButtonBestFit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBestFit.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonBestFit.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonBestFit.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonBestFit.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.owner.ToolStripButtonBestFit_Click);

            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.AutoSize = false;
            this.toolStripButtonInfo.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonInfo.Image = Resources.info;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonInfo.Text = "Comment";
            this.toolStripButtonInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonInfo.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonInfo.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonInfo.Click += new System.EventHandler(this.owner.ToolStripButtonInfo_Click);
            this.toolStripButtonInfo.MouseLeave += new System.EventHandler(this.owner.ToolStripButtonInfo_MouseLeave);
            this.toolStripButtonInfo.MouseHover += new System.EventHandler(this.owner.ToolStripButtonInfo_MouseHover);
            // 
            // toolStripButtonArchives
            // 
            this.toolStripButtonArchives.AutoSize = false;
            this.toolStripButtonArchives.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonArchives.Image = Resources.Comment;
            this.toolStripButtonArchives.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonArchives.Name = "toolStripButtonArchives";
            this.toolStripButtonArchives.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonArchives.Text = "Archives";
            this.toolStripButtonArchives.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonArchives.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonArchives.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonArchives.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonArchives.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonArchives.Click += new System.EventHandler(this.owner.ToolStripButtonArchives_Click);
            // 
            // toolStripButtonRecording
            // 
            this.toolStripButtonRecord.AutoSize = false;
            this.toolStripButtonRecord.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonRecord.Image = Resources.record;
            this.toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonRecord.Text = "Record";
            this.toolStripButtonRecord.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRecord.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonRecord.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonRecord.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonRecord.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonRecord.Click += new System.EventHandler(this.owner.ToolStripButtonRecording_Click);
            // 
            // toolStripButtonPlayPause
            // 
            this.toolStripButtonPlayPause.AutoSize = false;
            this.toolStripButtonPlayPause.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonPlayPause.Image = Resources.play;
            this.toolStripButtonPlayPause.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonPlayPause.Name = "toolStripButtonPlayPause";
            this.toolStripButtonPlayPause.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonPlayPause.Text = "Play";
            this.toolStripButtonPlayPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPlayPause.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonPlayPause.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonPlayPause.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonPlayPause.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonPlayPause.Click += new System.EventHandler(this.owner.ToolStripButtonPlayPause_Click);
            // 
            // toolStripSplitButtonRecordingFile
            // 
            this.toolStripSplitButtonRecordingFile.AutoSize = false;
            this.toolStripSplitButtonRecordingFile.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripSplitButtonRecordingFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItemRecordingFileSave,
                this.toolStripMenuItemRecordingFileSaveAs,
                this.toolStripSeparatorRecordingFile1,
                this.toolStripMenuItemRecordingFileClose,
                this.toolStripSeparatorRecordingFile2
            });
            this.toolStripSplitButtonRecordingFile.Image = Resources.FPDBW;
            this.toolStripSplitButtonRecordingFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonRecordingFile.Name = "toolStripSplitButtonRecordingFile";
            this.toolStripSplitButtonRecordingFile.Size = new System.Drawing.Size(57, 51);
            this.toolStripSplitButtonRecordingFile.Text = "File...";
            this.toolStripSplitButtonRecordingFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonRecordingFile.ToolTipText = "Open File for recording and/or viewing";
            this.toolStripSplitButtonRecordingFile.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripSplitButtonRecordingFile.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripSplitButtonRecordingFile.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripSplitButtonRecordingFile.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            //
            // toolStripButtonChartResetArea
            // 
            this.toolStripButtonChartResetArea.AutoSize = false;
            this.toolStripButtonChartResetArea.ForeColor = Chart3DXToolStripContainer.Color_UnSelected;
            this.toolStripButtonChartResetArea.Image = Resources.reset;
            this.toolStripButtonChartResetArea.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
            this.toolStripButtonChartResetArea.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonChartResetArea.Text = "Reset";
            this.toolStripButtonChartResetArea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartResetArea.MouseEnter += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseEnter);
            this.toolStripButtonChartResetArea.MouseLeave += new System.EventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseLeave);
            this.toolStripButtonChartResetArea.MouseDown += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseDown);
            this.toolStripButtonChartResetArea.MouseUp += new System.Windows.Forms.MouseEventHandler(Chart3DXToolStripContainer.ToolStripItem_MouseUp);
            this.toolStripButtonChartResetArea.Click += new System.EventHandler(this.owner.ToolStripButtonChartResetArea_Click);
            // 
            // toolStripSeparatorRecordingFile1
            // 
            this.toolStripSeparatorRecordingFile1.Name = "toolStripSeparator6";
            this.toolStripSeparatorRecordingFile1.Size = new System.Drawing.Size(120, 6);

            // 
            // toolStripSeparatorRecordingFile2
            // 
            this.toolStripSeparatorRecordingFile2.Name = "toolStripSeparator7";
            this.toolStripSeparatorRecordingFile2.Size = new System.Drawing.Size(120, 6);
            // 
            // toolStripMenuItemRecordingFileClose
            // 
            this.toolStripMenuItemRecordingFileClose.Name = "toolStripMenuItemRecodingFileClose";
            this.toolStripMenuItemRecordingFileClose.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemRecordingFileClose.Text = "Close Recording File";
            // 
            // toolStripMenuItemRecordingFileSave
            // 
            this.toolStripMenuItemRecordingFileSave.Name = "toolStripMenuItemFileSave";
            this.toolStripMenuItemRecordingFileSave.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemRecordingFileSave.Text = "Save Recording File";
            // 
            // toolStripMenuItemRecordingFileSaveAs
            // 
            this.toolStripMenuItemRecordingFileSaveAs.Name = "toolStripMenuItemSaveRecordingAs";
            this.toolStripMenuItemRecordingFileSaveAs.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemRecordingFileSaveAs.Text = "Save Recording File As...";

            this.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Size = new System.Drawing.Size(989, 544);
            this.Text = "toolStripContainer1";

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// For example, with portOnline true and hasChart false, Archives and Play/Pause are
        /// enabled while Record and every chart button are disabled. The suspend/resume pair
        /// applies all changes in one layout pass.
        /// </summary>
        public void UpdatePresentation(bool portOnline, bool isPolling, bool hasChart, bool isRecording, bool popupEnabled)
        {
            SuspendLayout();

            toolStripButtonArchives.Enabled = portOnline;

            // Opening or switching files is blocked while polling.
            toolStripSplitButtonRecordingFile.Enabled = !isPolling;

            toolStripButtonRecord.Enabled = portOnline & hasChart;
            // The power image appears only when a chart exists and recording is on.
            toolStripButtonRecord.Image = hasChart & isRecording ? Resources.power : Resources.record_TORRADOR_Blue;

            toolStripButtonPlayPause.Enabled = portOnline;
            toolStripButtonPlayPause.Image = isPolling ? Resources.pause : Resources.play;

            toolStripButtonBestFit.Enabled = hasChart;

            toolStripLabelPopups.Enabled = hasChart;
            toolStripLabelPopups.Image = !popupEnabled ? Resources.disable : Resources.button_ok;

            toolStripButtonCalibrate.Enabled = hasChart;

            toolStripButtonInfo.Enabled = hasChart;

            toolStripButtonChartResetArea.Enabled = hasChart;

            ResumeLayout();
        }

        /// <summary>
        /// Exposes the file split button itself, not a copy.
        /// </summary>
        public ToolStripSplitButton RecordingFile
        {
            get { return toolStripSplitButtonRecordingFile; }
        }
    }
}
