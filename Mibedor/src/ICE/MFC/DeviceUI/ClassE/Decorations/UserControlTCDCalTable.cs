/*
 * Shows a TCD calibration table's Array in a SectionGrid and lets the user sort its items by
 * ascending RetentionTicks, then repaints the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal partial class UserControlTCDCalTable : DeskContent
    {
        /// <summary>
        /// Set only by the table constructor; after the parameterless constructor, Sort does
        /// nothing.
        /// </summary>
        IHybridSensorMoleComponentCalTable iTable = null;
        public UserControlTCDCalTable()
        {
            InitializeComponent();
        }
        public UserControlTCDCalTable(IHybridSensorMoleComponentCalTable table)
        {
            InitializeComponent();
            iTable = table;
            // Loads the grid after InitializeComponent has created it.
            sectionGrid1.OnContentLoad(table.Array);
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            if (iTable != null)
            {
                iTable.Array.Sort(new tSort());
                sectionGrid1.Refresh();
            }
        }

        private class tSort : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                IMoleComponentCalItemTCD item1 = x as IMoleComponentCalItemTCD;
                IMoleComponentCalItemTCD item2 = y as IMoleComponentCalItemTCD;

                // Items that are null or not IMoleComponentCalItemTCD sort after every real item;
                // two real items with ticks 5 and 3 compare as 1, which puts 3 first.
                if (item1 == null && item2 == null)
                    return 0;
                else if (item1 != null && item2 == null)
                    return -1;
                else if (item1 == null && item2 != null)
                    return 1;
                else if (item1.RetentionTicks < item2.RetentionTicks)
                    return -1;
                else if (item1.RetentionTicks > item2.RetentionTicks)
                    return 1;
                else return 0;
            }

        }
    }
}
