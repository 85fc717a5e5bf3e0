/*
 * Models the GC's analysis and calibration results as fixed-size device records. Each
 * AnalysisRecord holds a run header and up to MAX_PIVOT_ITEMS PeakTCD peaks, and AnalysisResults
 * and CalibrationInstResults are sections that hold a counted array of such records. A peak turns
 * its raw height or area into a component amount against a calibration entry, removing a sloped
 * baseline when asked. It also publishes its start, maximum and stop as timed events. Records are
 * filled from a live result through the Initialize overloads, which empty the peak array, or from
 * calibration table changes through GenerateResult. The Sz constants give the byte layouts that
 * the AccessSize overrides multiply by the record count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC.GC
{
    internal partial class Rev8
    {
        /// <summary>
        /// One detector peak of an analysis: the peak's start, maximum and stop, its height and
        /// area, and the component (pivot) it was matched to.
        /// </summary>
        private class PeakTCD : DeviceObject, IAnalysisResultItemTCD, ICalibrationResultItemTCD
        {
            /// <summary>
            /// A start, maximum or stop marker of a peak, shown in the event list.
            /// </summary>
            private class PeakEvent : DeviceObject, ITimedEvent
            {
                private byte code;
                private int ticks;
                private string name;

                public byte Code { get { return code; } set { code = value; } }
                /// <summary>
                /// TicksText and SensorIndex ignore writes, so a marker's time can only be changed
                /// through Ticks.
                /// </summary>
                public string TicksText { get { return DTAnalysisTicks15.Format(ticks); } set { } }
                public int SensorIndex { get { return 0; } set { } }
                public int Ticks { get { return ticks; } set { ticks = value; } }
                /// <summary>
                /// Every marker reports itself as valid and filtered; PublishEvents creates markers
                /// only for valid peaks.
                /// </summary>
                public bool IsValid { get { return true; } }
                public bool IsFiltered { get { return true; } }

                /// <summary>
                /// The base gets object id -1, offset 0, index -1 and no field info, rather than
                /// the values a device array slot would pass.
                /// </summary>
                public PeakEvent(IDeviceObject pIObj, byte pCode, int pTicks, string pName)
                    : base(pIObj, -1, 0, -1, null)
                {
                    code = pCode;
                    ticks = pTicks;
                    name = pName;
                }
                public override string ObjectName
                {
                    // Prefixes the owning peak's name, e.g. "Peak #3 Max. @ " and the time, when
                    // the peak has no pivot name.
                    get { return string.Format("{0} {1} @ {2}", Parent.ObjectName, name, TicksText); }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// Byte size of one peak, the field widths summed in declaration order: four one-byte
            /// fields, five 2-byte tick values, five 4-byte values and the 8-byte area, 42 bytes in
            /// all.
            /// </summary>
            internal const int Sz = 4 + (5 * 2) + (5 * 4) + 8;

            [ObjectID(170)]
            [CrossReference(SectionCode.Setup_Pivot_Table)]
            DTByte pivotID;
            DTByte calTableID;
            DTEnum<edbItemsStateTCD> state;
            DTByte spare;
            [ObjectID(540)]
            DTAnalysisTicks15 startTm;
            [ObjectID(541)]
            DTAnalysisTicks15 maxTm;
            [ObjectID(542)]
            DTAnalysisTicks15 stopTm;
            /// <summary>
            /// The retention times of the matched component before and after a calibration.
            /// </summary>
            DTAnalysisTicks15 oldRT;
            DTAnalysisTicks15 newRT;
            DTInt32 startVl;
            DTInt32 stopVl;
            DTInt32 rawHeight;
            /// <summary>
            /// The response factors of the matched component before and after a calibration.
            /// </summary>
            DTSingle oldFactor;
            DTSingle newFactor;
            DTInt64 rawArea;

            /// <summary>
            /// A state of Invalid or a raw state of 0 makes the peak invalid, so a zeroed slot
            /// yields no events, no info line and an amount of 0.
            /// </summary>
            public bool IsValid { get { return state.Value != edbItemsStateTCD.Invalid && (byte)state.Value != 0; } }
            public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } }
            public int SensorID { get { return 0; } }
            /// <summary>
            /// The setter casts to byte, so values above 255 keep only their low byte, e.g. 256 is
            /// stored as 0.
            /// </summary>
            public int PivotID { get { return pivotID.Value; } set { pivotID.Value = (byte)value; } }
            public int CalibrationTableID { get { return calTableID.Value; } set { calTableID.Value = (byte)value; } }
            /// <summary>
            /// The item id reads the pivot id, so calibration items are found by pivot; writes are
            /// ignored.
            /// </summary>
            public int CalibrationTableItemID { get { return pivotID.Value; } set { } }

            public edbItemsStateTCD State { get { return state.Value; } set { state.Value = value; } }
            public ushort StartTm { get { return startTm.Value; } set { startTm.Value = value; } }
            public int StartVl { get { return startVl.Value; } set { startVl.Value = value; } }
            public ushort MaxTm { get { return maxTm.Value; } set { maxTm.Value = value; } }
            /// <summary>
            /// Text form of the height, written through Translate; BitHeight below exposes the same
            /// field as a number.
            /// </summary>
            public string RawHeight { get { return rawHeight.Text; } set { rawHeight.Translate(value); } }
            public ushort StopTm { get { return stopTm.Value; } set { stopTm.Value = value; } }
            public int StopVl { get { return stopVl.Value; } set { stopVl.Value = value; } }
            public long RawArea { get { return rawArea.Value; } set { rawArea.Value = value; } }
            public int BitHeight { get { return rawHeight.Value; } set { rawHeight.Value = value; } }

            public float OldFactor { get { return oldFactor.Value; } set { oldFactor.Value = value; } }
            public float NewFactor { get { return newFactor.Value; } set { newFactor.Value = value; } }
            public ushort OldRT { get { return oldRT.Value; } set { oldRT.Value = value; } }
            public ushort NewRT { get { return newRT.Value; } set { newRT.Value = value; } }

            public PeakTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { }

            /// <summary>
            /// Height or area of the peak, as the analysis method says, after the baseline removal.
            /// </summary>
            public long GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal)
            {
                // The uncorrected height and area are used unless slope removal is requested.
                int h = rawHeight.Value;
                long a = rawArea.Value;
                // Only Slope removal changes the values; every other baseline method keeps the raw
                // figures.
                if (removal == edbBaselineMethod.Slope)
                {
                    h = _heightCorrectionToSlope(this);
                    a = _areaCorrectionToSlope(this);
                }
                // Height and FixedHeight select the height; any other method falls through to the
                // area.
                switch (method)
                {
                    case edbAnalyticalMethod.Height:
                    case edbAnalyticalMethod.FixedHeight:
                        return h;
                }
                return a;
            }

            /// <summary>
            /// The component amount: the raw value divided by the response factor plus the
            /// offset, or 0 when the peak is below the cutoff height.
            /// </summary>
            public float GetComponentValue(IMoleComponentCalItem calItem)
            {
                IMoleComponentCalItemTCD tcd = calItem as IMoleComponentCalItemTCD;
                // A calibration item that is not a TCD item, or an invalid peak, returns 0 without
                // reaching the calculation.
                if (tcd == null || !IsValid) return 0f;
                double ret = GetRawValue(tcd.AnalysisMethod.Value, tcd.BaselineRemovalMethod.Value);
                // The cutoff is tested against the uncorrected raw height, even when the area or a
                // slope-corrected height is reported. A cutoff of 0 or less turns the test off.
                // E.g. cutoff 200 with raw height 150 forces the value to 0.
                if (tcd.Cutoff > 0 && rawHeight.Value < tcd.Cutoff)
                    ret = 0.0;
                // A cut-off peak still passes through CalculateComponentDiv with 0 as its value.
                return Miscellaneous.CalculateComponentDiv(ret, calItem);
            }

            public void PublishEvents(List<ITimedEvent> list)
            {
                // Valid peaks add three markers in start, max, stop order, each with its own event
                // code.
                if (IsValid)
                {
                    list.Add(new PeakEvent(this, 240, startTm.Value, "Start"));
                    list.Add(new PeakEvent(this, 242, maxTm.Value, "Max."));
                    list.Add(new PeakEvent(this, 241, stopTm.Value, "Stop"));
                }
            }

            public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
            {
                // Only the maximum time is compared, and both bounds are inclusive, so a maximum
                // at 300 is listed for the range 300 to 300.
                if (IsValid && maxTm.Value >= minTimeIndex && maxTm.Value <= maxTimeIndex)
                    list.Add(string.Format("{0} @ {1}: {2} / {3}", ObjectName, DTAnalysisTicks15.Format(maxTm.Value), rawHeight.Value, rawArea.Value));
            }

            public string[] GetRawDataHeaders()
            {
                // The headers follow the column order of PublishRawData; the three time headers
                // come from the language table.
                return new string[] { Language.Name(540, App), Language.Name(541, App), Language.Name(542, App), "Height", "Area" };
            }

            public string[] PublishRawData()
            {
                return new string[] { startTm.Text, maxTm.Text, stopTm.Text, rawHeight.Value.ToString(), rawArea.Value.ToString() };
            }

            public override string ObjectName
            {
                get
                {
                    // An invalid peak, a pivot id of 0xFF or a pivot without a name falls back to
                    // the one-based ordinal, so the first slot reads "Peak #1".
                    string str = IsValid && pivotID.Value != 0xFF ? App.GetPivotName(pivotID.Value) : null;
                    return str ?? string.Format("Peak #{0}", Ordinal + 1);
                }
            }
            public override string ToString()
            {
                return ObjectName;
            }

            /// <summary>
            /// Removes the baseline triangle under the line from the start to the stop value; the
            /// area does not go below 0.
            /// </summary>
            private static long _areaCorrectionToSlope(PeakTCD pk)
            {
                // Span in ticks; with start 100 and stop 160, t is 60.
                long t = (long)(pk.stopTm.Value - pk.startTm.Value);
                int l = Math.Min(pk.startVl.Value, pk.stopVl.Value);
                int h = Math.Max(pk.startVl.Value, pk.stopVl.Value);
                // (h - l) / 2 is integer division done before the multiply, so an odd rise loses
                // half a unit per tick. E.g. end values 1000 and 1300 over 60 ticks remove 150 *
                // 60 = 9000, turning an area of 50000 into 41000. Only the triangle above the
                // lower end value is taken off.
                long result = pk.rawArea.Value - ((h - l) / 2) * t;
                // Clamped to 0 when the triangle is larger than the area.
                return result < 0 ? 0 : result;
            }

            /// <summary>
            /// The height above the baseline at the peak maximum; 0 when the stop is not after the
            /// start.
            /// </summary>
            private static int _heightCorrectionToSlope(PeakTCD pk)
            {
                int t = pk.stopTm.Value - pk.startTm.Value;
                // Keeps the slope division away from a zero or negative span.
                if (t <= 0) return 0;
                // Integer slope per tick, truncated toward zero, so a rise smaller than the span
                // gives 0. E.g. 1000 to 1300 over 60 ticks gives 5.
                int m = (pk.stopVl.Value - pk.startVl.Value) / t;
                // Baseline value at the maximum: with the maximum at tick 130, 5 * 30 + 1000 =
                // 1150.
                int vl = m * (pk.maxTm.Value - pk.startTm.Value) + pk.startVl.Value;
                // The raw height stands above the lower end value; swapping that for the baseline
                // gives 5000 + 1000 - 1150 = 4850 for a raw height of 5000.
                return pk.rawHeight.Value + Math.Min(pk.startVl.Value, pk.stopVl.Value) - vl;
            }
        }

        /// <summary>
        /// One analysis record: the header of the run and its detector peaks.
        /// </summary>
        private class AnalysisRecord : DeviceObject, ICalibrationResult
        {
            /// <summary>
            /// Byte size of a record: a 16-byte header, the 4-byte peak count, then room for
            /// MAX_PIVOT_ITEMS peaks, whether or not they are used.
            /// </summary>
            internal const int Sz = 16 + 4 + (PeakTCD.Sz * MAX_PIVOT_ITEMS);

            [ObjectID(188)]
            DTByte calTableID;
            [ObjectID(189)]
            DTByte streamID;
            [ObjectID(190)]
            DTByte runCount;
            [ObjectID(191)]
            DTByte runIndex;
            [ObjectID(192)]
            DTTimestamp timestamp;
            [ObjectID(193)]
            DTAnalysisTicks15 analysisLength;
            [ObjectID(185)]
            DTByte runEvent;
            /// <summary>
            /// Bit 0: the record is the final report of a calibration; bit 1: the calibration
            /// passed.
            /// </summary>
            DTByte calFlags;
            DTUInt32 eventCode;
            [ObjectID(364)]
            [DeviceArray(typeof(PeakTCD), MAX_PIVOT_ITEMS, CountSerializationType.Count, true, false)]
            [CrossReference(SectionCode.Setup_Pivot_Table)]
            DTArray<IAnalysisResultItem> items;

            public uint Timestamp { get { return timestamp.RawValue; } }
            public byte TSFrac { get { return 0; } }
            public DateTime StartedAt { get { return timestamp.Value; } }
            /// <summary>
            /// The end time is the start plus the analysis length in ticks.
            /// </summary>
            public DateTime EndedAt { get { return timestamp.DeltaTime(analysisLength); } }
            public byte CalibrationTableID { get { return calTableID.Value; } }
            public byte StreamID { get { return streamID.Value; } }
            public byte TotalRuns { get { return runCount.Value; } }
            public byte RunIndex { get { return runIndex.Value; } }
            public byte RunEvent { get { return runEvent.Value; } }
            public uint CycleSeconds { get { return analysisLength.UInt16Seconds; } }
            /// <summary>
            /// Valid only with a valid timestamp and a stream id below MAX_STREAM_ITEMS.
            /// </summary>
            public bool IsValid { get { return timestamp.IsValid && streamID.Value < MAX_STREAM_ITEMS; } }
            public TDeviceArray<IAnalysisResultItem> Array { get { return items; } }

            public bool IsFinal { get { return (calFlags.Value & 1) != 0; } }
            public bool Pass { get { return (calFlags.Value & 2) != 0; } }
            public uint EventCode { get { return eventCode.Value; } }

            public AnalysisRecord(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { }

            /// <summary>
            /// Gathers the markers of all peaks in array order, not sorted by time; invalid peaks
            /// add none.
            /// </summary>
            public List<ITimedEvent> PublishEvents()
            {
                List<ITimedEvent> list = new List<ITimedEvent>();
                for (int i = 0; i < items.Count; i++)
                    items[i].PublishEvents(list);
                return list;
            }

            public string[] GetInfo(int minIndex, int maxIndex)
            {
                List<string> list = new List<string>();
                for (int i = 0; i < items.Count; i++)
                    items[i].GetInfoAtTime(list, minIndex, maxIndex);
                // Returns null rather than an empty array when no peak's maximum falls in the
                // range.
                return list.Count > 0 ? list.ToArray() : null;
            }

            /// <summary>
            /// Changes only the start time; the length, ids and peaks are left as they are.
            /// </summary>
            public void SetStartTime(uint pTimestamp)
            {
                timestamp.RawValue = pTimestamp;
            }

            public void Initialize(IAnalysisResult iRes)
            {
                // Seconds are turned back into ticks by multiplying by 15, e.g. 120 s gives 1800
                // ticks. The ushort cast wraps lengths above 4369 s.
                Initialize(iRes.Timestamp, iRes.CalibrationTableID, iRes.StreamID, iRes.TotalRuns, iRes.RunIndex, (ushort)(iRes.CycleSeconds * 15));
                // The run event is set after the shared Initialize, which leaves it untouched.
                runEvent.Value = iRes.RunEvent;
            }

            public void Initialize(ICoreResults iRes)
            {
                // The length is taken directly from the core tick count, with no conversion.
                Initialize(iRes.Timestamp, iRes.CurrentCalTbl, iRes.CurrentStream, iRes.CurrentStreamRunTotal, iRes.CurrentStreamRunCount, iRes.TotalTicks.Value);
                runEvent.Value = iRes.CurrentStreamEventType;
            }

            public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
            {
                timestamp.RawValue = startAt;
                calTableID.Value = calTblID;
                streamID.Value = strID;
                runCount.Value = totRuns;
                runIndex.Value = runIdx;
                analysisLength.Value = ticks;
                // Setting the peak count to 0 empties the record; calFlags and eventCode are not
                // reset here.
                items.Count = 0;
            }

            /// <summary>
            /// Builds the calibration result from the calibration table changes: one item per
            /// changed component, with its old and new response factor and retention time.
            /// </summary>
            public void GenerateResult(CalTableItemChangeRecord[] changes)
            {
                // Starts from an empty array, so any earlier peaks are discarded.
                items.Count = 0;
                // Stops at the array's capacity; changes beyond items.Length are dropped.
                for (int i = 0; i < changes.Length && items.Count < items.Length; i++)
                {
                    // Only the pivot, table, factors, retention times and state are written; the
                    // times, values and area of the new slot are not set here.
                    PeakTCD pk = items.Add() as PeakTCD;
                    pk.PivotID = changes[i].ComponentPivot;
                    pk.CalibrationTableID = changes[i].CalibrationTableOrdinal;
                    pk.OldFactor = (float)changes[i].OldFactor;
                    pk.NewFactor = (float)changes[i].NewFactor;
                    pk.OldRT = (ushort)changes[i].OldRetentionTime;
                    pk.NewRT = (ushort)changes[i].NewRetentionTime;
                    pk.State = edbItemsStateTCD.Processed;
                }
            }

            public override string ObjectName
            {
                get { return string.Format("{0} #{1}", Language.Name(565, App), Ordinal + 1); }
            }
        }

        /// <summary>
        /// The stored analyses, read from the analysis archive.
        /// </summary>
        private class AnalysisResults : DeviceSection, IAnalysisResults
        {
            /// <summary>
            /// Sz covers only the section's 4-byte record count; the records are sized through
            /// AccessSize.
            /// </summary>
            internal const int Sz = 4;

            [ObjectID(355), DeviceArray(typeof(AnalysisRecord), 0, CountSerializationType.Count, true, false), InheritLvlUp]
            DTArray<IAnalysisResult> items;

            public ReportDocumentType ReportType { get { return ReportDocumentType.Analysis; } }
            public TDeviceArray<IAnalysisResult> Array { get { return items; } }

            public AnalysisResults(IDeviceApplication pIApp, int numCapture)
                : base(pIApp, 241, SectionCode.Result_Analysis, 37u, 0)
            {
                // The array starts with numCapture records; CreateResultsCollection limits this
                // count to the archive size.
                items.Count = numCapture;
            }

            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                // Makes a detached record with the section's object id 241, outside this section's
                // array.
                return new AnalysisRecord(iObj, 241, 0, -1, null);
            }

            public override ushort AccessSize(int recordCount)
            {
                // Record count times the record size, cast to ushort, so a large count wraps.
                return (ushort)(recordCount * AnalysisRecord.Sz);
            }
        }

        /// <summary>
        /// Calibration results: the live result of the running calibration, or the records of a
        /// calibration results archive.
        /// </summary>
        private class CalibrationInstResults : DeviceSection, IAnalysisResults
        {
            internal const int Sz = 4;

            [ObjectID(242), DeviceArray(typeof(AnalysisRecord), 0, CountSerializationType.Count, true, false), InheritLvlUp]
            DTArray<IAnalysisResult> items;

            public ReportDocumentType ReportType { get { return ReportDocumentType.Calibration; } }
            public TDeviceArray<IAnalysisResult> Array { get { return items; } }

            /// <summary>
            /// Defaults to the live calibration result with a single record.
            /// </summary>
            public CalibrationInstResults(IDeviceApplication pIApp)
                : this(pIApp, OSAccessCode.Device_Calibration_Result, 1)
            {
            }

            public CalibrationInstResults(IDeviceApplication pIApp, OSAccessCode oCode, int numCapture)
                : base(pIApp, 242, SectionCode.Results_Calibration, (uint)oCode, 0)
            {
                // No limit is applied here; the archive overload of CreateResultsCollection passes
                // its count straight through.
                items.Count = numCapture;
            }

            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                // Detached record with object id 242, the same id as this section.
                return new AnalysisRecord(iObj, 242, 0, -1, null);
            }

            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(recordCount * AnalysisRecord.Sz);
            }
        }
    }
}
