/*
 * Wraps one analysis cycle for the 3D chart, building one chart trace per trace in the cycle and
 * fanning most chart calls out to those traces. A second array holds only the TCD traces, and it
 * is used for on-the-fly calibration simulation. The caller must call InitializeSimulation, which
 * builds the simulated calibration report, before ExecuteSimulation or ForcedCal with isCal true
 * can use that report. The class shares its colour and brush with its traces, and Dispose releases
 * the traces it created.
 */
using System;
using System.Collections.Generic;
using static Mibedor.ICE.MFC.View3DX;
using System.Drawing;
using Mibedor.Devices;
using static Mibedor.Devices.ChartRecorder;

namespace Mibedor.ICE.MFC.Charting
{
    internal class Chart3DXAnalysis : IDisposable
    {
        #region ClassData

        /// <summary>
        /// Chart time base: 15 ticks make one second.
        /// </summary>
        public const float TicksPerSecond = 15.0f;
        public const float ZDepth = 0.0f;
        /// <summary>
        /// Seconds per tick, about 0.0667, so multiplying a tick count by this gives seconds.
        /// </summary>
        public const float XFactor = 1.0f / TicksPerSecond;

        private I3DXContext visualContext;
        private Color myColor;
        /// <summary>
        /// Recorded cycle whose traces and report back every chart trace here.
        /// </summary>
        AnalysisCycle source;
        Chart3DXTrace[] sourceTraces;
        AnalysisReportGroup calReport;
        /// <summary>
        /// Subset of sourceTraces holding the same trace objects, limited to TCD sensors.
        /// </summary>
        Chart3DXTrace[] calTraces;
        /// <summary>
        /// Also: isCalMode is declared here; its use is not shown in this class.
        /// </summary>
        bool isCalMode;

        SolidBrush brush;
        #endregion

        #region StateManagement
        public SolidBrush Brush
        {
            get { return brush; }
        }
        public AnalysisCycle Source { get { return source; } }

        public Color AssignedColor
        {
            get { return myColor; }
            // Only a change in red, green or blue counts, because _equals ignores alpha. The
            // stored colour is forced opaque, the old brush is disposed before being replaced, and
            // the new colour is pushed to every source trace, which also covers the TCD traces
            // since they are the same objects.
            set
            {
                if (!_equals(value, myColor))
                {
                    this.myColor = Color.FromArgb(255, value);

                    if (brush != null) brush.Dispose();
                    this.brush = new SolidBrush(this.myColor);

                    foreach (Chart3DXTrace t in this.sourceTraces)
                        t.AssignedColor = this.myColor;
                }
            }
        }

        public float LastSecond
        {
            get
            {
                // Cycle length in seconds, narrowed to float from the report results.
                return (float)this.source.Report.Results.CycleSeconds;
            }
        }

        public float Minimum
        {
            get
            {
                // With no traces, float.MaxValue is returned unchanged.
                float min = float.MaxValue;
                for (int i = 0; i < this.sourceTraces.Length; i++)
                    min = Math.Min(min, this.sourceTraces[i].Minimum);
                return min;
            }
        }

        public float Maximum
        {
            get
            {
                // With no traces, float.MinValue is returned unchanged.
                float max = float.MinValue;
                for (int i = 0; i < this.sourceTraces.Length; i++)
                    max = Math.Max(max, this.sourceTraces[i].Maximum);
                return max;
            }
        }

        /// <summary>
        /// Engineering-unit zero and span come from the first trace only, so at least one trace
        /// must exist or the array index throws.
        /// </summary>
        public float EUZero { get { return sourceTraces[0].Source.EUZero; } }
        public float EUSpan { get { return sourceTraces[0].Source.EUSpan; } }

        public string Brief
        {
            get
            {
                // Returns the first non-null brief in trace order, or null if every trace gives
                // null.
                string brief = null;
                for (int i = 0; i < this.sourceTraces.Length; i++)
                {
                    brief = this.sourceTraces[i].Brief;
                    if (brief != null)
                        break;
                }
                return brief;
            }
        }

        /// <summary>
        /// Reads and writes the comment lines of the first trace's source only.
        /// </summary>
        public string[] Comment 
            { get { return this.sourceTraces[0].Source.Comment; } 
                set { this.sourceTraces[0].Source.Comment = value; } 
        }
        #endregion

        #region ConstructionManagement

