/*
 * Copies the record's fields into labelled text boxes and writes them back only when OK succeeds.
 * OK first parses the IP address, mask and gateway, and the record is left untouched unless all
 * three parse. Cancel closes without writing anything. The caller can tell that a save happened
 * from DialogResult OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Connect ▸ Edit Connections ▸ Edit: the name and network settings of one listed analyzer.
	/// OK writes the edits into the record.
	/// </summary>
	internal class FormNetDeviceConfig : Form
	{
		private DiscoveryTelegrams.Record record;
		private TextBox textBoxName;
		private TextBox textBoxIPAddress;
		private TextBox textBoxMask;
		private TextBox textBoxGateway;
		private TextBox textBoxHostName;

		public FormNetDeviceConfig(DiscoveryTelegrams.Record pRecord)
		{
			record = pRecord;
			Text = "Edit Connection";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(320, 215);

			// Rows are 30 pixels apart, so row 4's box sits at y=132 and the read-only MAC label
			// at 160 comes below the last row.
			textBoxName = _addField("Name", 0, record.DeviceName);
			textBoxIPAddress = _addField("IP Address", 1, record.AssignedIPAddress);
			textBoxMask = _addField("IP Mask", 2, record.IPMask);
			textBoxGateway = _addField("Gateway", 3, record.Gateway);
			textBoxHostName = _addField("Host Name", 4, record.HostName);
			Controls.Add(new Label { Text = "MAC " + record.MACAddress, Location = new Point(12, 160), AutoSize = true });

			Button buttonOK = new Button { Text = "OK", Location = new Point(144, 182) };
			Button buttonCancel = new Button { Text = "Cancel", Location = new Point(225, 182) };
			buttonOK.Click += buttonOK_Click;
			buttonCancel.Click += (s, e) => Close();
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		private TextBox _addField(string caption, int row, string value)
		{
			// Each label is placed 3 pixels lower than its box so the texts line up: for row 2 the
			// box is at y=72 and the label at y=75.
			TextBox tb = new TextBox { Location = new Point(100, 12 + row * 30), Width = 200, Text = value };
			Controls.Add(new Label { Text = caption, Location = new Point(12, 15 + row * 30), AutoSize = true });
			Controls.Add(tb);
			return tb;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			System.Net.IPAddress ip, mask, gateway;
			if (!System.Net.IPAddress.TryParse(textBoxIPAddress.Text.Trim(), out ip) ||
				!System.Net.IPAddress.TryParse(textBoxMask.Text.Trim(), out mask) ||
				!System.Net.IPAddress.TryParse(textBoxGateway.Text.Trim(), out gateway))
			{
				MessageBox.Show(this, "Enter valid IP addresses", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The name and host name are only trimmed, not checked, so either one may end up
			// empty.
			record.DeviceName = textBoxName.Text.Trim();
			record.AssignedIPAddress = ip.ToString();
			record.IPMask = mask.ToString();
			record.Gateway = gateway.ToString();
			record.HostName = textBoxHostName.Text.Trim();
			// Only records created by the user also take the new address as their fixed address;
			// other records keep theirs.
			if (record.CreatedBy == DiscoveryTelegrams.Record.Origin.User)
				record.FixedIPAddress = ip.ToString();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
