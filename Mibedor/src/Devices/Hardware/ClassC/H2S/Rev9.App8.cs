/*
 * Defines application 8 of the Rev9 H2S analyzer as a set of device sections. The constructor
 * builds the section list from local section types and Valnoria-layout ones, hands it to the base
 * app, then registers three dictionaries. Parameters maps setup values to typed properties.
 * PeriodicSampleRX holds up to 64 result records, and each record takes an analog, discrete or raw
 * shape from the matching periodic sampling setup entry each time it is cross-referenced.
 * DeviceControlX is a fixed 24-byte command block, and CoreResultsX declares the live result
 * fields with their object IDs and cross-references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
// ClassC sections whose layout is the Valnoria one.
using Alarms1 = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.Alarms;
using CalculationBlockR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CalculationBlocksR;
using EventMonitors = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.EventMonitors;
using ModbusSlave = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ModbusSlave;
using PeriodicSamples = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSamples;
using ProcessStreamR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ProcessStreamR;
using SystemBasics = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.SystemBasics;
using StreamLockouts = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.StreamLockouts;
// The monitored-events list, the same as the Hybrid one.
using DictionaryEventsTrapOnly = Mibedor.Devices.Hardware.ClassE.Hybrid.DictionaryEventsTrapOnly;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        #region Application 8

        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", 591872, 592227, "Model 330/331 H2S Analyzer", "Rev. 9.8.0")]
        partial class App8 : BaseApp
        {
            /// <summary>
            /// Creates an app instance for use as a Discovery candidate or to re-create the app on the terminal when the device rev changes.
            /// </summary>
            public App8(Discovery dInfo)
            {
                // The sections are collected in a list and passed as an array, so the order of
                // these Add calls is the order _setAppAndIO receives them in.
                var sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new Alarms1(this));        
                sections.Add(new EventMonitors(this));
                sections.Add(new SystemBasics(this));
                sections.Add(new Parameters(this));
                sections.Add(new Pivots(this));
                sections.Add(new PhysicalProperties(this));
                sections.Add(new ComponentFactoryCalInfo(this));
                sections.Add(new ComponentDeviceCalInfo(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new ProcessStreams(this));
                sections.Add(new StreamLockouts(this));
                sections.Add(new CalculationBlocks(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ProcessStreamR(this));
                sections.Add(new CalculationBlockR(this));
                sections.Add(new PeriodicSampleRX(this));
                sections.Add(new CoreResultsX(this));
                // Only this section takes a second argument, the archive capacity constant from
                // BaseApp.
                sections.Add(new AnalysisResults(this, BaseApp.MAX_ANALYSIS_IN_ARCHIVE));
                sections.Add(new DeviceControlX(this));
                // Binds the discovery info and the assembled sections to this app, and runs before
                // any dictionary is registered below.
                _setAppAndIO(dInfo, this, sections.ToArray());

                // Dictionaries are registered only after the sections are in place; the trap-only
                // events dictionary comes from the Hybrid alias declared above.
                _registerDictionary(new DictionaryAnalysisEvents(this));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

            #region Application Parameters

            /// <summary>
            /// Application setup section with object ID 215 whose access size stays at Sz (24) no
            /// matter how many records are asked for.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                /// <summary>
                /// Fixed byte size reported by AccessSize.
                /// </summary>
                private const int Sz = 24;

                /// <summary>
                /// Tick values are exposed as strings: the getter reads the tick type's Text and
                /// the setter parses through Translate.
                /// </summary>
                [ObjectID(197)] DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)] DTAnalysisTicks15 absMinAnalysisTicks;

                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }

                /// <summary>
                /// The plain numeric and boolean fields below are wrapped by the typed properties
                /// further down, which read and write their Value directly.
                /// </summary>
                [ObjectID(200)] DTInt32 tapeLengthMM;
                [ObjectID(201)] DTSingle mVDeltaOnRra;
                [ObjectID(494)] DTBoolean inhibitStreamResetOnLongTapeRun;
                [ObjectID(502)] DTBoolean syncH2SGainInCalTables;

                DTUInt16 unused3;
                DTSingle unused4;

                [ObjectID(365)] DTSingle minMvForTape;

                /// <summary>
                /// Browsable(false) hides this from property grids; the getter always returns "0"
                /// and the setter discards any value.
                /// </summary>
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value = value; } }

                /// <summary>
                /// The 215 passed here is the same number used as this section's object ID.
                /// </summary>
                public Parameters(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                /// <summary>
                /// recordCount is ignored, so a request for 1 or 10 records both get 24.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return Sz; }
            }
            #endregion

            #region Periodic Sampling

            /// <summary>
            /// Results section for periodic sampling whose record count and record shapes follow
            /// the Setup_Periodic_Sampling section.
            /// </summary>
            class PeriodicSampleRX : DeviceSection
            {
                /// <summary>
                /// 64 records of 44 bytes each: 64 × 44 = 2816.
                /// </summary>
                internal const int Sz = 2816;

                /// <summary>
                /// Up to 64 records, cross-referenced to the setup section so that setup changes
                /// reach XRef below.
                /// </summary>
                [ObjectID(237)]
                [DeviceArray(typeof(Record), 64, CountSerializationType.None, true, false)]
                [InheritLvlUp, CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTArray<Record> items;

                public PeriodicSampleRX(IDeviceApplication pIApp) : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 65, 0) { }

                #region Interfaces
                /// <summary>
                /// Resizes the record array to match the setup section and has every record choose
                /// its typed view from its setup entry.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    // A null argument means a full refresh; otherwise only changes to objects in
                    // the periodic sampling setup section trigger work, and changes elsewhere are
                    // ignored.
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
                    {
                        var config = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

                        // With no setup section the count is 0, so the loop below never runs and
                        // config is not dereferenced.
                        if (config == null)
                            items.Count = 0;
                        else
                            items.Count = config.Array.Count;

                        // The count is read once; record i pairs with setup entry i, e.g. 5 setup
                        // entries give records 0 to 4.
                        for (int i = 0, count = items.Count; i < count; i++)
                        {
                            items[i].XRef(config.Array[i]);
                        }
                    }
                }

                /// <summary>
                /// Size grows with the record count: 3 records give 3 × 44 = 132 bytes, and the
                /// full 64 give 2816.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * Record.Sz); }
                #endregion

                /// <summary>
                /// One 44-byte result slot whose content is read and written through a typed view
                /// in objs[0] when one is set, or as raw bytes when it is not.
                /// </summary>
                class Record : DeviceObject, IDeviceMorph
                {
                    internal const int Sz = 44;

                    /// <summary>
                    /// Raw fallback of Sz bytes, used by Read and Write when no typed view has been
                    /// chosen.
                    /// </summary>
                    [FieldSize(1, Sz)] DTBytes buffer;

                    /// <summary>
                    /// Gives callers the current typed view, which is null until XRef picks an
                    /// analog or discrete shape.
                    /// </summary>
                    public object MorphedObject { get { return objs[0]; } }
                    /// <summary>
                    /// Single-slot holder for the typed view, replaced only by XRef.
                    /// </summary>
                    IDeviceObject[] objs = new IDeviceObject[1];

                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    #region Interfaces
                    public override string ObjectName
                    {
                        // The name comes from the setup entry at the same Ordinal, so results are
                        // labelled as they are configured.
                        get { var a = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples; return a.Array[Ordinal].ObjectName; }
                    }

                    /// <summary>
                    /// Reading goes through whichever form is active, so the typed view and the raw
                    /// buffer never both consume the stream.
                    /// </summary>
                    public override void Read(Stream stream) { if (objs[0] != null) objs[0].Read(stream); else buffer.Read(stream); }

                    public override void Write(Stream stream) { if (objs[0] != null) objs[0].Write(stream); else buffer.Write(stream); }

                    /// <summary>
                    /// With no typed view there are no children to show, and null is returned.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren() { return (objs[0] != null) ? objs[0].GetActiveChildren() : null; }

                    /// <summary>
                    /// Picks the record's shape from the data type of the variable the setup entry
                    /// samples.
                    /// </summary>
                    public void XRef(IPeriodSample config)
                    {
                        switch (config.App.GetDataType(config.Variable.Attribute))
                        {
                            // Any single-bit type Bit0 to Bit7 gives a discrete record; an
                            // existing discrete view is kept rather than rebuilt, so repeated XRef
                            // calls keep the same object.
                            case edbDataTypeCode.Bit0: case edbDataTypeCode.Bit1: case edbDataTypeCode.Bit2: case edbDataTypeCode.Bit3: case edbDataTypeCode.Bit4: case edbDataTypeCode.Bit5: case edbDataTypeCode.Bit6: case edbDataTypeCode.Bit7:
                                {
                                    if (!(objs[0] is RecordDiscrete))
                                        objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
                                    break;
                                }

                            // Complex and Invalid types clear the view, which sends Read and Write
                            // back to the raw buffer.
                            case edbDataTypeCode.Complex:
                            case edbDataTypeCode.Invalid:
                                objs[0] = null;
                                break;

                            // Every other type is treated as analog, and the existing analog view
                            // is reused when there is one.
                            default:
                                {
                                    if (!(objs[0] is RecordAnalog))
                                        objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
                                    break;
                                }
                        }
                    }

                    public override string ToString() { return ObjectName; }
                    #endregion

                    #region Derived Terminal Classes
                    /// <summary>
                    /// Analog result view: current, minimum and maximum values with timestamps,
                    /// plus an accumulator and sample count for the average.
                    /// </summary>
                    class RecordAnalog : DeviceObject, IPeriodAnalogR
                    {
                        [ObjectID(13)] DTSingle currentValue;
                        [ObjectID(305)] DTTimestamp currentTs;
                        [ObjectID(14)] DTSingle minimumValue;
                        [ObjectID(15)] DTTimestamp minimumTs;
                        [ObjectID(16)] DTSingle maximumValue;
                        [ObjectID(17)] DTTimestamp maximumTs;
                        /// <summary>
                        /// The accumulator is published under two extended object IDs, one tagged
                        /// Average and one tagged Accum.
                        /// </summary>
                        [ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
                        DTDecimal accum;
                        [ObjectID(19)] DTUInt64 sampleCount;

                        public float Current { get { return currentValue.Value; } }
                        public string CurrentTS { get { return currentTs.ToString(); } }
                        public float Minimum { get { return minimumValue.Value; } }
                        public string MinimumTS { get { return minimumTs.ToString(); } }
                        public float Maximum { get { return maximumValue.Value; } }
                        public string MaximumTS { get { return maximumTs.ToString(); } }
                        public decimal Accum { get { return accum.Value; } }
                        public UInt64 SampleCount { get { return sampleCount.Value; } }
                        /// <summary>
                        /// A zero sample count gives 0 rather than dividing by zero; otherwise it
                        /// is accum ÷ count, e.g. 50 over 4 samples gives 12.5.
                        /// </summary>
                        public decimal Average { get { return (sampleCount.Value == 0) ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); } }

                        public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                            : base(pIObj, objId, ofs, idx, fi)
                        {
                        }

                        #region Interfaces
                        public override string ObjectName
                        {
                            get { var a = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples; return a.Array[Ordinal].ObjectName; }
                        }

                        public override string ToString() { return ObjectName; }
                        #endregion
                    }

                    /// <summary>
                    /// Discrete result view: current state, on/off timestamps, transition count and
                    /// 10 Hz tick totals for elapsed, off and on time.
                    /// </summary>
                    class RecordDiscrete : DeviceObject, IPeriodDiscreteR
                    {
                        [ObjectID(13)] DTSingle currentValue;
                        [ObjectID(519)] DTTimestamp currentTs;

                        [ObjectID(520)] DTTimestamp offTS;
                        [ObjectID(521)] DTTimestamp onTS;
                        [ObjectID(522)] DTUInt32 transitionCount;

                        [ObjectID(523)] DT10HzTimer elapsedTicks;
                        [ObjectID(524)] DT10HzTimer offTicks;
                        [ObjectID(525)] DT10HzTimer onTicks;

                        public float Current { get { return currentValue.Value; } }
                        public string CurrentTS { get { return currentTs.ToString(); } }
                        public string OffTS { get { return offTS.ToString(); } }
                        public string OnTS { get { return onTS.ToString(); } }
                        public UInt32 TransitionCount { get { return transitionCount.Value; } }
                        public UInt64 ElapsedTicks { get { return elapsedTicks.Value; } }
                        public UInt64 OffTicks { get { return offTicks.Value; } }
                        public UInt64 OnTicks { get { return onTicks.Value; } }

                        public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                            : base(pIObj, objId, ofs, idx, fi)
                        {
                        }

                        #region Interfaces
                        public override string ObjectName
                        {
                            get { var a = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples; return a.Array[Ordinal].ObjectName; }
                        }

                        public override string ToString() { return ObjectName; }
                        #endregion
                    }
                    #endregion
                }
            }
            #endregion

            #region Device Control

            /// <summary>
            /// Device command block of fixed size Sz, holding command flags, per-stream commands,
            /// virtual inputs and per-sample reset bits.
            /// </summary>
            internal class DeviceControlX : DeviceSection
            {
                public const int Sz = 24;

                /// <summary>
                /// Each listed bit of the command byte is published under its own object ID: bits
                /// 0–3 map to 391–394, bits 4 and 5 to 422 and 423, and bit 7 to 395; bit 6 has no
                /// entry.
                /// </summary>
                [ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3, 422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;

                DTByte halt;

                /// <summary>
                /// Ten one-byte stream command slots, cross-referenced to the stream setup.
                /// </summary>
                [ObjectID(399)]
                [DeviceArray(10, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;

                [ObjectID(575)]
                [CrossReference(SectionCode.Setup_Discrete_Input)] VirtualInputs pseudoInputs;
                [FieldSize(1, 3)]
                DTBytes spare;
                [ObjectID(545)]
                [CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTBits<UInt64> periodReset;

                public DeviceControlX(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 33, 0) { }

                #region Interfaces
                /// <summary>
                /// recordCount is ignored; the block is always 24 bytes.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return Sz; }
                #endregion

                /// <summary>
                /// One-byte command slot for a single stream, with bit 0 published as object 400.
                /// </summary>
                class StreamControl : DeviceObject
                {
                    public const int Sz = 1;
                    [ExtendedField(false, 400, edbDataTypeCode.Bit0)]
                    DTByte ctrl;

                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }
                    /// <summary>
                    /// This overload has no FieldInfo and fills itself from the stream straight
                    /// away.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }

                    #region Interfaces

                    public override string ObjectName
                    {
                        // Uses the stream's name when App.GetStream finds one; otherwise builds
                        // Language.Name(29) with a 1-based number, so Ordinal 0 gives "#1".
                        get { var s = App.GetStream(Ordinal); return (s != null) ? s.Name : string.Format("{0} #{1}", Language.Name(29), Ordinal + 1); }
                    }
                    public override string ToString() { return ObjectName; }
                    #endregion
                }

                /// <summary>
                /// Bit set of virtual inputs whose visible children are limited by
                /// GetActiveChildren.
                /// </summary>
                internal class VirtualInputs : DTBits<Byte>
                {
                    #region Interfaces
                    /// <summary>
                    /// Returns a subset of <see cref="DTBits{T}.children"/> to hide unavailable inputs
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        // Children 1 to 4 are returned and child 0 is skipped; each label uses i
                        // directly, so child 1 becomes "#1" and child 4 becomes "#4".
                        var rt = new List<IDeviceObject>();
                        for (var i = 1; i < 5; i++)
                        {
                            var v = children[i] as DTBit;
                            // The name is reset on every call, so labels follow Language.Name(575)
                            // at the time of the call.
                            v.BitName = string.Format("{0} #{1}", Language.Name(575), i );
                            rt.Add(v);
                        }
                        return rt.ToArray();
                    }
                    #endregion

                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                    }
                }
            }
            #endregion

            #region Core Results

            partial class CoreResultsX : DeviceSection, ICoreResultsPD_9_8
            {
                /// <summary>
                /// These limits set the lengths of the analog and frequency input and output result
                /// arrays below.
                /// </summary>
                const int MaxAIs = 2;
                const int MaxAOs = 3;
                const int MaxFIs = 2;
                const int MaxFOs = 2;

                [ObjectID(48)] DTAnalysisTicks15 analysisTime;
                [ObjectID(49)] DTAnalysisTicks15 cycleTime;
                [ObjectID(50)] DTByte analysisState;
                [ObjectID(55)] DTByte calTable;
                [ObjectID(51)] DTByte runningStream;
                [ObjectID(52)] DTByte runningStreamEvent;
                [ObjectID(53)] DTByte runningStreamTotalRuns;
                [ObjectID(54)] DTByte runningStreamCurrentRun;
                [ObjectID(56)] DTByte purgingStream;
                [ObjectID(57)] DTUInt16 purgeTimeRemaining;

                /// <summary>
                /// Bits 0 to 3 of the flags word are published as object IDs 58 to 61.
                /// </summary>
                [ExtendedField(false, 58, edbDataTypeCode.Bit0, 59, edbDataTypeCode.Bit1, 60, edbDataTypeCode.Bit2, 61, edbDataTypeCode.Bit3)]
                DTUInt32 flags;
                [ObjectID(62)] DTTimestamp timestamp;
                [ObjectID(66)] [CrossReference(SectionCode.Setup_Discrete_Input)] DTBits<UInt32> discreteInputs;
                [ObjectID(67)] [CrossReference(SectionCode.Setup_Discrete_Output)] DTBits<UInt32> discreteOutputs;
                [ObjectID(68)] [CrossReference(SectionCode.Setup_Alarms)] DTBits<UInt32> latchedAlarms;
                [ObjectID(69)] [CrossReference(SectionCode.Setup_Alarms)] DTBits<UInt32> alarms;
                DTUInt32 events;
                /// <summary>
                /// The board temperature is published under two extended IDs, one for Fahrenheit
                /// and one for Celsius.
                /// </summary>
                [ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)] DTInt16 boardTemp;

                /// <summary>
                /// The element type comes from the attribute (DTStreamQueueItem) while the field is
                /// typed by interface; there are ten entries.
                /// </summary>
                [ObjectID(73)]
                [DeviceArray(typeof(DTStreamQueueItem), 10, CountSerializationType.None, false, false)]
                DTArray<IStreamQueueItem> streamQueue;

                [ObjectID(74)] [FieldSize(1, 10)] DTBytes streamCmds;

                [ObjectID(75)]
                [DeviceArray(MaxAIs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Analog_Input)]
                DTArray<RecordAIRes> analogInputs;
                [ObjectID(76)]
                [DeviceArray(MaxAOs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Analog_Output)]
                DTArray<RecordAORes> analogOutputs;
                [ObjectID(77)]
                [DeviceArray(MaxFIs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Frequency_Input)]
                DTArray<RecordFIRes> frequencyInputs;
                [ObjectID(78)]
                [DeviceArray(MaxFOs, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Frequency_Output)]
                DTArray<RecordFORes> frequencyOutputs;

                [ObjectID(329)] DTAnalysisTicks15 haltExitTmout;
                [ObjectID(330)] DTAnalysisTicks15 bypassExitTmout;

                /// <summary>
                /// Thirty-two timer entries, cross-referenced to the alarm setup.
                /// </summary>
                [ObjectID(344)]
                [DeviceArray(32, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Alarms)]
                DTArray<DTUInt16TimerSeconds> alarmTicks;

                DTByte bypassStatusFlags;
                DTByte haltStatusFlags;
                DTUInt16 lockoutFlags;

                [ObjectID(382)] DTSingle longTapeRunZero;
                [ObjectID(339)] DTSingle tapeUsed;
                [ObjectID(340)] DTSingle tapeRemaining;
                [ObjectID(341)] DTSingle estDaysRemaining;

                [ObjectID(585)] DTUInt16 consecutiveFails;
                [ObjectID(586)] DTByte channel1Code;
                [ObjectID(587)] DTByte channel2Code;

                /// <summary>
                /// Two runtime component entries with no object ID of their own.
                /// </summary>
                [DeviceArray(2, CountSerializationType.None, false, false)]
                DTArray<RuntimeComponent> rawData;
            }
            #endregion
        }

        #endregion
    }
}
