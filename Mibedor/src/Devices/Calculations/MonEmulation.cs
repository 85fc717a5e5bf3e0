/*
 * Names the column positions of the component DataTable, so readers index rows by Field instead of
 * raw numbers. Each value must equal the position of the matching column added in
 * _createDataTable.
 */
namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        public enum Field : int
        {
            Name = 0,
            CompAbriviation = 1,
            MoleWeight = 2,
            ReidVapor = 3,
            RelDensGas = 4,
            RelDensLig = 5,
            Lbs_Gal = 6,
            Gal_1000scf = 7,
            GrossDryBTU = 8,
            NetDryBTU = 9,
            HVSup_MJ_m3 = 10,
            HVInf_MJ_m3 = 11,
            HvSup_MJ_kg = 12,
            HVInf_MJ_kg = 13,
            /// <summary>
            /// Points at "Relative Density Liquid 1", which DatatableRecord exposes as DensLiquid.
            /// </summary>
            RelDensLiquid = 14,
            CarbonWeight = 15,
            GrossDryBTU_lb = 16,
            ISOMolarMass = 17,
            ISOSumFactorAt_0C = 18,
            ISOSumFactorAt_15C = 19,
            ISOSumFactorAt_15_55C = 20,
            ISOSumFactorAt_20C = 21,
            ISOCVSup_kJ_mol_At_0C = 22,
            ISOCVSup_kJ_mol_At_15C = 23,
            ISOCVSup_kJ_mol_At_15_55C = 24,
            ISOCVSup_kJ_mol_At_20C = 25,
            ISOCVSup_kJ_mol_At_25C = 26,
            HydrogenAtoms = 27,
            USCompCode = 28,
            UKCompCode = 29,
            AGA8CmpCode = 30,
            SplitCode = 31,

        }
    }
}
