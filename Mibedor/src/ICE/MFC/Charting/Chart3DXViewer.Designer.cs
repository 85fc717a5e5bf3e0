using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.Charting
{
    partial class Chart3DXViewer
    {
        private Chart3DXToolStripContainer chart3DXToolStripContainer1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Chart3DXViewer));
                this.chart3DXToolStripContainer1 = new Mibedor.ICE.MFC.Charting.Chart3DXToolStripContainer();
                this.chart3DXToolStripContainer1.SuspendLayout();
                this.SuspendLayout();
                // 
                // chart3DXToolStripContainer1
                // 
                this.chart3DXToolStripContainer1.BottomToolStripPanel.BackColor = System.Drawing.Color.Black;
                this.chart3DXToolStripContainer1.BottomToolStripPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chart3DXToolStripContainer1.BottomToolStripPanel.BackgroundImage")));
                this.chart3DXToolStripContainer1.BottomToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                // 
                // chart3DXToolStripContainer1.ContentPanel
                // 
                this.chart3DXToolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.Black;
                this.chart3DXToolStripContainer1.ContentPanel.ForeColor = System.Drawing.SystemColors.ControlLight;
                this.chart3DXToolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1115, 565);
                this.chart3DXToolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.chart3DXToolStripContainer1.LeftToolStripPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.chart3DXToolStripContainer1.Location = new System.Drawing.Point(0, 0);
                this.chart3DXToolStripContainer1.Name = "chart3DXToolStripContainer1";
                this.chart3DXToolStripContainer1.Size = new System.Drawing.Size(1115, 669);
                this.chart3DXToolStripContainer1.TabIndex = 0;
                this.chart3DXToolStripContainer1.Text = "chart3DXToolStripContainer1";
                // 
                // Chart3DXViewer
                // 
                this.Controls.Add(this.chart3DXToolStripContainer1);
                this.Name = "Chart3DXViewer";
                this.Size = new System.Drawing.Size(1115, 669);
                this.chart3DXToolStripContainer1.ResumeLayout(false);
                this.chart3DXToolStripContainer1.PerformLayout();
                this.ResumeLayout(false);

        }

        #endregion
    }
}
