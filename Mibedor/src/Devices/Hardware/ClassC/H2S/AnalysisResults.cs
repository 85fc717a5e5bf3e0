/*
 * Models the device's analysis results section as a counted array of fixed-size records, each read
 * and written field by field in device order. A record holds a header (calibration table, stream,
 * run count and index, start timestamp, length in ticks, and one byte packing the motor sensor
 * index with the run event), three motor sensor values, two calibration items and two runtime
 * components. A record can be filled from another result, from core results or from raw header
 * values, and each of these paths ends by resetting the calibration and component items through
 * _initialize. Events and info text come from the runtime components, and the pivot ID decides
 * whether a component is flagged or skipped.
 */
using Mibedor.Devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        /// <summary>
        /// The section's records live in items. The constructor fills the array, and
        /// GenerateCompatible makes records that stand outside it.
        /// </summary>
        private class AnalysisResults : DeviceSection, IAnalysisResults
        {
            #region IAnalysisResults
            #region Record
            /// <summary>
            /// One 124-byte analysis record. It holds header bytes, a timestamp, the motor sensor
            /// values, two calibration items and two sensor items.
            /// </summary>
            public class Record : DeviceObject, IAnalysisResultPD
            {
                #region IAnalysisResultPD
                /// <summary>
                /// This must equal the bytes that Read consumes. CalibrationResults.Record
                /// subtracts it to size its trailing block, and AccessSize repeats 124 as a
                /// literal, so both must change with it.
                /// </summary>
                internal const int Sz = 124;
                #region iocs
                [ObjectID(188)] public DTByte calTableID;
                [ObjectID(189)] public DTByte streamID;
                [ObjectID(190)] public DTByte runCount;
                [ObjectID(191)] public DTByte runIndex;
                [ObjectID(192)] public DTTimestamp timestamp;
                [ObjectID(193)] public DTAnalysisTicks15 analysisLength;
                /// <summary>
                /// This field has no ObjectID attribute. IsValid still requires it to be at most 2,
                /// matching the two fixed entries in rawData.
                /// </summary>
                public DTByte totalComponents;
                /// <summary>
                /// RunEvent and SensorIndexOfMotorMonitor share this byte. Each setter masks out
                /// only its own bits, so setting one leaves the other unchanged.
                /// </summary>
                [ObjectID(185)] public DTByte tapeSenseAndEvent;
                [ObjectID(376), SensorValue(edbSensorSelection.Primary)] public DTSingle sensorInitVl;
                [ObjectID(377), SensorValue(edbSensorSelection.Primary)] public DTSingle sensorTermVl;
                [ObjectID(378), SensorValue(edbSensorSelection.Primary)] public DTSingle sensorDeltaVl;

                /// <summary>
                /// Two calibration items, one per sensor, with no serialized count. The record's
                /// size therefore stays fixed whatever their contents.
                /// </summary>
                [DeviceArray(typeof(RItemCal), 2, CountSerializationType.None, false, false)] DTArray<IAnalysisResultCalItemPD> calData;//sensor#1/#2
                /// <summary>
                /// Two runtime components with no serialized count, cross-referenced to the pivot
                /// table section through their pivot IDs.
                /// </summary>
                [ObjectID(364), DeviceArray(typeof(RuntimeComponent), 2, CountSerializationType.None, false, false), CrossReference(SectionCode.Setup_Pivot_Table)]
                DTArray<IAnalysisResultItem> rawData;
                #endregion
                public uint Timestamp { get { return this.timestamp.RawValue; } }
                /// <summary>
                /// The record has no fractional timestamp byte, so this is always 0.
                /// </summary>
                public byte TSFrac { get { return 0; } }
                public DateTime StartedAt { get { return this.timestamp.Value; } }
                /// <summary>
                /// The end time is the start timestamp advanced by analysisLength ticks.
                /// </summary>
                public DateTime EndedAt { get { return this.timestamp.DeltaTime(this.analysisLength); } }
                /// <summary>
                /// Only bit 0 is reported, so the ID reads as 0 or 1. The setter still stores the
                /// full byte.
                /// </summary>
                public byte CalibrationTableID { get { return (byte)(this.calTableID.Value & 1); } set { this.calTableID.Value = value; } }
                public byte StreamID { get { return this.streamID.Value; } set { this.streamID.Value = value; } }
                public byte TotalRuns { get { return this.runCount.Value; } set { this.runCount.Value = value; } }
                public byte RunIndex { get { return this.runIndex.Value; } set { this.runIndex.Value = value; } }
                public byte RunEvent
                {
                    get
                    {
                        // The run event is kept in bits 2-7, giving values 0-63.
                        return (byte)((this.tapeSenseAndEvent.Value >> 2) & 0x3F);
                    }
                    set
                    {
                        byte uB = (byte)(this.tapeSenseAndEvent.Value & 0x3);
                        // Bits 0-1 are kept and the event is shifted into bits 2-7. Example:
                        // stored 0x01 with event 5 becomes 0x15.
                        uB |= (byte)((value << 2) & 0xFC);
                        this.tapeSenseAndEvent.Value = uB;
                    }
                }
                public int SensorIndexOfMotorMonitor
                {
                    get
                    {
                        // Bits 0-1 of the same byte hold the sensor index, 0-3.
                        return this.tapeSenseAndEvent.Value & 3;
                    }
                    set
                    {
                        // The sensor index bits are cleared and the new index is masked to 0-3.
                        // Example: stored 0x15 with index 2 becomes 0x14 | 0x02 = 0x16.
                        byte uB = (byte)(this.tapeSenseAndEvent.Value & 0xFC);
                        uB |= (byte)(value & 3);
                        this.tapeSenseAndEvent.Value = uB;
                    }
                }

                public float SensorValueAtStartMotor { get { return sensorInitVl.Value; } set { sensorInitVl.Value = value; } }
                public float SensorValueAtTermMotor { get { return sensorTermVl.Value; } set { sensorTermVl.Value = value; } }
                public float SensorValueDeltaMotor { get { return sensorDeltaVl.Value; } set { sensorDeltaVl.Value = value; } }

                /// <summary>
                /// This converts the stored ticks back to seconds. Initialize(IAnalysisResult) goes
                /// the other way by multiplying by 15.
                /// </summary>
                public uint CycleSeconds { get { return analysisLength.UInt16Seconds; } }

                /// <summary>
                /// Every component is asked for events, including unused slots. Each adds three, so
                /// two components give six events. The flag passed is true only for pivot IDs below
                /// 127, so a slot with pivot 0xFFFF still publishes, but with the flag false.
                /// </summary>
                public List<ITimedEvent> PublishEvents()
                {
                    List<ITimedEvent> timedEvents = new List<ITimedEvent>();
                    for (int i = 0; i < this.rawData.Length; i++)
                        ((RuntimeComponent)rawData[i]).PublishEvents(timedEvents, (rawData[i].PivotID < 127));

                    return timedEvents;
                }
                public string[] GetInfo(int minIndex, int maxIndex)
                {
                    List<string> list = new List<string>();
                    try
                    {
                        for (int i = 0; i < rawData.Length; i++)
                        {
                            // Pivot IDs of 127 or more, including the unused 0xFFFF, are left out
                            // of the info text.
                            if (rawData[i].PivotID < 127)
                                ((RuntimeComponent)rawData[i]).GetInfoAtTime(list, minIndex, maxIndex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is reported, and any lines gathered before it are still
                        // returned.
                        XPlatformInterconnect.PostException(ex, true);
                    }
                    // An empty result is returned as null, not as an empty array.
                    return list.Count > 0 ? list.ToArray() : null;
                }
                /// <summary>
                /// All four checks must pass: a valid timestamp, a stream below 7, at most two
                /// components and a length above 150 ticks. At 15 ticks per second that is more
                /// than 10 s. Example: 150 ticks is invalid and 151 is valid.
                /// </summary>
                public bool IsValid
                {
                    get
                    {
                        if (this.timestamp.IsValid == true)
                            if (this.streamID.Value < 7)
                                if (this.totalComponents.Value <= 2)
                                    if (this.analysisLength.Value > 10 * 15)
                                        return true;

                        return false;
                    }
                }

                public TDeviceArray<IAnalysisResultCalItemPD> CalibrationItems { get { return this.calData; } }
                public TDeviceArray<IAnalysisResultItem> Array { get { return this.rawData; } }
                #endregion
                /// <summary>
                /// Only the raw timestamp changes. The length, and so EndedAt, moves along with it.
                /// </summary>
                public void SetStartTime(uint timestamp)
                {
                    this.timestamp.RawValue = timestamp;
                }
                /// <summary>
                /// The header is copied through the property setters. The source's
                /// CalibrationTableID already reads as bit 0 only. The RunEvent setter keeps this
                /// record's own sensor index bits, which are not taken from the source.
                /// </summary>
                public void Initialize(IAnalysisResult iRes)
                {
                    this.timestamp.Value = iRes.StartedAt;

                    this.CalibrationTableID = iRes.CalibrationTableID;
                    this.StreamID = iRes.StreamID;
                    this.TotalRuns = iRes.TotalRuns;
                    this.RunIndex = iRes.RunIndex;
                    this.RunEvent = iRes.RunEvent;
                    // Seconds are converted to ticks at 15 per second, so 60 s becomes 900 ticks.
                    this.analysisLength.Value = (ushort)(iRes.CycleSeconds * 15);

                    // Inside this class, Record means AnalysisResults.Record. A
                    // CalibrationResults.Record is a different type, fails this test, and
                    // contributes neither sensor values nor a zero time.
                    if (iRes is Record)
                    {
                        this.sensorInitVl.Value = ((Record)iRes).sensorInitVl.Value;
                        this.sensorTermVl.Value = ((Record)iRes).sensorTermVl.Value;
                        this.sensorDeltaVl.Value = ((Record)iRes).sensorDeltaVl.Value;

                    }
                    // _initialize zeroes every item, including TicksAtZero. The zero time is
                    // therefore copied only after this call, or it would be cleared.
                    this._initialize();
                    //fix H2S Reset StartAt TMs
                    if (iRes is Record)
                    {
                        // The source's first item supplies the zero time for every item. A missing
                        // or non-PD item gives 0.
                        IAnalysisResultItemPD item0 = ((Record)iRes).Array[0] as IAnalysisResultItemPD;
                        ushort tm0 = item0 == null ? (ushort)0 : item0.TicksAtZero;

                        // Both components get the same zero time, so their zero events line up on
                        // the source's first item.
                        for (int i = 0; i < this.rawData.Length; i++)
                            ((RuntimeComponent)this.rawData.GetAbsItem(i)).TicksAtZero = tm0;
                    }
                }
                /// <summary>
                /// The tick count is copied as-is, with no seconds conversion. The three motor
                /// sensor values keep whatever this record already held.
                /// </summary>
                public void Initialize(ICoreResults iRes)
                {
                    this.timestamp.RawValue = iRes.Timestamp;

                    this.CalibrationTableID = iRes.CurrentCalTbl;
                    this.StreamID = iRes.CurrentStream;
                    this.TotalRuns = iRes.CurrentStreamRunTotal;
                    this.RunIndex = iRes.CurrentStreamRunCount;
                    this.RunEvent = iRes.CurrentStreamEventType;
                    this.analysisLength.Value = iRes.TotalTicks.Value;

                    // Only the header is copied from the source. The calibration and sensor items
                    // are reset.
                    this._initialize();
                }
                /// <summary>
                /// The fields are written directly and bypass the property setters. The run event,
                /// sensor index bits, totalComponents and motor sensor values are left unchanged.
                /// </summary>
                public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
                {
                    this.timestamp.RawValue = startAt;
                    this.calTableID.Value = calTblID;
                    this.streamID.Value = strID;
                    this.runCount.Value = totRuns;
                    this.runIndex.Value = runIdx;
                    this.analysisLength.Value = ticks;

                    this._initialize();
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                /// <summary>
                /// The field order is the on-device layout. It must match Write exactly, and
                /// rawData must stay last.
                /// </summary>
                public override void Read(Stream stream)
                {
                    IAnalogIns myAI = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    this.calTableID.Read(stream);
                    this.streamID.Read(stream);
                    this.runCount.Read(stream);
                    this.runIndex.Read(stream);
                    // The timestamp follows the four single-byte header fields. Moving any Read
                    // call shifts every later field on the device.
                    this.timestamp.Read(stream);
                    this.analysisLength.Read(stream);
                    this.totalComponents.Read(stream);
                    this.tapeSenseAndEvent.Read(stream);

                    this.sensorInitVl.Read(stream);
                    this.sensorTermVl.Read(stream);
                    this.sensorDeltaVl.Read(stream);

                    // Both fixed arrays come last, calibration items before components. Neither
                    // carries a count, so exactly two of each are read.
                    this.calData.Read(stream);
                    this.rawData.Read(stream);
                }
                /// <summary>
                /// This must use the same field order as Read.
                /// </summary>
                public override void Write(Stream stream)
                {
                    IAnalogIns myAI = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // Each Write call mirrors the Read call at the same position.
                    this.calTableID.Write(stream);
                    this.streamID.Write(stream);
                    this.runCount.Write(stream);
                    this.runIndex.Write(stream);
                    this.timestamp.Write(stream);
                    this.analysisLength.Write(stream);
                    this.totalComponents.Write(stream);
                    this.tapeSenseAndEvent.Write(stream);

                    this.sensorInitVl.Write(stream);
                    this.sensorTermVl.Write(stream);
                    this.sensorDeltaVl.Write(stream);

                    this.calData.Write(stream);
                    this.rawData.Write(stream);
                }
                public override string ObjectName
                {
                    get
                    {
                        // The ordinal is zero-based, so the first record is shown as "#1".
                        return String.Format("{0} #{1}", Language.Name(565, App), this.Ordinal + 1);
                    }
                }
                /// <summary>
                /// Every calibration item goes to zero, and every component returns to Unused,
                /// Invalid and pivot 0xFFFF. GetInfo then skips them until new component data is
                /// written.
                /// </summary>
                private void _initialize()
                {
                    for (int i = 0; i < this.calData.Length; i++)
                        ((Record.RItemCal)this.calData.GetAbsItem(i)).Initialize();
                    for (int i = 0; i < this.rawData.Length; i++)
                        ((RuntimeComponent)this.rawData.GetAbsItem(i)).Initialize();
                }

                #region RItemCal
                /// <summary>
                /// Per-sensor calibration result: gain, offset and low cutoff, 12 bytes.
                /// </summary>
                private class RItemCal : DeviceObject, IAnalysisResultCalItemPD
                {
                    #region AnalysisResultCalItem
                    [ObjectID(379)]
                    public float Gain { get { return this.gain.Value; } set { this.gain.Value = value; } }
                    [ObjectID(380)]
                    public float Offset { get { return this.offset.Value; } set { this.offset.Value = value; } }
                    #endregion
                    private const string objName = "Runtime Cal. Info.";
                    /// <summary>
                    /// These 12 bytes are three single values in field order: gain, offset,
                    /// lowCutoff.
                    /// </summary>
                    internal const int Sz = 12;
                    #region data
                    #region ioc
                    [ObjectID(379)] private DTSingle gain;
                    [ObjectID(380)] private DTSingle offset;
                    /// <summary>
                    /// Unlike gain and offset, lowCutoff has no ObjectID attribute and is reached
                    /// only through the LowCutoff property.
                    /// </summary>
                    private DTSingle lowCutoff;
                    public float LowCutoff { get { return this.lowCutoff.Value; } set { this.lowCutoff.Value = value; } }
                    #endregion

                    #endregion
                    public RItemCal(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                    public override string ObjectName { get { return objName; } }
                    /// <summary>
                    /// All three values are zeroed. Record._initialize calls this on both
                    /// calibration items.
                    /// </summary>
                    public void Initialize()
                    {
                        this.gain.Value = 0;
                        this.offset.Value = 0;
                        this.lowCutoff.Value = 0;
                    }
                    public override string ToString()
                    {
                        return ObjectName;
                    }
                }
                #endregion
            }
            #endregion
            /// <summary>
            /// This section-level Sz is separate from Record.Sz. AccessSize does not use it.
            /// </summary>
            private const int Sz = 4;
            /// <summary>
            /// Unlike the fixed arrays inside Record, this array serializes its count, so its
            /// length is set at run time rather than by the declaration.
            /// </summary>
            [ObjectID(355), DeviceArray(typeof(Record), 0, CountSerializationType.Count, true, false), InheritLvlUp]
            DTArray<IAnalysisResult> items;
            public ReportDocumentType ReportType { get { return ReportDocumentType.Analysis; } }
            public TDeviceArray<IAnalysisResult> Array { get { return this.items; } }
            #endregion
            /// <summary>
            /// Sets the count and then adds that many records, so the array starts full.
            /// </summary>
            public AnalysisResults(IDeviceApplication pIApp, int numCapture)
                : base(pIApp, 241, SectionCode.Result_Analysis, 37u, 0)
            {
                // The count is set first and then filled. Example: numCapture 3 sets the count to
                // 3 and adds three records.
                this.items.Count = numCapture;
                for (int i = 0; i < numCapture; i++)
                    this.items.Add();
            }
            /// <summary>
            /// The record is detached: it has object ID 241, offset 0, index -1 and no field info,
            /// and it is not added to items.
            /// </summary>
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                return new Record(iObj, 241, 0, -1, null);
            }
            public override ushort AccessSize(int recordCount)
            {
                // 124 bytes per record. The ushort cast wraps above 528 records, since 529*124 =
                // 65596.
                return (ushort)(recordCount * 124);
            }

        }
    }
}
