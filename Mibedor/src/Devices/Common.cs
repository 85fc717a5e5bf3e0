/*
 * Defines the shared vocabulary of the device model: delegates for field and configuration events,
 * a generic typed array interface, and many enums that fix the numeric codes of device settings,
 * analysis events, data types and component ids. Several enums give two or more names to one
 * value, for example PropertyState.Browsable and Included both equal Ok. Converting such a number
 * back to text may yield any of its aliases. Code should compare values, not names. Most enums
 * count up from zero in declaration order, so moving or inserting a member changes every value
 * after it.
 */
using System;
using Mibedor.Devices.Communications;

namespace Mibedor.Devices
{
    /// <summary>
    /// Handlers of this delegate receive the sending object as well as the field.
    /// OnFieldValueChanged below receives only the field.
    /// </summary>
    public delegate void OnFieldUpdate(Object sender, IDeviceObject field);
    public delegate void OnFieldValueChanged(IDeviceObject field);
    /// <summary>
    /// Ok, Browsable and Included are all 0, and Unused, Hidden and Excluded are all 1. A test for
    /// Ok therefore also matches Browsable and Included. Error is 2 and ReadOnly is 3.
    /// </summary>
    public enum PropertyState { Ok, Unused, Error, ReadOnly, Browsable = Ok, Hidden = Unused, Included = Ok, Excluded = Unused }
    /// <summary>
    /// The values start at None = 0, so a default Permission gives no access; NotAllowed names
    /// the same no-access value.
    /// </summary>
    enum Permission { None = 0, ReadOnly, ReadWrite, NotAllowed = None }

    /// <summary>
    /// Unknown is 0, so a default VaFetchType is Unknown.
    /// </summary>
    public enum VaFetchType { Unknown = 0, FixedFloat, Archive, Object }
    /// <summary>
    /// The values run 0 to 7 in declaration order: DI is 0, AO is 3 and Motor is 7.
    /// </summary>
    public enum InternalIOType { DI = 0, DO, AI, AO, FI, FO, PID, Motor }
    #region Programming Objects
    /// <summary>
    /// Handlers receive the application together with a message and a caption.
    /// </summary>
    public delegate void OnConfigActionComplete(IDeviceApplication iApp, string message, string caption);

    /// <summary>
    /// Gives typed, indexed and enumerable access to the items of a device array. SetItem and the
    /// indexer setter replace an item by position, while AddItem, AddItemRef and AddRange append
    /// items. ToArray returns the items as a plain T array.
    /// </summary>
    public interface TDeviceArray<T> : IDeviceArray, IDeviceObject, System.Collections.Generic.IEnumerable<T>
    {
        void OverrideItem(T value, int index);
        void AddItem(T value);
        void AddItemRef(T value);
        T GetAbsItem(int index);
 
