namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    partial class UC_PasswordConfig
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
            this.comboBox_PassConfig = new System.Windows.Forms.ComboBox();
            this.textBox_OperatorPass = new System.Windows.Forms.TextBox();
            this.textBox_TechPass = new System.Windows.Forms.TextBox();
            this.button_Apply = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_passConfig = new System.Windows.Forms.Label();
            this.label_OperatorPass = new System.Windows.Forms.Label();
            this.label_TechPass = new System.Windows.Forms.Label();
            this.label_ConfOprPass = new System.Windows.Forms.Label();
            this.label_ConfTechPass = new System.Windows.Forms.Label();
            this.textBox_ConfOprPass = new System.Windows.Forms.TextBox();
            this.textBox_ConfTechPass = new System.Windows.Forms.TextBox();
            this.label_MessageDisplay = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // label_TopBarTitle
            // 
            this.label_TopBarTitle.Location = new System.Drawing.Point(36, 6);
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Size = new System.Drawing.Size(527, 31);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.pictureBoxInfo);
            this.Panel_MainContent.Controls.Add(this.groupBox2);
            this.Panel_MainContent.Controls.Add(this.groupBox1);
            this.Panel_MainContent.Controls.Add(this.label_MessageDisplay);
            this.Panel_MainContent.Controls.Add(this.label_passConfig);
            this.Panel_MainContent.Controls.Add(this.button_Cancel);
            this.Panel_MainContent.Controls.Add(this.button_Apply);
            this.Panel_MainContent.Controls.Add(this.comboBox_PassConfig);
            this.Panel_MainContent.Location = new System.Drawing.Point(0, 32);
            this.Panel_MainContent.Size = new System.Drawing.Size(527, 334);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(-802, 21);
            this.Button_closeButton.Visible = false;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(-830, 21);
            this.Button_Maximize.Visible = false;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(-860, 21);
            this.Button_Minimize.Visible = false;
            // 
            // comboBox_PassConfig
            // 
            this.comboBox_PassConfig.FormattingEnabled = true;
            this.comboBox_PassConfig.Location = new System.Drawing.Point(268, 25);
            this.comboBox_PassConfig.Name = "comboBox_PassConfig";
            this.comboBox_PassConfig.Size = new System.Drawing.Size(121, 21);
            this.comboBox_PassConfig.TabIndex = 0;
            // 
            // textBox_OperatorPass
            // 
            this.textBox_OperatorPass.Location = new System.Drawing.Point(218, 22);
            this.textBox_OperatorPass.Name = "textBox_OperatorPass";
            this.textBox_OperatorPass.Size = new System.Drawing.Size(121, 22);
            this.textBox_OperatorPass.TabIndex = 1;
            // 
            // textBox_TechPass
            // 
            this.textBox_TechPass.Location = new System.Drawing.Point(218, 21);
            this.textBox_TechPass.Name = "textBox_TechPass";
            this.textBox_TechPass.Size = new System.Drawing.Size(121, 22);
            this.textBox_TechPass.TabIndex = 2;
            // 
            // button_Apply
            // 
            this.button_Apply.Location = new System.Drawing.Point(297, 292);
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.Size = new System.Drawing.Size(92, 30);
            this.button_Apply.TabIndex = 3;
            this.button_Apply.Text = "Apply";
            this.button_Apply.UseVisualStyleBackColor = true;
            this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(404, 292);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(100, 30);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_passConfig
            // 
            this.label_passConfig.AutoSize = true;
            this.label_passConfig.Location = new System.Drawing.Point(60, 28);
            this.label_passConfig.Name = "label_passConfig";
            this.label_passConfig.Size = new System.Drawing.Size(118, 13);
            this.label_passConfig.TabIndex = 5;
            this.label_passConfig.Text = "Password Configuration";
            // 
            // label_OperatorPass
            // 
            this.label_OperatorPass.AutoSize = true;
            this.label_OperatorPass.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_OperatorPass.Location = new System.Drawing.Point(21, 25);
            this.label_OperatorPass.Name = "label_OperatorPass";
            this.label_OperatorPass.Size = new System.Drawing.Size(106, 13);
            this.label_OperatorPass.TabIndex = 6;
            this.label_OperatorPass.Text = "Operator Password";
            // 
            // label_TechPass
            // 
            this.label_TechPass.AutoSize = true;
            this.label_TechPass.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_TechPass.Location = new System.Drawing.Point(21, 25);
            this.label_TechPass.Name = "label_TechPass";
            this.label_TechPass.Size = new System.Drawing.Size(114, 13);
            this.label_TechPass.TabIndex = 7;
            this.label_TechPass.Text = "Technician Password";
            // 
            // label_ConfOprPass
            // 
            this.label_ConfOprPass.AutoSize = true;
            this.label_ConfOprPass.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_ConfOprPass.Location = new System.Drawing.Point(21, 56);
            this.label_ConfOprPass.Name = "label_ConfOprPass";
            this.label_ConfOprPass.Size = new System.Drawing.Size(102, 13);
            this.label_ConfOprPass.TabIndex = 8;
            this.label_ConfOprPass.Text = "Confirm Password";
            // 
            // label_ConfTechPass
            // 
            this.label_ConfTechPass.AutoSize = true;
            this.label_ConfTechPass.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_ConfTechPass.Location = new System.Drawing.Point(21, 56);
            this.label_ConfTechPass.Name = "label_ConfTechPass";
            this.label_ConfTechPass.Size = new System.Drawing.Size(102, 13);
            this.label_ConfTechPass.TabIndex = 9;
            this.label_ConfTechPass.Text = "Confirm Password";
            // 
            // textBox_ConfOprPass
            // 
            this.textBox_ConfOprPass.Location = new System.Drawing.Point(218, 53);
            this.textBox_ConfOprPass.Name = "textBox_ConfOprPass";
            this.textBox_ConfOprPass.Size = new System.Drawing.Size(121, 22);
            this.textBox_ConfOprPass.TabIndex = 10;
            // 
            // textBox_ConfTechPass
            // 
            this.textBox_ConfTechPass.Location = new System.Drawing.Point(218, 49);
            this.textBox_ConfTechPass.Name = "textBox_ConfTechPass";
            this.textBox_ConfTechPass.Size = new System.Drawing.Size(121, 22);
            this.textBox_ConfTechPass.TabIndex = 11;
            // 
            // label_MessageDisplay
            // 
            this.label_MessageDisplay.AutoSize = true;
            this.label_MessageDisplay.Location = new System.Drawing.Point(60, 265);
            this.label_MessageDisplay.Name = "label_MessageDisplay";
            this.label_MessageDisplay.Size = new System.Drawing.Size(35, 13);
            this.label_MessageDisplay.TabIndex = 12;
            this.label_MessageDisplay.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.label_OperatorPass);
            this.groupBox1.Controls.Add(this.textBox_OperatorPass);
            this.groupBox1.Controls.Add(this.label_ConfOprPass);
            this.groupBox1.Controls.Add(this.textBox_ConfOprPass);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.groupBox1.Location = new System.Drawing.Point(50, 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 88);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Operator Password";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_TechPass);
            this.groupBox2.Controls.Add(this.textBox_TechPass);
            this.groupBox2.Controls.Add(this.label_ConfTechPass);
            this.groupBox2.Controls.Add(this.textBox_ConfTechPass);
            this.groupBox2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.groupBox2.Location = new System.Drawing.Point(50, 157);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(403, 88);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Technician Password";
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.Image = global::Mibedor.ICE.MFC.Properties.Resources.HelpIcon_TORRADOR_Brown;
            this.pictureBoxInfo.Location = new System.Drawing.Point(404, 24);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxInfo.TabIndex = 15;
            this.pictureBoxInfo.TabStop = false;
            this.pictureBoxInfo.Click += new System.EventHandler(this.pictureBoxInfo_Click);
            // 
            // UC_PasswordConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 367);
            this.Name = "UC_PasswordConfig";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.Panel_MainContent.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBox_PassConfig;
        private System.Windows.Forms.Label label_TechPass;
        private System.Windows.Forms.Label label_OperatorPass;
        private System.Windows.Forms.Label label_passConfig;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Apply;
        private System.Windows.Forms.TextBox textBox_TechPass;
        private System.Windows.Forms.TextBox textBox_OperatorPass;
        private System.Windows.Forms.TextBox textBox_ConfTechPass;
        private System.Windows.Forms.TextBox textBox_ConfOprPass;
        private System.Windows.Forms.Label label_ConfTechPass;
        private System.Windows.Forms.Label label_ConfOprPass;
        private System.Windows.Forms.Label label_MessageDisplay;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBoxInfo;
    }
}
