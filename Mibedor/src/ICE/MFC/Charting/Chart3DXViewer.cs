/*
 * Hosts a tool-strip container that fills the panel. Each overridden notification runs the base
 * handling first and then passes the same argument on to the container. The constructor that takes
 * a BasketDevice also initializes the container with the parent's App, while the parameterless one
 * does not. Chart loading and archived-analysis selection are passed straight to the container.
 */
using Mibedor.Devices;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.Charting
{
    /// <summary>
    /// Direct3D visual displayer of Chart Recorder data.
    /// </summary>
    [Section(SectionCode.OS_Sample_Data)]
    internal partial class Chart3DXViewer : Desktop.DeskContent
    {
        public Chart3DXViewer()
        {
            // The container is created here but not initialized, because there is no parent App to
            // pass.
            InitializeComponent();
        }

        public Chart3DXViewer(BasketDevice parent)
            : base(parent)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the container this call uses.
            chart3DXToolStripContainer1.Initialize(parent.App);
        }

        public override void OnChartingChanged(ChartChangeType cType)
        {
            base.OnChartingChanged(cType);

            chart3DXToolStripContainer1.OnChartingChanged(cType);
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            chart3DXToolStripContainer1.OnContentLoad();
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            base.OnContentChanged(pIObj);

            chart3DXToolStripContainer1.OnContentChanged(pIObj);
        }

        public override void OnLanguageChange()
        {
            base.OnLanguageChange();

            chart3DXToolStripContainer1.OnLanguageChange();
        }

        public override void OnCommLinkStatusChanged(bool newState)
        {
            base.OnCommLinkStatusChanged(newState);

            chart3DXToolStripContainer1.OnCommLinkStatusChanged(newState);
        }

        public void AnalysisSelected(ArchivedChartInformation hdr)
        {
            chart3DXToolStripContainer1.AnalysisSelectedForDownload(hdr);
        }

        public void LoadChart(ChartRecorder recorder)
        {
            // A null recorder is dropped here instead of being handed to the container.
            if (recorder != null) chart3DXToolStripContainer1.Load(recorder);
        }

        public override string ToString()
        {
            // The shown text comes from Language.Name with DeviceApp.
            return Language.Name(317, DeviceApp);
        }
    }
}
