/*
 * Turns table positions, section codes, device objects and enum types into display names, tooltips
 * and enum captions in the current language. Initialize builds the built-in English collection
 * from the static entry table and makes it current, then reads any stored collections from the
 * stream. Each stored collection starts as deep copies of the defaults and overwrites entries by
 * position. Lookups read the static currentCollection, which LoadLanguage or
 * Initialize(Collection) replace. Each entry holds one text and description per DeviceContext; an
 * empty context slot falls back to slot 0, and an out-of-range position falls back to entry 244.
 * Until a collection is set, Name and Desc return "Design".
 */
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.Devices
{
  /// <summary>
  /// Looks up display texts and help texts by table position, device context and enum type. It
  /// holds a built-in English table and optional stored languages. All state is static, and lookups
  /// read whichever collection is current.
  /// </summary>
  internal sealed class Language
  {
    /// <summary>
    /// Every collection record must begin with this ID, and Load stops on any other value.
    /// </summary>
    private const string v1UID = "13FC2BB3-E5AF-4A0E-BC8D-F5962D5664D4";
    /// <summary>
    /// Header that must open a language stream before Initialize reads any collections from it.
    /// </summary>
    private const string verPub = "F3BCFE30-784F-4FDE-B31C-8E613F5E669F";
    /// <summary>
    /// Text returned by the Name and Desc lookups while no collection is current.
    /// </summary>
    private const string designTxt = "Design";

    /// <summary>
    /// Every lookup finds an entry by its position in this table, not by its label. Section names
    /// use positions 215 to 243, unknown indices fall back to position 244, and a saved language
    /// file stores its items in the same order. Add new entries only at the end; inserting or
    /// reordering would shift every numbered lookup and every stored translation. Repeated labels
    /// such as "State", "Name" or "Future" are separate entries at different positions and must all
    /// stay.
    /// </summary>
    private static Language.Item[] defaultEntries = new Language.Item[]
    {
      new Language.Item("Variable", "Item of information in the device"),
      new Language.Item("IO Name", "User defined text associated with the IO channel"),
      new Language.Item("Zero", "Based on the range of an IO channel this is the value considered to be the lowest of the input range"),
      new Language.Item("Span", "Based on the range of an IO channel this is the value considered to be the highest of the input range"),
      new Language.Item("Factory Zero", "Based on the range of an IO channel this is the value considered to be the lowest of the output range"),
      new Language.Item("Factory Span", "Based on the range of an IO channel this is the value considered to be the highest of the output range"),
      new Language.Item("Mode", "How an IO channel is managed: Diabled, Control (uninterrupted) or Signal where Bypass or Alarm can override output value"),
      new Language.Item("Input Value", "Basic Output handler's input value"),
      new Language.Item("Output Value", "Basic Output handler's output value"),
      new Language.Item("Active State", "Open/Closed or On/Off options indicating which state should be considered as active"),
      new Language.Item("Active State Action", "For discrete inputs; can specifiy an action to take when active"),
      new Language.Item("Activation", "A specific system event used to invoke an action with filtering options"),
      new Language.Item("Reset", "A specific system event used to reset a trending period"),
      new Language.Item("Current Value", "Current value of a variable within a system"),
      new Language.Item("Minimum Value", "Minimun recorded value over a specified period of time"),
      new Language.Item("Minimum Value Time", "Time of the minimun recorded value"),
      new Language.Item("Maximum Value", "Maximun recorded value over a specified period of time"),
      new Language.Item("Maximum Value Time", "Time of the maximun recorded value"),
      new Language.Item("Accumulated Value", "Total of all sampled values over a specified period of time"),
      new Language.Item("Sample Count", "Total # of samples taken over a specified period of time"),
      new Language.Item("Average Value", "Total value / total sample count"),
      new Language.Item("Name", "Brief name associated with a component"),
      new Language.Item("Description", "Long name associated with a component"),
      new Language.Item("Archive Name", "Name associated with an archive"),
      new Language.Item("Rollover Count", "Total # of records saved in an archive before it overwrites the beginning"),
      new Language.Item("Consumed Area", "Total # of bytes that an archive will occupy"),
      new Language.Item("Activation", "A set of events used to invoke the system to create a new record in an archive"),
      new Language.Item("Items", "The set of items that will be stored in each record of an archive"),
      new Language.Item("Event Class", "Classification of a system event"),
      new Language.Item("Stream", "Stream that, when selected from the keypad, will trigger this event"),
      new Language.Item("Discrete In", "Index of the discrete Input (1-xx) that when matching the appropriate state triggers this event"),
      new Language.Item("State", "Current state of the DI to match that will trigger this event"),
      new Language.Item("Discrete Out", "Index of the Discrete Output (1-xx) that when matching the appropriate state triggers this event"),
      new Language.Item("State", "Current state of the DO to match that will trigger this event"),
      new Language.Item("Alarm ID", "Alarm that; when state is matched will trigger this event"),
      new Language.Item("State", "State of alarm or latch condition that will trigger this event"),
      new Language.Item("Mode", "Monitoring mode used to combine latching and state information"),
      new Language.Item("Interval", "Type of Timer interval to monitor"),
      new Language.Item("Month", "Annual Events can only be scheduled for January"),
      new Language.Item("Day", "This is the selected day of the month to trigger the event"),
      new Language.Item("Hour (24 Hrs)", "This is the selected hour of the day to trigger the event"),
      new Language.Item("Minute", "This is the minute of the hour to trigger the event"),
      new Language.Item("Day", "This is the selected day of the month or week to trigger the event"),
      new Language.Item("Caption", "Brief description or units displayed when this item is viewed"),
      new Language.Item("Variable", "Variable with it's value displayed when this item is viewed"),
      new Language.Item("Name", "Short Name for the collection of constants.  This will appear in the Column caption of data tables"),
      new Language.Item("Description", "Descriptive information on the collection of constants. It will appear as 'Hint' text when the Mouse hovers over the Column caption of data tables"),
      new Language.Item("Constants", "Factors applied to component concentrations prior to being included in the mixing function"),
      new Language.Item("Elapsed Time", "Elapsed # of seconds in the current analysis"),
      new Language.Item("Cycle Time", "Total # of seconds before an new analysis can run"),
      new Language.Item("State", "Current operational state of the analytical machine"),
      new Language.Item("Online Stream", "Stream currently being analyzed by the device"),
      new Language.Item("Online Stream Event", "Event type that triggered the current stream"),
      new Language.Item("Online Stream Total Runs", "Total # of runs that will be executed byt the current stream"),
      new Language.Item("Online Stream Run Index", "Number within totals run count that is currently being analyzed"),
      new Language.Item("Online Cal. Table", "Calibration table associated with the current srream"),
      new Language.Item("Purging Stream", "Stream currently sweeping the sample loop"),
      new Language.Item("Remaining Purge Time", "# of seconds required before the stream can be analyzed"),
      new Language.Item("Halt Reqested", "A halt command has been sent to the device and is now pending"),
      new Language.Item("Halted", "The analyzer is currently halted"),
      new Language.Item("Cal. Active", "Current stream being analyzed is a calibration stream"),
      new Language.Item("Purging Next", "The device has switched in the next stream to purge the sample loop"),
      new Language.Item("Timestamp", "Total # of seconds since Jan. 1, 2000"),
      new Language.Item("Time", "Time information as HHMMSS"),
      new Language.Item("Date", "Date information as DDMMYY"),
      new Language.Item("Date US", "Date information as MMDDYY"),
      new Language.Item("Discrete Inputs"),
      new Language.Item("Discrete Outputs"),
      new Language.Item("Latched Alarm"),
      new Language.Item("Alarm"),
      new Language.Item("Event Flags"),
      new Language.Item("Board Temp. F", "Approximate ambient temperature (Deg. Farenheit) within the device enclosure"),
      new Language.Item("Board Temp. C", "Approximate ambient temperature (Deg. Celcius) within the device enclosure"),
      new Language.Item("Stream Queue", "Set of currently queued streams"),
      new Language.Item("Stream Command", "Commands used to control stream actions"),
      new Language.Item("Analog In", "Input channel with variable range of values"),
      new Language.Item("Analog Out", "Output channel with variable range of values"),
      new Language.Item("Frequency In", "Input channel with variable range of values"),
      new Language.Item("Frequency Out", "Output channel with variable range of values"),
      new Language.Item("Activation", "System event causing this calculation to execute"),
      new Language.Item("Binary Operation", "Defines the binary operation for combining Variable #1 and #2"),
      new Language.Item("Variable #1", "Primary processing variable supplies the initial input value to the block"),
      new Language.Item("Variable #1 Pre-Op #1", "Optional Unary operation on primary input value"),
      new Language.Item("Variable #1 Pre-Op #2", "Optional Unary operation on primary input value"),
      new Language.Item("Variable #1 Pre-Op #3", "Optional Unary operation on primary input value"),
      new Language.Item("Variable #1 Pre-Op #4", "Optional Unary operation on primary input value"),
      new Language.Item("Variable #2", "Optional secondary processing variable to supply argument for the binary processing calculation"),
      new Language.Item("Variable #2 Pre-Op #1", "Optional Unary operation on secondary input value"),
      new Language.Item("Variable #2 Pre-Op #2", "Optional Unary operation on secondary input value"),
      new Language.Item("Variable #2 Pre-Op #3", "Optional Unary operation on secondary input value"),
      new Language.Item("Variable #2 Pre-Op #4", "Optional Unary operation on secondary input value"),
      new Language.Item("Polynomial Constant (k)", "k + A*x + B*x^2 + C*x^3 + D*x^4"),
      new Language.Item("Polynomial A*x"),
      new Language.Item("Polynomial B*x^2"),
      new Language.Item("Polynomial C*x^3"),
      new Language.Item("Polynomial D*x^4"),
      new Language.Item("Setpoint", "Target value for the controlled process"),
      new Language.Item("Proportion", "Proportional band gain used to amplify the error"),
      new Language.Item("Integral", "Gain applied to the integral error"),
      new Language.Item("Derivative"),
      new Language.Item("Windup Limit", "Prevents integral from over-riding the output during process upsets"),
      new Language.Item("Primary Input"),
      new Language.Item("Primary Stage 1", "Result from Priamry input executed against pre-processors"),
      new Language.Item("Primary Stage 2", "Result from main calculation block"),
      new Language.Item("Secondary Input"),
      new Language.Item("Secondary Stage 1", "Result from Secondary input executed against pre-processors"),
      new Language.Item("AGA5 Results", "Result from final stage of processing"),
      new Language.Item("Derivative Error"),
      new Language.Item("Integral Error"),
      new Language.Item("Calibration Gas", "Component value of gas used to calibrate the device"),
      new Language.Item("Previous Factor", "Correction factor used prior to the calibration"),
      new Language.Item("Previous Retention Time", "Retention Time used prior to the calibration"),
      new Language.Item("New Factor", "Correction factor used after the calibration"),
      new Language.Item("New Retention Time", "Retention Time used after the calibration"),
      new Language.Item("Halt Timeout (Sec)", "# of seconds after a halt condition occurs the analyzer will wait to resume standard stream processing"),
      new Language.Item("Halt Events", "Events related to triggering a halt condition"),
      new Language.Item("Bypass Timeout (Sec)", "# of seconds after a bypass condition occurs the analyzer will wait before automatically clearing the condition"),
      new Language.Item("Bypass Events", "Events related to triggering a bypass condition"),
      new Language.Item("Cal. Gas", "Calibration Gas Concentration"),
      new Language.Item("Zero Gas Value"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Gain Factor", "Scaling applied to DvDt"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Response Factor", "Scaling applied to peak area") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Gain Factor Deviation (%)", "Deviation Limit on Cal."), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Response Factor Deviation (%)", "Deviation Limit on Cal.") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Offset (Units)", "Can be used to offset the calculated value"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Response Offset", "Can be used to offset the calculated value") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Offset Deviation", "Max. deviation allowable durgin a calibration cycle"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Response Offset Deviation", "Max. deviation allowable durgin a calibration cycle") }),
      new Language.Item("Lo-detect Limit", "Defines a lower limit for the value where it is set to 0.0"),
      new Language.Item("Retention Time", "The time which a compenent is 'retained' in the column of a GC"),
      new Language.Item("Retention Time Deviation"),
      new Language.Item("Fractional Usage", "For splitting composite component peaks into fractional concentrations"),
      new Language.Item("Max. Tail Width"),
      new Language.Item("Fixed RF Option"),
      new Language.Item("Integration Method", "Determines how peak information is evaluated"),
      new Language.Item("RT Update", "Determines how retention time is updated"),
      new Language.Item("Baseline Removal", "Determines how the basline removal method is executed"),
      new Language.Item("Latch", "Indicates that the alarm should latch when set"),
      new Language.Item("Sense Mode", "Determines if the Process Value is checked for values above or below setpoint"),
      new Language.Item("Setpoint", "The value compared to a Process Value used to determine if an alarm state is active"),
      new Language.Item("Deadband", "The value by which a Process Value must recover (low or high) before an alarm state will be cleared"),
      new Language.Item("Label", "A brief description of the meaning of this alarm"),
      new Language.Item("Output Controls", "Outputs activated when in Alarm State"),
      new Language.Item("Name", "User defined name of calculation result, for reference purposes only"),
      new Language.Item("Variable #1", "Calculated or fixed value serving as input to the primary processing methods"),
      new Language.Item("Valve #3", "Set Valve #3 to active state"),
      new Language.Item("Valve #4", "Set Valve #4 to active state"),
      new Language.Item("Solenoid #1", "Set Solenoid #1 to active state"),
      new Language.Item("Solenoid #2", "Set Solenoid #2 to active state"),
      new Language.Item("Solenoid #3", "Set Solenoid #3 to active state"),
      new Language.Item("Solenoid #4", "Set Solenoid #4 to active state"),
      new Language.Item("Relay #1", "Set Relay #1 to active state"),
      new Language.Item("Relay #2", "Set Relay #2 to active state"),
      new Language.Item("Relay #3", "Set Relay #3 to active state"),
      new Language.Item("Relay #4", "Set Relay #4 to active state"),
      new Language.Item("Virtual Output #01", "Set Virtual Output #1 active"),
      new Language.Item("Virtual Output #02", "Set Virtual Output #2 active"),
      new Language.Item("Virtual Output #03", "Set Virtual Output #3 active"),
      new Language.Item("Virtual Output #04", "Set Virtual Output #4 active"),
      new Language.Item("Virtual Output #05", "Set Virtual Output #5 active"),
      new Language.Item("Virtual Output #06", "Set Virtual Output #6 active"),
      new Language.Item("Virtual Output #07", "Set Virtual Output #7 active"),
      new Language.Item("Virtual Output #08", "Set Virtual Output #8 active"),
      new Language.Item("AO #1 Effect", "Force Analog Output #1 if in alarm state"),
      new Language.Item("AO #2 Effect", "Force Analog Output #2 if in alarm state"),
      new Language.Item("Bypass", "Set ''Bypass'' Led on"),
      new Language.Item("Alarm 1 LED", "Set ''Alm 1'' Led on when in active state"),
      new Language.Item("Alarm 2 LED", "Set ''Alm 2'' Led on when in active state"),
      new Language.Item("Fault LED", "Set ''Fault'' Led on when in active state"),
      new Language.Item("Stream 1 LED", "Set ''Stream 1'' Led on"),
      new Language.Item("Stream 2 LED", "Set ''Stream 2'' Led on"),
      new Language.Item("Stream 3 LED", "Set ''Stream 3'' Led on"),
      new Language.Item("Stream 4 LED", "Set ''Stream 4'' Led on"),
      new Language.Item("Block Type", "Specifies a process block that operates on the primary input variable"),
      new Language.Item("Component", "Component within component table where the properties are located"),
      new Language.Item("Start Time", "Analysis time of the start of a peak"),
      new Language.Item("Start Value", "Signal reading when the peak started"),
      new Language.Item("Stop Time", "Analysis time of the end of the peak"),
      new Language.Item("Stop Value", "Signal reading when the peak ended"),
      new Language.Item("Raw Height"),
      new Language.Item("Raw Area", "Integraed area of the peak"),
      new Language.Item("Concentration", "Component concentration with the stream of gas or liquid"),
      new Language.Item("Stream Name", "User defined text for identification purposes only"),
      new Language.Item("Purge Time", "# of seconds a stream must sweep the sample loop before the analysis will start"),
      new Language.Item("Calibration Table", "Calibration table this stream gets its components from"),
      new Language.Item("Stream Type", "Classification used to evaluate priority and calibration table access"),
      new Language.Item("Purge", "Discrete outputs activated while a stream is purging the sample loop"),
      new Language.Item("Telemetry", "Discrete outputs activated while a stream is being analyzed"),
      new Language.Item("Component Assn.", "Components associated with the current stream"),
      new Language.Item("Activation", "System event(s) that will trigger analysis of this stream"),
      new Language.Item("Valid Run Count", "Specific only to a calibration stream, specifies: of total runs, # of final runs to consider valid"),
      new Language.Item("Constant Tables", "Indicates which constants tables are used for stream calculations"),
      new Language.Item("Cal. Table ID", "ID (0-1) of the table used for component evaluation during an analysis"),
      new Language.Item("Stream ID", "ID of the stream online during the analysis"),
      new Language.Item("Run Total", "Total # of runs pending for the stream on analysis"),
      new Language.Item("Run Index", "Index of the run specific to a current analysis"),
      new Language.Item("Start Timestamp", "Start time of the analysis"),
      new Language.Item("Cycle Time", "Total # of seconds required for the current analysis"),
      new Language.Item("Total Peaks", "Total # of peaks being evaluated during the analysis"),
      new Language.Item("Normalization", "Indicates if normalization was used during a specific analysis"),
      new Language.Item("Peaks", "List of peaks discovered during the analysis"),
      new Language.Item("Long Tape Run (Sec)", "# of seconds to execute a long tape run"),
      new Language.Item("Min. Analysis Time (Sec)", "Minimum # of seconds before the analysis restarts"),
      new Language.Item("Stream Purge", "# of seconds to wait for a stream purge"),
      new Language.Item("Std. Tape Length (Ft)", "# of Feet of tape typically used for this device"),
      new Language.Item("Delta mV on RRA (mV)", "mV. change prior to starting a standard analysis"),
      new Language.Item("PWM Setting", "Adjust output to the oven heater"),
      new Language.Item("Max. Analysis Time (Sec)", "Maximum # seconds to allow an analysis to run"),
      new Language.Item("RRA Diminish (Sec)", "# of seconds over which to degrade the secondary RRA constant to 1"),
      new Language.Item("RRA Diminish (Constant)", "Value degraded over time and added to secondary RRA output"),
      new Language.Item("Base Pressure", "Constant used to create a base pressure correction factor"),
      new Language.Item("AI #2 Scaling", "Polynomial curve applied to value from AI #2 used to compensate reading"),
      new Language.Item("Configuration Error", "Device Type not compatible with configuration"),
      new Language.Item("Cal. Table", "Indicates which Calibration Table(s) to associate with"),
      new Language.Item("Components", "Component concentrations used in calculations selected for this stream"),
      new Language.Item("Properties", "Total of all the stream specific conentrations with physical properties applied"),
      new Language.Item("Address", "Address to use when reporting as a Modbus slave device"),
      new Language.Item("Protocol", "Modbus varient used to format protocol information"),
      new Language.Item("Display Setup", "Add display item by dragging a variable on to this page"),
      new Language.Item("Application", "Application specific setup paramaters"),
      new Language.Item("Analog Inputs", "Analog Input setup parameters"),
      new Language.Item("Analog Outputs", "Analog Output setup parameters"),
      new Language.Item("Discrete Inputs", "Discrete Input setup parameters"),
      new Language.Item("Discrete Outputs", "Discrete Output setup parameters"),
      new Language.Item("Frequency Inputs", "Frequency Input setup parameters"),
      new Language.Item("Frequency Outputs", "Frequency Output setup parameters"),
      new Language.Item("System Events", "A set of monitored system events used to trigger global actions"),
      new Language.Item("User Modbus", "A list of Modbus registers and associated variables"),
      new Language.Item("Display", "A list Display options"),
      new Language.Item("Alarms", "A list of optional alarms and associated setup parameters"),
      new Language.Item("Periodic Samples", "A list of optional periodic samples for items within the system"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Archives", "Archive setup and scheduling parameters"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "User Archives") }),
      new Language.Item("Calculations", "An optional set of calculation blocks used to process and convert system data"),
      new Language.Item("Components", "Component specific definitions"),
      new Language.Item("Settings", "Standardized halt, bypass and alarm acknowledge parameters"),
      new Language.Item("Factory Calibration", "Factory set - component specific calibration information"),
      new Language.Item("Timed Events", "A list of execution commands performed during an analysis cycle"),
      new Language.Item("Component Properties", "A set of constants applied to components for generating specific values for a stream"),
      new Language.Item("Streams", "Setup parameters for streams"),
      new Language.Item("Calibration", "Component specific calibration information"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Dashboard", "Set of runtime information common to the analyzer and it's application"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "GC Control") }),
      new Language.Item("Periodic Sampling", "This presents current values for periodic sampling information"),
      new Language.Item("Calculations", "Current values for a calculation block"),
      new Language.Item("Streams", "Resulting stream information"),
      new Language.Item("Archives", "A list of archived data specific to the archive setup"),
      new Language.Item("Analysis", "A list of analysis information stored after each complete analysis cycle"),
      new Language.Item("Calibration Result", "A list of results for successive calibrations"),
      new Language.Item("Alarms", "A list of historic alarm information"),
      new Language.Item("Invalid", "Response to unknown or unmanaged items within the system"),
      new Language.Item("Component Info.", "Component record from a calibration table"),
      new Language.Item("Minute", "Used for description of Scheduled events"),
      new Language.Item("Returns to", "Used to describe a situation where a discrete value changes to a specified state"),
      new Language.Item("Event Class", "Analysis Event classification"),
      new Language.Item("Event Time", "The # of elapsed seconds within the analysis when an event is to occur"),
      new Language.Item("Analysis Report"),
      new Language.Item("Calibration Table", "List of components and associated settings"),
      new Language.Item("Raw Data Report"),
      new Language.Item("Reset", "Specifies a value away from setpoint where an alarm will reset"),
      new Language.Item("Event Code", "A series of event flags that caused a specific action"),
      new Language.Item("Setup", "Identifies items used to setup the devices runtime operations"),
      new Language.Item("Result", "Identifies items that are calculated by the device based on the runtime setup"),
      new Language.Item("Run Stream Sequence", "Displayed on diagnostics screens as part of the stream controls"),
      new Language.Item("Reset Stream Sequence", "Displayed on diagnostics screens as part of the stream controls"),
      new Language.Item("Abort Current Stream", "Immediately removes current stream from analysis process"),
      new Language.Item("Abort Analysis", "Displayed on diagnostics screens as part of the stream controls"),
      new Language.Item("Halt", "Displayed on diagnostics screens as part of the stream controls"),
      new Language.Item("Clear Latches", "Displayed on diagnostics screens and allows the user to reset latched alarm data"),
      new Language.Item("Continuous", "Text applied to a stream button to indicate the operation of the checkbox in the lower left corner"),
      new Language.Item("Board Temp.", "Title for item used to display the board temperature on a diagnostics screen"),
      new Language.Item("De-Energized", "Word shown on diagnotics controls to indicate a discrete value is in the non-active state"),
      new Language.Item("Energized", "Word shown on diagnotics controls to indicate a discrete value is in the active state"),
      new Language.Item("Component Anchor", "Ties a component from the Pivot table to a component universally recognized by the software"),
      new Language.Item("Constants Anchor", "Ties a constants table to a specific type of known constants within the software"),
      new Language.Item("Std. Temperature", "Temperature at which Enthalpy base factors are calculated"),
      new Language.Item("Base Temperature", "Temperature at which the AGA/ISO paramters are calculated"),
      new Language.Item("Base Pressure", "Pressure at which the AGA/ISO paramters are calculated"),
      new Language.Item("Calc. Type", "Indicates the type and base uints to be used for the results of the AGA5 calculations"),
      new Language.Item("Update Properties", "Pressing the button will request the software to recalculate and update properties tables"),
      new Language.Item("C6+ Split (Anchor to Hexane)", "Fractions applied the the C6+ (Hexane) component of an analysis. Set 0 to disable"),
      new Language.Item("Hexane Split", "Fraction of C6+ to use as Hexane"),
      new Language.Item("Heptane Split", "Fraction of C6+ to use as Heptane"),
      new Language.Item("Octane Split", "Fraction of C6+ to use as Octane"),
      new Language.Item("Nonane Split", "Fraction of C6+ to use as Nonane"),
      new Language.Item("Decane Split", "Fraction of C6+ to use as Decane"),
      new Language.Item("Run", "Instructs the analyzer to cancel halt mode"),
      new Language.Item("Archive Key Editor", "Dialog used to create keys for accessing archvie information"),
      new Language.Item("Offset from latest record", "# of previous records to skip before getting selected value"),
      new Language.Item("Add Key(s)", "Instructs the Archive Key Editor to add a key to the selected window"),
      new Language.Item("HCDP Press.", "Hydrocarbon Dew Point base pressure"),
      new Language.Item("HCDP Calc. Method", "Equation Of State used to calculate Hydrocarbon Dew Point"),
      new Language.Item("Z Base", "Compressibility at base conditions (Pressure & Temperature)"),
      new Language.Item("Ideal Rel. Dens.", "Ideal Gas Relative density"),
      new Language.Item("Real Rel. Dens.", "Real Gas Relative density"),
      new Language.Item("Gross (High) HV", "Gross heating value at base conditions (Pressure & Temperature)"),
      new Language.Item("Net (Low) HV", "Net heating value at base conditions (Pressure & Temperature)"),
      new Language.Item("Wobbe", "Wobbe Index"),
      new Language.Item("Mon1 Linear Result", "MON1 Linear Method Result"),
      new Language.Item("Mon1 Methane #", "MON1 Methane Number"),
      new Language.Item("Mon2 CARB Result", "MON2 CARB Method Result"),
      new Language.Item("Mon2 Methane #", "MON2 Methane Number"),
      new Language.Item("GPM", "Gallons per Mole"),
      new Language.Item("HCDP", "Hydrocarbon Dew Point temperature at defined pressure"),
      new Language.Item("Total Un-Normalized Mole %", "Total un-normalized mole % from analysis data"),
      new Language.Item("Alarm Results", "Description for Alarm Archvies"),
      new Language.Item("Description", "Column text for the archive reader indicating the variable that the alarm record was created for"),
      new Language.Item("Trigger", "Column text for the archive reader indicating the condition that the alarm record was created for"),
      new Language.Item("Value", "Column text for the archive reader indicating the value of the variable when the log was created"),
      new Language.Item("Set", "Describes the alarm record causing event for when the alarm is triggered"),
      new Language.Item("Clear", "Describes the alarm record causing event for when the alarm is cleared"),
      new Language.Item("Current Value Timestamp", "Time at which the current value was recorded"),
      new Language.Item("Pass/Fail Flag", "Calibration Pass/Fail (1=Fail) flag for the calibration result"),
      new Language.Item("Error Reading Device", "Communications had an issue reading the device"),
      new Language.Item("Communications Failed", "Message used to indicate failure of communications during a read/write phase"),
      new Language.Item("Configuration Issue", "On-line device cannot accept configuration. Do you wish to import this file and make it compatible?"),
      new Language.Item("Report Range", "Used to determine % of full scale deviation on calibration reports"),
      new Language.Item("Z Air At base T,P", "Compressibility of Air at Temp. and Press. base conditions"),
      new Language.Item("Ideal Molar Vol. @ base T,P", "Ideal Molar Volume at Temp and Press. base conditions"),
      new Language.Item("Configuration", "Options available for setting the runtime behavior of a device"),
      new Language.Item("Reports", "Interface to standard reporting options for the device"),
      new Language.Item("Operations", "Windows into the runtime operations of the device"),
      new Language.Item("Dashboard-Old", "A window of controls specific to the analyzer"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Input Trends", "A charting window showing runtime data produced by the analyzer"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Chromatogram") }),
      new Language.Item("Diagnostics", "Set of controls allowing the user to validate specific operations of the device"),
      new Language.Item("Calibration", "Calibration reports"),
      new Language.Item("Analysis", "Analysis Reports"),
      new Language.Item("Raw Data", "Raw Data Reports"),
      new Language.Item("User Archives", "Archive Reports"),
      new Language.Item("Calculation Module", "Module tracking a value and performing math operations to create a resultant value"),
      new Language.Item("Periodic Sample", "Provides a periodic sample for a tracked items within the system"),
      new Language.Item("Archive", "Set of parameters used to periodically record data from the system"),
      new Language.Item("Display Item", "Parameters used to track and show a system value with an associated caption"),
      new Language.Item("Stream Result", "Set of values showing all analytical results for a stream"),
      new Language.Item("Calculation Module Result", "Set of values showing all calculated results for a tracked value"),
      new Language.Item("Halt Timeout", "# of seconds remaining before a halt condition elapses"),
      new Language.Item("Bypass Timeout", "# of seconds remaining before a bypass condition elapses"),
      new Language.Item("Analysis RRA", "Current Rapid Response Algorithm value"),
      new Language.Item("DVDT", "Last known DVDT value"),
      new Language.Item("Value @ Zero", "ADC reading from the Zeroing algorithm"),
      new Language.Item("Value @ Start", "ADC reading taken at the beginning of the analysis"),
      new Language.Item("Value @ End", "ADC reading taken at the end of the analysis"),
      new Language.Item("Time - Start", "Seconds the RRA ran and the start of the analysis"),
      new Language.Item("Time - End", "Total seconds required for the last analysis"),
      new Language.Item("RRA", "RRA compensation info."),
      new Language.Item("Tape - Used", "Total amount of tape used"),
      new Language.Item("Tape - Remaining", "Total of tape remaining"),
      new Language.Item("Est. Days", "Estimated days remaining before tape is used"),
      new Language.Item("Reading", "Column header on H2S controls page for sensor readings at a particular phase of analysis"),
      new Language.Item("Time", "Column header on H2S controls page for analysis time at a particular phase of analysis"),
      new Language.Item("Alarm On Timer", "Time an alarm must be continuously active before system will recognize state"),
      new Language.Item("Units", "Up to 5 characters of unit info. that will be presented on the LCD"),
      new Language.Item("Decimals", "Specifies the # of decimals to display on a floating point value"),
      new Language.Item("Backlite Timeout(Sec)", "# of seconds the backlite stays on after a button press"),
      new Language.Item("Layout Type", "Specifices how the nomal mode display looks"),
      new Language.Item("LED Blink Hz", "Sets a frequency at which LEDs blink when turned on"),
      new Language.Item("Diagnostic", "Diagnostic value placed in lower right corner of the screen"),
      new Language.Item("Menu Timeout(Sec)", "# of idle seconds before main display is shown"),
      new Language.Item("Display Connection", "Determeins the type(s) of display connections to use"),
      new Language.Item("Local", "Enable/disable local display function"),
      new Language.Item("Remote Display", "Enable/disable remote display function"),
      new Language.Item("Analyis Record", "Information related to the resolution of a component value"),
      new Language.Item("Sensor Zero", "Sensor reading when auto-zero value is recorded"),
      new Language.Item("Time Zero", "# of seconds from start of analysis before auto-zero reading is taken"),
      new Language.Item("Sensor Start", "Sensor reading when linear region is entered"),
      new Language.Item("Time Start", "# of seconds from start of analysis before linear region is entered"),
      new Language.Item("Sensor End", "Sensor reading when analysis ends"),
      new Language.Item("Time End", "# of seconds from start of analysis before analysis is terminated"),
      new Language.Item("RRA Average", "Average reading from the Rapid Response Algorithm"),
      new Language.Item("Concentration", "Value calculated for linear region"),
      new Language.Item("Concentrations", "Set of concentrations related to a single analysis"),
      new Language.Item("Min. Reading (mV)", "Lowest mV reading allowed before the tape is moved"),
      new Language.Item("Force Halt on Startup", "Analyzer option to invoke a halt command on startup"),
      new Language.Item("Hydrocarbon Dew Point", "Hydrocarbon Dew Point calculation parameters"),
      new Language.Item("Update Properties", "Write calculated AGA5 property values to the Properties table"),
      new Language.Item("Analysis Setup", "Runtime settings used to calculate component values from an analysis"),
      new Language.Item("Component Total", "Mole % of all the components in this Calibration Table"),
      new Language.Item("Timed Event Table", "Set of events executed during the analysis"),
      new Language.Item("Cycle Time", "Total # of seconds to run"),
      new Language.Item("Graphic LCD", "Use the Graphics display output function"),
      new Language.Item("Sensor Type", "Type of sensor used to determine the processing method"),
      new Language.Item("State", "Processing state of the component"),
      new Language.Item("Motor Start", "Sensor reading prior to moving the tape"),
      new Language.Item("Motor Stop", "Sensor reading at termination of the tape move"),
      new Language.Item("Tape Delta", "Final delta calculation that triggered the stop of the tape movement"),
      new Language.Item("Gain Factor", "Gain used for the component calculations"),
      new Language.Item("Offset", "Offset used for the ocmponent calculation"),
      new Language.Item("Secondary RRA", "RRA calculation from a secondary algorithm"),
      new Language.Item("Long Tape Zero", "Reading taken at the end of a long tape run"),
      new Language.Item("RRA #1", "Standard RRA calculation value"),
      new Language.Item("RRA #2", "Time decimated RRA value"),
      new Language.Item("RRA #3", "Curve fit RRA value"),
      new Language.Item("Component", "Specific molecular constituent in a stream of gas or liquid"),
      new Language.Item("Sensor ID", "Sensor used to track tape during advancement"),
      new Language.Item("Text LCD", "Use the 2 line text display output function"),
      new Language.Item("Undefined", "Currnet slot is unallocated in this configuration"),
      new Language.Item("Device Controls", "A device specific set of control options"),
      new Language.Item("Abort Run", "Causes the analyzer to abort the current analysis"),
      new Language.Item("Abort Runs", "Causes the analyzer to abort all runs on the current stream"),
      new Language.Item("Abort Queue", "Causes the analyzer to remove and then re-load the stream queue"),
      new Language.Item("Acknowledge Alarms", "Acknowleges latched alarms and clears the latches"),
      new Language.Item("Long Tape Run", "Runs the tape on an H2S analyzer for a pre-determiend amount of time"),
      new Language.Item("Future", "Future command options"),
      new Language.Item("Future", "Future command options"),
      new Language.Item("Future", "Future command options"),
      new Language.Item("Stream Commands", "Commands used to manipulate stream functions"),
      new Language.Item("Start", "Manually inserts a stream into the stream queue"),
      new Language.Item("Remove", "Removes a stream from the queue"),
      new Language.Item("Lock", "Locks a stream on Run until removed"),
      new Language.Item("Future", "Future stream command options"),
      new Language.Item("Future", "Future stream command options"),
      new Language.Item("Future", "Future stream command options"),
      new Language.Item("Future", "Future stream command options"),
      new Language.Item("Minimum", "Minimum scaling value for a Dial control"),
      new Language.Item("Maximum", "Maximum scaling value for a Dial control"),
      new Language.Item("Alarm", "Embedded application created this alarm"),
      new Language.Item("DI", "Discrete Input created this event"),
      new Language.Item("Local Display", "Local display created this event"),
      new Language.Item("Remote Display", "Remote display created this event"),
      new Language.Item("Modbus Register", "This event was executed by wrting to a modbus register"),
      new Language.Item("UI", "Mibedor ICE program was used to create this event"),
      new Language.Item("Timeout", "System timer elapsed to create this event"),
      new Language.Item("Bypass", "System bypass state modified"),
      new Language.Item("Alarm Ack", "Discrete input used to acknowledge alarms"),
      new Language.Item("Modified", "Indicates variable modification via external resource"),
      new Language.Item("Port", "Serial port used to access remote values"),
      new Language.Item("TCP/IP", "Networking port"),
      new Language.Item("Halt", "Analyzer halt state modified"),
      new Language.Item("Bypass", "Sets or clears the device bypass mode"),
      new Language.Item("Halt", "Request analyzer to halt following completion of current analysis"),
      new Language.Item("Bypass Output", "Series of outputs set when the device is in bypass mode"),
      new Language.Item("Halt Outputs", "Series of outputs set when the device is halted"),
      new Language.Item("Lockout", "Settings used to engage/disengage lockouts"),
      new Language.Item("Stream", "Stream targeted by lockout controller"),
      new Language.Item("Lockout Variable", "Variable monitored for lockout conditions"),
      new Language.Item("Lockout Limit", "Value at which the lockout condition is met"),
      new Language.Item("Lockout Evaluation", "Mode dictating how the lockout value is evaluated"),
      new Language.Item("Unlock Variable", "Variable monitored during lockout to clear lockout condition"),
      new Language.Item("Unlock Limit", "Value at which the unlock condition is met"),
      new Language.Item("Unlock Evaluation", "Mode dictating how the unlock value is evaluated"),
      new Language.Item("Top Button Function", "Operation completed when top display button is pressed"),
      new Language.Item("Serial Ports", "Setup for serial ports"),
      new Language.Item("Port Name", "User defined name for the serial port"),
      new Language.Item("Baud Rate", "# of Bits/second transfered on the physical medium"),
      new Language.Item("Enabled", "Specifies if the serial port is enabled or not"),
      new Language.Item("ASCII", "Indicaters if the port will use ASCII fraoming techniques"),
      new Language.Item("RTU", "Indicates if the port will use RTU framing techniques"),
      new Language.Item("Master", "Port is used to master another device"),
      new Language.Item("Modbus Master Poll", "Read external devices via Modbus"),
      new Language.Item("Name", "User defined text associated with a specific polling sequence"),
      new Language.Item("Address", "Assigned address of the target device"),
      new Language.Item("First Register", "Alias of the first register to poll in the device"),
      new Language.Item("Count", "Total # of registers to request from the device"),
      new Language.Item("Modbus Register", "Item describing a specific piece of information in a device"),
      new Language.Item("Name", "User assigned name for a specific piece of information in a device"),
      new Language.Item("Data Type", "Specific data type associated with this register"),
      new Language.Item("Alias", "Number code specific to the protocol targeting a specific piece of information in a device"),
      new Language.Item("Data Options", "List of data types supported by a specific register"),
      new Language.Item("Add", "Add another poll to the set of Master poll configurations"),
      new Language.Item("Framing", "Method used for bit transfer and data validation on the port"),
      new Language.Item("None", "Option is disabled"),
      new Language.Item("Usage", "A set of options indicating how a specific port is to be used"),
      new Language.Item("User Modbus", "Port usage option allows the application to control port functions"),
      new Language.Item("Modbus Master", "Port use option allows the Modbus master module to control port functions"),
      new Language.Item("Application Tx", "Port use option specifies the port is used for Tx only by the application"),
      new Language.Item("Application Rx", "Port use option specifies the port is used for Rx only by the application"),
      new Language.Item("Run Poll Sequence", "Remove all locks and run normal poll sequence"),
      new Language.Item("Reset Poll Sequence", "Dump all sequence information and reload the queue"),
      new Language.Item("Abort Current Poll", "Abort the current poll and allow the next to operate"),
      new Language.Item("Halt", "Halt the polling sequence"),
      new Language.Item("Clear Latches", "Clear all latched alarms"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Analysis Time", "Elapsed seconds in current analysis"), new Language.Item.ContextItem(DeviceContext.AnalogExpander, "Poll Time", "Total seeconds since poll was issued") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Mode", "Current operation mode within the analysis cycle"), new Language.Item.ContextItem(DeviceContext.AnalogExpander, "State", "State of polling application") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Stream On Analysis", "Stream currently being analyzed by the device"), new Language.Item.ContextItem(DeviceContext.AnalogExpander, "Polling...", "Name the current poll") }),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Stream Sequence", "Queue of streams waiting to be processed"), new Language.Item.ContextItem(DeviceContext.AnalogExpander, "Poll Sequence", "Queue of polls waiting to be processed") }),
      new Language.Item("Remove Current", "Removes Master Polling configuration currently displayed"),
      new Language.Item("Total Polls", "Total # of polls issued on a speciic port"),
      new Language.Item("Good Polls", "Total # of polls that had successful responses"),
      new Language.Item("Data Errors", "Total # of polls that returned with a checksum problem or the device rejected the poll"),
      new Language.Item("No Response", "Total # of polls issued without any response"),
      new Language.Item("Consecutive Fails", "# of times a poll has failed since the last good poll"),
      new Language.Item("Activation", "One or more system events used to activate the associated control"),
      new Language.Item("Latch Timeout", "Total # of seconds before the associated control is disabled. 0 means no timeout"),
      new Language.Item("Output Controls", "Set of outputs that can be activated when a mode is active"),
      new Language.Item("Halt", "Halt stream switching and anlysis features of the analyzer"),
      new Language.Item("Bypass", "Bypass alarm outputs and set all analog outputs to 0"),
      new Language.Item("Acknowledge", "Clear all latched alarms"),
      new Language.Item("Output Controls", "Set of outputs that can be issued when the associated discrete input is active"),
      new Language.Item("Sensor Type", "Determines which method is used to process input data"),
      new Language.Item("System Inputs", "Setup system inputs"),
      new Language.Item("System Outputs", "Setup system outputs"),
      new Language.Item("Flex Port", "Serial port configurable for multiple uses"),
      new Language.Item("Input Channel", "Speifies a channel used to provide data for a calibration component"),
      new Language.Item("Sample Skip", "Inverleave period for sample smoothing"),
      new Language.Item("Molar Mass", "Molecular Mass"),
      new Language.Item("Gross BTU", "Gross Heating Value"),
      new Language.Item("Net BTU", "Net Heating Value"),
      new Language.Item("Output Setting", "Output channel value used if output is controllabale"),
      new Language.Item("Hardware", "All Input/Output mapping for the system"),
      new Language.Item("Mole Components", "Set of components linked to the table"),
      new Language.Item("H2S Reset Inhibit", "Inhibit H2S component reset in streams when long tape run is initiated"),
      new Language.Item("Cal. Gas Units", "Units describing the calibration gas values"),
      new Language.Item("Generate Defaults", "Creates a list of all components recognized by ICE"),
      new Language.Item("System Operations", "System operational command activation options"),
      new Language.Item("Max. Poll Timeout", "Max. # of ticks (100 mSec.) to wait for a device to respond"),
      new Language.Item("Min. Poll Delay", "Min. # of ticks (100 mSec.) between polls to slave devices"),
      new Language.Item("Configuration Error", "Target device not compatible with configuration"),
      new Language.Item("Configuration Error", "CRC failure indicates difference between PC and device, config. is not loaded"),
      new Language.Item("Lock Stream 1 to Primary Sensor", "No stream switching allowed on Primary sensor"),
      new Language.Item("Pseudo Discrete Input", "User controlled discrete inputs supplied for remote/display control"),
      new Language.Item("Analysis", "Detailed examination of the constituents of a product stream"),
      new Language.Item("Execution Slot", "Slot used to run and monitor analysis"),
      new Language.Item("Unused", "NA"),
      new Language.Item("Timed Events", "Set of timed events executed during the analysis process"),
      new Language.Item("Clear", "Invalidate Lockout/Unlock parameters and invalidates the Lockout operation"),
      new Language.Item("Force Abort", "Immediate abort of analysis(s) based on Lockout engaging"),
      new Language.Item("Normalize", "When checked, stream values are calculated with normalized values as opposed to unnormalized values"),
      new Language.Item("RF Update TS", "Timestamp from last known update of the current response factor"),
      new Language.Item("RO Update TS", "Timestamp from last known update of the current response offset"),
      new Language.Item("RT Update TS", "Timestamp from last known update of the current retention time"),
      new Language.Item("Set Fixed Value", "Brings up editor used to set fixed values in a variable attribute"),
      new Language.Item("Clear", "Removes valid variable attribute from selected slot"),
      new Language.Item("Lockout Logic", "Variables and limits monitored while unlocked, to engage the lockout"),
      new Language.Item("Unlock Logic", "Variables and limits monitored while locked out, to disengage the lockout"),
      new Language.Item("Run", "# of consecutive runs for an analysis when the associated event occurs"),
      new Language.Item("Current Timestamp", "Time of last state change"),
      new Language.Item("Off Timestamp", "Last time the discrete transitioned to Off state"),
      new Language.Item("On Timestamp", "Last time the discrete transitioned to On state"),
      new Language.Item("Transition Count", "Total # of times discrete has changed state"),
      new Language.Item("Elapsed Ticks", "# of ticks discrete has been in current state"),
      new Language.Item("Off Ticks", "# of ticks discrete has remained in Off state"),
      new Language.Item("On Ticks", "# of ticks discrete has remained in On state"),
      new Language.Item("Calculation Logic", "Setup calculations and logic via diagrams"),
      new Language.Item("Abort Queue", "Clear analysis queue and allow reload"),
      new Language.Item("Abort Run", "Request active analysis to abort current run"),
      new Language.Item("Abort All", "Request active analysis to abort all runs"),
      new Language.Item("Initiate", "Manual request to place an analysis in the queue"),
      new Language.Item("Remove", "Removes an analysis from the queue"),
      new Language.Item("Continuous", "Set an analysis to continuous run in manual (High priority) mode"),
      new Language.Item("Analysis Controls", "Set of controls for an individual analysis"),
      new Language.Item("Active Analysis", "Analysis operating in active slot"),
      new Language.Item("Analysis Sequence", "Queue of analyses waiting to be executed"),
      new Language.Item("Sensor", "Index of sensor effected by the timed event"),
      new Language.Item("Event List", "List of timed events associated with a sensor"),
      new Language.Item("Event Group", "Events logically related to a specific sensor"),
      new Language.Item("Event Set", "Table of events"),
      new Language.Item("Chart", "Collection of trace groups"),
      new Language.Item("Change Log", "List of changes that have been made to the settings in this application"),
      new Language.Item("Newest", "Removes newest analyses from view"),
      new Language.Item("Oldest", "Removes oldest analyses from view"),
      new Language.Item("No Reset", "Periodic sampler will never clear statistics"),
      new Language.Item("Manual Reset", "Periodic sampler reset from screen or telemetry"),
      new Language.Item("Statistics", "Accumulated statistics for a specific stream"),
      new Language.Item("Product Stream", "Settings for a product stream"),
      new Language.Item("Equations (∑)", "Calculations enabled for this stream"),
      new Language.Item("Name", "User defined name for an analysis"),
      new Language.Item("Cal. Components", "Set of calibration table components evaluated during the analysis cycle"),
      new Language.Item("Poll", "Enable/disable polling of port data"),
      new Language.Item("Rx Msgs", "Total # of recieved messages on serial port"),
      new Language.Item("Rx Msgs Fail", "Total # of recieved meesages that failed checksum verification"),
      new Language.Item("Tx Msgs", "Total # of messages sent out on serial port"),
      new Language.Item("AO Scaling", "Analog Output scaling features"),
      new Language.Item("Simulated Input", "Simulation of a value from potential input variable"),
      new Language.Item("PWM Frequency", "Output frequency bracketing duty cycle for the PWM"),
      new Language.Item("Motor Run", "Run stepper motor on IO board"),
      new Language.Item("Motor Damping", "# of tick intervals between motor steps"),
      new Language.Item(new Language.Item.ContextItem[] { new Language.Item.ContextItem(DeviceContext.Hybrid, "Normalized", "Normalized molar compostion from analysis data"), new Language.Item.ContextItem(DeviceContext.GasChromatograph, "Normalized Mole %", "Normalized mole % from analysis data") }),
      new Language.Item("Secure Device", "Disable/Enable device security features"),
      new Language.Item("Execute Security Change", "Forces new security setting into connected device"),
      new Language.Item("Active", "Indicates the Discrete Input/Output is currently recognized as active or on by the system"),
      new Language.Item("Inactive", "Indicates the Discrete Input/Output is currently recognized as inactive or off by the system"),
      new Language.Item("Previous", "Analysis is historical by a # of records"),
      new Language.Item("Components", "Components and their associated calibration types used to populate selected stream"),
      new Language.Item("Comma Seperators", "Enable/disable comma separators on the graphic display"),
      new Language.Item("Power Fail", "Power to device was killed"),
      new Language.Item("By Index", "Access archive information by raw indexing parameters"),
      new Language.Item("By Time/Date", "Access archive information by setting Time/Date parameters"),
      new Language.Item("Offset", "# of records to go back in time"),
      new Language.Item("# of Records", "Total # of records (starting from offset) to read from device"),
      new Language.Item("Last Time/Date", "Time/Date of the most recent record to collect"),
      new Language.Item("First Time/Date", "Time/Date of the oldest record to collect"),
      new Language.Item("Virtual Input", "Get or set the state of a virtual boolean input"),
      new Language.Item("Periodic Sample Reset", "One-shot flags used to clear periodic sample information"),
      new Language.Item("System Reset", "Device was reset"),
      new Language.Item("Config. Changed", "UI downloaded a new configuration to the device"),
      new Language.Item("Primary Channel", "Primary analysis channel for analysis operations"),
      new Language.Item("Secondary Channel", "Secondary analysis channel for analysis operations"),
      new Language.Item("Diagnostics Enabled", "Diagnotics mode was enabled in device"),
      new Language.Item("Diagnostics Reset", "Diagnostices mode was diabled and device was reset"),
      new Language.Item("Recover Normal Op.", "H2S device input channel recovered normal operation"),
      new Language.Item("No Tape", "H2S device has determined the input channel is viewing only the trigger slide"),
      new Language.Item("Consecutive Failures", "# of consecutive failures to execute an analysis due to signal issues"),
      new Language.Item("Channel #1 Op. Code", "Current operation code for analog input #1"),
      new Language.Item("Channel #2 Op. Code", "Current operation code for analog input #2"),
      new Language.Item("Burst Timers", "Scheduled events used to activate discrete outputs for a specified period of time"),
      new Language.Item("On Time", "# of seconds the discrete output should stay active"),
      new Language.Item("Pump-Off Timers", "Time limits attached to output controls limiting amount of time in active state.  Time is scaled by difference between setpoint and current value"),
      new Language.Item("K", "K of K + ax + bx² + cx³"),
      new Language.Item("ax", "ax of K + ax + bx² + cx³"),
      new Language.Item("bx²", "bx² of K + ax + bx² + cx³"),
      new Language.Item("cx³", "cx³ of K + ax + bx² + cx³"),
      new Language.Item("Fraction Record", "Base information for creating a redistribution item"),
      new Language.Item("Component Fraction", "Fixed factor or component from device stream used to represent a fraction of the lumped component"),
      new Language.Item("Fraction Scaler", "Optional value (1.0 if not required) used to scale Component Fraction"),
      new Language.Item("Default", "Initial value used for startup purposes only"),
      new Language.Item("Group", "Set of fraction records and variable access used to redistribute component information"),
      new Language.Item("Lumped Component", "Value from device containing a lumped sum component that requires fractional redistribution"),
      new Language.Item("Fraction Activation", "Event indicating when to recalculate the fractional redistribution constants"),
      new Language.Item("Redistribution Activation", "Event indicationg when to run the redistribution calculation"),
      new Language.Item("Records", "Set of records to create a redistribution list"),
      new Language.Item("Component Splits", "Set of elements used to redistribute components from a lumped sum component"),
      new Language.Item("Component Split", "Set of paramaters used to redistribute component information"),
      new Language.Item("Z Air At Pb Tb", "Z of air at base conditions"),
      new Language.Item("Ideal Gas Molor Volume", "Reference condition for Molar Volume"),
      new Language.Item("Delta H", "Delta H for Liquid Water at base conditions"),
      new Language.Item("HV Water", "Heat of Vaporization of Water"),
      new Language.Item("Gross HV at Base", "Gross HV at base conditions (MJ/m3)"),
      new Language.Item("Net HV at Base", "Net HV at base conditions (MJ/m3)"),
      new Language.Item("Gross BTU at Base", "Gross BTU at base conditions (BTU/ft3)"),
      new Language.Item("Net BTU at Base", "Net BTU at base conditions (BTU/ft3)"),
      new Language.Item("Ideal SG GPA2145", "Ideal Gas Relative Density using GPA2145 standards"),
      new Language.Item("Ideal SG ISO6976", "Ideal Gas Relative Density using ISO6976 standards"),
      new Language.Item("Real SG GPA2145", "Real Gas Relative Density using GPA2145 standards"),
      new Language.Item("Real SG ISO6976", "Real Gas Relative Density using ISO6976 standards"),
      new Language.Item("Wobbe (HV GPA2145)", "Wobbe Index based on HV, using GPA2145 standards"),
      new Language.Item("Wobbe (HV ISO6976)", "Wobbe Index based on HV, using ISO6976 standards"),
      new Language.Item("Wobbe (BTU GPA2145)", "Wobbe Index based on BTU, using GPA2145 standards"),
      new Language.Item("Wobbe (BTU ISO6976)", "Wobbe Index based on BTU, using ISO6976 standards"),
      new Language.Item("Unresolved", "Stream component is unresolved by this analysis"),
      new Language.Item("Un-Normalized", "Component value resolved during analysis process"),
      new Language.Item("Stream Update Time", "Timestamp of last calculation"),
      new Language.Item("Full Scale", "Analog out is full scale if alarm is active"),
      new Language.Item("Below Zero", "Analog out is below zero if alarm is active"),
      new Language.Item("Alarm Off Timer", "Time an alarm must be continuously inactive before system will recognize state"),
      new Language.Item("% Molar Volume", "Molar Volume of each component"),
      new Language.Item("% Molar Mass", "Molar mass of each component"),
      new Language.Item("Analysis Report", "Properties calculated for each component based on concentration"),
      new Language.Item("Calculation Results", "Calculated results at end of an analysis"),
      new Language.Item("Molar Mass (ISO)", "Molecular Mass"),
      new Language.Item("Ideal SG (GPA)", "Ideal gas relative densitty from GPA tables"),
      new Language.Item("Ideal SG (ISO)", "Ideal gas relative densitty from ISO tables"),
      new Language.Item("Totals", "Property totals for analysis"),
      new Language.Item("Min. Value", "From an array of values, this is the minimum"),
      new Language.Item("Max. Value", "From an array of values, this is the maximum"),
      new Language.Item("Std. Deviation", "Standard Deviation from array of values"),
      new Language.Item("Tested Repeatability +/-", "(Maximum - Minimum) / 2"),
      new Language.Item("Results Statistics", "Enable/disable reults statistics"),
      new Language.Item("Component Statistics", "Enable/disable component statistics"),
      new Language.Item("User Controls", "Generic set of variables in control memory, can be used for output control"),
      new Language.Item("Calculations", "Results calculated at the end of analysis"),
      new Language.Item("Liquid Vol %", "Liquid Volume %"),
      new Language.Item("Weight %", "Weight %"),
      new Language.Item("Tape Time", "# of ticks elapsed on unified tape method"),
      new Language.Item("User Signature", "User can write any value to this variable and store in an archive"),
      new Language.Item("Channel Abort", "Force abort on analysis executing on a controller channel"),
      new Language.Item("Bypass Input Channel", "Place input channel into bypass mode"),
      new Language.Item("Bypass Application Input", "Place application input into bypass mode"),
      new Language.Item("Sim2251 Table 1", "Component map #1 describing components in 7001-7016 registers for Sim2251 compliance"),
      new Language.Item("Sim2251 Table 2", "Component map #2 describing components in 7017-7032 registers for Sim2251 compliance"),
      new Language.Item("Sim2251 Stream 1", "Flags indicating which streams use Sim2251 Table 1"),
      new Language.Item("Sim2251 Stream 2", "Flags indicating which streams use Sim2251 Table 2"),
      new Language.Item("Sim2251 Component ID", "Code used for Sim2251 component Identification"),
      new Language.Item("Padding Variable", "Generic value always set to 0"),
      new Language.Item("Cal/Analysis Flag", "Sim2251 compliance: Analysis = 1, Calculation = 0"),
      new Language.Item("Un-Norm Mole %", "GC Specific naming for component value"),
      new Language.Item("Cycle Start Month", "Month (1-12) of cycle start"),
      new Language.Item("Cycle Start Day", "Day (1-31) of cycle start month"),
      new Language.Item("Cycle Start Year", "Year (0-99) of cycle start"),
      new Language.Item("Cycle Start Hour", "Hour (0-23) of cycle start"),
      new Language.Item("Cycle Start Minute", "Minute (0-59) of cycle start"),
      new Language.Item("Flags", "Sim2251 flag insert"),
      new Language.Item("Stream 1 Lo Flags", "Lo alarm flags for stream 1"),
      new Language.Item("Do not use ever"),
      new Language.Item("Stream 1 Hi Flags", "Hi alarm flags for stream 1"),
      new Language.Item("Stream 2 Lo Flags", "Lo alarm flags for stream 2"),
      new Language.Item("Stream 2 Hi Flags", "Hi alarm flags for stream 2"),
      new Language.Item("Stream 3 Lo Flags", "Lo alarm flags for stream 3"),
      new Language.Item("Stream 3 Hi Flags", "Hi alarm flags for stream 3"),
      new Language.Item("Stream 4 Lo Flags", "Lo alarm flags for stream 4"),
      new Language.Item("Stream 4 Hi Flags", "Hi alarm flags for stream 4"),
      new Language.Item("Stream 5 Lo Flags", "Lo alarm flags for stream 5"),
      new Language.Item("Stream 5 Hi Flags", "Hi alarm flags for stream 5"),
      new Language.Item("New Data Flag", "Set to 1 at end of analysis"),
      new Language.Item("Cycle Time", "Cycle time in 30th's of a second"),
      new Language.Item("Calibration Cycle Time", "Cycle time in 30th's of a second for a calibration"),
      new Language.Item("Dry BTU", "Dry BTU"),
      new Language.Item("Saturated BTU", "Saturated BTU"),
      new Language.Item("Specific Gravity", "Relatvie Density"),
      new Language.Item("Compressibility", "Compressibilty"),
      new Language.Item("Actual BTU", "BTU"),
      new Language.Item("Last Cal. Actual BTU", "Actual BTU from last calibration"),
      new Language.Item("Last Cal. Dry BTU", "Dry BTU from last calibraiton"),
      new Language.Item("Last Cal. Saturated BTU", "Saturated BTU from last calibraiton"),
      new Language.Item("Last Cal. Wobbe", "Wobbe from last calibraiton"),
      new Language.Item("Last Cal. Specific Gravity", "Relatvie Density"),
      new Language.Item("Last Cal. Compressibility", "Compressibility from last calibraiton"),
      new Language.Item("Last Cal. GPM", "GPM from last calibraiton"),
      new Language.Item("Last Cal. Un-Norm Total", "Total Un-normalized Mole % from last calibraiton "),
      new Language.Item("Sim 2251", "Variables for partial compliance of 2251 standard"),
      new Language.Item("New Data Flag Reset", "Setting this bit clears the 'New Analysis Data' flag in the device"),
      new Language.Item("Blackbox", "Sample and discrete data from last few days"),
      new Language.Item("Analysis Time", "Elapsed Analysis time in 1/30ths of 1 second"),
      new Language.Item("Stream Mask", "Mask of streams associated with Component Table #1"),
      new Language.Item("Cycle Start Month"),
      new Language.Item("Cycle Start Day"),
      new Language.Item("Cycle Start Year"),
      new Language.Item("Cycle Start Hour"),
      new Language.Item("Cycle Start Minute"),
      new Language.Item("Current Month"),
      new Language.Item("Current Day"),
      new Language.Item("Current Year"),
      new Language.Item("Current Hour"),
      new Language.Item("Current Minute"),
      new Language.Item("Current Stream"),
      new Language.Item("Maintenance Log"),
      new Language.Item("Rev. Registers", "Reverse order of registers on Modicon 32 bit entities"),
      new Language.Item("Current Second"),
      new Language.Item("Channel Halt", "Halt execution of analysis on a controller channel"),
      new Language.Item("mV Adjust", "Pre-calc. 'zero' offset for mV reading prior to polynomial"),
      new Language.Item("Trend Data", "Graphic review of analysis trends"),
      new Language.Item("User 1", "User defined constants for a stream calculation"),
      new Language.Item("User 2", "User defined constants for a stream calculation"),
      new Language.Item("Enthalpy", "Thermodynamic quantity, equal to the total heat content of a system"),
      new Language.Item("Stoichiometrics", "Measure reactants in a balanced chemical reaction"),
      new Language.Item("Heat Gas", "Ideal Gas Heat Capacity Correlation"),
      new Language.Item("2nd Virial Coefficients", "Initial departure from Ideal Gas behavior"),
      new Language.Item("Gross Dry HV", "Gross Dry HV"),
      new Language.Item("Gross Sat. HV", "Gross Saturated HV"),
      new Language.Item("Gross Actual HV", "Gross Actual HV"),
      new Language.Item("Net Dry HV", "Net Dry HV"),
      new Language.Item("Net Sat. HV", "Net Saturated HV"),
      new Language.Item("Net Actual HV", "Net Actual HV"),
      new Language.Item("Gallons/1000 SCF", "Gallons per 1000 SCF"),
      new Language.Item("Gallons/1000 SCF C2+", "Gallons per 1000 SCF C2+"),
      new Language.Item("Gallons/1000 SCF C3+", "Gallons per 1000 SCF C3+"),
      new Language.Item("Gallons/1000 SCF C4+", "Gallons per 1000 SCF C4+"),
      new Language.Item("Gallons/1000 SCF C5+", "Gallons per 1000 SCF C5+"),
      new Language.Item("Gallons/1000 SCF C6+", "Gallons per 1000 SCF C6+"),
      new Language.Item("Gas Rel. Dens", "Real Relative Density Gas"),
      new Language.Item("Liq. Rel. Dens", "Real Relative Density Liquid"),
      new Language.Item("Gas Dens.", "Gas Density"),
      new Language.Item("Liq. Dens.", "Liquid Density"),
      new Language.Item("RVP", "Reid Vapor Pressure"),
      new Language.Item("GPA Analysis Report", "GPA Analysis Component Results"),
      new Language.Item("GPA Results", "GPA Stream Results"),
      new Language.Item("Compressibility Factor (1/Z)", "Compressibility @ base conditions"),
      new Language.Item("Molecular Weight", "Average Molecular Weight"),
      new Language.Item("Calibration Report", "Calibration report"),
      new Language.Item("Sim2251 GPA", "Port usage option"),
      new Language.Item("Comm ID", "Port specific address. Set to 0 to use Plug ID"),
      new Language.Item("Plug ID", "Default Comm ID if port address is set to zero"),
      new Language.Item("Site ID", "Unique ID for site specification"),
      new Language.Item("Current Week Day", "Current day of the week"),
      new Language.Item("Network Comm ID", "Port specific address. Set to 0 to use Plug ID"),
      new Language.Item("Network Usage", "Access Sim2251 registers or User Modbus registers"),
      new Language.Item("Std. Stream Seq.", "Stream sequence executed during normal operations"),
      new Language.Item("Aux. Stream Seq.", "Stream sequence executed when aux. event is active"),
      new Language.Item("Aux. Stream Event", "Event used to active auxillary stream equence"),
      new Language.Item("Modbus Master Control", "Write values to external devices via Modbus"),
      new Language.Item("Critical Dens.", "Critical Density"),
      new Language.Item("Gas Vol. Dens.", "Gas Volume Density"),
      new Language.Item("Liq. Vol. 1", "Gallons/Mole"),
      new Language.Item("Liq. Vol. 2", "Ft^3 ideal gas/gal. liquid"),
      new Language.Item("Liq. Vol. 3", "Ratio ideal gas/gal. liquid"),
      new Language.Item("Gross Heating", "Fuel gas as ideal"),
      new Language.Item("Net Heating", "Fuel gas as ideal"),
      new Language.Item("Stop Bits", "# of stop bits applied to each byte of serial data"),
      new Language.Item("AI Cal. Table", "Calibration Table for Analog Inputs"),
      new Language.Item("App. Cal. Table", "Calibration Table for App. specific items"),
      new Language.Item("TCD Cal. Table", "Calibration Table for TCD specific items (peaks)"),
      new Language.Item("PD Cal. Table", "Calibration Table for H2S detection via Photo Diode Sensor"),
      new Language.Item("CP Cal. Table", "Calibration Table for H2O detection via Capacitive Polymer Sensor"),
      new Language.Item("NDIR Cal. Table", "Calibration Table for CO2 detection via Non-Dispursive Infra-Red Sensor"),
      new Language.Item("EC Cal. Table", "Calibration Table for O2 detection via Electro-Chemical Sensor"),
      new Language.Item("Screen Gain", "Zoom applied to values displayed on a charting screen"),
      new Language.Item("Integration", "Event specific to the integration process of a sensor"),
      new Language.Item("DO & State", "Describes an output action in a Timed Events table"),
      new Language.Item("Component Code", "ID used to populate component code tables related to a pivot item"),
      new Language.Item("Superior HV MJ/m3", "Superior HV MJ/m3"),
      new Language.Item("Inferior HV MJ/m3", "Inferior HV MJ/m3"),
      new Language.Item("Superior HV MJ/kg", "Superior HV MJ/kg"),
      new Language.Item("Inferior HV MJ/kg", "Inferior HV MJ/kg"),
      new Language.Item("Carbon Weight", "Carbon Weight"),
      new Language.Item("Gross Dry BTU/lb", "Gross Dry BTU/lb"),
      new Language.Item("ISO Molar Mass", "ISO Molar Mass"),
      new Language.Item("ISO Sum. Factor @ 0C"),
      new Language.Item("ISO Sum. Factor @ 15C"),
      new Language.Item("ISO Sum. Factor @ 15.55"),
      new Language.Item("ISO Sum. Factor @ 20C"),
      new Language.Item("ISOCV Sup. kJ/mol @ 0C"),
      new Language.Item("ISOCV Sup. kJ/mol @ 15C"),
      new Language.Item("ISOCV Sup. kJ/mol @ 15.55C"),
      new Language.Item("ISOCV Sup. kJ/mol @ 20C"),
      new Language.Item("ISOCV Sup. kJ/mol @ 25C"),
      new Language.Item("Hydrogen Atoms"),
      new Language.Item("US Comp. Code"),
      new Language.Item("UK Comp. Code"),
      new Language.Item("AGA8 Comp. Code"),
      new Language.Item("Primary Combustion Pressure"),
      new Language.Item("Primary Metering Pressure"),
      new Language.Item("Primary Combustion Temperature"),
      new Language.Item("Primary Metering Temperature"),
      new Language.Item("Secondary Combustion Pressure"),
      new Language.Item("Secondary Metering Pressure"),
      new Language.Item("Secondary Combustion Temperature"),
      new Language.Item("Secondary Metering Temperature"),
      new Language.Item("Primary Compression Factor Z"),
      new Language.Item("Primary Molar Gross Calorfic", "Gross Calorfic Value - Molar"),
      new Language.Item("Primary Molar Net Calorific", "Net Calorific Value - Molar"),
      new Language.Item("Primary Mass Gross Calorfic", "Gross Calorfic Value - Mass"),
      new Language.Item("Primary Mass Net Calorific", "Net Calorific Value - Mass"),
      new Language.Item("Primary Volume Gross Calorfic", "Gross Calorfic Value - Volume"),
      new Language.Item("Primary Volume Net Calorific", "Net Calorific Value - Volume"),
      new Language.Item("Primary Real Superior CV - Dry", "Gross Calorfic - Real Gas"),
      new Language.Item("Primary Real Inferior CV - Dry", "Net Calorific - Real Gas"),
      new Language.Item("Primary Ideal Relative Density", "Relative Density - Ideal Gas"),
      new Language.Item("Primary Ideal Density", "Density - Ideal Gas"),
      new Language.Item("Primary Ideal Gross Wobbe Index", "Gross Wobbe Index - Ideal Gas"),
      new Language.Item("Primary Ideal Net Wobbe Index", "Net Wobbe Index - Ideal Gas"),
      new Language.Item("Primary Real Relative Density", "Relative Density - Real Gas"),
      new Language.Item("Primary Real Density", "Density - Real Gas"),
      new Language.Item("Primary Real Gross Wobbe Index", "Gross Wobbe Index - Real Gas"),
      new Language.Item("Primary Real Net Wobbe Index - Real Gas", "Net Wobbe Index - Real Gas"),
      new Language.Item("Primary Molar Volume", "Molar Volume"),
      new Language.Item("Primary Molar Mass"),
      new Language.Item("Primary ZAir"),
      new Language.Item("Secondary Compression Factor Z"),
      new Language.Item("Secondary Molar Gross Calorfic", "Gross Calorfic Value - Molar"),
      new Language.Item("Secondary Molar Net Calorific", "Net Calorific Value - Molar"),
      new Language.Item("Secondary Mass Gross Calorfic", "Gross Calorfic Value - Mass"),
      new Language.Item("Secondary Mass Net Calorific", "Net Calorific Value - Mass"),
      new Language.Item("Secondary Volume Gross Calorfic", "Gross Calorfic Value - Volume"),
      new Language.Item("Secondary Volume Net Calorific", "Net Calorific Value - Volume"),
      new Language.Item("Secondary Real Superior CV - Dry", "Gross Calorfic - Real Gas"),
      new Language.Item("Secondary Real Inferior CV - Dry", "Net Calorific - Real Gas"),
      new Language.Item("Secondary Ideal Relative Density", "Relative Density - Ideal Gas"),
      new Language.Item("Secondary Ideal Density", "Density - Ideal Gas"),
      new Language.Item("Secondary Ideal Gross Wobbe Index", "Gross Wobbe Index - Ideal Gas"),
      new Language.Item("Secondary Ideal Net Wobbe Index", "Net Wobbe Index - Ideal Gas"),
      new Language.Item("Secondary Real Relative Density", "Relative Density - Real Gas"),
      new Language.Item("Secondary Real Density", "Density - Real Gas"),
      new Language.Item("Secondary Real Gross Wobbe Index", "Gross Wobbe Index - Real Gas"),
      new Language.Item("Secondary Real Net Wobbe Index - Real Gas", "Net Wobbe Index - Real Gas"),
      new Language.Item("Secondary Molar Volume", "Molar Volume"),
      new Language.Item("Secondary Molar Mass"),
      new Language.Item("Secondary ZAir"),
      new Language.Item("Compression Factor Z"),
      new Language.Item("Molar Gross Calorfic", "Gross Calorfic Value - Molar"),
      new Language.Item("Molar Net Calorific", "Net Calorific Value - Molar"),
      new Language.Item("Mass Gross Calorfic", "Gross Calorfic Value - Mass"),
      new Language.Item("Mass Net Calorific", "Net Calorific Value - Mass"),
      new Language.Item("Volume Gross Calorfic", "Gross Calorfic Value - Volume"),
      new Language.Item("Volume Net Calorific", "Net Calorific Value - Volume"),
      new Language.Item("Real Superior CV - Dry", "Gross Calorfic Dry - Real Gas"),
      new Language.Item("Real Inferior CV - Dry", "Net Calorific Dry - Real Gas"),
      new Language.Item("Ideal Relative Density", "Relative Density - Ideal Gas"),
      new Language.Item("Ideal Density", "Density - Ideal Gas"),
      new Language.Item("Ideal Gross Wobbe Index", "Gross Wobbe Index - Ideal Gas"),
      new Language.Item("Ideal Net Wobbe Index", "Net Wobbe Index - Ideal Gas"),
      new Language.Item("Real Relative Density", "Relative Density - Real Gas"),
      new Language.Item("Real Density", "Density - Real Gas"),
      new Language.Item("Real Gross Wobbe Index", "Gross Wobbe Index - Real Gas"),
      new Language.Item("Real Net Wobbe Index - Real Gas", "Net Wobbe Index - Real Gas"),
      new Language.Item("Molar Volume", "Molar Volume"),
      new Language.Item("Molar Mass"),
      new Language.Item("ZAir"),
      new Language.Item("Analysis Report", "GC Analysis Component Results"),
      new Language.Item("Stream Results"),
      new Language.Item("ISO Analysis Report", "GC Analysis Component Results for ISO"),
      new Language.Item("ISO Stream Results"),
      new Language.Item("Gross Dry Corrected HV"),
      new Language.Item("Net Dry Corrected HV"),
      new Language.Item("Real Gross CV"),
      new Language.Item("Real Net CV"),
      new Language.Item("Real Superior CV - Sat", "Gross Calorific Saturated - Real Gas"),
      new Language.Item("Real Inferior CV - Sat", "Net Calorific Saturated - Real Gas"),
      new Language.Item("Primary Real Superior CV - Sat", "Gross Calorific Saturated - Real Gas"),
      new Language.Item("Primary Real Inferior CV - Sat", "Net Calorific Saturated - Real Gas"),
      new Language.Item("Secondary Real Superior CV - Sat", "Gross Calorific Saturated - Real Gas"),
      new Language.Item("Secondary Real Inferior CV - Sat", "Net Calorific Saturated - Real Gas"),
      new Language.Item("Primary Results"),
      new Language.Item("Secondary Results"),
      new Language.Item("Card Address", "Enumerated Address of card based on wiring"),
      new Language.Item("Card Type", "Specific card type containing one or more IO channels"),
      new Language.Item("Channel Type", "Specific type of channel connected to an card"),
      new Language.Item("Channel Address", "Specific channel on an IO card"),
      new Language.Item("Virutal ID", "ID of virtual State Machine an analysis is run on"),
      new Language.Item("Card Name", "User assigned name for a specific IO card"),
      new Language.Item("IO Cards", "Set of IO Cards currently configured for this system"),
      new Language.Item("Valve Driver", "Controls up to 6 valve drivers"),
      new Language.Item("TDC Sensors", "Dual TCD Sensor with configurable matching options"),
      new Language.Item("H2S Sensors", "A photodiode/detector pair"),
      new Language.Item("Retrofit", "Contains same IO capabilities as 'D/E' boards"),
      new Language.Item("Oven Controller", "Up to 2 individual heating zones controled by seperate PID"),
      new Language.Item("Multiplexer Setting 1"),
      new Language.Item("Multiplexer Setting 2"),
      new Language.Item("Multiplexer Setting 3"),
      new Language.Item("Add IO Card", "Press button to add selected card type to system"),
      new Language.Item("Serial Port Allocation", "Determines the serial port options for the system"),
      new Language.Item("Ptt On Time", "in 10 mSec. increments, time to wait after Tx enable before sending data"),
      new Language.Item("Ptt Off Time", "in 10 mSec. increments, time to wait after data is transmitted, before disableing Tx mode"),
      new Language.Item("Parity", "Type of parity checking used on serial port data frames"),
      new Language.Item("Controller", "Main control module for the system"),
      new Language.Item("Sim2251 ISO", "Port usage option"),
      new Language.Item("Virtual Discrete Inputs", "Set of discrete values (in memory) that can be updated remotely"),
      new Language.Item("Virtual Discrete Outputs", "Set of discrete values (in memory) updated by the applicaiton(s)"),
      new Language.Item("Virtual Analog Inputs", "Set of analog values (in memory) that can be updated remotely"),
      new Language.Item("Virtual Analog Outputs", "Set of analog values (in memory) updated by the application"),
      new Language.Item("Analysis Processor", "Thread running an analysis configuration"),
      new Language.Item("Event Action", "Action to be taken by the specified Timed Event"),
      new Language.Item("Event Option", "Data applied to an event"),
      new Language.Item("State", "Current state of system alarm"),
      new Language.Item("Pending", "Indicates a pending alarm (waiting for timeout to elapse"),
      new Language.Item("Latched", "Set when a latching alarm has gone into alarm state and has not been acknowledged"),
      new Language.Item("Timeout", "Remaining time required to confirm state of an alarm (pending set, alarm state not set)"),
      new Language.Item("AO Alarm State", "Specifies an analog output will be set to Low or High if an alarm is active"),
      new Language.Item("Calculations", "Select which calculations to use"),
      new Language.Item("GPA Equations (∑)", "GPA calculations enabled for this stream"),
      new Language.Item("ISO Equations (∑)", "ISO calculations enabled for this stream"),
      new Language.Item("IO Channel", "IO Channel that a timed event is programmed for"),
      new Language.Item("Analyzer #1", "Analysis machine #1 of 4"),
      new Language.Item("Analyzer #2", "Analysis machine #2 of 4"),
      new Language.Item("Analyzer #3", "Analysis machine #3 of 4"),
      new Language.Item("Analyzer #4", "Analysis machine #4 of 4"),
      new Language.Item("Analysis Time", "Total # of seconds for analysis to run"),
      new Language.Item("H2S Module", "Combination motor controller and sensor manager"),
      new Language.Item("Sensor", "Application sensor"),
      new Language.Item("% Output LED", "% output to LED source for photodiode"),
      new Language.Item("LED current (mA)", "Current (mA) sent out to LED"),
      new Language.Item("Zero Sensor", "Request sensor to perform an Auto-Zero"),
      new Language.Item("Affected AO's", "Analog Outputs that can be affected based on the current alarm state"),
      new Language.Item("V. Ref.", "Supply voltage into board"),
      new Language.Item("V. Battery", "Voltage on the RTC backup battery"),
      new Language.Item("Color", "Color of value when displayed on screen"),
      new Language.Item("IO Channels", "Set of IO channels intrinsic to this device"),
      new Language.Item("Sensor Status", "Codes set by individual sensor types indicating their health"),
      new Language.Item("ADFIO", "Analog, Discrete, Frequency Input/Output card"),
      new Language.Item("Discrete Input", "Input channel that can be one of two different states"),
      new Language.Item("Discrete Output", "Output channel that can be one of two different states"),
      new Language.Item("Force Tape Move", "If set, one sensor going out of range will force the tape to move"),
      new Language.Item("Analog low tape detector", "Low tape detector is an analog input rather than a discrete"),
      new Language.Item("Power On"),
      new Language.Item("Invalid Restart"),
      new Language.Item("Download Start"),
      new Language.Item("Log Book Report Changed"),
      new Language.Item("Key Change"),
      new Language.Item("User Log In")
    };
    /// <summary>
    /// These captions are applied by position to edbClassification values in GetValues order.
    /// Values beyond the thirteenth keep the captions generated from their member names.
    /// </summary>
    private static string[] defaultEventClassNames = new string[13]{ "Continous (Always Set)", "Manual Activation", "Momentary when DI", "Persistent when DI", "Persistent when Alarm", "Interval", "End of Analysis", "End of Calibration", "Startup", "Persistent when DO", "End of Sensor Cycle", "Momentary when DO", "Unused" };
    /// <summary>
    /// Replaced by a stored "English" collection if the language stream contains one.
    /// </summary>
    private static Language.Collection defaultCollection = null;
    /// <summary>
    /// This is the collection every lookup reads. While it is null, Name and Desc return "Design".
    /// </summary>
    private static Language.Collection currentCollection = null;
    /// <summary>
    /// Null until Initialize reads a stream holding a non-English collection. Slot 0 is always the
    /// default collection.
    /// </summary>
    private static Language.Collection[] languages = null;

    /// <summary>
    /// This is the number of DeviceContext names. It sizes every item's arrays and is also the
    /// count Save writes. It assumes context values are contiguous from 0.
    /// </summary>
    private static int _defContextCount
    {
      // Enum.GetNames returns one name per declared member, including aliases that share a value.
      // So this counts names, not distinct values, and is computed by reflection on every access.
      get
      {
        // Each Item constructor reads this twice, so new items always match the enum as it is now.
        // Adding a DeviceContext member lengthens every new item and raises the pair count Save
        // writes. Files written with fewer contexts still load, because Item.Read fills only the
        // slots present in the file and leaves the rest as they were.
        return Enum.GetNames(typeof (DeviceContext)).Length;
      }
    }

    /// <summary>
    /// Both H2O and CO2 sensor classes map to the Moisture context. Any class not listed maps to
    /// Hybrid.
    /// </summary>
    public static DeviceContext ConvertToContext(edbSensorClass sCls)
    {
      // The result picks the per-context text in entries built from ContextItem arrays. For
      // example, TCD maps to GasChromatograph, so position 130 reads "Response Factor" rather than
      // the Hybrid text "Gain Factor".
      switch (sCls)
      {
        // H2O falls through to the same Moisture context as CO2 below, so the two sensor classes
        // can never get different texts.
        case edbSensorClass.H2O:
          return DeviceContext.Moisture;
        case edbSensorClass.CO2:
          return DeviceContext.Moisture;
        case edbSensorClass.H2S:
          return DeviceContext.H2S;
        case edbSensorClass.TCD:
          return DeviceContext.GasChromatograph;
        // Hybrid is also the context that Collection.Name and Collection.Desc substitute for an
        // out-of-range context, so unmapped sensor classes and clamped contexts read the same
        // texts.
        default:
          return DeviceContext.Hybrid;
      }
    }

    /// <summary>
    /// Each section code maps to a fixed table position from 215 to 243. An unmapped code returns
    /// its enum member name instead of a translated text.
    /// </summary>
    public static string Name(SectionCode code, IDeviceApplication iApp)
    {
      // The positions here must follow the order of the section entries in defaultEntries. If an
      // entry is inserted before position 215, every section caption shifts by one and shows its
      // neighbour's text.
      switch (code)
      {
        // Position 215 holds the "Application" entry, the first of the 29 section captions that
        // run through 243.
        case SectionCode.Setup_Application:
          return Language.Name(215, iApp);
        case SectionCode.Setup_Analog_Input:
          return Language.Name(216, iApp);
        case SectionCode.Setup_Analog_Output:
          return Language.Name(217, iApp);
        case SectionCode.Setup_Discrete_Input:
          return Language.Name(218, iApp);
        case SectionCode.Setup_Discrete_Output:
          return Language.Name(219, iApp);
        case SectionCode.Setup_Frequency_Input:
          return Language.Name(220, iApp);
        case SectionCode.Setup_Frequency_Output:
          return Language.Name(221, iApp);
        case SectionCode.Setup_Monitored_Events:
          return Language.Name(222, iApp);
        // Setup_Communications reads position 223, the "User Modbus" entry, so the communications
        // section is shown under that caption.
        case SectionCode.Setup_Communications:
          return Language.Name(223, iApp);
        case SectionCode.Setup_Display:
          return Language.Name(224, iApp);
        case SectionCode.Setup_Alarms:
          return Language.Name(225, iApp);
        case SectionCode.Setup_Periodic_Sampling:
          return Language.Name(226, iApp);
        // Position 227 is a context entry. With the Hybrid context it reads "Archives", and with
        // GasChromatograph it reads "User Archives". For any other context the Item returns slot
        // 0, which holds text only if Hybrid or GasChromatograph has value 0.
        case SectionCode.Setup_Archives_User:
          return Language.Name(227, iApp);
        case SectionCode.Setup_Calculator_Blocks:
          return Language.Name(228, iApp);
        // The pivot-table section takes the "Components" caption at 229. The same section also
        // supplies the column names that the three-argument Name overload prefers for its reserved
        // index range.
        case SectionCode.Setup_Pivot_Table:
          return Language.Name(229, iApp);
        case SectionCode.Setup_Basic:
          return Language.Name(230, iApp);
        case SectionCode.Setup_Calibration_Tables:
          return Language.Name(231, iApp);
        case SectionCode.Setup_Events_Analysis:
          return Language.Name(232, iApp);
        case SectionCode.Setup_Properties:
          return Language.Name(233, iApp);
        case SectionCode.Setup_Streams:
          return Language.Name(234, iApp);
        case SectionCode.Archive_Calibration_Tables:
          return Language.Name(235, iApp);
        // Position 236 is the context entry that reads "Dashboard" for Hybrid and "GC Control" for
        // GasChromatograph. Its GasChromatograph side has no description, so Desc falls back to
        // the slot 0 description there.
        case SectionCode.Results_Core_System:
          return Language.Name(236, iApp);
        case SectionCode.Results_Periodic_Sampling:
          return Language.Name(237, iApp);
        case SectionCode.Results_Calculator_Blocks:
          return Language.Name(238, iApp);
        case SectionCode.Results_Stream:
          return Language.Name(239, iApp);
        // The result-side archive section reads 240, a plain "Archives" entry without context
        // variants, unlike the setup-side archive caption at 227.
        case SectionCode.Result_UserArchive:
          return Language.Name(240, iApp);
        case SectionCode.Result_Analysis:
          return Language.Name(241, iApp);
        case SectionCode.Results_Calibration:
          return Language.Name(242, iApp);
        case SectionCode.Result_Alarms:
          return Language.Name(243, iApp);
        // This text comes from the enum member name, unchanged. It is not passed through
        // Serialization.ToCaption and does not change when the language is switched.
        default:
          return code.ToString();
      }
    }

    /// <summary>
    /// The context comes from the application; a null application uses context 0.
    /// </summary>
    public static string Name(int index, IDeviceApplication iApp)
    {
      // Only this overload and the three-argument one look at the pivot-table column slots. The
      // index-only and index-plus-context overloads send such an index straight to the collection,
      // which returns the text of entry 244.
      return Language.Name(index, iApp, Language._getContext(iApp));
    }

    /// <summary>
    /// Column names from the pivot table take precedence over the language table for their reserved
    /// index range.
    /// </summary>
    public static string Name(int index, IDeviceApplication iApp, DeviceContext ctx)
    {
      // Indices from 1073741824 (2^30) up to 1073741873 are 50 pivot-table column slots. For
      // example, 1073741826 asks the pivot-table section for column 2. This only happens when an
      // application is given.
      if (index >= 1073741824 && index < 1073741874 && iApp != null)
      {
        // The section is fetched through the application's indexer on every call, and nothing is
        // cached. A renamed pivot column therefore shows up on the next lookup.
        IColumnNaming columnNaming = iApp[SectionCode.Setup_Pivot_Table] as IColumnNaming;
        // The as-cast yields null for a section that does not implement IColumnNaming. The lookup
        // then falls through to the language table rather than throwing.
        if (columnNaming != null)
        {
          // Subtracting 2^30 turns the slot into a zero-based column number, so 1073741824 becomes
          // column 0.
          string columnName = columnNaming.GetColumnName(index - 1073741824);
          // If the section is absent, is not an IColumnNaming, or returns null, the slot number
          // falls through to the table lookup. Because it lies past the end of Items, that lookup
          // returns the entry at position 244.
          if (columnName != null)
            return columnName;
        }
      }
      // Returns "Design" until a collection has been set.
      if (Language.currentCollection != null)
        return Language.currentCollection.Name(index, ctx);
      else
        return designTxt;
    }

    /// <summary>
    /// Always uses the Hybrid context.
    /// </summary>
    public static string Name(int index)
    {
      // This overload ignores any application context and skips the pivot-table range. A pivot
      // slot index passed here returns the text of entry 244.
      if (Language.currentCollection != null)
        return Language.currentCollection.Name(index, DeviceContext.Hybrid);
      else
        return designTxt;
    }

    /// <summary>
    /// The context given here is clamped by Collection.Name, so a context at or beyond the
    /// collection's count reads as Hybrid.
    /// </summary>
    public static string Name(int index, DeviceContext ctx)
    {
      // The null check on currentCollection is repeated in every public lookup. Without it, a
      // lookup made before Initialize would throw instead of returning the placeholder text.
      if (Language.currentCollection != null)
        return Language.currentCollection.Name(index, ctx);
      else
        return designTxt;
    }

    /// <summary>
    /// The sensor class is mapped to a context first, so H2O and CO2 share the Moisture texts.
    /// </summary>
    public static string Name(int index, edbSensorClass sCls)
    {
      // For example, Name(130, edbSensorClass.TCD) reads the GasChromatograph slot of position
      // 130, while H2O and CO2 both read the Moisture slot.
      if (Language.currentCollection != null)
        return Language.currentCollection.Name(index, Language.ConvertToContext(sCls));
      else
        return designTxt;
    }

    /// <summary>
    /// The object's ID is the table position. The object and its application must be non-null.
    /// </summary>
    public static string Name(IDeviceObject iObj)
    {
      // Unlike _getContext, this reads iObj.App.Context with no null guard, so an object without
      // an application throws NullReferenceException instead of falling back to context 0.
      if (Language.currentCollection != null)
        return Language.currentCollection.Name(iObj.ObjectID, iObj.App.Context);
      else
        return designTxt;
    }

    /// <summary>
    /// A null application uses context 0. An out-of-range index gives null, but "Design" is
    /// returned while no collection is set.
    /// </summary>
    public static string Desc(int index, IDeviceApplication iApp)
    {
      // Desc does not look at the pivot-table range. A pivot slot index lies past the end of
      // Items, so Collection.Desc returns null for it.
      if (Language.currentCollection != null)
        return Language.currentCollection.Desc(index, Language._getContext(iApp));
      else
        return designTxt;
    }

    /// <summary>
    /// The context is clamped to Hybrid inside Collection.Desc when it lies at or beyond the
    /// collection's context count.
    /// </summary>
    public static string Desc(int index, DeviceContext ctx)
    {
      // A null result here can mean either an out-of-range index or an entry whose context and
      // slot 0 descriptions are both empty, such as "Discrete Inputs" at position 67.
      if (Language.currentCollection != null)
        return Language.currentCollection.Desc(index, ctx);
      else
        return designTxt;
    }

    /// <summary>
    /// The object and its application must be non-null; the object's ID is the table position.
    /// </summary>
    public static string Desc(IDeviceObject iObj)
    {
      // The object's ID and its application's context are read the same way as in
      // Name(IDeviceObject), so the caption and tooltip of one object always come from the same
      // entry and context.
      if (Language.currentCollection != null)
        return Language.currentCollection.Desc(iObj.ObjectID, iObj.App.Context);
      else
        return designTxt;
    }

    /// <summary>
    /// Always uses the Hybrid context.
    /// </summary>
    public static string Desc(int index)
    {
      // Many entries were built with the one-argument Item constructor and have no description, so
      // this returns null for them even with a collection set.
      if (Language.currentCollection != null)
        return Language.currentCollection.Desc(index, DeviceContext.Hybrid);
      else
        return designTxt;
    }

    /// <summary>
    /// Exposes the current default collection. This is the built-in English one unless a stored
    /// "English" collection replaced it.
    /// </summary>
    public static Language.Collection DefaultCollection
    {
      // This getter returns the reference itself, so edits made through it change the collection
      // that LoadLanguage falls back to and that slot 0 of the language list shares.
      get
      {
        // Before Initialize this is null.
        return Language.defaultCollection;
      }
    }

    /// <summary>
    /// Builds a caption entry for every enum among the system types whose name begins with "edb".
    /// Each call returns new lists and new items.
    /// </summary>
    public static List<Language.EnumItem> GetDefaultEnums()
    {
      // The order of the returned list follows the order of Service.SystemTypes. Save writes enum
      // records in that order, and Load matches them by name, so a change in that order does not
      // break reading.
      List<Language.EnumItem> enumItemList = new List<Language.EnumItem>();
      // Both the default collection and every collection created for the stream call this method,
      // so the type scan runs once per collection.
      foreach (Type systemType in Service.SystemTypes)
      {
        // StartsWith with a string argument is case-sensitive, so only names that begin with
        // lower-case "edb" qualify. A non-enum type with that prefix is skipped by the IsEnum
        // test.
        if (systemType.IsEnum && systemType.Name.StartsWith("edb"))
        {
          // The "edb" prefix is cut from the title, so "edbSensorClass" becomes "SensorClass"
          // before it is turned into a caption.
          enumItemList.Add(new Language.EnumItem(systemType, systemType.Name.Remove(0, 3)));
          // Equals compares Type identity, so only this exact nested type gets the hand-written
          // captions. An enum with the same short name elsewhere would not.
          if (systemType.Equals(typeof (DeviceEvents.edbClassification)))
          {
            // The entry just added is the last one in the list, and it is updated in place.
            // EnumItem is a class, so the list keeps the change.
            Language.EnumItem enumItem = enumItemList[enumItemList.Count - 1];
            // Only the event classification enum gets hand-written default captions; all others
            // keep generated ones.
            enumItem.SetDefaults(Language.defaultEventClassNames);
          }
        }
      }
      // Every call allocates fresh items, so two collections never share enum captions even when
      // both are still at their defaults.
      return enumItemList;
    }

    /// <summary>
    /// Converts a displayed caption back to its enum value. The caption must match the current
    /// language and context exactly.
    /// </summary>
    public static object EnumStringToObject(Type enumType, string value, IDeviceApplication iApp)
    {
      // For example, with the default captions of DeviceEvents.edbClassification, "Manual
      // Activation" sits at position 1 of the caption array. The method then returns the second
      // element of Enum.GetValues for that type.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      // If the current collection has no entry for the type, plain member names are compared
      // instead of captions.
      string[] strArray = forEnum != null ? forEnum.GetNames(Language._getContext(iApp)) : Enum.GetNames(enumType);
      // Enum.GetNames and Enum.GetValues both list members in the same value order, and the
      // caption items were built from GetNames. So position i in the localized names matches
      // position i in GetValues. If two captions are identical, the first one wins.
      for (int index = 0; index < strArray.Length; ++index)
      {
        // The == operator on strings compares characters ordinally. A caption that differs only in
        // case or surrounding spaces does not match and falls through to the first value.
        if (strArray[index] == value)
          return Enum.GetValues(enumType).GetValue(index);
      }
      // When no caption matches, the first enum value is returned instead of an error. An enum
      // with no members would throw here.
      return Enum.GetValues(enumType).GetValue(0);
    }

    /// <summary>
    /// Captions come from the current language when the type is known there; otherwise they are
    /// generated from member names.
    /// </summary>
    public static string[] EnumGetValues(Type enumType, IDeviceApplication iApp)
    {
      // The context taken from iApp chooses among per-context captions, but enum items built from
      // member names fill only slot 0. Every context therefore reads the same caption unless a
      // language file set other slots.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      // The returned array is new on every call, and its order follows Enum.GetValues, so position
      // i of the array describes the i-th value.
      if (forEnum != null)
        return forEnum.GetNames(Language._getContext(iApp));
      else
        return Language._toCaptions(enumType);
    }

    /// <summary>
    /// This is the same lookup as above, with the context passed directly instead of read from an
    /// application.
    /// </summary>
    public static string[] EnumGetValues(Type enumType, DeviceContext ctx)
    {
      // No context clamp is applied on this path, so ctx must be below the length of each item's
      // arrays or Item.Text throws IndexOutOfRangeException.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.GetNames(ctx);
      else
        return Language._toCaptions(enumType);
    }

    /// <summary>
    /// Without a language entry the title is generated from the type name, including any "edb"
    /// prefix.
    /// </summary>
    public static string EnumGetTitle(Type enumType, IDeviceApplication iApp)
    {
      // When an entry exists, its title was built from the name with "edb" removed, so
      // "edbSensorClass" produces a title from "SensorClass". Without an entry, the full type name
      // is converted, prefix included.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.Title.Text(Language._getContext(iApp));
      else
        return Serialization.ToCaption(enumType.Name);
    }

    /// <summary>
    /// Returns null when the type has no entry in the current collection.
    /// </summary>
    public static string EnumGetTitleToolTip(Type enumType, IDeviceApplication iApp)
    {
      // Generated titles have no description, so this can also return null for a type that does
      // have an entry, unless a language file supplied a title tooltip.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.Title.Desc(Language._getContext(iApp));
      else
        return null;
    }

    /// <summary>
    /// Returns null when the type is unknown or the value is not one of its members.
    /// </summary>
    public static string EnumGetValue(Type enumType, object value, IDeviceApplication iApp)
    {
      // The value is matched with Equals against each boxed member. A value boxed as its
      // underlying integer type never equals the boxed enum, so such a call returns null.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.GetValueText(value, Language._getContext(iApp));
      else
        return null;
    }

    /// <summary>
    /// Only valid for enums whose underlying type is byte.
    /// </summary>
    public static string EnumGetValue(Type enumType, byte value, IDeviceApplication iApp)
    {
      // The byte is compared with each member unboxed to byte, so this overload accepts raw bytes
      // from device data without boxing them as the enum type.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.GetValueText(value, Language._getContext(iApp));
      else
        return null;
    }

    /// <summary>
    /// The value must be non-null and boxed as the enum type itself. A number of another type never
    /// matches, so null is returned.
    /// </summary>
    public static string EnumGetValueToolTip(Type enumType, object value, IDeviceApplication iApp)
    {
      // Items built from member names carry no description, so this returns null unless a language
      // file supplied one for the member.
      Language.EnumItem forEnum = Language._findEnum(enumType);
      if (forEnum != null)
        return forEnum.GetValueDesc(value, Language._getContext(iApp));
      else
        return null;
    }

    /// <summary>
    /// Returns null while no collection is current.
    /// </summary>
    private static Language.EnumItem _findEnum(Type enumType)
    {
      // A type can be missing from the collection either because it lacks the "edb" prefix or
      // because the collection was built by the five-argument constructor with a list that omits
      // it.
      if (Language.currentCollection != null)
        return Language.currentCollection._findEnum(enumType);
      else
        return null;
    }

    /// <summary>
    /// This is the fallback for enums the collection does not list. It gives one caption per member
    /// name and never returns descriptions.
    /// </summary>
    private static string[] _toCaptions(Type enumType)
    {
      // Names come in the same order as Enum.GetValues, which keeps caption position i matched
      // with value i for EnumStringToObject.
      string[] names = Enum.GetNames(enumType);
      string[] strArray = new string[names.Length];
      for (int index = 0; index < names.Length; ++index)
        strArray[index] = Serialization.ToCaption(names[index]);
      return strArray;
    }

    /// <summary>
    /// Each generated item fills only slot 0 and has no description.
    /// </summary>
    private static Language.Item[] _toCaptionItems(Type enumType)
    {
      // EnumItem seeds its Items from this before any file data is read. A member that the file
      // does not cover keeps its generated caption.
      string[] names = Enum.GetNames(enumType);
      Language.Item[] itemArray = new Language.Item[names.Length];
      // The loop runs once per member name, aliases included, so an alias gets its own item even
      // though it shares a value with another member.
      for (int index = 0; index < names.Length; ++index)
        itemArray[index] = new Language.Item(Serialization.ToCaption(names[index]));
      // An enum with no members returns an empty array, and lookups on it always miss.
      return itemArray;
    }

    /// <summary>
    /// Returns null until Initialize has read at least one non-English collection. Otherwise slot 0
    /// holds the default language name.
    /// </summary>
    public static string[] LanguageOptions
    {
      // A new array is built on each read, so callers may change it freely.
      get
      {
        // When languages is set, slot 0 is always named "English". That is either the built-in
        // collection's constructor name or the stored collection chosen because its name matched
        // "English".
        if (Language.languages != null)
        {
          // The array has one name per loaded collection, default included, in stream order after
          // slot 0, so the position of a name matches its slot in languages.
          string[] strArray = new string[Language.languages.Length];
          // These names are the ones LoadLanguage matches exactly, so a chosen option can be
          // passed back to it unchanged.
          for (int index = 0; index < Language.languages.Length; ++index)
            strArray[index] = Language.languages[index].LanguageName;
          return strArray;
        }
        else
          return null;
      }
    }

    /// <summary>
    /// Throws NullReferenceException if no collection has been set, for example before Initialize.
    /// </summary>
    public static string CurrentLanguageName
    {
      get
      {
        // This reads the name from whichever collection is current, including one set through
        // Initialize(Collection) that is not in the languages list.
        return Language.currentCollection.LanguageName;
      }
    }

    /// <summary>
    /// The built-in English collection becomes both default and current before the stream is
    /// touched. Lookups therefore work even when the stream is null or its header does not match.
    /// </summary>
    public static void Initialize(Stream stream, string swVer)
    {
      List<Language.EnumItem> defaultEnums = Language.GetDefaultEnums();
      int defContextCount = Language._defContextCount;
      // The built-in collection gets the expected record ID and the caller's software version. It
      // is named "English" and holds deep copies of every default entry.
      Language.defaultCollection = new Language.Collection(v1UID, swVer);
      // Setting current before the stream is read means any exception from the stream still leaves
      // the built-in English texts available for lookups.
      Language.currentCollection = Language.defaultCollection;
      // A null stream skips reading and closing. The built-in collection stays both default and
      // current, and languages keeps its earlier value.
      if (stream != null)
      {
        // The stream must be seekable; reading always starts from the beginning, whatever its
        // current position.
        stream.Seek(0L, SeekOrigin.Begin);
        // Only a stream that starts with the header text is read as a language set. Any other
        // stream leaves the built-in collection in place and is still closed.
        if (Serialization.ReadUnicode(stream) == verPub)
        {
          // A count of zero or less leaves the built-in collection as the only language.
          int collectionCount = Serialization.ReadInt32(stream);
          // The count comes straight from the stream. For example, a value of 2 makes the loop
          // below read two collection records one after the other.
          if (collectionCount > 0)
          {
            // Collections are gathered first and the English one is pulled out afterwards, so the
            // stream order of the records does not matter.
            List<Language.Collection> collectionList = new List<Language.Collection>();
            // Records sit back to back, and each Load must end exactly where the next record
            // begins. The Item and EnumItem readers skip unused pairs for that reason.
            for (int index = 0; index < collectionCount; ++index)
            {
              // Each collection starts from the built-in defaults, so a stored language only needs
              // to carry the texts it changes.
              Language.Collection collection = new Language.Collection(v1UID, swVer);
              // Load rebuilds its tables from the defaults before reading. A record whose ID does
              // not match keeps the constructor's name "English", so the loop below treats it like
              // a stored English collection.
              collection.Load(stream);
              // The collection is added whatever Load found, so the list always has
              // collectionCount entries before the English one is removed.
              collectionList.Add(collection);
            }
            // A stored collection named "English" takes the place of the built-in default and is
            // removed from the list of alternatives.
            for (int index = 0; index < collectionList.Count; ++index)
            {
              // The comparison is exact and case-sensitive, so "english" stays in the list as an
              // ordinary alternative language.
              if (collectionList[index].LanguageName == "English")
              {
                // The replacement becomes the collection that DefaultCollection exposes and that
                // LoadLanguage falls back to. currentCollection still points to the built-in one
                // until LoadLanguage switches it.
                Language.defaultCollection = collectionList[index];
                // After removal the entry is no longer listed as an alternative, so the default
                // appears only once, in slot 0.
                collectionList.RemoveAt(index);
              }
            }
            // Languages is set only when at least one non-English collection was read, and its
            // slot 0 always holds the default collection.
            if (collectionList.Count > 0)
            {
              // The extra slot holds the default collection, so with two stored non-English
              // languages the array has three entries.
              Language.languages = new Language.Collection[collectionList.Count + 1];
              // This is stored by reference, so LoadLanguage("English") finds this exact object
              // and compares it by identity with the current collection.
              Language.languages[0] = Language.defaultCollection;
              // Alternatives keep their stream order starting at slot 1, matching the order
              // LanguageOptions reports.
              for (int index = 0; index < collectionList.Count; ++index)
                Language.languages[index + 1] = collectionList[index];
            }
          }
        }
        // This method closes a stream it was given, whether or not the header matched. The caller
        // must not use it afterwards.
        stream.Close();
      }
    }

    /// <summary>
    /// Switches the current collection by language name, with an exact, case-sensitive match. A
    /// name that is not found selects the default collection. Returns true only when the current
    /// collection actually changes.
    /// </summary>
    public static bool LoadLanguage(string name)
    {
      // Starting from the default means any name that is not found, including null, selects the
      // default collection rather than leaving the current one in place.
      Language.Collection collection = Language.defaultCollection;
      // With no language list, only the default can be selected. For example,
      // LoadLanguage("French") then returns true only if the current collection was set to
      // something else through Initialize(Collection).
      if (Language.languages != null)
      {
        // The search runs from slot 0, so a request for "English" stops at the default collection
        // even if another entry has that name.
        for (int index = 0; index < Language.languages.Length; ++index)
        {
          // The match is exact and case-sensitive, using the same names LanguageOptions returns.
          if (Language.languages[index].LanguageName == name)
          {
            // The first match wins. If two stored collections share a name, the later one can
            // never be selected by name.
            collection = Language.languages[index];
            break;
          }
        }
      }
      // Selecting the language that is already current returns false, and nothing changes.
      if (collection != null && collection != Language.currentCollection)
      {
        // The reference is switched without copying, so edits made to the collection afterwards
        // show up in lookups at once.
        Language.currentCollection = collection;
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Sets the current collection directly, without checking it against the loaded list. A null
    /// collection makes every Name and Desc return "Design" and makes CurrentLanguageName throw.
    /// </summary>
    public static void Initialize(Language.Collection collection)
    {
      // Neither defaultCollection nor languages is changed here. A later LoadLanguage compares by
      // reference and can switch away from this collection.
      Language.currentCollection = collection;
    }

    /// <summary>
    /// A null application gives context 0, the slot the single-text item constructors fill.
    /// </summary>
    private static DeviceContext _getContext(IDeviceApplication iApp)
    {
      // A null application reads context 0 rather than Hybrid. Which texts that slot holds depends
      // on how each entry was built.
      return (DeviceContext) (iApp != null ? (int) iApp.Context : 0);
    }

    /// <summary>
    /// Holds one text and one description per device context, indexed by the context's numeric
    /// value. This is a struct holding array references, so a plain copy shares the arrays with the
    /// original. Use the copying constructor to get an independent item.
    /// </summary>
    public struct Item
    {
      /// <summary>
      /// There is one slot per DeviceContext value. A null slot means "use slot 0", so only
      /// context-specific overrides need to be filled.
      /// </summary>
      private string[] text;
      /// <summary>
      /// Kept parallel to text and the same length, so one context index addresses both the caption
      /// and its description.
      /// </summary>
      private string[] desc;

      /// <summary>
      /// Each context item lands in the slot numbered by its context value, and a later duplicate
      /// context overwrites an earlier one. Slot 0 is filled only if one of the items has context
      /// 0. Otherwise a context that is not listed finds both its own slot and slot 0 null.
      /// </summary>
      public Item(Language.Item.ContextItem[] items)
      {
        // Listed contexts fill only their own slots. The item for "Gain Factor" fills just the
        // Hybrid and GasChromatograph slots, and any other context reads slot 0.
        this.text = new string[Language._defContextCount];
        // The arrays always have one slot per current context, regardless of how many items are
        // given.
        this.desc = new string[Language._defContextCount];
        // An empty array produces an item in which every lookup returns null.
        for (int index = 0; index < items.Length; ++index)
        {
          // This casts the context to an array index, which assumes DeviceContext values run from
          // 0 to one less than the number of its names.
          this.text[(int) items[index].Context] = items[index].Name;
          // The ContextItem constructor without a description stores null here, so that context's
          // tooltip falls back to the slot 0 description.
          this.desc[(int) items[index].Context] = items[index].Desc;
        }
      }

      /// <summary>
      /// Sets text only in slot 0, which every other context falls back to; the description is left
      /// null.
      /// </summary>
      public Item(string txt)
      {
        // Both arrays are created even though only slot 0 is used, so Read can later fill any
        // context slot from a language file.
        this.text = new string[Language._defContextCount];
        this.desc = new string[Language._defContextCount];
        // Slot 0 is the fallback for every context whose own slot is null, so this one text serves
        // all device types.
        this.text[0] = txt;
        this.desc[0] = null;
      }

      /// <summary>
      /// This is the constructor most default entries use. Every context shows the same caption and
      /// tooltip unless a file overrides a slot.
      /// </summary>
      public Item(string txt, string desc)
      {
        this.text = new string[Language._defContextCount];
        this.desc = new string[Language._defContextCount];
        this.text[0] = txt;
        this.desc[0] = desc;
      }

      /// <summary>
      /// The arrays are sized by the current contexts. A file with more contexts has the extra
      /// pairs skipped.
      /// </summary>
      public Item(Stream stream, int contextCount)
      {
        // Arrays sized from the current enum let a file written with fewer contexts load. Its
        // missing slots stay null and fall back to slot 0.
        this.text = new string[Language._defContextCount];
        this.desc = new string[Language._defContextCount];
        // The number of pairs read comes from the file, not from the array length, so the stream
        // ends up positioned at the next item.
        this.Read(stream, contextCount);
      }

      /// <summary>
      /// Makes a deep copy so edits to one collection never change the static defaults. An empty
      /// string is copied as null, so an empty translation falls back to slot 0.
      /// </summary>
      public Item(Language.Item item)
      {
        // The copy takes the source's length, not the current context count, so a copied item
        // keeps whatever size its source had.
        this.text = new string[item.text.Length];
        this.desc = new string[item.desc.Length];
        // The texts are copied as new strings. An empty text becomes null, so it falls back to
        // slot 0 in lookups instead of showing as blank.
        for (int index = 0; index < this.text.Length; ++index)
          this.text[index] = !string.IsNullOrEmpty(item.text[index]) ? new string(item.text[index].ToCharArray()) : null;
        // Descriptions follow the same rule, so an empty tooltip in one context shows the slot 0
        // description.
        for (int index = 0; index < this.desc.Length; ++index)
          this.desc[index] = !string.IsNullOrEmpty(item.desc[index]) ? new string(item.desc[index].ToCharArray()) : null;
      }

      /// <summary>
      /// A context slot left null falls back to slot 0. The context must be below the array length;
      /// the collection clamps it before calling.
      /// </summary>
      public string Text(DeviceContext ctx)
      {
        // The context's numeric value is used directly as the index, with no range check here.
        // Collection.Name clamps it before calling.
        int index = (int) ctx;
        // For example, position 130 asked for GasChromatograph returns "Response Factor". Asked
        // for H2S it returns slot 0, which is null unless Hybrid or GasChromatograph has value 0.
        if (this.text[index] == null)
          return this.text[0];
        else
          return this.text[index];
      }

      /// <summary>
      /// Uses the same rule as Text: a null description for the context falls back to the slot 0
      /// description, which may itself be null.
      /// </summary>
      public string Desc(DeviceContext ctx)
      {
        // There is no range check here either. A context beyond the array throws
        // IndexOutOfRangeException unless the caller clamped it first.
        int index = (int) ctx;
        // Because both levels can be null, callers must expect a null tooltip even for an index
        // that exists.
        if (this.desc[index] == null)
          return this.desc[0];
        else
          return this.desc[index];
      }

      /// <summary>
      /// The file gives fileContextCount pairs per item, and that number can differ from the
      /// current context count. Pairs that fit overwrite the slot, even where a default was already
      /// set. Pairs beyond the array are still read so the stream stays aligned on the next item.
      /// </summary>
      public void Read(Stream stream, int fileContextCount)
      {
        // For example, a file written with 6 contexts and read into a 5-slot item fills slots 0 to
        // 4 and reads the sixth pair only to skip it.
        for (int index = 0; index < fileContextCount; ++index)
        {
          // The length is taken from the text array, and desc has the same length because every
          // constructor sizes both arrays alike.
          if (index < this.text.Length)
          {
            // Text and description are read as a pair for each context, matching the order Write
            // uses.
            this.text[index] = Serialization.ReadUnicode(stream);
            this.desc[index] = Serialization.ReadUnicode(stream);
          }
          else
          {
            // These pairs are read only to move past them; their values are discarded.
            Serialization.ReadUnicode(stream);
            // Reading and discarding both strings keeps the next item's data in step. Reading only
            // one would shift every later field by one string.
            Serialization.ReadUnicode(stream);
          }
        }
      }

      /// <summary>
      /// Writes exactly ctxCount text/description pairs, whatever the length of the arrays. Extra
      /// slots are dropped and missing slots are padded with nulls. For example, with 3 slots and
      /// ctxCount 5, the last 2 pairs are written as nulls. The reader depends on this fixed count
      /// per item.
      /// </summary>
      public void Write(Stream stream, int ctxCount)
      {
        // The index is declared outside the loop so the padding loop continues from where the copy
        // stopped.
        int index;
        // The loop runs at most to the array length and stops early at ctxCount, so exactly
        // min(length, ctxCount) real pairs are written.
        for (index = 0; index < this.text.Length; ++index)
        {
          // A count smaller than the array drops the higher contexts, which are then lost for a
          // reader of this file.
          if (index < ctxCount)
          {
            // Text comes before description, matching the order Item.Read expects.
            Serialization.WriteUnicode(this.text[index], stream);
            Serialization.WriteUnicode(this.desc[index], stream);
          }
          else
            break;
        }
        // If the loop above stopped because the arrays ran out, the rest up to ctxCount are padded
        // as null pairs.
        for (; index < ctxCount; ++index)
        {
          // Padding pairs make every item in a collection take exactly ctxCount pairs, so Load can
          // step through items using only the count in the header.
          Serialization.WriteUnicode(null, stream);
          Serialization.WriteUnicode(null, stream);
        }
      }

      /// <summary>
      /// Changes only the slot 0 text, which other contexts fall back to.
      /// </summary>
      public void SetDefault(string defaultText)
      {
        // This is used for the hand-written event classification captions. Only the caption
        // changes; descriptions and other context slots keep their values.
        this.text[0] = defaultText;
      }

      /// <summary>
      /// The context must be below the number of contexts, or an IndexOutOfRangeException is
      /// thrown.
      /// </summary>
      public void SetText(DeviceContext ctx, string txt)
      {
        // Setting one context leaves slot 0 alone, so other contexts keep their fallback. Setting
        // slot 0 itself changes the fallback for every context with an empty slot.
        this.text[(int) ctx] = txt;
      }

      public void SetDesc(DeviceContext ctx, string txt)
      {
        // The same index rule as SetText applies: a context past the end of the array throws
        // IndexOutOfRangeException.
        this.desc[(int) ctx] = txt;
      }

      /// <summary>
      /// Shows slot 0 only. For example, the "Zero" entry prints as "&lt;Zero&gt;&lt;Based on the
      /// range…&gt;", and a null description prints as "&lt;&gt;".
      /// </summary>
      public override string ToString()
      {
        // Only the fallback slot is shown, so two items that differ only in a context slot print
        // alike.
        return string.Format("<{0}><{1}>", this.text[0], this.desc[0]);
      }

      /// <summary>
      /// Skips one item's worth of data, meaning ctxCount text/description pairs, without keeping
      /// it.
      /// </summary>
      public static void AdvanceStreamIndex(Stream stream, int ctxCount)
      {
        // The loop runs ctxCount times, not the current context count, so it skips exactly one
        // item as the file laid it out.
        for (int index = 0; index < ctxCount; ++index)
        {
          // Both strings of each pair are read and discarded, matching the pair layout that
          // Item.Write produces.
          Serialization.ReadUnicode(stream);
          Serialization.ReadUnicode(stream);
        }
      }

      /// <summary>
      /// Pairs one context with its own text. Used to build entries whose label differs by device
      /// type.
      /// </summary>
      public struct ContextItem
      {
        /// <summary>
        /// This value becomes the array index in the Item constructor, so it must be below the
        /// number of DeviceContext names.
        /// </summary>
        public DeviceContext Context;
        /// <summary>
        /// The text for this context only. Contexts that are not listed fall back to slot 0 of the
        /// item.
        /// </summary>
        public string Name;
        public string Desc;

        /// <summary>
        /// Leaves the description null, so this context falls back to the slot 0 description.
        /// </summary>
        public ContextItem(DeviceContext ctx, string name)
        {
          // This form is used for entries whose second context has no tooltip of its own, such as
          // the GasChromatograph side of "User Archives".
          this.Context = ctx;
          this.Name = name;
          this.Desc = null;
        }

        /// <summary>
        /// With both texts given, the context gets its own caption and tooltip, such as the Hybrid
        /// "Gain Factor" with "Scaling applied to DvDt".
        /// </summary>
        public ContextItem(DeviceContext ctx, string name, string desc)
        {
          this.Context = ctx;
          this.Name = name;
          this.Desc = desc;
        }
      }
    }

    /// <summary>
    /// Holds captions for one enum type: a title plus one item per member, in Enum.GetValues order.
    /// </summary>
    public class EnumItem
    {
      /// <summary>
      /// Lookups compare this with Type.Equals, and Save writes its short Name. It is null for
      /// records read from a file whose type this build lacks.
      /// </summary>
      public Type EType;
      /// <summary>
      /// The title is an Item, so it can carry per-context texts and a tooltip like any table
      /// entry.
      /// </summary>
      public Language.Item Title;
      /// <summary>
      /// Position i describes the i-th value of Enum.GetValues for EType. GetValueText and
      /// EnumStringToObject both rely on this order.
      /// </summary>
      public Language.Item[] Items;

      /// <summary>
      /// The title is turned into a caption. Items start as captions generated from the member
      /// names.
      /// </summary>
      public EnumItem(Type t, string title)
      {
        // The title passed in is already stripped of "edb" by GetDefaultEnums.
        // Serialization.ToCaption turns it into the display text.
        this.EType = t;
        this.Title = new Language.Item(Serialization.ToCaption(title));
        // Items cover every member name, aliases included, so the count matches Enum.GetValues.
        this.Items = Language._toCaptionItems(t);
      }

      /// <summary>
      /// Reads one enum record: the title, a count, then the members.
      /// </summary>
      public EnumItem(Type t, Stream stream, int ctxCount)
      {
        // A null type is allowed here. Load uses it to read past an enum record for a type this
        // build does not contain.
        this.EType = t;
        // The title is read before the member count, matching the order EnumItem.Write uses.
        this.Title = new Language.Item(stream, ctxCount);
        // For example, a file record holding 4 members for an enum that now has 3 reads the first
        // 3 into items and skips the last one.
        int itemCount = Serialization.ReadInt32(stream);
        // With a known type, members start from generated captions and take file texts by
        // position.
        if (t != null)
        {
          // Generated captions come first, so members the file does not cover still show names
          // taken from the code.
          this.Items = Language._toCaptionItems(t);
          // Only as many members as both the file and the enum hold are read into items.
          int readCount = Math.Min(itemCount, this.Items.Length);
          int index;
          // Records are read by position, so a reordered or inserted enum member receives the
          // translation stored for the member that used to hold that position.
          for (index = 0; index < readCount; ++index)
            this.Items[index].Read(stream, ctxCount);
          // The members that do not fit are skipped pair by pair, so the following enum record
          // starts at the right place.
          for (; index < itemCount; ++index)
            Language.Item.AdvanceStreamIndex(stream, ctxCount);
        }
        else
        {
          // Without a type, the file alone decides how many members there are.
          this.Items = new Language.Item[itemCount];
          for (int index = 0; index < itemCount; ++index)
          {
            // Starting from an empty text gives the item full-size arrays before Read fills them
            // from the file.
            this.Items[index] = new Language.Item(string.Empty);
            this.Items[index].Read(stream, ctxCount);
          }
        }
      }

      /// <summary>
      /// Deep copy, so title and member texts are independent of the source.
      /// </summary>
      public EnumItem(Language.EnumItem item)
      {
        // The type is shared by reference, while the title and each member item are deep copies.
        this.EType = item.EType;
        this.Title = new Language.Item(item.Title);
        // The new array has the source's length, so a copy of a file-read enum keeps the file's
        // member count.
        this.Items = new Language.Item[item.Items.Length];
        for (int index = 0; index < this.Items.Length; ++index)
          this.Items[index] = new Language.Item(item.Items[index]);
      }

      /// <summary>
      /// Returns one caption per member, in the same order as Enum.GetValues.
      /// </summary>
      public string[] GetNames(DeviceContext ctx)
      {
        // One caption per item, built fresh on each call. Callers may change the array without
        // touching the collection.
        string[] strArray = new string[this.Items.Length];
        for (int index = 0; index < strArray.Length; ++index)
          strArray[index] = this.Items[index].Text(ctx);
        return strArray;
      }

      /// <summary>
      /// Returns null when the value is not a member of the type.
      /// </summary>
      public string GetValueText(object value, DeviceContext ctx)
      {
        // The index comes from a search through Enum.GetValues, which matches the positions used
        // to build Items.
        int valueIndex = Language.EnumItem._getValueIndex(this, value);
        // A negative index means no member matched, and null is returned rather than a made-up
        // caption.
        if (valueIndex < 0)
          return null;
        else
          return this.Items[valueIndex].Text(ctx);
      }

      /// <summary>
      /// This overload keeps the argument as a byte, so the byte search below is chosen instead of
      /// the object search.
      /// </summary>
      public string GetValueText(byte value, DeviceContext ctx)
      {
        int valueIndex = Language.EnumItem._getValueIndex(this, value);
        if (valueIndex < 0)
          return null;
        else
          return this.Items[valueIndex].Text(ctx);
      }

      /// <summary>
      /// The description uses the same per-context fallback as the caption, so a member without a
      /// tooltip gives its slot 0 description, often null.
      /// </summary>
      public string GetValueDesc(object value, DeviceContext ctx)
      {
        int valueIndex = Language.EnumItem._getValueIndex(this, value);
        if (valueIndex < 0)
          return null;
        else
          return this.Items[valueIndex].Desc(ctx);
      }

      /// <summary>
      /// Applies texts by position to slot 0. Extra texts, or extra members, are left as they are.
      /// </summary>
      public void SetDefaults(string[] defaultText)
      {
        // For example, edbClassification gets 13 captions. If the enum has 15 members, the last 2
        // keep their generated captions; if it has 10, the last 3 captions are ignored.
        int count = Math.Min(this.Items.Length, defaultText.Length);
        for (int index = 0; index < count; ++index)
          this.Items[index].SetDefault(defaultText[index]);
      }

      /// <summary>
      /// Reads into the existing items. File members beyond the item count are not stored.
      /// </summary>
      public void Read(Stream stream, int ctxCount)
      {
        // Unlike the reading constructor, this keeps the existing items and overwrites only the
        // slots the file provides.
        this.Title.Read(stream, ctxCount);
        // The stored member count is read even when it is zero, so the stream stays in step for an
        // enum with no stored members.
        int itemCount = Serialization.ReadInt32(stream);
        // Only positions present in both the file and the enum are filled. The rest keep their
        // defaults.
        int readCount = Math.Min(itemCount, this.Items.Length);
        int index;
        for (index = 0; index < readCount; ++index)
          this.Items[index].Read(stream, ctxCount);
        // Extra members in the file are skipped, so the next type name that Load reads lines up.
        for (; index < itemCount; ++index)
          Language.Item.AdvanceStreamIndex(stream, ctxCount);
      }

      /// <summary>
      /// The member count is written before the members so the reader knows how many follow.
      /// </summary>
      public void Write(Stream stream, int ctxCount)
      {
        // The title is written with the collection's context count, the same count that every
        // member uses below.
        this.Title.Write(stream, ctxCount);
        // The count written is the current member count, so a file is always written for the enum
        // layout of the build that saved it.
        Serialization.Write(this.Items.Length, stream);
        for (int index = 0; index < this.Items.Length; ++index)
          this.Items[index].Write(stream, ctxCount);
      }

      private static int _getValueIndex(Language.EnumItem ei, byte value)
      {
        // Enum.GetValues returns a new array each call, so each lookup scans all members again.
        Array values = Enum.GetValues(ei.EType);
        for (int index = 0; index < values.Length; ++index)
        {
          // The boxed enum value is unboxed straight to byte. This only works for enums whose
          // underlying type is byte; any other enum throws InvalidCastException here.
          if ((int) value == (int) (byte) values.GetValue(index))
            return index;
        }
        // No match returns -1, which the caller turns into a null caption.
        return -1;
      }

      /// <summary>
      /// The value must be non-null and must equal a member of the type, boxed as that type.
      /// </summary>
      private static int _getValueIndex(Language.EnumItem ei, object value)
      {
        // The object overload works for any underlying type, as long as the value is boxed as the
        // enum itself.
        Array values = Enum.GetValues(ei.EType);
        for (int index = 0; index < values.Length; ++index)
        {
          // Calling Equals on the value means a null value throws NullReferenceException here
          // rather than returning -1.
          if (value.Equals(values.GetValue(index)))
            return index;
        }
        // A value that is not a member, such as a combination of flags, finds no position and
        // gives -1.
        return -1;
      }

      public static void RemoveFromFile(Stream stream)
      {
      }

      public override string ToString()
      {
        // A record read with a null type throws NullReferenceException here.
        return this.EType.ToString();
      }
    }

    /// <summary>
    /// One complete language: version data, its name, the positional item table and the enum
    /// captions.
    /// </summary>
    public class Collection
    {
      /// <summary>
      /// Load writes the record ID read from the stream here. Any value other than the expected ID
      /// means the rest of the record was not read.
      /// </summary>
      public string VersionID;
      /// <summary>
      /// This is stored and saved but never compared, so a file from another software version loads
      /// by position just the same.
      /// </summary>
      public string SoftwareVersion;
      /// <summary>
      /// This always follows the current DeviceContext count and sets how many pairs per item Save
      /// writes.
      /// </summary>
      public int ContextItemCount;
      /// <summary>
      /// LoadLanguage and LanguageOptions use this name. "English" has special meaning during
      /// Initialize.
      /// </summary>
      public string LanguageName;
      /// <summary>
      /// This is the positional table every Name and Desc lookup reads. Its length sets the range
      /// of valid indexes.
      /// </summary>
      public Language.Item[] Items;
      /// <summary>
      /// Searched by Type.Equals for lookups and by short name during Load.
      /// </summary>
      public List<Language.EnumItem> EItems;

      /// <summary>
      /// The array and list are stored as given, not copied, so later changes made by the caller
      /// show up in this collection.
      /// </summary>
      public Collection(string vid, string swver, string langName, Language.Item[] items, List<Language.EnumItem> eItems)
      {
        this.VersionID = vid;
        this.SoftwareVersion = swver;
        // The context count is set from the enum even here, so Save writes the current number of
        // pairs whatever the given items hold.
        this.ContextItemCount = Language._defContextCount;
        this.LanguageName = langName;
        this.Items = items;
        this.EItems = eItems;
      }

      /// <summary>
      /// Built from deep copies of the defaults, so editing it never changes the static table.
      /// </summary>
      public Collection(string vid, string swver)
      {
        // This is the starting point for the built-in English collection and for every collection
        // created for a stored record.
        this.VersionID = vid;
        this.SoftwareVersion = swver;
        this.ContextItemCount = Language._defContextCount;
        // The name is "English" until Load reads another name from a matching record.
        this.LanguageName = "English";
        // This table has one item for every default entry, in the same order.
        this.Items = new Language.Item[Language.defaultEntries.Length];
        for (int index = 0; index < this.Items.Length; ++index)
          this.Items[index] = new Language.Item(Language.defaultEntries[index]);
        // A fresh enum list gives each collection its own captions.
        this.EItems = Language.GetDefaultEnums();
      }

      /// <summary>
      /// With a null stream nothing is set, and Items and EItems stay null.
      /// </summary>
      public Collection(Stream stream)
      {
        // Leaving the fields null means lookups on this collection throw until Load is called with
        // a stream.
        if (stream == null)
          return;
        // Load itself sets every field it reads, so this constructor depends entirely on the
        // stream's contents.
        this.Load(stream);
      }

      /// <summary>
      /// Every item and enum is first reset to the built-in English defaults. Anything the file
      /// lacks therefore keeps its default text, and values from a previous Load are discarded.
      /// </summary>
      public void Load(Stream stream)
      {
        // The second null check keeps a direct call with a null stream from wiping out the
        // collection's current texts.
        if (stream == null)
          return;
        // ContextItemCount always comes from the current DeviceContext enum, never from the file.
        // The file's own count is used only to step through its records.
        this.ContextItemCount = Language._defContextCount;
        // Rebuilding the items here means a collection that is loaded twice does not keep texts
        // from the first load.
        this.Items = new Language.Item[Language.defaultEntries.Length];
        for (int index = 0; index < this.Items.Length; ++index)
          this.Items[index] = new Language.Item(Language.defaultEntries[index]);
        // Enum captions are rebuilt too, so an enum missing from the file keeps its generated
        // captions.
        this.EItems = Language.GetDefaultEnums();
        // The ID is read first. Everything after it is read only when the ID matches.
        this.VersionID = Serialization.ReadUnicode(stream);
        // Only a record that begins with the expected version ID is read further. On a mismatch
        // the collection keeps its defaults and reading stops after the ID.
        if (!(this.VersionID == v1UID))
          return;
        // The fields follow the layout Save writes: software version, language name, context
        // count, then item count.
        this.SoftwareVersion = Serialization.ReadUnicode(stream);
        // If the record omits this name, the collection would not keep "English". Whatever text is
        // stored here is what LoadLanguage matches.
        this.LanguageName = Serialization.ReadUnicode(stream);
        // This count only steps through the file. It may differ from ContextItemCount, and
        // Item.Read makes up the difference.
        int ctxCount = Serialization.ReadInt32(stream);
        // For example, a file with 700 items loaded into a table of 720 fills the first 700
        // positions, and the last 20 keep their default English texts.
        int itemCount = Serialization.ReadInt32(stream);
        // The file may hold more or fewer items than the table. Item i in the file always fills
        // entry i; entries past the file's count keep their default text.
        int itemReadCount = Math.Min(itemCount, this.Items.Length);
        // Positions match one for one, so an entry added at the end of defaultEntries keeps its
        // default until a file with that many items is saved.
        for (int index = 0; index < itemReadCount; ++index)
          this.Items[index].Read(stream, ctxCount);
        // Items that the current table has no position for are read past so the enum section that
        // follows starts at the right place.
        for (int index = itemReadCount; index < itemCount; ++index)
          Language.Item.AdvanceStreamIndex(stream, ctxCount);
        // Every enum record is read; one whose type this build lacks is read past.
        int enumCount = Serialization.ReadInt32(stream);
        for (int index1 = 0; index1 < enumCount; ++index1)
        {
          // The name is read even for types this build lacks, because it is the key that decides
          // whether the record is kept or skipped.
          string typeName = Serialization.ReadUnicode(stream);
          Language.EnumItem enumItem = null;
          for (int index2 = 0; index2 < this.EItems.Count; ++index2)
          {
            // Enum records are matched by short type name, not by namespace-qualified name. Two
            // edb enums with the same name in different namespaces would both match the first one.
            if (this.EItems[index2].EType.Name == typeName)
            {
              enumItem = this.EItems[index2];
              break;
            }
          }
          // Records are applied into the existing enum items, so members not covered keep their
          // generated captions.
          if (enumItem != null)
            enumItem.Read(stream, ctxCount);
          else
            new Language.EnumItem(null, stream, ctxCount);
        }
      }

      /// <summary>
      /// Writes fields in exactly the order Load reads them: ID, software version, language name,
      /// context count, item count, items, enum count, then a type name and body for each enum.
      /// Changing the order here requires the same change in Load.
      /// </summary>
      public void Save(Stream stream)
      {
        // The ID is written first because Load stops after reading it when it does not match.
        Serialization.WriteUnicode(this.VersionID, stream);
        Serialization.WriteUnicode(this.SoftwareVersion, stream);
        Serialization.WriteUnicode(this.LanguageName, stream);
        // The context count is written so a reader on a build with a different count can still
        // step through each item correctly.
        Serialization.Write(this.ContextItemCount, stream);
        // The whole table is written, so a saved file always holds one item per position of the
        // build that saved it.
        Serialization.Write(this.Items.Length, stream);
        for (int index = 0; index < this.Items.Length; ++index)
          this.Items[index].Write(stream, this.ContextItemCount);
        // Enum records are counted by the list, whatever order GetDefaultEnums produced.
        Serialization.Write(this.EItems.Count, stream);
        for (int index = 0; index < this.EItems.Count; ++index)
        {
          // Only the short type name is written, which is what Load matches against.
          Serialization.WriteUnicode(this.EItems[index].EType.Name, stream);
          this.EItems[index].Write(stream, this.ContextItemCount);
        }
      }

      /// <summary>
      /// A context at or beyond ContextItemCount is read as Hybrid, which keeps the array index
      /// inside every item.
      /// </summary>
      public string Name(int index, DeviceContext ctx)
      {
        // For example, if ContextItemCount is 5 and the context value is 7, the lookup is made
        // with Hybrid instead, so the item's array index stays in range.
        if ((int) ctx >= this.ContextItemCount)
          ctx = DeviceContext.Hybrid;
        // An index outside Items, including a negative one or a pivot slot, returns the text of
        // built-in entry 244 for the context. It comes from the static English table even when
        // another language is current.
        if (index >= 0 && index < this.Items.Length)
          return this.Items[index].Text(ctx);
        else
          return Language.defaultEntries[244].Text(ctx);
      }

      /// <summary>
      /// Desc clamps the context the same way as Name, but an unknown index gives null here rather
      /// than a fallback text.
      /// </summary>
      public string Desc(int index, DeviceContext ctx)
      {
        // The clamp keeps Item.Desc inside its arrays for contexts the collection was not built
        // with.
        if ((int) ctx >= this.ContextItemCount)
          ctx = DeviceContext.Hybrid;
        // There is no fallback entry for descriptions. Callers receive null and must handle it,
        // for example by showing no tooltip.
        if (index >= 0 && index < this.Items.Length)
          return this.Items[index].Desc(ctx);
        else
          return null;
      }

      /// <summary>
      /// Matches exact Type equality. A null type, or a type without an entry, returns null.
      /// </summary>
      internal Language.EnumItem _findEnum(Type t)
      {
        // A null type returns null straight away instead of letting Type.Equals be called on null.
        if (t != null)
        {
          for (int index = 0; index < this.EItems.Count; ++index)
          {
            // Exact Type equality means a type loaded from another assembly with the same name
            // does not match.
            if (this.EItems[index].EType.Equals(t))
              return this.EItems[index];
          }
        }
        // A miss makes the public enum helpers fall back to generated captions or return null.
        return null;
      }
    }

    /// <summary>
    /// Named ids used by the device drivers: language table indexes for names, and the
    /// application's dictionary ids for DictionaryEntry.
    /// </summary>
    internal enum dictionary
    {
      /// <summary>
      /// These values are fixed numeric ids. Changing one changes which text or dictionary item the
      /// drivers look up.
      /// </summary>
      Non_Normalized_Analysis_Non_Norm_Components = 1,
      Product_Streams_Cal_Index = 6,
      Analysis_FlexMapIndex = 9,
      Product_Streams_Calculations = 12,
      Product_Streams_Streams = 29,
      RecordCount_Archives_User = 322,
      Periodic_Sampling_Periodic_Sample = 324,
      User_Interface_Timed_Events = 371,
      Hardware_Not_Specified = 389,
      Analysis_Analysis = 504,
      Setup_E_Event_Events = 507,
    }

    /// <summary>
    /// Language table indexes named by the device screens: the alarm archive's object id and the
    /// heading of the alarm reader's column.
    /// </summary>
    internal enum EnumCode
    {
      /// <summary>
      /// Position 299 is the "Alarm Results" entry, described as the description for alarm
      /// archives.
      /// </summary>
      TAG_Alarm_Archive = 299,
      /// <summary>
      /// Position 300 is the "Description" entry whose tooltip names it as column text for the
      /// archive reader.
      /// </summary>
      TAG_Date_and_Time = 300,
    }

    /// <summary>
    /// Language table indexes of the stream button texts.
    /// </summary>
    internal static class SpecL
    {
      /// <summary>
      /// Position 263 is the "Continuous" entry, the text for the stream button's continuous
      /// checkbox.
      /// </summary>
      public const int Continuous = 263;
    }
  }
}
