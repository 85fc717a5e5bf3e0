/*
 * Declares the ISO component record on top of IPivotItem. It adds read-write density and heating
 * values, ISOSumFactor and ISOCVSup values at several reference temperatures, and read-only atom
 * counts and component codes.
 */
namespace Mibedor.Devices
{
    /// <summary>
    /// Implementation of ISO compliant component parameters-linked-cal-inst.
    /// </summary>
    public interface IPivotItemISO : IPivotItem
    {
        [ObjectID(488)]
        new float MolarMass { get; set; }

        [ObjectID(736)]
        float VaporPressure { get; set; }

        [ObjectID(732)]
        float GasRelDensity { get; set; }

        [ObjectID(733)]
        float LiqRelDensity { get; set; }

        [ObjectID(758)]
        float GrossHeating { get; set; }

        [ObjectID(759)]
        float NetHeating { get; set; }

        /// <summary>
        /// From here on the members carry no ObjectID attribute, unlike the six above.
        /// </summary>
        float ISOSumFactorAt_0C { get; set; }

        float ISOSumFactorAt_15C { get; set; }

        float ISOSumFactorAt_15_55C { get; set; }

        float ISOSumFactorAt_20C { get; set; }

        float ISOCVSup_kJ_mol_At_0C { get; set; }

        float ISOCVSup_kJ_mol_At_15C { get; set; }

        float ISOCVSup_kJ_mol_At_15_55C { get; set; }

        float ISOCVSup_kJ_mol_At_20C { get; set; }

        float ISOCVSup_kJ_mol_At_25C { get; set; }

        /// <summary>
        /// These last four members are get-only bytes, so this interface gives no way to set them.
        /// </summary>
        byte HydrogenAtoms { get; }

        byte USCompCode { get; }

        byte UKCompCode { get; }

        byte AGA8CmpCode { get; }

    } //interface IPivotItemISO

} //namespace Mibedor.Devices
