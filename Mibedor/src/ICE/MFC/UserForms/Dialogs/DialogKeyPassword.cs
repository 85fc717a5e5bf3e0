/*
 * Asks for a password in a masked text box. OK and Cancel set the dialog result, and Enter and
 * Escape act as those buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// Asks for a password; the caller checks UserText after OK.
	/// </summary>
	internal class DialogKeyPassword : Form
	{
		private TextBox textBoxPassword;

		/// <summary>
		/// Nothing is checked here; the caller reads the typed text after the dialog returns OK.
		/// </summary>
		public string UserText { get { return textBoxPassword.Text; } }

		public DialogKeyPassword(string caption)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(280, 80);

			textBoxPassword = new TextBox { Location = new Point(12, 12), Width = 256, UseSystemPasswordChar = true };
			Button buttonOK = new Button { Text = "OK", Location = new Point(112, 45), DialogResult = DialogResult.OK };
			Button buttonCancel = new Button { Text = "Cancel", Location = new Point(193, 45), DialogResult = DialogResult.Cancel };
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(textBoxPassword);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}
	}
}
