/*
 * Builds a message popup inside the BasePopup frame. The message label and the OK button go into
 * the main content panel, and the window is then sized from the label's measured text. Layout
 * stays suspended until every size and position has been set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;

namespace Mibedor.ICE.MFC.UserForms.Popups
{
    /// <summary>
    /// Popup that shows a message to the user under a title, closed with OK.
    /// </summary>
    internal class UC_UserMessage : BasePopup
    {
        private Label label_Message;
        private Button button_Ok;

        public UC_UserMessage(MainFormGC mainForm, string message, string title)
        {
            this.label_Message = new Label();
            this.button_Ok = new Button();
            // Both the panel and the form are suspended so that the many size and anchor changes
            // below trigger no layout passes one by one.
            this.Panel_MainContent.SuspendLayout();
            this.SuspendLayout();

            this.label_TopBarTitle.Text = title;
            this.Text = title;
            this.Button_Maximize.Visible = false;
            this.Button_Minimize.Visible = false;

            this.label_Message.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.label_Message.Location = new Point(20, 16);
            // A height of 0 leaves the height unlimited: AutoSize wraps the text at 520 pixels and
            // lets it grow downward.
            this.label_Message.MaximumSize = new Size(520, 0);
            this.label_Message.AutoSize = true;
            this.label_Message.Name = "label_Message";
            this.label_Message.Text = message;

            this.button_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new Size(100, 34);
            this.button_Ok.Text = "OK";
            // With ShowDialog this result closes the popup; the Click handler closes it in any
            // case.
            this.button_Ok.DialogResult = DialogResult.OK;
            this.button_Ok.Click += new EventHandler(this.button_Ok_Click);

            this.Panel_MainContent.Controls.Add(this.label_Message);
            this.Panel_MainContent.Controls.Add(this.button_Ok);
            this.AcceptButton = this.button_Ok;

            // The text is measured under the same 520-pixel limit as MaximumSize, so the height
            // counts the wrapped lines.
            Size text = this.label_Message.GetPreferredSize(new Size(520, 0));
            // 16 pixels of top margin plus 70 for the button row: a 300x40 text gives 126, a width
            // of max(360, 340)=360, and the OK button at (240, 76).
            int contentHeight = text.Height + 16 + 70;
            this.ClientSize = new Size(Math.Max(360, text.Width + 40), this.Panel_TopBar.Height + contentHeight);
            this.Panel_MainContent.Size = new Size(this.ClientSize.Width, contentHeight);
            this.button_Ok.Location = new Point(this.ClientSize.Width - 120, contentHeight - 50);

            this.Name = "UC_UserMessage";
            this.Panel_MainContent.ResumeLayout(false);
            this.Panel_MainContent.PerformLayout();
            this.ResumeLayout(false);
        }

        private void button_Ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
