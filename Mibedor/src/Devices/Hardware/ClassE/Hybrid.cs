/*
 * Defines a ClassE "Hybrid" device family in one partial class: firmware version windows, factory
 * routines that seed a gas-chromatograph application, sample decoding, calibration report
 * selection, component name lookup, and matching of fractional distribution groups to fixed codes.
 * CreateBaselineProduct and CreateLockoutBlock share a pattern: find or append an every-sample
 * Interval event, then build logic diagrams that wait on it, and wire gate leads to core result
 * offsets or to constant floats packed by Serialization.ConvertToUInt. The discovery-attributed
 * nested classes each build an ordered list of sections, pass it to _setApp, then register their
 * dictionaries. CreateTestApp builds a generation-6 application for design-time use.
 */
namespace Mibedor.Devices.Hardware.ClassE
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Mibedor.Devices.Hardware;
    using Mibedor.Devices.Utilities;

    internal partial class Hybrid
    {
#region Constants
        /// <summary>
        /// Each min/max pair bounds one firmware generation, with one version part per byte as the
        /// comment beside each minimum shows, so each maximum lets the lower two parts run up to 9;
        /// the pairs are passed to Discovery and to the DiscoveryAttribute declarations below.
        /// </summary>
        private const UInt32 _minVer1 = 0x00010000; // 1.0.0.0
        private const UInt32 _maxVer1 = 0x00010909;
        private const UInt32 _minVer2 = 0x00020000; // 2.0.0.0
        private const UInt32 _maxVer2 = 0x00020909;
        private const UInt32 _minVer3 = 0x00030000; // 3.0.0.0
        private const UInt32 _maxVer3 = 0x00030909;
        private const UInt32 _minVer4 = 0x00040000; // 4.0.0.0
        private const UInt32 _maxVer4 = 0x00040909;
        private const UInt32 _minVer5 = 0x00050000; // 5.0.0.0
        private const UInt32 _maxVer5 = 0x00050909;
        private const UInt32 _minVer6 = 0x00060000; // 6.0.0.0
        private const UInt32 _maxVer6 = 0x00060909;
        private const UInt32 _minVer7 = 0x00070000; // 7.0.0.0
        private const UInt32 _maxVer7 = 0x00070909;
#endregion

#region Database Constants
        //
        // Data Table: MAX_ACTIVE_ANALYSES = 2U
        //
        private const int MAX_ACTIVE_ANALYSES = 2;

        //
        // Data Table: MAX_SCREEN_CHARS = 8U
        //
        private const int MAX_SCREEN_CHARS = 8;

        //
        // Data Table: MAX_MARQUEE_CHARS = 8U
        //
        private const int MAX_MARQUEE_CHARS = 8;

        //
        // Data Table: MAX_LABEL_CHARS = 8U
        //
        private const int MAX_LABEL_CHARS = 8;

        //
        // Data Table: MAX_UNIT_CHARS = 5U
        //
        private const int MAX_UNIT_CHARS = 5;

        //
        // Data Table: MAX_ALARM_CHARS = 8U
        //
        private const int MAX_ALARM_CHARS = 8;

        //
        // Data Table: MAX_NAME_CHARS = 20U
        //
        private const int MAX_NAME_CHARS = 20;

        //
        // Data Table: MAX_ANALYSES = 10U
        //
        private const int MAX_ANALYSES = 10;

        //
        // Data Table: MAX_STREAMS = 10U
        //
        private const int MAX_STREAMS = 10;

        //
        // Data Table: MAX_ANALOG_INPUT = 7U
        //
        private const int MAX_ANALOG_INPUT = 7;

        //
        // Data Table: MAX_ANALOG_INPUTV4 = 5U
        //
        private const int MAX_ANALOG_INPUTV4 = 5;

        //
        // Data Table: MAX_ANALOG_OUTPUT = 2U
        //
        private const int MAX_ANALOG_OUTPUT = 2;

        //
        // Data Table: MAX_FREQUENCY_INPUT = 1U
        //
        private const int MAX_FREQUENCY_INPUT = 1;

        //
        // Data Table: MAX_FREQUENCY_OUTPUT = 5U
        //
        private const int MAX_FREQUENCY_OUTPUT = 5;

        //
        // Data Table: MAX_ALARM_ITEM = 32U
        //
        private const int MAX_ALARM_ITEM = 32;

        //
        // Data Table: MAX_MONITORED_EVENTS = 32U
        //
        private const int MAX_MONITORED_EVENTS = 32;

        //
        // Data Table: MAX_DISCRETE_INPUT = 16U
        //
        private const int MAX_DISCRETE_INPUT = 16;

        //
        // Data Table: MAX_DISCRETE_OUTPUT = 32U
        //
        private const int MAX_DISCRETE_OUTPUT = 32;

        //
        // Data Table: MAX_PERIODIC_ITEMS = 64U
        //
        private const int MAX_PERIODIC_ITEMS = 64;

        //
        // Data Table: MAX_DISPLAY_ITEMS = 24U
        //
        private const int MAX_DISPLAY_ITEMS = 24;

        //
        // Data Table: MAX_TIMED_EVENTS = 128U
        //
        private const int MAX_TIMED_EVENTS = 128;

        //
        // Data Table: MAX_SERIAL_PORTS = 3U
        //
        private const int MAX_SERIAL_PORTS = 3;

        //
        // Data Table: MAX_USER_ARCHIVES = 10U
        //
        private const int MAX_USER_ARCHIVES = 10;

        //
        // Data Table: MAX_CMP_PIVOTS = 30U
        //
        private const int MAX_CMP_PIVOTS = 30;

        //
        // Data Table: MAX_CMP_PIVOTS_REDUCED = 20U
        //
        private const int MAX_CMP_PIVOTS_REDUCED = 20;

        //
        // Data Table: MAX_CMP_PIVOTS_AGA8 = 21U
        //
        private const int MAX_CMP_PIVOTS_AGA8 = 21;

        //
        // Data Table: MAX_CMP_CALTABLE = 64U
        //
        private const int MAX_CMP_CALTABLE = 64;

        //
        // Data Table: MAX_CMP_CALTABLES = 10U
        //
        private const int MAX_CMP_CALTABLES = 10;

        //
        // Data Table: MAX_MASTER_POLLS = 8U
        //
        private const int MAX_MASTER_POLLS = 8;

        //
        // Data Table: MAX_MASTER_POLL_REGISTERS = 100U
        //
        private const int MAX_MASTER_POLL_REGISTERS = 100;

        //
        // Data Table: MAX_MASTER_POLL_EVENTS = 4U
        //
        private const int MAX_MASTER_POLL_EVENTS = 4;

        //
        // Data Table: MAX_ANALYSIS_TRIGGERS = 4U
        //
        private const int MAX_ANALYSIS_TRIGGERS = 4;

        //
        // Data Table: MAX_ANALYSIS_COMPONENTS = 20U
        //
        private const int MAX_ANALYSIS_COMPONENTS = 20;

        //
        // Data Table: MAX_LOGIC_DIAGRAMS = 20U
        //
        private const int MAX_LOGIC_DIAGRAMS = 20;

        //
        // Data Table: MAX_LOGIC_GATES = 70U
        //
        private const int MAX_LOGIC_GATES = 70;

        //
        // Data Table: MAX_LOGIC_PID_GATES = 10U
        //
        private const int MAX_LOGIC_PID_GATES = 10;

        //
        // Data Table: MAX_LOGIC_LEADS = 100U
        //
        private const int MAX_LOGIC_LEADS = 100;

        //
        // Data Table: MAX_FLEXIO_CHANNELS = 9U
        //
        private const int MAX_FLEXIO_CHANNELS = 9;

        //
        // Data Table: MAX_MASTER_CONTROL_EVENTS = 4U
        //
        private const int MAX_MASTER_CONTROL_EVENTS = 4;

        //
        // Data Table: MAX_MASTER_CONTROLS = 4U
        //
        private const int MAX_MASTER_CONTROLS = 4;

        //
        // Data Table: MODBUS_MASTER_QUEUE_SIZE = 13U
        //
        private const int MODBUS_MASTER_QUEUE_SIZE = 13;

        //
        // Data Table: MAX_ARCHIVED_ANALYSIS = 4297U
        //
        private const int MAX_ARCHIVED_ANALYSIS = 4297;

        //
        // Data Table: MAX_ARCHIVED_CALREPORTS = 532U
        //
        private const int MAX_ARCHIVED_CALREPORTS = 532;

        //
        // Data Table: MAX_ANALOG_USERCONTROLS = 10U
        //
        private const int MAX_ANALOG_USERCONTROLS = 10;

#endregion

#region -- Application --
        #region Test App for Design Time
        /// <summary>
        /// Builds an application without a device: a hand-made Discovery record is passed straight
        /// to the generation-6 application constructor.
        /// </summary>
        public static IDeviceApplication CreateTestApp()
        {
            // this is not a real version, a valid version would be selected programmatically.
            Guid DeviceID = new Guid("8B81FCEF-1058-4E64-B17F-630672697147");
            // Uses the same device GUID as the DiscoveryAttribute declarations below together with
            // the generation-6 bounds, so the record matches the class constructed on the next
            // line.
            Discovery dInfo = new Discovery (DeviceClass.ClassE, DeviceID, _minVer6, _maxVer6, "Hybrid", "Rev. 6");
            return new Hybrid.AppGPA_6(dInfo);
        }

        #endregion
                #region Factory
        /// <summary>
        /// Seeds a gas-chromatograph application with an oven temperature loop: channel 38 as a
        /// frequency input, detector and oven-temperature analog inputs, an every-sample Interval
        /// event, a PID diagram that waits on it, and frequency output 0 driven by the PID result.
        /// Other contexts fall through the switch and change nothing. A second run reuses the
        /// existing timer event and PID gate rather than adding new ones, but rewrites the analog
        /// input and FO0 settings each time.
        /// </summary>
        public static void CreateBaselineProduct(DeviceContext ctxt, IDeviceApplication iApp)
        {
            // Only GasChromatograph has a case; any other DeviceContext leaves iApp untouched.
            switch (ctxt)
            {
                case DeviceContext.GasChromatograph:
                    // core supplies the byte offset of analog input 2 for the PID process value
                    // and, at the end, the list of result objects searched for the PID output.
                    ICoreResultsE core = iApp[SectionCode.Results_Core_System] as ICoreResultsE;
                    ILogicDiagram pid = null;
                    DeviceEvents.GeneratorWrapper timer = null;
                    byte timerIndex = 0xFF;

                    IApplicationIO io = iApp[SectionCode.Setup_IOChannels] as IApplicationIO;

                    // Ensure channel 38 is set as a Frequency Input
                    IIOChannel channel = io[38];
                    // The toggle is issued only when the channel is not already Frequency, so
                    // running this on a configured application leaves channel 38 as it is.
                    if (channel.IOType != edbChannelType.Frequency)
                        io.ToggleIOType(38);

                    // Setup Channel A
                    IAnalogIns ains = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // Analog inputs 0 and 2 get a name plus input and output scaling; input 1 is
                    // only marked Unused below.
                    ains.AnalogInputs[0].SensorClass = edbSensorClass.TCD;
                    ains.AnalogInputs[0].Name = "DET1";
                    ains.AnalogInputs[0].InputZero = 0;
                    ains.AnalogInputs[0].InputSpan = 268435456;
                    ains.AnalogInputs[0].OutputZero = 0;
                    ains.AnalogInputs[0].OutputSpan = 1250f;

                    // Setup Channel B
                    ains.AnalogInputs[1].SensorClass = edbSensorClass.Unused;

                    // Setup Channel C
                    ains.AnalogInputs[2].SensorClass = edbSensorClass.Standard;
                    ains.AnalogInputs[2].Name = "GC Oven T";
                    ains.AnalogInputs[2].InputZero = 0;
                    ains.AnalogInputs[2].InputSpan = 65536;
                    ains.AnalogInputs[2].OutputZero = 0;
                    ains.AnalogInputs[2].OutputSpan = 250f;

                    // find a timer
                    IMonitoredEvents events = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    // Looks for the first Interval event scheduled EverySample; timerIndex stays
                    // 0xFF, the not-found marker, until one is found. Events of other
                    // classifications are skipped without touching timer.
                    for (int i = 0; i < events.Array.Count; i++)
                    {
                        if (events.Array[i].Event == DeviceEvents.edbClassification.Interval)
                        {
                            timer = events.Array[i].MorphedObject as DeviceEvents.GeneratorWrapper;
                            // An Interval event with some other schedule is not usable; only
                            // EverySample stops the search.
                            if (timer.interval == DeviceEvents.edbSchedule.EverySample)
                            {
                                timerIndex = (byte)i;
                                break;
                            }
                            else
                            {
                                // Clearing timer means that a loop ending without a match leaves
                                // timer null, and the creation branch below then supplies it.
                                timer = null;
                            }
                        }
                    }

                    // create a timer if no every sample timer could be found
                    if (timerIndex == 0xFF)
                    {
                        // Appends a new monitored event, makes it an Interval event, and sets
                        // EverySample through its generator wrapper.
                        ISystemEvent sys = events.Array.Add() as ISystemEvent;
                        sys.Event = DeviceEvents.edbClassification.Interval;
                        timer = sys.MorphedObject as DeviceEvents.GeneratorWrapper;
                        timer.interval = DeviceEvents.edbSchedule.EverySample;
                        // Taking Count - 1 as the index relies on Add placing the new event at the
                        // end of the array.
                        timerIndex = (byte)(events.Array.Count - 1);                            
                    }

                    // Find the PID Control Diagram if it exists and the PID gate
                    ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;
                    // FindGate returns a PID gate and, through the out parameter, its diagram;
                    // when one exists the whole creation block is skipped, so the existing
                    // diagram's name, trigger and leads are kept.
                    ILogicGate pidctrl = diagrams.FindGate(edbLogicType.PID, out pid);
                    // create and setup the PID control gate if it doesn't exist
                    if (pidctrl == null)
                    {
                        // Create Diagram that waits for every sample
                        pid = diagrams.CreateDiagram();
                        // The name matters later: FO0 is linked to the core result object whose
                        // ObjectName equals this diagram name.
                        pid.Name = "Oven PID Ctrl";
                        // The diagram waits on the every-sample event by both its index and its
                        // event flag generator; timer is non-null here on both the found and the
                        // created path.
                        pid.WaitFor.EventIndex = timerIndex;
                        pid.WaitFor.EventFlagGenerator = timer.Event;

                        // Create the PID Gate
                        pidctrl = diagrams.CreateGate(edbLogicType.PID);
                        pid.Add(pidctrl);

                        // We are going to wire up the leads

                        // PV = AI2 object Float result -> AI2.Value Offset+4
                        pidctrl.InputLeads[0].Variable = iApp.CreateVariableAttribute(core.Section.NativeCode, core.AIs[2].ByteOffset + 4, edbDataTypeCode.Float);

                        // Setpoint = Constant 84.0
                        pidctrl.InputLeads[1].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        // Constant leads pair a FixedFloat attribute with the float's bit pattern
                        // packed into the UInt locator by ConvertToUInt; isMatch reads such
                        // locators back with ConvertToIEEE.
                        pidctrl.InputLeads[1].Variable.Locator = Serialization.ConvertToUInt(84f);

                        // Kp = Constant 4.0
                        pidctrl.InputLeads[2].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        pidctrl.InputLeads[2].Variable.Locator = Serialization.ConvertToUInt(4f);

                        // Ki = Constant 0.00015
                        pidctrl.InputLeads[3].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        pidctrl.InputLeads[3].Variable.Locator = Serialization.ConvertToUInt(0.00015f);

                        // Kd = Constant 0
                        pidctrl.InputLeads[4].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        pidctrl.InputLeads[4].Variable.Locator = Serialization.ConvertToUInt(0f);

                        // I-Limit% = Constant 10
                        pidctrl.InputLeads[5].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        pidctrl.InputLeads[5].Variable.Locator = Serialization.ConvertToUInt(10f);

                        // reprocess those diagrams
                        diagrams.PreprocessOnCommit();
                    }

                    // Setup FO0 so track oven temp

                    IFrequencyOuts freqs = iApp[SectionCode.Setup_Frequency_Output] as IFrequencyOuts;
                    // FO0 is configured on every run, even when the PID diagram already existed,
                    // so these settings replace whatever was there.
                    IFrequencyOut fo = freqs.FrequencyOutputs[0];

                    // Control mode with input zero -5 and span 10 mapped to output zero 0 and span
                    // 1, at a PWM frequency of 1.
                    fo.Mode = edbAOTrackMode.Control;
                    fo.Name = "PWM";
                    fo.InputZero = -5f;
                    fo.InputSpan = 10f;
                    fo.OutputZero = 0f;
                    fo.OutputSpan = 1f;
                    fo.PWMFrequency = 1f;

                    // Searches core's active children for the first Float object whose ObjectName
                    // equals the PID diagram's name, whether pid was just created or came from
                    // FindGate.
                    IDeviceObject[] obs = core.GetActiveChildren();
                    for (int i = 0; i < obs.Length; i++)
                    {
                        if (obs[i].DataType == edbDataTypeCode.Float)
                        {
                            if (obs[i].ObjectName == pid.Name)
                            {
                                // FO0 reads that object's float at its byte offset in the core
                                // section; if nothing matched, fo.Va keeps its previous value.
                                fo.Va = iApp.CreateVariableAttribute(core.Section.NativeCode, obs[i].ByteOffset, edbDataTypeCode.Float);
                                break;
                            }
                        }
                    }
                    // Ends the only case; no default case exists.
                    break;
            }
        }

        /// <summary>
        /// Adds an "Oven Lockout" diagram that runs every sample and drives discrete output 30
        /// through its Controls mask. Its gates compute whether |PV - setpoint| &gt; 2, OR it with
        /// a second boolean lead, with PV read from analog input 2 in the core results and the
        /// setpoint taken from an existing PID gate when one exists. Unlike CreateBaselineProduct
        /// it creates the diagram unconditionally, so each call adds another lockout diagram.
        /// </summary>
        public static void CreateLockoutBlock(DeviceContext ctxt, IDeviceApplication iApp)
        {
            switch (ctxt)
            {
                // As in CreateBaselineProduct, only the GasChromatograph context does anything.
                case DeviceContext.GasChromatograph:
                    ICoreResultsE core = iApp[SectionCode.Results_Core_System] as ICoreResultsE;
                    ILogicDiagram lockout = null;
                    DeviceEvents.GeneratorWrapper timer = null;
                    byte timerIndex = 0xFF;
                    ISystemEvent sysEvt = null;

                    // find a timer... maybe we already made one 
                    IMonitoredEvents events = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

                    // Same every-sample search as CreateBaselineProduct, but it also keeps the
                    // matching ISystemEvent in sysEvt, which the diagram uses as its flag
                    // generator.
                    for (int i = 0; i < events.Array.Count; i++)
                    {
                        if (events.Array[i].Event == DeviceEvents.edbClassification.Interval)
                        {
                            timer = events.Array[i].MorphedObject as DeviceEvents.GeneratorWrapper;
                            if (timer.interval == DeviceEvents.edbSchedule.EverySample)
                            {
                                timerIndex = (byte)i;
                                if (timerIndex != 0xFF)
                                {
                                    sysEvt = events.Array[timerIndex];
                                }
                                break;
                            }
                            else
                            {
                                timer = null;
                            }
                        }
                    }

                    // create a timer if no every sample timer could be found
                    if (timerIndex == 0xFF)
                    {
                        // Appends and configures a new EverySample Interval event when none was
                        // found; Count - 1 again assumes Add appends.
                        sysEvt = events.Array.Add() as ISystemEvent;
                        sysEvt.Event = DeviceEvents.edbClassification.Interval;
                        timer = sysEvt.MorphedObject as DeviceEvents.GeneratorWrapper;
                        timer.interval = DeviceEvents.edbSchedule.EverySample;
                        timerIndex = (byte)(events.Array.Count - 1);
                    }

                    // Setup discrete output
                    ILogicDiagrams diagrams = iApp[SectionCode.Setup_Logic_Diagrams] as ILogicDiagrams;

                    // lets register a DO output to be in charge of safe lockout
                    IDiscreteOuts outs = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                    // Discrete output 30 is named here and later marked in lockout.Controls
                    // through its Ordinal.
                    IDiscreteOut dout = outs.DiscreteOutputs[30];
                    dout.Name = "AnlzrSafeLock";

                    // Create Diagram that waits for every sample
                    lockout = diagrams.CreateDiagram();
                    lockout.Name = "Oven Lockout";
                    // Uses the same timer selection as CreateBaselineProduct, so when both
                    // factories run they wait on one every-sample event.
                    lockout.WaitFor.EventIndex = timerIndex;
                    lockout.WaitFor.EventFlagGenerator = sysEvt;

                    // Create a subtract gate that finds the deviation
                    ILogicGate subtract = diagrams.CreateGate(edbLogicType.Subtract);
                    // Example: PV 87.5 and setpoint 84 give 3.5 from subtract, 3.5 from abs, and
                    // GT 3.5 > 2 is true, so the OR is true; PV 85 gives 1, GT is false, and the
                    // result then depends on lead 1 alone.
                    lockout.Add(subtract);

                    // lead 0 controlled variable
                    subtract.InputLeads[0].Variable = iApp.CreateVariableAttribute(core.Section.NativeCode, core.AIs[2].ByteOffset + 4, edbDataTypeCode.Float);
                    // ScreenPosition only places gates in the diagram editor, left to right in
                    // signal order.
                    subtract.ScreenPosition = new Point(75, 100);

                    // setpoint
                    IDeviceSection section = iApp[SectionCode.Setup_Logic_Diagrams];
                    ILogicDiagrams pidDiags = section as ILogicDiagrams;
                    ILogicGate pid = null;
                    // The break leaves only the inner loop, so scanning goes on through later
                    // diagrams and pid ends up as the first PID gate of the last diagram that has
                    // one.
                    if (pidDiags.UIElementDiagrams.Count > 0)
                    {
                        for (int i = 0; i < pidDiags.UIElementDiagrams.Count; i++)
                        {
                            ILogicDiagram dg = pidDiags.UIElementDiagrams[i];
                            for (int j = 0; j < dg.Array.Count; j++)
                            {
                                ILogicGate gg = dg.Array[j];
                                if (gg.LogicType == edbLogicType.PID)
                                {
                                    pid = gg;
                                    break;
                                }
                            }
                        }
                    }

                    // Lead 1 of a PID gate holds the setpoint, as wired in CreateBaselineProduct,
                    // so the lockout compares against the same setpoint the controller uses.
                    IVariableAttribute setp = null;
                    if (pid != null)
                        setp = pid.InputLeads[1].Variable;

                    if (setp != null)
                    {
                        subtract.InputLeads[1].Variable = setp;
                    }
                    else
                    {
                        // With no PID gate, the deviation is taken against a constant 84, the same
                        // value CreateBaselineProduct gives the PID setpoint.
                        subtract.InputLeads[1].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                        subtract.InputLeads[1].Variable.Locator = Serialization.ConvertToUInt(84f);
                    }

                    // abs it
                    ILogicGate abs = diagrams.CreateGate(edbLogicType.Abs);
                    lockout.Add(abs);
                    // GateIndex refers to an earlier gate by number; here 0, 1 and 2 follow the
                    // order in which the subtract, abs and GT gates are added, so reordering the
                    // Add calls rewires the chain.
                    abs.InputLeads[0].GateIndex = 0;
                    abs.ScreenPosition = new Point(250, 75);

                    // check greater than 2
                    ILogicGate gt = diagrams.CreateGate(edbLogicType.GT);
                    lockout.Add(gt);
                    // The threshold of 2 is a packed FixedFloat constant on lead 1, while lead 0
                    // takes the abs gate's result.
                    gt.InputLeads[1].Variable.Attribute = iApp.GetAttributes(edbDataTypeCode.FixedFloat);
                    gt.InputLeads[1].Variable.Locator = Serialization.ConvertToUInt(2f);
                    gt.InputLeads[0].GateIndex = 1;
                    gt.ScreenPosition = new Point(400, 100);

                    // final result
                    ILogicGate res = diagrams.CreateGate(edbLogicType.OR);
                    // Sets two input leads, the ones wired below: lead 0 from the GT gate and lead
                    // 1 from a boolean variable.
                    res.SetLeadCount(2);
                    lockout.Add(res);
                    res.ScreenPosition = new Point(600, 75);

                    res.InputLeads[0].GateIndex = 2;

                    // Discrete input 0 is renamed "Low CG" as part of building the OR gate's
                    // second input.
                    IDiscreteIns lowCG = iApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
                    IDiscreteIn cgChannel = lowCG.DiscreteInputs[0];
                    cgChannel.Name = "Low CG";

                    res.InputLeads[1].IsInverted = false;
                    res.InputLeads[1].Variable = iApp.CreateVariableAttribute(cgChannel.Section, cgChannel);

                    IDeviceObject[] ccevents = core.GetActiveChildren();
                    // Depends on core having at least eleven active children, the eleventh with at
                    // least two children of its own; a smaller result layout throws here.
                    IDeviceObject ccflag = ccevents[10].Children[1];
                    res.InputLeads[1].Variable = iApp.CreateVariableAttribute(lockout.Section, ccflag);

                    // Now to declare this as a control
                    ulong controls = 0;
                    // Builds a 64-bit mask with the output's Ordinal bit set. C# masks an int
                    // shift count to its low five bits, so for Ordinals 32 to 63 the first shift
                    // wraps and the extra shift by 32 restores the position: Ordinal 35 gives 1 <<
                    // 3 = 8, then 8 << 32 sets bit 35. For Ordinal 30 the mask is 0x40000000.
                    ulong bits = (uint)(1 << dout.Ordinal);
                    if (dout.Ordinal > 31)
                        bits = bits << 32;

                    controls |= bits;

                    // Controls marks which discrete outputs this diagram drives.
                    lockout.Controls = controls;

                    // SortGates runs only once all four gates are added and wired;
                    // PreprocessOnCommit then reprocesses the diagrams as in
                    // CreateBaselineProduct.
                    lockout.SortGates();

                    // reprocess those diagrams
                    diagrams.PreprocessOnCommit();
                    break;
            }
        }

        #endregion
#endregion

#region -- Sample Reading --
        /// <summary>
        /// A single three-byte scratch buffer that every readSample call reuses instead of
        /// allocating.
        /// </summary>
        private static byte[] sBuffer = new byte[3];

        /// <summary>
        /// Decodes one sample from three little-endian bytes into a 24-bit value shifted left by 4.
        /// Example: bytes 01 02 03 give 0x030201, then 0x302010. A top byte of 0xFF marks a missing
        /// sample and returns -1; fewer than three bytes remaining returns 0 without reading.
        /// </summary>
        private static int readSample(System.IO.Stream stream)
        {
            UInt32 num = 0;
            // Length and Position require a seekable stream.
            if ((stream.Length - stream.Position) >= 3)
            {
                stream.Read(sBuffer, 0, 3);
                // Checked before assembling, so any sample whose top byte is 0xFF reads as -1
                // whatever the lower bytes hold.
                if (sBuffer[2] == 0xFF)
                    return -1;
                num = (UInt32)sBuffer[0];
                num |= ((UInt32)sBuffer[1]) << 8;
                num |= ((UInt32)sBuffer[2]) << 16;
                // The largest accepted raw value, 0xFEFFFF, becomes 0xFEFFFF0, which still fits in
                // a positive int.
                num <<= 4;
            }
            return (int)num;
        }
#endregion

#region -- Reports --
        #region Calibration
        /// <summary>
        /// Picks the calibration result format by the device's major version: below 6 uses
        /// CalibrationResults1, 6 and above uses CalibrationResults2. Example: a generation-5
        /// device gets format 1, generation 6 or 7 gets format 2. The list and timestamps are
        /// passed on unchanged.
        /// </summary>
        public static ICalibrationResult CreateFinalReport(List<ICalibrationResult> list, UInt32 startTs, UInt32 endTs, IDeviceApplication pIApp)
        {
            if (pIApp.DiscoveryInfo.Major < 6)
            {
                return CalibrationResults1.CreateFinalReport(list, startTs, endTs);
            }
            else
            {
                return CalibrationResults2.CreateFinalReport(list, startTs, endTs);
            }
        }
        #endregion
#endregion

#region -- Misc --
        /// <summary>
        /// Long component descriptions indexed by edbGlobalComponentID value; it holds 30 entries
        /// in the same order as cmpName.
        /// </summary>
        private static string[] cmpDesc = new string[]
        {"Methane",
        "Nitrogen",
        "Carbon Dioxide",
        "Ethane",
        "Propane",
        "Water",
        "Hydrogen Sulfide",
        "Hydrogen",
        "Carbon Monoxide",
        "Oxygen",
        "i-Butane",
        "n-Butane",
        "i-Pentane",
        "n-Pentane",
        "n_Hexane",
        "Heptane",
        "Octane",
        "Nonane",
        "Decane",
        "Helium",
        "Argon",
        "2 2 DimethylPropane",
        "2 Methyl Pentane",
        "3 Methyl Pentane",
        "2 2 Dimethyl Butane",
        "2 3 Dimethyl Butane",
        "Ethylene",
        "Propylene",
        "MethylAlcohol",
        "SulfurDioxide"};

        /// <summary>
        /// Short component labels parallel to cmpDesc, 30 entries, the same position naming the
        /// same component in both arrays.
        /// </summary>
        private static string[] cmpName = new string[]
        {"C1",
        "N2",
        "CO2",
        "C2",
        "C3",
        "H2O",
        "H2S",
        "H",
        "CO",
        "O2",
        "i-C4",
        "n-C4",
        "i-C5",
        "n-C5",
        "C6",
        "C7",
        "C8",
        "C9",
        "C10",
        "He",
        "Ar",
        "2 2 Di-MeTHPropane",
        "2 MethPentane",
        "3 MethPentane",
        "2 2 DiMethButane",
        "2 3 DiMethButane",
        "Ethylene",
        "Propylene",
        "MethylAlcohol",
        "SulfurDioxide"};

        /// <summary>
        /// Maps a component ID to its short label, or its description when desc is true, by using
        /// the enum's numeric value as the array index. None returns null; any other value must lie
        /// within the 30 array entries or the lookup throws.
        /// </summary>
        private static string _get_info(edbGlobalComponentID id, bool desc = false)
        {
            if (id != edbGlobalComponentID.None)
            {
                if (desc)
                    return cmpDesc[(int)id];
                return cmpName[(int)id];
            }
            return null;
        }

        /// <summary>
        /// Tolerance test for fraction matching: true when the values differ by less than 0.01.
        /// Example: 0.475 against 0.47466 differs by 0.00034 and matches; 0.5 against 0.47466
        /// differs by about 0.025 and does not.
        /// </summary>
        private static bool _isCloseToValue(float v1, float v2)
        {
            float diff = Math.Abs(v1 - v2);
            if (diff < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// Checks whether a distribution group's fractions match row tableIndex of simFracs. A
        /// three-entry group is checked against all three columns of any row; a two-entry group is
        /// checked only against row 1; every other size fails. Every checked entry must be a
        /// FixedFloat constant within tolerance of its column.
        /// </summary>
        private static bool isMatch(IFractionalDistributionGroup iGroup, int tableIndex)
        {
            // Example: a two-entry group against row 0 gets 0 inputs and fails at once, while
            // against row 1 it gets 2 and compares both entries with 0.5.
            int iNumInputs = iGroup.Array.Count == 3 ? 3 : 0;
            if (tableIndex == 1 && iGroup.Array.Count == 2)
                iNumInputs = 2;

            if (iNumInputs >= 2)
            {
                for (int i = 0; i < iNumInputs; i++)
                {
                    if (iGroup.Array[i].Va.FType == VaFetchType.FixedFloat)
                    {
                        // FixedFloat locators hold packed float bits, so ConvertToIEEE recovers
                        // the constant before comparing.
                        float value = Serialization.ConvertToIEEE(iGroup.Array[i].Va.Locator);
                        if (!_isCloseToValue(value, simFracs[tableIndex, i]))
                            return false;
                    }
                    else
                        return false;
                }
                // Reached only when every compared entry was a constant within tolerance.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Four reference fraction sets, one row per code from GetSim2251Code; each row sums to 1
        /// within rounding, and row 1 carries a zero third fraction so a three-entry group must end
        /// with about 0 to match it.
        /// </summary>
        private static float[,] simFracs = new float[,]
        {
	        {0.47466f, 0.35340f, 0.17194f},
	        {0.50000f, 0.50000f, 000000f},
	        {0.50000f, 0.25000f, 0.25000f},
            {0.57143f, 0.28572f, 0.14285f}
        };

        /// <summary>
        /// Returns a code for a distribution group by trying the simFracs rows in order: row 0
        /// gives 8, row 1 gives 9, row 2 gives 10, row 3 gives 11, and no match gives 0xFF.
        /// Example: constants 0.5, 0.25, 0.25 fail row 0 on the first entry, fail row 1 on the
        /// second, and match row 2, returning 10.
        /// </summary>
        public static byte GetSim2251Code(IFractionalDistributionGroup iGroup)
        {
            if (isMatch(iGroup, 0))
                return 8;
            else if (isMatch(iGroup, 1))
                return 9;
            else if (isMatch(iGroup, 2))
                return 10;
            else if (isMatch(iGroup, 3))
                return 11;
            return 0xFF;
        }
        #endregion

        #region Application Discovery
        /// <summary>
        /// Application class for generation-1 firmware: registers its sections, including the AGA5
        /// product stream sections and ProcessStreamAGA5Results30, then its dictionaries. It shares
        /// its device GUID and version window with AppAGA5_1H; the two differ in the results
        /// section and the attribute's description.
        /// </summary>
        [DiscoveryAttribute(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", _minVer1, _maxVer1,
            "Hybrid Controller", "Rev. 1.0.0")]
        private class AppAGA5_1 : BaseApp
        {
            /// <summary>
            /// Builds the section list in a fixed order, hands it with the discovery record to
            /// _setApp, and registers dictionaries only afterwards.
            /// </summary>
            public AppAGA5_1(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new Parameters(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new FrequencyOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new SerialPorts(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new StateMonitors(this));
                sections.Add(new ComponentProperties(this));
                sections.Add(new ComponentCalibrations1(this));
                sections.Add(new FractionalRedistributions(this));
                sections.Add(new ProductStreamsAGA5(this));
                sections.Add(new Analyses(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ModbusMasterRead(this));
                sections.Add(new ModbusMasterWrite(this));
                sections.Add(new CoreResults(this));
                sections.Add(new Sim2251(this));
                sections.Add(new DeviceControl(this));
                sections.Add(new LogicDiagrams(this));
                sections.Add(new PeriodicSampleResults(this));
                sections.Add(new ProcessStreamAGA5Results30(this));
                sections.Add(new AnalysisResults(this, 0));
                // Sections are handed over once, as an array, before any dictionary is registered.
                this._setApp(dInfo, this, sections.ToArray());
                // DictionaryAOControlSelect is registered twice, with arguments 0 and 1, alongside
                // the other dictionaries.
                this._registerDictionary(new DictionaryTimedEvents(this, 97));
                this._registerDictionary(new DictionaryStreamComponents(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 0));
                this._registerDictionary(new DictionaryEventsTrapOnly(this));
                this._registerDictionary(new DictionaryMasterDataType(this));
                this._registerDictionary(new DictionaryStreamCalcsAGA5(this));
                this._registerDictionary(new DictionaryCalEntrySelect(this));
                this._registerDictionary(new DictionaryADCSelect(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 1));
                this._registerDictionary(new DictionaryFracMaps(this));
                this._registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Variant of AppAGA5_1 for the same GUID and version window, marked "-H" in its
        /// description; its section list is identical except for the AGA5 results section.
        /// </summary>
        [DiscoveryAttribute(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", _minVer1, _maxVer1,
            "Hybrid Controller", "Rev. 1.0.0-H")]
        private class AppAGA5_1H : BaseApp
        {
            /// <summary>
            /// Same build order as AppAGA5_1: section list, _setApp, then the same dictionaries.
            /// </summary>
            public AppAGA5_1H(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new Parameters(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new FrequencyOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new SerialPorts(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new StateMonitors(this));
                sections.Add(new ComponentProperties(this));
                sections.Add(new ComponentCalibrations1(this));
                sections.Add(new FractionalRedistributions(this));
                sections.Add(new ProductStreamsAGA5(this));
                sections.Add(new Analyses(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ModbusMasterRead(this));
                sections.Add(new ModbusMasterWrite(this));
                sections.Add(new CoreResults(this));
                sections.Add(new Sim2251(this));
                sections.Add(new DeviceControl(this));
                sections.Add(new LogicDiagrams(this));
                sections.Add(new PeriodicSampleResults(this));
                // The only section that differs from AppAGA5_1: ProcessStreamAGA5Results20 takes
                // the place of ProcessStreamAGA5Results30.
                sections.Add(new ProcessStreamAGA5Results20(this));
                sections.Add(new AnalysisResults(this, 0));
                this._setApp(dInfo, this, sections.ToArray());
                this._registerDictionary(new DictionaryTimedEvents(this, 97));
                this._registerDictionary(new DictionaryStreamComponents(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 0));
                this._registerDictionary(new DictionaryEventsTrapOnly(this));
                this._registerDictionary(new DictionaryMasterDataType(this));
                this._registerDictionary(new DictionaryStreamCalcsAGA5(this));
                this._registerDictionary(new DictionaryCalEntrySelect(this));
                this._registerDictionary(new DictionaryADCSelect(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 1));
                this._registerDictionary(new DictionaryFracMaps(this));
                this._registerDictionary(new DictionaryPivotItems(this));
            }
        }

        /// <summary>
        /// Application class for generation-2 firmware under the same device GUID, using GPA
        /// variants of the component properties, product stream, stream results and stream
        /// calculation dictionary in place of the AGA5 ones.
        /// </summary>
        [DiscoveryAttribute(DeviceClass.ClassE, "8B81FCEF-1058-4E64-B17F-630672697147", _minVer2, _maxVer2,
            "Hybrid Controller", "Rev. 2.0.0")]
        private class AppGPA_1 : BaseApp
        {
            /// <summary>
            /// Follows the same section-then-dictionary build order as the generation-1 classes.
            /// </summary>
            public AppGPA_1(Discovery dInfo)
            {
                List<IDeviceSection> sections = new List<IDeviceSection>();
                sections.Add(new ApplicationIO(this));
                sections.Add(new Parameters(this));
                sections.Add(new AnalogIns(this));
                sections.Add(new AnalogOuts(this));
                sections.Add(new DiscreteIns(this));
                sections.Add(new DiscreteOuts(this));
                sections.Add(new FrequencyOuts(this));
                sections.Add(new Alarms(this));
                sections.Add(new SerialPorts(this));
                sections.Add(new EventMonitors(this));
                sections.Add(new StateMonitors(this));
                // GPA component properties replace the AGA5 ComponentProperties; the calibration,
                // redistribution and I/O sections stay the same as generation 1.
                sections.Add(new ComponentPropertiesGPA(this));
                sections.Add(new ComponentCalibrations1(this));
                sections.Add(new FractionalRedistributions(this));
                sections.Add(new ProductStreamGPA(this));
                sections.Add(new Analyses(this));
                sections.Add(new TimedEvents(this));
                sections.Add(new PeriodicSamples(this));
                sections.Add(new Archives(this));
                sections.Add(new ModbusSlave(this));
                sections.Add(new Display(this));
                sections.Add(new ModbusMasterRead(this));
                sections.Add(new ModbusMasterWrite(this));
                sections.Add(new CoreResults(this));
                sections.Add(new Sim2251(this));
                sections.Add(new DeviceControl(this));
                sections.Add(new LogicDiagrams(this));
                sections.Add(new PeriodicSampleResults(this));
                // ProductStreamGPAResults30 holds the stream results for this generation, in the
                // slot where the AGA5 classes use their process stream results.
                sections.Add(new ProductStreamGPAResults30(this));
                sections.Add(new AnalysisResults(this, 0));
                this._setApp(dInfo, this, sections.ToArray());
                this._registerDictionary(new DictionaryTimedEvents(this, 97));
                this._registerDictionary(new DictionaryStreamComponents(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 0));
                this._registerDictionary(new DictionaryEventsTrapOnly(this));
                this._registerDictionary(new DictionaryMasterDataType(this));
                // The GPA stream calculation dictionary replaces DictionaryStreamCalcsAGA5; the
                // other dictionaries match the generation-1 classes.
                this._registerDictionary(new DictionaryStreamCalcsGPA(this));
                this._registerDictionary(new DictionaryCalEntrySelect(this));
                this._registerDictionary(new DictionaryADCSelect(this));
                this._registerDictionary(new DictionaryAOControlSelect(this, 1));
                this._registerDictionary(new DictionaryFracMaps(this));
                this._registerDictionary(new DictionaryPivotItems(this));
            }
        }
#endregion
    }
}
