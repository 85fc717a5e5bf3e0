/*
 * Report form for raw analysis: it asks the attached device app to retrieve all analysis data and
 * passes the results to the RxAnalysisData handler.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Reports
{
	[Report(ReportDocumentType.RawAnalysis)]
	internal class FormReportRawAnalysis : FormReportBase
	{
		private IContainer components = null;

		public FormReportRawAnalysis()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The form's display text is a localized name looked up for the current device app.
		/// </summary>
		public override string ToString()
		{
			return Language.Name(252, DeviceApp);
		}

		/// <summary>
		/// Does nothing when no device app is attached.
		/// </summary>
		public override void ReadDevice()
		{
			// Raw analysis has no table or count input, so this overload is used. Results arrive
			// later through RxAnalysisData.
			if (DeviceApp != null)
				this.DeviceApp.RetrieveAllAnalysis(
                    new CommOnRecieveAnalysisReportInfo(this.RxAnalysisData), 0);
		}

		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on explicit disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
