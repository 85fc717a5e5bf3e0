/*
 * Declares the named value sets for configuration fields such as I/O modes, alarm and discrete
 * states, analysis event codes, calculator operators, data type codes, calendar fields, gas
 * components, streams, sensors and serial settings. Enums marked byte fit in one byte and the rest
 * are int. All but two are numbered implicitly from 0 in declaration order, so inserting or
 * reordering a member renumbers every later one. Only edbAnalysisEventCode and edbItemsStateTCD
 * set explicit values.
 */
namespace Mibedor.ICE {
    public enum edbAOTrackMode : byte {
        Disabled,
        Control,
        Signal
    }

    public enum edbAlarmEventMode {
        Current,
        Latch,
        Both
    }

    public enum edbAlarmSenseMode : byte {
        Ascending,
        Descending
    }

    public enum edbAnalysisChannel {
        Primary,
        Secondary
    }

    /// <summary>
    /// Stored as a byte. The implicit codes run from NONE (0) to INVALID (102). Codes 103–223 and
    /// 232–239 have no name, and casting a byte in those ranges gives an unnamed value instead of
    /// failing.
    /// </summary>
    public enum edbAnalysisEventCode : byte {
        NONE,
        START_ANALYSIS,
        END_ANALYSIS,
        TAPE_RUN,
        INHIBIT_OFF,
        INHIBIT_ON,
        /// <summary>
        /// Up to SOLENOID_5_ON (65), each OFF code is even and its ON code is OFF + 1. For example,
        /// RELAY_n_OFF = 4 + 2n, so RELAY_1_OFF is 6 and RELAY_4_ON is 13.
        /// </summary>
        RELAY_1_OFF,
        RELAY_1_ON,
        RELAY_2_OFF,
        RELAY_2_ON,
        RELAY_3_OFF,
        RELAY_3_ON,
        RELAY_4_OFF,
        RELAY_4_ON,
        SOLENOID_1_OFF,
        SOLENOID_1_ON,
        SOLENOID_2_OFF,
        SOLENOID_2_ON,
        SOLENOID_3_OFF,
        SOLENOID_3_ON,
        SOLENOID_4_OFF,
        SOLENOID_4_ON,
        VALVE_1_OFF,
        VALVE_1_ON,
        VALVE_2_OFF,
        VALVE_2_ON,
        VALVE_3_OFF,
        VALVE_3_ON,
        VALVE_4_OFF,
        VALVE_4_ON,
        SUMATION_OFF,
        SUMATION_ON,
        DETECT_POSITIVE_PEAK,
        DETECT_NEGATIVE_PEAK,
        WIDTH_DETECT_OFF,
        WIDTH_DETECT_ON,
        /// <summary>
        /// FILTER_SYNC17000 is 36, apart from FILTER_RAW (38), FILTER_AVE8 (39) and FILTER_SYNC250
        /// to FILTER_SYNC8500 (40–45), so the filter codes are not one contiguous range.
        /// </summary>
        FILTER_SYNC17000,
        PURGE_NEXT,
        FILTER_RAW,
        FILTER_AVE8,
        FILTER_SYNC250,
        FILTER_SYNC500,
        FILTER_SYNC1000,
        FILTER_SYNC2000,
        FILTER_SYNC4000,
        FILTER_SYNC8500,
        SAMPLE_SHUTOFF,
        PEAK_WIDTH_x_60,
        PEAK_WIDTH_x_200,
        PEAK_WIDTH_x_333,
        PEAK_WIDTH_x_500,
        PEAK_WIDTH_x_733,
        PEAK_WIDTH_x_1000,
        PEAK_WIDTH_x_1533,
        PEAK_WIDTH_x_2000,
        PEAK_WIDTH_x_3000,
        PEAK_WIDTH_x_4000,
        PEAK_WIDTH_x_5000,
        PEAK_WIDTH_x_6000,
        PEAK_WIDTH_x_7000,
        PEAK_WIDTH_x_15000,
        PEAK_WIDTH_x_20000,
        PEAK_WIDTH_x_28000,
        PEAK_WIDTH_x_37000,
        SOLENOID_5_OFF,
        SOLENOID_5_ON,
        /// <summary>
        /// SAMPLE_TURNON (66) shifts the pairing, and from here OFF codes are odd. LED_n_OFF = 65 +
        /// 2n gives LED_1_OFF 67 and LED_8_ON 82; PSEUDO_n_OFF = 81 + 2n gives PSEUDO_1_OFF 83 and
        /// PSEUDO_7_ON 96.
        /// </summary>
        SAMPLE_TURNON,
        LED_1_OFF,
        LED_1_ON,
        LED_2_OFF,
        LED_2_ON,
        LED_3_OFF,
        LED_3_ON,
        LED_4_OFF,
        LED_4_ON,
        LED_5_OFF,
        LED_5_ON,
        LED_6_OFF,
        LED_6_ON,
        LED_7_OFF,
        LED_7_ON,
        LED_8_OFF,
        LED_8_ON,
        PSEUDO_1_OFF,
        PSEUDO_1_ON,
        PSEUDO_2_OFF,
        PSEUDO_2_ON,
        PSEUDO_3_OFF,
        PSEUDO_3_ON,
        PSEUDO_4_OFF,
        PSEUDO_4_ON,
        PSEUDO_5_OFF,
        PSEUDO_5_ON,
        PSEUDO_6_OFF,
        PSEUDO_6_ON,
        PSEUDO_7_OFF,
        PSEUDO_7_ON,
        /// <summary>
        /// The SLOPE_DET codes take 97–101, which puts INVALID, the last implicit code, at 102.
        /// </summary>
        SLOPE_DET_7,
        SLOPE_DET_10,
        SLOPE_DET_15,
        SLOPE_DET_22,
        SLOPE_DET_30,
        INVALID,
        /// <summary>
        /// Explicit numbering restarts here: SCREEN_GAIN_x_1 to x_50 take 224–231.
        /// </summary>
        SCREEN_GAIN_x_1 = 224,
        SCREEN_GAIN_x_2,
        SCREEN_GAIN_x_5,
        SCREEN_GAIN_x_10,
        SCREEN_GAIN_x_20,
        SCREEN_GAIN_x_30,
        SCREEN_GAIN_x_40,
        SCREEN_GAIN_x_50,
        /// <summary>
        /// PEAK_START_CODE to PEAK_INF2_CODE take 240–244, so every value still fits in a byte.
        /// </summary>
        PEAK_START_CODE = 240,
        PEAK_MAX_CODE,
        PEAK_STOP_CODE,
        PEAK_INF1_CODE,
        PEAK_INF2_CODE
    }

