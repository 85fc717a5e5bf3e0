namespace Mibedor.ICE.UserForms.Diagnostics
{
    partial class FormViewCharting3DX
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolTip = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripNumericUpDown1 = new Mibedor.ICE.Desktop.Geometrics.ToolStripNumericUpDown();
            this.toolStripNumericUpDown2 = new Mibedor.ICE.Desktop.Geometrics.ToolStripNumericUpDown();
            this.toolStripButtonChartResetArea = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartBeginning = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartEnding = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelMode = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPopups = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButtonRecordingFile = new System.Windows.Forms.ToolStripSplitButton();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetFileListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButtonCompareFile = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemResetFileList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripComboBoxStreamSelect = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelFileName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonSetup = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemChartSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMulticell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3DEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDiagnostics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCalToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAnalysisToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDevRaw2Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevCalToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevAna2Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExecAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemForcedCal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevAnaToCal = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelByNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.selectChartByCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showReportGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToggleZoomType = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteChart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveRecordingAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowDots = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRecodingFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelTm = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelAnalysisTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelRStrm = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelStream = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCalT = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCalTable = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPrg = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPurgingStream = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSecretDiags = new System.Windows.Forms.ToolStripStatusLabel();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolTip);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1025, 400);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1025, 448);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.toolTip.ForeColor = System.Drawing.Color.White;
            this.toolTip.Location = new System.Drawing.Point(386, 152);
            this.toolTip.Multiline = true;
            this.toolTip.Name = "toolTip";
            this.toolTip.ReadOnly = true;
            this.toolTip.Size = new System.Drawing.Size(252, 92);
            this.toolTip.TabIndex = 15;
            this.toolTip.Visible = false;
            this.toolTip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.informationBoxEdit_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNumericUpDown1,
            this.toolStripNumericUpDown2,
            this.toolStripButtonChartResetArea,
            this.toolStripButtonChartBeginning,
            this.toolStripButtonChartPrev,
            this.toolStripButtonPlayPause,
            this.toolStripButtonChartNext,
            this.toolStripButtonChartEnding,
            this.toolStripSeparator1,
            this.toolStripLabelMode,
            this.toolStripButtonInfo,
            this.toolStripSeparator2,
            this.toolStripButtonBestFit,
            this.toolStripSeparator10,
            this.toolStripButtonPopups,
            this.toolStripSeparator3,
            this.toolStripSplitButtonRecordingFile,
            this.toolStripSeparator5,
            this.toolStripSplitButtonCompareFile,
            this.toolStripSeparator4,
            this.toolStripComboBoxStreamSelect,
            this.toolStripLabelFileName,
            this.toolStripSeparator6,
            this.toolStripSeparator7,
            this.toolStripButtonRecord,
            this.toolStripDropDownButtonSetup});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(960, 48);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripNumericUpDown1
            // 
            this.toolStripNumericUpDown1.AutoSize = false;
            this.toolStripNumericUpDown1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.toolStripNumericUpDown1.Name = "toolStripNumericUpDown1";
            this.toolStripNumericUpDown1.Size = new System.Drawing.Size(105, 48);
            this.toolStripNumericUpDown1.Text = "1 meter";
            this.toolStripNumericUpDown1.TextSize = 12;
            this.toolStripNumericUpDown1.TextX = 0;
            this.toolStripNumericUpDown1.TextY = 18;
            // 
            // toolStripNumericUpDown2
            // 
            this.toolStripNumericUpDown2.AutoSize = false;
            this.toolStripNumericUpDown2.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.toolStripNumericUpDown2.Name = "toolStripNumericUpDown2";
            this.toolStripNumericUpDown2.Size = new System.Drawing.Size(105, 48);
            this.toolStripNumericUpDown2.Text = "1 meter";
            this.toolStripNumericUpDown2.TextSize = 12;
            this.toolStripNumericUpDown2.TextX = 0;
            this.toolStripNumericUpDown2.TextY = 14;
            // 
            // toolStripButtonChartResetArea
            // 
            this.toolStripButtonChartResetArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartResetArea.Image = global::Mibedor.ICE.Properties.Resources.reset;
            this.toolStripButtonChartResetArea.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonChartResetArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
            this.toolStripButtonChartResetArea.Size = new System.Drawing.Size(45, 45);
            this.toolStripButtonChartResetArea.Text = "Auto Scale";
            this.toolStripButtonChartResetArea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartResetArea.ToolTipText = "Auto Area";
            this.toolStripButtonChartResetArea.Click += new System.EventHandler(this.toolStripButtonChartResetArea_Click);
            // 
            // toolStripButtonChartBeginning
            // 
            this.toolStripButtonChartBeginning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartBeginning.Image = global::Mibedor.ICE.Properties.Resources.beginning;
            this.toolStripButtonChartBeginning.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonChartBeginning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonChartBeginning.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.toolStripButtonChartBeginning.Name = "toolStripButtonChartBeginning";
            this.toolStripButtonChartBeginning.Size = new System.Drawing.Size(24, 45);
            this.toolStripButtonChartBeginning.Text = "Beginning";
            this.toolStripButtonChartBeginning.ToolTipText = "Beginning";
            this.toolStripButtonChartBeginning.Click += new System.EventHandler(this.toolStripButtonChartBeginning_Click);
            // 
            // toolStripButtonChartPrev
            // 
            this.toolStripButtonChartPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartPrev.Image = global::Mibedor.ICE.Properties.Resources.prev;
            this.toolStripButtonChartPrev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonChartPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonChartPrev.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonChartPrev.Name = "toolStripButtonChartPrev";
            this.toolStripButtonChartPrev.Size = new System.Drawing.Size(24, 45);
            this.toolStripButtonChartPrev.Text = "Previous";
            this.toolStripButtonChartPrev.ToolTipText = "Back One";
            this.toolStripButtonChartPrev.Click += new System.EventHandler(this.toolStripButtonChartPrev_Click);
            // 
            // toolStripButtonPlayPause
            // 
            this.toolStripButtonPlayPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPlayPause.Image = global::Mibedor.ICE.Properties.Resources.play;
            this.toolStripButtonPlayPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPlayPause.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonPlayPause.Name = "toolStripButtonPlayPause";
            this.toolStripButtonPlayPause.Size = new System.Drawing.Size(30, 45);
            this.toolStripButtonPlayPause.Text = "Play";
            this.toolStripButtonPlayPause.ToolTipText = "Play";
            this.toolStripButtonPlayPause.Click += new System.EventHandler(this.toolStripButtonPlayPause_Click);
            // 
            // toolStripButtonChartNext
            // 
            this.toolStripButtonChartNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartNext.Image = global::Mibedor.ICE.Properties.Resources.next;
            this.toolStripButtonChartNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonChartNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonChartNext.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonChartNext.Name = "toolStripButtonChartNext";
            this.toolStripButtonChartNext.Size = new System.Drawing.Size(24, 45);
            this.toolStripButtonChartNext.Text = "Next";
            this.toolStripButtonChartNext.ToolTipText = "Forward One";
            this.toolStripButtonChartNext.Click += new System.EventHandler(this.toolStripButtonChartNext_Click);
            // 
            // toolStripButtonChartEnding
            // 
            this.toolStripButtonChartEnding.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartEnding.Image = global::Mibedor.ICE.Properties.Resources.ending;
            this.toolStripButtonChartEnding.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonChartEnding.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonChartEnding.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonChartEnding.Name = "toolStripButtonChartEnding";
            this.toolStripButtonChartEnding.Size = new System.Drawing.Size(24, 45);
            this.toolStripButtonChartEnding.Text = "Live Data";
            this.toolStripButtonChartEnding.ToolTipText = "Last";
            this.toolStripButtonChartEnding.Click += new System.EventHandler(this.toolStripButtonChartEnding_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2, 1, 1, 2);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 45);
            // 
            // toolStripLabelMode
            // 
            this.toolStripLabelMode.IsLink = true;
            this.toolStripLabelMode.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripLabelMode.Name = "toolStripLabelMode";
            this.toolStripLabelMode.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabelMode.Size = new System.Drawing.Size(41, 45);
            this.toolStripLabelMode.Text = "toolStripLabel1";
            this.toolStripLabelMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.toolStripLabelMode.ToolTipText = "Information Box";
            this.toolStripLabelMode.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInfo.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(25, 40);
            this.toolStripButtonInfo.Text = "Information Box";
            this.toolStripButtonInfo.ToolTipText = "Information Box";
            this.toolStripButtonInfo.MouseLeave += new System.EventHandler(this.toolStripButtonInfo_MouseLeave);
            this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 45);
            // 
            // toolStripButtonBestFit
            // 
            this.toolStripButtonBestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBestFit.Image = global::Mibedor.ICE.Properties.Resources.bestfit;
            this.toolStripButtonBestFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBestFit.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Size = new System.Drawing.Size(25, 40);
            this.toolStripButtonBestFit.Text = "toolStripButton3";
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 45);
            // 
            // toolStripButtonPopups
            // 
            this.toolStripButtonPopups.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPopups.Image = global::Mibedor.ICE.Properties.Resources.button_cancel;
            this.toolStripButtonPopups.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPopups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPopups.Name = "toolStripButtonPopups";
            this.toolStripButtonPopups.Size = new System.Drawing.Size(45, 45);
            this.toolStripButtonPopups.Text = "Popup Dialogs";
            this.toolStripButtonPopups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPopups.ToolTipText = "Popup Dialogs";
            this.toolStripButtonPopups.Click += new System.EventHandler(this.toolStripButtonPopups_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 48);
            // 
            // toolStripSplitButtonRecordingFile
            // 
            this.toolStripSplitButtonRecordingFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonRecordingFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.resetFileListToolStripMenuItem,
            this.toolStripSeparator4,
            this.closeToolStripMenuItem});
            this.toolStripSplitButtonRecordingFile.Image = global::Mibedor.ICE.Properties.Resources.file;
            this.toolStripSplitButtonRecordingFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButtonRecordingFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonRecordingFile.Name = "toolStripSplitButtonRecordingFile";
            this.toolStripSplitButtonRecordingFile.Size = new System.Drawing.Size(45, 45);
            this.toolStripSplitButtonRecordingFile.Text = "Open History";
            this.toolStripSplitButtonRecordingFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonRecordingFile.ToolTipText = "Open History File";
            this.toolStripSplitButtonRecordingFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonRecordingFile_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.saveFile;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemSaveRecordingFileSaveAs_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.floppy;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemSave_Click);
            // 
            // resetFileListToolStripMenuItem
            // 
            this.resetFileListToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.resetFileListToolStripMenuItem.Name = "resetFileListToolStripMenuItem";
            this.resetFileListToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.resetFileListToolStripMenuItem.Text = "Reset File List";
            this.resetFileListToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemFileResetList_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(147, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.button_cancel;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemClose_Click);
            // 
            // toolStripSplitButtonCompareFile
            // 
            this.toolStripSplitButtonCompareFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonCompareFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemResetFileList});
            this.toolStripSplitButtonCompareFile.Image = global::Mibedor.ICE.Properties.Resources.comparison;
            this.toolStripSplitButtonCompareFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButtonCompareFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonCompareFile.Name = "toolStripSplitButtonCompareFile";
            this.toolStripSplitButtonCompareFile.Size = new System.Drawing.Size(45, 45);
            this.toolStripSplitButtonCompareFile.Text = "Compare";
            this.toolStripSplitButtonCompareFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonCompareFile.ToolTipText = "Compare With History File";
            this.toolStripSplitButtonCompareFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonCompare_Click);
            // 
            // toolStripMenuItemResetFileList
            // 
            this.toolStripMenuItemResetFileList.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripMenuItemResetFileList.Name = "toolStripMenuItemResetFileList";
            this.toolStripMenuItemResetFileList.Size = new System.Drawing.Size(150, 22);
            this.toolStripMenuItemResetFileList.Text = "Reset File List";
            this.toolStripMenuItemResetFileList.Click += new System.EventHandler(this.toolStripMenuItemFileResetList_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 48);
            // 
            // toolStripComboBoxStreamSelect
            // 
            this.toolStripComboBoxStreamSelect.Name = "toolStripComboBoxStreamSelect";
            this.toolStripComboBoxStreamSelect.Size = new System.Drawing.Size(160, 48);
            this.toolStripComboBoxStreamSelect.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxStreamSelect_SelectedIndexChanged);
            // 
            // toolStripLabelFileName
            // 
            this.toolStripLabelFileName.AutoSize = false;
            this.toolStripLabelFileName.BackColor = System.Drawing.Color.Transparent;
            this.toolStripLabelFileName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabelFileName.ForeColor = System.Drawing.Color.SkyBlue;
            this.toolStripLabelFileName.Name = "toolStripLabelFileName";
            this.toolStripLabelFileName.Size = new System.Drawing.Size(128, 45);
            this.toolStripLabelFileName.Text = "file name";
            this.toolStripLabelFileName.ToolTipText = "File Name";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 48);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 48);
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecord.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonRecord.Image = global::Mibedor.ICE.Properties.Resources.record;
            this.toolStripButtonRecord.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(45, 45);
            this.toolStripButtonRecord.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRecord.ToolTipText = "Start/Stop";
            this.toolStripButtonRecord.Click += new System.EventHandler(this.toolStripButtonRecording_Click);
            // 
            // toolStripDropDownButtonSetup
            // 
            this.toolStripDropDownButtonSetup.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButtonSetup.Image = global::Mibedor.ICE.Properties.Resources.preferences;
            this.toolStripDropDownButtonSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSetup.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.toolStripDropDownButtonSetup.Name = "toolStripDropDownButtonSetup";
            this.toolStripDropDownButtonSetup.ShowDropDownArrow = false;
            this.toolStripDropDownButtonSetup.Size = new System.Drawing.Size(30, 45);
            this.toolStripDropDownButtonSetup.Text = "Sensors";
            this.toolStripDropDownButtonSetup.ToolTipText = "Menu";
            // 
            // toolStripMenuItemChartSelect
            // 
            this.toolStripMenuItemChartSelect.Image = global::Mibedor.ICE.Properties.Resources.ChartIcon3;
            this.toolStripMenuItemChartSelect.Name = "toolStripMenuItemChartSelect";
            this.toolStripMenuItemChartSelect.Size = new System.Drawing.Size(237, 22);
            this.toolStripMenuItemChartSelect.Text = "Select Chart";
            // 
            // toolStripMenuItemGrid
            // 
            this.toolStripMenuItemGrid.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItemGrid.Name = "toolStripMenuItemGrid";
            this.toolStripMenuItemGrid.Size = new System.Drawing.Size(237, 22);
            this.toolStripMenuItemGrid.Text = "Grid Display";
            this.toolStripMenuItemGrid.Click += new System.EventHandler(this.toolStripMenuItemGrid_Click);
            // 
            // toolStripMenuItemMulticell
            // 
            this.toolStripMenuItemMulticell.Image = global::Mibedor.ICE.Properties.Resources.multicell;
            this.toolStripMenuItemMulticell.Name = "toolStripMenuItemMulticell";
            this.toolStripMenuItemMulticell.Size = new System.Drawing.Size(237, 22);
            this.toolStripMenuItemMulticell.Text = "Equal Cell Size";
            this.toolStripMenuItemMulticell.Click += new System.EventHandler(this.toolStripMenuItemMulticell_Click);
            // 
            // toolStripMenuItem3DEnable
            // 
            this.toolStripMenuItem3DEnable.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripMenuItem3DEnable.Name = "toolStripMenuItem3DEnable";
            this.toolStripMenuItem3DEnable.Size = new System.Drawing.Size(237, 22);
            this.toolStripMenuItem3DEnable.Text = "&In Diagnostics Screen";
            this.toolStripMenuItem3DEnable.Click += new System.EventHandler(this.toolStripMenuItem3D_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDiagnostics,
            this.toolStripMenuItemRawToReport,
            this.toolStripMenuItemAnalysisToReport,
            this.toolStripSeparator8,
            this.toolStripMenuItemDevRaw2Report,
            this.toolStripMenuItemDevAna2Report,
            this.toolStripSeparator9,
            this.toolStripMenuItemExecAnalysis,
            this.ToolStripMenuItemForcedCal,
            this.toolStripMenuItemDevAnaToCal,
            this.dumpSamplesToolStripMenuItem,
            this.doTestToolStripMenuItem,
            this.toolStripMenuItemSelByNumber,
            this.toolStripMenuItemFilter,
            this.selectChartByCommentToolStripMenuItem,
            this.showReportGroupToolStripMenuItem,
            this.toolStripSeparator11,
            this.toolStripMenuItemToggleZoomType,
            this.toolStripMenuItemDeleteChart,
            this.toolStripMenuItemSaveRecordingAs,
            this.toolStripMenuItemShowDots});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(250, 390);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItemDiagnostics
            // 
            this.toolStripMenuItemDiagnostics.Image = global::Mibedor.ICE.Properties.Resources.diag;
            this.toolStripMenuItemDiagnostics.Name = "toolStripMenuItemDiagnostics";
            this.toolStripMenuItemDiagnostics.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemDiagnostics.Text = "Raw Data";
            this.toolStripMenuItemDiagnostics.Click += new System.EventHandler(this.toolStripMenuItemAnalysis_Click);
            // 
            // toolStripMenuItemRawToReport
            // 
            this.toolStripMenuItemRawToReport.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemRawToReport.Name = "toolStripMenuItemRawToReport";
            this.toolStripMenuItemRawToReport.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemRawToReport.Text = "Raw Data to Report";
            this.toolStripMenuItemRawToReport.Click += new System.EventHandler(this.toolStripMenuItemRawReprocess_Click);
            // 
            // toolStripMenuItemCalToReport
            // 
            this.toolStripMenuItemCalToReport.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemCalToReport.Name = "toolStripMenuItemCalToReport";
            this.toolStripMenuItemCalToReport.Size = new System.Drawing.Size(283, 26);
            this.toolStripMenuItemCalToReport.Text = "Calibration Data to Reports";
            this.toolStripMenuItemCalToReport.Click += new System.EventHandler(this.toolStripMenuItemCalReport_Click);
            // 
            // toolStripMenuItemAnalysisToReport
            // 
            this.toolStripMenuItemAnalysisToReport.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemAnalysisToReport.Name = "toolStripMenuItemAnalysisToReport";
            this.toolStripMenuItemAnalysisToReport.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemAnalysisToReport.Text = "Analysis Data to Reports";
            this.toolStripMenuItemAnalysisToReport.Click += new System.EventHandler(this.toolStripMenuItemAnalysisReport_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(246, 6);
            // 
            // toolStripMenuItemDevRaw2Report
            // 
            this.toolStripMenuItemDevRaw2Report.Enabled = false;
            this.toolStripMenuItemDevRaw2Report.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemDevRaw2Report.Name = "toolStripMenuItemDevRaw2Report";
            this.toolStripMenuItemDevRaw2Report.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemDevRaw2Report.Text = "Ch\'lng Raw to Dev Rpt";
            this.toolStripMenuItemDevRaw2Report.Click += new System.EventHandler(this.toolstripMenuItemDevRaw2Report_Click);
            // 
            // toolStripMenuItemDevCalToReport
            // 
            this.toolStripMenuItemDevCalToReport.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemDevCalToReport.Name = "toolStripMenuItemDevCalToReport";
            this.toolStripMenuItemDevCalToReport.Size = new System.Drawing.Size(201, 26);
            this.toolStripMenuItemDevCalToReport.Text = "Dev Cal to Reports";
            this.toolStripMenuItemDevCalToReport.Click += new System.EventHandler(this.toolStripMenuItemDevCalToReport_Click);
            // 
            // toolStripMenuItemDevAna2Report
            // 
            this.toolStripMenuItemDevAna2Report.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemDevAna2Report.Name = "toolStripMenuItemDevAna2Report";
            this.toolStripMenuItemDevAna2Report.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemDevAna2Report.Text = "Dev Analysis to Reports";
            this.toolStripMenuItemDevAna2Report.Click += new System.EventHandler(this.toolStripMenuItemDevAnalysisReport_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(246, 6);
            // 
            // toolStripMenuItemExecAnalysis
            // 
            this.toolStripMenuItemExecAnalysis.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripMenuItemExecAnalysis.Name = "toolStripMenuItemExecAnalysis";
            this.toolStripMenuItemExecAnalysis.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemExecAnalysis.Text = "Execute Analysis";
            this.toolStripMenuItemExecAnalysis.Click += new System.EventHandler(this.toolStripMenuItemExecuteAnalysis_Click);
            // 
            // ToolStripMenuItemForcedCal
            // 
            this.ToolStripMenuItemForcedCal.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.ToolStripMenuItemForcedCal.Name = "ToolStripMenuItemForcedCal";
            this.ToolStripMenuItemForcedCal.Size = new System.Drawing.Size(249, 22);
            this.ToolStripMenuItemForcedCal.Text = "User Forced Calibration";
            this.ToolStripMenuItemForcedCal.Click += new System.EventHandler(this.ToolStripMenuItemForcedCal_Click);
            // 
            // toolStripMenuItemDevAnaToCal
            // 
            this.toolStripMenuItemDevAnaToCal.Image = global::Mibedor.ICE.Properties.Resources.@new;
            this.toolStripMenuItemDevAnaToCal.Name = "toolStripMenuItemDevAnaToCal";
            this.toolStripMenuItemDevAnaToCal.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemDevAnaToCal.Text = "Dev Analysis to Calibration";
            this.toolStripMenuItemDevAnaToCal.Click += new System.EventHandler(this.toolStripMenuItemDevAnaToCal_Click);
            // 
            // dumpSamplesToolStripMenuItem
            // 
            this.dumpSamplesToolStripMenuItem.Name = "dumpSamplesToolStripMenuItem";
            this.dumpSamplesToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.dumpSamplesToolStripMenuItem.Text = "Dump Samples to Report";
            this.dumpSamplesToolStripMenuItem.Click += new System.EventHandler(this.dumpSamplesToolStripMenuItem_Click);
            // 
            // doTestToolStripMenuItem
            // 
            this.doTestToolStripMenuItem.Name = "doTestToolStripMenuItem";
            this.doTestToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.doTestToolStripMenuItem.Text = "do test";
            this.doTestToolStripMenuItem.Click += new System.EventHandler(this.doTestToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSelByNumber
            // 
            this.toolStripMenuItemSelByNumber.Name = "toolStripMenuItemSelByNumber";
            this.toolStripMenuItemSelByNumber.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemSelByNumber.Text = "Select By Number";
            this.toolStripMenuItemSelByNumber.Click += new System.EventHandler(this.toolStripMenuItemSelByNumber_Click);
            // 
            // toolStripMenuItemFilter
            // 
            this.toolStripMenuItemFilter.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItemFilter.Name = "toolStripMenuItemFilter";
            this.toolStripMenuItemFilter.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemFilter.Text = "Filter sample cloud";
            this.toolStripMenuItemFilter.Click += new System.EventHandler(this.toolStripMenuItemFilter_Click);
            // 
            // selectChartByCommentToolStripMenuItem
            // 
            this.selectChartByCommentToolStripMenuItem.Name = "selectChartByCommentToolStripMenuItem";
            this.selectChartByCommentToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.selectChartByCommentToolStripMenuItem.Text = "Select Chart by Comment";
            this.selectChartByCommentToolStripMenuItem.Click += new System.EventHandler(this.selectChartByCommentToolStripMenuItem_Click);
            // 
            // showReportGroupToolStripMenuItem
            // 
            this.showReportGroupToolStripMenuItem.Image = global::Mibedor.ICE.Properties.Resources.preferences;
            this.showReportGroupToolStripMenuItem.Name = "showReportGroupToolStripMenuItem";
            this.showReportGroupToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.showReportGroupToolStripMenuItem.Text = "Show Analysis Reports";
            this.showReportGroupToolStripMenuItem.Click += new System.EventHandler(this.showReportGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(246, 6);
            // 
            // toolStripMenuItemToggleZoomType
            // 
            this.toolStripMenuItemToggleZoomType.Image = global::Mibedor.ICE.Properties.Resources.zoom_icon;
            this.toolStripMenuItemToggleZoomType.Name = "toolStripMenuItemToggleZoomType";
            this.toolStripMenuItemToggleZoomType.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemToggleZoomType.Text = "Toggle Zoom Type";
            this.toolStripMenuItemToggleZoomType.Click += new System.EventHandler(this.toolStripMenuItemToggleZoomType_Click);
            // 
            // toolStripMenuItemDeleteChart
            // 
            this.toolStripMenuItemDeleteChart.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripMenuItemDeleteChart.Name = "toolStripMenuItemDeleteChart";
            this.toolStripMenuItemDeleteChart.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemDeleteChart.Text = "Un-Mark Chart";
            this.toolStripMenuItemDeleteChart.Click += new System.EventHandler(this.toolStripMenuItemDeleteChart_Click);
            // 
            // toolStripMenuItemSaveRecordingAs
            // 
            this.toolStripMenuItemSaveRecordingAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRecodingFileClose,
            this.toolStripMenuItemFileSave});
            this.toolStripMenuItemSaveRecordingAs.Image = global::Mibedor.ICE.Properties.Resources.file;
            this.toolStripMenuItemSaveRecordingAs.Name = "toolStripMenuItemSaveRecordingAs";
            this.toolStripMenuItemSaveRecordingAs.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemSaveRecordingAs.Text = "Recording File";
            this.toolStripMenuItemSaveRecordingAs.Click += new System.EventHandler(this.toolStripMenuItemSaveRecodingFileAs_Click);
            // 
            // toolStripMenuItemShowDots
            // 
            this.toolStripMenuItemShowDots.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItemShowDots.Name = "toolStripMenuItemShowDots";
            this.toolStripMenuItemShowDots.Size = new System.Drawing.Size(249, 22);
            this.toolStripMenuItemShowDots.Text = "Show as dots";
            this.toolStripMenuItemShowDots.Click += new System.EventHandler(this.toolStripMenuItemShowDots_Click);
            // 
            // toolStripMenuItemRecodingFileClose
            // 
            this.toolStripMenuItemRecodingFileClose.Image = global::Mibedor.ICE.Properties.Resources.button_cancel;
            this.toolStripMenuItemRecodingFileClose.Name = "toolStripMenuItemRecodingFileClose";
            this.toolStripMenuItemRecodingFileClose.Size = new System.Drawing.Size(146, 22);
            this.toolStripMenuItemRecodingFileClose.Text = "Close";
            this.toolStripMenuItemRecodingFileClose.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemClose_Click);
            // 
            // toolStripMenuItemFileSave
            // 
            this.toolStripMenuItemFileSave.Image = global::Mibedor.ICE.Properties.Resources.floppy;
            this.toolStripMenuItemFileSave.Name = "toolStripMenuItemFileSave";
            this.toolStripMenuItemFileSave.Size = new System.Drawing.Size(146, 22);
            this.toolStripMenuItemFileSave.Text = "Save";
            this.toolStripMenuItemFileSave.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemSave_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(58, 17);
            this.toolStripStatusLabel1.Text = "Mode                ";
            // 
            // toolStripStatusLabelMode
            // 
            this.toolStripStatusLabelMode.ForeColor = System.Drawing.Color.Tomato;
            this.toolStripStatusLabelMode.Name = "toolStripStatusLabelMode";
            this.toolStripStatusLabelMode.Size = new System.Drawing.Size(180, 17);
            this.toolStripStatusLabelMode.Text = "LIVE DATA                            ";
            // 
            // toolStripStatusLabelTm
            // 
            this.toolStripStatusLabelTm.Name = "toolStripStatusLabelTm";
            this.toolStripStatusLabelTm.Size = new System.Drawing.Size(289, 17);
            this.toolStripStatusLabelTm.Spring = true;
            // 
            // toolStripStatusLabelAnalysisTime
            // 
            this.toolStripStatusLabelAnalysisTime.Name = "toolStripStatusLabelAnalysisTime";
            this.toolStripStatusLabelAnalysisTime.Size = new System.Drawing.Size(289, 17);
            this.toolStripStatusLabelAnalysisTime.Spring = true;
            // 
            // toolStripStatusLabelRStrm
            // 
            this.toolStripStatusLabelRStrm.Name = "toolStripStatusLabelRStrm";
            this.toolStripStatusLabelRStrm.Size = new System.Drawing.Size(78, 17);
            this.toolStripStatusLabelRStrm.Text = "Res Strm";
            // 
            // toolStripStatusLabelStream
            // 
            this.toolStripStatusLabelStream.Name = "toolStripStatusLabelStream";
            this.toolStripStatusLabelStream.Size = new System.Drawing.Size(289, 17);
            this.toolStripStatusLabelStream.Spring = true;
            // 
            // toolStripStatusLabelCalT
            // 
            this.toolStripStatusLabelCalT.Name = "toolStripStatusLabelCalT";
            this.toolStripStatusLabelCalT.Size = new System.Drawing.Size(59, 17);
            this.toolStripStatusLabelCalT.Text = "Cal Tbl";
            // 
            // toolStripStatusLabelCalTable
            // 
            this.toolStripStatusLabelCalTable.Name = "toolStripStatusLabelCalTable";
            this.toolStripStatusLabelCalTable.Size = new System.Drawing.Size(289, 17);
            this.toolStripStatusLabelCalTable.Spring = true;
            // 
            // toolStripStatusLabelPrg
            // 
            this.toolStripStatusLabelPrg.Name = "toolStripStatusLabelPrg";
            this.toolStripStatusLabelPrg.Size = new System.Drawing.Size(76, 17);
            this.toolStripStatusLabelPrg.Text = "Purg Strm";
            // 
            // toolStripStatusLabelPurgingStream
            // 
            this.toolStripStatusLabelPurgingStream.Name = "toolStripStatusLabelPurgingStream";
            this.toolStripStatusLabelPurgingStream.Size = new System.Drawing.Size(1300, 17);
            this.toolStripStatusLabelPurgingStream.Spring = true;
            // 
            // toolStripStatusLabelSecretDiags
            // 
            this.toolStripStatusLabelSecretDiags.Name = "toolStripStatusLabelSecretDiags";
            this.toolStripStatusLabelSecretDiags.Size = new System.Drawing.Size(1300, 17);
            this.toolStripStatusLabelSecretDiags.Spring = true;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.SolidColorOnly = true;
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelMode,
            this.toolStripStatusLabelTm,
            this.toolStripStatusLabelAnalysisTime,
            this.toolStripStatusLabelRStrm,
            this.toolStripStatusLabelStream,
            this.toolStripStatusLabelCalT,
            this.toolStripStatusLabelCalTable,
            this.toolStripStatusLabelPrg,
            this.toolStripStatusLabelPurgingStream,
            this.toolStripStatusLabelSecretDiags});
            this.statusStrip2.Location = new System.Drawing.Point(0, 448);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.ShowItemToolTips = true;
            this.statusStrip2.Size = new System.Drawing.Size(1025, 22);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 2;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // FormViewCharting3DX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip2);
            this.Name = "FormViewCharting3DX";
            this.Size = new System.Drawing.Size(1025, 470);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartResetArea;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartPrev;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayPause;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartNext;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
        private System.Windows.Forms.ToolStripButton toolStripButtonPopups;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRecodingFileClose;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileSave;
        private System.Windows.Forms.ToolStripMenuItem resetFileListToolStripMenuItem;
        private System.Windows.Forms.TextBox toolTip;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDiagnostics;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExecAnalysis;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemForcedCal;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAnalysisToReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRawToReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFilter;
        private System.Windows.Forms.ToolStripMenuItem selectChartByCommentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteChart;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowDots;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveRecordingAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDevAna2Report;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDevRaw2Report;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSetup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemChartSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGrid;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecord;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonRecordingFile;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCalToReport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDevCalToReport;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonCompareFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetFileList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem showReportGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelByNumber;
        private System.Windows.Forms.ToolStripMenuItem dumpSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDevAnaToCal;
        private System.Windows.Forms.ToolStripMenuItem doTestToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMode;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTm;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAnalysisTime;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRStrm;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStream;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCalT;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCalTable;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPrg;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPurgingStream;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMulticell;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3DEnable;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartBeginning;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartEnding;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFileName;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxStreamSelect;
        private Desktop.Geometrics.ToolStripNumericUpDown toolStripNumericUpDown1;
        private Desktop.Geometrics.ToolStripNumericUpDown toolStripNumericUpDown2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSecretDiags;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemToggleZoomType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
    }
}
