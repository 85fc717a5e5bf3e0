using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Calculations page of the ISO applications (major version 7 and up, option code "ISO"):
    /// the same calculator blocks as UserControlCalcSelect.
    /// </summary>
    class UserControl_CalcSelect_ISO : UserControlCalcSelect
    {
        public UserControl_CalcSelect_ISO(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
        }
    }
}
