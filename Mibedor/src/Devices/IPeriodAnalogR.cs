using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// Statistics on converter input signal.
    /// </summary>
    public interface IPeriodAnalogR : IDeviceObject
    {
        /// <summary>
        /// ADC raw value.
        /// </summary>
        [ObjectID(13)] float Current { get; }

        /// <summary>
        /// Date/Time stamp for current value.
        /// </summary>
        [ObjectID(305)] string CurrentTS { get; }

        /// <summary>
        /// Period minimum.
        /// </summary>
        [ObjectID(14)] float Minimum { get; }

        /// <summary>
        /// Date/Time stamp for minimum value.
        /// </summary>
        [ObjectID(15)] string MinimumTS { get; }

        /// <summary>
        /// Period maximum.
        /// </summary>
        [ObjectID(16)] float Maximum { get; }

        /// <summary>
        /// Date/Time stamp for maximum value.
        /// </summary>
        [ObjectID(17)] string MaximumTS { get; }

        /// <summary>
        /// Accumulate of ADC.
        /// </summary>
        [ObjectID(18)] decimal Accum { get; }

        /// <summary>
        /// Number of ADC converter samples since the last analog statistic update.
        /// </summary>
        [ObjectID(19)] ulong SampleCount { get; }

        /// <summary>
        /// Average ADC converter value tallied since the last analog statistic update.
        /// </summary>
        [ObjectID(20)] decimal Average { get; }

    } //interface IPeriodAnalogR

} //namespace Mibedor.Devices
