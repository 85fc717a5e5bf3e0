/*
 * Shows two device tables side by side as read-only lists of row name and value, each followed by
 * a column of sixteen check boxes that edit a 16-bit mask. The caller fills the lists through
 * SetTable1 and SetTable2 and reads or writes the masks through Stream1Mask and Stream2Mask. The
 * check boxes are the only place each mask is kept, so reading a mask gives whatever is checked at
 * that moment, including the user's changes since the last set.
 */
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// 2251 simulator panel of the pivot editor: the standard and ping-pong calibration tables,
    /// shown read-only, and for each table the bit mask of therm loop control, one check box per
    /// stream.
    /// </summary>
    internal class UserControlSim2251 : UserControl
    {
        private ListView listViewTable1;
        private ListView listViewTable2;
        private CheckedListBox checkedListBoxStreams1;
        private CheckedListBox checkedListBoxStreams2;

        public UserControlSim2251()
        {
            listViewTable1 = _createTableView();
            listViewTable2 = _createTableView();
            checkedListBoxStreams1 = _createMaskBox();
            checkedListBoxStreams2 = _createMaskBox();

            // Four columns: each table gets half of the remaining width, and each mask box gets a
            // fixed 90 pixels beside its table.
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 4;
            layout.RowCount = 1;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            layout.Controls.Add(listViewTable1, 0, 0);
            layout.Controls.Add(checkedListBoxStreams1, 1, 0);
            layout.Controls.Add(listViewTable2, 2, 0);
            layout.Controls.Add(checkedListBoxStreams2, 3, 0);
            Controls.Add(layout);
        }

        /// <summary>
        /// Therm loop control of the table 1 streams: bit n is stream n + 1.
        /// </summary>
        public ushort Stream1Mask
        {
            get { return _getMask(checkedListBoxStreams1); }
            set { _setMask(checkedListBoxStreams1, value); }
        }

        /// <summary>
        /// Therm loop control of the table 2 streams: bit n is stream n + 1.
        /// </summary>
        public ushort Stream2Mask
        {
            get { return _getMask(checkedListBoxStreams2); }
            set { _setMask(checkedListBoxStreams2, value); }
        }

        public void SetTable1(IDeviceArray table)
        {
            _fillTable(listViewTable1, table);
        }

        public void SetTable2(IDeviceArray table)
        {
            _fillTable(listViewTable2, table);
        }

        private static ListView _createTableView()
        {
            ListView lv = new ListView();
            lv.Dock = DockStyle.Fill;
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.Columns.Add("#", 60);
            lv.Columns.Add("Value", 200);
            return lv;
        }

        private static CheckedListBox _createMaskBox()
        {
            CheckedListBox clb = new CheckedListBox();
            clb.Dock = DockStyle.Fill;
            clb.CheckOnClick = true;
            // There are sixteen items, one for each bit of a ushort; the item labels count from 1
            // while the bits count from 0.
            for (int i = 0; i < 16; i++)
                clb.Items.Add("Stream " + (i + 1));
            return clb;
        }

        private static void _fillTable(ListView lv, IDeviceArray table)
        {
            lv.BeginUpdate();
            lv.Items.Clear();
            // A null table leaves the list empty, which also clears any rows shown before.
            if (table != null)
            {
                for (int i = 0; i < table.Count; i++)
                {
                    // A row whose object is not an IDeviceObject still shows its row name, with an
                    // empty value.
                    IDeviceObject item = table.GetAbsObject(i) as IDeviceObject;
                    ListViewItem lvi = new ListViewItem(table.RowName(i));
                    lvi.SubItems.Add(item != null ? item.Text : string.Empty);
                    lv.Items.Add(lvi);
                }
            }
            lv.EndUpdate();
        }

        private static ushort _getMask(CheckedListBox clb)
        {
            int mask = 0;
            for (int i = 0; i < clb.Items.Count; i++)
                if (clb.GetItemChecked(i)) mask |= 1 << i;
            // With 16 items the highest bit set is 1 << 15, so the cast to ushort keeps every bit.
            return (ushort)mask;
        }

        private static void _setMask(CheckedListBox clb, ushort mask)
        {
            // Every item is set, so a clear bit unchecks its box; a mask of 5 leaves only Stream 1
            // and Stream 3 checked.
            for (int i = 0; i < clb.Items.Count; i++)
                clb.SetItemChecked(i, (mask & (1 << i)) != 0);
        }
    }
}
