/*
 * Maps four per-sensor-class calibration tables (PD, CP, NDIR, EC) of a hybrid device section onto
 * serialized device objects. It also defines a Table that groups seven such per-class tables under
 * one calibration table ordinal. Each Component class is a fixed-layout record of typed device
 * fields, read from and written to a stream child by child. Its public properties expose those
 * fields and pin the sensor class to a constant. The sub-tables append records read from a stream
 * and tag each record with the calibration table index kept in its last padding byte. Table fills
 * its seven sub-tables from the section's flat item list by matching that index and the sensor
 * class, and can rebuild them from another calibration table through Translate, remapping pivot
 * IDs on the way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace Mibedor.Devices.Hardware.ClassE
{
    /// <summary>
    /// Hybrid MFC CPU board Devices
    /// </summary>
    /// <remarks>
    /// It contains Devices of the CPU board for MFC
    /// </remarks>
    internal partial class Hybrid
    {

        /// <summary>
        /// Section1Tables Table
        /// </summary>
        /// <remarks>
        /// The <see cref="ComponentCalibrations1" /> section defines a Table
        /// of calibration parameters specified by the user.  The Table is identified
        /// by its name and each row entry is a calibration specific to a particular
        /// calibration gas.
        /// </remarks>
        private partial class ComponentCalibrations1 : DeviceSection, IHybridMoleComponentCalTables
        {

            #region TablePD
            /// <summary>
            /// PD Table
            /// </summary>
            /// <remarks>
            /// It contains PD Table definition
            /// </remarks>
            private partial class TablePD : DeviceObject, IHybridSensorMoleComponentCalTable
            {

                #region ComponentPD
                /// <summary>
                /// Table Entry
                /// </summary>
                private class ComponentPD : DeviceObject, IMoleComponentCalItemPD
                {

                    #region Variables.

                    /// <summary>
                    /// Sensor class stored in the record. Both constructors set it to H2S, but the
                    /// SensorClass property below returns H2S directly and never reads this field.
                    /// </summary>
                    private DTEnum<edbSensorClass> sensorClass;

                    /// <summary>
                    /// object ID
                    /// </summary>
                    /// <remarks>
                    /// The following fields are of the IEEE 754 float type.
                    /// </remarks>
                    [ObjectID(486)]
                    private DTByte inputChannelId;
                    /// <summary>
                    /// Entry units of the calibration gas, exposed as CalGasUnits. Write converts
                    /// 1.0 from these units to mole fraction to fill mfConversionFactor, so
                    /// changing the units changes that stored factor on the next write.
                    /// </summary>
                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> inputUnits;
                    /// <summary>
                    /// Pivot table reference, exposed as PivotID; ToString turns it into a display
                    /// name through App.GetPivotName.
                    /// </summary>
                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte pivotTableID;
                    /// <summary>
                    /// Has no ObjectID and no property. Only Write assigns it, recomputing it from
                    /// inputUnits each time just before the children are serialized, so any value
                    /// read from the stream is replaced on write.
                    /// </summary>
                    private DTSingle mfConversionFactor;
                    /// <summary>
                    /// Exposed as ReportRange.
                    /// </summary>
                    [ObjectID(310)]
                    private DTSingle fullScale;
                    /// <summary>
                    /// Exposed as Span; the reflection constructor starts it at 1, while the stream
                    /// constructor takes whatever the stream holds.
                    /// </summary>
                    [ObjectID(118)]
                    private DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    private DTSingle calibrationStdZero;
                    /// <summary>
                    /// Exposed as FactorDeviation.
                    /// </summary>
                    [ObjectID(121)]
                    private DTSingle responseFactorDevLimit;
                    /// <summary>
                    /// Exposed as BDeviation.
                    /// </summary>
                    [ObjectID(123)]
                    private DTSingle responseOffsetDevLimit;
                    /// <summary>
                    /// Both Cutoff and LowCutoff read and write this one field, so setting either
                    /// property changes what the other returns.
                    /// </summary>
                    [ObjectID(124)]
                    private DTSingle lowCutoff;
                    /// <summary>
                    /// No property in this class exposes this field, nor tsUpdateRO or
                    /// calibrationStdZero.
                    /// </summary>
                    [ObjectID(511)]
                    private DTUInt32 tsUpdateRF;
                    /// <summary>
                    /// Stored as a single-precision float, but the Factor property below presents
                    /// it as a Double.
                    /// </summary>
                    [ObjectID(120)]
                    private DTSingle responseFactor;
                    [ObjectID(512)]
                    private DTUInt32 tsUpdateRO;
                    [ObjectID(122)]
                    private DTSingle responseOffset;

                    /// <summary>
                    /// The 5 polynomial coefficients used by the analyzer calibration.
                    /// </summary>
                    [FieldSize(4, 5)]
                    private DTSingles rra1;

                    /// <summary>
                    /// Unused bytes
                    /// </summary>
                    /// <remarks>
                    /// The last byte holds the calibration table index.
                    /// </remarks>
                    [FieldSize(1, 28)]
                    private DTBytes padding;
                    #endregion Variables.

                    /// <summary>
                    /// Reads and writes inputChannelId. Entries built by the reflection constructor
                    /// start at 255, the largest byte value, until a caller assigns a channel.
                    /// </summary>
                    [DictionaryEntry(7)]
                    public Byte SensorIndex
                    {
                        get { return inputChannelId.Value; }
                        set { inputChannelId.Value = value; }
                    }

                    /// <summary>
                    /// Plain byte access to pivotTableID; Table.Translate assigns it after copying
                    /// an entry so that the entry points into this device's pivot table.
                    /// </summary>
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public Byte PivotID
                    {
                        get { return pivotTableID.Value; }
                        set { pivotTableID.Value = value; }
                    }

                    /// <summary>
                    /// Always H2S, whatever the stored field holds. The setter discards its value,
                    /// so an entry cannot be moved to another class by assignment. Table's
                    /// constructor and Translate route entries into sub-tables by this value.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.H2S; }
                        set { }
                    }
                    /// <summary>
                    /// Setting this changes the mfConversionFactor that the next Write computes.
                    /// </summary>
                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return inputUnits.Value; }
                        set { inputUnits.Value = value; }
                    }

                    public Single Span
                    {
                        get { return calibrationStdSpan.Value; }
                        set { calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Widens the stored float on read and narrows on write. For example,
                    /// 1.0000000001 is stored as 1.0, and a double beyond float range becomes
                    /// infinity.
                    /// </summary>
                    public Double Factor
                    {
                        get { return responseFactor.Value; }
                        set { responseFactor.Value = (Single)value; }
                    }

                    public Single FactorDeviation
                    {
                        get { return responseFactorDevLimit.Value; }
                        set { responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Follows the same float narrowing rule as Factor, applied to responseOffset.
                    /// </summary>
                    public Double B
                    {
                        get { return responseOffset.Value; }
                        set { responseOffset.Value = (Single)value; }
                    }

                    public Single BDeviation
                    {
                        get { return responseOffsetDevLimit.Value; }
                        set { responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Alias of LowCutoff; both properties share lowCutoff.
                    /// </summary>
                    public Single Cutoff
                    {
                        get { return lowCutoff.Value; }
                        set { lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Always false and hidden from property browsers; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public bool ResponseFactorFixed
                    {
                        get { return false; }
                        set { }
                    }

                    /// <summary>
                    /// Same field as Cutoff.
                    /// </summary>
                    public Single LowCutoff
                    {
                        get { return lowCutoff.Value; }
                        set { lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Reports fullScale under a different name.
                    /// </summary>
                    public Single ReportRange
                    {
                        get { return fullScale.Value; }
                        set { fullScale.Value = value; }
                    }
                    #region IHybridMoleComponentCalTable Members

                    /// <summary>
                    /// Lives in the last element of padding, which is declared with FieldSize(1,
                    /// 28); with 28 bytes that is element 27. The other padding bytes are left
                    /// untouched. AddFromStream sets this after the record has been read,
                    /// overriding the byte that came from the stream.
                    /// </summary>
                    public Byte CalibrationTableIndex
                    {
                        get { return padding.Value[padding.Value.Length - 1]; }
                        set { padding.Value[padding.Value.Length - 1] = value; }
                    }

                    /// <summary>
                    /// The getter returns rra1 as a float array and the setter hands the array to
                    /// rra1.Translate. Write replaces all five coefficients with fixed values
                    /// before serializing, so values assigned here do not reach the stream.
                    /// </summary>
                    [Browsable(false)]
                    public float[] Coefficients
                    {
                        get { return rra1.ToArray(); }
                        set { rra1.Translate(value); }
                    }

                    /// <summary>
                    /// Always Unused; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorSelection Sensor
                    {
                        get { return edbSensorSelection.Unused; }
                        set { }
                    }
                    #endregion IHybridMoleContCalTable Members
                    #region Constructors

                    /// <summary>
                    /// Reflection constructor used when the entry is created from a field or by an
                    /// array Add. It applies defaults that the stream constructor does not.
                    /// </summary>
                    public ComponentPD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                        // Sets the stored class to match the constant that SensorClass reports.
                        this.sensorClass.Value = edbSensorClass.H2S;
                        // 255 is the starting channel until a real one is assigned.
                        this.inputChannelId.Value = 255;
                        // Starts the span at 1 rather than the field's zero value.
                        calibrationStdSpan.Value = 1;

                    }

                    /// <summary>
                    /// Builds an entry directly from a stream with the fixed object ID 245 and no
                    /// FieldInfo. The channel and span defaults are not applied because Read fills
                    /// those fields from the stream at once.
                    /// </summary>
                    public ComponentPD(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx, null)
                    {
                        sensorClass.Value = edbSensorClass.H2S;
                        // Consumes the record from the stream's current position, so the caller's
                        // stream advances past this entry.
                        Read(stream);
                    }
                    #endregion Constructors
                    #region Operations.
                    /// <summary>
                    /// Display name comes from the base _GetNaming helper rather than from
                    /// ToString.
                    /// </summary>
                    public override string ObjectName => _GetNaming(this);

                    public override void Read(Stream stream)
                    {
                        // Starts at child 1, so the first child is not read from the stream, while
                        // Write emits every child from 0. The stream constructor assigns
                        // sensorClass itself before calling Read.
                        for (Int32 child = 1; child < children.Length; child++) children[child].Read(stream);
                    }
                    public override void Write(Stream stream)
                    {
                        // Each write overwrites the five coefficients with these fixed constants,
                        // so the serialized polynomial is always the same regardless of earlier
                        // assignments.
                        rra1[0] = -0.79977804F;
                        rra1[1] = 0.8084155F;
                        rra1[2] = -0.29807138F;
                        rra1[3] = 0.04906984F;
                        rra1[4] = -0.0030145093F;
                        // Computed before the loop so the freshly converted factor is the one
                        // written with the record.
                        mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0F, edbCalGasEntryUnits.MoleFraction);

                        // Serializes children in index order starting at 0, including the one Read
                        // skips.
                        for (Int32 child = 0; child < children.Length; child++)
                        {
                            children[child].Write(stream);
                        }

                    }
                    /// <summary>
                    /// Names the entry by its pivot table name, looked up from the stored pivot ID.
                    /// </summary>
                    public override string ToString() { return App.GetPivotName(pivotTableID.Value); }
                    #endregion Operations.
                }
                #endregion ComponentPD
            }
            #endregion TablePD

            #region TableCP
            /// <summary>
            /// CP Table
            /// </summary>
            /// <remarks>
            /// It contains CP Table definition
            /// </remarks>
            private class TableCP : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                #region Variables.

                /// <summary>
                /// object ID
                /// </summary>
                /// <remarks>
                /// Table entries are buffered objects.  Objects contained in each
                /// entry start at the object ID specified in the DeviceArrayAttribute.
                /// </remarks>
                [ObjectID(765)]
                [DeviceArray(typeof(ComponentCP), 64, true, true, true)]
                private DTArray<IMoleComponentCalItem> items;
                #endregion Variables.

                #region Properties.
                #region Version 4.10

                /// <summary>
                /// Normalize state
                /// </summary>
                public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }

                /// <summary>
                /// Analysis ticks
                /// </summary>
                public UInt16 AnalysisTicks { get { return 0; } set { } }

                /// <summary>
                /// Analysis time
                /// </summary>
                public String AnalysisTime { get { return "0:00"; } set { } }
                /// <summary>
                /// Delegates straight to items, so the valid index range is whatever the array
                /// currently holds.
                /// </summary>
                public IMoleComponentCalItem this[Int32 index] { get { return items[index]; } }
                /// <summary>
                /// Current number of entries, which grows with AddFromStream and Array.Add and
                /// drops on Clear.
                /// </summary>
                public Int32 Length { get { return items.Count; } }
                /// <summary>
                /// Exposes the live array; Table uses it to add, count and clear entries, so
                /// changes made through it act on this table.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                /// <summary>
                /// Constant H2O; Table.Translate uses it to find the matching table in a hybrid
                /// source.
                /// </summary>
                public edbSensorClass SensorClass { get { return edbSensorClass.H2O; } }
                #endregion Version 4.10

                #endregion Properties.

                #region Operations.
                #region Version 4.10
                #region Protected Methods.
                /// <summary>
                /// Add from a stream
                /// </summary>
                /// <param name="stream"></param>
                /// <param name="calTableIndex"></param>
                /// <remarks>
                /// Add a new table entry containing data read from the specified stream
                /// </remarks>
                public void AddFromStream(Stream stream, Int32 calTableIndex)
                {
                    // Creates the entry with the items array as parent, at offset _Offset(count)
                    // and with index equal to the current count, and reads it from the stream
                    // inside the constructor. With 3 entries present, the new one becomes index 3
                    // at _Offset(3).
                    ComponentCP item = new ComponentCP(items, _Offset(items.Count), items.Count, stream);
                    // Overrides the index read from the stream with the caller's value. The byte
                    // cast keeps only the low 8 bits, so in an unchecked context 256 would be
                    // stored as 0.
                    item.CalibrationTableIndex = (Byte)calTableIndex;
                    // Appended only after the index is set, so the entry enters the array already
                    // tagged.
                    items.AddItem(item);
                }
                #endregion Protected Methods.
                #endregion Version 4.10
                #endregion Operations.
                #region Constructors

                /// <summary>
                /// CP Table Construction
                /// </summary>
                public TableCP(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {

                }
                #endregion Constructors
                #region Operations.
                public override string ObjectName
                {
                    // Text comes from Language.EnumGetValue for the H2O sensor class, so it is the
                    // same for every CP table regardless of its contents.
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2O, App)); }
                }
                #endregion Operations.

                #region ComponentCP
                /// <summary>
                /// Table Entry
                /// </summary>
                private class ComponentCP : DeviceObject, IMoleComponentCalItemStd
                {

                    #region Variables.
                    /// <summary>
                    /// Stored class for this record. The constructors set it to H2O, while the
                    /// SensorClass property returns H2O without reading it.
                    /// </summary>
                    private DTEnum<edbSensorClass> sensorClass;

                    /// <summary>
                    /// object ID
                    /// </summary>
                    /// <remarks>
                    /// The following fields are of the IEEE 754 float type.
                    /// </remarks>
                    [ObjectID(486)]
                    private DTByte inputChannelId;
                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte pivotTableID;
                    /// <summary>
                    /// No ObjectID and no property; Write recomputes it from inputUnits before each
                    /// serialization.
                    /// </summary>
                    private DTSingle mfConversionFactor;
                    [ObjectID(310)]
                    private DTSingle fullScale;
                    [ObjectID(118)]
                    private DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    private DTSingle calibrationStdZero;
                    [ObjectID(121)]
                    private DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    private DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    private DTSingle lowCutoff;
                    [ObjectID(511)]
                    private DTUInt32 tsUpdateRF;
                    [ObjectID(120)]
                    private DTSingle responseFactor;
                    [ObjectID(512)]
                    private DTUInt32 tsUpdateRO;
                    [ObjectID(122)]
                    private DTSingle responseOffset;
                    /// <summary>
                    /// The fields k to d carry no ObjectID themselves; the properties K and expA to
                    /// expD that expose them carry IDs 91 to 95.
                    /// </summary>
                    private DTSingle k;
                    private DTSingle a;
                    private DTSingle b;
                    private DTSingle c;
                    private DTSingle d;
                    /// <summary>
                    /// Exposed as SkipCount, whose property carries ObjectID 487.
                    /// </summary>
                    private DTUInt32 skipCount15Hz;
                    /// <summary>
                    /// Carries ObjectID 712 both here and on the MVOffset property.
                    /// </summary>
                    [ObjectID(712)]
                    private DTSingle mvOffset;

                    /// <summary>
                    /// Unused bytes; the last byte holds the calibration table index
                    /// </summary>
                    [FieldSize(1, 20)]
                    private DTBytes padding;

                    #endregion Variables.

                    /// <summary>
                    /// Reflection-built entries start at 255 here until a channel is assigned.
                    /// </summary>
                    [DictionaryEntry(7)]
                    public Byte SensorIndex
                    {
                        get { return inputChannelId.Value; }
                        set { inputChannelId.Value = value; }
                    }

                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public Byte PivotID
                    {
                        get { return pivotTableID.Value; }
                        set { pivotTableID.Value = value; }
                    }

                    /// <summary>
                    /// Always H2O, with the setter ignored; Table routes CP entries by this
                    /// constant.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.H2O; }
                        set { }
                    }
                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return inputUnits.Value; }
                        set { inputUnits.Value = value; }
                    }

                    public Single Span
                    {
                        get { return calibrationStdSpan.Value; }
                        set { calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Stored as float, so doubles are narrowed on assignment, with the same
                    /// precision and infinity rules as PD.
                    /// </summary>
                    public Double Factor
                    {
                        get { return responseFactor.Value; }
                        set { responseFactor.Value = (Single)value; }
                    }

                    public Single FactorDeviation
                    {
                        get { return responseFactorDevLimit.Value; }
                        set { responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Same narrowing as Factor, applied to responseOffset.
                    /// </summary>
                    public Double B
                    {
                        get { return responseOffset.Value; }
                        set { responseOffset.Value = (Single)value; }
                    }

                    public Single BDeviation
                    {
                        get { return responseOffsetDevLimit.Value; }
                        set { responseOffsetDevLimit.Value = value; }
                    }

                    public Single Cutoff
                    {
                        get { return lowCutoff.Value; }
                        set { lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from property browsers but still reads and writes fullScale.
                    /// </summary>
                    [Browsable(false)]
                    public float ReportRange { get { return fullScale.Value; } set { fullScale.Value = value; } }

                    #region IHybridMoleComponentCalTable Members

                    /// <summary>
                    /// Always false; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public Boolean ResponseFactorFixed { get { return false; } set { } }
                    #endregion IHybridMoleComponentCalTable Members

                    /// <summary>
                    /// Plain float access to k.
                    /// </summary>
                    [ObjectID(91)]
                    public Single K
                    {
                        get { return k.Value; }
                        set { k.Value = value; }
                    }

                    [ObjectID(92)]
                    public Single expA
                    {
                        get { return a.Value; }
                        set { a.Value = value; }
                    }

                    [ObjectID(93)]
                    public Single expB
                    {
                        get { return b.Value; }
                        set { b.Value = value; }
                    }

                    [ObjectID(94)]
                    public Single expC
                    {
                        get { return c.Value; }
                        set { c.Value = value; }
                    }

                    [ObjectID(95)]
                    public Single expD
                    {
                        get { return d.Value; }
                        set { d.Value = value; }
                    }

                    /// <summary>
                    /// Getter and setter share one line; both use skipCount15Hz.
                    /// </summary>
                    [ObjectID(487)]
                    public UInt32 SkipCount
                    {
                        get { return skipCount15Hz.Value; } set { skipCount15Hz.Value = value; }
                    }

                    /// <summary>
                    /// Plain float access to mvOffset.
                    /// </summary>
                    [ObjectID(712)]
                    public Single MVOffset
                    {
                        get { return mvOffset.Value; }
                        set { mvOffset.Value = value; }
                    }

                    /// <summary>
                    /// The last byte of a 20-byte padding block, element 19, holds the calibration
                    /// table index that Table filters on.
                    /// </summary>
                    public Byte CalibrationTableIndex
                    {
                        get { return padding.Value[padding.Value.Length - 1]; }
                        set { padding.Value[padding.Value.Length - 1] = value; }
                    }

                    #region Constructors
                    /// <summary>
                    /// Construction
                    /// </summary>
                    public ComponentCP(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                        // Aligns the stored class with the constant that SensorClass reports.
                        sensorClass.Value = edbSensorClass.H2O;
                        // 255 marks a channel not yet assigned on reflection-built entries.
                        inputChannelId.Value = 255;
                        // The span starts at 1 instead of 0.
                        calibrationStdSpan.Value = 1;

                    }

                    /// <summary>
                    /// Construction
                    /// </summary>
                    public ComponentCP(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx, null)
                    {

                        // Set before Read, because Read begins at child 1 and does not fill every
                        // child.
                        sensorClass.Value = edbSensorClass.H2O;
                        // Reads the record at the stream's current position, advancing the stream.
                        Read(stream);
                    }
                    #endregion Constructors
                    #region Operations.

                    #region Protected Methods.
                    /// <summary>
                    /// Display name comes from the base _GetNaming helper.
                    /// </summary>
                    public override string ObjectName => _GetNaming(this);

                    public override void Read(Stream stream)
                    {
                        // Skips child 0 on read; Write still emits it.
                        for (Int32 child = 1; child < children.Length; child++) children[child].Read(stream);
                    }
                    public override void Write(Stream stream)
                    {
                        // Unlike PD, no coefficients are overwritten here; only the unit
                        // conversion factor is refreshed before writing.
                        mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0F, edbCalGasEntryUnits.MoleFraction);

                        // Writes every child from index 0 in order.
                        for (Int32 child = 0; child < children.Length; child++)
                        {
                            children[child].Write(stream);
                        }
                    }

                    /// <summary>
                    /// Display text is the pivot table name for the stored pivot ID.
                    /// </summary>
                    public override string ToString() { return App.GetPivotName(pivotTableID.Value); }
                    #endregion Protected Methods.
                    #endregion Operations.
                }
                #endregion ComponentCP
            }
            #endregion TableCP

            #region TableNDIR
            /// <summary>
            /// NDIR Table
            /// </summary>
            /// <remarks>
            /// It contains NDIR Table definition
            /// </remarks>
            private class TableNDIR : DeviceObject, IHybridSensorMoleComponentCalTable
            {

                #region Variables.

                /// <summary>
                /// object ID
                /// </summary>
                /// <remarks>
                /// Table entries are buffered objects.  Objects contained in each
                /// entry start at the object ID specified in the DeviceArrayAttribute.
                /// </remarks>
                [ObjectID(766)]
                [DeviceArray(typeof(ComponentNDIR), 64, true, true, true)]
                private DTArray<IMoleComponentCalItem> items;
                #endregion Variables.

                #region Properties.
                #region Version 4.10

                /// <summary>
                /// Normalize state
                /// </summary>
                public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }

                /// <summary>
                /// Analysis ticks
                /// </summary>
                public UInt16 AnalysisTicks { get { return 0; } set { } }

                /// <summary>
                /// Analysis time
                /// </summary>
                public String AnalysisTime { get { return "0:00"; } set { } }
                /// <summary>
                /// Delegates to items; out-of-range behaviour is that of the array.
                /// </summary>
                public IMoleComponentCalItem this[Int32 index] { get { return items[index]; } }
                /// <summary>
                /// Entry count of the live array.
                /// </summary>
                public Int32 Length { get { return items.Count; } }
                /// <summary>
                /// Live array that Table clears, counts and appends to.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                /// <summary>
                /// Constant CO2; Table places this table at slot 5 and matches hybrid sources by
                /// this value.
                /// </summary>
                public edbSensorClass SensorClass { get { return edbSensorClass.CO2; } }

                #endregion Version 4.10
                #endregion Properties.

                #region Operations.
                #region Version 4.10
                #region Protected Methods.
                /// <summary>
                /// Add from a stream
                /// </summary>
                /// <param name="stream"></param>
                /// <param name="calTableIndex"></param>
                /// <remarks>
                /// Add a new table entry containing data read from the specified stream
                /// </remarks>
                public void AddFromStream(Stream stream, Int32 calTableIndex)
                {
                    // Parent is the items array, with offset _Offset(count) and index count. The
                    // constructor reads the entry's fields from the stream.
                    ComponentNDIR item = new ComponentNDIR(items, _Offset(items.Count), items.Count, stream);
                    // Replaces the index byte read from the stream with the caller's table index,
                    // truncated to a byte.
                    item.CalibrationTableIndex = (Byte)calTableIndex;
                    // Added after tagging so Table's index filters see the right value.
                    items.AddItem(item);
                }
                #endregion Protected Methods.
                #endregion Version 4.10
                #endregion Operations.

                #region Constructors

                /// <summary>
                /// NDIR Table
                /// </summary>
                public TableNDIR(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {

                }
                #endregion Constructors
                #region Operations.
                /// <summary>
                /// Text comes from Language.EnumGetValue for CO2, independent of the table's
                /// entries.
                /// </summary>
                public override string ObjectName { get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.CO2, App)); } }

                #region ComponentNDIR
                /// <summary>
                /// One CO2 calibration record, laid out like PD and CP up to responseOffset and
                /// followed by a 48-byte padding block with no coefficient or extra fields.
                /// </summary>
                private class ComponentNDIR : DeviceObject, IMoleComponentCalItemStd
                {

                    #region Variables.
                    /// <summary>
                    /// Set to CO2 by both constructors; the SensorClass property returns CO2
                    /// without reading it.
                    /// </summary>
                    private DTEnum<edbSensorClass> sensorClass;

                    /// <summary>
                    /// object ID
                    /// </summary>
                    /// <remarks>
                    /// The following fields are of the IEEE 754 float type.
                    /// </remarks>
                    [ObjectID(486)]
                    private DTByte inputChannelId;
                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte pivotTableID;
                    /// <summary>
                    /// No ObjectID and no property; Write recomputes it from inputUnits.
                    /// </summary>
                    private DTSingle mfConversionFactor;
                    [ObjectID(310)]
                    private DTSingle fullScale;
                    [ObjectID(118)]
                    private DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    private DTSingle calibrationStdZero;
                    [ObjectID(121)]
                    private DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    private DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    private DTSingle lowCutoff;
                    [ObjectID(511)]
                    private DTUInt32 tsUpdateRF;
                    [ObjectID(120)]
                    private DTSingle responseFactor;
                    [ObjectID(512)]
                    private DTUInt32 tsUpdateRO;
                    [ObjectID(122)]
                    private DTSingle responseOffset;

                    /// <summary>
                    /// 48 bytes of padding whose last byte, element 47, stores the calibration
                    /// table index.
                    /// </summary>
                    [FieldSize(1, 48)]
                    private DTBytes padding;

                    #endregion Variables.

                    /// <summary>
                    /// Channel byte; reflection-built entries start at 255.
                    /// </summary>
                    [DictionaryEntry(7)]
                    public Byte SensorIndex
                    {
                        get { return inputChannelId.Value; }
                        set { inputChannelId.Value = value; }
                    }

                    /// <summary>
                    /// Pivot reference that Table.Translate remaps after copying entries.
                    /// </summary>
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public Byte PivotID
                    {
                        get { return pivotTableID.Value; }
                        set { pivotTableID.Value = value; }
                    }

                    /// <summary>
                    /// Always CO2; the setter is ignored, so routing in Table always sends these
                    /// entries to slot 5.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.CO2; }
                        set { }
                    }
                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return inputUnits.Value; }
                        set { inputUnits.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from property browsers; backed by fullScale.
                    /// </summary>
                    [Browsable(false)]
                    public Single ReportRange
                    {
                        get { return fullScale.Value; }
                        set { fullScale.Value = value; }
                    }

                    public Single Span
                    {
                        get { return calibrationStdSpan.Value; }
                        set { calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from property browsers here, unlike in the PD, CP and EC records, but
                    /// it still narrows the assigned double to float.
                    /// </summary>
                    [Browsable(false)]
                    public Double Factor
                    {
                        get { return responseFactor.Value; }
                        set { responseFactor.Value = (Single)value; }
                    }

                    public Single FactorDeviation
                    {
                        get { return responseFactorDevLimit.Value; }
                        set { responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Double view of the float offset, narrowed on assignment.
                    /// </summary>
                    public Double B
                    {
                        get { return responseOffset.Value; }
                        set { responseOffset.Value = (Single)value; }
                    }

                    public Single BDeviation
                    {
                        get { return responseOffsetDevLimit.Value; }
                        set { responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Backed by lowCutoff.
                    /// </summary>
                    public Single Cutoff
                    {
                        get { return lowCutoff.Value; }
                        set { lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Always false; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public Boolean ResponseFactorFixed { get { return false; } set { } }

                    #region IHybridMoleComponentCalTable Members
                    /// <summary>
                    /// Reads and writes padding element 47, the last of 48 bytes; AddFromStream
                    /// sets it after reading.
                    /// </summary>
                    public Byte CalibrationTableIndex
                    {
                        get { return padding.Value[padding.Value.Length - 1]; }
                        set { padding.Value[padding.Value.Length - 1] = value; }
                    }
                    #endregion IHybridMoleComponentCalTable Members

                    /// <summary>
                    /// Construction
                    /// </summary>
                    public ComponentNDIR(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                        // Aligns the stored class with the CO2 constant.
                        sensorClass.Value = edbSensorClass.CO2;
                        // 255 as the starting channel until one is assigned.
                        inputChannelId.Value = 255;
                        // Span defaults to 1 on reflection-built entries.
                        calibrationStdSpan.Value = 1;

                    }

                    /// <summary>
                    /// Stream constructor with the fixed object ID 245 and no FieldInfo; the
                    /// channel and span come from the stream rather than from defaults.
                    /// </summary>
                    public ComponentNDIR(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx, null)
                    {

                        // Set before Read because Read begins at child 1.
                        sensorClass.Value = edbSensorClass.CO2;
                        // Reads the record at the stream's current position.
                        Read(stream);
                    }

                    #region Operations.

                    #region Protected Methods.
                    /// <summary>
                    /// Display name comes from the base _GetNaming helper.
                    /// </summary>
                    public override string ObjectName => _GetNaming(this);
                    public override void Read(Stream stream)
                    {
                        // Child 0 is not read; Write still writes it.
                        for (Int32 child = 1; child < children.Length; child++) children[child].Read(stream);
                    }

                    public override void Write(Stream stream)
                    {
                        // Refreshes the mole-fraction factor from the current entry units before
                        // serializing.
                        mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0F, edbCalGasEntryUnits.MoleFraction);

                        // All children are written in order from 0.
                        for (Int32 child = 0; child < children.Length; child++)
                        {
                            children[child].Write(stream);
                        }
                    }
                    /// <summary>
                    /// Display text is the pivot name for the stored pivot ID.
                    /// </summary>
                    public override string ToString() { return App.GetPivotName(pivotTableID.Value); }
                    #endregion Protected Methods.
                    #endregion Operations.
                }
                #endregion ComponentNDIR
                #endregion Operations.
            }
            #endregion TableNDIR

            #region TableEC
            /// <summary>
            /// EC Table
            /// </summary>
            /// <remarks>
            /// It contains TableEC Table definition
            /// </remarks>
            private class TableEC : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                #region Variables.

                /// <summary>
                /// object ID
                /// </summary>
                /// <remarks>
                /// Table entries are buffered objects.  Objects contained in each
                /// entry start at the object ID specified in the DeviceArrayAttribute.
                /// </remarks>
                [ObjectID(767)]
                [DeviceArray(typeof(ComponentEC), 64, true, true, true)]
                private DTArray<IMoleComponentCalItem> items;
                #endregion Variables.

                #region Properties.
                #region Version 4.10

                /// <summary>
                /// Normalize state
                /// </summary>
                public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }

                /// <summary>
                /// Analysis ticks
                /// </summary>
                public UInt16 AnalysisTicks { get { return 0; } set { } }

                /// <summary>
                /// Analysis time
                /// </summary>
                public String AnalysisTime { get { return "0:00"; } set { } }
                /// <summary>
                /// Delegates to items.
                /// </summary>
                public IMoleComponentCalItem this[Int32 index] { get { return items[index]; } }
                /// <summary>
                /// Live entry count.
                /// </summary>
                public Int32 Length { get { return items.Count; } }
                /// <summary>
                /// Live array used by Table for add, count and clear.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                /// <summary>
                /// Constant O2; Table keeps this table at slot 6.
                /// </summary>
                public edbSensorClass SensorClass { get { return edbSensorClass.O2; } }

                #endregion Version 4.10
                #endregion Properties.

                #region Operations.
                #region Version 4.10
                #region Protected Methods.
                /// <summary>
                /// Add from a stream
                /// </summary>
                /// <param name="stream"></param>
                /// <param name="calTableIndex"></param>
                /// <remarks>
                /// Add a new table entry containing data read from the specified stream
                /// </remarks>
                public void AddFromStream(Stream stream, Int32 calTableIndex)
                {
                    // Appends at index count and offset _Offset(count), reading the entry's fields
                    // from the stream in the constructor.
                    ComponentEC item = new ComponentEC(items, _Offset(items.Count), items.Count, stream);
                    // The caller's index replaces the stream's value and is truncated to a byte.
                    item.CalibrationTableIndex = (Byte)calTableIndex;
                    // Added only after the index byte is set.
                    items.AddItem(item);
                }
                #endregion Protected Methods.
                #endregion Version 4.10
                #endregion Operations.
                #region Constructors

                /// <summary>
                /// EC Table Construction
                /// </summary>
                public TableEC(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {

                }
                #endregion Constructors
                #region Operations.
                /// <summary>
                /// Text comes from Language.EnumGetValue for O2, independent of the entries.
                /// </summary>
                public override string ObjectName { get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.O2, App)); } }

                #region ComponentEC
                /// <summary>
                /// Table Entry
                /// </summary>
                private class ComponentEC : DeviceObject, IMoleComponentCalItemStd
                {

                    #region Variables.
                    /// <summary>
                    /// Set to O2 by both constructors; SensorClass returns O2 without reading it.
                    /// </summary>
                    private DTEnum<edbSensorClass> sensorClass;

                    /// <summary>
                    /// object ID
                    /// </summary>
                    /// <remarks>
                    /// The following fields are of the IEEE 754 float type.
                    /// </remarks>
                    [ObjectID(486)]
                    private DTByte inputChannelId;
                    [ObjectID(495)]
                    private DTEnum<edbCalGasEntryUnits> inputUnits;
                    [ObjectID(170)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTByte pivotTableID;
                    /// <summary>
                    /// No ObjectID and no property; Write recomputes it from inputUnits before each
                    /// serialization.
                    /// </summary>
                    private DTSingle mfConversionFactor;
                    [ObjectID(310)]
                    private DTSingle fullScale;
                    [ObjectID(118)]
                    private DTSingle calibrationStdSpan;
                    [ObjectID(119)]
                    private DTSingle calibrationStdZero;
                    [ObjectID(121)]
                    private DTSingle responseFactorDevLimit;
                    [ObjectID(123)]
                    private DTSingle responseOffsetDevLimit;
                    [ObjectID(124)]
                    private DTSingle lowCutoff;
                    [ObjectID(511)]
                    private DTUInt32 tsUpdateRF;
                    [ObjectID(120)]
                    private DTSingle responseFactor;
                    [ObjectID(512)]
                    private DTUInt32 tsUpdateRO;
                    [ObjectID(122)]
                    private DTSingle responseOffset;

                    /// <summary>
                    /// Unused bytes
                    /// </summary>
                    /// <remarks>
                    /// The last byte holds the calibration table index.
                    /// </remarks>
                    [FieldSize(1, 48)]
                    private DTBytes padding;
                    #endregion Variables.

                    /// <summary>
                    /// Channel byte; 255 on reflection-built entries until assigned.
                    /// </summary>
                    [DictionaryEntry(7)]
                    public Byte SensorIndex
                    {
                        get { return inputChannelId.Value; }
                        set { inputChannelId.Value = value; }
                    }

                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    public Byte PivotID
                    {
                        get { return pivotTableID.Value; }
                        set { pivotTableID.Value = value; }
                    }

                    /// <summary>
                    /// Always O2; assignments are ignored, so Table always routes these entries to
                    /// slot 6.
                    /// </summary>
                    [Browsable(false)]
                    public edbSensorClass SensorClass
                    {
                        get { return edbSensorClass.O2; }
                        set { }
                    }
                    public edbCalGasEntryUnits CalGasUnits
                    {
                        get { return inputUnits.Value; }
                        set { inputUnits.Value = value; }
                    }

                    /// <summary>
                    /// Backed by lowCutoff.
                    /// </summary>
                    public Single Cutoff
                    {
                        get { return lowCutoff.Value; }
                        set { lowCutoff.Value = value; }
                    }

                    /// <summary>
                    /// Hidden from property browsers; backed by fullScale.
                    /// </summary>
                    [Browsable(false)]
                    public Single ReportRange
                    {
                        get { return fullScale.Value; }
                        set { fullScale.Value = value; }
                    }

                    #region IHybridMoleComponentCalTable Members
                    /// <summary>
                    /// The last of 48 padding bytes, element 47, holds the calibration table index.
                    /// </summary>
                    public Byte CalibrationTableIndex
                    {
                        get { return padding.Value[padding.Value.Length - 1]; }
                        set { padding.Value[padding.Value.Length - 1] = value; }
                    }

                    public Single Span
                    {
                        get { return calibrationStdSpan.Value; }
                        set { calibrationStdSpan.Value = value; }
                    }

                    /// <summary>
                    /// Float storage behind a Double property; assignment narrows to single
                    /// precision.
                    /// </summary>
                    public Double Factor
                    {
                        get { return responseFactor.Value; }
                        set { responseFactor.Value = (Single)value; }
                    }

                    public Single FactorDeviation
                    {
                        get { return responseFactorDevLimit.Value; }
                        set { responseFactorDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Same narrowing as Factor, applied to responseOffset.
                    /// </summary>
                    public Double B
                    {
                        get { return responseOffset.Value; }
                        set { responseOffset.Value = (Single)value; }
                    }

                    public Single BDeviation
                    {
                        get { return responseOffsetDevLimit.Value; }
                        set { responseOffsetDevLimit.Value = value; }
                    }

                    /// <summary>
                    /// Always false; assignments are ignored.
                    /// </summary>
                    [Browsable(false)]
                    public Boolean ResponseFactorFixed { get { return false; } set { } }
                    #endregion IHybridMoleComponentCalTable Members
                    #region Constructors
                    /// <summary>
                    /// Construction
                    /// </summary>
                    public ComponentEC(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                        // Aligns the stored class with the O2 constant.
                        sensorClass.Value = edbSensorClass.O2;
                        // 255 as the starting channel.
                        inputChannelId.Value = 255;
                        // Span defaults to 1.
                        calibrationStdSpan.Value = 1;

                    }

                    /// <summary>
                    /// Fixed object ID 245 and no FieldInfo; all values except sensorClass come
                    /// from the stream.
                    /// </summary>
                    public ComponentEC(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
                        : base(pIObj, 245, ofs, idx, null)
                    {

                        sensorClass.Value = edbSensorClass.O2;
                        // Consumes the record at the stream's current position.
                        Read(stream);
                    }
                    #endregion Constructors
                    #region Operations.

                    #region Protected Methods.
                    /// <summary>
                    /// Display name comes from the base _GetNaming helper.
                    /// </summary>
                    public override string ObjectName => _GetNaming(this);

                    public override void Read(Stream stream)
                    {
                        // Child 0 is skipped on read, as in the other records.
                        for (Int32 child = 1; child < children.Length; child++) children[child].Read(stream);
                    }

                    public override void Write(Stream stream)
                    {
                        // The conversion factor is refreshed immediately before the loop so the
                        // written value matches the current entry units.
                        mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0F, edbCalGasEntryUnits.MoleFraction);
                        // Writes every child from 0.
                        for (Int32 child = 0; child < children.Length; child++)
                        {
                            children[child].Write(stream);
                        }

                    }

                    /// <summary>
                    /// Display text is the pivot name for the stored pivot ID.
                    /// </summary>
                    public override string ToString() { return App.GetPivotName(pivotTableID.Value); }
                    #endregion Protected Methods.
                    #endregion Operations.
                }
                #endregion ComponentEC
                #endregion Operations.
            }
            #endregion TableEC

            #region Table
            /// <summary>
            /// Sensor
            /// </summary>
            /// <remarks>
            /// It contains the Sensor Table definition
            /// </remarks>
            private partial class Table : DeviceObject, IHybridMoleComponentCalTable
            {

                #region Variables.
                /// <summary>
                /// Seven per-class tables in a fixed order: Standard, Application, TCD, H2S, H2O,
                /// CO2, O2 at slots 0 to 6. The indexer and constructor depend on this order.
                /// </summary>
                private IHybridSensorMoleComponentCalTable[] sensorTables;
                #endregion Variables.

                #region Properties.
                #region Version 4.10
                /// <summary>
                /// Normalize state
                /// </summary>
                public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }

                /// <summary>
                /// Analysis ticks
                /// </summary>
                public UInt16 AnalysisTicks { get { return 0; } set { } }

                /// <summary>
                /// Analysis time
                /// </summary>
                public String AnalysisTime { get { return "0"; } set { } }
                /// <summary>
                /// Always null; per-class entries are reached through the indexer or Tables rather
                /// than through this array.
                /// </summary>
                public TDeviceArray<IMoleComponentCalItem> Array { get { return null; } }
                public IHybridSensorMoleComponentCalTable this[edbSensorClass cls]
                {
                    get
                    {
                        // Maps each of the seven handled sensor classes to its fixed slot. Other
                        // values fall to default and yield null, which AddFromStream and Translate
                        // test for.
                        switch (cls)
                        {

                            // Standard, Application and TCD take slots 0 to 2.
                            case edbSensorClass.Standard:
                                return sensorTables[0];
                            case edbSensorClass.Application:
                                return sensorTables[1];
                            case edbSensorClass.TCD:
                                return sensorTables[2];

                            // H2S goes to the PD table at slot 3 and H2O to the CP table at slot
                            // 4.
                            case edbSensorClass.H2S:
                                return sensorTables[3];
                            case edbSensorClass.H2O:
                                return sensorTables[4];

                            // CO2 goes to the NDIR table at slot 5 and O2 to the EC table at slot
                            // 6.
                            case edbSensorClass.CO2:
                                return sensorTables[5];
                            case edbSensorClass.O2:
                                return sensorTables[6];
                            // Any other class has no table here.
                            default:
                                return null;
                        }
                    }
                }

                /// <summary>
                /// Tables
                /// </summary>
                public IHybridSensorMoleComponentCalTable[] Tables { get { return sensorTables; } }
                #endregion Version 4.10
                #endregion Properties.

                #region Operations.
                #region Version 4.10
                #region Protected Methods.



                public void AddFromStream(Stream stream, edbSensorClass cls)
                {
                    // Chooses the sub-table by class; an unknown class yields null and the stream
                    // is not read at all.
                    IHybridSensorMoleComponentCalTable tbl = this[cls];
                    // Passes this table's Ordinal as the calibration table index, so the new entry
                    // is tagged as belonging to this Table.
                    if (tbl != null) tbl.AddFromStream(stream, Ordinal);
                }
                #endregion Protected Methods.
                #endregion Version 4.10
                #endregion Operations.
                #region Constructors


                /// <summary>
                /// Initializes a new instance of the <see cref="Table"/> class.
                /// </summary>
                /// <param name="iSecTbls">The owning calibration tables section.</param>
                /// <param name="objId">The object identifier.</param>
                /// <param name="ofs">The offset.</param>
                /// <param name="idx">The index.</param>
                /// <param name="fi">The field info.</param>
                public Table(ComponentCalibrations1 iSecTbls, int objId, UInt32 ofs, int idx, FieldInfo fi)
                    : base(iSecTbls, objId, ofs, idx, fi)
                {
                    // Slots are created in the same order that the indexer uses.
                    sensorTables = new IHybridSensorMoleComponentCalTable[7];
                    // Each sub-table gets owner as parent, object ID 369, offset 0, its slot
                    // number as index and no FieldInfo.
                    sensorTables[0] = new TableStd(owner, 369, 0, 0, null);
                    sensorTables[1] = new TableApp(owner, 369, 0, 1, null);
                    sensorTables[2] = new TableTCD(owner, 369, 0, 2, null);
                    sensorTables[3] = new TablePD(owner, 369, 0, 3, null);
                    sensorTables[4] = new TableCP(owner, 369, 0, 4, null);
                    sensorTables[5] = new TableNDIR(owner, 369, 0, 5, null);
                    sensorTables[6] = new TableEC(owner, 369, 0, 6, null);
                    // Walks the section's flat item list and keeps only entries tagged with this
                    // table's Ordinal.
                    for (Int32 i = 0; i < iSecTbls.items.Count; i++)
                    {
                        IMoleComponentCalItem item = iSecTbls.items[i];
                        // Routes each matching entry by its SensorClass. This expects every
                        // matching entry's class to be one of the seven mapped ones, since the
                        // indexer result is used without a null test.
                        if (item.CalibrationTableIndex == Ordinal) this[item.SensorClass].Array.AddItem(item);
                    }
                }
                #endregion Constructors
                #region Operations.
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> _children = new List<IDeviceObject>();
                    // Reports only sub-tables that hold at least one entry, so empty sensor
                    // classes are left out of the child list.
                    foreach (IHybridSensorMoleComponentCalTable table in sensorTables) if (table.Array.Count > 0) _children.Add(table);
                    return _children.ToArray();
                }

                /// <summary>
                /// Translates the specified object.
                /// </summary>
                /// <param name="obj">The object.</param>
                public override void Translate(Object obj)
                {
                    // Acts only on calibration tables. The self check matters because the step
                    // below clears every sub-table, which would empty the source before it is
                    // read.
                    if (obj is IMoleComponentCalTable && obj != this)
                    {
                        // The pivot table is fetched once and used to remap each copied entry's
                        // pivot ID.
                        IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                        // All seven sub-tables are emptied first, so the result replaces rather
                        // than merges, even when the source turns out to be empty.
                        foreach (IHybridSensorMoleComponentCalTable tbl in sensorTables) tbl.Array.Clear();
                        // A hybrid source is already split by sensor class; a flat source must be
                        // filtered by index and routed by class.
                        if (obj is IHybridMoleComponentCalTable)
                        {
                            IHybridMoleComponentCalTable tables = obj as IHybridMoleComponentCalTable;
                            foreach (IHybridSensorMoleComponentCalTable table in sensorTables)
                            {
                                // Looks up the source's table of the same class as this slot,
                                // using the source's own indexer.
                                IHybridSensorMoleComponentCalTable tbl = tables[table.SensorClass];
                                // A missing or empty source table leaves this slot empty.
                                if (tbl != null && tbl.Array.Count > 0)
                                {
                                    for (Int32 i = 0; i < tbl.Array.Count; i++)
                                    {
                                        // Creates a new entry in this sub-table and copies the
                                        // source entry into it. The count of copied entries equals
                                        // the source table's count.
                                        IMoleComponentCalItem item = table.Array.Add() as IMoleComponentCalItem;
                                        item.Translate(tbl.Array[i]);
                                        // Assigned after Translate, so the remapped pivot index
                                        // overrides any pivot ID that Translate may have set.
                                        item.PivotID = getPivotIndex(pivotTable, tbl.Array[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A flat source holds entries from every calibration table mixed
                            // together in one array.
                            IMoleComponentCalTable tables = obj as IMoleComponentCalTable;
                            for (Int32 i = 0; i < tables.Array.Count; i++)
                            {
                                IMoleComponentCalItem item = tables.Array[i];
                                // Only entries tagged with this Table's Ordinal are copied; others
                                // belong to other tables.
                                if (item.CalibrationTableIndex == Ordinal)
                                {
                                    // Entries whose class has no slot here get null and are
                                    // skipped.
                                    IHybridSensorMoleComponentCalTable tbl = this[item.SensorClass];
                                    if (tbl != null)
                                    {
                                        // A null result from Add is skipped, so nothing is copied
                                        // for that entry.
                                        IMoleComponentCalItem newItem = tbl.Array.Add() as IMoleComponentCalItem;
                                        if (newItem != null)
                                        {
                                            // The pivot ID is set after Translate, so the remapped
                                            // value is the one kept.
                                            newItem.Translate(item);
                                            newItem.PivotID = getPivotIndex(pivotTable, item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion Operations.
            }
            #endregion
        }
    }
}
