namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    partial class UC_TrendArchData_Popup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.chart_trend = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel_SideContent = new System.Windows.Forms.Panel();
            this.label_xLowDisplay = new System.Windows.Forms.Label();
            this.label_xHighDisplay = new System.Windows.Forms.Label();
            this.label_xLow = new System.Windows.Forms.Label();
            this.label_xHigh = new System.Windows.Forms.Label();
            this.button_Reset = new System.Windows.Forms.Button();
            this.button_Reload = new System.Windows.Forms.Button();
            this.label_NumOdSampDisplay = new System.Windows.Forms.Label();
            this.label_NumOfSamp = new System.Windows.Forms.Label();
            this.label_Median = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_YInterval = new System.Windows.Forms.TextBox();
            this.textBox_YMax = new System.Windows.Forms.TextBox();
            this.textBox_YMin = new System.Windows.Forms.TextBox();
            this.textBox_XInterval = new System.Windows.Forms.TextBox();
            this.label_YInterval = new System.Windows.Forms.Label();
            this.label_YMax = new System.Windows.Forms.Label();
            this.label_YMin = new System.Windows.Forms.Label();
            this.label_XInterval = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label_Markers = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_trend)).BeginInit();
            this.panel_SideContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Size = new System.Drawing.Size(933, 47);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.panel_SideContent);
            this.Panel_MainContent.Controls.Add(this.chart_trend);
            this.Panel_MainContent.Size = new System.Drawing.Size(933, 591);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(895, 11);
            this.Button_closeButton.Size = new System.Drawing.Size(15, 13);
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(853, 11);
            this.Button_Maximize.Size = new System.Drawing.Size(17, 13);
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(813, 11);
            this.Button_Minimize.Size = new System.Drawing.Size(14, 13);
            // 
            // chart_trend
            // 
            this.chart_trend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.Name = "ChartArea1";
            this.chart_trend.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart_trend.Legends.Add(legend1);
            this.chart_trend.Location = new System.Drawing.Point(152, -1);
            this.chart_trend.Name = "chart_trend";
            this.chart_trend.Size = new System.Drawing.Size(780, 591);
            this.chart_trend.TabIndex = 1;
            this.chart_trend.Text = "chart1";
            // 
            // panel_SideContent
            // 
            this.panel_SideContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel_SideContent.Controls.Add(this.label_xLowDisplay);
            this.panel_SideContent.Controls.Add(this.label_xHighDisplay);
            this.panel_SideContent.Controls.Add(this.label_xLow);
            this.panel_SideContent.Controls.Add(this.label_xHigh);
            this.panel_SideContent.Controls.Add(this.button_Reset);
            this.panel_SideContent.Controls.Add(this.button_Reload);
            this.panel_SideContent.Controls.Add(this.label_NumOdSampDisplay);
            this.panel_SideContent.Controls.Add(this.label_NumOfSamp);
            this.panel_SideContent.Controls.Add(this.label_Median);
            this.panel_SideContent.Controls.Add(this.label1);
            this.panel_SideContent.Controls.Add(this.textBox_YInterval);
            this.panel_SideContent.Controls.Add(this.textBox_YMax);
            this.panel_SideContent.Controls.Add(this.textBox_YMin);
            this.panel_SideContent.Controls.Add(this.textBox_XInterval);
            this.panel_SideContent.Controls.Add(this.label_YInterval);
            this.panel_SideContent.Controls.Add(this.label_YMax);
            this.panel_SideContent.Controls.Add(this.label_YMin);
            this.panel_SideContent.Controls.Add(this.label_XInterval);
            this.panel_SideContent.Controls.Add(this.checkBox1);
            this.panel_SideContent.Controls.Add(this.label_Markers);
            this.panel_SideContent.Location = new System.Drawing.Point(-1, -1);
            this.panel_SideContent.Name = "panel_SideContent";
            this.panel_SideContent.Size = new System.Drawing.Size(153, 591);
            this.panel_SideContent.TabIndex = 2;
            // 
            // label_xLowDisplay
            // 
            this.label_xLowDisplay.AutoSize = true;
            this.label_xLowDisplay.Location = new System.Drawing.Point(86, 409);
            this.label_xLowDisplay.Name = "label_xLowDisplay";
            this.label_xLowDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_xLowDisplay.TabIndex = 24;
            this.label_xLowDisplay.Text = "label2";
            // 
            // label_xHighDisplay
            // 
            this.label_xHighDisplay.AutoSize = true;
            this.label_xHighDisplay.Location = new System.Drawing.Point(86, 386);
            this.label_xHighDisplay.Name = "label_xHighDisplay";
            this.label_xHighDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_xHighDisplay.TabIndex = 23;
            this.label_xHighDisplay.Text = "label2";
            // 
            // label_xLow
            // 
            this.label_xLow.AutoSize = true;
            this.label_xLow.Location = new System.Drawing.Point(4, 409);
            this.label_xLow.Name = "label_xLow";
            this.label_xLow.Size = new System.Drawing.Size(30, 13);
            this.label_xLow.TabIndex = 22;
            this.label_xLow.Text = "Low:";
            // 
            // label_xHigh
            // 
            this.label_xHigh.AutoSize = true;
            this.label_xHigh.Location = new System.Drawing.Point(4, 386);
            this.label_xHigh.Name = "label_xHigh";
            this.label_xHigh.Size = new System.Drawing.Size(32, 13);
            this.label_xHigh.TabIndex = 21;
            this.label_xHigh.Text = "High:";
            // 
            // button_Reset
            // 
            this.button_Reset.Location = new System.Drawing.Point(74, 437);
            this.button_Reset.Name = "button_Reset";
            this.button_Reset.Size = new System.Drawing.Size(61, 26);
            this.button_Reset.TabIndex = 20;
            this.button_Reset.Text = "Reset";
            this.button_Reset.UseVisualStyleBackColor = true;
            this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
            // 
            // button_Reload
            // 
            this.button_Reload.Location = new System.Drawing.Point(7, 437);
            this.button_Reload.Name = "button_Reload";
            this.button_Reload.Size = new System.Drawing.Size(61, 26);
            this.button_Reload.TabIndex = 19;
            this.button_Reload.Text = "Re-Load";
            this.button_Reload.UseVisualStyleBackColor = true;
            this.button_Reload.Click += new System.EventHandler(this.button_Reload_Click);
            // 
            // label_NumOdSampDisplay
            // 
            this.label_NumOdSampDisplay.AutoSize = true;
            this.label_NumOdSampDisplay.Location = new System.Drawing.Point(93, 178);
            this.label_NumOdSampDisplay.Name = "label_NumOdSampDisplay";
            this.label_NumOdSampDisplay.Size = new System.Drawing.Size(22, 13);
            this.label_NumOdSampDisplay.TabIndex = 18;
            this.label_NumOdSampDisplay.Text = "NA";
            // 
            // label_NumOfSamp
            // 
            this.label_NumOfSamp.AutoSize = true;
            this.label_NumOfSamp.Location = new System.Drawing.Point(4, 178);
            this.label_NumOfSamp.Name = "label_NumOfSamp";
            this.label_NumOfSamp.Size = new System.Drawing.Size(72, 13);
            this.label_NumOfSamp.TabIndex = 17;
            this.label_NumOfSamp.Text = "# of Samples:";
            // 
            // label_Median
            // 
            this.label_Median.AutoSize = true;
            this.label_Median.Location = new System.Drawing.Point(86, 361);
            this.label_Median.Name = "label_Median";
            this.label_Median.Size = new System.Drawing.Size(35, 13);
            this.label_Median.TabIndex = 16;
            this.label_Median.Text = "label2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 361);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Median:";
            // 
            // textBox_YInterval
            // 
            this.textBox_YInterval.Location = new System.Drawing.Point(89, 299);
            this.textBox_YInterval.Name = "textBox_YInterval";
            this.textBox_YInterval.Size = new System.Drawing.Size(58, 20);
            this.textBox_YInterval.TabIndex = 14;
            // 
            // textBox_YMax
            // 
            this.textBox_YMax.Location = new System.Drawing.Point(89, 269);
            this.textBox_YMax.Name = "textBox_YMax";
            this.textBox_YMax.Size = new System.Drawing.Size(58, 20);
            this.textBox_YMax.TabIndex = 13;
            // 
            // textBox_YMin
            // 
            this.textBox_YMin.Location = new System.Drawing.Point(89, 232);
            this.textBox_YMin.Name = "textBox_YMin";
            this.textBox_YMin.Size = new System.Drawing.Size(58, 20);
            this.textBox_YMin.TabIndex = 12;
            // 
            // textBox_XInterval
            // 
            this.textBox_XInterval.Location = new System.Drawing.Point(89, 142);
            this.textBox_XInterval.Name = "textBox_XInterval";
            this.textBox_XInterval.Size = new System.Drawing.Size(58, 20);
            this.textBox_XInterval.TabIndex = 11;
            // 
            // label_YInterval
            // 
            this.label_YInterval.AutoSize = true;
            this.label_YInterval.Location = new System.Drawing.Point(4, 302);
            this.label_YInterval.Name = "label_YInterval";
            this.label_YInterval.Size = new System.Drawing.Size(55, 13);
            this.label_YInterval.TabIndex = 7;
            this.label_YInterval.Text = "Y Interval:";
            // 
            // label_YMax
            // 
            this.label_YMax.AutoSize = true;
            this.label_YMax.Location = new System.Drawing.Point(4, 272);
            this.label_YMax.Name = "label_YMax";
            this.label_YMax.Size = new System.Drawing.Size(40, 13);
            this.label_YMax.TabIndex = 6;
            this.label_YMax.Text = "Y Max:";
            // 
            // label_YMin
            // 
            this.label_YMin.AutoSize = true;
            this.label_YMin.Location = new System.Drawing.Point(4, 235);
            this.label_YMin.Name = "label_YMin";
            this.label_YMin.Size = new System.Drawing.Size(37, 13);
            this.label_YMin.TabIndex = 5;
            this.label_YMin.Text = "Y Min:";
            // 
            // label_XInterval
            // 
            this.label_XInterval.AutoSize = true;
            this.label_XInterval.Location = new System.Drawing.Point(4, 145);
            this.label_XInterval.Name = "label_XInterval";
            this.label_XInterval.Size = new System.Drawing.Size(55, 13);
            this.label_XInterval.TabIndex = 4;
            this.label_XInterval.Text = "X Interval:";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(96, 69);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(15, 14);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label_Markers
            // 
            this.label_Markers.AutoSize = true;
            this.label_Markers.Location = new System.Drawing.Point(4, 70);
            this.label_Markers.Name = "label_Markers";
            this.label_Markers.Size = new System.Drawing.Size(48, 13);
            this.label_Markers.TabIndex = 0;
            this.label_Markers.Text = "Markers:";
            // 
            // UC_TrendArchData_Popup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 643);
            this.Name = "UC_TrendArchData_Popup";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart_trend)).EndInit();
            this.panel_SideContent.ResumeLayout(false);
            this.panel_SideContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart_trend;
        private System.Windows.Forms.Panel panel_SideContent;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label_Markers;
        private System.Windows.Forms.TextBox textBox_YInterval;
        private System.Windows.Forms.TextBox textBox_YMax;
        private System.Windows.Forms.TextBox textBox_YMin;
        private System.Windows.Forms.TextBox textBox_XInterval;
        private System.Windows.Forms.Label label_YInterval;
        private System.Windows.Forms.Label label_YMax;
        private System.Windows.Forms.Label label_YMin;
        private System.Windows.Forms.Label label_XInterval;
        private System.Windows.Forms.Button button_Reload;
        private System.Windows.Forms.Label label_NumOdSampDisplay;
        private System.Windows.Forms.Label label_NumOfSamp;
        private System.Windows.Forms.Label label_Median;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Reset;
        private System.Windows.Forms.Label label_xLowDisplay;
        private System.Windows.Forms.Label label_xHighDisplay;
        private System.Windows.Forms.Label label_xLow;
        private System.Windows.Forms.Label label_xHigh;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
