/*
 * Supplies application 7's parameter properties and constructor, its periodic-sample results
 * section and its device control block. Parameters maps setup fields to typed properties and
 * reports a fixed 24-byte size. PeriodicSampleRX sizes its record array from the periodic sampling
 * setup during XRef and gives each record an analog, discrete or raw view based on the sampled
 * variable's data type. DeviceControlX is a fixed 24-byte block of command flags, stream commands,
 * virtual inputs and sample reset bits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        #region Application 7

        partial class App7 : BaseApp
        {
            #region Application Parameters

            partial class Parameters : DeviceSection, IParametersPD
            {
                /// <summary>
                /// Hidden from property grids by Browsable(false); it always reads "0" and ignores
                /// writes.
                /// </summary>
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                /// <summary>
                /// These properties pass straight through to the Value of their backing fields.
                /// </summary>
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value = value; } }

                /// <summary>
                /// Setup section with object ID 215.
                /// </summary>
                public Parameters(IDeviceApplication pIApp) : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                /// <summary>
                /// recordCount is ignored; the size is always 24 bytes.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return 24; }
            }
            #endregion

            #region Periodic Sampling

            class PeriodicSampleRX : DeviceSection
            {
                /// <summary>
                /// 64 records × 44 bytes = 2816.
                /// </summary>
                internal const int Sz = 2816;

                [ObjectID(237)]
                [DeviceArray(typeof(Record), 64, CountSerializationType.None, true, false)]
                [InheritLvlUp, CrossReference(SectionCode.Setup_Periodic_Sampling)]
                DTArray<Record> items;

                public PeriodicSampleRX(IDeviceApplication pIApp) : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 65, 0) { }

                #region Interfaces
                /// <summary>
                /// Sets the record count from the periodic sampling setup and lets each record pick
                /// its typed view from its matching setup entry.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    // Runs for a full refresh (null) or a change inside Setup_Periodic_Sampling;
                    // every other section's change is ignored.
                    if(pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
                    {
                        var config = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

                        // A missing setup section gives a count of 0, so the loop never reaches
                        // config.
                        if( config == null )
                            items.Count = 0;
                        else
                            items.Count = config.Array.Count;

                        // Record i is paired with setup entry i, with the count read once before
                        // looping.
                        for( int i = 0, count = items.Count; i < count; i++ )
                        {
                            items[i].XRef(config.Array[i]);
                        }
                    }
                }

                /// <summary>
                /// 10 records give 10 × 44 = 440 bytes.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * Record.Sz); }
                #endregion

                /// <summary>
                /// Result slot that reads and writes through objs[0] when a typed view is set and
                /// through the raw buffer when it is not.
                /// </summary>
                class Record : DeviceObject, IDeviceMorph
                {
                    internal const int Sz = 44;

                    [FieldSize(1, Sz)] DTBytes buffer;

                    public object MorphedObject { get { return objs[0]; } }
                    IDeviceObject[] objs = new IDeviceObject[1];

                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    #region Interfaces
                    public override string ObjectName
                    {
                        get { var a = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples; return a.Array[Ordinal].ObjectName; }
                    }

                    /// <summary>
                    /// Only one of the two forms reads from the stream.
                    /// </summary>
                    public override void Read(Stream stream) { if(objs[0] != null) objs[0].Read(stream); else buffer.Read(stream); }

                    public override void Write(Stream stream) { if (objs[0] != null) objs[0].Write(stream); else buffer.Write(stream); }

                    public override IDeviceObject[] GetActiveChildren() { return (objs[0] != null) ? objs[0].GetActiveChildren() : null; }

                    /// <summary>
                    /// Chooses the view from the data type of the sampled variable.
                    /// </summary>
                    public void XRef(IPeriodSample config)
                    {
                        switch(config.App.GetDataType(config.Variable.Attribute))
                        {
                            // Bit types Bit0 to Bit7 give a discrete view, reusing one that
                            // already exists.
                            case edbDataTypeCode.Bit0: case edbDataTypeCode.Bit1: case edbDataTypeCode.Bit2: case edbDataTypeCode.Bit3: case edbDataTypeCode.Bit4: case edbDataTypeCode.Bit5: case edbDataTypeCode.Bit6: case edbDataTypeCode.Bit7:
                                {
                                    if(!(objs[0] is RecordDiscrete))
                                        objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
                                    break;
                                }

                            // These two types drop the view, so the raw buffer is used again.
                            case edbDataTypeCode.Complex:
                            case edbDataTypeCode.Invalid:
                                objs[0] = null;
                                break;

                            // Any other type gets an analog view at the same parent, ID, offset
                            // and ordinal.
                            default:
                                {
                                    if(!(objs[0] is RecordAnalog))
                                        objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
                                    break;
                                }
                        }
                    }

                    public override string ToString() { return ObjectName; }
                    #endregion

                    #region Derived Terminal Classes
                    class RecordAnalog : DeviceObject, IPeriodAnalogR
                    {
                        [ObjectID(13)] DTSingle currentValue;
                        [ObjectID(305)] DTTimestamp currentTs;
                        [ObjectID(14)] DTSingle minimumValue;
                        [ObjectID(15)] DTTimestamp minimumTs;
                        [ObjectID(16)] DTSingle maximumValue;
                        [ObjectID(17)] DTTimestamp maximumTs;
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
                        /// Returns 0 when no samples were taken; otherwise accum ÷ count, e.g. 30
                        /// over 3 gives 10.
                        /// </summary>
                        public decimal Average { get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount.Value)); } }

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

            class DeviceControlX : DeviceSection	
            {
                public const int Sz = 24;

                /// <summary>
                /// Bits 0–3 map to 391–394, bits 4–5 to 422–423 and bit 7 to 395; bit 6 is not
                /// listed.
                /// </summary>
                [ExtendedField(false, 391, edbDataTypeCode.Bit0, 392, edbDataTypeCode.Bit1, 393, edbDataTypeCode.Bit2, 394, edbDataTypeCode.Bit3, 422, edbDataTypeCode.Bit4, 423, edbDataTypeCode.Bit5, 395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;
                
                DTByte halt;

                [ObjectID(399)]
                [DeviceArray(10, CountSerializationType.None, false, false)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;

                [ObjectID(575)] VirtualInputs pseudoInputs;
                [FieldSize(1, 3)]DTBytes spare;
                [ObjectID(545)] [CrossReference(SectionCode.Setup_Periodic_Sampling)] DTBits<UInt64> periodReset;

                public DeviceControlX(IDeviceApplication pIApp) : base(pIApp, 390, SectionCode.Device_Control, 33, 0) { }

                #region Interfaces
                /// <summary>
                /// Fixed at Sz whatever recordCount is.
                /// </summary>
                public override ushort AccessSize(int recordCount) { return Sz; }
                #endregion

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
                    /// Built with no FieldInfo, and reads its value from the stream at once.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }

                    #region Interfaces
                    public override string ToString() { return ObjectName; }
                    #endregion
                }

                class VirtualInputs : DTBits<Byte>
                {
                    #region Interfaces
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        var rt = new List<IDeviceObject>();
                        // Every child is returned, labelled from 1: child 0 becomes "#1".
                        for (var i = 0; i < children.Length; i++)
                        {
                            var v = children[i] as DTBit;
                            v.BitName = string.Format("{0} #{1}", Language.Name(575), i + 1);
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
        }

        #endregion
    }
}
