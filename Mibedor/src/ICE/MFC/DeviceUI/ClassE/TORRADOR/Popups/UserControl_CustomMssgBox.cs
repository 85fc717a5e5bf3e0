/*
 * Builds a calibration choice popup in code and reports one answer through the callback it is
 * given. The constructor lays out a message, a purge check box and three buttons. _setupButton
 * wires each button to _select with its own run option. _select hands that option and the check
 * box state to the callback, then closes the popup. The top bar close button goes through the same
 * path as Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// Asks how a calibration stream is to run: a normal calibration, a forced calibration, or
    /// not at all; the check box asks for a purge first. The choice goes to the callback.
    /// </summary>
    internal class UserControl_CustomMssgBox : BasePopup
    {
        /// <summary>
        /// May be null; _select then only closes the popup.
        /// </summary>
        private CalModeSelectionDelegate callback;
        private Label label_Message;
        private CheckBox checkBox_Purge;
        private Button button_Normal;
        private Button button_Forced;
        private Button button_Cancel;

        public UserControl_CustomMssgBox(MainFormGC mainForm, CalModeSelectionDelegate _callback)
        {
            callback = _callback;

            this.label_Message = new Label();
            this.checkBox_Purge = new CheckBox();
            this.button_Normal = new Button();
            this.button_Forced = new Button();
            this.button_Cancel = new Button();
            // Layout stays suspended while the children are sized and added. ResumeLayout(false)
            // at the end resumes it without forcing an immediate layout pass.
            this.Panel_MainContent.SuspendLayout();
            this.SuspendLayout();

            this.label_TopBarTitle.Text = "Calibration";
            this.Text = "Calibration";
            this.Button_Maximize.Visible = false;
            this.Button_Minimize.Visible = false;

            this.label_Message.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point);
            this.label_Message.Location = new Point(20, 16);
            this.label_Message.Size = new Size(440, 44);
            this.label_Message.Name = "label_Message";
            this.label_Message.Text = "Run a normal calibration, or force the calibration?";

            this.checkBox_Purge.Location = new Point(20, 66);
            this.checkBox_Purge.Size = new Size(300, 24);
            this.checkBox_Purge.Name = "checkBox_Purge";
            this.checkBox_Purge.Text = "Purge before the run";

            // The buttons are 130 wide and sit 150 apart, so with x at 20, 170 and 320 the last
            // ends at 450, inside the 470-wide content panel.
            _setupButton(this.button_Normal, "button_Normal", "Normal", 20, LocalEnums.LocalEnums.calPopupRunOptions.Normal);
            _setupButton(this.button_Forced, "button_Forced", "Forced", 170, LocalEnums.LocalEnums.calPopupRunOptions.Forced);
            _setupButton(this.button_Cancel, "button_Cancel", "Cancel", 320, LocalEnums.LocalEnums.calPopupRunOptions.Cancel);

            this.Panel_MainContent.Controls.Add(this.label_Message);
            this.Panel_MainContent.Controls.Add(this.checkBox_Purge);
            this.Panel_MainContent.Controls.Add(this.button_Normal);
            this.Panel_MainContent.Controls.Add(this.button_Forced);
            this.Panel_MainContent.Controls.Add(this.button_Cancel);

            // The client area is the top bar plus the 150-pixel content panel, whose buttons end
            // at y 134.
            this.ClientSize = new Size(470, this.Panel_TopBar.Height + 150);
            this.Panel_MainContent.Size = new Size(470, 150);
            this.Name = "UserControl_CustomMssgBox";
            this.Panel_MainContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void _setupButton(Button b, string name, string text, int x, LocalEnums.LocalEnums.calPopupRunOptions option)
        {
            b.Location = new Point(x, 100);
            b.Size = new Size(130, 34);
            b.Name = name;
            b.Text = text;
            // The anonymous method captures this call's option parameter, so each button keeps its
            // own run option.
            b.Click += delegate (object sender, EventArgs e) { _select(option); };
        }

        private void _select(LocalEnums.LocalEnums.calPopupRunOptions option)
        {
            // The purge flag goes with every option, Cancel included; the callback decides what it
            // means.
            if (callback != null) callback(option, checkBox_Purge.Checked);
            this.Close();
        }

        /// <summary>
        /// Closing from the top bar counts as Cancel, so the callback still hears an answer.
        /// </summary>
        public override void CloseButton_Click(object sender, EventArgs e)
        {
            _select(LocalEnums.LocalEnums.calPopupRunOptions.Cancel);
        }
    }
}