        public Chart3DXAnalysis(I3DXContext pContext, AnalysisCycle pCycle, int pColor)
        {
            this.visualContext = pContext;
            // pColor is packed as 0xRRGGBB, and any high byte is discarded. For example, 0xFF8000
            // gives R=255, G=128, B=0 with alpha forced to 255.
            this.myColor = Color.FromArgb(255, (pColor >> 16) & 0xFF, (pColor >> 8) & 0xFF, pColor & 0xFF);

            this.source = pCycle;
            List<Chart3DXTrace> list = new List<Chart3DXTrace>();
            for (int i = 0; i < this.source.TraceCount; i++)
                list.Add(new Chart3DXTrace(this.visualContext, this.source[i], this));
            // The array is copied before filtering, so removing items from the list below leaves
            // sourceTraces intact.
            this.sourceTraces = list.ToArray();

            //Limit the calTraces to TCD only as this is all that supports calibration on the fly:
            for (int i = 0; i < list.Count; i++)
                if (list[i].Source.SensorClass != edbSensorClass.TCD)
                {
                    list.RemoveAt(i);
                    // Step back after removal so the element that shifted into slot i is tested
                    // too. For example, [TCD, FID, FID, TCD] yields [TCD, TCD].
                    i--;
                }

            this.calTraces = list.ToArray();
            this.brush = new SolidBrush(this.myColor);
        }
        #endregion

        public AnalysisReportGroup GetReport(bool isCal)
        {
            // The calibration report is null until InitializeSimulation has run.
            return (isCal ? this.calReport : this.source.Report);
        }

        #region Chart3DX
        public int GetTraceCount(bool isCal)
        {
            return sourceTraces.Length;
        }
        public Chart3DXTrace GetTrace(bool isCal, int index)
        {
           return (this.sourceTraces[index]);
        }

        /// <summary>
        /// Out-of-range indexes report the trace as disabled instead of throwing.
        /// </summary>
        public bool IsTraceEnabled(int traceIndex)
        {
            if ((traceIndex >= 0) && (traceIndex < this.sourceTraces.Length))
                return this.sourceTraces[traceIndex].Enabled;
            else
                return false;
        }

        public void EndSimulation()
        {
            for (int i = 0; i < this.sourceTraces.Length; i++)
                this.sourceTraces[i].EndSimulation();
        }

        public void OnRxAnalysisInfo(ChangeType ct)
        {
            for (int i = 0; i < this.sourceTraces.Length; i++)
                this.sourceTraces[i].OnRxAnalysisInfo(ct);
        }

        public void SetMouseTicks(float seconds)
        {
            for (int i = 0; i < this.sourceTraces.Length; i++)
                this.sourceTraces[i].SetMouseTicks(seconds);
        }

        public string[] GetMouseOverInformation(int width, bool isCalibration)
        {
            // The first trace that returns non-null information wins, and later traces are not
            // queried.
            string[] info = null;
            for (int i = 0; i < this.sourceTraces.Length; i++)
            {
                info = this.sourceTraces[i].GetMouseOverInformation(width, isCalibration);
                if (info != null)
                    break;
            }
            return info;
        }

        public float GetMinimumY(float t1, float t2)
        {
            // Only enabled traces count. If none is enabled, the float.MaxValue sentinel comes
            // back, so callers should treat it as "no data".
            float vY = float.MaxValue;

            for (int i = 0; i < sourceTraces.Length; i++)
                if (sourceTraces[i].Enabled)
                    vY = Math.Min(vY, sourceTraces[i].GetMinimumY(t1, t2));
            
            return vY;
        }

        public float GetMaximumY(float t1, float t2)
        {
            // Only enabled traces count. If none is enabled, the float.MinValue sentinel comes
            // back.
            float vY = float.MinValue;

            for (int i = 0; i < sourceTraces.Length; i++)
                if (sourceTraces[i].Enabled)
                    vY = Math.Max(vY, sourceTraces[i].GetMaximumY(t1, t2));

            return vY;
        }

        public void Reset()
        {
            for (int i = 0; i < sourceTraces.Length; i++)
                sourceTraces[i].Reset();
        }

        public void OnContentChanged()
        {
            for (int i = 0; i < sourceTraces.Length; i++)
                sourceTraces[i].OnContentChanged();
        }
        #endregion

        #region List Access
        public Chart3DXTrace this[int index]
        {
            get
            {
                // Null only when sourceTraces is null. Otherwise an out-of-range index throws.
                return ((this.sourceTraces != null) ? this.sourceTraces[index] : null);
            }
        }
        #endregion

        #region Simulation

        public void InitializeSimulation (IDeviceApplication iApp)
        {
            // Builds a fresh result compatible with the device's analysis results and seeds it
            // from this cycle's recorded results. This gives the simulated calibration report its
            // own copy to work on.
            IAnalysisResults ares = iApp[SectionCode.Result_Analysis] as IAnalysisResults;
            IAnalysisResult ires = ares.GenerateCompatible(ares);

            ires.Initialize(this.source.Report.Results);

            this.calReport = this.initializeSim(iApp, ires);
        }

