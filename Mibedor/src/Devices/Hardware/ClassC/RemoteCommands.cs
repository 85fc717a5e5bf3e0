/*
 * Lists the remote command and access codes of the device OS, plus a helper that classifies access
 * codes as configuration sections.
 */
namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// The values run from 0 in declaration order, as they do for LCDRemoteCommand.
    /// </summary>
    public enum CRCRemoteCommand { OSCodeArea = 0, AppVarArea, AppVarShadowArea, AppTxtArea }

    public enum LCDRemoteCommand { Initialize = 0, Power, Cursor, SetPostion, ClearScreen, PutString }

    /// <summary>
    /// The numbering has gaps: 2 to 7, 39, 41 to 63 and 89 have no names. Any of these, cast from a
    /// number, will not match a named member.
    /// </summary>
    public enum OSAccessCode
    {
        Application_Commander = 0,
        Application_LoadLatest = 1,
        Application_Identification = 8,
        Application_Parameters = 9,
        Device_AnalogInput_Setup = 10,
        Device_AnalogOutput_Setup = 11,
        Device_DiscreteInput_Setup = 12,
        Device_DiscreteOutput_Setup = 13,
        Device_FrequencyInput_Setup = 14,
        Device_FrequencyOutput_Setup = 15,
        Device_Event_Setup = 16,
        Device_Comm_Setup = 17,
        Device_Display_Setup = 18,
        Device_Alarm_Setup = 19,
        Device_Periodic_Setup = 20,
        Device_Archive_Setup = 21,
        Device_Calculator_Setup = 22,
        Device_Pivot_Setup = 23,
        Device_Calibration_Setup = 24,
        Device_AnalysisEvent_Setup = 25,
        Device_Constants_Setup = 26,
        Device_Stream_Setup = 27,
        Device_System_Basics = 28,
        Device_Stream_Lockout = 29,
        Device_Serial_Ports = 30,
        Device_Modbus_Registers = 31,
        Application_Results = 32,
        Device_Control = 33,
        Device_Result = 34,
        Device_Calculator_Result = 35,
        Device_Stream_Result = 36,
        Device_Analysis_Result = 37,
        Device_Calibration_Result = 38,
        /// <summary>
        /// Device_Tape_Statss is 40, with 39 left unnamed.
        /// </summary>
        Device_Tape_Statss = 40,
        /// <summary>
        /// The archive codes run consecutively from 64. User archives 1 to 8 occupy 68 to 75.
        /// </summary>
        Device_Calibration_Archive = 64,
        Device_Periodic_Archive = 65,
        Device_Alarm_Archive = 66,
        Device_Analysis_Archive = 67,
        Device_User_Archive1 = 68,
        Device_User_Archive2 = 69,
        Device_User_Archive3 = 70,
        Device_User_Archive4 = 71,
        Device_User_Archive5 = 72,
        Device_User_Archive6 = 73,
        Device_User_Archive7 = 74,
        Device_User_Archive8 = 75,
        /// <summary>
        /// The two calibration results archives share the codes of the last two user archives.
        /// </summary>
        Device_CalResults_Archive_1 = 74,
        Device_CalResults_Archive_2 = 75,
        Device_Customer_Info = 76,
        Device_Section_Counts = 77,
        HW_In_Chip_Flash = 78,
        HW_In_Chip_RAM = 79,
        HW_On_Board_NVRAM = 80,
        HW_On_Board_SerialFlash = 81,
        HW_On_Board_AI = 82,
        HW_On_Board_AO = 83,
        HW_On_Board_DI = 84,
        HW_On_Board_DO = 85,
        HW_On_Board_FI = 86,
        HW_On_Board_FO = 87,
        OS_Dump_Registers = 88,
        OS_Sample_Data = 90,
        HW_On_Board_RTC = 91,
        HW_On_Board_LED = 92,
        HW_On_Board_Buttons = 93,
        OS_LCDRemoteControl = 94,
        OS_ADC32_Filter = 95,
        HW_On_Board_Temp = 96,
        HW_On_Board_CalCode = 97,
        HW_On_Board_UID = 98,
        OS_Id = 99,
        OS_Force_Flash = 100,
        OS_App_Control = 101,
        OS_Timer = 102,
        OS_RTC_Storage = 103,
        OS_Motor = 104,
        OS_Graphics = 105,
        OS_Network_API = 106,
        OS_Serial_API = 107,
        /// <summary>
        /// Invalid is 108, one past OS_Serial_API.
        /// </summary>
        Invalid = 108
    }

    /// <summary>
    /// Function codes of the request header: read 10, write 9. The OS query is a read.
    /// </summary>
    public enum CommunicationServiceCode : byte
    {
        Command_Write_With_Overhead = 9,
        Command_Read_With_Overhead = 10,
        /// <summary>
        /// This member shares the value 10 with the read command, so the two cannot be told apart
        /// by value.
        /// </summary>
        Command_Return_User_Information = 10
    }

    /// <summary>
    /// Sections of the device configuration, the ones a configuration write sends: the parameter
    /// and setup codes 9 to 31 and the calibration tables archive.
    /// </summary>
    sealed class Constants
    {
        /// <summary>
        /// The check compares the underlying numbers, with both ends of the range included. For
        /// example, Device_Stream_Setup (27) and Device_Modbus_Registers (31) give true, as does
        /// Device_Calibration_Archive (64). Application_Identification (8) and Application_Results
        /// (32) give false.
        /// </summary>
        public static bool IsConfiguration(OSAccessCode ac)
        {
            if (ac == OSAccessCode.Device_Calibration_Archive)
                return true;
            return ac >= OSAccessCode.Application_Parameters && ac <= OSAccessCode.Device_Modbus_Registers;
        }
    }
}
