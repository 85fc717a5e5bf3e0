using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// Input statistics for discetet converter.
    /// </summary>
    public interface IPeriodDiscreteR : IDeviceObject
    {
        /// <summary>
        /// Current state of the input.
        /// </summary>
        [ObjectID(13)] float Current { get; }

        /// <summary>
        /// Date/Time stamp for current state value.
        /// </summary>
        [ObjectID(519)] string CurrentTS { get; }

        /// <summary>
        /// Date/Time stamp for last OFF state value.
        /// </summary>
        [ObjectID(520)] string OffTS { get; }

        /// <summary>
        /// Date/Time stamp for last ON state value.
        /// </summary>
        [ObjectID(521)] string OnTS { get; }

        /// <summary>
        /// Count of detected switches.
        /// </summary>
        [ObjectID(522)] uint TransitionCount { get; }

        /// <summary>
        /// Total uptime for both states.
        /// </summary>
        [ObjectID(523)] ulong ElapsedTicks { get; }

        /// <summary>
        /// Total uptime for OFF state.
        /// </summary>
        [ObjectID(524)] ulong OffTicks { get; }

        /// <summary>
        /// Total uptime for ON state.
        /// </summary>
        [ObjectID(525)] ulong OnTicks { get; }

    } //interface IPeriodDiscreteR

} //namespace Mibedor.Devices
