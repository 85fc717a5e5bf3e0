/*
 * Shows the board temperature in Celsius and Fahrenheit under a title. _buildGraphic draws the
 * fixed part once into the background layer, creates the two value brushes and records the centre
 * points of the two value lines. RefreshOutput only stores new numbers, and Paint draws them at
 * those points whenever the control repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics {
	/// <summary>
	/// Used to output the Board temperature of the PCB within the ECU.
	/// </summary>
	internal class DeviceBoardTemperature : DeviceControl {
		const String defaultName = "Board Temperature";

		/// <summary>
		/// Each setter releases the brushes through _resetGraphic, and OnPaint rebuilds the graphic
		/// when BackgroundImage is null.
		/// </summary>
		public Font ValueFont { get { return (valueFont); } set { valueFont = value; _resetGraphic(); } }
		public Color InputColor { get { return (inputColor); } set { inputColor = value; _resetGraphic(); } }
		public Color OutputColor { get { return (outputColor); } set { outputColor = value; _resetGraphic(); } }

		// Pen co-ordinates of where to place text.
		PointF iPt;
		PointF oPt;
		SolidBrush iBrush;
		SolidBrush oBrush;
		Single input = 0.0f;
		Single output = 0.0f;
		Font valueFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
		Color inputColor = Color.Gray;
		Color outputColor = Color.Cyan;

		public DeviceBoardTemperature() { _buildGraphic(); }
		public DeviceBoardTemperature(IContainer container) {
			_buildGraphic();
			container.Add(this);
		}
		public override Boolean Initialize(IDeviceObject iObj) {
			// The device object is not used; the graphic is rebuilt and true is always returned.
			_buildGraphic();
			return (true);
		}
		public override void RefreshOutput(ICoreResults res) {
			// SET VALUE
			input = res.BoardTemp;
			// Fahrenheit from Celsius: 25 gives 25 * 1.8 + 32 = 77. Neither overload invalidates,
			// so new values appear at the next repaint.
			output = (input * 1.8f) + 32;
		}
		public void RefreshOutput(Single res) {
			input = res;
			output = (input * 1.8f) + 32;
		}
		public override void Paint(Graphics gr, int left, int top) {
			// Nothing is drawn until _buildGraphic has made the brushes and the background layer.
			if (BackgroundImage != null && iBrush != null)
			{
				int leftx = left;
				int topx = top;
				// Draw Changing Values.
				EDrawing.DrawText(gr, String.Format("{0:F1} C.", input), valueFont, iBrush, iPt, leftx, topx);
				EDrawing.DrawText(gr, String.Format("{0:F1} F.", output), valueFont, oBrush, oPt, leftx, topx);
			}
		}

		public override String ToString() { return ("Board Temp. Shape"); }

		protected override void _resetGraphic() {
			if (oBrush != null)
				oBrush.Dispose();
			oBrush = null;
			if (iBrush != null)
				iBrush.Dispose();
			iBrush = null;
			base._resetGraphic();
		}
		protected override void _buildGraphic() {
			_resetGraphic();
			Rectangle rct;
			Graphics lay = getInitialLayer(this, out rct);
			if (lay != null) {
				oBrush = new SolidBrush(outputColor);
				iBrush = new SolidBrush(inputColor);
				lay.FillRectangle(new SolidBrush(BackColor), rct);
				// WRITE THE TEXT.	Only need once......
				String text = DesignMode ? Text :  Language.Name(264);
				RectangleF rTitle = EDrawing.DrawTitleRect(lay, text, Font, ForeColor, rct, this);
				RectangleF[] rF = new RectangleF[2];
				Single height = lay.MeasureString("0", valueFont).Height;
				// Two value rows, each as tall as a "0" in valueFont, start 4 units below the
				// title rectangle's top: Celsius first, Fahrenheit second.
				Single topLine = rTitle.Top + 4;    // Border
				rF[0] = new RectangleF(rTitle.Left, topLine, rTitle.Width, height);
				topLine += height;
				rF[1] = new RectangleF(rTitle.Left, topLine, rTitle.Width, height);
				topLine += height;
				iPt = EDrawing.GetCentre(rF[0]);
				oPt = EDrawing.GetCentre(rF[1]);
				// Lifts the Fahrenheit text by 2 units.
				oPt.Y -= 2;
				lay.Dispose();
			}
		}
		// ACTUAL RENDERING SECTION
		protected override void OnPaint(PaintEventArgs e) {
			// Builds the graphic on the first paint and again whenever BackgroundImage is null.
			if (BackgroundImage == null)
				_buildGraphic();
			Paint(e.Graphics, 0, 0);
		}

	}
}
