namespace Mibedor.ICE.MFC.DeviceUI.ClassC.GC
{
    partial class FormEditPivot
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
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBoxSplits = new Mibedor.ICE.MFC.Decorations.DbGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox8 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label9 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox7 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label8 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox6 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label7 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox5 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label6 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.textBox4 = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.label5 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.userControlSim22511 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlSim2251();
            this.groupBoxSplits.SuspendLayout();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(715, 288);
            this.sectionGrid1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(715, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 549);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // groupBoxSplits
            // 
            this.groupBoxSplits.Controls.Add(this.label1);
            this.groupBoxSplits.Controls.Add(this.textBox8);
            this.groupBoxSplits.Controls.Add(this.label9);
            this.groupBoxSplits.Controls.Add(this.textBox7);
            this.groupBoxSplits.Controls.Add(this.label8);
            this.groupBoxSplits.Controls.Add(this.textBox6);
            this.groupBoxSplits.Controls.Add(this.label7);
            this.groupBoxSplits.Controls.Add(this.textBox5);
            this.groupBoxSplits.Controls.Add(this.label6);
            this.groupBoxSplits.Controls.Add(this.textBox4);
            this.groupBoxSplits.Controls.Add(this.label5);
            this.groupBoxSplits.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBoxSplits.Location = new System.Drawing.Point(718, 0);
            this.groupBoxSplits.Name = "groupBoxSplits";
            this.groupBoxSplits.ObjectID = 274;
            this.groupBoxSplits.Size = new System.Drawing.Size(221, 549);
            this.groupBoxSplits.TabIndex = 15;
            this.groupBoxSplits.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 57);
            this.label1.TabIndex = 16;
            this.label1.Text = "Note  :  Changes to split values requires an \'Update\' on the properties table";
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(6, 124);
            this.textBox8.Name = "textBox8";
            this.textBox8.ObjectID = -1;
            this.textBox8.Size = new System.Drawing.Size(100, 20);
            this.textBox8.TabIndex = 15;
            this.textBox8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(126, 128);
            this.label9.Name = "label9";
            this.label9.ObjectID = -1;
            this.label9.Size = new System.Drawing.Size(26, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "C10";
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(6, 98);
            this.textBox7.Name = "textBox7";
            this.textBox7.ObjectID = -1;
            this.textBox7.Size = new System.Drawing.Size(100, 20);
            this.textBox7.TabIndex = 13;
            this.textBox7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(126, 102);
            this.label8.Name = "label8";
            this.label8.ObjectID = -1;
            this.label8.Size = new System.Drawing.Size(20, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "C9";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(6, 72);
            this.textBox6.Name = "textBox6";
            this.textBox6.ObjectID = -1;
            this.textBox6.Size = new System.Drawing.Size(100, 20);
            this.textBox6.TabIndex = 11;
            this.textBox6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(126, 76);
            this.label7.Name = "label7";
            this.label7.ObjectID = -1;
            this.label7.Size = new System.Drawing.Size(20, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "C8";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(6, 46);
            this.textBox5.Name = "textBox5";
            this.textBox5.ObjectID = -1;
            this.textBox5.Size = new System.Drawing.Size(100, 20);
            this.textBox5.TabIndex = 9;
            this.textBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(126, 50);
            this.label6.Name = "label6";
            this.label6.ObjectID = -1;
            this.label6.Size = new System.Drawing.Size(20, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "C7";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(6, 20);
            this.textBox4.Name = "textBox4";
            this.textBox4.ObjectID = -1;
            this.textBox4.Size = new System.Drawing.Size(100, 20);
            this.textBox4.TabIndex = 7;
            this.textBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSplit_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(126, 24);
            this.label5.Name = "label5";
            this.label5.ObjectID = -1;
            this.label5.Size = new System.Drawing.Size(20, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "C6";
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 288);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(715, 3);
            this.splitter2.TabIndex = 16;
            this.splitter2.TabStop = false;
            // 
            // userControlSim22511
            // 
            this.userControlSim22511.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.userControlSim22511.Location = new System.Drawing.Point(0, 291);
            this.userControlSim22511.Name = "userControlSim22511";
            this.userControlSim22511.Size = new System.Drawing.Size(715, 258);
            this.userControlSim22511.Stream1Mask = ((byte)(0));
            this.userControlSim22511.Stream2Mask = ((byte)(0));
            this.userControlSim22511.TabIndex = 17;
            // 
            // FormEditPivot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.userControlSim22511);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBoxSplits);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "FormEditPivot";
            this.Size = new System.Drawing.Size(939, 549);
            this.groupBoxSplits.ResumeLayout(false);
            this.groupBoxSplits.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.Windows.Forms.Splitter splitter1;
        private Decorations.DbGroupBox groupBoxSplits;
        private Decorations.DbTextBox textBox8;
        private Decorations.DbLabel label9;
        private Decorations.DbTextBox textBox7;
        private Decorations.DbLabel label8;
        private Decorations.DbTextBox textBox6;
        private Decorations.DbLabel label7;
        private Decorations.DbTextBox textBox5;
        private Decorations.DbLabel label6;
        private Decorations.DbTextBox textBox4;
        private Decorations.DbLabel label5;
        private System.Windows.Forms.Splitter splitter2;
        private UserForms.Decorations.UserControlSim2251 userControlSim22511;
        private System.Windows.Forms.Label label1;
    }
}
