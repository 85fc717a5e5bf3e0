/*
 * Describes one device application as a set of sections, each laid out on the device byte by byte.
 * The nested App builds every section, passes them to its base class, and registers the key used
 * to read the core results. Each nested section subclasses DeviceSection. Its record fields, sizes
 * and attributes set how data is laid out when read from or written to the device, and AccessSize
 * reports how many bytes a transfer covers. Sections find each other through the App indexer by
 * SectionCode. XRef lets a change in one section rebuild flex maps, array counts or register
 * tables in the sections that depend on it. Several sections write an item count ahead of their
 * body, so their Read and Write must keep the same field order.
 */
namespace Mibedor.ICE.Devices.ClassD.Valnoria
{
    using Calculations;
    using Calculations.AGA5;
    using Calculations.HCDP;
    using Desktop;
    using Desktop.UITypeEditors;
    using IO;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using Types;
    using Types.Classes;
    using Types.Interfaces;
    using Utilities;
    using CommAPI;
    using DeviceEvents = Types.Classes.DeviceEvents;

    /// <summary>
    /// Holds the dimension constants and all nested application, section and record types. Only the
    /// nested types carry behaviour; the outer class is never created in the code shown here.
    /// </summary>
    internal class Rev1_0
    {
        #region Constants

        // Off-the-Shelf dimensions
        private const int MAX_PIVOT_ITEMS = 32;
        /// <summary>
        /// Sets how many single-precision component values each stream result record holds (the
        /// FieldSize count on ProcessStreamR.Record.components).
        /// </summary>
        private const int MAX_CMP_CALTABLE = 20;
        /// <summary>
        /// Sets the size of the stream setup and stream result arrays, the core results stream
        /// queue, the command-code bytes, and the DeviceControl stream command array. Changing it
        /// changes several section sizes at once.
        /// </summary>
        private const int MAX_STREAMS = 10;
        /// <summary>
        /// Name length shared by most records. The analog input record alone declares its name one
        /// shorter, as MAX_IO_NAMELEN - 1.
        /// </summary>
        private const int MAX_IO_NAMELEN = 24;
        private const int MAX_CALIBRATION_TABLES = 4;
        
        // Specific to Valnoria/Optimize
        private const int MAX_ANALOG_INPUT = 7;
        /// <summary>
        /// There are two analog outputs. In the absolute I/O table they sit at entries 15-16, after
        /// the seven analog and eight discrete inputs.
        /// </summary>
        private const int MAX_ANALOG_OUTPUT = 2;
        /// <summary>
        /// There are eight discrete inputs, at absolute entries 7-14: four hardware inputs followed
        /// by four telemetry inputs.
        /// </summary>
        private const int MAX_DISCRETE_INPUT = 8;
        /// <summary>
        /// Bounds the discrete output array and _getDOClass. The discrete output block of the I/O
        /// table starts at entry 22.
        /// </summary>
        private const int MAX_DISCRETE_OUTPUT = 32;
        /// <summary>
        /// Besides sizing the monitored event array, this is the limit SystemBasics.Record.Validate
        /// checks event indexes against.
        /// </summary>
        private const int MAX_MONITORED_EVENTS = 32;
        /// <summary>
        /// Sizes the alarm setup array and the per-alarm tick counters in CoreResults.
        /// </summary>
        private const int MAX_ALARM_ITEM = 32;
        /// <summary>
        /// Sizes the calculation block setup array. The calculation result array is declared with
        /// 64 entries.
        /// </summary>
        private const int MAX_CALCULATION = 32;
        /// <summary>
        /// Sizes both the periodic sample setup array and its result array, which XRef keeps at the
        /// same count.
        /// </summary>
        private const int MAX_PERIODIC_ITEMS = 64;
        /// <summary>
        /// There are twenty user archives, and Archives.AccessSize always reports the size of all
        /// twenty.
        /// </summary>
        private const int MAX_USER_ARCHIVES = 20;

        /// <summary>
        /// Number of configurable display lines in the Display section, apart from the separate
        /// diagnostic record.
        /// </summary>
        private const int MAX_DISPLAY_ITEMS = 24;
        /// <summary>
        /// Sizes the stream lockout array.
        /// </summary>
        private const int MAX_STREAM_LOCKOUT = 5;
        /// <summary>
        /// Sizes the serial port array.
        /// </summary>
        private const int MAX_SERIAL_PORTS = 3;
        /// <summary>
        /// Length of the tblCounts byte array, and the most tables TimedEvents.Write will flatten.
        /// </summary>
        private const int MAX_TIMEDEVENT_TABLES = 2;
        /// <summary>
        /// The combined event count of all timed event tables together is capped at this value when
        /// writing.
        /// </summary>
        private const int MAX_TIMED_EVENTS = 32;
        /// <summary>
        /// Length of the alarm description text.
        /// </summary>
        private const int MAX_ALARM_CHARS = 8;
        /// <summary>
        /// Label length used by display captions, serial port names, pivot column names, component
        /// names and register names.
        /// </summary>
        private const int MAX_LABEL_CHARS = 12;
        /// <summary>
        /// Length of the unit text on each display line.
        /// </summary>
        private const int MAX_UNIT_CHARS = 5;
        /// <summary>
        /// There are five frequency outputs, at absolute I/O entries 17-21. The first four share
        /// records 4-7 of the flex channel array with solenoid outputs, and the fifth shares record
        /// 8.
        /// </summary>
        private const int MAX_FREQUENCY_OUTPUT = 5;
        /// <summary>
        /// Nine flex records. Integer division by two gives 4, which splits them into four
        /// input-side records (0-3) and five output-side records (4-8).
        /// </summary>
        private const int MAX_FLEXIO_CHANNELS = 9;
        #endregion

       /// <summary>
       /// _minVer and _maxVer are passed to the Discovery attribute on App as the lower and upper
       /// version bounds. They are constants so that they can appear in an attribute argument.
       /// </summary>
       private const uint _minVer = 0x010100;
        private const uint _maxVer = 0x010209;

        /// <summary>
        /// Root level application class
        /// </summary>
        [ICE.Types.Discovery(ICE.Types.DeviceClass.ClassD, "1377708B-FA39-417E-AA0D-AA34DF44388F",
            _minVer, _maxVer, "Valnoria", "Rev. 1.1.3")]
        private class App : Application, IDeviceApplication
        {
            /// <summary>
            /// The constructor creates every section with this application as parent and collects
            /// them into one array for the base class. Sections find each other later through
            /// App[SectionCode], so each one must be in this list to be found.
            /// </summary>
            public App(ICE.Types.Classes.Discovery dInfo)
            {
                // The list keeps insertion order, and ToArray hands the sections to the base class
                // in that order.
                List<IDeviceSection> sections = new List<IDeviceSection>();
                // The flex I/O channel section is created first. The analog input, discrete input
                // and discrete output sections query it from their XRef methods.
                sections.Add(new ApplicationIO(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new FrequencyOuts(this));
                sections.Add(new EventMonitors(this));

                // Configuration sections: basics, component pivots, serial ports, timed events,
                // streams, alarms, calculators, periodic sampling, archives, slave register map
                // and display.
                sections.Add(new SystemBasics(this));
                sections.Add(new MolecularPivots(this));
                sections.Add(new SerialPorts(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new ProcessStreams(this));
                sections.Add(new Alarms(this));
                sections.Add(new CalculationBlocks(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));

                // Result wrappers and control sections. The results sections resize themselves
                // from their setup sections in XRef, and CoreResults maps master poll registers
                // into its data blob.
                sections.Add(new ProcessStreamR(this));
                sections.Add(new PeriodicSampleR(this));
                sections.Add(new CalculationBlocksR(this));
                sections.Add(new StreamLockouts(this));
                sections.Add(new MasterRegisters(this));
                sections.Add(new ModbusMaster(this));
                sections.Add(new CoreResults(this));
                sections.Add(new DeviceControl(this));
                // Hands the discovery information, the application object and the finished section
                // array to the base class, which sets up the application.
                this._setAppAndIO(dInfo, this, sections.ToArray());
                // The shared key is built from the device-result access code with index 0. Its
                // size is CoreResults.Sz (562 bytes) and its section code, Results_Core_System,
                // matches the one CoreResults passes to its own base.
                this._registerAnalysisCoreKey(
                    new SharedDataRegistryKey(DeviceCore.CreateKey(OSAccessCode.Device_Result, 0), (ushort)CoreResults.Sz, SectionCode.Results_Core_System));
            }

            #region IDeviceApplication Members

            /// <summary>
            /// Every record constructor in this file reaches the static I/O table through here,
            /// passing its own array index. Indexes outside a block return null, and the record's
            /// ObjectName then builds its fallback caption.
            /// </summary>
            public string GetDefaultName(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir)
            {
                return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
            }

            /// <summary>
            /// This application creates no analysis results collection; every osCode and capture
            /// count returns null.
            /// </summary>
            public IAnalysisResults CreateResultsCollection(uint osCode, int numCapture)
            {
                return null;
            }

            /// <summary>
            /// No report formats are offered. This matches the two FormatReport overloads, which
            /// return null.
            /// </summary>
            public bool HasReportFormat(ReportDocumentType rType)
            {
                return false;
            }

            /// <summary>
            /// Zero analysis traces, so CreateSimulator is never given a valid trace index by this
            /// count.
            /// </summary>
            public int AnalysisTraceCount
            {
                get { return 0; }
            }

            /// <summary>
            /// No trace simulator exists for any index.
            /// </summary>
            public ICE.Types.Classes.ATraceSimulator CreateSimulator(int traceIndex)
            {
                return null;
            }

            /// <summary>
            /// Empty body: the callback is never invoked, so callers waiting on it get no reply.
            /// </summary>
            public void RetrieveAllAnalysis(OnRecieveAnalysisReportInfo callback, int count)
            {
            }

            /// <summary>
            /// Empty body. Like RetrieveAllAnalysis, it never calls back for any calibration table.
            /// </summary>
            public void RetrieveCalibrationResults(OnRecieveAnalysisReportInfo callback, int count, int calTableID)
            {
            }

            #region Archive

            /// <summary>
            /// Archive keys are not created by this application; every section, archive, record and
            /// field returns null.
            /// </summary>
            public IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
            {
                return null;
            }

            /// <summary>
            /// Resolving always fails. The out values are set to -1, -1 and Invalid, and an empty
            /// path is returned, so callers can tell that no key was found.
            /// </summary>
            public string ArchiveKeyResolve(IVariableAttribute key,
                out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath)
            {
                recordIndex = -1;
                fieldIndex = -1;
                dt = edbDataTypeCode.Invalid;
                return string.Empty;
            }

            #endregion

            /// <summary>
            /// Same GUID text as Service.UID in the ClassD service, which ties this application to
            /// that operating system class.
            /// </summary>
            public string OperatingSystemUID
            {
                get { return "38F1295D-5D51-46E3-8333-8B0B9CD2F69B"; }
            }

            #region Report generation

            /// <summary>
            /// No single-group report is produced; null is returned for every type.
            /// </summary>
            public ReportDocument FormatReport(ReportDocumentType tpy, string title, AnalysisReportGroup item)
            {
                return null;
            }

            /// <summary>
            /// The list overload also returns null, in line with HasReportFormat returning false.
            /// </summary>
            public ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list)
            {
                return null;
            }

            #endregion

            #region Internet Information

            /// <summary>
            /// No dashboard content is provided.
            /// </summary>
            public DeskContent GetDashboard()
            {
                return null;
            }

            /// <summary>
            /// No diagnostics content is provided.
            /// </summary>
            public DeskContent GetDeviceDiagnostics()
            {
                return null;
            }
            #endregion
            #endregion
        }

        #region Sections

        /// <summary>
        /// Analog input section
        /// </summary>
        [InhibitEditorPage]
        private class AnalogIns : DeviceSection, IAnalogIns
        {
            /// <summary>
            /// AccessSize returns this fixed byte count whatever record count is asked for.
            /// </summary>
            internal const int Sz = 480;

            #region IAnalogIns

            /// <summary>
            /// All MAX_ANALOG_INPUT (7) records are declared here. XRef then uses SetFlexMap to
            /// choose which of them are visible.
            /// </summary>
            [ObjectID((ushort)SectionCode.Setup_Analog_Input)]
            [DeviceArray(typeof(Record), MAX_ANALOG_INPUT, true, false, false),
            InheritLvlUp]
            private DTArray<IAnalogIn> items;
            /// <summary>
            /// The record count is ignored, so a transfer always covers the whole section.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }

            public override void XRef(IDeviceObject pIObj)
            {
                // XRef rebuilds the analog-input flex map only on a full cross-reference (null) or
                // when the I/O channel section changed; other sections leave the existing map
                // alone.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    // Flex map lists which absolute analog-input slots are visible; slots 0-2 are
                    // fixed, slots 3-6 appear only while their shared channel is not set to
                    // discrete.
                    List<int> mapping = new List<int>();
                    // Channels 0,1,2 always as analog
                    mapping.Add(0);
                    mapping.Add(1);
                    mapping.Add(2);

                    // When the I/O channel section is absent, only the three fixed analog inputs
                    // are mapped.
                    IApplicationIO ios = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
                    if (ios != null)
                    {
                        // Channels 3-6 are the four analog/discrete shared channels; the same
                        // channel numbers drive the complementary check in DiscreteIns.XRef, so
                        // both maps always partition these four channels between the two sections.
                        if (ios[3].IOType != edbDataClassifier.Discrete)
                            mapping.Add(3);

                        if (ios[4].IOType != edbDataClassifier.Discrete)
                            mapping.Add(4);

                        if (ios[5].IOType != edbDataClassifier.Discrete)
                            mapping.Add(5);

                        if (ios[6].IOType != edbDataClassifier.Discrete)
                            mapping.Add(6);
                    }
                    // Example: if flex records 1 and 3 are set to discrete, ios[4] and ios[6]
                    // resolve to discrete-input terminals and the map becomes 0, 1, 2, 3, 5.
                    items.SetFlexMap(mapping);
                }
            }

            /// <summary>
            /// ApplicationIO.XRef reads this array with GetAbsItem and absolute slots 0-6 when it
            /// builds terminals and scans for H2S sensors.
            /// </summary>
            public TDeviceArray<IAnalogIn> AnalogInputs
            {
                get { return items; }
            }

            #endregion

            public AnalogIns(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Analog_Input, SectionCode.Setup_Analog_Input, 10, 0)
            {
            }

            /// <summary>
            /// Record for one analog input channel. It holds a name, a sensor class and a linear
            /// scaling made of four values plus a derived factor.
            /// </summary>
            private class Record : DeviceObject, IAnalogIn
            {
                /// <summary>
                /// Fixed record size in bytes for one analog input.
                /// </summary>
                internal const int Sz = 68;
                // Attributes
                [FieldSize(2, MAX_IO_NAMELEN - 1)]
                private DTANSIString name;
                /// <summary>
                /// sCls is the sensor class. It is set to Standard by the constructor and read by
                /// ApplicationIO.XRef to detect H2S sensors.
                /// </summary>
                private DTEnum<edbSensorClass> sCls;
                /// <summary>
                /// Spare byte that keeps the fields after it at their device offsets.
                /// </summary>
                private DTByte spare;

                /// <summary>
                /// The zero and span fields carry the shared edbFieldCode object ids, so editors
                /// address them the same way as in the output records.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.InputZero)]
                private DTSingle inputZero;
                [ObjectID((ushort)edbFieldCode.InputSpan)]
                private DTSingle inputSpan;
                [ObjectID((ushort)edbFieldCode.OutputZero)]
                private DTSingle outputZero;
                [ObjectID((ushort)edbFieldCode.OutputSpan)]
                private DTSingle outputSpan;
                /// <summary>
                /// Multiply by this value to get Output
                /// </summary>
                private DTSingle factor;

                #region IAnalogIn Members distinct

                /// <summary>
                /// Hidden from the property grid. The value comes only from the constructor default
                /// or from data read from the device.
                /// </summary>
                [Browsable(false)]
                public edbSensorClass SensorClass
                {
                    get { return sCls.Value; }
                    // The sensor class is read-only through this property; the setter discards the
                    // value.
                    set { }
                }

                /// <summary>
                /// The name defaults to the I/O table entry for this slot, and an empty name makes
                /// ObjectName fall back to a numbered caption.
                /// </summary>
                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                /// <summary>
                /// Each of the four scaling setters stores its value and then recomputes factor, so
                /// ConvertRaw and RevertEU always use a matching factor.
                /// </summary>
                public float InputZero
                {
                    get { return this.inputZero.Value; }
                    set { this.inputZero.Value = value; calcFactor(this); }
                }

                public float InputSpan
                {
                    get { return this.inputSpan.Value; }
                    set { this.inputSpan.Value = value; calcFactor(this); }
                }

                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set { outputZero.Value = value; calcFactor(this); }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set { outputSpan.Value = value; calcFactor(this); }
                }

                public float ConvertRaw(int value)
                {
                    // Linear scaling: output = (raw - inputZero) * factor + outputZero, where
                    // factor comes from calcFactor; a stale factor gives wrong values, so every
                    // setter refreshes it.
                    return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
                }

                /// <summary>
                /// Example, with inputZero 4, factor 6.25 and outputZero 0: a raw 20 gives (20 - 4)
                /// * 6.25 + 0 = 100.
                /// </summary>
                public float ConvertRaw(float value)
                {
                    return ((value - this.inputZero.Value) * this.factor.Value + this.outputZero.Value);
                }

                /// <summary>
                /// Inverse of ConvertRaw, truncated toward zero by the int cast; a zero factor
                /// divides by zero and yields infinity or NaN before the cast.
                /// </summary>
                public int RevertEU(float value)
                {
                    // Example, with the same values: 100 gives 100 / 6.25 + 4 = 20. A result such
                    // as 19.9 is truncated to 19.
                    return (int)((value - this.outputZero.Value) / factor.Value + this.inputZero.Value);
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // Default name is looked up by array index in the shared I/O table, so the
                    // index must be an analog-input slot (0-6) to resolve to a name; otherwise the
                    // name is null.
                    this.name.Value = pIObj.App.GetDefaultName(idx, edbDataClassifier.Analog, edbDataDirection.Input);
                    // Every new analog input starts as Standard, so ApplicationIO.HasStepper is
                    // false until a sensor is set to H2S.
                    this.sCls.Value = edbSensorClass.Standard;
                }

                #region Device Object implementation

                /// <summary>
                /// Falls back to a localized caption plus a one-based number when the name is
                /// empty. For example, Ordinal 2 gives text 75 followed by "#3".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = Name;
                        // Language.Name(75, App) supplies the localized word for this record type.
                        return string.IsNullOrEmpty(s) ? string.Format("{0} #{1}", Language.Name(75, base.App), Ordinal + 1) : s;
                    }
                }

                /// <summary>
                /// Validate recomputes factor so a record loaded or edited without going through
                /// the setters still carries a consistent factor.
                /// </summary>
                public override void Validate()
                {
                    // The base validation runs first, and the factor is then recomputed from
                    // whatever the base left in the four scaling fields.
                    base.Validate();
                    calcFactor(this);
                }

                public override void Write(Stream stream)
                {
                    // Factor is refreshed before serializing so the stored factor always matches
                    // the four scaling values written with it.
                    calcFactor(this);
                    // The base class serializes the fields in declaration order, including the
                    // factor that was just refreshed.
                    base.Write(stream);
                }
                #endregion

                /// <summary>
                /// All four scaling setters, Validate and Write route through here; factor is the
                /// only derived field and is never set directly.
                /// </summary>
                private static void calcFactor(Record rec)
                {
                    // Misc.CalculateFactor receives the input zero and span and then the output
                    // zero and span, in that order.
                    rec.factor.Value = Misc.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
                }

                /// <summary>
                /// ToString and ObjectName return the same text, so lists and editors show the same
                /// caption.
                /// </summary>
                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        #region Application IO mapping

        /// <summary>
        /// Section for the nine flex channels, which can each be set to one of two types. It also
        /// owns the absolute I/O table and the terminal wrappers that other sections use to resolve
        /// a channel to its device object.
        /// </summary>
        private class ApplicationIO : DeviceSection, IApplicationIO
        {
            internal const int Sz = 22;

            /// <summary>
            /// One record per flexible I/O channel: the first MAX_FLEXIO_CHANNELS / 2 (4) records
            /// cover the shared input terminals, the remaining 5 cover shared output terminals.
            /// </summary>
            private class Record : DeviceObject
            {
                #region Constants
                /// <summary>
                /// Two bytes per record; with 9 records plus header this gives the section size of
                /// 22 bytes.
                /// </summary>
                internal const int Sz = 2; // 1(flexIO) + 1(IoType)
                #endregion Constants

                //BYTE 1
                private DTByte ioChannel;
                //BYTE 2
                private DTByte ioType;

                public edbDataClassifier IOType
                {
                    // Any nonzero ioType reads as analog; only 0 is discrete.
                    get { return (ioType.Value == 0) ? edbDataClassifier.Discrete : edbDataClassifier.Analog; }
                }
                public void Toggle()
                {
                    // Toggle flips between exactly 0 and 1, so a value above 1 becomes 0 rather
                    // than staying out of range.
                    ioType.Value = (ioType.Value != 0) ? (byte)0 : (byte)1;
                }
                /// <summary>
                /// Maps this flex record to its index in the terminals table, which must match the
                /// slot order built in XRef (AI 0-6, DI 7-14, AO 15-16, FO 17-21, DO 22-53).
                /// </summary>
                public int TerminalIndex
                {
                    get
                    {
                        // Input-side records 0-3: discrete selects DI terminals 7-10 (Ordinal +
                        // 7), analog selects AI terminals 3-6 (Ordinal + 3). The bound uses
                        // Ordinal <= 3 so records 0-3 fall here and record 4 falls below.
                        if (Ordinal >= 0 && Ordinal <= 3)
                            return (this.ioType.Value == 0) ?
                                Ordinal + MAX_ANALOG_INPUT :
                                Ordinal + 3;

                        // Output-side records: sectionOfs counts from record 4 (9 / 2 = 4 in
                        // integer division), so record 4 maps to FO 17 or solenoid 26, record 8
                        // to 21 or 30.
                        int sectionOfs = Ordinal - MAX_FLEXIO_CHANNELS / 2;
                        return (this.ioType.Value == 0) ?
                            sectionOfs + 26 :
                            sectionOfs + 17;
                    }
                }
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                public override void Validate()
                {
                    // Out-of-range type bytes are reset to a default by position: the input half
                    // (Ordinal < 4) defaults to discrete (0), the output half to analog (1).
                    if (ioType.Value > 1)
                        ioType.Value = (Ordinal < MAX_FLEXIO_CHANNELS / 2) ? (byte)0 : (byte)1;
                }
                /// <summary>
                /// Shows a one-based channel number with the type. For example, Ordinal 0 set to
                /// analog gives "Channel # 1 as Analog".
                /// </summary>
                public override string ToString()
                {
                    return string.Format("Channel # {0} as {1}",
                        Ordinal + 1, IOType.ToString());
                }

            }

