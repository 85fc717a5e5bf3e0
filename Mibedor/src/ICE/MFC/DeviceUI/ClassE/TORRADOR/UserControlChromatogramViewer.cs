using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Charting;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Chromatogram page: the chart container of the loaded application. Its tool strip records
    /// the live trace from the analyzer and opens or saves chart files.
    /// </summary>
    class UserControlChromatogramViewer : GCUserControl
    {
        private Chart3DXToolStripContainer chart;

        public UserControlChromatogramViewer(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            chart = new Chart3DXToolStripContainer();
            chart.Dock = DockStyle.Fill;
            Controls.Add(chart);
            chart.Initialize(dg.IApp);
            chart.OnContentLoad();
        }

        public override void DoUpdate(IDeviceObject iObj)
        {
            chart.OnContentChanged(iObj);
        }

        protected override void Dispose(bool disposing)
        {
            // Live recording is stopped before the page goes away.
            if (disposing) chart.OnPrepareShutdown();
            base.Dispose(disposing);
        }
    }
}
