using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;
using Xunit;

namespace Mibedor.Tests.Hardware.ClassE
{
    using DeviceCore = Mibedor.Devices.Hardware.ClassE.DeviceCore;
    using Service = Mibedor.Devices.Hardware.Service;

    /// <summary>
    /// The Hybrid controller (ClassE): device files, calibration tables and the archive repeat
    /// reader.
    /// </summary>
    public class HybridTests
    {
        private static IDeviceApplication _create(string revision)
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.ToString().Contains(revision));
            return Service.CreateApplication(product);
        }

        private static IDeviceApplication _saveAndLoad(IDeviceApplication iApp)
        {
            MemoryStream file = new MemoryStream();
            ApplicationSerialization.DeviceToStream(file, iApp);
            file.Seek(0, SeekOrigin.Begin);
            return ApplicationSerialization.DeviceFromStream(file);
        }

        /// <summary>
        /// An application saved to a device file loads back as the same product with the same
        /// section images. (A created application is loaded once first: reading a section marks
        /// its unused slots, e.g. empty redistribution groups, as invalid.)
        /// </summary>
        [Fact]
        public void SavedApplicationLoadsBack()
        {
            IDeviceApplication iApp = _saveAndLoad(_create("Rev. 6.0.0"));

            IDeviceApplication loaded = _saveAndLoad(iApp);

            Assert.Equal(iApp.DiscoveryInfo.ToString(), loaded.DiscoveryInfo.ToString());
            foreach (IDeviceSection iSec in iApp.ToArray())
            {
                MemoryStream a = new MemoryStream(), b = new MemoryStream();
                iSec.Write(a);
                loaded[iSec.SectionID].Write(b);
                Assert.Equal(a.ToArray(), b.ToArray());
            }
        }

        /// <summary>
        /// Revision 1 calibration tables: at most ten tables, and the last one is never deleted.
        /// </summary>
        [Fact]
        public void CalibrationTablesKeepBetweenOneAndTen()
        {
            IDeviceApplication iApp = _create("Rev. 1.0.0");
            IHybridMoleComponentCalTables cal = (IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables];

            while (cal.CreateNewCalTable(false) != null) { }
            Assert.Equal(cal.TablesCountMax, cal.TablesCount);

            while (cal.TablesCount > 1)
                cal.DeleteCalTable(0);
            cal.DeleteCalTable(0);
            Assert.Equal(1, cal.TablesCount);
            Assert.Null(cal.GetTable(1, edbSensorClass.TCD));
        }

        /// <summary>
        /// Logic diagrams load back as saved: a diagram without gates takes no slot of its own,
        /// and a gate without leads (stored as 255/255) takes none of the next gate's leads.
        /// </summary>
        [Fact]
        public void LogicDiagramsLoadBackAsSaved()
        {
            ILogicDiagrams logic = (ILogicDiagrams)Hybrid.CreateTestApp()[SectionCode.Setup_Logic_Diagrams];
            logic.CreateDiagram();
            ILogicDiagram dgm = logic.CreateDiagram();
            ILogicGate none = logic.CreateGate(edbLogicType.Invalid);
            none.ScreenPosition = new System.Drawing.Point(10, 10);
            dgm.Add(none);
            ILogicGate not = logic.CreateGate(edbLogicType.NOT);
            not.ScreenPosition = new System.Drawing.Point(200, 10);
            not.SetLeadCount(1);
            not.InputLeads[0].GateIndex = 0;
            dgm.Add(not);
            logic.PreprocessOnCommit();
            MemoryStream image = new MemoryStream();
            logic.Write(image);
            image.Seek(0, SeekOrigin.Begin);

            logic.Read(image);

            Assert.Single(logic.UIElementDiagrams);
            List<ILogicGate> gates = logic.UIElementDiagrams[0].Array;
            Assert.Equal(2, gates.Count);
            Assert.Empty(gates[0].InputLeads);
            Assert.Equal(0, gates[1].InputLeads[0].GateIndex);
        }

        /// <summary>
        /// A commit after loading writes the section as loaded: a lead in a later diagram keeps
        /// pointing at a gate of its own diagram.
        /// </summary>
        [Fact]
        public void LogicDiagramsCommittedAfterLoadingWriteAsLoaded()
        {
            ILogicDiagrams logic = (ILogicDiagrams)Hybrid.CreateTestApp()[SectionCode.Setup_Logic_Diagrams];
            logic.CreateDiagram().Add(logic.CreateGate(edbLogicType.Invalid));
            ILogicDiagram dgm = logic.CreateDiagram();
            dgm.Add(logic.CreateGate(edbLogicType.Invalid));
            ILogicGate not = logic.CreateGate(edbLogicType.NOT);
            not.SetLeadCount(1);
            not.InputLeads[0].GateIndex = 0;
            dgm.Add(not);
            logic.PreprocessOnCommit();
            MemoryStream image = new MemoryStream();
            logic.Write(image);
            image.Seek(0, SeekOrigin.Begin);
            logic.Read(image);

            logic.PreprocessOnCommit();

            MemoryStream again = new MemoryStream();
            logic.Write(again);
            Assert.Equal(image.ToArray(), again.ToArray());
        }

        /// <summary>
        /// A section whose header also counts a diagram without gates (its record 255/255), as
        /// earlier versions wrote it, loads that diagram empty and gives it no gate of the next
        /// slots.
        /// </summary>
        [Fact]
        public void LogicDiagramWithoutGatesCountedInTheHeaderLoadsEmpty()
        {
            ILogicDiagrams logic = (ILogicDiagrams)Hybrid.CreateTestApp()[SectionCode.Setup_Logic_Diagrams];
            ILogicGate not = logic.CreateGate(edbLogicType.NOT);
            not.SetLeadCount(1);
            logic.CreateDiagram().Add(not);
            logic.CreateDiagram();
            logic.PreprocessOnCommit();
            MemoryStream image = new MemoryStream();
            logic.Write(image);
            MemoryStream saved = new MemoryStream();
            Serialization.Write(2, saved);
            saved.Write(image.ToArray(), 4, (int)image.Length - 4);
            saved.Seek(0, SeekOrigin.Begin);

            logic.Read(saved);

            Assert.Equal(2, logic.UIElementDiagrams.Count);
            Assert.Single(logic.UIElementDiagrams[0].Array);
            Assert.Empty(logic.UIElementDiagrams[1].Array);
        }

        /// <summary>
        /// The 100 leads are shared by the gates of every diagram, those added since the last
        /// commit included: a gate may not take more leads than are left.
        /// </summary>
        [Fact]
        public void GateLeadsStayWithinTheSharedPoolBeforeCommit()
        {
            ILogicDiagrams logic = (ILogicDiagrams)Hybrid.CreateTestApp()[SectionCode.Setup_Logic_Diagrams];
            ILogicGate first = logic.CreateGate(edbLogicType.AND);
            logic.CreateDiagram().Add(first);
            first.SetLeadCount(60);
            ILogicGate second = logic.CreateGate(edbLogicType.AND);
            logic.CreateDiagram().Add(second);

            Assert.Equal(2, second.SetLeadCount(60));
            Assert.Equal(40, second.SetLeadCount(40));
        }

        /// <summary>
        /// The repeat reader counts back from the newest record around the ring and sends that
        /// absolute index under the repeat key of its archive.
        /// </summary>
        [Theory]
        [InlineData(2u, 0, 2u)]
        [InlineData(2u, 4, 8u)]
        [InlineData(9u, 9, 0u)]
        public void RepeatReaderCountsBackAroundTheRing(uint newest, int back, uint expected)
        {
            ArchiveRepeatReader reader = new ArchiveRepeatReader(null, DeviceCore.ArchiveID.Analysis, null);
            MemoryStream init = new MemoryStream();
            Serialization.Write(newest, init);
            Serialization.Write(5u, init);
            Serialization.Write(48u, init);
            Serialization.Write(10u, init);
            init.Seek(0, SeekOrigin.Begin);
            reader.ParseInitResponse(init);

            uint key = reader.GetNextKeyAndParameters(back);

            Assert.Equal(48, reader.ArchiveRecordSize);
            Assert.Equal(DeviceCore.CreateKey(OSAccessCode.OS_Arch_Repeat, (uint)DeviceCore.ArchiveID.Analysis << 19), key);
            Assert.Equal(expected, Serialization.ReadUInt32(reader.Stream));
        }

        /// <summary>
        /// The GC trace simulator of a TCD input turns the recorded samples of an analysis cycle
        /// into the chromatogram drawn on the chart and its slope trace: the slope rises before
        /// the peak top and falls after it.
        /// </summary>
        [Fact]
        public void TraceSimulatorProducesTheChromatogramAndItsSlope()
        {
            IDeviceApplication iApp = Hybrid.CreateTestApp();
            ((IAnalogIns)iApp[SectionCode.Setup_Analog_Input]).AnalogInputs[1].SensorClass = edbSensorClass.TCD;
            ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array.Add();
            ((ITimedEventTables)iApp[SectionCode.Setup_Events_Analysis]).Tables.Add();
            ((IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables]).CreateNewCalTable(false);
            ChartRecorder.AnalysisCycle cycle = new ChartRecorder.AnalysisCycle(new ChartRecorder(iApp), iApp, 0);
            ChartRecorder.AnalysisCycle.ISampleTrace trace = cycle[1];
            for (int i = 0; i < 600; i++)
                trace.AddSample(1000 + (int)(50000 * Math.Exp(-Math.Pow((i - 300) / 20.0, 2))));

            ATraceSimulator sim = trace.GetSimulator();
            sim.Process(trace, iApp);

            Assert.IsType<SimulationGCHybrid>(sim);
            Assert.Equal(600, sim.Length);
            Assert.Equal(300, Array.IndexOf(sim.SampleData, sim.SampleData.Max()));
            Assert.Equal(51000, sim[300]);
            int rise = Array.IndexOf(sim.Results1, sim.Results1.Max()), fall = Array.IndexOf(sim.Results1, sim.Results1.Min());
            Assert.InRange(rise, 270, 299);
            Assert.InRange(fall, 301, 330);
            Assert.Same(trace.GetSimulator(), sim);
        }

        /// <summary>
        /// Calibrating from a GC report takes the found peak's retention time into a TCD component
        /// whose retention time is set to update on calibration.
        /// </summary>
        [Fact]
        public void GCCalibrationUpdatesTheRetentionTimeSetToCalibration()
        {
            IDeviceApplication iApp = Hybrid.CreateTestApp();
            ((IAnalogIns)iApp[SectionCode.Setup_Analog_Input]).AnalogInputs[1].SensorClass = edbSensorClass.TCD;
            ((IHybridAnalysis)((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array.Add()).CycleTime = "1000";
            IHybridMoleComponentCalTables tables = (IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables];
            tables.CreateNewCalTable(false);
            IMoleComponentCalItemTCD cal = (IMoleComponentCalItemTCD)tables.GetTable(0, edbSensorClass.TCD).Array.Add();
            cal.SensorIndex = 1;
            cal.RetentionTicks = 440;
            cal.RetentionTicksDeviation = 20;
            cal.Factor = cal.Span = 1;
            cal.RetentionTimeUpdateMethod.Value = edbRetentionTimeUpdate.Calibration;
            AnalysisReportGroup rpt = new AnalysisReportGroup(iApp);
            rpt.CalibrationTable = tables.GetTable(0, edbSensorClass.TCD);
            IAnalysisResultItemTCD peak = (IAnalysisResultItemTCD)((IHybridAnalysisResult)rpt.Results).CreateCompatible(edbSensorClass.TCD, 1, cal);
            peak.State = edbItemsStateTCD.Processed;
            peak.MaxTm = 450;
            peak.RawArea = 5000;

            iApp.CreateSimulator(1).UpdateCalibrationTable(rpt, iApp);

            Assert.Equal(450, cal.RetentionTicks);
        }

        /// <summary>
        /// Revision 3 parameters: an analysis sequence that names a configured analysis and leaves
        /// its other slots empty (0xff) survives the cross-reference.
        /// </summary>
        [Fact]
        public void AnalysisSequenceWithEmptySlotsSurvivesCrossReference()
        {
            IDeviceApplication iApp = _create("Rev. 3.0.0");
            ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array.Add();
            IDeviceSection parameters = iApp[SectionCode.Setup_Application];
            DTBytes sequence = (DTBytes)parameters.GetType().GetField("stdAnalysisSequence", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(parameters);
            sequence[0] = 0;

            parameters.XRef(null);

            Assert.Equal(0, sequence[0]);
            Assert.Equal(0xff, sequence[1]);
        }

        /// <summary>
        /// An analysis waiting for 40 runs of an event loads back from a device file with 40 runs.
        /// </summary>
        [Fact]
        public void AnalysisRunCountAboveTwentySixLoadsBack()
        {
            IDeviceApplication iApp = _create("Rev. 6.0.0");
            ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array.Add();
            ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array[0].WaitFor[1].RunCount = 40;

            IDeviceApplication loaded = _saveAndLoad(iApp);

            Assert.Equal(40, ((IHybridAnalyses)loaded[SectionCode.Setup_Analyses]).Array[0].WaitFor[1].RunCount);
        }

        /// <summary>
        /// A key to a record of the second user archive resolves to that record's one-based number.
        /// </summary>
        [Fact]
        public void SecondUserArchiveKeyResolvesToItsRecord()
        {
            IDeviceApplication iApp = Hybrid.CreateTestApp();
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[1];
            archive.MaxRecordCount = 10;
            IVariableAttribute key = DeviceCore.ArchiveKeyCreate(iApp[SectionCode.Setup_Archives_User], archive, 4, 1, edbDataTypeCode.Time);

            string text = iApp.ArchiveKeyResolve(key, out int record, out int field, out edbDataTypeCode dt, false);

            Assert.Equal(5, record);
            Assert.Contains("#5 ", text);
        }

        /// <summary>
        /// The archive index key names the archive in bits 8-15 of the index function.
        /// </summary>
        [Fact]
        public void InitKeyAddressesTheArchiveIndex()
        {
            ArchiveRepeatReader reader = new ArchiveRepeatReader(null, DeviceCore.ArchiveID.Blackbox, null);

            Assert.Equal((64u << 25) | (1u << 8), reader.InitKey);
            Assert.Equal(16, reader.InitSize);
        }
    }
}