            /// <summary>
            /// Absolute I/O table; its order must match the ranges computed in _findAbsIndex and
            /// the slot order in XRef: 7 AI, 8 DI, 2 AO, 5 FO, then 32 DO (4 valves, 5 solenoids, 4
            /// relays, 7 telemetry, 8 LEDs).
            /// </summary>
            private static PhyChannel[] _ioInfo = new PhyChannel[]
            {
                // Name						Dir					Src					Cls							Options
				new PhyChannel("Sensor #1",     edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),

                new PhyChannel("Sensor #2",     edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("TCD Input",     edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("ADC #4",        edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("ADC #5",        edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("ADC #6",        edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("ADC #7",        edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Analog),
 // DI 7   	
                new PhyChannel("DI #1",         edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("DI #2",         edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("DI #3",         edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("DI #4",         edbDataDirection.Input,     edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Telem In #1",   edbDataDirection.Input,     edbDataSource.Telemetry,    edbDataClassifier.Discrete),
                new PhyChannel("Telem In #2",   edbDataDirection.Input,     edbDataSource.Telemetry,    edbDataClassifier.Discrete),
                new PhyChannel("Telem In #3",   edbDataDirection.Input,     edbDataSource.Telemetry,    edbDataClassifier.Discrete),
                new PhyChannel("Telem In #4",   edbDataDirection.Input,     edbDataSource.Telemetry,    edbDataClassifier.Discrete),
 // AO 15
                new PhyChannel("AO #1",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Analog),
                new PhyChannel("AO #2",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Analog),
 // FO 17
                new PhyChannel("FO #1",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Frequency),
                new PhyChannel("FO #2",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Frequency),
                new PhyChannel("FO #3",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Frequency),
                new PhyChannel("FO #4",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Frequency),
                new PhyChannel("FO #5",         edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Frequency),

 // Control Valves 22
                new PhyChannel("Valve #1",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Valve #2",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Valve #3",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Valve #4",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
 // Control Solenoids 26
                new PhyChannel("Solenoid #1",   edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #2",   edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #3",   edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #4",   edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Solenoid #5",   edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
 // Control Relay 31
                new PhyChannel("Relay #1",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Relay #2",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Relay #3",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("Relay #4",      edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
     // Control Telemetry 35
                new PhyChannel("Telem Out #1",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #2",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #3",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #4",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #5",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #6",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
                new PhyChannel("Telem Out #7",  edbDataDirection.Output,    edbDataSource.Application,  edbDataClassifier.Discrete),
 // Control LED 42
                new PhyChannel("LED #1",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #2",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #3",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #4",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #5",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #6",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #7",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete),
                new PhyChannel("LED #8",        edbDataDirection.Output,    edbDataSource.Hardware,     edbDataClassifier.Discrete)
            };
            /// <summary>
            /// Fixed size independent of recordCount because the flex channel array always has
            /// MAX_FLEXIO_CHANNELS records.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// Nine records; their order sets the input-side and output-side split used by
            /// TerminalIndex and _getFlexRecord.
            /// </summary>
            [DeviceArray(MAX_FLEXIO_CHANNELS, true, false, false)]
            private DTArray<Record> items;
            /// <summary>
            /// This class wraps a table index and is used to hook up to the selected device section
            /// </summary>
            public class IOChannel : IIOChannel
            {
                /// <summary>
                /// IOType is cached from the table entry, while Direction and Source are read
                /// through the stored index; both point at the same entry.
                /// </summary>
                private PhyChannel myChannelData;
                /// <summary>
                /// Index into _ioInfo for this terminal. It is equal to the terminal's slot in the
                /// terminals array.
                /// </summary>
                private int myAbsIndex;
                #region IIOChannel Members
                /// <summary>
                /// Returns the classifier of the table entry, so a shared channel reports the type
                /// of whichever terminal the indexer resolved it to.
                /// </summary>
                public edbDataClassifier IOType
                {
                    get { return myChannelData.Cls; }
                }
                public edbDataDirection Direction
                {
                    get { return _ioInfo[myAbsIndex].Dir; }
                }
                public edbDataSource Source
                {
                    get { return _ioInfo[myAbsIndex].Src; }
                }

                /// <summary>
                /// Device object behind the terminal, such as an analog input record or a discrete
                /// output record, fetched with GetAbsItem when the terminals are built.
                /// </summary>
                private IDeviceObject myHandler = null;
                public IDeviceObject Handler
                {
                    get { return myHandler; }
                }
                #endregion

                /// <summary>
                /// idx must be a valid _ioInfo index (0-49), or the array access throws.
                /// </summary>
                public IOChannel(IDeviceObject handler, int idx)
                {
                    myChannelData = _ioInfo[idx];
                    myAbsIndex = idx;
                    this.myHandler = handler;
                }
                public override string ToString()
                {
                    // ToString delegates to the handler, so a channel built with a null handler
                    // throws here.
                    return myHandler.ToString();
                }
            }

            /// <summary>
            /// Stays null until the first XRef call, which fills one wrapper per table entry that
            /// has a handler.
            /// </summary>
            private Rev1_0.ApplicationIO.IOChannel[] terminals = null;

            /// <summary>
            /// Set by XRef when any mapped analog input is an H2S sensor. DiscreteOuts.XRef reads
            /// it to hide the valve outputs.
            /// </summary>
            private bool hasStepper = false;

            /// <summary>
            /// The section starts with no terminals; they are built on the first XRef.
            /// </summary>
            public ApplicationIO(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_IOChannels, SectionCode.Setup_IOChannels, 6, 0)
            {
            }

            #region IApplicationIO members

            /// <summary>
            /// Returns null when the index does not fall in the range for the class and direction.
            /// </summary>
            internal static string GetDefaultName(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir)
            {
                // Example: analog output index 1 gives absolute entry 16, named "AO #2". Analog
                // output index 2 gives -1 and therefore null.
                int absIndex = _findAbsIndex(arrayIndex, dCls, dDir);
                return (absIndex >= 0) ? _ioInfo[absIndex].Name : null;
            }

            /// <summary>
            /// Convert section array index to absolute index into io info table
            /// </summary>
            /// <param name="arrayIndex"></param>
            /// <param name="dCls"></param>
            /// <param name="dDir"></param>
            /// <returns></returns>
            internal static int _findAbsIndex(int arrayIndex, edbDataClassifier dCls, edbDataDirection dDir)
            {
                // Negative indexes and unknown classes return -1; each class/direction pair maps
                // to one contiguous block of _ioInfo.
                if (arrayIndex >= 0)
                {
                    // min and max bound the inclusive block of _ioInfo for the requested class and
                    // direction.
                    int min, max;
                    switch (dCls)
                    {
                        case edbDataClassifier.Analog:
                            if (dDir == edbDataDirection.Input)
                            {
                                // Analog inputs are the first seven table entries, 0-6.
                                min = 0;
                                max = min + MAX_ANALOG_INPUT - 1;
                            }
                            else
                            {
                                // Analog outputs start after all analog and discrete inputs: 7 + 8
                                // = 15, so AO indexes 0-1 map to 15-16.
                                min = MAX_ANALOG_INPUT + MAX_DISCRETE_INPUT;
                                max = min + MAX_ANALOG_OUTPUT - 1;
                            }
                            break;
                        case edbDataClassifier.Discrete:
                            if (dDir == edbDataDirection.Input)
                            {
                                // Discrete inputs occupy 7-14.
                                min = MAX_ANALOG_INPUT;
                                max = min + MAX_DISCRETE_INPUT - 1;
                            }
                            else
                            {
                                // Discrete outputs start at 7 + 8 + 2 + 5 = 22 and run to the end
                                // of the table, so adding entries at the end widens this range.
                                min = MAX_ANALOG_INPUT + MAX_DISCRETE_INPUT + MAX_ANALOG_OUTPUT + MAX_FREQUENCY_OUTPUT;
                                max = _ioInfo.Length - 1;
                            }
                            break;
                        case edbDataClassifier.Frequency:
                            // There are no frequency inputs on this device; the -1 range makes
                            // every index fail.
                            if (dDir == edbDataDirection.Input)
                                min = max = -1;
                            else
                            {
                                // Frequency outputs occupy 17-21.
                                min = MAX_ANALOG_INPUT + MAX_DISCRETE_INPUT + MAX_ANALOG_OUTPUT;
                                max = min + MAX_FREQUENCY_OUTPUT - 1;
                            }
                            break;
                        default:
                            min = max = -1;
                            break;
                    }
                    // Only frequency inputs and unknown classes leave min below zero, so this test
                    // rejects them before any index is worked out.
                    if (min >= 0 && max >= min)
                    {
                        // Example: discrete input index 3 gives min 7, arrayUB 8, result 10; index
                        // 8 is out of range and returns -1.
                        int arrayUB = max - min + 1;
                        // arrayUB is the block length, so an index equal to it or above falls
                        // through to -1.
                        if (arrayIndex < arrayUB)
                            return min + arrayIndex;
                    }
                }
                return -1;
            }
           
            /// <summary>
            /// Boundaries follow the discrete-output block of _ioInfo: 0-3 valves, 4-8 solenoids,
            /// 9-12 relays, 13-19 telemetry, 20-31 LEDs.
            /// </summary>
            internal static edbDiscreteOutputClass _getDOClass(int arrayIndex)
            {
                // 4 Valves, 5 Solenoids, 4 Relays, 7 External Telemetry, 8 LED
                if (arrayIndex >= 0 && arrayIndex < MAX_DISCRETE_OUTPUT)
                {
                    // Example: index 10 is not below 9 but is below 13, so it is a relay. Index 32
                    // or more, or any negative index, gives Unknown.
                    if (arrayIndex < 4)
                        return edbDiscreteOutputClass.Valve;
                    else if (arrayIndex < 4 + 5)
                        return edbDiscreteOutputClass.Solenoid;
                    else if (arrayIndex < 4 + 5 + 4)
                        return edbDiscreteOutputClass.Relay;
                    else if (arrayIndex < 4 + 5 + 4 + 7)
                        return edbDiscreteOutputClass.Telemetry;
                    else return edbDiscreteOutputClass.LED;
                }
                return edbDiscreteOutputClass.Unknown;
            }

            /// <summary>
            /// Builds the absolute terminal table once, then recomputes whether any mapped analog
            /// input is an H2S sensor on every call.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // Each section is fetched with an as-cast, so a missing section gives null. ains
                // is used on every call; the other four are used only while the terminals are
                // first built.
                ICE.Types.Interfaces.IAnalogIns ains = this.App[SectionCode.Setup_Analog_Input] as ICE.Types.Interfaces.IAnalogIns;
                ICE.Types.Interfaces.IAnalogOuts aos = this.App[SectionCode.Setup_Analog_Output] as ICE.Types.Interfaces.IAnalogOuts;
                ICE.Types.Interfaces.IDiscreteIns dins = this.App[SectionCode.Setup_Discrete_Input] as ICE.Types.Interfaces.IDiscreteIns;
                ICE.Types.Interfaces.IDiscreteOuts dos = this.App[SectionCode.Setup_Discrete_Output] as ICE.Types.Interfaces.IDiscreteOuts;
                // The frequency-output section is requested through the IAnalogOuts interface, and
                // its AnalogOutputs array supplies terminals 17-21.
                ICE.Types.Interfaces.IAnalogOuts fos = this.App[SectionCode.Setup_Frequency_Output] as ICE.Types.Interfaces.IAnalogOuts;

                // Terminals are built only on the first call; the handler objects are fetched
                // once, so the other sections must exist before the first XRef.
                if (terminals == null)
                {
                    // Slot order must match _ioInfo and _findAbsIndex: AI, DI, AO, FO, DO.
                    int slot = 0;
                    // One wrapper slot per table entry (50), so terminals[i] always pairs with
                    // _ioInfo[i].
                    terminals = new IOChannel[_ioInfo.Length];
                    // Analog Input!!!!!!!!!!!!!!!
                    for (int i = 0; i < MAX_ANALOG_INPUT; i++)
                    {
                        // slot equals the absolute table index, which gives the IOChannel the same
                        // index for its Direction and Source lookups.
                        terminals[slot] = new IOChannel(ains.AnalogInputs.GetAbsItem(i), slot);
                        slot++;
                    }
                    // Discrete Input!!!!!!!!!!!!!!
                    for (int i = 0; i < MAX_DISCRETE_INPUT; i++)
                    {
                        terminals[slot] = new IOChannel(dins.DiscreteInputs.GetAbsItem(i), slot);
                        slot++;
                    }
                    // Analog Output!!!!!!!!!!!!!!!
                    for (int i = 0; i < MAX_ANALOG_OUTPUT; i++)
                    {
                        terminals[slot] = new IOChannel(aos.AnalogOutputs.GetAbsItem(i), slot);
                        slot++;
                    }
                    // Frequency Output!!!!!!!!!!!!!
                    for (int i = 0; i < MAX_FREQUENCY_OUTPUT; i++)
                    {
                        terminals[slot] = new IOChannel(fos.AnalogOutputs.GetAbsItem(i), slot);
                        slot++;
                    }
                    // Discrete Output!!!!!!!!!!!!!!!
                    for (int i = 0; i < MAX_DISCRETE_OUTPUT && slot < terminals.Length; i++)
                    {
                        // The slot bound in the loop stops when all 50 table entries are filled.
                        // The table has 28 discrete-output entries, so discrete outputs 0-27
                        // receive terminals.
                        terminals[slot] = new IOChannel(dos.DiscreteOutputs.GetAbsItem(i), slot);
                        slot++;
                    }
                }

                List<int> list = new List<int>();
                list.Clear();
                // Candidate analog inputs: fixed channels 0-2 plus each of the four shared input
                // channels currently set to analog.
                list.Add(0);
                list.Add(1);
                list.Add(2);
                // Each of the four input-side flex records adds analog slot i + 3 while it is set
                // to analog. For example, record 2 adds slot 5.
                for (int i = 0; i < MAX_FLEXIO_CHANNELS / 2; i++)
                    if (items[i].IOType == edbDataClassifier.Analog)
                        list.Add(i + 3);

                // HasStepper is reset first so switching a sensor away from H2S clears it.
                this.hasStepper = false;
                // DiscreteOuts.XRef reads HasStepper, so this section must be cross-referenced
                // before that one for the discrete-output map to reflect the current sensors.
                for (int i = 0; i < list.Count; i++)
                {
                    // GetAbsItem takes the absolute slot, so it reaches inputs that may be hidden
                    // from the flex map.
                    IAnalogIn ai = ains.AnalogInputs.GetAbsItem(list[i]);
                    if (ai.SensorClass == edbSensorClass.H2S)
                    {
                        hasStepper = true;
                        break;
                    }
                }
            }
            /// <summary>
            /// Holds the value computed by the latest XRef; it is false before the first call.
            /// </summary>
            public bool HasStepper { get { return this.hasStepper; } }

            /// <summary>
            /// Only channel IDs that belong to a flex record can be toggled; others are ignored
            /// without error.
            /// </summary>
            public void ToggleIOType(int ioChannelID)
            {
                Record dt = _getFlexRecord(ioChannelID);
                if (dt != null)
                {
                    dt.Toggle();
                    // App.Update propagates the change so dependent sections can rebuild their
                    // flex maps through XRef.
                    this.App.Update(this);
                }
            }

            /// <summary>
            /// Indexer throws a null reference if called before the first XRef has built the
            /// terminals table.
            /// </summary>
            public IIOChannel this[int ioChannelID]
            {
                get
                {
                    // Any ID from 0 to 49 is accepted. IDs outside that range return null instead
                    // of throwing.
                    if (ioChannelID >= 0 && ioChannelID < terminals.Length)
                    {
                        Record dt = _getFlexRecord(ioChannelID);
                        // A shared channel resolves to the terminal of its current type, so IDs 3
                        // and 7 both return AI 3 while record 0 is analog and DI 7 while it is
                        // discrete.
                        return dt == null ? terminals[ioChannelID] : terminals[dt.TerminalIndex];
                    }
                    // A negative or too-large channel ID yields null, so callers such as the XRef
                    // methods of the I/O sections must pass IDs within the table.
                    return null;
                }
            }
            private Record _getFlexRecord(int ioChannelID)
            {
                // Both terminal ranges of a shared channel map to the same record: AI 3-6 and DI
                // 7-10 share records 0-3; FO 17-21 and DO 26-30 share records 4-8.
                if (ioChannelID >= 3 && ioChannelID <= 6)
                    return items[ioChannelID - 3];
                else if (ioChannelID >= 7 && ioChannelID <= 10)
                    return items[ioChannelID - 7];
                else if (ioChannelID >= 17 && ioChannelID <= 21)
                    return items[ioChannelID - 17 + MAX_FLEXIO_CHANNELS / 2];
                else if (ioChannelID >= 26 && ioChannelID <= 30)
                    return items[ioChannelID - 26 + MAX_FLEXIO_CHANNELS / 2];
                else
                    return null;
            }

            #endregion

        }

        #endregion

        /// <summary>
        /// Analog output section
        /// </summary>
        [InhibitEditorPage]
        private class AnalogOuts : DeviceSection, IAnalogOuts
        {
            /// <summary>
            /// 4 + 2 * 76 = 156 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_ANALOG_OUTPUT * Record.Sz;

            #region IAnalogOuts

            /// <summary>
            /// Both analog output records are declared here; this section sets no flex map.
            /// </summary>
            [ObjectID((ushort)SectionCode.Setup_Analog_Output)]
            [DeviceArray(typeof(Record), MAX_ANALOG_OUTPUT, true, false, false), InheritLvlUp]
            DTArray<IAnalogOut> items;
            /// <summary>
            /// The record count is ignored, and the full 156 bytes are always transferred.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            public TDeviceArray<IAnalogOut> AnalogOutputs
            {
                get { return this.items; }
            }

            #endregion

            public AnalogOuts(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Analog_Output, SectionCode.Setup_Analog_Output, 11, 0)
            {
            }

            /// <summary>
            /// Analog output record: a name, a linear scaling with a derived factor, a source
            /// variable key, a valid byte and a tracking mode.
            /// </summary>
            private class Record : DeviceObject, IAnalogOut
            {
                /// <summary>
                /// Fixed byte size of one analog output record. It is also used for the section
                /// size.
                /// </summary>
                internal const int Sz = 76;
                // Attributes
                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                [ObjectID((ushort)edbFieldCode.InputZero)]
                private DTSingle inputZero;
                [ObjectID((ushort)edbFieldCode.InputSpan)]
                private DTSingle inputSpan;
                [ObjectID((ushort)edbFieldCode.OutputZero)]
                private DTSingle outputZero;
                [ObjectID((ushort)edbFieldCode.OutputSpan)]
                private DTSingle outputSpan;
                /// <summary>
                /// Input * factor + b. This is calculated parameter for node speed
                /// </summary>
                private DTSingle factor;
                /// <summary>
                /// va is the variable attribute that feeds this output. It is exposed through the
                /// Va property, which copies values in with Translate.
                /// </summary>
                private DTVariableAttribute va;
                /// <summary>
                /// Stored byte that has no public accessor here. It is still serialized with the
                /// record.
                /// </summary>
                private DTByte valid;
                /// <summary>
                /// Tracking mode, exposed through Mode. Its object id is 6.
                /// </summary>
                [ObjectID(6)]
                private DTEnum<edbAOTrackMode> mode;

                #region IAnalogOut Members

                /// <summary>
                /// Plain pass-through of the stored tracking mode, with no validation.
                /// </summary>
                public edbAOTrackMode Mode
                {
                    get { return this.mode.Value; }
                    set { this.mode.Value = value; }
                }

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public float InputZero
                {
                    get { return this.inputZero.Value; }
                    set { this.inputZero.Value = value; calcFactor(this); }
                }

                public float InputSpan
                {
                    get { return this.inputSpan.Value; }
                    set { this.inputSpan.Value = value; calcFactor(this); }
                }

                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set { outputZero.Value = value; calcFactor(this); }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set { outputSpan.Value = value; calcFactor(this); }
                }

                public IVariableAttribute Va
                {
                    get { return va; }
                    // Translate copies the given attribute into the existing field instead of
                    // replacing it, so the stored object reference never changes.
                    set { va.Translate(value); }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // Defaults scale 0-100 input onto 0-1 output, giving factor from those four
                    // values before any user edit.
                    this.name.Value = pIObj.App.GetDefaultName(idx, edbDataClassifier.Analog, edbDataDirection.Output);
                    inputZero.Value = 0.0f;
                    inputSpan.Value = 100.0f;
                    outputZero.Value = 0.0f;
                    outputSpan.Value = 1.0f;
                    // The factor is computed straight away, so a new record already has a factor
                    // that matches its four default scaling values.
                    calcFactor(this);
                }

                #region Device Object implementation

                /// <summary>
                /// Uses localized text 76 as the fallback caption. For example, Ordinal 0 with no
                /// name gives text 76 followed by "#1".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return string.IsNullOrEmpty(s) ? string.Format("{0} #{1}",
                            Language.Name(76, base.App), Ordinal + 1) : s;
                    }
                }

                /// <summary>
                /// Runs the base validation before refreshing the factor, in the same way as the
                /// analog input record.
                /// </summary>
                public override void Validate()
                {
                    base.Validate();
                    calcFactor(this);
                }

                /// <summary>
                /// Validate after reading recomputes factor from the stored scaling values.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);
                    this.Validate();
                }

                /// <summary>
                /// Recomputing before base.Write keeps the stored factor tied to the four scaling
                /// values, even if they were changed without going through the setters.
                /// </summary>
                public override void Write(Stream stream)
                {
                    calcFactor(this);
                    base.Write(stream);
                }
                #endregion

                /// <summary>
                /// Same scaling helper as the analog input record, applied to this record's own
                /// fields.
                /// </summary>
                private static void calcFactor(Record rec)
                {
                    rec.factor.Value = Misc.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
                }


                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Discrete input section
        /// </summary>
        [InhibitEditorPage]
        private class DiscreteIns : DeviceSection, IDiscreteIns
        {
            /// <summary>
            /// 4 + 8 * 52 = 420 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_DISCRETE_INPUT * Record.Sz;

            #region IDiscreteIns

            /// <summary>
            /// All eight records are declared; XRef sets which are visible through the flex map.
            /// </summary>
            [ObjectID((ushort)SectionCode.Setup_Discrete_Input)]
            [DeviceArray(typeof(Record), MAX_DISCRETE_INPUT, true, false, false),
            InheritLvlUp]
            private DTArray<IDiscreteIn> items;
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }

            public TDeviceArray<IDiscreteIn> DiscreteInputs
            {
                get { return this.items; }
            }

            /// <summary>
            /// The four shared channels appear as discrete inputs only while set to discrete; DI
            /// slots 4-7 are always present.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // Runs on a full cross-reference (null) or when the flex channel section changed.
                // Other changes leave the map as it is.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    List<int> mapping = new List<int>();
                    IApplicationIO ios = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
                    if (ios != null)
                    {
                        // ios[3] resolves to DI 7 while flex record 0 is discrete. In that case
                        // discrete input 0 is shown, and AnalogIns hides analog slot 3 at the same
                        // time.
                        if (ios[3].IOType == edbDataClassifier.Discrete)
                            mapping.Add(0);

                        if (ios[4].IOType == edbDataClassifier.Discrete)
                            mapping.Add(1);

                        if (ios[5].IOType == edbDataClassifier.Discrete)
                            mapping.Add(2);

                        if (ios[6].IOType == edbDataClassifier.Discrete)
                            mapping.Add(3);
                    }
                    else
                    {
                        // Without the channel section, all four shared inputs are shown as
                        // discrete. AnalogIns in the same situation shows only its three fixed
                        // analog inputs.
                        mapping.Add(0);
                        mapping.Add(1);
                        mapping.Add(2);
                        mapping.Add(3);
                    }
                    // Discrete inputs 4-7 are the telemetry inputs and are not shared, so they are
                    // always mapped.
                    mapping.Add(4);
                    mapping.Add(5);
                    mapping.Add(6);
                    mapping.Add(7);
                    // SetFlexMap goes through the DiscreteInputs property, which returns the same
                    // items array.
                    this.DiscreteInputs.SetFlexMap(mapping);
                }
            }
            #endregion

            public DiscreteIns(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Discrete_Input, SectionCode.Setup_Discrete_Input, 12, 0)
            {
            }

            /// <summary>
            /// Discrete input record: a name, an active sense state and three spare bytes.
            /// </summary>
            private class Record : DeviceObject, IDiscreteIn
            {
                /// <summary>
                /// Fixed byte size of one discrete input record.
                /// </summary>
                internal const int Sz = 52;
                // Attributes
                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                /// <summary>
                /// Sense state, checked by Validate against Open.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.SenseState)]
                private DTEnum<edbDiscreteActiveState> senseState;
                /// <summary>
                /// Three spare bytes, one byte each, that pad the record to its fixed size.
                /// </summary>
                [FieldSize(1, 3)]
                private DTBytes spare;

                #region IDiscreteIn Members
                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                /// <summary>
                /// State is a plain pass-through. Out-of-range values are corrected only when
                /// Validate runs.
                /// </summary>
                public edbDiscreteActiveState State
                {
                    get { return this.senseState.Value; }
                    set { this.senseState.Value = value; }
                }

                /// <summary>
                /// Hidden, fixed mode: the getter always reports Standard and the setter discards
                /// the value.
                /// </summary>
                [Browsable(false)]
                public edbInputDiscreteAction Mode
                {
                    get { return edbInputDiscreteAction.Standard; }
                    set { }
                }
                #endregion

                /// <summary>
                /// Default names come from the discrete-input block. For example, index 0 gives "DI
                /// #1" and index 4 gives "Telem In #1".
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    this.name.Value = pIObj.App.GetDefaultName(idx, edbDataClassifier.Discrete, edbDataDirection.Input);
                }

                #region Device Object members

                /// <summary>
                /// The fallback caption uses localized text 30 and a one-based number without a
                /// '#', for example "text 1" for Ordinal 0.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return (string.IsNullOrEmpty(s)) ? string.Format("{0} {1}", Language.Name(30, base.App), Ordinal + 1) : s;
                    }
                }

                public override void Validate()
                {
                    // Any state past Open is reset to Closed.
                    if (this.senseState.Value > edbDiscreteActiveState.Open)
                        this.senseState.Value = edbDiscreteActiveState.Closed;
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Discrete output section
        /// </summary>
        [InhibitEditorPage]
        private class DiscreteOuts : DeviceSection, IDiscreteOuts
        {
            /// <summary>
            /// 4 + 32 * 49 = 1572 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_DISCRETE_OUTPUT * Record.Sz;

            #region IDiscreteOuts

            /// <summary>
            /// All 32 discrete output records are declared here; XRef trims the visible set through
            /// the flex map.
            /// </summary>
            [ObjectID((ushort)SectionCode.Setup_Discrete_Output)]
            [DeviceArray(typeof(Record), MAX_DISCRETE_OUTPUT, true, false, false), InheritLvlUp]
            DTArray<IDiscreteOut> items;

            public TDeviceArray<IDiscreteOut> DiscreteOutputs
            {
                get { return this.items; }
            }

            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }
            /// <summary>
            /// Starts with all 32 discrete outputs and removes those that are not currently
            /// available.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilt on a full cross-reference or after a flex channel change, so a toggled
                // channel or a new H2S sensor changes which outputs are listed.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
                {
                    // The map starts with every output index 0-31 in order, and entries are then
                    // removed from it.
                    List<int> mapping = new List<int>();
                    for (int i = 0; i < MAX_DISCRETE_OUTPUT; i++)
                        mapping.Add(i);

                    // When the channel section is missing, the valve and shared-channel rules are
                    // skipped and only the fixed removals apply.
                    IApplicationIO ios = this.App[SectionCode.Setup_IOChannels] as IApplicationIO;
                    if (ios != null)
                    {
                        // With an H2S sensor present the four valve outputs (0-3) are removed from
                        // the map.
                        if (ios.HasStepper)
                        {
                            _removeDiscreteIndex(mapping, 0);
                            _removeDiscreteIndex(mapping, 1);
                            _removeDiscreteIndex(mapping, 2);
                            _removeDiscreteIndex(mapping, 3);
                        }
                        // Terminals 17-20 here are indexes into the I/O indexer; this check ties
                        // discrete outputs 4-7 to the type reported for those channels.
                        if (ios[17].IOType != edbDataClassifier.Discrete)
                            _removeDiscreteIndex(mapping, 4);

                        // ios[18] resolves through flex record 5. It reports discrete only while
                        // that record points at its solenoid terminal, which keeps discrete output
                        // 5 listed.
                        if (ios[18].IOType != edbDataClassifier.Discrete)
                            _removeDiscreteIndex(mapping, 5);

                        if (ios[19].IOType != edbDataClassifier.Discrete)
                            _removeDiscreteIndex(mapping, 6);

                        if (ios[20].IOType != edbDataClassifier.Discrete)
                            _removeDiscreteIndex(mapping, 7);
                    }

                    // Telemetry
                    _removeDiscreteIndex(mapping, 20);
                    // Indexes 20-23 are removed whatever the channel settings, after the
                    // conditional removals.
                    _removeDiscreteIndex(mapping, 21);
                    _removeDiscreteIndex(mapping, 22);
                    _removeDiscreteIndex(mapping, 23);
                    // The trimmed list becomes the visible set. Missing indexes are hidden from
                    // editors, but their records remain in the array.
                    this.items.SetFlexMap(mapping);
                }
            }


            /// <summary>
            /// Removes the first occurrence only; a missing index leaves the list unchanged, so
            /// repeated removals are harmless.
            /// </summary>
            private static void _removeDiscreteIndex(List<int> fMap, int indexOfDiscrete)
            {
                // Linear search by value, not by position. This matters because earlier removals
                // shift the positions of the later entries.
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

            public DiscreteOuts(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Discrete_Output, SectionCode.Setup_Discrete_Output, 13, 0)
            {
            }

            /// <summary>
            /// Discrete output record: a name and an active state.
            /// </summary>
            private class Record : DeviceObject, IDiscreteOut
            {
                /// <summary>
                /// Fixed byte size of one discrete output record.
                /// </summary>
                internal const int Sz = 49;
                // Attributes
                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                /// <summary>
                /// Active state of the output, exposed as State. Its object id is 9.
                /// </summary>
                [ObjectID(9)]
                private DTEnum<edbDiscreteOutputActiveState> data;

                #region IDiscreteOut Members

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                /// <summary>
                /// Plain pass-through. Unlike the discrete input record, there is no Validate
                /// override to correct the stored value.
                /// </summary>
                public edbDiscreteOutputActiveState State
                {
                    get { return data.Value; }
                    set { data.Value = value; }
                }

                #endregion

                /// <summary>
                /// Default names come from the discrete-output block. For example, index 0 gives
                /// "Valve #1", index 4 gives "Solenoid #1" and index 9 gives "Relay #1".
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    this.name.Value = pIObj.App.GetDefaultName(idx, edbDataClassifier.Discrete, edbDataDirection.Output);
                    // New outputs default to Energized as their active state.
                    data.Value = edbDiscreteOutputActiveState.Energized;
                }

                #region Device Object members

                /// <summary>
                /// With an empty name, ObjectName uses the base class caption, while ToString
                /// builds its own caption from localized text 32.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return (string.IsNullOrEmpty(s)) ? base.ObjectName : s;
                    }
                }
                #endregion

                /// <summary>
                /// ToString may therefore show different text from ObjectName when the name is
                /// empty.
                /// </summary>
                public override string ToString()
                {
                    string s = Name;
                    return string.IsNullOrEmpty(s) ? string.Format("{0} {1}", Language.Name(32, App), Ordinal + 1) : s;
                }
            }
        }

        /// <summary>
        /// Frequency output section
        /// </summary>
        [InhibitEditorPage]
        private class FrequencyOuts : DeviceSection, IFrequencyOuts
        {
            /// <summary>
            /// 4 + 5 * 76 = 384 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_FREQUENCY_OUTPUT * Record.Sz;

            #region IFrequencyOuts

            /// <summary>
            /// Five frequency output records, all declared here.
            /// </summary>
            [ObjectID((ushort)SectionCode.Setup_Frequency_Output)]
            [DeviceArray(typeof(Record), MAX_FREQUENCY_OUTPUT, true, false, false), InheritLvlUp]
            DTArray<IFrequencyOut> items;
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            public TDeviceArray<IFrequencyOut> FrequencyOutputs
            {
                get { return this.items; }
            }

            #endregion

            public FrequencyOuts(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Frequency_Output, SectionCode.Setup_Frequency_Output, 15, 0)
            {
            }

            /// <summary>
            /// Same field layout and size as the analog output record: a name, scaling, factor,
            /// variable key, valid byte and mode.
            /// </summary>
            private class Record : DeviceObject, IFrequencyOut
            {
                /// <summary>
                /// Fixed record size in bytes.
                /// </summary>
                internal const int Sz = 76;
                // Attributes
                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                [ObjectID((ushort)edbFieldCode.InputZero)]
                private DTSingle inputZero;
                [ObjectID((ushort)edbFieldCode.InputSpan)]
                private DTSingle inputSpan;
                [ObjectID((ushort)edbFieldCode.OutputZero)]
                private DTSingle outputZero;
                [ObjectID((ushort)edbFieldCode.OutputSpan)]
                private DTSingle outputSpan;
                /// <summary>
                /// Input * factor + b. This is calculated parameter for node speed
                /// </summary>
                private DTSingle factor;
                private DTVariableAttribute va;
                private DTByte valid;
                [ObjectID(6)]
                private DTEnum<edbAOTrackMode> mode;

                #region IFrequencyOut Members

                public edbAOTrackMode Mode
                {
                    get { return this.mode.Value; }
                    set { this.mode.Value = value; }
                }

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public float InputZero
                {
                    get { return this.inputZero.Value; }
                    set { this.inputZero.Value = value; calcFactor(this); }
                }

                public float InputSpan
                {
                    get { return this.inputSpan.Value; }
                    set { this.inputSpan.Value = value; calcFactor(this); }
                }

                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set { outputZero.Value = value; calcFactor(this); }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set { outputSpan.Value = value; calcFactor(this); }
                }

                public IVariableAttribute Va
                {
                    get { return va; }
                    set { va.Translate(value); }
                }
                /// <summary>
                /// Hidden, and always 0. Setting a PWM frequency has no effect.
                /// </summary>
                [Browsable(false)]
                public float PWMFrequency
                {
                    get { return 0.0f; }
                    set
                    {
                    }
                }
                /// <summary>
                /// Works out no prescaler or period: all outputs are zero and the achieved
                /// frequency returned is 0 for any target.
                /// </summary>
                public float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency)
                {
                    // The chained assignment sets Period to 0 first, then both prescaler bytes
                    // from that zero.
                    PRS1 = PRS0 = (byte)(Period = 0);
                    return 0.0F;
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    this.name.Value = pIObj.App.GetDefaultName(idx, edbDataClassifier.Analog, edbDataDirection.Output);
                    inputZero.Value = 0.0f;
                    inputSpan.Value = 100.0f;
                    outputZero.Value = 0.0f;
                    outputSpan.Value = 1.0f;
                    // The factor is derived from the four default scaling values, so a new record
                    // is consistent before any edit.
                    calcFactor(this);
                }

                #region Device Object implementation

                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return string.IsNullOrEmpty(s) ? string.Format("{0} #{1}",
                            Language.Name(78, App), Ordinal + 1) : s;
                    }
                }

