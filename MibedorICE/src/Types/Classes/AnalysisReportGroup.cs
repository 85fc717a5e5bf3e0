/*
 * Bundles one analysis result, its calibration table and its timed-event table, and merges their
 * events into one list ordered by Ticks. The first two constructors get compatible parts from the
 * application's sections and leave AllEvents empty. The third takes ready-made parts and builds
 * the list at once through Initialize. Read loads the three parts in the same order Write stores
 * them, then rebuilds the list in filtered mode.
 */
using Mibedor.ICE.Types.Interfaces;
using System.Collections.Generic;

namespace Mibedor.ICE.Types.Classes
{
    /// <summary>
    /// A grouping object for managing a group of related analysis, events, and calibration data
    /// </summary>
    internal class AnalysisReportGroup
    {
        public IDeviceApplication IApp;
        public IAnalysisResult Results;
        public IMoleComponentCalTable CalibrationTable;
        public ITimedEventTable TimedEventTable;
        public List<ITimedEvent> AllEvents;
        public bool IsFiltered;
        #region Methods
        public AnalysisReportGroup(IDeviceObject iObj)
        {
            IApp = iObj.App;
            // The three GenerateCompatible calls are wrapped in BeginUpdate and CancelUpdates;
            // AllEvents stays empty until Initialize, SetListMode or Read fills it.
            IApp.BeginUpdate();
            Results = ((IAnalysisResults)iObj.App[SectionCode.Result_Analysis]).GenerateCompatible(iObj);
            CalibrationTable = ((IMoleComponentCalTables)iObj.App[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(iObj);
            TimedEventTable = ((ITimedEventTables)iObj.App[SectionCode.Setup_Events_Analysis]).GenerateCompatible(iObj);
            AllEvents = new List<ITimedEvent>();
            IApp.CancelUpdates();
        }
        public AnalysisReportGroup(IDeviceApplication iApp, IDeviceObject iObj)
        {
            IApp = iApp;
            IApp.BeginUpdate();
            Results = ((IAnalysisResults)iApp[SectionCode.Result_Analysis]).GenerateCompatible(iObj);
            CalibrationTable = ((IMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(iObj);
            TimedEventTable = ((ITimedEventTables)iApp[SectionCode.Setup_Events_Analysis]).GenerateCompatible(iObj);
            AllEvents = new List<ITimedEvent>();
            IApp.CancelUpdates();
        }
        public AnalysisReportGroup(IDeviceApplication pIApp, IAnalysisResult res, IMoleComponentCalTable cal, ITimedEventTable evt)
        {
            IApp = pIApp;
            Initialize(res, cal, evt);
        }
        public void Initialize(IAnalysisResult ana, IMoleComponentCalTable cal, ITimedEventTable evt)
        {
            Results = ana;
            CalibrationTable = cal;
            TimedEventTable = evt;
            // Asks for filtered result events but leaves the IsFiltered field as it was.
            AllEvents = _getAllEvents(this, true);
        }
        public void SetListMode(bool isFiltered)
        {
            IsFiltered = isFiltered;
            AllEvents = _getAllEvents(this, isFiltered);
        }

        /// <summary>
        /// Starts from the event table's entries in their stored order, then inserts each result
        /// event before the first entry with strictly larger Ticks, so an event with equal Ticks
        /// goes after the existing one. For example, table ticks 10, 20, 30 and a result event at
        /// 20 give 10, 20, 20 (result), 30; a result event at 40 is appended.
        /// </summary>
        private static List<ITimedEvent> _getAllEvents(AnalysisReportGroup group, bool isFiltered)
        {
            List<ITimedEvent> ret = new List<ITimedEvent>();
            if (group.TimedEventTable != null)
            {
                // For class E devices whose table is a set of tables, the hybrid analysis found at
                // the result's CalibrationTableID selects the table by EventTableIndex; if either
                // lookup yields null, the group's own table is used.
                ITimedEventTable iEventTable = group.TimedEventTable;
                //check for class E events and get the correct event table
                if (group.IApp.Link.Class == DeviceClass.ClassE && group.TimedEventTable is ITimedEventTables)
                {
                    IHybridAnalyses iHybridAnalyses = group.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                    IHybridAnalysis iHybridAnalysis = iHybridAnalyses.Array[group.Results.CalibrationTableID];
                    if (iHybridAnalysis != null)
                    {
                        ITimedEventTable iSEventTable = ((ITimedEventTables)group.TimedEventTable).Array[iHybridAnalysis.EventTableIndex];
                        if (iSEventTable != null)
                            iEventTable = iSEventTable;
                    }
                }
                ret.AddRange(iEventTable.Array.ToArray());
            }
            if (group.Results != null)
            {
                // A null list from PublishEvents adds nothing, so the result is then just the
                // table events.
                List<ITimedEvent> List = group.Results.PublishEvents(isFiltered);
                if (List != null)
                {
                    for (int i = 0; i < List.Count; i++)
                    {
                        bool IsInserted = false;
                        for (int j = 0; j < ret.Count; j++)
                        {
                            if (List[i].Ticks < ret[j].Ticks)
                            {
                                ret.Insert(j, List[i]);
                                IsInserted = true;
                                break;
                            }
                        }
                        if (!IsInserted)
                            ret.Add(List[i]);
                    }
                }
            }
            return ret;
        }
        public void Read(System.IO.Stream stream)
        {
            // The parts are read in the same order Write stores them, since each one reads from
            // the stream's current position.
            Results.Read(stream);
            CalibrationTable.Read(stream);
            TimedEventTable.Read(stream);
            SetListMode(true);
        }
        public void Write(System.IO.Stream stream)
        {
            Results.Write(stream);
            CalibrationTable.Write(stream);
            TimedEventTable.Write(stream);
        }
        #endregion
    }
}
