using System.Windows.Forms;

using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// View ▸ Preferences: the preferences dialog; saved changes are announced to the open pages
    /// through TORRADOR_Callbacks.PreferencesChangedEvent.
    /// </summary>
    internal class PreferencesPopup : DialogUserPreferences
    {
        public PreferencesPopup(MainFormGC pForm)
            : base()
        {
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK)
                TORRADOR_Callbacks.Raise_PreferencesChangedEvent();
        }
    }
}
