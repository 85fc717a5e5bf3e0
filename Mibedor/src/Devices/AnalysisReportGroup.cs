/*
 * Bundles one analysis result with a calibration table and a timed event table for a device
 * application, and derives from them a single chronological event list. The first three
 * constructors build each part by calling GenerateCompatible on the matching collection inside a
 * begin/cancel update pair. The four-argument constructor keeps the given objects and goes through
 * Initialize. Events is rebuilt by RefreshEventList or Read, both via _getEvents, which takes the
 * timed table's events and merges in the events published by the result. Read and Write stream the
 * three parts in the same fixed order, so Read consumes exactly what Write produced.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.Devices
{
    public class AnalysisReportGroup
    {
        /// <summary>
        /// Device application the parts are generated from; its Link class decides the hybrid flags
        /// and the event table selection in _getEvents.
        /// </summary>
        public IDeviceApplication IApp;
        public IAnalysisResult Results;
        public IMoleComponentCalTable CalibrationTable;
        public ITimedEventTable TimedEventTable;
        /// <summary>
        /// Merged chronological list of timed and module events; after the first three constructors
        /// it stays this empty list until RefreshEventList or Read is called.
        /// </summary>
        public List<ITimedEvent> Events = new List<ITimedEvent>();

        /// <summary>
        /// True for ClassE and for every class the enum orders after it, since the test compares
        /// enum order.
        /// </summary>
        public bool IsHybrid
        {
            get { return (IApp.Link.Class >= DeviceClass.ClassE); }
        }

        public bool IsHybridFlex
        {
            get 
            { 
                // ClassE counts only from discovery major version 7 upward, e.g. ClassE with Major
                // 6 gives false and with Major 7 gives true; ClassF and later are always true.
                if ((IApp.Link.Class == DeviceClass.ClassE) && (IApp.DiscoveryInfo.Major >= 7))
                    return true;
                return (IApp.Link.Class >= DeviceClass.ClassF);
            }
        }
            

        /// <summary>
        /// Looks up the device object for the analysis result section, then makes a compatible
        /// result, calibration table and event table from the collections of that object's
        /// application.
        /// </summary>
        public AnalysisReportGroup(IDeviceApplication pIApp)
        {
            IApp = pIApp;
            IApp.BeginAppUpdate();
            IDeviceObject obj = IApp[SectionCode.Result_Analysis];
            Results = ((IAnalysisResults)obj.App[SectionCode.Result_Analysis]).GenerateCompatible(obj);
            CalibrationTable = ((IMoleComponentCalTables)obj.App[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(obj);
            TimedEventTable = ((ITimedEventTables)obj.App[SectionCode.Setup_Events_Analysis]).GenerateCompatible(obj);
            IApp.CancelAppUpdate();
        }

        /// <summary>
        /// Works like the application constructor but starts from a given device object and uses
        /// the BeginUpdate/CancelUpdates pair instead of the app-wide one.
        /// </summary>
        public AnalysisReportGroup(IDeviceObject iObj)
        {
            IApp = iObj.App;
            IApp.BeginUpdate();            
            Results = ((IAnalysisResults)iObj.App[SectionCode.Result_Analysis]).GenerateCompatible(iObj);
            CalibrationTable = ((IMoleComponentCalTables)iObj.App[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(iObj);
            TimedEventTable = ((ITimedEventTables)iObj.App[SectionCode.Setup_Events_Analysis]).GenerateCompatible(iObj);
            IApp.CancelUpdates();
        }

        /// <summary>
        /// Takes the collections from the given application but generates each part compatible with
        /// a separate device object.
        /// </summary>
        public AnalysisReportGroup(IDeviceApplication iApp, IDeviceObject iObj)
        {
            IApp = iApp;
            IApp.BeginUpdate();
            Results = ((IAnalysisResults)iApp[SectionCode.Result_Analysis]).GenerateCompatible(iObj);
            CalibrationTable = ((IMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(iObj);
            TimedEventTable = ((ITimedEventTables)iApp[SectionCode.Setup_Events_Analysis]).GenerateCompatible(iObj);
            IApp.CancelUpdates();
        }

        /// <summary>
        /// Create a snapshot from a complete group of objects, uses references.
        /// </summary>
        public AnalysisReportGroup(IDeviceApplication pIApp, IAnalysisResult res, IMoleComponentCalTable cal, ITimedEventTable evt)
        {
            // Initialize also fills Events from these parts, which the generating constructors do
            // not do.
            IApp = pIApp;
            Initialize(res, cal, evt);
        }

        /// <summary>
        /// Replaces all three parts and rebuilds Events at once, so the list always reflects the
        /// current tables after this call.
        /// </summary>
        public void Initialize(IAnalysisResult ana, IMoleComponentCalTable cal, ITimedEventTable evt)
        {
            Results = ana;
            CalibrationTable = cal;
            TimedEventTable = evt;
            RefreshEventList();
        }

        public void RefreshEventList()
        {
            Events = _getEvents(this);
        }

        /// <summary>
        /// Builds a fresh list instead of editing Events. Timed events go first in table order,
        /// then each module event from Results is slotted in by Ticks. The table's own event list
        /// is left unchanged because rawList is a separate list.
        /// </summary>
        private static List<ITimedEvent> _getEvents(AnalysisReportGroup group)
        {
            group.IApp.BeginAppUpdate();         

            // Add timed events
            List<ITimedEvent> rawList = new List<ITimedEvent>();

            if (group.TimedEventTable != null)
            {
                ITimedEventTable evtTable = group.TimedEventTable;

                // If SS-MD, and the analysis ID is known for the evt table, find the correct evt table.
                if ((group.IApp.Link.Class == DeviceClass.ClassE) && group.TimedEventTable is ITimedEventTables)
                {
                    // The analysis is looked up by the result's CalibrationTableID, and its
                    // TimedEventTableIndex picks a table from the collection; if either lookup
                    // yields null the group's own table is kept.
                    IHybridAnalyses anaTable = group.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                    IHybridAnalysis ana = anaTable.Array[group.Results.CalibrationTableID];
                    if (ana != null)
                    {
                        ITimedEventTable tableByAnaID = ((ITimedEventTables)group.TimedEventTable).Tables[ana.TimedEventTableIndex];
                        if (tableByAnaID != null)
                            evtTable = tableByAnaID;
                    }  
                }

                rawList.AddRange(evtTable.Events.ToArray());
            }   

            // Add module events      
            if (group.Results != null)
            {                
                List<ITimedEvent> moduleEvents = group.Results.PublishEvents();
                if (moduleEvents != null)
                {
                    for (int n = 0; n < moduleEvents.Count; n++)
                    {
                        // Insert chronologically
                        bool added =false;
                            
                        // Scans for the first event with strictly larger Ticks and inserts before
                        // it, so a module event with equal Ticks normally lands after all existing
                        // events of that tick; e.g. raw ticks 10, 20, 30 and a module event at 20
                        // put it between 20 and 30.
                        for (int c = 0; c < rawList.Count; c++)
                        {
                            if (moduleEvents[n].Ticks < rawList[c].Ticks)
                            {
                                rawList.Insert(c, moduleEvents[n]);
                                added = true;
                                break;
                            }
                            else if (moduleEvents[n].Ticks == rawList[c].Ticks) // For COL Port Style
                            {
                                // MD may have missing special events generated by
                                // the analysis engine. Let's try and insert it
                                // in the proper order...
                                if (c > 0)
                                {
                                    // On an equal tick, a ComponentStart goes right after a
                                    // PortASet event and a ComponentEnd right after a PortAReset;
                                    // e.g. raw A@10 (PortASet), B@10 and a ComponentStart@10 give
                                    // A, start, B. Index 0 is skipped because it has no
                                    // predecessor.
                                    switch ((edbAnalysisEventCode)moduleEvents[n].Code)
                                    {
                                        case edbAnalysisEventCode.ComponentStart:
                                            if (rawList[c - 1].Code == (ushort)edbSpeedSeqEventCode.PortASet)
                                            {
                                                rawList.Insert(c, moduleEvents[n]);
                                                added = true;
                                            }
                                            break;
                                        case edbAnalysisEventCode.ComponentEnd:
                                            if (rawList[c - 1].Code == (ushort)edbSpeedSeqEventCode.PortAReset)
                                            {
                                                rawList.Insert(c, moduleEvents[n]);
                                                added = true;
                                            }
                                            break;
                                    }
                                    if (added)
                                        break;
                                }
                            }
                        }
                        // A module event later than every raw event, or arriving when the raw list
                        // is empty, is appended at the end.
                        if (!added)
                            rawList.Add(moduleEvents[n]);
                    }
                }
            }

            // Closes the update bracket opened at the start of the method before returning the
            // list.
            group.IApp.CancelAppUpdate();
            return rawList;
        }

        /// <summary>
        /// Read from a stream (persistance). Also used for network streams.
        /// </summary>
        public void Read(Stream stream)
        {
            // Parts are read in the same order Write emits them; Events is rebuilt afterwards
            // because it is not part of the stream.
            Results.Read(stream);
            CalibrationTable.Read(stream);
            TimedEventTable.Read(stream);
            Events = _getEvents(this);
        }

        /// <summary>
        /// Write to a stream (persistance). Also used for network streams.
        /// </summary>
        public void Write(Stream stream)
        {
            // Events is not written, since Read derives it again from the three parts.
            Results.Write(stream);
            CalibrationTable.Write(stream);
            TimedEventTable.Write(stream);
        }
    }
}
