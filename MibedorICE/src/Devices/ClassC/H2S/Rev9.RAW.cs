/*
 * Defines the byte layouts and accessors for three sections of one device application revision:
 * periodic-sample result records, a device control block, and core analysis results. Each layout
 * is a class whose typed fields carry object IDs, sizes, array counts and cross-references in
 * attributes. A periodic-sample Record starts as a raw 44-byte buffer. Once XRef is given the
 * matching setup entry, the Record switches to an analog or discrete sub-layout, and its Read,
 * Write and GetActiveChildren then delegate to that sub-layout. Names for records, streams and I/O
 * channels are looked up at call time in other sections reached through App, with numbered
 * fallback text used when no setup object is found.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassC.H2S
{
    internal partial class Rev9
    {
        private partial class App8 : BaseApp
        {
            private partial class PeriodicSampleRX : DeviceSection
            {
                // Special record that contains either a RecordAnalog or RecordDiscrete
                private class Record : DeviceObject, IDeviceMorph
                {
                    /// <summary>
                    /// Byte size of one periodic-sample record; the raw buffer below is declared
                    /// with this size.
                    /// </summary>
                    internal const int Sz = 44;

                    /// <summary>
                    /// Used by Read and Write whenever no sub-layout has been chosen, so an
                    /// unresolved record still passes its bytes through the stream.
                    /// </summary>
                    [FieldSize(1, Sz)]
                    private DTBytes buffer;

                    /// <summary>
                    /// One-slot holder for the active sub-layout: a RecordAnalog, a RecordDiscrete,
                    /// or null. It is null until XRef runs, and XRef sets it back to null for
                    /// Complex or Invalid types. MorphedObject returns this slot.
                    /// </summary>
                    private IDeviceObject[] objs = new IDeviceObject[1];
                    public object MorphedObject { get { return objs[0]; } }

                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                    public override string ObjectName
                    {
                        get
                        {
                            // The name comes from the entry with the same Ordinal in the periodic
                            // sampling setup section, so result record n carries the name of setup
                            // entry n.
                            IPeriodSamples parent = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                            return parent.Array[Ordinal].ObjectName;
                        }
                    }

                    #region Overrides of DeviceObject

                    /// <summary>
                    /// Reads into the typed sub-layout when one exists, otherwise into the raw
                    /// buffer; XRef therefore has to run before a read for the values to land in
                    /// typed fields.
                    /// </summary>
                    public override void Read(Stream stream)
                    {
                        if (objs[0] != null)
                            objs[0].Read(stream);
                        else
                            buffer.Read(stream);
                    }

                    /// <summary>
                    /// Mirrors Read: writes the sub-layout if set, else the raw buffer, so a record
                    /// written back keeps the same shape it was read with.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        if (objs[0] != null)
                            objs[0].Write(stream);
                        else
                            buffer.Write(stream);
                    }

                    /// <summary>
                    /// Returns the sub-layout's children, or null (not an empty array) while no
                    /// sub-layout is set.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        return objs[0] != null ? objs[0].GetActiveChildren() : null;
                    }
                    #endregion

                    /// <summary>
                    /// Selects the sub-layout from the data type of the configured variable's
                    /// attribute. An existing object of the right class is kept, so values already
                    /// read survive repeated XRef calls; a change of class replaces it with a
                    /// fresh, unread object. For example, Bit3 gives a RecordDiscrete and Accum
                    /// gives a RecordAnalog.
                    /// </summary>
                    public void XRef(IPeriodSample config)
                    {
                        switch (config.App.GetDataType(config.Variable.Attribute))
                        {
                            case edbDataTypeCode.Average:
                            case edbDataTypeCode.Accum:
                            // Average, Accum and any code not listed elsewhere in this switch all
                            // fall here and use the analog layout.
                            default:
                                if (objs[0] == null || !(objs[0] is RecordAnalog))
                                    objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
                                return;

                            // Both codes clear the sub-layout, so the record goes back to reading
                            // and writing the raw buffer and reports no children.
                            case edbDataTypeCode.Complex: // Don't currently have this data format available.
                            case edbDataTypeCode.Invalid: // Invalid means an Empty Factor was returned.
                                objs[0] = null;
                                return;

                            // Any single-bit type code from Bit0 through Bit7 uses the discrete
                            // layout.
                            case edbDataTypeCode.Bit0:
                            case edbDataTypeCode.Bit1:
                            case edbDataTypeCode.Bit2:
                            case edbDataTypeCode.Bit3:
                            case edbDataTypeCode.Bit4:
                            case edbDataTypeCode.Bit5:
                            case edbDataTypeCode.Bit6:
                            case edbDataTypeCode.Bit7:
                                if (objs[0] == null || !(objs[0] is RecordDiscrete))
                                    objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
                                return;
                        }
                    }

                    // Show the 'name' in an Edit control
                    public override string ToString()
                    {
                        return ObjectName;
                    }

                    // Analog sub-section
                    private class RecordAnalog : DeviceObject, IPeriodAnalogR
                    {
                        /// <summary>
                        /// The analog layout holds current, minimum and maximum values, each paired
                        /// with its timestamp, followed by an accumulator and a sample count.
                        /// </summary>
                        [ObjectID(13)]
                        private DTSingle     currentValue;
                        [ObjectID(305)]
                        private DTTimestamp  currentTs;
                        [ObjectID(14)]
                        private DTSingle     minimumValue;
                        [ObjectID(15)]
                        private DTTimestamp  minimumTs;
                        [ObjectID(16)]
                        private DTSingle     maximumValue;
                        [ObjectID(17)]
                        private DTTimestamp  maximumTs;

                        /// <summary>
                        /// The accumulator carries two IDs, 20 tagged Average and 18 tagged Accum,
                        /// rather than a single ObjectID; the Average property below is derived
                        /// from this field.
                        /// </summary>
                        [ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
                        private DTDecimal    accum;

                        /// <summary>
                        /// Denominator for Average; a value of 0 makes Average return 0 instead of
                        /// dividing.
                        /// </summary>
                        [ObjectID(19)]
                        private DTUInt64     sampleCount;

                        // Interface implementation

                        public float    Current     { get { return currentValue.Value; } }
                        /// <summary>
                        /// Timestamps are exposed as text through each field's ToString, not as raw
                        /// values.
                        /// </summary>
                        public string   CurrentTS   { get { return currentTs.ToString(); } }
                        public float    Minimum     { get { return minimumValue.Value; } }
                        public string   MinimumTS   { get { return minimumTs.ToString (); } }
                        public float    Maximum     { get { return maximumValue.Value; } }
                        public string   MaximumTS   { get { return maximumTs.ToString(); } }
                        public decimal  Accum       { get { return accum.Value; } }
                        public ulong    SampleCount { get { return sampleCount.Value; } }
                        /// <summary>
                        /// Average is accum divided by sampleCount, for example 150 over 30 samples
                        /// gives 5. A zero sample count gives 0.
                        /// </summary>
                        public decimal  Average     { get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); } }

                        // Construction

                        public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                        // The output's name
                        public override string ObjectName
                        {
                            // Uses the same lookup as the enclosing Record, so the analog layout
                            // shows the same name as its wrapper.
                            get
                            {
                                IPeriodSamples parent = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                                return parent.Array[Ordinal].ObjectName;
                            }
                        }
                        // Show the 'name' in an Edit control
                        public override string ToString()
                        {
                            return ObjectName;
                        }
                    }

                    // Discrete sub-section
                    private class RecordDiscrete : DeviceObject, IPeriodDiscreteR
                    {
                        /// <summary>
                        /// Shares ID 13 for the current value with the analog layout, but its
                        /// current timestamp uses 519 where the analog layout uses 305.
                        /// </summary>
                        [ObjectID(13)]
                        private DTSingle     currentValue;
                        [ObjectID(519)]
                        private DTTimestamp  currentTs;
                        [ObjectID(520)]
                        private DTTimestamp  offTS;
                        [ObjectID(521)]
                        private DTTimestamp  onTS;
                        /// <summary>
                        /// Number of state changes, exposed as a uint.
                        /// </summary>
                        [ObjectID(522)]
                        private DTUInt32     transitionCount;
                        /// <summary>
                        /// The three timers are 10 Hz tick counters, exposed as ulong tick counts
                        /// with no conversion to seconds.
                        /// </summary>
                        [ObjectID(523)]
                        private DT10HzTimer  elapsedTicks;
                        [ObjectID(524)]
                        private DT10HzTimer  offTicks;
                        [ObjectID(525)]
                        private DT10HzTimer  onTicks;

                        // Interface implementation

                        public float    Current         { get { return currentValue.Value; } }
                        public string   CurrentTS       { get { return currentTs.ToString(); } }
                        public string   OffTS           { get { return offTS.ToString(); } }
                        public string   OnTS            { get { return onTS.ToString(); } }
                        public uint     TransitionCount { get { return transitionCount.Value; } }
                        public ulong    ElapsedTicks    { get { return elapsedTicks.Value; } }
                        public ulong    OffTicks        { get { return offTicks.Value; } }
                        public ulong    OnTicks         { get { return onTicks.Value; } }

                        // Construction
                        public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                        // The output's name
                        public override string ObjectName
                        {
                            // Same Ordinal-based name lookup as the Record and analog layouts.
                            get
                            {
                                IPeriodSamples parent = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                                return parent.Array[Ordinal].ObjectName;
                            }
                        }
                        // Show the 'name' in an Edit control
                        public override string ToString()
                        {
                            return ObjectName;
                        }
                    }
                }
            }

            /// <summary>
            /// Device control block: command flag bits, a halt byte, one command byte per stream,
            /// virtual input bits, spare bytes and periodic-sample reset bits.
            /// </summary>
            private class DeviceControlX : DeviceSection
            {
                /// <summary>
                /// The fields add up to this size: 1 (commandFlags) + 1 (halt) + 10 (streamCmds) +
                /// 1 (pseudoInputs) + 3 (spare) + 8 (periodReset) = 24.
                /// </summary>
                public const int Sz = 24;

                // Local Classes //

                private class StreamControl : DeviceObject
                {
                    /// <summary>
                    /// One command byte per stream.
                    /// </summary>
                    public const int Sz = 1;

                    /// <summary>
                    /// A single control byte tagged with ID 400 and the Bit0 type code.
                    /// </summary>
                    [ExtendedField(false, 400, edbDataTypeCode.Bit0)]
                    private DTByte ctrl;

                    // Construction

                    // Constructor used during Discovery
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                    // Constructor used during device document serialization
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream) : base(pIObj, objId, ofs, idx, (FieldInfo)null) { Read(stream); }

                    public override string ObjectName
                    {
                        get
                        {
                            // Uses the name of the stream at this ordinal. If there is none, it
                            // formats text resource 29 followed by a one-based number, so ordinal
                            // 0 gives "#1".
                            IProductStream stream = App.GetStream(Ordinal);
                            return stream != null ? stream.Name : string.Format("{0} #{1}", Language.Name(29), Ordinal + 1);
                        }
                    }

                    // Show the 'name' in an Edit control
                    public override string ToString() { return ObjectName; }
                }

                /// <summary>
                /// Byte of bits of which only bits 1 to 4 are reported as children.
                /// </summary>
                private class VirtualInputs : DTBits<byte>
                {
                    /// <summary>
                    /// Builds a new list on every call from bit indexes 1 through 4, leaving out
                    /// bit 0 and bits 5 to 7. Each bit is renamed every time it is listed, and its
                    /// number matches its bit index: index 3 becomes text resource 575 followed by
                    /// "#3".
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        List<IDeviceObject> list = new List<IDeviceObject>();

                        for (int i = 1; i < 5; i++)
                        {
                            DTBit input = children[i] as DTBit;
                            input.BitName = string.Format("{0} #{1}", Language.Name(575), i);
                                
                            list.Add(input);
                        }

                        return list.ToArray();
                    }
                    // Construction
                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) : base(pIObj, id, offset, index, fi) { }
                }

                // Elements //

                [ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1,
                               393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3,
                               422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5,
                               395, edbDataTypeCode.Bit7)]
                private DTByte    commandFlags;
                /// <summary>
                /// Has no ID or type attribute, unlike its neighbours.
                /// </summary>
                private DTByte    halt;

                /// <summary>
                /// Ten one-byte StreamControl entries, one per stream, cross-referenced to the
                /// stream setup section.
                /// </summary>
                [ObjectID(399)]
                [DeviceArray(10, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Streams)]
                private DTArray<StreamControl> streamCmds;

                /// <summary>
                /// The ID 575 is the same number used as the text resource for the bit names in
                /// VirtualInputs.
                /// </summary>
                [ObjectID(575)]
                [CrossReference(SectionCode.Setup_Discrete_Input)]
                private VirtualInputs pseudoInputs;

                /// <summary>
                /// Three bytes that bring periodReset to byte offset 16 (1 + 1 + 10 + 1 + 3).
                /// </summary>
                [FieldSize(1, 3)]
                private DTBytes spare;

                /// <summary>
                /// 64 reset bits cross-referenced to the periodic sampling setup entries.
                /// </summary>
                [ObjectID(545)]
                [CrossReference(SectionCode.Setup_Periodic_Sampling)]
                private DTBits<ulong> periodReset;



                // Construction
                public DeviceControlX(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 33, 0) { }

                /// <summary>
                /// Ignores recordCount and always returns 24, the same value as Sz.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return 24; }
            }

            private partial class CoreResultsX : DeviceSection, ICoreResultsPD_9_8, ICoreResultsPD
            {
                #region Data Members

                /// <summary>
                /// Total byte size of the core results section; AccessSize returns this value.
                /// </summary>
                internal static int Sz = 303;

                /// <summary>
                /// Element counts for the four I/O result arrays declared further down.
                /// </summary>
                private const int MaxAIs = 2;
                private const int MaxAOs = 3;
                private const int MaxFIs = 2;
                private const int MaxFOs = 2;

                [ObjectID(48)]
                private DTAnalysisTicks analysisTime;
                [ObjectID(49)]
                private DTAnalysisTicks cycleTime;
                [ObjectID(50)]
                private DTByte          analysisState;
                [ObjectID(55)]
                private DTByte          calTable;
                [ObjectID(51)]
                private DTByte          runningStream;
                [ObjectID(52)]
                private DTByte          runningStreamEvent;
                [ObjectID(53)]
                private DTByte          runningStreamTotalRuns;
                [ObjectID(54)]
                private DTByte          runningStreamCurrentRun;
                [ObjectID(56)]
                private DTByte          purgingStream;
                [ObjectID(57)]
                private DTUInt16        purgeTimeRemaining;
                /// <summary>
                /// Bits 0 to 3 of this word back the HaltCommanded, Halted, IsCalActive and
                /// IsPurgingNext properties, in that order.
                /// </summary>
                [ExtendedField(false, 58, edbDataTypeCode.Bit0, 59, edbDataTypeCode.Bit1,
                               60, edbDataTypeCode.Bit2, 61, edbDataTypeCode.Bit3)]
                private DTUInt32        flags;
                [ObjectID(62)]
                private DTTimestamp     timestamp;
                [ObjectID(66)]
                [CrossReference(SectionCode.Setup_Discrete_Input)]
                private DTBits<uint>    discreteInputs;
                [ObjectID(67)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                private DTBits<uint>    discreteOutputs;
                [ObjectID(68)]
                [CrossReference(SectionCode.Setup_Alarms)]
                private DTBits<uint>    latchedAlarms;
                [ObjectID(69)]
                [CrossReference(SectionCode.Setup_Alarms)]
                private DTBits<uint>    alarms;
                /// <summary>
                /// The field has no attribute, although the Events property that reads it is tagged
                /// with ID 70.
                /// </summary>
                private DTUInt32        events;
                /// <summary>
                /// Raw value in half-degree steps: the BoardTemp property divides by 2, so a raw 51
                /// reads as 25.5. Two IDs are attached, one tagged Fahrenheit and one Celsius.
                /// </summary>
                [ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)]
                private DTInt16         boardTemp;

                /// <summary>
                /// Ten one-byte queue entries, declared by interface type, with DTStreamQueueItem
                /// named in DeviceArray as the concrete element class.
                /// </summary>
                [ObjectID(73)]
                [DeviceArray(typeof(DTStreamQueueItem), 10, CountSerializationType.None, false, false)]
                private DTArray<IStreamQueueItem>  streamQueue;

                /// <summary>
                /// Ten raw stream command bytes, returned unchanged by CommandCodes.
                /// </summary>
                [ObjectID(74)]
                [FieldSize(1, 10)]
                private DTBytes         streamCmds;

                /// <summary>
                /// Two analog input readings, each 8 bytes, named through the analog input setup
                /// section.
                /// </summary>
                [ObjectID(75)]
                [DeviceArray(MaxAIs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Analog_Input)]
                private DTArray<RecordAIRes>    analogInputs;
                /// <summary>
                /// Three analog output readings.
                /// </summary>
                [ObjectID(76)]
                [DeviceArray(MaxAOs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Analog_Output)]
                private DTArray<RecordAORes>    analogOutputs;
                [ObjectID(77)]
                [DeviceArray(MaxFIs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Frequency_Input)]
                private DTArray<RecordFIRes>    frequencyInputs;
                [ObjectID(78)]
                [DeviceArray(MaxFOs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Frequency_Output)]
                private DTArray<RecordFORes>    frequencyOutputs;

                [ObjectID(329)]
                private DTAnalysisTicks         haltExitTmout;
                [ObjectID(330)]
                private DTAnalysisTicks         bypassExitTmout;
                /// <summary>
                /// 32 alarm timers, the same count as the bits in the uint alarm bit sets above.
                /// </summary>
                [ObjectID(344)]
                [DeviceArray(32, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Alarms)]
                private DTArray<DTUInt16TimerSeconds>  alarmTicks;

                /// <summary>
                /// These three status fields carry no attributes; the first two are exposed widened
                /// to uint.
                /// </summary>
                private DTByte                  bypassStatusFlags;
                private DTByte                  haltStatusFlags;
                private DTUInt16                lockoutFlags;

                [ObjectID(382)]
                private DTSingle                longTapeRunZero;
                [ObjectID(339)]
                private DTSingle                tapeUsed;
                [ObjectID(340)]
                private DTSingle                tapeRemaining;
                [ObjectID(341)]
                private DTSingle                estDaysRemaining;

                [ObjectID(585)]
                private DTUInt16                consecutiveFails;
                [ObjectID(586)]
                private DTByte                  channel1Code;
                [ObjectID(587)]
                private DTByte                  channel2Code;

                /// <summary>
                /// Two runtime components, exposed through Items and appended after the base
                /// children in GetActiveChildren.
                /// </summary>
                [DeviceArray(2, CountSerializationType.None, false, false)]
			    private DTArray<RuntimeComponent> rawData;
                #endregion

                #region Private Methods

                /// <summary>
                /// Returns the name of the setup object at the caller's ordinal, or a numbered
                /// default when the array is null or gives no device object. For example, with no
                /// analog input setup, ordinal 1 yields "Analog In #2".
                /// </summary>
                private static string _getIOName(string defName, IDeviceArray array, IDeviceObject me)
                {
                    IDeviceObject obj = array != null ? array.GetAbsObject(me.Ordinal) as IDeviceObject : null;

                    return obj != null ? obj.ObjectName : string.Format("{0} #{1}", defName, me.Ordinal + 1);
                }

                #endregion

                #region Interface Implementation

                // -------------------------------------------------------------------
                // Public Properties
                // -------------------------------------------------------------------

                // Resource 48
                [ObjectID(48)] public DTAnalysisTicks Elapsed { get { return analysisTime; } }
                // Resource 49
                [ObjectID(49)] public DTAnalysisTicks TotalTicks { get { return cycleTime; } }
                // Resource 50
                [ObjectID(50)] public byte State { get { return analysisState.Value; } }
                // Resource 51
                [ObjectID(51)] public byte CurrentStream { get { return runningStream.Value; } }
                // Resource 52
                [ObjectID(52)] public byte CurrentStreamEventType { get { return runningStreamEvent.Value; } }
                // Resource 53
                [ObjectID(53)] public byte CurrentStreamRunTotal { get { return runningStreamTotalRuns.Value; } }
                // Resource 54
                [ObjectID(54)] public byte CurrentStreamRunCount { get { return runningStreamCurrentRun.Value; } }
                // Resource 55
                [ObjectID(55)] public byte CurrentCalTbl { get { return calTable.Value; } }
                // Resource 56
                [ObjectID(56)] public byte PurgingStream { get { return purgingStream.Value; } }
                // Resource 57
                [ObjectID(57)] public ushort PurgeTimeRemaining { get { return purgeTimeRemaining.Value; } }
                // Resource 58
                [ObjectID(58)] public bool HaltCommanded { get { return flags.Value.GetBitState(0); } }
                // Resource 59
                [ObjectID(59)] public bool Halted { get { return flags.Value.GetBitState(1); } }
                // Resource 60
                [ObjectID(60)] public bool IsCalActive { get { return flags.Value.GetBitState(2); } }
                // Resource 61
                [ObjectID(61)] public bool IsPurgingNext { get { return flags.Value.GetBitState(3); } }
                // Resource 62
                [ObjectID(62)] public uint Timestamp { get { return timestamp.RawValue; } }
                // Resource 66
                [ObjectID(66)] public uint Dis { get { return discreteInputs.Value; } }
                // Resource 67
                [ObjectID(67)] public uint Dos { get { return discreteOutputs.Value; } }
                // Resource 68
                [ObjectID(68)] public uint Latched { get { return latchedAlarms.Value; } }
                // Resource 69
                [ObjectID(69)] public uint Alarms { get { return alarms.Value; } }
                // Resource 70
                [ObjectID(70)] public uint Events { get { return events.Value; } }
                // Resource 71
                [ObjectID(71)] public float BoardTemp { get { return boardTemp.Value / 2F; } }
                // Resource 73
                [ObjectID(73)] public TDeviceArray<IStreamQueueItem> StreamQueue { get { return streamQueue; } }
                // Resource 74
                [ObjectID(74)] public byte[] CommandCodes { get { return streamCmds.Value; } }

                // Resource 75
                [ObjectID(75)] public IIOResult[] AIs { get { IIOResult[] res = analogInputs.ToArray(); return res; } }
                // Resource 76
                [ObjectID(76)] public IIOResult[] AOs { get { IIOResult[] res = analogOutputs.ToArray(); return res; } }
                // Resource 77
                [ObjectID(77)] public IIOResult[] FIs { get { IIOResult[] res = frequencyInputs.ToArray(); return res; } }
                // Resource 78
                [ObjectID(78)] public IIOResult[] FOs { get { IIOResult[] res = frequencyOutputs.ToArray(); return res; } }

                // Auxiliary Properties
                public bool IsQueued(int streamID)
                {
                    // Linear scan over every queue slot, comparing each slot's StreamID (the low 3
                    // bits of its byte). It stops at the first match, so only stream IDs 0 to 7
                    // can ever match.
                    for (int i = 0; i < streamQueue.Length; i++) if (streamQueue[i].StreamID == streamID) return true; return false;
                }

                /// <summary>
                /// Checks in priority order: the running stream first, then the purging stream,
                /// then queue membership, with Standby as the fallback. A running stream counts as
                /// Purging only while purge time remains and the analysis state is 2 or less. For
                /// example, running stream 3 with 12 remaining and state 1 is Purging; with state 4
                /// it is Running.
                /// </summary>
                public edbProductStreamState GetStreamState(int streamID)
                {
                    if (streamID == runningStream.Value)
                    {
                        if (this.purgeTimeRemaining.Value > 0 && analysisState.Value <= 2)
                            return edbProductStreamState.Purging;
                        else
                            return edbProductStreamState.Running;
                    }
                    else if (streamID == purgingStream.Value)
                        return edbProductStreamState.Purging;
                    else
                        return IsQueued(streamID) ? edbProductStreamState.Queued : edbProductStreamState.Standby;
                }
                // Access the "Analysis Result Items"
                public IAnalysisResultItemPD[] Items { get { IAnalysisResultItemPD[] res = rawData.ToArray(); return res; } }

                // Access the "Analysis Status"
                public ushort BypassTmout { get { return bypassExitTmout.Value; } }
                public ushort HaltTmout { get { return haltExitTmout.Value; } }
                /// <summary>
                /// The byte-wide flag fields are widened to uint without any change in value.
                /// </summary>
                public uint BypassFlags { get { return bypassStatusFlags.Value; } }
                public uint HaltFlags { get { return haltStatusFlags.Value; } }
                public DTArray<DTUInt16TimerSeconds> AlarmTimers { get { return alarmTicks; } }
                public ushort ConsecutiveFails { get { return consecutiveFails.Value; } }
                /// <summary>
                /// Both channel codes are turned into text by the shared Rev9._channelText helper.
                /// </summary>
                public string AI1Code { get { return Rev9._channelText(channel1Code.Value); } }
                public string AI2Code { get { return Rev9._channelText(channel2Code.Value); } }

                // Access the "Tape System Status"
                public float LongTapeRunZero { get { return longTapeRunZero.Value; } }
                /// <summary>
                /// Tape values pass through unchanged as floats.
                /// </summary>
                public float TapeUsed { get { return tapeUsed.Value; } }
                public float TapeRemaining { get { return tapeRemaining.Value; } }
                public float EstDaysRemaining { get { return estDaysRemaining.Value; } }
                #endregion

                #region Construction

                public CoreResultsX(IDeviceApplication pIApp) : base(pIApp, 236, SectionCode.Results_Core_System, 34, 0) { }

                /// <summary>
                /// The base children come first, and the two runtime components are appended after
                /// them in array order.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>(base.GetActiveChildren());

                    for (int i = 0; i < this.rawData.Count; i++) list.Add(rawData[i]);

                    return list.ToArray();
                }

                /// <summary>
                /// Ignores recordCount and returns the fixed 303-byte size.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return (ushort)Sz; }

                #endregion

                #region Objects

                // Local Classes //

                // Stream Queue Entry Object
                private class DTStreamQueueItem : DeviceObject, IStreamQueueItem
                {
                    /// <summary>
                    /// One packed byte: the stream ID in bits 0 to 2 and the event index in bits 3
                    /// to 7. For example, 26 decodes as stream 2 (26 &amp; 7) and event 3 (26
                    /// &gt;&gt; 3).
                    /// </summary>
                    private byte value;

                    public override string Text
                    {
                        get
                        {
                            // Same decoding as the StreamID and Event properties below.
                            byte id = (byte)(value & 7), ev = (byte)(value >> 3);
                            IProductStream stream = App.GetStream(id);

                            // An entry whose stream ID has no stream object is shown as an empty
                            // string.
                            if (stream != null)
                            {
                                // Event indexes equal to the WaitFor length, or one past it, are
                                // both shown as Manual; lower indexes name the configured event
                                // type. With two WaitFor entries, events 0 and 1 are named and
                                // events 2 and 3 show Manual.
                                if (ev == stream.WaitFor.Length + 1) return string.Format("{0} [Ev:Manual]", stream.Name);
                                else
                                if (ev == stream.WaitFor.Length) return string.Format("{0} [Ev:Manual]", stream.Name);
                                else
                                return string.Format("{0} [Ev:{1}]", stream.Name, App.GetEventType(stream.WaitFor[ev].EventIndex));
                            }
                            else
                                return string.Empty;
                        }
                    }
            
                    /// <summary>
                    /// The setter discards assignments, so the value changes only through Read.
                    /// </summary>
                    public object Value { get { return value; } set { } }
                    public byte Event { get { return (byte)(value >> 3); } }
                    public byte StreamID { get { return (byte)(value & 7); } }
            
                    /// <summary>
                    /// Reported as an 8-bit byte, matching the single byte handled by Read and
                    /// Write.
                    /// </summary>
                    public override edbDataTypeCode DataType { get { return edbDataTypeCode.Byte; } }
                    public override int BitSize { get { return 8; } }

                    /// <summary>
                    /// Validation is a no-op for queue entries.
                    /// </summary>
                    public override void Validate() { }

                    public override void Read(Stream stream)
                    {
                        // Reads exactly one byte into the packed value.
                        value = Utilities.Serialization.ReadByte(stream);
                    }

                    public override void Write(Stream stream)
                    {
                        Utilities.Serialization.Write(value, stream);
                    }

                    // Construction
                    public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, FieldInfo fi) : base(pIObj, objId, offset, index, fi) { }
                }

                // Analog Input Reading Object
                private class RecordAIRes : DeviceObject, IIOResult
                {
                    /// <summary>
                    /// Two 4-byte floats: the unscaled input followed by the scaled output.
                    /// </summary>
                    internal const int Sz = 8;

                    [ObjectID(7)]
                    private DTSingle unscaledInput;
                    [ObjectID(8)]
                    private DTSingle scaledOutput;

                    public float InputValue { get { return unscaledInput.Value; } }
                    public float OutputValue { get { return scaledOutput.Value; } }

                    public RecordAIRes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

                    public override string ObjectName
                    {
                        get
                        {
                            IAnalogIns parent = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                            // Named from the analog input setup section, with "Analog In" as the
                            // default text when no matching setup object is found.
                            return _getIOName("Analog In", parent != null ? parent.AnalogInputs : null, this);
                        }
                    }
                    public override string ToString()
                    {
                        // Shows the unscaled input and the scaled output, each to two decimal
                        // places, separated by an arrow.
                        return string.Format("{0:F2} -> {1:F2}", unscaledInput, scaledOutput);
                    }
                }

                // Analog Output Reading Object
                private partial class RecordAORes : DeviceObject, IIOResult
                {
                    /// <summary>
                    /// Same 8-byte layout and the same IDs 7 and 8 as the analog input record.
                    /// </summary>
                    internal const int Sz = 8;

                    [ObjectID(7)]
                    private DTSingle unscaledInput;
                    [ObjectID(8)]
                    private DTSingle scaledOutput;
                }

                #endregion
            }
        }
    }
}
