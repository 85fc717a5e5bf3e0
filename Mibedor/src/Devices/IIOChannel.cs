using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// IODevice channel definition.
    /// </summary>
    public interface IIOChannel
    {
        /// <summary>
        /// Type of channel: analog or discrete.
        /// </summary>
        [ObjectID(878)] edbChannelType IOType { get; }

        /// <summary>
        /// I/O role: input or output.
        /// </summary>
        edbDataDirection IODirection { get; }

        /// <summary>
        ///  Channel data source type.
        /// </summary>
        /// <remarks>
        /// Data source is converter for analog input, digital for discrete input;
        /// Data source for analog and discrete output are logic and function block programs.
        /// </remarks>
        edbDataSource Source { get; }

        /// <summary>
        /// Converter configuration object.
        /// </summary>
        IDeviceObject Handler { get; }
    }
} //namespace Mibedor.Devices
