using Mibedor.Devices.Communications;

namespace Mibedor.Devices
{
    /// <summary>
    /// Invalid is 0, so a default UserAccess is not a valid level.
    /// </summary>
    public enum UserAccess { Invalid, Level1, Level2, Level3, Level4, Level5 }
    public enum SectionClass { Undefined, Executable, Control, Results, Configuration, UserReport, Support }

    #region m code
    /// <summary>
    /// The values are set explicitly because each one is a section number sent to the device; do
    /// not renumber them.
    /// </summary>
    public enum SectionCode
    {
        Invalid 							= 0,
        Setup_Application					= 1,	
        Setup_Basic						    = 2,	
        Setup_Pivot_Table					= 3,
        Setup_Calibration_Tables			= 4,
        Setup_Properties					= 5,
        Setup_Analog_Input				    = 6,	
        Setup_Analog_Output				    = 7,	
        Setup_Discrete_Input				= 8,
        Setup_Discrete_Output				= 9,
        Setup_Frequency_Input				= 10,
        Setup_Frequency_Output			    = 11,	
        Setup_Streams					    = 12,
        Setup_Monitored_Events			    = 13, 	  	
        Setup_Events_Analysis		    	= 14, 
        Setup_Calculator_Blocks			    = 15,  	
        Setup_Alarms 						= 16,     
        Setup_Periodic_Sampling			    = 17,  
        Setup_Communications				= 18,
        Setup_Display					    = 19,
        Setup_Archives_User				    = 20,
        Archive_Calibration_Tables		    = 21,
        Results_Core_System				    = 22,	
        Results_Calculator_Blocks		    = 23,	
        Results_Stream					    = 24,	
        Results_Periodic_Sampling		    = 25,
        Result_UserArchive				    = 26,
        Result_Analysis					    = 27,			
        Results_Calibration				    = 28,
        Result_Alarms					    = 29,
        OS_Sample_Data					    = 30,
        OS_Diagnostics					    = 31,	
        Device_Control					    = 32,
        Setup_Stream_Lockout				= 33,
        Setup_Serial_Port				    = 34,
        Setup_Registers					    = 35,
        Setup_IOChannels					= 36,
        Setup_Master_Polls					= 37,
        Setup_Analyses						= 38,
        Setup_Logic_Diagrams				= 39,
        Setup_Modbus_Controls				= 40,
        Setup_Redistributions				= 41,
        Results_Sim2251						= 42,
        Blackbox                            = 43,
        Results_Calibration_Table2          = 44,
        Results_IOChannels					= 45,
        /// <summary>
        /// FingerPrint_Data is the highest device code, 46, so new sections must start at 47.
        /// </summary>
        FingerPrint_Data                    = 46,
        /// <summary>
        /// Sections named by the program that none of these device families carries: the user
        /// Modbus and DNP maps of the communications setup, and the pass/fail bits of the process
        /// variables (also the object id of that bit variable).
        /// </summary>
        Setup_Comms_Modbus_User             = 47,
        Setup_Comms_DNP_User                = 48,
        Process_Variables_Bits_PassFail      = 49
    };
    #endregion


    public enum ReportDocumentType
    {
        /// <summary>
        /// Invalid comes last, after all the real report types.
        /// </summary>
        Analysis, RawAnalysis, Calibration, TimedEvents, ChangeLog, MaintenanceLog, Invalid
    }

}
