/*
 * Describes the byte layouts of device sections for three application revisions nested in Rev9:
 * App68a, App7 and App8. App7's and App8's constructors each build an ordered array of section
 * objects, pass it with the discovery info to _setAppAndIO, and then register three dictionaries.
 * Each section declares its fields as typed members, with attributes that attach object IDs, array
 * counts, byte sizes, bit mappings and cross-references. A section's AccessSize must stay in step
 * with the total of its fields. Periodic-sample result records start as a raw 44-byte buffer and
 * switch to an analog or a discrete layout when XRef reads the data type of the configured
 * variable.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassC.H2S
{
    partial class Rev9
    {
        #region 9.6.11

        partial class App68a : BaseApp
        {
            partial class Parameters : DeviceSection, IParametersPD
            {
                #region Constructors

                #endregion
                #region Properties

                /// <summary>
                /// Returns a fixed 24 bytes whatever recordCount is, so this section is always read
                /// or written as one block.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return 24;
                }

                #endregion
            }
            /// <summary>
            /// Control block of 16 bytes: command flags (1) + halt (1) + ten one-byte stream
            /// commands (10) + one byte of virtual inputs (1) + spare (3) = 16. This matches Sz and
            /// AccessSize.
            /// </summary>
            class DeviceControlX : DeviceSection
            {
                public const int Sz = 16;
                #region Constructors

                /// <summary>
                /// Uses the same base arguments as App7's DeviceControlX; the two classes differ
                /// only in the fields that follow.
                /// </summary>
                public DeviceControlX(IDeviceApplication pIApp)
                    : base(pIApp, 390, SectionCode.Device_Control, 33, 0)
                {

                }
                #endregion

                #region Properties

                /// <summary>
                /// Must equal Sz and the field total above. If a field is added or resized without
                /// changing this, the section's size no longer matches its fields.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return 16;
                }

                #endregion
                #region Other

                /// <summary>
                /// Maps single bits of the command byte to separate object IDs: bits 0–5 and bit 7
                /// each get one. Bit 6 has no entry.
                /// </summary>
                [ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3,
                                  422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;
                /// <summary>
                /// No attribute is attached, so unlike the neighbouring fields this byte gets no
                /// object ID or cross-reference.
                /// </summary>
                DTByte halt;
                /// <summary>
                /// A fixed set of ten one-byte entries, one per stream slot, linked to the streams
                /// setup section.
                /// </summary>
                [ObjectID(399)]
                [DeviceArray(10, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;
                /// <summary>
                /// One byte of bits, linked to the discrete-input setup and shown through
                /// VirtualInputs.GetActiveChildren.
                /// </summary>
                [ObjectID(575)]
                [CrossReference(SectionCode.Setup_Discrete_Input)]
                VirtualInputs pseudoInputs;
                /// <summary>
                /// Three bytes of padding that bring the block up to 16.
                /// </summary>
                [FieldSize(1, 3)]
                DTBytes spare;

                #endregion
                #region Definitions

                /// <summary>
                /// One byte per stream; only bit 0 is exposed, as object 400.
                /// </summary>
                class StreamControl : DeviceObject
                {
                    public const int Sz = 1;
                    #region Constructors

                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }
                    /// <summary>
                    /// This overload passes no FieldInfo and fills the object from the stream right
                    /// away, so the stream must be positioned at this entry's byte.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.IO.Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }
                    #endregion

                    #region Fields

                    [ExtendedField(false, 400, edbDataTypeCode.Bit0)]
                    DTByte ctrl;

                    #endregion

                    #region Other

                    /// <summary>
                    /// Looks up the stream at this entry's ordinal. For slot 3 it returns the name
                    /// of stream 3, and null when the app has no stream there.
                    /// </summary>
                    public override string ToString()
                    {
                        IProductStream pIPS = App.GetStream(this.Ordinal);
                        return (pIPS == null ? null : pIPS.Name);
                    }

                    #endregion
                }
                /// <summary>
                /// Bit set over one byte. Only some of its bits are offered as active children.
                /// </summary>
                class VirtualInputs : DTBits<Byte>
                {
                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, System.Reflection.FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                    }

                    #region Other

                    /// <summary>
                    /// Returns only children 1 to 4 and skips child 0 and any above 4. Each bit is
                    /// given a new label on every call, built from the localized name of object 575
                    /// and the loop index, so children[1] is shown as "#1". The code expects
                    /// children to have at least five entries and entries 1–4 to be DTBit;
                    /// otherwise the `as` cast gives null and the BitName assignment throws.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        List<IDeviceObject> array = new List<IDeviceObject>();
                        for (int i = 1; i < 5; i++)
                        {
                            DTBit pDTItm = this.children[i] as DTBit;
                            pDTItm.BitName = String.Format("{0} #{1}", Language.Name(575), i);
                            array.Add(pDTItm);
                        }
                        return array.ToArray();
                    }
                    #endregion
                }

                #endregion
            }
        }

        #endregion

        #region 9.7.0

        /// <summary>
        /// Shares its GUID and device class with App8 and differs from it in the numeric range and
        /// the revision label.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", 591616, 591625, "Model 330/331 H2S Analyzer", "Rev. 9.7.0")]
        class App7 : BaseApp
        {
            /// <summary>
            /// Adds all sections to one list in a fixed order and hands them over as a single
            /// array. Most section types are shared with App8, and the few that differ are chosen
            /// here.
            /// </summary>
            public App7(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIO(this));
                list.Add(new AnalogIns(this));
                list.Add(new DiscreteIns(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new Alarms(this));
                list.Add(new EventMonitors(this));
                list.Add(new SystemBasics(this));
                list.Add(new Parameters(this));
                list.Add(new Pivots(this));
                list.Add(new PhysicalProperties(this));
                list.Add(new ComponentFactoryCalInfo(this));
                list.Add(new ComponentDeviceCalInfo(this));
                list.Add(new TimedEvents(this));
                list.Add(new ProcessStreams(this));
                list.Add(new StreamLockouts(this));
                list.Add(new CalculationBlocks(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ProcessStreamR(this));
                list.Add(new CalculationBlockR(this));
                list.Add(new PeriodicSampleRX(this));
                list.Add(new CoreResults(this));
                // The second argument is 0 here; App8 passes MAX_ANALYSIS_IN_ARCHIVE in the same
                // place.
                list.Add(new AnalysisResults(this, 0));
                list.Add(new DeviceControlX(this));
                // Sections are handed over before the dictionaries are registered.
                _setAppAndIO(dInfo, this, list.ToArray());
                _registerDictionary(new DictionaryAnalysisEvents(this, 0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

            /// <summary>
            /// Application parameters record of 24 bytes (Sz and AccessSize). Its fields are
            /// mirrored by properties that read and write them as text, numbers or flags.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                #region Constructors

                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                #endregion
                #region Properties

                const int Sz = 24;
                /// <summary>
                /// Fixed size that ignores recordCount. It must stay equal to Sz and to the total
                /// of the fields below.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return 24;
                }

                #endregion
                #region Fields

                [ObjectID(197)]
                DTAnalysisTicks longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                /// <summary>
                /// unused3 and unused4 have no ObjectID and no property, but they sit in the
                /// declared sequence between syncH2SGainInCalTables and minMvForTape.
                /// </summary>
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                #endregion
                #region Persist

                /// <summary>
                /// The tick fields are read as text through Text and set from text through
                /// Translate, so callers never handle raw tick counts.
                /// </summary>
                public String LongTapeRunTime { get { return this.longTapeRunTicks.Text; } set { this.longTapeRunTicks.Translate(value); } }
                public String MinAnalysisTime { get { return this.absMinAnalysisTicks.Text; } set { this.absMinAnalysisTicks.Translate(value); } }
                /// <summary>
                /// Hidden from property browsers. The getter always returns "0" and the setter
                /// throws the value away, so this revision stores no maximum analysis time.
                /// </summary>
                [System.ComponentModel.Browsable(false)]
                public String MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return this.tapeLengthMM.Value; } set { this.tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return this.mVDeltaOnRra.Value; } set { this.mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return this.minMvForTape.Value; } set { this.minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return this.inhibitStreamResetOnLongTapeRun.Value; } set { this.inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return this.syncH2SGainInCalTables.Value; } set { this.syncH2SGainInCalTables.Value = value; } }

                #endregion
            }
            /// <summary>
            /// Periodic-sample results: 64 records × 44 bytes = 2816, which is Sz.
            /// </summary>
            class PeriodicSampleRX : DeviceSection
            {
                internal const int Sz = 2816;
                #region Constructors

                public PeriodicSampleRX(IDeviceApplication pIApp)
                    : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 65, 0)
                {
                }

                #endregion
                #region Persist

                /// <summary>
                /// Up to 64 records, linked to the periodic-sampling setup. XRef sets the number
                /// actually in use.
                /// </summary>
                [ObjectID(237)]
                [DeviceArray(typeof(Record), 64, CountSerializationType.None, true, false)]
                [InheritLvlUp]
                [CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTArray<Record> items;

                #endregion

                #region Properties

                /// <summary>
                /// Size grows with the record count, so 64 records give 2816 bytes. The result is
                /// cast to ushort, so only counts up to 1489 fit (1489 × 44 = 65516).
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return (ushort)(recordCount * 44);
                }

                #endregion
                #region Other

                /// <summary>
                /// Acts only on a full refresh (pIObj null) or on a change that comes from the
                /// periodic-sampling setup; changes from other sections are ignored. It sets the
                /// number of records to the number of setup entries (for example 3 entries give
                /// records 0–2), or to 0 when that setup section is missing, which also keeps the
                /// loop from touching pIPS. Each record is then linked to the setup entry at the
                /// same index so it can pick its layout.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
                    {
                        IPeriodSamples pIPS = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                        items.Count = (pIPS != null ? pIPS.Array.Count : 0);
                        for (int i = 0; i < items.Count; i++)
                            items[i].XRef(pIPS.Array[i]);
                    }
                }

                #endregion
                #region Definitions

                /// <summary>
                /// One result slot. It holds the raw 44-byte buffer until XRef(IPeriodSample) picks
                /// an analog or a discrete layout, which MorphedObject then returns.
                /// </summary>
                class Record : DeviceObject, IDeviceMorph
                {
                    internal const int Sz = 44;
                    #region Constructors

                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    #endregion

                    #region Persist

                    [FieldSize(1, 44)]
                    DTBytes buffer;

                    #endregion
                    #region Properties

                    /// <summary>
                    /// Takes its name from the setup entry at the same ordinal, so the setup
                    /// section must exist and have an entry at that index.
                    /// </summary>
                    public override string ObjectName
                    {
                        get
                        {
                            IPeriodSamples pIPS = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                            return pIPS.Array[this.Ordinal].ObjectName;
                        }
                    }
                    public object MorphedObject { get { return this.objs[0]; } }
                    #endregion
                    #region Fields

                    /// <summary>
                    /// A one-slot holder for the current layout object, or null while the raw
                    /// buffer is in use.
                    /// </summary>
                    IDeviceObject[] objs = new IDeviceObject[1];

                    #endregion
                    #region Other

                    /// <summary>
                    /// Reads into the chosen layout if there is one; otherwise the bytes go into
                    /// the raw buffer.
                    /// </summary>
                    public override void Read(System.IO.Stream stream)
                    {
                        if (this.objs[0] != null)
                            this.objs[0].Read(stream);
                        else
                            this.buffer.Read(stream);
                    }
                    /// <summary>
                    /// Mirrors Read. When no layout is chosen, the buffer writes back the bytes it
                    /// last read, so data whose type is unknown still goes back out.
                    /// </summary>
                    public override void Write(System.IO.Stream stream)
                    {
                        if (this.objs[0] != null)
                            this.objs[0].Write(stream);
                        else
                            this.buffer.Write(stream);
                    }
                    /// <summary>
                    /// Returns null while no layout is chosen, so callers see no child objects for
                    /// such a slot.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        return (this.objs[0] != null ? this.objs[0].GetActiveChildren() : null);
                    }
                    /// <summary>
                    /// Chooses the layout from the data type of the configured variable's
                    /// attribute. Invalid and Complex clear the layout, so the raw buffer is used.
                    /// Bit0–Bit7 choose the discrete layout, and any other type chooses the analog
                    /// one. An existing layout of the right kind is kept, so values already read
                    /// are not lost. A variable that changes from a Bit3 to a non-bit type replaces
                    /// the discrete object with a new analog one that has the same parent, ID, byte
                    /// offset and ordinal.
                    /// </summary>
                    public void XRef(IPeriodSample config)
                    {
                        switch (config.App.GetDataType(config.Variable.Attribute))
                        {
                            case edbDataTypeCode.Invalid:
                            case edbDataTypeCode.Complex:
                                this.objs[0] = null;
                                break;
                            case edbDataTypeCode.Bit0:
                            case edbDataTypeCode.Bit1:
                            case edbDataTypeCode.Bit2:
                            case edbDataTypeCode.Bit3:
                            case edbDataTypeCode.Bit4:
                            case edbDataTypeCode.Bit5:
                            case edbDataTypeCode.Bit6:
                            case edbDataTypeCode.Bit7:
                                if (this.objs[0] == null || !(this.objs[0] is RecordDiscrete))
                                {
                                    this.objs[0] = new RecordDiscrete(this.Parent, this.ObjectID, this.ByteOffset, this.Ordinal, null);
                                }
                                break;
                            default:
                                if (this.objs[0] == null || !(this.objs[0] is RecordAnalog))
                                {
                                    this.objs[0] = new RecordAnalog(this.Parent, this.ObjectID, this.ByteOffset, this.Ordinal, null);
                                }
                                break;
                        }
                    }
                    public override String ToString()
                    {
                        return this.ObjectName;
                    }

                    #endregion

                    /// <summary>
                    /// Analog result layout: current, minimum and maximum values with their
                    /// timestamps, an accumulator and a sample count.
                    /// </summary>
                    class RecordAnalog : DeviceObject, IPeriodAnalogR
                    {
                        #region Constructors

                        public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                            : base(pIObj, objId, ofs, idx, fi)
                        {
                        }

                        #endregion

                        #region Fields

                        [ObjectID(13)]
                        DTSingle currentValue;
                        [ObjectID(305)]
                        DTTimestamp currentTs;
                        [ObjectID(14)]
                        DTSingle minimumValue;
                        [ObjectID(15)]
                        DTTimestamp minimumTs;
                        [ObjectID(16)]
                        DTSingle maximumValue;
                        [ObjectID(17)]
                        DTTimestamp maximumTs;
                        /// <summary>
                        /// The accumulator is exposed under two object IDs: 20 typed as Average and
                        /// 18 typed as Accum.
                        /// </summary>
                        [ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
                        DTDecimal accum;
                        [ObjectID(19)]
                        DTUInt64 sampleCount;

                        #endregion
                        #region Properties

                        public float Current { get { return this.currentValue.Value; } }
                        public string CurrentTS { get { return this.currentTs.ToString(); } }
                        public float Minimum { get { return this.minimumValue.Value; } }
                        public string MinimumTS { get { return this.minimumTs.ToString(); } }
                        public float Maximum { get { return this.maximumValue.Value; } }
                        public string MaximumTS { get { return this.maximumTs.ToString(); } }
                        public decimal Accum { get { return this.accum.Value; } }
                        public ulong SampleCount { get { return this.sampleCount.Value; } }
                        /// <summary>
                        /// Average = accum / sampleCount, and 0 when the count is 0 so there is no
                        /// division by zero. For example, accum 50 and count 4 give 12.5.
                        /// </summary>
                        public decimal Average { get { return (this.sampleCount.Value == 0 ? 0m : Decimal.Divide(this.accum.Value, Convert.ToDecimal(this.sampleCount.Value))); } }

                        /// <summary>
                        /// Same lookup as Record.ObjectName: the setup entry at this ordinal gives
                        /// the name.
                        /// </summary>
                        public override string ObjectName
                        {
                            get
                            {
                                IPeriodSamples pIPS = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                                return pIPS.Array[this.Ordinal].ObjectName;
                            }
                        }
                        #endregion
                        #region Other

                        public override String ToString()
                        {
                            return this.ObjectName;
                        }
                        #endregion
                    }
                    /// <summary>
                    /// Discrete result layout: current value with its timestamp, the last off and
                    /// on timestamps, a transition count, and 10 Hz timers for elapsed, off and on
                    /// time.
                    /// </summary>
                    class RecordDiscrete : DeviceObject, IPeriodDiscreteR
                    {
                        #region Constructors

                        public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                            : base(pIObj, objId, ofs, idx, fi)
                        {
                        }

                        #endregion

                        #region Fields

                        /// <summary>
                        /// Uses object ID 13, the same as the analog layout's current value.
                        /// </summary>
                        [ObjectID(13)]
                        DTSingle currentValue;
                        [ObjectID(519)]
                        DTTimestamp currentTs;
                        [ObjectID(520)]
                        DTTimestamp offTS;
                        [ObjectID(521)]
                        DTTimestamp onTS;
                        [ObjectID(522)]
                        DTUInt32 transitionCount;
                        [ObjectID(523)]
                        DT10HzTimer elapsedTicks;
                        [ObjectID(524)]
                        DT10HzTimer offTicks;
                        [ObjectID(525)]
                        DT10HzTimer onTicks;

                        #endregion
                        #region Properties

                        public float Current { get { return this.currentValue.Value; } }
                        public string CurrentTS { get { return this.currentTs.ToString(); } }
                        public string OffTS { get { return this.offTS.ToString(); } }
                        public string OnTS { get { return this.onTS.ToString(); } }
                        public uint TransitionCount { get { return this.transitionCount.Value; } }
                        public ulong ElapsedTicks { get { return this.elapsedTicks.Value; } }
                        public ulong OffTicks { get { return this.offTicks.Value; } }
                        public ulong OnTicks { get { return this.onTicks.Value; } }

                        public override string ObjectName
                        {
                            get
                            {
                                IPeriodSamples pIPS = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                                return pIPS.Array[this.Ordinal].ObjectName;
                            }
                        }
                        #endregion
                        #region Other

                        public override String ToString()
                        {
                            return this.ObjectName;
                        }
                        #endregion
                    }
                }

                #endregion
            }
            /// <summary>
            /// App7's control block is the 16-byte App68a layout plus an 8-byte periodReset bit
            /// field: 16 + 8 = 24, matching Sz and AccessSize.
            /// </summary>
            class DeviceControlX : DeviceSection
            {
                public const int Sz = 24;
                #region Constructors

                public DeviceControlX(IDeviceApplication pIApp)
                    : base(pIApp, 390, SectionCode.Device_Control, 33, 0)
                {

                }
                #endregion

                #region Properties

                /// <summary>
                /// Must stay equal to Sz and to the field total.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return 24;
                }

                #endregion
                #region Other

                [ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3,
                                  422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;
                DTByte halt;
                [ObjectID(399)]
                [DeviceArray(10, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;
                /// <summary>
                /// Unlike App68a's version, this field has no cross-reference to the discrete-input
                /// setup.
                /// </summary>
                [ObjectID(575)]
                VirtualInputs pseudoInputs;
                [FieldSize(1, 3)]
                DTBytes spare;
                /// <summary>
                /// 64-bit field linked to the periodic-sampling setup. It is the part that takes
                /// this block from 16 to 24 bytes.
                /// </summary>
                [ObjectID(545)]
                [CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTBits<ulong> periodReset;

                #endregion
                #region Definitions

                class StreamControl : DeviceObject
                {
                    public const int Sz = 1;
                    #region Constructors

                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, System.IO.Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }
                    #endregion

                    #region Fields

                    [ExtendedField(false, 400, edbDataTypeCode.Bit0)]
                    DTByte ctrl;

                    #endregion

                    #region Other

                    /// <summary>
                    /// Returns the object name here, unlike App68a's StreamControl, which looks up
                    /// the stream name.
                    /// </summary>
                    public override string ToString()
                    {
                        return this.ObjectName;
                    }

                    #endregion
                }
                class VirtualInputs : DTBits<Byte>
                {
                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, System.Reflection.FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                    }

                    #region Other

                    /// <summary>
                    /// Returns every child bit, numbered from 1, so child 0 is labelled "#1". This
                    /// differs from App68a, which offers only children 1–4. Labels are rebuilt on
                    /// each call, and each child must be a DTBit.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        List<IDeviceObject> array = new List<IDeviceObject>();
                        for (int i = 0; i < this.children.Length; i++)
                        {
                            DTBit pDTItm = this.children[i] as DTBit;
                            pDTItm.BitName = String.Format("{0} #{1}", Language.Name(575), i + 1);
                            array.Add(pDTItm);
                        }
                        return array.ToArray();
                    }
                    #endregion
                }

                #endregion
            }
        }

        #endregion

        #region 9.8.0

        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", 591872, 591971, "Model 330/331 H2S Analyzer", "Rev. 9.8.0")]
        partial class App8 : BaseApp
        {
            /// <summary>
            /// Builds the same section sequence as App7 with these changes: Alarms1 in place of
            /// Alarms, CoreResultsX in place of CoreResults, and AnalysisResults given
            /// MAX_ANALYSIS_IN_ARCHIVE instead of 0. The three registered dictionaries are the
            /// same.
            /// </summary>
            public App8(Discovery dInfo)
            {
                List<IDeviceSection> list = new List<IDeviceSection>();
                list.Add(new ApplicationIO(this));
                list.Add(new AnalogIns(this));
                list.Add(new DiscreteIns(this));
                list.Add(new AnalogOuts(this));
                list.Add(new DiscreteOuts(this));
                list.Add(new Alarms1(this));
                list.Add(new EventMonitors(this));
                list.Add(new SystemBasics(this));
                list.Add(new Parameters(this));
                list.Add(new Pivots(this));
                list.Add(new PhysicalProperties(this));
                list.Add(new ComponentFactoryCalInfo(this));
                list.Add(new ComponentDeviceCalInfo(this));
                list.Add(new TimedEvents(this));
                list.Add(new ProcessStreams(this));
                list.Add(new StreamLockouts(this));
                list.Add(new CalculationBlocks(this));
                list.Add(new PeriodicSamples(this));
                list.Add(new Archives(this));
                list.Add(new ModbusSlave(this));
                list.Add(new Display(this));
                list.Add(new ProcessStreamR(this));
                list.Add(new CalculationBlockR(this));
                list.Add(new PeriodicSampleRX(this));
                list.Add(new CoreResultsX(this));
                list.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
                list.Add(new DeviceControlX(this));
                _setAppAndIO(dInfo, this, list.ToArray());

                _registerDictionary(new DictionaryAnalysisEvents(this, 0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

            /// <summary>
            /// Same 24-byte parameters layout and properties as App7.Parameters; a change to one
            /// does not reach the other.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                #region Constructors

                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                #endregion
                #region Properties

                const int Sz = 24;
                /// <summary>
                /// Fixed size that ignores recordCount and must match Sz and the fields.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return 24;
                }

                #endregion
                #region Fields

                [ObjectID(197)]
                DTAnalysisTicks longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                /// <summary>
                /// As in App7, these two fields have no ObjectID or property but hold their place
                /// between syncH2SGainInCalTables and minMvForTape.
                /// </summary>
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                #endregion
                #region Persist

                /// <summary>
                /// Tick fields are shown as text through Text and Translate.
                /// </summary>
                public String LongTapeRunTime { get { return this.longTapeRunTicks.Text; } set { this.longTapeRunTicks.Translate(value); } }
                public String MinAnalysisTime { get { return this.absMinAnalysisTicks.Text; } set { this.absMinAnalysisTicks.Translate(value); } }
                /// <summary>
                /// Hidden from property browsers. The getter returns "0" and the setter does
                /// nothing.
                /// </summary>
                [System.ComponentModel.Browsable(false)]
                public String MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return this.tapeLengthMM.Value; } set { this.tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return this.mVDeltaOnRra.Value; } set { this.mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return this.minMvForTape.Value; } set { this.minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return this.inhibitStreamResetOnLongTapeRun.Value; } set { this.inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return this.syncH2SGainInCalTables.Value; } set { this.syncH2SGainInCalTables.Value = value; } }

                #endregion
            }
            partial class PeriodicSampleRX : DeviceSection
            {
                /// <summary>
                /// 64 records × 44 bytes = 2816.
                /// </summary>
                internal const int Sz = 2816;
                #region Constructors

                public PeriodicSampleRX(IDeviceApplication pIApp)
                    : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 65, 0)
                {
                }

                #endregion
                #region Persist

                [ObjectID(237)]
                [DeviceArray(typeof(Record), 64, CountSerializationType.None, true, false)]
                [InheritLvlUp]
                [CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTArray<Record> items;

                #endregion

                #region Properties

                /// <summary>
                /// Record count × 44. The ushort cast limits this to counts up to 1489.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return (ushort)(recordCount * 44);
                }

                #endregion
                #region Other

                /// <summary>
                /// Same rule as App7: resize to the number of periodic-sampling setup entries (0 if
                /// that section is missing) and link each record to its entry, but only on a full
                /// refresh or a change from that setup section.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
                    {
                        IPeriodSamples pIPS = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                        items.Count = (pIPS != null ? pIPS.Array.Count : 0);
                        for (int i = 0; i < items.Count; i++)
                            items[i].XRef(pIPS.Array[i]);
                    }
                }

                #endregion
            }
        }

        #endregion

    }
}
