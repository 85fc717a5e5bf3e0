namespace Mibedor.ICE.MFC.UserForms.Diagnostics
{
    partial class FormViewCharts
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelTm = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelAnalysisTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelRStrm = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelStream = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPrg = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelPurgingStream = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonSetup = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemChartSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStreamSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCommentSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowTables = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonPopups = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelMode = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonChartResetArea = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartFirst = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChartLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelFileName = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitButtonCompareFile = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemResetFileList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripNumericUpDown1 = new Mibedor.ICE.MFC.Decorations.Geometrics.ToolStripNumericUpDown();
            this.toolStripNumericUpDown2 = new Mibedor.ICE.MFC.Decorations.Geometrics.ToolStripNumericUpDown();
            this.cycle3DXViewer1 = new Mibedor.ICE.MFC.Charting.Cycle3DXViewer();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.sectionGrid2 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.cycle3DXViewer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.background;
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip2);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.cycle3DXViewer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(826, 334);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(273, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(826, 438);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // statusStrip2
            // 
            this.statusStrip2.BackColor = System.Drawing.Color.Black;
            this.statusStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelMode,
            this.toolStripStatusLabelTm,
            this.toolStripStatusLabelAnalysisTime,
            this.toolStripStatusLabelRStrm,
            this.toolStripStatusLabelStream,
            this.toolStripStatusLabelPrg,
            this.toolStripStatusLabelPurgingStream});
            this.statusStrip2.Location = new System.Drawing.Point(0, 0);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(826, 22);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 7;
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
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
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
            this.toolStripButtonChartFirst,
            this.toolStripButtonChartPrev,
            this.toolStripButtonChartNext,
            this.toolStripButtonChartLast,
            this.toolStripLabelFileName,
            this.toolStripSplitButtonCompareFile,
            this.toolStripNumericUpDown1,
            this.toolStripNumericUpDown2});
            this.toolStrip1.Location = new System.Drawing.Point(3, 22);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(749, 57);
            this.toolStrip1.TabIndex = 6;
            // 
            // toolStripDropDownButtonSetup
            // 
            this.toolStripDropDownButtonSetup.BackColor = System.Drawing.Color.Transparent;
            this.toolStripDropDownButtonSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemChartSelect,
            this.toolStripMenuItemStreamSelect,
            this.toolStripMenuItemCommentSelect,
            this.toolStripMenuItemShowTables});
            this.toolStripDropDownButtonSetup.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripDropDownButtonSetup.Image = global::Mibedor.ICE.MFC.Properties.Resources.setup;
            this.toolStripDropDownButtonSetup.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButtonSetup.Name = "toolStripDropDownButtonSetup";
            this.toolStripDropDownButtonSetup.Size = new System.Drawing.Size(50, 54);
            this.toolStripDropDownButtonSetup.Text = "Setup";
            this.toolStripDropDownButtonSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButtonSetup.ToolTipText = "Screen/Chart setup options";
            // 
            // toolStripMenuItemChartSelect
            // 
            this.toolStripMenuItemChartSelect.Image = global::Mibedor.ICE.MFC.Properties.Resources.player_playlist;
            this.toolStripMenuItemChartSelect.Name = "toolStripMenuItemChartSelect";
            this.toolStripMenuItemChartSelect.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemChartSelect.Text = "Chart Select";
            // 
            // toolStripMenuItemStreamSelect
            // 
            this.toolStripMenuItemStreamSelect.Name = "toolStripMenuItemStreamSelect";
            this.toolStripMenuItemStreamSelect.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemStreamSelect.Text = "Stream Filter";
            // 
            // toolStripMenuItemCommentSelect
            // 
            this.toolStripMenuItemCommentSelect.Name = "toolStripMenuItemCommentSelect";
            this.toolStripMenuItemCommentSelect.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemCommentSelect.Text = "Select by Comment";
            // 
            // toolStripMenuItemShowTables
            // 
            this.toolStripMenuItemShowTables.Name = "toolStripMenuItemShowTables";
            this.toolStripMenuItemShowTables.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemShowTables.Text = "Show Tables";
            this.toolStripMenuItemShowTables.Click += new System.EventHandler(this.toolStripMenuItemShowTables_Click);
            // 
            // toolStripButtonPopups
            // 
            this.toolStripButtonPopups.AutoSize = false;
            this.toolStripButtonPopups.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonPopups.Image = global::Mibedor.ICE.MFC.Properties.Resources.disable;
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
            this.toolStripButtonBestFit.Image = global::Mibedor.ICE.MFC.Properties.Resources.window_fullscreen;
            this.toolStripButtonBestFit.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonBestFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBestFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
            this.toolStripButtonBestFit.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonBestFit.Text = "Best Fit";
            this.toolStripButtonBestFit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBestFit.ToolTipText = "Fit all traces to max. amplitude within viewing area";
            this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.AutoSize = false;
            this.toolStripButtonInfo.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonInfo.Image = global::Mibedor.ICE.MFC.Properties.Resources.info;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(57, 51);
            this.toolStripButtonInfo.Text = "Comment";
            this.toolStripButtonInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonInfo.ToolTipText = "Show comments";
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
            this.toolStripButtonChartResetArea.Image = global::Mibedor.ICE.MFC.Properties.Resources.reset;
            this.toolStripButtonChartResetArea.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartResetArea.Name = "toolStripButtonChartResetArea";
            this.toolStripButtonChartResetArea.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.toolStripButtonChartResetArea.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartResetArea.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartResetArea.Click += new System.EventHandler(this.toolStripButtonChartResetArea_Click);
            // 
            // toolStripButtonChartFirst
            // 
            this.toolStripButtonChartFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartFirst.Image = global::Mibedor.ICE.MFC.Properties.Resources.begining;
            this.toolStripButtonChartFirst.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartFirst.Name = "toolStripButtonChartFirst";
            this.toolStripButtonChartFirst.Size = new System.Drawing.Size(36, 54);
            this.toolStripButtonChartFirst.Text = "toolStripButton2";
            this.toolStripButtonChartFirst.Click += new System.EventHandler(this.toolStripButtonChartFirst_Click);
            // 
            // toolStripButtonChartPrev
            // 
            this.toolStripButtonChartPrev.AutoSize = false;
            this.toolStripButtonChartPrev.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonChartPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartPrev.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonChartPrev.Image = global::Mibedor.ICE.MFC.Properties.Resources.prev;
            this.toolStripButtonChartPrev.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartPrev.Name = "toolStripButtonChartPrev";
            this.toolStripButtonChartPrev.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.toolStripButtonChartPrev.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartPrev.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStripButtonChartPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartPrev.Click += new System.EventHandler(this.toolStripButtonChartPrev_Click);
            // 
            // toolStripButtonChartNext
            // 
            this.toolStripButtonChartNext.AutoSize = false;
            this.toolStripButtonChartNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartNext.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripButtonChartNext.Image = global::Mibedor.ICE.MFC.Properties.Resources.next;
            this.toolStripButtonChartNext.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartNext.Name = "toolStripButtonChartNext";
            this.toolStripButtonChartNext.Size = new System.Drawing.Size(40, 54);
            this.toolStripButtonChartNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonChartNext.Click += new System.EventHandler(this.toolStripButtonChartNext_Click);
            // 
            // toolStripButtonChartLast
            // 
            this.toolStripButtonChartLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChartLast.Image = global::Mibedor.ICE.MFC.Properties.Resources.endoffile;
            this.toolStripButtonChartLast.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonChartLast.Name = "toolStripButtonChartLast";
            this.toolStripButtonChartLast.Size = new System.Drawing.Size(36, 54);
            this.toolStripButtonChartLast.Text = "toolStripButton2";
            this.toolStripButtonChartLast.Click += new System.EventHandler(this.toolStripButtonChartLast_Click);
            // 
            // toolStripLabelFileName
            // 
            this.toolStripLabelFileName.AutoSize = false;
            this.toolStripLabelFileName.BackColor = System.Drawing.Color.DimGray;
            this.toolStripLabelFileName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelFileName.ForeColor = System.Drawing.Color.Cyan;
            this.toolStripLabelFileName.Name = "toolStripLabelFileName";
            this.toolStripLabelFileName.Size = new System.Drawing.Size(100, 54);
            this.toolStripLabelFileName.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // toolStripSplitButtonCompareFile
            // 
            this.toolStripSplitButtonCompareFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonCompareFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemResetFileList,
            this.toolStripSeparator4});
            this.toolStripSplitButtonCompareFile.Image = global::Mibedor.ICE.MFC.Properties.Resources.BROWSE;
            this.toolStripSplitButtonCompareFile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripSplitButtonCompareFile.Name = "toolStripSplitButtonCompareFile";
            this.toolStripSplitButtonCompareFile.Size = new System.Drawing.Size(48, 54);
            this.toolStripSplitButtonCompareFile.Text = "toolStripSplitButton1";
            this.toolStripSplitButtonCompareFile.ToolTipText = "Open Comparitive Chart File";
            this.toolStripSplitButtonCompareFile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonCompareFile_ButtonClick);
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
            this.toolStripNumericUpDown1.ObjectID = ((ushort)(542));
            this.toolStripNumericUpDown1.Size = new System.Drawing.Size(52, 45);
            // 
            // toolStripNumericUpDown2
            // 
            this.toolStripNumericUpDown2.AutoSize = false;
            this.toolStripNumericUpDown2.BackColor = System.Drawing.Color.Transparent;
            this.toolStripNumericUpDown2.Name = "toolStripNumericUpDown2";
            this.toolStripNumericUpDown2.ObjectID = ((ushort)(543));
            this.toolStripNumericUpDown2.Size = new System.Drawing.Size(52, 45);
            // 
            // cycle3DXViewer1
            // 
            this.cycle3DXViewer1.AllowFlyins = true;
            // 
            // cycle3DXViewer1.ContentPanel
            // 
            this.cycle3DXViewer1.ContentPanel.Size = new System.Drawing.Size(826, 309);
            this.cycle3DXViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cycle3DXViewer1.Location = new System.Drawing.Point(0, 0);
            this.cycle3DXViewer1.Name = "cycle3DXViewer1";
            this.cycle3DXViewer1.Size = new System.Drawing.Size(826, 334);
            this.cycle3DXViewer1.TabIndex = 0;
            this.cycle3DXViewer1.Text = "cycle3DXViewer1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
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
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(120, 6);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip2);
            this.panel1.Controls.Add(this.splitter3);
            this.panel1.Controls.Add(this.sectionGrid2);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.sectionGrid1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 438);
            this.panel1.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStrip2.Location = new System.Drawing.Point(0, 306);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(270, 132);
            this.toolStrip2.TabIndex = 4;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 303);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(270, 3);
            this.splitter3.TabIndex = 3;
            this.splitter3.TabStop = false;
            // 
            // sectionGrid2
            // 
            this.sectionGrid2.AllowDrop = true;
            this.sectionGrid2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid2.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionGrid2.Location = new System.Drawing.Point(0, 157);
            this.sectionGrid2.Name = "sectionGrid2";
            this.sectionGrid2.Size = new System.Drawing.Size(270, 146);
            this.sectionGrid2.TabIndex = 2;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 154);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(270, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(270, 154);
            this.sectionGrid1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(270, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 438);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // FormViewCharts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "FormViewCharts";
            this.Size = new System.Drawing.Size(1099, 438);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.cycle3DXViewer1.ResumeLayout(false);
            this.cycle3DXViewer1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private Mibedor.ICE.MFC.Charting.Cycle3DXViewer cycle3DXViewer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSetup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemChartSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStreamSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCommentSelect;
        private System.Windows.Forms.ToolStripButton toolStripButtonPopups;
        private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
        private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartResetArea;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartFirst;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartPrev;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartNext;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartLast;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFileName;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonCompareFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetFileList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private Mibedor.ICE.MFC.Decorations.Geometrics.ToolStripNumericUpDown toolStripNumericUpDown1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.ToolStripNumericUpDown toolStripNumericUpDown2;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMode;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTm;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelAnalysisTime;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRStrm;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStream;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPrg;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPurgingStream;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowTables;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.Splitter splitter3;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGrid2;
        private System.Windows.Forms.Splitter splitter2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
    }
}
