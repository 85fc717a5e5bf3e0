using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Modbus master statistics.
    /// </summary>
    public interface IMasterPollStats : IDeviceObject
    {
        /// <summary>
        /// Total transmissions.
        /// </summary>
        [ObjectID(470)]
        uint Total { get; }

        /// <summary>
        /// Failure to get response from remote port.
        /// </summary>
        [ObjectID(473)]
        uint NoResponse { get; }

        /// <summary>
        /// Improperly constructed data  from remote port.
        /// </summary>
        [ObjectID(472)]
        uint BadData { get; }

        /// <summary>
        /// Unresolved polling errors since last success.
        /// </summary>
        [ObjectID(474)]
        uint ConsecutiveFails { get; }
    } //interface IMasterPollStats
} //namespace Mibedor.Devices
