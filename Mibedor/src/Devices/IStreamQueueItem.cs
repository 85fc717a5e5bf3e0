namespace Mibedor.Devices
{
    /// <summary>
    /// One entry of analysis data to send to datametics via gldala.
    /// </summary>
    public interface IStreamQueueItem : IDeviceObject
    {
        /// <summary>
        /// Serialized form of streaming data.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Source ID of event for stream configuration.
        /// </summary>
        byte Event { get; }

        /// <summary>
        /// If greater than device stream count, then value must be progma item.
        /// </summary>
        byte StreamID { get; }

    } //interface IStreamQueueItem

} //namespace Mibedor.Devices
