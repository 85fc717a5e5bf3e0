using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	/// <summary>
	/// Base of the model components drawn from a cached graphic: the graphic is built once by
	/// the subclass, and the live results are drawn over it on every update.
	/// </summary>
	class BaseControl : Control
	{
		private IDeviceObject localObject = null;
		private int localObjectIndex = -1;
		private bool enable = true;
		private Bitmap graphic = null;

		/// <summary>
		/// The device object shown; its ordinal becomes LocalObjectIndex (-1 with no object).
		/// </summary>
		public IDeviceObject LocalObject
		{
			get { return localObject; }
			set
			{
				localObject = value;
				localObjectIndex = (value != null) ? value.Ordinal : -1;
				setObject(value);
				_resetGraphic();
			}
		}

		public int LocalObjectIndex { get { return localObjectIndex; } }

		public bool Enable { get { return enable; } set { enable = value; DoUpdate(); } }

		/// <summary>
		/// The cached graphic, built on first use.
		/// </summary>
		public Bitmap BuildGDI()
		{
			if (graphic == null) graphic = _buildGraphic();
			return graphic;
		}

		/// <summary>
		/// Draws the graphic with the live results over it, its top left corner at location.
		/// </summary>
		public void DrawData(Graphics gr, Point location)
		{
			Bitmap bmp = BuildGDI();
			if (bmp != null)
			{
				gr.DrawImage(bmp, location);
				if (enable) _displayResults(gr, location.X, location.Y);
			}
		}

		public virtual void DoMouseDown(Point pt) { }
		public virtual void DoMouseMove(Point pt) { }
		public virtual void DoMouseUp(Point pt) { }

		/// <summary>
		/// Asks for a repaint with the current results.
		/// </summary>
		public void DoUpdate()
		{
			Invalidate();
		}

		protected virtual void setObject(IDeviceObject iObj) { }

		/// <summary>
		/// Drops the cached graphic so that the next paint builds it again.
		/// </summary>
		protected virtual void _resetGraphic()
		{
			if (graphic != null) graphic.Dispose();
			graphic = null;
			Invalidate();
		}

		protected virtual Bitmap _buildGraphic() { return null; }

		protected virtual void _displayResults(Graphics graphics, float x, float y) { }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawData(e.Graphics, Point.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			DoMouseDown(e.Location);
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			_resetGraphic();
		}
	}
}
