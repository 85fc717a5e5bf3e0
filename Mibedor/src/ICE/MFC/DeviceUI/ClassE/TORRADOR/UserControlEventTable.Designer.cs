using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal partial class UserControlEventTable
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelSpectrum = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonSpcAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSpcDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSpcSort = new System.Windows.Forms.ToolStripButton();
            this.panelIGR = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.customLayoutTbl2 = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl();
            this.label12 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonIgrAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIgrDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonIgrSort = new System.Windows.Forms.ToolStripButton();
            this.panelVT = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.customLayoutTbl1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonVlvAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonVlvDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonVlvSort = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxAnalysisTime = new System.Windows.Forms.TextBox();
            this.textBoxCycleTime = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.Label_TimedEventsNumDisplay = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.customLayoutTbl3 = new Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.panelSpectrum.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panelIGR.SuspendLayout();
            this.panel2.SuspendLayout();
            this.customLayoutTbl2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panelVT.SuspendLayout();
            this.panel1.SuspendLayout();
            this.customLayoutTbl1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel4.SuspendLayout();
            this.customLayoutTbl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSpectrum
            // 
            this.panelSpectrum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSpectrum.Controls.Add(this.panel3);
            this.panelSpectrum.Controls.Add(this.toolStrip3);
            this.panelSpectrum.Location = new System.Drawing.Point(869, 60);
            this.panelSpectrum.Margin = new System.Windows.Forms.Padding(4);
            this.panelSpectrum.Name = "panelSpectrum";
            this.panelSpectrum.Size = new System.Drawing.Size(426, 495);
            this.panelSpectrum.TabIndex = 6;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.customLayoutTbl3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(426, 451);
            this.panel3.TabIndex = 8;
            // 
            // toolStrip3
            // 
            this.toolStrip3.AutoSize = false;
            this.toolStrip3.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripButtonSpcAdd,
            this.toolStripButtonSpcDel,
            this.toolStripButtonSpcSort});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(426, 44);
            this.toolStrip3.TabIndex = 12;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.BackColor = System.Drawing.Color.Gray;
            this.toolStripLabel3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel3.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel3.Text = "Spectrum";
            this.toolStripLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonSpcAdd
            // 
            setupToolStripButton(this.toolStripButtonSpcAdd, "toolStripButtonSpcAdd", "Add");
            this.toolStripButtonSpcAdd.Click += new System.EventHandler(this.toolStripButtonSpcAdd_Click);
            // 
            // toolStripButtonSpcDel
            // 
            setupToolStripButton(this.toolStripButtonSpcDel, "toolStripButtonSpcDel", "Delete");
            this.toolStripButtonSpcDel.Click += new System.EventHandler(this.toolStripButtonSpcDel_Click);
            // 
            // toolStripButtonSpcSort
            // 
            setupToolStripButton(this.toolStripButtonSpcSort, "toolStripButtonSpcSort", "Sort");
            this.toolStripButtonSpcSort.Click += new System.EventHandler(this.toolStripButtonSpcSort_Click);
            // 
            // panelIGR
            // 
            this.panelIGR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panelIGR.Controls.Add(this.panel2);
            this.panelIGR.Controls.Add(this.toolStrip2);
            this.panelIGR.Location = new System.Drawing.Point(438, 60);
            this.panelIGR.Margin = new System.Windows.Forms.Padding(4);
            this.panelIGR.Name = "panelIGR";
            this.panelIGR.Size = new System.Drawing.Size(423, 495);
            this.panelIGR.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.customLayoutTbl2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(423, 451);
            this.panel2.TabIndex = 5;
            // 
            // customLayoutTbl2
            // 
            this.customLayoutTbl2.ColumnCount = 3;
            this.customLayoutTbl2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.customLayoutTbl2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.customLayoutTbl2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.customLayoutTbl2.Controls.Add(this.label12, 2, 0);
            this.customLayoutTbl2.Controls.Add(this.label2, 1, 0);
            this.customLayoutTbl2.Controls.Add(this.label1, 0, 0);
            this.customLayoutTbl2.Location = new System.Drawing.Point(3, 3);
            this.customLayoutTbl2.Name = "customLayoutTbl2";
            this.customLayoutTbl2.RowCount = 70;
            addRowStyles(this.customLayoutTbl2, 70);
            this.customLayoutTbl2.Size = new System.Drawing.Size(336, 1188);
            this.customLayoutTbl2.TabIndex = 12;
            // 
            // label12
            // 
            setupHeaderLabel(this.label12, "label12", "Time", new System.Drawing.Point(234, 0), new System.Drawing.Size(104, 30), 3);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label2
            // 
            setupHeaderLabel(this.label2, "label2", "TCD", new System.Drawing.Point(154, 0), new System.Drawing.Size(72, 30), 2);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label1
            // 
            setupHeaderLabel(this.label1, "label1", "Integration Event", new System.Drawing.Point(3, 0), new System.Drawing.Size(144, 30), 1);
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonIgrAdd,
            this.toolStripButtonIgrDel,
            this.toolStripButtonIgrSort});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(423, 44);
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.BackColor = System.Drawing.Color.Gray;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel1.Text = "Integration";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonIgrAdd
            // 
            setupToolStripButton(this.toolStripButtonIgrAdd, "toolStripButtonIgrAdd", "Add");
            this.toolStripButtonIgrAdd.Click += new System.EventHandler(this.toolStripButtonIgrAdd_Click);
            // 
            // toolStripButtonIgrDel
            // 
            setupToolStripButton(this.toolStripButtonIgrDel, "toolStripButtonIgrDel", "Delete");
            this.toolStripButtonIgrDel.Click += new System.EventHandler(this.toolStripButtonIgrDel_Click);
            // 
            // toolStripButtonIgrSort
            // 
            setupToolStripButton(this.toolStripButtonIgrSort, "toolStripButtonIgrSort", "Sort");
            this.toolStripButtonIgrSort.Click += new System.EventHandler(this.toolStripButtonIgrSort_Click);
            // 
            // panelVT
            // 
            this.panelVT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panelVT.Controls.Add(this.panel1);
            this.panelVT.Controls.Add(this.toolStrip1);
            this.panelVT.Location = new System.Drawing.Point(3, 60);
            this.panelVT.Name = "panelVT";
            this.panelVT.Size = new System.Drawing.Size(428, 495);
            this.panelVT.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.customLayoutTbl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(428, 451);
            this.panel1.TabIndex = 4;
            // 
            // customLayoutTbl1
            // 
            this.customLayoutTbl1.ColumnCount = 4;
            this.customLayoutTbl1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.customLayoutTbl1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.customLayoutTbl1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.customLayoutTbl1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.customLayoutTbl1.Controls.Add(this.label17, 3, 0);
            this.customLayoutTbl1.Controls.Add(this.label15, 2, 0);
            this.customLayoutTbl1.Controls.Add(this.label16, 1, 0);
            this.customLayoutTbl1.Controls.Add(this.label8, 0, 0);
            this.customLayoutTbl1.Location = new System.Drawing.Point(3, 3);
            this.customLayoutTbl1.Name = "customLayoutTbl1";
            this.customLayoutTbl1.RowCount = 70;
            addRowStyles(this.customLayoutTbl1, 70);
            this.customLayoutTbl1.Size = new System.Drawing.Size(404, 871);
            this.customLayoutTbl1.TabIndex = 12;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            setupHeaderLabel(this.label17, "label17", "Time", new System.Drawing.Point(274, 0), new System.Drawing.Size(126, 30), 9);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            setupHeaderLabel(this.label15, "label15", "TCD", new System.Drawing.Point(194, 0), new System.Drawing.Size(72, 30), 8);
            this.label15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            setupHeaderLabel(this.label16, "label16", "State", new System.Drawing.Point(124, 0), new System.Drawing.Size(62, 30), 7);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label8
            // 
            setupHeaderLabel(this.label8, "label8", "Discrete", new System.Drawing.Point(3, 0), new System.Drawing.Size(114, 30), 5);
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripButtonVlvAdd,
            this.toolStripButtonVlvDel,
            this.toolStripButtonVlvSort});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(428, 44);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.BackColor = System.Drawing.Color.Gray;
            this.toolStripLabel2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel2.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel2.Text = "Valves";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonVlvAdd
            // 
            setupToolStripButton(this.toolStripButtonVlvAdd, "toolStripButtonVlvAdd", "Add");
            this.toolStripButtonVlvAdd.Click += new System.EventHandler(this.toolStripButtonVlvAdd_Click);
            // 
            // toolStripButtonVlvDel
            // 
            setupToolStripButton(this.toolStripButtonVlvDel, "toolStripButtonVlvDel", "Delete");
            this.toolStripButtonVlvDel.Click += new System.EventHandler(this.toolStripButtonVlvDel_Click);
            // 
            // toolStripButtonVlvSort
            // 
            setupToolStripButton(this.toolStripButtonVlvSort, "toolStripButtonVlvSort", "Sort");
            this.toolStripButtonVlvSort.Click += new System.EventHandler(this.toolStripButtonVlvSort_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label7, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.textBoxAnalysisTime, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.textBoxCycleTime, 1, 1);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(200, 51);
            this.tableLayoutPanel4.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Analysis Time";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(103, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 20);
            this.label7.TabIndex = 1;
            this.label7.Text = "Cycle Time";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxAnalysisTime
            // 
            this.textBoxAnalysisTime.BackColor = System.Drawing.Color.FromArgb(207, 213, 234);
            this.textBoxAnalysisTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAnalysisTime.ForeColor = System.Drawing.SystemColors.InfoText;
            this.textBoxAnalysisTime.Location = new System.Drawing.Point(3, 23);
            this.textBoxAnalysisTime.Name = "textBoxAnalysisTime";
            this.textBoxAnalysisTime.Size = new System.Drawing.Size(94, 20);
            this.textBoxAnalysisTime.TabIndex = 2;
            // 
            // textBoxCycleTime
            // 
            this.textBoxCycleTime.BackColor = System.Drawing.Color.FromArgb(207, 213, 234);
            this.textBoxCycleTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCycleTime.Location = new System.Drawing.Point(103, 23);
            this.textBoxCycleTime.Name = "textBoxCycleTime";
            this.textBoxCycleTime.Size = new System.Drawing.Size(94, 20);
            this.textBoxCycleTime.TabIndex = 3;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.Label_TimedEventsNumDisplay);
            this.panel4.Controls.Add(this.label14);
            this.panel4.Location = new System.Drawing.Point(229, 3);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(120, 55);
            this.panel4.TabIndex = 11;
            // 
            // Label_TimedEventsNumDisplay
            // 
            this.Label_TimedEventsNumDisplay.AutoSize = true;
            this.Label_TimedEventsNumDisplay.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_TimedEventsNumDisplay.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.Label_TimedEventsNumDisplay.Location = new System.Drawing.Point(71, 21);
            this.Label_TimedEventsNumDisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.Label_TimedEventsNumDisplay.Name = "Label_TimedEventsNumDisplay";
            this.Label_TimedEventsNumDisplay.Size = new System.Drawing.Size(24, 15);
            this.Label_TimedEventsNumDisplay.TabIndex = 1;
            this.Label_TimedEventsNumDisplay.Text = "NA";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label14.Location = new System.Drawing.Point(8, 21);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 15);
            this.label14.TabIndex = 0;
            this.label14.Text = "Events:";
            // 
            // customLayoutTbl3
            // 
            this.customLayoutTbl3.ColumnCount = 3;
            this.customLayoutTbl3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.customLayoutTbl3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.customLayoutTbl3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.customLayoutTbl3.Controls.Add(this.label11, 2, 0);
            this.customLayoutTbl3.Controls.Add(this.label10, 1, 0);
            this.customLayoutTbl3.Controls.Add(this.label9, 0, 0);
            this.customLayoutTbl3.Location = new System.Drawing.Point(3, 3);
            this.customLayoutTbl3.Name = "customLayoutTbl3";
            this.customLayoutTbl3.RowCount = 70;
            addRowStyles(this.customLayoutTbl3, 70);
            this.customLayoutTbl3.Size = new System.Drawing.Size(332, 1217);
            this.customLayoutTbl3.TabIndex = 12;
            // 
            // label9
            // 
            setupHeaderLabel(this.label9, "label9", "Gain", new System.Drawing.Point(3, 0), new System.Drawing.Size(144, 30), 1);
            // 
            // label10
            // 
            setupHeaderLabel(this.label10, "label10", "TCD", new System.Drawing.Point(154, 0), new System.Drawing.Size(72, 30), 2);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // label11
            // 
            setupHeaderLabel(this.label11, "label11", "Time", new System.Drawing.Point(234, 0), new System.Drawing.Size(94, 30), 3);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            // 
            // UserControlEventTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.panelVT);
            this.Controls.Add(this.panelIGR);
            this.Controls.Add(this.panelSpectrum);
            this.ForeColor = System.Drawing.Color.White;
            this.Location = new System.Drawing.Point(1, 1);
            this.Name = "UserControlEventTable";
            this.Size = new System.Drawing.Size(1307, 585);
            this.panelSpectrum.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panelIGR.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.customLayoutTbl2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelVT.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.customLayoutTbl1.ResumeLayout(false);
            this.customLayoutTbl1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.customLayoutTbl3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private static void addRowStyles(TableLayoutPanel tbl, int rowCount)
        {
            for (int i = 0; i < rowCount; i++)
                tbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        }

        private static void setupToolStripButton(ToolStripButton btn, string name, string text)
        {
            btn.AutoSize = false;
            btn.BackgroundImage = Mibedor.ICE.MFC.Properties.Resources.EmptyBtn_TORRADOR_200_60;
            btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btn.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btn.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            btn.ImageTransparentColor = System.Drawing.Color.Magenta;
            btn.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            btn.Name = name;
            btn.Size = new System.Drawing.Size(100, 30);
            btn.Text = text;
        }

        private static void setupHeaderLabel(Label lbl, string name, string text, Point location, Size size, int tabIndex)
        {
            lbl.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            lbl.Dock = System.Windows.Forms.DockStyle.Fill;
            lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lbl.ForeColor = System.Drawing.Color.White;
            lbl.Location = location;
            lbl.Name = name;
            lbl.Size = size;
            lbl.TabIndex = tabIndex;
            lbl.Text = text;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        #endregion

        private System.Windows.Forms.Panel panelSpectrum;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelIGR;
        private System.Windows.Forms.Panel panelVT;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxAnalysisTime;
        private System.Windows.Forms.TextBox textBoxCycleTime;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton toolStripButtonVlvAdd;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton toolStripButtonSpcAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonSpcDel;
        private System.Windows.Forms.ToolStripButton toolStripButtonSpcSort;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButtonIgrAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonIgrDel;
        private System.Windows.Forms.ToolStripButton toolStripButtonIgrSort;
        private System.Windows.Forms.ToolStripButton toolStripButtonVlvDel;
        private System.Windows.Forms.ToolStripButton toolStripButtonVlvSort;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label Label_TimedEventsNumDisplay;
        private System.Windows.Forms.Label label14;
        private Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl customLayoutTbl1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label8;
        private Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl customLayoutTbl2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls.CustomLayoutTbl customLayoutTbl3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
    }
}
