using System;
using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Summary for interface IProductStreamResults.
    /// </summary>
    public interface IProductStreamResults : IDeviceSection
    {

        /// <summary>
        /// Array of analysis results for each component in all input streams.
        /// </summary>
        /// <remarks>
        /// Array is indexed by results from each stream followed by result for each species sequentially.
        /// </remarks>
        IDeviceArray Array { get; }

    } //interface IProductStreamResults

} //namespace Mibedor.Devices
