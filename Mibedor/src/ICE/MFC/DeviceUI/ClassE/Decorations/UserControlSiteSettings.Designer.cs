namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    partial class UserControlSiteSettings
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
            this.numericUpDownSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonReadSiteID = new System.Windows.Forms.Button();
            this.buttonSetSiteID = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.numericUpDownNetSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabelNetSlaveAddress = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboBoxNetPortUsage = new System.Windows.Forms.ComboBox();
            this.dbLabel4 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNetSlaveAddress)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.numericUpDownSlaveAddress);
            this.panel1.Controls.Add(this.dbLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 24);
            this.panel1.TabIndex = 25;
            // 
            // numericUpDownSlaveAddress
            // 
            this.numericUpDownSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownSlaveAddress.Location = new System.Drawing.Point(153, 0);
            this.numericUpDownSlaveAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Name = "numericUpDownSlaveAddress";
            this.numericUpDownSlaveAddress.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownSlaveAddress.TabIndex = 2;
            this.numericUpDownSlaveAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dbLabel1
            // 
            this.dbLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 744;
            this.dbLabel1.Size = new System.Drawing.Size(153, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Design";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.buttonReadSiteID);
            this.panel2.Controls.Add(this.buttonSetSiteID);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.dbLabel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(498, 24);
            this.panel2.TabIndex = 26;
            // 
            // buttonReadSiteID
            // 
            this.buttonReadSiteID.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonReadSiteID.Location = new System.Drawing.Point(377, 0);
            this.buttonReadSiteID.Name = "buttonReadSiteID";
            this.buttonReadSiteID.Size = new System.Drawing.Size(112, 20);
            this.buttonReadSiteID.TabIndex = 3;
            this.buttonReadSiteID.Text = "Read Site ID";
            this.buttonReadSiteID.UseVisualStyleBackColor = true;
            this.buttonReadSiteID.Click += new System.EventHandler(this.buttonReadSiteID_Click);
            // 
            // buttonSetSiteID
            // 
            this.buttonSetSiteID.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonSetSiteID.Location = new System.Drawing.Point(265, 0);
            this.buttonSetSiteID.Name = "buttonSetSiteID";
            this.buttonSetSiteID.Size = new System.Drawing.Size(112, 20);
            this.buttonSetSiteID.TabIndex = 2;
            this.buttonSetSiteID.Text = "Set Site ID";
            this.buttonSetSiteID.UseVisualStyleBackColor = true;
            this.buttonSetSiteID.Click += new System.EventHandler(this.buttonSetSiteID_Click);
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBox1.Location = new System.Drawing.Point(153, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(112, 20);
            this.textBox1.TabIndex = 1;
            // 
            // dbLabel2
            // 
            this.dbLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel2.Location = new System.Drawing.Point(0, 0);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = 745;
            this.dbLabel2.Size = new System.Drawing.Size(153, 20);
            this.dbLabel2.TabIndex = 0;
            this.dbLabel2.Text = "Design";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.numericUpDownNetSlaveAddress);
            this.panel3.Controls.Add(this.dbLabelNetSlaveAddress);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 48);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(498, 24);
            this.panel3.TabIndex = 27;
            // 
            // numericUpDownNetSlaveAddress
            // 
            this.numericUpDownNetSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.numericUpDownNetSlaveAddress.Location = new System.Drawing.Point(153, 0);
            this.numericUpDownNetSlaveAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownNetSlaveAddress.Name = "numericUpDownNetSlaveAddress";
            this.numericUpDownNetSlaveAddress.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownNetSlaveAddress.TabIndex = 2;
            this.numericUpDownNetSlaveAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNetSlaveAddress.ValueChanged += new System.EventHandler(this.numericUpDownNetSlaveAddress_ValueChanged);
            // 
            // dbLabelNetSlaveAddress
            // 
            this.dbLabelNetSlaveAddress.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabelNetSlaveAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelNetSlaveAddress.Location = new System.Drawing.Point(0, 0);
            this.dbLabelNetSlaveAddress.Name = "dbLabelNetSlaveAddress";
            this.dbLabelNetSlaveAddress.ObjectID = 747;
            this.dbLabelNetSlaveAddress.Size = new System.Drawing.Size(153, 20);
            this.dbLabelNetSlaveAddress.TabIndex = 0;
            this.dbLabelNetSlaveAddress.Text = "Design";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.comboBoxNetPortUsage);
            this.panel4.Controls.Add(this.dbLabel4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 72);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(498, 24);
            this.panel4.TabIndex = 28;
            // 
            // comboBoxNetPortUsage
            // 
            this.comboBoxNetPortUsage.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxNetPortUsage.FormattingEnabled = true;
            this.comboBoxNetPortUsage.Location = new System.Drawing.Point(153, 0);
            this.comboBoxNetPortUsage.Name = "comboBoxNetPortUsage";
            this.comboBoxNetPortUsage.Size = new System.Drawing.Size(161, 21);
            this.comboBoxNetPortUsage.TabIndex = 1;
            // 
            // dbLabel4
            // 
            this.dbLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.dbLabel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel4.Location = new System.Drawing.Point(0, 0);
            this.dbLabel4.Name = "dbLabel4";
            this.dbLabel4.ObjectID = 748;
            this.dbLabel4.Size = new System.Drawing.Size(153, 20);
            this.dbLabel4.TabIndex = 0;
            this.dbLabel4.Text = "Design";
            // 
            // UserControlSiteSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "UserControlSiteSettings";
            this.Size = new System.Drawing.Size(498, 103);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNetSlaveAddress)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown numericUpDownSlaveAddress;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox1;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel2;
        private System.Windows.Forms.Button buttonSetSiteID;
        private System.Windows.Forms.Button buttonReadSiteID;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.NumericUpDown numericUpDownNetSlaveAddress;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelNetSlaveAddress;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox comboBoxNetPortUsage;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel4;
    }
}