    public enum edbAnalyticalMethod {
        Area,
        Height,
        FixedArea,
        FixedHeight
    }

    public enum edbBaselineMethod {
        Drop,
        Slope
    }

    /// <summary>
    /// Acknowledge sits at 2, so Disable is 3 here but 2 in edbButtonFunctionOld. A numeric cast
    /// between the two keeps Bypass and Halt but turns the old Disable into Acknowledge.
    /// </summary>
    public enum edbButtonFunction : byte {
        Bypass,
        Halt,
        Acknowledge,
        Disable
    }

    public enum edbButtonFunctionOld : byte {
        Bypass,
        Halt,
        Disable
    }

    public enum edbCalGasEntryUnits {
        MolePercent,
        MoleFraction,
        PPM,
        PPB,
        LbMMScf
    }

    /// <summary>
    /// Add to Divide are 0–3 and AND to XNOR are 4–9 here. edbLogicType puts AND to XNOR at 6–11
    /// and Add to Divide at 29–32, so no single offset maps between the two enums.
    /// </summary>
    public enum edbCalculatorBinaryOperator : byte {
        Add,
        Subtract,
        Multiply,
        Divide,
        AND,
        NAND,
        OR,
        NOR,
        XOR,
        XNOR
    }

    /// <summary>
    /// Linear, Polynomial and PID are 0–2 here and 34–36 in edbLogicType; None (3) has no
    /// counterpart there.
    /// </summary>
    public enum edbCalculatorUnaryComplex : byte {
        Linear,
        Polynomial,
        PID,
        None
    }

