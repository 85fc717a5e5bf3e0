using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	/// <summary>
	/// Borderless window of the TORRADOR popups: a blue top bar (title, minimize, maximize, close)
	/// over Panel_MainContent, which the derived popups fill. It also hosts a page popped out of the
	/// main window's panel.
	/// </summary>
	public class BasePopup : Form
	{
		protected Panel Panel_TopBar;
		protected Panel Panel_MainContent;
		protected Label label_TopBarTitle;
		protected Button Button_Minimize;
		protected Button Button_Maximize;
		protected Button Button_closeButton;

		private MainFormGC mainForm = null;
		private Control hostedPage = null;
		private Point dragStart;

		public BasePopup()
		{
			Panel_TopBar = new Panel();
			Panel_MainContent = new Panel();
			label_TopBarTitle = new Label();
			Button_Minimize = new Button();
			Button_Maximize = new Button();
			Button_closeButton = new Button();

			this.SuspendLayout();
			Panel_TopBar.Dock = DockStyle.Top;
			Panel_TopBar.Height = 31;
			Panel_TopBar.BackColor = ColorTranslator.FromHtml("#4472c4");
			Panel_TopBar.MouseDown += topBar_MouseDown;
			Panel_TopBar.MouseMove += topBar_MouseMove;

			label_TopBarTitle.AutoSize = true;
			label_TopBarTitle.Location = new Point(8, 6);
			label_TopBarTitle.ForeColor = Color.White;
			label_TopBarTitle.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
			label_TopBarTitle.MouseDown += topBar_MouseDown;
			label_TopBarTitle.MouseMove += topBar_MouseMove;

			_setupTopButton(Button_closeButton, "X", 0);
			_setupTopButton(Button_Maximize, "[ ]", 1);
			_setupTopButton(Button_Minimize, "_", 2);
			Button_closeButton.Click += (s, e) => CloseButton_Click(s, e);
			Button_Maximize.Click += (s, e) => WindowState = (WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
			Button_Minimize.Click += (s, e) => WindowState = FormWindowState.Minimized;

			Panel_TopBar.Controls.Add(label_TopBarTitle);
			Panel_TopBar.Controls.Add(Button_Minimize);
			Panel_TopBar.Controls.Add(Button_Maximize);
			Panel_TopBar.Controls.Add(Button_closeButton);

			Panel_MainContent.Dock = DockStyle.Fill;
			Panel_MainContent.BackColor = Color.White;

			// The content panel is added first so the top bar docks before it fills the rest.
			this.Controls.Add(Panel_MainContent);
			this.Controls.Add(Panel_TopBar);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hosts a page popped out of the main window. The page is already in the main form's list
		/// of popouts; closing the window takes it off that list.
		/// </summary>
		internal BasePopup(Control content, MainFormGC pMainForm)
			: this()
		{
			mainForm = pMainForm;
			hostedPage = content;
			label_TopBarTitle.Text = content.Name;
			this.Text = content.Name;
			this.ClientSize = new Size(Math.Max(content.Width, 400), content.Height + Panel_TopBar.Height);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = true;
			content.Dock = DockStyle.Fill;
			Panel_MainContent.Controls.Add(content);
		}

		private void _setupTopButton(Button btn, string text, int fromRight)
		{
			btn.FlatStyle = FlatStyle.Flat;
			btn.FlatAppearance.BorderSize = 0;
			btn.ForeColor = Color.White;
			btn.Text = text;
			btn.Size = new Size(30, 27);
			btn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btn.Location = new Point(Panel_TopBar.Width - 32 * (fromRight + 1), 2);
		}

		/// <summary>Shows this popup modally, centred over the active window.</summary>
		public DialogResult CenterDialog()
		{
			return Misc.CenterDialog(this);
		}

		public virtual void CloseButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (mainForm != null && hostedPage is GCUserControl)
				mainForm.removePopout((GCUserControl)hostedPage);
			base.OnFormClosed(e);
		}

		private void topBar_MouseDown(object sender, MouseEventArgs e)
		{
			dragStart = e.Location;
		}

		private void topBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				this.Location = new Point(this.Left + e.X - dragStart.X, this.Top + e.Y - dragStart.Y);
		}
	}
}