        T this[int index] { get;  set; }
        void SetItem(T value, int index);
        T[] ToArray();
        void AddRange(T[] items);
    }
    #endregion
    #region Edr Types
    public enum edbAnalyticalMethod : int { Area, Height, FixedArea, FixedHeight }
    public enum edbBaselineMethod : int { Drop, Slope }
    public enum edbRetentionTimeUpdate : int { Calibration, Analysis, None }
    public enum edbProtocolType : int { Enron, Modicon16, Modicon32, Generic };
    public enum edbParityType : int { None, Odd, Even };
    public enum edbUsageTypes : int { UserModbus, Sim2251 };
    public enum edbAOTrackMode : byte { Disabled, Control, Signal }
    public enum edbDataDirection : byte { Input, Output }
    /// <summary>
    /// The byte values run from Initialized = 0 to Invalid = 5.
    /// </summary>
    public enum edbItemsStatePD : byte { Initialized, CaptureZero, RRAOnly, RRASample, Completed, Invalid }
    /// <summary>
    /// Numbering starts at Started = 1, so 0, the default value, is not a named member. Started
    /// through Summation are 1 to 6, and Invalid is 128, the high bit of the byte.
    /// </summary>
    public enum edbItemsStateTCD : byte { Started=1, Ended, Summed, Captured, Processed, Summation, Invalid=128 }
    public enum edbAnalysisChannel : int { Virtual1, Virtual2, Virtual3, Virtual4  };
    /// <summary>
    /// The codes are byte values. From Relay_1 through Width_Detect each Off code is even and its
    /// On code odd, for example Relay_1_Off = 6 and Relay_1_On = 7. For the LED and PSEUDO groups
    /// the pattern flips: LED_1_Off = 67 and LED_1_On = 68. Parity therefore cannot tell off from
    /// on across the whole table.
    /// </summary>
    public enum edbAnalysisEventCode : byte
    { 
        None = 0, Analysis_Start = 1, Analysis_End = 2, Tape_Move = 3, Inhibit_Off = 4, Inhibit_On = 5, 
        Relay_1_Off = 6 , Relay_1_On = 7, Relay_2_Off = 8, Relay_2_On = 9, Relay_3_Off = 10, Relay_3_On = 11, 
        Relay_4_Off = 12, Relay_4_On = 13, Solenoid_1_Off = 14, Solenoid_1_On = 15, Solenoid_2_Off = 16, Solenoid_2_On = 17, 
        Solenoid_3_Off = 18, Solenoid_3_On = 19, Solenoid_4_Off = 20, Solenoid_4_On = 21, Valve_1_Off = 22, Valve_1_On = 23, 
        Valve_2_Off = 24, Valve_2_On = 25, Valve_3_Off = 26, Valve_3_On = 27, Valve_4_Off = 28, Valve_4_On = 29, 
        Summation_Off = 30, Summation_On = 31, Detect_Positive_Peak = 32, Detect_Negative_Peak = 33, 
        Width_Detect_Off = 34, Width_Detect_On = 35, Ave_17000_ms = 36, Purge_Next = 37, Ave_None = 38, AveBoxcar_8 = 39, 
        Ave_250_ms = 40, Ave_500_ms = 41, Ave_1000_ms = 42, Ave_2000_ms = 43, Ave_4000_ms = 44, Ave_8500_ms = 45, 
        Sample_Shutoff_Enable = 46, Width_60 = 47, Width_200 = 48, Width_333 = 49, Width_500 = 50, Width_733 = 51, 
        Width_1000 = 52, Width_1533 = 53, Width_2000 = 54, Width_3000 = 55, Width_4000 = 56, Width_5000 = 57, 
        Width_6000 = 58, Width_7000 = 59, Width_15000 = 60, Width_20000 = 61, Width_28000 = 62, Width_37000 = 63, 
        Solenoid_5_Off = 64, Solenoid_5_On = 65, Sample_Shutoff_Disable = 66, 
        LED_1_Off = 67, LED_1_On = 68, LED_2_Off = 69, LED_2_On = 70, LED_3_Off = 71, LED_3_On = 72, 
        LED_4_Off = 73, LED_4_On = 74, LED_5_Off = 75, LED_5_On = 76, LED_6_Off = 77, LED_6_On = 78, 
        LED_7_Off = 79, LED_7_On = 80, LED_8_Off = 81, LED_8_On= 82, 
        PSEUDO_1_Off = 83, PSEUDO_1_On = 84, PSEUDO_2_Off = 85, PSEUDO_2_On = 86, PSEUDO_3_Off = 87, PSEUDO_3_On = 88, 
        PSEUDO_4_Off = 89, PSEUDO_4_On = 90, PSEUDO_5_Off = 91, PSEUDO_5_On = 92, PSEUDO_6_Off = 93, PSEUDO_6_On = 94, 
        PSEUDO_7_Off = 95, PSEUDO_7_On = 96,
        Slope_Det_7 = 97, Slope_Det_10 = 98, Slope_Det_15 = 99, Slope_Det_22 = 100, Slope_Det_30 = 101, INVALID = 102, Cycle_End = 103,
        /// <summary>
        /// Timed event codes of the GC tables (Formatting: discrete output, integration and
        /// spectrum gain events), numbered on from Cycle_End in the order of those tables.
        /// Valve_Num_1 and Gain_1 are the first codes of the valve and spectrum gain tables.
        /// </summary>
        TE_Analyze_Start = 104,
        /// <summary>
        /// These codes continue consecutively from TE_Analyze_Start = 104. Prelim_CO2 through
        /// Prelim_UNKNOWN also take 104 to 111, so a lone code in that range can mean either a
        /// timed event or a preliminary mark.
        /// </summary>
        TE_Cycle_BufferPurge_On = 105, TE_Cycle_BufferPurge_Off = 106, TE_Cycle_BackgroundValve_On = 107, TE_Cycle_BackgroundValve_Off = 108,
        TE_Cycle_CalibrationValve_On = 109, TE_Cycle_CalibrationValve_Off = 110, TE_Cycle_HiCalibrationValve_On = 111, TE_Cycle_HiCalibrationValve_Off = 112,
        TE_Cycle_ExtOut_1_On = 113, TE_Cycle_ExtOut_1_Off = 114, TE_Cycle_ExtOut_2_On = 115, TE_Cycle_ExtOut_2_Off = 116,
        TE_Cycle_ExtOut_3_On = 117, TE_Cycle_ExtOut_3_Off = 118, TE_Cycle_ExtOut_4_On = 119, TE_Cycle_ExtOut_4_Off = 120,
        TE_Cycle_ReverseFlow_On = 121, TE_Cycle_ReverseFlow_Off = 122, TE_Cycle_LiquidInount_On = 123, TE_Cycle_LiquidInount_Off = 124,
        TE_Cycle_LiquidOutount_On = 125, TE_Cycle_LiquidOutount_Off = 126, TE_Cycle_SprayerPump_On = 127, TE_Cycle_SprayerPump_Off = 128,
        TE_Sampling_Off = 129, TE_Sampling_On = 130, TE_Valve_Backpressure_On = 131, TE_Valve_Backpressure_Off = 132,
        TE_Valve_PressureHold_On = 133, TE_Valve_PressureHold_Off = 134,
        TE_IntegrationWindow_On = 135, TE_IntegrationWindow_Off = 136, TE_Cycle_BufferPurge_Start = 137, TE_DetectionWindow_On = 138,
        TE_DetectionWindow_Off = 139, TE_SteepSlope_On = 140, TE_SteepSlope_Off = 141, TE_Integrator_SetFirst = 142,
        TE_Integrator_SetBeg = 143, TE_Integrator_BoostMode = 144, TE_Integrator_Boost = 145, TE_Integration_Disable = 146,
        TE_Integration_Enable = 147, TE_Blank_Enable = 148, TE_Blank_Disable = 149, TE_Cycle_Ready = 150,
        TE_Cycle_Hold = 151, TE_Cycle_Stop_Pressurize = 152, TE_Cycle_Stop_ValveTime = 153, TE_Cycle_Stop_TelemTime = 154,
        TE_Cycle_Stop_HoldTime = 155, TE_Cycle_Stop_SweepTime = 156, TE_Cycle_Stop_ValMissingCal = 157, TE_Cycle_Stop_5min_GasLimit = 158,
        TE_Cycle_Stop_SampleEntry = 159, TE_Cycle_Stop_Downselect = 160, TE_Cycle_Stop_SteelLimit = 161, TE_Cycle_Stop_PressureLimit = 162,
        TE_Cycle_Stop_Lockout = 163, TE_Cycle_Stop_Other = 164, TE_Cycle_Buffer_On = 165, TE_Cycle_Buffer_Off = 166,
        TE_Cycle_PurgeMainValve_On = 167, TE_Cycle_PurgeMainValve_Off = 168, TE_Cycle_Sweep_On = 169, TE_Cycle_Sweep_Off = 170,
        TE_SpectrumGain_100 = 171, TE_SpectrumGain_200 = 172, TE_SpectrumGain_400 = 173, TE_SpectrumGain_800 = 174,
        TE_SpectrumGain_1600 = 175, TE_SpectrumGain_DrkOffset = 176, TE_SpectrumGain_Off = 177, TE_SpectrumGain_On = 178,
        /// <summary>
        /// Table codes are reached by offset from these first codes. For example, Gain_1 + 3 = 171
        /// + 3 = 174, which is TE_SpectrumGain_800.
        /// </summary>
        Valve_Num_1 = TE_Cycle_BufferPurge_On, Gain_1 = TE_SpectrumGain_100,
        /// <summary>
        /// Integrate_INT is the first code of the integration table.
        /// </summary>
        Integrate_INT = TE_IntegrationWindow_On,
        /// <summary>
        /// The GC screens' names for the twelve timed event outputs (relays, solenoids and
        /// valves 1 to 4, two outputs to each event: Half1, Half2; Low is off, High is on), and
        /// for the summation, width detect and sample shutoff events.
        /// </summary>
        TimedEvent1Half1Low = Relay_1_Off, TimedEvent1Half1High = Relay_1_On, TimedEvent1Half2Low = Relay_2_Off, TimedEvent1Half2High = Relay_2_On,
        TimedEvent2Half1Low = Relay_3_Off, TimedEvent2Half1High = Relay_3_On, TimedEvent2Half2Low = Relay_4_Off, TimedEvent2Half2High = Relay_4_On,
        TimedEvent3Half1Low = Solenoid_1_Off, TimedEvent3Half1High = Solenoid_1_On, TimedEvent3Half2Low = Solenoid_2_Off, TimedEvent3Half2High = Solenoid_2_On,
        TimedEvent4Half1Low = Solenoid_3_Off, TimedEvent4Half1High = Solenoid_3_On, TimedEvent4Half2Low = Solenoid_4_Off, TimedEvent4Half2High = Solenoid_4_On,
        TimedEvent5Half1Low = Valve_1_Off, TimedEvent5Half1High = Valve_1_On, TimedEvent5Half2Low = Valve_2_Off, TimedEvent5Half2High = Valve_2_On,
        TimedEvent6Half1Low = Valve_3_Off, TimedEvent6Half1High = Valve_3_On, TimedEvent6Half2Low = Valve_4_Off, TimedEvent6Half2High = Valve_4_On,
        TimedEventSummationOff = Summation_Off, TimedEventSummationOn = Summation_On,
        TimedEventHalfWidthOff = Width_Detect_Off, TimedEventHalfWidthOn = Width_Detect_On,
        /// <summary>
        /// The two sample shutoff codes are not adjacent: enable is 46 and disable is 66.
        /// </summary>
        TimedEventSampleShutoff = Sample_Shutoff_Enable, TimedEventSampleShutoffOff = Sample_Shutoff_Disable,
        /// <summary>
        /// Screen_Gain_1 is 0xe0 = 224, and the following members count up to Screen_Gain_50 = 231.
        /// </summary>
        Screen_Gain_1 = 0xe0, Screen_Gain_2, Screen_Gain_5, Screen_Gain_10, Screen_Gain_20, Screen_Gain_30, Screen_Gain_40, Screen_Gain_50,

