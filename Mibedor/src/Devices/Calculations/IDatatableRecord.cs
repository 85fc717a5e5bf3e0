
/*
 * Defines the read-only component row that both result classes index in step with the
 * mole-fraction array. The GPA path reads molar mass, gas and liquid densities, dry BTU values and
 * gallons per 1000 scf. The ISO path reads the ISO molar mass, summation factors, per-temperature
 * superior CVs and hydrogen atoms. Several ObjectID values here reappear on the result wrappers'
 * outputs.
 */
namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        /// <summary>
        /// Read-only view of one component row, used by the GPA and ISO calculations and by the
        /// compressibility call.
        /// </summary>
        public interface IDatatableRecord
        {
            string Name { get; }
            /// <summary>
            /// The GPA GPM loop switches on CmpID to zero methane, nitrogen and carbon dioxide,
            /// while the GPA group sums and water lookup compare AGA8CmpCode with the enum cast to
            /// byte instead.
            /// </summary>
            edbGlobalComponentID CmpID { get; }

            [ObjectID(740)]
            float MolarMass { get; }
            [ObjectID(736)]
            float ReidVapor { get; }
            [ObjectID(732)]
            float RelDensGas { get; }
            /// <summary>
            /// ID 733 appears again on DensLiquid and on the real liquid relative density outputs.
            /// </summary>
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
            /// <summary>
            /// ISO molar mass, densities and mass-based CVs read only this column, never MolarMass.
            /// </summary>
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
            /// <summary>
            /// The ISO inferior CV takes half of this as moles of water formed per mole of
            /// component, so a value of 0 makes that component's net CV equal its gross CV.
            /// </summary>
            [ObjectID(788)]
            float HydrogenAtoms { get; }
            [ObjectID(789)]
            byte USCompCode { get; }
            [ObjectID(790)]
            byte UKCompCode { get; }
            [ObjectID(791)]
            byte AGA8CmpCode { get; }
            /// <summary>
            /// Declared here, but the implementing record never fills it.
            /// </summary>
            string CompAbriv { get; }
        }

    }
}
