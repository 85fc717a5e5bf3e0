/*
 * Draws DeviceControl children through a double buffer. On resize it rebuilds a buffered graphics
 * object and a cached bitmap holding the page color and each enabled child's background image. On
 * paint it copies that bitmap into the buffer, lets each enabled child paint itself, then renders
 * the buffer to the screen. The surface, painting and hit-testing all read childItems rather than
 * Controls, so OnContentLoad must run after children are added. The background bitmap is built
 * only on resize, so children loaded later lack backgrounds until the next resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO.Ports;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.UserForms.Decorations {
   class UserControlCustomView : TabPage {
      private System.ComponentModel.IContainer components = null;
      private ContextMenuStrip contextMenuStrip1;
      private ToolStripMenuItem propertiesToolStripMenuItem;
      private ToolStripMenuItem changeToToolStripMenuItem;
      private ToolStripMenuItem deleteToolStripMenuItem;
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }      
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.changeToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.contextMenuStrip1.SuspendLayout();
         this.SuspendLayout();
         // 
         // contextMenuStrip1
         // 
         this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.changeToToolStripMenuItem,
            this.deleteToolStripMenuItem});
         this.contextMenuStrip1.Name = "contextMenuStrip1";
         this.contextMenuStrip1.Size = new System.Drawing.Size(132, 70);
         // 
         // propertiesToolStripMenuItem
         // 
         this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
         this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
         this.propertiesToolStripMenuItem.Text = "Properties";
         this.propertiesToolStripMenuItem.ToolTipText = "Show properteis for this item";
         // 
         // changeToToolStripMenuItem
         // 
         this.changeToToolStripMenuItem.Name = "changeToToolStripMenuItem";
         this.changeToToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
         this.changeToToolStripMenuItem.Text = "Change To";
         // 
         // deleteToolStripMenuItem
         // 
         this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
         this.deleteToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
         this.deleteToolStripMenuItem.Text = "Delete";
         this.deleteToolStripMenuItem.ToolTipText = "Delete this item from the page";
         // 
         // UserControlCustomView
         // 
         this.AllowDrop = true;
         this.BackColor = System.Drawing.Color.Black;
         this.Size = new System.Drawing.Size(719, 580);
         this.contextMenuStrip1.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      BufferedGraphics grafx;
      bool isInEditMode = false;
      bool minimized = false;
      Bitmap surface = null;

      List<DeviceControl> childItems = new List<DeviceControl>();
      public UserControlCustomView() {
         InitializeComponent();
      }
      public void OnContentLoad() {
         // Clearing first keeps repeated calls from duplicating entries; only DeviceControl
         // instances among Controls are kept.
         childItems.Clear();
         foreach (Control ctrl in Controls)
            if (ctrl is DeviceControl) childItems.Add(ctrl as DeviceControl);



      }
      public bool IsInEditMode {
         get { return isInEditMode; }
         set { isInEditMode = value; }
      }
      public void OnReceiveAnalysisCoreUpdate() {
         if (!minimized && !isInEditMode) {
         }
      }
      protected override void OnMouseDown(MouseEventArgs e) {
         base.OnMouseDown(e);
         if (isInEditMode) {
            // inspect what we are on.
            switch (e.Button) {
               case MouseButtons.Left:
                  break;
               case MouseButtons.Right:
                  break;
            }
         }
      }
      protected override void OnResize(EventArgs e) {
         // destroy the old surfaces and make them resize.
         if (grafx != null)
            grafx.Dispose();
         // Nulling the fields makes paint fall back to base painting when no new buffer is made,
         // in design mode or when minimized.
         grafx = null;
         if (surface != null)
            surface.Dispose();
         surface = null;

         base.OnResize(e);
         if (!this.DesignMode) {
            Rectangle r = this.ClientRectangle;
            // A client area under 10 pixels on either side, such as 719 by 8, counts as minimized,
            // so no buffer or bitmap is allocated.
            minimized = (r.Width < 10 || r.Height < 10);

            if (!minimized) {
               BufferedGraphicsContext bgc = BufferedGraphicsManager.Current;
               // The shared context must allow a buffer as large as the client area before
               // allocating one of that size.
               bgc.MaximumBuffer = r.Size;
               grafx = bgc.Allocate(this.CreateGraphics(), r);
               grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

               surface = new Bitmap(r.Width, r.Height);
               _updateSurface();
            }
         }
      }
      protected override void OnPaintBackground(PaintEventArgs e) {
         // While a buffer exists, OnPaint covers the whole client area with the surface bitmap, so
         // skipping the background paint avoids a second fill and flicker.
         if (this.DesignMode || grafx == null)
            base.OnPaintBackground(e);
      }
      protected override void OnPaint(PaintEventArgs e) {
         if (this.DesignMode || grafx == null)
            base.OnPaint(e);
         else {
            grafx.Graphics.ResetClip();
            grafx.Graphics.ResetTransform();
            // The cached background goes down first so each child's own drawing lands on top of
            // it.
            grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

            for (int i = 0; i < childItems.Count; i++)
               if (childItems[i].IsEnabled)
                  childItems[i].Paint(grafx.Graphics);

            grafx.Render();
         }
      }
      /// <summary>
      /// Returns the first child in list order whose Bounds contains the mouse point, or null when
      /// none does.
      /// </summary>
      private DeviceControl _findControl(MouseEventArgs e) {
         for (int i = 0; i < childItems.Count; i++)
            if (childItems[i].Bounds.Contains(e.Location))
               return childItems[i];
         return null;
      }
      private void _updateSurface() {
         //
         // only called when the control has been resized.
         // 
         if (surface != null) {
            using (Graphics g = Graphics.FromImage(surface)) {
               Brush backgroundBrush = new SolidBrush(this.BackColor);
               g.FillRectangle(backgroundBrush, 0, 0, surface.Width, surface.Height);
               for (int i = 0; i < childItems.Count; i++) {
                  // Disabled children and those without a background image are skipped; images are
                  // drawn unscaled at the position of their Bounds.
                  if (childItems[i].IsEnabled && childItems[i].BackgroundImage != null)
                     g.DrawImageUnscaled(childItems[i].BackgroundImage, childItems[i].Bounds);
               }
               backgroundBrush.Dispose();
            }
         }
      }

   }
}
