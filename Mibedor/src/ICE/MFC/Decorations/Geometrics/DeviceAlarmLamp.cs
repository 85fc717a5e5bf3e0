/*
 * Shows one alarm bit of a device as a lamp with three prebuilt looks: normal, active and
 * acknowledged. Initialize takes the bit position from the device object's Ordinal. RefreshOutput
 * then reads that bit from the result's Alarms and Latched masks and invalidates only when either
 * one changes. _buildGraphic renders all three bitmaps up front, Paint only picks one, and every
 * color setter discards them through _resetGraphic.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.Decorations.Geometrics {
	internal class DeviceAlarmLamp : DeviceControl {
		/// <summary>
		/// -1 means no bit is assigned, so RefreshOutput(ICoreResults) ignores results until
		/// Initialize sets an ordinal of 0 or more.
		/// </summary>
		private Int32 bitIndex = -1;
		private Boolean isAlarmActive = false;
		private Boolean isLatched = false;
		Bitmap bmpActive = null;
		Color bkColorActive = Color.Red;
		Color foreColorActive = Color.White;
		Bitmap bmpAcknowledged = null;
		Color foreColorAcknoledged = Color.Black;
		Color bkColorAcknowledged = Color.Yellow;
		Boolean isAcknowledged = false;

		public Boolean Value {
			get { return (isAlarmActive); }
			set { isAlarmActive = value; Invalidate(); }
		}
		public Boolean Latched { get { return (isLatched); } }

		public Color ActiveBackGroundColor {
			get { return (bkColorActive); }
			// Colors are baked into the bitmaps, so a change throws them away, and Paint draws
			// nothing until _buildGraphic runs again.
			set { bkColorActive = value; _resetGraphic(); }
		}
		public Color ActiveForeGroundColor {
			get { return (foreColorActive); }
			set { foreColorActive = value; _resetGraphic(); }
		}
		public Color AcknoledgedForeGroundColor {
			get { return (foreColorAcknoledged); }
			set { foreColorAcknoledged = value; _resetGraphic(); }
		}
		public Color AcknowledgedBackgroundColor {
			get { return (bkColorAcknowledged); }
			set { bkColorAcknowledged = value; _resetGraphic(); }
		}
		public Boolean Acknowledged {
			get { return (isAcknowledged); }
			set { isAcknowledged = value;  Invalidate(); }
		}

		public DeviceAlarmLamp() : base() { }
		public DeviceAlarmLamp(IContainer container) : base() {
			container.Add(this);
		}
		public DeviceAlarmLamp(IVariableAttribute pIVar) : base(pIVar) { }

		public override Boolean Initialize(IDeviceObject iObj) {
			if (iObj != null) {
				// A null iObj leaves the previous bitIndex and text unchanged.
				bitIndex = iObj.Ordinal;		// IDEVICEOBJECT Ordinal = BitIndex if Aplicable
				isAlarmActive = false;
				Text = iObj.ToString();
			}
			return (base.Initialize(iObj));
		}
		public override void RefreshOutput(ICoreResults res) {
			if ((res != null) && (bitIndex >= 0)) {
				Boolean state = Miscellaneous.GetBitState(res.Alarms, bitIndex);
				Boolean latch = Miscellaneous.GetBitState(res.Latched, bitIndex);
				// State and latch are written directly rather than through Value, so this path
				// requests its own Invalidate.
				if ((state != isAlarmActive) || ((latch != isLatched)))
				{
					isAlarmActive = state;
					isLatched = latch;
					Invalidate();
				}
				// Paint checks Acknowledged first, so clearing it when the alarm drops makes the
				// next activation show the active image again.
				if (!state)
					Acknowledged = false;
			}
		}
		/// <summary>
		/// For callers that compute state and latch themselves; unlike the other overload it never
		/// resets Acknowledged.
		/// </summary>
		public void RefreshOutput(Boolean state, Boolean latched) {
			// Used when device has no direct address...
			if ((state != isAlarmActive) || ((latched != isLatched)))
			{
				isAlarmActive = state;
				isLatched = latched;
				Invalidate();
			}
		}
		// PAINT SECTION.
		public override void Paint(Graphics gr, int left, int top) {
			if (BackgroundImage != null)
			{
				// An acknowledged alarm that is still active shows the acknowledged image, not the
				// active one.
				if (isAcknowledged)
					gr.DrawImageUnscaled(bmpAcknowledged, left, top);
				else if (isAlarmActive)
					gr.DrawImageUnscaled(bmpActive, left, top);
				else
					gr.DrawImageUnscaled(BackgroundImage, left, top);
			}
		}
		//ADDITIONAL :: GRAPHIC BUILD SECTON
		protected override void _resetGraphic() {
			if (BackgroundImage != null)
				BackgroundImage.Dispose();
			// Fields are nulled after disposal so a later reset does not dispose them again, and
			// Paint's null check stops drawing.
			BackgroundImage = null;
			if (bmpActive != null)
				bmpActive.Dispose();
			bmpActive = null;
			if (bmpAcknowledged != null)
				bmpAcknowledged.Dispose();
			bmpAcknowledged = null;
		}
		protected override void _buildGraphic() {
			_resetGraphic();
			Rectangle rct;
			Graphics lay = getInitialLayer(this, out rct);
			if (lay != null) {
				SizeF sz = lay.MeasureString(Text, Font);
				// Centres the text, for example Width 100 and a measured width of 40 give 50 - 20
				// = 30, since Width / 2 is integer division. The same offsets are reused for all
				// three images.
				Single leftText = (Width / 2) - (sz.Width / 2);
				Single topText = (Height / 2) - (sz.Height / 2);
				topText += (BorderWidth / 2);
				// Build the normal Inactive Image
				using (SolidBrush br = new SolidBrush(ForeColor)) {
					lay.DrawString(Text, Font, br, leftText, topText);
					br.Dispose();
				}
				lay.Dispose();
				// Build Unacknowledged (Active) image
				bmpActive = new Bitmap(BackgroundImage.Width, BackgroundImage.Height);
				lay = Graphics.FromImage(bmpActive);
				using (SolidBrush br = new SolidBrush(bkColorActive)) {
					lay.FillRectangle(br, 0, 0, Width, Height);
					br.Dispose();
				}
				if (BorderWidth > 0)
					drawBorderRect(bmpActive, this);
				using (SolidBrush br = new SolidBrush(foreColorActive)) {
					lay.DrawString(Text, Font, br, leftText, topText);
					br.Dispose();
				}
				lay.Dispose();
				// Build Acknowldged Image
				bmpAcknowledged = new Bitmap(Width, Height);
				Graphics grph = Graphics.FromImage(bmpAcknowledged);
				using (SolidBrush br = new SolidBrush(bkColorAcknowledged)) {
					grph.FillRectangle(br, 0, 0, Width, Height);
					br.Dispose();
				}
				if (BorderWidth > 0)
					drawBorderRect(bmpAcknowledged, this);
				using (SolidBrush br = new SolidBrush(foreColorAcknoledged)) {
					grph.DrawString(Text, Font, br, leftText, topText);
					br.Dispose();
				}
				grph.Dispose();
				Invalidate();
			}
		}
		// ACTUAL RENDERING SECTION
		protected override void OnPaintBackground(PaintEventArgs pevent) {
			// Outside design mode, once the prebuilt bitmap exists it covers the control, so the
			// default background fill is skipped.
			if (DesignMode || (BackgroundImage == null))
				base.OnPaintBackground(pevent);
		}
		protected override void OnPaint(PaintEventArgs e) {
			Paint(e.Graphics, 0, 0);
		}
	}
}
