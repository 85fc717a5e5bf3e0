/*
 * Builds the Hardware page from the application's I/O sections. Each present section becomes a tab
 * holding a SectionGrid over its channel array. The grids are kept in a list, so change notices
 * and commits reach all of them, and leaving the page commits every grid.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Hardware page: one tab per I/O section the application holds (analog, discrete and
    /// frequency inputs and outputs), each a grid of its channels. Edits go straight into the
    /// channels.
    /// </summary>
    class UserControlHardware : GCUserControl
    {
        private TabControl tabControlIO;
        private List<SectionGrid> grids = new List<SectionGrid>();

        public UserControlHardware(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            tabControlIO = new TabControl();
            tabControlIO.Dock = DockStyle.Fill;
            Controls.Add(tabControlIO);

            // A section the application doesn't hold casts to null and gets no tab.
            IAnalogIns ais = dg.IApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            if (ais != null) addGrid("Analog Inputs", ais.AnalogInputs);
            IAnalogOuts aos = dg.IApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
            if (aos != null) addGrid("Analog Outputs", aos.AnalogOutputs);
            IDiscreteIns dis = dg.IApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            if (dis != null) addGrid("Discrete Inputs", dis.DiscreteInputs);
            IDiscreteOuts dos = dg.IApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
            if (dos != null) addGrid("Discrete Outputs", dos.DiscreteOutputs);
            IFrequencyIns fis = dg.IApp[SectionCode.Setup_Frequency_Input] as IFrequencyIns;
            if (fis != null) addGrid("Frequency Inputs", fis.FrequencyInputs);
            IFrequencyOuts fos = dg.IApp[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
            if (fos != null) addGrid("Frequency Outputs", fos.FrequencyOutputs);
        }

        private void addGrid(string title, IDeviceArray channels)
        {
            TabPage page = new TabPage(title);
            SectionGrid grid = new SectionGrid();
            grid.Dock = DockStyle.Fill;
            page.Controls.Add(grid);
            tabControlIO.TabPages.Add(page);
            // The grid is loaded only after it has been placed on its tab page.
            grid.OnContentLoad(channels);
            // Kept for DoUpdate and DoCommit, which reach the grids only through this list.
            grids.Add(grid);
        }

        public override void DoUpdate(IDeviceObject iObj)
        {
            // Every grid receives the changed object.
            foreach (SectionGrid grid in grids) grid.OnContentChanged(iObj);
        }

        public override bool DoCommit()
        {
            // The page reports success once every grid has been asked to commit.
            foreach (SectionGrid grid in grids) grid.OnContentCommit();
            return true;
        }

        public override bool ValidateBeforeLeaving()
        {
            // Leaving the page first commits every grid's edits.
            return DoCommit();
        }
    }
}