        /// <summary>
        /// ComponentStart is 0xf0 = 240, ComponentEnd is 241 and PeakRT is 242. ZeroOfSpan shares
        /// 240.
        /// </summary>
        ComponentStart = 0xf0, ComponentEnd, PeakRT,
        ZeroOfSpan = ComponentStart,

        /// <summary>
        /// The chart's names for the component marks: the start is drawn high, the end low, and
        /// the peak carries the retention time text.
        /// </summary>
        ComponentHigh = ComponentStart, ComponentLow = ComponentEnd, ComponentStreak__ToDelete = PeakRT,

        /// <summary>
        /// Preliminary detection marks, drawn as short ticks on the chart. Their codes follow
        /// Cycle_End.
        /// </summary>
        Prelim_CO2 = 104, Prelim_H2O, Prelim_N2, Prelim_NH3, Prelim_NO, Prelim_O2, Prelim_SO2, Prelim_UNKNOWN
    };

    /// <summary>
    /// Port A events of a speed sequence, compared with the raw timed event codes: port A is
    /// driven by valve 1.
    /// </summary>
    public enum edbSpeedSeqEventCode : ushort
    {
        /// <summary>
        /// These values are 22 and 23, stored as ushort. Comparing one with an edbAnalysisEventCode
        /// requires casting one side.
        /// </summary>
        PortAReset = edbAnalysisEventCode.Valve_1_Off, PortASet = edbAnalysisEventCode.Valve_1_On
    };

