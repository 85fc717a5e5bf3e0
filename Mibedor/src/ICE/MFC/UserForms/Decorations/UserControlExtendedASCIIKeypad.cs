using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	/// <summary>
	/// Buttons for the extended characters (128 to 255) that a keyboard does not offer. A click
	/// types the character into the control set by SetFocusControl; with no such control the
	/// buttons are disabled.
	/// </summary>
	internal class UserControlExtendedASCIIKeypad : UserControl
	{
		private Control focusControl = null;
		private FlowLayoutPanel panel;

		public UserControlExtendedASCIIKeypad()
		{
			this.panel = new FlowLayoutPanel();
			this.panel.Dock = DockStyle.Fill;
			this.panel.AutoScroll = true;
			for (int c = 128; c < 256; c++)
			{
				char ch = (char)c;
				if (char.IsControl(ch) || char.IsWhiteSpace(ch))
					continue;
				Button b = new Button();
				b.Text = ch.ToString();
				b.Size = new Size(24, 24);
				b.Margin = new Padding(1);
				b.TabStop = false;
				b.Tag = ch;
				b.Click += new EventHandler(this.button_Click);
				this.panel.Controls.Add(b);
			}
			this.Controls.Add(this.panel);
			this.panel.Enabled = false;
		}

		/// <summary>
		/// The control that receives the characters; null disables the keypad.
		/// </summary>
		public void SetFocusControl(Control ctrl)
		{
			this.focusControl = ctrl;
			this.panel.Enabled = ctrl != null;
		}

		private void button_Click(object sender, EventArgs e)
		{
			char ch = (char)((Button)sender).Tag;
			TextBoxBase box = this.focusControl as TextBoxBase;
			if (box != null)
			{
				box.SelectedText = ch.ToString();
				box.Focus();
			}
			else if (this.focusControl != null)
				this.focusControl.Text += ch;
		}
	}
}
