/*
 * Lists the cycles of a chart recorder as numbered lines and returns the chosen one through Index.
 * OK, Enter, or a double-click on a selected line closes the dialog with OK; Cancel or Escape
 * closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Picks one analysis cycle of a chart recording. Index is 1-based (the cycle number shown),
	/// so the caller takes recorder[Index - 1].
	/// </summary>
	internal class DialogCycleSelect : Form
	{
		private ListBox listCycles;
		private Button buttonOK;
		private Button buttonCancel;

		public DialogCycleSelect(string title, int selectedIndex, ChartRecorder recorder)
		{
			this.Text = title;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = false;
			this.ClientSize = new Size(320, 260);

			this.listCycles = new ListBox();
			this.listCycles.SetBounds(8, 8, 304, 210);
			// Each line shows the 1-based cycle number followed by the cycle's text, so
			// recorder[0] is listed as cycle 1.
			for (int i = 0; i < recorder.CycleCount; i++)
				this.listCycles.Items.Add(string.Format("{0}: {1}", i + 1, recorder[i]));
			// selectedIndex is 0-based, unlike Index; a value out of range leaves nothing
			// selected.
			if (selectedIndex >= 0 && selectedIndex < this.listCycles.Items.Count)
				this.listCycles.SelectedIndex = selectedIndex;
			this.listCycles.DoubleClick += new EventHandler(this.listCycles_DoubleClick);

			this.buttonOK = new Button();
			this.buttonOK.Text = "OK";
			this.buttonOK.SetBounds(156, 226, 75, 25);
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonCancel = new Button();
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.SetBounds(237, 226, 75, 25);
			this.buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { this.listCycles, this.buttonOK, this.buttonCancel });
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
		}

		/// <summary>
		/// The chosen cycle number, from 1; 0 when none is chosen.
		/// </summary>
		public int Index
		{
			// SelectedIndex is -1 when nothing is selected, which gives 0. The OK button can close
			// the dialog in that state, so the caller must check for 0.
			get { return this.listCycles.SelectedIndex + 1; }
		}

		private void listCycles_DoubleClick(object sender, EventArgs e)
		{
			// A double-click with no line selected does nothing.
			if (this.listCycles.SelectedIndex >= 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
