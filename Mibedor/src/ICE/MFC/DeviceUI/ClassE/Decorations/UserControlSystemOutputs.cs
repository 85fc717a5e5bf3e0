using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    /// <summary>
    /// Outputs page of FormIOSettings: the analog, discrete and frequency outputs of the device,
    /// one grid each, stacked. Variables are dropped on the grids from the variable database.
    /// </summary>
    internal class UserControlSystemOutputs : DeskContent
    {
        private SectionGrid sectionGridAnalog;
        private SectionGrid sectionGridDiscrete;
        private SectionGrid sectionGridFrequency;

        public UserControlSystemOutputs()
        {
            sectionGridAnalog = CreateGrid("sectionGridAnalog");
            sectionGridDiscrete = CreateGrid("sectionGridDiscrete");
            sectionGridFrequency = CreateGrid("sectionGridFrequency");
            this.Controls.Add(CreateLayout(sectionGridAnalog, sectionGridDiscrete, sectionGridFrequency));
            this.Name = "UserControlSystemOutputs";
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // Without a device application, the grids keep whatever they showed before.
            if (DeviceApp == null) return;
            IAnalogOuts ao = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
            IDiscreteOuts dout = DeviceApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
            IFrequencyOuts fo = DeviceApp[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
            // A missing section, or one of another type, gives its grid null.
            sectionGridAnalog.OnContentLoad(ao != null ? ao.AnalogOutputs : null);
            sectionGridDiscrete.OnContentLoad(dout != null ? dout.DiscreteOutputs : null);
            sectionGridFrequency.OnContentLoad(fo != null ? fo.FrequencyOutputs : null);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // All three grids are updated before the base handles the change.
            sectionGridAnalog.OnContentChanged(pIObj);
            sectionGridDiscrete.OnContentChanged(pIObj);
            sectionGridFrequency.OnContentChanged(pIObj);
            base.OnContentChanged(pIObj);
        }

        /// <summary>
        /// This is shared with UserControlSystemInputs, so a change here alters both pages.
        /// </summary>
        internal static SectionGrid CreateGrid(string name)
        {
            SectionGrid grid = new SectionGrid();
            // Drop is on because variables are dragged onto the grids from the variable database.
            grid.AllowDrop = true;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.Dock = DockStyle.Fill;
            grid.Name = name;
            return grid;
        }

        /// <summary>The grids stacked in equal rows over the whole page.</summary>
        internal static TableLayoutPanel CreateLayout(params SectionGrid[] grids)
        {
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 1;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowCount = grids.Length;
            for (int i = 0; i < grids.Length; i++)
            {
                // Each row gets an equal share of the height. Three grids get 33.3% each, two get
                // 50%.
                layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / grids.Length));
                layout.Controls.Add(grids[i], 0, i);
            }
            return layout;
        }
    }
}
