/*
 * Declares two plain enumerations: OSAccessCode, whose members mix explicit values with
 * auto-incremented runs so its numbering has gaps, and OSSectionClass, numbered densely from zero.
 */
using Mibedor.ICE.Services;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services.Translation;

namespace Mibedor.ICE.Devices.ClassE
{
	/// <summary>
	/// A member without an explicit value takes the previous value plus one, so
	/// Application_Commander is 0 and Application_LoadLatest is 1; inserting a member inside a run
	/// shifts every later member up to the next explicit value.
	/// </summary>
	public enum OSAccessCode
	{
		Application_Commander,
		Application_LoadLatest,
		/// <summary>
		/// Jumps to 6, leaving 2 to 5 unnamed; casting such a number to OSAccessCode gives an
		/// unnamed value, not Invalid.
		/// </summary>
		Device_IOMap = 6,
		Application_Identification = 8,
		/// <summary>
		/// Is 9, and the run climbs by one per member to Device_Modbus_Controls at 31.
		/// </summary>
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
		Device_Analyses_Setup,
		Device_TimedEvent_Setup,
		Device_Logic_Setup,
		Device_Stream_Setup,
		Device_State_Monitor,
		Device_Modbus_Polls,
		Device_Serial_Ports,
		Device_Modbus_Controls,
		Device_Control = 33,
		Device_Result = 34,
		Device_Redistribution_Setup = 39,
		Device_Sim2251 = 40,
		Device_ArchiveIndex_Func = 64,
		Device_Calibration_Setup = 65,
		Device_Periodic_Archive = 66,
		Device_Stream_Result = 67,
		Device_Alarm_Archive = 68,
		Device_Analysis_Archive = 69,
		Device_CalTable_ChangeLog = 70,
		Device_Blackbox_Archive = 71,
		Device_User_Archives = 72,
		Device_User_Changelog = 73,
		Device_User_Notes = 74,
		BlackBox_Chunk = 75,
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
		Chart_Headers = 95,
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
		OS_Arch_Repeat = 108,
		/// <summary>
		/// Is 109, one past OS_Arch_Repeat.
		/// </summary>
		Invalid
	}

	/// <summary>
	/// Undefined is 0, so a default OSSectionClass reads as Undefined.
	/// </summary>
	public enum OSSectionClass
	{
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
}
