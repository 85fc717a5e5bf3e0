namespace Mibedor.Devices
{
    /// <summary>
    /// Implementation of ISO compliant component.
    /// </summary>
    public interface IMoleComponentDictionaryItem : IPivotItem, IEquationOfState
    {
        /// <summary>
        /// Molar mass of this species.
        /// </summary>
        [ObjectID(488)]
        new float MolarMass { get; set; }

        /// <summary>
        /// Device programmable.
        /// </summary>
        [ObjectID(289)]
        float IdealGrossHV { get; set; }

        /// <summary>
        /// Device programmable.
        /// </summary>
        [ObjectID(290)]
        float IdealNetHV { get; set; }

        /// <summary>
        /// Gas Correction factor at base pressure and base temperature.
        /// </summary>
        [ObjectID(286)]
        float ZFactor { get; set; }

        /// <summary>
        /// Liquifiable volume of this species at stated base temperature.
        /// </summary>
        [ObjectID(296)]
        float GPM { get; set; }

        /// <summary>
        /// Zero temperature heating value at base conditions in KBtu per mole.
        /// </summary>
        [ObjectID(489)]
        float GrossBTU { get; set; }

        /// <summary>
        /// Zero temperature heating value at base conditions in Btu per mole.
        /// </summary>
        [ObjectID(490)]
        float NetBTU { get; set; }

        /// <summary>
        /// Idea specific gravity at stipulated base conditions.
        /// </summary>
        [ObjectID(287)]
        float IdealGasRelativeDensity { get; set; }

        /// <summary>
        /// User entered term for custom gas properties.
        /// </summary>
        [ObjectID(1073741824)]
        float Constant1 { get; set; }

        /// <summary>
        /// User entered term for custom gas properties.
        /// </summary>
        [ObjectID(1073741825)]
        float Constant2 { get; set; }

        /// <summary>
        /// User entered term for custom gas properties.
        /// </summary>
        [ObjectID(1073741826)]
        float Constant3 { get; set; }

        /// <summary>
        /// User entered term for custom gas properties.
        /// </summary>
        [ObjectID(1073741827)]
        float Constant4 { get; set; }

    } //interface IMoleComponentDictionaryItem

} //namespace Mibedor.Devices
