namespace Mibedor.Devices
{
    /// <summary>
    /// PD specific implementation.
    /// </summary>
    public interface IResultPumpOff : IDeviceObject
    {
        /// <summary>
        /// The maximum time estimated by the polynomial.
        /// </summary>
        ushort MaxTime { get; }

        /// <summary>
        /// The timeout in 32mS ticks.
        /// </summary>
        ushort Ticks { get; }
    } //interface IResultPumpOff

} //namespace Mibedor.Devices
