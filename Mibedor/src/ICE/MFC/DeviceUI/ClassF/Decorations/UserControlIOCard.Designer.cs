namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlIOCard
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.dbLabel2 = new Mibedor.ICE.MFC.Decorations.DbLabel();
            this.dbTextBoxCardName = new Mibedor.ICE.MFC.Decorations.DbTextBox();
            this.panelCardName = new System.Windows.Forms.Panel();
            this.panelCardName.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbLabel2
            // 
            this.dbLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabel2.Location = new System.Drawing.Point(0, 0);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = -1;
            this.dbLabel2.Size = new System.Drawing.Size(90, 20);
            this.dbLabel2.TabIndex = 0;
            this.dbLabel2.Text = "Card Name";
            this.dbLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbTextBoxCardName
            // 
            this.dbTextBoxCardName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbTextBoxCardName.Location = new System.Drawing.Point(90, 0);
            this.dbTextBoxCardName.MaxLength = 18;
            this.dbTextBoxCardName.Name = "dbTextBoxCardName";
            this.dbTextBoxCardName.ObjectID = -1;
            this.dbTextBoxCardName.Size = new System.Drawing.Size(156, 20);
            this.dbTextBoxCardName.TabIndex = 1;
            this.dbTextBoxCardName.TextChanged += new System.EventHandler(this.dbTextBoxCardName_TextChanged);
            // 
            // panelCardName
            // 
            this.panelCardName.Controls.Add(this.dbTextBoxCardName);
            this.panelCardName.Controls.Add(this.dbLabel2);
            this.panelCardName.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCardName.Location = new System.Drawing.Point(0, 0);
            this.panelCardName.Name = "panelCardName";
            this.panelCardName.Size = new System.Drawing.Size(436, 20);
            this.panelCardName.TabIndex = 16;
            // 
            // UserControlIOCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelCardName);
            this.Name = "UserControlIOCard";
            this.Size = new System.Drawing.Size(436, 324);
            this.panelCardName.ResumeLayout(false);
            this.panelCardName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel2;
        private Mibedor.ICE.MFC.Decorations.DbTextBox dbTextBoxCardName;
        private System.Windows.Forms.Panel panelCardName;
    }
}
