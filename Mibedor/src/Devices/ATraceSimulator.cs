/*
 * Turns a recorded sample trace into processed signal data and result arrays, and leaves the
 * actual calculation to subclasses. Each Process overload and ProcessBrief stores the trace,
 * report group and device application. It then asks the subclass for the timed event table, builds
 * sData with AnalysisTools.ProcessSignalData, and calls createResults. The indexer, Length and
 * result properties read whatever the last such call left behind.
 */
using System;

namespace Mibedor.Devices
{
    public abstract class ATraceSimulator
    {
        /// <summary>
        /// The public field and the Results1 property expose the same array. Each run replaces it
        /// with a zeroed array of sData's length.
        /// </summary>
        public float[] results1;
        protected float[] results2;
        protected float[] results3;

        protected IDeviceApplication iApp;

        protected ChartRecorder.AnalysisCycle.ISampleTrace tData;
        protected AnalysisReportGroup rpt;
        /// <summary>
        /// Processed samples from ProcessSignalData; these stay null until a run reaches that step.
        /// </summary>
        protected int[] sData;

        #region properties
        public int[] SampleData
        {
            get { return sData; }
        }

        public float[] Results1
        {
            get { return results1; }
        }

        public float[] Results2
        {
            get { return results2; }
        }

        public float[] Results3
        {
            get { return results3; }
        }

        public AnalysisReportGroup Report
        {
            get { return rpt; }
        }

        #endregion

        #region

        /// <summary>
        /// Index 0 always answers false without asking the subclass. Any other index is passed to
        /// autoScale.
        /// </summary>
        public bool AutoScale(int resultsIndex)
        {
            return (resultsIndex == 0) ? false : autoScale(resultsIndex);
        }
        #endregion
        #region Process

        /// <summary>
        /// Builds a new report group from the device application's result, calibration and event
        /// sections, then takes the full _init path. The two tables are cast with as, so a section
        /// of another type arrives as null.
        /// </summary>
        public void Process(ChartRecorder.AnalysisCycle.ISampleTrace pTrace, IDeviceApplication pIApp)
        {
            IDeviceObject results = pIApp[SectionCode.Result_Analysis];
            IAnalysisResult analysisResult = ((IAnalysisResults)pIApp[SectionCode.Result_Analysis]).GenerateCompatible(results);
            IMoleComponentCalTable calibrationTable = pIApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTable;
            ITimedEventTable timedEventTable = pIApp[SectionCode.Setup_Events_Analysis] as ITimedEventTable;
            AnalysisReportGroup pRpt = new AnalysisReportGroup(pIApp, analysisResult, calibrationTable, timedEventTable);
            _init(pTrace, pRpt, pIApp);
        }

        public void Process(ChartRecorder.AnalysisCycle.ISampleTrace pTrace, AnalysisReportGroup pRpt)
        {
            _init(pTrace, pRpt, pRpt.IApp);
        }

        /// <summary>
        /// Unlike _init, this skips the null checks on the trace and its cycle results and does not
        /// call Results.Initialize.
        /// </summary>
        public void ProcessBrief(ChartRecorder.AnalysisCycle.ISampleTrace pTrace, AnalysisReportGroup pRpt)
        {
            iApp = pRpt.IApp;
            tData = pTrace;
            rpt = pRpt;
            ITimedEventTable timedEventTable = populateExecutionTables();
            sData = Utilities.AnalysisTools.ProcessSignalData(tData.IsBoxcarAveraging, tData, timedEventTable);
            results1 = new float[sData.Length];
            
            try
            {
                createResults();
                rpt.RefreshEventList();
            }
            catch (Exception e)
            {
                XPlatformInterconnect.PostException(e, true);
            } 
        }

        #endregion

        /// <summary>
        /// Out-of-range indexes are clamped to the ends. With five samples, -3 reads sData[0] and 9
        /// reads sData[4]. An empty sData makes every read throw.
        /// </summary>
        public int this[int index]
        {
            get 
            {
                if (index < 0)
                    return sData[0];
                else if (index >= sData.Length)
                    return sData[sData.Length - 1];
                else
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

        /// <summary>
        /// Returns null when the section is not an IMoleComponentCalTables; otherwise tableID
        /// selects one table within it.
        /// </summary>
        protected static IMoleComponentCalTable _getCalTable(IDeviceApplication iApp, int tableID)
        {
            IMoleComponentCalTables tb = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            return (tb != null) ? tb.Tables[tableID] : null;
        }

        protected static ITimedEventTable _getTimedEvents(IDeviceApplication iApp, int tableID)
        {
			ITimedEventTables tb = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
            return (tb != null) ? tb.Tables[tableID] : null;
        }

        #region

        /// <summary>
        /// Does the work only when a trace is given and its cycle report has results; otherwise
        /// sData and results1 keep their earlier values. populateExecutionTables must run first
        /// because its table feeds ProcessSignalData. Exceptions from createResults or
        /// RefreshEventList are posted and not rethrown.
        /// </summary>
        public void _init(ChartRecorder.AnalysisCycle.ISampleTrace pTrace, AnalysisReportGroup pRpt, IDeviceApplication pIApp)
        {
            iApp = pIApp;
            tData = pTrace;
            rpt = pRpt;
            if (tData != null && tData.Cycle.Report.Results != null)
            {
                rpt.Results.Initialize(tData.Cycle.Report.Results);

                ITimedEventTable timedEventTable = populateExecutionTables();
                sData = Utilities.AnalysisTools.ProcessSignalData(tData.IsBoxcarAveraging, tData, timedEventTable);
                this.results1 = new float[this.sData.Length];

                try
                {
                    createResults();
                    rpt.RefreshEventList();
                }
                catch (Exception e)
                {
                    XPlatformInterconnect.PostException(e, true);
                }
            }
        }

        protected abstract bool autoScale(int resultsIndex);

        protected abstract ITimedEventTable populateExecutionTables();
        
        protected abstract void createResults();

        public abstract void UpdateCalibrationTable(AnalysisReportGroup source, IDeviceApplication iApp);

        #endregion
    }
}
