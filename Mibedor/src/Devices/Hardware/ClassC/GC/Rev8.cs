using Mibedor.Devices.Calculations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
// ClassC sections whose layout is the Valnoria one.
using CalculationBlockR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.CalculationBlocksR;
using DeviceControl = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.DeviceControl;
using EventMonitors = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.EventMonitors;
using ModbusSlave = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.ModbusSlave;
using PeriodicSampleR = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSampleR;
using PeriodicSamples = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.PeriodicSamples;
using SystemBasicsTCD = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.SystemBasics;

namespace Mibedor.Devices.Hardware.ClassC.GC
{
    /// <summary>
    /// Models 131 and 132 chromatographs
    /// </summary>
    internal partial class Rev8
    {
        /// <summary>
        /// Max number of process streams
        /// </summary>
        private const int MAX_STREAM_ITEMS = 10;
        private const int MAX_PIVOT_ITEMS = 16;
        private const int MAX_IO_NAMELEN = 32;
        private const int MAX_SCREEN_CHARS = 8;
        private const int MAX_LABEL_CHARS = 16;
        private const int MAX_UNIT_CHARS = 5;
        private const int MAX_CONSTANT_COLUMNS = 16;
        private const int MAX_CALIBRATION_TABLES = 2;
        private const int MAX_ALARM_CHARS = 8;
        private const int MAX_MONITORED_EVENTS = 32;
        private const int MAX_ANALOG_INPUT = 2;
        private const int MAX_ANALOG_OUTPUT = 3;
        private const int MAX_DISCRETE_INPUT = 8;
        private const int MAX_DISCRETE_OUTPUT = 32;
        private const int MAX_FREQUENCY_OUTPUT = 1;
        private const int MAX_ALARM_ITEM = 32;
        private const int MAX_CALCULATION_BLOCKS = 32;
        private const int MAX_PERIODIC_ITEMS = 64;
        private const int MAX_DISPLAY_ITEMS = 24;
        private const int MAX_MODBUSSLAVE_ITEMS = 677;
        private const int MAX_TIMED_EVENTS = 64;
        private const int MAX_STREAM_LOCKOUT = 10;
        private const int MAX_ANALYSIS_IN_ARCHIVE = 23;
        private const uint _minVer1 = 524288;
        private const uint _maxVer1 = 524803;
        private const uint _minVer2 = 524804;
        private const uint _maxVer2 = 525065;
        private const uint _minVer3 = 525312;
        private const uint _maxVer3 = 525321;

