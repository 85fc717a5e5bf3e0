using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// The main window's page host: pages are docked in it, the front one (index 0) is shown.
    /// </summary>
    public class MDIPanel : UserControl
    {
        public MDIPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
