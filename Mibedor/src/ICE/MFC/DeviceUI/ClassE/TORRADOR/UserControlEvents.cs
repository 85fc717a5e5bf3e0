using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Timed Events page: one tab per timed-event table, each holding the table's
    /// UserControlEventTable.
    /// </summary>
    class UserControlEvents : GCUserControl
    {
        private TabControl tabControlTables;

        public UserControlEvents(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            tabControlTables = new TabControl();
            tabControlTables.Dock = DockStyle.Fill;
            tabControlTables.SelectedIndexChanged += tabControlTables_SelectedIndexChanged;
            Controls.Add(tabControlTables);

            ITimedEventTables eventTables = dg.IApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            for (int i = 0; i < eventTables.Tables.Count; i++)
            {
                TabPage page = new TabPage("Table " + (i + 1));
                UserControlEventTable table = new UserControlEventTable(dg, i);
                table.Dock = DockStyle.Fill;
                page.Controls.Add(table);
                tabControlTables.TabPages.Add(page);
            }
        }

        /// <summary>
        /// A table binds its end events in OnLoad, which runs only once its tab has been shown;
        /// a table never shown has nothing to commit.
        /// </summary>
        public override bool DoCommit()
        {
            foreach (TabPage page in tabControlTables.TabPages)
                foreach (Control c in page.Controls)
                    if (c.Created && c is IGCUserControl) ((IGCUserControl)c).DoCommit();
            return true;
        }

        private void tabControlTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlTables.SelectedTab != null)
                TabEventClass.TE_RaiseEvent(tabControlTables.SelectedTab.Text);
        }
    }
}
