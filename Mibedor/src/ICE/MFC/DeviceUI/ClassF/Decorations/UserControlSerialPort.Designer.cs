namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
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
            this.checkBox2StopBits = new System.Windows.Forms.CheckBox();
            this.panelSlaveAddress = new System.Windows.Forms.Panel();
            this.numericUpDownSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabelSlaveAddress = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelParity = new System.Windows.Forms.Panel();
            this.dbComboBoxParity = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPortUsage = new System.Windows.Forms.Panel();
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
            this.labelBoardName = new System.Windows.Forms.Label();
            this.panelPort.SuspendLayout();
            this.panelSlaveAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).BeginInit();
            this.panelParity.SuspendLayout();
            this.panelPortUsage.SuspendLayout();
            this.panelPortFraming.SuspendLayout();
            this.panelPortBaudRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).BeginInit();
            this.panelPortName.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPort
            // 
            this.panelPort.Controls.Add(this.checkBox2StopBits);
            this.panelPort.Controls.Add(this.panelSlaveAddress);
            this.panelPort.Controls.Add(this.panelParity);
            this.panelPort.Controls.Add(this.panelPortUsage);
            this.panelPort.Controls.Add(this.panelPortFraming);
            this.panelPort.Controls.Add(this.panelPortBaudRate);
            this.panelPort.Controls.Add(this.panelPortName);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPort.Location = new System.Drawing.Point(0, 23);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(240, 172);
            this.panelPort.TabIndex = 17;
            // 
            // checkBox2StopBits
            // 
            this.checkBox2StopBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox2StopBits.Location = new System.Drawing.Point(0, 144);
            this.checkBox2StopBits.Name = "checkBox2StopBits";
            this.checkBox2StopBits.Size = new System.Drawing.Size(240, 28);
            this.checkBox2StopBits.TabIndex = 23;
            this.checkBox2StopBits.Text = "Use 2 Stopbits";
            this.checkBox2StopBits.UseVisualStyleBackColor = true;
            // 
            // panelSlaveAddress
            // 
            this.panelSlaveAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSlaveAddress.Controls.Add(this.numericUpDownSlaveAddress);
            this.panelSlaveAddress.Controls.Add(this.dbLabelSlaveAddress);
            this.panelSlaveAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSlaveAddress.Location = new System.Drawing.Point(0, 120);
            this.panelSlaveAddress.Name = "panelSlaveAddress";
            this.panelSlaveAddress.Size = new System.Drawing.Size(240, 24);
            this.panelSlaveAddress.TabIndex = 24;
            this.panelSlaveAddress.Visible = false;
            // 
            // numericUpDownSlaveAddress
            // 
            this.numericUpDownSlaveAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownSlaveAddress.Location = new System.Drawing.Point(133, 0);
            this.numericUpDownSlaveAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Name = "numericUpDownSlaveAddress";
            this.numericUpDownSlaveAddress.Size = new System.Drawing.Size(103, 20);
            this.numericUpDownSlaveAddress.TabIndex = 2;
            this.numericUpDownSlaveAddress.ValueChanged += new System.EventHandler(this.numericUpDownSlaveAddress_ValueChanged);
            // 
            // dbLabelSlaveAddress
            // 
            this.dbLabelSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelSlaveAddress.Location = new System.Drawing.Point(0, 0);
            this.dbLabelSlaveAddress.Name = "dbLabelSlaveAddress";
            this.dbLabelSlaveAddress.ObjectID = 743;
            this.dbLabelSlaveAddress.Size = new System.Drawing.Size(133, 20);
            this.dbLabelSlaveAddress.TabIndex = 0;
            this.dbLabelSlaveAddress.Text = "Design";
            // 
            // panelParity
            // 
            this.panelParity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelParity.Controls.Add(this.dbComboBoxParity);
            this.panelParity.Controls.Add(this.dbLabel1);
            this.panelParity.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParity.Location = new System.Drawing.Point(0, 96);
            this.panelParity.Name = "panelParity";
            this.panelParity.Size = new System.Drawing.Size(240, 24);
            this.panelParity.TabIndex = 22;
            // 
            // dbComboBoxParity
            // 
            this.dbComboBoxParity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxParity.FormattingEnabled = true;
            this.dbComboBoxParity.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxParity.Name = "dbComboBoxParity";
            this.dbComboBoxParity.ObjectID = -1;
            this.dbComboBoxParity.Size = new System.Drawing.Size(103, 21);
            this.dbComboBoxParity.TabIndex = 1;
            // 
            // dbLabel1
            // 
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 455;
            this.dbLabel1.Size = new System.Drawing.Size(133, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Parity";
            // 
            // panelPortUsage
            // 
            this.panelPortUsage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortUsage.Controls.Add(this.dbComboBoxPortUsage);
            this.panelPortUsage.Controls.Add(this.dbLabelPortUsage);
            this.panelPortUsage.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortUsage.Location = new System.Drawing.Point(0, 72);
            this.panelPortUsage.Name = "panelPortUsage";
            this.panelPortUsage.Size = new System.Drawing.Size(240, 24);
            this.panelPortUsage.TabIndex = 21;
            // 
            // dbComboBoxPortUsage
            // 
            this.dbComboBoxPortUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortUsage.FormattingEnabled = true;
            this.dbComboBoxPortUsage.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxPortUsage.Name = "dbComboBoxPortUsage";
            this.dbComboBoxPortUsage.ObjectID = -1;
            this.dbComboBoxPortUsage.Size = new System.Drawing.Size(103, 21);
            this.dbComboBoxPortUsage.TabIndex = 1;
            // 
            // dbLabelPortUsage
            // 
            this.dbLabelPortUsage.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortUsage.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortUsage.Name = "dbLabelPortUsage";
            this.dbLabelPortUsage.ObjectID = 455;
            this.dbLabelPortUsage.Size = new System.Drawing.Size(133, 20);
            this.dbLabelPortUsage.TabIndex = 0;
            this.dbLabelPortUsage.Text = "Usage";
            // 
            // panelPortFraming
            // 
            this.panelPortFraming.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortFraming.Controls.Add(this.dbComboBoxPortFraming);
            this.panelPortFraming.Controls.Add(this.dbLabelPortFraming);
            this.panelPortFraming.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortFraming.Location = new System.Drawing.Point(0, 48);
            this.panelPortFraming.Name = "panelPortFraming";
            this.panelPortFraming.Size = new System.Drawing.Size(240, 24);
            this.panelPortFraming.TabIndex = 20;
            // 
            // dbComboBoxPortFraming
            // 
            this.dbComboBoxPortFraming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortFraming.FormattingEnabled = true;
            this.dbComboBoxPortFraming.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxPortFraming.Name = "dbComboBoxPortFraming";
            this.dbComboBoxPortFraming.ObjectID = -1;
            this.dbComboBoxPortFraming.Size = new System.Drawing.Size(103, 21);
            this.dbComboBoxPortFraming.TabIndex = 1;
            // 
            // dbLabelPortFraming
            // 
            this.dbLabelPortFraming.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPortFraming.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPortFraming.Name = "dbLabelPortFraming";
            this.dbLabelPortFraming.ObjectID = 453;
            this.dbLabelPortFraming.Size = new System.Drawing.Size(133, 20);
            this.dbLabelPortFraming.TabIndex = 0;
            this.dbLabelPortFraming.Text = "Framing";
            // 
            // panelPortBaudRate
            // 
            this.panelPortBaudRate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortBaudRate.Controls.Add(this.numericUpDownPortBaudRate);
            this.panelPortBaudRate.Controls.Add(this.dbLabelPortBaudRate);
            this.panelPortBaudRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortBaudRate.Location = new System.Drawing.Point(0, 24);
            this.panelPortBaudRate.Name = "panelPortBaudRate";
            this.panelPortBaudRate.Size = new System.Drawing.Size(240, 24);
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
            this.numericUpDownPortBaudRate.Location = new System.Drawing.Point(133, 0);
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
            this.numericUpDownPortBaudRate.Size = new System.Drawing.Size(103, 20);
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
            this.dbLabelPortBaudRate.Size = new System.Drawing.Size(133, 20);
            this.dbLabelPortBaudRate.TabIndex = 0;
            this.dbLabelPortBaudRate.Text = "Baud Rate";
            // 
            // panelPortName
            // 
            this.panelPortName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPortName.Controls.Add(this.textBoxPortName);
            this.panelPortName.Controls.Add(this.dbLabelPollName);
            this.panelPortName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortName.Location = new System.Drawing.Point(0, 0);
            this.panelPortName.Name = "panelPortName";
            this.panelPortName.Size = new System.Drawing.Size(240, 24);
            this.panelPortName.TabIndex = 17;
            // 
            // textBoxPortName
            // 
            this.textBoxPortName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPortName.Location = new System.Drawing.Point(85, 0);
            this.textBoxPortName.MaxLength = 12;
            this.textBoxPortName.Name = "textBoxPortName";
            this.textBoxPortName.Size = new System.Drawing.Size(151, 20);
            this.textBoxPortName.TabIndex = 1;
            this.textBoxPortName.TextChanged += new System.EventHandler(this.textBoxPortName_TextChanged);
            // 
            // dbLabelPollName
            // 
            this.dbLabelPollName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollName.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollName.Name = "dbLabelPollName";
            this.dbLabelPollName.ObjectID = 436;
            this.dbLabelPollName.Size = new System.Drawing.Size(85, 20);
            this.dbLabelPollName.TabIndex = 0;
            this.dbLabelPollName.Text = "Name";
            // 
            // labelBoardName
            // 
            this.labelBoardName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBoardName.Location = new System.Drawing.Point(0, 0);
            this.labelBoardName.Name = "labelBoardName";
            this.labelBoardName.Size = new System.Drawing.Size(240, 23);
            this.labelBoardName.TabIndex = 18;
            this.labelBoardName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserControlSerialPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.panelPort);
            this.Controls.Add(this.labelBoardName);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "UserControlSerialPort";
            this.Size = new System.Drawing.Size(240, 196);
            this.panelPort.ResumeLayout(false);
            this.panelSlaveAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).EndInit();
            this.panelParity.ResumeLayout(false);
            this.panelPortUsage.ResumeLayout(false);
            this.panelPortFraming.ResumeLayout(false);
            this.panelPortBaudRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).EndInit();
            this.panelPortName.ResumeLayout(false);
            this.panelPortName.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelPort;
        private System.Windows.Forms.Panel panelPortUsage;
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
        private System.Windows.Forms.CheckBox checkBox2StopBits;
        private System.Windows.Forms.Panel panelParity;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxParity;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
        private System.Windows.Forms.Panel panelSlaveAddress;
        private System.Windows.Forms.NumericUpDown numericUpDownSlaveAddress;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelSlaveAddress;
        private System.Windows.Forms.Label labelBoardName;
    }
}
