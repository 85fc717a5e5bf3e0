using System;
using System.Windows.Forms;

using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// Some analyses wait on a continuous event flag: the user keeps or removes those flags, and
    /// the choice goes back through TORRADOR_Callbacks.ContFlagsSyncEvent.
    /// </summary>
    internal class UserControl_ContFlags_Popup : BasePopup
    {
        public UserControl_ContFlags_Popup()
        {
            label_TopBarTitle.Text = "Continuous Flags";
            Button_Maximize.Visible = false;
            Button_Minimize.Visible = false;
            // The close button is hidden, so the popup ends only through Keep or Remove.
            Button_closeButton.Visible = false;

            Label labelInfo = new Label();
            labelInfo.Dock = DockStyle.Fill;
            labelInfo.Padding = new Padding(10);
            labelInfo.Text = "This configuration has analyses that start on a continuous event flag. Keep these flags, or remove them?";

            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 40;
            // Right-to-left flow puts the first-added Remove at the right edge and Keep to its
            // left.
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            Button buttonRemove = new Button { Text = "Remove", AutoSize = true };
            buttonRemove.Click += (s, e) => _choose(false);
            Button buttonKeep = new Button { Text = "Keep", AutoSize = true };
            buttonKeep.Click += (s, e) => _choose(true);
            panelButtons.Controls.Add(buttonRemove);
            panelButtons.Controls.Add(buttonKeep);

            Panel_MainContent.Controls.Add(labelInfo);
            // The panel is added after the label, so it takes the bottom first and the label fills
            // the rest.
            Panel_MainContent.Controls.Add(panelButtons);
            ClientSize = new System.Drawing.Size(420, 180);
        }

        private void _choose(bool keepFlags)
        {
            // Yes means keep and No means remove for a ShowDialog caller. The callback gets the
            // same choice as a bool.
            DialogResult = keepFlags ? DialogResult.Yes : DialogResult.No;
            this.Close();
            TORRADOR_Callbacks.Raise_ContFlagsSyncEvent(keepFlags);
        }
    }
}
