/*
 * Shows the device's customer record, with the name and description editable and the serial number
 * and calibration date as fixed labels. Write sends the edited name and description back to the
 * device. The button stays disabled until the completion callback runs. That callback may arrive
 * off the UI thread, so it is re-posted to the form's thread before it touches any control, and it
 * then shows the result code in a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Device ▸ Customer Info: the customer name and description stored in the device, with its
	/// serial number and factory calibration date. Write sends the name and description.
	/// </summary>
	internal class DialogCustomerInfo : Form
	{
		private IDeviceApplication iApp;
		private TextBox textBoxName;
		private TextBox textBoxDesc;
		private Button buttonWrite;

		public DialogCustomerInfo(IDeviceApplication pIApp)
		{
			iApp = pIApp;
			// The record is read once here; the labels and boxes are not reloaded after a write.
			Customer cust = iApp.CustomerData;
			Text = "Customer Info";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(380, 150);

			textBoxName = new TextBox { Location = new Point(100, 12), Width = 268, Text = cust.Name };
			textBoxDesc = new TextBox { Location = new Point(100, 42), Width = 268, Text = cust.Desc };
			Controls.Add(new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true });
			Controls.Add(new Label { Text = "Description", Location = new Point(12, 45), AutoSize = true });
			Controls.Add(new Label { Text = "Serial #  " + cust.SerialNumber, Location = new Point(12, 75), AutoSize = true });
			// The calibration date appears only when the serial number is valid; otherwise the
			// label shows just its caption.
			Controls.Add(new Label { Text = "Cal. Date  " + (cust.IsSerialNumberValid ? cust.CalibrationDate : string.Empty), Location = new Point(12, 95), AutoSize = true });
			Controls.Add(textBoxName);
			Controls.Add(textBoxDesc);

			buttonWrite = new Button { Text = "Write", Location = new Point(212, 118) };
			Button buttonClose = new Button { Text = "Close", Location = new Point(293, 118) };
			buttonWrite.Click += buttonWrite_Click;
			buttonClose.Click += (s, e) => Close();
			Controls.Add(buttonWrite);
			Controls.Add(buttonClose);
		}

		private void buttonWrite_Click(object sender, EventArgs e)
		{
			// The button stays disabled until onWriteComplete runs, so a second click cannot start
			// another write in the meantime.
			buttonWrite.Enabled = false;
			iApp.WriteCustomerInfo(Customer.CreateCustomerInfo(textBoxName.Text, textBoxDesc.Text), onWriteComplete);
		}

		/// <summary>The reply can come on a communications thread.</summary>
		private void onWriteComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			if (InvokeRequired)
			{
				// BeginInvoke queues this same method with the same arguments on the form's
				// thread, where InvokeRequired is false and the code below runs.
				BeginInvoke(new CommOnReceiveData(onWriteComplete), code, stream, asyncObj);
				return;
			}
			buttonWrite.Enabled = true;
			MessageBox.Show(this, "Customer info write: " + code, Text);
		}
	}
}
