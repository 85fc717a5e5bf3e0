/*
 * Shows the application's change log records in a list box. Refresh sorts the logger's records and
 * fills the list box, and Clear empties both the records and the list box. Both handlers and
 * ToString go through dg.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal partial class UserControl_ChangeLog : GCUserControl
    {

        public UserControl_ChangeLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor assigns dg, which the click handlers and ToString dereference.
        /// </summary>
        public UserControl_ChangeLog(Desktop.MainFormGC mForm, string pName)
        {
            InitializeComponent();
            this.Name = pName;
            dg = mForm;
            Populate.Button_HookUpHoverEffect(button_Refresh);
            Populate.Button_HookUpHoverEffect(button_Clear);
        }

        private void button_Refresh_Click(object sender, EventArgs e)
        {
            List<Mibedor.Devices.ChangeLog.Record> items = dg.IApp.ChangeLogger.Items;
            items.Sort(new Mibedor.Devices.ChangeLog.Comparer());

            // BeginUpdate and EndUpdate hold off repainting until every record is added.
            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            // Walking from the last index down reverses the sorted order: sorted records A, B, C
            // are shown as C, B, A.
            for (int i = items.Count - 1; i >= 0; --i)
                listBox1.Items.Add(items[i]);
            listBox1.EndUpdate();
        }

        private void button_Clear_Click(object sender, EventArgs e)
        {
            dg.IApp.ChangeLogger.Items.Clear();
            listBox1.Items.Clear();
        }

        public override string ToString()
        {
            return Mibedor.Devices.Language.Name(541, dg.IApp);
        }
    }
}
