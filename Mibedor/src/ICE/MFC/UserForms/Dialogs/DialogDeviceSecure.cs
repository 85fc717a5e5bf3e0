/*
 * Shows whether the device is secured as a check box. On OK it asks the device to change that
 * state, but only if the box differs from the current state.
 */
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Device ▸ Secure: shows whether the device is secured for write access and sets that state.
	/// </summary>
	internal class DialogDeviceSecure : Form
	{
		private IDeviceApplication iApp;
		private CheckBox checkBoxSecure;

		public DialogDeviceSecure(IDeviceApplication pIApp)
		{
			iApp = pIApp;
			Text = "Device Secure";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(280, 80);

			checkBoxSecure = new CheckBox { Text = "Secure write access", Location = new Point(12, 12), AutoSize = true, Checked = iApp.IsSecure };
			Button buttonOK = new Button { Text = "OK", Location = new Point(112, 45) };
			Button buttonCancel = new Button { Text = "Cancel", Location = new Point(193, 45), DialogResult = DialogResult.Cancel };
			buttonOK.Click += buttonOK_Click;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(checkBoxSecure);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Thanks to short-circuiting, SetSecurity is called only when the state has changed.
			// If the device refuses, the dialog stays open so the user can retry or cancel.
			if (checkBoxSecure.Checked != iApp.IsSecure && !iApp.SetSecurity(checkBoxSecure.Checked))
			{
				MessageBox.Show(this, "The device did not accept the change", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The OK button has no DialogResult of its own, so the result is set here, after a
			// success or when nothing changed.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
