/*
 * A borderless form kept out of the taskbar that hides itself when any of its direct child
 * controls loses focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    class FormFloatingTools : Form
    {
        private IContainer components = null;

        public FormFloatingTools()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Handlers are attached at load, so only controls present then are covered.
            foreach (Control ctrl in Controls)
                ctrl.LostFocus += new EventHandler(ctrl_LostFocus);
        }

        protected void ctrl_LostFocus(object sender, EventArgs e)
        {
            // Hides rather than closes, so the same form can be shown again.
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormFloatingTools";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