        /// <summary>
        /// Application instance class.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "CF1E040B-DD97-4722-97A7-2FAFB8744D5B", _minVer1, _maxVer1, "Model 131/132 Chromatograph", "Rev. 8.2.3")]
        private class AppV1 : BaseApp
        {
            /// <summary>
            /// This list is the section set passed to _setAppAndIO. The same sections are built by
            /// all three app classes; only the registered event dictionary differs.
            /// </summary>
            public AppV1(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new SystemBasicsTCD(this));
                sections.Add(new ParametersAGA5(this));
                sections.Add(new Pivots(this));
                sections.Add(new PhysicalProperties(this));
                sections.Add(new ComponentFactoryCalInfo(this));
                sections.Add(new ComponentDeviceCalInfo(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new ProcessStreams(this));
                sections.Add(new StreamLockouts(this));
                sections.Add(new CalculationBlocks(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ProcessStreamR(this));
                sections.Add(new CalculationBlockR(this));
                sections.Add(new PeriodicSampleR(this));
                sections.Add(new CoreResults(this));
                sections.Add(new AnalysisResults(this, 0));
                sections.Add(new CalibrationInstResults(this));
                sections.Add(new DeviceControl(this));

                // Sections must all be constructed before this call, because each one was given
                // this app in its constructor.
                _setAppAndIO(dInfo, this, sections.ToArray());

                // Revision 8.2.3 registers the V1 analysis-event dictionary.
                _registerDictionary(new DictionaryAnalysisEventsV1(this, 0));
            }

            /// <summary>
            /// RUI Section 215.
            /// </summary>
            [InhibitEditorPage]
            private class ParametersAGA5 : DeviceSection, IParametersAGA5
            {
                /// <summary>
                /// The size of the section.
                /// </summary>
                internal static int Sz = 56;


                /// <summary>
                /// Data value.
                /// </summary>
                private DTInt32 version;

                /// <summary>
                /// Data value, Id 269.
                /// </summary>
                [ObjectID(269)]
                private DTSingle standardTemperature;

                /// <summary>
                /// Data value, Id 270.
                /// </summary>
                [ObjectID(270)]
                private DTSingle baseTemperature;

                /// <summary>
                /// Data value, Id 271.
                /// </summary>
                [ObjectID(271)]
                private DTSingle basePressure;

                /// <summary>
                /// Data value, Id 311.
                /// </summary>
                [ObjectID(311)]
                private DTSingle zAirAtPbTb;

                /// <summary>
                /// Data value, Id 312.
                /// </summary>
                [ObjectID(312)]
                private DTSingle idealMolarVolAtPbTb;

                /// <summary>
                /// These two singles have no object ID but still take 8 bytes of the 56-byte
                /// layout, between idealMolarVolAtPbTb and baseCalc.
                /// </summary>
                private DTSingle deltaHforLiquidWater;
                private DTSingle heatOfVaporizationOfWater;

                /// <summary>
                /// Data value, Id 272.
                /// </summary>
                [ObjectID(272)]
                private DTEnum<AGA5.edbCalcBase> baseCalc;

                /// <summary>
                /// The 3 spare bytes are part of the fixed layout. The 56-byte size is 4 (version)
                /// + 7 singles (28) + 3 spare + 5 splits (20) = 55, which leaves one byte for
                /// baseCalc. Resizing any field here must change Sz to match.
                /// </summary>
                [FieldSize(1, 3)]
                private DTBytes spare;

                /// <summary>
                /// Data value, Id 274.
                /// </summary>
                [ObjectID(274)]
                [FieldSize(4, 5)]
                private DTSingles splits;

                /// <summary>
                /// Gets or sets the standard temperature, in C.
                /// </summary>
                public float StandardTemperature
                {
                    // The device stores this temperature in kelvin and the property works in
                    // Celsius, so TEMPERATURE_K_BASE is subtracted on read and added on write.
                    get { return standardTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { standardTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base temperature, in C.
                /// </summary>
                public float BaseTemperature
                {
                    // Stored in kelvin, exposed in Celsius, with the same offset as
                    // StandardTemperature.
                    get { return baseTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { baseTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base pressure.
                /// </summary>
                public float BasePressure
                {
                    // Passed through with no unit conversion; the constructor default is 101.325.
                    get { return basePressure.Value; }
                    set { basePressure.Value = value; }
                }

                /// <summary>
                /// Gets or sets the zAirAtPbTb.
                /// </summary>
                public float ZAirAtPbTb
                {
                    get { return zAirAtPbTb.Value; }
                    set { zAirAtPbTb.Value = value; }
                }

                /// <summary>
                /// Gets or sets the idealMolarVolAtPbTb.
                /// </summary>
                public float IdealMolarVolAtPbTb
                {
                    get { return idealMolarVolAtPbTb.Value; }
                    set { idealMolarVolAtPbTb.Value = value; }
                }

                public float DeltaHforLiquidWater
                {
                    get { return deltaHforLiquidWater.Value; }
                    set { deltaHforLiquidWater.Value = value; }
                }

                public float HeatOfVaporizationOfWater
                {
                    get { return heatOfVaporizationOfWater.Value; }
                    set { heatOfVaporizationOfWater.Value = value; }
                }
                /// <summary>
                /// Gets or sets the base Calc.
                /// </summary>
                public AGA5.edbCalcBase BaseCalc
                {
                    get { return baseCalc.Value; }
                    set { baseCalc.Value = value; }
                }

                /// <summary>
                /// Returns the live five-entry splits array, so callers edit the section data
                /// directly.
                /// </summary>
                public DTSingles ComponentSplits
                {
                    get { return splits; }
                }

                /// <summary>
                /// Object constructor.
                /// </summary>
                public ParametersAGA5(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                    // Defaults are raw kelvin values written straight to the fields, so they skip
                    // the Celsius conversion in the properties.
                    standardTemperature.Value = 298.15f;
                    baseTemperature.Value = 288.15f;
                    // Raw base-pressure default, written with no conversion.
                    basePressure.Value = 101.325f;
                    // We always use the old equations, so default this to match
                    baseCalc.Value = AGA5.edbCalcBase.AGA5_Metric;
                }

                /// <summary>
                /// Validate the member variables.
                /// </summary>
                public override void Validate()
                {
                    // Any baseCalc above AGA5_Imperial is clamped to AGA5_Imperial before base
                    // validation runs. Out-of-range values from a device read are corrected here,
                    // not rejected.
                    if (baseCalc.Value > AGA5.edbCalcBase.AGA5_Imperial)
                        baseCalc.Value = AGA5.edbCalcBase.AGA5_Imperial;
                    base.Validate();
                }

                /// <summary>
                /// Write all of the members to a stream.
                /// </summary>
                public override void Write(Stream stream)
                {
                    // Finalize runs before the version and the fields are written, so any values
                    // it fills in are part of the bytes sent.
                    AGA5.Finalize(this);
                    // Every write is stamped as version 1, whatever version was read. Read accepts
                    // 0 to 2, so a value written here always passes that check.
                    version.Value = 1;
                    base.Write(stream);
                }

                /// <summary>
                /// Read all of the members from a stream.
                /// </summary>
                public override void Read(Stream stream)
                {
                    // The version is read by itself so it can be checked before the data fields
                    // are parsed.
                    version.Read(stream);
                    // A leading value outside 0 to 2 is taken as the first data field, not a
                    // version header. The stream is stepped back 4 bytes so that field is read
                    // again as data and every later field stays aligned.
                    if (version.Value < 0 || version.Value > 2)
                        stream.Seek(-4, SeekOrigin.Current);
                    // Starts at 1 because child 0 is the version value, which was consumed just
                    // above. Starting at 0 would read it a second time and shift every later field
                    // by 4 bytes.
                    for (int i = 1; i < children.Length; ++i)
                        children[i].Read(stream);
                }

                /// <summary>
                /// Always the fixed section size; recordCount is ignored because this section holds
                /// a single record.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return (ushort)Sz;
                }
            }

            /// <summary>
            /// RUI Section 239.
            /// </summary>
            private class ProcessStreamR : DeviceSection
            {
                /// <summary>
                /// The size of the section.
                /// </summary>
                internal const int Sz = Record.Sz * MAX_STREAM_ITEMS;

                /// <summary>
                /// Data item.
                /// </summary>
                [ObjectID(239)]
                [DeviceArray(MAX_STREAM_ITEMS, false, true, false)]
                [InheritLvlUp]
                [CrossReference(SectionCode.Setup_Streams)]
                private DTArray<Record> items;

                /// <summary>
                /// Constructor.
                /// </summary>
                public ProcessStreamR(IDeviceApplication pIApp)
                    : base(pIApp, 239, SectionCode.Results_Stream, 36, 0)
                {

                }

                /// <summary>
                /// X-Ref any array items.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    // A null object means a full refresh. Otherwise only a change in the stream
                    // setup section resizes the results.
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
                    {
                        // The results array follows the configured stream count. If the setup
                        // section is missing or is not IProductStreams, the count drops to 0, not
                        // an error.
                        IProductStreams rSetup = App[SectionCode.Setup_Streams] as IProductStreams;
                        items.Count = (rSetup != null) ? rSetup.Array.Count : 0;
                    }
                }

                /// <summary>
                /// Calculate the number in bytes that the section takes.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    // Size grows with the records requested: 176 bytes each. The maximum of 10
                    // records gives 1760, well inside ushort range.
                    return (ushort)(recordCount * Record.Sz);
                }

                public class Record : DeviceObject
                {
                    /// <summary>
                    /// The size of the section.
                    /// </summary>
                    internal const int Sz = 42 * 4 + 8;

                    /// <summary>
                    /// Composition, in percentages.
                    /// </summary>
                    [ObjectID(210)]
                    [FieldSize(4, MAX_PIVOT_ITEMS)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTSingles components;

                    /// <summary>
                    /// Unnormalized compositions.
                    /// </summary>
                    [ObjectID(298)]
                    private DTSingle unnormMolePrct;

                    /// <summary>
                    /// Physical properties. IDs start at 286.
                    /// </summary>
                    [ObjectID(211)]
                    [FieldSize(4, MAX_PIVOT_ITEMS - 1)]
                    [CrossReference(SectionCode.Setup_Properties)]
                    private DTSingles physicalProperties;

                    /// <summary>
                    /// Physical Property: Id 286
                    /// </summary>
                    [ObjectID(286)]
                    private DTSingle zAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 287
                    /// </summary>
                    [ObjectID(287)]
                    private DTSingle idealGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 288
                    /// </summary>
                    [ObjectID(288)]
                    private DTSingle realGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 289
                    /// </summary>
                    [ObjectID(289)]
                    private DTSingle grossHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 290
                    /// </summary>
                    [ObjectID(290)]
                    private DTSingle netHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 291
                    /// </summary>
                    [ObjectID(291)]
                    private DTSingle wobbeNumber;

                    /// <summary>
                    /// Physical Property: Id 292.
                    /// Motor Method Octane Number.
                    /// </summary>
                    [ObjectID(292)]
                    private DTSingle mON1_LinearMethod;

                    /// <summary>
                    /// Physical Property: Id 293
                    /// MotorOctaneNumber1 = MethaneNumber1
                    /// Method Number = MethaneNumber
                    /// </summary>
                    [ObjectID(293)]
                    private DTSingle methaneNumberMon1;

                    /// <summary>
                    /// Physical Property: Id 294
                    /// </summary>
                    [ObjectID(294)]
                    private DTSingle mON2_CARB_Method;

                    /// <summary>
                    /// Physical Property: Id 295
                    /// </summary>
                    [ObjectID(295)]
                    private DTSingle methaneNumberMon2;

                    /// <summary>
                    /// Physical Property: Id 296
                    /// </summary>
                    [ObjectID(296)]
                    private DTSingle gpm;

                    /// <summary>
                    /// Physical Property.
                    /// </summary>
                    private DTSingle hcdp;


                    /// <summary>
                    /// Object constructor.
                    /// </summary>
                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                    }

                    /// <summary>
                    /// Gets the stream name, or a default name from the array position.
                    /// </summary>
                    public override string ObjectName
                    {
                        get
                        {
                            // A stream with no setup entry, or with an empty name, falls back to a
                            // generated name.
                            IProductStream pIItem = App.GetStream(Ordinal);
                            string sizText = (pIItem != null) ? pIItem.Name : null;
                            // The fallback uses text 327 and a 1-based position, so ordinal 0
                            // displays as "#1".
                            return (!string.IsNullOrEmpty(sizText)) ? sizText : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
                        }
                    }

                    /// <summary>
                    /// Gets the object name.
                    /// </summary>
                    public override string ToString()
                    {
                        // Returns the same text as ObjectName so list displays match the editor.
                        return ObjectName;
                    }
                }
            }
        }

        /// <summary>
        /// Application instance class.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "CF1E040B-DD97-4722-97A7-2FAFB8744D5B", _minVer1, _maxVer1, "Model 131/132 Chromatograph-H", "Rev. 8.2.3-H")]
        private class AppHV1 : BaseApp
        {
            /// <summary>
            /// Same section list as the standard 8.2.3 app, and it registers the same device class,
            /// GUID and version range. Only the display names and this class's own ParametersAGA5
            /// and ProcessStreamR differ.
            /// </summary>
            public AppHV1(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new SystemBasicsTCD(this));
                sections.Add(new ParametersAGA5(this));
                sections.Add(new Pivots(this));
                sections.Add(new PhysicalProperties(this));
                sections.Add(new ComponentFactoryCalInfo(this));
                sections.Add(new ComponentDeviceCalInfo(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new ProcessStreams(this));
                sections.Add(new StreamLockouts(this));
                sections.Add(new CalculationBlocks(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ProcessStreamR(this));
                sections.Add(new CalculationBlockR(this));
                sections.Add(new PeriodicSampleR(this));
                sections.Add(new CoreResults(this));
                sections.Add(new AnalysisResults(this, 0));
                sections.Add(new CalibrationInstResults(this));
                sections.Add(new DeviceControl(this));

                // All sections must be constructed before this call, as in AppV1.
                _setAppAndIO(dInfo, this, sections.ToArray());

                // The HCDP variant uses the same V1 event dictionary as the standard 8.2.3 app.
                _registerDictionary(new DictionaryAnalysisEventsV1(this, 0));
            }

            /// <summary>
            /// RUI Section 215.
            /// </summary>
            [InhibitEditorPage]
            private class ParametersAGA5 : DeviceSection, IParametersAGA5, IParametersHCDP
            {
                /// <summary>
                /// The size of the section.
                /// </summary>
                internal const int Sz = 60 + MAX_CONSTANT_COLUMNS * EOSParameter.Sz;

                /// <summary>
                /// Data value.
                /// </summary>
                private DTInt32 version;

                /// <summary>
                /// Data value, Id 269.
                /// </summary>
                [ObjectID(269)]
                private DTSingle standardTemperature;

                /// <summary>
                /// Data value, Id 270.
                /// </summary>
                [ObjectID(270)]
                private DTSingle baseTemperature;

                /// <summary>
                /// Data value, Id 271.
                /// </summary>
                [ObjectID(271)]
                private DTSingle basePressure;

                /// <summary>
                /// Data value, Id 311.
                /// </summary>
                [ObjectID(311)]
                private DTSingle zAirAtPbTb;

                /// <summary>
                /// Data value, Id 312.
                /// </summary>
                [ObjectID(312)]
                private DTSingle idealMolarVolAtPbTb;

                /// <summary>
                /// These two singles have no object ID but still take 8 bytes of the layout, before
                /// baseCalc.
                /// </summary>
                private DTSingle deltaHforLiquidWater;
                private DTSingle heatOfVaporizationOfWater;

                /// <summary>
                /// Data value, Id 272.
                /// </summary>
                [ObjectID(272)]
                private DTEnum<AGA5.edbCalcBase> baseCalc;

                /// <summary>
                /// Data value, Id 285.
                /// </summary>
                [ObjectID(285)]
                private DTEnum<HCDP.edbMethod> hcdpMethod;

                /// <summary>
                /// Two spare bytes here instead of three, because hcdpMethod takes one byte. The
                /// fixed part stays 60 bytes either way.
                /// </summary>
                [FieldSize(1, 2)]
                private DTBytes spare;

                /// <summary>
                /// Data value, Id 274.
                /// </summary>
                [ObjectID(274)]
                [FieldSize(4, 5)]
                private DTSingles splits;

                /// <summary>
                /// Data value, Id 284.
                /// </summary>
                [ObjectID(284)]
                private DTSingle hcdpPress;

                /// <summary>
                /// EOS Table data
                /// </summary>
                [DeviceArray(typeof(EOSParameter), MAX_CONSTANT_COLUMNS, false, false, false)]
                private DTArray<IEquationOfState> eosConsts;


                /// <summary>
                /// Gets or sets the standard temperature, in C.
                /// </summary>
                public float StandardTemperature
                {
                    // The device stores this temperature in kelvin and the property works in
                    // Celsius.
                    get { return standardTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { standardTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base temperature, in C.
                /// </summary>
                public float BaseTemperature
                {
                    // Stored in kelvin, exposed in Celsius.
                    get { return baseTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { baseTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base pressure.
                /// </summary>
                public float BasePressure
                {
                    get { return basePressure.Value; }
                    set { basePressure.Value = value; }
                }

                /// <summary>
                /// Gets or sets the zAirAtPbTb.
                /// </summary>
                public float ZAirAtPbTb
                {
                    get { return zAirAtPbTb.Value; }
                    set { zAirAtPbTb.Value = value; }
                }

                /// <summary>
                /// Gets or sets the idealMolarVolAtPbTb.
                /// </summary>
                public float IdealMolarVolAtPbTb
                {
                    get { return idealMolarVolAtPbTb.Value; }
                    set { idealMolarVolAtPbTb.Value = value; }
                }

                public float DeltaHforLiquidWater
                {
                    get { return deltaHforLiquidWater.Value; }
                    set { deltaHforLiquidWater.Value = value; }
                }

                public float HeatOfVaporizationOfWater
                {
                    get { return heatOfVaporizationOfWater.Value; }
                    set { heatOfVaporizationOfWater.Value = value; }
                }
                /// <summary>
                /// Gets or sets the base Calc.
                /// </summary>
                public AGA5.edbCalcBase BaseCalc
                {
                    get { return baseCalc.Value; }
                    set { baseCalc.Value = value; }
                }

                /// <summary>
                /// Returns the live splits array, not a copy held by this method.
                /// </summary>
                public DTSingles ComponentSplits
                {
                    get { return splits; }
                }

                /// <summary>
                /// Gets or sets the hcdpPress.
                /// </summary>
                [ObjectID(284)]
                public float HCDPPress
                {
                    get { return hcdpPress.Value; }
                    set { hcdpPress.Value = value; }
                }

                /// <summary>
                /// Gets or sets the method Calc.
                /// </summary>
                [ObjectID(285)]
                public HCDP.edbMethod HCDPMethod
                {
                    get { return hcdpMethod.Value; }
                    set { hcdpMethod.Value = value; }
                }

                /// <summary>
                /// The section's own row array is exposed, so callers edit the rows in place.
                /// </summary>
                public TDeviceArray<IEquationOfState> EOSConsts { get { return eosConsts; } }

                /// <summary>
                /// Object constructor.
                /// </summary>
                public ParametersAGA5(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                    // Raw kelvin defaults, written directly to the fields.
                    standardTemperature.Value = 298.15f;
                    baseTemperature.Value = 288.15f;
                    basePressure.Value = 101.325f;
                    // We always use the old equations, so default this to match
                    baseCalc.Value = AGA5.edbCalcBase.AGA5_Metric;
                    // Peng_Robinson is both the default and the upper clamp applied in Validate.
                    hcdpMethod.Value = HCDP.edbMethod.Peng_Robinson;
                }

                /// <summary>
                /// Validate the member variables.
                /// </summary>
                public override void Validate()
                {
                    // Clamps baseCalc to AGA5_Imperial.
                    if (baseCalc.Value > AGA5.edbCalcBase.AGA5_Imperial)
                        baseCalc.Value = AGA5.edbCalcBase.AGA5_Imperial;
                    // Any hcdpMethod above Peng_Robinson is forced back to Peng_Robinson, the same
                    // value the constructor sets.
                    if (hcdpMethod.Value > HCDP.edbMethod.Peng_Robinson)
                        hcdpMethod.Value = HCDP.edbMethod.Peng_Robinson;
                    base.Validate();
                }

                /// <summary>
                /// Write all of the members to a stream.
                /// </summary>
                public override void Write(Stream stream)
                {
                    // Finalize runs before the version and the fields are written.
                    AGA5.Finalize(this);
                    // Always written as version 1; Read accepts 0 to 2.
                    version.Value = 1;
                    base.Write(stream);
                }

                /// <summary>
                /// Read all of the members from a stream.
                /// </summary>
                public override void Read(Stream stream)
                {
                    // The version is read first so it can be checked before the data fields.
                    version.Read(stream);
                    // A value outside 0 to 2 is treated as data. The stream is rewound 4 bytes so
                    // that field is reread in place.
                    if (version.Value < 0 || version.Value > 2)
                        stream.Seek(-4, SeekOrigin.Current);
                    // Skips child 0, the version value already consumed above.
                    for (int i = 1; i < children.Length; ++i)
                        children[i].Read(stream);
                }

                public override ushort AccessSize(int recordCount)
                {
                    // Always the full 700 bytes, including all 16 EOS rows; recordCount is
                    // ignored.
                    return Sz;
                }


                /// <summary>
                /// One equation-of-state row: five doubles, 40 bytes. Changing its fields changes
                /// the section size by 16 times the difference.
                /// </summary>
                private class EOSParameter : DeviceObject, IEquationOfState
                {
                    /// <summary>
                    /// The size of this device item.
                    /// </summary>
                    internal const int Sz = 5 * 8;

                    private DTDouble criticalT;

                    private DTDouble criticalP;

                    private DTDouble a;

                    private DTDouble b;

                    private DTDouble k;

                    #region Members
                    /// <summary>
                    /// Gets or sets the Critical Temperature.
                    /// </summary>
                    public double CriticalT
                    {
                        get { return criticalT.Value; }
                        set { criticalT.Value = value; }
                    }

                    /// <summary>
                    /// Gets or sets the Critical Pressure.
                    /// </summary>
                    public double CriticalP
                    {
                        get { return criticalP.Value; }
                        set { criticalP.Value = value; }
                    }

                    public double A
                    {
                        get { return a.Value; }
                        set { a.Value = value; }
                    }

                    public double B
                    {
                        get { return b.Value; }
                        set { b.Value = value; }
                    }

                    public double K
                    {
                        get { return k.Value; }
                        set { k.Value = value; }
                    }

                    #endregion Members

                    /// <summary>
                    /// Built through the DeviceArray declaration on eosConsts, with its offset and
                    /// index supplied there.
                    /// </summary>
                    public EOSParameter(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }
                }
            }

            /// <summary>
            /// RUI Section 239.
            /// </summary>
            private class ProcessStreamR : DeviceSection
            {
                /// <summary>
                /// Same ten-stream limit as the other revisions, named here for the size
                /// calculation.
                /// </summary>
                internal const int MaxRecords = MAX_STREAM_ITEMS;

                /// <summary>
                /// The size of the section.
                /// </summary>
                internal const int Sz = Record.Sz * MaxRecords;

                /// <summary>
                /// Data item.
                /// </summary>
                [ObjectID(239)]
                [DeviceArray(MAX_STREAM_ITEMS, false, true, false)]
                [InheritLvlUp]
                [CrossReference(SectionCode.Setup_Streams)]
                private DTArray<Record> items;

                /// <summary>
                /// Constructor.
                /// </summary>
                public ProcessStreamR(IDeviceApplication pIApp)
                    : base(pIApp, 239, SectionCode.Results_Stream, 36, 0)
                {

                }

                /// <summary>
                /// X-Ref any array items.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    // A full refresh, or a change to the stream setup section, resizes the results
                    // array.
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
                    {
                        // A missing stream setup section leaves zero records.
                        IProductStreams rSetup = App[SectionCode.Setup_Streams] as IProductStreams;
                        items.Count = (rSetup != null) ? rSetup.Array.Count : 0;
                    }
                }

                /// <summary>
                /// Calculate the number in bytes that the section takes.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    // 176 bytes per record; at most 10 records gives 1760, which fits in ushort.
                    return (ushort)(recordCount * Record.Sz);
                }

                public class Record : DeviceObject
                {
                    /// <summary>
                    /// The size of the section.
                    /// </summary>
                    internal const int Sz = 42 * 4 + 8;

                    /// <summary>
                    /// Composition, in percentages.
                    /// </summary>
                    [ObjectID(210)]
                    [FieldSize(4, MAX_PIVOT_ITEMS)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTSingles components;

                    /// <summary>
                    /// Unnormalized compositions.
                    /// </summary>
                    [ObjectID(298)]
                    private DTSingle unnormMolePrct;

                    /// <summary>
                    /// Physical properties. IDs start at 286.
                    /// </summary>
                    [ObjectID(211)]
                    [FieldSize(4, MAX_PIVOT_ITEMS - 1)]
                    [CrossReference(SectionCode.Setup_Properties)]
                    private DTSingles physicalProperties;

                    /// <summary>
                    /// Physical Property: Id 286
                    /// </summary>
                    [ObjectID(286)]
                    private DTSingle zAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 287
                    /// </summary>
                    [ObjectID(287)]
                    private DTSingle idealGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 288
                    /// </summary>
                    [ObjectID(288)]
                    private DTSingle realGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 289
                    /// </summary>
                    [ObjectID(289)]
                    private DTSingle grossHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 290
                    /// </summary>
                    [ObjectID(290)]
                    private DTSingle netHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 291
                    /// </summary>
                    [ObjectID(291)]
                    private DTSingle wobbeNumber;

                    /// <summary>
                    /// Physical Property: Id 292.
                    /// Motor Method Octane Number.
                    /// </summary>
                    [ObjectID(292)]
                    private DTSingle mON1_LinearMethod;

                    /// <summary>
                    /// Physical Property: Id 293
                    /// MotorOctaneNumber1 = MethaneNumber1
                    /// Method Number = MethaneNumber
                    /// </summary>
                    [ObjectID(293)]
                    private DTSingle methaneNumberMon1;

                    /// <summary>
                    /// Physical Property: Id 294
                    /// </summary>
                    [ObjectID(294)]
                    private DTSingle mON2_CARB_Method;

                    /// <summary>
                    /// Physical Property: Id 295
                    /// </summary>
                    [ObjectID(295)]
                    private DTSingle methaneNumberMon2;

                    /// <summary>
                    /// Physical Property: Id 296
                    /// </summary>
                    [ObjectID(296)]
                    private DTSingle gpm;

                    /// <summary>
                    /// Physical Property: Id 297
                    /// </summary>
                    [ObjectID(297)]
                    private DTSingle hcdp;


                    /// <summary>
                    /// Object constructor.
                    /// </summary>
                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                    }

                    /// <summary>
                    /// Gets the stream name, or a default name from the array position.
                    /// </summary>
                    public override string ObjectName
                    {
                        get
                        {
                            // A stream with no setup entry, or with an empty name, gets a
                            // generated name.
                            IProductStream pIItem = App.GetStream(Ordinal);
                            string sizText = (pIItem != null) ? pIItem.Name : null;
                            // Fallback is text 327 plus a 1-based position; ordinal 2 shows as
                            // "#3".
                            return (!string.IsNullOrEmpty(sizText)) ? sizText : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
                        }
                    }

                    /// <summary>
                    /// Gets the object name.
                    /// </summary>
                    public override string ToString()
                    {
                        // Same text as ObjectName.
                        return ObjectName;
                    }
                }
            }
        }

        /// <summary>
        /// Application instance class.
        /// </summary>
        [Discovery(DeviceClass.ClassC, "CF1E040B-DD97-4722-97A7-2FAFB8744D5B", _minVer2, _maxVer2, "Model 131/132 Chromatograph", "Rev. 8.2.6")]
        private class AppV2 : BaseApp
        {
            /// <summary>
            /// Revision 8.2.6 builds the same section list as 8.2.3 but registers the V2 event
            /// dictionary.
            /// </summary>
            public AppV2(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new SystemBasicsTCD(this));
                sections.Add(new ParametersAGA5(this));
                sections.Add(new Pivots(this));
                sections.Add(new PhysicalProperties(this));
                sections.Add(new ComponentFactoryCalInfo(this));
                sections.Add(new ComponentDeviceCalInfo(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new ProcessStreams(this));
                sections.Add(new StreamLockouts(this));
                sections.Add(new CalculationBlocks(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ProcessStreamR(this));
                sections.Add(new CalculationBlockR(this));
                sections.Add(new PeriodicSampleR(this));
                sections.Add(new CoreResults(this));
                sections.Add(new AnalysisResults(this, 0));
                sections.Add(new CalibrationInstResults(this));
                sections.Add(new DeviceControl(this));

                // Sections are constructed before this call.
                _setAppAndIO(dInfo, this, sections.ToArray());

                // Only this revision uses DictionaryAnalysisEventsV2.
                _registerDictionary(new DictionaryAnalysisEventsV2(this, 0));
            }

            /// <summary>
            /// RUI Section 215.
            /// </summary>
            [InhibitEditorPage]
            private class ParametersAGA5 : DeviceSection, IParametersAGA5
            {
                /// <summary>
                /// The size of the section.
                /// </summary>
                internal static int Sz = 56;


                /// <summary>
                /// Data value.
                /// </summary>
                private DTInt32 version;

                /// <summary>
                /// Data value, Id 269.
                /// </summary>
                [ObjectID(269)]
                private DTSingle standardTemperature;

                /// <summary>
                /// Data value, Id 270.
                /// </summary>
                [ObjectID(270)]
                private DTSingle baseTemperature;

                /// <summary>
                /// Data value, Id 271.
                /// </summary>
                [ObjectID(271)]
                private DTSingle basePressure;

                /// <summary>
                /// Data value, Id 311.
                /// </summary>
                [ObjectID(311)]
                private DTSingle zAirAtPbTb;

                /// <summary>
                /// Data value, Id 312.
                /// </summary>
                [ObjectID(312)]
                private DTSingle idealMolarVolAtPbTb;

                /// <summary>
                /// These two singles have no object ID but still take 8 bytes of the 56-byte
                /// layout.
                /// </summary>
                private DTSingle deltaHforLiquidWater;
                private DTSingle heatOfVaporizationOfWater;

                /// <summary>
                /// Data value, Id 272.
                /// </summary>
                [ObjectID(272)]
                private DTEnum<AGA5.edbCalcBase> baseCalc;

                /// <summary>
                /// 3 spare bytes keep the section at 56: 4 + 28 + 3 + 20 = 55, plus one byte for
                /// baseCalc.
                /// </summary>
                [FieldSize(1, 3)]
                private DTBytes spare;

                /// <summary>
                /// Data value, Id 274.
                /// </summary>
                [ObjectID(274)]
                [FieldSize(4, 5)]
                private DTSingles splits;

                /// <summary>
                /// Gets or sets the standard temperature, in C.
                /// </summary>
                public float StandardTemperature
                {
                    // Stored in kelvin, exposed in Celsius.
                    get { return standardTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { standardTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base temperature, in C.
                /// </summary>
                public float BaseTemperature
                {
                    // Stored in kelvin, exposed in Celsius.
                    get { return baseTemperature.Value - AppCommon.TEMPERATURE_K_BASE; }
                    set { baseTemperature.Value = value + AppCommon.TEMPERATURE_K_BASE; }
                }

                /// <summary>
                /// Gets or sets the base pressure.
                /// </summary>
                public float BasePressure
                {
                    get { return basePressure.Value; }
                    set { basePressure.Value = value; }
                }

                /// <summary>
                /// Gets or sets the zAirAtPbTb.
                /// </summary>
                public float ZAirAtPbTb
                {
                    get { return zAirAtPbTb.Value; }
                    set { zAirAtPbTb.Value = value; }
                }

                /// <summary>
                /// Gets or sets the idealMolarVolAtPbTb.
                /// </summary>
                public float IdealMolarVolAtPbTb
                {
                    get { return idealMolarVolAtPbTb.Value; }
                    set { idealMolarVolAtPbTb.Value = value; }
                }

                public float DeltaHforLiquidWater
                {
                    get { return deltaHforLiquidWater.Value; }
                    set { deltaHforLiquidWater.Value = value; }
                }

                public float HeatOfVaporizationOfWater
                {
                    get { return heatOfVaporizationOfWater.Value; }
                    set { heatOfVaporizationOfWater.Value = value; }
                }
                /// <summary>
                /// Gets or sets the base Calc.
                /// </summary>
                public AGA5.edbCalcBase BaseCalc
                {
                    get { return baseCalc.Value; }
                    set { baseCalc.Value = value; }
                }

                public DTSingles ComponentSplits
                {
                    get { return splits; }
                }

                /// <summary>
                /// Object constructor.
                /// </summary>
                public ParametersAGA5(IDeviceApplication pIApp)
                    : base(pIApp, 215, SectionCode.Setup_Application, 9, 0)
                {
                    // Raw kelvin defaults, written directly to the fields.
                    standardTemperature.Value = 298.15f;
                    baseTemperature.Value = 288.15f;
                    basePressure.Value = 101.325f;
                    // We always use the old equations, so default this to match
                    baseCalc.Value = AGA5.edbCalcBase.AGA5_Metric;
                }

                /// <summary>
                /// Validate the member variables.
                /// </summary>
                public override void Validate()
                {
                    // Clamps baseCalc to AGA5_Imperial before base validation.
                    if (baseCalc.Value > AGA5.edbCalcBase.AGA5_Imperial)
                        baseCalc.Value = AGA5.edbCalcBase.AGA5_Imperial;
                    base.Validate();
                }

                /// <summary>
                /// Write all of the members to a stream.
                /// </summary>
                public override void Write(Stream stream)
                {
                    // Finalize runs before the version and the fields are written.
                    AGA5.Finalize(this);
                    // Always written as version 1; Read accepts 0 to 2.
                    version.Value = 1;
                    base.Write(stream);
                }

                /// <summary>
                /// Read all of the members from a stream.
                /// </summary>
                public override void Read(Stream stream)
                {
                    // The version is read first so it can be checked before the data fields.
                    version.Read(stream);
                    // A value outside 0 to 2 is treated as data, and the stream is stepped back 4
                    // bytes to reread it.
                    if (version.Value < 0 || version.Value > 2)
                        stream.Seek(-4, SeekOrigin.Current);
                    // Starts at 1 to skip the version already read.
                    for (int i = 1; i < children.Length; ++i)
                        children[i].Read(stream);
                }

                /// <summary>
                /// Fixed 56 bytes; recordCount is ignored.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    return (ushort)Sz;
                }
            }

            /// <summary>
            /// RUI Section 239.
            /// </summary>
            private class ProcessStreamR : DeviceSection
            {
                /// <summary>
                /// The size of the section.
                /// </summary>
                internal const int Sz = Record.Sz * MAX_STREAM_ITEMS;

                /// <summary>
                /// Data item.
                /// </summary>
                [ObjectID(239)]
                [DeviceArray(MAX_STREAM_ITEMS, false, true, false)]
                [InheritLvlUp]
                [CrossReference(SectionCode.Setup_Streams)]
                private DTArray<Record> items;

                /// <summary>
                /// Constructor.
                /// </summary>
                public ProcessStreamR(IDeviceApplication pIApp)
                    : base(pIApp, 239, SectionCode.Results_Stream, 36, 0)
                {

                }

                /// <summary>
                /// X-Ref any array items.
                /// </summary>
                public override void XRef(IDeviceObject pIObj)
                {
                    // A null object or a stream setup change resizes the results array.
                    if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
                    {
                        // A missing stream setup section leaves zero records.
                        IProductStreams rSetup = App[SectionCode.Setup_Streams] as IProductStreams;
                        items.Count = (rSetup != null) ? rSetup.Array.Count : 0;
                    }
                }

                /// <summary>
                /// Calculate the number in bytes that the section takes.
                /// </summary>
                public override ushort AccessSize(int recordCount)
                {
                    // 176 bytes per record; at most 1760 bytes for 10 records.
                    return (ushort)(recordCount * Record.Sz);
                }

                public class Record : DeviceObject
                {
                    /// <summary>
                    /// The size of the section.
                    /// </summary>
                    internal const int Sz = 42 * 4 + 8;

                    /// <summary>
                    /// Composition, in percentages.
                    /// </summary>
                    [ObjectID(210)]
                    [FieldSize(4, MAX_PIVOT_ITEMS)]
                    [CrossReference(SectionCode.Setup_Pivot_Table)]
                    private DTSingles components;

                    /// <summary>
                    /// Unnormalized compositions.
                    /// </summary>
                    [ObjectID(298)]
                    private DTSingle unnormMolePrct;

                    /// <summary>
                    /// Physical properties. IDs start at 286.
                    /// </summary>
                    [ObjectID(211)]
                    [FieldSize(4, MAX_PIVOT_ITEMS - 1)]
                    [CrossReference(SectionCode.Setup_Properties)]
                    private DTSingles physicalProperties;

                    /// <summary>
                    /// Physical Property: Id 286
                    /// </summary>
                    [ObjectID(286)]
                    private DTSingle zAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 287
                    /// </summary>
                    [ObjectID(287)]
                    private DTSingle idealGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 288
                    /// </summary>
                    [ObjectID(288)]
                    private DTSingle realGasRelativeDensity;

                    /// <summary>
                    /// Physical Property: Id 289
                    /// </summary>
                    [ObjectID(289)]
                    private DTSingle grossHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 290
                    /// </summary>
                    [ObjectID(290)]
                    private DTSingle netHVAtPbTb;

                    /// <summary>
                    /// Physical Property: Id 291
                    /// </summary>
                    [ObjectID(291)]
                    private DTSingle wobbeNumber;

                    /// <summary>
                    /// Physical Property: Id 292.
                    /// Motor Method Octane Number.
                    /// </summary>
                    [ObjectID(292)]
                    private DTSingle mON1_LinearMethod;

                    /// <summary>
                    /// Physical Property: Id 293
                    /// MotorOctaneNumber1 = MethaneNumber1
                    /// Method Number = MethaneNumber
                    /// </summary>
                    [ObjectID(293)]
                    private DTSingle methaneNumberMon1;

                    /// <summary>
                    /// Physical Property: Id 294
                    /// </summary>
                    [ObjectID(294)]
                    private DTSingle mON2_CARB_Method;

                    /// <summary>
                    /// Physical Property: Id 295
                    /// </summary>
                    [ObjectID(295)]
                    private DTSingle methaneNumberMon2;

                    /// <summary>
                    /// Physical Property: Id 296
                    /// </summary>
                    [ObjectID(296)]
                    private DTSingle gpm;

                    /// <summary>
                    /// Physical Property.
                    /// </summary>
                    private DTSingle hcdp;


                    /// <summary>
                    /// Object constructor.
                    /// </summary>
                    public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {

                    }

                    /// <summary>
                    /// Gets the stream name, or a default name from the array position.
                    /// </summary>
                    public override string ObjectName
                    {
                        get
                        {
                            // A stream with no setup entry, or with an empty name, gets a
                            // generated name.
                            IProductStream pIItem = App.GetStream(Ordinal);
                            string sizText = (pIItem != null) ? pIItem.Name : null;
                            // Fallback is text 327 plus a 1-based position.
                            return (!string.IsNullOrEmpty(sizText)) ? sizText : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
                        }
                    }

                    /// <summary>
                    /// Gets the object name.
                    /// </summary>
                    public override string ToString()
                    {
                        return ObjectName;
                    }
                }
            }
        }
    }
}
