namespace Mibedor.Devices
{
    /// <summary>
    /// Pivot item that combines ISO, GPA, and AGA basis classes; theoretically this is used by GasLink.
    /// </summary>
    /// <remarks>
    /// Component host.
    /// </remarks>
    public interface IPivotItemFlex : IPivotItem
    {
        /// <summary>
        /// Position of this item in its table; has no ObjectID, so it is not mapped to a device
        /// field.
        /// </summary>
        int TableIndex { get; set; }

        /// <summary>
        /// COMPUTED in Mass units.
        /// </summary>
        [ObjectID(488)] float MolarMass { get; }

        /// <summary>
        /// Reid Vapor Pressure of component.
        /// </summary>
        [ObjectID(736)] float ReidVapor { get; }

        /// <summary>
        /// All values below are get-only and derived, so they cannot be set through this interface.
        /// </summary>
        [ObjectID(732)] float RelDensGas { get; }

        [ObjectID(733)] float RelDensLig { get; }

        /// <summary>
        /// Has no ObjectID, so it is not mapped to a device field.
        /// </summary>
        float Lbs_Gal { get; }

        [ObjectID(726)] float Gal_1000scf { get; }

        [ObjectID(720)] float GrossDryBTU { get; }

        [ObjectID(723)] float NetDryBTU { get; }

        [ObjectID(772)] float HVSup_MJ_m3 { get; }

        [ObjectID(773)] float HVInf_MJ_m3 { get; }

        [ObjectID(774)] float HVSup_MJ_kg { get; }

        [ObjectID(775)] float HVInf_MJ_kg { get; }

        /// <summary>
        /// Shares object ID 733 with RelDensLig, so both read the same device field.
        /// </summary>
        [ObjectID(733)] float DensLiquid { get; }

        /// <summary>
        /// Mass of carbon atoms in one mole.
        /// </summary>
        [ObjectID(776)] float CarbonWeight { get; }

        [ObjectID(777)] float GrossDryBTU_lb { get; }

        /// <summary>
        /// ISO basis molar mass, kept apart from MolarMass, which is given in mass units.
        /// </summary>
        [ObjectID(778)] float ISOMolarMass { get; }

        [ObjectID(779)] float ISOSumFactorAt_0C { get; }

        [ObjectID(780)] float ISOSumFactorAt_15C { get; }

        /// <summary>
        /// The suffix _15_55C reads as 15.55 °C, since a decimal point cannot appear in a member
        /// name.
        /// </summary>
        [ObjectID(781)] float ISOSumFactorAt_15_55C { get; }

        [ObjectID(782)] float ISOSumFactorAt_20C { get; }

        [ObjectID(783)] float ISOCVSup_kJ_mol_At_0C { get; }

        [ObjectID(784)] float ISOCVSup_kJ_mol_At_15C { get; }

        [ObjectID(785)] float ISOCVSup_kJ_mol_At_15_55C { get; }

        [ObjectID(786)] float ISOCVSup_kJ_mol_At_20C { get; }

        [ObjectID(787)] float ISOCVSup_kJ_mol_At_25C { get; }

        [ObjectID(788)] float HydrogenAtoms { get; }

        /// <summary>
        /// USCompCode, UKCompCode and AGA8CmpCode are byte codes, so each code must lie between 0
        /// and 255.
        /// </summary>
        [ObjectID(789)] byte USCompCode { get; }

        [ObjectID(790)] byte UKCompCode { get; }

        [ObjectID(791)] byte AGA8CmpCode { get; }

        /// <summary>
        /// Has no ObjectID, so it is not mapped to a device field.
        /// </summary>
        string CompAbriv { get; }

    } //interface IPivotItemFlex

} //namespace Mibedor.Devices
