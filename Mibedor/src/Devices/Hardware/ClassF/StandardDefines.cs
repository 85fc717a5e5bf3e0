using System;

namespace Mibedor.Devices.Hardware.ClassF
{
	[Serializable]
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
	/// Header access code of a request: read 10, write 9, as the other ARM OS classes use.
	/// </summary>
	internal enum Access : byte
	{
		Write = 9,
		Read = 10
	}

	/// <summary>
	/// Timed-event codes a TCD peak publishes, as ClassE's analysis results use them.
	/// </summary>
	internal enum ExecutionEventID : byte
	{
		PickStart = 0xF0,
		PickEnd = 0xF1,
		PickPeak = 0xF2
	}

	/// <summary>
	/// Timed-event codes a PD component publishes: zero, end of zero (start) and stop, as ClassE's
	/// analysis results use them.
	/// </summary>
	internal enum edbMibedorComponentCode : byte
	{
		PD_Start = 0xF0,
		PD_Stop = 0xF1,
		PD_End = 0xF2
	}

	/// <summary>
	/// Machine ids run from 0 to one below the number of state machines (4); the next id marks
	/// a sensor no machine has installed.
	/// </summary>
	internal enum edbMachineID : byte
	{
		NotInstalled = 4
	}

	/// <summary>
	/// Language table entries named by the ClassF sections.
	/// </summary>
	internal static class LanguageID
	{
		internal const int Archive = 325;
		internal const int DisplayItem = 326;
	}

	/// <summary>
	/// Language table positions named by ApplicationX, grouped as its callers name them. The
	/// numbers are the ones ClassE uses for the same texts; 935 to 940 are the texts appended
	/// to the end of the built-in table for the ClassF archive events.
	/// </summary>
	internal static class Languages
	{
		internal enum DTCommon
		{
			NaBlank = 244
		}

		internal enum DTCPhysical
		{
			ZFactorProportion = 286,
			IdealRelativeDensity = 287,
			MolecularGrossHeatingValue = 289,
			MolecularNetHeatingValue = 290,
			GPM = 296,
			MolarMass = 488,
			GrossBTU = 489,
			NetBTU = 490
		}

		/// <summary>
		/// The HCDP pressure and method columns, shown only with the "H" option.
		/// </summary>
		internal enum DTCSetup
		{
			Channel1 = 284,
			Channel2 = 285
		}

		internal enum DTCPiping
		{
			NA_Blank = 244,
			AnalysisSummary = 250,
			CalibrationSummary = 251,
			AnalysisRawData = 252
		}

		internal enum DTCAnalysisFormatters
		{
			TimestampCalibration = 372
		}

		internal enum DTCArchives
		{
			Timestamp = 62,
			Time = 63,
			DateEuro = 64,
			DateUS = 65,
			Event = 70,
			AlarmArchive = 299,
			Tripped = 303,
			Cleared = 304,
			EventAlarm = 409,
			ArgumentChange = 418,
			Power_Off = 568,
			Reset = 577,
			Download = 578,
			PowerOn = 935,
			InvalidRestart = 936,
			DownloadStart = 937,
			LogBookReportChanged = 938,
			KeyChange = 939,
			UserLogIn = 940
		}

		/// <summary>
		/// Alarm archive columns: the variable's name (the analog input name text) and its
		/// description (the archive reader's description column).
		/// </summary>
		internal enum DTPAnalogInputs
		{
			Name = 1,
			Description = 300
		}
	}

