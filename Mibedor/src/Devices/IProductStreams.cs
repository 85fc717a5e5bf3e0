using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Sample stream collections with access to sychronous data.
    /// </summary>
    public interface IProductStreams : IDeviceSection
    {
        /// <summary>
        /// Array of modeling descriptions.
        /// </summary>
        [ObjectID(234)]
        TDeviceArray<IProductStream> Array { get; }

    } //interface IProductStreams

} //namespace Mibedor.Devices
