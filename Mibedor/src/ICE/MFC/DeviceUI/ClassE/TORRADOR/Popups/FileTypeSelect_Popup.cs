using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// File ▸ New: lists the device products; the one chosen goes back through
    /// TORRADOR_Callbacks.FileTypeSelectionEvent.
    /// </summary>
    internal class FileTypeSelect_Popup : BasePopup
    {
        private ListBox listBoxTypes;
        private Button buttonCreate;

        public FileTypeSelect_Popup(MainFormGC pForm, List<object> fileTypes)
        {
            label_TopBarTitle.Text = "New Configuration";
            Button_Maximize.Visible = false;
            Button_Minimize.Visible = false;

            listBoxTypes = new ListBox();
            listBoxTypes.Dock = DockStyle.Fill;
            listBoxTypes.IntegralHeight = false;
            listBoxTypes.Items.AddRange(fileTypes.ToArray());
            // The first type is preselected so Create works without a click. With an empty list
            // nothing is selected and Create does nothing.
            if (listBoxTypes.Items.Count > 0) listBoxTypes.SelectedIndex = 0;
            // A double-click on a row acts like Create.
            listBoxTypes.DoubleClick += buttonCreate_Click;

            buttonCreate = new Button();
            buttonCreate.Text = "Create";
            buttonCreate.Dock = DockStyle.Bottom;
            buttonCreate.Height = 32;
            buttonCreate.Click += buttonCreate_Click;

            Panel_MainContent.Controls.Add(listBoxTypes);
            // The button is added after the list, so it is docked first and the list fills only
            // the space above it.
            Panel_MainContent.Controls.Add(buttonCreate);
            ClientSize = new System.Drawing.Size(420, 320);
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            object selected = listBoxTypes.SelectedItem;
            if (selected != null)
            {
                // DialogResult is set before Close so a ShowDialog caller sees OK. The selection
                // is raised only after the popup has closed.
                DialogResult = DialogResult.OK;
                this.Close();
                TORRADOR_Callbacks.Raise_FileTypeSelectionEvent(selected);
            }
        }
    }
}
