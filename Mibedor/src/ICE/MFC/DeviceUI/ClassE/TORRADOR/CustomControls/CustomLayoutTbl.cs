using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    /// <summary>
    /// Table layout of the setup pages; double buffered so the rows of records repaint without
    /// flicker while they are rebuilt.
    /// </summary>
    class CustomLayoutTbl : TableLayoutPanel
    {
        public CustomLayoutTbl()
        {
            this.DoubleBuffered = true;
        }
    }
}
