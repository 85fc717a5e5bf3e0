using System;
using System.Linq;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Xunit;

namespace Mibedor.Tests.Hardware.ClassC
{
    /// <summary>
    /// The ClassC trace simulators that redraw an analysis trace for the chart.
    /// </summary>
    public class TraceSimulatorTests
    {
        /// <summary>
        /// Records one analysis cycle of samples (a baseline, then a peak) on the first sensor
        /// trace of an application and runs the trace's simulator over it.
        /// </summary>
        private static ATraceSimulator _simulate(string title, string revision)
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassC && d.ApplicationTitle == title && d.ToString().Contains("Rev. " + revision));
            IDeviceApplication iApp = Service.CreateApplication(product);
            AnalysisReportGroup rpt = new AnalysisReportGroup(iApp);
            ChartRecorder.AnalysisCycle cycle = new ChartRecorder.AnalysisCycle(new ChartRecorder(iApp), rpt, 0);
            ChartRecorder.AnalysisCycle.ISampleTrace trace = cycle[0];
            for (int i = 0; i < 900; i++)
                trace.AddSample(1000 + (int)(4000 * Math.Exp(-Math.Pow((i - 450) / 60.0, 2))));

            ATraceSimulator simulator = trace.GetSimulator();
            Assert.NotNull(simulator);
            simulator.Process(trace, rpt);
            return simulator;
        }

        [Fact]
        public void H2SSimulatorProducesATraceForTheChart()
        {
            ATraceSimulator simulator = _simulate("Model 330/331 H2S Analyzer", "9.6.0");

            Assert.Equal(900, simulator.Length);
            Assert.Equal(simulator.Length, simulator.Results1.Length);
            // The peak of the recorded samples is kept in the processed trace.
            Assert.True(simulator[450] > simulator[100]);
        }

        [Fact]
        public void GCSimulatorProducesTheTraceAndItsDerivative()
        {
            ATraceSimulator simulator = _simulate("Model 131/132 Chromatograph", "8.2.4");

            Assert.Equal(900, simulator.Length);
            Assert.True(simulator[450] > simulator[100]);
            // The derivative traces drawn under the chromatogram rise and fall across the peak.
            Assert.Equal(simulator.Length, simulator.Results2.Length);
            Assert.Contains(simulator.Results2, v => v > 0);
            Assert.Contains(simulator.Results2, v => v < 0);
        }

        /// <summary>
        /// Calibrating from a GC report takes the found peak's retention time into a component
        /// whose retention time is set to update on calibration.
        /// </summary>
        [Fact]
        public void GCCalibrationUpdatesTheRetentionTimeSetToCalibration()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassC && d.ApplicationTitle == "Model 131/132 Chromatograph" && d.ToString().Contains("Rev. 8.2.4"));
            IDeviceApplication iApp = Service.CreateApplication(product);
            AnalysisReportGroup rpt = new AnalysisReportGroup(iApp);
            IMoleComponentCalTable table = ((IMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables]).Tables[rpt.Results.CalibrationTableID];
            table.AnalysisTicks = 1000;
            IMoleComponentCalItemTCD cal = (IMoleComponentCalItemTCD)table.Array.Add();
            cal.RetentionTicks = 440;
            cal.RetentionTicksDeviation = 20;
            cal.Factor = cal.Span = 1;
            cal.RetentionTimeUpdateMethod.Value = edbRetentionTimeUpdate.Calibration;
            IAnalysisResultItemTCD peak = (IAnalysisResultItemTCD)rpt.Results.Array.Add();
            peak.MaxTm = 450;
            peak.RawArea = 5000;

            iApp.CreateSimulator(0).UpdateCalibrationTable(rpt, iApp);

            Assert.Equal(450, cal.RetentionTicks);
            Assert.Equal(5000, cal.Factor);
        }

        [Fact]
        public void H2SFirmwareAfter9_6_9HasNoSimulator()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassC && d.ToString().Contains("Rev. 9.7.0"));
            IDeviceApplication iApp = Service.CreateApplication(product);

            Assert.Null(iApp.CreateSimulator(0));
        }
    }
}
