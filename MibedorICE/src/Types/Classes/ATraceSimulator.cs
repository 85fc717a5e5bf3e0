/*
 * Replays a recorded chart trace through a device analysis. Process either builds an
 * AnalysisReportGroup from the application's result, calibration and timed-event sections, or
 * takes one that is passed in. _init then seeds that report from the trace's cycle report and
 * attaches it to the cycle as a simulated report. A subclass supplies the timing table used to
 * turn the raw trace into sData; each count is then converted through the pen's analog input into
 * results1, and createResults fills the subclass's own results. The indexer and Length read sData,
 * so they need _init to have run on a trace whose cycle report has results.
 */
using System;
using MultiChannelChartRecorder;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Trace = MultiChannelChartRecorder.Channel.Cycle.Trace;

namespace Mibedor.ICE.Types.Classes
{
    abstract class ATraceSimulator
    {
        /// <summary>
        /// Filled by _init with one converted value per sData entry; results2 and results3 are left
        /// to the subclass's createResults.
        /// </summary>
        public float[] results1;
        protected float[] results2;
        protected float[] results3;
        protected IDeviceApplication iApp;
        protected Trace tData;
        protected AnalysisReportGroup rpt;
        /// <summary>
        /// Processed signal counts from AnalysisTools.ProcessSignalData; null until _init gets that
        /// far, so the indexer and Length fail before then.
        /// </summary>
        protected int[] sData;

        ///////////////////////////////////////////////////////////////////////

        public abstract void UpdateCalibrationTable(AnalysisReportGroup source, IDeviceApplication iApp);
        protected abstract bool autoScale(int resultsIndex);
        protected abstract ITimedEventTable populateExecutionTables();
        protected abstract void createResults();

        ///////////////////////////////////////////////////////////////////////

        public float[] Results1 { get { return results1; } }
        public float[] Results2 { get { return results2; } }
        public float[] Results3 { get { return results3; } }

        public bool AutoScale(int resultsIndex)
        {
            // Index 0 is the converted trace itself, which never auto-scales; other indexes are
            // decided by the subclass.
            if (resultsIndex == 0)
                return false;
            return autoScale(resultsIndex);
        }

        public void Process(Trace pTrace, IDeviceApplication pIApp)
        {
            IDeviceObject results = pIApp[SectionCode.Result_Analysis];
            IAnalysisResult compAnls = ((IAnalysisResults)pIApp[SectionCode.Result_Analysis]).GenerateCompatible(results);
            IMoleComponentCalTable calTable = pIApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTable;
            ITimedEventTable calTiming = pIApp[SectionCode.Setup_Events_Analysis] as ITimedEventTable;
            // The calibration table and timing set here can be replaced later, since a subclass's
            // populateExecutionTables may assign the report's tables again.
            AnalysisReportGroup reportGroup = new AnalysisReportGroup(pIApp, compAnls, calTable, calTiming);

            _init(pTrace, reportGroup, pIApp);
        }

        public void Process(Trace pTrace, AnalysisReportGroup pRpt)
        {
            _init(pTrace, pRpt, pRpt.IApp);
        }

        public int this[int index]
        {
            get
            {
                // Out-of-range indexes clamp to the ends: with 100 samples, -5 reads sData[0] and
                // 150 reads sData[99]. An empty sData has no end to clamp to, so any index fails.
                if (index < 0)
                    return sData[0];
                if (index >= sData.Length)
                    return sData[sData.Length - 1];
                return sData[index];
            }
        }

        public int Length
        {
            get
            {
                return sData.Length;
            }
        }

        ///////////////////////////////////////////////////////////////////////

        public void _init(Trace pTrace, AnalysisReportGroup pRpt, IDeviceApplication pIApp)
        {
            iApp = pIApp; // save reference for later
            tData = pTrace;
            rpt = pRpt; // save for later
            // Without a trace or a cycle report with results nothing more is set up, so sData and
            // the results keep their previous values.
            if (tData == null || tData.Cycle.DeviceReport.Results == null)
                return;

            #region Recreate report data over Trace data

            // The report is seeded from the trace's own cycle results and its tick count set to
            // the trace length narrowed to 16 bits, all before populateExecutionTables runs, so a
            // subclass can read the seeded results there.
            rpt.Results.Initialize(tData.Cycle.DeviceReport.Results);
            rpt.Results.TotalTicks.Value = (ushort)tData.Length;
            tData.Cycle.SetSimulatedReport(pRpt);
            #endregion
            #region Create execution tables

            ITimedEventTable execTiming = populateExecutionTables();

            #endregion

            #region Perform data bias and column signal summation

            // The subclass's timing decides how the trace is summed; boxcar averaging follows the
            // trace's own flag.
            sData = AnalysisTools.ProcessSignalData(tData.IsBoxcarAveraging, tData, execTiming);

            #endregion
            #region Convert sData to _results.firstSeries <<

            results1 = new float[sData.Length];
            // The pen for this trace's ordinal supplies the analog input whose ConvertRaw maps
            // each count to a float.
            TracePen pen = pTrace.Cycle.Chart.Recorder.GetPen(pTrace.Ordinal);
            for (int i = 0; i < sData.Length; i++)
                results1[i] = pen.SourceAI.ConvertRaw(sData[i]);


            #endregion

            #region Simulate target algorithm execution
            try
            {
                // A failure in the subclass is posted rather than thrown, and list mode is then
                // not set on the report.
                createResults();
                rpt.SetListMode(true);
            }
            catch (Exception e)
            {
                Program.PostException(e, true);
            }
            #endregion

        }

        /// <summary>
        /// Returns null when the calibration section is not a table collection; tableID indexes
        /// that collection directly.
        /// </summary>
        protected static IMoleComponentCalTable _getCalTable(IDeviceApplication iApp, Int32 tableID)
        {
            IMoleComponentCalTables cArray = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            if (cArray != null)
                return cArray.Tables[tableID];
            return null;
        }

        protected static ITimedEventTable _getTimedEvents(IDeviceApplication iApp, Int32 tableID)
        {
            ITimedEventTables eArray = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            if (eArray != null)
                return eArray.Array[tableID];
            return null;
        }
    }
}
