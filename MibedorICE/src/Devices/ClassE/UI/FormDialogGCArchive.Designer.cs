namespace Mibedor.ICE.Devices.ClassE.UI
{
    partial class FormDialogGCArchive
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDialogGCArchive));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listViewStd = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.toolStripStd = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonLoad = new System.Windows.Forms.ToolStripButton();
            this.listViewCal = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.toolStripStd.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 443);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(695, 23);
            this.progressBar1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listViewStd);
            this.panel1.Controls.Add(this.toolStripStd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 115);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(695, 328);
            this.panel1.TabIndex = 3;
            // 
            // listViewStd
            // 
            this.listViewStd.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewStd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewStd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewStd.FullRowSelect = true;
            this.listViewStd.HideSelection = false;
            this.listViewStd.HotTracking = true;
            this.listViewStd.HoverSelection = true;
            this.listViewStd.Location = new System.Drawing.Point(0, 25);
            this.listViewStd.Name = "listViewStd";
            this.listViewStd.Size = new System.Drawing.Size(695, 303);
            this.listViewStd.TabIndex = 3;
            this.listViewStd.UseCompatibleStateImageBehavior = false;
            this.listViewStd.View = System.Windows.Forms.View.Details;
            this.listViewStd.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Stream #";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Stream Name";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Date";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Time";
            this.columnHeader5.Width = 100;
            // 
            // toolStripStd
            // 
            this.toolStripStd.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripStd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLoad});
            this.toolStripStd.Location = new System.Drawing.Point(0, 0);
            this.toolStripStd.Name = "toolStripStd";
            this.toolStripStd.Size = new System.Drawing.Size(695, 25);
            this.toolStripStd.TabIndex = 2;
            this.toolStripStd.Text = "toolStrip1";
            // 
            // toolStripButtonLoad
            // 
            this.toolStripButtonLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLoad.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLoad.Image")));
            this.toolStripButtonLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLoad.Name = "toolStripButtonLoad";
            this.toolStripButtonLoad.Size = new System.Drawing.Size(37, 22);
            this.toolStripButtonLoad.Text = "Load";
            this.toolStripButtonLoad.Click += new System.EventHandler(this.toolStripButtonLoad_Click);
            // 
            // listViewCal
            // 
            this.listViewCal.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewCal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewCal.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewCal.FullRowSelect = true;
            this.listViewCal.HideSelection = false;
            this.listViewCal.HotTracking = true;
            this.listViewCal.HoverSelection = true;
            this.listViewCal.Location = new System.Drawing.Point(0, 0);
            this.listViewCal.Name = "listViewCal";
            this.listViewCal.Size = new System.Drawing.Size(695, 115);
            this.listViewCal.TabIndex = 4;
            this.listViewCal.UseCompatibleStateImageBehavior = false;
            this.listViewCal.View = System.Windows.Forms.View.Details;
            this.listViewCal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Stream #";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Stream Name";
            this.columnHeader7.Width = 150;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Type";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date";
            this.columnHeader9.Width = 200;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Time";
            this.columnHeader10.Width = 100;
            // 
            // FormDialogGCArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 466);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listViewCal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogGCArchive";
            this.Text = "GC Archive";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripStd.ResumeLayout(false);
            this.toolStripStd.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;


        ChartCollection calHdrs;
        ChartCollection stdHdrs;
        System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listViewStd;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStrip toolStripStd;
        private System.Windows.Forms.ToolStripButton toolStripButtonLoad;
        private System.Windows.Forms.ListView listViewCal;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
    }
}
