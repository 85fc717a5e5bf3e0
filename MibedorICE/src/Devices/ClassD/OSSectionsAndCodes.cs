/*
 * Numbers the OS section classes and access codes for class D devices, both internal.
 * OSSectionClass matches class C value for value, while OSAccessCode places several codes
 * differently.
 */
namespace Mibedor.ICE.Devices.ClassD {
    enum OSSectionClass {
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


    enum OSAccessCode {
        Application_Commander,
        Application_LoadLatest,
        /// <summary>
        /// Device_IOMap = 6 falls in the 2–7 range that class C leaves unnamed.
        /// </summary>
        Device_IOMap = 6,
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
        /// <summary>
        /// The explicit values leave 24 and 26 unnamed. From Stream_Setup (27) to
        /// Device_Calculator_Result (35), values match class C.
        /// </summary>
        Device_TimedEvent_Setup = 25,
        Device_Stream_Setup = 27,
        Device_System_Basics,
        Device_Stream_Lockout,
        Device_Serial_Ports,
        Device_Modbus_Registers,
        Application_Results = 32,
        Device_Control,
        Device_Result,
        Device_Calculator_Result,
        /// <summary>
        /// From 64 the order departs from class C. Calibration_Setup is 65 here but 24 there,
        /// Stream_Result is 67 here but 36 there, and the periodic, alarm and analysis archives
        /// move to 66, 68 and 69.
        /// </summary>
        Device_ArchiveIndex_Func = 64,
        Device_Calibration_Setup,
        Device_Periodic_Archive,
        Device_Stream_Result,
        Device_Alarm_Archive,
        Device_Analysis_Archive,
        Device_CalTable_ChangeLog,
        Device_Blackbox_Archive,
        /// <summary>
        /// User_Archives takes 72 and leaves 73–75 unnamed; Customer_Info = 76 lines up with class
        /// C again.
        /// </summary>
        Device_User_Archives = 72,
        Device_Customer_Info = 76,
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
        OS_Sample_Data = 90,
        HW_On_Board_RTC,
        HW_On_Board_LED,
        HW_On_Board_Buttons,
        OS_LCDRemoteControl,
        /// <summary>
        /// Skips 95. From here to Invalid (108), values match class C.
        /// </summary>
        HW_On_Board_Temp = 96,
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
