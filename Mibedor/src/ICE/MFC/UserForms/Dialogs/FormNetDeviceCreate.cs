/*
 * Shows a modal dialog for a network device's name and IP address. On OK, the address must parse,
 * or a warning is shown and the dialog stays open. A valid entry becomes a user-origin record with
 * both addresses set, is added to the shared discoveries, and sets didChange before closing with
 * OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Connect ▸ Add Connection: a network analyzer entered by the user (name and IP address) is
	/// added to the discoveries as a user record. DidChange tells the caller to save the lists.
	/// </summary>
	internal class FormNetDeviceCreate : Form
	{
		/// <summary>
		/// Owned by the caller and changed in place by AddDiscovery.
		/// </summary>
		private DiscoveryTelegrams discoveries;
		private TextBox textBoxName;
		private TextBox textBoxIPAddress;
		/// <summary>
		/// Set only by a successful OK, so it stays false after Cancel or a rejected address.
		/// </summary>
		private bool didChange = false;

		public bool DidChange { get { return didChange; } }

		public FormNetDeviceCreate(DiscoveryTelegrams pDiscoveries)
		{
			discoveries = pDiscoveries;
			Text = "Add Connection";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 120);

			textBoxName = new TextBox { Location = new Point(100, 12), Width = 200 };
			textBoxIPAddress = new TextBox { Location = new Point(100, 42), Width = 200 };
			Button buttonOK = new Button { Text = "OK", Location = new Point(144, 80) };
			// OK has no DialogResult, so its handler alone decides whether the dialog closes.
			Button buttonCancel = new Button { Text = "Cancel", Location = new Point(225, 80), DialogResult = DialogResult.Cancel };
			buttonOK.Click += buttonOK_Click;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;

			Controls.Add(new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true });
			Controls.Add(new Label { Text = "IP Address", Location = new Point(12, 45), AutoSize = true });
			Controls.Add(textBoxName);
			Controls.Add(textBoxIPAddress);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			System.Net.IPAddress ip;
			// Surrounding spaces are trimmed first. Only the address is validated; an empty name
			// is accepted.
			if (!System.Net.IPAddress.TryParse(textBoxIPAddress.Text.Trim(), out ip))
			{
				MessageBox.Show(this, "Enter a valid IP address", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DiscoveryTelegrams.Record rec = new DiscoveryTelegrams.Record(DiscoveryTelegrams.Record.Origin.User);
			rec.DeviceName = textBoxName.Text.Trim();
			// The parsed address's own text form is stored, not the raw input.
			rec.AssignedIPAddress = ip.ToString();
			// User records are told apart by their fixed address (DiscoveryTelegrams.Record.Equals).
			rec.FixedIPAddress = ip.ToString();
			discoveries.AddDiscovery(rec);
			didChange = true;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
