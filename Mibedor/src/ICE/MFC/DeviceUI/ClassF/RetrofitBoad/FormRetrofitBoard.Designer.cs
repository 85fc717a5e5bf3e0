namespace Mibedor.ICE.MFC.DeviceUI.ClassF.RetrofitBoad
{
    partial class FormRetrofitBoard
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRetrofitBoard));
            this.deviceDiscreteDisplay1 = new MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplay2 = new MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplay3 = new MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplay4 = new MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.SuspendLayout();
            // 
            // deviceDiscreteDisplay1
            // 
            this.deviceDiscreteDisplay1.AIOValue = 0F;
            this.deviceDiscreteDisplay1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplay1.BackgroundImage")));
            this.deviceDiscreteDisplay1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay1.BorderWidth = 0;
            this.deviceDiscreteDisplay1.DIOValue = false;
            this.deviceDiscreteDisplay1.IsEnabled = true;
            this.deviceDiscreteDisplay1.Location = new System.Drawing.Point(15, 13);
            this.deviceDiscreteDisplay1.Name = "deviceDiscreteDisplay1";
            this.deviceDiscreteDisplay1.Size = new System.Drawing.Size(128, 45);
            this.deviceDiscreteDisplay1.TabIndex = 0;
            this.deviceDiscreteDisplay1.Text = "deviceDiscreteDisplay1";
            this.deviceDiscreteDisplay1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplay2
            // 
            this.deviceDiscreteDisplay2.AIOValue = 0F;
            this.deviceDiscreteDisplay2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplay2.BackgroundImage")));
            this.deviceDiscreteDisplay2.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay2.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay2.BorderWidth = 0;
            this.deviceDiscreteDisplay2.DIOValue = false;
            this.deviceDiscreteDisplay2.IsEnabled = true;
            this.deviceDiscreteDisplay2.Location = new System.Drawing.Point(15, 64);
            this.deviceDiscreteDisplay2.Name = "deviceDiscreteDisplay2";
            this.deviceDiscreteDisplay2.Size = new System.Drawing.Size(128, 39);
            this.deviceDiscreteDisplay2.TabIndex = 1;
            this.deviceDiscreteDisplay2.Text = "deviceDiscreteDisplay2";
            this.deviceDiscreteDisplay2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplay3
            // 
            this.deviceDiscreteDisplay3.AIOValue = 0F;
            this.deviceDiscreteDisplay3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplay3.BackgroundImage")));
            this.deviceDiscreteDisplay3.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay3.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay3.BorderWidth = 0;
            this.deviceDiscreteDisplay3.DIOValue = false;
            this.deviceDiscreteDisplay3.IsEnabled = true;
            this.deviceDiscreteDisplay3.Location = new System.Drawing.Point(15, 109);
            this.deviceDiscreteDisplay3.Name = "deviceDiscreteDisplay3";
            this.deviceDiscreteDisplay3.Size = new System.Drawing.Size(128, 45);
            this.deviceDiscreteDisplay3.TabIndex = 2;
            this.deviceDiscreteDisplay3.Text = "deviceDiscreteDisplay3";
            this.deviceDiscreteDisplay3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplay4
            // 
            this.deviceDiscreteDisplay4.AIOValue = 0F;
            this.deviceDiscreteDisplay4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplay4.BackgroundImage")));
            this.deviceDiscreteDisplay4.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay4.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceDiscreteDisplay4.BorderWidth = 0;
            this.deviceDiscreteDisplay4.DIOValue = false;
            this.deviceDiscreteDisplay4.IsEnabled = true;
            this.deviceDiscreteDisplay4.Location = new System.Drawing.Point(15, 160);
            this.deviceDiscreteDisplay4.Name = "deviceDiscreteDisplay4";
            this.deviceDiscreteDisplay4.Size = new System.Drawing.Size(128, 45);
            this.deviceDiscreteDisplay4.TabIndex = 3;
            this.deviceDiscreteDisplay4.Text = "deviceDiscreteDisplay4";
            this.deviceDiscreteDisplay4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FormRetrofitBoard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceDiscreteDisplay4);
            this.Controls.Add(this.deviceDiscreteDisplay3);
            this.Controls.Add(this.deviceDiscreteDisplay2);
            this.Controls.Add(this.deviceDiscreteDisplay1);
            this.Name = "FormRetrofitBoard";
            this.Size = new System.Drawing.Size(631, 604);
            this.ResumeLayout(false);

        }
        private MFC.Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplay1;
        private MFC.Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplay2;
        private MFC.Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplay3;
        private MFC.Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplay4;

        #endregion
    }
}
