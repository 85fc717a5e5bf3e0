namespace Mibedor.Devices
{
    /// <summary>
    /// Base class for basic application level computation and telemetry.
    /// </summary>
    public interface ISystemBasics : IDeviceSection
    {
        /// <summary>
        /// Value array to add variables in this section to telemetry.
        /// </summary>
        IDeviceArray Settings { get; }

    } //interface ISystemBasics

} //namespace Mibedor.Devices
