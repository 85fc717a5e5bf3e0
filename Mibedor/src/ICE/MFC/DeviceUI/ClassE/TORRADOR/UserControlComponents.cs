/*
 * Builds the Component Data page, one tab per calibration table, and reports tab changes to the
 * table pages. Each UserControlComponentTable gets the zero-based table index, while the tab title
 * counts from one. Selecting a tab passes that tab's title to TabEventClass.CDT_RaiseEvent.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Component Data page: one tab per calibration table, each holding the table's
    /// UserControlComponentTable.
    /// </summary>
    class UserControlComponents : GCUserControl
    {
        private TabControl tabControlTables;

        public UserControlComponents(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            tabControlTables = new TabControl();
            tabControlTables.Dock = DockStyle.Fill;
            tabControlTables.SelectedIndexChanged += tabControlTables_SelectedIndexChanged;
            Controls.Add(tabControlTables);

            IHybridMoleComponentCalTables calTables = dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            for (int i = 0; i < calTables.TablesCount; i++)
            {
                // Table index i = 0 gets the title "Table 1".
                TabPage page = new TabPage("Table " + (i + 1));
                UserControlComponentTable table = new UserControlComponentTable(dg, i);
                table.Dock = DockStyle.Fill;
                page.Controls.Add(table);
                tabControlTables.TabPages.Add(page);
            }
        }

        private void tabControlTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedTab is null when no tab is selected, and no event is raised then.
            if (tabControlTables.SelectedTab != null)
                TabEventClass.CDT_RaiseEvent(tabControlTables.SelectedTab.Text);
        }
    }
}
