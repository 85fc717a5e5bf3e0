/*
 * Holds the limits, firmware version windows and channel-status text that the nested App classes
 * of this analyzer share. Each version constant packs major, minor and build as major*65536 +
 * minor*256 + build, and each App class's Discovery attribute takes one min/max pair.
 */
using System;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Language = Mibedor.ICE.Types.Language;

namespace Mibedor.ICE.Devices.ClassC.H2S
{
	internal partial class Rev9
	{
	
		#region levels and constants	//updated - 11/2005	//
		/// <summary>
		/// These are array and text-length limits for the nested sections. MAX_STREAM_ITEMS, for
		/// example, sets the ten StreamControl entries in DeviceControlX.
		/// </summary>
		private const int MAX_COMPONENTS = 2;
		private const int MAX_STREAM_ITEMS = 10;
		private const int MAX_PIVOT_ITEMS = 16;
		private const int MAX_IO_NAMELEN = 32;
		private const int MAX_SCREEN_CHARS = 8;
		private const int MAX_LABEL_CHARS = 16;
		private const int MAX_UNIT_CHARS = 5;
		private const int MAX_CONSTANT_COLUMNS = 15;	// these are all diagnostic outputs
		private const int MAX_CALIBRATION_TABLES = 2;
		private const int MAX_ALARM_CHARS = 8;	//updated - 11/2005	//
		private const int MAX_MONITORED_EVENTS = 32;	//updated - 11/2005	//
		private const int MAX_ANALOG_INPUT = 2;	// Inlet #1 and Inlet #2	//
		private const int MAX_ANALOG_OUTPUT = 3;			//updated - 11/2005	//
		private const int MAX_DISCRETE_INPUT = 8;			//updated - 11/2005	//
		private const int MAX_DISCRETE_OUTPUT = 32;			//updated - 11/2005	//
		private const int MAX_FREQUENCY_OUTPUT = 1;			//updated - 11/2005	//
		private const int MAX_ALARM_ITEM = 32;				//updated - 3/2012	//
		private const int MAX_CALCULATION_BLOCKS = 32;		//updated - 06/2006	//
		private const int MAX_PERIODIC_ITEMS = 64;			//updated - 11/2005	//	// is max_periodic D64	//
		private const int MAX_DISPLAY_ITEMS = 24;			//updated - 11/2005	//
		private const int MAX_MODBUSSLAVE_ITEMS = 677;		//updated - 11/2005	//
		private const int MAX_TIMED_EVENTS = 64;			//updated - 11/2005	//
		private const int MAX_STREAM_LOCKOUT = 5;			//updated - 2/2006   //
		#endregion

		// Microcode Version support
		private const UInt32 _minVer5 = 9 * 65536 + 0 * 256 + 0;
		private const UInt32 _maxVer5 = 9 * 65536 + 5 * 256 + 9;

		private const UInt32 _minVer6 = 9 * 65536 + 6 * 256 + 0;
		private const UInt32 _maxVer6 = 9 * 65536 + 6 * 256 + 7;

		/// <summary>
		/// For example, 9.6.8 packs to 589824 + 1536 + 8 = 591368. The V6 window ends at 9.6.7 and
		/// this one starts at 9.6.8, so the two do not overlap.
		/// </summary>
		private const UInt32 _minVer68 = 9 * 65536 + 6 * 256 + 8;
		private const UInt32 _maxVer68 = 9 * 65536 + 6 * 256 + 10;

		private const UInt32 _minVer68a = 9 * 65536 + 6 * 256 + 11;
		/// <summary>
		/// Build 99 caps this window, so it takes every 9.6 build from 11 through 99.
		/// </summary>
		private const UInt32 _maxVer68a = 9 * 65536 + 6 * 256 + 99;

		private const UInt32 _minVer7 = 9 * 65536 + 7 * 256 + 0;
		private const UInt32 _maxVer7 = 9 * 65536 + 7 * 256 + 9;

		private const UInt32 _minVer8 = 9 * 65536 + 8 * 256 + 0;
		private const UInt32 _maxVer8 = 9 * 65536 + 8 * 256 + 99;

		/// <summary>
		/// App68 and App68a pass this value to AnalysisResults.
		/// </summary>
		private const int MAX_ANALYSIS_IN_ARCHIVE = 25;

		/// <summary>
		/// Maps a channel status code to text. Codes 0 to 3 return fixed English strings, and any
		/// other code, for example 7, falls through to whatever Language.Name returns for 244.
		/// </summary>
		private static string _channelText(byte code)
		{
			switch (code)
			{
				case 0: return "Operational";
				case 1: return "No Tape";
				case 2: return "Tape Break";
				case 3: return "Saturation";
			}

			return Language.Name(244);
		}

	}
}