    public enum edbAlarmEventMode : int { Current, Latch, Both };
    public enum edbCalibrationType : int {GainFactor, Offset};
    public enum edbCalGasEntryUnits : int { MolePercent, MoleFraction, PPM, PPB, LbMMScf, IntlBTUPerCF }
    /// <summary>
    /// Controller through ADFIO are 0 to 7. Unknown and Invalid are both 0xff = 255.
    /// </summary>
    public enum edbCardType : int { Controller, ValveDriver, TCDSensor, H2SSensor, Retrofit, OvenController, H2SModule, ADFIO, Unknown = 0xff, Invalid = Unknown }

    public enum edbDOControlMode : int { Auto, Off, On }
    public enum edbDataSource : byte { Hardware, Telemetry, Application} 
    /// <summary>
    /// Bit0 to Bit7 are 0 to 7, so a bit type's value is its bit number; for example, Bit5 is 5.
    /// Byte follows at 8.
    /// </summary>
    public enum edbDataTypeCode : int 
    {
        Bit0, Bit1, Bit2, Bit3, Bit4, Bit5, Bit6, Bit7, Byte, SByte,
        UInt16, Int16, UInt32, Int32, Float, Double, Timestamp, Time, Date, DateUS,
        Accum, UInt64, Average, String, BoardTempF, BoardTempC, Int64, Complex,
        FixedFloat, AnalysisTicks, TimerTicks, RTCInfo,
        Invalid, Boolean, Enum, Enum32, Bytes
    }
    /// <summary>
    /// NoneAssigned is the type of a channel left at its default, the same code as Discrete.
    /// </summary>
    public enum edbChannelType : byte { Discrete, Analog, Frequency, Motor, PID, NoneAssigned = Discrete }
    /// <summary>
    /// _1st is 0, so a member's value is the day minus one: _31st is 30.
    /// </summary>
    public enum edbDeviceDayOfMonth : byte {_1st, _2nd, _3rd, _4th, _5th, _6th,_7th, _8th, _9th, _10th, _11th, _12th,_13th, _14th, _15th, _16th, _17th, _18th,_19th, _20th, _21st, _22nd, _23rd, _24th,_25th, _26th, _27th, _28th, _29th, _30th, _31st}
    /// <summary>
    /// Sunday is 0 and Saturday is 6, the same order and values as System.DayOfWeek.
    /// </summary>
    public enum edbDeviceDayOfWeek : byte {Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday}
    /// <summary>
    /// January is 0, so the value is the month number minus one.
    /// </summary>
    public enum edbDeviceMonth :byte {January, February, March, April, May, June, July, August, September, October, November, December}

