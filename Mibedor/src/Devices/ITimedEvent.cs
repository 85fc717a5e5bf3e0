namespace Mibedor.Devices
{
    /// <summary>
    /// Time assigned to an event in a timed event configuration.
    /// </summary>
    /// <remarks>
    /// Anticipated APP_Function evolution
    /// </remarks>
    public interface ITimedEvent : IDeviceObject
    {
        /// <summary>
        /// Message event identifier.
        /// </summary>
        [ObjectID(248)]
        byte Code { get; set; }

        /// <summary>
        /// Timer text entry
        /// </summary>
        [ObjectID(249)]
        string TicksText { get; set; }

        /// <summary>
        /// Physical port to stimulate.
        /// </summary>
        /// <remarks>
        /// stream index starting at 0
        /// </remarks>
        [ObjectID(536)]
        int SensorIndex { get; set; }

        /// <summary>
        /// Number of router ticks...presently 16 ms.
        /// </summary>
        int Ticks { get; set; }

        /// <summary>
        /// Is this a valid configuration.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Event has been filtered due to insufficient hardware.
        /// </summary>
        bool IsFiltered { get; }
    }

} //namespace Mibedor.Devices
