/*
 * Creates and removes paired analysis and stream entries in a device application's setup sections.
 * CreateStream, for ClassE-or-later devices, appends an analysis, grows the stream array until it
 * has a slot at the analysis ordinal, and fills both with defaults. It also links the cycle time
 * to event code 103 in the first timed-event table, adding that event when absent, and ties the
 * lock and unlock setpoints to a variable named "AnlzrSafeLock" when one is found. RemoveStream
 * deletes entries and renumbers the traps of the remaining analyses, Finalize copies stream names
 * onto analyses, and FmVersionClass supplies the version threshold.
 */
using System;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Temporarily create a GC stream outside of the XFCT so device setup can reference the stream.
    /// </summary>
    internal sealed class GCStreamGen
    {
        /// <summary>
        /// Create a GC stream and assign it to an deviceapp (not update yet).
        /// </summary>
        /// <param name="iApp"></param>
        /// <returns>null if device has no stream available.</returns>
        public static IProductStream CreateStream(IDeviceApplication iApp)
        {
            // Null comes back for a null app, a device class below ClassE, an added item that
            // isn't an IHybridAnalysis, or a slot that isn't an IHybridProductStream.
            if (iApp != null)
            {
                // Compares DeviceClass enum values, so any class whose value is at or above ClassE
                // passes.
                if (iApp.Link.Class >= FmVersionClass.Version270)
                {
                    var iha = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

                    var ha = iha.Array.Add() as IHybridAnalysis;
                    if (ha != null)
                    {
                        var ihStreams = iApp[SectionCode.Setup_Streams] as IProductStreams;

                        // extend list
                        while (ihStreams.Array.Count <= ha.Ordinal)
                            ihStreams.Array.Add();

                        // After the loop the stream array holds at least Ordinal + 1 items; for
                        // example, analysis ordinal 3 with 2 existing streams adds two streams so
                        // that slot 3 exists.
                        var ps = ihStreams.Array.GetAbsItem(ha.Ordinal) as IHybridProductStream;

                        // From here on, the analysis and stream are paired by ordinal: both are
                        // named "Stream #n" with n = ordinal + 1 (ordinal 0 gives "Stream #1"),
                        // and TargetStream points the analysis at the stream.
                        if (ps != null)
                        {
                            // Lock and unlock conditions are cleared and every wait-for trap is
                            // invalidated, so the new analysis starts with no conditions; the lock
                            // values are set again below only when the safety variable is found.
                            ha.LockSetpoint = null;
                            ha.LockValue = null;
                            ha.LockEval = edbSetpointEvaluation.None;
                            ha.UnlockSetpoint = null;
                            ha.UnlockValue = null;
                            ha.UnlockEval = edbSetpointEvaluation.None;
                            for (int i = 0; i < ha.WaitFor.Length; i++)
                            {
                                ha.WaitFor[i].Invalidate();
                            }

                            // common to stream and analyses
                            ha.Name = ps.Name = string.Format("Stream #{0}", ha.Ordinal + 1);

                            // defaults for the stream gathered from a Photon D4 XFCT
                            ha.TargetStream = (byte)ha.Ordinal;
                            ha.Channel = edbAnalysisChannel.Virtual1;
                            // This value is replaced further down, once the timed-event tables
                            // have been checked.
                            ha.TimedEventTableIndex = 0xFF;
                            ha.PurgeOutputs = 0;
                            ha.TelemOutputs = 0;

                            ps.StrType = edbProductStreamType.Process;
                            // Purge time, like cycle time below, is stored as text.
                            ps.PurgeTime = "10";
                            ps.CtrlSweep = 0;
                            ps.CtrlTelem = 0;

                            ps.Normalize = true;
                            ps.TemperatureStd = 25.0f;
                            ps.TemperatureBase = 15.5556f;
                            ps.PressureBase = 101.325f;

                            // Turn on all fields.
                            ps.CalculationFlags = uint.MaxValue;
                            // Only for the "ISO" option code is the stream treated as an ISO
                            // stream, and its extended 64-bit flag word is also set to all ones.
                            if (iApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                            {
                                var isoPS = ps as IHybridISOProductStream;
                                isoPS.CalculationFlagsX = ulong.MaxValue;
                            }
                            // Link cycle time event to Events_Analysis table
                            var etables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                            // Table 0 is used when any table exists; with none the index is 0xFF
                            // and no table is looked up.
                            ha.TimedEventTableIndex = (byte)((etables.Tables.Count > 0) ? 0 : 0xFF);
                            // TargetStream is set again, now from the stream's own ordinal.
                            ha.TargetStream = (byte)ps.Ordinal;
                            // et is table 0 when any table exists, and null otherwise.
                            var et = (etables.Tables.Count > 0) ? etables.Tables[ha.TimedEventTableIndex] : null;
                            var valid = false;
                            // The loop doesn't break, so when several events carry code 103, the
                            // ticks of the last one become the cycle time.
                            for (int i = 0; et != null && i < et.Events.Count; ++i)
                            {
                                var e1 = et.Events[i];
                                if (e1.Code == 103)
                                {
                                    ha.CycleTime = e1.TicksText;
                                    valid = true;
                                }
                            }
                            // Without a code-103 event, the cycle time defaults to "300"; when a
                            // table exists, a code-103 event with the same ticks is appended so
                            // the table and the analysis agree, and with no table only the
                            // analysis gets the default.
                            if (!valid)
                            {
                                ha.CycleTime = "300"; // 5 minutes
                                if (et != null)
                                {
                                    var e1 = et.Events.Add() as ITimedEvent;
                                    e1.Code = 103;
                                    e1.TicksText = "300";
                                }
                            }

                            // Find discrete output ordinal and safety lock system variable.
                            var iDO = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                            var iRoot = iApp[SectionCode.Results_Core_System] as ICoreResultsE;
                            IVariableAttribute iSafetyAttr = null;
                            int safetyIndex;
                            // Looks for the discrete output named "AnlzrSafeLock"; the variable
                            // attribute itself comes from the core results search below.
                            for (int i = 0; i < iDO.DiscreteOutputs.Count; ++i)
                            {
                                var d1 = iDO.DiscreteOutputs[i];
                                if (d1.Name == "AnlzrSafeLock")
                                {
                                    safetyIndex = i;
                                    break;
                                }
                            }
                            // The search looks for the active core-results child with ObjectID 67
                            // named "Discrete Outputs"; it needs at least 33 children, because
                            // child 32 is read first.
                            var roots = iRoot.GetActiveChildren();
                            for (int i = 0; i < roots.Length; ++i)
                            {
                                if (roots[i].ObjectID == 67
                                    && roots[i].ObjectName == "Discrete Outputs")
                                {
                                    var d = roots[i].Children[32];
                                    iSafetyAttr = iApp.CreateVariableAttribute(iRoot.Section, d);
                                    // Child 32's attribute is kept when that child has the
                                    // expected name; otherwise the first child with that name
                                    // replaces it, and if none has it, iSafetyAttr still refers to
                                    // child 32.
                                    if (d.ObjectName != "AnlzrSafeLock")
                                    {
                                        for (int j = 0; j < roots[i].Children.Length; ++j)
                                        {
                                            if (roots[i].Children[j].ObjectName == "AnlzrSafeLock")
                                            {
                                                d = roots[i].Children[j];
                                                iSafetyAttr = iApp.CreateVariableAttribute(iRoot.Section, d);
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                            // The analysis locks while the safety variable is >= 1.0 and unlocks
                            // while it is <= 0.0; both setpoints use the FixedFloat attribute and
                            // a locator produced by Serialization.ConvertToUInt from the float.
                            if (iSafetyAttr != null)
                            {
                                ha.LockValue = iSafetyAttr;
                                ha.LockEval = edbSetpointEvaluation.GreaterThanOrEqual;
                                ha.LockSetpoint.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                                ha.LockSetpoint.Locator = Serialization.ConvertToUInt(1.0f);

                                ha.UnlockValue = iSafetyAttr;
                                ha.UnlockEval = edbSetpointEvaluation.LessThanOrEqual;
                                ha.UnlockSetpoint.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                                ha.UnlockSetpoint.Locator = Serialization.ConvertToUInt(0.0f);
                            }
                            return ps;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Remove a Hybrid stream by analysis index.
        /// </summary>
        /// <param name="iApp"></param>
        /// <param name="analysisIndex">zero or greater and less than analysis array count</param>
        /// <returns>analysis index, or -1 if none exist</returns>
        public static int RemoveStream(IDeviceApplication iApp, int analysisIndex)
        {
            // Returns -1 only for a null app, a class below ClassE or a negative index; otherwise
            // it returns analysisIndex, even when the entry there isn't an IHybridAnalysis and
            // nothing is removed.
            if (iApp != null
                && iApp.Link.Class >= FmVersionClass.Version270
                && analysisIndex >= 0
                )
            {
                var iha = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                var ha = iha.Array[analysisIndex] as IHybridAnalysis;
                if (ha != null)
                {
                    var ihStreams = iApp[SectionCode.Setup_Streams] as IProductStreams;
                    // The slot at the analysis ordinal must be an IHybridProductStream for the
                    // stream at analysisIndex to be removed; the analysis itself is removed either
                    // way.
                    var ps = ihStreams.Array.GetAbsItem(ha.Ordinal) as IHybridProductStream;
                    if (ps != null)
                        ihStreams.Array.RemoveAt(analysisIndex);
                    iha.Array.RemoveAt(analysisIndex);

                    // update analysis trap indexes
                    for (int i = 0; i < iha.Array.Count; i++)
                        if (iha.Array[i].WaitFor[0].EventFlagGenerator != null)
                            iha.Array[i].WaitFor[0].EventFlagGenerator.IndexOf = (byte)i;
                }
                return analysisIndex;
            }
            return -1;
        }

        /// <summary>
        /// Finalize the GC streams after the eventtrap and application streams are set up.
        /// </summary>
        /// <param name="iApp"></param>
        public static void Finalize(IDeviceApplication iApp)
        {
            var Analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            var Streams = iApp[SectionCode.Setup_Streams] as IProductStreams;

            // Names are copied pairwise up to the shorter array; for example, with 3 analyses and
            // 2 streams only the first two analyses are renamed.
            int min = Math.Min(Analyses.Array.Count, Streams.Array.Count);
            for (int i = 0; i < min; ++i)
                Analyses.Array[i].Name = Streams.Array[i].Name; // ensure streams and analyses have matching names
        }

        /// <summary>
        ///  Loads the Calibration Table Set Index of a Stream.
        /// </summary>
        /// <remarks>
        /// Ensure that a MCTS has be setup with (at least 1) table to use.
        /// </remarks>
        public static void SetStreamCalibrationTableIndex(IDeviceApplication iApp, int analysisIndex, int calTableIndex)
        {
            // Acts only for a non-null app of class ClassE or above with non-negative indices; the
            // slot at the analysis ordinal must be an IHybridProductStream, because ps is used
            // without a check.
            if (iApp != null
                && iApp.Link.Class >= FmVersionClass.Version270
                && analysisIndex >= 0
                && calTableIndex >= 0)
            {
                var iha = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                var ha = iha.Array[analysisIndex] as IHybridAnalysis;
                if (ha != null)
                {
                    // TargetStream is the only field written here: first the analysis ordinal,
                    // then the ordinal of the stream found in that slot.
                    ha.TargetStream = (byte)ha.Ordinal;
                    var ihStreams = iApp[SectionCode.Setup_Streams] as IProductStreams;
                    var ps = ihStreams.Array.GetAbsItem(ha.Ordinal) as IHybridProductStream;
                    var hmc = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    ha.TargetStream = (byte)ps.Ordinal;
                }
            }
        }

        /// <summary>
        /// Locate default continuous event.
        /// </summary>
        /// <param name="iApp"></param>
        /// <returns>-1 if continuous is not setup.</returns>
        private static int _findContinuousEventIndex(IDeviceApplication iApp)
        {
            // Returns the position of the first monitored event classified Continuous; it returns
            // -1 when the section isn't an IMonitoredEvents or no event matches.
            var iSEs = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            if (iSEs != null)
            {
                for (int i = 0; i < iSEs.Array.Count; ++i)
                    if (iSEs.Array[i].Event == DeviceEvents.edbClassification.Continuous)
                        return i;
            }
            return -1;  // not set up
        }
    }
    /// <summary>
    /// Firmware generations by device class: hybrid analyses and streams came with the ClassE
    /// firmware (version 2.70).
    /// </summary>
    internal static class FmVersionClass
    {
        /// <summary>
        /// The CreateStream, RemoveStream and SetStreamCalibrationTableIndex methods test
        /// iApp.Link.Class with &gt;= against this value.
        /// </summary>
        public const DeviceClass Version270 = DeviceClass.ClassE;
    }
}
