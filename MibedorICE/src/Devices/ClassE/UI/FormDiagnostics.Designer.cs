namespace Mibedor.ICE.Devices.ClassE.UI
{
    partial class FormDiagnostics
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
            if (disposing && (calTimer != null))
            {
                calTimer.Dispose();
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
            this.userControlProtocolAnalyzerX1 = new Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX();
            this.userControlProtocolAnalyzerX2 = new Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX();
            this.userControlProtocolAnalyzerX3 = new Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX();
            this.dbGroupBoxAO = new Mibedor.ICE.Desktop.DbControls.DbGroupBox();
            this.tabControlAOs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.userControlAOCalibrate1 = new Mibedor.ICE.UserForms.Decorations.UserControlAOCalibrate();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.userControlAOCalibrate2 = new Mibedor.ICE.UserForms.Decorations.UserControlAOCalibrate();
            this.dbGroupBoxFO = new Mibedor.ICE.Desktop.DbControls.DbGroupBox();
            this.tabControlFOs = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.userControlFOCalibrate1 = new Mibedor.ICE.UserForms.Decorations.UserControlFOCalibrate();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.checkBoxL8 = new System.Windows.Forms.CheckBox();
            this.checkBoxL7 = new System.Windows.Forms.CheckBox();
            this.checkBoxL6 = new System.Windows.Forms.CheckBox();
            this.checkBoxL5 = new System.Windows.Forms.CheckBox();
            this.checkBoxL4 = new System.Windows.Forms.CheckBox();
            this.checkBoxL3 = new System.Windows.Forms.CheckBox();
            this.checkBoxL2 = new System.Windows.Forms.CheckBox();
            this.checkBoxL1 = new System.Windows.Forms.CheckBox();
            this.checkBoxR4 = new System.Windows.Forms.CheckBox();
            this.checkBoxR3 = new System.Windows.Forms.CheckBox();
            this.checkBoxR2 = new System.Windows.Forms.CheckBox();
            this.checkBoxR1 = new System.Windows.Forms.CheckBox();
            this.checkBoxS4 = new System.Windows.Forms.CheckBox();
            this.checkBoxS3 = new System.Windows.Forms.CheckBox();
            this.checkBoxS2 = new System.Windows.Forms.CheckBox();
            this.checkBoxS1 = new System.Windows.Forms.CheckBox();
            this.checkBoxV4 = new System.Windows.Forms.CheckBox();
            this.checkBoxV3 = new System.Windows.Forms.CheckBox();
            this.checkBoxV2 = new System.Windows.Forms.CheckBox();
            this.checkBoxV1 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxS5 = new System.Windows.Forms.CheckBox();
            this.dbGroupBoxDO = new Mibedor.ICE.Desktop.DbControls.DbGroupBox();
            this.groupBoxRegs = new System.Windows.Forms.GroupBox();
            this.textBoxRegData = new System.Windows.Forms.TextBox();
            this.buttonScanRegs = new System.Windows.Forms.Button();
            this.buttonCal = new System.Windows.Forms.Button();
            this.dbCheckBoxMotorRun = new Mibedor.ICE.Desktop.DbControls.DbCheckBox();
            this.dbLabelMotorDamp = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.numericUpDownMotorDamp = new System.Windows.Forms.NumericUpDown();
            this.labelAppOSID = new System.Windows.Forms.Label();
            this.labelCustomerInfo = new System.Windows.Forms.Label();
            this.dbCheckBoxBypass = new Mibedor.ICE.Desktop.DbControls.DbCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dbGroupBoxAO.SuspendLayout();
            this.tabControlAOs.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.dbGroupBoxFO.SuspendLayout();
            this.tabControlFOs.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.dbGroupBoxDO.SuspendLayout();
            this.groupBoxRegs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMotorDamp)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // userControlProtocolAnalyzerX1
            // 
            this.userControlProtocolAnalyzerX1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzerX1.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzerX1.Location = new System.Drawing.Point(0, 0);
            this.userControlProtocolAnalyzerX1.Name = "userControlProtocolAnalyzerX1";
            this.userControlProtocolAnalyzerX1.Size = new System.Drawing.Size(790, 82);
            this.userControlProtocolAnalyzerX1.TabIndex = 0;
            // 
            // userControlProtocolAnalyzerX2
            // 
            this.userControlProtocolAnalyzerX2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzerX2.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzerX2.Location = new System.Drawing.Point(0, 82);
            this.userControlProtocolAnalyzerX2.Name = "userControlProtocolAnalyzerX2";
            this.userControlProtocolAnalyzerX2.Size = new System.Drawing.Size(790, 82);
            this.userControlProtocolAnalyzerX2.TabIndex = 1;
            // 
            // userControlProtocolAnalyzerX3
            // 
            this.userControlProtocolAnalyzerX3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzerX3.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzerX3.Location = new System.Drawing.Point(0, 164);
            this.userControlProtocolAnalyzerX3.Name = "userControlProtocolAnalyzerX3";
            this.userControlProtocolAnalyzerX3.Size = new System.Drawing.Size(790, 82);
            this.userControlProtocolAnalyzerX3.TabIndex = 2;
            // 
            // dbGroupBoxAO
            // 
            this.dbGroupBoxAO.Controls.Add(this.tabControlAOs);
            this.dbGroupBoxAO.ForeColor = System.Drawing.Color.White;
            this.dbGroupBoxAO.Location = new System.Drawing.Point(178, 342);
            this.dbGroupBoxAO.Name = "dbGroupBoxAO";
            this.dbGroupBoxAO.ObjectID = ((uint)(555u));
            this.dbGroupBoxAO.Size = new System.Drawing.Size(176, 258);
            this.dbGroupBoxAO.TabIndex = 3;
            this.dbGroupBoxAO.TabStop = false;
            this.dbGroupBoxAO.Text = "Design";
            // 
            // tabControlAOs
            // 
            this.tabControlAOs.Controls.Add(this.tabPage1);
            this.tabControlAOs.Controls.Add(this.tabPage2);
            this.tabControlAOs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlAOs.Location = new System.Drawing.Point(3, 16);
            this.tabControlAOs.Margin = new System.Windows.Forms.Padding(1);
            this.tabControlAOs.Name = "tabControlAOs";
            this.tabControlAOs.SelectedIndex = 0;
            this.tabControlAOs.Size = new System.Drawing.Size(170, 239);
            this.tabControlAOs.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.userControlAOCalibrate1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(162, 213);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // userControlAOCalibrate1
            // 
            this.userControlAOCalibrate1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlAOCalibrate1.Location = new System.Drawing.Point(3, 3);
            this.userControlAOCalibrate1.Name = "userControlAOCalibrate1";
            this.userControlAOCalibrate1.Parameters = "";
            this.userControlAOCalibrate1.Size = new System.Drawing.Size(156, 207);
            this.userControlAOCalibrate1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.userControlAOCalibrate2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(162, 213);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // userControlAOCalibrate2
            // 
            this.userControlAOCalibrate2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlAOCalibrate2.Location = new System.Drawing.Point(3, 3);
            this.userControlAOCalibrate2.Name = "userControlAOCalibrate2";
            this.userControlAOCalibrate2.Parameters = "";
            this.userControlAOCalibrate2.Size = new System.Drawing.Size(156, 207);
            this.userControlAOCalibrate2.TabIndex = 1;
            // 
            // dbGroupBoxFO
            // 
            this.dbGroupBoxFO.Controls.Add(this.tabControlFOs);
            this.dbGroupBoxFO.ForeColor = System.Drawing.Color.White;
            this.dbGroupBoxFO.Location = new System.Drawing.Point(360, 342);
            this.dbGroupBoxFO.Name = "dbGroupBoxFO";
            this.dbGroupBoxFO.ObjectID = ((uint)(221u));
            this.dbGroupBoxFO.Size = new System.Drawing.Size(248, 258);
            this.dbGroupBoxFO.TabIndex = 4;
            this.dbGroupBoxFO.TabStop = false;
            this.dbGroupBoxFO.Text = "Design";
            // 
            // tabControlFOs
            // 
            this.tabControlFOs.Controls.Add(this.tabPage3);
            this.tabControlFOs.Controls.Add(this.tabPage4);
            this.tabControlFOs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFOs.Location = new System.Drawing.Point(3, 16);
            this.tabControlFOs.Name = "tabControlFOs";
            this.tabControlFOs.SelectedIndex = 0;
            this.tabControlFOs.Size = new System.Drawing.Size(242, 239);
            this.tabControlFOs.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.userControlFOCalibrate1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(234, 213);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // userControlFOCalibrate1
            // 
            this.userControlFOCalibrate1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlFOCalibrate1.Location = new System.Drawing.Point(5, 7);
            this.userControlFOCalibrate1.Name = "userControlFOCalibrate1";
            this.userControlFOCalibrate1.Parameters = "";
            this.userControlFOCalibrate1.Size = new System.Drawing.Size(156, 205);
            this.userControlFOCalibrate1.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(234, 213);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // checkBoxL8
            // 
            this.checkBoxL8.AutoSize = true;
            this.checkBoxL8.Location = new System.Drawing.Point(89, 228);
            this.checkBoxL8.Name = "checkBoxL8";
            this.checkBoxL8.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL8.TabIndex = 24;
            this.checkBoxL8.UseVisualStyleBackColor = true;
            // 
            // checkBoxL7
            // 
            this.checkBoxL7.AutoSize = true;
            this.checkBoxL7.Location = new System.Drawing.Point(62, 228);
            this.checkBoxL7.Name = "checkBoxL7";
            this.checkBoxL7.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL7.TabIndex = 23;
            this.checkBoxL7.UseVisualStyleBackColor = true;
            // 
            // checkBoxL6
            // 
            this.checkBoxL6.AutoSize = true;
            this.checkBoxL6.Location = new System.Drawing.Point(35, 228);
            this.checkBoxL6.Name = "checkBoxL6";
            this.checkBoxL6.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL6.TabIndex = 22;
            this.checkBoxL6.UseVisualStyleBackColor = true;
            // 
            // checkBoxL5
            // 
            this.checkBoxL5.AutoSize = true;
            this.checkBoxL5.Location = new System.Drawing.Point(8, 228);
            this.checkBoxL5.Name = "checkBoxL5";
            this.checkBoxL5.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL5.TabIndex = 21;
            this.checkBoxL5.UseVisualStyleBackColor = true;
            // 
            // checkBoxL4
            // 
            this.checkBoxL4.AutoSize = true;
            this.checkBoxL4.Location = new System.Drawing.Point(89, 197);
            this.checkBoxL4.Name = "checkBoxL4";
            this.checkBoxL4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL4.TabIndex = 20;
            this.checkBoxL4.UseVisualStyleBackColor = true;
            // 
            // checkBoxL3
            // 
            this.checkBoxL3.AutoSize = true;
            this.checkBoxL3.Location = new System.Drawing.Point(62, 197);
            this.checkBoxL3.Name = "checkBoxL3";
            this.checkBoxL3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL3.TabIndex = 19;
            this.checkBoxL3.UseVisualStyleBackColor = true;
            // 
            // checkBoxL2
            // 
            this.checkBoxL2.AutoSize = true;
            this.checkBoxL2.Location = new System.Drawing.Point(35, 197);
            this.checkBoxL2.Name = "checkBoxL2";
            this.checkBoxL2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL2.TabIndex = 18;
            this.checkBoxL2.UseVisualStyleBackColor = true;
            // 
            // checkBoxL1
            // 
            this.checkBoxL1.AutoSize = true;
            this.checkBoxL1.Location = new System.Drawing.Point(8, 197);
            this.checkBoxL1.Name = "checkBoxL1";
            this.checkBoxL1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxL1.TabIndex = 17;
            this.checkBoxL1.UseVisualStyleBackColor = true;
            // 
            // checkBoxR4
            // 
            this.checkBoxR4.AutoSize = true;
            this.checkBoxR4.Location = new System.Drawing.Point(89, 153);
            this.checkBoxR4.Name = "checkBoxR4";
            this.checkBoxR4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxR4.TabIndex = 16;
            this.checkBoxR4.UseVisualStyleBackColor = true;
            // 
            // checkBoxR3
            // 
            this.checkBoxR3.AutoSize = true;
            this.checkBoxR3.Location = new System.Drawing.Point(62, 153);
            this.checkBoxR3.Name = "checkBoxR3";
            this.checkBoxR3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxR3.TabIndex = 15;
            this.checkBoxR3.UseVisualStyleBackColor = true;
            // 
            // checkBoxR2
            // 
            this.checkBoxR2.AutoSize = true;
            this.checkBoxR2.Location = new System.Drawing.Point(35, 153);
            this.checkBoxR2.Name = "checkBoxR2";
            this.checkBoxR2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxR2.TabIndex = 14;
            this.checkBoxR2.UseVisualStyleBackColor = true;
            // 
            // checkBoxR1
            // 
            this.checkBoxR1.AutoSize = true;
            this.checkBoxR1.Location = new System.Drawing.Point(8, 153);
            this.checkBoxR1.Name = "checkBoxR1";
            this.checkBoxR1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxR1.TabIndex = 13;
            this.checkBoxR1.UseVisualStyleBackColor = true;
            // 
            // checkBoxS4
            // 
            this.checkBoxS4.AutoSize = true;
            this.checkBoxS4.Location = new System.Drawing.Point(89, 111);
            this.checkBoxS4.Name = "checkBoxS4";
            this.checkBoxS4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxS4.TabIndex = 11;
            this.checkBoxS4.UseVisualStyleBackColor = true;
            // 
            // checkBoxS3
            // 
            this.checkBoxS3.AutoSize = true;
            this.checkBoxS3.Location = new System.Drawing.Point(62, 111);
            this.checkBoxS3.Name = "checkBoxS3";
            this.checkBoxS3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxS3.TabIndex = 10;
            this.checkBoxS3.UseVisualStyleBackColor = true;
            // 
            // checkBoxS2
            // 
            this.checkBoxS2.AutoSize = true;
            this.checkBoxS2.Location = new System.Drawing.Point(35, 111);
            this.checkBoxS2.Name = "checkBoxS2";
            this.checkBoxS2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxS2.TabIndex = 9;
            this.checkBoxS2.UseVisualStyleBackColor = true;
            // 
            // checkBoxS1
            // 
            this.checkBoxS1.AutoSize = true;
            this.checkBoxS1.Location = new System.Drawing.Point(8, 111);
            this.checkBoxS1.Name = "checkBoxS1";
            this.checkBoxS1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxS1.TabIndex = 8;
            this.checkBoxS1.UseVisualStyleBackColor = true;
            // 
            // checkBoxV4
            // 
            this.checkBoxV4.AutoSize = true;
            this.checkBoxV4.Location = new System.Drawing.Point(89, 66);
            this.checkBoxV4.Name = "checkBoxV4";
            this.checkBoxV4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxV4.TabIndex = 7;
            this.checkBoxV4.UseVisualStyleBackColor = true;
            // 
            // checkBoxV3
            // 
            this.checkBoxV3.AutoSize = true;
            this.checkBoxV3.Location = new System.Drawing.Point(62, 66);
            this.checkBoxV3.Name = "checkBoxV3";
            this.checkBoxV3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxV3.TabIndex = 6;
            this.checkBoxV3.UseVisualStyleBackColor = true;
            // 
            // checkBoxV2
            // 
            this.checkBoxV2.AutoSize = true;
            this.checkBoxV2.Location = new System.Drawing.Point(35, 66);
            this.checkBoxV2.Name = "checkBoxV2";
            this.checkBoxV2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxV2.TabIndex = 5;
            this.checkBoxV2.UseVisualStyleBackColor = true;
            // 
            // checkBoxV1
            // 
            this.checkBoxV1.AutoSize = true;
            this.checkBoxV1.Location = new System.Drawing.Point(8, 66);
            this.checkBoxV1.Name = "checkBoxV1";
            this.checkBoxV1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxV1.TabIndex = 4;
            this.checkBoxV1.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(44, 177);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(35, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "LED\'s";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(42, 134);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Relays";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Solenoids";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(42, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Valves";
            // 
            // checkBoxS5
            // 
            this.checkBoxS5.AutoSize = true;
            this.checkBoxS5.Location = new System.Drawing.Point(116, 111);
            this.checkBoxS5.Name = "checkBoxS5";
            this.checkBoxS5.Size = new System.Drawing.Size(15, 14);
            this.checkBoxS5.TabIndex = 12;
            this.checkBoxS5.UseVisualStyleBackColor = true;
            // 
            // dbGroupBoxDO
            // 
            this.dbGroupBoxDO.Controls.Add(this.label4);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxS2);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxS5);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxS1);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL8);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxS3);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxV4);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL7);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxS4);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxV3);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL6);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxR1);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxV1);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL5);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxR2);
            this.dbGroupBoxDO.Controls.Add(this.label10);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL4);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxR3);
            this.dbGroupBoxDO.Controls.Add(this.label9);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL3);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxR4);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxV2);
            this.dbGroupBoxDO.Controls.Add(this.label5);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL2);
            this.dbGroupBoxDO.Controls.Add(this.checkBoxL1);
            this.dbGroupBoxDO.ForeColor = System.Drawing.Color.White;
            this.dbGroupBoxDO.Location = new System.Drawing.Point(615, 342);
            this.dbGroupBoxDO.Name = "dbGroupBoxDO";
            this.dbGroupBoxDO.ObjectID = ((uint)(67u));
            this.dbGroupBoxDO.Size = new System.Drawing.Size(138, 258);
            this.dbGroupBoxDO.TabIndex = 25;
            this.dbGroupBoxDO.TabStop = false;
            this.dbGroupBoxDO.Text = "Design";
            // 
            // groupBoxRegs
            // 
            this.groupBoxRegs.Controls.Add(this.textBoxRegData);
            this.groupBoxRegs.Controls.Add(this.buttonScanRegs);
            this.groupBoxRegs.ForeColor = System.Drawing.Color.White;
            this.groupBoxRegs.Location = new System.Drawing.Point(3, 315);
            this.groupBoxRegs.Name = "groupBoxRegs";
            this.groupBoxRegs.Size = new System.Drawing.Size(157, 282);
            this.groupBoxRegs.TabIndex = 26;
            this.groupBoxRegs.TabStop = false;
            this.groupBoxRegs.Text = "Register Diagnostics";
            // 
            // textBoxRegData
            // 
            this.textBoxRegData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRegData.Location = new System.Drawing.Point(3, 39);
            this.textBoxRegData.Multiline = true;
            this.textBoxRegData.Name = "textBoxRegData";
            this.textBoxRegData.Size = new System.Drawing.Size(151, 240);
            this.textBoxRegData.TabIndex = 1;
            // 
            // buttonScanRegs
            // 
            this.buttonScanRegs.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonScanRegs.ForeColor = System.Drawing.Color.Black;
            this.buttonScanRegs.Location = new System.Drawing.Point(3, 16);
            this.buttonScanRegs.Name = "buttonScanRegs";
            this.buttonScanRegs.Size = new System.Drawing.Size(151, 23);
            this.buttonScanRegs.TabIndex = 0;
            this.buttonScanRegs.Text = "Scan";
            this.buttonScanRegs.UseVisualStyleBackColor = true;
            // 
            // buttonCal
            // 
            this.buttonCal.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonCal.Location = new System.Drawing.Point(0, 0);
            this.buttonCal.Name = "buttonCal";
            this.buttonCal.Size = new System.Drawing.Size(121, 63);
            this.buttonCal.TabIndex = 27;
            this.buttonCal.Text = "Enter Diagnostics Mode";
            this.buttonCal.UseVisualStyleBackColor = true;
            this.buttonCal.Click += new System.EventHandler(this.buttonCal_Click);
            // 
            // dbCheckBoxMotorRun
            // 
            this.dbCheckBoxMotorRun.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxMotorRun.Location = new System.Drawing.Point(372, 315);
            this.dbCheckBoxMotorRun.Name = "dbCheckBoxMotorRun";
            this.dbCheckBoxMotorRun.ObjectID = ((uint)(558u));
            this.dbCheckBoxMotorRun.Size = new System.Drawing.Size(104, 24);
            this.dbCheckBoxMotorRun.TabIndex = 29;
            this.dbCheckBoxMotorRun.Text = "Design";
            this.dbCheckBoxMotorRun.UseVisualStyleBackColor = true;
            this.dbCheckBoxMotorRun.Click += new System.EventHandler(this.dbCheckBoxMotorRun_Click);
            // 
            // dbLabelMotorDamp
            // 
            this.dbLabelMotorDamp.ForeColor = System.Drawing.Color.White;
            this.dbLabelMotorDamp.Location = new System.Drawing.Point(482, 315);
            this.dbLabelMotorDamp.Name = "dbLabelMotorDamp";
            this.dbLabelMotorDamp.ObjectID = ((uint)(559u));
            this.dbLabelMotorDamp.Size = new System.Drawing.Size(119, 23);
            this.dbLabelMotorDamp.TabIndex = 30;
            this.dbLabelMotorDamp.Text = "Design";
            this.dbLabelMotorDamp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownMotorDamp
            // 
            this.numericUpDownMotorDamp.Location = new System.Drawing.Point(615, 317);
            this.numericUpDownMotorDamp.Maximum = new decimal(new int[] {
            64703,
            0,
            0,
            0});
            this.numericUpDownMotorDamp.Name = "numericUpDownMotorDamp";
            this.numericUpDownMotorDamp.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownMotorDamp.TabIndex = 31;
            this.numericUpDownMotorDamp.ValueChanged += new System.EventHandler(this.numericUpDownMotorDamp_ValueChanged);
            // 
            // labelAppOSID
            // 
            this.labelAppOSID.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelAppOSID.ForeColor = System.Drawing.Color.White;
            this.labelAppOSID.Location = new System.Drawing.Point(121, 0);
            this.labelAppOSID.Name = "labelAppOSID";
            this.labelAppOSID.Size = new System.Drawing.Size(669, 22);
            this.labelAppOSID.TabIndex = 32;
            this.labelAppOSID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCustomerInfo
            // 
            this.labelCustomerInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCustomerInfo.ForeColor = System.Drawing.Color.White;
            this.labelCustomerInfo.Location = new System.Drawing.Point(121, 22);
            this.labelCustomerInfo.Name = "labelCustomerInfo";
            this.labelCustomerInfo.Size = new System.Drawing.Size(669, 41);
            this.labelCustomerInfo.TabIndex = 33;
            // 
            // dbCheckBoxBypass
            // 
            this.dbCheckBoxBypass.AutoSize = true;
            this.dbCheckBoxBypass.ForeColor = System.Drawing.Color.White;
            this.dbCheckBoxBypass.Location = new System.Drawing.Point(178, 319);
            this.dbCheckBoxBypass.Name = "dbCheckBoxBypass";
            this.dbCheckBoxBypass.ObjectID = ((uint)(422u));
            this.dbCheckBoxBypass.Size = new System.Drawing.Size(59, 17);
            this.dbCheckBoxBypass.TabIndex = 34;
            this.dbCheckBoxBypass.Text = "Design";
            this.dbCheckBoxBypass.UseVisualStyleBackColor = true;
            this.dbCheckBoxBypass.Click += new System.EventHandler(this.dbCheckBoxBypass_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelCustomerInfo);
            this.panel1.Controls.Add(this.labelAppOSID);
            this.panel1.Controls.Add(this.buttonCal);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 246);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 63);
            this.panel1.TabIndex = 35;
            // 
            // FormDiagnostics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dbCheckBoxBypass);
            this.Controls.Add(this.numericUpDownMotorDamp);
            this.Controls.Add(this.dbLabelMotorDamp);
            this.Controls.Add(this.dbCheckBoxMotorRun);
            this.Controls.Add(this.groupBoxRegs);
            this.Controls.Add(this.dbGroupBoxDO);
            this.Controls.Add(this.dbGroupBoxFO);
            this.Controls.Add(this.dbGroupBoxAO);
            this.Controls.Add(this.userControlProtocolAnalyzerX3);
            this.Controls.Add(this.userControlProtocolAnalyzerX2);
            this.Controls.Add(this.userControlProtocolAnalyzerX1);
            this.Name = "FormDiagnostics";
            this.Size = new System.Drawing.Size(790, 628);
            this.dbGroupBoxAO.ResumeLayout(false);
            this.tabControlAOs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.dbGroupBoxFO.ResumeLayout(false);
            this.tabControlFOs.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.dbGroupBoxDO.ResumeLayout(false);
            this.dbGroupBoxDO.PerformLayout();
            this.groupBoxRegs.ResumeLayout(false);
            this.groupBoxRegs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMotorDamp)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX userControlProtocolAnalyzerX1;
        private Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX userControlProtocolAnalyzerX2;
        private Mibedor.ICE.Devices.ClassE.UI.Decorations.UserControlProtocolAnalyzerX userControlProtocolAnalyzerX3;
        private Mibedor.ICE.Desktop.DbControls.DbGroupBox dbGroupBoxAO;
        private System.Windows.Forms.TabControl tabControlAOs;
        private System.Windows.Forms.TabPage tabPage1;
        private Mibedor.ICE.UserForms.Decorations.UserControlAOCalibrate userControlAOCalibrate1;
        private System.Windows.Forms.TabPage tabPage2;
        private Mibedor.ICE.Desktop.DbControls.DbGroupBox dbGroupBoxFO;
        private System.Windows.Forms.TabControl tabControlFOs;
        private System.Windows.Forms.TabPage tabPage3;
        private Mibedor.ICE.UserForms.Decorations.UserControlFOCalibrate userControlFOCalibrate1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckBox checkBoxL8;
        private System.Windows.Forms.CheckBox checkBoxL7;
        private System.Windows.Forms.CheckBox checkBoxL6;
        private System.Windows.Forms.CheckBox checkBoxL5;
        private System.Windows.Forms.CheckBox checkBoxL4;
        private System.Windows.Forms.CheckBox checkBoxL3;
        private System.Windows.Forms.CheckBox checkBoxL2;
        private System.Windows.Forms.CheckBox checkBoxL1;
        private System.Windows.Forms.CheckBox checkBoxR4;
        private System.Windows.Forms.CheckBox checkBoxR3;
        private System.Windows.Forms.CheckBox checkBoxR2;
        private System.Windows.Forms.CheckBox checkBoxR1;
        private System.Windows.Forms.CheckBox checkBoxS5;
        private System.Windows.Forms.CheckBox checkBoxS4;
        private System.Windows.Forms.CheckBox checkBoxS3;
        private System.Windows.Forms.CheckBox checkBoxS2;
        private System.Windows.Forms.CheckBox checkBoxS1;
        private System.Windows.Forms.CheckBox checkBoxV4;
        private System.Windows.Forms.CheckBox checkBoxV3;
        private System.Windows.Forms.CheckBox checkBoxV2;
        private System.Windows.Forms.CheckBox checkBoxV1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private Mibedor.ICE.Desktop.DbControls.DbGroupBox dbGroupBoxDO;
        private System.Windows.Forms.GroupBox groupBoxRegs;
        private System.Windows.Forms.TextBox textBoxRegData;
        private System.Windows.Forms.Button buttonScanRegs;
        private System.Windows.Forms.Button buttonCal;
        private Mibedor.ICE.UserForms.Decorations.UserControlAOCalibrate userControlAOCalibrate2;
        private Mibedor.ICE.Desktop.DbControls.DbCheckBox dbCheckBoxMotorRun;
        private Mibedor.ICE.Desktop.DbControls.DbLabel dbLabelMotorDamp;
        private System.Windows.Forms.NumericUpDown numericUpDownMotorDamp;
        private System.Windows.Forms.Label labelAppOSID;
        private System.Windows.Forms.Label labelCustomerInfo;
        private Mibedor.ICE.Desktop.DbControls.DbCheckBox dbCheckBoxBypass;
        private System.Windows.Forms.Panel panel1;
    }
}
