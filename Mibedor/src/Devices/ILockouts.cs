using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Configuration interlocks.
    /// </summary>
    public interface ILockouts : IDeviceSection
    {
        /// <summary>
        /// Interlock item repository.
        /// </summary>
        [ObjectID(426)] TDeviceArray<ILockout> Array { get; }

    } //interface ILockouts

} //namespace Mibedor.Devices
