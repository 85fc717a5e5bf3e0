/*
 * Declares the read-only properties of one component, which is both a pivot item and a device
 * object: molar mass, vapor and density figures, heating values in several units, ISO summation
 * factors and calorific values at fixed reference temperatures, equation-of-state constants, and
 * single-byte component codes for three standards. Most members carry an ObjectID tag. Lbs_Gal,
 * CriticalT, CriticalP, A, B, K and TableIndex carry none, and TableIndex is the only settable
 * member.
 */
namespace Mibedor.Devices
{
    public interface IComponentProperty : IPivotItem, IDeviceObject
    {
        int TableIndex { get; set; }

        [ObjectID(740)]
        float MolarMass { get; }

        [ObjectID(736)]
        float ReidVapor { get; }

        [ObjectID(732)]
        float RelDensGas { get; }

        [ObjectID(733)]
        float RelDensLig { get; }

        float Lbs_Gal { get; }

        [ObjectID(726)]
        float Gal_1000scf { get; }



        [ObjectID(720)]
        float GrossDryBTU { get; }

        [ObjectID(723)]
        float NetDryBTU { get; }



        [ObjectID(772)]
        float HVSup_MJ_m3 { get; }

        [ObjectID(773)]
        float HVInf_MJ_m3 { get; }

        [ObjectID(774)]
        float HVSup_MJ_kg { get; }

        [ObjectID(775)]
        float HVInf_MJ_kg { get; }

        [ObjectID(733)]
        float DensLiquid { get; }

        [ObjectID(776)]
        float CarbonWeight { get; }

        [ObjectID(777)]
        float GrossDryBTU_lb { get; }



        [ObjectID(778)]
        float ISOMolarMass { get; }

        [ObjectID(779)]
        float ISOSumFactorAt_0C { get; }

        [ObjectID(780)]
        float ISOSumFactorAt_15C { get; }

        [ObjectID(781)]
        float ISOSumFactorAt_15_55C { get; }

        [ObjectID(782)]
        float ISOSumFactorAt_20C { get; }

        [ObjectID(783)]
        float ISOCVSup_kJ_mol_At_0C { get; }

        [ObjectID(784)]
        float ISOCVSup_kJ_mol_At_15C { get; }

        [ObjectID(785)]
        float ISOCVSup_kJ_mol_At_15_55C { get; }

        [ObjectID(786)]
        float ISOCVSup_kJ_mol_At_20C { get; }

        [ObjectID(787)]
        float ISOCVSup_kJ_mol_At_25C { get; }



        [ObjectID(788)]
        float HydrogenAtoms { get; }

        /// <summary>
        /// CriticalT, CriticalP, A, B and K mirror the members of IEquationOfState, but here they
        /// are read-only, and CriticalT and CriticalP are float rather than double.
        /// </summary>
        float CriticalT { get; }

        float CriticalP { get; }

        double A { get; }

        double B { get; }

        double K { get; }



        [ObjectID(789)]
        byte USCompCode { get; }

        [ObjectID(790)]
        byte UKCompCode { get; }

        [ObjectID(791)]
        byte AGA8CmpCode { get; }
    }
}
