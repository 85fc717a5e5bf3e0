namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    partial class UserControlSerialPort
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
            this.panelPortEnable = new System.Windows.Forms.Panel();
            this.dbCheckBoxPortEnable = new Mibedor.ICE.MFC.Decorations.DbCheckBox();
            this.panelPort.SuspendLayout();
            this.panelSlaveAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).BeginInit();
            this.panelParity.SuspendLayout();
            this.panelPortUsage.SuspendLayout();
            this.panelPortFraming.SuspendLayout();
            this.panelPortBaudRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).BeginInit();
            this.panelPortName.SuspendLayout();
            this.panelPortEnable.SuspendLayout();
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
            this.panelPort.Controls.Add(this.panelPortEnable);
            this.panelPort.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPort.Location = new System.Drawing.Point(0, 0);
            this.panelPort.Name = "panelPort";
            this.panelPort.Size = new System.Drawing.Size(291, 263);
            this.panelPort.TabIndex = 17;
            // 
            // checkBox2StopBits
            // 
            this.checkBox2StopBits.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBox2StopBits.Location = new System.Drawing.Point(0, 168);
            this.checkBox2StopBits.Name = "checkBox2StopBits";
            this.checkBox2StopBits.Size = new System.Drawing.Size(291, 24);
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
            this.panelSlaveAddress.Location = new System.Drawing.Point(0, 144);
            this.panelSlaveAddress.Name = "panelSlaveAddress";
            this.panelSlaveAddress.Size = new System.Drawing.Size(291, 24);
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
            this.numericUpDownSlaveAddress.Size = new System.Drawing.Size(154, 20);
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
            this.panelParity.Location = new System.Drawing.Point(0, 120);
            this.panelParity.Name = "panelParity";
            this.panelParity.Size = new System.Drawing.Size(291, 24);
            this.panelParity.TabIndex = 22;
            // 
            // dbComboBoxParity
            // 
            this.dbComboBoxParity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxParity.FormattingEnabled = true;
            this.dbComboBoxParity.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxParity.Name = "dbComboBoxParity";
            this.dbComboBoxParity.ObjectID = -1;
            this.dbComboBoxParity.Size = new System.Drawing.Size(154, 21);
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
            this.panelPortUsage.Location = new System.Drawing.Point(0, 96);
            this.panelPortUsage.Name = "panelPortUsage";
            this.panelPortUsage.Size = new System.Drawing.Size(291, 24);
            this.panelPortUsage.TabIndex = 21;
            // 
            // dbComboBoxPortUsage
            // 
            this.dbComboBoxPortUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortUsage.FormattingEnabled = true;
            this.dbComboBoxPortUsage.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxPortUsage.Name = "dbComboBoxPortUsage";
            this.dbComboBoxPortUsage.ObjectID = -1;
            this.dbComboBoxPortUsage.Size = new System.Drawing.Size(154, 21);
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
            this.panelPortFraming.Location = new System.Drawing.Point(0, 72);
            this.panelPortFraming.Name = "panelPortFraming";
            this.panelPortFraming.Size = new System.Drawing.Size(291, 24);
            this.panelPortFraming.TabIndex = 20;
            // 
            // dbComboBoxPortFraming
            // 
            this.dbComboBoxPortFraming.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPortFraming.FormattingEnabled = true;
            this.dbComboBoxPortFraming.Location = new System.Drawing.Point(133, 0);
            this.dbComboBoxPortFraming.Name = "dbComboBoxPortFraming";
            this.dbComboBoxPortFraming.ObjectID = -1;
            this.dbComboBoxPortFraming.Size = new System.Drawing.Size(154, 21);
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
            this.panelPortBaudRate.Location = new System.Drawing.Point(0, 48);
            this.panelPortBaudRate.Name = "panelPortBaudRate";
            this.panelPortBaudRate.Size = new System.Drawing.Size(291, 24);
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
            this.numericUpDownPortBaudRate.Size = new System.Drawing.Size(154, 20);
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
            this.panelPortName.Location = new System.Drawing.Point(0, 24);
            this.panelPortName.Name = "panelPortName";
            this.panelPortName.Size = new System.Drawing.Size(291, 24);
            this.panelPortName.TabIndex = 17;
            // 
            // textBoxPortName
            // 
            this.textBoxPortName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPortName.Location = new System.Drawing.Point(133, 0);
            this.textBoxPortName.MaxLength = 12;
            this.textBoxPortName.Name = "textBoxPortName";
            this.textBoxPortName.Size = new System.Drawing.Size(154, 20);
            this.textBoxPortName.TabIndex = 1;
            this.textBoxPortName.TextChanged += new System.EventHandler(this.textBoxPortName_TextChanged);
            // 
            // dbLabelPollName
            // 
            this.dbLabelPollName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollName.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollName.Name = "dbLabelPollName";
            this.dbLabelPollName.ObjectID = 436;
            this.dbLabelPollName.Size = new System.Drawing.Size(133, 20);
            this.dbLabelPollName.TabIndex = 0;
            this.dbLabelPollName.Text = "Name";
            // 
            // panelPortEnable
            // 
            this.panelPortEnable.Controls.Add(this.dbCheckBoxPortEnable);
            this.panelPortEnable.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPortEnable.Location = new System.Drawing.Point(0, 0);
            this.panelPortEnable.Name = "panelPortEnable";
            this.panelPortEnable.Size = new System.Drawing.Size(291, 24);
            this.panelPortEnable.TabIndex = 19;
            // 
            // dbCheckBoxPortEnable
            // 
            this.dbCheckBoxPortEnable.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbCheckBoxPortEnable.Location = new System.Drawing.Point(0, 0);
            this.dbCheckBoxPortEnable.Name = "dbCheckBoxPortEnable";
            this.dbCheckBoxPortEnable.ObjectID = 438;
            this.dbCheckBoxPortEnable.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dbCheckBoxPortEnable.Size = new System.Drawing.Size(148, 24);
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
            this.panelSlaveAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).EndInit();
            this.panelParity.ResumeLayout(false);
            this.panelPortUsage.ResumeLayout(false);
            this.panelPortFraming.ResumeLayout(false);
            this.panelPortBaudRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPortBaudRate)).EndInit();
            this.panelPortName.ResumeLayout(false);
            this.panelPortName.PerformLayout();
            this.panelPortEnable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
