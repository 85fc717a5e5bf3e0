namespace Mibedor.Devices
{
    /// <summary>
    /// Sampling setup of one ADC channel.
    /// </summary>
    public interface IPeriodSample : IDeviceObject
    {
        /// <summary>
        /// ADC channel identity..
        /// </summary>
        /// <remarks>
        /// Re-sampling allows multiple entries of a given ADC channel to be used.
        /// </remarks>
        [ObjectID(0)]
        IVariableAttribute Variable { get; set; }

        /// <summary>
        /// Execution condition.
        /// </summary>
        /// <remarks>
        /// Event triggers initiation of background processiing.
        /// </remarks>
        [ObjectID(11)]
        DeviceEvents.TrapAndInterval WaitFor { get; set; }

        /// <summary>
        /// Event for closure of sampling interval.
        /// </summary>
        /// <remarks>
        /// Provides one-shot operation of background processing.
        /// </remarks>
        [ObjectID(12)]
        DeviceEvents.TrapOnly ClearOn { get; set; }

    } //interface IPeriodSample

} //namespace Mibedor.Devices
