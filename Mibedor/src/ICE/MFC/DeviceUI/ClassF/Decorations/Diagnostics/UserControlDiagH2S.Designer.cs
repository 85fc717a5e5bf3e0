namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.Diagnostics
{
    partial class UserControlDiagH2S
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
            this.numericUpDownMotorDamp = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.buttonAutoZero1 = new System.Windows.Forms.Button();
            this.buttonAutoZero2 = new System.Windows.Forms.Button();
            this.numericUpDownAve = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPWM = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dbCheckBoxMotorRun = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMotorDamp)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAve)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPWM)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownMotorDamp
            // 
            this.numericUpDownMotorDamp.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownMotorDamp.Location = new System.Drawing.Point(0, 0);
            this.numericUpDownMotorDamp.Maximum = new decimal(new int[] {
            64703,
            0,
            0,
            0});
            this.numericUpDownMotorDamp.Name = "numericUpDownMotorDamp";
            this.numericUpDownMotorDamp.Size = new System.Drawing.Size(59, 20);
            this.numericUpDownMotorDamp.TabIndex = 37;
            this.numericUpDownMotorDamp.ValueChanged += new System.EventHandler(this.numericUpDownMotorDamp_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dbLabel1);
            this.panel1.Controls.Add(this.numericUpDownMotorDamp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(158, 35);
            this.panel1.TabIndex = 38;
            // 
            // dbLabel1
            // 
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.ForeColor = System.Drawing.Color.White;
            this.dbLabel1.Location = new System.Drawing.Point(59, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 559;
            this.dbLabel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.dbLabel1.Size = new System.Drawing.Size(96, 35);
            this.dbLabel1.TabIndex = 36;
            this.dbLabel1.Text = "Design";
            // 
            // buttonAutoZero1
            // 
            this.buttonAutoZero1.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAutoZero1.Location = new System.Drawing.Point(0, 59);
            this.buttonAutoZero1.Name = "buttonAutoZero1";
            this.buttonAutoZero1.Size = new System.Drawing.Size(158, 34);
            this.buttonAutoZero1.TabIndex = 38;
            this.buttonAutoZero1.Text = "Sensor 1 Auto Zero";
            this.buttonAutoZero1.UseVisualStyleBackColor = true;
            // 
            // buttonAutoZero2
            // 
            this.buttonAutoZero2.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAutoZero2.Location = new System.Drawing.Point(0, 93);
            this.buttonAutoZero2.Name = "buttonAutoZero2";
            this.buttonAutoZero2.Size = new System.Drawing.Size(158, 34);
            this.buttonAutoZero2.TabIndex = 39;
            this.buttonAutoZero2.Text = "Sensor 2 Auto Zero";
            this.buttonAutoZero2.UseVisualStyleBackColor = true;
            // 
            // numericUpDownAve
            // 
            this.numericUpDownAve.Location = new System.Drawing.Point(72, 137);
            this.numericUpDownAve.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDownAve.Name = "numericUpDownAve";
            this.numericUpDownAve.Size = new System.Drawing.Size(61, 20);
            this.numericUpDownAve.TabIndex = 40;
            this.numericUpDownAve.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownAve.ValueChanged += new System.EventHandler(this.numericUpDownAve_ValueChanged);
            // 
            // numericUpDownPWM
            // 
            this.numericUpDownPWM.Location = new System.Drawing.Point(72, 163);
            this.numericUpDownPWM.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPWM.Name = "numericUpDownPWM";
            this.numericUpDownPWM.Size = new System.Drawing.Size(61, 20);
            this.numericUpDownPWM.TabIndex = 41;
            this.numericUpDownPWM.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownPWM.ValueChanged += new System.EventHandler(this.numericUpDownPWM_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Location = new System.Drawing.Point(11, 141);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "Average";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Location = new System.Drawing.Point(24, 166);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 43;
            this.label2.Text = "PWM";
            // 
            // dbCheckBoxMotorRun
            // 
            this.dbCheckBoxMotorRun.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbCheckBoxMotorRun.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxMotorRun.Location = new System.Drawing.Point(0, 0);
            this.dbCheckBoxMotorRun.Name = "dbCheckBoxMotorRun";
            this.dbCheckBoxMotorRun.ObjectID = 558;
            this.dbCheckBoxMotorRun.Size = new System.Drawing.Size(158, 24);
            this.dbCheckBoxMotorRun.TabIndex = 36;
            this.dbCheckBoxMotorRun.Text = "Design";
            this.dbCheckBoxMotorRun.UseVisualStyleBackColor = true;
            this.dbCheckBoxMotorRun.CheckedChanged += new System.EventHandler(this.dbCheckBoxMotorRun_CheckedChanged);
            // 
            // UserControlDiagH2S
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDownPWM);
            this.Controls.Add(this.numericUpDownAve);
            this.Controls.Add(this.buttonAutoZero2);
            this.Controls.Add(this.buttonAutoZero1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dbCheckBoxMotorRun);
            this.Name = "UserControlDiagH2S";
            this.Size = new System.Drawing.Size(158, 198);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMotorDamp)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAve)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPWM)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Mibedor.ICE.MFC.Decorations.DbCheckBox dbCheckBoxMotorRun;
        private System.Windows.Forms.NumericUpDown numericUpDownMotorDamp;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonAutoZero1;
        private System.Windows.Forms.Button buttonAutoZero2;
        private System.Windows.Forms.NumericUpDown numericUpDownAve;
        private System.Windows.Forms.NumericUpDown numericUpDownPWM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
