/*
 * Models the per-sensor-class calibration tables of the hybrid device's mole component
 * calibrations and the fixed-size record each table holds. Each component class declares its typed
 * fields as one binary record whose byte size must equal RecordSz, and maps interface properties
 * onto those fields; several properties return constants and ignore writes. A component is either
 * built blank with a span of 1, or filled from a stream by Read inside its constructor. Before
 * writing, Write refreshes derived values (the sensor class tag, the mole-fraction conversion
 * factor and, for the PD record, its coefficients) and then writes every child to the stream. Each
 * table wraps one DTArray of its component type, and AddFromStream reads a record, stamps the
 * caller's calibration table index into it and appends it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace Mibedor.Devices.Hardware.ClassF
{
    internal partial class HybridX
    {
        partial class MoleComponentCalibrations : DeviceSection, IHybridMoleComponentCalTables
        {
            internal partial class TableStd : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                /// <summary>
                /// Calibration record for a standard-class sensor. The fields below make up the
                /// record, and both constructors throw unless their total size in bytes equals
                /// RecordSz, so adding, removing or resizing a field has to keep that total
                /// unchanged.
                /// </summary>
                internal class ComponentStd : DeviceObject, IMoleComponentCalItemStd
                {
                    /// <summary>
                    /// Backs SensorIndex rather than a field of its own; both constructors call
                    /// Invalidate on it right after the size check.
                    /// </summary>
                    DTChannel_Routing routing;

                    [ObjectID(495)] DTEnum<edbCalGasEntryUnits> inputUnits;
                    /// <summary>
                    /// Pivot table reference; the CrossReference attribute ties it to the pivot
                    /// table setup section, and PivotID and ToString both read it.
                    /// </summary>
                    [ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)] DTByte pivotTableID;
                    /// <summary>
                    /// Has no property. Write recomputes it from inputUnits every time, so any
                    /// value read from the stream is replaced on the next write.
                    /// </summary>
                    DTSingle mfConversionFactor;

                    [ObjectID(310)] DTSingle fullScale;
                    [ObjectID(118)] DTSingle calibrationStdSpan;
                    [ObjectID(119)] DTSingle calibrationStdZero;

                    [ObjectID(121)] DTSingle responseFactorDevLimit;
                    [ObjectID(123)] DTSingle responseOffsetDevLimit;
                    [ObjectID(124)] DTSingle lowCutoff;
                    [ObjectID(511)] DTTimestamp tsUpdateRF;
                    /// <summary>
                    /// Stored as a double, but the Factor setter narrows its value to float before
                    /// assigning it here.
                    /// </summary>
                    [ObjectID(120)] DTDouble responseFactor;
                    [ObjectID(512)] DTTimestamp tsUpdateRO;
                    [ObjectID(122)] DTDouble responseOffset;
                    /// <summary>
                    /// Besides filling the record to its size, its last byte holds
                    /// CalibrationTableIndex and the byte before that holds the sensor class tag
                    /// that Write sets.
                    /// </summary>
                    [FieldSize(1, 36)] DTBytes padding;


                    /// <summary>
                    /// Passes straight through to pivotTableID with no range check, so any byte
                    /// value is accepted.
                    /// </summary>
                    [DictionaryEntry(10)]
                    public byte PivotID
                    {
                        get { return this.pivotTableID.Value; }
                        set { this.pivotTableID.Value = value; }
                    }


                    /// <summary>
                    /// Reads and writes the routing field's selected index, so the index lives
                    /// inside the routing structure of the record.
                    /// </summary>
                    [DictionaryEntry(8)]
                    public byte SensorIndex
                    {
                        get { return this.routing.SelectedSensorIndex; }
                        set { this.routing.SelectedSensorIndex = value; }
                    }


                    /// <summary>
                    /// Constant for this record type; the setter discards its value, so the tag
                    /// that Write puts into padding is always Standard here.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.Standard; }
                        set
                        { }
                    }

                    /// <summary>
                    /// Units in which the calibration gas is entered; Write also uses this value to
                    /// derive mfConversionFactor.
                    /// </summary>
                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return this.inputUnits.Value; }
                        set { this.inputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return this.calibrationStdSpan.Value; }
                        set { this.calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// The value is cast to float before it is stored in the double field, so
                    /// precision drops to single: setting 1.1 reads back as 1.100000023841858.
                    /// </summary>
                    public double Factor
                    {
                        get { return this.responseFactor.Value; }
                        set { this.responseFactor.Value = (float)value; }
                    }

                    public float FactorDeviation
                    {
                        get { return this.responseFactorDevLimit.Value; }
                        set { this.responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Offset counterpart of Factor with the same narrowing through float on set,
                    /// so reads can differ from the value written in the low digits.
                    /// </summary>
                    public double B
                    {
                        get { return this.responseOffset.Value; }
                        set { this.responseOffset.Value = (float)value; }
                    }

                    public float BDeviation
                    {
                        get { return this.responseOffsetDevLimit.Value; }
                        set { this.responseOffsetDevLimit.Value = value; }
                    }

                    public float Cutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Fixed at false for this record; assignments are ignored and nothing is
                    /// stored.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set
                        { return; }
                    }

                    /// <summary>
                    /// Exposes fullScale, the record's full-scale value, under the interface's
                    /// report range name.
                    /// </summary>
                    public float ReportRange
                    {
                        get { return this.fullScale.Value; }
                        set { this.fullScale.Value = value; }
                    }

                    /// <summary>
                    /// Kept in the last byte of padding rather than in a declared field, so it is
                    /// read and written along with the padding bytes.
                    /// </summary>
                    public byte CalibrationTableIndex
                    {
                        get { return this.padding[this.padding.Length - 1]; }
                        set { this.padding[this.padding.Length - 1] = value; }
                    }

                    /// <summary>
                    /// Blank record. BitSize &gt;&gt; 3 turns bits into whole bytes, e.g. 1024 bits
                    /// gives 128, and the shift drops leftover bits, so 1027 bits also gives 128. A
                    /// mismatch with RecordSz throws before any field is used. Span starts at 1
                    /// instead of 0.
                    /// </summary>
                    public ComponentStd(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.calibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Record loaded from a stream, always with object id 245 and no FieldInfo.
                    /// Because Read runs here, fields a caller sets afterwards (such as
                    /// CalibrationTableIndex) override what the stream held, and the blank
                    /// constructor's default span of 1 does not apply.
                    /// </summary>
                    public ComponentStd(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.Read(stream);
                    }

                    /// <summary>
                    /// Name comes from the shared _getNaming helper applied to this record.
                    /// </summary>
                    public override string ObjectName
                    {
                        get { return _getNaming(this); }
                    }

                    /// <summary>
                    /// Refreshes the derived values, then serialises the record. Both assignments
                    /// must come before the loop or the stream would carry stale bytes.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        // Stamps the sensor class into the next-to-last padding byte; the last
                        // byte stays free for CalibrationTableIndex.
                        this.padding.Value[this.padding.Value.Length - 2] = (byte)this.SensorClass;
                        // Converts one unit of the entry units into mole fraction, so the stored
                        // factor turns an entry-unit value into a mole fraction.
                        this.mfConversionFactor.Value = Units.ConvertEntryUnits(this.inputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);
                        // Writes every child in order; the refreshed padding and conversion factor
                        // go out with the rest of the record.
                        for (int i = 0; i < this.children.Length; i++)
                        {
                            this.children[i].Write(stream);
                        }
                    }

                    /// <summary>
                    /// Shows the pivot description looked up by this record's pivot id.
                    /// </summary>
                    public override string ToString()
                    {
                        return App.GetPivotDesc(this.pivotTableID.Value);
                    }
                }
            }

            /// <summary>
            /// Table of application-class components. Its table-level analysis settings are
            /// constants, and its rows live in one DTArray of ComponentApp records.
            /// </summary>
            internal class TableApp : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                /// <summary>
                /// Application-class calibration record. It has the same calibration fields as the
                /// standard record plus a variable attribute block before its padding, and the same
                /// RecordSz check applies.
                /// </summary>
                internal class ComponentApp : DeviceObject, IMoleComponentCalItemStd
                {
                    DTChannel_Routing routing;

                    [ObjectID(495)]
                    DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
                    DTByte pivotTableID;
                    /// <summary>
                    /// No property reads this; Write recomputes it from inputUnits on each call.
                    /// </summary>
                    DTSingle mfConversionFactor;

                    [ObjectID(310)]
                    DTSingle fullScale;
                    [ObjectID(118)]
                    DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    DTSingle calibrationStdZero;

                    [ObjectID(121)]
                    DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    DTSingle lowCutoff;
                    [ObjectID(511)]
                    DTTimestamp tsUpdateRF;
                    /// <summary>
                    /// Double field that the Factor setter fills through a float cast, which rounds
                    /// it to single precision.
                    /// </summary>
                    [ObjectID(120)]
                    DTDouble responseFactor;
                    [ObjectID(512)]
                    DTTimestamp tsUpdateRO;
                    [ObjectID(122)]
                    DTDouble responseOffset;

                    /// <summary>
                    /// Variable attribute data exposed through Va; the padding after it is declared
                    /// shorter than in the standard record.
                    /// </summary>
                    [ObjectID(0)]
                    DTVariableAttribute vk;
                    /// <summary>
                    /// Internal rather than private. Its last byte holds CalibrationTableIndex and
                    /// the byte before that holds the sensor class tag written by Write.
                    /// </summary>
                    [FieldSize(1, 30)]
                    internal DTBytes padding;


                    /// <summary>
                    /// The getter hands out the vk field itself, so edits made through the returned
                    /// object change this record; the setter passes the new value to vk.Translate
                    /// rather than replacing the field.
                    /// </summary>
                    [ObjectID(0)]
                    public IVariableAttribute Va
                    {
                        get { return this.vk; }
                        set { this.vk.Translate(value); }
                    }

                    [DictionaryEntry(10)]
                    public byte PivotID
                    {
                        get { return this.pivotTableID.Value; }
                        set { this.pivotTableID.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from browsing here, unlike the standard record, but still backed by
                    /// the routing field's selected sensor index.
                    /// </summary>
                    [Browsable(false), DictionaryEntry(8)]
                    public byte SensorIndex
                    {
                        get { return this.routing.SelectedSensorIndex; }
                        set { this.routing.SelectedSensorIndex = value; }
                    }

                    /// <summary>
                    /// Constant Application; the setter ignores its value, so Write always tags
                    /// this record as Application.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.Application; }
                        set
                        { }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return this.inputUnits.Value; }
                        set { this.inputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return this.calibrationStdSpan.Value; }
                        set { this.calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Narrowed to float on set: 0.3 is stored as 0.30000001192092896 even though
                    /// the field is a double.
                    /// </summary>
                    public double Factor
                    {
                        get { return this.responseFactor.Value; }
                        set { this.responseFactor.Value = (float)value; }
                    }

                    public float FactorDeviation
                    {
                        get { return this.responseFactorDevLimit.Value; }
                        set { this.responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Offset counterpart of Factor, narrowed through float on set in the same way.
                    /// </summary>
                    public double B
                    {
                        get { return this.responseOffset.Value; }
                        set { this.responseOffset.Value = (float)value; }
                    }
                    public float BDeviation
                    {
                        get { return this.responseOffsetDevLimit.Value; }
                        set { this.responseOffsetDevLimit.Value = value; }
                    }

                    public float Cutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Always false; the setter keeps nothing.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set
                        { return; }
                    }

                    /// <summary>
                    /// Hidden from browsing here, but it still reads and writes fullScale.
                    /// </summary>
                    [Browsable(false)]
                    public float ReportRange
                    {
                        get { return this.fullScale.Value; }
                        set { this.fullScale.Value = value; }
                    }

                    /// <summary>
                    /// Stored in the last padding byte, which Write leaves untouched, so the value
                    /// set by AddFromStream goes out with the record.
                    /// </summary>
                    public byte CalibrationTableIndex
                    {
                        get { return this.padding[this.padding.Length - 1]; }
                        set { this.padding[this.padding.Length - 1] = value; }
                    }

                    /// <summary>
                    /// Blank record: throws if the byte size (BitSize &gt;&gt; 3) differs from
                    /// RecordSz, clears routing and sets span to 1.
                    /// </summary>
                    public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.calibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Stream-loaded record with fixed object id 245; Read fills every field, the
                    /// span included, from the stream.
                    /// </summary>
                    public ComponentApp(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.Read(stream);
                    }

                    public override string ObjectName
                    {
                        get { return _getNaming(this); }
                    }

                    /// <summary>
                    /// Same write sequence as the other records: set the sensor class tag,
                    /// recompute the conversion factor from the entry units, then write all
                    /// children.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        // Puts the Application tag into the next-to-last padding byte just before
                        // serialising.
                        this.padding.Value[this.padding.Value.Length - 2] = (byte)this.SensorClass;
                        this.mfConversionFactor.Value = Units.ConvertEntryUnits(this.inputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);
                        // Children are written after the two refreshed values above, so both reach
                        // the stream.
                        for (int i = 0; i < this.children.Length; i++)
                        {
                            this.children[i].Write(stream);
                        }
                    }

                    /// <summary>
                    /// Shows the pivot description for this record's pivot id.
                    /// </summary>
                    public override string ToString()
                    {
                        return App.GetPivotDesc(this.pivotTableID.Value);
                    }
                }

                /// <summary>
                /// Rows of the table. AddByKeyOnly and DeviceArray configure how the array handles
                /// ComponentApp entries; the indexer, Length, Array and AddFromStream all act on
                /// it.
                /// </summary>
                [ObjectID(762), AddByKeyOnly, DeviceArray(typeof(ComponentApp), 150, true, true, true)]
                DTArray<IMoleComponentCalItem> items;

                /// <summary>
                /// Constant On; writes are ignored and nothing is stored.
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0 for this table; assignments have no effect.
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always the text 0:00; assignments have no effect.
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set
                    { return; }
                }

                /// <summary>
                /// Read-only access by position, delegated to the array, so an out-of-range index
                /// behaves as the array's indexer does.
                /// </summary>
                public IMoleComponentCalItem this[int index]
                {
                    get { return this.items[index]; }
                }

                /// <summary>
                /// Count of rows currently in the array, which is also the index AddFromStream
                /// gives the next row.
                /// </summary>
                public int Length
                {
                    get { return this.items.Count; }
                }

                /// <summary>
                /// Returns the live array rather than a copy, so items added or removed through it
                /// change this table.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return this.items; }
                }

                /// <summary>
                /// Constant Application, the same class each ComponentApp row reports.
                /// </summary>
                public edbSensorClass SensorClass
                {
                    get { return edbSensorClass.Application; }
                }

                /// <summary>
                /// Appends one row read from the stream. The offset and index both come from the
                /// current count, so with 3 rows the new one gets index 3 and the offset
                /// _offset(3), after the existing rows.
                /// </summary>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // The constructor reads the stream, so the record is fully loaded before the
                    // index below is stamped in.
                    ComponentApp newItem = new ComponentApp(this.items, _offset(this.items.Count), this.items.Count, stream);
                    // Must follow construction, since Read would otherwise overwrite the byte. The
                    // cast keeps only the low 8 bits in an unchecked context, so 300 becomes 44.
                    newItem.CalibrationTableIndex = (byte)calTableIndex;
                    // The row joins the array only after it is fully built and stamped.
                    this.items.AddItem(newItem);
                }

                /// <summary>
                /// Adds nothing to the base constructor; unlike TableTCD it does not wipe its
                /// array.
                /// </summary>
                public TableApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                { }


                /// <summary>
                /// Localized name of the Application sensor class, formatted through "{0}" so the
                /// result is always a string.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Application, App)); }
                }
            }

            /// <summary>
            /// Table of TCD-class components. Its rows add retention time and method settings, and
            /// its constructor clears the array.
            /// </summary>
            internal class TableTCD : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                /// <summary>
                /// TCD calibration record. Its cutoff is an integer, its factor fields keep full
                /// double precision, and it carries retention and method fields before its padding;
                /// the RecordSz check still applies.
                /// </summary>
                internal class ComponentTCD : DeviceObject, IMoleComponentCalItemTCD
                {
                    DTChannel_Routing routing;

                    /// <summary>
                    /// Unlike the other records this field has no ObjectID attribute, though
                    /// CalGasUnits and Write still use it.
                    /// </summary>
                    DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
                    DTByte pivotTableID;
                    DTSingle mfConversionFactor;

                    [ObjectID(310)]
                    DTSingle fullScale;
                    [ObjectID(118)]
                    DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    DTSingle calibrationStdZero;

                    [ObjectID(121)]
                    DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    DTSingle responseOffsetDevLimit;
                    /// <summary>
                    /// Integer here where the other records hold a float, so Cutoff has type int in
                    /// this class.
                    /// </summary>
                    [ObjectID(124)]
                    DTInt32 lowCutoff;
                    [ObjectID(511)]
                    DTTimestamp tsUpdateRF;
                    [ObjectID(120)]
                    DTDouble responseFactor;
                    [ObjectID(512)]
                    DTTimestamp tsUpdateRO;
                    [ObjectID(122)]
                    DTDouble responseOffset;

                    [ObjectID(513)]
                    DTTimestamp tsUpdateRT;
                    /// <summary>
                    /// Retention time that RetentionTime exposes as text through ToString and
                    /// Translate.
                    /// </summary>
                    [ObjectID(125)]
                    DTAnalysisTicks1000 retentionTime;
                    /// <summary>
                    /// Retention time deviation limit, exposed as text through
                    /// RetentionTimeDeviation.
                    /// </summary>
                    [ObjectID(126)]
                    DTAnalysisTicks1000 retentionTimeDevLimit;
                    [ObjectID(130)]
                    DTEnum<edbAnalyticalMethod> analysisMethod;
                    [ObjectID(131)]
                    DTEnum<edbRetentionTimeUpdate> retentionTimeUpdate;
                    [ObjectID(132)]
                    DTEnum<edbBaselineMethod> baselineMethod;

                    /// <summary>
                    /// No property reads it; ResponseFactorFixed ignores it and always returns
                    /// false.
                    /// </summary>
                    DTBoolean rfFixed;
                    /// <summary>
                    /// No property reads or writes it; it only takes part in the record layout.
                    /// </summary>
                    DTSingle aveTemperature;
                    [FieldSize(1, 16)]
                    DTBytes padding;


                    [DictionaryEntry(10)]
                    public byte PivotID
                    {
                        get { return this.pivotTableID.Value; }
                        set { this.pivotTableID.Value = value; }
                    }


                    [DictionaryEntry(8)]
                    public byte SensorIndex
                    {
                        get { return this.routing.SelectedSensorIndex; }
                        set { this.routing.SelectedSensorIndex = value; }
                    }


                    /// <summary>
                    /// Constant TCD; the setter discards its value, so Write always tags the record
                    /// as TCD.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.TCD; }
                        set
                        { }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return this.inputUnits.Value; }
                        set { this.inputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return this.calibrationStdSpan.Value; }
                        set { this.calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Carries a gas-chromatograph ObjectID on the property itself. The setter
                    /// assigns the double directly, so precision is kept, unlike the other records'
                    /// Factor.
                    /// </summary>
                    [ObjectID(120, DeviceContext.GasChromatograph)]
                    public double Factor
                    {
                        get { return this.responseFactor.Value; }
                        set { this.responseFactor.Value = value; }
                    }

                    [ObjectID(121, DeviceContext.GasChromatograph)]
                    public float FactorDeviation
                    {
                        get { return this.responseFactorDevLimit.Value; }
                        set { this.responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from browsing, with a gas-chromatograph ObjectID; the double is
                    /// stored without narrowing.
                    /// </summary>
                    [ObjectID(122, DeviceContext.GasChromatograph), Browsable(false)]
                    public double B
                    {
                        get { return this.responseOffset.Value; }
                        set { this.responseOffset.Value = value; }
                    }

                    [ObjectID(123, DeviceContext.GasChromatograph), Browsable(false)]
                    public float BDeviation
                    {
                        get { return this.responseOffsetDevLimit.Value; }
                        set { this.responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Integer cutoff backed by the DTInt32 field.
                    /// </summary>
                    public int Cutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }


                    /// <summary>
                    /// Always false, although the record has an rfFixed field; writes are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set
                        { return; }
                    }


                    /// <summary>
                    /// Text form of the retention time. The setter hands the string to Translate,
                    /// which parses it into the stored value.
                    /// </summary>
                    public string RetentionTime
                    {
                        get { return this.retentionTime.ToString(); }
                        set { this.retentionTime.Translate(value); }
                    }

                    public string RetentionTimeDeviation
                    {
                        get { return this.retentionTimeDevLimit.ToString(); }
                        set { this.retentionTimeDevLimit.Translate(value); }
                    }

                    /// <summary>
                    /// These three return the enum field objects themselves rather than their
                    /// values, so callers change the record by editing the returned objects.
                    /// </summary>
                    public DTEnum<edbAnalyticalMethod> AnalysisMethod { get { return this.analysisMethod; } }
                    public DTEnum<edbRetentionTimeUpdate> RetentionTimeUpdateMethod { get { return this.retentionTimeUpdate; } }
                    public DTEnum<edbBaselineMethod> BaselineRemovalMethod { get { return this.baselineMethod; } }

                    /// <summary>
                    /// Always 0 and ignores writes; the stored retention time is reached through
                    /// RetentionTime instead.
                    /// </summary>
                    [Browsable(false)]
                    public ushort RetentionTicks
                    {
                        get { return 0; }
                        set { return; }
                    }

                    /// <summary>
                    /// Always 0 and ignores writes; the stored deviation is reached through
                    /// RetentionTimeDeviation.
                    /// </summary>
                    [Browsable(false)]
                    public ushort RetentionTicksDeviation
                    {
                        get { return 0; }
                        set { return; }
                    }

                    [Browsable(false)]
                    public float ReportRange
                    {
                        get { return this.fullScale.Value; }
                        set { this.fullScale.Value = value; }
                    }


                    /// <summary>
                    /// Stored in the last padding byte, as in the other records.
                    /// </summary>
                    public byte CalibrationTableIndex
                    {
                        get { return this.padding[this.padding.Length - 1]; }
                        set { this.padding[this.padding.Length - 1] = value; }
                    }

                    /// <summary>
                    /// Constant 0xFF; assignments are ignored.
                    /// </summary>
                    public byte PseudoPivotIndex
                    {
                        get { return 0xFF; }
                        set
                        { return; }
                    }

                    /// <summary>
                    /// Blank record: size check against RecordSz, routing cleared, span set to 1.
                    /// </summary>
                    public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.calibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Stream-loaded record with object id 245; Read supplies all field values, so
                    /// the blank constructor's span default does not apply.
                    /// </summary>
                    public ComponentTCD(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.Read(stream);
                    }

                    public override string ObjectName
                    {
                        get { return _getNaming(this); }
                    }

                    /// <summary>
                    /// Writes the TCD tag and the recomputed conversion factor into the record
                    /// before writing its children.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        this.padding.Value[this.padding.Value.Length - 2] = (byte)this.SensorClass;
                        this.mfConversionFactor.Value = Units.ConvertEntryUnits(this.inputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);
                        for (int i = 0; i < this.children.Length; i++)
                        {
                            this.children[i].Write(stream);
                        }
                    }

                    /// <summary>
                    /// Shows the pivot name, not the description the other records use.
                    /// </summary>
                    public override string ToString()
                    {
                        return App.GetPivotName(this.pivotTableID.Value);
                    }
                }

                /// <summary>
                /// Rows of the TCD table; the indexer, Length, Array and both Add methods act on
                /// this array.
                /// </summary>
                [ObjectID(763), DeviceArray(typeof(ComponentTCD), 150, true, true, true)]
                DTArray<IMoleComponentCalItem> items;

                /// <summary>
                /// Constant On; the setter does nothing.
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0; the setter does nothing.
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0:00; the setter does nothing.
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set
                    { return; }
                }

                /// <summary>
                /// Positional read access delegated to the array.
                /// </summary>
                public IMoleComponentCalItem this[int index]
                {
                    get { return this.items[index]; }
                }

                /// <summary>
                /// Current row count, used by AddFromStream as the next index.
                /// </summary>
                public int Length
                {
                    get { return this.items.Count; }
                }

                /// <summary>
                /// The live array, not a copy.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return this.items; }
                }

                /// <summary>
                /// Constant TCD, matching the class each ComponentTCD row reports.
                /// </summary>
                public edbSensorClass SensorClass
                {
                    get { return edbSensorClass.TCD; }
                }

                /// <summary>
                /// Reads a TCD row at the offset after the current rows and gives it the next
                /// index. The table index is stamped after Read, and the byte cast keeps only the
                /// low 8 bits.
                /// </summary>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    ComponentTCD newItem = new ComponentTCD(this.items, _offset(this.items.Count), this.items.Count, stream);
                    newItem.CalibrationTableIndex = (byte)calTableIndex;
                    this.items.AddItem(newItem);
                }

                /// <summary>
                /// Adds an existing item as it is: unlike AddFromStream it computes no offset and
                /// sets no calibration table index.
                /// </summary>
                public void AddFromObject(IMoleComponentCalItemTCD iItem)
                {
                    this.items.AddItem(iItem);
                }


                /// <summary>
                /// Wipes the array during construction, so this table starts empty whatever the
                /// base constructor left in it.
                /// </summary>
                public TableTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                    this.items.Wipe();
                }


                /// <summary>
                /// Localized name of the TCD sensor class.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.TCD, App)); }
                }
            }

            /// <summary>
            /// Table of PD components, whose records carry five polynomial coefficients that Write
            /// always resets.
            /// </summary>
            internal class TablePD : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                /// <summary>
                /// PD calibration record, reporting sensor class H2S. It adds a five-element float
                /// array before its padding, and the RecordSz check applies as in the other
                /// records.
                /// </summary>
                internal class ComponentPD : DeviceObject, IMoleComponentCalItemPD
                {
                    DTChannel_Routing routing;
                    [ObjectID(495)]
                    DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
                    DTByte pivotTableID;

                    DTSingle mfConversionFactor;
                    [ObjectID(310)]
                    DTSingle fullScale;
                    [ObjectID(118)]
                    DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    DTSingle calibrationStdZero;
                    [ObjectID(121)]
                    DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    DTSingle lowCutoff;
                    [ObjectID(511)]
                    DTTimestamp tsUpdateRF;
                    [ObjectID(120)]
                    DTDouble responseFactor;
                    [ObjectID(512)]
                    DTTimestamp tsUpdateRO;
                    [ObjectID(122)]
                    DTDouble responseOffset;

                    /// <summary>
                    /// Five floats, indexed 0 to 4 by Write. Coefficients reads and writes them,
                    /// but Write replaces all five before serialising.
                    /// </summary>
                    [FieldSize(4, 5)]
                    DTSingles rra1;
                    /// <summary>
                    /// Last byte holds CalibrationTableIndex and the one before it the sensor class
                    /// tag.
                    /// </summary>
                    [FieldSize(1, 16)]
                    DTBytes padding;


                    [DictionaryEntry(10)]
                    public byte PivotID
                    {
                        get { return this.pivotTableID.Value; }
                        set { this.pivotTableID.Value = value; }
                    }
                    [DictionaryEntry(8)]
                    public byte SensorIndex
                    {
                        get { return this.routing.SelectedSensorIndex; }
                        set { this.routing.SelectedSensorIndex = value; }
                    }

                    /// <summary>
                    /// Constant H2S; the setter's value is dropped, so Write always tags this
                    /// record as H2S.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.H2S; }
                        set
                        { return; }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return this.inputUnits.Value; }
                        set { this.inputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return this.calibrationStdSpan.Value; }
                        set { this.calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Narrowed through float on set, so the double field only receives
                    /// single-precision values.
                    /// </summary>
                    public double Factor
                    {
                        get { return this.responseFactor.Value; }
                        set { this.responseFactor.Value = (float)value; }
                    }

                    public float FactorDeviation
                    {
                        get { return this.responseFactorDevLimit.Value; }
                        set { this.responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Offset, narrowed to float on set in the same way as Factor.
                    /// </summary>
                    public double B
                    {
                        get { return this.responseOffset.Value; }
                        set { this.responseOffset.Value = (float)value; }
                    }
                    public float BDeviation
                    {
                        get { return this.responseOffsetDevLimit.Value; }
                        set { this.responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Shares lowCutoff with LowCutoff below, so setting either changes both.
                    /// </summary>
                    public float Cutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Always false; writes are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set
                        { return; }
                    }


                    /// <summary>
                    /// Second name for the same lowCutoff field that Cutoff uses.
                    /// </summary>
                    public float LowCutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }

                    public float ReportRange
                    {
                        get { return this.fullScale.Value; }
                        set { this.fullScale.Value = value; }
                    }

                    /// <summary>
                    /// The getter returns rra1 as a new array from ToArray and the setter passes
                    /// values to Translate. Values set here do not reach the stream, because Write
                    /// sets all five elements first.
                    /// </summary>
                    [Browsable(false)]
                    public float[] Coefficients
                    {
                        get { return this.rra1.ToArray(); }
                        set { this.rra1.Translate(value); }
                    }

                    /// <summary>
                    /// Always Unused; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorSelection Sensor
                    {
                        get { return edbSensorSelection.Unused; }
                        set
                        { return; }
                    }

                    /// <summary>
                    /// Last padding byte, set by TablePD.AddFromStream after the record is read.
                    /// </summary>
                    public byte CalibrationTableIndex
                    {
                        get { return this.padding[this.padding.Length - 1]; }
                        set { this.padding[this.padding.Length - 1] = value; }
                    }

                    /// <summary>
                    /// Blank record: size check, routing cleared, span set to 1.
                    /// </summary>
                    public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.calibrationStdSpan.Value = 1;
                    }

                    /// <summary>
                    /// Stream-loaded record with object id 245; Read fills the fields, rra1
                    /// included, but Write will replace rra1 anyway.
                    /// </summary>
                    public ComponentPD(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
                    {
                        if (this.BitSize >> 3 != RecordSz) throw new Exception("Bad sizing");
                        this.routing.Invalidate();
                        this.Read(stream);
                    }

                    public override string ObjectName
                    {
                        get { return _getNaming(this); }
                    }

                    /// <summary>
                    /// Unlike the other records, this also resets the coefficients before writing,
                    /// so every PD record written carries the same five values.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        // All five elements are assigned here, so nothing from Coefficients or
                        // from the stream survives into the output.
                        this.rra1[0] = -0.79977804f;
                        this.rra1[1] = 0.8084155f;
                        this.rra1[2] = -0.29807138f;
                        this.rra1[3] = 0.04906984f;
                        this.rra1[4] = -0.0030145093f;
                        // Sensor class tag, next-to-last padding byte.
                        this.padding.Value[this.padding.Value.Length - 2] = (byte)this.SensorClass;
                        // Conversion factor from one entry unit to mole fraction, recomputed on
                        // each write.
                        this.mfConversionFactor.Value = Units.ConvertEntryUnits(this.inputUnits.Value, 1, edbCalGasEntryUnits.MoleFraction);
                        // Writes the children after the coefficient, tag and factor updates, so
                        // all of them are serialised.
                        for (int i = 0; i < this.children.Length; i++)
                        {
                            this.children[i].Write(stream);
                        }
                    }

                    /// <summary>
                    /// Shows the pivot description for this record's pivot id.
                    /// </summary>
                    public override string ToString()
                    {
                        return App.GetPivotDesc(this.pivotTableID.Value);
                    }
                }

                /// <summary>
                /// Rows of the PD table.
                /// </summary>
                [ObjectID(764), DeviceArray(typeof(ComponentPD), 150, true, true, true)]
                DTArray<IMoleComponentCalItem> items;

                /// <summary>
                /// Always On; the setter does nothing.
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0; the setter does nothing.
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0:00; the setter does nothing.
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set
                    { return; }
                }

                /// <summary>
                /// Positional read access delegated to the array.
                /// </summary>
                public IMoleComponentCalItem this[int index]
                {
                    get { return this.items[index]; }
                }

                /// <summary>
                /// Current row count, which is also the index of the next row added.
                /// </summary>
                public int Length
                {
                    get { return this.items.Count; }
                }

                /// <summary>
                /// Live array, so changes through it affect this table.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return this.items; }
                }

                /// <summary>
                /// Constant H2S, matching ComponentPD.
                /// </summary>
                public edbSensorClass SensorClass
                {
                    get { return edbSensorClass.H2S; }
                }

                /// <summary>
                /// Reads a PD row at the next offset and index, then stamps the table index,
                /// truncated to a byte, over whatever Read stored in the last padding byte.
                /// </summary>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    ComponentPD newItem = new ComponentPD(this.items, _offset(this.items.Count), this.items.Count, stream);
                    newItem.CalibrationTableIndex = (byte)calTableIndex;
                    this.items.AddItem(newItem);
                }

                /// <summary>
                /// No work beyond the base constructor; the array is not wiped.
                /// </summary>
                public TablePD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                { }

                /// <summary>
                /// Returns exactly what the base class returns, with no filtering of its own.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    return base.GetActiveChildren();
                }

                /// <summary>
                /// Localized name of the H2S sensor class.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2S, App)); }
                }
            }

            partial class TableCP : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                partial class ComponentCP : DeviceObject, IMoleComponentCalItemStd
                {
                    /// <summary>
                    /// Backs SensorIndex through the routing's selected sensor index.
                    /// </summary>
                    DTChannel_Routing routing;

                    [ObjectID(495)]
                    DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
                    DTByte pivotTableID;

                    /// <summary>
                    /// No property reads it directly; the other records recompute it on write from
                    /// inputUnits.
                    /// </summary>
                    DTSingle mfConversionFactor;
                    [ObjectID(310)]
                    DTSingle fullScale;
                    [ObjectID(118)]
                    DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    DTSingle calibrationStdZero;

                    [ObjectID(121)]
                    DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    DTSingle lowCutoff;
                    [ObjectID(511)]
                    DTTimestamp tsUpdateRF;
                    [ObjectID(120)]
                    DTDouble responseFactor;
                    [ObjectID(512)]
                    DTTimestamp tsUpdateRO;
                    [ObjectID(122)]
                    DTDouble responseOffset;

                    /// <summary>
                    /// Stored record fields with no property here; each takes up record space, so a
                    /// change to any of them alters the size checked against RecordSz.
                    /// </summary>
                    DTSingle k;
                    DTSingle a;
                    DTSingle b;
                    DTSingle c;
                    DTSingle d;

                    /// <summary>
                    /// Record field with no property here.
                    /// </summary>
                    DTUInt32 skipCount15Hz;
                    /// <summary>
                    /// Tagged with an ObjectID but with no property here.
                    /// </summary>
                    [ObjectID(712)]
                    DTSingle mvOffset;
                    /// <summary>
                    /// The shortest padding among these records, given the extra fields before it.
                    /// </summary>
                    [FieldSize(1, 8)]
                    DTBytes padding;


                    /// <summary>
                    /// Pass-through to pivotTableID.
                    /// </summary>
                    [DictionaryEntry(10)]
                    public byte PivotID
                    {
                        get { return this.pivotTableID.Value; }
                        set { this.pivotTableID.Value = value; }
                    }
                    [DictionaryEntry(8)]
                    public byte SensorIndex
                    {
                        get { return this.routing.SelectedSensorIndex; }
                        set { this.routing.SelectedSensorIndex = value; }
                    }

                    /// <summary>
                    /// Constant H2O; the setter discards its value.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.H2O; }
                        set
                        { return; }
                    }

                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return this.inputUnits.Value; }
                        set { this.inputUnits.Value = value; }
                    }

                    public float Span
                    {
                        get { return this.calibrationStdSpan.Value; }
                        set { this.calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Narrowed through float before it is stored in the double field.
                    /// </summary>
                    public double Factor
                    {
                        get { return this.responseFactor.Value; }
                        set { this.responseFactor.Value = (float)value; }
                    }

                    public float FactorDeviation
                    {
                        get { return this.responseFactorDevLimit.Value; }
                        set { this.responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Offset, narrowed through float on set.
                    /// </summary>
                    public double B
                    {
                        get { return this.responseOffset.Value; }
                        set { this.responseOffset.Value = (float)value; }
                    }
                    public float BDeviation
                    {
                        get { return this.responseOffsetDevLimit.Value; }
                        set { this.responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Float cutoff backed by lowCutoff.
                    /// </summary>
                    public float Cutoff
                    {
                        get { return this.lowCutoff.Value; }
                        set { this.lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from browsing; reads and writes fullScale.
                    /// </summary>
                    [Browsable(false)]
                    public float ReportRange
                    {
                        get { return this.fullScale.Value; }
                        set { this.fullScale.Value = value; }
                    }

                }

                /// <summary>
                /// Rows of the H2O table, built from ComponentCP records.
                /// </summary>
                [ObjectID(765), DeviceArray(typeof(ComponentCP), 150, true, true, true)]
                DTArray<IMoleComponentCalItem> items;

                /// <summary>
                /// Always On; writes are ignored.
                /// </summary>
                public edbStandardDiscreteState Normalize
                {
                    get { return edbStandardDiscreteState.On; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0; writes are ignored.
                /// </summary>
                public ushort AnalysisTicks
                {
                    get { return 0; }
                    set
                    { return; }
                }

                /// <summary>
                /// Always 0:00; writes are ignored.
                /// </summary>
                public string AnalysisTime
                {
                    get { return "0:00"; }
                    set
                    { return; }
                }

                /// <summary>
                /// Positional read access delegated to the array.
                /// </summary>
                public IMoleComponentCalItem this[int index]
                {
                    get { return this.items[index]; }
                }

                /// <summary>
                /// Current row count.
                /// </summary>
                public int Length
                {
                    get { return this.items.Count; }
                }

                /// <summary>
                /// Returns the live array.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array
                {
                    get { return this.items; }
                }

                /// <summary>
                /// Constant H2O, matching ComponentCP.
                /// </summary>
                public edbSensorClass SensorClass
                {
                    get { return edbSensorClass.H2O; }
                }

                /// <summary>
                /// Appends a record read from the stream at the offset and index after the current
                /// rows. The index is set after reading so the stream cannot overwrite it, and it
                /// is cast to a byte, keeping its low 8 bits.
                /// </summary>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    ComponentCP newItem = new ComponentCP(this.items, _offset(this.items.Count), this.items.Count, stream);
                    newItem.CalibrationTableIndex = (byte)calTableIndex;
                    this.items.AddItem(newItem);
                }

                /// <summary>
                /// No work beyond the base constructor.
                /// </summary>
                public TableCP(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                { }

                /// <summary>
                /// Localized name of the H2O sensor class.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2O, App)); }
                }
            }
        }
    }
}
