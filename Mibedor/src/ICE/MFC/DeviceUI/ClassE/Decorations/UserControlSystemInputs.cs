using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    /// <summary>
    /// Inputs page of FormIOSettings: the analog inputs and the discrete inputs of the device, one
    /// grid each, stacked.
    /// </summary>
    internal class UserControlSystemInputs : DeskContent
    {
        private SectionGrid sectionGridAnalog;
        private SectionGrid sectionGridDiscrete;

        public UserControlSystemInputs()
        {
            // This uses the outputs page's builders so both pages share the same grid settings and
            // stacked layout.
            sectionGridAnalog = UserControlSystemOutputs.CreateGrid("sectionGridAnalog");
            sectionGridDiscrete = UserControlSystemOutputs.CreateGrid("sectionGridDiscrete");
            this.Controls.Add(UserControlSystemOutputs.CreateLayout(sectionGridAnalog, sectionGridDiscrete));
            this.Name = "UserControlSystemInputs";
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // Without a device application, the grids keep whatever they showed before.
            if (DeviceApp == null) return;
            IAnalogIns ai = DeviceApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            IDiscreteIns di = DeviceApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            // A missing section gives its grid null.
            sectionGridAnalog.OnContentLoad(ai != null ? ai.AnalogInputs : null);
            sectionGridDiscrete.OnContentLoad(di != null ? di.DiscreteInputs : null);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // The grids are updated before the base handles the change.
            sectionGridAnalog.OnContentChanged(pIObj);
            sectionGridDiscrete.OnContentChanged(pIObj);
            base.OnContentChanged(pIObj);
        }
    }
}
