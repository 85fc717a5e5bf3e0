/*
 * Holds the device's table of up to ten analysis definitions, each a fixed 138-byte record in a
 * section image sized by AccessSize. Each record packs its target product stream, channel and
 * option bits into one flags byte and a curve set index into a codes word. It also keeps a 20-slot
 * table that links pivot IDs to global calibration table entries. XRef ties these together: on a
 * forced refresh, or when calibration tables or product streams change, each record rebuilds its
 * target stream's component mask from the selected TCD table, fills the matching calibration
 * indexes and limits the visible rows to the pivots present. Changing a record's curve set or
 * target stream starts this rebuild at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {

        // class Analyses
        [InhibitEditorPage]
        private class Analyses : DeviceSection, IHybridAnalyses
        {
            internal const int Sz = 1384;

            /// <summary>
            /// Ten analysis slots under object ID 504, the same ID the constructor registers; each
            /// slot holds an Analyses.Record, which XRef below relies on when it casts items.
            /// </summary>
            [ObjectID(504)]
            [DeviceArray(typeof(Analyses.Record), 10, true, true, true)]
            [InheritLvlUp]
            DTArray<IHybridAnalysis> items;

            public TDeviceArray<IHybridAnalysis> Array { get { return items; } }

            /// <summary>
            /// Registers the section under object ID 504 with the Setup_Analyses section code.
            /// </summary>
            public Analyses(IDeviceApplication pIApp)
                : base(pIApp, 504, SectionCode.Setup_Analyses, 24, 0)
            { }

            /// <summary>
            /// Returns AccessSize as a function of record count (ClassD II 2012)
            /// </summary>
            /// <param name="recordCount"></param>
            /// <returns></returns>
            public override ushort AccessSize(int recordCount)
            {
                // Four header bytes plus 138 bytes per analysis record; ten records need 1384,
                // matching Sz.
                return (ushort)(4 + 138*(recordCount));
            }

            /// <summary>
            /// Forwards a change notice to every record and then to the base section; each record
            /// decides for itself whether the change concerns it, since its XRef reacts only to
            /// null, calibration tables or product streams.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // A change to this array itself is passed to records as null, which forces a full
                // refresh of every record.
                if (pIObj == items) pIObj = null;
                for (int n = 0; n < items.Count; n++)
                {
                    Analyses.Record analysis = items[n] as Record;
                    analysis.XRef(pIObj);
                }

                // The base section receives the same object the records saw, including the null
                // substitution above.
                base.XRef(pIObj);
            }

            // Record
            public class Record : DeviceObject, IHybridAnalysis
            {
                /// <summary>
                /// Each record occupies exactly 138 bytes of the section image; Read and Write use
                /// this to keep records aligned whatever their fields consume.
                /// </summary>
                internal const int Sz = 138;
                const byte flagForceAbort = 0x01;
                const byte flagNormalize = 0x02;

                /// <summary>
                /// Bit positions inside the flags byte: bit 0 force abort, bit 1 normalize, bit 2
                /// channel, and bits 4 to 7 the target stream number.
                /// </summary>
                private const int posFlagForceAbort = 0;
                private const int posFlagNormalize = 1;
                private const int posFlagsChannel = 2;
                private const int posStreamID = 4;

                [FieldSize(2, 19)]
                DTANSIString name;

                /// <summary>
                /// Only the low three bits are interpreted here, as the curve set index; every
                /// setter that touches them preserves the remaining bits.
                /// </summary>
                DTUInt16 codes;

                /// <summary>
                /// Validate pairs each value with its setpoint and resets the matching comparator
                /// when either one is invalid.
                /// </summary>
                DTVariableAttribute lockVa;
                DTVariableAttribute lockLimit;

                DTVariableAttribute freeVa;
                DTVariableAttribute freeLimit;

                DTEnum<edbSetpointEvaluation> lockComparator; //  lock comparator
                DTEnum<edbSetpointEvaluation> freeComparator; // unlock comparator

                /// <summary>
                /// Four wait-for event slots, exposed as an array by WaitFor and reset one by one
                /// in Invalidate.
                /// </summary>
                [DeviceArray(4, CountSerializationType.None)]
                DTArray<DeviceEvents.TrapAndRuncount> triggers;

                /// <summary>
                /// Twenty slots, one per pivot ID, so slot n belongs to pivot n; XRef fills them
                /// and sets which of them are visible as rows.
                /// </summary>
                [ObjectID(550)]
                [DictionaryEntry((int)Language.dictionary.Product_Streams_Cal_Index)]
                [DeviceArray(typeof(Record.DTCalTableIndex), 20, CountSerializationType.None)]
                DTCalTableIndexes calTableIDs;

                DTByte timedEventTableID;
                /// <summary>
                /// Packed byte read through the position constants above; TargetStream reads and
                /// writes its high nibble.
                /// </summary>
                DTBits<byte> flags;

                DTAnalysisTicks15 analysisTicks15Hz;
                DTUInt64 purgeCtrls;
                DTUInt64 telemCtrls;

                [StringLength(19)]
                public string Name { get { return name.Value; } set { name.Value = value; } }

                /// <summary>
                /// Setters translate the incoming attribute into the existing field instead of
                /// reassigning it, so the field objects stay the ones this record owns.
                /// </summary>
                public IVariableAttribute LockValue { get { return lockVa; } set { lockVa.Translate(value); } }
                public IVariableAttribute LockSetpoint { get { return lockLimit; } set { lockLimit.Translate(value); } }

                public IVariableAttribute UnlockValue { get { return freeVa; } set { freeVa.Translate(value); } }
                public IVariableAttribute UnlockSetpoint { get { return freeLimit; } set { freeLimit.Translate(value); } }

                public edbSetpointEvaluation LockEval { get { return lockComparator.Value; } set { lockComparator.Value = value; } }
                public edbSetpointEvaluation UnlockEval { get { return freeComparator.Value; } set { freeComparator.Value = value; } }
                
                public DeviceEvents.TrapAndRuncount[] WaitFor { get { return triggers.ToArray(); } set { triggers.Translate(value); } }

                public TDeviceArray<IHybridCalTableIndex> CalibrationTableItems { get { return calTableIDs;} }

                /// <summary>
                /// index of the TCD curve set
                /// </summary>
                public int VirtualCalibrationTableIndex 
                { 
                    // The low three bits of the codes word select the curve set, giving indexes 0
                    // to 7.
                    get { return codes.Value & (ushort)0x7; } 
                    set 
                    { 
                        // Example: codes 0x00F5 set to 3 first clears the low bits to 0x00F0 and
                        // then stores 0x00F3.
                        ushort cd = (ushort)(codes.Value & ~(ushort)0x7);
                        // The value is not masked, so anything above 7 spills into the other bits
                        // of the codes word.
                        cd |= (ushort)value;
                        codes.Value = cd;
                        // Changing the curve set rebuilds the stream component flags and
                        // calibration table links.
                        XRef(null);
                    } 
                }

                /// <summary>
                /// index of the Timed Event Table    
                /// </summary>
                public byte TimedEventTableIndex { get { return timedEventTableID.Value; } set { timedEventTableID.Value = value; } }

                public bool ForceAbort { get { return flags[posFlagForceAbort]; } set { flags[posFlagForceAbort] = value; } }

                public bool Normalize { get { return flags[posFlagNormalize]; } set { flags[posFlagNormalize] = value; } }

                /// <summary>
                /// Bit 2 clear reads as Virtual1; any value other than Virtual1 sets the bit and
                /// reads back as Virtual2.
                /// </summary>
                public edbAnalysisChannel Channel { get { return flags[posFlagsChannel] ? edbAnalysisChannel.Virtual2 : edbAnalysisChannel.Virtual1; } set { flags[posFlagsChannel] = value == edbAnalysisChannel.Virtual1 ? false : true; } }

                /// <summary>
                /// one-based target product stream number ; zero means no target stream
                /// </summary>
                public byte TargetStream
                {
                    get
                    {
                        // Example: flags 0x25 reads as target stream 2, with the force abort and
                        // channel bits set.
                        byte mask = flags.Value;
                        // The upper four bits of the flags byte hold the one-based target stream,
                        // so streams 1 to 15 are representable.
                        return (byte)(mask >> posStreamID);
                    }
                    set
                    {
                        // Preserves the low four flag bits (abort, normalize, channel, spare)
                        // while replacing the stream number.
                        byte v = (byte)(flags.Value & 0xF);
                        // Example: flags 0x25 given the value 3 becomes 0x35; the shifted value is
                        // cast to a byte, so 17 is stored as 1.
                        v |= (byte)(value << posStreamID);
                        flags.Value = v;

                        // Retargeting rebuilds the new stream's component flags and this record's
                        // calibration links.
                        XRef(null);
                    }
                }

                public UInt64 PurgeOutputs { get { return purgeCtrls.Value; } set { purgeCtrls.Value = value; } }
                public UInt64 TelemOutputs { get { return telemCtrls.Value; } set { telemCtrls.Value = value; } }

                /// <summary>
                /// Text form of the cycle ticks; CycleTicks exposes the same value as a raw number
                /// and is read-only.
                /// </summary>
                public string CycleTime { get { return analysisTicks15Hz.Text; } set { analysisTicks15Hz.Translate(value); } }

                public UInt16 CycleTicks { get { return analysisTicks15Hz.Value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {}

                /// <summary>
                /// 1104 bits, the whole record including the tail that Read skips and Write pads.
                /// </summary>
                public override int BitSize { get { return Sz * 8; } }

                public override string ObjectName
                {
                    get
                    {
                        string nm = name.Value;
                        // Example: an unnamed record at ordinal 0 shows as the localized analysis
                        // label followed by "#1".
                        return string.IsNullOrEmpty(nm) ? string.Format("{0} #{1}", Language.Name((int)Language.dictionary.Analysis_Analysis), Ordinal + 1) : nm;
                    }
                }

                public override void Validate()
                {
                    // A comparator with an invalid value or setpoint is reset to None so the
                    // device never evaluates a half-defined condition.
                    if (!lockVa.IsValid || !lockLimit.IsValid) lockComparator.Value = edbSetpointEvaluation.None;
                    if (!freeVa.IsValid || !freeLimit.IsValid) freeComparator.Value = edbSetpointEvaluation.None;

                    base.Validate();
                }

                public override void Read(Stream stream)
                {
                    // The fields take 134 of the record's Sz bytes: the rest is skipped.
                    long end = stream.Position + Sz;
                    base.Read(stream);
                    // Seeks to the absolute end computed before the read, so the next record
                    // starts exactly Sz bytes later, however much base.Read consumed.
                    stream.Seek(end, SeekOrigin.Begin);
                }

                public override void Write(Stream stream)
                {
                    long end = stream.Position + Sz;
                    base.Write(stream);
                    // Pads with 0xff from wherever base.Write stopped up to Sz bytes; if the
                    // fields already reach the end, nothing is added.
                    while (stream.Position < end)
                        stream.WriteByte(0xff);
                }

                public override void Invalidate()
                {
                    base.Invalidate();
                    // The trigger slots are reset one by one after the base reset.
                    for (int n = 0; n < triggers.Length; n++)
                        triggers[n].Invalidate();
                }

                /// <summary>
                /// Takes null to force a refresh, or the object that changed; a refresh writes to
                /// the target stream object as well as to this record.
                /// </summary>
                public void XRef(IDeviceObject pIObj)
                {
                    // Refreshes only when asked for everything or when calibration tables or
                    // product streams changed.
                    bool refreshNeeded = pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables || pIObj.Section.SectionID == SectionCode.Setup_Streams;
                    if (refreshNeeded)
                    {
                        IHybridMoleComponentCalTables tables = App[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                        // TargetStream is one-based with 0 meaning none; whenever stream comes
                        // back null the rebuild below is skipped.
                        IHybridProductStream stream = App.GetStream(TargetStream) as IHybridProductStream;
                        int cti = VirtualCalibrationTableIndex;
                        // An out-of-range curve set index is reset to 0 and written back to the
                        // codes word.
                        if (cti >= tables.TablesCount)
                        {
                            cti = 0;
                            ushort cd = (ushort)(codes.Value & ~(ushort)0x7); 
                            cd |= (ushort)cti;
                            codes.Value = cd;
                        }
                        // Both tests matter here: with zero tables cti is still reset to 0 but
                        // fails this test, and without a target stream the codes reset is the only
                        // change made.
                        if (cti < tables.TablesCount && stream != null)
                        {
                            var set = tables.GetTable(cti, edbSensorClass.TCD);
                            // The target stream's component mask is rebuilt from the TCD table:
                            // one bit per pivot ID present.
                            stream.ComponentFlags = 0;
                            // Example: a TCD table holding pivots 0, 2 and 5 yields ComponentFlags
                            // 0x25.
                            for (int n = 0; n < set.Array.Count; n++)
                                stream.ComponentFlags |= (uint)(1 << set.Array[n].PivotID);

                            List<int> list = new List<int>();
                            int count = App.PivotCount;
                            // A local copy is shifted once per slot so that bit 0 always belongs
                            // to slot n.
                            uint flags = stream.ComponentFlags;
                            // Walks the 20 pivot slots alongside the component mask, shifting one
                            // bit per slot.
                            for (int n = 0; n < 20; n++)
                            {
                                // Slots are fetched by absolute position, so every one of the 20
                                // is visited whatever rows are currently visible.
                                var item = calTableIDs.GetAbsItem(n) as Record.DTCalTableIndex;
                                if ((flags & 1) != 0)
                                {
                                    list.Add(n);

                                    // Among pivot n's calibration items, the first whose table
                                    // index equals the selected curve set supplies the global
                                    // index; example: with cti 1 and items at table indexes 0 and
                                    // 1, the second item's ordinal is stored.
                                    var items = tables.GetItems((byte)n);
                                    IMoleComponentCalItem srcItem = null;
                                    if (items != null)
                                    {
                                        for (int m = 0; m < items.Length; m++)
                                            if (items[m].CalibrationTableIndex == cti)
                                            {
                                                srcItem = items[m];
                                                break;
                                            }
                                    }
                                    if (srcItem != null)
                                        item.GlobalCalibrationTableIndex = (byte)srcItem.Ordinal;
                                    else
                                        item.Invalidate();
                                }
                                else
                                    item.Invalidate();

                                flags >>= 1;
                            }

                            // Only the pivots present in the stream are exposed as visible rows.
                            calTableIDs.SetFlexMap(list);
                        }
                    }
                }

                public override string ToString()
                {
                    return ObjectName;
                }

                /// <summary>
                /// One slot of the 20-entry pivot table, holding a one-byte global calibration
                /// table index and a one-byte split map index.
                /// </summary>
                private class DTCalTableIndex : DeviceObject, IHybridCalTableIndex
                {
                    DTByte tableID;
                    DTByte splitMapID;

                    public DTCalTableIndex(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                        // A fresh index starts unassigned, with both bytes set to 0xff.
                        Invalidate();
                    }

                    [DictionaryEntry((int)Language.dictionary.Product_Streams_Cal_Index)]
                    public byte GlobalCalibrationTableIndex 
                    { 
                        get { return tableID.Value; } 
                        set 
                        { 
                            tableID.Value = value; 
                        } 
                    }

                    [DictionaryEntry((int)Language.dictionary.Analysis_FlexMapIndex)]
                    public byte SplitMapIndex { get { return splitMapID.Value; } set { splitMapID.Value = value; } }

                    /// <summary>
                    /// Resolves the stored index by absolute position in the calibration tables
                    /// section; gives null when that section is unavailable.
                    /// </summary>
                    public IMoleComponentCalItem GlobalCalibrationTableItem
                    {
                        get
                        {
                            var tables = App[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                            return tables == null ? null : tables.GetAbsItem(tableID.Value);
                        }
                    }

                    /// <summary>
                    /// The pivot ID is the slot position in the fixed 20-entry array.
                    /// </summary>
                    [Browsable(false)]
                    public int PivotID { get { return Ordinal; } }

                    /// <summary>
                    /// Takes the first calibration item available for this slot's pivot; when none
                    /// exists the stored index keeps its current value.
                    /// </summary>
                    public void SetDefault(IHybridMoleComponentCalTables iSecCal)
                    {
                        var itemsAvail = iSecCal.GetItems((byte)this.Ordinal);
                        if (itemsAvail != null && itemsAvail.Length > 0)
                            tableID.Value = (byte)itemsAvail[0].Ordinal;
                    }

                    /// <summary>
                    /// Display name is the pivot name for this slot's ordinal.
                    /// </summary>
                    public override string ObjectName { get { return App.GetPivotName(Ordinal); } }

                    public override void Invalidate()
                    {
                        // 0xff in both bytes is the unassigned state that XRef also uses for
                        // pivots without a matching item.
                        splitMapID.Value = tableID.Value = 0xff;
                    }

                    public override string ToString()
                    {
                        return ObjectName;
                    }
                }

                // DTCalTableIndexes
                private class DTCalTableIndexes : DTArray<IHybridCalTableIndex>, IRowNaming
                {
                    /// <summary>
                    /// Both constructors start with an empty flex map, so no row is visible until a
                    /// record's XRef supplies the pivots present in its stream.
                    /// </summary>
                    public DTCalTableIndexes(int length, IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                        : base(length, pIObj, id, offset, index, fi)
                    {
                        SetFlexMap(new List<int>());
                    }

                    public DTCalTableIndexes(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi) 
                        : base(pIObj, id, offset, index, fi)
                    {
                        SetFlexMap(new List<int>());
                    }
                    
                    public string GetRowName(int index)
                    {
                        return RowName(index);
                    }

                    /// <summary>
                    /// The row index is resolved through GetMappedObject, and the slot found
                    /// supplies the pivot ID used to look up the name in the pivot table.
                    /// </summary>
                    public override string RowName(int index)
                    {
                        var calIndex = GetMappedObject(index) as Record.DTCalTableIndex;
                        var props = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                        // Falls back to the not-specified label when no slot is found or its pivot
                        // ID lies outside the pivot table's property list.
                        if (calIndex != null && calIndex.PivotID >= 0 && calIndex.PivotID < props.Properties.Count)
                        {
                            // Split map indexes below 12 are marked with a trailing "+" on the row
                            // name; 0xff means no split.
                            if (calIndex.SplitMapIndex < 12)
                                return props.Properties[calIndex.PivotID].Name + "+";
                            else
                                return props.Properties[calIndex.PivotID].Name;
                        }
                        else
                            return Language.Name((int)Language.dictionary.Hardware_Not_Specified);
                    }
                }
            }
        }
    }
}
