/*
 * Describes the firmware revisions 9.x of a ClassC H2S analyzer as device applications. Each App
 * class carries a Discovery attribute that pairs the same device GUID and model name with a
 * firmware version range built from the packed constants below. Its constructor builds the ordered
 * list of device sections, hands that list to _setAppAndIO together with the Discovery info, and
 * then registers three dictionaries. From one revision to the next, the Parameters record gains a
 * real gain-sync flag, the sections switch to the Valnoria alarm layout and an archive-sized
 * analysis-results section, and an extended device-control record adds per-stream commands and
 * virtual inputs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
// ClassC sections whose layout is the Valnoria one.
using Alarms1 = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.Alarms;
using CalculationBlockR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CalculationBlocksR;
using DeviceControl = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.DeviceControl;
using EventMonitors = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.EventMonitors;
using ModbusSlave = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ModbusSlave;
using PeriodicSampleR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSampleR;
using PeriodicSamples = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSamples;
using ProcessStreamR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ProcessStreamR;
using SystemBasics = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.SystemBasics;
using StreamLockouts = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.StreamLockouts;
// The monitored-events list, the same as the Hybrid one.
using DictionaryEventsTrapOnly = Mibedor.Devices.Hardware.ClassE.Hybrid.DictionaryEventsTrapOnly;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    internal partial class Rev9
    {
        /// <summary>
        /// Capacity limits for this revision family; in this file MAX_STREAM_ITEMS sizes the
        /// stream-command array of DeviceControlX, and MAX_ANALYSIS_IN_ARCHIVE sizes the analysis
        /// results of App68 and App68a.
        /// </summary>
        const int MAX_COMPONENTS = 2;
        const int MAX_STREAM_ITEMS = 10;
        const int MAX_PIVOT_ITEMS = 16;
        const int MAX_IO_NAMELEN = 32;
        const int MAX_SCREEN_CHARS = 8;
        const int MAX_LABEL_CHARS = 16;
        const int MAX_UNIT_CHARS = 5;
        const int MAX_CONSTANT_COLUMNS = 15;
        const int MAX_CALIBRATION_TABLES = 2;
        const int MAX_ALARM_CHARS = 8;
        const int MAX_MONITORED_EVENTS = 32;

        /// <summary>
        /// Per-type I/O and table capacity limits, counted in items rather than bytes.
        /// </summary>
        const int MAX_ANALOG_INPUT = 2;
        const int MAX_ANALOG_OUTPUT = 3;
        const int MAX_DISCRETE_INPUT = 8;
        const int MAX_DISCRETE_OUTPUT = 32;
        const int MAX_FREQUENCY_OUTPUT = 1;
        const int MAX_ALARM_ITEM = 32;
        const int MAX_CALCULATION_BLOCKS = 32;
        const int MAX_PERIODIC_ITEMS = 64;
        const int MAX_DISPLAY_ITEMS = 24;
        const int MAX_MODBUSSLAVE_ITEMS = 677;
        const int MAX_TIMED_EVENTS = 64;
        const int MAX_STREAM_LOCKOUT = 5;
        /// <summary>
        /// Passed to AnalysisResults only by App68 and App68a; App6 and App7 pass 0 in that
        /// argument instead.
        /// </summary>
        const int MAX_ANALYSIS_IN_ARCHIVE = 25;

        /// <summary>
        /// Versions are packed as (major &lt;&lt; 16) + (minor &lt;&lt; 8) + build, so this range
        /// runs from 9.0.0 (0x090000) up to 9.5.9 (0x090509) inclusive of everything between.
        /// </summary>
        const uint _minVer5 = (uint)(9 << 16);
        const uint _maxVer5 = (uint)(9 << 16) + (5 << 8) + 9;

        /// <summary>
        /// Covers 9.6.0 through 9.6.7, ending one build before _minVer68.
        /// </summary>
        const uint _minVer6 = (uint)(9 << 16) + (6 << 8) + 0;
        const uint _maxVer6 = (uint)(9 << 16) + (6 << 8) + 7;

        /// <summary>
        /// _maxVer68 is _minVer68 + 2, i.e. 9.6.8 through 9.6.10, which matches the "Rev. 9.6.10"
        /// label on App68.
        /// </summary>
        const uint _minVer68 = (uint)(9 << 16) + (6 << 8) + 8;
        const uint _maxVer68 = _minVer68 + 2;

        /// <summary>
        /// Starts at 9.6.11, directly after _maxVer68, so App68 and App68a share no version; it
        /// ends at build 99.
        /// </summary>
        const uint _minVer68a = (uint)(9 << 16) + (6 << 8) + 11;
        const uint _maxVer68a = (uint)(9 << 16) + (6 << 8) + 99;

        /// <summary>
        /// Covers 9.7.0 through 9.7.9 (_minVer7 + 9).
        /// </summary>
        const uint _minVer7 = (uint)(9 << 16) + (7 << 8) + 0;
        const uint _maxVer7 = _minVer7 + 9;

        /// <summary>
        /// 0x163 is 355, which does not fit in the build byte and carries into the minor byte:
        /// 0x090800 + 0x163 = 0x090963, so this range spans 9.8.0 up to 9.9.99.
        /// </summary>
        const uint _minVer8 = (uint)(9 << 16) + (8 << 8) + 0;
        const uint _maxVer8 = _minVer8 + 0x163;

        /// <summary>
        /// Maps a channel status byte to display text through a switch on the raw code.
        /// </summary>
        static string _channelText(byte code)
        {
            switch (code)
            {
                // Codes 0 to 3 return fixed English literals and are not passed through Language.
                case 0: return "Operational";
                case 1: return "No Tape";
                case 2: return "Tape Break";
                case 3: return "Saturation";
                // Every code outside 0 to 3, for example 4 or 255, falls here and yields the
                // localized Not_Installed name.
                default: return Language.Name(StringsH2S.Not_Installed);
            }
        }

        /// <summary>
        /// Firmware 9.0.0 to 9.5.9 maps to this application; the "Rev. 9.5.1" text is a label only
        /// and is not part of the range check.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer5, _maxVer5, "Model 330/331 H2S Analyzer", "Rev. 9.5.1")]
        class App5 : BaseApp
        {
            /// <summary>
            /// Application setup record for the oldest range; it differs from later revisions only
            /// in having no gain-sync flag.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                /// <summary>
                /// Fixed record length in bytes, returned by AccessSize; it must be kept in step
                /// with the field list below whenever a field is added, removed or resized.
                /// </summary>
                const int Sz = 24;
                [ObjectID(197)]
                DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks15 absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                /// <summary>
                /// unused2, unused3 and unused4 have no ObjectID and no property, so nothing in
                /// this class reads or writes them; in App6 the byte position of unused2 holds
                /// syncH2SGainInCalTables instead.
                /// </summary>
                DTByte unused2;
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                /// <summary>
                /// Exposes the tick field as text; the getter reads Text and the setter hands the
                /// string to Translate rather than assigning a value directly.
                /// </summary>
                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
                /// <summary>
                /// Stub that keeps the IParametersPD member: it always reports "0", discards
                /// writes, and is hidden from property grids by Browsable(false).
                /// </summary>
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                /// <summary>
                /// This range has no gain-sync field, so the property is a hidden stub that always
                /// returns false and ignores any value set.
                /// </summary>
                [Browsable(false)]
                public bool SyncCalTableGain { get { return false; } set { } }

                /// <summary>
                /// Binds the record to object id 215 and SectionCode.Setup_Application; every
                /// Parameters class in this file uses the same base arguments.
                /// </summary>
                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                /// <summary>
                /// recordCount is ignored; the section is always one fixed 24-byte record.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }
            }

            /// <summary>
            /// Builds the section list for this range, passes it to _setAppAndIO, and then
            /// registers the dictionaries for this app.
            /// </summary>
            public App5(Discovery dInfo)
            {
                // Sections are added in a fixed order, and _setAppAndIO receives them in exactly
                // that order through ToArray.
                var lsIDeviceSections = new List<IDeviceSection>();

                lsIDeviceSections.Add(new ApplicationIO(this));
                lsIDeviceSections.Add(new AnalogIns(this));
                lsIDeviceSections.Add(new DiscreteIns(this));
                lsIDeviceSections.Add(new AnalogOuts(this));
                lsIDeviceSections.Add(new DiscreteOuts(this));
                // Uses the Alarms type visible in Rev9 rather than the Valnoria Alarms1 alias, as
                // App6 and App7 also do.
                lsIDeviceSections.Add(new Alarms(this));
                lsIDeviceSections.Add(new EventMonitors(this));
                lsIDeviceSections.Add(new SystemBasics(this));
                lsIDeviceSections.Add(new Parameters(this));
                lsIDeviceSections.Add(new Pivots(this));
                lsIDeviceSections.Add(new PhysicalProperties(this));
                lsIDeviceSections.Add(new ComponentFactoryCalInfo(this));
                lsIDeviceSections.Add(new ComponentDeviceCalInfo(this));
                lsIDeviceSections.Add(new TimedEvents(this));
                lsIDeviceSections.Add(new ProcessStreams(this));
                lsIDeviceSections.Add(new StreamLockouts(this));
                lsIDeviceSections.Add(new CalculationBlocks(this));
                lsIDeviceSections.Add(new PeriodicSamples(this));
                lsIDeviceSections.Add(new Archives(this));
                lsIDeviceSections.Add(new ModbusSlave(this));
                lsIDeviceSections.Add(new Display(this));
                lsIDeviceSections.Add(new ProcessStreamR(this));
                lsIDeviceSections.Add(new CalculationBlockR(this));
                lsIDeviceSections.Add(new PeriodicSampleR(this));
                // This range adds no AnalysisResults section; App6 is the first to add one.
                lsIDeviceSections.Add(new CoreResults(this));
                lsIDeviceSections.Add(new DeviceControl(this));
                // Must run after the list is complete, because it receives the array built from
                // it.
                _setAppAndIO(dInfo, this, lsIDeviceSections.ToArray());

                // The analysis-events dictionary is built with 0 in every app in this file; the
                // other two dictionaries take only the app.
                _registerDictionary(new DictionaryAnalysisEvents(this, 0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

        }
        /// <summary>
        /// Firmware 9.6.0 to 9.6.7 maps to this application.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer6, _maxVer6, "Model 330/331 H2S Analyzer", "Rev. 9.6.6")]
        class App6 : BaseApp
        {
            /// <summary>
            /// Same 24-byte layout as App5's Parameters, except that byte position 5 of the App5
            /// layout now carries the gain-sync flag.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                const int Sz = 24;
                [ObjectID(197)]
                DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks15 absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                /// <summary>
                /// Occupies the slot that App5 left as unused2, and is exposed through
                /// SyncCalTableGain with object id 502.
                /// </summary>
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                /// <summary>
                /// Unlike App5, this reads and writes the real device flag and is visible in
                /// property grids.
                /// </summary>
                public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value=value; } }

                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }
            }

            /// <summary>
            /// Same section set as App5 plus an AnalysisResults section.
            /// </summary>
            public App6(Discovery dInfo)
            {
                var lsIDeviceSections = new List<IDeviceSection>();

                lsIDeviceSections.Add(new ApplicationIO(this));
                lsIDeviceSections.Add(new AnalogIns(this));
                lsIDeviceSections.Add(new DiscreteIns(this));
                lsIDeviceSections.Add(new AnalogOuts(this));
                lsIDeviceSections.Add(new DiscreteOuts(this));
                lsIDeviceSections.Add(new Alarms(this));
                lsIDeviceSections.Add(new EventMonitors(this));
                lsIDeviceSections.Add(new SystemBasics(this));
                lsIDeviceSections.Add(new Parameters(this));
                lsIDeviceSections.Add(new Pivots(this));
                lsIDeviceSections.Add(new PhysicalProperties(this));
                lsIDeviceSections.Add(new ComponentFactoryCalInfo(this));
                lsIDeviceSections.Add(new ComponentDeviceCalInfo(this));
                lsIDeviceSections.Add(new TimedEvents(this));
                lsIDeviceSections.Add(new ProcessStreams(this));
                lsIDeviceSections.Add(new StreamLockouts(this));
                lsIDeviceSections.Add(new CalculationBlocks(this));
                lsIDeviceSections.Add(new PeriodicSamples(this));
                lsIDeviceSections.Add(new Archives(this));
                lsIDeviceSections.Add(new ModbusSlave(this));
                lsIDeviceSections.Add(new Display(this));
                lsIDeviceSections.Add(new ProcessStreamR(this));
                lsIDeviceSections.Add(new CalculationBlockR(this));
                lsIDeviceSections.Add(new PeriodicSampleR(this));
                lsIDeviceSections.Add(new CoreResults(this));
                // AnalysisResults is created with 0 here, whereas App68 and App68a pass
                // MAX_ANALYSIS_IN_ARCHIVE (25).
                lsIDeviceSections.Add(new AnalysisResults(this, 0));
                lsIDeviceSections.Add(new DeviceControl(this));
                _setAppAndIO(dInfo, this, lsIDeviceSections.ToArray());

                _registerDictionary(new DictionaryAnalysisEvents(this, 0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

        }
        /// <summary>
        /// Firmware 9.6.8 to 9.6.10 maps to this application.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer68, _maxVer68, "Model 330/331 H2S Analyzer", "Rev. 9.6.10")]
        class App68 : BaseApp
        {
            /// <summary>
            /// Identical to App6's Parameters; it is declared again because each App nests its own
            /// private section classes.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                const int Sz = 24;
                [ObjectID(197)]
                DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks15 absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value = value; } }

                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }
            }
            /// <summary>
            /// Extended device-control section (object id 390, SectionCode.Device_Control) used
            /// from this range on in place of the plain DeviceControl.
            /// </summary>
            class DeviceControlX : DeviceSection
            {
                /// <summary>
                /// Counting one byte each for commandFlags, halt and pseudoInputs, plus ten
                /// one-byte StreamControl entries, gives 13 bytes; the three spare bytes bring the
                /// record to this 16.
                /// </summary>
                public const int Sz = 16;

                /// <summary>
                /// Splits one byte into separate command objects: bits 0 to 3 map to ids 391 to
                /// 394, bits 4 and 5 to ids 422 and 423, and bit 7 to id 395; bit 6 is given no
                /// object.
                /// </summary>
                [ExtendedField(false, 391, edbDataTypeCode.Bit0,
                                      392, edbDataTypeCode.Bit1,
                                      393, edbDataTypeCode.Bit2,
                                      394, edbDataTypeCode.Bit3,
                                      422, edbDataTypeCode.Bit4,
                                      423, edbDataTypeCode.Bit5,
                                      395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;

                /// <summary>
                /// Has no ObjectID or ExtendedField, so it takes up a byte in the record without
                /// being exposed as an object.
                /// </summary>
                DTByte halt;

                /// <summary>
                /// One StreamControl per stream slot, a fixed MAX_STREAM_ITEMS (10) entries with
                /// CountSerializationType.None; the entries are cross-referenced to the stream
                /// setup section.
                /// </summary>
                [ObjectID(399), DeviceArray(MAX_STREAM_ITEMS, CountSerializationType.None)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;

                /// <summary>
                /// One byte of bits, id 575, cross-referenced to discrete-input setup; only bits 1
                /// to 4 are exposed, by VirtualInputs.
                /// </summary>
                [ObjectID(575)]
                [CrossReference(SectionCode.Setup_Discrete_Input)]
                VirtualInputs pseudoInputs;
                /// <summary>
                /// Padding that brings the record up to Sz.
                /// </summary>
                [FieldSize(1, 3)]
                DTBytes spare;

                /// <summary>
                /// 0x0021 and 0 are passed unchanged to DeviceSection.
                /// </summary>
                public DeviceControlX(IDeviceApplication pIApp)
                    : base(pIApp, 390, SectionCode.Device_Control, 0x0021, 0)
                {
                }

                /// <summary>
                /// Gets the size in bytes of each element when read from the stream.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }

                /// <summary>
                /// One-byte command entry for a single stream; its position in streamCmds is its
                /// Ordinal, which is used to find the stream it belongs to.
                /// </summary>
                class StreamControl : DeviceObject
                {
                    public const int Sz = 1;

                    /// <summary>
                    /// Only bit 0 of the byte is exposed, as object 400.
                    /// </summary>
                    [ExtendedField(false, 400, edbDataTypeCode.Bit0)]
                    DTByte ctrl;

                    /// <summary>
                    /// Used when the object is built from its field description, without any data
                    /// read yet.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }
                    /// <summary>
                    /// Passes null in place of FieldInfo and fills the object immediately from the
                    /// stream, so the stream must be positioned at this entry's byte.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }

                    /// <summary>
                    /// Shows the entry as the name of the stream at this Ordinal, or null when
                    /// App.GetStream finds none, so an unconfigured slot displays no name.
                    /// </summary>
                    public override string ToString()
                    {
                        IProductStream o = App.GetStream(Ordinal);
                        return o != null ? o.Name : null;
                    }
                }


                /// <summary>
                /// Exposes the virtual-input byte as four named bits instead of the full bit set.
                /// </summary>
                class VirtualInputs : DTBits<byte>
                {
                    /// <summary>
                    /// Returns a new array on each call, always of four items, taken from children
                    /// indexes 1 to 4.
                    /// </summary>
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        List<IDeviceObject> o = new List<IDeviceObject>();
                        for (int i = 1; i < 5; i++)  //  virtual discrete input has only first four bits
                        {
                            // Index 0 is skipped, so the numbering "#1" to "#4" follows the child
                            // index; each of these children is expected to be a DTBit.
                            DTBit dt = children[i] as DTBit;
                            // Overwrites BitName on the shared child objects every time the method
                            // is called, using the localized Virtual_Input text, e.g. "Virtual
                            // Input #3" for i = 3 in English.
                            dt.BitName = string.Format("{0} #{1}", Language.Name(StringsH2S.Virtual_Input), i);
                            o.Add(dt);
                        }
                        return (o.ToArray());
                    }
                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                    }
                }

            }

            /// <summary>
            /// Same section order as App6, but with three swaps: Alarms1 for Alarms, an
            /// archive-sized AnalysisResults, and DeviceControlX for DeviceControl.
            /// </summary>
            public App68(Discovery dInfo)
            {
                var lsIDeviceSections = new List<IDeviceSection>();

                lsIDeviceSections.Add(new ApplicationIO(this));
                lsIDeviceSections.Add(new AnalogIns(this));
                lsIDeviceSections.Add(new DiscreteIns(this));
                lsIDeviceSections.Add(new AnalogOuts(this));
                lsIDeviceSections.Add(new DiscreteOuts(this));
                // From this range on the alarms use the Valnoria layout through the Alarms1 alias.
                lsIDeviceSections.Add(new Alarms1(this));
                lsIDeviceSections.Add(new EventMonitors(this));
                lsIDeviceSections.Add(new SystemBasics(this));
                lsIDeviceSections.Add(new Parameters(this));
                lsIDeviceSections.Add(new Pivots(this));
                lsIDeviceSections.Add(new PhysicalProperties(this));
                lsIDeviceSections.Add(new ComponentFactoryCalInfo(this));
                lsIDeviceSections.Add(new ComponentDeviceCalInfo(this));
                lsIDeviceSections.Add(new TimedEvents(this));
                lsIDeviceSections.Add(new ProcessStreams(this));
                lsIDeviceSections.Add(new StreamLockouts(this));
                lsIDeviceSections.Add(new CalculationBlocks(this));
                lsIDeviceSections.Add(new PeriodicSamples(this));
                lsIDeviceSections.Add(new Archives(this));
                lsIDeviceSections.Add(new ModbusSlave(this));
                lsIDeviceSections.Add(new Display(this));
                lsIDeviceSections.Add(new ProcessStreamR(this));
                lsIDeviceSections.Add(new CalculationBlockR(this));
                lsIDeviceSections.Add(new PeriodicSampleR(this));
                lsIDeviceSections.Add(new CoreResults(this));
                // Sized with MAX_ANALYSIS_IN_ARCHIVE (25) instead of the 0 used by App6 and App7.
                lsIDeviceSections.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
                // The nested extended control section replaces the DeviceControl alias used by
                // App5 and App6.
                lsIDeviceSections.Add(new DeviceControlX(this));
                _setAppAndIO(dInfo, this, lsIDeviceSections.ToArray());

                _registerDictionary(new DictionaryAnalysisEvents(this,0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

        }
        /// <summary>
        /// Firmware 9.6.11 to 9.6.99 maps to this application; its sections are the same as
        /// App68's.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer68a, _maxVer68a, "Model 330/331 H2S Analyzer", "Rev. 9.6.11")]
        class App68a : BaseApp
        {
            /// <summary>
            /// Same layout and members as App68's Parameters, declared again as a private nested
            /// class of this app.
            /// </summary>
            class Parameters : DeviceSection, IParametersPD
            {
                const int Sz = 24;
                [ObjectID(197)]
                DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks15 absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
                [Browsable(false)]
                public string MaxAnalysisTime { get { return "0"; } set { } }
                public int StdTapeLength { get { return tapeLengthMM.Value; } set { tapeLengthMM.Value = value; } }
                public float DeltaStart { get { return mVDeltaOnRra.Value; } set { mVDeltaOnRra.Value = value; } }
                public float MinMvForTape { get { return minMvForTape.Value; } set { minMvForTape.Value = value; } }
                public bool InhibitStreamReset { get { return inhibitStreamResetOnLongTapeRun.Value; } set { inhibitStreamResetOnLongTapeRun.Value = value; } }
                public bool SyncCalTableGain { get { return syncH2SGainInCalTables.Value; } set { syncH2SGainInCalTables.Value = value; } }

                public Parameters(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                }

                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }
            }
            /// <summary>
            /// A copy of App68's DeviceControlX: the same 16-byte layout, bit map and nested
            /// StreamControl and VirtualInputs types.
            /// </summary>
            class DeviceControlX : DeviceSection
            {
                /// <summary>
                /// 1 + 1 + 10 + 1 + 3 spare bytes = 16, so this constant must change together with
                /// any change to the field list.
                /// </summary>
                public const int Sz = 16;

                /// <summary>
                /// Bits 0 to 5 and 7 become command objects 391 to 394, 422, 423 and 395; bit 6
                /// stays unmapped.
                /// </summary>
                [ExtendedField(false, 391, edbDataTypeCode.Bit0,
                                      392, edbDataTypeCode.Bit1,
                                      393, edbDataTypeCode.Bit2,
                                      394, edbDataTypeCode.Bit3,
                                      422, edbDataTypeCode.Bit4,
                                      423, edbDataTypeCode.Bit5,
                                      395, edbDataTypeCode.Bit7)]
                DTByte commandFlags;

                DTByte halt;

                /// <summary>
                /// Ten one-byte entries, one per stream slot, linked to stream setup.
                /// </summary>
                [ObjectID(399), DeviceArray(MAX_STREAM_ITEMS, CountSerializationType.None)]
                [CrossReference(SectionCode.Setup_Streams)]
                DTArray<StreamControl> streamCmds;

                [ObjectID(575)]
                [CrossReference(SectionCode.Setup_Discrete_Input)]
                VirtualInputs pseudoInputs;
                [FieldSize(1, 3)]
                DTBytes spare;

                public DeviceControlX(IDeviceApplication pIApp)
                    : base(pIApp, 390, SectionCode.Device_Control, 0x0021, 0)
                {
                }

                /// <summary>
                /// Gets the size in bytes of each element when read from the stream.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return Sz;
                }

                /// <summary>
                /// Each entry is named after the stream found at its Ordinal.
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
                    /// Reads its byte during construction, so the caller's stream position decides
                    /// which entry is filled.
                    /// </summary>
                    public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, Stream stream)
                        : base(pIObj, objId, ofs, idx, null)
                    {
                        Read(stream);
                    }

                    /// <summary>
                    /// Returns null when no stream exists at this Ordinal.
                    /// </summary>
                    public override string ToString()
                    {
                        IProductStream o = App.GetStream(Ordinal);
                        return o != null ? o.Name : null;
                    }
                }


                /// <summary>
                /// Only bits 1 to 4 of the byte are listed, renamed on each call.
                /// </summary>
                class VirtualInputs : DTBits<byte>
                {
                    public override IDeviceObject[] GetActiveChildren()
                    {
                        List<IDeviceObject> o = new List<IDeviceObject>();
                        for (int i = 1; i < 5; i++)  //  virtual discrete input has only first four bits
                        {
                            DTBit dt = children[i] as DTBit;
                            dt.BitName = string.Format("{0} #{1}", Language.Name(StringsH2S.Virtual_Input), i);
                            o.Add(dt);
                        }
                        return (o.ToArray());
                    }
                    public VirtualInputs(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                        : base(pIObj, id, offset, index, fi)
                    {
                    }
                }

            }

            /// <summary>
            /// Builds the same sections in the same order as App68, including Alarms1, the 25-entry
            /// AnalysisResults and DeviceControlX.
            /// </summary>
            public App68a(Discovery dInfo)
            {
                var lsIDeviceSections = new List<IDeviceSection>();

                lsIDeviceSections.Add(new ApplicationIO(this));
                lsIDeviceSections.Add(new AnalogIns(this));
                lsIDeviceSections.Add(new DiscreteIns(this));
                lsIDeviceSections.Add(new AnalogOuts(this));
                lsIDeviceSections.Add(new DiscreteOuts(this));
                lsIDeviceSections.Add(new Alarms1(this));
                lsIDeviceSections.Add(new EventMonitors(this));
                lsIDeviceSections.Add(new SystemBasics(this));
                lsIDeviceSections.Add(new Parameters(this));
                lsIDeviceSections.Add(new Pivots(this));
                lsIDeviceSections.Add(new PhysicalProperties(this));
                lsIDeviceSections.Add(new ComponentFactoryCalInfo(this));
                lsIDeviceSections.Add(new ComponentDeviceCalInfo(this));
                lsIDeviceSections.Add(new TimedEvents(this));
                lsIDeviceSections.Add(new ProcessStreams(this));
                lsIDeviceSections.Add(new StreamLockouts(this));
                lsIDeviceSections.Add(new CalculationBlocks(this));
                lsIDeviceSections.Add(new PeriodicSamples(this));
                lsIDeviceSections.Add(new Archives(this));
                lsIDeviceSections.Add(new ModbusSlave(this));
                lsIDeviceSections.Add(new Display(this));
                lsIDeviceSections.Add(new ProcessStreamR(this));
                lsIDeviceSections.Add(new CalculationBlockR(this));
                lsIDeviceSections.Add(new PeriodicSampleR(this));
                lsIDeviceSections.Add(new CoreResults(this));
                // Archive-sized analysis results, as in App68.
                lsIDeviceSections.Add(new AnalysisResults(this, MAX_ANALYSIS_IN_ARCHIVE));
                lsIDeviceSections.Add(new DeviceControlX(this));
                _setAppAndIO(dInfo, this, lsIDeviceSections.ToArray());

                _registerDictionary(new DictionaryAnalysisEvents(this,0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

        }
        [Discovery(DeviceClass.ClassC, "38680CA4-A17A-4EA6-96D0-651B7CB6C16F", _minVer7, _maxVer7, "Model 330/331 H2S Analyzer", "Rev. 9.7.0")]
        partial class App7 : BaseApp
        {
            partial class Parameters : DeviceSection, IParametersPD
            {
                /// <summary>
                /// Fixed 24-byte record, the same field layout as App6 onward; the rest of this
                /// partial class is declared outside the lines here.
                /// </summary>
                const int Sz = 24;
                [ObjectID(197)]
                DTAnalysisTicks15 longTapeRunTicks;
                [ObjectID(198)]
                DTAnalysisTicks15 absMinAnalysisTicks;
                [ObjectID(200)]
                DTInt32 tapeLengthMM;
                [ObjectID(201)]
                DTSingle mVDeltaOnRra;
                [ObjectID(494)]
                DTBoolean inhibitStreamResetOnLongTapeRun;
                /// <summary>
                /// The gain-sync flag keeps object id 502 in the same byte slot as in App6.
                /// </summary>
                [ObjectID(502)]
                DTBoolean syncH2SGainInCalTables;
                DTUInt16 unused3;
                DTSingle unused4;
                [ObjectID(365)]
                DTSingle minMvForTape;

                /// <summary>
                /// Tick values are exchanged as text through Text and Translate, as in the earlier
                /// Parameters classes.
                /// </summary>
                public string LongTapeRunTime { get { return longTapeRunTicks.Text; } set { longTapeRunTicks.Translate(value); } }
                public string MinAnalysisTime { get { return absMinAnalysisTicks.Text; } set { absMinAnalysisTicks.Translate(value); } }
            }

            /// <summary>
            /// For 9.7.0 to 9.7.9: App68's layout with two changes, plain Alarms again and
            /// PeriodicSampleRX in place of PeriodicSampleR.
            /// </summary>
            public App7(Discovery dInfo)
            {
                var lsIDeviceSections = new List<IDeviceSection>();

                lsIDeviceSections.Add(new ApplicationIO(this));
                lsIDeviceSections.Add(new AnalogIns(this));
                lsIDeviceSections.Add(new DiscreteIns(this));
                lsIDeviceSections.Add(new AnalogOuts(this));
                lsIDeviceSections.Add(new DiscreteOuts(this));
                // Goes back to the Alarms type rather than the Valnoria Alarms1 alias used by
                // App68 and App68a.
                lsIDeviceSections.Add(new Alarms(this));
                lsIDeviceSections.Add(new EventMonitors(this));
                lsIDeviceSections.Add(new SystemBasics(this));
                lsIDeviceSections.Add(new Parameters(this));
                lsIDeviceSections.Add(new Pivots(this));
                lsIDeviceSections.Add(new PhysicalProperties(this));
                lsIDeviceSections.Add(new ComponentFactoryCalInfo(this));
                lsIDeviceSections.Add(new ComponentDeviceCalInfo(this));
                lsIDeviceSections.Add(new TimedEvents(this));
                lsIDeviceSections.Add(new ProcessStreams(this));
                lsIDeviceSections.Add(new StreamLockouts(this));
                lsIDeviceSections.Add(new CalculationBlocks(this));
                lsIDeviceSections.Add(new PeriodicSamples(this));
                lsIDeviceSections.Add(new Archives(this));
                lsIDeviceSections.Add(new ModbusSlave(this));
                lsIDeviceSections.Add(new Display(this));
                lsIDeviceSections.Add(new ProcessStreamR(this));
                lsIDeviceSections.Add(new CalculationBlockR(this));
                // The only app in this file that uses PeriodicSampleRX instead of the
                // PeriodicSampleR alias.
                lsIDeviceSections.Add(new PeriodicSampleRX(this));
                lsIDeviceSections.Add(new CoreResults(this));
                // Built with 0 as in App6, not with MAX_ANALYSIS_IN_ARCHIVE.
                lsIDeviceSections.Add(new AnalysisResults(this, 0));
                // Uses the extended control section, as App68 and App68a do.
                lsIDeviceSections.Add(new DeviceControlX(this));
                _setAppAndIO(dInfo, this, lsIDeviceSections.ToArray());

                _registerDictionary(new DictionaryAnalysisEvents(this, 0));
                _registerDictionary(new DictionaryAnalogOutputOptions(this));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
            }

        }
    }
}