        /// <summary>
        /// Picks the timed-event table and calibration table for this cycle and wraps them with the
        /// given result in a new report group. Both InitializeSimulation and ForcedCal use it.
        /// </summary>
        private AnalysisReportGroup initializeSim(IDeviceApplication iApp, IAnalysisResult iRes)
        {
            ITimedEventTables teTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            IMoleComponentCalTables calTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;

            ITimedEventTable teTable; IMoleComponentCalTable calTable;
            // Device classes from ClassE (hybrid) up take their tables through the hybrid analysis
            // entry picked by CalibrationTableID, while older ones use CalibrationTableID directly
            // as the table index.
            if (iApp.Link.Class >= DeviceClass.ClassE)
            {
                int index = this.source.Report.Results.CalibrationTableID;
                IHybridAnalyses hybrid = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                IHybridAnalysis hAnal = hybrid.Array[index];

                teTable = teTables.Tables[hAnal.TimedEventTableIndex];
                calTable = calTables.Tables[hAnal.VirtualCalibrationTableIndex];

                // An empty virtual calibration slot gets a newly created table, so the report
                // group never receives a null table on this path.
                if (calTable == null)
                    calTable = ((IHybridMoleComponentCalTables)calTables).CreateNewCalTable(true);
            }
            else
            {
                teTable = teTables.Tables[this.source.Report.Results.CalibrationTableID];
                calTable = calTables.Tables[this.source.Report.Results.CalibrationTableID];
            }


            IAnalysisResults results = iApp[SectionCode.Result_Analysis] as IAnalysisResults;
            return new AnalysisReportGroup(iApp, iRes, calTable, teTable);
        }

        public void ExecuteSimulation()
        {
            // Does nothing until InitializeSimulation has set calReport. Only the TCD traces are
            // run against it.
            if ((calReport != null) && (calTraces != null))
            {
                foreach (Chart3DXTrace c in calTraces)
                    c.ExecuteSimulationBrief(this.calReport);
            }
        }

        /// <summary>
        /// With isCal false, all source traces are recalibrated against a new report group built
        /// from the recorded results. With isCal true, only the TCD traces are recalibrated against
        /// the simulated calReport.
        /// </summary>
        public void ForcedCal(IDeviceApplication iApp, bool isCal)
        {
            Chart3DXTrace[] ccTraces = (isCal ? this.calTraces : this.sourceTraces);
            if (ccTraces != null)
            {
                AnalysisReportGroup reportGroup;
                if (!isCal)
                {
                    reportGroup = this.initializeSim(iApp, this.source.Report.Results);

                    List<object> simList = new List<object>();
                    foreach (Chart3DXTrace t in ccTraces)
                    {
                        // Several traces can share one simulator, so simulators are compared by
                        // reference and each is updated once. For example, three traces sharing
                        // one simulator cause a single UpdateCalibrationTable call.
                        ATraceSimulator sim = t.Source.GetSimulator();
                        if (sim != null)
                        {
                            bool isContained = false;
                            for (int i = 0; i < simList.Count; i++)
                                if (simList[i] == sim)
                                {
                                    isContained = true;
                                    break;
                                }

                            if (!isContained)
                            {
                                sim.UpdateCalibrationTable(reportGroup, iApp);
                                simList.Add(sim);
                            }
                        }
                    }
                }
                else
                {
                    // The report group here is calReport, which is null if InitializeSimulation
                    // has not run.
                    reportGroup = this.calReport;

                    List<object> simList = new List<object>();
                    foreach (Chart3DXTrace t in ccTraces)
                    {
                        ATraceSimulator sim = t.Source.GetSimulator();
                        if (sim != null)
                        {
                            bool isContained = false;
                            for (int i = 0; i < simList.Count; i++)
                                if (simList[i] == sim)
                                {
                                    isContained = true;
                                    break;
                                }

                            if (!isContained)
                            {
                                sim.UpdateCalibrationTable(reportGroup, iApp);
                                simList.Add(sim);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region TearDown
        /// <summary>
        /// Disposes the traces built in the constructor. The brush is not released here.
        /// </summary>
        public void Dispose()
        {
            if (this.sourceTraces != null)
            {
                foreach (Chart3DXTrace t in this.sourceTraces)
                    t.Dispose();
            }

            if (this.calTraces != null)
            {
                foreach (Chart3DXTrace t in this.calTraces)
                    t.Dispose();
            }
        }
        #endregion

        #region Helpers

        public override string ToString()
        {
            return this.source.ToString();
        }

        /// <summary>
        /// Compares only red, green and blue, so colours that differ only in alpha count as equal.
        /// </summary>
        private static bool _equals(Color c1, Color c2)
        {
            if (c1.R == c2.R)
                if (c1.G == c2.G)
                    if (c1.B == c2.B)
                        return true;

            return false;
        }
        #endregion
    }
}
