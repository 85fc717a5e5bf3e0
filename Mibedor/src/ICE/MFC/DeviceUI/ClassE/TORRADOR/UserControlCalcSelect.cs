/*
 * Lists the hybrid streams and, for the selected one, shows one check box per calculation flag
 * bit. showStream rebuilds the boxes from the stream's flags when the selection changes or when
 * DoUpdate reports that the stream changed. ItemCheck writes the single bit back. isLoading keeps
 * the rebuild from writing. CalcCount, CalcName, GetFlag and SetFlag are virtual, so a subclass
 * can change the count, names or bit mapping.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Calculations page: the streams, and for the selected one the calculations it reports, one
    /// check box per bit of its calculation flags (bit n selects calculation n + 1). A check
    /// writes the stream's flags at once.
    /// </summary>
    class UserControlCalcSelect : GCUserControl
    {
        protected ListBox listBoxStreams;
        protected CheckedListBox checkedListCalcs;
        /// <summary>
        /// True while showStream fills the list, so ItemCheck doesn't write the loaded states back.
        /// </summary>
        private bool isLoading = false;

        public UserControlCalcSelect(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            listBoxStreams = new ListBox();
            listBoxStreams.Dock = DockStyle.Left;
            listBoxStreams.Width = 220;
            listBoxStreams.IntegralHeight = false;
            listBoxStreams.SelectedIndexChanged += (s, e) => showStream();
            checkedListCalcs = new CheckedListBox();
            checkedListCalcs.Dock = DockStyle.Fill;
            checkedListCalcs.CheckOnClick = true;
            checkedListCalcs.ItemCheck += checkedListCalcs_ItemCheck;
            // The Fill list is added before the Left stream list, so docking gives the stream list
            // its 220 pixels first.
            Controls.Add(checkedListCalcs);
            Controls.Add(listBoxStreams);

            IProductStreams streams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            foreach (IProductStream stream in streams.Array)
                if (stream is IHybridProductStream) listBoxStreams.Items.Add(stream);
            // Selecting the first stream raises SelectedIndexChanged, which fills the check boxes.
            if (listBoxStreams.Items.Count > 0) listBoxStreams.SelectedIndex = 0;
        }

        protected IHybridProductStream SelectedStream
        {
            get { return listBoxStreams.SelectedItem as IHybridProductStream; }
        }

        /// <summary>Number of calculation bits of a stream: 32.</summary>
        protected virtual int CalcCount
        {
            get { return 32; }
        }

        protected virtual string CalcName(int bit)
        {
            return "Calculation " + (bit + 1);
        }

        protected virtual bool GetFlag(IHybridProductStream stream, int bit)
        {
            // Bit 3 tests the mask 1u << 3 = 8, shown as Calculation 4.
            return (stream.CalculationFlags & (1u << bit)) != 0;
        }

        protected virtual void SetFlag(IHybridProductStream stream, int bit, bool on)
        {
            // Setting bit 3 ors in 8, and clearing it ands with ~8, leaving the other bits
            // untouched.
            if (on) stream.CalculationFlags |= 1u << bit;
            else stream.CalculationFlags &= ~(1u << bit);
        }

        protected virtual void showStream()
        {
            IHybridProductStream stream = SelectedStream;
            isLoading = true;
            checkedListCalcs.BeginUpdate();
            checkedListCalcs.Items.Clear();
            if (stream != null)
                for (int bit = 0; bit < CalcCount; bit++)
                    checkedListCalcs.Items.Add(CalcName(bit), GetFlag(stream, bit));
            checkedListCalcs.EndUpdate();
            isLoading = false;
        }

        private void checkedListCalcs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the box changes, so NewValue, not the current state, holds
            // the value to write.
            if (!isLoading && SelectedStream != null)
                SetFlag(SelectedStream, e.Index, e.NewValue == CheckState.Checked);
        }

        public override void DoUpdate(IDeviceObject iObj)
        {
            // Changes to other objects leave the shown flags alone.
            if (iObj == SelectedStream) showStream();
        }
    }
}
