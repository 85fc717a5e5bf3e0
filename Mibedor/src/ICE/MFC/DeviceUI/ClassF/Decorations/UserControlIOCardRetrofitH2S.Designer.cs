namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlIOCardRetrofitH2S
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelDiscreteInputs;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGridDiscreteInputs;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelDiscreteInputs;
        private System.Windows.Forms.Panel panelDiscreteOutputs;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGridDiscreteOutputs;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelDiscreteOutputs;
        private System.Windows.Forms.Panel panelAnalogOutputs;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGridAnalogOutputs;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelAnalogOutputs;
        private System.Windows.Forms.Panel panelFrequencyOutputs;
        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGridFrequencyOutputs;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelFrequencyOutputs;
        private UserControlIOCardH2S userControlIOCardH2S1;
        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelH2SSensor;
        private Mibedor.ICE.MFC.Decorations.DbTextBox dbTextBoxCardName;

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
            this.dbTextBoxCardName = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.panelDiscreteInputs = new System.Windows.Forms.Panel();
            this.sectionGridDiscreteInputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.dbLabelDiscreteInputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelDiscreteOutputs = new System.Windows.Forms.Panel();
            this.sectionGridDiscreteOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.dbLabelDiscreteOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelAnalogOutputs = new System.Windows.Forms.Panel();
            this.sectionGridAnalogOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.dbLabelAnalogOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.panelFrequencyOutputs = new System.Windows.Forms.Panel();
            this.sectionGridFrequencyOutputs = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.dbLabelFrequencyOutputs = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.userControlIOCardH2S1 = new Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.UserControlIOCardH2S();
            this.dbLabelH2SSensor = new Mibedor.ICE.MFC.Decorations.DbLabel();

            this.panelDiscreteInputs.SuspendLayout();
            this.panelDiscreteOutputs.SuspendLayout();
            this.panelAnalogOutputs.SuspendLayout();
            this.panelFrequencyOutputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbTextBoxCardName
            // 
            this.dbTextBoxCardName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbTextBoxCardName.Location = new System.Drawing.Point(80, 0);
            this.dbTextBoxCardName.MaxLength = 20;
            this.dbTextBoxCardName.Name = "dbTextBoxCardName";
            this.dbTextBoxCardName.ObjectID = -1;
            this.dbTextBoxCardName.Size = new System.Drawing.Size(150, 20);
            this.dbTextBoxCardName.TabIndex = 1;
            // 
            // panelDiscreteInputs
            // 
            this.panelDiscreteInputs.Controls.Add(this.sectionGridDiscreteInputs);
            this.panelDiscreteInputs.Controls.Add(this.dbLabelDiscreteInputs);
            this.panelDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDiscreteInputs.Location = new System.Drawing.Point(0, 249);
            this.panelDiscreteInputs.Name = "panelDiscreteInputs";
            this.panelDiscreteInputs.Size = new System.Drawing.Size(868, 170);
            this.panelDiscreteInputs.TabIndex = 3;
            // 
            // sectionGridDiscreteInputs
            // 
            this.sectionGridDiscreteInputs.AllowDrop = true;
            this.sectionGridDiscreteInputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGridDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGridDiscreteInputs.Location = new System.Drawing.Point(0, 14);
            this.sectionGridDiscreteInputs.Name = "sectionGridDiscreteInputs";
            this.sectionGridDiscreteInputs.Size = new System.Drawing.Size(868, 156);
            this.sectionGridDiscreteInputs.TabIndex = 3;
            // 
            // dbLabelDiscreteInputs
            // 
            this.dbLabelDiscreteInputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelDiscreteInputs.Location = new System.Drawing.Point(0, 0);
            this.dbLabelDiscreteInputs.Name = "dbLabelDiscreteInputs";
            this.dbLabelDiscreteInputs.ObjectID = 218;
            this.dbLabelDiscreteInputs.Size = new System.Drawing.Size(868, 14);
            this.dbLabelDiscreteInputs.TabIndex = 2;
            this.dbLabelDiscreteInputs.Text = "Design";
            this.dbLabelDiscreteInputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelDiscreteOutputs
            // 
            this.panelDiscreteOutputs.Controls.Add(this.sectionGridDiscreteOutputs);
            this.panelDiscreteOutputs.Controls.Add(this.dbLabelDiscreteOutputs);
            this.panelDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDiscreteOutputs.Location = new System.Drawing.Point(0, 419);
            this.panelDiscreteOutputs.Name = "panelDiscreteOutputs";
            this.panelDiscreteOutputs.Size = new System.Drawing.Size(868, 238);
            this.panelDiscreteOutputs.TabIndex = 5;
            // 
            // sectionGridDiscreteOutputs
            // 
            this.sectionGridDiscreteOutputs.AllowDrop = true;
            this.sectionGridDiscreteOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGridDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGridDiscreteOutputs.Location = new System.Drawing.Point(0, 14);
            this.sectionGridDiscreteOutputs.Name = "sectionGridDiscreteOutputs";
            this.sectionGridDiscreteOutputs.Size = new System.Drawing.Size(868, 224);
            this.sectionGridDiscreteOutputs.TabIndex = 3;
            // 
            // dbLabelDiscreteOutputs
            // 
            this.dbLabelDiscreteOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelDiscreteOutputs.Location = new System.Drawing.Point(0, 0);
            this.dbLabelDiscreteOutputs.Name = "dbLabelDiscreteOutputs";
            this.dbLabelDiscreteOutputs.ObjectID = 219;
            this.dbLabelDiscreteOutputs.Size = new System.Drawing.Size(868, 14);
            this.dbLabelDiscreteOutputs.TabIndex = 2;
            this.dbLabelDiscreteOutputs.Text = "Design";
            this.dbLabelDiscreteOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelAnalogOutputs
            // 
            this.panelAnalogOutputs.Controls.Add(this.sectionGridAnalogOutputs);
            this.panelAnalogOutputs.Controls.Add(this.dbLabelAnalogOutputs);
            this.panelAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAnalogOutputs.Location = new System.Drawing.Point(0, 149);
            this.panelAnalogOutputs.Name = "panelAnalogOutputs";
            this.panelAnalogOutputs.Size = new System.Drawing.Size(868, 100);
            this.panelAnalogOutputs.TabIndex = 9;
            // 
            // sectionGridAnalogOutputs
            // 
            this.sectionGridAnalogOutputs.AllowDrop = true;
            this.sectionGridAnalogOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGridAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGridAnalogOutputs.Location = new System.Drawing.Point(0, 14);
            this.sectionGridAnalogOutputs.Name = "sectionGridAnalogOutputs";
            this.sectionGridAnalogOutputs.Size = new System.Drawing.Size(868, 86);
            this.sectionGridAnalogOutputs.TabIndex = 3;
            // 
            // dbLabelAnalogOutputs
            // 
            this.dbLabelAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelAnalogOutputs.Location = new System.Drawing.Point(0, 0);
            this.dbLabelAnalogOutputs.Name = "dbLabelAnalogOutputs";
            this.dbLabelAnalogOutputs.ObjectID = 217;
            this.dbLabelAnalogOutputs.Size = new System.Drawing.Size(868, 14);
            this.dbLabelAnalogOutputs.TabIndex = 2;
            this.dbLabelAnalogOutputs.Text = "Design";
            this.dbLabelAnalogOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelFrequencyOutputs
            // 
            this.panelFrequencyOutputs.Controls.Add(this.sectionGridFrequencyOutputs);
            this.panelFrequencyOutputs.Controls.Add(this.dbLabelFrequencyOutputs);
            this.panelFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFrequencyOutputs.Location = new System.Drawing.Point(0, 657);
            this.panelFrequencyOutputs.Name = "panelFrequencyOutputs";
            this.panelFrequencyOutputs.Size = new System.Drawing.Size(868, 100);
            this.panelFrequencyOutputs.TabIndex = 11;
            // 
            // sectionGridFrequencyOutputs
            // 
            this.sectionGridFrequencyOutputs.AllowDrop = true;
            this.sectionGridFrequencyOutputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGridFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGridFrequencyOutputs.Location = new System.Drawing.Point(0, 14);
            this.sectionGridFrequencyOutputs.Name = "sectionGridFrequencyOutputs";
            this.sectionGridFrequencyOutputs.Size = new System.Drawing.Size(868, 86);
            this.sectionGridFrequencyOutputs.TabIndex = 3;
            // 
            // dbLabelFrequencyOutputs
            // 
            this.dbLabelFrequencyOutputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelFrequencyOutputs.Location = new System.Drawing.Point(0, 0);
            this.dbLabelFrequencyOutputs.Name = "dbLabelFrequencyOutputs";
            this.dbLabelFrequencyOutputs.ObjectID = 221;
            this.dbLabelFrequencyOutputs.Size = new System.Drawing.Size(868, 14);
            this.dbLabelFrequencyOutputs.TabIndex = 2;
            this.dbLabelFrequencyOutputs.Text = "Design";
            this.dbLabelFrequencyOutputs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // userControlIOCardH2S1
            // 
            this.userControlIOCardH2S1.AutoScroll = true;
            this.userControlIOCardH2S1.AutoSize = true;
            this.userControlIOCardH2S1.BackColor = System.Drawing.Color.Black;
            this.userControlIOCardH2S1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlIOCardH2S1.CardNameVisble = false;
            this.userControlIOCardH2S1.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlIOCardH2S1.IOCard = null;
            this.userControlIOCardH2S1.Location = new System.Drawing.Point(0, 34);
            this.userControlIOCardH2S1.Name = "userControlIOCardH2S1";
            this.userControlIOCardH2S1.Size = new System.Drawing.Size(868, 115);
            this.userControlIOCardH2S1.TabIndex = 13;

            // 
            // dbLabelH2SSensor
            // 
            this.dbLabelH2SSensor.BackColor = System.Drawing.Color.DimGray;
            this.dbLabelH2SSensor.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbLabelH2SSensor.ForeColor = System.Drawing.Color.White;
            this.dbLabelH2SSensor.Location = new System.Drawing.Point(0, 20);
            this.dbLabelH2SSensor.Name = "dbLabelH2SSensor";
            this.dbLabelH2SSensor.ObjectID = 885;
            this.dbLabelH2SSensor.Size = new System.Drawing.Size(868, 14);
            this.dbLabelH2SSensor.TabIndex = 14;
            this.dbLabelH2SSensor.Text = "Design";
            this.dbLabelH2SSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // UserControlIOCardRetrofitH2S
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.panelFrequencyOutputs);
            this.Controls.Add(this.panelDiscreteOutputs);
            this.Controls.Add(this.panelDiscreteInputs);
            this.Controls.Add(this.panelAnalogOutputs);
            this.Controls.Add(this.userControlIOCardH2S1);
            this.Controls.Add(this.dbLabelH2SSensor);
            this.Name = "UserControlIOCardRetrofitH2S";
            this.Size = new System.Drawing.Size(868, 1049);
            this.Controls.SetChildIndex(this.dbLabelH2SSensor, 0);
            this.Controls.SetChildIndex(this.userControlIOCardH2S1, 0);
            this.Controls.SetChildIndex(this.panelAnalogOutputs, 0);
            this.Controls.SetChildIndex(this.panelDiscreteInputs, 0);
            this.Controls.SetChildIndex(this.panelDiscreteOutputs, 0);
            this.Controls.SetChildIndex(this.panelFrequencyOutputs, 0);

            this.panelDiscreteInputs.ResumeLayout(false);
            this.panelDiscreteOutputs.ResumeLayout(false);
            this.panelAnalogOutputs.ResumeLayout(false);
            this.panelFrequencyOutputs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
