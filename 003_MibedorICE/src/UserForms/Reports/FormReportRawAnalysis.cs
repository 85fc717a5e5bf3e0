using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.UserForms.Reports
{
	[Report(ReportDocumentType.RawAnalysis)]
	internal class FormReportRawAnalysis : FormReportBase
	{
		private IContainer components = null;

		public FormReportRawAnalysis()
		{
			InitializeComponent();
		}

		public override string ToString()
		{
			return Language.Name(252, DeviceApp);
		}

		public override void ReadDevice()
		{
			// Raw analysis has no table or count input, so this overload is used. Results arrive
			// later through RxAnalysisData.
			if (DeviceApp != null)
				this.DeviceApp.RetrieveAllAnalysis(
                    new OnRecieveAnalysisReportInfo(this.RxAnalysisData), 0);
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
			components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
