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
            /// Wraps one row of _ioInfo with the device object that handles it. The row index must
            /// lie in 0..40, or the constructor throws.
            /// </summary>
            private class IOChannel : IIOChannel
            {
                #region IIOChannel
                /// <summary>
                /// The channel type comes from the row cached at construction. Direction and source
                /// are read again from _ioInfo through the stored index. Both point to the same
                /// row.
                /// </summary>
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
                    // An index outside _ioInfo fails here with IndexOutOfRangeException, before
                    // any field is assigned.
                    myChannelData = _ioInfo[idx];
                    myAbsIndex = idx;
                    myHandler = handler;
                }
                public override string ToString()
                {
                    // The display text is the handler's own, so the channel has no name of its own
                    // in lists.
                    return myHandler.ToString();
                }
            }
            #endregion
            /// <summary>
            /// Channel indexes are positions in this table: 0-9 are inputs, 10-32 are outputs, and
            /// 33-40 are the LEDs. Inserting or reordering rows shifts every index after the
            /// change, so add new rows only at the end.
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
