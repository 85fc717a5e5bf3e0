/*
 * Extends Button with a Stream string, a UserControlArchivesDisplay.Period value and two untyped
 * extra tags carried with the button.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    class ArchiveButton : Button
    {
        public string Stream { get; set; }
        public UserControlArchivesDisplay.Period Time { get; set; }
        public Object Tag2 { get; set; }
        public Object Tag3 { get; set; }
    }

}
