using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Periodic Samples page: the periodic-sampling table, with Ctrl+F1..F10 jumping to samples 1
    /// to 10.
    /// </summary>
    internal class UserControl_TestWindow1 : UserControl_PeriodicSamp
    {
        public UserControl_TestWindow1(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
        }

        /// <summary>
        /// Puts the focus on the sample with this index; an index past the last sample does nothing.
        /// </summary>
        public void CallPSampHotkey(int index)
        {
            if (index >= 0 && index < pList.Count)
                pList[index].SetFocus();
        }
    }
}
