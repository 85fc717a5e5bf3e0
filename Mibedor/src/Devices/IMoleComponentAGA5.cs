using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Implementation of AGA 5.
    /// </summary>
    public interface IMoleComponentAGA5 : IPivotItem, IEquationOfState
    {
        /// <summary>
        /// Device programmable.
        /// </summary>
        [ObjectID(488)]
        new float MolarMassGPA { get; set; }

        /// <summary>
        /// Device programmable.
        /// </summary>
        [ObjectID(632)]
        new float MolarMassISO { get; set; }

        /// <summary>
        /// Normalized enthalpy value in terms of J/mol.
        /// </summary>
        [ObjectID(716)]
        float Enthalpy { get; set; }

        /// <summary>
        /// Array of stoichometric constants for each component.
        /// </summary>
        [ObjectID(717)]
        float[] Stoichiometrics { get; }

        /// <summary>
        /// Array of ideal gas correction factors for each component.
        /// </summary>
        [ObjectID(718)]
        float[] HeatGas { get; }

        /// <summary>
        /// Array of temperature dependant constant factors for each component.
        /// </summary>
        [ObjectID(719)]
        float[] _2ndVirialCoefficients { get; }

        /// <summary>
        /// Concentration * Normal HV.
        /// </summary>
        [ObjectID(1073741824)]
        new float User1 { get; set; }

        /// <summary>
        /// Concentration / Polynomial HV.
        /// </summary>
        [ObjectID(1073741825)]
        new float User2 { get; set; }
    } //interface IMoleComponentAGA5

} //namespace Mibedor.Devices
