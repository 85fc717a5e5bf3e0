using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Configuration of system event monitor.
    /// </summary>
    public interface IMonitoredEvents : IDeviceSection
    {
        /// <summary>
        /// Collection of system event monitor items.
        /// </summary>
        /// <remarks>
        /// A system event can occur in many sources; the number of time of occurence are summed in telementry.
        /// </remarks>
        [ObjectID(222)]
        TDeviceArray<ISystemEvent> Array { get; }

        /// <summary>
        /// Create a new tappable event.
        /// </summary>
        ISystemEvent CreateCompatible();

    } //interface IMonitoredEvents
} //namespace Mibedor.Devices
