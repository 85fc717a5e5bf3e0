using Mibedor.ICE.MFC.Decorations;
namespace Mibedor.ICE.MFC.DeviceUI.ClassC.GC
{
    partial class FormEditProperties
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
        private void InitializeComponent()
        {
            this.groupBoxAGA5 = new System.Windows.Forms.GroupBox();
            this.comboBoxAGA5 = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.label4 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox1 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.button1 = new Mibedor.ICE.MFC.Decorations.DbButton();
            this.label1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.label3 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox3 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.textBox2 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.groupBoxHCDP = new Mibedor.ICE.MFC.Decorations.DbGroupBox();
            this.label11 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.comboBoxHCDP = new Mibedor.ICE.MFC.Decorations.DbComboBox();
            this.textBox9 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label10 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelHeatVap = new System.Windows.Forms.Label();
            this.labelDeltaH = new System.Windows.Forms.Label();
            this.labelIdealMolar = new System.Windows.Forms.Label();
            this.labelZAir = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.groupBoxAGA5.SuspendLayout();
            this.groupBoxHCDP.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAGA5
            // 
            this.groupBoxAGA5.Controls.Add(this.comboBoxAGA5);
            this.groupBoxAGA5.Controls.Add(this.label4);
            this.groupBoxAGA5.Controls.Add(this.textBox1);
            this.groupBoxAGA5.Controls.Add(this.button1);
            this.groupBoxAGA5.Controls.Add(this.label1);
            this.groupBoxAGA5.Controls.Add(this.label3);
            this.groupBoxAGA5.Controls.Add(this.textBox3);
            this.groupBoxAGA5.Controls.Add(this.textBox2);
            this.groupBoxAGA5.Controls.Add(this.label2);
            this.groupBoxAGA5.Location = new System.Drawing.Point(3, 3);
            this.groupBoxAGA5.Name = "groupBoxAGA5";
            this.groupBoxAGA5.Size = new System.Drawing.Size(299, 144);
            this.groupBoxAGA5.TabIndex = 18;
            this.groupBoxAGA5.TabStop = false;
            // 
            // comboBoxAGA5
            // 
            this.comboBoxAGA5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAGA5.FormattingEnabled = true;
            this.comboBoxAGA5.Location = new System.Drawing.Point(172, 15);
            this.comboBoxAGA5.Name = "comboBoxAGA5";
            this.comboBoxAGA5.ObjectID = -1;
            this.comboBoxAGA5.Size = new System.Drawing.Size(121, 21);
            this.comboBoxAGA5.TabIndex = 11;
            this.comboBoxAGA5.SelectedIndexChanged += new System.EventHandler(this.comboBoxAGA5_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(107, 19);
            this.label4.Name = "label4";
            this.label4.ObjectID = 272;
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Calc. Type";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(172, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.ObjectID = -1;
            this.textBox1.Size = new System.Drawing.Size(121, 20);
            this.textBox1.TabIndex = 6;
            // 
            // button1
            // 
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(6, 111);
            this.button1.Name = "button1";
            this.button1.ObjectID = 368;
            this.button1.Size = new System.Drawing.Size(287, 31);
            this.button1.TabIndex = 13;
            this.button1.Text = "Update Properties";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(1, 43);
            this.label1.Name = "label1";
            this.label1.ObjectID = 269;
            this.label1.Size = new System.Drawing.Size(165, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Standard Temperature (C)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(1, 92);
            this.label3.Name = "label3";
            this.label3.ObjectID = 271;
            this.label3.Size = new System.Drawing.Size(165, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Base Pressure (kPa)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox3.Location = new System.Drawing.Point(172, 88);
            this.textBox3.Name = "textBox3";
            this.textBox3.ObjectID = -1;
            this.textBox3.Size = new System.Drawing.Size(121, 20);
            this.textBox3.TabIndex = 10;
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Location = new System.Drawing.Point(172, 64);
            this.textBox2.Name = "textBox2";
            this.textBox2.ObjectID = -1;
            this.textBox2.Size = new System.Drawing.Size(121, 20);
            this.textBox2.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(1, 67);
            this.label2.Name = "label2";
            this.label2.ObjectID = 270;
            this.label2.Size = new System.Drawing.Size(165, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Base Temperature (C)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBoxHCDP
            // 
            this.groupBoxHCDP.Controls.Add(this.label11);
            this.groupBoxHCDP.Controls.Add(this.comboBoxHCDP);
            this.groupBoxHCDP.Controls.Add(this.textBox9);
            this.groupBoxHCDP.Controls.Add(this.label10);
            this.groupBoxHCDP.Location = new System.Drawing.Point(308, 78);
            this.groupBoxHCDP.Name = "groupBoxHCDP";
            this.groupBoxHCDP.ObjectID = 367;
            this.groupBoxHCDP.Size = new System.Drawing.Size(299, 67);
            this.groupBoxHCDP.TabIndex = 17;
            this.groupBoxHCDP.TabStop = false;
            this.groupBoxHCDP.Visible = false;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.Location = new System.Drawing.Point(1, 44);
            this.label11.Name = "label11";
            this.label11.ObjectID = 285;
            this.label11.Size = new System.Drawing.Size(165, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "HCDP Calc. Method";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxHCDP
            // 
            this.comboBoxHCDP.FormattingEnabled = true;
            this.comboBoxHCDP.Location = new System.Drawing.Point(172, 40);
            this.comboBoxHCDP.Name = "comboBoxHCDP";
            this.comboBoxHCDP.ObjectID = -1;
            this.comboBoxHCDP.Size = new System.Drawing.Size(121, 21);
            this.comboBoxHCDP.TabIndex = 13;
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(172, 15);
            this.textBox9.Name = "textBox9";
            this.textBox9.ObjectID = -1;
            this.textBox9.Size = new System.Drawing.Size(121, 20);
            this.textBox9.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.Location = new System.Drawing.Point(1, 19);
            this.label10.Name = "label10";
            this.label10.ObjectID = 284;
            this.label10.Size = new System.Drawing.Size(165, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "HCDP Press.";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelHeatVap);
            this.panel1.Controls.Add(this.labelDeltaH);
            this.panel1.Controls.Add(this.labelIdealMolar);
            this.panel1.Controls.Add(this.labelZAir);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.groupBoxAGA5);
            this.panel1.Controls.Add(this.groupBoxHCDP);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(712, 150);
            this.panel1.TabIndex = 19;
            // 
            // labelHeatVap
            // 
            this.labelHeatVap.Location = new System.Drawing.Point(480, 50);
            this.labelHeatVap.Name = "labelHeatVap";
            this.labelHeatVap.Size = new System.Drawing.Size(80, 14);
            this.labelHeatVap.TabIndex = 26;
            this.labelHeatVap.Text = "0.0";
            this.labelHeatVap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDeltaH
            // 
            this.labelDeltaH.Location = new System.Drawing.Point(480, 34);
            this.labelDeltaH.Name = "labelDeltaH";
            this.labelDeltaH.Size = new System.Drawing.Size(80, 14);
            this.labelDeltaH.TabIndex = 25;
            this.labelDeltaH.Text = "0.0";
            this.labelDeltaH.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIdealMolar
            // 
            this.labelIdealMolar.Location = new System.Drawing.Point(481, 19);
            this.labelIdealMolar.Name = "labelIdealMolar";
            this.labelIdealMolar.Size = new System.Drawing.Size(80, 14);
            this.labelIdealMolar.TabIndex = 24;
            this.labelIdealMolar.Text = "0.0";
            this.labelIdealMolar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelZAir
            // 
            this.labelZAir.Location = new System.Drawing.Point(480, 3);
            this.labelZAir.Name = "labelZAir";
            this.labelZAir.Size = new System.Drawing.Size(80, 14);
            this.labelZAir.TabIndex = 23;
            this.labelZAir.Text = "0.0";
            this.labelZAir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(309, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(165, 14);
            this.label8.TabIndex = 22;
            this.label8.Text = "Heat of Vaporization of Water";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(309, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(165, 14);
            this.label7.TabIndex = 21;
            this.label7.Text = "Delta H for Liquid Water";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(309, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 14);
            this.label6.TabIndex = 20;
            this.label6.Text = "Ideal Molar Volume";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(309, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(165, 14);
            this.label5.TabIndex = 19;
            this.label5.Text = "Z Air At Pb Tb";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 150);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(712, 306);
            this.sectionGrid1.TabIndex = 20;
            // 
            // FormEditProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "FormEditProperties";
            this.Size = new System.Drawing.Size(712, 456);
            this.groupBoxAGA5.ResumeLayout(false);
            this.groupBoxAGA5.PerformLayout();
            this.groupBoxHCDP.ResumeLayout(false);
            this.groupBoxHCDP.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

}