                public override void Validate()
                {
                    base.Validate();
                    calcFactor(this);
                }

                /// <summary>
                /// Read calls Validate, which recomputes the factor from the scaling values just
                /// loaded.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);
                    Validate();
                }

                /// <summary>
                /// Refreshing the factor before writing keeps the stored factor in step with the
                /// four values.
                /// </summary>
                public override void Write(Stream stream)
                {
                    calcFactor(this);
                    base.Write(stream);
                }
                #endregion

                private static void calcFactor(Record rec)
                {
                    rec.factor.Value = Misc.CalculateFactor(rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value, rec.outputSpan.Value);
                }


                public override string ToString()
                {
                    return ObjectName;
                }
            }
        }

        private class EventMonitors : DeviceSection, IMonitoredEvents
        {
            /// <summary>
            /// The constant covers all 32 generators. AccessSize uses the actual count instead.
            /// </summary>
            internal const int Sz = 4 + MAX_MONITORED_EVENTS * DeviceEvents.Generator.Sz;

            #region IMonitoredEvents

            /// <summary>
            /// Array of DeviceEvents.Generator records holding up to MAX_MONITORED_EVENTS (32)
            /// entries.
            /// </summary>
            [DeviceArray(typeof(DeviceEvents.Generator), MAX_MONITORED_EVENTS, true, true, true)]
            private DTArray<ISystemEvent> items;
            /// <summary>
            /// Scales with the number of records. For example, 5 events take 4 + 5 *
            /// DeviceEvents.Generator.Sz bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * DeviceEvents.Generator.Sz);
            }

            public TDeviceArray<ISystemEvent> MonitoredEvents
            {
                get { return this.items; }
            }
            #endregion

            public EventMonitors(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Events_System, SectionCode.Setup_Events_System, 16, 0)
            {
            }
        }

        private class TimedEvents : DeviceSection, ITimedEventTables
        {
            #region Constants
            /// <summary>
            /// Two count bytes, one per table; AccessSize adds 4 bytes per event after this header.
            /// </summary>
            internal const int Header = 2;  // 1(Number TBL-0) + 1(Number TBL-1) : Max tables 2, items always 32
            internal const int Sz = 134;
            #endregion Constants

            #region Externals

            /// <summary>
            /// tblCounts stores one byte per table: how many consecutive events of the flat array
            /// belong to that table.
            /// </summary>
            [ObjectID((ushort)edbDataCode.TimedEvent_DataTables),
            FieldSize(1, MAX_TIMEDEVENT_TABLES)]
            private DTBytes tblCounts;

            /// <summary>
            /// Always contains 32 items
            /// </summary>
            [ObjectID((ushort)edbDataCode.TimedEvent_EventTable),
            DeviceArray(typeof(TimedEvent), MAX_TIMED_EVENTS, false, true, true)]
            private DTArray<ITimedEvent> events;

            /// <summary>
            /// Every table always contains 7+1=8 Groups
            /// </summary>
            [NonDeviceInfo,
            DeviceArray(typeof(Record), MAX_TIMEDEVENT_TABLES, false, true, true)]
            DTArray<ITimedEventTable> tables;

            #endregion Externals

            #region ITimedEvents

            /// <summary>
            /// tables is filled only by Read and used only by Write. The device side holds the flat
            /// events array together with tblCounts.
            /// </summary>
            public TDeviceArray<ITimedEventTable> Array
            {
                get { return tables; }
            }

            /// <summary>
            /// Builds a stand-alone table with ordinal -1 under the given parent. It is not added
            /// to the tables array.
            /// </summary>
            public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
            {
                return new Record(iObj, (int)edbDataCode.TimedEvent_EventTable, 0, -1, null);
            }

            #endregion ITimedEvents
            public TimedEvents(IDeviceApplication pIApp)
                : base(pIApp, (uint)edbDataCode.TimedEvent_EventTable, SectionCode.Setup_Events_Analysis, 25, 4)
            {
            }

            #region File IO

            /// <summary>
            /// Read from storage and into system memory
            /// </summary>
            /// <param name="stream"></param>
            public override void Read(Stream stream)
            {
                // Event count is read first so the array has the right length before events.Read
                // consumes the stream.
                this.events.Count = Serialization.ReadInt32(stream);

                // Data must be read from file into memory
                this.tblCounts.Read(stream);
                // Events are read after tblCounts, so the loop that rebuilds the tables has both
                // the counts and the flat event list.
                this.events.Read(stream);

                // Have tables parse the events
                tables.Clear();
                // loIndex walks the flat event array, and each table consumes its count of events
                // starting there.
                int loIndex = 0;
                // Tables are rebuilt from the counts; a count of 0 or above MAX_TIMED_EVENTS
                // is skipped without advancing loIndex, so the next table starts reading at the
                // same event position.
                for (int i = 0; i < this.tblCounts.Length; i++)
                {
                    if (tblCounts[i] > 0 && tblCounts[i] <= MAX_TIMED_EVENTS)
                    {
                        // Using tables.Count as the index gives the rebuilt tables consecutive
                        // ordinals, even when a count is skipped.
                        Record r = new Record(this, -1, 0, this.tables.Count, null);
                        // Example: counts 5 and 3 give table 0 events 0-4 and table 1 events 5-7,
                        // with loIndex ending at 8.
                        loIndex = r.ConsumeItems(tblCounts[i], loIndex, events);
                        this.tables.AddItem(r);
                    }
                }
            }
            /// <summary>
            ///  Write to storage from  system memory
            /// </summary>
            /// <param name="stream"></param>
            public override void Write(Stream stream)
            {
                // At most two tables are written, and the combined event count is capped at
                // MAX_TIMED_EVENTS; events past the cap are dropped.
                int nTables = Math.Min(this.tables.Count, MAX_TIMEDEVENT_TABLES);

                // j is declared outside the loop so the zeroing loop that follows resumes at the
                // first table that was not written.
                int j = 0;
                // The flat array is rebuilt from scratch from the tables on every write.
                this.events.Clear();
                // The loop stops early once 32 events are collected. Any remaining tables then get
                // a count of 0 from the zeroing loop.
                for (; j < nTables && this.events.Count < MAX_TIMED_EVENTS; j++)
                {
                    // tblCounts records how many of the table's events were actually written.
                    int firstEvent = this.events.Count;
                    // Write body
                    ITimedEvent[] items = tables[j].Array.ToArray();
                    // Events are appended table by table in array order, so Read later splits them
                    // back by count.
                    for (int i = 0; i < items.Length && this.events.Count < MAX_TIMED_EVENTS; i++)
                        this.events.AddItem(items[i]);
                    // Example: with 30 events in table 0 and 10 in table 1, the counts written are
                    // 30 and 2, for a total of 32.
                    this.tblCounts[j] = (byte)(this.events.Count - firstEvent);
                }
                // Unused table slots are zeroed so Read skips them.
                for (; j < tblCounts.Length; j++)
                    tblCounts[j] = 0;

                // Write order (count, table counts, events) must match Read.
                Serialization.Write(this.events.Count, stream);
                // Table counts go after the total and before the events, which is the order Read
                // expects.
                this.tblCounts.Write(stream);
                this.events.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                // Computed in long before the ushort cast; a result above 65535 wraps.
                return (ushort)((long)Header + (long)recordCount * TimedEvent.Sz);
            }

            #endregion

            /// <summary>
            /// Orders timed events by Ticks. The generic and non-generic versions rank events the
            /// same way.
            /// </summary>
            private class evtCompare : IComparer<ITimedEvent>, System.Collections.IComparer
            {

                #region IComparer<ITimedEvent> Members
                /// <summary>
                /// Nulls sort after all events; non-null events sort ascending by Ticks.
                /// </summary>
                public int Compare(ITimedEvent x, ITimedEvent y)
                {
                    if (x == null && y == null) return 0;
                    else if (x == null && y != null) return 1;
                    else if (x != null && y == null) return -1;
                    else if (x.Ticks < y.Ticks) return -1;
                    else if (x.Ticks > y.Ticks) return 1;
                    else return 0;
                }

                #endregion

                #region IComparer Members
                /// <summary>
                /// Casts both arguments to ITimedEvent, so any other non-null object type throws an
                /// invalid cast.
                /// </summary>
                public int Compare(object e1, object e2)
                {
                    if (e1 == null && e2 == null) return 0;
                    else if (e1 == null && e2 != null) return 1;
                    else if (e1 != null && e2 == null) return -1;
                    else if (((ITimedEvent)e1).Ticks == ((ITimedEvent)e2).Ticks)
                        return 0;
                    else return ((ITimedEvent)e1).Ticks < ((ITimedEvent)e2).Ticks ? -1 : 1;
                }
                #endregion
            }

            #region Implementation
            /// <summary>
            /// One timed event: a trace byte, an event code and a tick time. Through MorphedObject
            /// it shows a sensor view or a non-sensor view.
            /// </summary>
            private class TimedEvent : DeviceObject, ITimedEvent, IDeviceMorph
            {
                #region Constants
                /// <summary>
                /// Declared with new, so it hides the base Sz for code that names TimedEvent.Sz,
                /// including AccessSize.
                /// </summary>
                internal new const uint Sz = 4;
                #endregion Constants
                #region Externals

                /// <summary>
                /// The fields are protected so that the nested MiscRecord and SensorRecord wrappers
                /// can read and set them.
                /// </summary>
                protected DTByte traceIndex;
                protected DTByte code;
                protected DTAnalysisTicks ticks;

                #endregion Externals
                #region ITimedEvent Members

                /// <summary>
                /// Code is one of Generic or State codes
                /// </summary>
                public virtual byte Code
                {
                    get { return code.Value; }
                    set { code.Value = value; }
                }

                /// <summary>
                /// Text view of the tick field, with the same object id as Ticks. Text is parsed
                /// with Translate rather than assigned directly.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.EventTicks)]
                public string TicksText
                {
                    get { return ticks.ToString(); }
                    set { ticks.Translate(value); }
                }

                /// <summary>
                /// Example: setting 9 stores 0xFF and reads back -1, while setting 3 stores 3 and
                /// reads back 3.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.EventSensorIndex)]
                public int SensorIndex
                {
                    get
                    {
                        return _convertTraceIndexToInt32(traceIndex.Value);
                    }
                    set
                    {
                        traceIndex.Value = _convertTraceIndexToByte(value);
                    }
                }

                /// <summary>
                /// Raw tick value, hidden from the property grid. TicksText is the editable form.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.EventTicks), Browsable(false)]
                public ushort Ticks
                {
                    get { return ticks.Value; }
                    set { ticks.Value = value; }
                }

                /// <summary>
                /// No validity check is done; every event reports valid.
                /// </summary>
                public bool IsValid
                {
                    get { return true; }
                }

                #endregion

                /// <summary>
                /// This overload casts traceIndex straight to a byte without range conversion. For
                /// example, -1 becomes 0xFF, which then reads back as -1.
                /// </summary>
                public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, int traceIndex, byte pCode, ushort pTm)
                    : base(pIObj, -1, ofs, idx, null)
                {
                    this.traceIndex.Value = (byte)traceIndex;
                    this.code.Value = pCode;
                    ticks.Value = pTm;
                }

                /// <summary>
                /// Copies from another event. Its sensor index goes through
                /// _convertTraceIndexToByte, so out-of-range indexes become 0xFF.
                /// </summary>
                public TimedEvent(IDeviceObject pIObj, uint ofs, int idx, ITimedEvent tEvent)
                    : base(pIObj, -1, ofs, idx, null)
                {
                    this.traceIndex.Value = _convertTraceIndexToByte(tEvent.SensorIndex);
                    this.code.Value = tEvent.Code;
                    ticks.Value = tEvent.Ticks;
                }
                /// <summary>
                /// Default constructor, this one must be recognized by the serializer
                /// That means, it must be one of the constructors coded into the serializer
                /// </summary>
                /// <param name="pIObj"></param>
                /// <param name="objId"></param>
                /// <param name="ofs"></param>
                /// <param name="idx"></param>
                /// <param name="fi"></param>
                public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }
                /// <summary>
                /// Builds a wrapper placed at the same parent, object id, byte offset and ordinal
                /// as rec. MiscRecord and SensorRecord use it.
                /// </summary>
                protected TimedEvent(TimedEvent rec) : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null) { }

                private static byte _convertTraceIndexToByte(int tIndex)
                {
                    // Indexes outside 0-6 are stored as 0xFF, which reads back as -1.
                    return (byte)((tIndex >= 0 && tIndex < MAX_ANALOG_INPUT) ? tIndex : 0xFF);
                }
                private static int _convertTraceIndexToInt32(byte tIndex)
                {
                    // Literal 7 equals MAX_ANALOG_INPUT; bytes 7-255 read back as -1 (not tied to
                    // a sensor).
                    int result = (tIndex < 7) ? tIndex : -1;
                    return result;
                }
                #region IDeviceMorph Members

                public object MorphedObject
                {
                    get
                    {
                        // Events tied to a sensor and those that are not expose different editor
                        // wrappers for Code.
                        return (traceIndex.Value < MAX_ANALOG_INPUT) ?
                            (object)new SensorRecord(this) : (object)new MiscRecord(this);
                    }
                }
                #endregion

                /// <summary>
                /// Non-sensor view. It overrides Code only to attach the EventCode object id for
                /// editing.
                /// </summary>
                private class MiscRecord : TimedEvent
                {

                    #region IGenerator<generic code> Members

                    [ ObjectID((ushort)edbFieldCode.EventCode)]
                    public override byte Code
                    {
                        get { return code.Value; }
                        set { code.Value = value; }
                    }
                    #endregion
                    public MiscRecord(Rev1_0.TimedEvents.TimedEvent rec) : base(rec) { }
                }
                /// <summary>
                /// Sensor view. It also overrides Code with the EventCode object id; the two views
                /// differ only in type.
                /// </summary>
                private class SensorRecord : TimedEvent, ITimedEvent, IDeviceObject
                {

                    #region IGenerator<generic code> Members
                    [ObjectID((ushort)edbFieldCode.EventCode)]
                    public override byte Code
                    {
                        get { return code.Value; }
                        set { code.Value = value; }
                    }
                    #endregion

                    public SensorRecord(Rev1_0.TimedEvents.TimedEvent rec) : base(rec) { }
                }
            }

            /// <summary>
            /// Bucket of events for one sensor slot inside a table, or for events with no sensor.
            /// </summary>
            private class TimedEventGroup : DeviceObject, ITimedEventsForSensor
            {
                /// <summary>
                /// Declared with length 0; the constructor then sets the count.
                /// </summary>
                [DeviceArray(typeof(TimedEvent), 0, false, true, true)]
                DTArray<ITimedEvent> items;

                #region ITimedEventsForSensor Members

                /// <summary>
                /// Reports the ordinal given at construction: 0-6 for sensor groups and 0xFF for
                /// the group of events with no sensor.
                /// </summary>
                [ObjectID((ushort)edbFieldCode.EventSensorIndex)]
                public int SensorIndex
                {
                    get { return Ordinal; }
                }

                /// <summary>
                /// The event list with object id 537. ConsumeItems clears it and refills it.
                /// </summary>
                [ObjectID(537)]
                public TDeviceArray<ITimedEvent> Array
                {
                    get { return items; }
                }

                /// <summary>
                /// Sorts in place: ascending Ticks, nulls last.
                /// </summary>
                public void Sort()
                {
                    items.Sort(new evtCompare());
                }

                /// <summary>
                /// Object id is the event table code, and the index becomes the ordinal that
                /// SensorIndex reports.
                /// </summary>
                public TimedEventGroup(IDeviceObject pIObj, uint ofs, int idx) :
                    base(pIObj, (int)edbDataCode.TimedEvent_EventTable, ofs, idx, null)
                {
                    // Count is preset to 32 items for each group.
                    this.items.Count = 32;
                }
                #endregion
            }

            /// <summary>
            /// Elements of this record array are based on number of tables configured
            /// Each table wraps the TimedEventGroups
            /// </summary>
            private class Record : DeviceObject, ITimedEventTable
            {
                /// <summary>
                /// Eight buckets: index 0 for events without a sensor, then one per analog input.
                /// </summary>
                private ITimedEventsForSensor[] groups;
                /// <summary>
                /// Table mapping to the eight sensor slots each uptio 32 items
                /// </summary>
                public ITimedEventsForSensor this[int sensorIndex]
                {
                    // Indexed by bucket, not by sensor number: [0] holds events with no sensor and
                    // [1] holds sensor 0. Indexes outside 0-7 throw.
                    get { return groups[sensorIndex]; }
                }

                /// <summary>
                /// Empty body; groups are sorted only through TimedEventGroup.Sort or
                /// GetSortedItems.
                /// </summary>
                public void SortByTime()
                {
                }

                /// <summary>
                /// Returns null. The table exposes its events through the indexer, Count and
                /// GetSortedItems instead.
                /// </summary>
                public TDeviceArray<ITimedEvent> Array
                {
                    get { return null; }
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // Group 0 collects events without a sensor; groups 1-7 hold sensors 0-6.
                    groups = new ITimedEventsForSensor[MAX_ANALOG_INPUT + 1];
                    // The third argument is the index argument, so group 0 receives 0xFF and group
                    // i receives sensor i - 1.
                    groups[0] = new TimedEventGroup(this, 0, 0xFF);
                    for (int i = 1; i < groups.Length; i++)
                        groups[i] = new TimedEventGroup(this, 0, i - 1);
                }
                /// <summary>
                /// Total across all eight buckets, so it equals the number of events consumed by
                /// the latest ConsumeItems.
                /// </summary>
                public int Count
                {
                    get
                    {
                        int result = 0;
                        for (int i = 0; i < this.groups.Length; i++)
                            result += this.groups[i].Array.Count;
                        return result;
                    }
                }
                /// <summary>
                /// Reads count events starting at absIndex and returns the index after the last, so
                /// successive tables read consecutive runs of the shared event array.
                /// </summary>
                public int ConsumeItems(int count, int absIndex, DTArray<ITimedEvent> events)
                {
                    // Buckets are emptied first, so consuming again replaces the table's contents
                    // instead of adding to them.
                    for (int i = 0; i < groups.Length; i++)
                        groups[i].Array.Clear();

                    for (int i = 0; i < count; i++)
                    {
                        // absIndex is not checked against the events length. The counts must not
                        // reach past the end of the flat array.
                        ITimedEvent evt = events[absIndex];
                        // SensorIndex -1 passes this check and would index groups[0] via -1 + 1,
                        // so events without a sensor also land in group 0.
                        if (evt.SensorIndex < MAX_ANALOG_INPUT)
                            groups[evt.SensorIndex + 1].Array.AddItem(evt);
                        else
                            groups[0].Array.AddItem(evt);
                        absIndex++;
                    }
                    return absIndex;
                }
                /// <summary>
                /// Merges the non-empty buckets into one list, then sorts it. Events are returned
                /// in time order, not bucket order.
                /// </summary>
                public ITimedEvent[] GetSortedItems()
                {
                    List<ITimedEvent> list = new List<ITimedEvent>();
                    for (int i = 0; i < groups.Length; i++)
                        if (groups[i].Array.Count > 0)
                            list.AddRange(groups[i].Array.ToArray());

                    // Groups are merged and sorted by Ticks, with any null entries last.
                    list.Sort(new evtCompare());
                    return list.ToArray();
                }
            }
            #endregion
        }

        /// <summary>
        /// Basic settings section: three advanced-control rows, each with an event list, a timeout
        /// and a control word.
        /// </summary>
        private class SystemBasics : DeviceSection, IAdvancedControls, IRowNaming
        {
            /// <summary>
            /// Three control records. Their fixed captions come from ObjectName and GetRowName.
            /// </summary>
            private const int maxRecords = 3;
            private DTInt32 version;
            /// <summary>
            /// Implementation for Advanced Controls, all of them are implemented thru the base class
            /// </summary>
            internal static int Sz = 52;
           
            /// <summary>
            /// Object id 230. Exactly maxRecords (3) records.
            /// </summary>
            [ObjectID(230), DeviceArray(typeof(Record), maxRecords, false, false, false),
            InheritLvlUp]
            private DTArray<IAdvancedControl> items;

            public TDeviceArray<IAdvancedControl> Array
            {
                get { return this.items; }
            }

            /// <summary>
            /// One advanced control: up to ten trap events, a timeout in ticks and a 32-bit control
            /// value that is cross-referenced to discrete outputs.
            /// </summary>
            public class Record : DeviceObject, IAdvancedControl
            {
                /// <summary>
                /// Length of the trap-event list in each control row.
                /// </summary>
                private const int max_events = 10;
                private const byte systickunit = 8;
                /// <summary>
                /// Fixed byte size of one control row.
                /// </summary>
                internal const int Sz = 16;

                /// <summary>
                /// Ten trap-only events. Validate sets every entry from the first invalid one
                /// onward to 0xFF.
                /// </summary>
                [DeviceArray(max_events, false, false, false)]
                DTArray<DeviceEvents.TrapOnly> events;
                /// <summary>
                /// Tick count that the Timeout property converts to and from a minutes string.
                /// </summary>
                DTUInt16 timeout;
                /// <summary>
                /// The CrossReference attribute ties this word to the discrete output section.
                /// </summary>
                [CrossReference(SectionCode.Setup_Discrete_Output)]
                DTUInt32 ctrl;

                #region IAdvancedControl implementations

                /// <summary>
                /// The getter returns an array built from the stored events. The setter copies
                /// values back element by element through _setEvents.
                /// </summary>
                public DeviceEvents.TrapOnly[] Events
                {
                    get { return this.events.ToArray(); }
                    set { _setEvents(this.events, value); }
                }
                /// <summary>
                /// The stored ticks are shown as minutes. Text set here goes through
                /// TicksToMinutesStringConverter.ToTicks.
                /// </summary>
                public string Timeout
                {
                    get { return TicksToMinutesStringConverter.ToMinutes(this.timeout.Value); }
                    set { this.timeout.Value = TicksToMinutesStringConverter.ToTicks(value); }
                }

                /// <summary>
                /// Raw control word, with no validation.
                /// </summary>
                public uint Control
                {
                    get { return this.ctrl.Value; }
                    set { this.ctrl.Value = value; }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region IDeviceObject implementations

                /// <summary>
                /// Rows 0-2 use localized texts 475-477. Any other ordinal falls back to the base
                /// ToString.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        switch (this.Ordinal)
                        {
                            case 0:
                                return Language.Name(475);
                            case 1:
                                return Language.Name(476);
                            case 2:
                                return Language.Name(477);
                            default:
                                return base.ToString();
                        }
                    }
                }

                public override void  Validate()
                {
                    // Events are scanned until the first index at or above MAX_MONITORED_EVENTS;
                    // from there on every entry is set to 0xFF, so the list ends at the first
                    // invalid entry.
                    int i = 0;
                    for (; i < this.events.Length; i++)
                        if (this.events[i].EventIndex >= MAX_MONITORED_EVENTS)
                            break;
                    for (; i < this.events.Length; i++)
                        events[i].EventIndex = 0xFF;
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }

                /// <summary>
                /// Copies only as many entries as both arrays hold; extra input is ignored and
                /// extra slots keep their old values.
                /// </summary>
                private static void _setEvents(DTArray<DeviceEvents.TrapOnly> array, DeviceEvents.TrapOnly[] value)
                {
                    int nItems = Math.Min(array.Length, value.Length);
                    for (int i = 0; i < nItems; i++)
                        array[i].Translate(value[i]);
                }
            }
            /// <summary>
            /// No extra setup. The three records come from the DeviceArray declaration.
            /// </summary>
            public SystemBasics(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Setup_Basic, SectionCode.Setup_Basic, 28, 0)
            { }
            /// <summary>
            /// Fixed size of 52 bytes whatever the record count.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)Sz; }

            #region IRowNaming Members

            /// <summary>
            /// Row captions 478-480 for rows 0-2, and text 244 for any other row.
            /// </summary>
            public string GetRowName(int index)
            {
                switch (index)
                {
                    case 0: return Language.Name(478);
                    case 1: return Language.Name(479);
                    case 2: return Language.Name(480);
                    default: return Language.Name(244);
                }
            }

            #endregion
         }

        /// <summary>
        /// Application Molecule pivot section
        /// </summary>
        private class MolecularPivots : DeviceSection, IPivotTable, IMoleComponentDictionary, IColumnNaming
        {
            #region Constants
            /// <summary>
            /// 32 component slots, equal to MAX_PIVOT_ITEMS, which sizes the items array.
            /// </summary>
            internal const int MaxRecords = 32;
            /// <summary>
            /// Header bytes before the first component record; AccessSize is hdrSz + records * 162.
            /// </summary>
            private const int hdrSz = 0x88;
            /// <summary>
            /// 0x88 + 32 * 162 = 136 + 5184 = 5320 bytes.
            /// </summary>
            internal const int Sz = hdrSz + MaxRecords * Record.Sz;

            /// <summary>
            /// Molar gas constant used in Write to derive the base-condition values.
            /// </summary>
            private const float rgas = 8.314472f;
            #endregion Constants
            #region IMoleComponentProperties
            /// <summary>
            /// Holds a reference to the calculator object and does no processing.
            /// </summary>
            public GasDataSet GasCalculator
            {
                get { return this.gs; }
                set { this.gs = value; }
            }

            /// <summary>
            /// Degrees Celcius
            /// </summary>
            [ObjectID((ushort)edbFieldCode.StandardTempK)]
            public float StandardTemp
            {
                // Stored in kelvin; the properties expose degrees Celsius, e.g. the default 288.15
                // K reads as 15 C.
                get { return this.standardTemperature.Value - 273.15F; }
                set { this.standardTemperature.Value = value + 273.15F; }
            }
            /// <summary>
            /// Same kelvin-to-Celsius conversion as StandardTemp. For example, setting 0 stores
            /// 273.15.
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BaseTempK)]
            public float BaseTemp
            {
                get { return baseTemperature.Value - 273.15F; }
                set { this.baseTemperature.Value = value + 273.15F; }
            }
            /// <summary>
            /// Base pressure is stored and returned unchanged, in the same units as the 101.325
            /// default set in the constructor.
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BasePressureKpa)]
            public float BasePress
            {
                get { return basePressure.Value; }
                set { this.basePressure.Value = value; }
            }
            /// <summary>
            /// Selects the base calculation. The constructor default is AGA5_Metric.
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BaseCalc)]
            public edbCalcBase BaseType
            {
                get { return baseCalc.Value; }
                set { this.baseCalc.Value = value; }
            }
            /// <summary>
            /// Property and field share object id 284, so edits made through either reach the same
            /// value.
            /// </summary>
            [ObjectID(284)]
            public float HCDP_BasePress
            {
                get { return this.hcdpPress.Value; }
                set { this.hcdpPress.Value = value; }
            }
            [ObjectID(285)]
            public edbMethod HDCP_Method
            {
                get { return hcdpMethod.Value; }
                set { this.hcdpMethod.Value = value; }
            }

            public TDeviceArray<IMoleComponentDictionaryItem> Properties
            {
                get { return this.items; }
            }

            /// <summary>
            /// Returns the four pivot column labels by position. Other indexes return null.
            /// </summary>
            public string GetColumnName(int index)
            {
                switch (index)
                {
                    case 0: return colName1.Value;
                    case 1: return colName2.Value;
                    case 2: return colName3.Value;
                    case 3: return colName4.Value;
                    default: return null;
                }
            }

            /// <summary>
            /// Indexes other than 0-3 are ignored without error.
            /// </summary>
            public void SetColumnName(int index, string str)
            {
                switch (index)
                {
                    case 0: colName1.Value = str; break;
                    case 1: colName2.Value = str; break;
                    case 2: colName3.Value = str; break;
                    case 3: colName4.Value = str; break;
                }
            }

            /// <summary>
            /// The as-cast gives null if the component array does not also implement the pivot-item
            /// array interface.
            /// </summary>
            public TDeviceArray<IPivotItem> PivotItems
            {
                get { return this.items as TDeviceArray<IPivotItem>; }
            }

            #endregion IMoleComponentProperties
            #region Externals

            private GasDataSet gs;

            /// <summary>
            /// Defaults 298.15
            /// </summary>
            [ObjectID((ushort)edbFieldCode.StandardTempK)]
            private DTSingle standardTemperature;
            /// <summary>
            /// Defaults 288.15 K
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BaseTempK)]
            private DTSingle baseTemperature;
            /// <summary>
            /// Defaults 101.325 kPa
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BasePressureKpa)]
            private DTSingle basePressure;
            /// <summary>
            /// The four derived values in this group are written only by Write, from the base
            /// temperature, base pressure and standard temperature.
            /// </summary>
            private DTSingle zAirAtPbTb;
            private DTSingle idealMolarVolAtPbTb;
            private DTSingle deltaHforLiquidWater;
            private DTSingle heatOfVaporizationOfWater;
            /// <summary>
            /// AGA5
            /// </summary>
            [ObjectID((ushort)edbFieldCode.BaseCalc)]
            private DTEnum<edbCalcBase> baseCalc;
            /// <summary>
            /// Method used for the dew point calculation. The constructor default is Peng_Robinson.
            /// </summary>
            [ObjectID(285)]
            private DTEnum<edbMethod> hcdpMethod;
            /// <summary>
            /// Two spare bytes that keep the fields after them at their offsets.
            /// </summary>
            [FieldSize(1, 2)]
            private DTBytes spare;
            [ObjectID(284)]
            private DTSingle hcdpPress;   // value of pressure where exceedance occurs e.g. psi, kPa ...
            /// <summary>
            /// Four column labels, each MAX_LABEL_CHARS (12) long. The constructor sets each to
            /// "Undefined".
            /// </summary>
            [FieldSize(2, MAX_LABEL_CHARS)]
            private DTANSIString colName1, colName2, colName3, colName4;
            /// <summary>
            /// Object id 251, matching the id passed to the section base. There are 32 component
            /// slots.
            /// </summary>
            [ObjectID(251),
            DeviceArray(typeof(Record), MAX_PIVOT_ITEMS, false, true, true)]
            private DTArray<IMoleComponentDictionaryItem> items;

            /// <summary>
            /// One gas component: name, description, global id, molar and heating properties, four
            /// free constants and equation-of-state parameters.
            /// </summary>
            public class Record : DeviceObject, IMoleComponentDictionaryItem, IPivotItem, IEquationOfState
            {
                #region Constants
                internal const int maxProperties = 12;
                /// <summary>
                /// Short name length for the component label, with a longer length for the
                /// description.
                /// </summary>
                private const int _nLen = MAX_LABEL_CHARS;
                private const int _dLen = MAX_IO_NAMELEN;
                /// <summary>
                /// Fixed byte size of one component record, also used by AccessSize and _offset.
                /// </summary>
                internal const int Sz = 162;
                #endregion Constants

                #region Externals

                GasDataSet gs;

                /// <summary>
                /// Short label such as "C1". ObjectName falls back to localized text 233 when it is
                /// empty.
                /// </summary>
                [FieldSize(2, _nLen)]
                DTANSIString name;
                /// <summary>
                /// Longer description with object id 22, for example "Methane".
                /// </summary>
                [ObjectID(22), FieldSize(2, _dLen)]
                DTANSIString desc;
                /// <summary>
                /// Global component identifier, set by GenerateDefaults for each default slot.
                /// </summary>
                [ObjectID(267)]
                DTEnum<edbGlobalComponentID> cmpID;
                DTByte spare;
                [ObjectID(488)]
                DTSingle molarMass;
                [ObjectID(289)]
                DTSingle idealGrossHV;
                [ObjectID(290)]
                DTSingle idealNetHV;
                [ObjectID(286)]
                DTSingle zFactor;
                [ObjectID(296)]
                DTSingle gpm;
                [ObjectID(489)]
                DTSingle grossBTU;
                [ObjectID(490)]
                DTSingle netBTU;
                [ObjectID(287)]
                DTSingle idealGasRelativeDensity;
                /// <summary>
                /// The four free constants carry object ids in a separate high range, 0x40000000 to
                /// 0x40000003.
                /// </summary>
                [ObjectID(0x40000000)]
                DTSingle constant1;
                [ObjectID(0x40000001)]
                DTSingle constant2;
                [ObjectID(0x40000002)]
                DTSingle constant3;
                [ObjectID(0x40000003)]
                DTSingle constant4;
                DTDouble criticalT;
                DTDouble criticalP;
                /// <summary>
                /// a, b and k are stored as doubles and, unlike CriticalT and CriticalP, are set
                /// without narrowing to float.
                /// </summary>
                DTDouble a;
                DTDouble b;
                DTDouble k;

                #endregion Externals

                #region IMoleComponentDictionaryItem + IPivotItem + IEquationOfState

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }
                public string Description
                {
                    get { return this.desc.Value; }
                    set { this.desc.Value = value; }
                }
                public edbGlobalComponentID CmpID
                {
                    get { return this.cmpID.Value; }
                    set { this.cmpID.Value = value; }
                }
                /// <summary>
                /// Hidden; the getter always reports AllTables and the setter discards the value.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable
                {
                    get { return edbPivotCalTableType.AllTables; }
                    set { }
                }
                public float MolarMass
                {
                    get { return this.molarMass.Value; }
                    set { this.molarMass.Value = value; }
                }
                public float IdealGrossHV
                {
                    get { return this.idealGrossHV.Value; }
                    set { this.idealGrossHV.Value = value; }
                }
                public float IdealNetHV
                {
                    get { return this.idealNetHV.Value; }
                    set { this.idealNetHV.Value = value; }
                }
                public float ZFactor
                {
                    get { return this.zFactor.Value; }
                    set { this.zFactor.Value = value; }
                }
                public float GPM
                {
                    get { return this.gpm.Value; }
                    set { this.gpm.Value = value; }
                }
                public float GrossBTU
                {
                    get { return this.grossBTU.Value; }
                    set { this.grossBTU.Value = value; }
                }
                public float NetBTU
                {
                    get { return this.netBTU.Value; }
                    set { this.netBTU.Value = value; }
                }
                public float IdealGasRelativeDensity
                {
                    get { return this.idealGasRelativeDensity.Value; }
                    set { this.idealGasRelativeDensity.Value = value; }
                }
                public float Constant1
                {
                    get { return this.constant1.Value; }
                    set { this.constant1.Value = value; }
                }
                public float Constant2
                {
                    get { return this.constant2.Value; }
                    set { this.constant2.Value = value; }
                }
                public float Constant3
                {
                    get { return this.constant3.Value; }
                    set { this.constant3.Value = value; }
                }
                public float Constant4
                {
                    get { return this.constant4.Value; }
                    set { this.constant4.Value = value; }
                }
                public double CriticalT
                {
                    get { return criticalT.Value; }
                    // CriticalT and CriticalP are narrowed to float on write, so precision beyond
                    // single is lost even though storage is DTDouble.
                    set { this.criticalT.Value = (float)value; }
                }
                public double CriticalP
                {
                    get { return this.criticalP.Value; }
                    set { this.criticalP.Value = (float)value; }
                }
                /// <summary>
                /// Stores the full double value.
                /// </summary>
                public double A
                {
                    get { return this.a.Value; }
                    set { this.a.Value = value; }
                }
                public double B
                {
                    get { return this.b.Value; }
                    set { this.b.Value = value; }
                }
                public double K
                {
                    get { return this.k.Value; }
                    set { this.k.Value = value; }
                }
                #endregion IMoleComponentDictionaryItem + IPivotItem + IEquationOfState
                /// <summary>
                /// Used by the deserializer: fields stay at their defaults until read.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }
                /// <summary>
                /// Only used during initialzation
                /// </summary>
                /// <param name="pName"></param>
                /// <param name="pDesc"></param>
                /// <param name="pCmpID"></param>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, string pName, string pDesc, edbGlobalComponentID pCmpID)
                    : base(pIObj, objId, ofs, idx, null)
                {
                    this.name.Value = pName;
                    this.desc.Value = pDesc;
                    this.cmpID.Value = pCmpID;
                }
                #region Device Object implementation

                /// <summary>
                /// An empty name falls back to localized text 233.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return !string.IsNullOrEmpty(s) ? s : Language.Name(233, App);
                    }
                }
                #endregion Device Object implementation
                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
            #endregion

            #region Section implementation
            /// <summary>
            /// Initial setup
            /// </summary>
            public MolecularPivots(IDeviceApplication pIApp)
                : base(pIApp, 251, SectionCode.Setup_Pivot_Table, 23, 4)
            {
                // Defaults are generated before the header values are set, so construction always
                // starts with the 30-component table.
                this.GenerateDefaults();

                // Standard temperature 298.15 K reads as 25 C through StandardTemp.
                this.standardTemperature.Value = 298.15f;
                // Base temperature 288.15 K reads as 15 C through BaseTemp.
                baseTemperature.Value = 288.15f;
                this.basePressure.Value = 101.325f;
                // The base type and method defaults are set after GenerateDefaults, so they apply
                // whatever the component list holds.
                baseCalc.Value = edbCalcBase.AGA5_Metric;
                hcdpMethod.Value = edbMethod.Peng_Robinson;
                // All four labels start as "Undefined" until the user renames them.
                colName1.Value = colName2.Value = colName3.Value = colName4.Value = "Undefined";
            }
            #region IDeviceSection Members
            /// <summary>
            /// Items exists only in array
            /// </summary>
            public override void Validate()
            {
            }
            public override void Read(Stream stream)
            {
                // Item count is read before base.Read so the array is sized before its records are
                // read.
                this.items.Count = Serialization.ReadInt32(stream);
                // base.Read then fills the header fields and as many component records as the
                // count just set.
                base.Read(stream);
            }
            public override void Write(Stream stream)
            {
                // Derived values are recalculated on every write from base temperature and
                // pressure so they stay consistent with the user settings. Example at 288.15 K and
                // 101.325 kPa: ideal molar volume = 8.314472 * 288.15 / 101.325 = about 23.645.
                float b = -0.1257f + (0.000591f * baseTemperature.Value) - (0.000000662f * (baseTemperature.Value * baseTemperature.Value));
                // Example at 288.15 K and 101.325 kPa: b is about -0.01037, so zAir = 1 +
                // (-0.01037 * 101.325) / (8.314472 * 288.15), which is about 0.99956.
                zAirAtPbTb.Value = 1 + b * basePressure.Value / (rgas * baseTemperature.Value);
                idealMolarVolAtPbTb.Value = rgas * (baseTemperature.Value / basePressure.Value);
                // Example with standard 298.15 K and base 288.15 K: -75.29 * 10 = -752.9.
                deltaHforLiquidWater.Value = -75.29f * (standardTemperature.Value - baseTemperature.Value);
                // Two linear pieces meeting near 288.15 K: at 273.15 K the value is 45.074, at
                // 288.15 K the first piece gives about 44.433, which is the start of the second
                // piece.
                if (baseTemperature.Value < 288.15f)
                    heatOfVaporizationOfWater.Value = 45.074f + (baseTemperature.Value - 273.15f) * (-0.0427333f);
                else heatOfVaporizationOfWater.Value = 44.433f + (baseTemperature.Value - 288.15f) * (-0.0417f);

                // Item count is written before the body so Read can size the array first.
                Serialization.Write(items.Count, stream);
                // The derived fields are already updated when base.Write serializes the header.
                base.Write(stream);
            }
            public override ushort AccessSize(int recordCount)
            {
                // Example: 30 components take 136 + 30 * 162 = 4996 bytes.
                return (ushort)(hdrSz + recordCount * Record.Sz);
            }
            #endregion IDeviceSection Members
            #endregion Section implementation

            #region External Implementation

            private static uint _offset(int index)
            {
                // Records are placed after a 4-byte count, 162 bytes apart: index 2 is at offset
                // 328.
                return (uint)(4 + index * Record.Sz);
            }

            public void GenerateDefaults()
            {
                // Thirty default components; two of the 32 slots stay unused.
                this.items.Count = 30;
                // Each default record is parented to the items array with object id -1 and gets
                // its offset from _offset.
                this.items[0] = new Record(this.items, -1, _offset(0), 0, "C1", "Methane", edbGlobalComponentID.Methane);
                this.items[1] = new Record(this.items, -1, _offset(1), 1, "N2", "Nitrogen", edbGlobalComponentID.Nitrogen);
                this.items[2] = new Record(this.items, -1, _offset(2), 2, "CO2", "Carbon Dioxide", edbGlobalComponentID.CarbonDioxide);
                this.items[3] = new Record(this.items, -1, _offset(3), 3, "C2", "Ethane", edbGlobalComponentID.Ethane);
                this.items[4] = new Record(this.items, -1, _offset(4), 4, "C3", "Propane", edbGlobalComponentID.Propane);
                this.items[5] = new Record(this.items, -1, _offset(5), 5, "H2O", "Water", edbGlobalComponentID.Water);
                this.items[6] = new Record(this.items, -1, _offset(6), 6, "H2S", "Hydrogen Sulfide", edbGlobalComponentID.HydrogenSulfide);
                this.items[7] = new Record(this.items, -1, _offset(7), 7, "H", "Hydrogen", edbGlobalComponentID.Hydrogen);
                this.items[8] = new Record(this.items, -1, _offset(8), 8, "CO", "Carbon Monoxide", edbGlobalComponentID.CarbonMonoxide);
                this.items[9] = new Record(this.items, -1, _offset(9), 9, "O2", "Oxygen", edbGlobalComponentID.Oxygen);
                this.items[10] = new Record(this.items, -1, _offset(10), 10, "iC4", "I-Butane", edbGlobalComponentID.Isobutane);
                this.items[11] = new Record(this.items, -1, _offset(11), 11, "nC4", "N-Butane", edbGlobalComponentID.NormalButane);
                this.items[12] = new Record(this.items, -1, _offset(12), 12, "iC5", "I-Pentane", edbGlobalComponentID.Isopentane);
                this.items[13] = new Record(this.items, -1, _offset(13), 13, "nC5", "N-Pentane", edbGlobalComponentID.NormalPentane);
                this.items[14] = new Record(this.items, -1, _offset(14), 14, "C6", "Hexane", edbGlobalComponentID.Hexane);
                this.items[15] = new Record(this.items, -1, _offset(15), 15, "C7", "Heptane", edbGlobalComponentID.Heptane);
                this.items[16] = new Record(this.items, -1, _offset(16), 16, "C8", "Octane", edbGlobalComponentID.Octane);
                this.items[17] = new Record(this.items, -1, _offset(17), 17, "C9", "Nonane", edbGlobalComponentID.Nonane);
                this.items[18] = new Record(this.items, -1, _offset(18), 18, "C10", "Decane", edbGlobalComponentID.Decane);
                this.items[19] = new Record(this.items, -1, _offset(19), 19, "He", "Helium", edbGlobalComponentID.Helium);
                this.items[20] = new Record(this.items, -1, _offset(20), 20, "Ar", "Argon", edbGlobalComponentID.Argon);
                this.items[21] = new Record(this.items, -1, _offset(21), 21, "neoC5", "2 2 Dimethylpropane", edbGlobalComponentID._2_2_DimethylPropane);
                this.items[22] = new Record(this.items, -1, _offset(22), 22, "IsoC6", "2 Methylpentane", edbGlobalComponentID._2_MethylPentane);
                this.items[23] = new Record(this.items, -1, _offset(23), 23, "C6H14", "3 Methylpentane", edbGlobalComponentID._3_MethylPentane);
                this.items[24] = new Record(this.items, -1, _offset(24), 24, "neoC6", "2 2 Dimethylbutane", edbGlobalComponentID._2_2_DimethylButane);
                this.items[25] = new Record(this.items, -1, _offset(25), 25, "(CH3)2CHCH(CH3)2", "2 3 Dimethylbutane", edbGlobalComponentID._2_3_DimethylButane);
                this.items[26] = new Record(this.items, -1, _offset(26), 26, "C2H4", "Ethylene", edbGlobalComponentID.Ethylene);
                this.items[27] = new Record(this.items, -1, _offset(27), 27, "C3H6", "Propylene", edbGlobalComponentID.Propylene);
                this.items[28] = new Record(this.items, -1, _offset(28), 28, "CH4O", "Methyl Alcohol", edbGlobalComponentID.MethylAlcohol);
                this.items[29] = new Record(this.items, -1, _offset(29), 29, "SO2", "Sulfur Dioxide", edbGlobalComponentID.SulfurDioxide);
            }
            #endregion External Implementation
        }

        /// <summary>
        /// Process stream settings
        /// </summary>
        private class ProcessStreams : DeviceSection, IProductStreams
        {
            /// <summary>
            /// 4 + 10 * 77 = 774 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_STREAMS * Record.Sz;

            /// <summary>
            /// Object id 234. Up to MAX_STREAMS (10) stream records.
            /// </summary>
            [ObjectID(234), DeviceArray(typeof(Record), MAX_STREAMS, true, true, true), InheritLvlUp]
            private DTArray<IProductStream> items;

            public TDeviceArray<IProductStream> Array
            {
                get { return this.items; }
            }

            public ProcessStreams(IDeviceApplication pIApp)
                : base(pIApp, 234, SectionCode.Setup_Streams, 27, 0)
            {
            }

            /// <summary>
            /// Scales with the count. For example, 3 streams take 4 + 3 * 77 = 235 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            /// <summary>
            /// One process stream: name, purge time, calibration table, type, two control words,
            /// trigger events and a run count.
            /// </summary>
            public class Record : DeviceObject, IProductStream
            {
                /// <summary>
                /// Length of the trigger event list in each stream.
                /// </summary>
                internal const int MaxEvents = 8;
                /// <summary>
                /// Fixed byte size of one stream record.
                /// </summary>
                internal const int Sz = 77;

                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                /// <summary>
                /// Purge duration in analysis ticks, shown and edited as text through PurgeTime.
                /// </summary>
                [ObjectID(179)]
                private DTAnalysisTicks purgeTime;
                /// <summary>
                /// The calibration table id, cross-referenced to the calibration archive. Normalize
                /// looks up this table.
                /// </summary>
                [ObjectID(180), CrossReference(SectionCode.Archive_Calibration_Tables)]
                private DTEnum<edbObjectCalTableType> calibrationTable;
                [ObjectID(181)]
                private DTEnum<edbProductStreamType> streamType;
                /// <summary>
                /// The two control words that follow are cross-referenced to the discrete output
                /// section.
                /// </summary>
                [ObjectID(182), CrossReference(SectionCode.Setup_Discrete_Output)]
                private DTUInt32 ctrlPurge;
                [ObjectID(183), CrossReference(SectionCode.Setup_Discrete_Output)]
                private DTUInt32 ctrlRun;
                /// <summary>
                /// Eight trap-and-run-count triggers. The core results queue text uses their count
                /// to spot manual events.
                /// </summary>
                [DeviceArray(MaxEvents, false, false, false)]
                private DTArray<DeviceEvents.TrapAndRuncount> triggers;
                /// <summary>
                /// Run count, exposed as ValidRunCount without checks.
                /// </summary>
                [ObjectID(186)]
                private DTByte validRunCount;

                #region IProductStream Members

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public edbProductStreamType StrType
                {
                    get { return this.streamType.Value; }
                    set { this.streamType.Value = value; }
                }

                /// <summary>
                /// Shown as tick text. Text set here is parsed with Translate.
                /// </summary>
                public string PurgeTime
                {
                    get { return this.purgeTime.ToString(); }
                    set { this.purgeTime.Translate(value); }
                }

                [ObjectID(180)]
                public edbObjectCalTableType CalibrationTable
                {
                    get { return this.calibrationTable.Value; }
                    set { this.calibrationTable.Value = value; }
                }

                /// <summary>
                /// Same copy rules as SystemBasics: get builds an array, and set copies element by
                /// element up to the shorter length.
                /// </summary>
                [ObjectID(185)]
                public DeviceEvents.TrapAndRuncount[] WaitFor
                {
                    get { return this.triggers.ToArray(); }
                    set { _setEvents(this.triggers, value); }
                }

                /// <summary>
                /// The stored field is 32 bits; the ulong value is truncated on set.
                /// </summary>
                public ulong CtrlSweep
                {
                    get { return this.ctrlPurge.Value; }
                    set { this.ctrlPurge.Value = (uint)value; }
                }

                /// <summary>
                /// Like CtrlSweep, this wraps a 32-bit field, so the upper half of the ulong is
                /// dropped when set.
                /// </summary>
                public ulong CtrlTelem
                {
                    get { return this.ctrlRun.Value; }
                    set { this.ctrlRun.Value = (uint)value; }
                }

                public byte ValidRunCount
                {
                    get { return this.validRunCount.Value; }
                    set { this.validRunCount.Value = value; }
                }

                /// <summary>
                /// Read-only view of the pivot section's standard temperature in Celsius. The
                /// as-cast gives null, and this getter throws, if that section is missing.
                /// </summary>
                public float TemperatureStd
                {
                    get
                    {
                        MolecularPivots pivots = this.App[SectionCode.Setup_Pivot_Table] as MolecularPivots;
                        return pivots.StandardTemp;
                    }
                    set { }
                }

                public float TemperatureBase
                {
                    get
                    {
                        MolecularPivots pivots = this.App[SectionCode.Setup_Pivot_Table] as MolecularPivots;
                        return pivots.BaseTemp;
                    }
                    set { }
                }

                public float PressureBase
                {
                    get
                    {
                        MolecularPivots pivots = this.App[SectionCode.Setup_Pivot_Table] as MolecularPivots;
                        return pivots.BasePress;
                    }
                    set { }
                }

                public bool Normalize
                {
                    get
                    {
                        // Normalize is read from the calibration table selected by this stream and
                        // reports false when that table is not found.
                        IMoleComponentCalTable cal = this.App.GetCalibrationInfo((byte)this.calibrationTable.Value);
                        return cal != null && cal.Normalize == edbStandardDiscreteState.On;
                    }
                    set { }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// An empty name falls back to the base caption.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return string.IsNullOrEmpty(s) ? base.ObjectName : s;
                    }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }

                /// <summary>
                /// Copies the shorter of the two lengths; surplus triggers are ignored.
                /// </summary>
                private static void _setEvents(DTArray<DeviceEvents.TrapAndRuncount> array, DeviceEvents.TrapAndRuncount[] value)
                {
                    int nItems = Math.Min(array.Length, value.Length);
                    for (int i = 0; i < nItems; i++)
                        array[i].Translate(value[i]);
                }
            }
        }

        /// <summary>
        /// Alarm settings
        /// </summary>
        private class Alarms : DeviceSection, IAlarms
        {
            /// <summary>
            /// 4 + 32 * 40 = 1284 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_ALARM_ITEM * Record.Sz;

            /// <summary>
            /// Object id 225. Up to MAX_ALARM_ITEM (32) alarm records.
            /// </summary>
            [ObjectID(225), DeviceArray(typeof(Record), MAX_ALARM_ITEM, true, true, true), InheritLvlUp, AddByKeyOnly]
            private DTArray<IAlarm> items;

            public TDeviceArray<IAlarm> AlarmSetups
            {
                get { return this.items; }
            }

            public Alarms(IDeviceApplication pIApp)
                : base(pIApp, 225, SectionCode.Setup_Alarms, 19, 0)
            {
            }

            /// <summary>
            /// Scales with the count. For example, 4 alarms take 4 + 4 * 40 = 164 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            /// <summary>
            /// One alarm: source variable key, latch flag, sense mode, setpoint, hysteresis,
            /// description, control word and on-delay.
            /// </summary>
            private class Record : DeviceObject, IAlarm
            {
                /// <summary>
                /// Fixed byte size of one alarm record.
                /// </summary>
                internal const int Sz = 40;

                /// <summary>
                /// Variable watched by the alarm, exposed as Key. Values are copied in with
                /// Translate.
                /// </summary>
                private DTVariableAttribute va;
                [ObjectID(133)]
                private DTBoolean latch;
                [ObjectID(134)]
                private DTEnum<edbAlarmSenseMode> mode;
                [ObjectID(135)]
                private DTSingle setpoint;
                [ObjectID(136)]
                private DTSingle hysteresis;
                [FieldSize(2, MAX_ALARM_CHARS)]
                private DTANSIString description;
                [ObjectID(138), CrossReference(SectionCode.Setup_Discrete_Output)]
                private DTUInt32 ctrl;
                /// <summary>
                /// Delay before the alarm turns on, kept as a byte timer in seconds and edited as
                /// text.
                /// </summary>
                [ObjectID(344)]
                private DTByteTimerSeconds almTmDelay;
                /// <summary>
                /// Three spare bytes that pad the record to 40 bytes.
                /// </summary>
                [FieldSize(1, 3)]
                private DTBytes spare;

                #region IAlarm Members

                public IVariableAttribute Key
                {
                    get { return this.va; }
                    set { this.va.Translate(value); }
                }

                public string Desc
                {
                    get { return this.description.Value; }
                    set { this.description.Value = value; }
                }

                public edbAlarmSenseMode Mode
                {
                    get { return this.mode.Value; }
                    set { this.mode.Value = value; }
                }

                public float Setpoint
                {
                    get { return this.setpoint.Value; }
                    set { this.setpoint.Value = value; }
                }

                /// <summary>
                /// Reset is not stored; it is worked out from the setpoint, the hysteresis and the
                /// mode each time.
                /// </summary>
                public float Reset
                {
                    get { return _getReset(this); }
                    set { _setReset(this, value); }
                }

                public float Hysteresis
                {
                    get { return this.hysteresis.Value; }
                    set { this.hysteresis.Value = value; }
                }

                public bool Latch
                {
                    get { return this.latch.Value; }
                    set { this.latch.Value = value; }
                }

                /// <summary>
                /// The stored word is 32 bits, so any upper half of the ulong is lost when set.
                /// </summary>
                public ulong Ctrl
                {
                    get { return this.ctrl.Value; }
                    set { this.ctrl.Value = (uint)value; }
                }

                /// <summary>
                /// Text form of the on-delay; text set here is parsed through Translate.
                /// </summary>
                public string AlarmOnDelayTm
                {
                    get { return this.almTmDelay.Text; }
                    set { this.almTmDelay.Translate(value); }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// The description doubles as the caption, with localized text 69 and a one-based
                /// number when it is empty.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.description.Value;
                        return !string.IsNullOrEmpty(s) ? s : string.Format("{0} #{1}", Language.Name(69, App), Ordinal + 1);
                    }
                }

                /// <summary>
                /// Reset is the side of the setpoint opposite the trip direction: ascending 100
                /// with hysteresis 5 resets at 95; descending resets at 105.
                /// </summary>
                private static float _getReset(Record alm)
                {
                    // Example: ascending, setpoint 50, hysteresis 2 gives a reset of 48.
                    float sp = alm.setpoint.Value;
                    return alm.mode.Value == edbAlarmSenseMode.Ascending ? sp - alm.hysteresis.Value : sp + alm.hysteresis.Value;
                }

                /// <summary>
                /// Setting Reset rewrites mode and hysteresis: a reset above the setpoint makes the
                /// alarm descending, at or below makes it ascending; a reset equal to the setpoint
                /// gives ascending with zero hysteresis.
                /// </summary>
                private static void _setReset(Record alm, float value)
                {
                    // Example: setpoint 100 with reset 90 gives delta -10, so the alarm becomes
                    // ascending with hysteresis 10, and Reset then reads back as 90.
                    float delta = value - alm.setpoint.Value;
                    if (delta > 0f)
                    {
                        alm.mode.Value = edbAlarmSenseMode.Descending;
                        alm.hysteresis.Value = delta;
                    }
                    else
                    {
                        alm.mode.Value = edbAlarmSenseMode.Ascending;
                        alm.hysteresis.Value = -delta;
                    }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Calculation block settings
        /// </summary>
        private class CalculationBlocks : DeviceSection, ICalculationModulesC
        {
            /// <summary>
            /// 4 + 32 * 92 = 2948 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_CALCULATION * Record.Sz;

            /// <summary>
            /// Object id 228. Up to MAX_CALCULATION (32) calculator records.
            /// </summary>
            [ObjectID(228), DeviceArray(typeof(Record), MAX_CALCULATION, true, true, true), InheritLvlUp, AddByKeyOnly]
            private DTArray<ICalculationModuleC> items;

            /// <summary>
            /// Public class property that returns the real array. Code holding the section through
            /// ICalculationModulesC sees the explicit implementation instead.
            /// </summary>
            public TDeviceArray<ICalculationModuleC> Array
            {
                get { return this.items; }
            }

            /// <summary>
            /// Through the interface the array is always null; only the class property exposes
            /// items. CalculationBlocksR.XRef reads it through the interface.
            /// </summary>
            TDeviceArray<Types.Interfaces.ICalculationModuleC> ICalculationModulesC.Array
            {
                get { return null; }
            }

            public CalculationBlocks(IDeviceApplication pIApp)
                : base(pIApp, 228, SectionCode.Setup_Calculator_Blocks, 22, 0)
            {
            }

            /// <summary>
            /// Scales with the count. For example, 2 blocks take 4 + 2 * 92 = 188 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            /// <summary>
            /// One calculator block: two variable inputs, each with four unary stages, a binary
            /// operator, a block type, five parameters and a trigger.
            /// </summary>
            public class Record : DeviceObject, ICalculationModuleC, ICalculationModule, IDeviceMorph
            {
                /// <summary>
                /// Number of unary stages applied to each input.
                /// </summary>
                private const int MaxProcessMethods = 4;
                private const uint ofs1 = 24;
                private const uint ofs2 = 34;
                /// <summary>
                /// Fixed byte size of one calculator record.
                /// </summary>
                internal const int Sz = 92;

                [ObjectID(1), FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                /// <summary>
                /// Trigger with an interval, validated together with the other fields in Validate.
                /// </summary>
                [ObjectID(79)]
                private DeviceEvents.TrapAndInterval trigger;
                /// <summary>
                /// Block type. It decides which editor wrapper MorphedObject returns and is limited
                /// to PID or below by Validate.
                /// </summary>
                [ObjectID(169)]
                private DTEnum<edbCalculatorUnaryComplex> cType;
                [ObjectID(80)]
                private DTEnum<edbCalculatorBinaryOperator> bType;
                /// <summary>
                /// Five shared parameters whose meaning depends on the block type: scaling,
                /// polynomial coefficients or PID terms.
                /// </summary>
                [DeviceArray(5, false, false, false)]
                private DTArray<DTSingle> param;
                /// <summary>
                /// Primary input key. ObjectName also uses its text when the name is empty.
                /// </summary>
                [ObjectID(81)]
                private DTVariableAttribute va1;
                /// <summary>
                /// Four unary operators applied in stage order to the primary input.
                /// </summary>
                [ObjectID(82), DeviceArray(MaxProcessMethods, false, false, false)]
                private DTArray<DTEnum<edbCalculatorUnaryOperator>> va1Proc;
                [ObjectID(86)]
                private DTVariableAttribute va2;
                [ObjectID(87), DeviceArray(MaxProcessMethods, false, false, false)]
                public DTArray<DTEnum<edbCalculatorUnaryOperator>> va2Proc;

                #region ICalculationModule Members

                [ObjectID(1)]
                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public IVariableAttribute PrimaryKey
                {
                    get { return this.va1; }
                    set { this.va1.Translate(value); }
                }

                public IVariableAttribute SecondaryKey
                {
                    get { return this.va2; }
                    set { this.va2.Translate(value); }
                }

                public DeviceEvents.TrapAndInterval WaitFor
                {
                    get { return this.trigger; }
                    set { this.trigger.Translate(value); }
                }

                /// <summary>
                /// The four VA1Unary properties map to stages 0-3 of va1Proc. The VA2Unary
                /// properties do the same for va2Proc.
                /// </summary>
                public edbCalculatorUnaryOperator VA1Unary1
                {
                    get { return this.va1Proc[0].Value; }
                    set { this.va1Proc[0].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary2
                {
                    get { return this.va1Proc[1].Value; }
                    set { this.va1Proc[1].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary3
                {
                    get { return this.va1Proc[2].Value; }
                    set { this.va1Proc[2].Value = value; }
                }

                public edbCalculatorUnaryOperator VA1Unary4
                {
                    get { return this.va1Proc[3].Value; }
                    set { this.va1Proc[3].Value = value; }
                }

                public edbCalculatorUnaryComplex UnaryBlockType
                {
                    get { return this.cType.Value; }
                    set { this.cType.Value = value; }
                }

                public edbCalculatorBinaryOperator Binary
                {
                    get { return this.bType.Value; }
                    set { this.bType.Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary1
                {
                    get { return this.va2Proc[0].Value; }
                    set { this.va2Proc[0].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary2
                {
                    get { return this.va2Proc[1].Value; }
                    set { this.va2Proc[1].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary3
                {
                    get { return this.va2Proc[2].Value; }
                    set { this.va2Proc[2].Value = value; }
                }

                public edbCalculatorUnaryOperator VA2Unary4
                {
                    get { return this.va2Proc[3].Value; }
                    set { this.va2Proc[3].Value = value; }
                }

                /// <summary>
                /// Param1 to Param5 map to param[0] to param[4]. The editor wrappers address the
                /// same slots.
                /// </summary>
                public float Param1
                {
                    get { return this.param[0].Value; }
                    set { this.param[0].Value = value; }
                }

                public float Param2
                {
                    get { return this.param[1].Value; }
                    set { this.param[1].Value = value; }
                }

                public float Param3
                {
                    get { return this.param[2].Value; }
                    set { this.param[2].Value = value; }
                }

                public float Param4
                {
                    get { return this.param[3].Value; }
                    set { this.param[3].Value = value; }
                }

                public float Param5
                {
                    get { return this.param[4].Value; }
                    set { this.param[4].Value = value; }
                }
                #endregion

                /// <summary>
                /// New blocks start with no complex type, Add as the binary operator and every
                /// unary stage Unused.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    this.cType.Value = edbCalculatorUnaryComplex.None;
                    this.bType.Value = edbCalculatorBinaryOperator.Add;
                    // Both stage arrays are filled in one loop because each holds
                    // MaxProcessMethods (4) entries.
                    for (int i = 0; i < MaxProcessMethods; i++)
                    {
                        this.va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                        this.va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    }
                }

                #region Device Object implementation

                /// <summary>
                /// Resets out-of-range codes to their defaults. For example, a stored unary code of
                /// 20 becomes Unused, and a binary code of 12 becomes Add.
                /// </summary>
                public override void Validate()
                {
                    // The trigger validates itself first, then each unary stage and each
                    // parameter.
                    this.trigger.Validate();
                    for (int i = 0; i < this.va1Proc.Length; i++)
                        if ((byte)this.va1Proc[i].Value > 16)
                            this.va1Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    for (int i = 0; i < this.va2Proc.Length; i++)
                        if ((byte)this.va2Proc[i].Value > 16)
                            this.va2Proc[i].Value = edbCalculatorUnaryOperator.Unused;
                    // Each parameter runs its own Validate.
                    for (int i = 0; i < this.param.Length; i++)
                        this.param[i].Validate();
                    // Any block type beyond PID is treated as invalid and reset to None.
                    if (this.cType.Value > edbCalculatorUnaryComplex.PID)
                        this.cType.Value = edbCalculatorUnaryComplex.None;
                    // Binary operator codes above 9 are reset to Add.
                    if ((byte)this.bType.Value > 9)
                        this.bType.Value = edbCalculatorBinaryOperator.Add;
                }

                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        if (!string.IsNullOrEmpty(s))
                            return s;
                        // va1 is a field, so the name falls back to the primary key's text
                        // whenever the name is empty.
                        return (va1 != null) ? va1.ToString() : string.Format("{0} #{1}", Language.Name(323, App), Ordinal + 1);
                    }
                }
                #endregion

                #region IDeviceMorph Members

                /// <summary>
                /// Returns an editor view of the five parameters that matches the block type, or
                /// null for types without one.
                /// </summary>
                public object MorphedObject
                {
                    get
                    {
                        switch (this.cType.Value)
                        {
                            case edbCalculatorUnaryComplex.Linear:
                                return new wrapperLinear(this);
                            case edbCalculatorUnaryComplex.Polynomial:
                                return new wrapperPoly(this);
                            case edbCalculatorUnaryComplex.PID:
                                return new wrapperPID(this);
                            default:
                                return null;
                        }
                    }
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }

                #region Editor wrappers

                /// <summary>
                /// Common base for the editor views: it keeps the record so that each property
                /// reads and writes rec.param directly.
                /// </summary>
                private class wrapperBase : LanguageTypeDescriptor
                {
                    internal Record rec;
                    public wrapperBase(Record pRec) : base(pRec.App)
                    {
                        this.rec = pRec;
                    }
                }

                /// <summary>
                /// Linear view: parameters 0-3 are the input and output zero and span, and
                /// parameter 4 is the derived factor.
                /// </summary>
                private class wrapperLinear : wrapperBase
                {
                    public wrapperLinear(Record pRec) : base(pRec) { }

                    [Category("Scaling"), DisplayName("Input Zero"), ObjectID((ushort)edbFieldCode.InputZero)]
                    public float InputZero
                    {
                        get { return rec.param[0].Value; }
                        set { rec.param[0].Value = value; calculateFactor(); }
                    }

                    [Category("Scaling"), DisplayName("Input Span"), ObjectID((ushort)edbFieldCode.InputSpan)]
                    public float InputSpan
                    {
                        get { return rec.param[1].Value; }
                        set { rec.param[1].Value = value; calculateFactor(); }
                    }

                    [Category("Scaling"), DisplayName("Output Zero"), ObjectID((ushort)edbFieldCode.OutputZero)]
                    public float OutputZero
                    {
                        get { return rec.param[2].Value; }
                        set { rec.param[2].Value = value; calculateFactor(); }
                    }

                    [Category("Scaling"), DisplayName("Output Span"), ObjectID((ushort)edbFieldCode.OutputSpan)]
                    public float OutputSpan
                    {
                        get { return rec.param[3].Value; }
                        set { rec.param[3].Value = value; calculateFactor(); }
                    }

                    private void calculateFactor()
                    {
                        // In linear mode param[4] holds the factor derived from params 0-3, so it
                        // is recomputed whenever one of them changes.
                        rec.param[4].Value = Misc.CalculateFactor(rec.param[0].Value, rec.param[1].Value, rec.param[2].Value, rec.param[3].Value);
                    }
                }

                /// <summary>
                /// Polynomial view: parameter 0 is the constant term, and parameters 1-4 are the
                /// coefficients of x to x^4.
                /// </summary>
                private class wrapperPoly : wrapperBase
                {
                    public wrapperPoly(Record pRec) : base(pRec) { }

                    [Category("Polynomial"), ObjectID(91)]
                    public float Constant
                    {
                        get { return rec.param[0].Value; }
                        set { rec.param[0].Value = value; }
                    }

                    [Category("Polynomial"), DisplayName("A*x"), ObjectID(92)]
                    public float Ax
                    {
                        get { return rec.param[1].Value; }
                        set { rec.param[1].Value = value; }
                    }

                    [Category("Polynomial"), DisplayName("B*x^2"), ObjectID(93)]
                    public float Bx2
                    {
                        get { return rec.param[2].Value; }
                        set { rec.param[2].Value = value; }
                    }

                    [Category("Polynomial"), DisplayName("C*x^3"), ObjectID(94)]
                    public float Cx3
                    {
                        get { return rec.param[3].Value; }
                        set { rec.param[3].Value = value; }
                    }

                    [Category("Polynomial"), DisplayName("D*x^4"), ObjectID(95)]
                    public float Dx4
                    {
                        get { return rec.param[4].Value; }
                        set { rec.param[4].Value = value; }
                    }
                }

                /// <summary>
                /// PID view: setpoint, proportional, integral and derivative terms, and windup
                /// limit in parameters 0-4.
                /// </summary>
                private class wrapperPID : wrapperBase
                {
                    public wrapperPID(Record pRec) : base(pRec) { }

                    [Category("PID Control"), ObjectID(96)]
                    public float Setpoint
                    {
                        get { return rec.param[0].Value; }
                        set { rec.param[0].Value = value; }
                    }

                    [Category("PID Control"), ObjectID(97)]
                    public float Proportion
                    {
                        get { return rec.param[1].Value; }
                        set { rec.param[1].Value = value; }
                    }

                    [Category("PID Control"), ObjectID(98)]
                    public float Integral
                    {
                        get { return rec.param[2].Value; }
                        set { rec.param[2].Value = value; }
                    }

                    [Category("PID Control"), ObjectID(99)]
                    public float Derivative
                    {
                        get { return rec.param[3].Value; }
                        set { rec.param[3].Value = value; }
                    }

                    [Category("PID Control"), DisplayName("Windup Limit"), ObjectID(100)]
                    public float WindupLimit
                    {
                        get { return rec.param[4].Value; }
                        set { rec.param[4].Value = value; }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Periodic sampling settings
        /// </summary>
        private class PeriodicSamples : DeviceSection, IPeriodSamples
        {
            /// <summary>
            /// 4 + 64 * 10 = 644 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_PERIODIC_ITEMS * Record.Sz;

            /// <summary>
            /// Object id 226. Up to MAX_PERIODIC_ITEMS (64) sample records.
            /// </summary>
            [ObjectID(226), DeviceArray(typeof(Record), MAX_PERIODIC_ITEMS, true, true, true), InheritLvlUp, AddByKeyOnly]
            private DTArray<IPeriodSample> items;

            public TDeviceArray<IPeriodSample> Array
            {
                get { return this.items; }
            }

            public PeriodicSamples(IDeviceApplication pIApp)
                : base(pIApp, 226, SectionCode.Setup_Periodic_Sampling, 20, 0)
            {
            }

            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            /// <summary>
            /// One periodic sample: the variable to sample, a trigger with an interval, a clear
            /// event and a spare byte.
            /// </summary>
            private class Record : DeviceObject, IPeriodSample
            {
                /// <summary>
                /// Fixed byte size of one sample record.
                /// </summary>
                internal const int Sz = 10;

                [ObjectID(0)]
                private DTVariableAttribute va;
                /// <summary>
                /// Trigger that starts each sample, copied in through Translate by the WaitFor
                /// setter.
                /// </summary>
                [ObjectID(11)]
                private DeviceEvents.TrapAndInterval trigger;
                /// <summary>
                /// Event that clears the accumulated sample results, copied in by the ClearOn
                /// setter.
                /// </summary>
                [ObjectID(12)]
                private DeviceEvents.TrapOnly clear;
                private DTByte spare;

                #region IPeriodSample Members

                public IVariableAttribute Variable
                {
                    get { return this.va; }
                    set { this.va.Translate(value); }
                }

                public DeviceEvents.TrapAndInterval WaitFor
                {
                    get { return this.trigger; }
                    set { this.trigger.Translate(value); }
                }

                public DeviceEvents.TrapOnly ClearOn
                {
                    get { return this.clear; }
                    set { this.clear.Translate(value); }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// There is no name field, so the caption is always localized text 324 followed by
                /// the variable's text.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0} {1}", Language.Name(324, App), va.ToString()); }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// User archive settings
        /// </summary>
        private class Archives : DeviceSection, IUserArchives
        {
            /// <summary>
            /// 4 + 20 * 252 = 5044 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_USER_ARCHIVES * Record.Sz;

            /// <summary>
            /// Object id 227. All MAX_USER_ARCHIVES (20) records.
            /// </summary>
            [ObjectID(227), DeviceArray(typeof(Record), MAX_USER_ARCHIVES, true, false, false)]
            private DTArray<IUserArchive> items;

            public TDeviceArray<IUserArchive> UserArchives
            {
                get { return this.items; }
            }

            /// <summary>
            /// Total archive area, taken from the application rather than from this section.
            /// </summary>
            public long AreaSize
            {
                get { return this.App.ArchiveSize; }
            }

            public Archives(IDeviceApplication pIApp)
                : base(pIApp, 227, SectionCode.Setup_Archives_User, 21, 0)
            {
            }

            /// <summary>
            /// The count is ignored and all twenty archive records are always transferred.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// One user archive: up to 30 variable fields, a name, a maximum record count and eight
            /// triggers.
            /// </summary>
            public class Record : DeviceObject, IUserArchive
            {
                /// <summary>
                /// Up to 30 variable fields can be logged per archive.
                /// </summary>
                private const int MaxRecords = 30;
                private const int _nameLen = 24;
                private const int _maxTriggers = 8;
                /// <summary>
                /// Fixed byte size of one archive definition.
                /// </summary>
                internal const int Sz = 252;

                /// <summary>
                /// Variable keys logged in each archive record. Their count sets the record width
                /// in Parse and SizeOfRecord.
                /// </summary>
                [ObjectID(27), DeviceArray(MaxRecords, true, true, false)]
                private DTArray<DTVariableAttribute> items;
                [ObjectID(23), FieldSize(2, _nameLen)]
                private DTANSIString name;
                /// <summary>
                /// Maximum number of stored records. Validate raises negative values to zero.
                /// </summary>
                [ObjectID(24)]
                private DTInt32 maxRecords;
                /// <summary>
                /// Eight triggers that cause a record to be logged. Validate clears them for an
                /// empty archive.
                /// </summary>
                [ObjectID(26), DeviceArray(_maxTriggers, false, false, false)]
                private DTArray<DeviceEvents.TrapAndInterval> triggers;

                #region IUserArchive Members

                public TDeviceArray<IVariableAttribute> Array
                {
                    get { return this.items as TDeviceArray<IVariableAttribute>; }
                }

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public int MaxRecordCount
                {
                    get { return this.maxRecords.Value; }
                    set { this.maxRecords.Value = value; }
                }

                /// <summary>
                /// Read-only: it returns an array built from the triggers, and there is no setter.
                /// </summary>
                public DeviceEvents.TrapAndInterval[] WaitFor
                {
                    get { return this.triggers.ToArray(); }
                }

                /// <summary>
                /// Storage taken by the archive, rounded up to 4K pages
                /// </summary>
                [Browsable(false)]
                public long ConsumedArea
                {
                    get
                    {
                        if (this.items.Count > 0)
                        {
                            // Each record takes (fields + 2) * 4 bytes; rounded up to 4096-byte
                            // pages. Example: 3 fields, 1000 records gives 20000 bytes, which
                            // rounds to 5 pages or 20480.
                            long size = (this.items.Count + 2) * 4 * this.maxRecords.Value;
                            // Shifting right by 12 divides by 4096; the remainder check that
                            // follows rounds up.
                            long pages = size >> 12;
                            if (size % 4096L != 0L)
                                pages++;
                            return pages << 12;
                        }
                        return 0L;
                    }
                }

                public int SizeOfRecord
                {
                    // 8 header bytes (timestamp and flags) plus 4 per field; matches the layout
                    // read in Parse.
                    get { return 8 + this.items.Count * 4; }
                }

                public void Parse(MemoryStream stream, List<IArchiveRecord> list)
                {
                    int nFields = this.items.Count;
                    // Whole records only; trailing bytes are ignored. A zero field count still
                    // gives 8-byte records.
                    int nRecords = (int)(stream.Length / (8 + nFields * 4));
                    // Example: 2 fields and a 50-byte stream give 16-byte records, so 3 records
                    // are read and 2 bytes are left over.
                    for (int i = 0; i < nRecords; i++)
                    {
                        // Each record starts with a 32-bit timestamp and 32-bit flags, and then
                        // holds one float per field.
                        uint timestamp = Serialization.ReadUInt32(stream);
                        uint flags = Serialization.ReadUInt32(stream);
                        object[] values = new object[nFields];
                        for (int j = 0; j < nFields; j++)
                            values[j] = Serialization.ReadSingle(stream);
                        // Parsing stops at the first record whose timestamp is not valid, after
                        // its bytes are consumed; records already added are kept.
                        if (!DTTimestamp.IsValidTimestamp(timestamp))
                            return;
                        // The record number is the list count, so numbering continues when one
                        // list collects several streams.
                        list.Add(new ArchiveReader.Record(list.Count, timestamp, flags, values));
                    }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Device Object implementation

                public override void Validate()
                {
                    // A negative maximum becomes 0 before the empty-archive check that follows.
                    if (this.maxRecords.Value < 0)
                        this.maxRecords.Value = 0;
                    // An archive with no records and no fields has all triggers cleared to 0xFF.
                    if (this.maxRecords.Value < 1 && this.items.Count < 1)
                    {
                        for (int i = 0; i < this.triggers.Length; i++)
                            this.triggers[i].EventIndex = 0xFF;
                    }
                }

                public override string ObjectName
                {
                    get
                    {
                        string s = Name;
                        return !string.IsNullOrEmpty(s) ? s : string.Format("{0} #{1}", Language.Name(325, App), Ordinal + 1);
                    }
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Modbus slave register map
        /// </summary>
        private class ModbusSlave : DeviceSection, IModbusSlave
        {
            /// <summary>
            /// Eight register categories, one count per category in registerCounts.
            /// </summary>
            public const int MaxCategories = 8;
            /// <summary>
            /// Header bytes between the count and the register entries. AccessSize adds 6 bytes per
            /// entry after it.
            /// </summary>
            public const ushort Overhead = 18;
            internal const int MaxRecords = 677;
            /// <summary>
            /// 4 + 18 + 677 * 6 = 4084 bytes.
            /// </summary>
            internal const int Sz = 4 + Overhead + MaxRecords * 6;

            /// <summary>
            /// Slave address, with object id 212. The constructor sets it to 0.
            /// </summary>
            [ObjectID(212)]
            private DTByte address;
            [ObjectID(213)]
            private DTEnum<edbProtocolType> protocol;
            /// <summary>
            /// Number of registers in each category. Items are stored category by category in the
            /// same order.
            /// </summary>
            [DeviceArray(MaxCategories, false, false, false)]
            private DTArray<DTUInt16> registerCounts;
            /// <summary>
            /// Flat list of register keys across all categories, addressed through _absIndex.
            /// </summary>
            [DeviceArray(typeof(DTVariableAttribute), MaxRecords, false, true, true)]
            private DTArray<IVariableAttribute> items;

            #region IModbusSlave Members

            [ObjectID(212)]
            public byte Address
            {
                get { return this.address.Value; }
                set { this.address.Value = value; }
            }

            [ObjectID(213)]
            public edbProtocolType Protocol
            {
                get { return this.protocol.Value; }
                set { this.protocol.Value = value; }
            }

            public int GetCount(int category)
            {
                // Categories past the count array report 0 registers; negative categories are not
                // checked.
                return (category >= this.registerCounts.Length) ? 0 : this.registerCounts[category].Value;
            }

            /// <summary>
            /// ProtocolCategories works out the alias from the protocol and the category counts.
            /// </summary>
            public int GetAlias(int absIndex)
            {
                return ProtocolCategories.GetItemAlias(this.protocol.Value, absIndex, this.registerCounts);
            }

            public int GetAlias(int categoryIndex, int itemIndex)
            {
                return ProtocolCategories.GetItemAlias(this.protocol.Value, categoryIndex, itemIndex, this.registerCounts);
            }

            /// <summary>
            /// get returns the stored key. set copies the value into the existing slot with
            /// Translate, so the object in that slot is kept.
            /// </summary>
            public IVariableAttribute this[int category, int index]
            {
                get { return this.items[_absIndex(category, index)]; }
                set { this.items.Translate(_absIndex(category, index), (IDeviceObject)value); }
            }

            /// <summary>
            /// Items are grouped by category in order, so the absolute index is the sum of earlier
            /// category counts plus the index within the category.
            /// </summary>
            public IVariableAttribute Insert(int category, int index, IVariableAttribute key)
            {
                int absIndex = _absIndex(category, index);
                if (absIndex >= 0 && absIndex < MaxRecords)
                {
                    // The insert runs between BeginUpdate and CancelUpdates.
                    this.items.App.BeginUpdate();
                    this.items.Insert(absIndex, key);
                    // Raising the category count shifts the absolute index of every entry in later
                    // categories by one. For example, with counts 3 and 5, category 1 index 2 is
                    // at 5.
                    this.registerCounts[category].Value++;
                    // CancelUpdates follows BeginUpdate, so the insertion is not broadcast as an
                    // update.
                    this.items.App.CancelUpdates();
                    return this.items[absIndex];
                }
                return null;
            }

            public IVariableAttribute RemoveAt(int category, int index)
            {
                int absIndex = _absIndex(category, index);
                if (absIndex >= 0 && absIndex < this.items.Length)
                {
                    // Removed item is cloned first so the caller gets its values after the slot is
                    // freed.
                    IVariableAttribute removed = ((ICloneable)this.items[absIndex]).Clone() as IVariableAttribute;
                    this.items.RemoveAt(absIndex);
                    // The count never drops below zero.
                    if (this.registerCounts[category].Value > 0)
                        this.registerCounts[category].Value--;
                    return removed;
                }
                return null;
            }

            /// <summary>
            /// Swaps two entries inside one category. It fails for equal indexes or for a category
            /// past the count array.
            /// </summary>
            public bool Swap(int category, int index1, int index2)
            {
                int abs1 = _absIndex(category, index1);
                int abs2 = _absIndex(category, index2);
                // Only the lower bound is checked; indexes beyond the category count are passed to
                // items.Swap.
                if (abs1 != abs2 && abs1 >= 0 && abs2 >= 0)
                {
                    this.items.Swap(abs1, abs2);
                    return true;
                }
                return false;
            }

            public TDeviceArray<IVariableAttribute> Array
            {
                get { return this.items; }
            }
            #endregion

            /// <summary>
            /// New maps start at address 0 with the protocol set here.
            /// </summary>
            public ModbusSlave(IDeviceApplication pIApp)
                : base(pIApp, 223, SectionCode.Setup_Communications, 17, 4)
            {
                this.address.Value = 0;
                this.protocol.Value = edbProtocolType.Enron;
            }

            #region Implement IDeviceSection
            /// <summary>
            /// The item count comes first so base.Read fills the right number of entries. Write
            /// puts the count in the same place.
            /// </summary>
            public override void Read(Stream stream)
            {
                this.items.Count = Serialization.ReadInt32(stream);
                base.Read(stream);
            }

            public override void Write(Stream stream)
            {
                Serialization.Write(this.items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// Scales with the count. For example, 10 registers take 4 + 18 + 60 = 82 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + Overhead + recordCount * 6);
            }
            #endregion

            /// <summary>
            /// Returns -1 for a category past the count array; index is not checked against the
            /// category's own count.
            /// </summary>
            private int _absIndex(int category, int index)
            {
                if (category < this.registerCounts.Length)
                {
                    int result = index;
                    for (int i = 0; i < category; i++)
                        result += this.registerCounts[i].Value;
                    return result;
                }
                return -1;
            }
        }

        #region Multistream
        /// <summary>
        /// Section of stream lockouts: each entry locks a stream on one variable condition and
        /// unlocks it on another.
        /// </summary>
        private class StreamLockouts : DeviceSection, ILockouts
        {
            #region Externals

            /// <summary>
            /// 4 + 5 * 23 = 119 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_STREAM_LOCKOUT * Record.Sz;

            [ObjectID(426), DeviceArray(typeof(Record), MAX_STREAM_LOCKOUT, true, true, true), InheritLvlUp, AddByKeyOnly]
            private DTArray<ILockout> items;
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            public TDeviceArray<ILockout> Array { get { return this.items; } }
            #endregion

            public StreamLockouts(IDeviceApplication pIApp)
                : base(pIApp, 426, SectionCode.Setup_Stream_Lockout, 29, 0)
            {
            }

            /// <summary>
            /// One lockout: stream index, lockout key, setpoint and mode, then unlock key, setpoint
            /// and mode.
            /// </summary>
            public class Record : DeviceObject, ILockout
            {
                /// <summary>
                /// Declared with new to hide the base Sz. This is the byte size of one lockout
                /// entry.
                /// </summary>
                internal new const int Sz = 23;

                #region Externals
                /// <summary>
                /// Index of the locked stream, cross-referenced to the stream setup section.
                /// </summary>
                [ObjectID(427), CrossReference(SectionCode.Setup_Streams)]
                private DTByte streamIndex;
                /// <summary>
                /// Variable key for the lockout condition, compared against lockoutSetpoint in
                /// lockoutMode.
                /// </summary>
                private DTVariableAttribute lockoutVa;
                [ObjectID(429)]
                private DTSingle lockoutSetpoint;
                [ObjectID(430)]
                private DTEnum<edbAlarmSenseMode> lockoutMode;

                /// <summary>
                /// The unlock condition has its own key, setpoint and mode, separate from the
                /// lockout condition.
                /// </summary>
                private DTVariableAttribute unlockVa;
                [ObjectID(432)]
                private DTSingle unlockSetpoint;
                [ObjectID(433)]
                private DTEnum<edbAlarmSenseMode> unlockMode;
                #endregion Externals

                #region ILockout Members
                public byte StreamIndex
                {
                    get { return streamIndex.Value; }
                    set { streamIndex.Value = value; }
                }

                public IVariableAttribute LockoutKey
                {
                    get { return lockoutVa; }
                    set { lockoutVa.Translate(value); }
                }

                public float LockoutSetpoint
                {
                    get { return lockoutSetpoint.Value; }
                    set { lockoutSetpoint.Value = value; }
                }

                public edbAlarmSenseMode LockoutMode
                {
                    get { return lockoutMode.Value; }
                    set { lockoutMode.Value = value; }
                }

                public IVariableAttribute UnlockKey
                {
                    get { return unlockVa; }
                    set { unlockVa.Translate(value); }
                }

                public float UnlockSetpoint
                {
                    get { return unlockSetpoint.Value; }
                    set { unlockSetpoint.Value = value; }
                }

                public edbAlarmSenseMode UnlockMode
                {
                    get { return unlockMode.Value; }
                    set { unlockMode.Value = value; }
                }
                #endregion

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }
            }
        }
        #endregion

        /// <summary>
        /// Serial Port settings
        /// </summary>
        [InhibitEditorPage]
        private class SerialPorts : DeviceSection, ISerialPorts
        {
            #region Constants
            /// <summary>
            /// 4 + 3 * 32 = 100 bytes.
            /// </summary>
            internal const int Sz = 4 + MAX_SERIAL_PORTS * Record.Sz;
            #endregion Constants
            #region ISerialPorts Members
            /// <summary>
            /// All three port records. This section does not override AccessSize.
            /// </summary>
            [DeviceArray(typeof(Record), MAX_SERIAL_PORTS, true, false, false),
            InheritLvlUp]
            private DTArray<ISerialPort> items;
            #endregion ISerialPorts Members

            #region DeviceSection Members
            public TDeviceArray<ISerialPort> Array
            {
                get { return this.items; }
            }
            #endregion DeviceSection Members
            public SerialPorts(IDeviceApplication pIApp)
                : base(pIApp, 435, SectionCode.Setup_Serial_Port, 30, 0)
            {
            }

            /// <summary>
            /// One serial port: name, baud rate and a bit field of options.
            /// </summary>
            public class Record : DeviceObject, ISerialPort
            {
                #region Constants
                internal new const int Sz = 32;

                /// <summary>
                /// The flag constants match the bit positions used by the properties: enable is bit
                /// 0, ASCII bit 1, RTU bit 2, master transmit bit 3 and master receive bit 4.
                /// </summary>
                private const uint flag_enable = 0x01;
                private const uint flag_ascii = 0x02;
                private const uint flag_rtu = 0x04;
                private const uint flag_masterTx = 0x08;
                private const uint flag_masterRx = 0x10;

                private const uint flag_mask = (flag_rtu | flag_ascii | flag_masterRx | flag_masterTx | flag_enable);
                #endregion Constants

                #region Externals

                [FieldSize(2, MAX_LABEL_CHARS)]
                private DTANSIString name;
                private DTUInt32 baudRate;
                /// <summary>
                /// The bit field indexed by the boolean properties that follow.
                /// </summary>
                private DTBits<uint> flags;
                #endregion Externals
                #region ISerialPort Members

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }

                public uint BaudRate
                {
                    get { return this.baudRate.Value; }
                    set { this.baudRate.Value = value; }
                }

                /// <summary>
                /// Reads and writes bit 0 (flag_enable) directly.
                /// </summary>
                public bool IsEnabled
                {
                    get { return flags[0]; }
                    set { flags[0] = value; }
                }

                public bool IsAscii
                {
                    get { return flags[1]; }
                    set { flags[1] = value; }
                }

                public bool IsRTU
                {
                    get { return flags[2]; }
                    set { flags[2] = value; }
                }

                public bool IsAppMasterRx
                {
                    get { return flags[4]; }
                    set { flags[4] = value; }
                }

                public bool IsAppMasterTx
                {
                    get { return flags[3]; }
                    set { flags[3] = value; }
                }

                /// <summary>
                /// The next three options are fixed: they always read false or None, and their
                /// setters discard the value.
                /// </summary>
                public bool IsRemoteDisplay
                {
                    get { return false; }
                    set { }
                }

                public edbParityType Parity
                {
                    get { return edbParityType.None; }
                    set { }
                }

                public bool StopBits2
                {
                    get { return false; }
                    set { }
                }
                #endregion ISerialPort Members
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }

                #region IDeviceObject implementation

                /// <summary>
                /// Example: a port named "COM1" at 9600 that is enabled shows as localized text 436
                /// followed by ":COM1 @ 9600 - Enabled".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        return string.Format("{0}:{1} @ {2} - {3}",
                            new object[]{
                                            Language.Name(436, App),    // "Port"
                                            Name,   // Port name
                                            baudRate,    // Baud Rate
                                            (IsEnabled) ? "Enabled" : "Disabled", }
                            );
                    }
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Wrapper for process stream results
        /// </summary>
        private class ProcessStreamR : DeviceSection
        {
            #region Constants
            /// <summary>
            /// 10 * 160 = 1600 bytes, with no count header.
            /// </summary>
            internal const int Sz = MAX_STREAMS * Record.Sz;

            #endregion Constants
            #region Externals

            /// <summary>
            /// Object id 239. The count follows the stream setup section through XRef.
            /// </summary>
            [ObjectID(239), DeviceArray(MAX_STREAMS, false, true, false), InheritLvlUp]
            DTArray<Record> items;

            #endregion Externals
            #region DeviceSection Members
            public ProcessStreamR(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Results_Stream, SectionCode.Results_Stream, 67, 0)
            { }

            /// <summary>
            /// Update the array with as many items as initialized in the primary container
            /// </summary>
            /// <param name="pIObj"></param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Runs on a full cross-reference or when stream setup changes. Other sections
                // leave the result count as it is.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
                {
                    IProductStreams ps = this.App[SectionCode.Setup_Streams] as IProductStreams;
                    // The as-cast gives null, and this throws, if the stream setup section is
                    // missing.
                    this.items.Count = ps.Array.Count;
                }
            }
            #endregion DeviceSection Members

            /// <summary>
            /// Scales with the count. For example, 3 streams take 480 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(recordCount * Record.Sz);
            }

            /// <summary>
            /// Result record for one stream: component values followed by computed gas properties.
            /// </summary>
            public class Record : DeviceObject
            {
                #region Constants
                /// <summary>
                /// Fixed byte size of one stream result.
                /// </summary>
                internal new const int Sz = 160;
                #endregion Constants
                #region Externals

                /// <summary>
                /// Keep this one at the beginning for now
                /// </summary>
                [ObjectID(355), FieldSize(4, MAX_CMP_CALTABLE),
                CrossReference(SectionCode.Setup_Pivot_Table)]
                DTSingles components;
                /// <summary>
                /// The totals and computed properties that follow the component values are read
                /// from the device.
                /// </summary>
                [ObjectID(298)]
                private DTSingle tUnnormMolePrct;
                [ObjectID(488)]
                private DTSingle tMolarMass;
                [ObjectID(289)]
                private DTSingle tGrossHV;
                [ObjectID(290)]
                private DTSingle tNetHV;
                private DTSingle tConstant1, tConstant2, tConstant3, tConstant4;
                [ObjectID(286)]
                private DTSingle zAtPbTb;
                [ObjectID(287)]
                private DTSingle idealGasRelativeDensity;
                [ObjectID(288)]
                private DTSingle realGasRelativeDensity;
                [ObjectID(289)]
                private DTSingle grossBTUAtPbTb;
                [ObjectID(290)]
                private DTSingle netBTUAtPbTb;
                [ObjectID(291)]
                private DTSingle wobbeNumber;
                [ObjectID(292)]
                private DTSingle mON1_LinearMethod;
                [ObjectID(293)]
                private DTSingle methaneNumberMon1;
                [ObjectID(294)]
                private DTSingle mON2_CARB_Method;
                [ObjectID(295)]
                private DTSingle methaneNumberMon2;
                [ObjectID(296)]
                private DTSingle gpm;
                [ObjectID(297)]
                private DTSingle hcdp;


                #endregion Externals
                #region IDeviceObject members


                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }

                /// <summary>
                /// Uses the name of the stream with the same ordinal, falling back to localized
                /// text 327 and a one-based number.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        IProductStream ps = this.Section.App.GetStream(Ordinal);
                        string n = (ps != null) ? ps.Name : null;
                        return string.IsNullOrEmpty(n) ?
                            string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1) :
                            n;
                    }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }


                #endregion IDeviceObject members
            }
        }

        /// <summary>
        /// Wrapper for periodic analog results
        /// </summary>
        private class PeriodicSampleR : DeviceSection
        {
            #region Constants
            /// <summary>
            /// 64 * 44 = 2816 bytes.
            /// </summary>
            internal const int Sz = MAX_PERIODIC_ITEMS * Record.Sz;

            #endregion Constants
            #region Externals

            [ObjectID((ushort)SectionCode.Results_Periodic_Sampling),
            DeviceArray(MAX_PERIODIC_ITEMS, false, true, false), InheritLvlUp]
            DTArray<Record> items;

            #endregion Externals
            #region DeviceSection Members
            public PeriodicSampleR(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Results_Periodic_Sampling, SectionCode.Results_Periodic_Sampling,
                66, 0)
            { }

            /// <summary>
            /// Runs on a full cross-reference or when periodic sampling setup changes, so the
            /// result count follows the setup count.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
                {
                    IPeriodSamples ps = this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                    // The as-cast gives null, and this throws, if the periodic sampling setup
                    // section is missing.
                    this.items.Count = ps.Array.Count;
                }
            }
            #endregion DeviceSection Members

            /// <summary>
            /// Scales with the count: 44 bytes per result.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(recordCount * Record.Sz);
            }

            public class Record : DeviceObject, IPeriodAnalogR
            {
                #region Constants
                /// <summary>
                /// Fixed byte size of one sample result.
                /// </summary>
                internal new const int Sz = 44;
                #endregion Constants
                #region Externals

                [ObjectID(13)]
                private DTSingle currentValue;
                [ObjectID(305)]
                private DTTimestamp currentTs;
                [ObjectID(14)]
                private DTSingle minimumValue;
                [ObjectID(15)]
                private DTTimestamp minimumTs;
                [ObjectID(16)]
                private DTSingle maximumValue;
                [ObjectID(17)]
                private DTTimestamp maximumTs;

                /// <summary>
                /// One stored accumulator is exposed under two extended codes, as Average and as
                /// Accum.
                /// </summary>
                [ExtendedField(false,
                    20, edbDataTypeCode.Average,
                    18, edbDataTypeCode.Accum)]
                private DTDecimal accum;
                /// <summary>
                /// Number of samples taken. It is the divisor in Average.
                /// </summary>
                [ObjectID(19)]
                private DTUInt64 sampleCount;
                #endregion Externals
                #region IPeriodAnalogResults Members

                /// <summary>
                /// The results are read-only; none of these properties has a setter.
                /// </summary>
                public float Current
                {
                    get { return this.currentValue.Value; }
                }

                public string CurrentTS
                {
                    get { return this.currentTs.ToString(); }
                }

                public float Minimum
                {
                    get { return this.minimumValue.Value; }
                }

                public string MinimumTS
                {
                    get { return this.minimumTs.ToString(); }
                }

                public float Maximum
                {
                    get { return this.maximumValue.Value; }
                }

                public string MaximumTS
                {
                    get { return this.maximumTs.ToString(); }
                }

                public decimal Accum
                {
                    get { return this.accum.Value; }
                }
                public ulong SampleCount
                {
                    get { return this.sampleCount.Value; }
                }

                public decimal Average
                {
                    get
                    {
                        // Divides by the sample count; zero samples give zero.
                        return (sampleCount.Value == 0) ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount));
                    }
                }
                #endregion IPeriodAnalogResults Members

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                public override string ObjectName
                {
                    get
                    {
                        IPeriodSamples app =
                            this.App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                        // Name comes from the setup record with the same ordinal, which relies on
                        // XRef keeping both arrays the same length.
                        return app.Array[Ordinal].ObjectName;
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper fo calculation block results
        /// </summary>
        private class CalculationBlocksR : DeviceSection
        {
            #region Constants
            /// <summary>
            /// Sized for 64 records, twice MAX_CALCULATION.
            /// </summary>
            internal const int Sz = 64 * Record.Sz;
            #endregion Constants
            #region Externals

            /// <summary>
            /// Object id for the calculator results. 64 entries.
            /// </summary>
            [ObjectID((ushort)SectionCode.Results_Calculator_Blocks), DeviceArray(64, false, true, false), InheritLvlUp]
            DTArray<Record> items;

            #endregion Externals
            #region DeviceSection Members
            public CalculationBlocksR(IDeviceApplication pIApp)
                : base(pIApp, (uint)SectionCode.Results_Calculator_Blocks, SectionCode.Results_Calculator_Blocks,
                35, 0)
            { }

            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Calculator_Blocks)
                {
                    ICalculationModulesC cs = this.App[SectionCode.Setup_Calculator_Blocks] as ICalculationModulesC;
                    // The interface Array of CalculationBlocks returns null, so this line throws
                    // when that section is cross-referenced.
                    this.items.Count = cs.Array.Count;
                }
            }
            #endregion DeviceSection Members

            /// <summary>
            /// Scales with the count: 36 bytes per block.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(recordCount * Record.Sz);
            }


            public class Record : DeviceObject
            {
                #region Constants
                /// <summary>
                /// Nine floats, 36 bytes, one for each result field.
                /// </summary>
                internal new const int Sz = 9 * sizeof(float);
                #endregion Constants
                #region Externals

                [ObjectID(101)]
                private DTSingle input1;
                [ObjectID(102)]
                private DTSingle input1Stage1;
                [ObjectID(103)]
                private DTSingle input1Stage2;
                [ObjectID(104)]
                private DTSingle input2;
                [ObjectID(105)]
                private DTSingle input2Stage1;
                [ObjectID(106)]
                private DTSingle finalOutput;
                [ObjectID(107)]
                private DTSingle pError;
                [ObjectID(108)]
                private DTSingle iError;
                private DTSingle dError;
                #endregion Externals
                #region IDeviceObject members

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }

                public override string ObjectName
                {
                    get
                    {
                        ICalculationModulesC app =
                            this.App[SectionCode.Setup_Calculator_Blocks] as ICalculationModulesC;
                        return app.Array[Ordinal].ObjectName;
                    }
                }
                public override string ToString()
                {
                    return this.ObjectName;

                }
                #endregion IDeviceObject members
            }
        }

        /// <summary>
        /// Display settings / parameters
        /// </summary>
        private class Display : DeviceSection, IGraphicDisplay
        {
            /// <summary>
            /// Header bytes before the first display line.
            /// </summary>
            internal const int HeaderSz = 61;
            /// <summary>
            /// 61 + 24 * 41 = 1045 bytes.
            /// </summary>
            internal const int Sz = HeaderSz + MAX_DISPLAY_ITEMS * Record.Sz;

            #region IGraphicDisplay

            /// <summary>
            /// Backlight timeout, exposed as BackliteTimeout.
            /// </summary>
            [ObjectID(347)]
            private DTUInt16 backliteTimeout;
            [ObjectID(351)]
            private DTUInt16 menuTimeout;
            [ObjectID(348)]
            private DTEnum<GraphicsScreenLayout> normalModeLayout;
            [ObjectID(352)]
            private DTBoolean enableRemote;
            [ObjectID(434)]
            private DTEnum<edbButtonFunction> topButtonFunction;
            /// <summary>
            /// Spare byte, exposed as SecurityCode.
            /// </summary>
            private DTByte spare;
            /// <summary>
            /// Eight bytes of timers, exposed as LEDTimers.
            /// </summary>
            [ObjectID(349)]
            [FieldSize(1, 8)]
            private DTBytes ledTimers;
            /// <summary>
            /// Single diagnostic display line, stored apart from the items array.
            /// </summary>
            [ObjectID(350)]
            private Record diagnotic;
            /// <summary>
            /// Up to 24 display lines.
            /// </summary>
            [DeviceArray(typeof(Record), MAX_DISPLAY_ITEMS, false, true, true), AddByKeyOnly]
            private DTArray<IGraphicDisplayItem> items;

            #endregion IGraphicDisplay

            public Display(IDeviceApplication pIApp)
                : base(pIApp, 224, SectionCode.Setup_Display, 18, 4)
            { }

            #region Implement IDeviceSection
            /// <summary>
            /// The count comes first so base.Read sizes the item list. Write uses the same order.
            /// </summary>
            public override void Read(Stream stream)
            {
                this.items.Count = Serialization.ReadInt32(stream);
                base.Read(stream);
            }
            public override void Write(Stream stream)
            {
                Serialization.Write(this.items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// Scales with the count. For example, 5 lines take 61 + 5 * 41 = 266 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(HeaderSz + recordCount * Record.Sz);
            }
            #endregion Implement IDeviceSection

            #region IGraphicDisplay Members

            public ushort BackliteTimeout
            {
                get { return backliteTimeout.Value; }
                set { this.backliteTimeout.Value = value; }
            }

            public ushort MenuTimeout
            {
                get { return menuTimeout.Value; }
                set { this.menuTimeout.Value = value; }
            }

            public GraphicsScreenLayout Layout
            {
                get { return this.normalModeLayout.Value; }
                set { this.normalModeLayout.Value = value; }
            }

            public bool UseRemoteConnection
            {
                get { return this.enableRemote.Value; }
                set { this.enableRemote.Value = value; }
            }

            public edbButtonFunction TopButton
            {
                get { return this.topButtonFunction.Value; }
                set { this.topButtonFunction.Value = value; }
            }

            /// <summary>
            /// The setter replaces the stored object itself. Diagnostic, by contrast, copies with
            /// Translate.
            /// </summary>
            public DTBytes LEDTimers
            {
                get { return this.ledTimers; }
                set { this.ledTimers = value; }
            }

            /// <summary>
            /// Setting copies the given item into the existing record with Translate, so the stored
            /// record object is kept.
            /// </summary>
            public IDisplayItem Diagnostic
            {
                get { return this.diagnotic; }
                set { this.diagnotic.Translate(value); }
            }

            public TDeviceArray<IGraphicDisplayItem> Array
            {
                get { return this.items; }
            }

            public byte SecurityCode
            {
                // SecurityCode is stored in the spare byte.
                get { return this.spare.Value; }
                set { this.spare.Value = value; }
            }
            #endregion

            public class Record : DeviceObject, IGraphicDisplayItem, IDisplayItem
            {
                #region Constants
                /// <summary>
                /// Fixed byte size of one display line.
                /// </summary>
                internal new const int Sz = 41;
                #endregion Constants
                #region Externals

                /// <summary>
                /// Caption text, MAX_LABEL_CHARS (12) long. An empty caption makes ObjectName use
                /// localized text 326.
                /// </summary>
                [FieldSize(2, MAX_LABEL_CHARS)]
                private DTANSIString desc;
                [FieldSize(2, MAX_UNIT_CHARS)]
                private DTANSIString unit;
                /// <summary>
                /// Number of decimals shown. The Decimals setter limits new values, and Validate
                /// limits stored ones.
                /// </summary>
                private DTByte decimalCount;

                private DTVariableAttribute va;

                #endregion Externals
                #region IDisplayItem

                public string Caption
                {
                    get { return this.desc.Value; }
                    set { this.desc.Value = value; }
                }

                public IVariableAttribute Key
                {
                    get { return this.va; }
                    set { va.Translate(value); }
                }

                public string Units
                {
                    get { return this.unit.Value; }
                    set { this.unit.Value = value; }
                }

                public int Decimals
                {
                    get { return decimalCount.Value; }
                    // Only 0-6 are accepted; other values are ignored. Validate resets stored
                    // values above 7 to 2, so 7 survives loading but cannot be set here.
                    set { if (value >= 0 && value < 7) this.decimalCount.Value = (byte)value; }
                }
                #endregion IDisplayItem

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Device Object

                public override void Validate()
                {
                    // Example: a stored 9 becomes 2, while a stored 7 is kept.
                    if (this.decimalCount.Value > 7)
                        this.decimalCount.Value = 2;
                    // The variable key also validates itself.
                    va.Validate();
                }
                public override string ObjectName
                {
                    get
                    {
                        string s = this.Caption;
                        return (string.IsNullOrEmpty(s)) ? string.Format("{0} #{1}",
                            Language.Name(326, App), Ordinal + 1) : s;
                    }
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        #region Master ModBus
        [InhibitEditorPage]
        private class MasterRegisters : DeviceSection
        {
            /// <summary>
            /// Table size for register entries from all polls together.
            /// </summary>
            internal const int MaxRegisters = 100;
            /// <summary>
            /// 4 + 100 * 28 = 2804 bytes.
            /// </summary>
            internal const int Sz = 4 + MaxRegisters * Record.Sz;

            /// <summary>
            /// Flat table of register entries. Each poll owns a consecutive run of it.
            /// </summary>
            [DeviceArray(MaxRegisters, true, true, true)]
            private DTArray<Record> items;

            private const string className = "Modbus Registers";

            public MasterRegisters(IDeviceApplication pIApp)
                : base(pIApp, 442, SectionCode.Setup_Registers,
                31, 0)
            { }

            /// <summary>
            /// After loading, the flat register table is split among polls in order; each poll
            /// takes numRegisters entries starting where the previous one ended.
            /// </summary>
            public override void OnLoadComplete()
            {
                // The as-cast gives null, and the loop throws, if the poll section is missing.
                ModbusMaster p = this.App[SectionCode.Setup_Master_Polls] as ModbusMaster;
                int mapPtr = 0;
                for (int i = 0; i < p.Polls.Count; i++)
                {
                    Rev1_0.ModbusMaster.Record ms = p.Polls[i] as Rev1_0.ModbusMaster.Record;
                    // Example: polls with 3 and 5 registers take entries 0-2 and 3-7, and mapPtr
                    // ends at 8.
                    mapPtr = ms.ConsumeItems(items, mapPtr);
                }
            }
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
                {
                    // The flat table is rebuilt from the polls' register lists in poll order, and
                    // each poll records where its registers begin.
                    this.items.Clear();
                    // Polls are read through the concrete ModbusMaster type, which gives access to
                    // the per-poll records.
                    Rev1_0.ModbusMaster polls =
                        this.App[SectionCode.Setup_Master_Polls] as Rev1_0.ModbusMaster;
                    if (polls != null)
                    {
                        for (int i = 0; i < polls.Polls.Count; i++)
                        {
                            Rev1_0.ModbusMaster.Record poll = polls.Polls[i] as Rev1_0.ModbusMaster.Record;
                            // Each poll records where its run starts before its registers are
                            // appended.
                            poll.SetFirstIndexInTable(this.items.Count);
                            for (int j = 0; j < poll.Array.Count; j++)
                            {
                                MasterRegisters.Record r =
                                    poll.Array[j] as MasterRegisters.Record;
                                // The same register objects are shared between the poll list and
                                // this table; no copies are made.
                                this.items.AddItem(r);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Fixed size whatever the count.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }

            public override string ToString()
            {
                return className;
            }

            #region MasterRegisters.Record class
            /// <summary>
            /// One register entry: name, offset into the data blob and data type. Renumber also
            /// gives it an alias and a protocol.
            /// </summary>
            public class Record : DeviceObject, IRegisterAlias
            {
                #region Constants
                // SERIAL
                private const int nameLen = MAX_LABEL_CHARS;
                internal new const int Sz = 28;
                #endregion Constants

                #region Externals

                /// <summary>
                /// alias and protocol are plain C# fields, assigned through Set during Renumber.
                /// </summary>
                private ushort alias;
                private edbProtocolType protocol;
                [FieldSize(2, nameLen)]
                private DTANSIString name;
                /// <summary>
                /// Byte offset of the value in the core results data blob. Renumber sets it.
                /// </summary>
                private DTUInt16 blobOffset;
                private DTEnum<edbDataTypeCode> dType;
                private DTByte spare;
                /// <summary>
                /// The value last produced by Parse, returned by Value.
                /// </summary>
                private object myValue;
                #endregion Externals

                #region IRegisterAlias + Translator

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }
                [Browsable(false)]
                public ushort BlobOffset
                {
                    get { return this.blobOffset.Value; }
                    set { this.blobOffset.Value = value; }
                }
                [ObjectID(449)]
                public edbDataTypeCode RegisterDataType
                {
                    get { return this.dType.Value; }
                    set { this.dType.Value = value; }
                }
                [Browsable(false)]
                public ushort Alias { get { return alias; } }
                [Browsable(false)]
                public edbProtocolType Protocol { get { return protocol; } }
                /// <summary>
                /// The allowed data types come from the protocol and alias; each one is shown with
                /// its localized enum text.
                /// </summary>
                public string[] DataOptions
                {
                    get
                    {
                        edbDataTypeCode[] array = ProtocolCategories.GetDataTypeOptions(this.protocol, alias);
                        string[] s = new string[array.Length];
                        for (int i = 0; i < s.Length; i++)
                            s[i] = Language.EnumGetValue(typeof(edbDataTypeCode), array[i], App);
                        return s;
                    }
                }

                #endregion IRegisterAlias + Translator
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region Device Object implementation

                /// <summary>
                /// An empty name falls back to the alias number as text.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return !string.IsNullOrEmpty(s) ? s : alias.ToString();
                    }
                }
                #endregion
                public override string ToString()
                {
                    return this.ObjectName;
                }

                #region Register value

                /// <summary>
                /// The int alias is cast to ushort.
                /// </summary>
                internal void Set(int alias, edbProtocolType pProtocol)
                {
                    this.alias = (ushort)alias;
                    this.protocol = pProtocol;
                }

                /// <summary>
                /// Parses this register from the blob and caches the result so Value returns it
                /// later.
                /// </summary>
                public object Parse(DTBytes blob)
                {
                    this.myValue = ProtocolCategories.Parse(this, blob);
                    return myValue;
                }

                public object Value
                {
                    get { return myValue; }
                }
                #endregion
            }
            #endregion

        }

        private class ModbusMaster : DeviceSection, IModbusMasterRead
        {
            /// <summary>
            /// Up to eight poll definitions.
            /// </summary>
            internal const int MaxRecords = 8;
            /// <summary>
            /// 4 + 2 * 2 + 76 * 8 = 616 bytes.
            /// </summary>
            internal const int Sz = 4 + sizeof(ushort) * 2 + Record.Sz * MaxRecords;

            #region IModBusMaster Members

            /// <summary>
            /// Both timing fields are stored in tenths. The float properties divide by ten when
            /// read and multiply by ten when set.
            /// </summary>
            private DTUInt16 pollTimout;
            private DTUInt16 minPollInterval;
            /// <summary>
            /// Eight poll records with object id 442.
            /// </summary>
            [ObjectID(442),
            DeviceArray(typeof(Record), MaxRecords, false, true, true), InheritLvlUp]
            private DTArray<IModbusRead> items;
            public float PollTmout
            {
                get
                {
                    // Stored in tenths: a stored 25 reads as 2.5; setting 2.5 stores 25.
                    return this.pollTimout.Value / 10.0f;
                }
                set
                {
                    this.pollTimout.Translate(value * 10);
                }
            }
            public float PollInterval
            {
                get
                {
                    // Same scaling as PollTmout. For example, a stored 50 reads as 5.0.
                    return this.minPollInterval.Value / 10.0f;
                }
                set
                {
                    this.minPollInterval.Translate(value * 10);
                }
            }
            public TDeviceArray<IModbusRead> Polls
            {
                get { return this.items; }
            }
            #endregion IModBusMaster Members

            public ModbusMaster(IDeviceApplication pIApp)
                : base(pIApp, 442, SectionCode.Setup_Master_Polls,
                9, 4)
            { }

            #region File transfer
            /// <summary>
            /// Read from storage into memory
            /// </summary>
            /// <param name="stream"></param>
            public override void Read(Stream stream)
            {
                // Count is read before the fields so the array is sized before items.Read; Write
                // uses the same order.
                this.items.Count = Serialization.ReadInt32(stream);
                this.pollTimout.Read(stream);
                this.minPollInterval.Read(stream);
                this.items.Read(stream);
            }

            /// <summary>
            /// Write to storage from memory
            /// </summary>
            /// <param name="stream"></param>
            public override void Write(Stream stream)
            {
                // The count, the two timing values and then the polls, the same order Read uses.
                Serialization.Write(this.items.Count, stream);
                this.pollTimout.Write(stream);
                this.minPollInterval.Write(stream);
                this.items.Write(stream);
            }

            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }
            #endregion

            #region class ModbusMaster.Record

            /// <summary>
            /// One poll: name, control word, protocol, target address, first register, table
            /// position, register count and triggers.
            /// </summary>
            public class Record : DeviceObject, IModbusRead
            {
                internal const int MaxEvents = 8;                                   // ON / OFF table limit
                internal const int Sz = 76;

                [FieldSize(2, MAX_IO_NAMELEN)]
                private DTANSIString name;
                [ObjectID(183), CrossReference(SectionCode.Setup_Discrete_Output)]
                private DTUInt32 ctrlRun;
                [ObjectID(213)]
                private DTEnum<edbProtocolType> pType;
                [ObjectID(444)]
                private DTByte targetAddress;
                [ObjectID(445)]
                private DTUInt16 first;
                /// <summary>
                /// Position of this poll's first register in the shared MasterRegisters table. It
                /// is set by ConsumeItems or XRef.
                /// </summary>
                private DTUInt16 firstTableIndex;
                /// <summary>
                /// Register count stored on the device. ConsumeItems uses it to decide how many
                /// table entries to take.
                /// </summary>
                [ObjectID(446)]
                private DTUInt16 numRegisters;
                [DeviceArray(MaxEvents, false, false, false)]
                DTArray<DeviceEvents.TrapAndRuncount> triggers;

                /// <summary>
                /// Registers owned by this poll. Their order sets aliases and blob offsets through
                /// Renumber.
                /// </summary>
                private List<IRegisterAlias> items = new List<IRegisterAlias>();

                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }
                public edbProtocolType Protocol
                {
                    get { return this.pType.Value; }
                    set { this.pType.Value = value; }
                }
                public byte Address
                {
                    get { return targetAddress.Value; }
                    set { targetAddress.Value = value; }
                }
                /// <summary>
                /// Negative values are ignored. An accepted value is stored and then every alias
                /// and offset is recomputed.
                /// </summary>
                public int FirstRegister
                {
                    get { return first.Value; }
                    set
                    {
                        // Translate takes the int value into the 16-bit field.
                        if (value >= 0)
                        {
                            first.Translate(value);
                            this.Renumber();
                        }
                    }
                }
                public int CountRegisters
                {
                    get { return items.Count; }
                    set
                    {
                        // Setting the register count has no effect; the count follows the register
                        // list.
                        if (value != items.Count) { }
                    }
                }

                public TDeviceArray<DeviceEvents.TrapAndRuncount> WaitFor
                {
                    get { return this.triggers; }
                }

                public List<IRegisterAlias> Array
                {
                    get { return items; }
                }

                /// <summary>
                /// Assigns consecutive aliases starting at the first register and packs blob
                /// offsets by each register's data size, so reordering or retyping registers shifts
                /// all later offsets.
                /// </summary>
                public void Renumber()
                {
                    int newAlias = first.Value;
                    ushort offset = 0;
                    for (int i = 0; i < items.Count; i++)
                    {
                        Rev1_0.MasterRegisters.Record r = items[i] as Rev1_0.MasterRegisters.Record;
                        // Example: starting at first register 100, the first entry gets alias 100,
                        // and each next alias comes from GetNextAlias for the previous register.
                        r.Set(newAlias, this.pType.Value);
                        r.BlobOffset = offset;
                        newAlias = ProtocolCategories.GetNextAlias(r);
                        // Bit types (Bit7 and below) are promoted to Byte so every register takes
                        // at least one byte in the blob.
                        if (r.RegisterDataType <= edbDataTypeCode.Bit7)
                            r.RegisterDataType = edbDataTypeCode.Byte;   // Default, since we start  with bytes by default
                        // Each offset grows by the size of the register's data type, so offsets
                        // are packed with no gaps.
                        offset += (ushort)Serialization.GetSize(r.RegisterDataType);
                    }
                }

                /// <summary>
                /// The setter casts to ushort.
                /// </summary>
                public int FirstTableIndex
                {
                    get { return firstTableIndex.Value; }
                    set { firstTableIndex.Value = (ushort)value; }
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }

                #region Device Object implementation

                public override string ObjectName
                {
                    get
                    {
                        string s = this.name.Value;
                        return !string.IsNullOrEmpty(s) ? s : string.Format("{0} #{1}", Language.Name(442, App), Ordinal + 1);
                    }
                }

                /// <summary>
                /// Reads numRegisters entries from the shared table starting at startAt and returns
                /// the next free index; null slots are replaced with new records.
                /// </summary>
                internal int ConsumeItems(DTArray<MasterRegisters.Record> list, int startAt)
                {
                    // The start position is recorded before any entries are taken.
                    this.firstTableIndex.Value = (ushort)startAt;
                    this.items.Clear();
                    for (int i = 0; i < this.numRegisters.Value; i++)
                    {
                        // No bounds check: if the registers of all polls exceed the table length,
                        // indexing past the end throws.
                        MasterRegisters.Record rc = list[startAt++];
                        // Existing table entries are reused. Null slots get a new record parented
                        // to the list, with index 0.
                        if (rc != null)
                            this.items.Add(rc);
                        else this.items.Add(new Rev1_0.MasterRegisters.Record(list, -1, 0, 0, null));
                    }
                    // Aliases and offsets are recomputed for the freshly consumed registers.
                    Renumber();
                    return startAt;
                }
                /// <summary>
                /// Used by MasterRegisters.XRef when it rebuilds the flat table.
                /// </summary>
                internal void SetFirstIndexInTable(int index) { this.firstTableIndex.Value = (ushort)index; }
                #endregion
                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
            #endregion
        }
        #endregion Master ModBus

        #region Lots of Results
        /// <summary>
        /// Capture Core Results
        /// </summary>
        private class CoreResults : DeviceSection, ICoreResults
        {
            #region Constants
            /// <summary>
            /// Array lengths for the analog input, analog output, frequency input and frequency
            /// output result records.
            /// </summary>
            private const int MaxAIs = 7;
            private const int MaxAOs = 7;
            private const int MaxFIs = 1;
            private const int MaxFOs = 5;
            internal const int DataBlobOffset = 306;
            #endregion Constants

            #region Externals

            /// <summary>
            /// Analysis ticks
            /// </summary>
            [ObjectID((ushort)edbDataCode.CoreResults_StreamTicks)]
            DTAnalysisTicks analysisTicks;
            [ObjectID((ushort)edbDataCode.CoreResults_StreamTotalTicks)]
            DTAnalysisTicks analysisDuration;
            [ObjectID((ushort)edbDataCode.CoreResults_AnalysisState)]
            DTByte analysisState;
            [ObjectID((ushort)edbDataCode.CoreResults_CurrentStream)]
            DTByte runningStream;
            [ObjectID((ushort)edbDataCode.CoreResults_CurrentStreamEvent)]
            DTByte runningStreamEvent;
            [ObjectID((ushort)edbDataCode.CoreResults_CurrentStreamRunCount)]
            DTByte runningStreamTotalRuns;
            [ObjectID((ushort)edbDataCode.CoreResults_CurrentStreamRun)]
            DTByte runningStreamCurrentRun;

            [ObjectID((ushort)edbDataCode.CoreResults_PurgingStream)]
            DTByte purgingStream;
            [ObjectID((ushort)edbDataCode.CoreResults_PurgeTimeRemaining)]
            DTUInt16 purgeTimeRemaining;
            /// <summary>
            /// Flag bits 0-3 are also read by HaltCommanded, Halted, IsCalActive and IsPurgingNext
            /// through GetBitState.
            /// </summary>
            [ExtendedField(false, 
                (int)edbDataCode.CoreResults_Flags_HaltCommand, edbDataTypeCode.Bit0,
                (int)edbDataCode.CoreResults_Flags_Halted, edbDataTypeCode.Bit1,
                (int)edbDataCode.CoreResults_Flags_IsCalActive, edbDataTypeCode.Bit2,
                (int)edbDataCode.CoreResults_Flags_Purging, edbDataTypeCode.Bit3)]
            DTUInt32 flags;
            [ObjectID((ushort)edbDataCode.CoreResults_TimeStamp)]
            DTTimestamp timestamp;
            [ObjectID((ushort)edbDataCode.IOResults_DiscreteInputStatus)]
            [CrossReference(SectionCode.Setup_Discrete_Input)]
            DTUInt32 discreteInputs;
            [ObjectID((ushort)edbDataCode.IOResults_DiscreteOutputStatus)]
            [CrossReference(SectionCode.Setup_Discrete_Output)]
            DTUInt32 discreteOutputs;
            [ObjectID((ushort)edbDataCode.IOResults_LatchedAlarmStatus)]
            [CrossReference(SectionCode.Setup_Alarms)]
            DTUInt32 latchedAlarms;
            [ObjectID((ushort)edbDataCode.IOResults_AlarmStatus)]
            [CrossReference(SectionCode.Setup_Alarms)]
            DTUInt32 alarms;
            [ObjectID((ushort)edbDataCode.IOResults_EventStatus)]
            [CrossReference(SectionCode.Setup_Events_System)]
            DTUInt32 events;
            /// <summary>
            /// Board temperature under two extended codes, one for Fahrenheit and one for Celsius.
            /// BoardTemp divides the raw value by 256.
            /// </summary>
            [ExtendedField(false,
                (int)edbDataCode.Alarm_Board_Temper_Settings_fTemp, edbDataTypeCode.BoardTempF,
                (int)edbDataCode.Alarm_Board_Temper_Settings_Tempe, edbDataTypeCode.BoardTempC)]
            DTInt16 boardTemp;
            /// <summary>
            /// One queue byte per stream: the stream in the low three bits and the event in the
            /// upper five bits.
            /// </summary>
            [ObjectID((ushort)edbDataCode.CoreResults_RunningStreamQueueByte)]
            [DeviceArray(typeof(DTStreamQueueItem), MAX_STREAMS, false, false, false)]
            private DTArray<IStreamQueueItem> streamQueue;
            /// <summary>
            /// One command byte per stream, returned as CommandCodes.
            /// </summary>
            [ObjectID((ushort)edbDataCode.CoreResults_Command_Codes_from_Streams_Wired_Inputs)]
            [FieldSize(1, MAX_STREAMS)]
            DTBytes streamCmds;
            /// <summary>
            /// Result records are cross-referenced to their setup sections.
            /// </summary>
            [ObjectID((ushort)edbDataCode.CoreResults_Analog_Input),
            DeviceArray(MaxAIs, false, false, false), CrossReference(SectionCode.Setup_Analog_Input)]
            private DTArray<RecordIRes> analogInputs;
            [ObjectID((ushort)edbDataCode.CoreResults_Analog_Output),
            DeviceArray(MaxAOs, false, false, false), CrossReference(SectionCode.Setup_Analog_Output)]
            private DTArray<RecordORes> analogOutputs;
            [ObjectID((ushort)edbDataCode.CoreResults_Frequency_Input),
            DeviceArray(MaxFIs, false, false, false), CrossReference(SectionCode.Setup_Frequency_Input)]
            private DTArray<RecordIRes> frequencyInputs;
            [ObjectID((ushort)edbDataCode.CoreResults_Frequency_Output),
            DeviceArray(MaxFOs, false, false, false), CrossReference(SectionCode.Setup_Frequency_Output)]
            private DTArray<RecordORes> frequencyOutputs;
            [ObjectID(329)]
            private DTAnalysisTicks haltExitTmout;
            [ObjectID(330)]
            private DTAnalysisTicks bypassExitTmout;
            /// <summary>
            /// One 16-bit tick counter per alarm.
            /// </summary>
            [ObjectID((ushort)edbDataCode.IOResults_AlarmIntegrator), DeviceArray(MAX_ALARM_ITEM, false, false, false)]
            private DTArray<DTUInt16> alarmTicks;
            private DTByte bypassStatusFlags;
            private DTByte haltStatusFlags;
            private DTUInt16 lockoutFlags;
            private DTUInt32 mmPollTotal;
            private DTUInt32 mmPollNoResponse;
            private DTUInt32 mmPollDataError;
            /// <summary>
            /// 256 raw bytes that hold the values of the master poll registers. XRef maps register
            /// objects over them.
            /// </summary>
            [FieldSize(1, 256)]
            DTBytes datablob;
            #endregion Externals

            #region ICoreResults
            /// <summary>
            /// Fixed result size. App also uses it when it registers the core analysis key.
            /// </summary>
            internal static int Sz = 562;
            public DTAnalysisTicks Elapsed { get { return this.analysisTicks; } }
            public DTAnalysisTicks TotalTicks { get { return this.analysisDuration; } }
            public byte State { get { return analysisState.Value; } }
            public byte CurrentStream { get { return runningStream.Value; } }
            public byte CurrentStreamEventType { get { return runningStreamEvent.Value; } }
            public byte CurrentStreamRunTotal { get { return runningStreamTotalRuns.Value; } }
            public byte CurrentStreamRunCount { get { return runningStreamCurrentRun.Value; } }
            /// <summary>
            /// Always 0; no calibration table field is read here.
            /// </summary>
            public byte CurrentCalTbl { get { return 0; } }
            public byte PurgingStream { get { return this.purgingStream.Value; } }
            public ushort PurgeTimeRemaining { get { return this.purgeTimeRemaining.Value; } }
            public bool HaltCommanded
            {
                get { return Misc.GetBitState(this.flags.Value, 0); }
            }
            public bool Halted
            {
                get { return Misc.GetBitState(this.flags.Value, 1); }
            }

            public bool IsCalActive
            {
                get { return Misc.GetBitState(this.flags.Value, 2); }
            }
            public bool IsPurgingNext
            {
                get { return Misc.GetBitState(this.flags.Value, 3); }
            }

            public uint Timestamp
            {
                get { return this.timestamp.RawValue; }
            }

            /// <summary>
            /// The five status words that follow are raw 32-bit fields, each cross-referenced to
            /// its setup section.
            /// </summary>
            public uint Dis { get { return this.discreteInputs.Value; } }
            public uint Dos { get { return this.discreteOutputs.Value; } }
            public uint Latched { get { return this.latchedAlarms.Value; } }
            public uint Alarms { get { return this.alarms.Value; } }
            public uint Events { get { return this.events.Value; } }
            /// <summary>
            /// Board temperature is in 1/256 units: a raw 6400 reads as 25.0.
            /// </summary>
            public float BoardTemp { get { return this.boardTemp.Value / 256.0f; } }

            public TDeviceArray<IStreamQueueItem> StreamQueue
            {
                get { return streamQueue; }
            }
            public byte[] CommandCodes { get { return this.streamCmds.Value; } }

            /// <summary>
            /// AIs, AOs, FIs and FOs return arrays built from their result records.
            /// </summary>
            public IIOResult[] AIs
            {
                get
                {
                    IIOResult[] list = analogInputs.ToArray();
                    return list;
                }
            }
            public IIOResult[] AOs
            {
                get
                {
                    IIOResult[] list = analogOutputs.ToArray();
                    return list;
                }
            }
            public IIOResult[] FIs
            {
                get
                {
                    IIOResult[] list = frequencyInputs.ToArray();
                    return list;
                }
            }
            public IIOResult[] FOs
            {
                get
                {
                    IIOResult[] list = frequencyOutputs.ToArray();
                    return list;
                }
            }

            /// <summary>
            /// Linear scan of the queue, comparing the low three bits of each entry with the
            /// stream.
            /// </summary>
            public bool IsQueued(int streamID)
            {
                for (int i = 0; i < streamQueue.Length; i++)
                    if (streamQueue[i].StreamID == streamID)
                        return true;
                return false;
            }

            /// <summary>
            /// Checks are made in order: the running stream first, then the purging stream, then
            /// the queue. A stream that matches more than one gets the first state.
            /// </summary>
            public edbProductStreamState GetStreamState(int streamID)
            {
                // The running stream counts as purging while purge time remains and the state is 2
                // or lower.
                if (streamID == this.runningStream.Value)
                    return (purgeTimeRemaining.Value > 0 && analysisState.Value <= 2) ? edbProductStreamState.Purging : edbProductStreamState.Running;
                else if (streamID == this.purgingStream.Value)
                    return edbProductStreamState.Purging;
                else return (IsQueued(streamID)) ? edbProductStreamState.Queued : edbProductStreamState.Idle;

            }
            /// <summary>
            /// Raw blob bytes. Register parsing reads from these.
            /// </summary>
            public byte[] Datablob
            {
                get { return this.datablob.Value; }
            }

            public uint ModbusMasterPollTotal
            {
                get { return mmPollTotal.Value; }
            }
            public uint ModbusMasterPollNoResponse
            {
                get { return mmPollNoResponse.Value; }
            }
            public uint ModbusMasterPollDataError
            {
                get { return mmPollDataError.Value; }
            }
            #endregion ICoreResults

            /// <summary>
            /// Register objects mapped into the blob by XRef. GetActiveChildren appends them.
            /// </summary>
            private List<IDeviceObject> childrenOfTheBlob = new List<IDeviceObject>();

            public CoreResults(IDeviceApplication pIApp)
                : base(pIApp, 236, SectionCode.Results_Core_System, 34, 0)
            {
            }
            /// <summary>
            /// Registers mapped from the data blob by XRef are added after the section's own
            /// children.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                List<IDeviceObject> list = new List<IDeviceObject>(base.GetActiveChildren());
                if (childrenOfTheBlob.Count > 0)
                    list.AddRange(childrenOfTheBlob);
                return list.ToArray();
            }
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)Sz;
            }

            public override void XRef(IDeviceObject pIObj)
            {
                // Mapping is redone on a full cross-reference or when the poll setup changes.
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Master_Polls)
                {
                    IModbusMasterRead polls = this.App[SectionCode.Setup_Master_Polls] as IModbusMasterRead;
                    // ProtocolCategories fills childrenOfTheBlob from the polls and ties each
                    // register to the data blob.
                    ProtocolCategories.MapRegistersFromPolls(this, polls, childrenOfTheBlob, datablob);
                }
            }

            #region Implementation
            /// <summary>
            /// Stream queue list
            /// </summary>
            private class DTStreamQueueItem : DeviceObject, IStreamQueueItem, IDeviceObject
            {
                /// <summary>
                /// Raw queue byte, read and written directly by Read and Write.
                /// </summary>
                byte value;
                public override string Text
                {
                    get
                    {
                        // Queue byte packs the stream in bits 0-2 (streams 0-7) and the event
                        // index in bits 3-7.
                        byte stream = (byte)(value & 0x07);
                        // Example: 0x1A (26) gives stream 26 & 7 = 2 and event 26 >> 3 = 3.
                        byte eventID = (byte)((value) >> 3);
                        IProductStream ps = this.App.GetStream(stream);
                        if (ps != null)
                        {
                            // Event indexes equal to the trigger count or one past it both show as
                            // manual; any larger index would be outside WaitFor.
                            if (eventID == ps.WaitFor.Length + 1)
                                return string.Format("{0} [Ev:Manual]", ps.Name);
                            else if (eventID == ps.WaitFor.Length)
                                return string.Format("{0} [Ev:Manual]", ps.Name);
                            else
                                return string.Format("{0} [Ev:{1}]", ps.Name,
                                    this.App.GetEventType(ps.WaitFor[eventID].EventIndex));
                        }
                        return string.Empty;
                    }
                }


                /// <summary>
                /// Returns the raw byte. The setter discards the value.
                /// </summary>
                public object Value { get { return this.value; } set { } }

                public byte Event
                {
                    get { return (byte)(value >> 3); }
                }
                public byte StreamID
                {
                    get { return (byte)(value & 0x07); }
                }

                #region Devinition implementation
                /// <summary>
                /// Each queue item is one byte, eight bits.
                /// </summary>
                public override edbDataTypeCode DataType
                {
                    get { return edbDataTypeCode.Byte; }
                }
                public override int BitSize
                {
                    get { return 8; }
                }
                public override void Validate()
                {
                }
                /// <summary>
                /// Reads exactly one byte. Write writes it back in the same form.
                /// </summary>
                public override void Read(Stream stream)
                {
                    this.value = Serialization.ReadByte(stream);
                }
                public override void Write(Stream stream)
                {
                    Serialization.Write(this.value, stream);
                }
                #endregion

                public DTStreamQueueItem(IDeviceObject pIObj, int objId, uint offset, int index, FieldInfo fi) :
                    base(pIObj, objId, offset, index, fi)
                {
                }
            }
            // Multipurpose I/O results /////////////////////////////////
            private class RecordIRes : DeviceObject, IIOResult
            {
                #region Constants
                internal new const int Sz = 2 * sizeof(float);
                #endregion Constants

                #region Externals
                [ObjectID(7)]
                private DTSingle unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;
                #endregion Externals

                #region IIOResults Members
                public float InputValue
                {
                    get { return this.unscaledInput.Value; }
                }

                public float OutputValue
                {
                    get { return this.scaledOutput.Value; }
                }
                #endregion

                public RecordIRes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }
                public override string ToString()
                {
                    return String.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
                }
            }

            /// <summary>
            /// Same layout as RecordIRes, two floats, used for the output result arrays.
            /// </summary>
            private class RecordORes : DeviceObject, IIOResult
            {
                #region Constants
                internal new const int Sz = 2 * sizeof(float);
                #endregion Constants

                #region Externals
                [ObjectID(7)]
                private DTSingle unscaledInput;
                [ObjectID(8)]
                private DTSingle scaledOutput;
                #endregion Externals

                #region IIOResults Members
                public float InputValue
                {
                    get { return this.unscaledInput.Value; }
                }

                public float OutputValue
                {
                    get { return this.scaledOutput.Value; }
                }
                #endregion

                public RecordORes(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                { }

                public override string ToString()
                {
                    return String.Format("{0:F2} -> {1:F2}", this.unscaledInput, this.scaledOutput);
                }
            }
            #endregion Implementation
        }

        /// <summary>
        /// Device control flags and stream commands
        /// </summary>
        private class DeviceControl : DeviceSection
        {
            #region Constants
            /// <summary>
            /// 13 = 1 (commandFlags) + 1 (halt) + 10 * 1 (streamCmds) + 1 (pseudoInputs).
            /// commandFlags maps bits 0-5 and bit 7 to extended codes; bit 6 is not mapped.
            /// </summary>
            public const int Sz = 13;
            #endregion Constants

            /// <summary>
            /// Safety locks
            /// </summary>
            [ExtendedField(false, 
                (int)edbDataCode.Control_SysAndStreams_DisableDisplayCommands, edbDataTypeCode.Bit0,
                (int)edbDataCode.Control_SysAndStreams_DisableRemoteCommands, edbDataTypeCode.Bit1,
                (int)edbDataCode.Control_SysAndStreams_DisableCommWriteCmds, edbDataTypeCode.Bit2,
                (int)edbDataCode.Control_SysAndStreams_DisableCommWriteVars, edbDataTypeCode.Bit3,
                (int)edbDataCode.Control_SysAndStreams_EnableCommWriteArchives, edbDataTypeCode.Bit4,
                (int)edbDataCode.Control_SysAndStreams_EnableCommClearArchives, edbDataTypeCode.Bit5,
                (int)edbDataCode.Control_SysAndStreams_DisableControlWriteCmds, edbDataTypeCode.Bit7)]
            DTByte commandFlags;
            /// <summary>
            /// A halt byte between the flag byte and the stream commands. It has no accessor in
            /// this section.
            /// </summary>
            DTByte halt;
            /// <summary>
            /// One command byte per stream.
            /// </summary>
            [ObjectID((ushort)edbDataCode.Controls_StreamCommand), DeviceArray(MAX_STREAMS, false, false, false)]
            DTArray<StreamControl> streamCmds;

            /// <summary>
            /// Four extended bits in pseudoInputs let groups of discrete I/O be treated as inputs
            /// for testing.
            /// </summary>
            [ExtendedField(false,
                (int)edbDataCode.IOTestSim_DiscreteIO_4_7_AsInputs, edbDataTypeCode.Bit0,
                (int)edbDataCode.IOTestSim_DiscreteIO_15_22_AsInputs, edbDataTypeCode.Bit1,
                (int)edbDataCode.IOTestSim_DiscreteIO_23_30_AsInputs, edbDataTypeCode.Bit2,
                (int)edbDataCode.IOTestSim_DiscreteIO_31_38_AsInputs, edbDataTypeCode.Bit3)]
            DTByte pseudoInputs;
 
            /// <summary>
            /// Section with object id 390 and code Device_Control.
            /// </summary>
            public DeviceControl(IDeviceApplication pIApp)
                : base(pIApp, 390,
                SectionCode.Device_Control, 33, 0)
            { }

            public override ushort AccessSize(int recordCount)
            {
                return Sz;
            }

            /// <summary>
            /// Supporting class to STREAM COMMANDS
            /// </summary>
            public class StreamControl : DeviceObject
            {
                /// <summary>
                /// One byte per stream command.
                /// </summary>
                public const int Sz = 1;
                /// <summary>
                /// Bit 0 of the command byte is exposed under extended code 400.
                /// </summary>
                [ExtendedField(false, 
                    400, edbDataTypeCode.Bit0)]
                private DTByte ctrl;

                public StreamControl(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                #region IDeviceObject implementations

                /// <summary>
                /// The caption is the name of the stream with the same ordinal, or null when there
                /// is no such stream.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        IProductStream ps = this.App.GetStream(Ordinal);
                        return ps != null ? ps.Name : null;
                    }
                }
                #endregion

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }
        #endregion

        #endregion Sections

        /// <summary>
        /// Offers the selectable sensor classes with their byte keys; key 1 is not offered.
        /// </summary>
        protected internal class DictionarySensorClass : ADeviceDictionary
        {
            /// <summary>
            /// The second base argument is false; the items are filled straight away by XRef(null).
            /// </summary>
            public DictionarySensorClass(IDeviceApplication pIApp)
                : base(pIApp, false)
            {
                // Without this call the items array would stay empty until a null cross-reference.
                XRef(null);
            }
            public override bool IsAppDictionary { get { return true; } }

            /// <summary>
            /// Update the Health model type edit control, based on service context and current application revision
            /// </summary>
            /// <param name="pIObj"></param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Only a full cross-reference rebuilds the list; section changes leave it as it
                // is.
                if (pIObj == null)
                {
                    List<DictionaryItem> list = new List<DictionaryItem>();
                    // Keys 0, 2, 3, 4, 5 and 6, so a stored key 1 matches no item.
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Standard, iApp), 0));
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.TCD, iApp), 2));
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2S, iApp), 3));
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2O, iApp), 4));
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.CO2, iApp), 5));
                    list.Add(new DictionaryItem(this, Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.O2, iApp), 6));

                    this.items = list.ToArray();
                    // Marks the dictionary dirty so that its edit controls show the new list.
                    this.isDirty = true;
                }
            }

            /// <summary>
            /// Checks only the item whose key matches and clears the rest. An unknown value leaves
            /// nothing checked.
            /// </summary>
            public override void SetValue(object obj)
            {
                // Convert.ToInt32 throws for values it cannot convert.
                int value = Convert.ToInt32(obj);
                for (int i = 0; i < items.Length; i++)
                    items[i].Checked = items[i].Key == value;
            }

            /// <summary>
            /// Key item template value - sets default when there is no edit control
            /// </summary>
            /// <returns></returns>
            public override object GetValue()
            {
                // When nothing is checked, the first item's key (Standard, 0) is returned.
                int itemValue = items[0].Key;
                for (int i = 0; i < items.Length; i++)
                    if (items[i].Checked)
                    {
                        itemValue = items[i].Key;
                        break;
                    }
                // Convert.ToByte works here because every key is between 0 and 6.
                return Convert.ToByte(itemValue);
            }

            public override string Format(object obj)
            {
                // A multi-select dictionary formats all checked items, ignoring obj. Otherwise obj
                // is converted to an int key and formatted on its own.
                return (this.IsMultiSelect) ?
                    this._formatMulti() : this._formatSingleton(Convert.ToInt32(obj));
            }
        }
    }
}
