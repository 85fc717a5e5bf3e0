/*
 * Extends a hybrid product stream with 64-bit ISO calculation flags and with primary and secondary
 * sets of combustion and metering pressures, each with its temperature option. CalculationFlagsX
 * carries the same ObjectID, 548, as the 32-bit CalculationFlags inherited from
 * IHybridProductStream.
 */
using System;

namespace Mibedor.Devices
{
    public interface IHybridISOProductStream : IHybridProductStream, IProductStream, IDeviceObject
    {
        /// <summary>
        /// ISO Calculation Flags
        /// </summary>
        [ObjectID(548)]
        UInt64 CalculationFlagsX { get; set; }

        #region ISO Calculation Parameters
        /// <summary>
        /// The combustion and metering pressures each have their own ObjectID, 792 and 793.
        /// </summary>
        [ObjectID(792)]
        float PrimaryCombustionKpa { get; set; }

        [ObjectID(793)]
        float PrimaryMeteringKpa { get; set; }

        /// <summary>
        /// Each pressure has a matching edbISOTemperatureOptions code. The eight settings carry the
        /// consecutive tags 792 to 799: two pressures, then their two codes, first for the primary
        /// set and then for the secondary set.
        /// </summary>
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
    }
} 
