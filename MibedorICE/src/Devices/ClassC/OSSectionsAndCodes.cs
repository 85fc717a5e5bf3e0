/*
 * Numbers the OS section classes and access codes for class C devices. OSSectionClass runs 0–9
 * with no gaps. OSAccessCode mixes implicit and explicit values, so it has gaps, and Invalid ends
 * it at 108. The class D enums reuse these names but give some codes other numbers, so values
 * cannot be exchanged between classes.
 */
namespace Mibedor.ICE.Devices.ClassC {
    public enum OSSectionClass {
        Undefined,
        Executable,
        Control,
        Results,
        Configuration,
        ValueGenerator,
        ValueReport,
        General,
        IO,
        UserReport
    }


    /// <summary>
    /// Codes 2–7, 39 and 41–63 are unassigned. Application_Identification = 8 opens the setup
    /// codes, which run 8–31 without gaps.
    /// </summary>
    public enum OSAccessCode {
        Application_Commander,
        Application_LoadLatest,
        Application_Identification = 8,
        Application_Parameters,
        Device_AnalogInput_Setup,
        Device_AnalogOutput_Setup,
        Device_DiscreteInput_Setup,
        Device_DiscreteOutput_Setup,
        Device_FrequencyInput_Setup,
        Device_FrequencyOutput_Setup,
        Device_Event_Setup,
        Device_Comm_Setup,
        Device_Display_Setup,
        Device_Alarm_Setup,
        Device_Periodic_Setup,
        Device_Archive_Setup,
        Device_Calculator_Setup,
        Device_Pivot_Setup,
        Device_Calibration_Setup,
        Device_AnalysisEvent_Setup,
        Device_Constants_Setup,
        Device_Stream_Setup,
        Device_System_Basics,
        Device_Stream_Lockout,
        Device_Serial_Ports,
        Device_Modbus_Registers,
        /// <summary>
        /// The explicit 32 equals the value this member would get implicitly. Result codes run
        /// 32–38, and Device_Tape_Statss jumps to 40.
        /// </summary>
        Application_Results = 32,
        Device_Control,
        Device_Result,
        Device_Calculator_Result,
        Device_Stream_Result,
        Device_Analysis_Result,
        Device_Calibration_Result,
        Device_Tape_Statss = 40,
        /// <summary>
        /// Archives start at 64. User_Archive1 to User_Archive8 take 68–75, followed by
        /// Customer_Info at 76 and hardware codes at 78–87.
        /// </summary>
        Device_Calibration_Archive = 64,
        Device_Periodic_Archive,
        Device_Alarm_Archive,
        Device_Analysis_Archive,
        Device_User_Archive1,
        Device_User_Archive2,
        Device_User_Archive3,
        Device_User_Archive4,
        Device_User_Archive5,
        Device_User_Archive6,
        Device_User_Archive7,
        Device_User_Archive8,
        Device_Customer_Info,
        Device_Section_Counts,
        HW_In_Chip_Flash,
        HW_In_Chip_RAM,
        HW_On_Board_NVRAM,
        HW_On_Board_SerialFlash,
        HW_On_Board_AI,
        HW_On_Board_AO,
        HW_On_Board_DI,
        HW_On_Board_DO,
        HW_On_Board_FI,
        HW_On_Board_FO,
        OS_Dump_Registers,
        /// <summary>
        /// Skips 89. OS_ADC32_Filter then takes 95, a value that class D leaves unnamed.
        /// </summary>
        OS_Sample_Data = 90,
        HW_On_Board_RTC,
        HW_On_Board_LED,
        HW_On_Board_Buttons,
        OS_LCDRemoteControl,
        OS_ADC32_Filter,
        HW_On_Board_Temp,
        HW_On_Board_CalCode,
        HW_On_Board_UID,
        OS_Id,
        OS_Force_Flash,
        OS_App_Control,
        OS_Timer,
        OS_RTC_Storage,
        OS_Motor,
        OS_Graphics,
        OS_Network_API,
        OS_Serial_API,
        Invalid
    }
}