    public enum edbDiscreteActiveState : byte { Open, Closed}
    public enum edbButtonFunction : byte { Bypass, Halt, Acknowledge, Disable }
    /// <summary>
    /// This older list has no Acknowledge member, so Disable is 2 here but 3 in edbButtonFunction.
    /// A straight cast between the two enums does not preserve Disable.
    /// </summary>
    public enum edbButtonFunctionOld : byte { Bypass, Halt, Disable }
    public enum edbDiscreteOutputActiveState : byte { DeEnergized, Energized }
    public enum edbDiscreteOutputClass : int 
    {
        Unknown, Telemetry, Valve,Relay, Solenoid, LED
    }
    public enum edbDiscreteState : byte { Off, On };
    /// <summary>
    /// Methane is 0 and SulfurDioxide is 29, with None following at 30. C29isoPrime shares the
    /// value 29 with SulfurDioxide.
    /// </summary>
    public enum edbGlobalComponentID : int
    { 
        Methane, Nitrogen, CarbonDioxide, Ethane, Propane, Water, HydrogenSulfide, Hydrogen, CarbonMonoxide, Oxygen, 
        Isobutane, NormalButane, Isopentane, NormalPentane, Hexane, Heptane, Octane, Nonane, Decane, Helium, Argon, 
        _2_2_DimethylPropane, _2_MethylPentane, _3_MethylPentane, _2_2_DimethylButane, _2_3_DimethylButane, Ethylene, Propylene,
        MethylAlcohol, SulfurDioxide,
        None, C29isoPrime = SulfurDioxide
    }
    public enum edbGlobalConstantType : int{MolarMass , IdealGrossHV, IdealNetHV, ZFactor, GPM ,GrossBTU , NetBTU , IdealGasRelativeDensity , None}
    /// <summary>
    /// The four comparisons are 0 to 3 and None is 4.
    /// </summary>
    public enum edbSetpointEvaluation : int { GreaterThan, GreaterThanOrEqual, LessThanOrEqual, LessThan, None}
    public enum edbInputDiscreteAction : byte { Standard, Bypass, Halt, Acknowledge}
    public enum edbISOTemperatureOptions : byte {TCode_0C, TCode_15C, TCode_15_55C, TCode_20C, TCode_25C }
    /// <summary>
    /// Subtracting one from a non-disabled value gives A0 + 2 × A1. For example, A0_0_and_A1_1 = 3,
    /// and 3 − 1 = 2, so A0 is 0 and A1 is 1.
    /// </summary>
    public enum edbMuxSetting : int 
    {
        Disabled, 
        A0_0_and_A1_0,
        A0_1_and_A1_0,
        A0_0_and_A1_1,
        A0_1_and_A1_1
    }
    public enum edbObjectCalTableType : byte { Table1, Table2 }
    public enum edbPortUsage : int { UserModbus, Sim2251_GPA, Sim2251_ISO, Application }
    public enum edbPivotCalTableType : byte { Table1, Table2, AllTables, None}
    public enum edbProductStreamType : byte { Process, Reference, Calibration, Baseline }
    /// <summary>
    /// Waiting shares the value 1 with Queued, and Disabled shares the value 0 with Idle.
    /// </summary>
    public enum edbProductStreamState : int { Idle, Queued, Purging, Running, Waiting = Queued, Disabled = Idle }
    public enum edbCalculatorBinaryOperator : byte { Add, Subtract, Multiply, Divide, AND, NAND, OR, NOR, XOR, XNOR }
    public enum edbCalculatorUnaryComplex : byte { Linear, Polynomial, PID, None}
    public enum edbCalculatorUnaryOperator : byte
    {
        /// <summary>
        /// Log10 is listed before NaturalLog here, while edbLogicType lists NaturalLog first. A
        /// value therefore cannot be moved between the two enums by a fixed offset.
        /// </summary>
        Log10, NaturalLog, SquareRoot, Inverse, Abs, ArcSine, ArcCosine, ArcTangent, Sine, Cosine ,Tangent ,Radians ,Degrees ,ChangeSign ,Multiply_by_PI ,Divide_by_PI, Unused
    }
    public enum edbControllerModeEnum : byte { Unused , Activate}
    public enum edbSensorSelection : byte {Primary, Secondary, Unused }
    public enum edbStandardDiscreteState : byte {Off, On }
    /// <summary>
    /// Unused is 7, with Undefined as its alias, and MFMS continues at 8.
    /// </summary>
    public enum edbSensorClass : byte { Standard, Application, TCD, H2S, H2O, CO2, O2, Unused,
        MFMS, CarrierA, CarrierB, Temperature, Pressure, DensityTransducer, Normal, Flow, CowFlow, Meter, Undefined = Unused }
    public enum edbAlarmSenseMode : byte { Ascending, Descending }
    public enum edbAlarmAOState : byte {High, Low }
    public enum edbCalibrationError : int {None= 0, CalGas, Input, Deviation, RtDeviation, StreamType, NotFound, NoData }
    /// <summary>
    /// EQ to NOT are 0 to 12, and NaturalLog to Divide_by_PI are 13 to 28. Add to Divide are 29 to
    /// 32, and Invalid is 37. Edge, LowPassFilter and Type2_2 come after Invalid at 38 to 40, so a
    /// check for value &lt; Invalid excludes them.
    /// </summary>
    public enum edbLogicType : int 
    {
      EQ=0, NE, GT, GE, LE, LT, AND, NAND, OR, NOR, XOR, XNOR, NOT,NaturalLog, Log10, SquareRoot, Inverse, Abs, ArcSine, 
      ArcCosine, ArcTangent, Sine, Cosine, Tangent, Radians, Degrees, ChangeSign, Multiply_by_PI, Divide_by_PI, 
      Add, Subtract, Multiply, Divide, Power, Linear, Polynomial, PID, Invalid,
      Edge, LowPassFilter, Type2_2
    }
    #endregion
}
