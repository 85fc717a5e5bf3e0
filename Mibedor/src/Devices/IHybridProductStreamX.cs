/*
 * Declares an extended product stream that stands beside IHybridProductStream rather than deriving
 * from it. It has a 64-bit pivot table flag word under ObjectID 210, GPA and ISO calculation flags
 * under tags 911 and 912, and the same eight ISO pressure and temperature settings as
 * IHybridISOProductStream, with the same tags 792 to 799. CreateComponentPivots returns a byte
 * array.
 */
using System;

namespace Mibedor.Devices
{
    public interface IHybridProductStreamX : IProductStream, IDeviceObject
    {
        [ObjectID(210)]
        UInt64 PivotTableFlags { get; set; }

        /// <summary>
        /// PD Calculation Flags GPA
        /// </summary>
        [ObjectID(911)]
        UInt32 CalculationFlagsGPA { get; set; }

        /// <summary>
        /// ISO Calculation Flags
        /// </summary>
        [ObjectID(912)]
        UInt64 CalculationFlagsISO { get; set; }

        #region ISO Calculation Parameters
        /// <summary>
        /// Has its own ObjectID, 792; PrimaryMeteringKpa has 793.
        /// </summary>
        [ObjectID(792)]
        float PrimaryCombustionKpa { get; set; }

        [ObjectID(793)]
        float PrimaryMeteringKpa { get; set; }

        [ObjectID(794)]
        edbISOTemperatureOptions PrimaryCombustionTCode { get; set; }

        [ObjectID(795)]
        edbISOTemperatureOptions PrimaryMeteringTCode { get; set; }

        [ObjectID(796)]
        float SecondaryCombustionKpa { get; set; }

        [ObjectID(797)]
        float SecondaryMeteringKpa { get; set; }

        [ObjectID(798)]
        edbISOTemperatureOptions SecondaryCombustionTCode { get; set; }

        [ObjectID(799)]
        edbISOTemperatureOptions SecondaryMeteringTCode { get; set; }
        #endregion

        byte[] CreateComponentPivots();
    }
}
