namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControl_UserAccess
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button_ResetPassConfig = new System.Windows.Forms.Button();
            this.checkBox_PasswordEnabled = new System.Windows.Forms.CheckBox();
            this.label_PasswordEnabled = new System.Windows.Forms.Label();
            this.comboBox_PassSettings = new System.Windows.Forms.ComboBox();
            this.comboBox_AccessLvl = new System.Windows.Forms.ComboBox();
            this.button_SetTechPass = new System.Windows.Forms.Button();
            this.button_SetOperatorPass = new System.Windows.Forms.Button();
            this.label_PassSettings = new System.Windows.Forms.Label();
            this.label_AccessLvl = new System.Windows.Forms.Label();
            this.button_SetFactoryPass = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 94);
            this.panel1.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label1.Location = new System.Drawing.Point(15, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 21);
            this.label1.TabIndex = 30;
            this.label1.Text = "User Access";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.button_SetFactoryPass);
            this.panel2.Controls.Add(this.button_ResetPassConfig);
            this.panel2.Controls.Add(this.checkBox_PasswordEnabled);
            this.panel2.Controls.Add(this.label_PasswordEnabled);
            this.panel2.Controls.Add(this.comboBox_PassSettings);
            this.panel2.Controls.Add(this.comboBox_AccessLvl);
            this.panel2.Controls.Add(this.button_SetTechPass);
            this.panel2.Controls.Add(this.button_SetOperatorPass);
            this.panel2.Controls.Add(this.label_PassSettings);
            this.panel2.Controls.Add(this.label_AccessLvl);
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(871, 543);
            this.panel2.TabIndex = 33;
            // 
            // button_ResetPassConfig
            // 
            this.button_ResetPassConfig.BackColor = System.Drawing.Color.White;
            this.button_ResetPassConfig.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_ResetPassConfig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_ResetPassConfig.FlatAppearance.BorderSize = 0;
            this.button_ResetPassConfig.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_ResetPassConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ResetPassConfig.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_ResetPassConfig.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_ResetPassConfig.Location = new System.Drawing.Point(20, 320);
            this.button_ResetPassConfig.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_ResetPassConfig.Name = "button_ResetPassConfig";
            this.button_ResetPassConfig.Size = new System.Drawing.Size(173, 35);
            this.button_ResetPassConfig.TabIndex = 39;
            this.button_ResetPassConfig.TabStop = false;
            this.button_ResetPassConfig.Text = "Reset Password Config";
            this.button_ResetPassConfig.UseVisualStyleBackColor = false;
            this.button_ResetPassConfig.Click += new System.EventHandler(this.button_ResetPassConfig_Click);
            // 
            // checkBox_PasswordEnabled
            // 
            this.checkBox_PasswordEnabled.AutoSize = true;
            this.checkBox_PasswordEnabled.Location = new System.Drawing.Point(311, 21);
            this.checkBox_PasswordEnabled.Name = "checkBox_PasswordEnabled";
            this.checkBox_PasswordEnabled.Size = new System.Drawing.Size(15, 14);
            this.checkBox_PasswordEnabled.TabIndex = 38;
            this.checkBox_PasswordEnabled.UseVisualStyleBackColor = true;
            this.checkBox_PasswordEnabled.CheckedChanged += new System.EventHandler(this.checkBox_PasswordEnabled_CheckedChanged);
            // 
            // label_PasswordEnabled
            // 
            this.label_PasswordEnabled.AutoSize = true;
            this.label_PasswordEnabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PasswordEnabled.ForeColor = System.Drawing.Color.Black;
            this.label_PasswordEnabled.Location = new System.Drawing.Point(30, 18);
            this.label_PasswordEnabled.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_PasswordEnabled.Name = "label_PasswordEnabled";
            this.label_PasswordEnabled.Size = new System.Drawing.Size(123, 17);
            this.label_PasswordEnabled.TabIndex = 37;
            this.label_PasswordEnabled.Text = "Password Enabled:";
            // 
            // comboBox_PassSettings
            // 
            this.comboBox_PassSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PassSettings.FormattingEnabled = true;
            this.comboBox_PassSettings.Location = new System.Drawing.Point(311, 107);
            this.comboBox_PassSettings.Name = "comboBox_PassSettings";
            this.comboBox_PassSettings.Size = new System.Drawing.Size(121, 21);
            this.comboBox_PassSettings.TabIndex = 36;
            // 
            // comboBox_AccessLvl
            // 
            this.comboBox_AccessLvl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_AccessLvl.FormattingEnabled = true;
            this.comboBox_AccessLvl.Location = new System.Drawing.Point(311, 58);
            this.comboBox_AccessLvl.Name = "comboBox_AccessLvl";
            this.comboBox_AccessLvl.Size = new System.Drawing.Size(121, 21);
            this.comboBox_AccessLvl.TabIndex = 35;
            // 
            // button_SetTechPass
            // 
            this.button_SetTechPass.BackColor = System.Drawing.Color.White;
            this.button_SetTechPass.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_SetTechPass.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SetTechPass.FlatAppearance.BorderSize = 0;
            this.button_SetTechPass.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SetTechPass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SetTechPass.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SetTechPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_SetTechPass.Location = new System.Drawing.Point(20, 220);
            this.button_SetTechPass.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_SetTechPass.Name = "button_SetTechPass";
            this.button_SetTechPass.Size = new System.Drawing.Size(173, 35);
            this.button_SetTechPass.TabIndex = 34;
            this.button_SetTechPass.TabStop = false;
            this.button_SetTechPass.Text = "Set Technician Password";
            this.button_SetTechPass.UseVisualStyleBackColor = false;
            this.button_SetTechPass.Click += new System.EventHandler(this.button_SetTechPass_Click);
            // 
            // button_SetOperatorPass
            // 
            this.button_SetOperatorPass.BackColor = System.Drawing.Color.White;
            this.button_SetOperatorPass.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_SetOperatorPass.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SetOperatorPass.FlatAppearance.BorderSize = 0;
            this.button_SetOperatorPass.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SetOperatorPass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SetOperatorPass.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SetOperatorPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_SetOperatorPass.Location = new System.Drawing.Point(20, 171);
            this.button_SetOperatorPass.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_SetOperatorPass.Name = "button_SetOperatorPass";
            this.button_SetOperatorPass.Size = new System.Drawing.Size(173, 35);
            this.button_SetOperatorPass.TabIndex = 33;
            this.button_SetOperatorPass.TabStop = false;
            this.button_SetOperatorPass.Text = "Set Operator Password";
            this.button_SetOperatorPass.UseVisualStyleBackColor = false;
            this.button_SetOperatorPass.Click += new System.EventHandler(this.button_SetOperatorPass_Click);
            // 
            // label_PassSettings
            // 
            this.label_PassSettings.AutoSize = true;
            this.label_PassSettings.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_PassSettings.ForeColor = System.Drawing.Color.Black;
            this.label_PassSettings.Location = new System.Drawing.Point(30, 111);
            this.label_PassSettings.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_PassSettings.Name = "label_PassSettings";
            this.label_PassSettings.Size = new System.Drawing.Size(115, 17);
            this.label_PassSettings.TabIndex = 32;
            this.label_PassSettings.Text = "Password Config:";
            // 
            // label_AccessLvl
            // 
            this.label_AccessLvl.AutoSize = true;
            this.label_AccessLvl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_AccessLvl.ForeColor = System.Drawing.Color.Black;
            this.label_AccessLvl.Location = new System.Drawing.Point(30, 62);
            this.label_AccessLvl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_AccessLvl.Name = "label_AccessLvl";
            this.label_AccessLvl.Size = new System.Drawing.Size(88, 17);
            this.label_AccessLvl.TabIndex = 31;
            this.label_AccessLvl.Text = "Access Level:";
            // 
            // button_SetFactoryPass
            // 
            this.button_SetFactoryPass.BackColor = System.Drawing.Color.White;
            this.button_SetFactoryPass.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_SetFactoryPass.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SetFactoryPass.FlatAppearance.BorderSize = 0;
            this.button_SetFactoryPass.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SetFactoryPass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SetFactoryPass.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SetFactoryPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_SetFactoryPass.Location = new System.Drawing.Point(20, 270);
            this.button_SetFactoryPass.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_SetFactoryPass.Name = "button_SetFactoryPass";
            this.button_SetFactoryPass.Size = new System.Drawing.Size(173, 35);
            this.button_SetFactoryPass.TabIndex = 40;
            this.button_SetFactoryPass.TabStop = false;
            this.button_SetFactoryPass.Text = "Set Factory Password";
            this.button_SetFactoryPass.UseVisualStyleBackColor = false;
            this.button_SetFactoryPass.Click += new System.EventHandler(this.button_SetFactoryPass_Click);
            // 
            // UserControl_UserAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UserControl_UserAccess";
            this.Size = new System.Drawing.Size(871, 625);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label_PassSettings;
        private System.Windows.Forms.Label label_AccessLvl;
        private System.Windows.Forms.Button button_SetTechPass;
        private System.Windows.Forms.Button button_SetOperatorPass;
        private System.Windows.Forms.ComboBox comboBox_PassSettings;
        private System.Windows.Forms.ComboBox comboBox_AccessLvl;
        private System.Windows.Forms.CheckBox checkBox_PasswordEnabled;
        private System.Windows.Forms.Label label_PasswordEnabled;
        private System.Windows.Forms.Button button_ResetPassConfig;
        private System.Windows.Forms.Button button_SetFactoryPass;
    }
}
