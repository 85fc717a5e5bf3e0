using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Product stream with 32-bit component and GPA calculation flag masks.
    /// </summary>
    public interface IHybridProductStream : IProductStream, IDeviceObject
    {
        bool DisplayInArchives { get; set; }

        /// <summary>
        /// PD Component Flags
        /// </summary>
        [ObjectID(210)]
        UInt32 ComponentFlags { get; set; }

        /// <summary>
        /// PD Calculation Flags GPA
        /// </summary>
        [ObjectID(548)]
        UInt32 CalculationFlags { get; set; }
    }
}
