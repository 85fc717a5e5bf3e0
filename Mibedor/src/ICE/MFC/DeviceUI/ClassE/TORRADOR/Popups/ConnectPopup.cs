using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.Devices.Communications;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// Lists the connections found by the port scan as buttons. A click connects through
    /// MainFormServices.ComOptionSelectionHandling (for an offline write when offlineWrite is set)
    /// and closes the popup.
    /// </summary>
    internal class ConnectPopup : BasePopup
    {
        private bool isOfflineWrite;

        public ConnectPopup(MainFormGC pForm, bool offlineWrite)
        {
            isOfflineWrite = offlineWrite;
            label_TopBarTitle.Text = offlineWrite ? "Connect to Write Configuration" : "Connect";
            Button_Maximize.Visible = false;
            Button_Minimize.Visible = false;

            FlowLayoutPanel panelPorts = new FlowLayoutPanel();
            panelPorts.Dock = DockStyle.Fill;
            panelPorts.FlowDirection = FlowDirection.TopDown;
            panelPorts.AutoScroll = true;
            panelPorts.Padding = new Padding(10);
            List<PortDescription> ports = CommAPI.ScanConnections();
            for (int i = 0; i < ports.Count; i++)
            {
                Button btn = new Button();
                btn.Text = ports[i].ToString();
                btn.Width = 300;
                btn.Height = 32;
                // The clicked button itself reaches ComOptionSelectionHandling as sender, and its
                // text is the port's ToString.
                btn.Click += portButton_Click;
                panelPorts.Controls.Add(btn);
            }
            if (ports.Count == 0)
                panelPorts.Controls.Add(new Label { AutoSize = true, Text = "No connections found." });
            Panel_MainContent.Controls.Add(panelPorts);
            // The height allows 38 pixels per row: a 32-pixel button plus the default 3-pixel
            // margin above and below. It is capped at 10 rows, and the panel scrolls past that.
            // For example, 3 ports give 120 + 114 = 234, and 25 ports give 120 + 380 = 500.
            ClientSize = new System.Drawing.Size(340, 120 + 38 * Math.Min(ports.Count, 10));
        }

        private void portButton_Click(object sender, EventArgs e)
        {
            // The popup closes before the connection is handled.
            this.Close();
            MainFormServices.ComOptionSelectionHandling(sender, isOfflineWrite);
        }
    }
}
