using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// One monitored device event entry.
    /// </summary>
    /// <remarks>
    /// Carried over from GC40 2016/08/09 replacement for 2251 sequence manager.
    /// </remarks>
    public interface ISystemEvent : IDeviceObject, IDeviceMorph
    {
        /// <summary>
        /// Code for event to be monitored,
        /// </summary>
        [ObjectID(11)]
        DeviceEvents.edbClassification Event { get; set; }

        /// <summary>
        /// Monitored event index specific to documented source.
        /// </summary>
        byte IndexOf { get; set; }

    } //interface ISystemEvent

} //namespace Mibedor.Devices
