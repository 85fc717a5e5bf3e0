/*
 * A borderless form with no control box, icon or taskbar entry that hides itself as soon as one of
 * its direct child controls loses focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Mibedor.ICE.Desktop.Geometrics
{
  internal class FormFloatingTools : Form
  {
    public FormFloatingTools()
    {
      InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Only controls present when the form loads get the handler, so controls nested inside them
      // or added later never hide the form.
      foreach (Control c in Controls) c.LostFocus += new EventHandler(ctrl_LostFocus);
    }
    #region Auto Hide Functions
    protected void ctrl_LostFocus(object sender, EventArgs e)
    {
      Visible = false;
    }
    #endregion

    #region Container
    private System.ComponentModel.IContainer components = null;
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }
    #region InitializeComponent
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // FormFloatingTools
      // 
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
    #endregion
 }
}
