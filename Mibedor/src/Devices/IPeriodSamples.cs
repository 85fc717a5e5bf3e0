using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Configuration of user sampled analysis.
    /// </summary>
    public interface IPeriodSamples : IDeviceSection
    {
        /// <summary>
        /// Sampling periods for user data requests as an array.
        /// </summary>
        /// <remarks>
        /// Limited to only two periods on IPack.
        /// </remarks>
        [ObjectID(226)]
        TDeviceArray<IPeriodSample> Array { get; }

    } //interface IPeriodSamples

} //namespace Mibedor.Devices
