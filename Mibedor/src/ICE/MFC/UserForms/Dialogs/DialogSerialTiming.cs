/*
 * Edits three static settings of LayerSession: the automatic profile flag, the byte arrival
 * timeout and the byte arrival gap. The controls start from the current values. OK writes all
 * three back together; Cancel or Escape closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// View ▸ Serial Port Setup: the byte timing of serial replies (automatic profile, arrival
	/// timeout and gap, in milliseconds). OK applies it to the session layer; the main window
	/// saves it with its settings.
	/// </summary>
	internal class DialogSerialTiming : Form
	{
		private CheckBox checkBoxAutoProfile;
		private NumericUpDown numericTimeOut;
		private NumericUpDown numericGap;

		public DialogSerialTiming()
		{
			Text = "Serial Port Timing";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(300, 130);

			checkBoxAutoProfile = new CheckBox { Text = "Automatic profile", Location = new Point(12, 12), AutoSize = true, Checked = LayerSession.AutoProfile };
			// The boxes hold 0 to 60000, so a larger stored value is shown as 60000, and pressing
			// OK then stores that clamped value.
			numericTimeOut = new NumericUpDown { Location = new Point(180, 40), Width = 100, Maximum = 60000, Value = Math.Min(60000, LayerSession.ByteArrivalTimeOut) };
			numericGap = new NumericUpDown { Location = new Point(180, 68), Width = 100, Maximum = 60000, Value = Math.Min(60000, LayerSession.ByteArrivalGap) };
			Controls.Add(checkBoxAutoProfile);
			Controls.Add(new Label { Text = "Byte arrival timeout", Location = new Point(12, 43), AutoSize = true });
			Controls.Add(new Label { Text = "Byte arrival gap", Location = new Point(12, 71), AutoSize = true });
			Controls.Add(numericTimeOut);
			Controls.Add(numericGap);

			Button buttonOK = new Button { Text = "OK", Location = new Point(124, 100) };
			Button buttonCancel = new Button { Text = "Cancel", Location = new Point(205, 100) };
			buttonOK.Click += buttonOK_Click;
			// Neither button sets DialogResult, so under ShowDialog both end with Cancel; the only
			// effect of OK is the writes to LayerSession.
			buttonCancel.Click += (s, e) => Close();
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			LayerSession.AutoProfile = checkBoxAutoProfile.Checked;
			// The box keeps Value between 0 and 60000, so the cast to uint never gets a negative
			// number.
			LayerSession.ByteArrivalTimeOut = (uint)numericTimeOut.Value;
			LayerSession.ByteArrivalGap = (uint)numericGap.Value;
			Close();
		}
	}
}
