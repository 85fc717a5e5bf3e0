namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControl_ArchivesPage
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panelTableContainer = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel_TopPanel = new System.Windows.Forms.Panel();
            this.button_AutofitIcon = new System.Windows.Forms.Button();
            this.button_PrintArchiveIcon = new System.Windows.Forms.Button();
            this.button_CopyToExcelIcon = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox_TimeFiler = new System.Windows.Forms.CheckBox();
            this.button_ReadRefreshIcon = new System.Windows.Forms.Button();
            this.dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
            this.label_To = new System.Windows.Forms.Label();
            this.dateTimePicker_From = new System.Windows.Forms.DateTimePicker();
            this.label_From = new System.Windows.Forms.Label();
            this.textBox_NumOfRecsToLoad = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Abort = new System.Windows.Forms.Button();
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.panel_MasterPanel = new System.Windows.Forms.Panel();
            this.panelTableContainer.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.panel_TopPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_MasterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTableContainer
            // 
            this.panelTableContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelTableContainer.BackColor = System.Drawing.Color.White;
            this.panelTableContainer.Controls.Add(this.tabControl1);
            this.panelTableContainer.Location = new System.Drawing.Point(3, 115);
            this.panelTableContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableContainer.Name = "panelTableContainer";
            this.panelTableContainer.Size = new System.Drawing.Size(720, 381);
            this.panelTableContainer.TabIndex = 5;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(714, 375);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tabControl2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(706, 349);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Location = new System.Drawing.Point(701, 406);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(8, 8);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(0, 0);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(0, 0);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(706, 349);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel_TopPanel
            // 
            this.panel_TopPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel_TopPanel.BackColor = System.Drawing.Color.White;
            this.panel_TopPanel.Controls.Add(this.button_AutofitIcon);
            this.panel_TopPanel.Controls.Add(this.button_PrintArchiveIcon);
            this.panel_TopPanel.Controls.Add(this.button_CopyToExcelIcon);
            this.panel_TopPanel.Controls.Add(this.panel1);
            this.panel_TopPanel.Controls.Add(this.labelArchivesTitle);
            this.panel_TopPanel.Location = new System.Drawing.Point(3, 3);
            this.panel_TopPanel.Name = "panel_TopPanel";
            this.panel_TopPanel.Size = new System.Drawing.Size(720, 107);
            this.panel_TopPanel.TabIndex = 6;
            // 
            // button_AutofitIcon
            // 
            this.button_AutofitIcon.BackgroundImage = Properties.Resources.Bestfit_TORRADOR_Blue;
            this.button_AutofitIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_AutofitIcon.FlatAppearance.BorderSize = 0;
            this.button_AutofitIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_AutofitIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_AutofitIcon.Location = new System.Drawing.Point(58, 57);
            this.button_AutofitIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_AutofitIcon.Name = "button_AutofitIcon";
            this.button_AutofitIcon.Size = new System.Drawing.Size(38, 37);
            this.button_AutofitIcon.TabIndex = 11;
            this.button_AutofitIcon.UseVisualStyleBackColor = true;
            this.button_AutofitIcon.Click += new System.EventHandler(this.button_AutofitIcon_Click);
            // 
            // button_PrintArchiveIcon
            // 
            this.button_PrintArchiveIcon.BackgroundImage = Properties.Resources.Print_TORRADOR_Blue;
            this.button_PrintArchiveIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_PrintArchiveIcon.FlatAppearance.BorderSize = 0;
            this.button_PrintArchiveIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_PrintArchiveIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_PrintArchiveIcon.Location = new System.Drawing.Point(100, 55);
            this.button_PrintArchiveIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_PrintArchiveIcon.Name = "button_PrintArchiveIcon";
            this.button_PrintArchiveIcon.Size = new System.Drawing.Size(38, 37);
            this.button_PrintArchiveIcon.TabIndex = 13;
            this.button_PrintArchiveIcon.UseVisualStyleBackColor = true;
            this.button_PrintArchiveIcon.Visible = false;
            this.button_PrintArchiveIcon.Click += new System.EventHandler(this.button_PrintArchiveIcon_Click);
            // 
            // button_CopyToExcelIcon
            // 
            this.button_CopyToExcelIcon.BackgroundImage = Properties.Resources.NewPage_TORRADOR_Blue;
            this.button_CopyToExcelIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_CopyToExcelIcon.FlatAppearance.BorderSize = 0;
            this.button_CopyToExcelIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_CopyToExcelIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_CopyToExcelIcon.Location = new System.Drawing.Point(16, 57);
            this.button_CopyToExcelIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_CopyToExcelIcon.Name = "button_CopyToExcelIcon";
            this.button_CopyToExcelIcon.Size = new System.Drawing.Size(38, 37);
            this.button_CopyToExcelIcon.TabIndex = 12;
            this.button_CopyToExcelIcon.UseVisualStyleBackColor = true;
            this.button_CopyToExcelIcon.Click += new System.EventHandler(this.button_CopyToExcelIcon_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.checkBox_TimeFiler);
            this.panel1.Controls.Add(this.button_ReadRefreshIcon);
            this.panel1.Controls.Add(this.dateTimePicker_To);
            this.panel1.Controls.Add(this.label_To);
            this.panel1.Controls.Add(this.dateTimePicker_From);
            this.panel1.Controls.Add(this.label_From);
            this.panel1.Controls.Add(this.textBox_NumOfRecsToLoad);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button_Abort);
            this.panel1.Location = new System.Drawing.Point(175, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 92);
            this.panel1.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.button1.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.button1.Location = new System.Drawing.Point(318, 51);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 30);
            this.button1.TabIndex = 18;
            this.button1.TabStop = false;
            this.button1.Text = "Trend Data";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox_TimeFiler
            // 
            this.checkBox_TimeFiler.AutoSize = true;
            this.checkBox_TimeFiler.Location = new System.Drawing.Point(435, 24);
            this.checkBox_TimeFiler.Name = "checkBox_TimeFiler";
            this.checkBox_TimeFiler.Size = new System.Drawing.Size(74, 17);
            this.checkBox_TimeFiler.TabIndex = 17;
            this.checkBox_TimeFiler.Text = "Time Filter";
            this.checkBox_TimeFiler.UseVisualStyleBackColor = true;
            // 
            // button_ReadRefreshIcon
            // 
            this.button_ReadRefreshIcon.BackgroundImage = Properties.Resources.ManifineGlass_TORRADOR_Blue;
            this.button_ReadRefreshIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_ReadRefreshIcon.FlatAppearance.BorderSize = 0;
            this.button_ReadRefreshIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_ReadRefreshIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ReadRefreshIcon.Location = new System.Drawing.Point(159, 52);
            this.button_ReadRefreshIcon.Margin = new System.Windows.Forms.Padding(2);
            this.button_ReadRefreshIcon.Name = "button_ReadRefreshIcon";
            this.button_ReadRefreshIcon.Size = new System.Drawing.Size(28, 28);
            this.button_ReadRefreshIcon.TabIndex = 16;
            this.button_ReadRefreshIcon.UseVisualStyleBackColor = true;
            this.button_ReadRefreshIcon.Click += new System.EventHandler(this.button_ReadRefreshIcon_Click);
            // 
            // dateTimePicker_To
            // 
            this.dateTimePicker_To.Enabled = false;
            this.dateTimePicker_To.Location = new System.Drawing.Point(261, 21);
            this.dateTimePicker_To.Name = "dateTimePicker_To";
            this.dateTimePicker_To.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_To.TabIndex = 15;
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_To.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label_To.Location = new System.Drawing.Point(229, 26);
            this.label_To.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_To.Name = "label_To";
            this.label_To.Size = new System.Drawing.Size(27, 15);
            this.label_To.TabIndex = 14;
            this.label_To.Text = "To:";
            // 
            // dateTimePicker_From
            // 
            this.dateTimePicker_From.Enabled = false;
            this.dateTimePicker_From.Location = new System.Drawing.Point(52, 22);
            this.dateTimePicker_From.Name = "dateTimePicker_From";
            this.dateTimePicker_From.Size = new System.Drawing.Size(163, 20);
            this.dateTimePicker_From.TabIndex = 13;
            // 
            // label_From
            // 
            this.label_From.AutoSize = true;
            this.label_From.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_From.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label_From.Location = new System.Drawing.Point(3, 26);
            this.label_From.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_From.Name = "label_From";
            this.label_From.Size = new System.Drawing.Size(44, 15);
            this.label_From.TabIndex = 12;
            this.label_From.Text = "From:";
            // 
            // textBox_NumOfRecsToLoad
            // 
            this.textBox_NumOfRecsToLoad.Location = new System.Drawing.Point(78, 57);
            this.textBox_NumOfRecsToLoad.Name = "textBox_NumOfRecsToLoad";
            this.textBox_NumOfRecsToLoad.Size = new System.Drawing.Size(67, 20);
            this.textBox_NumOfRecsToLoad.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label1.Location = new System.Drawing.Point(3, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Num of Recs";
            // 
            // button_Abort
            // 
            this.button_Abort.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            this.button_Abort.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Abort.FlatAppearance.BorderSize = 0;
            this.button_Abort.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Abort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Abort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.button_Abort.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.button_Abort.Location = new System.Drawing.Point(206, 52);
            this.button_Abort.Name = "button_Abort";
            this.button_Abort.Size = new System.Drawing.Size(96, 30);
            this.button_Abort.TabIndex = 11;
            this.button_Abort.TabStop = false;
            this.button_Abort.Text = "Abort";
            this.button_Abort.UseVisualStyleBackColor = false;
            this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.labelArchivesTitle.Location = new System.Drawing.Point(12, 12);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(136, 21);
            this.labelArchivesTitle.TabIndex = 6;
            this.labelArchivesTitle.Text = "Archives Display";
            // 
            // panel_MasterPanel
            // 
            this.panel_MasterPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel_MasterPanel.BackColor = System.Drawing.Color.White;
            this.panel_MasterPanel.Controls.Add(this.panel_TopPanel);
            this.panel_MasterPanel.Controls.Add(this.panelTableContainer);
            this.panel_MasterPanel.Location = new System.Drawing.Point(3, 3);
            this.panel_MasterPanel.Name = "panel_MasterPanel";
            this.panel_MasterPanel.Size = new System.Drawing.Size(728, 498);
            this.panel_MasterPanel.TabIndex = 0;
            // 
            // UserControl_ArchivesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_MasterPanel);
            this.Name = "UserControl_ArchivesPage";
            this.Size = new System.Drawing.Size(734, 504);
            this.panelTableContainer.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.panel_TopPanel.ResumeLayout(false);
            this.panel_TopPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_MasterPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTableContainer;
        private System.Windows.Forms.Panel panel_TopPanel;
        private System.Windows.Forms.Label labelArchivesTitle;
        private System.Windows.Forms.Panel panel_MasterPanel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox_NumOfRecsToLoad;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Abort;
        private System.Windows.Forms.Button button_CopyToExcelIcon;
        private System.Windows.Forms.Button button_PrintArchiveIcon;
        private System.Windows.Forms.Button button_AutofitIcon;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.DateTimePicker dateTimePicker_From;
        private System.Windows.Forms.Label label_To;
        private System.Windows.Forms.DateTimePicker dateTimePicker_To;
        private System.Windows.Forms.Button button_ReadRefreshIcon;
        private System.Windows.Forms.CheckBox checkBox_TimeFiler;
        private System.Windows.Forms.Button button1;
    }
}
