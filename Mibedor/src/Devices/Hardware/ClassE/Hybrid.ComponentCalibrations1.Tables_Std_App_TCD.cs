/*
 * Loads and saves a device section of fixed-size calibration records for mole-fraction gas
 * components. Read takes a 32-bit count, then sorts each record into a per-table list chosen by
 * the low four bits of the record's last byte. Records with an out-of-range table number or sensor
 * class are dropped. Write first calls XRef, which flattens the entries of every table's active
 * children into the shared items array with sequential indexes and offsets, then writes that
 * array. The nested table classes report the Standard, Application, TCD and H2S sensor classes.
 * Their entry classes map device fields, recompute a conversion factor on each write and keep
 * their table number in the last padding byte.
 */
#region Using

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;

#endregion

namespace Mibedor.Devices.Hardware.ClassE
{
    /// <summary>
    ///   Functions for Mole-Fraction Gas Analysis, Including Supply Unit Entries
    /// </summary>
    internal partial class Hybrid
    {
        /// <summary>
        ///   Measurement System Calibration Information
        /// </summary>
        private partial class ComponentCalibrations1 : DeviceSection, IHybridMoleComponentCalTables
        {
            #region Data

            /// <summary>
            ///   Read Section Data
            /// </summary>
            /// <param name="stream">Data Stream</param>
            public override void Read(Stream stream)
            {
                // Puts the whole rebuild between BeginUpdate here and the CancelUpdates call in
                // the finally block, so the tables are refilled inside a single update bracket on
                // App.
                App.BeginUpdate();

                // The try covers everything from clearing the tables onward, so a stream that ends
                // or throws mid-record still reaches the closing call.
                try
                {
                // Previous tables are discarded, so Read replaces the section's contents rather
                // than merging into them. If a record read throws later, the section keeps only
                // the tables rebuilt up to that point.
                tables.Clear();

                // The section starts with a 32-bit record count. These are the same 4 bytes that
                // AccessSize and _Offset add ahead of the first record.
                var count = Serialization.ReadInt32(stream);

                // Clamps the count into 0..64. A negative count reads no records at all, and a
                // count of 100 is treated as 64, so only the first 64 records are consumed and the
                // rest stay unread in the source stream.
                if (count < 0)
                    count = 0;
                else if (count > 64)
                    count = 64;

                // One record-sized scratch array is reused for every record. The MemoryStream
                // below wraps that same array, so each fresh stream.Read shows through it without
                // allocating a new stream per record.
                var buf = new byte[RecordSz];

                var buffer = new MemoryStream(buf);

                // Each pass copies one RecordSz block from the source into buf, then reparses it
                // from its start through buffer.
                for (var i = 0; i < count; i++)
                {
                    // The source advances one record per pass before any skip test runs, so
                    // dropped records still keep the following records aligned on RecordSz
                    // boundaries.
                    stream.Read(buf, 0, RecordSz);

                    // Sensor class is first thing in record.

                    buffer.Seek(0, SeekOrigin.Begin);

                    // ReSharper disable once PossibleInvalidCastException
                    var sensorClass = (edbSensorClass) Serialization.ReadEnum(buffer, typeof (edbSensorClass));

                    // The table number is the low four bits of the record's final byte, so it
                    // ranges 0..15. For example, a final byte of 0x23 gives table 3. The entry
                    // classes keep CalibrationTableIndex in their last padding byte, which is
                    // where this read expects it.
                    var tableIndex = buf[buf.Length - 1] & 0xF;

                    // Table numbers 10 through 15 are dropped before any table is created, so they
                    // never add empty tables.
                    if (tableIndex >= 10)
                        continue;

                    // Compares enum values numerically: a record is kept only when its sensor
                    // class value is not greater than MFMS. Any class whose value lies above it is
                    // skipped whole.
                    if (sensorClass > edbSensorClass.MFMS)
                        continue;

                    // Tables are created on demand so tableIndex is always a valid position. A
                    // first record naming table 3 while the list is empty adds tables 0, 1, 2 and
                    // 3, each built with its own position as index. Tables never shrink here, and
                    // skipped numbers remain as empty tables.
                    while (tableIndex >= tables.Count)
                        tables.Add(new Table(this, 180, 0, tables.Count, null));

                    // buffer now sits just past the sensor class, so the table receives the
                    // remainder of the record along with the class already decoded from it.
                    tables[tableIndex].AddFromStream(buffer, sensorClass);
                }
                }
                finally
                {
                // Reached whether or not a read throws, so the update state never stays begun.
                App.CancelUpdates();
                }
            }

            /// <summary>
            ///   Write Section Data
            /// </summary>
            /// <param name="stream">Data Stream</param>
            public override void Write(Stream stream)
            {
                // Build Flat Table

                XRef(null);

                // XRef(null) passes the null branch of its section check, so items is always
                // rebuilt from the current tables before this call. Edits made through the
                // per-table entries reach the stream only through that rebuild.
                items.Write(stream);
            }

            #endregion

            #region Implementation

            /// <summary>
            ///   Object Name
            /// </summary>
            public override string ObjectName
            {
                get { return Language.Name(Strings.Calibrations, App); }
            }

            /// <summary>
            ///   Size On Device
            /// </summary>
            /// <param name="recordCount">Record Count</param>
            /// <returns>Bytes</returns>
            public override ushort AccessSize(int recordCount)
            {
                // The size is the 4-byte count header plus one fixed block per record, the same
                // layout _Offset indexes into; zero records gives 4. The sum is cast to ushort, so
                // a total above 65535 wraps rather than failing.
                return (ushort) (4 + RecordSz*recordCount);
            }

