using Mibedor.Devices;

namespace Mibedor.Devices
{
    /// <summary>
    /// Collection of variables for characterization of curves.
    /// </summary>
    /// <remarks>
    /// Unified hard/soft re-init curve envelope data for PD converters.
    /// </remarks>
    public interface ITapeStats : IDeviceObject
    {
        /// <summary>
        /// Current finite state of data context.
        /// </summary>
        string State { get; }

        /// <summary>
        /// The mV value used to expand tape if time increment since the start of processing exceeds an internal tcycle coefficient.
        /// </summary>
        /// <remarks>
        /// Valid length is computed and reported on this interface.
        /// </remarks>
        float MVFromLongTapeRun { get; }

        /// <summary>
        /// Gradient between current and previous mV values.
        /// </summary>
        float DVDT { get; }

        /// <summary>
        /// Time of no-flow condition for a valid response.
        /// </summary>
        float MVZero { get; }

        /// <summary>
        /// MV time valid response.
        /// </summary>
        string TmZero { get; }

        /// <summary>
        /// First mV capture value of a valid response.
        /// </summary>
        float MVStart { get; }

        /// <summary>
        /// Time of first valid MV response.
        /// </summary>
        string TmStart { get; }

        /// <summary>
        /// The end of valid response segment..
        /// </summary>
        float MVEnd { get; }

        /// <summary>
        /// Time of last valid MV response.
        /// </summary>
        string TmEnd { get; }

        /// <summary>
        /// Relative resolution of first two maxima.
        /// </summary>
        float RRA1 { get; }

        /// <summary>
        /// Relative resolution of second, third maxima.
        /// </summary>
        float RRA2 { get; }

    } //interface ITapeStats

} //namespace Mibedor.Devices