	/// <summary>
	/// Enum of possible OS access codes.
	/// Primarily gives codes a friendly name
	/// for the device changed eventing function
	/// </summary>
	[Serializable]
	public enum OSAccessCode
	{
		Application_Commander       = 0x00,
		Device_IOMap                = 0x06,
		Application_Identification  = 0x08,
		Application_Parameters      = 0x09,
		Device_AnalogInput_Setup    = 0x0A,
		Device_AnalogOutput_Setup   = 0x0B,
		Device_DiscreteInput_Setup  = 0x0C,
		Device_DiscreteOutput_Setup = 0x0D,
		Device_FrequencyInput_Setup = 0x0E,
		Device_FrequencyOutput_Setup= 0x0F,
		Device_Event_Setup          = 0x10,
		Device_Slave_Comms          = 0x11,
		Device_Display_Setup        = 0x12,
		Device_Alarm_Setup          = 0x13,
		Device_Periodic_Setup       = 0x14,
		Device_Archive_Setup        = 0x15,
		Device_Calibration_Setup    = 0x16,
		Device_Pivot_Setup          = 0x17,
		Device_Analyses_Setup       = 0x18,
		Device_TimedEvent_Setup     = 0x19,
		Device_Logic_Setup          = 0x1A,
		Device_Stream_Setup	        = 0x1B,
		Device_State_Monitor        = 0x1C,
		Device_Modbus_Polls         = 0x1D,
		Device_USART                = 0x1E,
		Device_Modbus_Controls      = 0x1F,
		Device_Redistribution_Setup = 0x20,
		Device_ParamSlaveSim2251_GPA= 0x21,
		Device_ParamSlaveSim2251_ISO= 0x22,
		Device_Control              = 0x23,
		Device_Result               = 0x24,
		Device_Stream_Result        = 0x25,
		Device_Sim2251_Common       = 0x26,
		Device_Sim2251_GPA          = 0x27,
		Device_Sim2251_ISO          = 0x28,
		Device_Overwatch            = 0x29,
		Device_Periodics            = 0x2A,
		Device_Analyses             = 0x2B,
		OS_IOCard_Blob              = 0x2C,
		Device_ArchiveIndex_Func    = 0x40,
		Device_Calibration_Storage  = 0x41,
		Device_Periodic_Archive     = 0x42,
		Device_Alarm_Archive        = 0x43,
		Device_Analysis_Archive     = 0x44,
		Device_CalTable_ChangeLog   = 0x45,
		Device_Blackbox_Archive     = 0x46,
		Device_User_Archives        = 0x47,
		Device_User_Changelog       = 0x48,
		Device_User_Notes           = 0x49,
		Archive_Seek                = 0x4A,
		Device_Customer_Info        = 0x4B,
		Device_Section_Counts       = 0x4C,
		Analysis_Dictionary         = 0x4D,
		HW_In_Chip_RAM              = 0x4E,
		HW_On_Board_NVRAM           = 0x4F,
		Fingerprint                 = 0x50,
		/// <summary>
		/// 0x51, 0x52, 0x56 and 0x58 have no name. Invalid at 0x6D equals 109, matching class E's
		/// Invalid.
		/// </summary>
		Startup_Signature           = 0x53,
		IOCard_Access               = 0x54,
		Crash_Data                  = 0x55,
		OS_Dump_Registers           = 0x57,
		IOCard_Reads                = 0x59,
		OS_Sample_Data              = 0x5A,
		HW_On_Board_RTC             = 0x5B,
		Device_IO_Counts            = 0x5C,
		HW_On_Board_Buttons         = 0x5D,
		OS_LCDRemoteControl         = 0x5E,
		Chart_Headers               = 0x5F,
		HW_On_Board_Temp            = 0x60,
		HW_On_Board_CalCode         = 0x61,
		HW_On_Board_UID             = 0x62,
		OS_Id                       = 0x63,
		OS_Force_Flash              = 0x64,
		OS_App_Control              = 0x65,
		OS_Timer                    = 0x66,
		OS_RTC_Storage              = 0x67,
		OS_Motor                    = 0x68,
		OS_Graphics                 = 0x69,
		OS_Network_API              = 0x6A,
		OS_Serial_API               = 0x6B,
		OS_Arch_Repeat              = 0x6C,
		Invalid	                    = 0x6D
	}
}