            /// <summary>
            ///   Recompose Server Table from Client Tables
            /// </summary>
            /// <param name="pIObj">Source Object</param>
            public override void XRef(IDeviceObject pIObj)
            {
                // A rebuild runs only for a null source, as Write passes, or for a change from the
                // archive calibration tables section. Objects from any other section return early
                // and leave items as it was.
                if (pIObj != null && pIObj.Section.SectionID != SectionCode.Archive_Calibration_Tables)
                    return;

                // items is emptied first so the rebuild doesn't append to the previous flat list,
                // and numbering restarts at zero.
                items.Wipe();

                // Walks tables in list order, then each table's active children, then each child's
                // entries, so table 0's entries come first in the flat array. The typed foreach
                // casts every active child to IHybridSensorMoleComponentCalTable, so a child of
                // any other type throws InvalidCastException.
                foreach (Table table in tables)
                    foreach (IHybridSensorMoleComponentCalTable i in table.GetActiveChildren())
                        for (var j = 0; j < i.Array.Count; j++)
                        {
                            // Each clone is parented to items and numbered by items.Count at that
                            // moment, so numbering runs across all tables. Two tables holding 3
                            // and 2 entries give indices 0..4 at offsets _Offset(0).._Offset(4).
                            // The as cast yields null when a clone isn't an IMoleComponentCalItem.
                            var clone = i.Array[j].Clone(items, _Offset(items.Count), items.Count) as IMoleComponentCalItem;

                            items.AddItem(clone);
                        }
            }

            /// <summary>
            ///   Calculate Offset for Array Entry
            /// </summary>
            /// <param name="index">Index</param>
            /// <returns>Value</returns>
            private static uint _Offset(int index)
            {
                // Byte position of a record within the section: it skips the 4-byte count, then
                // index whole records. Index 0 starts at 4 and index 2 at 4 + 2*RecordSz. The
                // table classes use it too, so entries read per table carry the same offsets as in
                // the flat section.
                return (uint) (4 + index*RecordSz);
            }

            /// <summary>
            ///   Display Name of a Calibration Entry
            /// </summary>
            /// <param name="calItem">Calibration Entry</param>
            /// <returns>Name</returns>
            private static string _GetNaming(IMoleComponentCalItem calItem)
            {
                // Fetches the analog-input setup section from the entry's App and looks the input
                // up by the entry's absolute SensorIndex. The as-cast result is used without a
                // null check, so that section has to be available.
                var analogIns = calItem.App[SectionCode.Setup_Analog_Input] as IAnalogIns;

                var analogIn = analogIns.AnalogInputs.GetAbsItem(calItem.SensorIndex);

                // A descriptive name needs both lookups to succeed. A missing input or a missing
                // pivot entry falls through to the unassigned form at the end.
                if (analogIn != null)
                {
                    var pivotTable = calItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;

                    var pivotItem = pivotTable.Properties[calItem.PivotID];

                    // For example, a pivot entry named A reached through an input named B with
                    // span 2.5 yields "A via B = 2.5".
                    if (pivotItem != null)
                        return string.Format("{0} via {1} = {2}", pivotItem.Name, analogIn.Name, calItem.Span);
                }

                // The fallback joins the localized Unassigned text and the entry's sensor class
                // with " - ", so unmatched entries can still be told apart by class.
                return string.Format("{0} - {1}", Language.Name(Strings.Unassigned), calItem.SensorClass);
            }

            #endregion

            #region Subclasses

            /// <summary>
            ///   Parameterized Component Calibration Item
            /// </summary>
            private class ParamComponent : DeviceObject, IMoleComponentCalItem
            {
                #region Constructor & Overrides

                /// <summary>
                ///   Fill in for other tables
                /// </summary>
                /// <param name="pIObj">Parent</param>
                /// <param name="objId">Object ID</param>
                /// <param name="ofs">Offset</param>
                /// <param name="idx">Index</param>
                /// <param name="fi">Field Info</param>
                public ParamComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                ///   Visual Aide (uses parent's map)
                /// </summary>
                /// <returns>Entry Data</returns>
                public override string ToString()
                {
                    // Describes the entry through App's pivot description for its pivot id. The
                    // entry classes inside the tables use GetPivotName instead.
                    return App.GetPivotDesc(_PivotTableID.Value);
                }

                #endregion

                #region Implementation

                /// <summary>
                /// Unlike the data fields after it, the class field carries no ObjectID attribute;
                /// SensorClass reads and writes it directly here.
                /// </summary>
                private DTEnum<edbSensorClass> _SensorClass;

                public edbSensorClass SensorClass
                {
                    get { return _SensorClass.Value; }
                    set { _SensorClass.Value = value; }
                }

                [ObjectID(486)]
                private DTByte _InputChannelId;

                public byte SensorIndex
                {
                    get { return _InputChannelId.Value; }
                    set { _InputChannelId.Value = value; }
                }

                [ObjectID(495)]
                private DTEnum<edbCalGasEntryUnits> _InputUnits;

                public edbCalGasEntryUnits CalGasUnits
                {
                    get { return _InputUnits.Value; }
                    set { _InputUnits.Value = value; }
                }

                [ObjectID(170)]
                [CrossReference(SectionCode.Setup_Pivot_Table)]
                private DTByte _PivotTableID;

                [CrossReference(SectionCode.Setup_Pivot_Table)]
                public byte PivotID
                {
                    get { return _PivotTableID.Value; }
                    set { _PivotTableID.Value = value; }
                }

