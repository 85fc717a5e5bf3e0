/*
 * Describes the fixed byte layout and editing rules of each standard ClassC setup section and of
 * the live results block. Every section is a DeviceSection built from a section code and one or
 * more fields whose declaration order is their byte order. An Sz constant adds up those fields,
 * and AccessSize reports how many bytes a transfer of a given record count covers. Records wrap
 * their DT fields in typed properties. Some properties are derived rather than stored: the analog
 * scale factor and the calculator Linear factor are recomputed from the zero and span values, and
 * the alarm reset is computed from setpoint, mode and hysteresis. CoreResults is read-only and
 * decodes status bits, board temperature and per-stream state from the latest image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Utilities;
// The core results records, the same as Valnoria's.
using DTStreamQueueItem = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CoreResults.DTStreamQueueItem;
using RecordIRes = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CoreResults.RecordIRes;
using RecordORes = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CoreResults.RecordORes;

namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// The standard sections shared by the ClassC applications (GC and H2S). They are nested here
    /// so that every application, which derives from DeviceCore, builds them by name. Sections
    /// whose layout is the same as Valnoria's (ClassD Rev1_0) are not repeated here: the
    /// application files name those through using aliases.
    /// </summary>
    partial class DeviceCore
    {
        /// <summary>
        /// These counts fix the record arrays of the sections below; each section's Sz multiplies a
        /// record size by one of them, so changing a count changes the byte image the section
        /// expects.
        /// </summary>
        private const int MAX_STREAMS = 10;
        /// <summary>
        /// Strings are declared with FieldSize(2, n), so a 32-character name occupies 64 bytes of
        /// the image; the analog input name uses 31 characters, which is 62 bytes.
        /// </summary>
        private const int MAX_IO_NAMELEN = 32;
        private const int MAX_LABEL_CHARS = 16;
        private const int MAX_UNIT_CHARS = 5;
        private const int MAX_ALARM_CHARS = 8;
        private const int MAX_ANALOG_INPUT = 2;
        private const int MAX_ANALOG_OUTPUT = 3;
        private const int MAX_DISCRETE_INPUT = 8;
        private const int MAX_DISCRETE_OUTPUT = 32;
        private const int MAX_ALARM_ITEM = 32;
        private const int MAX_CALCULATION = 32;
        private const int MAX_USER_ARCHIVES = 8;
        private const int MAX_DISPLAY_ITEMS = 24;
        private const int MAX_PIVOT_ITEMS = 16;

        /// <summary>
        /// The second argument of the base constructor, 0xD8, is 216, the same number as the
        /// ObjectID on the items array; the other sections follow the same pairing.
        /// </summary>
        [InhibitEditorPage]
        protected class AnalogIns : DeviceSection, IAnalogIns
        {

            #region Device Data Types
            /// <summary>
            /// Setup for one analog input. Factor is a derived field that
            /// must be recalculated from the zero and span values before every write.
            /// </summary>
            class Record : DeviceObject, IAnalogIn
            {
                /// <summary>
                /// 2*31 + 22 = 84 bytes: 62 for the name and 22 for the sensor class, spare byte
                /// and the five floats.
                /// </summary>
                internal const int Sz = (2 * (MAX_IO_NAMELEN - 1)) + 22;

                /// <summary>
                /// The name field is one character shorter than the one in the output and discrete
                /// records.
                /// </summary>
                [FieldSize(2, MAX_IO_NAMELEN - 1)]
                DTANSIString name;
                /// <summary>
                /// The sensor class is kept in the record but hidden from browsing (see
                /// SensorClass); the constructor sets it to Standard.
                /// </summary>
                DTEnum<edbSensorClass> sCls;
                DTByte spare;
                [ObjectID(2)]
                DTSingle inputZero;
                [ObjectID(3)]
                DTSingle inputSpan;
                [ObjectID(4)]
                DTSingle outputZero;
                [ObjectID(5)]
                DTSingle outputSpan;
                /// <summary>
                /// Stored in the image yet never set by the user; it is overwritten by calcFactor
                /// whenever a zero or span changes, on Validate and before every Write.
                /// </summary>
                DTSingle factor;

                [System.ComponentModel.Browsable(false)]
                public edbSensorClass SensorClass { get { return sCls.Value; } set { sCls.Value = value; } }

                public string Name { get { return name.Value; } set { name.Value = value; } }
                /// <summary>
                /// Each scaling setter recalculates the factor at once, so ConvertRaw and RevertEU
                /// use the new value without waiting for a write.
                /// </summary>
                public float InputZero { get { return inputZero.Value; } set { inputZero.Value = value; calcFactor(this); } }
                public float InputSpan { get { return inputSpan.Value; } set { inputSpan.Value = value; calcFactor(this); } }
                public float OutputZero { get { return outputZero.Value; } set { outputZero.Value = value; calcFactor(this); } }
                public float OutputSpan { get { return outputSpan.Value; } set { outputSpan.Value = value; calcFactor(this); } }
                public float ConvertRaw(int value)
                {
                    // Engineering value = (raw - inputZero) * factor + outputZero. With inputZero
                    // 4, factor 2 and outputZero 0, a raw 10 gives 12.
                    return ((value - inputZero.Value) * factor.Value) + outputZero.Value;
                }
                public float ConvertRaw(float value)
                {
                    return ((value - inputZero.Value) * factor.Value) + outputZero.Value;
                }
                public int RevertEU(float value)
                {
                    // The inverse of ConvertRaw: with the same numbers, 12 gives (12 - 0) / 2 + 4
                    // = 10. The int cast truncates toward zero, so 10.9 becomes 10.
                    return (int)(((value - outputZero.Value) / factor.Value) + inputZero.Value);
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // The default name comes from the application by record index, channel type
                    // and direction; the user can overwrite it later through Name.
                    name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Analog, edbDataDirection.Input);
                    sCls.Value = edbSensorClass.Standard;
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = Name;
                        // An empty name falls back to language text 75 and a 1-based ordinal, so
                        // the first record shows "<text> #1".
                        if (string.IsNullOrEmpty(str)) return string.Format("{0} #{1}", Language.Name(75, App), Ordinal + 1);
                        return str;
                    }
                }

                public override void Validate()
                {
                    base.Validate();
                    calcFactor(this);
                }
                public override void Write(System.IO.Stream stream)
                {
                    // The factor is refreshed before serialization, so the image always carries a
                    // factor that matches the four scaling values written next to it.
                    calcFactor(this);
                    base.Write(stream);
                }
                static void calcFactor(Record rec)
                {
                     rec.factor.Value = Utilities.Miscellaneous.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// 4 + 84 * 2 = 172 bytes. AccessSize ignores recordCount and always transfers the
            /// whole section.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_ANALOG_INPUT);

            /// <summary>
            /// Both records exist permanently as a fixed array of MAX_ANALOG_INPUT entries typed
            /// through IAnalogIn.
            /// </summary>
            [ObjectID(216)]
            [DeviceArray(typeof(Record), MAX_ANALOG_INPUT, true, false, false)]
            [InheritLvlUp]
            DTArray<IAnalogIn> items;
            #endregion

            #region Methods - IAnalogWrites Implementation

            public TDeviceArray<IAnalogIn> AnalogInputs { get { return items; } }
            #endregion

            #region Ctor
            public AnalogIns(IDeviceApplication pIApp) : base(pIApp, 0xD8, SectionCode.Setup_Analog_Input, 10, 0) { }
            #endregion

            public override ushort AccessSize(int recordCount) { return Sz; }

        }

        [InhibitEditorPage]
        protected class AnalogOuts : DeviceSection, IAnalogOuts
        {
            #region Device Data Types
            /// <summary>
            /// Setup for one analog output. The record is validated again straight after
            /// every read, so that factor is recalculated from the values that were loaded.
            /// </summary>
            class Record : DeviceObject, IAnalogOut
            {
                /// <summary>
                /// 2*32 + 28 = 92 bytes: the 64-byte name plus the five floats, the 6-byte pointer,
                /// the valid byte and the mode.
                /// </summary>
                internal const int Sz = (2 * MAX_IO_NAMELEN) + 28;

                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString name;
                [ObjectID(2)]
                DTSingle inputZero;
                [ObjectID(3)]
                DTSingle inputSpan;
                [ObjectID(4)]
                DTSingle outputZero;
                [ObjectID(5)]
                DTSingle outputSpan;
                DTSingle factor;
                /// <summary>
                /// The 6-byte pointer to the value this output tracks, exposed only through IVa;
                /// the valid byte after it has no property.
                /// </summary>
                DTVariableAttribute va;
                DTByte valid;
                [ObjectID(6)]
                DTEnum<edbAOTrackMode> mode;

                public edbAOTrackMode Mode { get { return mode.Value; } set { mode.Value = value; } }
                public string Name { get { return name.Value; } set { name.Value = value; } }
                public float InputZero { get { return inputZero.Value; } set { inputZero.Value = value; calcFactor(this); } }
                public float InputSpan { get { return inputSpan.Value; } set { inputSpan.Value = value; calcFactor(this); } }
                public float OutputZero { get { return outputZero.Value; } set { outputZero.Value = value; calcFactor(this); } }
                public float OutputSpan { get { return outputSpan.Value; } set { outputSpan.Value = value; calcFactor(this); } }

                public IVariableAttribute IVa
                {
                    get { return va; }
                    // Translate copies Locator and Attribute into the existing pointer, so its
                    // place in the layout is kept. Assigning an object that is not an
                    // IVariableAttribute, or null, sets both to 0.
                    set { va.Translate(value); }
                }



                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Analog, edbDataDirection.Output);
                    // New outputs scale 0..100 to 0..1, and the factor is computed once here so
                    // that a record that is never edited still has a consistent factor.
                    inputZero.Value = 0f;
                    inputSpan.Value = 100f;
                    outputZero.Value = 0f;
                    outputSpan.Value = 1f;
                    calcFactor(this);
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = Name;
                        if (string.IsNullOrEmpty(str))
                        {
                            // The fallback name uses language text 76 and a 1-based ordinal.
                            return string.Format("{0} #{1}", Language.Name(76, App), Ordinal + 1);
                        }
                        return str;
                    }
                }

                public override void Validate()
                {
                    base.Validate();
                    calcFactor(this);
                }
                public override void Read(System.IO.Stream stream)
                {
                    base.Read(stream);
                    // Running Validate after the base read means calcFactor replaces the stored
                    // factor with one recomputed from the loaded scaling values, so the loaded
                    // factor is never trusted.
                    Validate();
                }
                public override void Write(System.IO.Stream stream)
                {
                    // As with the analog inputs, the factor is refreshed just before it is
                    // serialized.
                    calcFactor(this);
                    base.Write(stream);
                }
                static void calcFactor(Record rec)
                {
                    rec.factor.Value = Utilities.Miscellaneous.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// The size is a 4-byte header plus one record per analog output.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_ANALOG_OUTPUT);

            [ObjectID(217)]
            [DeviceArray(typeof(Record), MAX_ANALOG_OUTPUT, true, false, false)]
            [InheritLvlUp]
            DTArray<IAnalogOut> items;
            #endregion

            public TDeviceArray<IAnalogOut> AnalogOutputs { get { return items; } }

            #region Ctor
            public AnalogOuts(IDeviceApplication pIApp) : base(pIApp, 0xD9, SectionCode.Setup_Analog_Output, 11, 0) { }
            #endregion

            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        [InhibitEditorPage]
        protected class DiscreteIns : DeviceSection, IDiscreteIns
        {
            #region Device Data Types
            /// <summary>
            /// Setup for one discrete input: the name, the sense state and 3 spare bytes.
            /// </summary>
            class Record : DeviceObject, IDiscreteIn
            {
                /// <summary>
                /// 2*32 + 4 = 68 bytes: the name, one byte of sense state and the three spare
                /// bytes.
                /// </summary>
                internal const int Sz = (2 * MAX_IO_NAMELEN) + 4;
                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString name;
                [ObjectID(9)]
                DTEnum<edbDiscreteActiveState> senseState;
                [FieldSize(1, 3)]
                DTBytes spare;

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public edbDiscreteActiveState State { get { return senseState.Value; } set { senseState.Value = value; } }
                [System.ComponentModel.Browsable(false)]
                public edbInputDiscreteAction Mode { get { return edbInputDiscreteAction.Standard; } set { } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Discrete, edbDataDirection.Input);
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = Name;
                        if (string.IsNullOrEmpty(str))
                        {
                            return string.Format("{0} {1}", Language.Name(30, App), Ordinal + 1);

                        }
                        return str;
                    }
                }
                public override void Validate()
                {
                    // Any stored state above 1 is replaced by Closed, so only the numeric values 0
                    // and 1 survive validation.
                    if ((int)senseState.Value > 1) senseState.Value = edbDiscreteActiveState.Closed;
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// 4 + 68 * 8 = 548 bytes.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_DISCRETE_INPUT);

            [ObjectID(66)]
            [DeviceArray(typeof(Record), MAX_DISCRETE_INPUT, true, false, false)]
            [InheritLvlUp]
            DTArray<IDiscreteIn> items;
            #endregion

            public TDeviceArray<IDiscreteIn> DiscreteInputs { get { return items; } }

            public DiscreteIns(IDeviceApplication pIApp) : base(pIApp, 0x42, SectionCode.Setup_Discrete_Input, 12, 0) { }

            public override ushort AccessSize(int recordCount) { return Sz; }

        }

        [InhibitEditorPage]
        protected class DiscreteOuts : DeviceSection, IDiscreteOuts
        {
            #region Device Data Types
            class Record : DeviceObject, IDiscreteOut
            {
                /// <summary>
                /// 2*32 + 1 = 65 bytes: the name and the one-byte active state.
                /// </summary>
                internal const int Sz = (2 * MAX_IO_NAMELEN) + 1;

                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString name;
                [ObjectID(9)]
                DTEnum<edbDiscreteOutputActiveState> data;

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public edbDiscreteOutputActiveState State { get { return data.Value; } set { data.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    name.Value = pIObj.App.GetDefaultName(idx, edbChannelType.Discrete, edbDataDirection.Output);
                    // New outputs default to Energized.
                    data.Value = edbDiscreteOutputActiveState.Energized;
                }

                public override string ObjectName
                {
                    get
                    {
                        string str = name.Value;
                        if (!string.IsNullOrEmpty(str)) return str;
                        // Unlike ToString, an empty name here falls back to the base ObjectName
                        // rather than to language text 32.
                        return base.ObjectName;
                    }
                }

                public override string ToString()
                {
                    string str = Name;
                    if (!string.IsNullOrEmpty(str)) return str;
                    return string.Format("{0} {1}", Language.Name(32, App), Ordinal + 1);
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// The size is a 4-byte header plus one record per discrete output.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_DISCRETE_OUTPUT);

            [ObjectID(219)]
            [DeviceArray(typeof(Record), MAX_DISCRETE_OUTPUT, true, false, false)]
            [InheritLvlUp]
            DTArray<IDiscreteOut> items;
            #endregion

            #region Implementation - IDiscreteWrites Implementation

            public TDeviceArray<IDiscreteOut> DiscreteOutputs { get { return items; } }

            #endregion

            #region Ctor
            public DiscreteOuts(IDeviceApplication pIApp) : base(pIApp, 0xDB, SectionCode.Setup_Discrete_Output, 13, 0) { }

            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// Begins with all 32 outputs and removes the ones that are not available: 0..3, the
            /// valve terminals that drive the tape stepper when there is one, and 28..31, which
            /// have no terminal on this board.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // The map is rebuilt on a full cross-reference pass (null) or when the IO channel
                // section changes, because the stepper setting that decides which outputs exist
                // lives there.
                if (pIObj == null || (pIObj.Section.SectionID == SectionCode.Setup_IOChannels))
                {
                    System.Collections.Generic.List<int> fMap = new System.Collections.Generic.List<int>();

                    // The map starts as every index 0..31; removals then leave only the outputs
                    // that can be offered.
                    for (int i = 0; i < MAX_DISCRETE_OUTPUT; i++) fMap.Add(i);

                    IApplicationIO ioChannel = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
                    // If the IO channel section is missing or is not an IApplicationIO, the
                    // stepper outputs are kept.
                    if (ioChannel != null && ioChannel.HasStepper)
                    {
                        for (int i = 0; i < 4; i++) _removeDiscreteIndex(fMap, i);
                    }
                    // Outputs 28..31 are always removed. The result is 4..27 (24 entries) with a
                    // stepper and 0..27 (28 entries) without one.
                    for (int i = 28; i < MAX_DISCRETE_OUTPUT; i++) _removeDiscreteIndex(fMap, i);
                    // The array shows only the mapped indexes, while the image still holds all 32
                    // records.
                    items.SetFlexMap(fMap);
                }
            }

            /// <summary>
            /// Removes the first entry equal to the index and stops. An index that is already gone
            /// leaves the list unchanged, so repeated removals do no harm.
            /// </summary>
            static void _removeDiscreteIndex(System.Collections.Generic.List<int> fMap, int indexOfDiscrete)
            {
                for (int i = 0; i < fMap.Count; i++)
                {
                    if (fMap[i] == indexOfDiscrete)
                    {
                        fMap.RemoveAt(i);
                        break;
                    }
                }
            }
            #endregion
        }

        protected class Alarms : DeviceSection, IAlarms
        {
            #region Device Data Types
            /// <summary>
            /// One alarm, 40 bytes, without the alarm-on delay. Reset is derived from the setpoint, the mode and the
            /// hysteresis, and is not stored.
            /// </summary>
            class Record : DeviceObject, IAlarm
            {
                /// <summary>
                /// 40 bytes: the 6-byte pointer, latch, mode, setpoint and hysteresis, the 16-byte
                /// description, the 4-byte control mask and the 4 spare bytes.
                /// </summary>
                internal const int Sz = 40;

                DTVariableAttribute va;
                [ObjectID(133)]
                DTBoolean latch;
                [ObjectID(134)]
                DTEnum<edbAlarmSenseMode> mode;
                [ObjectID(135)]
                DTSingle setpoint;
                [ObjectID(136)]
                DTSingle hysteresis;
                [FieldSize(2, MAX_ALARM_CHARS)]
                DTANSIString description;
                /// <summary>
                /// A 32-bit mask whose bits are cross-referenced against the discrete outputs
                /// section.
                /// </summary>
                [ObjectID(138)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                DTUInt32 ctrl;
                /// <summary>
                /// The byte that later firmware uses for the alarm-on delay is unused here.
                /// </summary>
                [FieldSize(1, 4)]
                DTBytes spare;

                public IVariableAttribute IVa { get { return va; } set { va.Translate(value); } }
                public string Desc { get { return description.Value; } set { description.Value = value; } }
                public edbAlarmSenseMode Mode { get { return mode.Value; } set { mode.Value = value; } }
                public float Setpoint { get { return setpoint.Value; } set { setpoint.Value = value; } }
                public float Reset { get { return _getReset(this); } set { _setReset(this, value); } }
                public float Hysteresis { get { return hysteresis.Value; } set { hysteresis.Value = value; } }
                public bool Latch { get { return latch.Value; } set { latch.Value = value; } }
                /// <summary>
                /// The setter keeps only the low 32 bits of the ulong, so 0x100000001 is stored as
                /// 1.
                /// </summary>
                public ulong Ctrl { get { return ctrl.Value; } set { ctrl.Value = (uint)value; } }
                /// <summary>
                /// Hidden from the property grid. This firmware has no alarm-on delay, so the getter
                /// always reports "0" and the setter discards the value.
                /// </summary>
                [System.ComponentModel.Browsable(false)]
                public string AlarmOnDelayTm { get { return "0"; } set { } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = description.Value;
                        if (!string.IsNullOrEmpty(str)) return str;
                        return string.Format("{0} #{1}", Language.Name(69, App), Ordinal + 1);
                    }
                }
                static float _getReset(Record alm)
                {
                    float result = alm.setpoint.Value;
                    // Ascending gives setpoint - hysteresis and any other mode gives setpoint +
                    // hysteresis. With setpoint 100 and hysteresis 5, that is 95 ascending and 105
                    // descending.
                    return alm.mode.Value == edbAlarmSenseMode.Ascending ? result - alm.hysteresis.Value : result + alm.hysteresis.Value;
                }
                static void _setReset(Record alm, float value)
                {
                    // Storing a reset rewrites mode and hysteresis rather than a reset field. With
                    // setpoint 100, a reset of 110 gives Descending with hysteresis 10, and a
                    // reset of 90 gives Ascending with hysteresis 10.
                    float delta = value - alm.setpoint.Value;
                    if (delta > 0)
                    {
                        alm.mode.Value = edbAlarmSenseMode.Descending;
                        alm.hysteresis.Value = delta;
                    }
                    else
                    {
                        // A reset equal to the setpoint also lands here, giving Ascending with
                        // zero hysteresis.
                        alm.mode.Value = edbAlarmSenseMode.Ascending;
                        alm.hysteresis.Value = -delta;
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion

            #region Members
            internal const int Sz = 4 + (Record.Sz * MAX_ALARM_ITEM);

            /// <summary>
            /// A fixed array of MAX_ALARM_ITEM (32) records; AddByKeyOnly marks this array for
            /// key-based adding.
            /// </summary>
            [ObjectID(225)]
            [DeviceArray(typeof(Record), MAX_ALARM_ITEM, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<IAlarm> items;
            #endregion

            #region Methods - IMonitoredEvents Implementation
            public TDeviceArray<IAlarm> AlarmSetups { get { return items; } }
            #endregion

            #region Ctor
            public Alarms(IDeviceApplication pIApp) : base(pIApp, 0xE1, SectionCode.Setup_Alarms, 19, 0) { }
            #endregion

            /// <summary>
            /// Size follows the record count: 4 + n * 40, so 5 alarms give 204 bytes, and all 32
            /// give 1284, the same as Sz.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + recordCount * 40); }
        }

        protected class ProcessStreams : DeviceSection, IProductStreams
        {
            #region Device Data Types
            /// <summary>
            /// One process stream. The temperature, pressure and normalize properties are
            /// read live from other sections and ignore writes.
            /// </summary>
            public class Record : DeviceObject, IProductStream
            {
                internal const int MaxEvents = 8;
                /// <summary>
                /// 2*32 + 29 = 93 bytes: the name plus purge time, table and type, the two 32-bit
                /// output masks, the 8 triggers and the run count.
                /// </summary>
                internal const int Sz = (2 * MAX_IO_NAMELEN) + 29;

                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString name;
                [ObjectID(179)]
                DTAnalysisTicks15 purgeTime;
                [ObjectID(180)]
                [CrossReference(SectionCode.Archive_Calibration_Tables)]
                DTEnum<edbObjectCalTableType> calibrationTable;
                [ObjectID(181)]
                DTEnum<edbProductStreamType> streamType;
                [ObjectID(182)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                DTUInt32 ctrlPurge;
                [ObjectID(183)]
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                DTUInt32 ctrlRun;
                [DeviceArray(MaxEvents, false, false, false)]
                DTArray<DeviceEvents.TrapAndRuncount> triggers;
                [ObjectID(186)]
                DTByte validRunCount;

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public edbProductStreamType StrType { get { return streamType.Value; } set { streamType.Value = value; } }
                /// <summary>
                /// The purge time is exposed as text: reading goes through the field's ToString,
                /// and writing goes through Translate.
                /// </summary>
                public string PurgeTime { get { return purgeTime.ToString(); } set { purgeTime.Translate(value); } }
                [ObjectID(180)]
                public edbObjectCalTableType CalibrationTable { get { return calibrationTable.Value; } set { calibrationTable.Value = value; } }
                [ObjectID(185)]
                public DeviceEvents.TrapAndRuncount[] WaitFor { get { return triggers.ToArray(); } set { _setEvents(triggers, value); } }
                /// <summary>
                /// Both output masks are 32 bits in the image, so the setters drop the high half of
                /// the ulong.
                /// </summary>
                public ulong CtrlSweep { get { return ctrlPurge.Value; } set { ctrlPurge.Value = (uint)value; } }
                public ulong CtrlTelem { get { return ctrlRun.Value; } set { ctrlRun.Value = (uint)value; } }

                public byte ValidRunCount { get {
                    return validRunCount.Value;
                } set {
                    validRunCount.Value = value;

                } }
                public float TemperatureStd
                {
                    get
                    {
                        // The base conditions are application parameters (AGA5); an application
                        // without them has none.
                        IParametersAGA5 core = this.App[SectionCode.Setup_Application] as IParametersAGA5;
                        return core != null ? core.StandardTemperature : 0f;
                    }
                    // The setter discards its value, as do the TemperatureBase and PressureBase
                    // setters: these values belong to the application parameters, not to the
                    // stream.
                    set { }
                }
                public float TemperatureBase
                {
                    get
                    {
                        // The base conditions are application parameters (AGA5); an application
                        // without them has none.
                        IParametersAGA5 core = this.App[SectionCode.Setup_Application] as IParametersAGA5;
                        return core != null ? core.BaseTemperature : 0f;
                    }
                    set { }
                }
                public float PressureBase
                {
                    get
                    {
                        // The base conditions are application parameters (AGA5); an application
                        // without them has none.
                        IParametersAGA5 core = this.App[SectionCode.Setup_Application] as IParametersAGA5;
                        return core != null ? core.BasePressure : 0f;
                    }
                    set { }
                }
                public bool Normalize
                {
                    get
                    { // read the component normalization setting in the calibration table
                        IMoleComponentCalTable calTable = App.GetCalibrationInfo((byte)calibrationTable.Value);
                        // If no calibration table matches the selector, normalization reads as
                        // off; the setter discards its value.
                        return calTable != null ? calTable.Normalize == edbStandardDiscreteState.On : false;
                    }
                    set { }
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = name.Value;
                        if (!string.IsNullOrEmpty(str)) return str;
                        return base.ObjectName;
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
                static void _setEvents(DTArray<DeviceEvents.TrapAndRuncount> array, DeviceEvents.TrapAndRuncount[] value)
                {
                    // Only the overlapping part is copied: a shorter source leaves the remaining
                    // triggers unchanged, and extra source entries are ignored.
                    int count = System.Math.Min(array.Length, value.Length);

                    // Each trigger is updated in place through Translate, so the array's own
                    // elements and their offsets are kept.
                    for (int i = 0; i < count; i++) array[i].Translate(value[i]);
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// 4 + 93 * 10 = 934 bytes.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_STREAMS);

            [ObjectID(234)]
            [DeviceArray(typeof(Record), MAX_STREAMS, true, true, true)]
            [InheritLvlUp]
            DTArray<IProductStream> items;
            #endregion

            public TDeviceArray<IProductStream> Array { get { return items; } }

            #region Ctor
            public ProcessStreams(IDeviceApplication pIApp) : base(pIApp, 0x0EA, SectionCode.Setup_Streams, 27, 0) { }
            #endregion

            /// <summary>
            /// Size follows the record count: 4 + n * 93, so 3 streams give 283 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
        }

        protected class CalculationBlocks : DeviceSection, ICalculationModulesC
        {
            #region Device Data Types
            /// <summary>
            /// One calculator block. The five params mean different things depending on
            /// the block type, and are exposed through the Linear, Poly and PID wrappers.
            /// </summary>
            public class Record : DeviceObject, Mibedor.Devices.ICalculationModuleC, IDeviceMorph
            {
                const int MaxProcessMethods = 4;
                const uint ofs1 = 24;
                const uint ofs2 = ofs1 + 5 * 2;
                /// <summary>
                /// 2*32 + 44 = 108 bytes for the name, trigger, block types, five parameters, two
                /// pointers and their two chains of four operators.
                /// </summary>
                internal const int Sz = (2 * MAX_IO_NAMELEN) + 44;

                [ObjectID(1)]
                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString name;
                [ObjectID(79)]
                DeviceEvents.TrapAndInterval trigger;
                [ObjectID(169)]
                DTEnum<edbCalculatorUnaryComplex> cType;
                [ObjectID(80)]
                DTEnum<edbCalculatorBinaryOperator> bType;
                /// <summary>
                /// Five generic floats whose meaning depends on cType: scaling values plus factor
                /// for Linear, coefficients for Polynomial, and gains and limits for PID (see the
                /// wrappers).
                /// </summary>
                [DeviceArray(5, false, false, false)]
                DTArray<DTSingle> param;
                [ObjectID(81)]
                DTVariableAttribute va1;
                [ObjectID(82)]
                [DeviceArray(MaxProcessMethods, false, false, false)]
                DTArray<DTEnum<edbCalculatorUnaryOperator>> va1Proc;
                [ObjectID(86)]
                DTVariableAttribute va2;
                [ObjectID(87)]
                [DeviceArray(MaxProcessMethods, false, false, false)]
                public DTArray<DTEnum<edbCalculatorUnaryOperator>> va2Proc;

                [ObjectID(1)]
                public string Name { get { return name.Value; } set { name.Value = value; } }

                public IVariableAttribute PrimaryIVa { get { return va1; } set { va1.Translate(value); } }
                public IVariableAttribute SecondaryIVa { get { return va2; } set { va2.Translate(value); } }
                public DeviceEvents.TrapAndInterval WaitFor { get { return trigger; } set { trigger.Translate(value); } }

                public edbCalculatorUnaryOperator VA1Unary1
                {
                    // VA1Unary1 to VA1Unary4, and VA2Unary1 to VA2Unary4 below, map to slots 0 to
                    // 3 of each pointer's operator chain.
                    get { return va1Proc[0].Value; }
                    set { va1Proc[0].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary2
                {
                    get { return va1Proc[1].Value; }
                    set { va1Proc[1].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary3
                {
                    get { return va1Proc[2].Value; }
                    set { va1Proc[2].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary4
                {
                    get { return va1Proc[3].Value; }
                    set { va1Proc[3].Value = value; }
                }

                public edbCalculatorUnaryComplex UnaryBlockType
                {
                    get { return cType.Value; }
                    set { cType.Value = value; }
                }

                public edbCalculatorBinaryOperator Binary
                {
                    get { return bType.Value; }
                    set { bType.Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary1
                {
                    get { return va2Proc[0].Value; }
                    set { va2Proc[0].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary2
                {
                    get { return va2Proc[1].Value; }
                    set { va2Proc[1].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary3
                {
                    get { return va2Proc[2].Value; }
                    set { va2Proc[2].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary4
                {
                    get { return va2Proc[3].Value; }
                    set { va2Proc[3].Value = value; }
                }

                public float Param1 { get { return param[0].Value; } set { param[0].Value = value; } }
                public float Param2 { get { return param[1].Value; } set { param[1].Value = value; } }
                public float Param3 { get { return param[2].Value; } set { param[2].Value = value; } }
                public float Param4 { get { return param[3].Value; } set { param[3].Value = value; } }
                public float Param5 { get { return param[4].Value; } set { param[4].Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // A new block starts with no complex type, the Add operator and every unary
                    // slot Unused.
                    cType.Value = edbCalculatorUnaryComplex.None;

                    bType.Value = edbCalculatorBinaryOperator.Add;
                    for (int i = 0; i < MaxProcessMethods; i++)
                    {
                        va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                        va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    }
                }

                public override void Validate()
                {
                    trigger.Validate();
                    // Any operator stored above 16 becomes Unused; the block type is limited to
                    // 0..3 and the binary operator to 0..9, with None and Add as the replacements.
                    for (int i = 0; i < va1Proc.Length; i++) if ((int)va1Proc[i].Value > 16) va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    for (int i = 0; i < va2Proc.Length; i++) if ((int)va2Proc[i].Value > 16) va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    // Each parameter runs DTSingle.Validate, so a non-numeric or infinite stored
                    // float is replaced.
                    for (int i = 0; i < param.Length; i++) param[i].Validate();
                    if ((int)cType.Value > 3) cType.Value = edbCalculatorUnaryComplex.None;
                    if ((int)bType.Value > 9) bType.Value = edbCalculatorBinaryOperator.Add;
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = name.Value;
                        if (!string.IsNullOrEmpty(str)) return str;
                        // Without a name, the text of the first pointer is used when that field is
                        // present, and only otherwise language text 323 with a 1-based ordinal.
                        return va1 != null ? va1.ToString() : string.Format("{0} #{1}", Language.Name(323, App), Ordinal + 1);
                    }
                }
                public object MorphedObject
                {
                    get
                    {
                        // A new wrapper is built on every read; it holds the record itself, so
                        // edits made through it land in param directly. None, or any other type,
                        // gives null.
                        switch (cType.Value)
                        {
                            case edbCalculatorUnaryComplex.Linear: return new wrapperLinear(this);
                            case edbCalculatorUnaryComplex.Polynomial: return new wrapperPoly(this);
                            case edbCalculatorUnaryComplex.PID: return new wrapperPID(this);
                            default: return null;
                        }
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }

                #region Wrappers
                class wrapperBase : Mibedor.Devices.TypeConverters.LanguageTypeDescriptor
                {
                    internal Record rec;
                    /// <summary>
                    /// Passes the record's application to the language descriptor and keeps the
                    /// record that the typed properties read and write.
                    /// </summary>
                    public wrapperBase(Record pRec) : base(pRec.App) { rec = pRec; }
                }
                class wrapperLinear : wrapperBase
                {
                    public wrapperLinear(Record pRec) : base(pRec) { }
                    [System.ComponentModel.Category("Scaling")]
                    [System.ComponentModel.DisplayName("Input Zero")]
                    [ObjectID(2)]
                    public float InputZero { get { return rec.param[0].Value; } set { rec.param[0].Value = value; calculateFactor(); } }
                    [System.ComponentModel.Category("Scaling")]
                    [System.ComponentModel.DisplayName("Input Span")]
                    [ObjectID(3)]
                    public float InputSpan { get { return rec.param[1].Value; } set { rec.param[1].Value = value; calculateFactor(); } }
                    [System.ComponentModel.Category("Scaling")]
                    [System.ComponentModel.DisplayName("Output Zero")]
                    [ObjectID(4)]
                    public float OutputZero { get { return rec.param[2].Value; } set { rec.param[2].Value = value; calculateFactor(); } }
                    [System.ComponentModel.Category("Scaling")]
                    [System.ComponentModel.DisplayName("Output Span")]
                    [ObjectID(5)]
                    public float OutputSpan { get { return rec.param[3].Value; } set { rec.param[3].Value = value; calculateFactor(); } }

                    void calculateFactor()
                    {
                        // For Linear blocks, param[4] is derived: it is recomputed from the four
                        // scaling values whenever one of them is set here, and any value written
                        // through Param5 is overwritten by the next such change.
                        rec.param[4].Value = Mibedor.Devices.Utilities.Miscellaneous.CalculateFactor(rec.param[0].Value, rec.param[1].Value, rec.param[2].Value, rec.param[3].Value);
                    }
                }
                class wrapperPoly : wrapperBase
                {
                    public wrapperPoly(Record pRec) : base(pRec) { }
                    [System.ComponentModel.Category("Polynomial")]
                    [ObjectID(91)]
                    public float Constant { get { return rec.param[0].Value; } set { rec.param[0].Value = value; } }
                    [System.ComponentModel.Category("Polynomial")]
                    [System.ComponentModel.DisplayName("A*x")]
                    [ObjectID(92)]
                    public float Ax { get { return rec.param[1].Value; } set { rec.param[1].Value = value; } }
                    [System.ComponentModel.Category("Polynomial")]
                    [System.ComponentModel.DisplayName("B*x^2")]
                    [ObjectID(93)]
                    public float Bx2 { get { return rec.param[2].Value; } set { rec.param[2].Value = value; } }
                    [System.ComponentModel.Category("Polynomial")]
                    [System.ComponentModel.DisplayName("C*x^3")]
                    [ObjectID(94)]
                    public float Cx3 { get { return rec.param[3].Value; } set { rec.param[3].Value = value; } }
                    [System.ComponentModel.Category("Polynomial")]
                    [System.ComponentModel.DisplayName("D*x^4")]
                    [ObjectID(95)]
                    public float Dx4 { get { return rec.param[4].Value; } set { rec.param[4].Value = value; } }
                }
                class wrapperPID : wrapperBase
                {
                    public wrapperPID(Record pRec) : base(pRec) { }
                    [System.ComponentModel.Category("PID Control")]
                    [ObjectID(96)]
                    public float Setpoint { get { return rec.param[0].Value; } set { rec.param[0].Value = value; } }
                    [System.ComponentModel.Category("PID Control")]
                    [ObjectID(97)]
                    public float Proportion { get { return rec.param[1].Value; } set { rec.param[1].Value = value; } }
                    [System.ComponentModel.Category("PID Control")]
                    [ObjectID(98)]
                    public float Integral { get { return rec.param[2].Value; } set { rec.param[2].Value = value; } }
                    [System.ComponentModel.Category("PID Control")]
                    [ObjectID(99)]
                    public float Derivative { get { return rec.param[3].Value; } set { rec.param[3].Value = value; } }
                    [System.ComponentModel.Category("PID Control")]
                    [System.ComponentModel.DisplayName("Windup Limit")]
                    [ObjectID(100)]
                    public float WindupLimit { get { return rec.param[4].Value; } set { rec.param[4].Value = value; } }
                }
                #endregion
            }
            #endregion

            #region Members
            /// <summary>
            /// 4 + 32 * 108 = 3460 bytes.
            /// </summary>
            internal const int Sz = 4 + (MAX_CALCULATION * Record.Sz);

            [ObjectID(228)]
            [DeviceArray(typeof(Record), MAX_CALCULATION, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<Mibedor.Devices.ICalculationModuleC> items;
            #endregion

            public TDeviceArray<Mibedor.Devices.ICalculationModuleC> Array { get { return items; } }

            public CalculationBlocks(IDeviceApplication pIApp) : base(pIApp, 0xE4, SectionCode.Setup_Calculator_Blocks, 22, 0) { }
            /// <summary>
            /// Size follows the record count: 4 + n * 108, so 2 blocks give 220 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
        }

        protected class Archives : DeviceSection, IUserArchives
        {
            #region Device Data Types
            /// <summary>
            /// One user archive: up to 30 field keys, a name, a record limit and 8
            /// triggers.
            /// </summary>
            public class Record : DeviceObject, IUserArchive
            {
                const int MaxRecords = 30;
                const int _nameLen = MAX_IO_NAMELEN;
                const int _maxTriggers = 8;
                /// <summary>
                /// 2*32 + 204 = 268 bytes; the 204 cover the field keys, the record limit and the
                /// triggers.
                /// </summary>
                internal const int Sz = (2 * _nameLen) + 204;

                /// <summary>
                /// Up to 30 DTVariableAttribute keys of 6 bytes each, one for each float column of
                /// the archive record.
                /// </summary>
                [ObjectID(27)]
                [DeviceArray(typeof(DTVariableAttribute), MaxRecords, true, true, false)]
                DTArray<IVariableAttribute> items;
                [ObjectID(23)]
                [FieldSize(2, _nameLen)]
                DTANSIString name;
                [ObjectID(24)]
                DTInt32 maxRecords;
                [ObjectID(26)]
                [DeviceArray(_maxTriggers, false, false, false)]
                DTArray<DeviceEvents.TrapAndInterval> triggers;

                public TDeviceArray<IVariableAttribute> Array { get { return items; } }
                public string Name { get { return name.Value; } set { name.Value = value; } }
                public int MaxRecordCount { get { return maxRecords.Value; } set { maxRecords.Value = value; } }
                public DeviceEvents.TrapAndInterval[] WaitFor { get { return triggers.ToArray(); } }

                [System.ComponentModel.Browsable(false)]
                public long ConsumedArea
                {
                    get
                    {
                        if (items.Count > 0)
                        {
                            // Each stored record takes (fields + 2) * 4 bytes, for the timestamp,
                            // the sequence and one float per field, and the total is rounded up to
                            // whole 4096-byte sectors. Three fields and 1000 records give 20000
                            // bytes, which rounds up to 5 sectors, or 20480.
                            long sz = ((items.Count + ((1 + 1)*/*(FirstRowName)*/ 1)) * 4) * maxRecords.Value;
                            long sector = sz >> 12;
                            if ((sz % 4096) != 0) sector++;
                            return sector << 12;
                        }

                        // An archive with no fields reserves nothing, whatever its record limit.
                        return 0;
                    }
                }
                public int SizeOfRecord
                {
                    // The same per-record size used by ConsumedArea and Parse: 8 bytes of
                    // timestamp and sequence plus 4 per field, so 3 fields give 20.
                    get { return ((1 + 1) * 4) + items.Count * 4; }
                }
                public void Parse(System.IO.Stream stream, System.Collections.Generic.List<IArchiveRecord> list)
                {
                    int fieldCount = items.Count;
                    // The record count comes from the total stream length, so any trailing partial
                    // record is ignored. Reading starts at the stream's current position.
                    int ct = (int)stream.Length / ((1 + 1) * 4 + (fieldCount * 4));

                    for (int i = 0; i < ct; i++)
                    {
                        uint ts = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
                        uint seq = Mibedor.Devices.Utilities.Serialization.ReadUInt32(stream);
                        object[] data = new object[fieldCount];
                        for (int j = 0; j < fieldCount; j++) data[j] = Mibedor.Devices.Utilities.Serialization.ReadSingle(stream);
                        // The list's current count becomes the record's index, so appending to a
                        // non-empty list continues the numbering. The first invalid timestamp ends
                        // the parse, and nothing after it is read.
                        if (DTTimestamp.IsValidTimestamp(ts)) list.Add(new ArchiveReader.Record(list.Count, ts, seq, data));
                        else return;
                    }
                }
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public override void Validate()
                {
                    // A negative record limit is stored as 0.
                    if (maxRecords.Value < 0) maxRecords.Value = 0;
                    if (maxRecords.Value < 1 && items.Count < 1)
                    {// logging disabled so clear all the event triggers
                        // With no records and no fields, each trigger's EventIndex is set to 255.
                        for (int i = 0; i < triggers.Length; i++) triggers[i].EventIndex = 255;
                    }
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = Name;
                        if (string.IsNullOrEmpty(str)) return string.Format("{0} #{1}", Language.Name(325, App), Ordinal + 1);
                        return str;
                    }
                }
                static DeviceEvents.TrapAndInterval[] _getValues(DTArray<DeviceEvents.TrapAndInterval> items)
                {
                    // Copies the trigger objects themselves into a new array of the full trigger
                    // count; _setValues below copies only the overlapping count, through
                    // Translate.
                    DeviceEvents.TrapAndInterval[] values = new DeviceEvents.TrapAndInterval[items.Length];
                    for (int i = 0; i < values.Length; i++) values[i] = items[i];
                    return values;
                }
                static void _setValues(DTArray<DeviceEvents.TrapAndInterval> items, DeviceEvents.TrapAndInterval[] array)
                {
                    int valCount = System.Math.Min(items.Length, array.Length);
                    for (int i = 0; i < valCount; i++) items[i].Translate(array[i]);
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// 4 + 268 * 8 = 2148 bytes, transferred whole.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_USER_ARCHIVES);

            [ObjectID(227)]
            [DeviceArray(typeof(Record), MAX_USER_ARCHIVES, true, false, false)]
            DTArray<IUserArchive> items;
            #endregion

            public TDeviceArray<IUserArchive> Array { get { return items; } }
            /// <summary>
            /// The archive area is the application's size rather than a stored field of this
            /// section.
            /// </summary>
            public long AreaSize { get { return App.ArchiveSize; } }

            #region Ctor
            public Archives(IDeviceApplication pIApp) : base(pIApp, 0xE3, SectionCode.Setup_Archives_User, 21, 0) { }
            #endregion
            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        protected class Display : DeviceSection, IGraphicDisplay
        {
            #region Data Types
            /// <summary>
            /// One display line: a caption, units, a decimal count and a variable key.
            /// </summary>
            public class Record : DeviceObject, IGraphicDisplayItem
            {
                /// <summary>
                /// 2*16 + 2*5 + 7 = 49 bytes: the caption, the units, the decimal byte and the
                /// 6-byte pointer.
                /// </summary>
                internal const int Sz = (2 * MAX_LABEL_CHARS) + (2 * MAX_UNIT_CHARS) + 7;

                [FieldSize(2, MAX_LABEL_CHARS)]
                DTANSIString desc;
                [FieldSize(2, MAX_UNIT_CHARS)]
                DTANSIString unit;
                DTByte decimalCount;
                DTVariableAttribute va;

                public string Caption { get { return desc.Value; } set { desc.Value = value; } }
                public IVariableAttribute Key { get { return va; } set { va.Translate(value); } }
                public string Units { get { return unit.Value; } set { unit.Value = value; } }
                public int Decimals
                {
                    get { return decimalCount.Value; }
                    // Values outside 0..6 are ignored, and the stored count is kept.
                    set { if (value >= 0 && value < 7) decimalCount.Value = (byte)value; }
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public override void Validate()
                {
                    // On validation, a stored count above 7 is reset to 2, and the pointer is
                    // validated too.
                    if (decimalCount.Value > 7) decimalCount.Value = 2;
                    va.Validate();
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = Caption;
                        if (string.IsNullOrEmpty(str))
                        {
                            // The fallback caption uses language text 326 and a 1-based ordinal.
                            return string.Format("{0} #{1}", Language.Name(326, App), Ordinal + 1);
                        }
                        return str;
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }
            #endregion
            /// <summary>
            /// The header is the 4-byte offset, 16 bytes of settings and the diagnostic line.
            /// </summary>
            internal const int HeaderSz = 20 + Record.Sz;
            /// <summary>
            /// 69 + 24 * 49 = 1245 bytes for a full display.
            /// </summary>
            internal const int Sz = HeaderSz + (MAX_DISPLAY_ITEMS * Record.Sz);

            [ObjectID(347)]
            DTUInt16 backliteTimeout;
            [ObjectID(351)]
            DTUInt16 menuTimeout;
            [ObjectID(348)]
            DTEnum<GraphicsScreenLayout> normalModeLayout;
            [ObjectID(352)]
            DTBoolean enableRemote;
            [ObjectID(434)]
            DTEnum<edbButtonFunction> topButtonFunction;
            /// <summary>
            /// This byte has no name of its own in the layout; it is exposed as SecurityCode.
            /// </summary>
            DTByte spare;
            [ObjectID(349)]
            [FieldSize(1, 8)]
            DTBytes ledTimers;

            /// <summary>
            /// The diagnostic line is a single record kept in the header, outside the item array;
            /// Diagnostic translates into it rather than replacing it.
            /// </summary>
            [ObjectID(350)]
            Record diagnotic;
            /// <summary>
            /// Unlike the other arrays here, the item count is variable: it is taken from the image
            /// on read (see Read) rather than fixed at 24.
            /// </summary>
            [DeviceArray(typeof(Record), MAX_DISPLAY_ITEMS, false, true, true)]
            [AddByKeyOnly]
            DTArray<IGraphicDisplayItem> items;

            #region Methods - IGraphicDisplay Implementation
            public ushort BackliteTimeout { get { return backliteTimeout.Value; } set { backliteTimeout.Value = value; } }
            public ushort MenuTimeout { get { return menuTimeout.Value; } set { menuTimeout.Value = value; } }
            public GraphicsScreenLayout Layout { get { return normalModeLayout.Value; } set { normalModeLayout.Value = value; } }
            public bool UseRemoteConnection { get { return enableRemote.Value; } set { enableRemote.Value = value; } }
            public edbButtonFunction TopButton { get { return topButtonFunction.Value; } set { topButtonFunction.Value = value; } }
            public DTBytes LEDTimers
            {
                get { return ledTimers; }
                set { ledTimers = value; }
            }
            public IDisplayItem Diagnostic { get { return diagnotic; } set { diagnotic.Translate(value); } }
            public TDeviceArray<IGraphicDisplayItem> Array { get { return items; } }

            public byte SecurityCode { get { return spare.Value; } set { spare.Value = value; } }
            #endregion

            #region Ctor
            public Display(IDeviceApplication pIApp)
                : base(pIApp, 0xE0, SectionCode.Setup_Display, 18, 4)
            {
            }
            #endregion

            public override void Read(System.IO.Stream stream)
            {
                // The 4-byte count comes first in the image, so it is read and applied to items
                // before base.Read, which then reads that many records.
                items.Count = Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
                base.Read(stream);
            }

            public override void Write(System.IO.Stream stream)
            {
                // Write mirrors Read: the count is written first, so a reader sees it before the
                // records.
                Mibedor.Devices.Utilities.Serialization.Write(items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// 69 + n * 49 bytes: 3 items give 216, and 24 give the full 1245.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(HeaderSz + (recordCount * Record.Sz)); }
        }

        /// <summary>
        /// The live system results block.
        /// </summary>
        protected class CoreResults : DeviceSection, ICoreResults
        {
            private const int MaxAIs = MAX_ANALOG_INPUT;
            private const int MaxAOs = MAX_ANALOG_OUTPUT;
            /// <summary>
            /// Two frequency inputs and two outputs, sized locally because they have no shared MAX
            /// constant.
            /// </summary>
            private const int MaxFIs = 2;
            private const int MaxFOs = 2;

            [ObjectID(48)]
            DTAnalysisTicks15 analysisTicks;
            [ObjectID(49)]
            DTAnalysisTicks15 analysisDuration;
            [ObjectID(50)]
            DTByte analysisState;
            [ObjectID(55)]
            DTByte calTable;
            [ObjectID(51)]
            DTByte runningStream;
            [ObjectID(52)]
            DTByte runningStreamEvent;
            [ObjectID(53)]
            DTByte runningStreamTotalRuns;
            [ObjectID(54)]
            DTByte runningStreamCurrentRun;
            [ObjectID(56)]
            DTByte purgingStream;
            [ObjectID(57)]
            DTUInt16 purgeTimeRemaining;

            /// <summary>
            /// The flags word also appears as four one-bit views, ids 58 to 61 for bits 0 to 3, the
            /// same bits that HaltCommanded to IsPurgingNext decode below.
            /// </summary>
            [ExtendedField(false, 58, edbDataTypeCode.Bit0, 59, edbDataTypeCode.Bit1, 60, edbDataTypeCode.Bit2, 61, edbDataTypeCode.Bit3)]
            DTUInt32 flags;
            [ObjectID(62)]
            DTTimestamp timestamp;
            [ObjectID(66)]
            [CrossReference(SectionCode.Setup_Discrete_Input)]
            DTUInt32 discreteInputs;
            [ObjectID(67)]
            [CrossReference(SectionCode.Setup_Discrete_Output)]
            DTUInt32 discreteOutputs;
            [ObjectID(68)]
            [CrossReference(SectionCode.Setup_Alarms)]
            DTUInt32 latchedAlarms;
            [ObjectID(69)]
            [CrossReference(SectionCode.Setup_Alarms)]
            DTUInt32 alarms;
            [ObjectID(70)]
            [CrossReference(SectionCode.Setup_Monitored_Events)]
            DTUInt32 events;
            /// <summary>
            /// One signed 16-bit reading, shown through two views in Fahrenheit and Celsius.
            /// </summary>
            [ExtendedField(false, 71, edbDataTypeCode.BoardTempF, 72, edbDataTypeCode.BoardTempC)]
            DTInt16 boardTemp;

            [ObjectID(73)]
            [DeviceArray(typeof(DTStreamQueueItem), MAX_STREAMS, false, false, false)]
            DTArray<IStreamQueueItem> streamQueue;
            [ObjectID(74)]
            [FieldSize(1, MAX_STREAMS)]
            DTBytes streamCmds;
            [ObjectID(75)]
            [DeviceArray(MaxAIs, false, false, false)]
            [CrossReference(SectionCode.Setup_Analog_Input)]
            DTArray<RecordIRes> analogInputs;
            [ObjectID(76)]
            [DeviceArray(MaxAOs, false, false, false)]
            [CrossReference(SectionCode.Setup_Analog_Output)]
            DTArray<RecordORes> analogOutputs;
            [ObjectID(77)]
            [DeviceArray(MaxFIs, false, false, false)]
            [CrossReference(SectionCode.Setup_Frequency_Input)]
            DTArray<RecordIRes> frequencyInputs;
            [ObjectID(78)]
            [DeviceArray(MaxFOs, false, false, false)]
            [CrossReference(SectionCode.Setup_Frequency_Output)]
            DTArray<RecordORes> frequencyOutputs;
            [ObjectID(329)]
            DTAnalysisTicks15 haltExitTmout;
            [ObjectID(330)]
            DTAnalysisTicks15 bypassExitTmout;


            [ObjectID(344)]
            [DeviceArray(MAX_ALARM_ITEM, false, false, false)]
            [CrossReference(SectionCode.Setup_Alarms)]
            DTArray<DTUInt16TimerSeconds> alarmTicks;
            /// <summary>
            /// These trailing flag fields have no ObjectID and no property; they are counted in Sz
            /// and read along with the rest.
            /// </summary>
            DTByte bypassStatusFlags;
            DTByte haltStatusFlags;
            DTUInt16 lockoutFlags;

            #region Methods - IOperationalCore Implementation
            public DTAnalysisTicks15 Elapsed { get { return analysisTicks; } }
            public DTAnalysisTicks15 TotalTicks { get { return analysisDuration; } }
            public byte State { get { return analysisState.Value; } }
            public byte CurrentStream { get { return runningStream.Value; } }
            public byte CurrentStreamEventType { get { return runningStreamEvent.Value; } }
            public byte CurrentStreamRunTotal { get { return runningStreamTotalRuns.Value; } }
            public byte CurrentStreamRunCount { get { return runningStreamCurrentRun.Value; } }
            public byte CurrentCalTbl { get { return calTable.Value; } }
            public byte PurgingStream { get { return purgingStream.Value; } }
            public ushort PurgeTimeRemaining { get { return purgeTimeRemaining.Value; } }
            /// <summary>
            /// Bits 0 to 3 of flags give halt commanded, halted, calibration active and purging
            /// next.
            /// </summary>
            public bool HaltCommanded { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 0); } }
            public bool Halted { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 1); } }
            public bool IsCalActive { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 2); } }
            public bool IsPurgingNext { get { return Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags.Value, 3); } }
            public uint Timestamp { get { return timestamp.RawValue; } }
            public uint Dis { get { return discreteInputs.Value; } }
            public uint Dos { get { return discreteOutputs.Value; } }
            public uint Latched { get { return latchedAlarms.Value; } }
            public uint Alarms { get { return alarms.Value; } }
            public uint Events { get { return events.Value; } }
            /// <summary>
            /// The raw value is fixed point with 8 fractional bits: 6400 gives 25.0 and -1280 gives
            /// -5.0.
            /// </summary>
            public float BoardTemp { get { return boardTemp.Value / 256.0f; } }// signed to 8.8
            public TDeviceArray<IStreamQueueItem> StreamQueue { get { return streamQueue; } }
            public byte[] CommandCodes { get { return streamCmds.Value; } }
            public IIOResult[] AIs
            {
                get
                {
                    // Each read builds a new array from the current records, so callers get a copy
                    // of the array, but its elements are the live result objects.
                    IIOResult[] ais = analogInputs.ToArray();
                    return ais;
                }
            }
            public IIOResult[] AOs
            {
                get
                {
                    IIOResult[] aos = analogOutputs.ToArray();
                    return aos;
                }
            }
            public IIOResult[] FIs
            {
                get
                {
                    IIOResult[] fis = frequencyInputs.ToArray();
                    return fis;
                }
            }
            public IIOResult[] FOs
            {
                get
                {
                    IIOResult[] fos = frequencyOutputs.ToArray();
                    return fos;
                }
            }

            public bool IsQueued(int streamID)
            {
                // Scans every queue entry, including ones that may be empty, and matches on
                // StreamID alone.
                for (int i = 0; i < streamQueue.Length; i++)
                {
                    if (streamQueue[i].StreamID == streamID) return true;
                }
                return false;
            }
            public edbProductStreamState GetStreamState(int streamID)
            {
                if (streamID == runningStream.Value)
                {
                    // For the running stream, a purge still counting down while the analysis state
                    // is 0 to 2 reports Purging; in DeviceStateTCD's numbering those are Idle,
                    // Purge_Setup and Purge_Run. Otherwise it reports Running.
                    if (purgeTimeRemaining.Value > 0 && analysisState.Value <= 2) return edbProductStreamState.Purging;
                    return edbProductStreamState.Running;
                }
                if (streamID == purgingStream.Value) return edbProductStreamState.Purging;
                // A stream that is neither running nor purging is Queued if it appears anywhere in
                // the queue, otherwise Idle.
                return IsQueued(streamID) ? edbProductStreamState.Queued : edbProductStreamState.Idle;
            }
            #endregion
            public CoreResults(IDeviceApplication pIApp) : base(pIApp, 0xEC, SectionCode.Results_Core_System, 34, 0) { }

            /// <summary>
            /// 43 bytes of single fields, two MAX_STREAMS terms for the queue and command bytes,
            /// four input and five output result records, 4 bytes, 32 two-byte alarm timers and 4
            /// more bytes.
            /// </summary>
            internal const int Sz = 43 + MAX_STREAMS + MAX_STREAMS + ((MaxAIs + MaxFIs) * RecordIRes.Sz)
                + ((MaxAOs + MaxFOs) * RecordORes.Sz) + 4 + (MAX_ALARM_ITEM * 2) + 4;

            public override ushort AccessSize(int recordCount) { return (ushort)Sz; }
        }


        /// <summary>
        /// The component (pivot) table: one row per component, named by the user, with its global
        /// component code and the calibration table it belongs to.
        /// </summary>
        protected class Pivots : DeviceSection, IPivotTable
        {
            public class Record : DeviceObject, IPivotItem
            {
                /// <summary>
                /// 2*16 + 2*32 + 2 = 98 bytes: the short name, the description and the one-byte
                /// component and table selectors.
                /// </summary>
                internal const int Sz = (2 * MAX_LABEL_CHARS) + (2 * MAX_IO_NAMELEN) + 2;

                [FieldSize(2, MAX_LABEL_CHARS)]
                DTANSIString name;
                [ObjectID(22)]
                [FieldSize(2, MAX_IO_NAMELEN)]
                DTANSIString desc;
                [ObjectID(267)]
                DTEnum<edbGlobalComponentID> cmpID;
                [ObjectID(209)]
                DTEnum<edbPivotCalTableType> calTable;

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public string Description { get { return desc.Value; } set { desc.Value = value; } }
                public edbGlobalComponentID CmpID { get { return cmpID.Value; } set { cmpID.Value = value; } }
                public edbPivotCalTableType CalibrationTable { get { return calTable.Value; } set { calTable.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // New rows apply to all calibration tables until set otherwise.
                    calTable.Value = edbPivotCalTableType.AllTables;
                }
                public override string ObjectName
                {
                    get
                    {
                        string str = name.Value;
                        return string.IsNullOrEmpty(str) ? base.ObjectName : str;
                    }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// 4 + 98 * 16 = 1572 bytes.
            /// </summary>
            internal const int Sz = 4 + (Record.Sz * MAX_PIVOT_ITEMS);

            [ObjectID(229)]
            [DeviceArray(typeof(Record), MAX_PIVOT_ITEMS, true, true, true)]
            [InheritLvlUp]
            DTArray<IPivotItem> items;

            public TDeviceArray<IPivotItem> Properties { get { return items; } }

            /// <summary>
            /// 229 here is the same number as the ObjectID on the items array.
            /// </summary>
            public Pivots(IDeviceApplication pIApp) : base(pIApp, 229, SectionCode.Setup_Pivot_Table, 23, 0) { }

            /// <summary>
            /// Size follows the row count: 4 + n * 98, so 4 rows give 396 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * Record.Sz)); }
        }

        /// <summary>
        /// One column of the component properties: a named constant per component, applied to
        /// one or all calibration tables.
        /// </summary>
        internal class PhysicalProperty : DeviceObject, IPhysicalProperty
        {
            /// <summary>
            /// 2*16 + 2*5 + 2 + 4*16 = 108 bytes: the name, units, two one-byte selectors and one
            /// float per possible pivot row.
            /// </summary>
            internal const int Sz = (2 * MAX_LABEL_CHARS) + (2 * MAX_UNIT_CHARS) + 2 + (4 * MAX_PIVOT_ITEMS);

            [FieldSize(2, MAX_LABEL_CHARS)]
            DTANSIString name;
            [FieldSize(2, MAX_UNIT_CHARS)]
            DTANSIString desc;
            [ObjectID(209)]
            DTEnum<edbPivotCalTableType> pivotTable;
            DTEnum<edbGlobalConstantType> constType;
            /// <summary>
            /// Sixteen floats, one slot per MAX_PIVOT_ITEMS row, cross-referenced against the pivot
            /// table.
            /// </summary>
            [CrossReference(SectionCode.Setup_Pivot_Table)]
            [FieldSize(4, MAX_PIVOT_ITEMS)]
            DTSingles constants;

            public string Name { get { return name.Value; } set { name.Value = value; } }
            public string Description { get { return desc.Value; } set { desc.Value = value; } }
            public edbPivotCalTableType PivotTable { get { return pivotTable.Value; } set { pivotTable.Value = value; } }
            public edbGlobalConstantType ConstType { get { return constType.Value; } set { constType.Value = value; } }
            public DTSingles Constants { get { return constants; } }

            public PhysicalProperty(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                // A new property applies to all tables and has no constant type.
                pivotTable.Value = edbPivotCalTableType.AllTables;
                constType.Value = edbGlobalConstantType.None;
            }
            public override string ObjectName
            {
                get
                {
                    string str = name.Value;
                    return string.IsNullOrEmpty(str) ? base.ObjectName : str;
                }
            }
            public override string ToString()
            {
                return ObjectName;
            }
        }
    }
}