    /// <summary>
    /// Log10 (0) through Divide_by_PI (15) appear in the same order in edbLogicType at 13–28, so
    /// the logic value is the operator value plus 13. Unused (16) has no counterpart.
    /// </summary>
    public enum edbCalculatorUnaryOperator : byte {
        Log10,
        NaturalLog,
        SquareRoot,
        Inverse,
        Abs,
        ArcSine,
        ArcCosine,
        ArcTangent,
        Sine,
        Cosine,
        Tangent,
        Radians,
        Degrees,
        ChangeSign,
        Multiply_by_PI,
        Divide_by_PI,
        Unused
    }

    /// <summary>
    /// None is 0, so a default-initialized field reports no error.
    /// </summary>
    public enum edbCalibrationError {
        None,
        CalGas,
        Input,
        Deviation,
        RtDeviation,
        StreamType,
        NotFound,
        NoData
    }

    public enum edbCalibrationType {
        GainFactor,
        Offset
    }

    public enum edbControllerModeEnum : byte {
        Unused,
        Activate
    }

    public enum edbDOControlMode {
        Auto,
        Off,
        On
    }

    public enum edbDataClassifier : byte {
        Discrete,
        Analog,
        Frequency
    }

    public enum edbDataDirection : byte {
        Input,
        Output
    }

    public enum edbDataSource : byte {
        Hardware,
        Telemetry,
        Application
    }

    /// <summary>
    /// Bit0 to Bit7 equal their bit index 0–7, Byte is 8, and Invalid is the last code at 31.
    /// </summary>
    public enum edbDataTypeCode {
        Bit0,
        Bit1,
        Bit2,
        Bit3,
        Bit4,
        Bit5,
        Bit6,
        Bit7,
        Byte,
        SByte,
        UInt16,
        Int16,
        UInt32,
        Int32,
        Float,
        Double,
        Timestamp,
        Time,
        Date,
        DateUS,
        Accum,
        UInt64,
        Average,
        String,
        BoardTempF,
        BoardTempC,
        Int64,
        Complex,
        FixedFloat,
        AnalysisTicks,
        Timer10HzTicks,
        Invalid
    }

    /// <summary>
    /// Each value is the day number minus one: _1st is 0, _15th is 14 and _31st is 30.
    /// </summary>
    public enum edbDeviceDayOfMonth : byte {
        _1st,
        _2nd,
        _3rd,
        _4th,
        _5th,
        _6th,
        _7th,
        _8th,
        _9th,
        _10th,
        _11th,
        _12th,
        _13th,
        _14th,
        _15th,
        _16th,
        _17th,
        _18th,
        _19th,
        _20th,
        _21st,
        _22nd,
        _23rd,
        _24th,
        _25th,
        _26th,
        _27th,
        _28th,
        _29th,
        _30th,
        _31st
    }

    /// <summary>
    /// Sunday is 0 through Saturday 6, the same numbering as System.DayOfWeek.
    /// </summary>
    public enum edbDeviceDayOfWeek : byte {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>
    /// January is 0 and December is 11, one less than DateTime.Month.
    /// </summary>
    public enum edbDeviceMonth : byte {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    public enum edbDiscreteActiveState : byte {
        Open,
        Closed
    }

    public enum edbDiscreteOutputActiveState : byte {
        DeEnergized,
        Energized
    }

    public enum edbDiscreteOutputClass {
        Unknown,
        Telemetry,
        Valve,
        Relay,
        Solenoid,
        LED
    }

    public enum edbDiscreteState : byte {
        Off,
        On
    }

