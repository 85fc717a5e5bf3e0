namespace Mibedor.ICE.UserForms.Diagnostics
{
    partial class FormViewCharting3DX
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonSetup = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemChartSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxStreamSelect = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripMenuItemMulticell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3DEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToggleZoomType = new System.Windows.Forms.ToolStripMenuItem();
            this.doTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonPopups = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelMode = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonChartResetArea = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartBeginning = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartEnding = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelFileName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonRecordingFile = new System.Windows.Forms.ToolStripSplitButton();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButtonCompareFile = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemResetFileList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripNumericUpDown1 = new Mibedor.ICE.Desktop.Geometrics.ToolStripNumericUpDown();
            this.toolStripNumericUpDown2 = new Mibedor.ICE.Desktop.Geometrics.ToolStripNumericUpDown();
            this.toolTip = new System.Windows.Forms.TextBox();
            this.toolStripMenuItemRecodingFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveRecordingAs = new System.Windows.Forms.ToolStripMenuItem();
            this.resetFileListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemShowDots = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDiagnostics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExecAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemForcedCal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAnalysisToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRawToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCalToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDevAnaToCal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevAna2Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevRaw2Report = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDevCalToReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDeleteChart = new System.Windows.Forms.ToolStripMenuItem();
            this.selectChartByCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelByNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.showReportGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.BackColor = System.Drawing.Color.Black;
            this.toolStripContainer1.BottomToolStripPanel.BackgroundImage = global::Mibedor.ICE.Properties.Resources.background;
            this.toolStripContainer1.BottomToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip2);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.Black;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolTip);
            this.toolStripContainer1.ContentPanel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(989, 440);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(989, 544);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // statusStrip2
            // 
            this.statusStrip2.BackColor = System.Drawing.Color.Black;
            this.statusStrip2.BackgroundImage = global::Mibedor.ICE.Properties.Resources.background;
            this.statusStrip2.Dock = System.Windows.Forms.DockStyle.None;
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
            this.statusStrip2.Location = new System.Drawing.Point(0, 0);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(989, 22);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 4;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(41, 17);
            this.toolStripStatusLabel1.Text = "Mode:";
            // 
            // toolStripStatusLabelMode
            // 
            this.toolStripStatusLabelMode.AutoSize = false;
            this.toolStripStatusLabelMode.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabelMode.Name = "toolStripStatusLabelMode";
            this.toolStripStatusLabelMode.Size = new System.Drawing.Size(60, 17);
            this.toolStripStatusLabelMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelTm
            // 
            this.toolStripStatusLabelTm.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabelTm.Name = "toolStripStatusLabelTm";
            this.toolStripStatusLabelTm.Size = new System.Drawing.Size(37, 17);
            this.toolStripStatusLabelTm.Text = "Time:";
            // 
            // toolStripStatusLabelAnalysisTime
            // 
            this.toolStripStatusLabelAnalysisTime.AutoSize = false;
            this.toolStripStatusLabelAnalysisTime.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripStatusLabelAnalysisTime.Name = "toolStripStatusLabelAnalysisTime";
            this.toolStripStatusLabelAnalysisTime.Size = new System.Drawing.Size(80, 17);
            this.toolStripStatusLabelAnalysisTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelRStrm
            // 
            this.toolStripStatusLabelRStrm.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabelRStrm.Name = "toolStripStatusLabelRStrm";
            this.toolStripStatusLabelRStrm.Size = new System.Drawing.Size(55, 17);
            this.toolStripStatusLabelRStrm.Text = "Running:";
            // 
            // toolStripStatusLabelStream
            // 
            this.toolStripStatusLabelStream.AutoSize = false;
            this.toolStripStatusLabelStream.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripStatusLabelStream.Name = "toolStripStatusLabelStream";
            this.toolStripStatusLabelStream.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabelStream.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelCalT
            // 
            this.toolStripStatusLabelCalT.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabelCalT.Name = "toolStripStatusLabelCalT";
            this.toolStripStatusLabelCalT.Size = new System.Drawing.Size(38, 17);
            this.toolStripStatusLabelCalT.Text = "Table:";
            // 
            // toolStripStatusLabelCalTable
            // 
            this.toolStripStatusLabelCalTable.AutoSize = false;
            this.toolStripStatusLabelCalTable.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripStatusLabelCalTable.Name = "toolStripStatusLabelCalTable";
            this.toolStripStatusLabelCalTable.Size = new System.Drawing.Size(24, 17);
            this.toolStripStatusLabelCalTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelPrg
            // 
            this.toolStripStatusLabelPrg.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabelPrg.Name = "toolStripStatusLabelPrg";
            this.toolStripStatusLabelPrg.Size = new System.Drawing.Size(52, 17);
            this.toolStripStatusLabelPrg.Text = "Purging:";
            // 
            // toolStripStatusLabelPurgingStream
            // 
            this.toolStripStatusLabelPurgingStream.AutoSize = false;
            this.toolStripStatusLabelPurgingStream.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripStatusLabelPurgingStream.Name = "toolStripStatusLabelPurgingStream";
            this.toolStripStatusLabelPurgingStream.Size = new System.Drawing.Size(200, 17);
            this.toolStripStatusLabelPurgingStream.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelSecretDiags
            // 
            this.toolStripStatusLabelSecretDiags.AutoSize = false;
            this.toolStripStatusLabelSecretDiags.ForeColor = System.Drawing.Color.Yellow;
            this.toolStripStatusLabelSecretDiags.Name = "toolStripStatusLabelSecretDiags";
            this.toolStripStatusLabelSecretDiags.Size = new System.Drawing.Size(80, 17);
            this.toolStripStatusLabelSecretDiags.Text = "0.0, 0.0";
            this.toolStripStatusLabelSecretDiags.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.BackgroundImage = global::Mibedor.ICE.Properties.Resources.background;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonSetup,
            this.toolStripButtonPopups,
            this.toolStripButtonBestFit,
            this.toolStripButtonInfo,
            this.toolStripSeparator2,
            this.toolStripLabelMode,
            this.toolStripSeparator1,
            this.toolStripButtonChartResetArea,
            this.toolStripButtonChartBeginning,
            this.toolStripButtonChartPrev,
            this.toolStripButtonPlayPause,
            this.toolStripButtonChartNext,
            this.toolStripButtonChartEnding,
            this.toolStripLabelFileName,
            this.toolStripButtonRecord,
            this.toolStripSplitButtonRecordingFile,
            this.toolStripSplitButtonCompareFile,
            this.toolStripNumericUpDown1,
            this.toolStripNumericUpDown2});
            this.toolStrip1.Location = new System.Drawing.Point(3, 22);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(912, 57);
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripDropDownButtonSetup
            // 
            this.toolStripDropDownButtonSetup.BackColor = System.Drawing.Color.Transparent;
            this.toolStripDropDownButtonSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemChartSelect,
            this.toolStripMenuItemGrid,
            this.toolStripComboBoxStreamSelect,
            this.toolStripMenuItemMulticell,
            this.toolStripMenuItem3DEnable,
            this.toolStripSeparator11,
            this.toolStripMenuItemToggleZoomType,
            this.doTestToolStripMenuItem});
            this.toolStripDropDownButtonSetup.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripDropDownButtonSetup.Image = global::Mibedor.ICE.Properties.Resources.setup;
            this.toolStripDropDownButtonSetup.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButtonSetup.Name = "toolStripDropDownButtonSetup";
            this.toolStripDropDownButtonSetup.Size = new System.Drawing.Size(50, 54);
            this.toolStripDropDownButtonSetup.Text = "Setup";
            this.toolStripDropDownButtonSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButtonSetup.DropDownOpening += new System.EventHandler(this.toolStripDropDownButtonSetup_DropDownOpening);
            // 
            // toolStripMenuItemChartSelect
            // 
            this.toolStripMenuItemChartSelect.Image = global::Mibedor.ICE.Properties.Resources.player_playlist;
            this.toolStripMenuItemChartSelect.Name = "toolStripMenuItemChartSelect";
            this.toolStripMenuItemChartSelect.Size = new System.Drawing.Size(223, 38);
            this.toolStripMenuItemChartSelect.Text = "Chart Select";
            this.toolStripMenuItemChartSelect.Click += new System.EventHandler(this.chartSelectToolStripMenuItem_Click);
            // 
            // toolStripMenuItemGrid
            // 
            this.toolStripMenuItemGrid.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripMenuItemGrid.Name = "toolStripMenuItemGrid";
            this.toolStripMenuItemGrid.Size = new System.Drawing.Size(223, 38);
            this.toolStripMenuItemGrid.Text = "Grid";
            this.toolStripMenuItemGrid.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            this.toolStripMenuItemGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridToolStripMenuItem_MouseDown);
            // 
            // toolStripComboBoxStreamSelect
            // 
            this.toolStripComboBoxStreamSelect.Name = "toolStripComboBoxStreamSelect";
            this.toolStripComboBoxStreamSelect.Size = new System.Drawing.Size(121, 23);
            this.toolStripComboBoxStreamSelect.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxStreamSelect_SelectedIndexChanged);
            // 
            // toolStripMenuItemMulticell
            // 
            this.toolStripMenuItemMulticell.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItemMulticell.Name = "toolStripMenuItemMulticell";
            this.toolStripMenuItemMulticell.Size = new System.Drawing.Size(223, 38);
            this.toolStripMenuItemMulticell.Text = "Multi-Analysis Display";
            this.toolStripMenuItemMulticell.Click += new System.EventHandler(this.toolStripMenuItemMulticell_Click);
            // 
            // toolStripMenuItem3DEnable
            // 
            this.toolStripMenuItem3DEnable.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItem3DEnable.Name = "toolStripMenuItem3DEnable";
            this.toolStripMenuItem3DEnable.Size = new System.Drawing.Size(223, 38);
            this.toolStripMenuItem3DEnable.Text = "Display In 3D";
            this.toolStripMenuItem3DEnable.Click += new System.EventHandler(this.toolStripMenuItem3DEnable_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(220, 6);
            // 
            // toolStripMenuItemToggleZoomType
            // 
            this.toolStripMenuItemToggleZoomType.Image = global::Mibedor.ICE.Properties.Resources.button_ok;
            this.toolStripMenuItemToggleZoomType.Name = "toolStripMenuItemToggleZoomType";
            this.toolStripMenuItemToggleZoomType.Size = new System.Drawing.Size(223, 38);
            this.toolStripMenuItemToggleZoomType.Text = "Zoom with Mouse Wheel";
            this.toolStripMenuItemToggleZoomType.Click += new System.EventHandler(this.toolStripMenuItemToggleZoomType_Click);
            // 
            // doTestToolStripMenuItem
            // 
            this.doTestToolStripMenuItem.Name = "doTestToolStripMenuItem";
            this.doTestToolStripMenuItem.Size = new System.Drawing.Size(223, 38);
            this.doTestToolStripMenuItem.Text = "Do Test";
            this.doTestToolStripMenuItem.Click += new System.EventHandler(this.doTestToolStripMenuItem_Click);
            // 
            // toolStripButtonPopups
            // 
            this.toolStripButtonPopups.AutoSize = false;
            this.toolStripButtonPopups.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonPopups.Image = global::Mibedor.ICE.Properties.Resources.disable;
            this.toolStripButtonPopups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPopups.Name = "toolStripButtonPopups";
            this.toolStripButtonPopups.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonPopups.Text = "Pop-ups";
            this.toolStripButtonPopups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPopups.ToolTipText = "Enable/Disable peak information popups";
            this.toolStripButtonPopups.Click += new System.EventHandler(this.toolStripButtonPopups_Click);
            // 
            // toolStripButtonBestFit
            // 
            this.toolStripButtonBestFit.AutoSize = false;
            this.toolStripButtonBestFit.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonBestFit.Image = global::Mibedor.ICE.Properties.Resources.window_fullscreen;
            this.toolStripButtonBestFit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonBestFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonBestFit.Text = "Best Fit";
            this.toolStripButtonBestFit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.AutoSize = false;
            this.toolStripButtonInfo.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonInfo.Image = global::Mibedor.ICE.Properties.Resources.info;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonInfo.Text = "Comment";
            this.toolStripButtonInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButtonInfo_Click);
            this.toolStripButtonInfo.MouseLeave += new System.EventHandler(this.toolStripButtonInfo_MouseLeave);
            this.toolStripButtonInfo.MouseHover += new System.EventHandler(this.toolStripButtonInfo_MouseHover);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 57);
            // 
            // toolStripLabelMode
            // 
            this.toolStripLabelMode.AutoSize = false;
            this.toolStripLabelMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripLabelMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelMode.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabelMode.ForeColor = System.Drawing.Color.SpringGreen;
            this.toolStripLabelMode.Name = "toolStripLabelMode";
            this.toolStripLabelMode.Size = new System.Drawing.Size(73, 45);
            this.toolStripLabelMode.Text = "Play Back";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(3, 53);
            // 
            // toolStripButtonChartResetArea
            // 
            this.toolStripButtonChartResetArea.AutoSize = false;
            this.toolStripButtonChartResetArea.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonChartResetArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartResetArea.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonChartResetArea.Image = global::Mibedor.ICE.Properties.Resources.reset;
            this.toolStripButtonChartResetArea.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
            this.toolStripButtonChartResetArea.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.toolStripButtonChartResetArea.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartResetArea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartResetArea.Click += new System.EventHandler(this.toolStripButtonChartResetArea_Click);
            // 
            // toolStripButtonChartBeginning
            // 
            this.toolStripButtonChartBeginning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartBeginning.Image = global::Mibedor.ICE.Properties.Resources.begining;
            this.toolStripButtonChartBeginning.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartBeginning.Name = "toolStripButtonChartBeginning";
            this.toolStripButtonChartBeginning.Size = new System.Drawing.Size(36, 54);
            this.toolStripButtonChartBeginning.Text = "toolStripButton2";
            this.toolStripButtonChartBeginning.Click += new System.EventHandler(this.toolStripButtonChartBeginning_Click);
            // 
            // toolStripButtonChartPrev
            // 
            this.toolStripButtonChartPrev.AutoSize = false;
            this.toolStripButtonChartPrev.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonChartPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartPrev.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonChartPrev.Image = global::Mibedor.ICE.Properties.Resources.prev;
            this.toolStripButtonChartPrev.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartPrev.Name = "toolStripButtonChartPrev";
            this.toolStripButtonChartPrev.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.toolStripButtonChartPrev.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartPrev.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStripButtonChartPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartPrev.Click += new System.EventHandler(this.toolStripButtonChartPrev_Click);
            // 
            // toolStripButtonPlayPause
            // 
            this.toolStripButtonPlayPause.AutoSize = false;
            this.toolStripButtonPlayPause.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonPlayPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPlayPause.Image = global::Mibedor.ICE.Properties.Resources.play;
            this.toolStripButtonPlayPause.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonPlayPause.Name = "toolStripButtonPlayPause";
            this.toolStripButtonPlayPause.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonPlayPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPlayPause.Click += new System.EventHandler(this.toolStripButtonPlayPause_Click);
            // 
            // toolStripButtonChartNext
            // 
            this.toolStripButtonChartNext.AutoSize = false;
            this.toolStripButtonChartNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartNext.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonChartNext.Image = global::Mibedor.ICE.Properties.Resources.next;
            this.toolStripButtonChartNext.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartNext.Name = "toolStripButtonChartNext";
            this.toolStripButtonChartNext.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartNext.Click += new System.EventHandler(this.toolStripButtonChartNext_Click);
            // 
            // toolStripButtonChartEnding
            // 
            this.toolStripButtonChartEnding.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartEnding.Image = global::Mibedor.ICE.Properties.Resources.endoffile;
            this.toolStripButtonChartEnding.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartEnding.Name = "toolStripButtonChartEnding";
            this.toolStripButtonChartEnding.Size = new System.Drawing.Size(36, 54);
            this.toolStripButtonChartEnding.Text = "toolStripButton2";
            this.toolStripButtonChartEnding.Click += new System.EventHandler(this.toolStripButtonChartEnding_Click);
            // 
            // toolStripLabelFileName
            // 
            this.toolStripLabelFileName.AutoSize = false;
            this.toolStripLabelFileName.BackColor = System.Drawing.Color.DimGray;
            this.toolStripLabelFileName.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripLabelFileName.Name = "toolStripLabelFileName";
            this.toolStripLabelFileName.Size = new System.Drawing.Size(100, 54);
            this.toolStripLabelFileName.Text = "#1 December 4, 2009 AM";
            this.toolStripLabelFileName.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.AutoSize = false;
            this.toolStripButtonRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecord.Image = global::Mibedor.ICE.Properties.Resources.record;
            this.toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonRecord.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRecord.Click += new System.EventHandler(this.toolStripButtonRecording_Click);
            // 
            // toolStripSplitButtonRecordingFile
            // 
            this.toolStripSplitButtonRecordingFile.AutoSize = false;
            this.toolStripSplitButtonRecordingFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonRecordingFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator6,
            this.closeToolStripMenuItem,
            this.toolStripSeparator7});
            this.toolStripSplitButtonRecordingFile.Image = global::Mibedor.ICE.Properties.Resources.FPDBW;
            this.toolStripSplitButtonRecordingFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonRecordingFile.Name = "toolStripSplitButtonRecordingFile";
            this.toolStripSplitButtonRecordingFile.Size = new System.Drawing.Size(52, 54);
            this.toolStripSplitButtonRecordingFile.Text = "  ";
            this.toolStripSplitButtonRecordingFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonRecordingFile.ToolTipText = "Open Primary Chart File for recording and/or viewing";
            this.toolStripSplitButtonRecordingFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonRecordingFile_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemSave_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemSaveRecordingFileSaveAs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(120, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemClose_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(120, 6);
            // 
            // toolStripSplitButtonCompareFile
            // 
            this.toolStripSplitButtonCompareFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonCompareFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemResetFileList,
            this.toolStripSeparator4});
            this.toolStripSplitButtonCompareFile.Image = global::Mibedor.ICE.Properties.Resources.BROWSE;
            this.toolStripSplitButtonCompareFile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripSplitButtonCompareFile.Name = "toolStripSplitButtonCompareFile";
            this.toolStripSplitButtonCompareFile.Size = new System.Drawing.Size(48, 54);
            this.toolStripSplitButtonCompareFile.Text = "toolStripSplitButton1";
            this.toolStripSplitButtonCompareFile.ToolTipText = "Open Comparitive Chart File";
            this.toolStripSplitButtonCompareFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonCompare_Click);
            // 
            // toolStripMenuItemResetFileList
            // 
            this.toolStripMenuItemResetFileList.Name = "toolStripMenuItemResetFileList";
            this.toolStripMenuItemResetFileList.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItemResetFileList.Text = "Reset File List";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(141, 6);
            // 
            // toolStripNumericUpDown1
            // 
            this.toolStripNumericUpDown1.AutoSize = false;
            this.toolStripNumericUpDown1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripNumericUpDown1.Name = "toolStripNumericUpDown1";
            this.toolStripNumericUpDown1.ObjectID = 542;
            this.toolStripNumericUpDown1.Size = new System.Drawing.Size(52, 45);
            // 
            // toolStripNumericUpDown2
            // 
            this.toolStripNumericUpDown2.AutoSize = false;
            this.toolStripNumericUpDown2.BackColor = System.Drawing.Color.Transparent;
            this.toolStripNumericUpDown2.Name = "toolStripNumericUpDown2";
            this.toolStripNumericUpDown2.ObjectID = 543;
            this.toolStripNumericUpDown2.Size = new System.Drawing.Size(52, 45);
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
            // toolStripMenuItemRecodingFileClose
            // 
            this.toolStripMenuItemRecodingFileClose.Name = "toolStripMenuItemRecodingFileClose";
            this.toolStripMenuItemRecodingFileClose.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemRecodingFileClose.Text = "Close Recording File";
            this.toolStripMenuItemRecodingFileClose.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemClose_Click);
            // 
            // toolStripMenuItemFileSave
            // 
            this.toolStripMenuItemFileSave.Name = "toolStripMenuItemFileSave";
            this.toolStripMenuItemFileSave.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemFileSave.Text = "Save Recording File";
            this.toolStripMenuItemFileSave.Click += new System.EventHandler(this.toolStripSplitButtonRecordingFileMenuItemSave_Click);
            // 
            // toolStripMenuItemSaveRecordingAs
            // 
            this.toolStripMenuItemSaveRecordingAs.Name = "toolStripMenuItemSaveRecordingAs";
            this.toolStripMenuItemSaveRecordingAs.Size = new System.Drawing.Size(201, 22);
            this.toolStripMenuItemSaveRecordingAs.Text = "Save Recording File As...";
            this.toolStripMenuItemSaveRecordingAs.Click += new System.EventHandler(this.toolStripMenuItemSaveRecordingFileSaveAs_Click);
            // 
            // resetFileListToolStripMenuItem
            // 
            this.resetFileListToolStripMenuItem.Name = "resetFileListToolStripMenuItem";
            this.resetFileListToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.resetFileListToolStripMenuItem.Text = "Reset File List";
            this.resetFileListToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemFileResetList_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(198, 6);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemShowDots,
            this.toolStripMenuItemFilter,
            this.toolStripSeparator8,
            this.toolStripMenuItemDiagnostics,
            this.toolStripMenuItemExecAnalysis,
            this.ToolStripMenuItemForcedCal,
            this.toolStripMenuItemAnalysisToReport,
            this.toolStripMenuItemRawToReport,
            this.toolStripMenuItemCalToReport,
            this.toolStripSeparator5,
            this.toolStripMenuItemDevAnaToCal,
            this.toolStripMenuItemDevAna2Report,
            this.toolStripMenuItemDevRaw2Report,
            this.toolStripMenuItemDevCalToReport,
            this.toolStripSeparator9,
            this.toolStripMenuItemDeleteChart,
            this.selectChartByCommentToolStripMenuItem,
            this.toolStripMenuItemSelByNumber,
            this.toolStripSeparator10,
            this.showReportGroupToolStripMenuItem,
            this.dumpSamplesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(251, 402);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItemShowDots
            // 
            this.toolStripMenuItemShowDots.Name = "toolStripMenuItemShowDots";
            this.toolStripMenuItemShowDots.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemShowDots.Text = "Show Points";
            this.toolStripMenuItemShowDots.Click += new System.EventHandler(this.toolStripMenuItemShowDots_Click);
            // 
            // toolStripMenuItemFilter
            // 
            this.toolStripMenuItemFilter.Name = "toolStripMenuItemFilter";
            this.toolStripMenuItemFilter.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemFilter.Text = "Enable Filtered Data";
            this.toolStripMenuItemFilter.Click += new System.EventHandler(this.toolStripMenuItemEnableFilter_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(247, 6);
            // 
            // toolStripMenuItemDiagnostics
            // 
            this.toolStripMenuItemDiagnostics.Name = "toolStripMenuItemDiagnostics";
            this.toolStripMenuItemDiagnostics.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDiagnostics.Text = "Simulation";
            this.toolStripMenuItemDiagnostics.Click += new System.EventHandler(this.toolStripMenuItemDiagnostics_Click);
            // 
            // toolStripMenuItemExecAnalysis
            // 
            this.toolStripMenuItemExecAnalysis.Name = "toolStripMenuItemExecAnalysis";
            this.toolStripMenuItemExecAnalysis.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemExecAnalysis.Text = "Execute Simulation";
            this.toolStripMenuItemExecAnalysis.Click += new System.EventHandler(this.toolStripMenuItemExecute_Click);
            // 
            // ToolStripMenuItemForcedCal
            // 
            this.ToolStripMenuItemForcedCal.Name = "ToolStripMenuItemForcedCal";
            this.ToolStripMenuItemForcedCal.Size = new System.Drawing.Size(250, 22);
            this.ToolStripMenuItemForcedCal.Text = "Force Simulation Results to ";
            this.ToolStripMenuItemForcedCal.ToolTipText = "Used to update RF and RT in post analysis raw data independant of deviation limits" +
    "";
            this.ToolStripMenuItemForcedCal.Click += new System.EventHandler(this.toolStripMenuItemForceCal_Click);
            // 
            // toolStripMenuItemAnalysisToReport
            // 
            this.toolStripMenuItemAnalysisToReport.Name = "toolStripMenuItemAnalysisToReport";
            this.toolStripMenuItemAnalysisToReport.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemAnalysisToReport.Text = "Simulated Analysis to Report";
            this.toolStripMenuItemAnalysisToReport.Click += new System.EventHandler(this.toolStripMenuItemAnaReport_Click);
            // 
            // toolStripMenuItemRawToReport
            // 
            this.toolStripMenuItemRawToReport.Name = "toolStripMenuItemRawToReport";
            this.toolStripMenuItemRawToReport.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemRawToReport.Text = "Simulated Raw Analysis to Report";
            this.toolStripMenuItemRawToReport.Click += new System.EventHandler(this.toolStripMenuItemRawReport_Click);
            // 
            // toolStripMenuItemCalToReport
            // 
            this.toolStripMenuItemCalToReport.Name = "toolStripMenuItemCalToReport";
            this.toolStripMenuItemCalToReport.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemCalToReport.Text = "Simulated Calibration to Report";
            this.toolStripMenuItemCalToReport.Click += new System.EventHandler(this.toolStripMenuItemCalReport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(247, 6);
            // 
            // toolStripMenuItemDevAnaToCal
            // 
            this.toolStripMenuItemDevAnaToCal.Name = "toolStripMenuItemDevAnaToCal";
            this.toolStripMenuItemDevAnaToCal.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDevAnaToCal.Text = "Device Analysis To Calibration";
            this.toolStripMenuItemDevAnaToCal.Click += new System.EventHandler(this.toolStripMenuItemDevAnaToCal_Click);
            // 
            // toolStripMenuItemDevAna2Report
            // 
            this.toolStripMenuItemDevAna2Report.Name = "toolStripMenuItemDevAna2Report";
            this.toolStripMenuItemDevAna2Report.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDevAna2Report.Text = "Device Analysis To Report";
            this.toolStripMenuItemDevAna2Report.ToolTipText = "Process all charts into an analysis report";
            this.toolStripMenuItemDevAna2Report.Click += new System.EventHandler(this.toolStripMenuItemDevAna2Report_Click);
            // 
            // toolStripMenuItemDevRaw2Report
            // 
            this.toolStripMenuItemDevRaw2Report.Name = "toolStripMenuItemDevRaw2Report";
            this.toolStripMenuItemDevRaw2Report.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDevRaw2Report.Text = "Device Raw Analysis To Report";
            this.toolStripMenuItemDevRaw2Report.Click += new System.EventHandler(this.toolStripMenuItemDevRaw2Report_Click);
            // 
            // toolStripMenuItemDevCalToReport
            // 
            this.toolStripMenuItemDevCalToReport.Name = "toolStripMenuItemDevCalToReport";
            this.toolStripMenuItemDevCalToReport.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDevCalToReport.Text = "Device Calibration To Report";
            this.toolStripMenuItemDevCalToReport.Click += new System.EventHandler(this.toolStripMenuItemDevCal2Report_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(247, 6);
            // 
            // toolStripMenuItemDeleteChart
            // 
            this.toolStripMenuItemDeleteChart.Name = "toolStripMenuItemDeleteChart";
            this.toolStripMenuItemDeleteChart.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemDeleteChart.Text = "Delete Current Chart from File";
            this.toolStripMenuItemDeleteChart.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // selectChartByCommentToolStripMenuItem
            // 
            this.selectChartByCommentToolStripMenuItem.Name = "selectChartByCommentToolStripMenuItem";
            this.selectChartByCommentToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.selectChartByCommentToolStripMenuItem.Text = "Select Chart by Comment";
            // 
            // toolStripMenuItemSelByNumber
            // 
            this.toolStripMenuItemSelByNumber.Name = "toolStripMenuItemSelByNumber";
            this.toolStripMenuItemSelByNumber.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItemSelByNumber.Text = "Select Chart By Number";
            this.toolStripMenuItemSelByNumber.Click += new System.EventHandler(this.toolStripMenuItemSelByNumber_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(247, 6);
            // 
            // showReportGroupToolStripMenuItem
            // 
            this.showReportGroupToolStripMenuItem.Name = "showReportGroupToolStripMenuItem";
            this.showReportGroupToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.showReportGroupToolStripMenuItem.Text = "Show Report Group";
            this.showReportGroupToolStripMenuItem.Click += new System.EventHandler(this.showReportGroupToolStripMenuItem_Click);
            // 
            // dumpSamplesToolStripMenuItem
            // 
            this.dumpSamplesToolStripMenuItem.Name = "dumpSamplesToolStripMenuItem";
            this.dumpSamplesToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.dumpSamplesToolStripMenuItem.Text = "Dump Samples";
            this.dumpSamplesToolStripMenuItem.Visible = false;
            this.dumpSamplesToolStripMenuItem.Click += new System.EventHandler(this.dumpSamplesToolStripMenuItem_Click);
            // 
            // FormViewCharting3DX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "FormViewCharting3DX";
            this.Size = new System.Drawing.Size(989, 544);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
