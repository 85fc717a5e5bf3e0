using Mibedor.Devices;

namespace Mibedor.Devices
{
    /// <summary>
    /// Ultrafast extentions of standard PD parameters.
    /// </summary>
    public interface IParametersPD_UF : IParametersPD
    {
        /// <summary>
        /// Burst purge timing.
        /// </summary>
        TDeviceArray<IBurstTimer> BurstTimers { get; }

        /// <summary>
        /// Far purge timing.
        /// </summary>
        TDeviceArray<IPumpOffTimer> PumpOffTimers { get; }

    } //interface IParametersPD_UF

} //namespace Mibedor.Devices
