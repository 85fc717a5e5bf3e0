/*
 * Parses, holds and re-serializes one analysis result record: a header of device fields followed
 * by a fixed number of component slots, each slot either empty or holding one sensor component.
 * Record.Read reads the header children, then for each slot reads a class/ID byte and builds the
 * component type chosen by the decoded sensor class. Record.Write emits the header, the populated
 * components and 0xFF filler for every unused slot. The Initialize overloads and CreateCompatible
 * fill a record from other results or calibration items instead of a stream. ComponentTCD turns
 * peak times, levels, height and area into a value, with optional slope baseline correction, while
 * ComponentPD derives its value from the signal drop between a start and an end sample and formats
 * text for a time window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
#pragma warning restore IDE0001
namespace Mibedor.Devices.Hardware.ClassE
{
    partial class Hybrid
    {
        private partial class AnalysisResultsV5 : DeviceSection, IAnalysisResults
        {
            public class Record : DeviceObject, IHybridAnalysisResult
            {
                /// <summary>
                /// The two constants split normflagEvent: bit 7 (value 128) is a flag kept apart
                /// from the run event code, which uses the low seven bits (mask 127).
                /// </summary>
                internal const byte NORM_FLAG = 128;
                internal const byte EVENT_MASK = 127;
                internal const int SzHeader = 16;
                internal const int Sz = 800;

                [ObjectID(192)] private DTTimestamp timestamp;                  // Local-time of acq-start.
                [ObjectID(193)] private DTAnalysisTicks15 scheduledTicks15Hz;   // Cycle Duration
                private DTAnalysisTicks15 elapsedTicks15Hz;                     // Actual Duration
                private DTByte tsFrac;
                private DTByte analysisID;
                [ObjectID(189)] private DTByte streamID;
                private DTByte slotID;
                [ObjectID(190)] private DTByte runMaximum;
                [ObjectID(191)] private DTByte runIndex;

                /// <summary>
                /// Packed byte with the flag in bit 7 and the run event code in bits 0 to 6, read
                /// and written through RunEvent.
                /// </summary>
                private DTByte normflagEvent;
                private DTByte numComponent;
                /// <summary>
                /// Component slots, filled by Read or CreateCompatible through AddItem; Write
                /// writes entries 0 to Count - 1 and pads the rest up to Length, the full slot
                /// capacity.
                /// </summary>
                [ObjectID(196), DeviceArray(typeof(Hybrid.AnalysisResultsV5.Component), v5MaxRawComponents, false, true, false)]
                private DTArray<IAnalysisResultItem> items;

                /// <summary>
                /// Set by Read when any slot holds a TCD component; nothing in this class sets it
                /// back to false, so it stays true after a later Read of a record without one.
                /// </summary>
                public bool HasChromatogram => hasChromatogram;
                private bool hasChromatogram = false;

                #region IAnalysisResult Members
                /// <summary>
                /// Encoded device value of the start time; StartedAt exposes the same field as a
                /// DateTime.
                /// </summary>
                public uint Timestamp => timestamp.RawValue;
                public byte TSFrac => tsFrac.Value;
                public DateTime StartedAt
                {
                    get => timestamp.Value;
                    set => timestamp.Value = value;
                }
                /// <summary>
                /// Start time advanced by the measured elapsed ticks, not by the scheduled cycle.
                /// </summary>
                public DateTime EndedAt => timestamp.DeltaTime(elapsedTicks15Hz);
                /// <summary>
                /// No backing field: always reads 0 and the setter discards the value.
                /// </summary>
                public byte StreamBuildID
                {
                    get => 0;
                    set { }
                }
                public byte StreamID
                {
                    get => streamID.Value;
                    set => streamID.Value = value;
                }
                public byte SlotID => slotID.Value;
                public byte TotalRuns
                {
                    get => runMaximum.Value;
                    set => runMaximum.Value = value;
                }
                public byte RunIndex
                {
                    get => runIndex.Value;
                    set => runIndex.Value = value;
                }
                public byte RunEvent
                {
                    // Drops bit 7, e.g. a stored 133 (128 + 5) yields event 5.
                    get => (byte)(normflagEvent.Value & EVENT_MASK);
                    set
                    {
                        // Clears the event bits but keeps the flag bit, then ORs in the new code;
                        // e.g. stored 133 and value 9 give 128 | 9 = 137. The value is not masked,
                        // so a code above 127 also sets the flag bit.
                        normflagEvent.Value &= NORM_FLAG;
                        normflagEvent.Value |= value;
                    }
                }
                /// <summary>
                /// Both durations convert 15 Hz tick counts to whole seconds through UInt16Seconds;
                /// CycleSeconds is the scheduled time and ActualSeconds the elapsed time.
                /// </summary>
                public uint CycleSeconds => scheduledTicks15Hz.UInt16Seconds;
                public uint ActualSeconds => elapsedTicks15Hz.UInt16Seconds;
                /// <summary>
                /// Walks every slot up to Length, skipping nulls, and lets each component append
                /// its own events to one shared list.
                /// </summary>
                public List<ITimedEvent> PublishEvents()
                {
                    List<ITimedEvent> list = new List<ITimedEvent>();
                    for (int i = 0; i < items.Length; i++)
                        if (items[i] != null)
                            items[i].PublishEvents(list);
                    return list;
                }
                /// <summary>
                /// Each component appends lines for the given time-index window; returns null
                /// rather than an empty array when nothing was added.
                /// </summary>
                public string[] GetInfo(int minTimeIndex, int maxTimeIndex)
                {
                    List<string> list = new List<string>();
                    for (int i = 0; i < items.Length; i++)
                        if (items[i] != null)
                            items[i].GetInfoAtTime(list, minTimeIndex, maxTimeIndex);
                    return (list.Count > 0) ? list.ToArray() : null;
                }

                #endregion

                #region IHybridAnalysisResult Members
                /// <summary>
                /// Always true: the record has no validity check of its own.
                /// </summary>
                public bool IsValid => true;

                /// <summary>
                /// Lists the first numComponent slots. That count is set by CreateCompatible but
                /// not by Read in this class, so it can disagree with items.Count.
                /// </summary>
                public IAnalysisResultItem[] Items
                {
                    get
                    {
                        List<IAnalysisResultItem> list = new List<IAnalysisResultItem>();
                        for (byte i = 0; i < numComponent.Value; i++)
                            list.Add(items[i]);
                        return list.ToArray();
                    }
                }
                /// <summary>
                /// Builds a component for the next free slot: the class/ID byte comes from
                /// _createSensorClassAndID, the slot index is the current Count, and the byte
                /// offset is that index times SzCmp. Application, TCD and H2S get their own
                /// component types; every other class falls back to the base Component.
                /// </summary>
                public IAnalysisResultItem CreateCompatible(edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem)
                {
                    byte b = _createSensorClassAndID(sCls, sensorID);
                    IAnalysisResultItem iItem = null;
                    // E.g. with two components already present the new one sits at offset 2 *
                    // SzCmp with ordinal 2.
                    uint pOfs = (uint)(SzCmp * items.Count);
                    switch (sCls)
                    {
                        case edbSensorClass.Application:
                            iItem = new ComponentApp(this, -1, pOfs, items.Count, b, iCalItem);
                            break;
                        case edbSensorClass.TCD:
                            iItem = new ComponentTCD(this, -1, pOfs, items.Count, b, iCalItem);
                            break;
                        case edbSensorClass.H2S:
                            iItem = new ComponentPD(this, -1, pOfs, items.Count, b, iCalItem);
                            break;
                        default:
                            iItem = new Component(this, -1, pOfs, items.Count, b, iCalItem);
                            break;
                    }
                    if (iItem != null)
                    {
                        items.AddItem(iItem);
                        // Keeps the stored count in step with the array; the byte cast wraps past
                        // 255.
                        numComponent.Value = (byte)items.Count;
                    }
                    return iItem;
                }

                /// <summary>
                /// Writes the encoded device timestamp directly, bypassing the DateTime conversion
                /// used by StartedAt.
                /// </summary>
                public void SetStartTime(uint timestamp) => this.timestamp.RawValue = timestamp;
                #endregion

                #region IAnalogResultsBaseE Members
                /// <summary>
                /// The calibration table ID is held in the analysisID field.
                /// </summary>
                public byte CalibrationTableID => analysisID.Value;
                #endregion

                #region IDumpEntryArray Members
                public TDeviceArray<IAnalysisResultItem> Array => items;
                /// <summary>
                /// For another record of this type, copies every header field one to one, including
                /// the raw tick counts and the flag/event byte; numComponent and the component
                /// slots are not copied. Any other result only supplies the fields its interface
                /// exposes, so elapsed ticks, tsFrac, slotID and the flag/event byte keep their
                /// current values.
                /// </summary>
                public void Initialize(IAnalysisResult iRes)
                {
                    if (iRes is Hybrid.AnalysisResultsV5.Record)
                    {
                        Hybrid.AnalysisResultsV5.Record rec = iRes as Hybrid.AnalysisResultsV5.Record;
                        timestamp.Value = rec.timestamp.Value;
                        scheduledTicks15Hz.Value = rec.scheduledTicks15Hz.Value;
                        elapsedTicks15Hz.Value = rec.elapsedTicks15Hz.Value;
                        tsFrac.Value = rec.tsFrac.Value;
                        analysisID.Value = rec.analysisID.Value;
                        streamID.Value = rec.streamID.Value;
                        slotID.Value = rec.slotID.Value;
                        runMaximum.Value = rec.runMaximum.Value;
                        runIndex.Value = rec.runIndex.Value;
                        normflagEvent.Value = rec.normflagEvent.Value;
                    }
                    else
                    {
                        timestamp.Value = iRes.StartedAt;
                        analysisID.Value = iRes.CalibrationTableID;
                        streamID.Value = iRes.StreamID;
                        runMaximum.Value = iRes.TotalRuns;
                        runIndex.Value = iRes.RunIndex;
                        // Seconds become 15 Hz ticks, e.g. 300 s gives 4500 ticks; the ushort cast
                        // wraps for cycles above 4369 s (65535 / 15).
                        scheduledTicks15Hz.Value = (ushort)(iRes.CycleSeconds * 15);
                    }
                }
                /// <summary>
                /// Acts only on ICoreResultsE input; anything else leaves the record unchanged.
                /// slotID must already be set, because it chooses between the two runtimes.
                /// </summary>
                public void Initialize(ICoreResults iRes)
                {
                    ICoreResultsE iec = iRes as ICoreResultsE;
                    if (iec != null)
                    {
                        timestamp.RawValue = iec.Timestamp;
                        IAnalysisRuntime iRun = (slotID.Value == 0) ? iec.AnalysisRuntime1 : iec.AnalysisRuntime2;
                        // The chosen runtime is expected to be an AnalysisStats; if it is not,
                        // stats is null and the next line throws a NullReferenceException.
                        AnalysisStats stats = iRun as AnalysisStats;
                        scheduledTicks15Hz.Value = stats.Cycle.Value;
                        elapsedTicks15Hz.Value = stats.Elapsed.Value;
                        analysisID.Value = stats.AnalysisID;
                        streamID.Value = stats.StreamID;
                        runMaximum.Value = stats.TargetRunCount;
                        runIndex.Value = stats.CurrentRunCount;
                    }
                }
                /// <summary>
                /// Sets fields from explicit values; calTblID is stored in slotID, so it also
                /// selects the runtime read by Initialize(ICoreResults), and analysisID is left as
                /// it was. ticks is the scheduled cycle as a 15 Hz tick count.
                /// </summary>
                public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
                {
                    timestamp.RawValue = startAt;
                    slotID.Value = calTblID;
                    streamID.Value = strID;
                    runMaximum.Value = totRuns;
                    runIndex.Value = runIdx;
                    scheduledTicks15Hz.Value = ticks;
                }
                #endregion
                /// <summary>
                /// Empties the slot array so a new record starts with no components.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) => items.Wipe();
                #region DeviceObject Methods
                public override void Read(Stream stream)
                {
                    int num;
                    // Reads every child except the last in stream order; the component slots are
                    // parsed by hand below instead.
                    for (num = 0; num < children.Length - 1; num++)
                        children[num].Read(stream);
                    // Drops earlier components so reading the same record again does not append to
                    // them.
                    items.Wipe();
                    for (num = 0; num < v5MaxRawComponents; num++)
                    {
                        // Each slot starts with a class/ID byte. At end of stream ReadByte returns
                        // -1, which the cast turns into 255, so a short stream reads as empty
                        // slots.
                        byte spl_id = (byte)stream.ReadByte();
                        // 255 marks an empty slot, which is skipped by seeking 27 bytes past its
                        // ID byte; this needs a seekable stream.
                        if (spl_id != 255)
                        {
                            IAnalysisResultItem iItem = null;
                            // Standard, H2O, CO2 and O2 share the base Component type; each
                            // constructor receives the stream positioned just after the slot's ID
                            // byte.
                            switch (Hybrid.AnalysisResultsV5._convertSensorClassAndIDToClass(spl_id))
                            {
                                case edbSensorClass.Standard:
                                case edbSensorClass.H2O:
                                case edbSensorClass.CO2:
                                case edbSensorClass.O2:
                                    iItem = new Component(this, spl_id, stream);
                                    break;
                                case edbSensorClass.Application:
                                    iItem = new ComponentApp(this, spl_id, stream);
                                    break;
                                case edbSensorClass.TCD:
                                    iItem = new ComponentTCD(this, spl_id, stream);
                                    // Any TCD slot marks the record as carrying a chromatogram.
                                    hasChromatogram = true;
                                    break;
                                case edbSensorClass.H2S:
                                    iItem = new ComponentPD(this, spl_id, stream);
                                    break;
                            }
                            if (iItem != null)
                                items.AddItem(iItem);
                        }
                        else
                            stream.Seek(27, SeekOrigin.Current);
                    }
                    base.Validate();
                }
                /// <summary>
                /// Writes the layout Read expects: header children except the last, then each
                /// populated component, then SzCmp bytes of 0xFF for every slot from Count up to
                /// Length, so the record keeps a fixed size and those slots read back as empty (ID
                /// 255).
                /// </summary>
                public override void Write(Stream stream)
                {
                    int num;
                    for (num = 0; num < children.Length - 1; num++)
                        children[num].Write(stream);
                    for (num = 0; num < items.Count; num++)
                        items[num].Write(stream);
                    // E.g. with three components, slots 3 to Length - 1 each become SzCmp filler
                    // bytes.
                    for (; num < items.Length; num++)
                        for (int i = 0; i < SzCmp; i++)
                            stream.WriteByte(byte.MaxValue);
                }
                #endregion
            }
            partial class ComponentTCD : DeviceObject, IAnalysisResultItemTCD
            {
                /// <summary>
                /// Object IDs for the raw-data column headers; the length sizes the array built by
                /// _getRawData, which fills seven entries.
                /// </summary>
                private static int[] objids = new int[]
                {
                    171,
                    172,
                    125,
                    175,
                    173,
                    174,
                    176,
                };
                #region Static Members

                /// <summary>
                /// Peak numbers are 1-based, e.g. PivotID 0 prints as "Peak #1".
                /// </summary>
                private static string _formatPeakEvent(ComponentTCD pk, string str,
                    DTAnalysisTicks15 timeIndex) =>
                    string.Format("Peak #{0} - {1} @ {2}", pk.PivotID + 1, str, timeIndex.ToString());

                #region Resolvers
                /// <summary>
                /// Takes the raw value chosen by the component's baseline and analytical methods,
                /// divides it by gain unless gain is 0, then adds offset; e.g. raw 1000, gain 4 and
                /// offset 2 give 252.
                /// </summary>
                private static float _getValue(ComponentTCD cmp)
                {
                    float baseValue = _getRawValue(cmp, cmp.blMethod, cmp.anaMethod);
                    if (cmp.gain != 0)
                        baseValue /= cmp.gain;
                    return baseValue + cmp.offset;
                }
                private static long _getRawValue(ComponentTCD cmp) => _getRawValue(cmp, cmp.blMethod, cmp.anaMethod);

                private static long _getRawValue(ComponentTCD cmp, edbBaselineMethod blMethod, edbAnalyticalMethod anaMethod)
                {
                    // A summation result always returns the plain area, ignoring both methods.
                    if (cmp.State == edbItemsStateTCD.Summation)
                        return cmp.rawArea;

                    var hts = cmp.rawHeight.Value;
                    var pka = cmp.rawArea;
                    // A slope baseline replaces both the height and the area with their corrected
                    // forms before the analytical method picks one.
                    if (blMethod == edbBaselineMethod.Slope)
                    {
                        hts = _heightCorrectionToSlope(cmp);
                        pka = _areaCorrectionToSlope(cmp);
                    }
                    // Height and FixedHeight return the height; every other analytical method
                    // returns the area.
                    switch (anaMethod)
                    {
                        case edbAnalyticalMethod.Height:
                        case edbAnalyticalMethod.FixedHeight:
                            return hts;
                        default:
                            return pka;
                    }
                }
                #endregion
                #region LBC
                /// <summary>
                /// Removes the triangle between the baseline endpoints from the area: width is
                /// stopTm - startTm + 1 ticks and rise is the difference between the two endpoint
                /// levels. E.g. ticks 100 to 109 (width 10) with levels 50 and 70 (rise 20) give a
                /// triangle of 100, so an area of 1000 becomes 900; the result never goes below 0.
                /// </summary>
                private static long _areaCorrectionToSlope(ComponentTCD cmp)
                {
                    long pArea = cmp.rawArea;
                    long tIdx = (cmp.stopTm.Value - cmp.startTm.Value) + 1;
                    long sIdx = cmp.startVl.Value < cmp.stopVl.Value
                        ? cmp.startVl.Value
                        : cmp.stopVl.Value;
                    long mIdx = cmp.startVl.Value > cmp.stopVl.Value
                        ? cmp.startVl.Value
                        : cmp.stopVl.Value;
                    long cIdx = mIdx - sIdx;
                    // Integer division, so an odd product loses its half.
                    long dArea = (cIdx * tIdx) / 2;
                    pArea -= dArea;
                    if (pArea < 0)
                        pArea = 0;
                    return pArea;
                }

                /// <summary>
                /// Returns 0 unless stopTm is after startTm. Otherwise it takes the baseline slope
                /// and the baseline level at the apex time maxTm, and returns rawHeight plus the
                /// lower endpoint level minus that baseline level. E.g. start (0, 10), stop (10,
                /// 30), apex at 5 and height 100: slope 2, baseline 20, result 100 + 10 - 20 = 90.
                /// </summary>
                private static int _heightCorrectionToSlope(ComponentTCD cmp)
                {
                    int tIdx = cmp.stopTm.Value - cmp.startTm.Value;
                    int cHts = cmp.rawHeight.Value;

                    if (tIdx > 0)
                    {
                        // Integer division truncates toward zero, e.g. a rise of 25 over 10 ticks
                        // gives a slope of 2.
                        int mSlo = (cmp.stopVl.Value - cmp.startVl.Value) / (cmp.stopTm.Value - cmp.startTm.Value);
                        int cPH = (mSlo * (cmp.maxTm.Value - cmp.startTm.Value)) + cmp.startVl.Value;
                        int iBl = cmp.startVl.Value < cmp.stopVl.Value ? cmp.startVl.Value : cmp.stopVl.Value;
                        cHts += iBl;
                        cHts -= cPH;
                        return cHts;
                    }
                    return 0;
                }
                #endregion

                #endregion
                #region Overrides

                #region Publish Raw Data
                /// <summary>
                /// Seven text columns: start time and level, apex time, height, stop time and
                /// level, then area.
                /// </summary>
                private static string[] _getRawData(ComponentTCD cmp)
                {
                    string[] results = new string[objids.Length];
                    results[0] = cmp.startTm.Text;
                    results[1] = cmp.startVl.Text;
                    results[2] = cmp.maxTm.Text;
                    results[3] = cmp.rawHeight.Text;
                    results[4] = cmp.stopTm.Text;
                    results[5] = cmp.stopVl.Text;
                    results[6] = cmp.rawArea.ToString();
                    return results;
                }
                #endregion
                #region Object Serialization
                /// <summary>
                /// Builds a value from six bytes with the top two bytes zero, so the result lies
                /// between 0 and 2^48 - 1. The bytes go to successive memory addresses, so byte 0
                /// is the least significant only on a little-endian host.
                /// </summary>
                private static long readInt64(DTBytes stream)
                {
                    long rs = 0;
                    unsafe
                    {
                        byte* pb = (byte*)&rs;
                        *pb = stream[0];
                        *(pb + 1) = stream[1];
                        *(pb + 2) = stream[2];
                        *(pb + 3) = stream[3];
                        *(pb + 4) = stream[4];
                        *(pb + 5) = stream[5];
                        *(pb + 6) = 0;
                        *(pb + 7) = 0;
                    }
                    return rs;
                }
                /// <summary>
                /// Assembles eight bytes as a little-endian unsigned value independent of host byte
                /// order; e.g. bytes 01 00 00 00 02 00 00 00 give 0x0000000200000001.
                /// </summary>
                private static UInt64 readRawData(DTBytes buffer)
                {
                    ulong output = 0;
                    uint low = buffer[0];
                    low += (uint)buffer[1] << 8;
                    low += (uint)buffer[2] << 16;
                    low += (uint)buffer[3] << 24;
                    uint high = buffer[4];
                    high += (uint)buffer[5] << 8;
                    high += (uint)buffer[6] << 16;
                    high += (uint)buffer[7] << 24;
                    output = high;
                    output <<= 32;
                    output |= low;
                    return output;
                }
                #endregion
                public override string ToString() => string.Format("Sensor:{0} - Id:{1} @ {2}", SensorID, pivotTableID.Value, maxTm.Text);
                #endregion
            } // end ComponentTCD
            /// <summary>
            /// Component whose shown fields are a zero, a start and an end point, each a 15 Hz tick
            /// count and a level; its value is the signal drop from start to end.
            /// </summary>
            class ComponentPD : DeviceObject, IAnalysisResultItemPDHybrid
            {
                #region Initialize
                /// <summary>
                /// Clears state and all three time/level pairs; the IDs, mvMotorStart and padding
                /// are untouched. Afterwards IsValid is false.
                /// </summary>
                public void Initialize()
                {
                    state.Value = (byte)0;
                    startTm.Value = endTm.Value = zeroTm.Value = 0;
                    startVl.Value = endVl.Value = zeroVl.Value = 0;
                }
                #endregion
                #region IAnalysisResultItem Members
                /// <summary>
                /// Requires zeroTm &lt; startTm &lt; endTm, strictly; e.g. 10, 20, 40 is valid,
                /// while a start equal to the zero time is not.
                /// </summary>
                public bool IsValid
                {
                    get
                    {
                        if (startTm.Value > zeroTm.Value)
                            if (endTm.Value > startTm.Value)
                                return true;
                        return false;
                    }
                }
                public edbSensorClass SensorClass => edbSensorClass.H2S;
                public int SensorID => _convertSensorClassAndIDToSensor(sensorClassAndID.Value);
                public int PivotID { get => pivotTableID.Value;
                    set => pivotTableID.Value = (byte)value;
                }
                /// <summary>
                /// Recomputed on every read; the setter discards the value.
                /// </summary>
                public float ComponentValue { get => _getValue(this);
                    set {}
                }
                public int CalibrationTableID { get => calTableID.Value;
                    set => calTableID.Value = (byte)value;
                }
                /// <summary>
                /// Reads the same byte as CalibrationTableID; the setter discards the value.
                /// </summary>
                public int CalibrationTableItemID { get => calTableID.Value;
                    set {}
                }
                /// <summary>
                /// Adds the zero, start and stop events only for a valid component; an invalid one
                /// adds nothing.
                /// </summary>
                public void PublishEvents(List<ITimedEvent> list)
                {
                    if (IsValid)
                    {
                        list.Add(new ComponentEvent(this, SensorID, (byte)edbAnalysisEventCode.ZeroOfSpan, zeroTm, "Zero"));
                        list.Add(new ComponentEvent(this, SensorID, (byte)edbAnalysisEventCode.Analysis_Start, startTm, "Start"));
                        list.Add(new ComponentEvent(this, SensorID, (byte)edbAnalysisEventCode.Analysis_End, endTm, "Stop"));
                    }
                }
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                    => _appendInfo(this, list, minTimeIndex, maxTimeIndex);
                public string[] GetRawDataHeaders() => Utilities.Formatting.GetObjectIDNames(objids, SensorClass);
                public string[] PublishRawData() => _getRawData(this);
                #endregion
                #region Methods
                /// <summary>
                /// Both report fixed values and ignore writes.
                /// </summary>
                public edbSensorSelection SelectedSensor { get => edbSensorSelection.Primary; set {} }
                public edbItemsStatePD State { get => edbItemsStatePD.Invalid; set {} }
                [ObjectID(356)]
                public float SensorValueAtZero { get => zeroVl.Value; set => zeroVl.Value = value; }
                [ObjectID(357)]
                public ushort TicksAtZero { get => zeroTm.Value; set => zeroTm.Value = value; }
                [ObjectID(358)]
                public float SensorValueAtStart { get => startVl.Value; set => startVl.Value = value; }
                [ObjectID(359)]
                public ushort TicksAtStart { get => startTm.Value; set => startTm.Value = value; }
                [ObjectID(360)]
                public float SensorValueAtEnd { get => endVl.Value; set => endVl.Value = value; }
                [ObjectID(361)]
                public ushort TicksAtEnd { get => endTm.Value; set => endTm.Value = value; }

                /// <summary>
                /// Object IDs for the raw-data headers; the length sizes the six-entry array filled
                /// by _getRawData.
                /// </summary>
                private static int[] objids = new int[]
                {
                    357,
                    356,
                    359,
                    358,
                    361,
                    360,
                };

                /// <summary>
                /// Uses the raw slope value directly, without this component's gain and offset.
                /// </summary>
                public float GetComponentValue(IMoleComponentCalItem calItem)
                    => Utilities.Miscellaneous.CalculateComponentMult(_getRawValue(this), calItem);
                #endregion
                #region .Ctor

                public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public ComponentPD(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pISec, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Record.Read has already consumed the class/ID byte, so reading starts at child 1
                /// and the byte is assigned directly; the remaining children are read in stream
                /// order.
                /// </summary>
                public ComponentPD(IDeviceObject pIObj, byte pSensorClassAndID, Stream stream)
                    : base(pIObj, -1, 0, -1, null)
                {
                    sensorClassAndID.Value = pSensorClassAndID;
                    for (int i = 1; i < children.Length; i++)
                        children[i].Read(stream);
                }
                /// <summary>
                /// Used by CreateCompatible for a new slot; identity comes from the calibration
                /// item rather than from a stream.
                /// </summary>
                public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx,
                    byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
                    : base(pIObj, objId, ofs, idx, null)
                {
                    _init(this, pSensorClassAndID, iCalItem);
                }
                private static void _init(ComponentPD cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;
                    cmp.pivotTableID.Value = iCalItem.PivotID;
                    // The ordinal is cast to byte, so values above 255 wrap.
                    cmp.calTableID.Value = (byte)iCalItem.Ordinal;
                }
                #endregion

                #region Members
                private DTByte sensorClassAndID;

                private DTByte pivotTableID;
                private DTByte calTableID;

                private DTByte state;
                private DTSingle mvMotorStart;

                private DTAnalysisTicks15 zeroTm;
                private DTSingle zeroVl;
                private DTAnalysisTicks15 startTm;
                private DTSingle startVl;
                private DTAnalysisTicks15 endTm;
                private DTSingle endVl;

                [FieldSize(1, 2)]
                private DTBytes padding;
                #region Resolvers
                /// <summary>
                /// In this class they only get their initial values, so _getValue returns the raw
                /// value unchanged.
                /// </summary>
                float gain = 1;
                float offset = 0;
                /// <summary>
                /// Rate of signal drop from start to end, scaled by 32: (startVl - endVl) / (endTm
                /// - startTm) * 32. E.g. level 5.0 at tick 20 and 3.0 at tick 40 give 2 / 20 * 32 =
                /// 3.2. A rising signal clamps to 0, and an end not after the start gives 0.
                /// </summary>
                private static float _getRawValue(ComponentPD cmp)
                {
                    if (cmp.startTm.Value < cmp.endTm.Value)
                    {
                        float dfTm = (float)cmp.endTm.Value - (float)cmp.startTm.Value;
                        float dfVl = (float)cmp.startVl.Value - (float)cmp.endVl.Value;
                        float result = dfVl / dfTm * 32f / 1f;
                        return Math.Max(0f, result);
                    }
                    return 0;
                }
                private static float _getValue(ComponentPD cmp)
                {
                    float baseValue = _getRawValue(cmp);
                    // Multiplies by gain and subtracts offset, unlike ComponentTCD, which divides
                    // by gain and adds offset.
                    return (baseValue * cmp.gain) - cmp.offset;
                }
                /// <summary>
                /// Six columns: zero, start and end, each as time then level.
                /// </summary>
                private static string[] _getRawData(ComponentPD cmp)
                {
                    string[] results = new string[objids.Length];
                    results[0] = cmp.zeroTm.Text;
                    results[1] = cmp.zeroVl.Text;
                    results[2] = cmp.startTm.Text;
                    results[3] = cmp.startVl.Text;
                    results[4] = cmp.endTm.Text;
                    results[5] = cmp.endVl.Text;
                    return results;
                }
                #endregion
                #endregion

                /// <summary>
                /// Inclusive at both ends.
                /// </summary>
                public bool Contains(int ticks) => ticks >= startTm.Value && ticks <= endTm.Value;

                /// <summary>
                /// Adds nothing for a component whose pivot ID is 255. Each of the zero, start and
                /// end points whose time matches the window adds a line, with the pivot title
                /// placed before the first one. If none match but either window edge lies within
                /// start..end, it adds the title, the component value and all three points.
                /// </summary>
                private static void _appendInfo(ComponentPD item, List<string> list, int minTimeIndex, int maxTimeIndex)
                {
                    int pivotID = item.pivotTableID.Value;
                    if (pivotID != 255)
                    {
                        bool hasMatched = false;
                        if (_isTimeMatch(item.zeroTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            // hasMatched is still false only for the first matching point, so the
                            // title is written once.
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                            hasMatched = true;
                        }
                        if (_isTimeMatch(item.startTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                            hasMatched = true;
                        }
                        if (_isTimeMatch(item.endTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                            hasMatched = true;
                        }
                        if (!hasMatched)
                        {
                            if (item.Contains(minTimeIndex) || item.Contains(maxTimeIndex))
                            {
                                _addTitle(item.App, pivotID, hasMatched, list);
                                list.Add(string.Format("{0} = {1:F3}", Language.Name(363, item.App), item.ComponentValue));
                                list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                                list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                                list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                            }
                        }
                    }
                }
                /// <summary>
                /// Prefers the pivot description, falls back to the pivot name, and adds nothing
                /// when both are null or empty; it only runs before a component's first line.
                /// </summary>
                private static void _addTitle(IDeviceApplication iApp, int pivotID, bool hasMatched, List<string> list)
                {
                    if (!hasMatched)
                    {
                        string desc = iApp.GetPivotDesc(pivotID);
                        if (string.IsNullOrEmpty(desc))
                            desc = iApp.GetPivotName(pivotID);
                        if (!string.IsNullOrEmpty(desc))
                            list.Add(desc);
                    }
                }
                /// <summary>
                /// Localized label for the ID, the value to two decimals, and the tick index
                /// formatted as a time.
                /// </summary>
                private static string _formatEvent(int id1, float value, int timeIndex, IDeviceApplication iApp)
                {
                    string text = Language.Name(id1, iApp);
                    return string.Format("{0} = {1:F2} @ {2}", text, value, DTAnalysisTicks15.Format(timeIndex));
                }
            }; // end ComponentPD
        };
    }
}
