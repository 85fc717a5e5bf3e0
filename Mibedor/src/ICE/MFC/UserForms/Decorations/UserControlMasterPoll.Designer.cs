namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    partial class UserControlMasterPoll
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("#1");
            this.panelRegister = new System.Windows.Forms.Panel();
            this.labelErrorText = new System.Windows.Forms.Label();
            this.comboBoxRegDataType = new System.Windows.Forms.ComboBox();
            this.dbLabelRegDataType = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBoxRegName = new System.Windows.Forms.TextBox();
            this.dbLabelRegName = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.labelRegTitle = new System.Windows.Forms.Label();
            this.textBoxPollName = new System.Windows.Forms.TextBox();
            this.panelPollAddress = new System.Windows.Forms.Panel();
            this.numericUpDownPollAddress = new System.Windows.Forms.NumericUpDown();
            this.dbLabelPollAddress = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPollFirst = new System.Windows.Forms.Panel();
            this.textBoxPollFirst = new System.Windows.Forms.TextBox();
            this.dbLabelPollFirst = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPollProtocol = new System.Windows.Forms.Panel();
            this.dbComboBoxPollProtocol = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.dbLabelPollProtocol = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.checkBoxRevReg = new System.Windows.Forms.CheckBox();
            this.panelPollName = new System.Windows.Forms.Panel();
            this.dbLabelPollName = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPollCount = new System.Windows.Forms.Panel();
            this.numericUpDownPollCount = new System.Windows.Forms.NumericUpDown();
            this.dbLabelPollCount = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelPoll = new System.Windows.Forms.Panel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panelPollPort = new System.Windows.Forms.Panel();
            this.dbComboBoxPorts = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listViewTriggers = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panelRegister.SuspendLayout();
            this.panelPollAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollAddress)).BeginInit();
            this.panelPollFirst.SuspendLayout();
            this.panelPollProtocol.SuspendLayout();
            this.panelPollName.SuspendLayout();
            this.panelPollCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollCount)).BeginInit();
            this.panelPoll.SuspendLayout();
            this.panelPollPort.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRegister
            // 
            this.panelRegister.Controls.Add(this.labelErrorText);
            this.panelRegister.Controls.Add(this.comboBoxRegDataType);
            this.panelRegister.Controls.Add(this.dbLabelRegDataType);
            this.panelRegister.Controls.Add(this.textBoxRegName);
            this.panelRegister.Controls.Add(this.dbLabelRegName);
            this.panelRegister.Controls.Add(this.labelRegTitle);
            this.panelRegister.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelRegister.Location = new System.Drawing.Point(266, 0);
            this.panelRegister.Name = "panelRegister";
            this.panelRegister.Size = new System.Drawing.Size(210, 462);
            this.panelRegister.TabIndex = 0;
            // 
            // labelErrorText
            // 
            this.labelErrorText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelErrorText.Location = new System.Drawing.Point(6, 178);
            this.labelErrorText.Name = "labelErrorText";
            this.labelErrorText.Size = new System.Drawing.Size(198, 278);
            this.labelErrorText.TabIndex = 4;
            // 
            // comboBoxRegDataType
            // 
            this.comboBoxRegDataType.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxRegDataType.FormattingEnabled = true;
            this.comboBoxRegDataType.Location = new System.Drawing.Point(0, 89);
            this.comboBoxRegDataType.Name = "comboBoxRegDataType";
            this.comboBoxRegDataType.Size = new System.Drawing.Size(210, 21);
            this.comboBoxRegDataType.TabIndex = 4;
            this.comboBoxRegDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxRegDataType_SelectedIndexChanged);
            // 
            // dbLabelRegDataType
            // 
            this.dbLabelRegDataType.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelRegDataType.Location = new System.Drawing.Point(0, 66);
            this.dbLabelRegDataType.Name = "dbLabelRegDataType";
            this.dbLabelRegDataType.ObjectID = 451;
            this.dbLabelRegDataType.Size = new System.Drawing.Size(210, 23);
            this.dbLabelRegDataType.TabIndex = 3;
            this.dbLabelRegDataType.Text = "Data Options";
            // 
            // textBoxRegName
            // 
            this.textBoxRegName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRegName.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxRegName.Location = new System.Drawing.Point(0, 46);
            this.textBoxRegName.MaxLength = 16;
            this.textBoxRegName.Name = "textBoxRegName";
            this.textBoxRegName.Size = new System.Drawing.Size(210, 20);
            this.textBoxRegName.TabIndex = 2;
            this.textBoxRegName.TextChanged += new System.EventHandler(this.textBoxRegName_TextChanged);
            this.textBoxRegName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRegName_KeyDown);
            // 
            // dbLabelRegName
            // 
            this.dbLabelRegName.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelRegName.Location = new System.Drawing.Point(0, 23);
            this.dbLabelRegName.Name = "dbLabelRegName";
            this.dbLabelRegName.ObjectID = 448;
            this.dbLabelRegName.Size = new System.Drawing.Size(210, 23);
            this.dbLabelRegName.TabIndex = 1;
            this.dbLabelRegName.Text = "Name";
            // 
            // labelRegTitle
            // 
            this.labelRegTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelRegTitle.Location = new System.Drawing.Point(0, 0);
            this.labelRegTitle.Name = "labelRegTitle";
            this.labelRegTitle.Size = new System.Drawing.Size(210, 23);
            this.labelRegTitle.TabIndex = 0;
            this.labelRegTitle.Text = "Register Title";
            // 
            // textBoxPollName
            // 
            this.textBoxPollName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPollName.Location = new System.Drawing.Point(51, 0);
            this.textBoxPollName.MaxLength = 16;
            this.textBoxPollName.Name = "textBoxPollName";
            this.textBoxPollName.Size = new System.Drawing.Size(206, 20);
            this.textBoxPollName.TabIndex = 2;
            this.textBoxPollName.TextChanged += new System.EventHandler(this.textBoxPollName_TextChanged);
            // 
            // panelPollAddress
            // 
            this.panelPollAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollAddress.Controls.Add(this.numericUpDownPollAddress);
            this.panelPollAddress.Controls.Add(this.dbLabelPollAddress);
            this.panelPollAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollAddress.Location = new System.Drawing.Point(0, 72);
            this.panelPollAddress.Name = "panelPollAddress";
            this.panelPollAddress.Size = new System.Drawing.Size(261, 24);
            this.panelPollAddress.TabIndex = 6;
            // 
            // numericUpDownPollAddress
            // 
            this.numericUpDownPollAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownPollAddress.Location = new System.Drawing.Point(187, 0);
            this.numericUpDownPollAddress.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.numericUpDownPollAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPollAddress.Name = "numericUpDownPollAddress";
            this.numericUpDownPollAddress.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownPollAddress.TabIndex = 8;
            this.numericUpDownPollAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // dbLabelPollAddress
            // 
            this.dbLabelPollAddress.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollAddress.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollAddress.Name = "dbLabelPollAddress";
            this.dbLabelPollAddress.ObjectID = 444;
            this.dbLabelPollAddress.Size = new System.Drawing.Size(187, 20);
            this.dbLabelPollAddress.TabIndex = 7;
            this.dbLabelPollAddress.Text = "Address";
            this.dbLabelPollAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPollFirst
            // 
            this.panelPollFirst.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollFirst.Controls.Add(this.textBoxPollFirst);
            this.panelPollFirst.Controls.Add(this.dbLabelPollFirst);
            this.panelPollFirst.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollFirst.Location = new System.Drawing.Point(0, 96);
            this.panelPollFirst.Name = "panelPollFirst";
            this.panelPollFirst.Size = new System.Drawing.Size(261, 24);
            this.panelPollFirst.TabIndex = 9;
            // 
            // textBoxPollFirst
            // 
            this.textBoxPollFirst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPollFirst.Location = new System.Drawing.Point(164, 0);
            this.textBoxPollFirst.Name = "textBoxPollFirst";
            this.textBoxPollFirst.Size = new System.Drawing.Size(93, 20);
            this.textBoxPollFirst.TabIndex = 11;
            this.textBoxPollFirst.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPollFirst_KeyDown);
            this.textBoxPollFirst.Leave += new System.EventHandler(this.textBoxPollFirst_Leave);
            // 
            // dbLabelPollFirst
            // 
            this.dbLabelPollFirst.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollFirst.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollFirst.Name = "dbLabelPollFirst";
            this.dbLabelPollFirst.ObjectID = 445;
            this.dbLabelPollFirst.Size = new System.Drawing.Size(164, 20);
            this.dbLabelPollFirst.TabIndex = 10;
            this.dbLabelPollFirst.Text = "First";
            this.dbLabelPollFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPollProtocol
            // 
            this.panelPollProtocol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollProtocol.Controls.Add(this.dbComboBoxPollProtocol);
            this.panelPollProtocol.Controls.Add(this.dbLabelPollProtocol);
            this.panelPollProtocol.Controls.Add(this.checkBoxRevReg);
            this.panelPollProtocol.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollProtocol.Location = new System.Drawing.Point(0, 48);
            this.panelPollProtocol.Name = "panelPollProtocol";
            this.panelPollProtocol.Size = new System.Drawing.Size(261, 24);
            this.panelPollProtocol.TabIndex = 3;
            // 
            // dbComboBoxPollProtocol
            // 
            this.dbComboBoxPollProtocol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPollProtocol.FormattingEnabled = true;
            this.dbComboBoxPollProtocol.Location = new System.Drawing.Point(61, 0);
            this.dbComboBoxPollProtocol.Name = "dbComboBoxPollProtocol";
            this.dbComboBoxPollProtocol.ObjectID = -1;
            this.dbComboBoxPollProtocol.Size = new System.Drawing.Size(127, 21);
            this.dbComboBoxPollProtocol.TabIndex = 5;
            this.dbComboBoxPollProtocol.SelectedIndexChanged += new System.EventHandler(this.dbComboBoxPollProtocol_SelectedIndexChanged);
            // 
            // dbLabelPollProtocol
            // 
            this.dbLabelPollProtocol.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollProtocol.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollProtocol.Name = "dbLabelPollProtocol";
            this.dbLabelPollProtocol.ObjectID = 213;
            this.dbLabelPollProtocol.Size = new System.Drawing.Size(61, 20);
            this.dbLabelPollProtocol.TabIndex = 4;
            this.dbLabelPollProtocol.Text = "Protocol";
            this.dbLabelPollProtocol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxRevReg
            // 
            this.checkBoxRevReg.AutoSize = true;
            this.checkBoxRevReg.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkBoxRevReg.Location = new System.Drawing.Point(188, 0);
            this.checkBoxRevReg.Name = "checkBoxRevReg";
            this.checkBoxRevReg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxRevReg.Size = new System.Drawing.Size(69, 20);
            this.checkBoxRevReg.TabIndex = 6;
            this.checkBoxRevReg.Text = "Rev.Reg";
            this.checkBoxRevReg.UseVisualStyleBackColor = true;
            this.checkBoxRevReg.Visible = false;
            // 
            // panelPollName
            // 
            this.panelPollName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollName.Controls.Add(this.textBoxPollName);
            this.panelPollName.Controls.Add(this.dbLabelPollName);
            this.panelPollName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollName.Location = new System.Drawing.Point(0, 0);
            this.panelPollName.Name = "panelPollName";
            this.panelPollName.Size = new System.Drawing.Size(261, 24);
            this.panelPollName.TabIndex = 0;
            // 
            // dbLabelPollName
            // 
            this.dbLabelPollName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollName.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollName.Name = "dbLabelPollName";
            this.dbLabelPollName.ObjectID = 443;
            this.dbLabelPollName.Size = new System.Drawing.Size(51, 20);
            this.dbLabelPollName.TabIndex = 1;
            this.dbLabelPollName.Text = "Design";
            this.dbLabelPollName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPollCount
            // 
            this.panelPollCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollCount.Controls.Add(this.numericUpDownPollCount);
            this.panelPollCount.Controls.Add(this.dbLabelPollCount);
            this.panelPollCount.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollCount.Location = new System.Drawing.Point(0, 120);
            this.panelPollCount.Name = "panelPollCount";
            this.panelPollCount.Size = new System.Drawing.Size(261, 24);
            this.panelPollCount.TabIndex = 12;
            // 
            // numericUpDownPollCount
            // 
            this.numericUpDownPollCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownPollCount.Location = new System.Drawing.Point(164, 0);
            this.numericUpDownPollCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPollCount.Name = "numericUpDownPollCount";
            this.numericUpDownPollCount.Size = new System.Drawing.Size(93, 20);
            this.numericUpDownPollCount.TabIndex = 14;
            this.numericUpDownPollCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPollCount.ValueChanged += new System.EventHandler(this.numericUpDownPollCount_ValueChanged);
            // 
            // dbLabelPollCount
            // 
            this.dbLabelPollCount.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelPollCount.Location = new System.Drawing.Point(0, 0);
            this.dbLabelPollCount.Name = "dbLabelPollCount";
            this.dbLabelPollCount.ObjectID = 446;
            this.dbLabelPollCount.Size = new System.Drawing.Size(164, 20);
            this.dbLabelPollCount.TabIndex = 13;
            this.dbLabelPollCount.Text = "Count";
            this.dbLabelPollCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelPoll
            // 
            this.panelPoll.Controls.Add(this.listView1);
            this.panelPoll.Controls.Add(this.panelPollCount);
            this.panelPoll.Controls.Add(this.panelPollFirst);
            this.panelPoll.Controls.Add(this.panelPollAddress);
            this.panelPoll.Controls.Add(this.panelPollProtocol);
            this.panelPoll.Controls.Add(this.panelPollPort);
            this.panelPoll.Controls.Add(this.panelPollName);
            this.panelPoll.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPoll.Location = new System.Drawing.Point(0, 0);
            this.panelPoll.Name = "panelPoll";
            this.panelPoll.Size = new System.Drawing.Size(261, 462);
            this.panelPoll.TabIndex = 5;
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 144);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(261, 318);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Alias";
            this.columnHeader3.Width = 55;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Data Type";
            this.columnHeader5.Width = 102;
            // 
            // panelPollPort
            // 
            this.panelPollPort.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPollPort.Controls.Add(this.dbComboBoxPorts);
            this.panelPollPort.Controls.Add(this.dbLabel1);
            this.panelPollPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPollPort.Location = new System.Drawing.Point(0, 24);
            this.panelPollPort.Name = "panelPollPort";
            this.panelPollPort.Size = new System.Drawing.Size(261, 24);
            this.panelPollPort.TabIndex = 13;
            // 
            // dbComboBoxPorts
            // 
            this.dbComboBoxPorts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbComboBoxPorts.FormattingEnabled = true;
            this.dbComboBoxPorts.Location = new System.Drawing.Point(61, 0);
            this.dbComboBoxPorts.Name = "dbComboBoxPorts";
            this.dbComboBoxPorts.ObjectID = -1;
            this.dbComboBoxPorts.Size = new System.Drawing.Size(196, 21);
            this.dbComboBoxPorts.TabIndex = 5;
            // 
            // dbLabel1
            // 
            this.dbLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 419;
            this.dbLabel1.Size = new System.Drawing.Size(61, 20);
            this.dbLabel1.TabIndex = 4;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.splitter1.Location = new System.Drawing.Point(261, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 462);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // listViewTriggers
            // 
            this.listViewTriggers.BackColor = System.Drawing.Color.Black;
            this.listViewTriggers.CheckBoxes = true;
            this.listViewTriggers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewTriggers.ForeColor = System.Drawing.Color.White;
            this.listViewTriggers.HideSelection = false;
            listViewItem1.Checked = true;
            listViewItem1.StateImageIndex = 1;
            this.listViewTriggers.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listViewTriggers.LabelEdit = true;
            this.listViewTriggers.Location = new System.Drawing.Point(476, 0);
            this.listViewTriggers.Name = "listViewTriggers";
            this.listViewTriggers.Size = new System.Drawing.Size(281, 462);
            this.listViewTriggers.TabIndex = 0;
            this.listViewTriggers.UseCompatibleStateImageBehavior = false;
            this.listViewTriggers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Poll Count";
            this.columnHeader1.Width = 79;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Event";
            this.columnHeader2.Width = 196;
            // 
            // UserControlMasterPoll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.listViewTriggers);
            this.Controls.Add(this.panelRegister);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelPoll);
            this.Name = "UserControlMasterPoll";
            this.Size = new System.Drawing.Size(757, 462);
            this.panelRegister.ResumeLayout(false);
            this.panelRegister.PerformLayout();
            this.panelPollAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollAddress)).EndInit();
            this.panelPollFirst.ResumeLayout(false);
            this.panelPollFirst.PerformLayout();
            this.panelPollProtocol.ResumeLayout(false);
            this.panelPollProtocol.PerformLayout();
            this.panelPollName.ResumeLayout(false);
            this.panelPollName.PerformLayout();
            this.panelPollCount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollCount)).EndInit();
            this.panelPoll.ResumeLayout(false);
            this.panelPollPort.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelPoll;
        private System.Windows.Forms.Panel panelPollName;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollName;
        private System.Windows.Forms.TextBox textBoxPollName;
        private System.Windows.Forms.Panel panelPollProtocol;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollProtocol;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPollProtocol;
        private System.Windows.Forms.Panel panelPollAddress;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollAddress;
        private System.Windows.Forms.NumericUpDown numericUpDownPollAddress;
        private System.Windows.Forms.Panel panelPollFirst;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollFirst;
        private System.Windows.Forms.TextBox textBoxPollFirst;
        private System.Windows.Forms.Panel panelPollCount;
        private System.Windows.Forms.NumericUpDown numericUpDownPollCount;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelPollCount;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelRegister;
        private System.Windows.Forms.ComboBox comboBoxRegDataType;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelRegDataType;
        private System.Windows.Forms.TextBox textBoxRegName;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelRegName;
        private System.Windows.Forms.Label labelRegTitle;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ListView listViewTriggers;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label labelErrorText;
        private System.Windows.Forms.CheckBox checkBoxRevReg;
        private System.Windows.Forms.Panel panelPollPort;
        private Mibedor.ICE.MFC.Decorations.DbComboBox dbComboBoxPorts;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
    }
}
