/*
 * Shows the cycle end entries offered for one timed-event table and sends the chosen time, with
 * that table, to TORRADOR_Callbacks. The constructor wraps each CycleEndListObj in a CycleTimeItem
 * so the list shows a time and an analysis. OK closes the popup and then raises the sync event.
 * The top bar close button is hidden, leaving OK as the button that ends the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// The analyses that use one timed-event table have different cycle times: the user picks the
    /// cycle end for the table, which goes back through TORRADOR_Callbacks.CycleEndSyncEvent.
    /// </summary>
    internal class UserControl_CycleEnd_Popup : BasePopup
    {
        /// <summary>
        /// Passed back unchanged with the chosen time.
        /// </summary>
        private ITimedEventTable table;
        private ListBox listBoxTimes;

        public UserControl_CycleEnd_Popup(ITimedEventTable pTable, List<object> analyses)
        {
            table = pTable;
            label_TopBarTitle.Text = "Select Cycle Time";
            Button_Maximize.Visible = false;
            Button_Minimize.Visible = false;
            Button_closeButton.Visible = false;

            Label labelInfo = new Label();
            labelInfo.Dock = DockStyle.Top;
            labelInfo.Height = 40;
            labelInfo.Text = "The analyses using this event table have different cycle times. Select the cycle time for the table.";

            listBoxTimes = new ListBox();
            listBoxTimes.Dock = DockStyle.Fill;
            listBoxTimes.IntegralHeight = false;
            // Entries that aren't CycleEndListObj are skipped.
            for (int i = 0; i < analyses.Count; i++)
            {
                MainFormGC.CycleEndListObj item = analyses[i] as MainFormGC.CycleEndListObj;
                if (item != null)
                    listBoxTimes.Items.Add(new CycleTimeItem(item));
            }
            // Selecting the first entry lets OK work without a click in the list.
            if (listBoxTimes.Items.Count > 0) listBoxTimes.SelectedIndex = 0;

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Dock = DockStyle.Bottom;
            buttonOK.Height = 32;
            buttonOK.Click += buttonOK_Click;

            // The Fill list is added before the Top label and the Bottom button. Docking therefore
            // gives the label and button their space first, and the list takes the rest.
            Panel_MainContent.Controls.Add(listBoxTimes);
            Panel_MainContent.Controls.Add(labelInfo);
            Panel_MainContent.Controls.Add(buttonOK);
            ClientSize = new System.Drawing.Size(420, 300);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CycleTimeItem selected = listBoxTimes.SelectedItem as CycleTimeItem;
            // OK acts only when a row is selected.
            if (selected != null)
            {
                DialogResult = DialogResult.OK;
                this.Close();
                // Raised after Close, so subscribers handle it once the popup has closed.
                TORRADOR_Callbacks.Raise_CycleEndSyncEvent(selected.Item.time, table);
            }
        }

        private class CycleTimeItem
        {
            public MainFormGC.CycleEndListObj Item;

            public CycleTimeItem(MainFormGC.CycleEndListObj item)
            {
                Item = item;
            }

            /// <summary>
            /// Gives the text the list shows. For example, time 300 with analysis A1 gives "300
            /// (A1)"; a null analysis leaves the parentheses empty.
            /// </summary>
            public override string ToString()
            {
                string name = (Item.analysis != null) ? Item.analysis.ToString() : string.Empty;
                return string.Format("{0}  ({1})", Item.time, name);
            }
        }
    }
}
