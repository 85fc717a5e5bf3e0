/*
 * Base control that draws its DeviceControl children off-screen instead of as child windows. Each
 * resize that leaves the client area at least 10 pixels on both sides rebuilds a buffered-graphics
 * buffer and a bitmap of the client size, then calls _updateSurface. _updateSurface paints the
 * bitmap black, stamps the background image of each enabled DeviceControl at its bounds, and hides
 * every DeviceControl. OnPaint copies that bitmap into the buffer, lets each DeviceControl paint
 * itself on top, and renders the result. Until such a resize has happened, grafx is null and the
 * ordinary WinForms painting runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
	internal class UserControlIOResBase : UserControl
	{
		protected BufferedGraphics grafx;
		protected Bitmap surface = null;
		protected bool minimized = true;
		protected SolidBrush backgroundBrush = new SolidBrush(Color.Black);

		private System.ComponentModel.IContainer components = null;
		
		public UserControlIOResBase()
		{
			InitializeComponent();
		}

		public virtual void RefreshOutput() { }

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (!this.DesignMode)
			{
				Rectangle dispRect = this.ClientRectangle;

				// A client area under 10 pixels on either side, such as 553x8, counts as
				// minimized, and the existing buffer and bitmap are then left untouched.
				minimized = ((dispRect.Width < 10) || (dispRect.Height < 10));
				if (!minimized)
				{
					// The old buffer and bitmap are disposed before being replaced, so repeated
					// resizes do not pile up graphics resources.
					if (grafx != null) grafx.Dispose();
					grafx = null;
					if (surface != null) surface.Dispose();
					surface = null;

					BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
					// The shared context's maximum buffer is set to the client size, so the
					// allocated buffer covers the whole area.
					currentContext.MaximumBuffer = dispRect.Size;
					grafx = currentContext.Allocate(this.CreateGraphics(), dispRect);
					grafx.Graphics.SmoothingMode = SmoothingMode.HighQuality;

					surface = new Bitmap(dispRect.Width, dispRect.Height);
					_updateSurface();
				}
			}
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// With a buffer in place the background erase is skipped, because Render overwrites
			// the whole area anyway.
			if (this.DesignMode || (grafx == null))
				base.OnPaintBackground(e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.DesignMode || (grafx == null)) base.OnPaint(e);
			else
			{
				// The buffered Graphics lives across paints, so clip and transform are reset
				// before the bitmap is copied in.
				grafx.Graphics.ResetClip();
				grafx.Graphics.ResetTransform();
				grafx.Graphics.DrawImageUnscaled(surface, 0, 0);
				for (int index = 0; index < this.Controls.Count; ++index)
				{
					if (this.Controls[index] is DeviceControl)
						(this.Controls[index] as DeviceControl).Paint(grafx.Graphics);
				}
				grafx.Render();
			}
		}
		protected void _updateSurface()
		{
			if (surface != null)
			{
				using (Graphics g = Graphics.FromImage(surface))
				{
					g.FillRectangle(backgroundBrush, 0, 0, surface.Width, surface.Height);
					foreach (Control cnt in this.Controls)
					{
						if (cnt is DeviceControl)                                       
						{
							if((cnt as DeviceControl).IsEnabled)
								if (cnt.BackgroundImage != null)
									g.DrawImageUnscaled(cnt.BackgroundImage, cnt.Bounds);
							// Hidden DeviceControls still appear through the stamped background
							// and their Paint calls in OnPaint.
							cnt.Visible = false;
						}
					}
				}
				this.Invalidate();
			}
		}
		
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
