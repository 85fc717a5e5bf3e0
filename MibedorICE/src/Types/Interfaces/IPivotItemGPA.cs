/*
 * Pivot item that is also an IEquationOfState and adds physical properties as Single values. These
 * cover molar mass, vapor pressure, densities, three liquid volumes and gross and net heating.
 */
using System;

namespace Mibedor.ICE.Types.Interfaces
{
    internal interface IPivotItemGPA : IPivotItem, IEquationOfState
    {
        /// <summary>
        /// Each property except LiqAbsDensity carries an ObjectID attribute with its own number.
        /// </summary>
        [ObjectID(488)]
        Single MolarMass { get; set; }
        [ObjectID(736)]
        Single VaporPressure { get; set; }
        [ObjectID(753)]
        Single CriticalDensity { get; set; }
        [ObjectID(733)]
        Single LiqRelDensity { get; set; }
        /// <summary>
        /// No ObjectID attribute, unlike the relative and gas densities around it.
        /// </summary>
        Single LiqAbsDensity { get; set; }
        [ObjectID(732)]
        Single GasRelDensity { get; set; }
        [ObjectID(754)]
        Single GasVolDensity { get; set; }
        [ObjectID(734)]
        Single GasDensity { get; set; }
        [ObjectID(755)]
        Single LiqVolume1 { get; set; }
        [ObjectID(756)]
        Single LiqVolume2 { get; set; }
        [ObjectID(757)]
        Single LiqVolume3 { get; set; }
        [ObjectID(758)]
        Single GrossHeating { get; set; }
        [ObjectID(759)]
        Single NetHeating { get; set; }
    }
}
