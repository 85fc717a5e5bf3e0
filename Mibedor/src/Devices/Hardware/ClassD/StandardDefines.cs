namespace Mibedor.Devices.Hardware.ClassD 
{
	/// <summary>
	/// This uses the same member order and implicit values 0 to 9 as the other hardware classes'
	/// section enums.
	/// </summary>
	enum OSSectionClass 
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

	/// <summary>
	/// Explicit values leave gaps: 2 to 5, 7, 26, 36 to 63, 74, 75, 89 and 95 have no name here. A
	/// cast from a raw code in those gaps yields an unnamed value.
	/// </summary>
	enum OSAccessCode 
	{
		Application_Commander,           // 0,
		Application_LoadLatest,          // 1,
		Device_IOMap = 6,
		Application_Identification = 8,
		Application_Parameters,          // 9,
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
		/// Device_Pivot_Setup ends at 23, so 24 has no name in this enum.
		/// </summary>
		Device_TimedEvent_Setup = 25,
		Device_Stream_Setup = 27,
		Device_System_Basics = 28,
		Device_Stream_Lockout,          //29,
		Device_Serial_Ports,            //30,
		Device_Modbus_Registers,        //31,
		Application_Results,            //32,
		Device_Control,
		Device_Result,
		Device_Calculator_Result,
		/// <summary>
		/// Device_Calculator_Result implicitly takes 35, and numbering restarts at 64 for the
		/// archive block, which runs up to Device_User_Archives at 72.
		/// </summary>
		Device_ArchiveIndex_Func = 64,
		Device_Calibration_Setup,
		Device_Periodic_Archive,
		Device_Stream_Result,
		Device_Alarm_Archive,
		Device_Analysis_Archive,
		Device_CalTable_ChangeLog,
		Device_Blackbox_Archive,
		Device_User_Archives,
		Device_Customer_Info = 76,
		Device_Section_Counts = 77,
		HW_In_Chip_Flash,                // 78
		HW_In_Chip_RAM,                  // 79
		HW_On_Board_NVRAM,               // 80
		HW_On_Board_SerialFlash,         // 81
		HW_On_Board_AI,                  // 82
		HW_On_Board_AO,                  // 83
		HW_On_Board_DI,                  // 84
		HW_On_Board_DO,                  // 85
		HW_On_Board_FI,                  // 86
		HW_On_Board_FO,                  // 87
		/// <summary>
		/// HW_On_Board_FO implicitly reaches 87, so this explicit 88 adds no gap. The next member
		/// skips 89.
		/// </summary>
		OS_Dump_Registers = 88,          // 88
		OS_Sample_Data = 90,             // 90
		HW_On_Board_RTC,                 // 91
		HW_On_Board_LED,                 // 92
		HW_On_Board_Buttons,             // 93
		OS_LCDRemoteControl,             // 94
		HW_On_Board_Temp = 96,
		HW_On_Board_CalCode,             //97,
		HW_On_Board_UID,                 //98,
		OS_Id = 99,
		OS_Force_Flash,                  //100,
		OS_App_Control,                  //101,
		OS_Timer,                        //102,
		OS_RTC_Storage,                  //103,
		OS_Motor,                        //104,
		OS_Graphics,                     //105,
		OS_Network_API,                  //106,
		OS_Serial_API,                   //107,
		/// <summary>
		/// Invalid implicitly follows OS_Serial_API and takes 108.
		/// </summary>
		Invalid
	};

	/// <summary>
	/// Sections of the device configuration, the ones a configuration write sends: the IO map,
	/// the parameter and setup codes 9 to 31 and the calibration tables.
	/// </summary>
	sealed class Constants
	{
		public static bool IsConfiguration(OSAccessCode ac)
		{
			switch (ac)
			{
				case OSAccessCode.Device_IOMap:
				case OSAccessCode.Device_Calibration_Setup: return true;
				default: break;
			}
			return ac >= OSAccessCode.Application_Parameters && ac <= OSAccessCode.Device_Modbus_Registers;
		}
	}

	/// <summary>
	/// The area an alarm archive record refers to, in the high byte of its target word; the low
	/// byte is the channel. Area 3 has no name here.
	/// </summary>
	enum AlarmEventTarget : ushort
	{
		Alarm = 0,
		DI = 1,
		OnBoardDisplayRow = 2,
		RemoteDisplayRow = 4,
		ModBUS = 5,
		HMI = 6,
		TimerEvent = 7
	}

	/// <summary>
	/// The trigger word of an alarm archive record: 0 is the off transition, any other value the
	/// on transition.
	/// </summary>
	enum AlarmEventTrigger : ushort
	{
	}
}
