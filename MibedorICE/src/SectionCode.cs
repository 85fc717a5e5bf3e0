/*
 * Section codes numbered implicitly from Invalid (0) to Blackbox (43). Invalid is the default
 * value here, unlike OSAccessCode, where it comes last. Inserting a member renumbers everything
 * after it.
 */
namespace Mibedor.ICE
{
  public enum SectionCode
  {
    Invalid,
    Setup_Application,
    Setup_Basic,
    Setup_Pivot_Table,
    Setup_Calibration_Tables,
    Setup_Properties,
    Setup_Analog_Input,
    Setup_Analog_Output,
    Setup_Discrete_Input,
    Setup_Discrete_Output,
    Setup_Frequency_Input,
    Setup_Frequency_Output,
    Setup_Streams,
    Setup_Events_System,
    Setup_Events_Analysis,
    Setup_Calculator_Blocks,
    Setup_Alarms,
    Setup_Periodic_Sampling,
    Setup_Communications,
    Setup_Display,
    Setup_Archives_User,
    Archive_Calibration_Tables,
    Results_Core_System,
    Results_Calculator_Blocks,
    Results_Stream,
    Results_Periodic_Sampling,
    Result_UserArchive,
    Result_Analysis,
    Results_Calibration,
    Result_Alarms,
    OS_Sample_Data,
    OS_Diagnostics,
    Device_Control,
    /// <summary>
    /// Setup codes resume at 33–41 after the result and OS codes, so the setup codes do not form
    /// one contiguous range.
    /// </summary>
    Setup_Stream_Lockout,
    Setup_Serial_Port,
    Setup_Registers,
    Setup_IOChannels,
    Setup_Master_Polls,
    Setup_Analyses,
    Setup_Logic_Diagrams,
    Setup_Modbus_Controls,
    Setup_Redistributions,
    Results_Sim2251,
    Blackbox,
  }
}
