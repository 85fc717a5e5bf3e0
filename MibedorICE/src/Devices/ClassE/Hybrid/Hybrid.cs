/*
 * Describes a Class E hybrid controller for the device framework. App carries the discovery data,
 * creates every configuration and result section in a fixed order, hands them to the base
 * application and then registers its lookup dictionaries. BaseApp supplies application-wide
 * services that callers use, such as building capped result collections and deciding whether the
 * master-poll editor may open. TimedEvent is a 4-byte event record that uses 255 for an unset
 * sensor index and code and 65535 for unset ticks, and readSample decodes packed 3-byte samples.
 * ApplicationIO holds nine flexible I/O records, each choosing between two physical terminals. Its
 * XRef turns those choices into the flex maps of the analog input, discrete input, frequency
 * output and discrete output sections, and its indexer and HasStepper read the state that XRef
 * leaves behind.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Device.ClassE.Hybrid.Editors;

using CommAPI;

using _OSCode = CommAPI.OSAccessCode;
using _SectorCode = CommAPI.SectorCode;
using _EUCode = CommAPI.EUAccessCode;

using EES.Mibedor.Device.Classes.PhysicalLib;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	internal partial class Hybrid
	{
        /// <summary>
        /// Both bounds are passed to the Discovery attribute on App, together with the device class
        /// and identifier string.
        /// </summary>
        private const uint _minVer = 0x00010000;
        private const uint _maxVer = 0x00010909;
        private const int MAX_ACTIVE_ANALYSES = 2;
        private const int MAX_SCREEN_CHARS = 8;
        private const int MAX_MARQUEE_CHARS = 8;
        private const int MAX_LABEL_CHARS = 8;
        private const int MAX_UNIT_CHARS = 5;
        private const int MAX_ALARM_CHARS = 8;
        private const int MAX_NAME_CHARS = 20;
		private const int MAX_ANALYSES = 10;
        private const int MAX_STREAMS = 10;
        private const int MAX_ANALOG_INPUT = 7;             // {0-6} !HYBRID Partner 2 can have 7 analog inputs, not 8
        private const int MAX_ANALOG_OUTPUT = 2;            // {0,1}
        private const int MAX_FREQUENCY_INPUT = 1;          // {0}
        private const int MAX_FREQUENCY_OUTPUT = 5;         // {0,1,2,3,4}
        private const int MAX_ALARM_ITEM = 32;
		private const int MAX_MONITORED_EVENTS = 32;
        /// <summary>
        /// Matches the 16 discrete-input rows of _ioInfo: four hardware DI rows plus twelve
        /// telemetry inputs. XRef creates one terminal for each index.
        /// </summary>
        private const int MAX_DISCRETE_INPUT = 16;          // {0-15 }
        /// <summary>
        /// Matches the 37 discrete-output rows of _ioInfo: 4 valves, 5 solenoids, 4 relays, 8 LEDs
        /// and 16 telemetry outputs.
        /// </summary>
        private const int MAX_DISCRETE_OUTPUT = 37;         // {0-36}
		private const int MAX_PERIODIC_ITEMS = 64;
        private const int MAX_DISPLAY_ITEMS = 24;
		private const int MAX_TIMED_EVENTS = 128;
        private const int MAX_SERIAL_PORTS = 3;
        private const int MAX_USER_ARCHIVES = 10;
        private const int MAX_CMP_PIVOTS = 30;
        private const int MAX_CMP_CALTABLE = 64;
        private const int MAX_MASTER_POLLS = 8;
        private const int MAX_MASTER_POLL_REGISTERS = 100;
        private const int MAX_MASTER_POLL_EVENTS = 4;
        private const int MAX_ANALYSIS_TRIGGERS = 4;
        private const int MAX_ANALYSIS_COMPONENTS = 20;
        private const int MAX_LOGIC_DIAGRAMS = 20;
        private const int MAX_LOGIC_GATES = 70;
        private const int MAX_LOGIC_PID_GATES = 10;
        private const int MAX_LOGIC_LEADS = 100;
        /// <summary>
        /// Equals the count of flexible records on ApplicationIO.items, although that array's
        /// attribute uses the literal 9.
        /// </summary>
        private const int MAX_FLEXIO_CHANNELS = 9;
        private const int MAX_MASTER_CONTROL_EVENTS = 4;
        private const int MAX_MASTER_CONTROLS = 4;
        private const int MODBUS_MASTER_QUEUE_SIZE = 13;
        /// <summary>
        /// Upper bound on the capture count that CreateResultsCollection uses for analysis
        /// archives.
        /// </summary>
        private const int MAX_ARCHIVED_ANALYSIS = 4297;
        /// <summary>
        /// C# has no octal literals, so the leading zero leaves this at decimal 532. It caps
        /// calibration change-log collections in CreateResultsCollection.
        /// </summary>
        private const int MAX_ARCHIVED_CALREPORTS = 0532;

        private const int MAX_ANALOG_USERCONTROLS = 10;		// 7 sensors, plus {"Flow", "Stepper", "Other"}

        /// <summary>
        /// Scratch buffer for readSample. Because it is static, every call and every instance
        /// reuses the same three bytes.
        /// </summary>
        private static byte[] sBuffer = new byte[3];

        /// <summary>
        /// Discovery metadata: device class, identifier, the version bounds defined above and two
        /// display strings.
        /// </summary>
        [Types.Discovery(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", _minVer, _maxVer, "Hybrid Controller", "Rev. 1.0.0")]
        class App : BaseApp
        {
            /// <summary>
            /// Each section is constructed with this app as its parent. The array goes to _setApp
            /// along with the discovery info, and the dictionaries are registered only after that
            /// call.
            /// </summary>
            public App(Types.Classes.Discovery dInfo)
            {
                List<IDeviceSection> secs = new List<IDeviceSection>();

                // do not change order or data consuming other data gets hosed

                secs.Add(new ApplicationIO(this));
                secs.Add(new Parameters(this));
                secs.Add(new AnalogIns(this));
                secs.Add(new AnalogOuts(this));
                secs.Add(new DiscreteIns(this));
                secs.Add(new DiscreteOuts(this));
                secs.Add(new FrequencyOuts(this));
                secs.Add(new Alarms(this));
                secs.Add(new SerialPorts(this));

                secs.Add(new EventMonitors(this));
                secs.Add(new StateMonitors(this));
				secs.Add(new MolecularPivots(this));
                secs.Add(new MolecularCalibrations(this));
				secs.Add(new FractionalRedistributions(this));

                secs.Add(new ProductStreams(this));
                secs.Add(new Analyses(this));
                secs.Add(new TimedEvents(this));

                secs.Add(new PeriodicSamples(this));
                secs.Add(new Archives(this));

                secs.Add(new ModbusSlave(this));
                secs.Add(new Display(this));

                secs.Add(new ModbusMasterRead(this));
                secs.Add(new ModbusMasterWrite(this));

                secs.Add(new CoreResults(this));
                secs.Add(new Sim2251(this));
                secs.Add(new DeviceControl(this));

                secs.Add(new LogicDiagrams(this));
                secs.Add(new PeriodicSampleResults(this));
                secs.Add(new ProcessStreamR(this));
                secs.Add(new AnalysisResults(this, 0));

                _setApp(dInfo, this, secs.ToArray());
                _registerDictionary(new DictionaryTimedEvents(this, (int)0x61));
                _registerDictionary(new DictionaryStreamComponents(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 0));
                _registerDictionary(new DictionaryEventsTrapOnly(this));
                _registerDictionary(new DictionaryMasterDataType(this));
                _registerDictionary(new DictionaryStreamCalcs(this));
                _registerDictionary(new DictionaryCalEntrySelect(this));
                _registerDictionary(new DictionaryADCSelect(this));
                _registerDictionary(new DictionaryAOControlSelect(this, 1));
                _registerDictionary(new DictionaryFracMaps(this));
            }
        }

		/// <summary>
		/// Exposes the static option list of DictionaryTimedEvents without needing an app instance.
		/// </summary>
		public static string[] TimedEventTypes { get { return DictionaryTimedEvents.GetEventOptions(); } }

        /// <summary>
        /// Decodes one packed sample as three little-endian bytes shifted left by 4. A top byte of
        /// 255 yields -1. Example: bytes 0x34, 0x12, 0x01 give 0x011234, which shifts to 0x112340
        /// (1123136). The largest accepted value, 0xFEFFFF shifted to 0xFEFFFF0, still fits in an
        /// int.
        /// </summary>
        private static int readSample(Stream stream)
        {
            uint sample = 0;
            // When fewer than three bytes remain, nothing is read and the method returns 0, which
            // cannot be told apart from a genuine zero sample.
            if (stream.Length - stream.Position >= 3)
            {
                stream.Read(sBuffer, 0, 3);
                // The top byte is checked before the value is assembled, so any sample whose high
                // byte is 255 becomes the -1 marker whatever its low bytes are.
                if (sBuffer[2] == 255) return -1;
                sample = sBuffer[0];
                sample |= (uint)sBuffer[1] << 8;
                sample |= (uint)sBuffer[2] << 16;
                sample <<= 4;
            }
            return (int)sample;
        }

        /// <summary>
        /// Delegates to CalibrationResults, which combines the given reports and the start and end
        /// timestamps into one result.
        /// </summary>
        public static ICalibrationResult CreateFinalReport(List<ICalibrationResult> list, uint startTs, uint endTs)
        {
            return CalibrationResults.CreateFinalReport(list, startTs, endTs);
        }

        /// <summary>
        /// A timed event record with Sz of 4, holding a byte trace index, a byte code and a ushort
        /// tick count. A tick count of 65535 means unset, and Invalidate also sets the code to 255.
        /// </summary>
        private class TimedEvent : DeviceObject, ITimedEvent
        {
            internal const uint Sz = 4;
            private DTByte traceIndex;
            private DTByte code;
            private DTAnalysisTicks ticks;

            [DictionaryEntry(0)]
            public virtual byte Code { get { return code.Value; } set { code.Value = value; } }
            [ObjectID(249)]
            public string TicksText { get { if (ticks.Value == 65535) return "----"; return ticks.ToString(); } set { ticks.Translate(value); } }

            [ObjectID(536)]
            [DictionaryEntry(7)]
            public int SensorIndex { get { return _convertTraceIndexToInt32(traceIndex.Value); } set { traceIndex.Value = _convertTraceIndexToByte(value); } }
            [ObjectID(249)]
            [Browsable(false)]
            public ushort Ticks { get { return ticks.Value; } set { ticks.Value = value; } }

            public bool IsValid { get { return true; } }

            /// <summary>
            /// traceIndex is stored by a plain cast with no range check. A -1 becomes 255 in the
            /// default unchecked context and still reads back as -1 through SensorIndex.
            /// </summary>
            public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, int traceIndex, byte pCode, ushort pTm)
                : base(pIObj, -1, ofs, idx, null)
            {
                this.traceIndex.Value = (byte)traceIndex;
                code.Value = pCode;
                ticks.Value = pTm;
            }
            /// <summary>
            /// Unlike the first constructor, this one routes the sensor index through
            /// _convertTraceIndexToByte, so out-of-range indexes become 255.
            /// </summary>
            public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, ITimedEvent tEvent)
                : base(pIObj, -1, ofs, idx, null)
            {
                traceIndex.Value = _convertTraceIndexToByte(tEvent.SensorIndex);
                code.Value = tEvent.Code;
                ticks.Value = tEvent.Ticks;
            }
            /// <summary>
            /// Starts with ticks set to 65535 so that TicksText shows "----" until a time is
            /// assigned.
            /// </summary>
            public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { ticks.Value = 65535; }
            /// <summary>
            /// Copies only identity from rec: parent, object ID, byte offset and ordinal.
            /// Invalidate then sets code to 255 and ticks to 65535. Field values are not copied
            /// from rec, and traceIndex keeps its default.
            /// </summary>
            protected TimedEvent(TimedEvent rec)
                : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null) { Invalidate(); }

            public override string ObjectName
            {
                // Resolves the sensor name through the analog input section by absolute index.
                // When GetAbsItem yields null, the bracketed name is dropped. Format argument {2}
                // (the sensor name) is printed first, giving for example "[name] event @ ticks".
                get
                {
                    IAnalogIns aIns = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    IAnalogIn asset = aIns.AnalogInputs.GetAbsItem(traceIndex.Value);
                    string evt = Language.EnumGetValue(typeof(edbAnalysisEventCode), code.Value, App);
                    if (asset != null) return string.Format("[{2}] {0} @ {1}", evt, ticks.ToString(), asset.Name);
                    return string.Format("{0} @ {1}", evt, ticks.ToString());
                }
            }
            public override string Text { get { return Language.EnumGetValue(typeof(edbAnalysisEventCode), code.Value, App); } }
            public override string ObjectPath { get { return base.ObjectPath; } }

            /// <summary>
            /// Sets the same unset markers that TicksText and the constructors test for.
            /// </summary>
            public override void Invalidate() { code.Value = 255; ticks.Value = 65535; }

            /// <summary>
            /// Only indexes 0 to MAX_ANALOG_INPUT-1 survive. Everything else, including negatives,
            /// becomes 255.
            /// </summary>
            private static byte _convertTraceIndexToByte(int tIndex) { return (byte)((tIndex >= 0 && tIndex < MAX_ANALOG_INPUT) ? tIndex : 255); }
            private static int _convertTraceIndexToInt32(byte tIndex) { int iIdx; if (tIndex < MAX_ANALOG_INPUT) iIdx = tIndex; else iIdx = -1; return iIdx; }
            public override string ToString() { return ObjectName; }
            /// <summary>
            /// SensorRecord and MiscRecord differ from TimedEvent only in the attributes on Code:
            /// ObjectID 248 replaces the base DictionaryEntry(0). The two subclasses are
            /// distinguished only by type.
            /// </summary>
            class SensorRecord : TimedEvent, ITimedEvent
            {
                [ObjectID(248)]
                public override byte Code { get { return code.Value; } set { code.Value = value; } }
                public SensorRecord(TimedEvent rec)
                    : base(rec) { }
            }
            class MiscRecord : TimedEvent
            {
                [ObjectID(248)]
                public override byte Code { get { return code.Value; } set { code.Value = value; } }
                public MiscRecord(TimedEvent rec)
                    : base(rec) { }
            }
            /// <summary>
            /// Each read builds a new record. A trace index below MAX_ANALOG_INPUT gives a
            /// SensorRecord and anything else a MiscRecord. Through the copy constructor, the new
            /// record starts invalidated rather than holding this record's code and ticks.
            /// </summary>
            public object MorphedObject
            {
                get
                {
                    if (traceIndex.Value < MAX_ANALOG_INPUT) return new SensorRecord(this);
                    return new MiscRecord(this);
                }
            }
        }
        private class BaseApp : Application, IDeviceApplication
        {
            /// <summary>
            /// Registers the core analysis results key at construction: the Device_Result OS code
            /// at index 0, sized by CoreResults.Sz and tied to the core results section.
            /// </summary>
            public BaseApp()
            {
                _registerAnalysisCoreKey(new SharedDataRegistryKey(DeviceCore.CreateKey(_OSCode.Device_Result, 0), (ushort)CoreResults.Sz, SectionCode.Results_Core_System));
            }
            /// <summary>
            /// Delegates terminal-name lookup to BoardIORevE.
            /// </summary>
            public int GetIOIndexViaTerminalName(string nameOnBoard)
            {
                return BoardIORevE.GetIOIndexViaTerminalName(nameOnBoard);
            }
            /// <summary>
            /// Clamps the capture count to the archive limit for each kind. Zero, negative and
            /// too-large values all become the limit. Examples: 100 analyses stays 100, 0 or 5000
            /// becomes 4297, and 600 calibration reports becomes 532. Any other OS code returns
            /// null.
            /// </summary>
            public IAnalysisResults CreateResultsCollection(uint osCode, int numCapture)
            {
                switch ((_OSCode)osCode)
                {
                    case _OSCode.Device_Analysis_Archive:
                        return new AnalysisResults(iApp, (numCapture <= 0 || numCapture >= MAX_ARCHIVED_ANALYSIS) ? MAX_ARCHIVED_ANALYSIS : numCapture);
                    case _OSCode.Device_CalTable_ChangeLog:
                        return new CalibrationResults(iApp, (numCapture <= 0 || numCapture >= MAX_ARCHIVED_CALREPORTS) ? MAX_ARCHIVED_CALREPORTS : numCapture);
                }
                return null;
            }
            public string GetDefaultName(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir)
            {
                return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
            }
            /// <summary>
            /// Only the master-polls editor is gated. It opens when at least one serial port is
            /// configured as application master receive or transmit, and every other section
            /// returns true.
            /// </summary>
            public override bool CanShowEditor(SectionCode sCode)
            {
                if (sCode == SectionCode.Setup_Master_Polls)
                {
                    // The serial ports section is fetched from _lookupBySection at index 34 and
                    // cast to ISerialPorts.
                    ISerialPorts ports = _lookupBySection[34] as ISerialPorts;
                    for (int i = 0; i < ports.Array.Count; i++)
                        if (ports.Array[i].IsAppMasterRx || ports.Array[i].IsAppMasterTx) return true;
                    return false;
                }
                return true;
            }
        }
        private partial class ApplicationIO : DeviceSection, IApplicationIO
        {
            private partial class Record : DeviceObject
            {
                /// <summary>
                /// A two-byte record holding the channel number and the type choice for one
                /// flexible terminal pair.
                /// </summary>
                internal const int Sz = 2;
                private DTByte ioChannel;
                private DTByte ioType;

                /// <summary>
                /// Only 0 means discrete. Any other stored value reports as analog, which for
                /// ordinals 4–8 selects the frequency output.
                /// </summary>
                public edbDataClassifier IOType { get { if (ioType.Value == 0) return edbDataClassifier.Discrete; return edbDataClassifier.Analog; } }
                /// <summary>
                /// Flips between 0 and 1. An out-of-range value such as 2 toggles to 0.
                /// </summary>
                public void Toggle() { ioType.Value = (byte)((ioType.Value != 0) ? 0 : 1); }
                public int TerminalIndex
                {
                    // Returns the _ioInfo/terminals index that the current choice selects.
                    // Ordinals 0–3 give DI #1–#4 (7–10) when discrete or ADC #4–#7 (3–6) when
                    // analog. Ordinals 4–8 give Solenoid #1–#5 (34–38) or FO #1–#5 (25–29).
                    // Example: ordinal 6 with type 1 gives 2 + 25 = 27, which is FO #3.
                    get
                    {
                        if (Ordinal >= 0 && Ordinal <= 3)
                            return (ioType.Value == 0) ? (Ordinal + MAX_ANALOG_INPUT) : (Ordinal + 3);
                        int terminalIndex = Ordinal - 4;
                        return (ioType.Value == 0) ? terminalIndex + 34 : terminalIndex + 25;
                    }
                }
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }
                /// <summary>
                /// Repairs a type byte above 1 to the default for the record's half of the array.
                /// It leaves valid values untouched.
                /// </summary>
                public override void Validate()
                {
                    if (ioType.Value > 1)
                    {
                        //invalid!!
                        if (Ordinal < 4)
                            ioType.Value = 0;   //default: discrete input channel
                        else
                            ioType.Value = 1;   //default: frequency output channel
                    }
                }
                /// <summary>
                /// The channel byte is forced to the record's ordinal after reading and before
                /// writing, so it always equals the position in the array whatever the device sent.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);
                    ioChannel.Value = (byte)Ordinal;
                }
                public override void Write(Stream stream)
                {
                    ioChannel.Value = (byte)Ordinal;
                    base.Write(stream);
                }
            }
            /// <summary>
            /// AccessSize returns this fixed size regardless of the record count it is given.
            /// </summary>
            internal const int Sz = 22;
            /// <summary>
            /// Maps a classifier, direction and zero-based index onto a row of _ioInfo and returns
            /// its name. Indexes past the range, frequency inputs and unknown classifiers give
            /// null. Example: discrete output index 2 gives 30 + 2 = 32, which is "Valve #3". Index
            /// 36 gives "Telem Out #16", and 37 gives null.
            /// </summary>
            internal static string GetDefaultName(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir)
            {
                int terminalId = -1;
                if (arrayIndex >= 0)
                {
                    int startIndex, finishIndex;

                    switch (dCls)
                    {
                        case edbDataClassifier.Analog:
                            if (dDir == edbDataDirection.Input)
                            {
                                startIndex = 0;     //sens 1..3  + adc 4..7
                                finishIndex = startIndex + MAX_ANALOG_INPUT - 1;
                            }
                            else
                            {
                                startIndex = 23;    //ao 1..2
                                finishIndex = startIndex + MAX_ANALOG_OUTPUT - 1;
                            }
                            break;
                        case edbDataClassifier.Discrete:
                            if (dDir == edbDataDirection.Input)
                            {
                                startIndex = 7;     //di 1..16
                                finishIndex = startIndex + MAX_DISCRETE_INPUT;
                            }
                            else
                            {
                                startIndex = 30;     //do 1..37
                                finishIndex = startIndex + MAX_DISCRETE_OUTPUT - 1;
                            }
                            break;
                        case edbDataClassifier.Frequency:
                            if (dDir == edbDataDirection.Input)
                            {
                                startIndex = -1;    //no frequency inputs
                                finishIndex = -1;
                            }
                            else
                            {
                                startIndex = 25;    //fo 1..5
                                finishIndex = startIndex + MAX_FREQUENCY_OUTPUT - 1;
                            }
                            break;
                        default:
                            startIndex = -1;
                            finishIndex = -1;
                            break;
                    }
                    // A start of -1 marks an unsupported combination and skips the lookup, so
                    // terminalId stays -1.
                    if (startIndex >= 0 && finishIndex >= startIndex)
                    {
                        int def_itemCount = finishIndex - startIndex + 1;

                        if (arrayIndex < def_itemCount)
                            terminalId = startIndex + arrayIndex;
                    }
                }
                return terminalId >= 0 ? _ioInfo[terminalId].Name : null;
            }
            /// <summary>
            /// Records 0–3 each choose between an ADC input and a DI input. Records 4–8 each choose
            /// between a frequency output and a solenoid output.
            /// </summary>
            [DeviceArray(9, true, false, false)]    //up to 9 flexible ios
            private DTArray<Record> items;
            /// <summary>
            /// Built lazily by XRef. The indexer reads terminals.Length, so XRef must have run
            /// before the indexer is used.
            /// </summary>
            IOChannel[] terminals = null;
            /// <summary>
            /// Set by XRef when any mapped analog input has the H2S sensor class. It suppresses the
            /// first four discrete outputs.
            /// </summary>
            bool hasStepper = false;
            public ApplicationIO(IDeviceApplication pIApp)
                : base(pIApp, 492, SectionCode.Setup_IOChannels, 6, 0) { }
            public override ushort AccessSize(int recordCount) { return Sz; }
            /// <summary>
            /// Row order defines every terminal index: 0–6 analog inputs, 7–22 discrete inputs,
            /// 23–24 analog outputs, 25–29 frequency outputs and 30–66 discrete outputs. XRef's
            /// construction order, GetDefaultName's start indexes, TerminalIndex and _getFlexRecord
            /// all assume this layout.
            /// </summary>
            static PhyChannel[] _ioInfo = new PhyChannel[]
            {
                new PhyChannel("Sensor #1", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("Sensor #2", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("Sensor #3", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("ADC #4", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("ADC #5", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("ADC #6", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("ADC #7", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("DI #1", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("DI #2", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("DI #3", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("DI #4", edbDataDirection.Input, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #1", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #2", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #3", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #4", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #5", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #6", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #7", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #8", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #9", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #10", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #11", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),
                new PhyChannel("Telem In #12", edbDataDirection.Input, edbDataSource.Telemetry, edbDataClassifier.Discrete),

                new PhyChannel("AO #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Analog),
                new PhyChannel("AO #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Analog),

                new PhyChannel("FO #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Frequency),
                new PhyChannel("FO #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Frequency),
                new PhyChannel("FO #3", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Frequency),
                new PhyChannel("FO #4", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Frequency),
                new PhyChannel("FO #5", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Frequency),

                new PhyChannel("Valve #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Valve #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Valve #3", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Valve #4", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #3", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #4", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #5", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Relay #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Relay #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Relay #3", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Relay #4", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #1", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #2", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #3", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #4", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #5", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #6", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #7", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("LED #8", edbDataDirection.Output, edbDataSource.Hardware, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #1", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #2", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #3", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #4", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #5", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #6", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #7", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #8", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #9", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #10", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #11", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #12", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #13", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #14", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #15", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #16", edbDataDirection.Output, edbDataSource.Application, edbDataClassifier.Discrete)
            };
            /// <summary>
            /// Runs for a full cross-reference (null) or when an IO channel or analog input object
            /// changes. It rebuilds all four flex maps from the current record types.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input)
                {
                    AnalogIns aIns = App[SectionCode.Setup_Analog_Input] as AnalogIns;
                    AnalogOuts aOuts = App[SectionCode.Setup_Analog_Output] as AnalogOuts;
                    DiscreteIns dIns = App[SectionCode.Setup_Discrete_Input] as DiscreteIns;
                    DiscreteOuts dOuts = App[SectionCode.Setup_Discrete_Output] as DiscreteOuts;
                    FrequencyOuts fOuts = App[SectionCode.Setup_Frequency_Output] as FrequencyOuts;

                    // Terminals are created once, in the same order as the _ioInfo rows, so each
                    // terminal's position matches its row index.
                    if (terminals == null)
                    {
                        int index = 0;
                        terminals = new IOChannel[_ioInfo.Length];
                        for (int i = 0; i < MAX_ANALOG_INPUT; i++)
                            terminals[index] = new IOChannel(aIns.AnalogInputs.GetAbsItem(i), index++);
                        for (int i = 0; i < MAX_DISCRETE_INPUT; i++)
                            terminals[index] = new IOChannel(dIns.DiscreteInputs.GetAbsItem(i), index++);
                        for (int i = 0; i < MAX_ANALOG_OUTPUT; i++)
                            terminals[index] = new IOChannel(aOuts.AnalogOutputs.GetAbsItem(i), index++);
                        for (int i = 0; i < MAX_FREQUENCY_OUTPUT; i++)
                            terminals[index] = new IOChannel(fOuts.FrequencyOutputs.GetAbsItem(i), index++);
                        for (int i = 0; i < MAX_DISCRETE_OUTPUT; i++)
                            terminals[index] = new IOChannel(dOuts.DiscreteOutputs.GetAbsItem(i), index++);
                    }
                    //flex analog ins
                    List<int> map = new List<int>();
                    map.Clear();
                    // Sensors 0–2 are always present. ADC inputs 3–6 join only when the matching
                    // record 0–3 is analog. Example: records 0 and 2 analog give the map [0, 1, 2,
                    // 3, 5].
                    map.Add(0); map.Add(1); map.Add(2);
                    for (int i = 0; i < 4; i++)
                        if (items[i].IOType == edbDataClassifier.Analog)
                            map.Add(i + 3);
                    aIns.AnalogInputs.SetFlexMap(map);

                    // Only the analog inputs mapped just above are checked, and the loop stops at
                    // the first H2S sensor.
                    hasStepper = false;
                    for (int i = 0; i < map.Count; i++)
                    {
                        IAnalogIn aIn = aIns.AnalogInputs.GetAbsItem(map[i]);
                        if (aIn.SensorClass == edbSensorClass.H2S) { hasStepper = true; break; }
                    }
                    //flex discr ins
                    map.Clear();
                    // Discrete inputs 0–3 join only for records set to discrete. Inputs 4–15 are
                    // always mapped. Example: records 1 and 3 discrete give [1, 3, 4, …, 15].
                    for (int i = 0; i < 4; i++)
                        if (items[i].IOType == edbDataClassifier.Discrete)
                            map.Add(i);
                    for (int i = 4; i < MAX_DISCRETE_INPUT; i++)
                        map.Add(i);
                    dIns.DiscreteInputs.SetFlexMap(map);

                    //flex frequency outputs
                    map.Clear();
                    // Records 4–8 set to analog expose FO #1–#5. Every frequency output not chosen
                    // has its mode forced to Disabled on each pass.
                    for (int i = 4; i < 9; i++)
                    {
                        if (items[i].IOType == edbDataClassifier.Analog)
                            map.Add(i - 4);
                        else
                            fOuts.FrequencyOutputs.GetAbsItem(i - 4).Mode = edbAOTrackMode.Disabled;
                    }
                    fOuts.FrequencyOutputs.SetFlexMap(map);

                    //flex discrete outputs
                    map.Clear();
                    // Outputs 0–3 (the valves) are mapped only when no H2S sensor was found in the
                    // analog input map above.
                    if (!hasStepper) //ignore if HybridH2S sensor is installed
					{ map.Add(0); map.Add(1); map.Add(2); map.Add(3); }
                    // Solenoid outputs 4–8 join only when their record is discrete, mirroring the
                    // frequency output loop for the same records.
                    for (int i = 4; i < 9; i++)
                    {
                        if (items[i].IOType == edbDataClassifier.Discrete)
                            map.Add(i);
                    }
                    // Outputs 9–36 (relays, LEDs and telemetry outputs) are always mapped.
                    for (int i = 9; i < MAX_DISCRETE_OUTPUT; i++)
                        map.Add(i);
                    dOuts.DiscreteOutputs.SetFlexMap(map);
                }
            }
            /// <summary>
            /// Reflects the last XRef pass, not the current record types.
            /// </summary>
            public bool HasStepper { get { return hasStepper; } }
            /// <summary>
            /// Flips the record behind a flexible channel ID and ignores any other ID. The flex
            /// maps change only on the next XRef call.
            /// </summary>
            public void ToggleIOType(int ioChannelID)
            {
                Record rec = _getFlexRecord(ioChannelID);
                if (rec != null) rec.Toggle();
            }
            /// <summary>
            /// For a flexible channel, either terminal of the pair resolves to whichever one its
            /// record currently selects. Example: IDs 3 and 7 both use record 0, giving
            /// terminals[3] when analog and terminals[7] when discrete. Out-of-range IDs give null.
            /// </summary>
            public IIOChannel this[int ioChannelID]
            {
                get
                {
                    if (ioChannelID >= 0 && ioChannelID < terminals.Length)
                    {
                        Record rec = _getFlexRecord(ioChannelID);
                        if (rec == null) return terminals[ioChannelID];
                        return terminals[rec.TerminalIndex];
                    }
                    return null;
                }
            }
            /// <summary>
            /// Both members of each flexible pair map to the same record. IDs 3–6 and 7–10 map to
            /// records 0–3, and IDs 25–29 and 34–38 map to records 4–8. Example: 27 and 36 both
            /// give record 6.
            /// </summary>
            private Record _getFlexRecord(int ioChannelID)
            {
                if (ioChannelID >= 3 && ioChannelID <= 6) return items[ioChannelID - 3];
                if (ioChannelID >= 7 && ioChannelID <= 10) return items[ioChannelID - 7];
                if (ioChannelID >= 25 && ioChannelID <= 29) return items[ioChannelID - 25 + 4];
                if (ioChannelID >= 34 && ioChannelID <= 38) return items[ioChannelID - 34 + 4];
                return null;
            }
        }
    }
}
