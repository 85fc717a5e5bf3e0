using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Firmware programming dialog: the file panel on top (the burner puts its file box there),
	/// one row per phase with a progress bar and a status text, the "force kernel" option and the
	/// Start and Close buttons. The burner reports from the communication thread, so each report
	/// is passed to the dialog's thread.
	/// </summary>
	internal class DialogHexBurner : Form
	{
		private Panel panelFile;
		private TableLayoutPanel tablePhases;
		private CheckBox checkBoxForceKernel;
		private Label labelMessage;
		private Button buttonStart;
		private Button buttonClose;

		private Label[] phaseNames = new Label[0];
		private ProgressBar[] phaseBars = new ProgressBar[0];
		private Label[] phaseTexts = new Label[0];
		private int[] phaseSteps = new int[0];
		private Action startCallback = null;
		private bool cycleRunning = false;

		public DialogHexBurner()
		{
			this.panelFile = new Panel();
			this.tablePhases = new TableLayoutPanel();
			this.checkBoxForceKernel = new CheckBox();
			this.labelMessage = new Label();
			this.buttonStart = new Button();
			this.buttonClose = new Button();
			this.SuspendLayout();

			this.panelFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panelFile.Location = new Point(8, 8);
			this.panelFile.Name = "panelFile";
			this.panelFile.Size = new Size(640, 24);

			this.tablePhases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tablePhases.ColumnCount = 3;
			this.tablePhases.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			this.tablePhases.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
			this.tablePhases.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tablePhases.Location = new Point(8, 40);
			this.tablePhases.Name = "tablePhases";
			this.tablePhases.Size = new Size(640, 240);

			this.checkBoxForceKernel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.checkBoxForceKernel.Location = new Point(8, 290);
			this.checkBoxForceKernel.Name = "checkBoxForceKernel";
			this.checkBoxForceKernel.Size = new Size(200, 24);
			this.checkBoxForceKernel.Text = "Always update the kernel";

			this.labelMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.labelMessage.Location = new Point(8, 320);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new Size(460, 24);

			this.buttonStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonStart.Enabled = false;
			this.buttonStart.Location = new Point(478, 316);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new Size(80, 28);
			this.buttonStart.Text = "Start";
			this.buttonStart.Click += new EventHandler(this.buttonStart_Click);

			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.Location = new Point(568, 316);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(80, 28);
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += delegate (object sender, EventArgs e) { this.Close(); };

			this.ClientSize = new Size(656, 352);
			this.Controls.Add(this.panelFile);
			this.Controls.Add(this.tablePhases);
			this.Controls.Add(this.checkBoxForceKernel);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogHexBurner";
			this.Text = "Program Device";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>Start is offered once a valid file is loaded and no cycle runs.</summary>
		public bool StartEnabled
		{
			get { return buttonStart.Enabled; }
			set { _ui(delegate { buttonStart.Enabled = value && !cycleRunning; }); }
		}

		/// <summary>The user asks for the kernel to be written even when it is not older.</summary>
		public bool ForcedKernel
		{
			get { return checkBoxForceKernel.Checked; }
		}

		public void RegisterStart(Action start)
		{
			startCallback = start;
		}

		public Panel GetFileLoadingPanel()
		{
			return panelFile;
		}

		/// <summary>One row per phase name, in order.</summary>
		public void InitializePhases(string[] phases)
		{
			tablePhases.SuspendLayout();
			tablePhases.Controls.Clear();
			tablePhases.RowStyles.Clear();
			tablePhases.RowCount = phases.Length;
			phaseNames = new Label[phases.Length];
			phaseBars = new ProgressBar[phases.Length];
			phaseTexts = new Label[phases.Length];
			phaseSteps = new int[phases.Length];
			for (int i = 0; i < phases.Length; i++)
			{
				tablePhases.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
				phaseNames[i] = new Label() { Text = phases[i], Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
				phaseBars[i] = new ProgressBar() { Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };
				phaseTexts[i] = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
				tablePhases.Controls.Add(phaseNames[i], 0, i);
				tablePhases.Controls.Add(phaseBars[i], 1, i);
				tablePhases.Controls.Add(phaseTexts[i], 2, i);
			}
			tablePhases.ResumeLayout();
		}

		/// <summary>
		/// A phase starts with its number of steps (0: no steps, the bar runs as a marquee) and
		/// its text.
		/// </summary>
		public void StartPhase(int phase, int steps, string text)
		{
			_ui(delegate
			{
				if (!_valid(phase)) return;
				phaseSteps[phase] = steps;
				phaseBars[phase].Style = steps > 0 ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
				phaseBars[phase].Value = 0;
				phaseNames[phase].Font = new Font(this.Font, FontStyle.Bold);
				phaseTexts[phase].ForeColor = SystemColors.ControlText;
				if (text != null) phaseTexts[phase].Text = text;
			});
		}

		/// <summary>Progress of a phase, as the step reached out of the phase's steps.</summary>
		public void UpdatePhase(int phase, int step)
		{
			_ui(delegate
			{
				if (!_valid(phase) || phaseSteps[phase] <= 0) return;
				phaseBars[phase].Value = Math.Max(0, Math.Min(100, (int)(100L * step / phaseSteps[phase])));
			});
		}

		/// <summary>A phase ends at the percentage given, with its closing text; failed marks it red.</summary>
		public void StopPhase(int phase, float percent, bool failed, string text)
		{
			_ui(delegate
			{
				if (!_valid(phase)) return;
				phaseBars[phase].Style = ProgressBarStyle.Continuous;
				phaseBars[phase].Value = Math.Max(0, Math.Min(100, (int)percent));
				phaseNames[phase].Font = this.Font;
				phaseTexts[phase].ForeColor = failed ? Color.Red : SystemColors.ControlText;
				if (text != null) phaseTexts[phase].Text = text;
			});
		}

		public void DisplayQuietMessage(string text)
		{
			_ui(delegate { labelMessage.ForeColor = SystemColors.ControlText; labelMessage.Text = text; });
		}

		/// <summary>Clears the rows from the given phase on, ready for a new cycle.</summary>
		public void ResetCycle(int fromPhase)
		{
			_ui(delegate
			{
				for (int i = Math.Max(0, fromPhase); i < phaseBars.Length; i++)
				{
					phaseSteps[i] = 0;
					phaseBars[i].Style = ProgressBarStyle.Continuous;
					phaseBars[i].Value = 0;
					phaseNames[i].Font = this.Font;
					phaseTexts[i].Text = string.Empty;
				}
				labelMessage.Text = string.Empty;
			});
		}

		/// <summary>While a cycle runs, Start, Close and the file panel are locked.</summary>
		public void BeginCycle()
		{
			_ui(delegate
			{
				cycleRunning = true;
				buttonStart.Enabled = false;
				buttonClose.Enabled = false;
				panelFile.Enabled = false;
				checkBoxForceKernel.Enabled = false;
			});
		}

		/// <summary>The cycle is over; a text (if any) tells how it ended.</summary>
		public void EndCycle(string text)
		{
			_ui(delegate
			{
				cycleRunning = false;
				buttonClose.Enabled = true;
				panelFile.Enabled = true;
				checkBoxForceKernel.Enabled = true;
				if (text != null) { labelMessage.ForeColor = SystemColors.ControlText; labelMessage.Text = text; }
			});
		}

		/// <summary>The phase failed: its row and the message show why.</summary>
		public void AbortCycle(int phase, string text)
		{
			StopPhase(phase, _valid(phase) ? phaseBars[phase].Value : 0, true, text);
			_ui(delegate { labelMessage.ForeColor = Color.Red; labelMessage.Text = text; });
		}

		private void buttonStart_Click(object sender, EventArgs e)
		{
			if (startCallback != null) startCallback();
		}

		private bool _valid(int phase)
		{
			return phase >= 0 && phase < phaseBars.Length;
		}

		private void _ui(MethodInvoker action)
		{
			if (this.InvokeRequired) this.BeginInvoke(action);
			else action();
		}
	}
}
