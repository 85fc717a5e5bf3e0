using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Progress of a long job run on the UI thread: the step's text over a bar of stepCount steps.
	/// Each update repaints at once, since the job does not return to the message loop.
	/// </summary>
	internal class FormCompletionStatus : Form
	{
		private Label labelStep;
		private ProgressBar progressBar;

		public FormCompletionStatus(string title, int stepCount)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 70);

			labelStep = new Label { Location = new Point(12, 10), Size = new Size(336, 20) };
			progressBar = new ProgressBar { Location = new Point(12, 36), Size = new Size(336, 20), Minimum = 0, Maximum = stepCount };
			Controls.Add(labelStep);
			Controls.Add(progressBar);
		}

		public void UpdateProgress(int step, string text)
		{
			progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(step, progressBar.Maximum));
			labelStep.Text = text;
			Refresh();
		}
	}
}
