/*
 * View of a retrofit H2S I/O card. Four SectionGrids show its discrete inputs and outputs and its
 * analog and frequency outputs, and a nested UserControlIOCardH2S shows its H2S module.
 * OnContentLoad fills all of them, OnContentChanged refreshes the nested control and the discrete
 * outputs, and OnContentCommit commits each one.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal partial class UserControlIOCardRetrofitH2S : UserControlIOCard
    {
        public UserControlIOCardRetrofitH2S()
        {
            InitializeComponent();
        }

        public UserControlIOCardRetrofitH2S(IAcanthaIOCardRetrofitH2S pICard)
            : base((IAcanthaIOCard)pICard)
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            if (iCard is IAcanthaIOCardRetrofitH2S)
            {
                // de stays true for the whole loading block and is reset to false once everything
                // is filled.
                de = true;

                IAcanthaIOCardRetrofitH2S card = iCard as IAcanthaIOCardRetrofitH2S;

                sectionGridDiscreteInputs.OnContentLoad(card.GetChannels(edbChannelType.Discrete, edbDataDirection.Input));
                sectionGridDiscreteOutputs.OnContentLoad(card.GetChannels(edbChannelType.Discrete, edbDataDirection.Output));
                sectionGridAnalogOutputs.OnContentLoad(card.GetChannels(edbChannelType.Analog, edbDataDirection.Output));
                sectionGridFrequencyOutputs.OnContentLoad(card.GetChannels(edbChannelType.Frequency, edbDataDirection.Output));
                // The nested control receives the card's H2SCard, not the retrofit card itself.
                userControlIOCardH2S1.IOCard = card.H2SCard;

                de = false;
            }
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Reacts only to a null object or to one from the Setup_IOChannels section.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
            {
                de = true;

                userControlIOCardH2S1.OnContentChanged(pIObj);

                IAcanthaIOCardRetrofitH2S card = iCard as IAcanthaIOCardRetrofitH2S;
                // Of the four grids, only the discrete outputs are reloaded here.
                sectionGridDiscreteOutputs.OnContentLoad(card.GetChannels(edbChannelType.Discrete, edbDataDirection.Output));

                de = false;
            }
        }

        public override void OnContentCommit()
        {
            if (iCard is IAcanthaIOCardRetrofitH2S)
            {
                IAcanthaIOCardRetrofitH2S card = iCard as IAcanthaIOCardRetrofitH2S;

                // The loop reaches only direct children. The grids sit inside panels, so it finds
                // none of them, and each grid is committed explicitly below.
                foreach (Control control in this.Controls)
                {
                    if (control is SectionGrid)
                        (control as SectionGrid).OnContentCommit();
                    else if (control is UserControlIOCardH2S)
                        (control as UserControlIOCardH2S).OnContentCommit();
                }

                userControlIOCardH2S1.OnContentCommit();
                sectionGridDiscreteInputs.OnContentCommit();
                sectionGridDiscreteOutputs.OnContentCommit();
                sectionGridAnalogOutputs.OnContentCommit();
                sectionGridFrequencyOutputs.OnContentCommit();
            }
        }
    }
}
