/*
 * Calibration report viewer. Its Report attribute sets the base type to Calibration, which shows
 * the table selector and count box. Reading the device asks the app for calibration results, which
 * come back through RxAnalysisData.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.UserForms.Reports
{
	[Report(ReportDocumentType.Calibration)]
	internal class FormReportCalibration : FormReportBase
	{
		private IContainer components = null;

		public FormReportCalibration()
		{
			InitializeComponent();
			this.BackColor = SystemColors.Control;
        }

        public override string ToString()
        {
            return Language.Name(251, DeviceApp);
        }

        /// <summary>
        /// Does nothing without a DeviceApp. The base toolbar handler passes the selector's index
        /// as calTableID and the parsed count.
        /// </summary>
        public override void ReadDevice(int calTableID, int count)
		{
			if (DeviceApp != null)
				this.DeviceApp.RetrieveCalibrationResults(
                    new OnRecieveAnalysisReportInfo(this.RxAnalysisData), count,
					calTableID);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormReportCalibration
			// 
			this.Name = "FormReportCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
