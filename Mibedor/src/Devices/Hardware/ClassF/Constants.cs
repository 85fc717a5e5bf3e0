/*
 * Holds the fixed NVRAM layout, classifies device access codes, and builds the uint keys that
 * address NVRAM slots and the LCD and CRC remote commands. GetSectionClass maps an access code to
 * a section class, and IsConfiguration builds on that mapping. GetResultsAccessCode pairs a setup
 * code with the code its results are read under. Each key builder packs its arguments into a data
 * index and passes that index, with an access code, to ApplicationX.CreateKey.
 */
using System;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
    public sealed class Constants
    {
        /// <summary>
        /// The index words sit low in NVRAM: the alarm index is at 16, the analysis index at 24,
        /// and the archive index table starts at 32 with four bytes per archive (see
        /// CreateArciveIndexKey).
        /// </summary>
        public const uint NVRAMOffsetAlarmIndex = 16u;
        public const uint NVRAMOffsetAnalysisIndex = 24u;
        public const uint NVRAMOffsetArchiveIndex = 32u;
        /// <summary>
        /// The record regions are back to back. Trend records take 100 * 16 = 1600 bytes, so 64 +
        /// 1600 = 1664, where alarm records start. Then 1664 + 12288 = 13952 starts the calibration
        /// tables, 13952 + 2048 = 16000 starts the analysis records, and those end at 16000 + 16768
        /// = 32768.
        /// </summary>
        public const uint NVRAMOffsetTrendRecords = 64u;
        public const uint NVRAMSizeTrendRecords = 100 * 16;
        public const uint NVRAMOffsetAlarmRecords = 1664u;
        public const uint NVRAMSizeAlarmRecords = 12288u;
        public const uint NVRAMOffsetCalibrationTables = 13952u;
        public const uint NVRAMSizeCalibrationTables = 2048u;
        public const uint NVRAMOffsetAnalysisRecords = 16000u;
        public const uint NVRAMSizeAnalysisRecords = 16768u;

        public static System.DateTime EarliestDate = new DateTime(2000, 1, 1);

        /// <summary>
        /// Each listed code maps to exactly one class, and any unlisted code, including Invalid,
        /// falls through to Undefined. Many codes share a class: every analog, discrete and
        /// frequency setup is ValueGenerator, while Device_Slave_Comms and Device_Display_Setup are
        /// ValueReport.
        /// </summary>
        public static OSSectionClass GetSectionClass(OSAccessCode code)
        {
            switch (code)
            {
                case OSAccessCode.Application_Commander: return OSSectionClass.Executable;
                case OSAccessCode.Device_IOMap: return OSSectionClass.Configuration;
                case OSAccessCode.Application_Identification: return OSSectionClass.Configuration;
                case OSAccessCode.Application_Parameters: return OSSectionClass.Configuration;
                case OSAccessCode.Device_AnalogInput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_AnalogOutput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_DiscreteInput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_DiscreteOutput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_FrequencyInput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_FrequencyOutput_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_Event_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_Slave_Comms: return OSSectionClass.ValueReport;
                case OSAccessCode.Device_Display_Setup: return OSSectionClass.ValueReport;
                case OSAccessCode.Device_Alarm_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_Periodic_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_Archive_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_Pivot_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Analyses_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_TimedEvent_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Logic_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Stream_Setup: return OSSectionClass.ValueGenerator;
                case OSAccessCode.Device_State_Monitor: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Modbus_Polls: return OSSectionClass.Configuration;
                case OSAccessCode.Device_USART: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Modbus_Controls: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Redistribution_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Control: return OSSectionClass.Control;
                case OSAccessCode.Device_Result: return OSSectionClass.Results;
                case OSAccessCode.Device_ArchiveIndex_Func: return OSSectionClass.Executable;
                case OSAccessCode.Device_Calibration_Setup: return OSSectionClass.Configuration;
                case OSAccessCode.Device_Periodic_Archive: return OSSectionClass.Results;
                case OSAccessCode.Device_Stream_Result: return OSSectionClass.Results;
                case OSAccessCode.Device_Alarm_Archive: return OSSectionClass.UserReport;
                case OSAccessCode.Device_Analysis_Archive: return OSSectionClass.UserReport;
                case OSAccessCode.Device_CalTable_ChangeLog: return OSSectionClass.UserReport;
                case OSAccessCode.Device_Blackbox_Archive: return OSSectionClass.UserReport;
                case OSAccessCode.Device_User_Archives: return OSSectionClass.UserReport;
                case OSAccessCode.Analysis_Dictionary: return OSSectionClass.General;
                case OSAccessCode.HW_In_Chip_RAM: return OSSectionClass.General;
                case OSAccessCode.HW_On_Board_NVRAM: return OSSectionClass.General;
                case OSAccessCode.HW_On_Board_RTC: return OSSectionClass.IO;
                case OSAccessCode.HW_On_Board_Buttons: return OSSectionClass.IO;
                case OSAccessCode.HW_On_Board_UID: return OSSectionClass.IO;
                case OSAccessCode.OS_LCDRemoteControl: return OSSectionClass.Executable;
                case OSAccessCode.OS_App_Control: return OSSectionClass.Control;
                case OSAccessCode.OS_Id: return OSSectionClass.General;
                default:
                    break;
            }
            return OSSectionClass.Undefined;
        }


        /// <summary>
        /// Classifies the code first, so any code that maps to Undefined yields false. For example,
        /// Device_Display_Setup maps to ValueReport and returns true, while Device_Result maps to
        /// Results and returns false.
        /// </summary>
        public static bool IsConfiguration(OSAccessCode ac) { return IsConfiguration(GetSectionClass(ac)); }
        /// <summary>
        /// Only these four classes count as configuration. Every other class, such as Control,
        /// Results, UserReport, General, IO or Undefined, returns false.
        /// </summary>
        public static bool IsConfiguration(OSSectionClass sc)
        {
            switch (sc)
            {
                case OSSectionClass.Executable:
                case OSSectionClass.Configuration:
                case OSSectionClass.ValueGenerator:
                case OSSectionClass.ValueReport: return true;
                default: break;
            }
            return false;
        }

        /// <summary>
        /// Most setup codes share Device_Result, while archive, stream and periodic setups each
        /// have their own result code. Any other code returns Invalid, even one IsConfiguration
        /// accepts, such as Device_Alarm_Setup.
        /// </summary>
        public static OSAccessCode GetResultsAccessCode(OSAccessCode code)
        {
            switch (code)
            {
                case OSAccessCode.Application_Parameters: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_AnalogInput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_AnalogOutput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_Archive_Setup: return OSAccessCode.Device_User_Archives;
                case OSAccessCode.Device_DiscreteInput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_DiscreteOutput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_Event_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_FrequencyInput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_FrequencyOutput_Setup: return OSAccessCode.Device_Result;
                case OSAccessCode.Device_Stream_Setup: return OSAccessCode.Device_Stream_Result;
                case OSAccessCode.Device_Periodic_Setup: return OSAccessCode.Device_Periodic_Archive;
                default:
                    break;
            }
            return OSAccessCode.Invalid;
        }

        public static uint CreateArciveIndexKey(int archiveIndex)
        {
            // Each archive gets a four-byte slot after offset 32. Index 0 gives 32, index 3 gives
            // 44, and index 7 gives 60. Index 8 would give 64, the start of the trend records.
            uint offset = (uint)((int)NVRAMOffsetArchiveIndex + archiveIndex * 4);
            return ApplicationX.CreateKey(OSAccessCode.HW_On_Board_NVRAM, offset);
        }

        public static uint CreateAnalysisIndexKey()
        {
            return ApplicationX.CreateKey(OSAccessCode.HW_On_Board_NVRAM, NVRAMOffsetAnalysisIndex);
        }

        public static uint CreateLCDKey(LCDRemoteCommand cmd, byte lsb)
        {
            // The byte fills bits 0-7 and the command starts at bit 16. For example, command value
            // 2 with lsb 5 gives the data index 0x00020005.
            uint dataIndex = lsb;
            dataIndex += (uint)((int)(cmd) << 16);
            return ApplicationX.CreateKey(OSAccessCode.OS_LCDRemoteControl, dataIndex);
        }

        public static uint CreateCRCKey(CRCRemoteCommand cmd, uint areaCount)
        {
            // The area count fills the low 22 bits and the command starts at bit 22, merged with
            // OR. An areaCount of 2^22 or more would therefore run into the command bits. For
            // example, command 1 with areaCount 3 gives 0x00400003, still under the
            // OS_LCDRemoteControl access code.
            uint dataIndex = areaCount;
            dataIndex |= (uint)((int)(cmd) << 22);
            return ApplicationX.CreateKey(OSAccessCode.OS_LCDRemoteControl, dataIndex);
        }

        public static uint InvalidKey
        {
            // Built anew on every read, from the Invalid access code and a zero data index.
            get { return ApplicationX.CreateKey(OSAccessCode.Invalid, 0); }
        }

        public static string GetStandardRevisionText(int major, int minor, int debug)
        {
            // For example, 1, 4, 0 gives "Rev. 1.4.0".
            return string.Format("Rev. {0}.{1}.{2}", major, minor, debug);
        }
    }
}
