using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Shows the report of one analysis in a window of its own.
	/// </summary>
	internal class FormSingleAnalysis : Form
	{
		private UserControlScrollableReportView reportView;

		public FormSingleAnalysis(string title, ReportDocument document)
		{
			this.Text = title;
			this.ClientSize = new Size(640, 560);
			this.reportView = new UserControlScrollableReportView();
			this.reportView.Dock = DockStyle.Fill;
			this.Controls.Add(this.reportView);
			this.reportView.Value = document;
		}
	}
}