                /// <summary>
                /// Has no ObjectID and no accessor in this class. In the table entry classes, the
                /// same field is recomputed on every Write.
                /// </summary>
                private DTSingle _MFConversionFactor;

                [ObjectID(310)]
                private DTSingle _FullScale;

                public float ReportRange
                {
                    get { return _FullScale.Value; }
                    set { _FullScale.Value = value; }
                }

                [ObjectID(118)]
                private DTSingle _CalibrationStdSpan;

                public float Span
                {
                    get { return _CalibrationStdSpan.Value; }
                    set { _CalibrationStdSpan.Value = value; }
                }

                [ObjectID(119)]
                private DTSingle _CalibrationStdZero;

                [ObjectID(121)]
                private DTSingle _ResponseFactorDevLimit;

                public float FactorDeviation
                {
                    get { return _ResponseFactorDevLimit.Value; }
                    set { _ResponseFactorDevLimit.Value = value; }
                }

                [ObjectID(123)]
                private DTSingle _ResponseOffsetDevLimit;

                public float BDeviation
                {
                    get { return _ResponseOffsetDevLimit.Value; }
                    set { _ResponseOffsetDevLimit.Value = value; }
                }

                [ObjectID(124)]
                private DTSingle _LowCutoff;

                public float Cutoff
                {
                    get { return _LowCutoff.Value; }
                    set { _LowCutoff.Value = value; }
                }

                [ObjectID(511)]
                private DTUInt32 _TSUpdateRF;

                [ObjectID(120)]
                private DTSingle _ResponseFactor;

                /// <summary>
                /// Exposed as double but stored in a single-precision field, so a value set here
                /// reads back rounded to float. For example, 0.1 reads back as about 0.10000000149.
                /// </summary>
                public double Factor
                {
                    get { return _ResponseFactor.Value; }
                    set { _ResponseFactor.Value = (float) value; }
                }

                [Browsable(false)]
                public bool ResponseFactorFixed
                {
                    // Always reports false and discards assignments, so this entry type never
                    // marks its response factor as fixed.
                    get { return false; }
                    set { }
                }

                [ObjectID(512)]
                private DTUInt32 _TSUpdateRO;

                [ObjectID(122)]
                private DTSingle _ResponseOffset;

                /// <summary>
                /// Same float narrowing as Factor applies to the offset term.
                /// </summary>
                public double B
                {
                    get { return _ResponseOffset.Value; }
                    set { _ResponseOffset.Value = (float) value; }
                }

                /// <summary>
                /// Byte block whose final byte doubles as the calibration table number used by
                /// CalibrationTableIndex.
                /// </summary>
                [FieldSize(1, 48)]
                private DTBytes _Padding;

                public byte CalibrationTableIndex
                {
                    get
                    {
                        // Reads and writes index Length - 1, so the padding must hold at least one
                        // byte. Keeping the number there is what lets the section Read find it in
                        // a record's final byte when the padding ends the record.
                        return _Padding.Value[_Padding.Value.Length - 1];
                    }
                    set
                    {
                        _Padding.Value[_Padding.Value.Length - 1] = value;
                    }
                }

                #endregion
            }

