using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    /// <summary>
    /// Button that takes no focus when pressed, so the record being edited keeps it.
    /// </summary>
    class UserControl_NonSelectableButton : Button
    {
        public UserControl_NonSelectableButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
