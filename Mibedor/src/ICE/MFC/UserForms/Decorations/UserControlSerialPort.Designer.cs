namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    partial class UserControlSerialPort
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

        private void InitializeComponent()
        {
            this.panelPort = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dbComboBoxPortUsage = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.dbLabelPortUsage = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPortFraming = new System.Windows.Forms.Panel();
            this.dbComboBoxPortFraming = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.dbLabelPortFraming = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPortBaudRate = new System.Windows.Forms.Panel();
            this.numericUpDownPortBaudRate = new System.Windows.Forms.NumericUpDown();
            this.dbLabelPortBaudRate = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPortName = new System.Windows.Forms.Panel();
            this.textBoxPortName = new System.Windows.Forms.TextBox();
            this.dbLabelPollName = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPortEnable = new System.Windows.Forms.Panel();
            this.dbCheckBoxPortEnable = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.panelPort.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelPortFraming.SuspendLayout();
            this.panelPortBaudRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).BeginInit();
            this.panelPortName.SuspendLayout();
            this.panelPortEnable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.panel1);
            this.panelPort.Controls.Add(this.panelPortFraming);
            this.panelPort.Controls.Add(this.panelPortBaudRate);
            this.panelPort.Controls.Add(this.panelPortName);
            this.panelPort.Controls.Add(this.panelPortEnable);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPort.Location = new System.Drawing.Point(0, 0);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(293, 263);
            this.panelPort.TabIndex = 17;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.dbComboBoxPortUsage);
            this.panel1.Controls.Add(this.dbLabelPortUsage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(293, 24);
            this.panel1.TabIndex = 21;
            // 
            // dbComboBoxPortUsage
            // 
            this.dbComboBoxPortUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortUsage.FormattingEnabled = true;
            this.dbComboBoxPortUsage.Location = new System.Drawing.Point(103, 0);
            this.dbComboBoxPortUsage.Name = "dbComboBoxPortUsage";
            this.dbComboBoxPortUsage.ObjectID = -1;
            this.dbComboBoxPortUsage.Size = new System.Drawing.Size(186, 21);
            this.dbComboBoxPortUsage.TabIndex = 1;
            // 
            // dbLabelPortUsage
            // 
            this.dbLabelPortUsage.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortUsage.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortUsage.Name = "dbLabelPortUsage";
            this.dbLabelPortUsage.ObjectID = 455;
            this.dbLabelPortUsage.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortUsage.TabIndex = 0;
            this.dbLabelPortUsage.Text = "Usage";
            // 
            // panelPortFraming
            // 
            this.panelPortFraming.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortFraming.Controls.Add(this.dbComboBoxPortFraming);
            this.panelPortFraming.Controls.Add(this.dbLabelPortFraming);
            this.panelPortFraming.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortFraming.Location = new System.Drawing.Point(0, 72);
            this.panelPortFraming.Name = "panelPortFraming";
            this.panelPortFraming.Size = new System.Drawing.Size(293, 24);
            this.panelPortFraming.TabIndex = 20;
            // 
            // dbComboBoxPortFraming
            // 
            this.dbComboBoxPortFraming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortFraming.FormattingEnabled = true;
            this.dbComboBoxPortFraming.Location = new System.Drawing.Point(103, 0);
            this.dbComboBoxPortFraming.Name = "dbComboBoxPortFraming";
            this.dbComboBoxPortFraming.ObjectID = -1;
            this.dbComboBoxPortFraming.Size = new System.Drawing.Size(186, 21);
            this.dbComboBoxPortFraming.TabIndex = 1;
            // 
            // dbLabelPortFraming
            // 
            this.dbLabelPortFraming.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortFraming.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortFraming.Name = "dbLabelPortFraming";
            this.dbLabelPortFraming.ObjectID = 453;
            this.dbLabelPortFraming.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortFraming.TabIndex = 0;
            this.dbLabelPortFraming.Text = "Framing";
            // 
            // panelPortBaudRate
            // 
            this.panelPortBaudRate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortBaudRate.Controls.Add(this.numericUpDownPortBaudRate);
            this.panelPortBaudRate.Controls.Add(this.dbLabelPortBaudRate);
            this.panelPortBaudRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortBaudRate.Location = new System.Drawing.Point(0, 48);
            this.panelPortBaudRate.Name = "panelPortBaudRate";
            this.panelPortBaudRate.Size = new System.Drawing.Size(293, 24);
            this.panelPortBaudRate.TabIndex = 18;
            // 
            // numericUpDownPortBaudRate
            // 
            this.numericUpDownPortBaudRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownPortBaudRate.Increment = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Location = new System.Drawing.Point(103, 0);
            this.numericUpDownPortBaudRate.Maximum = new decimal(new int[] {
            115200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Minimum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownPortBaudRate.Name = "numericUpDownPortBaudRate";
            this.numericUpDownPortBaudRate.Size = new System.Drawing.Size(186, 20);
            this.numericUpDownPortBaudRate.TabIndex = 1;
            this.numericUpDownPortBaudRate.Value = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            // 
            // dbLabelPortBaudRate
            // 
            this.dbLabelPortBaudRate.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortBaudRate.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortBaudRate.Name = "dbLabelPortBaudRate";
            this.dbLabelPortBaudRate.ObjectID = 437;
            this.dbLabelPortBaudRate.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPortBaudRate.TabIndex = 0;
            this.dbLabelPortBaudRate.Text = "Baud Rate";
            // 
            // panelPortName
            // 
            this.panelPortName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortName.Controls.Add(this.textBoxPortName);
            this.panelPortName.Controls.Add(this.dbLabelPollName);
            this.panelPortName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortName.Location = new System.Drawing.Point(0, 24);
            this.panelPortName.Name = "panelPortName";
            this.panelPortName.Size = new System.Drawing.Size(293, 24);
            this.panelPortName.TabIndex = 17;
            // 
            // textBoxPortName
            // 
            this.textBoxPortName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPortName.Location = new System.Drawing.Point(103, 0);
            this.textBoxPortName.MaxLength = 16;
            this.textBoxPortName.Name = "textBoxPortName";
            this.textBoxPortName.Size = new System.Drawing.Size(186, 20);
            this.textBoxPortName.TabIndex = 1;
            this.textBoxPortName.TextChanged += new System.EventHandler(this.textBoxPortName_TextChanged);
            // 
            // dbLabelPollName
            // 
            this.dbLabelPollName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollName.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollName.Name = "dbLabelPollName";
            this.dbLabelPollName.ObjectID = 436;
            this.dbLabelPollName.Size = new System.Drawing.Size(103, 20);
            this.dbLabelPollName.TabIndex = 0;
            this.dbLabelPollName.Text = "Name";
            // 
            // panelPortEnable
            // 
            this.panelPortEnable.Controls.Add(this.dbCheckBoxPortEnable);
            this.panelPortEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortEnable.Location = new System.Drawing.Point(0, 0);
            this.panelPortEnable.Name = "panelPortEnable";
            this.panelPortEnable.Size = new System.Drawing.Size(293, 24);
            this.panelPortEnable.TabIndex = 19;
            // 
            // dbCheckBoxPortEnable
            // 
            this.dbCheckBoxPortEnable.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbCheckBoxPortEnable.Location = new System.Drawing.Point(0, 0);
            this.dbCheckBoxPortEnable.Name = "dbCheckBoxPortEnable";
            this.dbCheckBoxPortEnable.ObjectID = 438;
            this.dbCheckBoxPortEnable.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dbCheckBoxPortEnable.Size = new System.Drawing.Size(122, 24);
            this.dbCheckBoxPortEnable.TabIndex = 0;
            this.dbCheckBoxPortEnable.Text = "Enable";
            this.dbCheckBoxPortEnable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.dbCheckBoxPortEnable.UseVisualStyleBackColor = true;
            // 
            // UserControlSerialPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panelPort);
            this.Name = "UserControlSerialPort";
            this.Size = new System.Drawing.Size(401, 263);
            this.panelPort.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelPortFraming.ResumeLayout(false);
            this.panelPortBaudRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).EndInit();
            this.panelPortName.ResumeLayout(false);
            this.panelPortName.PerformLayout();
            this.panelPortEnable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelPort;
        private System.Windows.Forms.Panel panel1;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPortUsage;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortUsage;
        private System.Windows.Forms.Panel panelPortFraming;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPortFraming;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortFraming;
        private System.Windows.Forms.Panel panelPortBaudRate;
        private System.Windows.Forms.NumericUpDown numericUpDownPortBaudRate;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPortBaudRate;
        private System.Windows.Forms.Panel panelPortName;
        private System.Windows.Forms.TextBox textBoxPortName;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollName;
        private System.Windows.Forms.Panel panelPortEnable;
        private Mibedor.ICE.MFC.Decorations.DbCheckBox dbCheckBoxPortEnable;
    }
}
