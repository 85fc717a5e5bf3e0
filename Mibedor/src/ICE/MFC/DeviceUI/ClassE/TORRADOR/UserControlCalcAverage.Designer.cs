namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControlCalcAverage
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
            panelHeader = new System.Windows.Forms.Panel();
            numericUpDownDOM = new System.Windows.Forms.NumericUpDown();
            numericUpDownHour = new System.Windows.Forms.NumericUpDown();
            comboBoxDOW = new System.Windows.Forms.ComboBox();
            label1_Day = new System.Windows.Forms.Label();
            label_Weekday = new System.Windows.Forms.Label();
            label_RolloverTime = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            Button_PopPageOut = new System.Windows.Forms.Button();
            panelPeriodics = new System.Windows.Forms.Panel();
            panelPeriodicsScroll = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            toolStripButtonAddLimit = new System.Windows.Forms.ToolStripButton();
            toolStripButtonDelLimit = new System.Windows.Forms.ToolStripButton();
            toolStripButtonSortLimit = new System.Windows.Forms.ToolStripButton();
            button_ViewArchivePage = new System.Windows.Forms.Button();
            panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownDOM).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownHour).BeginInit();
            panelPeriodics.SuspendLayout();
            panelPeriodicsScroll.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // panelHeader
            // 
            panelHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelHeader.BackColor = System.Drawing.Color.White;
            panelHeader.Controls.Add(numericUpDownDOM);
            panelHeader.Controls.Add(numericUpDownHour);
            panelHeader.Controls.Add(comboBoxDOW);
            panelHeader.Controls.Add(label1_Day);
            panelHeader.Controls.Add(label_Weekday);
            panelHeader.Controls.Add(label_RolloverTime);
            panelHeader.Controls.Add(label3);
            panelHeader.Controls.Add(Button_PopPageOut);
            panelHeader.Location = new System.Drawing.Point(3, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new System.Drawing.Size(856, 87);
            panelHeader.TabIndex = 2;
            // 
            // numericUpDownDOM
            // 
            numericUpDownDOM.Location = new System.Drawing.Point(490, 61);
            numericUpDownDOM.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            numericUpDownDOM.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownDOM.Name = "numericUpDownDOM";
            numericUpDownDOM.Size = new System.Drawing.Size(61, 20);
            numericUpDownDOM.TabIndex = 37;
            numericUpDownDOM.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownDOM.ValueChanged += numericUpDownDOM_ValueChanged;
            // 
            // numericUpDownHour
            // 
            numericUpDownHour.Location = new System.Drawing.Point(118, 62);
            numericUpDownHour.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            numericUpDownHour.Name = "numericUpDownHour";
            numericUpDownHour.Size = new System.Drawing.Size(61, 20);
            numericUpDownHour.TabIndex = 36;
            numericUpDownHour.ValueChanged += numericUpDownHour_ValueChanged;
            // 
            // comboBoxDOW
            // 
            comboBoxDOW.FormattingEnabled = true;
            comboBoxDOW.Items.AddRange(new object[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" });
            comboBoxDOW.Location = new System.Drawing.Point(279, 61);
            comboBoxDOW.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            comboBoxDOW.Name = "comboBoxDOW";
            comboBoxDOW.Size = new System.Drawing.Size(92, 21);
            comboBoxDOW.TabIndex = 35;
            comboBoxDOW.SelectedIndexChanged += comboBoxDOW_SelectedIndexChanged;
            // 
            // label1_Day
            // 
            label1_Day.AutoSize = true;
            label1_Day.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1_Day.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label1_Day.Location = new System.Drawing.Point(390, 62);
            label1_Day.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1_Day.Name = "label1_Day";
            label1_Day.Size = new System.Drawing.Size(57, 10);
            label1_Day.TabIndex = 31;
            label1_Day.Text = "Day of Month:";
            // 
            // label_Weekday
            // 
            label_Weekday.AutoSize = true;
            label_Weekday.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label_Weekday.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label_Weekday.Location = new System.Drawing.Point(185, 62);
            label_Weekday.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label_Weekday.Name = "label_Weekday";
            label_Weekday.Size = new System.Drawing.Size(55, 10);
            label_Weekday.TabIndex = 30;
            label_Weekday.Text = "Day of Week:";
            // 
            // label_RolloverTime
            // 
            label_RolloverTime.AutoSize = true;
            label_RolloverTime.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label_RolloverTime.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label_RolloverTime.Location = new System.Drawing.Point(15, 62);
            label_RolloverTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label_RolloverTime.Name = "label_RolloverTime";
            label_RolloverTime.Size = new System.Drawing.Size(59, 10);
            label_RolloverTime.TabIndex = 4;
            label_RolloverTime.Text = "Rollover Hour:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label3.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label3.Location = new System.Drawing.Point(14, 21);
            label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(84, 20);
            label3.TabIndex = 29;
            label3.Text = "Averages";
            // 
            // Button_PopPageOut
            // 
            Button_PopPageOut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            Button_PopPageOut.BackColor = System.Drawing.Color.Transparent;
            Button_PopPageOut.BackgroundImage = Properties.Resources.popoutIcon;
            Button_PopPageOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            Button_PopPageOut.FlatAppearance.BorderSize = 0;
            Button_PopPageOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            Button_PopPageOut.ForeColor = System.Drawing.Color.Black;
            Button_PopPageOut.Location = new System.Drawing.Point(819, 10);
            Button_PopPageOut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            Button_PopPageOut.Name = "Button_PopPageOut";
            Button_PopPageOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Button_PopPageOut.Size = new System.Drawing.Size(28, 28);
            Button_PopPageOut.TabIndex = 28;
            Button_PopPageOut.UseVisualStyleBackColor = false;
            // 
            // panelPeriodics
            // 
            panelPeriodics.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            panelPeriodics.BackColor = System.Drawing.Color.Black;
            panelPeriodics.Controls.Add(panelPeriodicsScroll);
            panelPeriodics.Controls.Add(toolStrip1);
            panelPeriodics.Location = new System.Drawing.Point(15, 135);
            panelPeriodics.Name = "panelPeriodics";
            panelPeriodics.Size = new System.Drawing.Size(740, 251);
            panelPeriodics.TabIndex = 3;
            // 
            // panelPeriodicsScroll
            // 
            panelPeriodicsScroll.AutoScroll = true;
            panelPeriodicsScroll.BackColor = System.Drawing.Color.White;
            panelPeriodicsScroll.Controls.Add(tableLayoutPanel1);
            panelPeriodicsScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            panelPeriodicsScroll.Location = new System.Drawing.Point(0, 37);
            panelPeriodicsScroll.Name = "panelPeriodicsScroll";
            panelPeriodicsScroll.Size = new System.Drawing.Size(740, 214);
            panelPeriodicsScroll.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            tableLayoutPanel1.ColumnCount = 9;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label2, 1, 0);
            tableLayoutPanel1.Controls.Add(label4, 2, 0);
            tableLayoutPanel1.Controls.Add(label5, 3, 0);
            tableLayoutPanel1.Controls.Add(label6, 4, 0);
            tableLayoutPanel1.Controls.Add(label9, 5, 0);
            tableLayoutPanel1.Controls.Add(label10, 6, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 34;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            tableLayoutPanel1.Size = new System.Drawing.Size(720, 1584);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(164, 24);
            label1.TabIndex = 0;
            label1.Text = "Variable";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.White;
            label2.Location = new System.Drawing.Point(173, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(94, 24);
            label2.TabIndex = 1;
            label2.Text = "Stream";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            label4.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label4.Dock = System.Windows.Forms.DockStyle.Fill;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label4.ForeColor = System.Drawing.Color.White;
            label4.Location = new System.Drawing.Point(273, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(114, 24);
            label4.TabIndex = 3;
            label4.Text = "Var Options";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            label5.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label5.Dock = System.Windows.Forms.DockStyle.Fill;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label5.ForeColor = System.Drawing.Color.White;
            label5.Location = new System.Drawing.Point(393, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(54, 24);
            label5.TabIndex = 4;
            label5.Text = "Hourly";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            label6.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label6.Dock = System.Windows.Forms.DockStyle.Fill;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label6.ForeColor = System.Drawing.Color.White;
            label6.Location = new System.Drawing.Point(453, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(54, 24);
            label6.TabIndex = 5;
            label6.Text = "Daily";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            label9.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label9.Dock = System.Windows.Forms.DockStyle.Fill;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label9.ForeColor = System.Drawing.Color.White;
            label9.Location = new System.Drawing.Point(513, 0);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(1, 24);
            label9.TabIndex = 6;
            label9.Text = "Weekly";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            label10.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label10.Dock = System.Windows.Forms.DockStyle.Fill;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label10.ForeColor = System.Drawing.Color.White;
            label10.Location = new System.Drawing.Point(513, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(54, 24);
            label10.TabIndex = 7;
            label10.Text = "Monthly";
            label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip1
            // 
            toolStrip1.AutoSize = false;
            toolStrip1.BackColor = System.Drawing.Color.White;
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAddLimit, toolStripButtonDelLimit, toolStripButtonSortLimit });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(740, 37);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddLimit
            // 
            toolStripButtonAddLimit.AutoSize = false;
            toolStripButtonAddLimit.BackColor = System.Drawing.Color.Transparent;
            toolStripButtonAddLimit.BackgroundImage = Properties.Resources.EmptyBtn_TORRADOR_200_60;
            toolStripButtonAddLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            toolStripButtonAddLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonAddLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            toolStripButtonAddLimit.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            toolStripButtonAddLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonAddLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            toolStripButtonAddLimit.Name = "toolStripButtonAddLimit";
            toolStripButtonAddLimit.Size = new System.Drawing.Size(100, 30);
            toolStripButtonAddLimit.Text = "  Add";
            toolStripButtonAddLimit.Click += toolStripButtonAdd_Click;
            // 
            // toolStripButtonDelLimit
            // 
            toolStripButtonDelLimit.AutoSize = false;
            toolStripButtonDelLimit.BackColor = System.Drawing.Color.Transparent;
            toolStripButtonDelLimit.BackgroundImage = Properties.Resources.EmptyBtn_TORRADOR_200_60;
            toolStripButtonDelLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            toolStripButtonDelLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonDelLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            toolStripButtonDelLimit.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            toolStripButtonDelLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonDelLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            toolStripButtonDelLimit.Name = "toolStripButtonDelLimit";
            toolStripButtonDelLimit.Size = new System.Drawing.Size(100, 30);
            toolStripButtonDelLimit.Text = "  Delete";
            toolStripButtonDelLimit.Click += toolStripButtonDel_Click;
            // 
            // toolStripButtonSortLimit
            // 
            toolStripButtonSortLimit.AutoSize = false;
            toolStripButtonSortLimit.BackgroundImage = Properties.Resources.EmptyBtn_TORRADOR_200_60;
            toolStripButtonSortLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            toolStripButtonSortLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonSortLimit.Enabled = false;
            toolStripButtonSortLimit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);

            toolStripButtonSortLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonSortLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            toolStripButtonSortLimit.Name = "toolStripButtonSortLimit";
            toolStripButtonSortLimit.Size = new System.Drawing.Size(100, 30);
            toolStripButtonSortLimit.Text = "Sort";
            toolStripButtonSortLimit.Click += toolStripButtonSort_Click;
            // 
            // button_ViewArchivePage
            // 
            button_ViewArchivePage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            button_ViewArchivePage.BackColor = System.Drawing.SystemColors.HotTrack;
            button_ViewArchivePage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            button_ViewArchivePage.Location = new System.Drawing.Point(20, 392);
            button_ViewArchivePage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            button_ViewArchivePage.Name = "button_ViewArchivePage";
            button_ViewArchivePage.Size = new System.Drawing.Size(147, 34);
            button_ViewArchivePage.TabIndex = 5;
            button_ViewArchivePage.Text = "View In Archive";
            button_ViewArchivePage.UseVisualStyleBackColor = false;
            button_ViewArchivePage.Click += button_ViewArchivePage_Click;
            // 
            // UserControlCalcAverage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(button_ViewArchivePage);
            Controls.Add(panelHeader);
            Controls.Add(panelPeriodics);
            DoubleBuffered = true;
            ForeColor = System.Drawing.Color.White;
            Name = "UserControlCalcAverage";
            Size = new System.Drawing.Size(856, 436);
            panelHeader.ResumeLayout(false);
            panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownDOM).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownHour).EndInit();
            panelPeriodics.ResumeLayout(false);
            panelPeriodicsScroll.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelPeriodics;
        private System.Windows.Forms.Panel panelPeriodicsScroll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonSortLimit;
        private System.Windows.Forms.Button Button_PopPageOut;
        private System.Windows.Forms.Label label1_Day;
        private System.Windows.Forms.Label label_Weekday;
        private System.Windows.Forms.Label label_RolloverTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxDOW;
        private System.Windows.Forms.Button button_ViewArchivePage;
        private System.Windows.Forms.NumericUpDown numericUpDownDOM;
        private System.Windows.Forms.NumericUpDown numericUpDownHour;
    }
}
