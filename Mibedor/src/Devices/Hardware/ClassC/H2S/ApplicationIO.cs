/*
 * Exposes the board's fixed set of I/O channels as IIOChannel objects, addressed by their position
 * in the static _ioInfo table. Each table entry gives a channel's name, direction, source and
 * class. XRef pairs every entry with a handler from the analog input, discrete input, analog
 * output and discrete output sections, in that order. On every call it also recomputes whether any
 * analog input is configured with the H2S sensor class. The indexer reads the terminals that XRef
 * builds, so XRef must have run before it is used, whereas GetDefaultName works from the table
 * alone.
 */
using Mibedor.Devices;
namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        private partial class ApplicationIO : DeviceSection, IApplicationIO
        {
            #region IApplicationIO
            #region IOChannel
            /// <summary>
            /// Binds one _ioInfo entry to the device object that handles it. Type, direction and
            /// source all come from the same table entry at myAbsIndex, while Handler and ToString
            /// come from the bound object.
            /// </summary>
            private class IOChannel : IIOChannel
            {
                #region IIOChannel
                public edbChannelType IOType { get { return myChannelData.Cls; } }
                public edbDataDirection IODirection { get { return _ioInfo[myAbsIndex].Dir; } }
                public edbDataSource Source { get { return _ioInfo[myAbsIndex].Src; } }
                public IDeviceObject Handler { get { return myHandler; } }
                #endregion
                private IDeviceObject myHandler = null;
                private PhyChannel myChannelData;
                private int myAbsIndex;

                public IOChannel(IDeviceObject handler, int idx)
                {
                    myChannelData = _ioInfo[idx];
                    myAbsIndex = idx;
                    myHandler = handler;
                }
                public override string ToString()
                {
                    return myHandler.ToString();
                }
            }
            #endregion
            /// <summary>
            /// This board has no flex channels, so the section holds no device data.
            /// </summary>
            internal const int Sz = 0;

            /// <summary>
            /// Holds one IOChannel per _ioInfo entry at the same index; stays null until the first
            /// XRef call.
            /// </summary>
            private IOChannel[] terminals = null;
            /// <summary>
            /// Result of the last XRef scan; false before XRef has run.
            /// </summary>
            private bool hasStepper = false;

            public ApplicationIO(IDeviceApplication pIApp) : base(pIApp, 0x01EC, SectionCode.Setup_IOChannels, 6, 0) { }

            /// <summary>
            /// The record count is ignored, so the reported size is zero in every case.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// Builds the terminals in _ioInfo order (2 AI, 8 DI, the 3 analog outputs, of which the
            /// last is the frequency output, then the discrete outputs) and sets the stepper flag
            /// when a sensor is set up as an H2S sensor.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // Each section looked up here must implement the matching interface, because the
                // loops below dereference the results without a null check.
                IAnalogIns aIns = this.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                IDiscreteIns dIns = this.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
                IAnalogOuts aOuts = this.App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
                IDiscreteOuts dOuts = this.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;

                // Terminals are built only on the first call. Later calls keep the same IOChannel
                // objects and handlers and only redo the stepper scan.
                if (terminals == null)
                {
                    // idx runs on across all four loops, so each terminal lands at the same index
                    // as its _ioInfo entry. The handler sections must therefore be walked in the
                    // table's order.
                    int idx = 0;
                    terminals = new IOChannel[_ioInfo.Length];
                    for (int i = 0; i < MAX_ANALOG_INPUT; i++, idx++)
                        terminals[idx] = new IOChannel(aIns.AnalogInputs.GetAbsItem(i), idx);
                    for (int i = 0; i < MAX_DISCRETE_INPUT; i++, idx++)
                        terminals[idx] = new IOChannel(dIns.DiscreteInputs.GetAbsItem(i), idx);
                    // This loop must also cover the frequency output entry, because the
                    // discrete-output loop starts at whatever idx this loop leaves.
                    for (int i = 0; i < MAX_ANALOG_OUTPUT; i++, idx++)
                        terminals[idx] = new IOChannel(aOuts.AnalogOutputs.GetAbsItem(i), idx);
                    // Bounded by the table length rather than a count, so every entry left after
                    // the analog outputs takes discrete output i. Adding a discrete row to the
                    // table therefore needs a matching handler in that section.
                    for (int i = 0; idx < _ioInfo.Length; i++, idx++)
                        terminals[idx] = new IOChannel(dOuts.DiscreteOutputs.GetAbsItem(i), idx);
                }

                // Cleared first so that a sensor changed away from H2S since the last call turns
                // the flag off; the scan stops at the first H2S sensor found.
                hasStepper = false;
                for (int i = 0; i < MAX_ANALOG_INPUT; i++)
                {
                    if (aIns.AnalogInputs.GetAbsItem(i).SensorClass == edbSensorClass.H2S)
                    {
                        hasStepper = true;
                        break;
                    }
                }
            }

            public bool HasStepper { get { return hasStepper; } }

            /// <summary>
            /// Name of the arrayIndex-th channel of a class and direction in _ioInfo. The analog
            /// output section also holds the frequency output, so analog outputs run on into it.
            /// Returns null for an index past the range.
            /// </summary>
            internal static string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
            {
                // n counts matching entries in table order, and a negative arrayIndex skips the
                // loop and gives null. Example: (2, Analog, Output) passes AO #1 (n=0) and AO #2
                // (n=1) and returns FO #1. (4, Discrete, Input) returns Telem In #1, since the
                // telemetry inputs are discrete inputs too.
                int n = 0;
                for (int i = 0; i < _ioInfo.Length && arrayIndex >= 0; i++)
                {
                    if (_ioInfo[i].Dir != dDir) continue;
                    // A Frequency entry matches both an analog output request and a frequency
                    // output request, so index 0 of class Frequency with direction Output also
                    // returns FO #1.
                    if (_ioInfo[i].Cls == dCls || (dCls == edbChannelType.Analog && dDir == edbDataDirection.Output && _ioInfo[i].Cls == edbChannelType.Frequency))
                    {
                        if (n == arrayIndex) return _ioInfo[i].Name;
                        n++;
                    }
                }
                return null;
            }

            /// <summary>
            /// No channel of this board changes type, so there is nothing to toggle.
            /// </summary>
            public void ToggleIOType(int ioChannelID) { }

            public IIOChannel this[int ioChannelID]
            {
                // Channel IDs are _ioInfo positions, so 10 gives the AO #1 terminal; an ID outside
                // 0 to Length-1 gives null instead of throwing.
                get { return (ioChannelID >= 0 && ioChannelID < terminals.Length) ? terminals[ioChannelID] : null; }
            }

            /// <summary>
            /// The row order defines the channel IDs and the handler pairing in XRef: inputs first,
            /// then the analog and frequency outputs, then the discrete outputs. Inserting a row
            /// shifts every later ID. Telem In rows come from the Telemetry source, Telem Out rows
            /// from the Application source, and all others from Hardware.
            /// </summary>
            private static PhyChannel[] _ioInfo = new PhyChannel[]
            {
                new PhyChannel("Sensor #1",         edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Analog),
                new PhyChannel("Sensor #2",         edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Analog),
                new PhyChannel("DI #1",             edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("DI #2",             edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("DI #3",             edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("DI #4",             edbDataDirection.Input,     edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Telem In #1",       edbDataDirection.Input,     edbDataSource.Telemetry,        edbChannelType.Discrete),
                new PhyChannel("Telem In #2",       edbDataDirection.Input,     edbDataSource.Telemetry,        edbChannelType.Discrete),
                new PhyChannel("Telem In #3",       edbDataDirection.Input,     edbDataSource.Telemetry,        edbChannelType.Discrete),
                new PhyChannel("Telem In #4",       edbDataDirection.Input,     edbDataSource.Telemetry,        edbChannelType.Discrete),

                new PhyChannel("AO #1",             edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Analog),
                new PhyChannel("AO #2",             edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Analog),
                new PhyChannel("FO #1",             edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Frequency),
                new PhyChannel("Valve #1",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Valve #2",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Valve #3",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Valve #4",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Solenoid #1",       edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Solenoid #2",       edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Solenoid #3",       edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Solenoid #4",       edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Relay #1",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Relay #2",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Relay #3",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Relay #4",          edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("Telem Out #1",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #2",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #3",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #4",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #5",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #6",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #7",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),
                new PhyChannel("Telem Out #8",      edbDataDirection.Output,    edbDataSource.Application,      edbChannelType.Discrete),

                new PhyChannel("LED #1",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #2",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #3",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #4",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #5",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #6",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #7",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete),
                new PhyChannel("LED #8",            edbDataDirection.Output,    edbDataSource.Hardware,         edbChannelType.Discrete)
            };
            #endregion
        }
    }
}