    /// <summary>
    /// Methane is 0 and None is 30, so a default-initialized field holds Methane, not None.
    /// </summary>
    public enum edbGlobalComponentID {
        Methane,
        Nitrogen,
        CarbonDioxide,
        Ethane,
        Propane,
        Water,
        HydrogenSulfide,
        Hydrogen,
        CarbonMonoxide,
        Oxygen,
        Isobutane,
        NormalButane,
        Isopentane,
        NormalPentane,
        Hexane,
        Heptane,
        Octane,
        Nonane,
        Decane,
        Helium,
        Argon,
        _2_2_DimethylPropane,
        _2_MethylPentane,
        _3_MethylPentane,
        _2_2_DimethylButane,
        _2_3_DimethylButane,
        Ethylene,
        Propylene,
        MethylAlcohol,
        SulfurDioxide,
        None
    }

    /// <summary>
    /// None is 8; the default value 0 is MolarMass.
    /// </summary>
    public enum edbGlobalConstantType {
        MolarMass,
        IdealGrossHV,
        IdealNetHV,
        ZFactor,
        GPM,
        GrossBTU,
        NetBTU,
        IdealGasRelativeDensity,
        None
    }

    public enum edbInputDiscreteAction : byte {
        Standard,
        Bypass,
        Halt,
        Acknowledge
    }

    public enum edbItemsStatePD : byte {
        Initialized,
        CaptureZero,
        RRAOnly,
        RRASample,
        Completed,
        Invalid
    }

    /// <summary>
    /// Numbering starts at 1 and Invalid is 128, the high bit of the byte alone. The value 0, which
    /// an uninitialized field holds, has no name.
    /// </summary>
    public enum edbItemsStateTCD : byte {
        Started = 1,
        Ended,
        Summed,
        Captured,
        Processed,
        Invalid = 128
    }

    public enum edbLogicType {
        EQ,
        NE,
        GT,
        GE,
        LE,
        LT,
        AND,
        NAND,
        OR,
        NOR,
        XOR,
        XNOR,
        NOT,
        Log10,
        NaturalLog,
        SquareRoot,
        Inverse,
        Abs,
        ArcSine,
        ArcCosine,
        ArcTangent,
        Sine,
        Cosine,
        Tangent,
        Radians,
        Degrees,
        ChangeSign,
        Multiply_by_PI,
        Divide_by_PI,
        Add,
        Subtract,
        Multiply,
        Divide,
        Power,
        Linear,
        Polynomial,
        PID,
        Invalid
    }

    public enum edbObjectCalTableType : byte {
        Table1,
        Table2
    }

    public enum edbParityType {
        None,
        Odd,
        Even
    }

    /// <summary>
    /// Table1 and Table2 keep the values 0 and 1 from edbObjectCalTableType; AllTables is 2 and
    /// None is 3.
    /// </summary>
    public enum edbPivotCalTableType : byte {
        Table1,
        Table2,
        AllTables,
        None
    }

    public enum edbPortUse {
        Slave,
        Valnoria
    }

    public enum edbProductStreamState {
        Idle,
        Queued,
        Purging,
        Running
    }

    public enum edbProductStreamType : byte {
        Process,
        Reference,
        Calibration,
        Baseline
    }

    public enum edbProtocolType {
        Enron,
        Modicon16,
        Modicon32
    }

    public enum edbRetentionTimeUpdate {
        Calibration,
        Analysis,
        None
    }

    public enum edbSensorClass : byte {
        Standard,
        Application,
        TCD,
        H2S,
        H2O,
        CO2,
        O2,
        Unused
    }

    /// <summary>
    /// Primary 0 and Secondary 1 match edbAnalysisChannel; Unused is 2.
    /// </summary>
    public enum edbSensorSelection : byte {
        Primary,
        Secondary,
        Unused
    }

    /// <summary>
    /// GreaterThan through LessThan are 0–3, and adding 2 gives edbLogicType GT, GE, LE and LT.
    /// None (4) has no counterpart.
    /// </summary>
    public enum edbSetpointEvaluation {
        GreaterThan,
        GreaterThanOrEqual,
        LessThanOrEqual,
        LessThan,
        None
    }

    /// <summary>
    /// Numbered like edbDiscreteState: Off is 0 and On is 1.
    /// </summary>
    public enum edbStandardDiscreteState : byte {
        Off,
        On
    }
}
