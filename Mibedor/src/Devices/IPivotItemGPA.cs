/*
 * Declares the GPA component record as an IPivotItem that also carries IEquationOfState terms.
 * Each of its physical values except LiqAbsDensity is tagged with an ObjectID number.
 */
namespace Mibedor.Devices
{
    /// <summary>
    /// Implementation of GPA compliant component parameters-linked-cal-inst.
    /// </summary>
    public interface IPivotItemGPA : IPivotItem, IEquationOfState
    {
        /// <summary>
        /// Fixed ID numbers as published in specification.
        /// </summary>
        [ObjectID(771)]
        byte ComponentCode { get; set; }

        /// <summary>
        /// Declared with new, so any MolarMass reached through a base interface is hidden when the
        /// object is used through this interface.
        /// </summary>
        [ObjectID(488)]
        new float MolarMass { get; set; }

        [ObjectID(736)]
        float VaporPressure { get; set; }

        [ObjectID(753)]
        float CriticalDensity { get; set; }

        [ObjectID(733)]
        float LiqRelDensity { get; set; }

        /// <summary>
        /// Unlike its neighbours, this property has no ObjectID attribute.
        /// </summary>
        float LiqAbsDensity { get; set; }

        [ObjectID(732)]
        float GasRelDensity { get; set; }

        [ObjectID(754)]
        float GasVolDensity { get; set; }

        [ObjectID(734)]
        float GasDensity { get; set; }

        [ObjectID(755)]
        float LiqVolume1 { get; set; }

        [ObjectID(756)]
        float LiqVolume2 { get; set; }

        [ObjectID(757)]
        float LiqVolume3 { get; set; }

        [ObjectID(758)]
        float GrossHeating { get; set; }

        [ObjectID(759)]
        float NetHeating { get; set; }

    } //interface IPivotItemGPA

} //namespace Mibedor.Devices