            /// <summary>
            /// Table of Standard-class entries. Its published properties are constants that discard
            /// assignments, and entries come either from AddFromStream or from the DeviceArray
            /// element type ComponentStd.
            /// </summary>
            private class TableStd : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                public TableStd(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Entries added through AddFromStream get offsets from the section's _Offset, so
                /// their positions match the flat layout XRef rebuilds.
                /// </summary>
                [ObjectID(761)]
                [DeviceArray(typeof(ComponentStd), 64, false, true)]
                private DTArray<IMoleComponentCalItem> _Items;

                /// <summary>
                /// Object Name
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        // The name is the localized text of edbSensorClass.Standard alone, passed
                        // through a bare "{0}" format.
                        return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Standard, App));
                    }
                }

                #region IHybridMoleComponentCalTable Members

                #region Published Interface

                /// <summary>
                /// Normalization
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    // Fixed at On; the setter drops the value, so normalization can't be changed
                    // for this table kind.
                    get { return edbStandardDiscreteState.On; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Ticks
                /// </summary>
                public ushort AnalysisTicks
                {
                    // Always zero and the setter ignores input, matching the fixed "0:00" text of
                    // AnalysisTime.
                    get { return 0; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Time
                /// </summary>
                public string AnalysisTime
                {
                    // Constant text; the setter discards whatever is assigned.
                    get { return "0:00"; }
                    set { }
                }

                #endregion

                /// <summary>
                /// Indexer
                /// </summary>
                /// <param name="index">Index</param>
                /// <returns>Value</returns>
                public IMoleComponentCalItem this[int index]
                {
                    get { return _Items[index]; }
                }

                /// <summary>
                /// Length
                /// </summary>
                public int Length
                {
                    // Counts entries currently in _Items, including those added from the stream.
                    get { return _Items.Count; }
                }

                /// <summary>
                /// Array of Items
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return _Items; }
                }

                /// <summary>
                /// Remove Tag from Stored Item
                /// </summary>
                /// <param name="stream">Stream</param>
                /// <param name="calTableIndex">Cal Table Index</param>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // The new entry takes the next free position. With 3 entries present it gets
                    // index 3 and offset _Offset(3), then reads its fields from stream. The
                    // initializer runs after the constructor's Read, so calTableIndex replaces any
                    // table byte from the stream. The byte cast truncates large values, for
                    // example 260 becomes 4.
                    var item = new ComponentStd(_Items, _Offset(_Items.Count), _Items.Count, stream)
                    {
                        CalibrationTableIndex = (byte)calTableIndex
                    };

                    // Appended after construction, so Length grows by one per call.
                    _Items.AddItem(item);
                }

                /// <summary>
                /// Mole Fraction Array
                /// </summary>
                public edbSensorClass SensorClass
                {
                    // Reports Standard no matter what its entries hold.
                    get { return edbSensorClass.Standard; }
                }

                #endregion

                /// <summary>
                /// Clients Copy of Standard Item
                /// </summary>
                private class ComponentStd : DeviceObject, IMoleComponentCalItemStd
                {
                    /// <summary>
                    /// Force Initializations
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="objId">Object ID</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="fi">Field Info</param>
                    public ComponentStd(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                        // Defaults for entries created by the array machinery: Standard class,
                        // input channel 0xFF and span 1. The stream constructor sets only the
                        // class, since Read fills the rest.
                        _SensorClass.Value = edbSensorClass.Standard;
                        _InputChannelId.Value = 0xFF;
                        _CalibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Constructing an Entry in the Calibration Table 
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="stream">Stream</param>
                    public ComponentStd(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx)
                    {
                        // Set explicitly because Read below starts at the second child and never
                        // loads the first.
                        _SensorClass.Value = edbSensorClass.Standard;

                        // Consumes the rest of the record from the stream's current position, one
                        // child after another.
                        Read(stream);
                    }

                    /// <summary>
                    /// Visual Aide
                    /// </summary>
                    public override string ObjectName
                    {
                        // Delegates to _GetNaming, which uses this entry's SensorIndex, PivotID,
                        // Span and SensorClass.
                        get { return _GetNaming(this); }
                    }

                    #region Data

                    /// <summary>
                    /// Read Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Read(Stream stream)
                    {
                        // Starts at index 1, so the first child keeps the value the constructor
                        // gave it. The stream must already be past that child's bytes, as the
                        // section Read leaves its buffer after decoding the sensor class.
                        for (int i = 1; i < children.Length; i++)
                            children[i].Read(stream);
                    }

                    /// <summary>
                    /// Write Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Write(Stream stream)
                    {
                        // Recomputed on every write from the current entry units:
                        // ConvertEntryUnits applied to 1 in those units, expressed as mole
                        // fraction. The written factor therefore follows any CalGasUnits change
                        // made since the entry was read.
                        _MFConversionFactor.Value =
                            Units.ConvertEntryUnits(_InputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);

                        // Writes every child from index 0, including the one Read skips, so each
                        // written record is complete.
                        for (int i = 0; i < children.Length; i++)
                            children[i].Write(stream);
                    }

                    #endregion

                    public override string ToString()
                    {
                        // Gives App's pivot name for the stored pivot id. This is shorter than
                        // ObjectName, which also names the input and span.
                        return App.GetPivotName(_PivotTableID.Value);
                    }

                    #region Properties

                    private DTEnum<edbSensorClass> _SensorClass;

                    [ObjectID(486)]
                    private DTByte _InputChannelId;

                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> _InputUnits;

                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte _PivotTableID;

                    /// <summary>
                    /// Has no ObjectID and no property; Write is its only writer.
                    /// </summary>
                    private DTSingle _MFConversionFactor;

                    [ObjectID(310)]
                    private DTSingle _FullScale;

                    [ObjectID(118)]
                    private DTSingle _CalibrationStdSpan;

                    [ObjectID(119)]
                    private DTSingle _CalibrationStdZero;

                    [ObjectID(121)]
                    private DTSingle _ResponseFactorDevLimit;

                    [ObjectID(123)]
                    private DTSingle _ResponseOffsetDevLimit;

                    [ObjectID(124)]
                    private DTSingle _LowCutoff;

                    [ObjectID(511)]
                    private DTUInt32 _TSUpdateRF;

                    [ObjectID(120)]
                    private DTSingle _ResponseFactor;

                    [ObjectID(512)]
                    private DTUInt32 _TSUpdateRO;

                    [ObjectID(122)]
                    private DTSingle _ResponseOffset;

                    /// <summary>
                    /// The final byte of this block holds the table number exposed by
                    /// CalibrationTableIndex.
                    /// </summary>
                    [FieldSize(1, 48)]
                    private DTBytes _Padding;

                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public byte PivotID
                    {
                        get { return _PivotTableID.Value; }
                        set { _PivotTableID.Value = value; }
                    }

                    [DictionaryEntry(0x07)]
                    public byte SensorIndex
                    {
                        get { return _InputChannelId.Value; }
                        set { _InputChannelId.Value = value; }
                    }

                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        // Always reports Standard and ignores assignments, even though the stored
                        // class field is set separately by the constructors.
                        get { return edbSensorClass.Standard; }
                        set { }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return _InputUnits.Value; }
                        set { _InputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return _CalibrationStdSpan.Value; }
                        set { _CalibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Stored as float, so doubles set here lose precision on the way in, as in the
                    /// other entry types.
                    /// </summary>
                    public double Factor
                    {
                        get { return _ResponseFactor.Value; }
                        set { _ResponseFactor.Value = (float) value; }
                    }

                    public float FactorDeviation
                    {
                        get { return _ResponseFactorDevLimit.Value; }
                        set { _ResponseFactorDevLimit.Value = value; }
                    }

                    public double B
                    {
                        get { return _ResponseOffset.Value; }
                        set { _ResponseOffset.Value = (float) value; }
                    }

                    public float BDeviation
                    {
                        get { return _ResponseOffsetDevLimit.Value; }
                        set { _ResponseOffsetDevLimit.Value = value; }
                    }

                    public float Cutoff
                    {
                        get { return _LowCutoff.Value; }
                        set { _LowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Constant false with a no-op setter, so the response factor is never treated
                    /// as fixed for Standard entries.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set { }
                    }

                    public float ReportRange
                    {
                        get { return _FullScale.Value; }
                        set { _FullScale.Value = value; }
                    }

                    public byte CalibrationTableIndex
                    {
                        get
                        {
                            // Indexes the last padding byte, so the table number lives at the very
                            // end of this entry's padding.
                            return _Padding.Value[_Padding.Value.Length - 1];
                        }
                        set
                        {
                            _Padding.Value[_Padding.Value.Length - 1] = value;
                        }
                    }

                    #endregion
                }
            }

            /// <summary>
            /// Table of Application-class entries. Apart from its element type ComponentApp and its
            /// array attributes, it follows the same pattern as TableStd: constant published
            /// properties and stream-built entries numbered by _Offset.
            /// </summary>
            private class TableApp : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                public TableApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Holds ComponentApp entries. Unlike the Standard array, it also carries
                /// AddByKeyOnly.
                /// </summary>
                [ObjectID(762)]
                [AddByKeyOnly]
                [DeviceArray(typeof(ComponentApp), 64, false, true)]
                private DTArray<IMoleComponentCalItem> _Items;

                /// <summary>
                /// Override to Include Gas Name
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        // The name is the localized text of edbSensorClass.Application alone.
                        return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Application, App));
                    }
                }

                #region IHybridMoleComponentCalTable Members

                #region Published Interface

                /// <summary>
                /// Normalization
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    // Fixed at On with the setter discarding input, as for the other table kinds.
                    get { return edbStandardDiscreteState.On; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Ticks
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Time
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set { }
                }

                #endregion

                /// <summary>
                /// Indexer
                /// </summary>
                /// <param name="index">Index</param>
                /// <returns>Value</returns>
                public IMoleComponentCalItem this[int index]
                {
                    get { return _Items[index]; }
                }

                /// <summary>
                /// Length
                /// </summary>
                public int Length
                {
                    get { return _Items.Count; }
                }

                /// <summary>
                /// Array of Items
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return _Items; }
                }

                /// <summary>
                /// Remove Tag from Stored Item
                /// </summary>
                /// <param name="stream">Stream</param>
                /// <param name="calTableIndex">Cal Table Index</param>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // Same numbering as TableStd: the next index and its flat-section offset, then
                    // the table byte is overwritten after the stream read.
                    var item = new ComponentApp(_Items, _Offset(_Items.Count), _Items.Count, stream)
                    {
                        CalibrationTableIndex = (byte)calTableIndex
                    };

                    _Items.AddItem(item);
                }

                public edbSensorClass SensorClass
                {
                    // Reports Application regardless of the entries held.
                    get { return edbSensorClass.Application; }
                }

                #endregion

                /// <summary>
                /// Clients Copy of Applicaton Correlation Item
                /// </summary>
                private class ComponentApp : DeviceObject, IMoleComponentCalItemStd
                {
                    /// <summary>
                    /// The getter hands out the key field itself. Assigning passes the new
                    /// attribute to that field's Translate rather than replacing the field object.
                    /// </summary>
                    [ObjectID(0)]
                    public IVariableAttribute Va
                    {
                        get { return _VAKey; }
                        set { _VAKey.Translate(value); }
                    }

                    /// <summary>
                    /// Force Initializations
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="objId">Object ID</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="fi">Field Info</param>
                    public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                        // Defaults for array-created entries: Application class, channel 0xFF and
                        // span 1.
                        _SensorClass.Value = edbSensorClass.Application;
                        _InputChannelId.Value = 0xFF;
                        _CalibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Constructing an Entry in the Calibration Table 
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="stream">Stream</param>
                    public ComponentApp(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx)
                    {
                        // Set before Read because Read skips the first child.
                        _SensorClass.Value = edbSensorClass.Application;

                        // Read may load any channel byte from the record, but the line after this
                        // overwrites it with 0xFF. Application entries therefore never keep a
                        // channel from the stream.
                        Read(stream);

                        // Normalize Index to Calibration List

                        _InputChannelId.Value = 0xFF;
                    }

                    /// <summary>
                    /// Visual Aide
                    /// </summary>
                    public override string ObjectName
                    {
                        get { return _GetNaming(this); }
                    }

                    #region Data

                    /// <summary>
                    /// Read Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Read(Stream stream)
                    {
                        // Same skip of the first child as in the other entry types; the stream
                        // must already be past it.
                        for (int i = 1; i < children.Length; i++)
                            children[i].Read(stream);
                    }

                    /// <summary>
                    /// Write Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Write(Stream stream)
                    {
                        // Forced to 0xFF again before writing, so the written record always
                        // carries 0xFF even if the field changed after construction.
                        _InputChannelId.Value = 0xFF;

                        // Same per-write recompute of the mole-fraction factor from the current
                        // entry units.
                        _MFConversionFactor.Value =
                            Units.ConvertEntryUnits(_InputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);

                        // Writes from child 0 onward, including the forced channel value set
                        // above.
                        for (int i = 0; i < children.Length; i++)
                            children[i].Write(stream);
                    }

                    #endregion

                    public override string ToString()
                    {
                        return App.GetPivotName(_PivotTableID.Value);
                    }

                    #region Properties

                    private DTEnum<edbSensorClass> _SensorClass;

                    [ObjectID(486)]
                    private DTByte _InputChannelId;

                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> _InputUnits;

                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte _PivotTableID;

                    private DTSingle _MFConversionFactor;

                    [ObjectID(310)]
                    private DTSingle _FullScale;

                    [ObjectID(118)]
                    private DTSingle _CalibrationStdSpan;

                    [ObjectID(119)]
                    private DTSingle _CalibrationStdZero;

                    [ObjectID(121)]
                    private DTSingle _ResponseFactorDevLimit;

                    [ObjectID(123)]
                    private DTSingle _ResponseOffsetDevLimit;

                    [ObjectID(124)]
                    private DTSingle _LowCutoff;

                    [ObjectID(511)]
                    private DTUInt32 _TSUpdateRF;

                    [ObjectID(120)]
                    private DTSingle _ResponseFactor;

                    [ObjectID(512)]
                    private DTUInt32 _TSUpdateRO;

                    [ObjectID(122)]
                    private DTSingle _ResponseOffset;

                    /// <summary>
                    /// Shares ObjectID 0 with the Va property that exposes it.
                    /// </summary>
                    [ObjectID(0)]
                    private DTVariableAttribute _VAKey;

                    /// <summary>
                    /// Shorter than the Standard entry's padding and declared internal. Its last
                    /// byte still carries the table number.
                    /// </summary>
                    [FieldSize(1, 42)]
                    internal DTBytes _Padding;

                    [Browsable(false)]
                    public byte SensorIndex
                    {
                        get { return _InputChannelId.Value; }
                        // The setter discards input, so the 0xFF channel set by the constructor
                        // and by Write can't be changed through this property.
                        set { }
                    }

                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public byte PivotID
                    {
                        get { return _PivotTableID.Value; }
                        set { _PivotTableID.Value = value; }
                    }

                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        // Always Application; assignments are ignored.
                        get { return edbSensorClass.Application; }
                        set { }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return _InputUnits.Value; }
                        set { _InputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return _CalibrationStdSpan.Value; }
                        set { _CalibrationStdSpan.Value = value; }
                    }

                    public double Factor
                    {
                        get { return _ResponseFactor.Value; }
                        set { _ResponseFactor.Value = (float) value; }
                    }

                    public float FactorDeviation
                    {
                        get { return _ResponseFactorDevLimit.Value; }
                        set { _ResponseFactorDevLimit.Value = value; }
                    }

                    public double B
                    {
                        get { return _ResponseOffset.Value; }
                        set { _ResponseOffset.Value = (float) value; }
                    }

                    public float BDeviation
                    {
                        get { return _ResponseOffsetDevLimit.Value; }
                        set { _ResponseOffsetDevLimit.Value = value; }
                    }

                    public float Cutoff
                    {
                        get { return _LowCutoff.Value; }
                        set { _LowCutoff.Value = value; }
                    }

                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set { }
                    }

                    /// <summary>
                    /// Still stored and written, but hidden from property browsing on Application
                    /// entries.
                    /// </summary>
                    [Browsable(false)]
                    public float ReportRange
                    {
                        get { return _FullScale.Value; }
                        set { _FullScale.Value = value; }
                    }

                    public byte CalibrationTableIndex
                    {
                        get
                        {
                            // The table number sits in the last byte of this shorter padding
                            // block.
                            return _Padding.Value[_Padding.Value.Length - 1];
                        }
                        set
                        {
                            _Padding.Value[_Padding.Value.Length - 1] = value;
                        }
                    }

                    #endregion
                }
            }

            /// <summary>
            /// Table of TCD-class entries. Besides AddFromStream, it accepts already-built TCD
            /// entries through AddFromObject, and its constructor empties the array.
            /// </summary>
            private class TableTCD : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                public TableTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // Wipes the array right after base construction, so a TCD table starts with no
                    // entries. The Standard and Application constructors leave _Items as base
                    // construction left it.
                    _Items.Wipe();
                }

                [ObjectID(763)]
                [DeviceArray(typeof(ComponentTCD), 64, false, true)]
                private DTArray<IMoleComponentCalItem> _Items;

                /// <summary>
                /// Override to Include Gas Name
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        // The name is the localized text of edbSensorClass.TCD alone.
                        return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.TCD, App));
                    }
                }

                #region IHybridMoleComponentCalTable Members

                #region Published Interface

                /// <summary>
                /// Normalization
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Ticks
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Time
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set { }
                }

                #endregion

                /// <summary>
                /// Indexer
                /// </summary>
                /// <param name="index">Index</param>
                /// <returns>Value</returns>
                public IMoleComponentCalItem this[int index]
                {
                    get { return _Items[index]; }
                }

                /// <summary>
                /// Length
                /// </summary>
                public int Length
                {
                    get { return _Items.Count; }
                }

                /// <summary>
                /// Array of Items
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return _Items; }
                }

                /// <summary>
                /// Remove Tag from Stored Item
                /// </summary>
                /// <param name="stream">Stream</param>
                /// <param name="calTableIndex">Cal Table Index</param>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // Same next-index and _Offset numbering as the other tables, with the table
                    // byte overwritten after the stream read.
                    var item = new ComponentTCD(_Items, _Offset(_Items.Count), _Items.Count, stream)
                    {
                        CalibrationTableIndex = (byte)calTableIndex
                    };

                    _Items.AddItem(item);
                }

                public edbSensorClass SensorClass
                {
                    // Reports TCD regardless of the entries held.
                    get { return edbSensorClass.TCD; }
                }

                #endregion

                /// <summary>
                /// Appends an existing entry as it is. Unlike AddFromStream, no new offset, index
                /// or table number is assigned, so the caller's values are kept.
                /// </summary>
                public void AddFromObject(IMoleComponentCalItemTCD iItem)
                {
                    _Items.AddItem(iItem);
                }

                /// <summary>
                /// Clients Copy of TCD Item
                /// </summary>
                private class ComponentTCD : DeviceObject, IMoleComponentCalItemTCD
                {
                    /// <summary>
                    /// Force Initializations
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="objId">Object ID</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="fi">Field Info</param>
                    public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                        // Defaults for array-created entries: TCD class, channel 0xFF and span 1.
                        _SensorClass.Value = edbSensorClass.TCD;
                        _InputChannelId.Value = 0xFF;
                        _CalibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Constructing an Entry in the Calibration Table 
                    /// </summary>
                    /// <param name="pIObj">Parent</param>
                    /// <param name="ofs">Offset</param>
                    /// <param name="idx">Index</param>
                    /// <param name="stream">Stream</param>
                    public ComponentTCD(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx)
                    {
                        // Set before Read because Read skips the first child.
                        _SensorClass.Value = edbSensorClass.TCD;

                        Read(stream);
                    }

                    /// <summary>
                    /// Visual Aide
                    /// </summary>
                    public override string ObjectName
                    {
                        get { return _GetNaming(this); }
                    }

                    #region Data

                    /// <summary>
                    /// Read Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Read(Stream stream)
                    {
                        // Starts at the second child, like the other entry types.
                        for (int i = 1; i < children.Length; i++)
                            children[i].Read(stream);
                    }

                    /// <summary>
                    /// Write Local Data
                    /// </summary>
                    /// <param name="stream">Stream</param>
                    public override void Write(Stream stream)
                    {
                        // Same per-write recompute of the mole-fraction factor from the current
                        // entry units.
                        _MFConversionFactor.Value =
                            Units.ConvertEntryUnits(_InputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);

                        // Writes every child, including the retention and method fields that only
                        // TCD entries carry.
                        for (int i = 0; i < children.Length; i++)
                            children[i].Write(stream);
                    }

                    #endregion

                    public override string ToString()
                    {
                        // Gives App's pivot name for the stored pivot id.
                        return App.GetPivotName(_PivotTableID.Value);
                    }

                    #region Properties

                    private DTEnum<edbSensorClass> _SensorClass;

                    [ObjectID(486)]
                    private DTByte _InputChannelId;

                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> _InputUnits;

                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte _PivotTableID;

                    private DTSingle _MFConversionFactor;

                    [ObjectID(310)]
                    private DTSingle _FullScale;

                    [ObjectID(118)]
                    private DTSingle _CalibrationStdSpan;

                    [ObjectID(119)]
                    private DTSingle _CalibrationStdZero;

                    [ObjectID(121)]
                    private DTSingle _ResponseFactorDevLimit;

                    [ObjectID(123)]
                    private DTSingle _ResponseOffsetDevLimit;

                    /// <summary>
                    /// Here the cutoff is a 32-bit integer, so Cutoff on TCD entries is an int,
                    /// while the other entry types expose a float.
                    /// </summary>
                    [ObjectID(124)]
                    private DTInt32 _LowCutoff;

                    [ObjectID(511)]
                    private DTUInt32 _TSUpdateRF;

                    [ObjectID(120)]
                    private DTSingle _ResponseFactor;

                    [ObjectID(512)]
                    private DTUInt32 _TSUpdateRO;

                    [ObjectID(122)]
                    private DTSingle _ResponseOffset;

                    [ObjectID(513)]
                    private DTUInt32 _TSUpdateRT;

                    /// <summary>
                    /// Retention time and its deviation limit are held as tick fields, each exposed
                    /// both as text and as raw ushort ticks further down.
                    /// </summary>
                    [ObjectID(125)]
                    private DTAnalysisTicks15 _RetentionTime;

                    [ObjectID(126)]
                    private DTAnalysisTicks15 _RetentionTimeDevLimit;

                    [ObjectID(130)]
                    private DTEnum<edbAnalyticalMethod> _AnalysisMethod;

                    [ObjectID(131)]
                    private DTEnum<edbRetentionTimeUpdate> _RetentionTimeUpdateMethod;

                    [ObjectID(132)]
                    private DTEnum<edbBaselineMethod> _BaselineMethod;

                    private DTBoolean _ResponseFactorFixed;

                    /// <summary>
                    /// Carries no ObjectID; PseudoPivotIndex is its only accessor.
                    /// </summary>
                    private DTByte _PseudoPivotIndex;

                    /// <summary>
                    /// The shortest padding of the entry types; its final byte still holds the
                    /// table number.
                    /// </summary>
                    [FieldSize(1, 35)]
                    private DTBytes _Padding;

                    [DictionaryEntry(0x07)]
                    public byte SensorIndex
                    {
                        get { return _InputChannelId.Value; }
                        set { _InputChannelId.Value = value; }
                    }

                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public byte PivotID
                    {
                        get { return _PivotTableID.Value; }
                        set { _PivotTableID.Value = value; }
                    }

                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.TCD; }
                        set { }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return _InputUnits.Value; }
                        set { _InputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return _CalibrationStdSpan.Value; }
                        set { _CalibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Tied to ObjectID 120 in the GasChromatograph context, the same id as its
                    /// backing field. The value is still narrowed to float when set.
                    /// </summary>
                    [ObjectID(120, DeviceContext.GasChromatograph)]
                    public double Factor
                    {
                        get { return _ResponseFactor.Value; }
                        set { _ResponseFactor.Value = (float) value; }
                    }

                    [ObjectID(121, DeviceContext.GasChromatograph)]
                    public float FactorDeviation
                    {
                        get { return _ResponseFactorDevLimit.Value; }
                        set { _ResponseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from browsing on TCD entries but still stored and written, narrowed
                    /// to float like Factor.
                    /// </summary>
                    [ObjectID(122, DeviceContext.GasChromatograph)]
                    [Browsable(false)]
                    public double B
                    {
                        get { return _ResponseOffset.Value; }
                        set { _ResponseOffset.Value = (float) value; }
                    }

                    [ObjectID(123, DeviceContext.GasChromatograph)]
                    [Browsable(false)]
                    public float BDeviation
                    {
                        get { return _ResponseOffsetDevLimit.Value; }
                        set { _ResponseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Integer cutoff, backed by the 32-bit field above.
                    /// </summary>
                    public int Cutoff
                    {
                        get { return _LowCutoff.Value; }
                        set { _LowCutoff.Value = value; }
                    }

                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set { }
                    }

                    public string RetentionTime
                    {
                        // Text view of the retention time: the getter uses the field's ToString
                        // and the setter hands the text to Translate. RetentionTicks reaches the
                        // same field as a raw number, so both views always agree.
                        get { return _RetentionTime.ToString(); }
                        set { _RetentionTime.Translate(value); }
                    }

                    public string RetentionTimeDeviation
                    {
                        // Text view of the deviation limit, sharing its field with
                        // RetentionTicksDeviation.
                        get { return _RetentionTimeDevLimit.ToString(); }
                        set { _RetentionTimeDevLimit.Translate(value); }
                    }

                    /// <summary>
                    /// Returns the field object itself, so callers change the analysis method
                    /// through it directly, and no setter is needed. The next two properties work
                    /// the same way.
                    /// </summary>
                    public DTEnum<edbAnalyticalMethod> AnalysisMethod
                    {
                        get { return _AnalysisMethod; }
                    }

                    public DTEnum<edbRetentionTimeUpdate> RetentionTimeUpdateMethod
                    {
                        get { return _RetentionTimeUpdateMethod; }
                    }

                    public DTEnum<edbBaselineMethod> BaselineRemovalMethod
                    {
                        get { return _BaselineMethod; }
                    }

                    [Browsable(false)]
                    public ushort RetentionTicks
                    {
                        // Raw tick count of the retention time, hidden from browsing in favour of
                        // the text form.
                        get { return _RetentionTime.Value; }
                        set { _RetentionTime.Value = value; }
                    }

                    [Browsable(false)]
                    public ushort RetentionTicksDeviation
                    {
                        get { return _RetentionTimeDevLimit.Value; }
                        set { _RetentionTimeDevLimit.Value = value; }
                    }

                    [Browsable(false)]
                    public float ReportRange
                    {
                        // Stored and written but hidden from browsing for TCD entries.
                        get { return _FullScale.Value; }
                        set { _FullScale.Value = value; }
                    }

                    public byte CalibrationTableIndex
                    {
                        get
                        {
                            // Last padding byte, the same spot the section Read inspects for the
                            // table number.
                            return _Padding.Value[_Padding.Value.Length - 1];
                        }
                        set
                        {
                            _Padding.Value[_Padding.Value.Length - 1] = value;
                        }
                    }

                    public byte PseudoPivotIndex
                    {
                        // Plain byte accessor over a field that carries no ObjectID.
                        get { return _PseudoPivotIndex.Value; }
                        set { _PseudoPivotIndex.Value = value; }
                    }

                    #endregion
                }
            }

            private partial class TablePD : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                public TablePD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Entry array for this table, with the same DeviceArray arguments as the other
                /// three tables.
                /// </summary>
                [ObjectID(764)]
                [DeviceArray(typeof(ComponentPD), 64, false, true)]
                private DTArray<IMoleComponentCalItem> _Items;

                /// <summary>
                /// Adds no behaviour; it returns exactly what the base implementation gives, which
                /// is what XRef walks for this table.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    return base.GetActiveChildren();
                }

                /// <summary>
                /// Override to Include Gas Name
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        // Named after the localized edbSensorClass.H2S value, matching the class
                        // this table reports.
                        return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2S, App));
                    }
                }

                #region IHybridMoleComponentCalTable Members

                #region Published Interface

                /// <summary>
                /// Normalization
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Ticks
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set { }
                }

                /// <summary>
                /// Component Analysis Time
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set { }
                }

                #endregion

                /// <summary>
                /// Indexer
                /// </summary>
                /// <param name="index">Index</param>
                /// <returns>Value</returns>
                public IMoleComponentCalItem this[int index]
                {
                    get { return _Items[index]; }
                }

                /// <summary>
                /// Length
                /// </summary>
                public int Length
                {
                    get { return _Items.Count; }
                }

                /// <summary>
                /// Array of Items
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return _Items; }
                }

                /// <summary>
                /// Remove Tag from Stored Item
                /// </summary>
                /// <param name="stream">Stream</param>
                /// <param name="calTableIndex">Cal Table Index</param>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // Same numbering as the other tables: the next index, its flat-section offset,
                    // then the table byte overwritten after the stream read.
                    var item = new ComponentPD(_Items, _Offset(_Items.Count), _Items.Count, stream)
                    {
                        CalibrationTableIndex = (byte)calTableIndex
                    };

                    _Items.AddItem(item);
                }

                public edbSensorClass SensorClass
                {
                    // Reports H2S regardless of the entries held.
                    get { return edbSensorClass.H2S; }
                }

                #endregion
            }

            #endregion
        }
    }
}
