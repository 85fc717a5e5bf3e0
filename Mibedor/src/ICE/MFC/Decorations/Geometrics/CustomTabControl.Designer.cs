using Mibedor.ICE.MFC.Properties;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	internal partial class CustomTabControl : UserControl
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

        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;

        private ContextMenuStrip tabContextMenuStrip;
        private ToolStripMenuItem tabToolStripMenuItemSave;
        private ToolStripMenuItem tabToolStripMenuItemClose;
        private ToolStripMenuItem tabToolStripMenuItemCloseAllButThis;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tabToolStripMenuItemPrintPreview;
        
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tabContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabToolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabToolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tabToolStripMenuItemCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabToolStripMenuItemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.tabContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(817, 27);
            this.panel1.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.DimGray;
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button2.FlatAppearance.BorderSize = 3;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.OrangeRed;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(75, 0);
            this.button2.Margin = new System.Windows.Forms.Padding(0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 27);
            this.button2.TabIndex = 1;
            this.button2.Text = "tabPage2";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button1.FlatAppearance.BorderSize = 3;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.OrangeRed;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "tabPage1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // tabContextMenuStrip
            // 
            this.tabContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabToolStripMenuItemSave,
            this.tabToolStripMenuItemClose,
            this.tabToolStripMenuItemCloseAllButThis,
            this.toolStripSeparator2,
            this.tabToolStripMenuItemPrintPreview});
            this.tabContextMenuStrip.Name = "tabContextMenuStrip";
            this.tabContextMenuStrip.Size = new System.Drawing.Size(167, 120);
            // 
            // tabToolStripMenuItemSave
            // 
            this.tabToolStripMenuItemSave.Image = global::Mibedor.ICE.MFC.Properties.Resources.filesave;
            this.tabToolStripMenuItemSave.Name = "tabToolStripMenuItemSave";
            this.tabToolStripMenuItemSave.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemSave.Text = "Save";
            this.tabToolStripMenuItemSave.Click += new System.EventHandler(this.tabToolStripMenuItemSave_Click);
            // 
            // tabToolStripMenuItemClose
            // 
            this.tabToolStripMenuItemClose.Image = global::Mibedor.ICE.MFC.Properties.Resources.fileclose;
            this.tabToolStripMenuItemClose.Name = "tabToolStripMenuItemClose";
            this.tabToolStripMenuItemClose.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemClose.Text = "Close";
            this.tabToolStripMenuItemClose.Click += new System.EventHandler(this.tabToolStripMenuItemClose_Click);
            // 
            // tabToolStripMenuItemCloseAllButThis
            // 
            this.tabToolStripMenuItemCloseAllButThis.Name = "tabToolStripMenuItemCloseAllButThis";
            this.tabToolStripMenuItemCloseAllButThis.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemCloseAllButThis.Text = "Close All But This";
            this.tabToolStripMenuItemCloseAllButThis.Click += new System.EventHandler(this.tabToolStripMenuItemCloseAllButThis_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(163, 6);
            // 
            // tabToolStripMenuItemPrintPreview
            // 
            this.tabToolStripMenuItemPrintPreview.Image = global::Mibedor.ICE.MFC.Properties.Resources.device_printer_preview;
            this.tabToolStripMenuItemPrintPreview.Name = "tabToolStripMenuItemPrintPreview";
            this.tabToolStripMenuItemPrintPreview.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemPrintPreview.Text = "Print Preview...";
            this.tabToolStripMenuItemPrintPreview.Click += new System.EventHandler(this.tabToolStripMenuItemPrintPreview_Click);
            // 
            // CustomTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "CustomTabControl";
            this.Size = new System.Drawing.Size(817, 487);
            this.panel1.ResumeLayout(false);
            this.tabContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
