using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Modbus master on instrument with access to remote addressable variables.
    /// </summary>
    /// <remarks>
    /// Defines a collection of poll configurations. Each poll has a separate configuration.
    /// </remarks>
    public interface IModbusMasterRead : IDeviceSection
    {
        /// <summary>
        /// Received response wait time in ms.
        /// </summary>
        [ObjectID(498)]
        float PollTmout { get; set; }

        /// <summary>
        /// Remote station poll interval in s.
        /// </summary>
        [ObjectID(499)]
        float PollInterval { get; set; }

        /// <summary>
        /// Array of polls of remote addressable variables.
        /// </summary>
        [ObjectID(442)]
        TDeviceArray<IModbusRead> Polls { get; }
    } //interface IModbusMasterRead

} //namespace Mibedor.Devices
