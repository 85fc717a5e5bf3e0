/*
 * A fixed tool window edits a round gauge's axis bounds. The constructor seeds two number boxes
 * from the gauge's current minimum and maximum and wires OK and Cancel, which Enter and Escape
 * also trigger through AcceptButton and CancelButton. OK copies the numbers back to the gauge and
 * records them through DrawingTools; Cancel closes without changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Services;

namespace Mibedor.ICE.MFC.Decorations.Geometrics.Dialogs
{
	/// <summary>
	/// Edits the scale of a round gauge: minimum and maximum. OK applies them to the gauge and
	/// stores them in the dial scaling table under the device context and analog index, so the
	/// gauge keeps them the next time it is initialized.
	/// </summary>
	internal class DialogDialScale : Form
	{
		private DeviceGaugeRound gauge;
		private DeviceContext context;
		private int analogIndex;
		private NumericUpDown numericMin;
		private NumericUpDown numericMax;
		private Button buttonOK;
		private Button buttonCancel;

		public DialogDialScale(Control parent, DeviceGaugeRound pGauge, DeviceContext ctx, int pAnalogIndex)
		{
			this.gauge = pGauge;
			this.context = ctx;
			this.analogIndex = pAnalogIndex;
			this.Text = pGauge.Text;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(200, 92);
			// With StartPosition Manual the form opens at its Location, which this constructor
			// does not set; owning it by the parent's form keeps it above that form.
			if (parent != null) this.Owner = parent.FindForm();

			Label labelMin = new Label() { Text = "Minimum", Bounds = new Rectangle(8, 10, 70, 20) };
			Label labelMax = new Label() { Text = "Maximum", Bounds = new Rectangle(8, 36, 70, 20) };
			this.numericMin = _createNumber(pGauge.AxisMinimum, new Rectangle(84, 8, 108, 20));
			this.numericMax = _createNumber(pGauge.AxisMaximum, new Rectangle(84, 34, 108, 20));
			this.buttonOK = new Button() { Text = "OK", Bounds = new Rectangle(36, 62, 75, 24) };
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel = new Button() { Text = "Cancel", Bounds = new Rectangle(117, 62, 75, 24) };
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.Controls.AddRange(new Control[] { labelMin, labelMax, this.numericMin, this.numericMax, this.buttonOK, this.buttonCancel });
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
		}

		private static NumericUpDown _createNumber(float value, Rectangle bounds)
		{
			NumericUpDown n = new NumericUpDown();
			n.DecimalPlaces = 2;
			// Minimum and Maximum are widened before Value is assigned, because NumericUpDown
			// rejects a Value outside its range.
			n.Minimum = decimal.MinValue;
			n.Maximum = decimal.MaxValue;
			n.Value = (decimal)value;
			n.Bounds = bounds;
			return n;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// When max is not above min, for example 10 and 10, nothing is applied and the dialog
			// stays open for correction.
			float min = (float)this.numericMin.Value, max = (float)this.numericMax.Value;
			// An empty or reversed range is not taken.
			if (max > min)
			{
				this.gauge.AxisMinimum = min;
				this.gauge.AxisMaximum = max;
				// FormatAxis is called only after both bounds are assigned, so it sees the new
				// range.
				this.gauge.FormatAxis();
				// The entry is keyed by the context and analog index passed to the constructor.
				DrawingTools.SetDialScaling(new DrawingTools.DialScale(min, max, this.context, this.analogIndex));
				this.Close();
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
