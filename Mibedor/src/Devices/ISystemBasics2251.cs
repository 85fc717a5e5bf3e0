namespace Mibedor.Devices
{
    /// <summary>
    /// 2251 specific operational parameters.
    /// </summary>
    public interface ISystemBasics2251 : ISystemBasics, IDeviceSection
    {
        /// <summary>
        /// Value array to add variables in this section to telemetry (standard calibration table).
        /// </summary>
        IDeviceArray CalTable1 { get; }

        /// <summary>
        /// Value array to add variables in this section to telemetry (ping-pong calibration table).
        /// </summary>
        IDeviceArray CalTable2 { get; }

        /// <summary>
        /// Bit mask of therm loop control for table 1 streams.
        /// </summary>
        ushort StreamMask1 { get; set; }

        /// <summary>
        /// Bit mask of therm loop control for table 2 streams.
        /// </summary>
        ushort StreamMask2 { get; set; }
    } //interface ISystemBasics2251

} //namespace Mibedor.Devices
