using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	/// <summary>
	/// A message for the user with an OK button and an optional "do not show again" check box.
	/// </summary>
	internal class DialogUserInformation : Form
	{
		private TextBox textMessage;
		private CheckBox checkBox;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// showCancel adds a Cancel button; isChecked is the check box's first state.
		/// </summary>
		public DialogUserInformation(string title, string message, bool showCancel, bool isChecked)
		{
			this.Text = title;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = false;
			this.ClientSize = new Size(420, 280);

			this.textMessage = new TextBox();
			this.textMessage.Multiline = true;
			this.textMessage.ReadOnly = true;
			this.textMessage.ScrollBars = ScrollBars.Vertical;
			this.textMessage.SetBounds(8, 8, 404, 200);
			this.textMessage.Text = message;

			this.checkBox = new CheckBox();
			this.checkBox.Text = "Do not show this again";
			this.checkBox.SetBounds(8, 216, 250, 20);
			this.checkBox.Checked = isChecked;

			this.buttonOK = new Button();
			this.buttonOK.Text = "OK";
			this.buttonOK.SetBounds(337, 246, 75, 25);
			this.buttonOK.DialogResult = DialogResult.OK;
			this.Controls.AddRange(new Control[] { this.textMessage, this.checkBox, this.buttonOK });
			this.AcceptButton = this.buttonOK;

			if (showCancel)
			{
				this.buttonCancel = new Button();
				this.buttonCancel.Text = "Cancel";
				this.buttonCancel.SetBounds(256, 246, 75, 25);
				this.buttonCancel.DialogResult = DialogResult.Cancel;
				this.Controls.Add(this.buttonCancel);
				this.CancelButton = this.buttonCancel;
			}
		}

		public bool CheckBoxChecked
		{
			get { return this.checkBox.Checked; }
		}
	}
}
