/*
 * Lets the user pick a first archive index and a count, then asks the application for each of
 * those analyses in turn. The download handler is the only place that talks to the device: it
 * loops over the indices and passes each request together with the chart recorder given to the
 * constructor. The form reads nothing back itself; any data goes to the recorder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassF;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Downloads archived analyses (or calibrations) of a class F device into a chart recorder.
	/// The analyses arrive through the recorder's callback.
	/// </summary>
	internal class FormDialogChartArchive : Form
	{
		private IDeviceApplication iApp;
		private ChartRecorder recorder;
		private Label labelIndex;
		private NumericUpDown numericIndex;
		private Label labelCount;
		private NumericUpDown numericCount;
		private CheckBox checkCalibration;
		private Button buttonDownload;
		private Button buttonClose;

		public FormDialogChartArchive(IDeviceApplication pIApp, ChartRecorder pRecorder)
		{
			this.iApp = pIApp;
			this.recorder = pRecorder;
			this.Text = "Chart Archive";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = false;
			this.ClientSize = new Size(300, 130);

			this.labelIndex = new Label();
			this.labelIndex.Text = "First archive index";
			this.labelIndex.SetBounds(8, 12, 140, 20);
			this.numericIndex = new NumericUpDown();
			// With the default minimum of 0, every value fits a uint, so the cast in the download
			// handler cannot overflow.
			this.numericIndex.Maximum = uint.MaxValue;
			this.numericIndex.SetBounds(156, 8, 136, 20);
			this.labelCount = new Label();
			this.labelCount.Text = "Count";
			this.labelCount.SetBounds(8, 40, 140, 20);
			this.numericCount = new NumericUpDown();
			// Count runs from 1 to 100, so a download always sends at least one request and at
			// most 100.
			this.numericCount.Minimum = 1;
			this.numericCount.Maximum = 100;
			this.numericCount.SetBounds(156, 36, 136, 20);
			this.checkCalibration = new CheckBox();
			this.checkCalibration.Text = "Calibrations";
			this.checkCalibration.SetBounds(8, 66, 200, 20);

			this.buttonDownload = new Button();
			this.buttonDownload.Text = "Download";
			this.buttonDownload.SetBounds(136, 98, 75, 25);
			this.buttonDownload.Click += new EventHandler(this.buttonDownload_Click);
			this.buttonClose = new Button();
			this.buttonClose.Text = "Close";
			this.buttonClose.SetBounds(217, 98, 75, 25);
			// With ShowDialog, this button and Escape (through CancelButton) both close the dialog
			// with Cancel.
			this.buttonClose.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { this.labelIndex, this.numericIndex, this.labelCount, this.numericCount,
				this.checkCalibration, this.buttonDownload, this.buttonClose });
			this.CancelButton = this.buttonClose;
		}

		private void buttonDownload_Click(object sender, EventArgs e)
		{
			// Only an ApplicationX can fetch analysis data; for any other application the click
			// does nothing.
			ApplicationX app = this.iApp as ApplicationX;
			if (app != null)
			{
				uint first = (uint)this.numericIndex.Value;
				// One request per index, in ascending order: first 10 and count 3 ask for 10, 11
				// and 12.
				for (uint i = 0; i < (uint)this.numericCount.Value; i++)
					app.GetAnalysisData(this.recorder, first + i, this.checkCalibration.Checked);
			}
		}
	}
}
