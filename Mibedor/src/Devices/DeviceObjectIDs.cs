namespace Mibedor.Devices
{
    /// <summary>
    /// Object ids of the system event wrappers (DeviceEvents). Each value is the index of its text
    /// in the language table.
    /// </summary>
    public enum edbDeviceObject
    {
        EventIndex = 11,
        ClassEvent = 28,
        EvGenManual = 29,
        EvGenDIReserved = 30,
        EvGenDI = 31,
        EvGenDOReserved = 32,
        EvGenDO = 33,
        EvGenAlarmIndex = 34,
        EvGenAlarmState = 35,
        EvGenAlarmMode = 36,
        eventInterval = 37,
        evGenMonthly_3 = 38,
        evGenMonthly_2 = 39,
        timeHour = 40,
        timeMinute = 41,
        evGenWeekly_2 = 42,
        InvalidEventGen = 244,
        timeAnyHour = 246,
        EnumAlarmStart = 247,
        EvGenManual2 = 504,
        EvGenSensor = 920,
    }

    /// <summary>
    /// Object ids of the Sim2251 result section. Each value is the index of its text in the
    /// language table.
    /// </summary>
    public enum edbObjectTag
    {
        aga8Wobbe = 291,
        total_gpm = 296,
        unnormalized_sum_mole_prct = 298,
        mole_percent_disc_inputs = 560,
        mole_percent_index1_used = 651,
        mole_percent_index2_used = 652,
        CalibrationAnalysis_Flag = 657,
        Month = 659,
        Day = 660,
        Year = 661,
        Hour = 662,
        Minute = 663,
        status_flags_sim2251 = 664,
        fs_flags_lo1 = 665,
        fs_flags_hi1 = 667,
        fs_flags_lo2 = 668,
        fs_flags_hi2 = 669,
        fs_flags_lo3 = 670,
        fs_flags_hi3 = 671,
        fs_flags_lo4 = 672,
        fs_flags_hi4 = 673,
        fs_flags_lo5 = 674,
        fs_flags_hi5 = 675,
        AGA8D_AnalysisCycleTime = 677,
        AGA8D_CalibrationCycleTime = 678,
        aga8BTUD = 679,
        aga8BTUS = 680,
        RD = 681,
        CZ = 682,
        actual_btu = 683,
        last_actual_btu = 684,
        last_aga8_btu_d = 685,
        last_aga8_btu_s = 686,
        last_wobb = 687,
        last_rel_dens = 688,
        last_z_value = 689,
        last_total_GPM = 690,
        last_unnormalized_mole_pct = 691,
        Results_AGA8_Size = 692,
        ucConstantTime_a = 695,
        aga8b21_stream_mask = 696,
        current_month = 702,
        current_day = 703,
        current_year = 704,
        current_hour = 705,
        current_minute = 706,
        next_stream = 707,
        gpm_disc_inputs = 726,
    }

    /// <summary>
    /// Object ids of the ClassF display, Modbus slave and component sections: language table
    /// indexes, except DisplayColors and DictCodes, which are the application's dictionary ids.
    /// </summary>
    public static class DeviceObjectID
    {
        public const int DictCodes = 11;
        public const int DisplayColors = 14;
        public const int DisplayTitle = 43;
        public const int DisplayKey = 44;
        public const int ModbusSlaveAddress = 212;
        public const int ModbusProtocol = 213;
        public const int ModbusSlaveSection = 223;
        public const int GraphicsSection = 224;
        public const int DisplayArray = 224;
        public const int SetupPivotTableComponentRecords = 233;
        public const int CompRecords = 233;
        public const int DisplayUnits = 345;
        public const int DisplayBacklightTimeout = 347;
        public const int DisplayLayout = 348;
        public const int DisplayLedTimers = 349;
        public const int DisplayDiagnostic = 350;
        public const int DisplayMenuTimeout = 351;
        public const int DisplaySecurityCode = 561;
        public const int DisplayUseCommas = 567;
        public const int AnalysisComponentCode = 771;
        public const int AnalysisUSCompCode = 789;
        public const int AnalysisUKCompCode = 790;
        public const int AnalysisAGA8CompCode = 791;
        public const int DisplayColor = 927;
    }
}

namespace Mibedor.Devices
{
    /// <summary>
    /// Element sizes of formatted device fields, in bytes: an ANSI string keeps two bytes per
    /// character (see FieldSize on DTANSIString).
    /// </summary>
    public enum FormattingType : ushort
    {
        ANSIString = 2,
    }
}
