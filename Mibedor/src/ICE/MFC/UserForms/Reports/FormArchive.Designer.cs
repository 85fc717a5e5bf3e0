namespace Mibedor.ICE.MFC.UserForms.Reports
{
    partial class FormArchive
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
			this.buttonRead = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.tabControlAccessType = new System.Windows.Forms.TabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.dbTextBoxCount = new Mibedor.ICE.MFC.Decorations.DbTextBox();
			this.dbTextBoxOffset = new Mibedor.ICE.MFC.Decorations.DbTextBox();
			this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.dbLabel4 = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.dbLabel3 = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.labelAccessInfo = new System.Windows.Forms.Label();
			this.buttonAbort = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabControlAccessType.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonRead
			// 
			this.buttonRead.Location = new System.Drawing.Point(0, 88);
			this.buttonRead.Name = "buttonRead";
			this.buttonRead.Size = new System.Drawing.Size(197, 23);
			this.buttonRead.TabIndex = 0;
			this.buttonRead.Text = "Read Archive Records";
			this.buttonRead.UseVisualStyleBackColor = true;
			this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(1, 169);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(776, 438);
			this.tabControl1.TabIndex = 7;
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(768, 409);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Archive #1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(3, 140);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(772, 23);
			this.progressBar1.TabIndex = 8;
			// 
			// tabControlAccessType
			// 
			this.tabControlAccessType.Controls.Add(this.tabPage2);
			this.tabControlAccessType.Controls.Add(this.tabPage3);
			this.tabControlAccessType.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControlAccessType.Location = new System.Drawing.Point(0, 0);
			this.tabControlAccessType.Name = "tabControlAccessType";
			this.tabControlAccessType.SelectedIndex = 0;
			this.tabControlAccessType.Size = new System.Drawing.Size(774, 85);
			this.tabControlAccessType.TabIndex = 10;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.dbLabel2);
			this.tabPage2.Controls.Add(this.dbTextBoxCount);
			this.tabPage2.Controls.Add(this.dbTextBoxOffset);
			this.tabPage2.Controls.Add(this.dbLabel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(766, 59);
			this.tabPage2.TabIndex = 0;
			this.tabPage2.Text = "By Index";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// dbLabel2
			// 
			this.dbLabel2.AutoSize = true;
			this.dbLabel2.Location = new System.Drawing.Point(122, 35);
			this.dbLabel2.Name = "dbLabel2";
			this.dbLabel2.ObjectID = 572;
			this.dbLabel2.Size = new System.Drawing.Size(40, 13);
			this.dbLabel2.TabIndex = 8;
			this.dbLabel2.Text = "Design";
			// 
			// dbTextBoxCount
			// 
			this.dbTextBoxCount.Location = new System.Drawing.Point(5, 32);
			this.dbTextBoxCount.Name = "dbTextBoxCount";
			this.dbTextBoxCount.ObjectID = -1;
			this.dbTextBoxCount.Size = new System.Drawing.Size(100, 20);
			this.dbTextBoxCount.TabIndex = 7;
			this.dbTextBoxCount.Text = "20";
			// 
			// dbTextBoxOffset
			// 
			this.dbTextBoxOffset.Location = new System.Drawing.Point(5, 6);
			this.dbTextBoxOffset.Name = "dbTextBoxOffset";
			this.dbTextBoxOffset.ObjectID = -1;
			this.dbTextBoxOffset.Size = new System.Drawing.Size(100, 20);
			this.dbTextBoxOffset.TabIndex = 6;
			this.dbTextBoxOffset.Text = "0";
			// 
			// dbLabel1
			// 
			this.dbLabel1.AutoSize = true;
			this.dbLabel1.Location = new System.Drawing.Point(122, 9);
			this.dbLabel1.Name = "dbLabel1";
			this.dbLabel1.ObjectID = 571;
			this.dbLabel1.Size = new System.Drawing.Size(40, 13);
			this.dbLabel1.TabIndex = 5;
			this.dbLabel1.Text = "Design";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.dbLabel4);
			this.tabPage3.Controls.Add(this.dbLabel3);
			this.tabPage3.Controls.Add(this.dateTimePicker2);
			this.tabPage3.Controls.Add(this.dateTimePicker1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(766, 59);
			this.tabPage3.TabIndex = 1;
			this.tabPage3.Text = "By Time/Date";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// dbLabel4
			// 
			this.dbLabel4.AutoSize = true;
			this.dbLabel4.Location = new System.Drawing.Point(244, 10);
			this.dbLabel4.Name = "dbLabel4";
			this.dbLabel4.ObjectID = 574;
			this.dbLabel4.Size = new System.Drawing.Size(40, 13);
			this.dbLabel4.TabIndex = 3;
			this.dbLabel4.Text = "Design";
			// 
			// dbLabel3
			// 
			this.dbLabel3.AutoSize = true;
			this.dbLabel3.Location = new System.Drawing.Point(244, 36);
			this.dbLabel3.Name = "dbLabel3";
			this.dbLabel3.ObjectID = 573;
			this.dbLabel3.Size = new System.Drawing.Size(40, 13);
			this.dbLabel3.TabIndex = 2;
			this.dbLabel3.Text = "Design";
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.CustomFormat = "MMMM d, yyyy   hh:mm:ss tt";
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker2.Location = new System.Drawing.Point(6, 6);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Size = new System.Drawing.Size(217, 20);
			this.dateTimePicker2.TabIndex = 1;
			this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "MMMM d, yyyy   hh:mm:ss tt";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new System.Drawing.Point(6, 32);
			this.dateTimePicker1.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(217, 20);
			this.dateTimePicker1.TabIndex = 0;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// labelAccessInfo
			// 
			this.labelAccessInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelAccessInfo.Location = new System.Drawing.Point(7, 118);
			this.labelAccessInfo.Name = "labelAccessInfo";
			this.labelAccessInfo.Size = new System.Drawing.Size(766, 17);
			this.labelAccessInfo.TabIndex = 11;
			// 
			// buttonAbort
			// 
			this.buttonAbort.Location = new System.Drawing.Point(251, 88);
			this.buttonAbort.Name = "buttonAbort";
			this.buttonAbort.Size = new System.Drawing.Size(197, 23);
			this.buttonAbort.TabIndex = 12;
			this.buttonAbort.Text = "Abort";
			this.buttonAbort.UseVisualStyleBackColor = true;
			this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
			// 
			// FormArchive
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(5, 5);
			this.Controls.Add(this.buttonAbort);
			this.Controls.Add(this.labelAccessInfo);
			this.Controls.Add(this.tabControlAccessType);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonRead);
			this.Name = "FormArchive";
			this.Size = new System.Drawing.Size(774, 610);
			this.tabControl1.ResumeLayout(false);
			this.tabControlAccessType.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.ResumeLayout(false);

        }

		#endregion

		private System.Windows.Forms.Button buttonRead;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.TabControl tabControlAccessType;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private Mibedor.ICE.MFC.Decorations.DbTextBox dbTextBoxCount;
		private Mibedor.ICE.MFC.Decorations.DbTextBox dbTextBoxOffset;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel2;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel3;
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel4;
		private System.Windows.Forms.Label labelAccessInfo;
		private System.Windows.Forms.Button buttonAbort;
	}
}
