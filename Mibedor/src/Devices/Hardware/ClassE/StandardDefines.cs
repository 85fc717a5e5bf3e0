using System;

namespace Mibedor.Devices.Hardware.ClassE
{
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


	/// <summary>
	/// Enum of possible OS access codes.
	/// Primarily gives codes a friendly name
	/// for the device changed eventing function
	/// </summary>
	public enum OSAccessCode
	{
		Application_Commander			, //0
		Application_LoadLatest			, //1
		Device_IOMap			= 6		,
		Application_Identification = 8	, //8
		Application_Parameters			, //9
		Device_AnalogInput_Setup		,
		Device_AnalogOutput_Setup		,
		Device_DiscreteInput_Setup		,
		Device_DiscreteOutput_Setup		,
		Device_FrequencyInput_Setup		,
		Device_FrequencyOutput_Setup	,
		Device_Event_Setup				,
		Device_Comm_Setup				,
		Device_Display_Setup			,
		Device_Alarm_Setup				,
		Device_Periodic_Setup			,
		Device_Archive_Setup			,
		Device_Calculator_Setup			,
		Device_Pivot_Setup				,
		Device_Analyses_Setup			, //24
		Device_TimedEvent_Setup = 25	,
		Device_Logic_Setup				, //26
		Device_Stream_Setup	    = 27	,
		Device_State_Monitor			, //28
		Device_Modbus_Polls				, //29
		Device_Serial_Ports				, //30
		Device_Modbus_Controls			, //31
		/// <summary>
		/// The explicit 33 leaves 32 unnamed, and Device_Result follows at 34.
		/// </summary>
		Device_Control			= 33	, //33
		Device_Result					, //34
		/// <summary>
		/// This jump leaves 35 to 38 unnamed, and Device_Sim2251 implicitly takes 40.
		/// </summary>
		Device_Redistribution_Setup = 39, //39
		Device_Sim2251					, //40
		Device_ArchiveIndex_Func = 64	,
		Device_Calibration_Setup		,
		Device_Periodic_Archive			,
		Device_Stream_Result			,
		Device_Alarm_Archive			,
		Device_Analysis_Archive			,
		Device_CalTable_ChangeLog		,
		Device_Blackbox_Archive			,
		Device_User_Archives			,
		/// <summary>
		/// The archive block 64 to 75 is now contiguous, so Device_Customer_Info at 76 follows with
		/// no gap.
		/// </summary>
		Device_User_Changelog			,
		Device_User_Notes				,
		BlackBox_Chunk					,
		Device_Customer_Info     = 76	,
		Device_Section_Counts = 77	 ,
		HW_In_Chip_Flash			 , //78
		HW_In_Chip_RAM				 , //79
		HW_On_Board_NVRAM			 , //80
		HW_On_Board_SerialFlash		 , //81
		HW_On_Board_AI				 , //82
		HW_On_Board_AO				 , //83
		HW_On_Board_DI				 , //84
		HW_On_Board_DO				 , //85
		HW_On_Board_FI				 , //86
		HW_On_Board_FO				 , //87
		OS_Dump_Registers		= 88 , //88
		OS_Sample_Data			= 90 , //90
		HW_On_Board_RTC				 , //91
		HW_On_Board_LED				 , //92
		HW_On_Board_Buttons			 , //93
		OS_LCDRemoteControl			 , //94
		Chart_Headers				 , //95
		HW_On_Board_Temp = 96		 ,
		HW_On_Board_CalCode			 , //97
		HW_On_Board_UID				 , //98
		OS_Id = 99   				 ,
		OS_Force_Flash				 , //100
		OS_App_Control				 , //101
		OS_Timer					 , //102
		OS_RTC_Storage				 , //103
		OS_Motor					 , //104
		OS_Graphics					 , //105
		OS_Network_API				 , //106
		OS_Serial_API				 , //107
		OS_Arch_Repeat				 , //108
		/// <summary>
		/// The trailing number comments are not checked by the compiler. Verify them against the
		/// implicit count whenever a member is inserted.
		/// </summary>
		Invalid						   //109
		,
		/// <summary>
		/// The section-count read lists one count per setup code from here on, 10 to 34.
		/// </summary>
		System_Configuration_Section = Device_AnalogInput_Setup,
		/// <summary>
		/// The number of counts in that list: 25 counts, 50 bytes.
		/// </summary>
		Archive_Profile_Section = 25
	};

	/// <summary>
	/// Sections of the device configuration, the ones a configuration write sends: the IO map,
	/// the parameter and setup codes 9 to 31, the redistributions and the calibration tables.
	/// </summary>
	sealed class Constants
	{
		public static bool IsConfiguration(OSAccessCode ac)
		{
			switch (ac)
			{
				case OSAccessCode.Device_IOMap:
				case OSAccessCode.Device_Redistribution_Setup:
				case OSAccessCode.Device_Calibration_Setup: return true;
				default: break;
			}
			return ac >= OSAccessCode.Application_Parameters && ac <= OSAccessCode.Device_Modbus_Controls;
		}

		/// <summary>
		/// Key of a CRC check over an area of the device: the command goes in bits 22 and up, the
		/// area length below it, under the LCD remote control access code.
		/// </summary>
		public static uint CreateCRCKey(CRCRemoteCommand cmd, uint areaCount)
		{
			uint dataIndex = areaCount;
			dataIndex |= (uint)((int)(cmd) << 22);
			return DeviceCore.CreateKey(OSAccessCode.OS_LCDRemoteControl, dataIndex);
		}
	}

	/// <summary>
	/// Language ids used by the calibration sections.
	/// </summary>
	static class Strings
	{
		/// <summary>
		/// "Calibration", the section name.
		/// </summary>
		internal const int Calibrations = 235;
		/// <summary>
		/// The language table's fallback entry, shown for an entry bound to no input.
		/// </summary>
		internal const int Unassigned = 244;
	}

	/// <summary>
	/// Bits of the alarm flag byte.
	/// </summary>
	enum Bits4 : byte
	{
		/// <summary>
		/// Set for an ascending alarm (reset below the setpoint).
		/// </summary>
		BitSense = 4
	}

	/// <summary>
	/// Language ids of the raw-data columns of an analysis component.
	/// </summary>
	enum ComponentID
	{
		ParsedString = 0,
		SampleTotal = 18,
		SampleCount = 19,
		ComponentValue = 20
	}

	/// <summary>
	/// Native (OS access) codes of the result templates.
	/// </summary>
	enum TemplateCode : uint
	{
		FourPeaks = OSAccessCode.Device_Sim2251
	}

	/// <summary>
	/// Marker values of the firmware.
	/// </summary>
	static class edbMiscDefine
	{
		/// <summary>
		/// An unused event slot.
		/// </summary>
		internal const byte cBadState = 0xFF;
	}

	/// <summary>
	/// Language ids of the analog-output control options. The language table holds no text for
	/// them, so they name its fallback entry (244).
	/// </summary>
	enum edbMFCWindowsMessage
	{
		CCstrAO_ControlOff = 244,
		CCstrFixedCurrent = 244,
		CCstrRemoteControl = 244
	}

	/// <summary>
	/// Language ids of the Sim2251 result names. The language table holds no text for them, so
	/// they name its fallback entry (244).
	/// </summary>
	enum edbEWWindowsMessage
	{
		CCstrFullComposition = 244,
		CCstrGallonsPerMMscf = 244
	}

	/// <summary>
	/// Names the report group (category, kind, sensor family) a section belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	sealed class XmlGroupAttribute : Attribute
	{
		public XmlGroupAttribute(string category, string kind, string family)
		{
		}
	}
}
