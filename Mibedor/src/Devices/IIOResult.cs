namespace Mibedor.Devices
{
    /// <summary>
    /// Common interface to all converter results (ADC conversion with input, output, and filter data).
    /// </summary>
    public interface IIOResult : IDeviceObject
    {
        /// <summary>
        /// Device input data: ADC conversion value.
        /// </summary>
        float InputValue { get; }

        /// <summary>
        /// Device output data: ADC + output program results.
        /// </summary>
        float OutputValue { get; }
    }
} //namespace Mibedor.Devices
