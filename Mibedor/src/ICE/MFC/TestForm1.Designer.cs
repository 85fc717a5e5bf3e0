using Mibedor.ICE.MFC.Decorations.Geometrics;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC
{
    internal partial class TestForm1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            saveToolStripMenuItem = new ToolStripMenuItem();
            saveAsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            closeToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            panelBottom = new Panel();
            groupBox2 = new GroupBox();
            buttonGraphPrint = new Button();
            buttonGraphCursor = new Button();
            buttonGraphEdit = new Button();
            groupBox3 = new GroupBox();
            buttonCGMSaveCmp = new Button();
            comboBox1 = new ComboBox();
            buttonCGMCur_All = new Button();
            buttonCGMEdit = new Button();
            buttonCGMForcedCal = new Button();
            buttonCGMResults = new Button();
            buttonCGMRemove = new Button();
            buttonCGMDesc = new Button();
            buttonCGMSave = new Button();
            panelRight = new Panel();
            label3 = new Label();
            label4 = new Label();
            label2 = new Label();
            label1 = new Label();
            buttonRawData = new Button();
            buttonBaselines = new Button();
            buttonFileOpen = new Button();
            buttonArchive = new Button();
            groupBox1 = new GroupBox();
            checkBoxEOASave = new CheckBox();
            checkBoxEOAPrint = new CheckBox();
            checkBoxSaveADC = new CheckBox();
            checkBoxViewCurrent = new CheckBox();
            splitterRight = new Splitter();
            sectionGridCalTable = new SectionGrid();
            sectionGridEvents = new SectionGrid();
            panelBottom.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            panelRight.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Size = new Size(123, 22);
            saveToolStripMenuItem.Text = "Save";
            // 
            // saveAsToolStripMenuItem
            // 
            saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            saveAsToolStripMenuItem.Size = new Size(123, 22);
            saveAsToolStripMenuItem.Text = "Save As...";
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(120, 6);
            // 
            // closeToolStripMenuItem
            // 
            closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            closeToolStripMenuItem.Size = new Size(123, 22);
            closeToolStripMenuItem.Text = "Close";
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(120, 6);
            // 
            // panelBottom
            // 
            panelBottom.BackColor = Color.Gray;
            panelBottom.Controls.Add(groupBox2);
            panelBottom.Controls.Add(groupBox3);
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Location = new Point(0, 518);
            panelBottom.Name = "panelBottom";
            panelBottom.Size = new Size(926, 89);
            panelBottom.TabIndex = 0;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(buttonGraphPrint);
            groupBox2.Controls.Add(buttonGraphCursor);
            groupBox2.Controls.Add(buttonGraphEdit);
            groupBox2.Location = new Point(5, 35);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(255, 50);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Graph";
            // 
            // buttonGraphPrint
            // 
            buttonGraphPrint.Location = new Point(171, 19);
            buttonGraphPrint.Name = "buttonGraphPrint";
            buttonGraphPrint.Size = new Size(75, 23);
            buttonGraphPrint.TabIndex = 2;
            buttonGraphPrint.Text = "Print";
            buttonGraphPrint.UseVisualStyleBackColor = true;
            buttonGraphPrint.Click += new EventHandler(buttonGraphPrint_Click);
            // 
            // buttonGraphCursor
            // 
            buttonGraphCursor.Location = new Point(90, 19);
            buttonGraphCursor.Name = "buttonGraphCursor";
            buttonGraphCursor.Size = new Size(75, 23);
            buttonGraphCursor.TabIndex = 1;
            buttonGraphCursor.Text = "Cursor";
            buttonGraphCursor.UseVisualStyleBackColor = true;
            buttonGraphCursor.Click += new EventHandler(buttonGraphCursor_Click);
            // 
            // buttonGraphEdit
            // 
            buttonGraphEdit.Location = new Point(9, 19);
            buttonGraphEdit.Name = "buttonGraphEdit";
            buttonGraphEdit.Size = new Size(75, 23);
            buttonGraphEdit.TabIndex = 0;
            buttonGraphEdit.Text = "Edit";
            buttonGraphEdit.UseVisualStyleBackColor = true;
            buttonGraphEdit.Click += new EventHandler(buttonGraphEdit_Click);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(buttonCGMSaveCmp);
            groupBox3.Controls.Add(comboBox1);
            groupBox3.Controls.Add(buttonCGMCur_All);
            groupBox3.Controls.Add(buttonCGMEdit);
            groupBox3.Controls.Add(buttonCGMForcedCal);
            groupBox3.Controls.Add(buttonCGMResults);
            groupBox3.Controls.Add(buttonCGMRemove);
            groupBox3.Controls.Add(buttonCGMDesc);
            groupBox3.Controls.Add(buttonCGMSave);
            groupBox3.Location = new Point(264, 6);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(657, 79);
            groupBox3.TabIndex = 11;
            groupBox3.TabStop = false;
            groupBox3.Text = "Chromatogram";
            // 
            // buttonCGMSaveCmp
            // 
            buttonCGMSaveCmp.Location = new Point(574, 21);
            buttonCGMSaveCmp.Name = "buttonCGMSaveCmp";
            buttonCGMSaveCmp.Size = new Size(75, 23);
            buttonCGMSaveCmp.TabIndex = 10;
            buttonCGMSaveCmp.Text = "Save Cmp";
            buttonCGMSaveCmp.UseVisualStyleBackColor = true;
            buttonCGMSaveCmp.Click += new EventHandler(buttonCGMSaveCmp_Click);
            // 
            // comboBox1
            // 
            comboBox1.DrawMode = DrawMode.OwnerDrawVariable;
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new Point(7, 49);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(642, 21);
            comboBox1.TabIndex = 7;
            // 
            // buttonCGMCur_All
            // 
            buttonCGMCur_All.Location = new Point(493, 21);
            buttonCGMCur_All.Name = "buttonCGMCur_All";
            buttonCGMCur_All.Size = new Size(75, 23);
            buttonCGMCur_All.TabIndex = 9;
            buttonCGMCur_All.Text = "Cur/All";
            buttonCGMCur_All.UseVisualStyleBackColor = true;
            buttonCGMCur_All.Click += new EventHandler(buttonCGMCur_All_Click);
            // 
            // buttonCGMEdit
            // 
            buttonCGMEdit.Location = new Point(7, 21);
            buttonCGMEdit.Name = "buttonCGMEdit";
            buttonCGMEdit.Size = new Size(75, 23);
            buttonCGMEdit.TabIndex = 3;
            buttonCGMEdit.Text = "Edit";
            buttonCGMEdit.UseVisualStyleBackColor = true;
            buttonCGMEdit.Click += new EventHandler(buttonCGMEdit_Click);
            // 
            // buttonCGMForcedCal
            // 
            buttonCGMForcedCal.Location = new Point(412, 21);
            buttonCGMForcedCal.Name = "buttonCGMForcedCal";
            buttonCGMForcedCal.Size = new Size(75, 23);
            buttonCGMForcedCal.TabIndex = 8;
            buttonCGMForcedCal.Text = "Forced Cal";
            buttonCGMForcedCal.UseVisualStyleBackColor = true;
            buttonCGMForcedCal.Click += new EventHandler(buttonCGMForcedCal_Click);
            // 
            // buttonCGMResults
            // 
            buttonCGMResults.Location = new Point(88, 21);
            buttonCGMResults.Name = "buttonCGMResults";
            buttonCGMResults.Size = new Size(75, 23);
            buttonCGMResults.TabIndex = 4;
            buttonCGMResults.Text = "Results";
            buttonCGMResults.UseVisualStyleBackColor = true;
            buttonCGMResults.Click += new EventHandler(buttonCGMResults_Click);
            // 
            // buttonCGMRemove
            // 
            buttonCGMRemove.Location = new Point(331, 21);
            buttonCGMRemove.Name = "buttonCGMRemove";
            buttonCGMRemove.Size = new Size(75, 23);
            buttonCGMRemove.TabIndex = 7;
            buttonCGMRemove.Text = "Remove";
            buttonCGMRemove.UseVisualStyleBackColor = true;
            buttonCGMRemove.Click += new EventHandler(buttonCGMRemove_Click);
            // 
            // buttonCGMDesc
            // 
            buttonCGMDesc.Location = new Point(169, 21);
            buttonCGMDesc.Name = "buttonCGMDesc";
            buttonCGMDesc.Size = new Size(75, 23);
            buttonCGMDesc.TabIndex = 5;
            buttonCGMDesc.Text = "Desc";
            buttonCGMDesc.UseVisualStyleBackColor = true;
            buttonCGMDesc.Click += new EventHandler(buttonCGMDesc_Click);
            // 
            // buttonCGMSave
            // 
            buttonCGMSave.Location = new Point(250, 21);
            buttonCGMSave.Name = "buttonCGMSave";
            buttonCGMSave.Size = new Size(75, 23);
            buttonCGMSave.TabIndex = 6;
            buttonCGMSave.Text = "Save";
            buttonCGMSave.UseVisualStyleBackColor = true;
            buttonCGMSave.Click += new EventHandler(buttonCGMSave_Click);
            // 
            // panelRight
            // 
            panelRight.BackColor = Color.Gray;
            panelRight.Controls.Add(label3);
            panelRight.Controls.Add(label4);
            panelRight.Controls.Add(label2);
            panelRight.Controls.Add(label1);
            panelRight.Controls.Add(buttonRawData);
            panelRight.Controls.Add(buttonBaselines);
            panelRight.Controls.Add(buttonFileOpen);
            panelRight.Controls.Add(buttonArchive);
            panelRight.Controls.Add(groupBox1);
            panelRight.Controls.Add(checkBoxSaveADC);
            panelRight.Controls.Add(checkBoxViewCurrent);
            panelRight.Controls.Add(sectionGridCalTable);
            panelRight.Controls.Add(sectionGridEvents);
            panelRight.Dock = DockStyle.Right;
            panelRight.Location = new Point(689, 0);
            panelRight.Name = "panelRight";
            panelRight.Size = new Size(237, 518);
            panelRight.TabIndex = 2;
            // 
            // label3
            // 
            label3.BackColor = Color.White;
            label3.BorderStyle = BorderStyle.Fixed3D;
            label3.Location = new Point(78, 489);
            label3.Name = "label3";
            label3.Size = new Size(64, 23);
            label3.TabIndex = 12;
            label3.Text = "0";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            label4.BackColor = Color.Black;
            label4.BorderStyle = BorderStyle.Fixed3D;
            label4.ForeColor = Color.White;
            label4.Location = new Point(6, 489);
            label4.Name = "label4";
            label4.Size = new Size(71, 23);
            label4.TabIndex = 11;
            label4.Text = "Detector 2";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.BackColor = Color.White;
            label2.BorderStyle = BorderStyle.Fixed3D;
            label2.Location = new Point(78, 466);
            label2.Name = "label2";
            label2.Size = new Size(64, 23);
            label2.TabIndex = 10;
            label2.Text = "0";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.BackColor = Color.Black;
            label1.BorderStyle = BorderStyle.Fixed3D;
            label1.ForeColor = Color.White;
            label1.Location = new Point(6, 466);
            label1.Name = "label1";
            label1.Size = new Size(71, 23);
            label1.TabIndex = 9;
            label1.Text = "Detector 1";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // buttonRawData
            // 
            buttonRawData.Location = new Point(148, 450);
            buttonRawData.Name = "buttonRawData";
            buttonRawData.Size = new Size(75, 23);
            buttonRawData.TabIndex = 8;
            buttonRawData.Text = "Raw Data";
            buttonRawData.UseVisualStyleBackColor = true;
            buttonRawData.Click += new EventHandler(buttonRawData_Click);
            // 
            // buttonBaselines
            // 
            buttonBaselines.Location = new Point(148, 420);
            buttonBaselines.Name = "buttonBaselines";
            buttonBaselines.Size = new Size(75, 23);
            buttonBaselines.TabIndex = 7;
            buttonBaselines.Text = "Baselines...";
            buttonBaselines.UseVisualStyleBackColor = true;
            buttonBaselines.Click += new EventHandler(buttonBaselines_Click);
            // 
            // buttonFileOpen
            // 
            buttonFileOpen.Location = new Point(148, 390);
            buttonFileOpen.Name = "buttonFileOpen";
            buttonFileOpen.Size = new Size(75, 23);
            buttonFileOpen.TabIndex = 6;
            buttonFileOpen.Text = "File...";
            buttonFileOpen.UseVisualStyleBackColor = true;
            buttonFileOpen.Click += new EventHandler(buttonFileOpen_Click);
            // 
            // buttonArchive
            // 
            buttonArchive.Location = new Point(148, 361);
            buttonArchive.Name = "buttonArchive";
            buttonArchive.Size = new Size(75, 23);
            buttonArchive.TabIndex = 0;
            buttonArchive.Text = "Archive...";
            buttonArchive.UseVisualStyleBackColor = true;
            buttonArchive.Click += new EventHandler(buttonArchive_Click);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(checkBoxEOASave);
            groupBox1.Controls.Add(checkBoxEOAPrint);
            groupBox1.Location = new Point(6, 404);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(103, 59);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "End of Analysis";
            // 
            // checkBoxEOASave
            // 
            checkBoxEOASave.AutoSize = true;
            checkBoxEOASave.FlatStyle = FlatStyle.Popup;
            checkBoxEOASave.Location = new Point(6, 36);
            checkBoxEOASave.Name = "checkBoxEOASave";
            checkBoxEOASave.Size = new Size(49, 17);
            checkBoxEOASave.TabIndex = 5;
            checkBoxEOASave.Text = "Save";
            checkBoxEOASave.UseVisualStyleBackColor = true;
            // 
            // checkBoxEOAPrint
            // 
            checkBoxEOAPrint.AutoSize = true;
            checkBoxEOAPrint.FlatStyle = FlatStyle.Popup;
            checkBoxEOAPrint.Location = new Point(6, 19);
            checkBoxEOAPrint.Name = "checkBoxEOAPrint";
            checkBoxEOAPrint.Size = new Size(45, 17);
            checkBoxEOAPrint.TabIndex = 4;
            checkBoxEOAPrint.Text = "Print";
            checkBoxEOAPrint.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveADC
            // 
            checkBoxSaveADC.AutoSize = true;
            checkBoxSaveADC.FlatStyle = FlatStyle.Popup;
            checkBoxSaveADC.Location = new Point(12, 381);
            checkBoxSaveADC.Name = "checkBoxSaveADC";
            checkBoxSaveADC.Size = new Size(108, 17);
            checkBoxSaveADC.TabIndex = 4;
            checkBoxSaveADC.Text = "Save ADC values";
            checkBoxSaveADC.UseVisualStyleBackColor = true;
            // 
            // checkBoxViewCurrent
            // 
            checkBoxViewCurrent.AutoSize = true;
            checkBoxViewCurrent.FlatStyle = FlatStyle.Popup;
            checkBoxViewCurrent.Location = new Point(12, 361);
            checkBoxViewCurrent.Name = "checkBoxViewCurrent";
            checkBoxViewCurrent.Size = new Size(84, 17);
            checkBoxViewCurrent.TabIndex = 3;
            checkBoxViewCurrent.Text = "View Current";
            checkBoxViewCurrent.UseVisualStyleBackColor = true;
            // 
            // splitterRight
            // 
            splitterRight.Dock = DockStyle.Right;
            splitterRight.Location = new Point(685, 0);
            splitterRight.Name = "splitterRight";
            splitterRight.Size = new Size(4, 518);
            splitterRight.TabIndex = 3;
            splitterRight.TabStop = false;
            // 
            // sectionGridCalTable
            // 
            sectionGridCalTable.AllowDrop = true;
            sectionGridCalTable.BorderStyle = BorderStyle.Fixed3D;
            sectionGridCalTable.Dock = DockStyle.Top;
            sectionGridCalTable.Location = new Point(0, 185);
            sectionGridCalTable.Name = "sectionGridCalTable";
            sectionGridCalTable.Size = new Size(237, 169);
            sectionGridCalTable.TabIndex = 2;
            // 
            // sectionGridEvents
            // 
            sectionGridEvents.AllowDrop = true;
            sectionGridEvents.BorderStyle = BorderStyle.Fixed3D;
            sectionGridEvents.Dock = DockStyle.Top;
            sectionGridEvents.Location = new Point(0, 0);
            sectionGridEvents.Name = "sectionGridEvents";
            sectionGridEvents.Size = new Size(237, 185);
            sectionGridEvents.TabIndex = 0;
            // 
            // TestForm1
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Center;
            ClientSize = new Size(926, 607);
            Controls.Add(splitterRight);
            Controls.Add(panelRight);
            Controls.Add(panelBottom);
            DoubleBuffered = true;
            MinimumSize = new Size(942, 646);
            Name = "TestForm1";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Test Form";
            panelBottom.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            panelRight.ResumeLayout(false);
            panelRight.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private Panel panelBottom;
        private Panel panelRight;
        private Splitter splitterRight;
        private GroupBox groupBox1;
        private CheckBox checkBoxSaveADC;
        private CheckBox checkBoxViewCurrent;
        private SectionGrid sectionGridCalTable;
        private SectionGrid sectionGridEvents;
        private CheckBox checkBoxEOASave;
        private CheckBox checkBoxEOAPrint;
        private Button buttonBaselines;
        private Button buttonFileOpen;
        private Button buttonArchive;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
        private Button buttonRawData;
        private GroupBox groupBox2;
        private Button buttonGraphPrint;
        private Button buttonGraphCursor;
        private Button buttonGraphEdit;
        private GroupBox groupBox3;
        private Button buttonCGMSaveCmp;
        private ComboBox comboBox1;
        private Button buttonCGMCur_All;
        private Button buttonCGMEdit;
        private Button buttonCGMForcedCal;
        private Button buttonCGMResults;
        private Button buttonCGMRemove;
        private Button buttonCGMDesc;
        private Button buttonCGMSave;
    }
}
