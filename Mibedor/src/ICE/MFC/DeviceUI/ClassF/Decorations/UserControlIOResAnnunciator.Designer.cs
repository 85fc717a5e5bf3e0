namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlIOResAnnunciator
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlIOResAnnunciator));
            this.deviceBoardTemperature1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceBoardTemperature(this.components);
            this.deviceClock1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceClock(this.components);
            this.contextMenuStripDOControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.autoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.offToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDOControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceBoardTemperature1
            // 
            this.deviceBoardTemperature1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceBoardTemperature1.BackgroundImage")));
            this.deviceBoardTemperature1.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceBoardTemperature1.BorderColorOutside = System.Drawing.Color.Gray;
            this.deviceBoardTemperature1.BorderWidth = 2;
            this.deviceBoardTemperature1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceBoardTemperature1.ForeColor = System.Drawing.Color.Yellow;
            this.deviceBoardTemperature1.InputColor = System.Drawing.Color.Gray;
            this.deviceBoardTemperature1.IsEnabled = true;
            this.deviceBoardTemperature1.Location = new System.Drawing.Point(208, 3);
            this.deviceBoardTemperature1.Name = "deviceBoardTemperature1";
            this.deviceBoardTemperature1.OutputColor = System.Drawing.Color.Cyan;
            this.deviceBoardTemperature1.Size = new System.Drawing.Size(97, 58);
            this.deviceBoardTemperature1.TabIndex = 219;
            this.deviceBoardTemperature1.Text = "Board Temp.";
            this.deviceBoardTemperature1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceClock1
            // 
            this.deviceClock1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceClock1.BackgroundImage")));
            this.deviceClock1.BorderColorInside = System.Drawing.Color.Silver;
            this.deviceClock1.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceClock1.BorderWidth = 2;
            this.deviceClock1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceClock1.ForeColor = System.Drawing.Color.Yellow;
            this.deviceClock1.IsEnabled = true;
            this.deviceClock1.Location = new System.Drawing.Point(3, 3);
            this.deviceClock1.Name = "deviceClock1";
            this.deviceClock1.Size = new System.Drawing.Size(202, 28);
            this.deviceClock1.TabIndex = 218;
            this.deviceClock1.Text = "deviceClock1";
            // 
            // contextMenuStripDOControl
            // 
            this.contextMenuStripDOControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoToolStripMenuItem,
            this.offToolStripMenuItem,
            this.onToolStripMenuItem});
            this.contextMenuStripDOControl.Name = "contextMenuStripDOControl";
            this.contextMenuStripDOControl.Size = new System.Drawing.Size(101, 70);
            // 
            // autoToolStripMenuItem
            // 
            this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
            this.autoToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.autoToolStripMenuItem.Text = "Auto";
            this.autoToolStripMenuItem.Click += new System.EventHandler(this.autoToolStripMenuItem_Click);
            // 
            // offToolStripMenuItem
            // 
            this.offToolStripMenuItem.Name = "offToolStripMenuItem";
            this.offToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.offToolStripMenuItem.Text = "Off";
            this.offToolStripMenuItem.Click += new System.EventHandler(this.offToolStripMenuItem_Click);
            // 
            // onToolStripMenuItem
            // 
            this.onToolStripMenuItem.Name = "onToolStripMenuItem";
            this.onToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.onToolStripMenuItem.Text = "On";
            this.onToolStripMenuItem.Click += new System.EventHandler(this.onToolStripMenuItem_Click);
            // 
            // UserControlIOResAnnunciator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceBoardTemperature1);
            this.Controls.Add(this.deviceClock1);
            this.Name = "UserControlIO";
            this.Size = new System.Drawing.Size(1125, 664);
            this.contextMenuStripDOControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceBoardTemperature deviceBoardTemperature1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceClock deviceClock1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDOControl;
        private System.Windows.Forms.ToolStripMenuItem autoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onToolStripMenuItem;
    }
}
