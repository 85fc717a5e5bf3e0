using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Collection of timed events as a list.
    /// </summary>
    public interface ITimedEventTable : IDeviceObject
    {
        /// <summary>
        /// Array of event closure times.
        /// </summary>
        [ObjectID(232)]
        TDeviceArray<ITimedEvent> Events { get; }

        /// <summary>
        /// Sort the event array by time ascending.
        /// </summary>
        void SortByTime();
    } //interface ITimedEventTable

} //namespace Mibedor.Devices
