using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Modbus master on instrument with access to remote addressable variables.
    /// </summary>
    /// <remarks>
    /// Defines a collection of poll configurations. Each poll has a separate configuration.
    /// </remarks>
    public interface IModbusMasterWrite : IDeviceSection
    {
        /// <summary>
        /// Array of commands to remote addressable variables.
        /// </summary>
        [ObjectID(442)]
        TDeviceArray<IModbusControl> Controls { get; }

    } //interface IModbusMasterWrite

} //namespace Mibedor.Devices
