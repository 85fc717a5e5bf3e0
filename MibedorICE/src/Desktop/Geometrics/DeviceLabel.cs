using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Mibedor.ICE.Types;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Desktop.Geometrics
{
	#region DeviceLabel

	/// <summary>
	/// Utility class for working with ICE label values.
	/// </summary>
	internal class DeviceLabel : DeviceControl
	{
		private int			languageID = -1;
		private DeviceContext context = DeviceContext.Generic;
		private ContentAlignment align = ContentAlignment.MiddleLeft;
		private System.Reflection.FieldInfo	fld;
		private object		fldValue;
		private Rectangle	inner;
		private SolidBrush	sbTxt;
		private float		htM;

		#region Properties
		public int ObjectID
		{
			get { return languageID; }
			set { languageID = value; _buildGraphic(); }
		}

		public Mibedor.ICE.Types.DeviceContext Context
		{
			get { return context; }
			set { context = value; _buildGraphic(); }
		}

		public ContentAlignment TextAlign
		{
			get { return align; }
			set { align = value; _buildGraphic(); }
		}
		#endregion

		#region constructor
		public DeviceLabel() {}
		public DeviceLabel(IContainer container)
		{
		    //
		    // Required for Windows.Forms Class Composition Designer support
		    //
		    container.Add(this);
		}
		#endregion

		/// <summary>
		/// Sets auto-refresh field value (overrides assembly reference reading).
		/// </summary>
		/// <param name="val"></param>
		public void SetFieldValue(object val)
		{
			this.fldValue = val;
		}

		/// <summary>
		/// Sets the accessor (assembly reference) for auto-refresh.
		/// Call after Initialize().
		/// </summary>
		/// <param name="fi"></param>
		public void SetAccessor(FieldInfo fi)
		{
			this.fld = fi;
			_buildGraphic();
		}
		//
		// overrides
		//
		/// <summary>
		/// Initialize to a Device Object, optionally reading from the device to refresh output values.
		/// </summary>
		/// <param name="iObj">The Device Object to initialize from.</param>
		public override bool Initialize(IDeviceObject iObj)
		{
			string xt = this.Text;
			// In the designer the name equals Text, so didChange is not set here.
			string nm = DesignMode ? this.Text : Language.Name(languageID, null, context);
			if(string.Compare(xt, nm) != 0)
				didChange = true;

			base.Initialize(iObj);
			this.IsEnabled = true;

			return didChange;
		}

		/// <summary>
		/// Refresh control's values using the results from CoreRead().
		/// </summary>
		/// <param name="res">Core results object passed back from CoreRead().</param>
		public override void RefreshOutput(ICoreResults res)
		{
			// Each refresh replaces any value given through SetFieldValue. fld must be a field
			// declared on the results object's type.
			if(fld != null)
				fldValue = fld.GetValue(res);
		}

		/// <summary>
		/// Displays the label and its current object value.
		/// If no fieldrefs are available, this is the same as a
		/// static texext label.
		/// </summary>
		/// <param name="gr"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		public override void Paint(Graphics gr, int left, int top)
		{
			if(BackgroundImage != null && fldValue != null)
			{
				// SByte, DateTime, Decimal and type codes not listed draw nothing. Floating values
				// use four decimals, so 1.5 shows "1.5000".
				switch(Type.GetTypeCode(fldValue.GetType()))
				{
					case TypeCode.Boolean:
					case TypeCode.Char:
					case TypeCode.Byte:
						_paintText(gr, left, top, fldValue.ToString());
						break;
					case TypeCode.SByte:
						break;
					case TypeCode.DateTime:
						break;
					case TypeCode.Decimal:
						break;
					case TypeCode.Single:
					case TypeCode.Double:
						_paintText(gr, left, top, string.Format("{0:F4}", fldValue));
						break;
					case TypeCode.Int16:
					case TypeCode.UInt16:
					case TypeCode.Int32:
					case TypeCode.UInt32:
					case TypeCode.Int64:
					case TypeCode.UInt64:
					case TypeCode.String:
						_paintText(gr, left, top, fldValue.ToString());
						break;
				}
			}
		}

		#region Rendering
		/// <summary>
		/// Disposes of current resources so we can rebuild.
		/// </summary>
		protected override void _resetGraphic()
		{
			if(BackgroundImage != null)
				BackgroundImage.Dispose();
			BackgroundImage = null;
			if(this.sbTxt != null)
				this.sbTxt.Dispose();
			this.sbTxt = null;
		}

		/// <summary>
		/// Builds control rendering.
		/// </summary>
		protected override void _buildGraphic()
		{
			_resetGraphic();
			// The brush is created before the layer, because _paintText draws nothing while sbTxt
			// is null.
			this.sbTxt = new SolidBrush(this.ForeColor);
			Graphics gr = DeviceControl.getInitialLayer(this, out inner);
			if(gr != null)
			{
				// Lines use the height of "M" rather than each string's own height, so vertical
				// placement does not shift with the text.
				htM = gr.MeasureString("M", this.Font).Height;

				// at this point, backimage == bitmap containing outer rect border
				if(this.BorderWidth > 0)
					DeviceControl.drawBorderRect(BackgroundImage as Bitmap, this);

				// Also at this point, inner = client area inside outer frame
				if(languageID >= 0)
				{
					string nm = DesignMode ? this.Text : Language.Name(languageID, null, context);
					_paintText(gr, 0, 0, nm);
				}
				gr.Dispose();
				Invalidate();
			}
		}
		#endregion

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// The designer and unbuilt controls fall back to standard painting.
			if(this.DesignMode || this.BackgroundImage == null)
				base.OnPaintBackground(pevent);
			else
				pevent.Graphics.DrawImageUnscaled(this.BackgroundImage, 0, 0);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(this.DesignMode || this.BackgroundImage == null)
				base.OnPaint(e);
			else
				Paint(e.Graphics, 0, 0);
		}

		private void _paintText(Graphics gr, int left, int top, string txt)
		{
			if(!string.IsNullOrEmpty(txt) && sbTxt != null)
			{
				SizeF size = gr.MeasureString(txt, Font);

				// horzontal
				float x, y;
				// BorderWidth is subtracted once from each dimension, so right and bottom
				// alignment sit inside the frame.
				float ww = Width - this.BorderWidth;
				float hh = Height - this.BorderWidth;
				switch(this.align)
				{
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
						x = left + ww/2F - size.Width/2F;
						break;
					case ContentAlignment.MiddleRight:
					case ContentAlignment.TopRight:
					case ContentAlignment.BottomRight:
						x = left + ww - size.Width;
						break;
					default:
						// Left alignment is inset 2 pixels.
						x = left + 2F;
						break;
				}
				switch(this.align)
				{
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleRight:
						y = top + hh/2F - htM/2F;
						break;
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomRight:
						y = top + hh - htM;
						break;
					default:
						y = top;
						break;
				}
				gr.DrawString(txt, this.Font, sbTxt, x, y);
			}
		}
    }

	#endregion
}
