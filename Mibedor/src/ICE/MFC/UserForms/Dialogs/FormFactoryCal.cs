/*
 * Shows the serial number and calibration date from the application's customer data and asks the
 * application to write the factory calibration code. The write is asynchronous: the button click
 * starts it, and the completion callback re-enables the button and shows the response code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Device ▸ Calibration Code: shows the board's serial number and factory calibration date, and
	/// writes today's date as the factory calibration code.
	/// </summary>
	internal class FormFactoryCal : Form
	{
		private IDeviceApplication iApp;
		private Button buttonWrite;

		public FormFactoryCal(IDeviceApplication pIApp)
		{
			iApp = pIApp;
			Text = "Factory Calibration";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(340, 110);

			Controls.Add(new Label { Text = "Serial #  " + iApp.CustomerData.SerialNumber, Location = new Point(12, 12), AutoSize = true });
			// The date is shown only when the serial number is valid; otherwise the label ends
			// after its caption.
			Controls.Add(new Label { Text = "Cal. Date  " + (iApp.CustomerData.IsSerialNumberValid ? iApp.CustomerData.CalibrationDate : string.Empty), Location = new Point(12, 35), AutoSize = true });
			// The caption's date is taken once, in the current culture's short format, when the
			// form is built.
			buttonWrite = new Button { Text = "Write Calibration Code (" + DateTime.Now.ToShortDateString() + ")", Location = new Point(12, 70), AutoSize = true };
			Button buttonClose = new Button { Text = "Close", Location = new Point(253, 70) };
			buttonWrite.Click += buttonWrite_Click;
			buttonClose.Click += (s, e) => Close();
			Controls.Add(buttonWrite);
			Controls.Add(buttonClose);
		}

		private void buttonWrite_Click(object sender, EventArgs e)
		{
			// Disabled so that a second write cannot start before the first reply; onWriteComplete
			// enables it again.
			buttonWrite.Enabled = false;
			iApp.WriteFactoryCalCode(onWriteComplete);
		}

		/// <summary>The reply can come on a communications thread.</summary>
		private void onWriteComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			if (InvokeRequired)
			{
				// Re-posts this same method with the same arguments to the UI thread; on that pass
				// InvokeRequired is false, so it goes on to update the controls.
				BeginInvoke(new CommOnReceiveData(onWriteComplete), code, stream, asyncObj);
				return;
			}
			buttonWrite.Enabled = true;
			// The response code appears under its enum name.
			MessageBox.Show(this, "Calibration code write: " + code, Text);
		}
	}
}
