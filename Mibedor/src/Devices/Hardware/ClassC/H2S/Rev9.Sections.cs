/*
 * Declares the Rev9 H2S setup and archive sections as fixed-size records: physical properties,
 * timed-event tables and calibration tables with their component entries. Each section's Sz
 * constant is built from its children's Sz constants, and the attributes on the DT fields give
 * each field's object id, array length and count serialization. Public properties hand out the DT
 * fields, while a few interface members are fixed values whose setters do nothing. The factory and
 * device calibration sections share the CalTable layout and differ only in object id and section
 * code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    internal partial class Rev9
    {
        /// <summary>
        /// Component properties, MAX_CONSTANT_COLUMNS columns behind a 4-byte count.
        /// </summary>
        class PhysicalProperties : DeviceSection, IPhysicalProperties
        {
            internal const int Sz = 4 + (DeviceCore.PhysicalProperty.Sz * MAX_CONSTANT_COLUMNS);

            [ObjectID(233)]
            [DeviceArray(typeof(DeviceCore.PhysicalProperty), MAX_CONSTANT_COLUMNS, true, true, true)]
            [InheritLvlUp]
            DTArray<IPhysicalProperty> items;

            public TDeviceArray<IPhysicalProperty> Properties { get { return items; } }

            public PhysicalProperties(IDeviceApplication pIApp) : base(pIApp, 233, SectionCode.Setup_Properties, 26, 0) { }

            /// <summary>
            /// The size follows the record count, not MAX_CONSTANT_COLUMNS. Example: 3 records give
            /// 4 + 3 × PhysicalProperty.Sz, so 0 records give just the 4-byte count.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * DeviceCore.PhysicalProperty.Sz)); }
        }

        /// <summary>
        /// The timed-event tables, one per calibration table, stored back to back. Each table is a
        /// 4-byte event count and MAX_TIMED_EVENTS / MAX_CALIBRATION_TABLES events of 3 bytes.
        /// </summary>
        class TimedEvents : DeviceSection, ITimedEventTables
        {
            /// <summary>
            /// Sorts events by time; events that are not in use go last.
            /// </summary>
            class evtCompare : System.Collections.IComparer
            {
                public int Compare(object x, object y)
                {
                    ITimedEvent a = x as ITimedEvent, b = y as ITimedEvent;
                    // A valid event sorts before an invalid one whatever their ticks are. Within
                    // the same validity, events sort by Ticks ascending, so invalid events also
                    // keep tick order among themselves.
                    if (a.IsValid != b.IsValid) return a.IsValid ? -1 : 1;
                    return a.Ticks.CompareTo(b.Ticks);
                }
            }

            class Record : DeviceObject, ITimedEventTable
            {
                /// <summary>
                /// Integer division splits the events evenly across the tables, so any remainder of
                /// MAX_TIMED_EVENTS is not given to any table.
                /// </summary>
                internal const int MaxEvents = MAX_TIMED_EVENTS / MAX_CALIBRATION_TABLES;
                /// <summary>
                /// The 4-byte event count comes first, then MaxEvents events of TimedEvent.Sz bytes
                /// each, which the summary gives as 3.
                /// </summary>
                internal const int Sz = 4 + (MaxEvents * TimedEvent.Sz);

                [ObjectID(371)]
                [DeviceArray(typeof(TimedEvent), MaxEvents, CountSerializationType.Count, true, true)]
                [InheritLvlUp]
                DTArray<ITimedEvent> events;

                public TDeviceArray<ITimedEvent> Events { get { return events; } }

                public void SortByTime()
                {
                    // A new comparer is made on each call; it keeps no state, so the order depends
                    // only on IsValid and Ticks.
                    events.Sort(new evtCompare());
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    // The number shown is one-based, so the first table reads "#1".
                    get { return string.Format("{0} #{1}", Language.Name(232, App), Ordinal + 1); }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// The tables have no count prefix (CountSerializationType.None), so the section is
            /// exactly the tables' bytes laid end to end.
            /// </summary>
            internal const int Sz = Record.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(232)]
            [DeviceArray(typeof(Record), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<ITimedEventTable> tables;

            public TDeviceArray<ITimedEventTable> Tables { get { return tables; } }

            public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
            {
                // Builds a table record outside the tables array, with offset 0, index -1 and no
                // FieldInfo.
                return new Record(iObj, 371, 0, -1, null);
            }

            public TimedEvents(IDeviceApplication pIApp) : base(pIApp, 232, SectionCode.Setup_Events_Analysis, 25, 0) { }

            /// <summary>
            /// Every read covers the whole block whatever recordCount is. Sz is a constant, so it
            /// converts to ushort only while it fits in that range.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        /// <summary>
        /// A calibration table: the normalize flag, the analysis time and one entry per component.
        /// </summary>
        class CalTable : DeviceObject, IMoleComponentCalTable
        {
            /// <summary>
            /// One H2S component entry of a calibration table.
            /// </summary>
            class ComponentPD : DeviceObject, IMoleComponentCalItemPD
            {
                /// <summary>
                /// 60 bytes: 4 bytes ahead of the singles, 9 four-byte singles (reportRange through
                /// spare2) and the 5 four-byte coefficients.
                /// </summary>
                internal const int Sz = 4 + (9 * 4) + (4 * 5);

                [ObjectID(170)]
                [CrossReference(SectionCode.Setup_Pivot_Table)]
                DTByte pivotID;
                [ObjectID(536)]
                DTByte sensorIndex;
                [ObjectID(374)]
                DTEnum<edbSensorSelection> sensor;
                [ObjectID(495)]
                DTEnum<edbCalGasEntryUnits> calGasUnits;
                [ObjectID(310)]
                DTSingle reportRange;
                [ObjectID(118)]
                DTSingle span;
                [ObjectID(120)]
                DTSingle factor;
                [ObjectID(121)]
                DTSingle factorDeviation;
                [ObjectID(122)]
                DTSingle b;
                [ObjectID(123)]
                DTSingle bDeviation;
                [ObjectID(124)]
                DTSingle lowCutoff;
                DTSingle spare1;
                DTSingle spare2;
                /// <summary>
                /// The 5 polynomial coefficients of the sensor response.
                /// </summary>
                [FieldSize(4, 5)]
                DTSingles coefficients;

                public byte PivotID { get { return pivotID.Value; } set { pivotID.Value = value; } }
                public byte SensorIndex { get { return sensorIndex.Value; } set { sensorIndex.Value = value; } }
                [Browsable(false)]
                public edbSensorClass SensorClass { get { return edbSensorClass.H2S; } set { } }
                public edbCalGasEntryUnits CalGasUnits { get { return calGasUnits.Value; } set { calGasUnits.Value = value; } }
                public float ReportRange { get { return reportRange.Value; } set { reportRange.Value = value; } }
                public float Span { get { return span.Value; } set { span.Value = value; } }
                /// <summary>
                /// The interface works in double but the stored value is a single, so the setter
                /// narrows it and a read gives back the float-precision value.
                /// </summary>
                public double Factor { get { return factor.Value; } set { factor.Value = (float)value; } }
                public float FactorDeviation { get { return factorDeviation.Value; } set { factorDeviation.Value = value; } }
                /// <summary>
                /// B is stored as a single in the same way as Factor, so its setter narrows a
                /// double to float as well.
                /// </summary>
                public double B { get { return b.Value; } set { b.Value = (float)value; } }
                public float BDeviation { get { return bDeviation.Value; } set { bDeviation.Value = value; } }
                [Browsable(false)]
                public bool ResponseFactorFixed { get { return false; } set { } }
                public float LowCutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }
                /// <summary>
                /// Copies only as many values as both arrays hold. A shorter input leaves the later
                /// coefficients unchanged, and extra input values are dropped.
                /// </summary>
                public float[] Coefficients { get { return coefficients.ToArray(); } set { for (int i = 0; i < coefficients.Length && i < value.Length; i++) coefficients[i] = value[i]; } }
                public edbSensorSelection Sensor { get { return sensor.Value; } set { sensor.Value = value; } }
                /// <summary>
                /// The entry belongs to the table it is stored in.
                /// </summary>
                [Browsable(false)]
                public byte CalibrationTableIndex { get { return (byte)Parent.Parent.Ordinal; } set { } }

                public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // Both ids start as the entry's position in its array. An index of -1 becomes
                    // 255 through the byte cast.
                    sensorIndex.Value = (byte)idx;
                    pivotID.Value = (byte)idx;
                }
                public override string ObjectName
                {
                    // Uses the pivot table's name for pivotID when GetPivotName returns one,
                    // otherwise the base name.
                    get { return App.GetPivotName(pivotID.Value) ?? base.ObjectName; }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// A 4-byte header holding normalize, spare and analysisTicks comes first, then
            /// MAX_COMPONENTS entries of 60 bytes each with no count prefix.
            /// </summary>
            internal const int Sz = 4 + (ComponentPD.Sz * MAX_COMPONENTS);

            [ObjectID(130)]
            DTEnum<edbStandardDiscreteState> normalize;
            DTByte spare;
            [ObjectID(193)]
            DTAnalysisTicks15 analysisTicks;
            [ObjectID(245)]
            [DeviceArray(typeof(ComponentPD), MAX_COMPONENTS, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalItem> items;

            public edbStandardDiscreteState Normalize { get { return normalize.Value; } set { normalize.Value = value; } }
            public ushort AnalysisTicks { get { return analysisTicks.Value; } set { analysisTicks.Value = value; } }
            /// <summary>
            /// Gives the same ticks as text. The setter passes the text to Translate, which works
            /// out the tick value.
            /// </summary>
            public string AnalysisTime { get { return analysisTicks.Text; } set { analysisTicks.Translate(value); } }
            public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }

            public CalTable(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { }

            public override string ObjectName
            {
                get { return string.Format("{0} #{1}", Language.Name(235, App), Ordinal + 1); }
            }
            public override string ToString()
            {
                return ObjectName;
            }
        }

        /// <summary>
        /// The factory-set calibration tables.
        /// </summary>
        class ComponentFactoryCalInfo : DeviceSection, IMoleComponentCalTables
        {
            /// <summary>
            /// The tables are packed with no count prefix, the same layout as
            /// ComponentDeviceCalInfo.
            /// </summary>
            internal const int Sz = CalTable.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(231)]
            [DeviceArray(typeof(CalTable), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalTable> tables;

            public TDeviceArray<IMoleComponentCalTable> Tables { get { return tables; } }

            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                // The detached table takes this section's object id 231. ComponentDeviceCalInfo
                // does the same with 235.
                return new CalTable(iObj, 231, 0, -1, null);
            }

            public ComponentFactoryCalInfo(IDeviceApplication pIApp) : base(pIApp, 231, SectionCode.Setup_Calibration_Tables, 24, 0) { }

            /// <summary>
            /// Always the full size of all the tables, whatever recordCount is.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        /// <summary>
        /// The calibration tables in use, updated by the device at each calibration.
        /// </summary>
        class ComponentDeviceCalInfo : DeviceSection, IMoleComponentCalTables
        {
            /// <summary>
            /// The layout matches ComponentFactoryCalInfo, but this section sits under the
            /// calibration archive section code.
            /// </summary>
            internal const int Sz = CalTable.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(235)]
            [DeviceArray(typeof(CalTable), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalTable> tables;

            public TDeviceArray<IMoleComponentCalTable> Tables { get { return tables; } }

            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                return new CalTable(iObj, 235, 0, -1, null);
            }

            public ComponentDeviceCalInfo(IDeviceApplication pIApp) : base(pIApp, 235, SectionCode.Archive_Calibration_Tables, 64, 0) { }

            /// <summary>
            /// Like the factory section, every access covers all the tables.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }
    }
}
