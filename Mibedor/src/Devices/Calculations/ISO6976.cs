/*
 * Computes the compression factor, heating values, densities and Wobbe indices of a gas mixture
 * from mole fractions, using a per-component constants table that is built on first use. Calculate
 * drives the work. It sums mole-fraction-weighted table values through private helpers chosen by
 * temperature code: summation factors at the metering temperature, gross values and water latent
 * heat at the combustion temperature, and molar mass with no temperature at all. It then turns
 * those sums into volumes and densities using the gas constant, the metering pressure and a kelvin
 * temperature. The static DataTable is the only shared state. GetName, GetSingle, GetByte and
 * Calculate each build it when it is still null, and the private helpers read it with no check of
 * their own. Calculate writes Results field by field, and later fields read earlier ones, so the
 * order of its assignments matters.
 */
using System;
using System.Data;

namespace Mibedor.Devices.Calculations
{
    /// <summary>
    /// Static calculator for gas mixture properties. Every table lookup indexes rows by ComponentID
    /// and columns by Field, so the row order in _createDataTableMon must match the ComponentID
    /// declaration order, and the column order must match the Field declaration order. Inserting,
    /// removing or reordering any one of the three shifts every later lookup onto the wrong
    /// component or property without raising an error.
    /// </summary>
    sealed class ISO6976
    {
        /// <summary>
        /// Latent heat of vaporization of water per mole at each reference temperature, in kJ/mol.
        /// _ISOCVn multiplies it by the moles of water formed. The Water row also repeats these
        /// values in its five CV columns.
        /// </summary>
        public const float EnthOfVapor_At0C = 45.064f;
        /// <summary>
        /// Compression factors of dry air at each metering temperature. Calculate reads them
        /// through _ISOTcodeToZAir to build Zair. There is no entry for 25 C.
        /// </summary>
        public const float ZAir_At0C = 0.999419f;
        /// <summary>
        /// Read by _ISOCVn_At15C and stored in the Water row's 15 C CV column. For ethane at 15 C
        /// there are 6 hydrogen atoms, so 6/2 * 44.431 = 133.293 kJ/mol comes off the gross
        /// 1562.14, leaving 1428.847 kJ/mol.
        /// </summary>
        public const float EnthOfVapor_At15C = 44.431f;
        /// <summary>
        /// Returned by _ISOTcodeToZAir for TemperatureCode_15C. When metering and combustion
        /// pressures are equal, Zair is exactly 0.999595. With metering at twice the combustion
        /// pressure it becomes 1 - 2*(1 - 0.999595) = 0.99919.
        /// </summary>
        public const float ZAir_At15C = 0.999595f;
        /// <summary>
        /// Reached only for TemperatureCode_15_55C, through _ISOCVn_At15_55C, _ISOTcodeToEnthalpy
        /// and the Water row. Methane at this code: 891.46 - 2*44.408 = 802.644 kJ/mol net.
        /// </summary>
        public const float EnthOfVapor_At15_55C = 44.408f;
        /// <summary>
        /// Used together with the 288.7 K value from _ISOTcodeToKelvins when the metering code is
        /// TemperatureCode_15_55C.
        /// </summary>
        public const float ZAir_At15_55C = 0.999601f;
        /// <summary>
        /// Methane with 20 C combustion: 891.05 - 2*44.222 = 802.606 kJ/mol net.
        /// </summary>
        public const float EnthOfVapor_At20C = 44.222f;
        /// <summary>
        /// The last of the four air Z constants. _ISOTcodeToZAir has no branch that returns a 25 C
        /// value.
        /// </summary>
        public const float ZAir_At20C = 0.999645f;
        /// <summary>
        /// Only the heating-value paths reach 25 C. _ISOCVg_At25C and _ISOCVn_At25C have a 25 C
        /// branch, while the sum and air Z lookups fall to 0 for it. Methane at 25 C: 890.58 -
        /// 2*44.013 = 802.554 kJ/mol net.
        /// </summary>
        public const float EnthOfVapor_At25C = 44.013f;
        /// <summary>
        /// Molar mass of dry air in g/mol. It is the divisor for ideal relative density, and the
        /// Air row reuses it for both of its molar mass columns.
        /// </summary>
        public const float MolarMassDryAir = 28.96546f;
        /// <summary>
        /// Molar gas constant in J/(mol*K). Divided by a pressure in kPa, it gives molar volumes in
        /// dm3/mol.
        /// </summary>
        public const float RGas = 8.314462f;
        /// <summary>
        /// Built lazily by the first public call and then reused. The private _ISO* helpers read it
        /// directly and assume it is already set.
        /// </summary>
        static DataTable isoDt = null;

        /// <summary>
        /// Each value is the row index of that component in the table. The last member, Water, also
        /// fixes MaxTableItems.
        /// </summary>
        public enum ComponentID : int
        {
	        /// <summary>
	        /// Value 0, so the first Rows.Add in _createDataTableMon has to be the Acetylene row.
	        /// </summary>
	        Acetylene,
	        /// <summary>
	        /// Value 1. Its row passes only a molar mass into Calculate, so air in a mix just
	        /// dilutes the other components.
	        /// </summary>
	        Air,
	        Argon,
	        Ammonia,
	        Benzene,
	        Butanes,
	        Butene_1,
	        Butenes,
	        _1_2_Butadiene,
	        _1_3_Butadiene,
	        /// <summary>
	        /// Value 10. The row it selects repeats every value of the Propane row (value 77), so
	        /// both IDs give identical results in Calculate and identical values from GetSingle and
	        /// GetByte.
	        /// </summary>
	        C3Plus,
	        /// <summary>
	        /// Value 11. Its row repeats the values of n_Butane (value 56).
	        /// </summary>
	        C4Plus,
	        /// <summary>
	        /// Value 12. Its row repeats the values of Butene_1 (value 6).
	        /// </summary>
	        C4Equ1 ,
	        /// <summary>
	        /// Value 13. Its row repeats the values of n_Pentane (value 64).
	        /// </summary>
	        C5Plus,
	        C6Plus_47_35_17,
	        C6Plus_50_50,
	        C6Plus_GPA_2261_99,
	        C6Plus_57_28_14,
	        /// <summary>
	        /// Value 18. Its row has zero summation factors and zero gross values, with a molar
	        /// mass of 86.17536.
	        /// </summary>
	        C6Plus_User_Def,
	        CarbonMonoxide,
	        CarbonDioxide,
	        CIS_2_Butene,
	        COS,
	        CS2,
	        Cyclohexane,
	        Cyclopentane,
	        Diisobutyl,
	        _2_3_Dimethbutane,
	        _2_2_Dimethpentae,
	        _2_4_Dimethpentae,
	        _3_3_Dimethpentae,
	        Ethane,
	        EthylAlcohol,
	        Ethylbenzene,
	        Ethylene,
	        EthyleneOxide,
	        _3_Ethylpentane,
	        H2S,
	        HCL,
	        /// <summary>
	        /// Value 39. Its row carries the negative summation factor -0.01.
	        /// </summary>
	        Helium,
	        /// <summary>
	        /// Value 40. Like Helium, its row has a summation factor of -0.01, but it also has
	        /// gross values and two hydrogen atoms.
	        /// </summary>
	        Hydrogen,
	        Hydrogen_Cyanide,
	        i_Butane,
	        i_Butene,
	        i_Pentane,
	        i_Propylbenzene,
	        i_Octane,
	        /// <summary>
	        /// Value 47, the row behind the methane worked examples in Calculate.
	        /// </summary>
	        Methane,
	        MethylAlcohol,
	        Methylcyclo_C5,
	        Methylcyclo_C6,
	        _2_Methylhexane,
	        _3_Methylhexane,
	        _2_Methylpentane,
	        _3_Methylpentane,
	        m_Xylene,
	        n_Butane,
	        n_Decane,
	        n_Dodedcane,
	        n_Heptane,
	        n_Hexane,
	        n_Nonane,
	        n_Octane,
	        n_Pentadecane,
	        n_Pentane,
	        n_Tetradecane,
	        n_Tridecane,
	        n_Undecane,
	        Neohexane,
	        Neopentane,
	        /// <summary>
	        /// Value 70. Its row adds a summation factor but no heating value.
	        /// </summary>
	        Nitrogen,
	        NO2,
	        NO,
	        N2O,
	        o_Xylene,
	        Oxygen,
	        _1_Pentene,
	        Propane,
	        Propadiene,
	        Propylene,
	        Propyne,
	        p_Xylene,
	        SulfurDioxide,
	        Styrene,
	        Toluene,
	        Trans_2_Butene,
	        Triptane,
	        /// <summary>
	        /// Value 87, which gives MaxTableItems = 88. A member appended after Water is not
	        /// counted, because MaxTableItems is tied to Water.
	        /// </summary>
	        Water
        }

        /// <summary>
        /// Each value is a column index into the table. The trailing comments give the CLR type
        /// stored in that column, and GetSingle, GetByte and the helpers unbox with exactly that
        /// type, so the cast has to match the column.
        /// </summary>
        public enum Field : int
        {
            /// <summary>
            /// Column 0 and the only string column. GetName is the one reader; calling GetSingle or
            /// GetByte on it fails the unboxing cast.
            /// </summary>
            Name,
            /// <summary>
            /// Columns 1 to 15, MoleWeight through GrossDryBTU_lb, are reachable only through
            /// GetSingle. No step of Calculate reads them.
            /// </summary>
            MoleWeight,         //SinglePrecision
            ReidVapor,          //SinglePrecision
            RelDensGas,         //SinglePrecision
            RelDensLig,         //SinglePrecision
            Lbs_Gal,            //SinglePrecision
            Gal_1000scf,        //SinglePrecision
            GrossDryBTU,        //SinglePrecision
            NetDryBTU,          //SinglePrecision
            HVSup_MJ_m3,        //SinglePrecision
            HVInf_MJ_m3,        //SinglePrecision
            HvSup_MJ_kg,        //SinglePrecision
            HVInf_MJ_kg,        //SinglePrecision
            RelDensLiquid,      //SinglePrecision
            CarbonWeight,       //SinglePrecision
            GrossDryBTU_lb,     //SinglePrecision
            /// <summary>
            /// Column 16, the molar mass Calculate uses. It can differ from MoleWeight in the last
            /// digits: methane has 16.0425 there and 16.04246 here, and CS2 has 76.14 against
            /// 76.1407.
            /// </summary>
            ISOMolarMass,       //SinglePrecision
            /// <summary>
            /// Columns 17 to 20 hold the summation factors, and _ISOSum picks one of them by
            /// metering code. There is no 25 C column, so four helpers cover all of them.
            /// </summary>
            ISOSumFactorAt_0C,  //SinglePrecision
            ISOSumFactorAt_15C, //SinglePrecision
            ISOSumFactorAt_15_55C, //SinglePrecision
            ISOSumFactorAt_20C, //SinglePrecision
            /// <summary>
            /// Columns 21 to 25 hold gross molar heating values in kJ/mol, picked by combustion
            /// code. Rows with no heating value hold 0 in all five.
            /// </summary>
            ISOCVSup_kJ_mol_At_0C,  //SinglePrecision
            ISOCVSup_kJ_mol_At_15C,  //SinglePrecision
            ISOCVSup_kJ_mol_At_15_55C,  //SinglePrecision
            ISOCVSup_kJ_mol_At_20C,  //SinglePrecision
            ISOCVSup_kJ_mol_At_25C,  //SinglePrecision
            /// <summary>
            /// Column 26, stored as float although every row gives a whole number. _ISOCVn divides
            /// it by 2 in float arithmetic, so an odd count such as HCN's 1 gives 0.5 mole of water
            /// rather than 0.
            /// </summary>
            HydrogenAtoms,      //SinglePrecision
            /// <summary>
            /// Columns 27 to 29 are bytes, read only through GetByte. Calculate does not use them.
            /// </summary>
            USCompCode,         //Byte
            UKCompCode,         //Byte
            AGA8CmpCode         //Byte
        }

        /// <summary>
        /// Picks the reference temperature used for sums, enthalpies, kelvins and air compression
        /// factors. 25C has gross and net values but no sum factor or air compression factor.
        /// </summary>
        public enum TemperatureCode: int
        {
            /// <summary>
            /// Value 0. Selects column 17 for the sum, column 21 for gross, 273.15 K, ZAir_At0C and
            /// EnthOfVapor_At0C.
            /// </summary>
            TemperatureCode_0C,
            /// <summary>
            /// Value 1. Selects columns 18 and 22, 288.15 K, ZAir_At15C and EnthOfVapor_At15C.
            /// Calculate's worked methane example uses this code.
            /// </summary>
            TemperatureCode_15C,
            /// <summary>
            /// Value 2. Selects columns 19 and 23, 288.7 K, ZAir_At15_55C and EnthOfVapor_At15_55C.
            /// </summary>
            TemperatureCode_15_55C,
            /// <summary>
            /// Value 3. Selects columns 20 and 24, 293.15 K, ZAir_At20C and EnthOfVapor_At20C.
            /// </summary>
            TemperatureCode_20C,
            /// <summary>
            /// Value 4, fully handled as CombustionTCode. As MeteringTCode it gives a sum of 0 and
            /// air Z of 0, but the kelvin value is still 298.15, so V0 stays finite. At 101.325 kPa
            /// that V0 is 8.314462*298.15/101.325 = 24.466 dm3/mol.
            /// </summary>
            TemperatureCode_25C
        }

        /// <summary>
        /// One component of a mixture. MoleFrac is a fraction, not a percent. PivotID picks the
        /// table row.
        /// </summary>
        public struct ComponentData
        {
            /// <summary>
            /// Every table value the helpers read for this entry is multiplied by it. Nothing
            /// checks that it lies in 0..1 or that the fractions add up to 1. Passing 90 instead of
            /// 0.9 scales molar mass and gross by 100, leaving the per-mass values unchanged, but
            /// scales Z's squared-sum term by 10000.
            /// </summary>
            public float MoleFrac;
            /// <summary>
            /// Cast to int and used directly as the row index. A value outside 0..87, which an int
            /// cast can produce, makes the Rows indexer throw.
            /// </summary>
            public ComponentID PivotID;

            /// <summary>
            /// Sets only the two fields. default(ComponentData) has fraction 0 and Acetylene, and
            /// it adds nothing to any sum because every term is multiplied by 0.
            /// </summary>
            public ComponentData(float mFrac, ComponentID id)
            {
                MoleFrac = mFrac;
                PivotID = id;
            }
        }

        /// <summary>
        /// Pressures are in kPa. Metering conditions drive Z and the volumes; combustion conditions
        /// drive the heating values.
        /// </summary>
        public struct Config
        {
            /// <summary>
            /// Read in one place only, as the divisor of the Zair pressure ratio. If it is left 0,
            /// as in a default Config, that ratio becomes infinite or NaN.
            /// </summary>
            public float          CombustionKpa;
            /// <summary>
            /// Used by Z, V0, MolarVolume and Zair. A value of 0 gives Z = 1 but an infinite V0,
            /// which turns every per-volume heating value and density into 0.
            /// </summary>
            public float          MeteringKpa;
            /// <summary>
            /// Selects the gross column and the latent-heat constant, so both parts of the net
            /// value refer to one temperature. All five codes are handled.
            /// </summary>
            public TemperatureCode CombustionTCode;
            /// <summary>
            /// Selects the summation factor, the kelvin temperature and air Z. For 25C, Z is 1 and
            /// air Z is 0.
            /// </summary>
            public TemperatureCode MeteringTCode;
        }

        /// <summary>
        /// Output bag filled in place by Calculate; the caller owns the instance. V0 and
        /// MolarVolume are in dm3/mol, so dividing kJ/mol by them gives MJ/m3.
        /// </summary>
        public class Results
        {
            /// <summary>
            /// Dimensionless, at metering conditions. Nothing clamps it. Pure n-Pentadecane at 15 C
            /// and 101.325 kPa gives 1 - 0.9849^2 = 0.02997, and at 400 kPa the result is below
            /// zero.
            /// </summary>
            public float CompressionFactorZ;
            /// <summary>
            /// kJ/mol at the combustion temperature. Every later heating value in Results is
            /// derived from it.
            /// </summary>
            public float Molar_GrossCalorificValue;
            /// <summary>
            /// kJ/mol. It is the gross value minus the latent heat of the water formed, so for rows
            /// without hydrogen it equals gross.
            /// </summary>
            public float Molar_NetCalorificValue;
            /// <summary>
            /// MJ/kg, gross per mole divided by MolarMass.
            /// </summary>
            public float Mass_GrossCalorificValue;
            /// <summary>
            /// g/mol. It is the same whatever temperature codes are chosen.
            /// </summary>
            public float MolarMass;
            /// <summary>
            /// MJ/kg. For the 0.9 methane / 0.1 ethane mix at 15 C: 865.268 / 17.445 = 49.60.
            /// </summary>
            public float Mass_NetCalorificValue;
            /// <summary>
            /// MJ/m3 on an ideal-gas basis at metering conditions.
            /// </summary>
            public float Volume_GrossCalorificValue;
            /// <summary>
            /// dm3/mol. At 0 C and 101.325 kPa: 8.314462*273.15/101.325 = 22.414.
            /// </summary>
            public float V0;
            /// <summary>
            /// MJ/m3, net per ideal molar volume.
            /// </summary>
            public float Volume_NetCalorificValue;
            /// <summary>
            /// MJ/m3, gross divided by the real molar volume, so it equals the ideal value divided
            /// by Z.
            /// </summary>
            public float RealGas_GrossCalorificValue;
            /// <summary>
            /// dm3/mol, Z times V0. For methane at 15 C: 0.998018 * 23.645 = 23.598.
            /// </summary>
            public float MolarVolume;
            /// <summary>
            /// MJ/m3, net divided by the real molar volume.
            /// </summary>
            public float RealGas_NetCalorificValue;
            /// <summary>
            /// Dimensionless, MolarMass divided by MolarMassDryAir.
            /// </summary>
            public float IdealGas_RelativeDensity;
            /// <summary>
            /// g per dm3, which is the same number as kg/m3.
            /// </summary>
            public float IdealGas_Density;
            /// <summary>
            /// MJ/m3, ideal volume gross divided by the square root of ideal relative density.
            /// </summary>
            public float IdealGas_GrossWobbeIndex;
            /// <summary>
            /// MJ/m3, the net counterpart of the ideal gross Wobbe index.
            /// </summary>
            public float IdealGas_NetWobbeIndex;
            /// <summary>
            /// Dimensionless. It depends on Zair, so it also depends on CombustionKpa.
            /// </summary>
            public float RealGas_RelativeDensity;
            /// <summary>
            /// Dimensionless. It is derived from ZAir of the metering code and the ratio of the two
            /// pressures.
            /// </summary>
            public float Zair;
            /// <summary>
            /// kg/m3, ideal density divided by Z.
            /// </summary>
            public float RealGas_Density;
            /// <summary>
            /// MJ/m3. For methane at 15 C with equal pressures: 37.779 / sqrt(0.554725) = 50.72.
            /// </summary>
            public float RealGas_GrossWobbeIndex;
            /// <summary>
            /// MJ/m3, real net divided by the same square root as the gross Wobbe index.
            /// </summary>
            public float RealGas_NetWobbeIndex;
        }

        /// <summary>
        /// cmpCode is a row index, usually a cast ComponentID. A value outside 0..MaxTableItems-1
        /// throws.
        /// </summary>
        public static string GetName(int cmpCode)
        {
            // The null check has no lock, so two threads making the first call together can each
            // build a table. Whichever assignment lands last stays in isoDt.
            if (isoDt == null) isoDt = _createDataTableMon();

            // The row's Name value is unboxed straight to string. For example,
            // GetName((int)ComponentID.Methane) returns "Methane".
            return (string)isoDt.Rows[cmpCode][(int)Field.Name];
        }

        /// <summary>
        /// Only valid for the float columns, MoleWeight through HydrogenAtoms. Asking for a byte
        /// column fails the unboxing cast.
        /// </summary>
        public static float GetSingle(int cmpCode, Field col)
        {
            // Same lazy build as GetName, so GetSingle works before Calculate has ever run.
            if (isoDt == null) isoDt = _createDataTableMon();

            // The boxed value is unboxed straight to float. For Field.HydrogenAtoms it returns a
            // whole number as a float: 4 for methane and 1 for HCN.
            return (float)isoDt.Rows[cmpCode][(int)col];
        }

        /// <summary>
        /// Only valid for the byte columns USCompCode, UKCompCode and AGA8CmpCode. The value 255
        /// appears in rows that have no such code.
        /// </summary>
        public static byte GetByte(int cmpCode, Field col)
        {
            // Same lazy build as the other public readers.
            if (isoDt == null) isoDt = _createDataTableMon();

            // Example: GetByte((int)ComponentID.Methane, Field.AGA8CmpCode) returns 0, while the
            // Ammonia row gives 255 for the same column.
            return (byte)isoDt.Rows[cmpCode][(int)col];
        }

        /// <summary>
        /// Row count of the table. It relies on Water being the last enum member and the last row
        /// added.
        /// </summary>
        public static int MaxTableItems
        {
            get
            {
                // Water is 87, so this returns 88. It does not count the table's rows, so it stays
                // correct only while the table has exactly one row per member.
                return (int)ComponentID.Water + 1;
            }
        }

        /// <summary>
        /// Fills hRes from the first count entries of data. count must not exceed data.Length. Mole
        /// fractions are used exactly as given: they are not normalized, and a repeated component
        /// just adds its share again. With count 0 or all-inert rows, MolarMass is 0, so the mass
        /// values and relative-density Wobbe indices become NaN or infinity instead of throwing.
        /// Worked example, pure methane (fraction 1) at 15 C and 101.325 kPa for both metering and
        /// combustion: sum 0.04452, Z = 1 - 0.04452^2 = 0.998018, M = 16.04246, gross 891.51
        /// kJ/mol, net 802.65 kJ/mol, V0 = 23.645 dm3/mol, volume gross 37.70 MJ/m3, relative
        /// density 0.55385, ideal gross Wobbe 50.66 MJ/m3.
        /// </summary>
        public static void Calculate(ComponentData[] data, ushort count, Config hCfg, Results hRes)
        {
            // The table is built here so that the private sums below can index isoDt without a
            // null check.
            if (isoDt == null) isoDt = _createDataTableMon();

            // SingT is reused as scratch for four different quantities in turn: the summation
            // factor, the kelvin temperature, a square root and air Z. Each reuse depends on the
            // line before it having finished with the previous meaning.
            float SingT;
            float TKelvin;

            // The summation factor is taken at the metering temperature, not the combustion one.
            SingT = _ISOSum(data, count, hCfg.MeteringTCode);
            // Z = 1 - (p/101.325 kPa) * (sum of x*s)^2. Because the sum is squared, the negative
            // factors for helium and hydrogen lower it before squaring. Example: 0.04452^2 =
            // 0.001982, so Z = 0.998018 at 101.325 kPa.
            hRes.CompressionFactorZ = 1.0f - (hCfg.MeteringKpa / 101.325f) * (SingT * SingT);
            // Molar mass depends on neither temperature code, so it is summed once with no switch.
            // For the 0.9 methane / 0.1 ethane mix it is 17.445 g/mol.
            hRes.MolarMass = _ISOMolarMass(data, count);
            // Gross uses the combustion code, while the sum above used the metering code. Mix
            // example at 15 C: 0.9*891.51 + 0.1*1562.14 = 958.573 kJ/mol.
            hRes.Molar_GrossCalorificValue = _ISOCVg(data, count, hCfg.CombustionTCode);
            // Net heating value is gross minus the latent heat of the water formed. Example for
            // methane: 891.51 - (4/2)*44.431 = 802.65 kJ/mol.
            hRes.Molar_NetCalorificValue = hRes.Molar_GrossCalorificValue -
                _ISOCVn(data, count, hCfg.CombustionTCode);
            // kJ/mol divided by g/mol gives MJ/kg. Example: 891.51 / 16.04246 = 55.57.
            hRes.Mass_GrossCalorificValue = hRes.Molar_GrossCalorificValue / hRes.MolarMass;
            // Same division for net. Mix example: (958.573 - 93.305) / 17.445 = 49.60 MJ/kg.
            hRes.Mass_NetCalorificValue = hRes.Molar_NetCalorificValue / hRes.MolarMass;
            // From here on SingT holds the metering temperature in kelvin. It is 0 for an unknown
            // code, which makes V0 zero and the volume values infinite.
            SingT = _ISOTcodeToKelvins(hCfg.MeteringTCode);
            // Ideal molar volume in dm3/mol. Example: 8.314462 * 288.15 / 101.325 = 23.645.
            hRes.V0 = RGas * (SingT / hCfg.MeteringKpa);
            // kJ/mol divided by dm3/mol gives MJ/m3. Methane with both codes at 0 C and 101.325
            // kPa: 892.92 / 22.414 = 39.84.
            hRes.Volume_GrossCalorificValue = hRes.Molar_GrossCalorificValue / hRes.V0;
            // Methane at 15 C: 802.65 / 23.645 = 33.95 MJ/m3.
            hRes.Volume_NetCalorificValue = hRes.Molar_NetCalorificValue / hRes.V0;
            // The real-gas molar volume is the ideal one scaled by Z, so it shares V0's units.
            hRes.MolarVolume = hRes.CompressionFactorZ * RGas * (SingT / hCfg.MeteringKpa);
            // Dividing by Z*V0 equals the ideal volume value divided by Z. Methane at 15 C: 37.704
            // / 0.998018 = 37.779 MJ/m3.
            hRes.RealGas_GrossCalorificValue = hRes.Molar_GrossCalorificValue / hRes.MolarVolume;
            // Net counterpart of the line above, with the same MolarVolume divisor.
            hRes.RealGas_NetCalorificValue = hRes.Molar_NetCalorificValue / hRes.MolarVolume;
            // Ideal relative density is a ratio of molar masses. Example: 16.04246 / 28.96546 =
            // 0.55385.
            hRes.IdealGas_RelativeDensity = hRes.MolarMass / MolarMassDryAir;
            // g/mol over dm3/mol gives kg/m3. Methane at 15 C: 16.04246 / 23.645 = 0.6785.
            hRes.IdealGas_Density = hRes.MolarMass / hRes.V0;
            // The Wobbe index divides by the square root of relative density. Example:
            // sqrt(0.55385) = 0.74421, so 37.70 / 0.74421 = 50.66.
            SingT = (float)Math.Sqrt(hRes.IdealGas_RelativeDensity);
            // SingT is the square root of ideal relative density. For an all-inert mix with zero
            // molar mass it is 0, and the division gives infinity or NaN.
            hRes.IdealGas_GrossWobbeIndex = hRes.Volume_GrossCalorificValue / SingT;
            // Uses the same divisor as the gross Wobbe index, so SingT must not be reassigned
            // between these two lines.
            hRes.IdealGas_NetWobbeIndex = hRes.Volume_NetCalorificValue / SingT;
            // SingT now holds air Z at the metering temperature. At 25C it is 0.
            SingT = _ISOTcodeToZAir(hCfg.MeteringTCode);
            // Scales air non-ideality by the ratio MeteringKpa/CombustionKpa. When both pressures
            // are equal this is just the tabulated air Z. Example: 0.999595 at 15 C.
            hRes.Zair = 1.0f - ((hCfg.MeteringKpa / hCfg.CombustionKpa) * (1.0f - SingT));
            // Real relative density corrects both gas and air for non-ideality: d * Zair / Z.
            hRes.RealGas_RelativeDensity = hRes.IdealGas_RelativeDensity * hRes.Zair / hRes.CompressionFactorZ;
            // Uses Z only, with no air correction. Methane at 15 C: 0.6785 / 0.998018 = 0.6798
            // kg/m3.
            hRes.RealGas_Density = hRes.IdealGas_Density / hRes.CompressionFactorZ;
            // SingT now holds the square root of real relative density. Zero or a negative value
            // gives infinity or NaN.
            SingT = (float)Math.Sqrt(hRes.RealGas_RelativeDensity);
            // Uses the real-gas volume value and the real relative density, so both corrections
            // for non-ideality are included. For methane at 15 C with equal pressures: 37.779 /
            // 0.74480 = 50.72 MJ/m3.
            hRes.RealGas_GrossWobbeIndex = hRes.RealGas_GrossCalorificValue / SingT;
            // Net counterpart of the line above. It ends Calculate; nothing after it reads SingT.
            hRes.RealGas_NetWobbeIndex = hRes.RealGas_NetCalorificValue / SingT;
        }

        /// <summary>
        /// Builds the constants table once. The column order must follow Field, and the rows must
        /// follow ComponentID. Integer literals in the byte and float columns are converted to the
        /// column type when each row is added. A row containing a value outside a byte's range
        /// would throw at build time.
        /// </summary>
        private static DataTable _createDataTableMon()
        {
            // A new table is created on every call. Only the null checks in the public methods
            // decide whether this runs, normally once. The table name is not used by any lookup in
            // this class.
            DataTable tableMon = new DataTable("Flexdata");

            // One variable is reused. Each Add keeps the instance just created, so assigning Col a
            // new column afterwards does not touch the columns already added.
            DataColumn Col;
            // Column 0. The captions are display text; lookups in this class go by Field index.
            // The type must stay string, because GetName unboxes to string.
            Col = new DataColumn("Name", typeof(string));
            tableMon.Columns.Add(Col);

            // Column 1, Field.MoleWeight, read only through GetSingle.
            Col = new DataColumn("Mole Weight", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 2, Field.ReidVapor, read only through GetSingle.
            Col = new DataColumn("Reid Vapor", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 3, Field.RelDensGas, read only through GetSingle.
            Col = new DataColumn("Gas Relative Density", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 4, Field.RelDensLig, read only through GetSingle.
            Col = new DataColumn("Liquid Relative Density", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 5, Field.Lbs_Gal, read only through GetSingle.
            Col = new DataColumn("Lbs/Gal", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 6, Field.Gal_1000scf, read only through GetSingle.
            Col = new DataColumn("Gal/1000 scf", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 7, Field.GrossDryBTU, read only through GetSingle.
            Col = new DataColumn("Gross Dry BTU", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 8, Field.NetDryBTU, read only through GetSingle.
            Col = new DataColumn("Net Dry BTU", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 9, Field.HVSup_MJ_m3. It is a stored per-component value; Calculate computes
            // its own volume values instead of reading it.
            Col = new DataColumn("HV Sup. MJ/m3", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 10, Field.HVInf_MJ_m3, read only through GetSingle.
            Col = new DataColumn("HV Inf. MJ/m3", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 11, Field.HvSup_MJ_kg, read only through GetSingle.
            Col = new DataColumn("Hv Sup_MJ_kg", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 12, Field.HVInf_MJ_kg, read only through GetSingle.
            Col = new DataColumn("HV Inf_MJ_kg", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 13, Field.RelDensLiquid, read only through GetSingle.
            Col = new DataColumn("Relative Density Liquid 1", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 14, Field.CarbonWeight, read only through GetSingle.
            Col = new DataColumn("Carbon Weight", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 15, Field.GrossDryBTU_lb, the last column Calculate does not read.
            Col = new DataColumn("Gross Dry BTU/lb", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 16, Field.ISOMolarMass, read by _ISOMolarMass for every entry.
            Col = new DataColumn("ISO Molar Mass", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 17, read by _ISOSum_At0C.
            Col = new DataColumn("ISO Sum. factor At 0C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 18, read by _ISOSum_At15C.
            Col = new DataColumn("ISO Sum. factor At 15C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 19, read by _ISOSum_At15_55C.
            Col = new DataColumn("ISO Sum. factor At 15.55C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 20, read by _ISOSum_At20C. It is the last summation column; there is no 25 C
            // one.
            Col = new DataColumn("ISO Sum. factor At 20C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 21, read by _ISOCVg_At0C.
            Col = new DataColumn("ISO CV Sup. kJ/mol At 0C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 22, read by _ISOCVg_At15C.
            Col = new DataColumn("ISO CV Sup. kJ/mol At 15C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 23, read by _ISOCVg_At15_55C.
            Col = new DataColumn("ISO CV Sup. kJ/mol At 15.55C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 24, read by _ISOCVg_At20C.
            Col = new DataColumn("ISO CV Sup. kJ/mol At 20C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 25, read by _ISOCVg_At25C.
            Col = new DataColumn("ISO CV Sup. kJ/mol At 25C", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 26, Field.HydrogenAtoms. It is float, so every _ISOCVn helper can unbox it as
            // float, and the whole-number literals in the rows are converted on Add.
            Col = new DataColumn("Hydrogen Atoms", typeof(float));
            tableMon.Columns.Add(Col);

            // Column 27, the first byte column. A value above 255 in any row would make its Add
            // throw.
            Col = new DataColumn("US Component Code", typeof(byte));
            tableMon.Columns.Add(Col);

            // Column 28, a byte column read only through GetByte.
            Col = new DataColumn("UK Component Code", typeof(byte));
            tableMon.Columns.Add(Col);

            // Column 29 and the last one, for 30 columns in all. Each row array below must list 30
            // values in Field order.
            Col = new DataColumn("AGA8 Component Code", typeof(byte));
            tableMon.Columns.Add(Col);

            // Row 0. At 15 C, per unit mole fraction, it adds 0.0836 to the Z sum and 1301.37
            // kJ/mol gross. With 2 hydrogen atoms the latent term is 44.431, leaving 1256.939 net.
            // Pure, at 101.325 kPa, Z = 1 - 0.0836^2 = 0.993011.
            tableMon.Rows.Add(new Object[]{"Acetylene",
                                26.0373f,
                                0.0f,
                                0.899f,
                                0.42323f,
                                3.5286f,
                                0.1949f,
                                1477.7f,
                                1427.3f,
                                55.038f,
                                53.159f,
                                49.981f,
                                48.274f,
                                0.42521f,
                                24.0214f,
                                21488.0f,
                                26.03728f,
                                0.0936f,
                                0.0836f,
                                0.0833f,
                                0.0808f,
                                1301.86f,
                                1301.37f,
                                1301.35f,
                                1301.21f,
                                1301.05f,
                                2,
                                22,
                                122,
                                3});

            // Row 1. Columns 1 and 16 both use MolarMassDryAir, so a pure-air mix has
            // IdealGas_RelativeDensity exactly 1. Its sums, gross values and hydrogen atoms are
            // all 0, so Z stays 1, every heating value is 0, and RealGas_RelativeDensity equals
            // Zair.
            tableMon.Rows.Add(new Object[]{"Air",
                                MolarMassDryAir,
                                0.0f,
                                1.0f,
                                0.87606f,
                                7.3039f,
                                0.10475f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.87599f,
                                0.0f,
                                0.0f,
                                MolarMassDryAir,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                26,
                                126,
                                1});

            // Row 2. It adds 0.0273 to the 15 C sum and 39.948 g/mol to molar mass, but nothing to
            // gross or to the latent term. In a mix it therefore lowers heating values while
            // raising non-ideality.
            tableMon.Rows.Add(new Object[]{"Argon",
                                39.948f,
                                0.0f,
                                1.3792f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                39.948f,
                                0.0307f,
                                0.0273f,
                                0.0272f,
                                0.0262f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                46,
                                146,
                                20});

            // Row 3. At 15 C it gives 0.11 to the sum and 383.51 kJ/mol gross. Three hydrogen
            // atoms give 1.5 * 44.431 = 66.6465 of latent heat, leaving 316.864 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Ammonia",
                                17.0305f,
                                212.0f,
                                0.588f,
                                0.6173f,
                                5.1466f,
                                0.087401f,
                                435.41f,
                                359.83f,
                                16.22f,
                                13.401f,
                                22.519f,
                                18.605f,
                                0.61805f,
                                0.0f,
                                9680.0f,
                                17.03052f,
                                0.123f,
                                0.11f,
                                0.1096f,
                                0.1062f,
                                384.57f,
                                383.51f,
                                383.47f,
                                383.16f,
                                382.81f,
                                3,
                                255,
                                0,
                                255});

            // Row 4. At 15 C: sum 0.2527, gross 3302.9, and 6 hydrogen atoms give 133.293 of
            // latent heat, so 3169.607 kJ/mol net. Molar mass 78.11184.
            tableMon.Rows.Add(new Object[]{"Benzene",
                                78.1118f,
                                3.226f,
                                2.697f,
                                0.88444f,
                                7.3738f,
                                0.2798f,
                                3750.5f,
                                3599.3f,
                                139.69f,
                                134.05f,
                                42.284f,
                                40.578f,
                                0.88495f,
                                72.0642f,
                                18178.0f,
                                78.11184f,
                                0.2752f,
                                0.2527f,
                                0.252f,
                                0.246f,
                                3305.12f,
                                3302.9f,
                                3302.81f,
                                3302.16f,
                                3301.43f,
                                6,
                                255,
                                0,
                                14});

            // Row 5. At 15 C: sum 0.1781, gross 2875.17, and 10 hydrogen atoms give 222.155 of
            // latent heat, so 2653.015 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Butanes",
                                58.1222f,
                                62.105f,
                                2.0068f,
                                0.57351f,
                                4.7816f,
                                0.32117f,
                                3264.6f,
                                3012.4f,
                                121.6f,
                                112.2f,
                                49.467f,
                                45.645f,
                                0.57412f,
                                48.0428f,
                                21266.0f,
                                58.1222f,
                                0.1953f,
                                0.1781f,
                                0.1776f,
                                0.1729f,
                                2878.78f,
                                2875.17f,
                                2875.04f,
                                2873.98f,
                                2872.8f,
                                10,
                                33,
                                133,
                                11});

            // Row 6. Row 12 (C4=1) repeats every value here. At 15 C: sum 0.1776, gross 2718.71,
            // minus 4 * 44.431 = 177.724, giving 2540.986 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Butene-1",
                                56.1063f,
                                62.42f,
                                1.9372f,
                                0.60044f,
                                5.006f,
                                0.29603f,
                                3087.0f,
                                2885.7f,
                                114.98f,
                                107.46f,
                                48.456f,
                                45.286f,
                                0.60106f,
                                48.0428f,
                                20832.0f,
                                56.10632f,
                                0.1964f,
                                0.1776f,
                                0.177f,
                                0.1721f,
                                2721.57f,
                                2718.71f,
                                2718.6f,
                                2717.76f,
                                2716.82f,
                                8,
                                28,
                                128,
                                11});

            // Row 7. At 15 C: sum 0.1823, gross 2710.24, and 8 hydrogen atoms give 177.724, so
            // 2532.516 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Butenes",
                                56.1063f,
                                55.56f,
                                1.9372f,
                                0.60964f,
                                5.0827f,
                                0.29166f,
                                3077.4f,
                                2875.9f,
                                114.62f,
                                107.1f,
                                48.306f,
                                45.137f,
                                0.61024f,
                                48.0428f,
                                20767f,
                                56.10632f,
                                0.2019f,
                                0.1823f,
                                0.1816f,
                                0.1765f,
                                2713.1f,
                                2710.24f,
                                2710.14f,
                                2709.3f,
                                2708.35f,
                                8,
                                32,
                                132,
                                11});

            // Row 8. At 15 C: sum 0.1862, gross 2595.12, and 6 hydrogen atoms give 133.293, so
            // 2461.827 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"1,2-Butadiene",
                                54.0904f,
                                35.95f,
                                1.8676f,
                                0.65941f,
                                5.4976f,
                                0.25987f,
                                2946.8f,
                                2795.5f,
                                109.75f,
                                104.12f,
                                47.977f,
                                45.515f,
                                0.65998f,
                                48.0428f,
                                20626f,
                                54.09044f,
                                0.2063f,
                                0.1862f,
                                0.1855f,
                                0.1803f,
                                2597.15f,
                                2595.12f,
                                2595.05f,
                                2594.46f,
                                2593.79f,
                                6,
                                35,
                                135,
                                11});

            // Row 9. It shares molar mass 54.09044 and 6 hydrogen atoms with row 8, but at 15 C
            // its sum is 0.1739 and its gross 2542.11, giving 2408.817 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"1,3-Butadiene",
                                54.0904f,
                                59.44f,
                                1.8676f,
                                0.6267f,
                                5.2249f,
                                0.27344f,
                                2886.6f,
                                2735.3f,
                                107.51f,
                                101.88f,
                                46.997f,
                                44.536f,
                                0.62732f,
                                48.0428f,
                                20205f,
                                54.09044f,
                                0.1993f,
                                0.1739f,
                                0.1731f,
                                0.1673f,
                                2544.14f,
                                2542.11f,
                                2542.03f,
                                2541.44f,
                                2540.77f,
                                6,
                                34,
                                134,
                                11});

            // Row 10. Every value after the name equals the Propane row (row 77), including the
            // three codes. At 15 C: sum 0.1344, gross 2221.1, net 2221.1 - 177.724 = 2043.376.
            tableMon.Rows.Add(new Object[]{"C3+",
                                44.0956f,
                                188.62f,
                                1.5225f,
                                0.50719f,
                                4.2285f,
                                0.27543f,
                                2521.9f,
                                2320.4f,
                                93.934f,
                                86.42f,
                                50.369f,
                                46.34f,
                                0.50796f,
                                36.0321f,
                                21654f,
                                44.09562f,
                                0.1465f,
                                0.1344f,
                                0.134f,
                                0.1308f,
                                2224.03f,
                                2221.1f,
                                2220.99f,
                                2220.13f,
                                2219.17f,
                                8,
                                2,
                                102,
                                4});

            // Row 11. Every value after the name equals the n-Butane row (row 56). At 15 C: sum
            // 0.184, gross 2879.76, net 2657.605 kJ/mol.
            tableMon.Rows.Add(new Object[]{"C4+",
                                58.1222f,
                                51.567f,
                                2.0068f,
                                0.5842f,
                                4.8706f,
                                0.31518f,
                                3269.8f,
                                3018f,
                                121.79f,
                                112.4f,
                                49.546f,
                                45.726f,
                                0.58478f,
                                48.0428f,
                                21300.0f,
                                58.1222f,
                                0.2022f,
                                0.184f,
                                0.1834f,
                                0.1785f,
                                2883.35f,
                                2879.76f,
                                2879.63f,
                                2878.58f,
                                2877.4f,
                                10,
                                4,
                                104,
                                11});

            // Row 12. Every value after the name equals the Butene-1 row (row 6), so at 15 C it
            // gives the same 2540.986 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"C4=1",
                                56.1063f,
                                62.42f,
                                1.9372f,
                                0.60044f,
                                5.006f,
                                0.29603f,
                                3087f,
                                2885.7f,
                                114.98f,
                                107.46f,
                                48.456f,
                                45.286f,
                                0.60106f,
                                48.0428f,
                                20832f,
                                56.10632f,
                                0.1964f,
                                0.1776f,
                                0.177f,
                                0.1721f,
                                2721.57f,
                                2718.71f,
                                2718.6f,
                                2717.76f,
                                2716.82f,
                                8,
                                28,
                                128,
                                11});

            // Row 13. Every value after the name equals the n-Pentane row (row 64). At 15 C: sum
            // 0.2361, gross 3538.6, and 12 hydrogen atoms give 266.586, leaving 3272.014.
            tableMon.Rows.Add(new Object[]{"C5+",
                                72.1488f,
                                15.576f,
                                2.4911f,
                                0.63071f,
                                5.2584f,
                                0.3624f,
                                4018.0f,
                                3715.6f,
                                149.65f,
                                138.4f,
                                49.045f,
                                45.356f,
                                0.63119f,
                                60.0535f,
                                21085.0f,
                                72.14878f,
                                0.2586f,
                                0.2361f,
                                0.2354f,
                                0.2295f,
                                3542.91f,
                                3538.6f,
                                3538.45f,
                                3537.19f,
                                3535.77f,
                                12,
                                6,
                                106,
                                13});

            // Row 14. At 15 C: sum 0.3468, gross 4657.69, and 14 hydrogen atoms give 311.017, so
            // 4346.673 kJ/mol net. Molar mass 95.95582.
            tableMon.Rows.Add(new Object[]{"C6+ 47/35/17",
                                95.9558f,
                                3.0189f,
                                3.3131f,
                                0.67991f,
                                5.6685f,
                                0.44621f,
                                5288.7f,
                                4900.6f,
                                196.98f,
                                182.52f,
                                48.557f,
                                44.988f,
                                0.68034f,
                                80.439f,
                                20875f,
                                95.95582f,
                                0.3849f,
                                0.3468f,
                                0.3455f,
                                0.3355f,
                                4663.17f,
                                4657.69f,
                                4657.49f,
                                4655.88f,
                                4654.08f,
                                14,
                                8,
                                108,
                                14});

            // Row 15. At 15 C: sum 0.3335, gross 4527.71, net 4527.71 - 311.017 = 4216.693. Molar
            // mass 93.18865, the same as row 16.
            tableMon.Rows.Add(new Object[]{"C6+ 50/50/00",
                                93.1886f,
                                3.29f,
                                3.2176f,
                                0.67614f,
                                5.6371f,
                                0.43619f,
                                5141.1f,
                                4763.0f,
                                191.49f,
                                177.39f,
                                48.594f,
                                45.016f,
                                0.67658f,
                                78.0695f,
                                20891f,
                                93.18865f,
                                0.3697f,
                                0.3335f,
                                0.3322f,
                                0.3227f,
                                4533.06f,
                                4527.71f,
                                4527.52f,
                                4525.96f,
                                4524.19f,
                                14,
                                9,
                                109,
                                14});

            // Row 16. Nearly equal to row 15. At 15 C: sum 0.3336, gross 4527.7, net 4216.683
            // kJ/mol.
            tableMon.Rows.Add(new Object[]{"C6+ GPA 2261-99",
                                93.1887f,
                                3.5158f,
                                3.2176f,
                                0.67556f,
                                5.6323f,
                                0.43627f,
                                5141.1f,
                                4763.0f,
                                191.49f,
                                177.39f,
                                48.6f,
                                45.02f,
                                0.676f,
                                78.0696f,
                                20894f,
                                93.18865f,
                                0.3699f,
                                0.3336f,
                                0.3323f,
                                0.3228f,
                                4533.05f,
                                4527.7f,
                                4527.51f,
                                4525.94f,
                                4524.18f,
                                14,
                                10,
                                110,
                                14});

            // Row 17. At 15 C: sum 0.3384, gross 4574.76, and 14 hydrogen atoms give 311.017, so
            // 4263.743 kJ/mol net. Molar mass 94.19043.
            tableMon.Rows.Add(new Object[]{"C6+ 57/28/14",
                                94.1904f,
                                3.3739f,
                                3.2521f,
                                0.67704f,
                                5.6446f,
                                0.43988f,
                                5194.5f,
                                4812.8f,
                                193.48f,
                                179.25f,
                                48.585f,
                                45.009f,
                                0.67747f,
                                78.9274f,
                                20887f,
                                94.19043f,
                                0.3753f,
                                0.3384f,
                                0.3371f,
                                0.3274f,
                                4580.16f,
                                4574.76f,
                                4574.56f,
                                4572.98f,
                                4571.2f,
                                14,
                                11,
                                111,
                                14});

            // Row 18. All four sums and all five gross columns are 0, so in a mix it adds nothing
            // to the Z sum or to gross, while molar mass still gains fraction * 86.17536.
            // GetSingle returns 0 for most of its columns.
            tableMon.Rows.Add(new Object[]{"C6+ (User Def)",
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                72.0642f,
                                0.0f,
                                86.17536f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                14,
                                61,
                                161,
                                14});

            // Row 19. No hydrogen atoms, so its net equals its gross: 282.91 kJ/mol at 15 C. Its
            // 15 C sum is 0.0217.
            tableMon.Rows.Add(new Object[]{"Carbon Monoxide",
                                28.0101f,
                                0.0f,
                                0.9671f,
                                0.79399f,
                                6.6197f,
                                0.11176f,
                                321.24f,
                                321.24f,
                                11.965f,
                                11.965f,
                                10.1f,
                                10.1f,
                                0.79393f,
                                12.0107f,
                                4342f,
                                28.0101f,
                                0.0258f,
                                0.0217f,
                                0.0215f,
                                0.0203f,
                                282.8f,
                                282.91f,
                                282.91f,
                                282.95f,
                                282.98f,
                                0,
                                15,
                                115,
                                8});

            // Row 20. Gross and hydrogen are 0, so it only dilutes heating values. It adds 0.0752
            // to the 15 C sum, and pure at 101.325 kPa it gives Z = 1 - 0.0752^2 = 0.994345.
            tableMon.Rows.Add(new Object[]{"Carbon Dioxide",
                                44.0095f,
                                0.0f,
                                1.5195f,
                                0.81716f,
                                6.8129f,
                                0.17062f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.82195f,
                                12.0107f,
                                0.0f,
                                44.0095f,
                                0.0821f,
                                0.0752f,
                                0.0749f,
                                0.073f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                17,
                                117,
                                2});

            // Row 21. At 15 C: sum 0.187, gross 2711.94, and 8 hydrogen atoms give 177.724, so
            // 2534.216 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"CIS-2-Butene",
                                56.1063f,
                                45.9f,
                                1.9372f,
                                0.62716f,
                                5.2287f,
                                0.28342f,
                                3079.4f,
                                2877.6f,
                                114.69f,
                                107.18f,
                                48.336f,
                                45.168f,
                                0.62775f,
                                48.0428f,
                                20780f,
                                56.10632f,
                                0.2075f,
                                0.187f,
                                0.1863f,
                                0.181f,
                                2714.88f,
                                2711.94f,
                                2711.83f,
                                2710.97f,
                                2710f,
                                8,
                                31,
                                131,
                                11});

            // Row 22. No hydrogen atoms, so net equals gross: 548.14 kJ/mol at 15 C. The sum is
            // 0.1114.
            tableMon.Rows.Add(new Object[]{"COS",
                                60.0751f,
                                251.8f,
                                2.0742f,
                                1.0181f,
                                8.4879f,
                                0.18694f,
                                622.44f,
                                622.44f,
                                23.183f,
                                23.182f,
                                9.1242f,
                                9.1243f,
                                1.0195f,
                                12.0107f,
                                3923f,
                                60.0751f,
                                0.1211f,
                                0.1114f,
                                0.111f,
                                0.1084f,
                                548.01f,
                                548.14f,
                                548.15f,
                                548.19f,
                                548.23f,
                                0,
                                42,
                                142,
                                255});

            // Row 23. No hydrogen atoms, so net equals gross: 1104.32 kJ/mol at 15 C. Its ISO
            // molar mass, 76.1407, is the one Calculate uses.
            tableMon.Rows.Add(new Object[]{"CS2",
                                76.14f,
                                0.0f,
                                2.6298f,
                                0.0f,
                                0.0f,
                                0.0f,
                                1267f,
                                1267f,
                                46.7f,
                                46.7f,
                                14.5f,
                                14.5f,
                                0.0f,
                                12.0107f,
                                6298f,
                                76.1407f,
                                0.2182f,
                                0.1958f,
                                0.1951f,
                                0.1894f,
                                1104.05f,
                                1104.32f,
                                1104.33f,
                                1104.4f,
                                1104.49f,
                                0,
                                41,
                                141,
                                255});

            // Row 24. At 15 C: sum 0.2686, gross 3956.02, and 12 hydrogen atoms give 266.586, so
            // 3689.434 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Cyclohexane",
                                84.1595f,
                                3.267f,
                                2.9058f,
                                0.78362f,
                                6.5332f,
                                0.34024f,
                                4492.1f,
                                4189.7f,
                                167.31f,
                                156.04f,
                                47.006f,
                                43.84f,
                                0.78407f,
                                72.0642f,
                                20208f,
                                84.15948f,
                                0.2939f,
                                0.2686f,
                                0.2677f,
                                0.261f,
                                3960.68f,
                                3956.02f,
                                3955.85f,
                                3954.49f,
                                3952.96f,
                                12,
                                255,
                                0,
                                14});

            // Row 25. At 15 C: sum 0.2221, gross 3322.19, and 10 hydrogen atoms give 222.155, so
            // 3100.035 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Cyclopentane",
                                70.1329f,
                                9.919f,
                                2.4215f,
                                0.75047f,
                                6.2568f,
                                0.29606f,
                                3772.3f,
                                3520.1f,
                                140.5f,
                                131.11f,
                                47.37f,
                                44.203f,
                                0.75095f,
                                60.0535f,
                                20365f,
                                70.1329f,
                                0.2409f,
                                0.2221f,
                                0.2215f,
                                0.2164f,
                                3326.14f,
                                3322.19f,
                                3322.05f,
                                3320.89f,
                                3319.59f,
                                10,
                                255,
                                0,
                                13});

            // Row 26. Its sums and gross columns are all 0, so it adds nothing to the Z sum or to
            // gross, while molar mass gains fraction * 114.22852.
            tableMon.Rows.Add(new Object[]{"Diisobutyl",
                                114.2285f,
                                1.103f,
                                3.944f,
                                0.69833f,
                                5.8221f,
                                0.51821f,
                                6200.2f,
                                5746.3f,
                                230.92f,
                                214.01f,
                                47.8f,
                                44.299f,
                                0.69872f,
                                96.0856f,
                                20550f,
                                114.22852f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                18,
                                255,
                                0,
                                16});

            // Row 27. At 15 C: sum 0.2632, gross 4188.61, and 14 hydrogen atoms give 311.017, so
            // 3877.593 kJ/mol net. GetName returns the Name string exactly as written here.
            tableMon.Rows.Add(new Object[]{"2,3-Dimethbutan",
                                86.1754f,
                                7.41f,
                                2.9754f,
                                0.66599f,
                                5.5525f,
                                0.40993f,
                                4756.1f,
                                4403.2f,
                                177.15f,
                                163.99f,
                                48.606f,
                                44.995f,
                                0.66642f,
                                72.0642f,
                                20896f,
                                86.17536f,
                                0.2836f,
                                0.2632f,
                                0.2625f,
                                0.2569f,
                                4193.68f,
                                4188.61f,
                                4188.43f,
                                4186.94f,
                                4185.28f,
                                14,
                                255,
                                0,
                                25});

            // Row 28. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross, while molar mass gains fraction * 100.20194.
            tableMon.Rows.Add(new Object[]{"2,2-Dimethpenta",
                                100.2019f,
                                3.493f,
                                3.4597f,
                                0.67835f,
                                5.6556f,
                                0.46796f,
                                5452.1f,
                                5048.7f,
                                203.06f,
                                188.03f,
                                47.916f,
                                44.37f,
                                0.67877f,
                                84.0749f,
                                20600f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 29. Same zero sums and gross columns as row 28, with molar mass 100.20194.
            tableMon.Rows.Add(new Object[]{"2,4-Dimethpenta",
                                100.2019f,
                                3.296f,
                                3.4597f,
                                0.67726f,
                                5.6465f,
                                0.46872f,
                                5458.3f,
                                5054.7f,
                                203.29f,
                                188.26f,
                                47.971f,
                                44.424f,
                                0.67768f,
                                84.0749f,
                                20624f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 30. Same zero sums and gross columns as rows 28 and 29. Only the earlier columns
            // read by GetSingle differ.
            tableMon.Rows.Add(new Object[]{"3,3-Dimethpenta",
                                100.2019f,
                                2.773f,
                                3.4597f,
                                0.69831f,
                                5.822f,
                                0.45458f,
                                5456.8f,
                                5053.7f,
                                203.24f,
                                188.2f,
                                47.958f,
                                44.41f,
                                0.69874f,
                                84.0749f,
                                20618f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 31. At 15 C: sum 0.0919, gross 1562.14, and 6 hydrogen atoms give 133.293, so
            // 1428.847 kJ/mol net. Pure at 101.325 kPa, Z = 1 - 0.0919^2 = 0.991554.
            tableMon.Rows.Add(new Object[]{"Ethane",
                                30.069f,
                                800.0f,
                                1.0382f,
                                0.35628f,
                                2.9704f,
                                0.26737f,
                                1773.8f,
                                1622.7f,
                                66.066f,
                                60.43f,
                                51.951f,
                                47.519f,
                                0.35817f,
                                24.0214f,
                                22334f,
                                30.06904f,
                                0.0997f,
                                0.0919f,
                                0.0916f,
                                0.0895f,
                                1564.35f,
                                1562.14f,
                                1562.06f,
                                1561.42f,
                                1560.69f,
                                6,
                                1,
                                101,
                                3});

            // Row 32. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 46.06844.
            tableMon.Rows.Add(new Object[]{"Ethyl Alcohol",
                                46.0684f,
                                2.31f,
                                1.5906f,
                                0.794f,
                                6.6197f,
                                0.18381f,
                                1570.2f,
                                1419.3f,
                                58.48f,
                                52.843f,
                                30.015f,
                                27.121f,
                                0.7944f,
                                24.0214f,
                                12904f,
                                46.06844f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                6,
                                255,
                                0,
                                3});

            // Row 33. At 15 C: sum 0.3797, gross 4609.54, and 10 hydrogen atoms give 222.155, so
            // 4387.385 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Ethylbenzene",
                                106.165f,
                                0.372f,
                                3.6656f,
                                0.87163f,
                                7.2669f,
                                0.38588f,
                                5234.2f,
                                4982.5f,
                                194.95f,
                                185.55f,
                                43.419f,
                                41.325f,
                                0.87203f,
                                96.0856f,
                                18666f,
                                106.165f,
                                0.4129f,
                                0.3797f,
                                0.3785f,
                                0.3694f,
                                4613.16f,
                                4609.54f,
                                4609.4f,
                                4608.34f,
                                4607.15f,
                                10,
                                255,
                                0,
                                16});

            // Row 34. At 15 C: sum 0.0799, gross 1412.12, and 4 hydrogen atoms give 88.862, so
            // 1323.258 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Ethylene",
                                28.0532f,
                                0.0f,
                                0.9686f,
                                0.5682f,
                                4.7372f,
                                0.15641f,
                                1603.4f,
                                1502.5f,
                                59.721f,
                                55.96f,
                                50.337f,
                                47.168f,
                                0.56815f,
                                24.0214f,
                                21640f,
                                28.05316f,
                                0.0868f,
                                0.0799f,
                                0.0797f,
                                0.0778f,
                                1413.55f,
                                1412.12f,
                                1412.07f,
                                1411.65f,
                                1411.18f,
                                4,
                                21,
                                121,
                                26});

            // Row 35. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 44.05256.
            tableMon.Rows.Add(new Object[]{"Ethylene Oxide",
                                44.05f,
                                0.0f,
                                1.49f,
                                0.0f,
                                0.0f,
                                0.0f,
                                1459.4f,
                                1410.2f,
                                54.376f,
                                52.543f,
                                44.7f,
                                43.193f,
                                0.0f,
                                24.0214f,
                                12804f,
                                44.05256f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                4,
                                36,
                                136,
                                3});

            // Row 36. Its sums and gross columns are 0, with molar mass 100.20194 like the other
            // C7 isomer rows.
            tableMon.Rows.Add(new Object[]{"3-Ethylpentane",
                                100.2019f,
                                2.013f,
                                3.4597f,
                                0.7031f,
                                5.8619f,
                                0.45149f,
                                5469.1f,
                                5065.7f,
                                203.7f,
                                188.66f,
                                48.066f,
                                44.518f,
                                0.70353f,
                                84.0749f,
                                20665f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 37. At 15 C: sum 0.0923, gross 562.38, and 2 hydrogen atoms give 44.431, so
            // 517.949 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"H2S",
                                34.0809f,
                                395.0f,
                                1.1767f,
                                0.79886f,
                                6.6602f,
                                0.13516f,
                                638.57f,
                                588.15f,
                                23.784f,
                                21.905f,
                                16.501f,
                                15.197f,
                                0.8001f,
                                0.0f,
                                7094f,
                                34.08088f,
                                0.1006f,
                                0.0923f,
                                0.092f,
                                0.0898f,
                                562.93f,
                                562.38f,
                                562.36f,
                                562.19f,
                                562.01f,
                                2,
                                40,
                                140,
                                6});

            // Row 38. Its sums, gross columns and hydrogen atoms are 0, so in Calculate it
            // contributes only its molar mass of 36.46094.
            tableMon.Rows.Add(new Object[]{"HCL",
                                36.4609f,
                                912.0f,
                                1.2589f,
                                0.85911f,
                                7.1625f,
                                0.13445f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.86177f,
                                0.0f,
                                0.0f,
                                36.46094f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                255,
                                0,
                                255});

            // Row 39. The -0.01 sum lowers the mix sum before squaring: 0.9 methane and 0.1 helium
            // at 15 C give 0.040068 - 0.001 = 0.039068. Pure helium squares to 0.0001, so Z =
            // 0.9999, and all its heating values are 0.
            tableMon.Rows.Add(new Object[]{"Helium",
                                4.0026f,
                                0.0f,
                                0.1382f,
                                0.12479f,
                                1.0404f,
                                0.10161f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.12478f,
                                0.0f,
                                0.0f,
                                4.002602f,
                                -0.01f,
                                -0.01f,
                                -0.01f,
                                -0.01f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                13,
                                113,
                                19});

            // Row 40. Its sum is -0.01 as for helium. At 15 C: gross 286.15, and 2 hydrogen atoms
            // give 44.431, so 241.719 kJ/mol net. Molar mass 2.01588.
            tableMon.Rows.Add(new Object[]{"Hydrogen",
                                2.0159f,
                                0.0f,
                                0.0696f,
                                0.070918f,
                                0.59126f,
                                0.090055f,
                                324.95f,
                                274.53f,
                                12.102f,
                                10.223f,
                                141.95f,
                                119.85f,
                                0.07091f,
                                0.0f,
                                61022f,
                                2.01588f,
                                -0.01f,
                                -0.01f,
                                -0.01f,
                                -0.01f,
                                286.64f,
                                286.15f,
                                286.13f,
                                285.99f,
                                285.83f,
                                2,
                                12,
                                112,
                                7});

            // Row 41. Its single hydrogen atom gives 1/2 * 44.431 = 22.2155 at 15 C, so gross
            // 671.67 becomes 649.4545 net. The sum is 0.2765.
            tableMon.Rows.Add(new Object[]{"Hydrogen Cyanid",
                                27.0253f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                12.0107f,
                                0.0f,
                                27.02534f,
                                0.3175f,
                                0.2765f,
                                0.2751f,
                                0.2644f,
                                671.92f,
                                671.67f,
                                671.66f,
                                671.58f,
                                671.5f,
                                1,
                                255,
                                0,
                                255});

            // Row 42. At 15 C: sum 0.1722, gross 2870.58, and 10 hydrogen atoms give 222.155, so
            // 2648.425 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"i-Butane",
                                58.1222f,
                                72.644f,
                                2.0068f,
                                0.56283f,
                                4.6925f,
                                0.32716f,
                                3259.4f,
                                3006.9f,
                                121.4f,
                                112.0f,
                                49.388f,
                                45.564f,
                                0.56346f,
                                48.0428f,
                                21232.0f,
                                58.1222f,
                                0.1885f,
                                0.1722f,
                                0.1717f,
                                0.1673f,
                                2874.21f,
                                2870.58f,
                                2870.45f,
                                2869.39f,
                                2868.2f,
                                10,
                                3,
                                103,
                                10});

            // Row 43. At 15 C: sum 0.1777, gross 2702.06, and 8 hydrogen atoms give 177.724, so
            // 2524.336 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"i-Butene",
                                56.1063f,
                                64.02f,
                                1.9372f,
                                0.60064f,
                                5.0077f,
                                0.29593f,
                                3068.2f,
                                2866.6f,
                                114.28f,
                                106.76f,
                                48.16f,
                                44.991f,
                                0.60126f,
                                48.0428f,
                                20704f,
                                56.10632f,
                                0.1966f,
                                0.1777f,
                                0.177f,
                                0.1721f,
                                2704.88f,
                                2702.06f,
                                2701.96f,
                                2701.13f,
                                2700.2f,
                                8,
                                27,
                                127,
                                11});

            // Row 44. At 15 C: sum 0.2251, gross 3531.68, and 12 hydrogen atoms give 266.586, so
            // 3265.094 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"i-Pentane",
                                72.1488f,
                                20.474f,
                                2.4911f,
                                0.62514f,
                                5.212f,
                                0.36562f,
                                4010.2f,
                                3707.6f,
                                149.36f,
                                138.1f,
                                48.95f,
                                45.258f,
                                0.62564f,
                                60.0535f,
                                21044f,
                                72.14878f,
                                0.2458f,
                                0.2251f,
                                0.2244f,
                                0.2189f,
                                3536.01f,
                                3531.68f,
                                3531.52f,
                                3530.25f,
                                3528.83f,
                                12,
                                5,
                                105,
                                12});

            // Row 45. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 120.19158.
            tableMon.Rows.Add(new Object[]{"i-Propylbenzene",
                                120.1916f,
                                0.1906f,
                                4.1499f,
                                0.8667f,
                                7.2259f,
                                0.43934f,
                                5922.4f,
                                5620f,
                                220.57f,
                                209.3f,
                                43.393f,
                                41.175f,
                                0.8671f,
                                108.0963f,
                                18656f,
                                120.19158f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                12,
                                255,
                                0,
                                17});

            // Row 46. Its sums and gross columns are 0, with molar mass 114.22852, the same as
            // rows 26 and 62.
            tableMon.Rows.Add(new Object[]{"i-Octane",
                                114.2285f,
                                1.71f,
                                3.944f,
                                0.69635f,
                                5.8056f,
                                0.51968f,
                                6201.6f,
                                5747.3f,
                                230.98f,
                                214.06f,
                                47.811f,
                                44.31f,
                                0.69674f,
                                96.0856f,
                                20555f,
                                114.22852f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                18,
                                255,
                                0,
                                16});

            // Row 47. Besides the 15 C example in Calculate, at 0 C it gives sum 0.04886, so Z = 1
            // - 0.04886^2 = 0.997613. Gross is 892.92, and 892.92 - 2*45.064 = 802.792 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Methane",
                                16.0425f,
                                5000.0f,
                                0.5539f,
                                0.3f,
                                2.5f,
                                0.16949f,
                                1012.3f,
                                911.5f,
                                37.706f,
                                33.95f,
                                55.575f,
                                50.038f,
                                0.3f,
                                12.0107f,
                                23892f,
                                16.04246f,
                                0.04886f,
                                0.04452f,
                                0.04437f,
                                0.04317f,
                                892.92f,
                                891.51f,
                                891.46f,
                                891.05f,
                                890.58f,
                                4,
                                0,
                                100,
                                0});

            // Row 48. At 15 C: sum 0.4464, gross 765.09, and 4 hydrogen atoms give 88.862, so
            // 676.228 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Methyl Alcohol",
                                32.0419f,
                                4.641f,
                                1.1063f,
                                0.79595f,
                                6.636f,
                                0.12753f,
                                868.71f,
                                767.87f,
                                32.358f,
                                28.599f,
                                23.878f,
                                21.105f,
                                0.7964f,
                                12.0107f,
                                10265f,
                                32.04186f,
                                0.5806f,
                                0.4464f,
                                0.4423f,
                                0.4117f,
                                766.6f,
                                765.09f,
                                765.03f,
                                764.59f,
                                764.09f,
                                4,
                                34,
                                134,
                                28});

            // Row 49. At 15 C: sum 0.2612, gross 3972.46, and 12 hydrogen atoms give 266.586, so
            // 3705.874 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Methylcyclo C5",
                                84.1595f,
                                4.506f,
                                2.9058f,
                                0.75368f,
                                6.2836f,
                                0.35376f,
                                4510.7f,
                                4207.7f,
                                168.01f,
                                156.73f,
                                47.202f,
                                44.034f,
                                0.75413f,
                                72.0642f,
                                20292f,
                                84.15948f,
                                0.2817f,
                                0.2612f,
                                0.2605f,
                                0.2548f,
                                3977.05f,
                                3972.46f,
                                3972.29f,
                                3970.95f,
                                3969.44f,
                                12,
                                255,
                                0,
                                14});

            // Row 50. At 15 C: sum 0.3317, gross 4604.08, and 14 hydrogen atoms give 311.017, so
            // 4293.063 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Methylcyclo C6",
                                98.1861f,
                                1.608f,
                                3.3901f,
                                0.77403f,
                                6.4532f,
                                0.40187f,
                                5227.9f,
                                4875.3f,
                                194.72f,
                                181.56f,
                                46.891f,
                                43.723f,
                                0.77444f,
                                84.0749f,
                                20159f,
                                98.18606f,
                                0.3667f,
                                0.3317f,
                                0.3305f,
                                0.3213f,
                                4609.33f,
                                4604.08f,
                                4603.89f,
                                4602.36f,
                                4600.64f,
                                14,
                                255,
                                0,
                                15});

            // Row 51. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 100.20194.
            tableMon.Rows.Add(new Object[]{"2-Methylhexane",
                                100.2019f,
                                2.272f,
                                3.4597f,
                                0.68328f,
                                5.6966f,
                                0.46459f,
                                5463.9f,
                                5060.7f,
                                203.5f,
                                188.47f,
                                48.02f,
                                44.474f,
                                0.6837f,
                                84.0749f,
                                20645f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 52. Same zero sums and gross columns as row 51.
            tableMon.Rows.Add(new Object[]{"3-Methylhexane",
                                100.2019f,
                                2.13f,
                                3.4597f,
                                0.69147f,
                                5.7649f,
                                0.45908f,
                                5467.3f,
                                5063.7f,
                                203.63f,
                                188.6f,
                                48.051f,
                                44.504f,
                                0.69187f,
                                84.0749f,
                                20658f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // Row 53. At 15 C: sum 0.2826, gross 4190.62, and 14 hydrogen atoms give 311.017, so
            // 3879.603 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"2-Methylpentane",
                                86.1754f,
                                6.772f,
                                2.9754f,
                                0.65786f,
                                5.4847f,
                                0.41499f,
                                4758.4f,
                                4405.2f,
                                177.23f,
                                164.08f,
                                48.629f,
                                45.02f,
                                0.65831f,
                                72.0642f,
                                20906f,
                                86.17536f,
                                0.3114f,
                                0.2826f,
                                0.2816f,
                                0.274f,
                                4195.64f,
                                4190.62f,
                                4190.44f,
                                4188.97f,
                                4187.32f,
                                14,
                                255,
                                0,
                                22});

            // Row 54. At 15 C: sum 0.2762, gross 4193.22, net 4193.22 - 311.017 = 3882.203 kJ/mol.
            tableMon.Rows.Add(new Object[]{"3-Methylpentane",
                                86.1754f,
                                6.103f,
                                2.9754f,
                                0.66914f,
                                5.5787f,
                                0.40799f,
                                4761.4f,
                                4408.2f,
                                177.34f,
                                164.19f,
                                48.659f,
                                45.05f,
                                0.66959f,
                                72.0642f,
                                20919f,
                                86.17536f,
                                0.2997f,
                                0.2762f,
                                0.2754f,
                                0.269f,
                                4198.27f,
                                4193.22f,
                                4193.04f,
                                4191.56f,
                                4189.9f,
                                14,
                                255,
                                0,
                                23});

            // Row 55. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 106.165.
            tableMon.Rows.Add(new Object[]{"m-Xylene",
                                106.165f,
                                0.3275f,
                                3.6656f,
                                0.86886f,
                                7.2439f,
                                0.3871f,
                                5168.7f,
                                4916.3f,
                                192.51f,
                                183.11f,
                                42.875f,
                                40.782f,
                                0.86926f,
                                96.0856f,
                                18433f,
                                106.165f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                10,
                                255,
                                0,
                                16});

            // Row 56, repeated as row 11. At 15 C: sum 0.184, gross 2879.76, and 10 hydrogen atoms
            // give 222.155, so 2657.605 net. Pure at 101.325 kPa, Z = 1 - 0.184^2 = 0.966144.
            tableMon.Rows.Add(new Object[]{"n-Butane",
                                58.1222f,
                                51.567f,
                                2.0068f,
                                0.5842f,
                                4.8706f,
                                0.31518f,
                                3269.8f,
                                3018f,
                                121.79f,
                                112.4f,
                                49.546f,
                                45.726f,
                                0.58478f,
                                48.0428f,
                                21300f,
                                58.1222f,
                                0.2022f,
                                0.184f,
                                0.1834f,
                                0.1785f,
                                2883.35f,
                                2879.76f,
                                2879.63f,
                                2878.58f,
                                2877.4f,
                                10,
                                4,
                                104,
                                11});

            // Row 57. At 15 C: sum 0.5991, gross 6834.9, and 22 hydrogen atoms give 11 * 44.431 =
            // 488.741, so 6346.159 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Decane",
                                142.2817f,
                                0.06148f,
                                4.9126f,
                                0.73458f,
                                6.1244f,
                                0.61364f,
                                7760.8f,
                                7206.6f,
                                289.06f,
                                268.39f,
                                48.037f,
                                44.602f,
                                0.73496f,
                                120.107f,
                                20651f,
                                142.28168f,
                                0.6713f,
                                0.5991f,
                                0.5967f,
                                0.5778f,
                                6842.69f,
                                6834.9f,
                                6834.62f,
                                6832.33f,
                                6829.77f,
                                22,
                                50,
                                125,
                                18});

            // Row 58. At 15 C: sum 0.7615, gross 8153.24, and 26 hydrogen atoms give 577.603, so
            // 7575.637 kJ/mol net. GetName returns the Name string exactly as written here.
            tableMon.Rows.Add(new Object[]{"n-Dodedcane",
                                170.3348f,
                                0.00712f,
                                5.8812f,
                                0.75348f,
                                6.2819f,
                                0.71619f,
                                9258f,
                                8602.9f,
                                344.82f,
                                320.39f,
                                47.866f,
                                44.475f,
                                0.75383f,
                                144.1284f,
                                20578f,
                                170.33484f,
                                0.8567f,
                                0.7615f,
                                0.7583f,
                                0.7335f,
                                8162.43f,
                                8153.24f,
                                8152.91f,
                                8150.21f,
                                8147.19f,
                                26,
                                255,
                                0,
                                18});

            // Row 59. At 15 C: sum 0.3668, gross 4857.18, and 16 hydrogen atoms give 355.448, so
            // 4501.732 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Heptane",
                                100.2019f,
                                1.619f,
                                3.4597f,
                                0.68823f,
                                5.7379f,
                                0.46126f,
                                5515.3f,
                                5111.8f,
                                205.42f,
                                190.39f,
                                48.474f,
                                44.927f,
                                0.68864f,
                                84.0749f,
                                20839f,
                                100.20194f,
                                0.4076f,
                                0.3668f,
                                0.3654f,
                                0.3547f,
                                4862.88f,
                                4857.18f,
                                4856.98f,
                                4855.31f,
                                4853.43f,
                                16,
                                45,
                                145,
                                15});

            // Row 60. At 15 C: sum 0.3001, gross 4198.24, and 14 hydrogen atoms give 311.017, so
            // 3887.223 kJ/mol net. Its molar mass, 86.17536, equals the one in row 18.
            tableMon.Rows.Add(new Object[]{"n-Hexane",
                                86.1754f,
                                4.961f,
                                2.9754f,
                                0.66406f,
                                5.5364f,
                                0.41112f,
                                4766.9f,
                                4414.2f,
                                177.55f,
                                164.39f,
                                48.715f,
                                45.105f,
                                0.66452f,
                                72.0642f,
                                20943f,
                                86.17536f,
                                0.3319f,
                                0.3001f,
                                0.299f,
                                0.2907f,
                                4203.24f,
                                4198.24f,
                                4198.06f,
                                4196.6f,
                                4194.95f,
                                14,
                                39,
                                139,
                                14});

            // Row 61. At 15 C: sum 0.503, gross 6175.82, and 20 hydrogen atoms give 444.31, so
            // 5731.51 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Nonane",
                                128.2551f,
                                0.1809f,
                                4.4283f,
                                0.72224f,
                                6.0215f,
                                0.56259f,
                                7012.5f,
                                6508.0f,
                                261.19f,
                                242.4f,
                                48.152f,
                                44.689f,
                                0.72262f,
                                108.0963f,
                                20701f,
                                128.2551f,
                                0.5617f,
                                0.503f,
                                0.501f,
                                0.4856f,
                                6182.92f,
                                6175.82f,
                                6175.56f,
                                6173.48f,
                                6171.15f,
                                20,
                                51,
                                119,
                                17});

            // Row 62. At 15 C: sum 0.4346, gross 5516.01, and 18 hydrogen atoms give 399.879, so
            // 5116.131 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Octane",
                                114.2285f,
                                0.5349f,
                                3.944f,
                                0.70655f,
                                5.8907f,
                                0.51217f,
                                6263.5f,
                                5809.4f,
                                233.29f,
                                216.38f,
                                48.29f,
                                44.79f,
                                0.70693f,
                                96.0856f,
                                20760f,
                                114.22852f,
                                0.4845f,
                                0.4346f,
                                0.4329f,
                                0.4198f,
                                5522.41f,
                                5516.01f,
                                5515.78f,
                                5513.9f,
                                5511.8f,
                                18,
                                52,
                                120,
                                16});

            // Row 63, the heaviest row. At 15 C: sum 0.9849, gross 10130.23, and 32 hydrogen atoms
            // give 710.896, so 9419.334 kJ/mol net. Pure at 101.325 kPa, Z is only 0.02997.
            tableMon.Rows.Add(new Object[]{"n-Pentadecane",
                                212.4146f,
                                0.00033f,
                                7.3341f,
                                0.77218f,
                                6.4378f,
                                0.8715f,
                                11503f,
                                10695f,
                                428.43f,
                                398.37f,
                                47.691f,
                                44.344f,
                                0.77248f,
                                180.1605f,
                                20503f,
                                212.41458f,
                                1.1176f,
                                0.9849f,
                                0.9804f,
                                0.9459f,
                                10141.65f,
                                10130.23f,
                                10129.82f,
                                10126.52f,
                                10122.82f,
                                32,
                                255,
                                0,
                                18});

            // Row 64, repeated as row 13. At 15 C: sum 0.2361, gross 3538.6, net 3272.014 kJ/mol.
            tableMon.Rows.Add(new Object[]{"n-Pentane",
                                72.1488f,
                                15.576f,
                                2.4911f,
                                0.63071f,
                                5.2584f,
                                0.3624f,
                                4018.0f,
                                3715.6f,
                                149.65f,
                                138.4f,
                                49.045f,
                                45.356f,
                                0.63119f,
                                60.0535f,
                                21085.0f,
                                72.14878f,
                                0.2586f,
                                0.2361f,
                                0.2354f,
                                0.2295f,
                                3542.91f,
                                3538.6f,
                                3538.45f,
                                3537.19f,
                                3535.77f,
                                12,
                                6,
                                106,
                                13});

            // Row 65. At 15 C: sum 0.894, gross 9471.12, and 30 hydrogen atoms give 666.465, so
            // 8804.655 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Tetradecane",
                                198.388f,
                                0.00089f,
                                6.8498f,
                                0.76706f,
                                6.3952f,
                                0.81935f,
                                10754f,
                                9998.1f,
                                400.56f,
                                372.37f,
                                47.74f,
                                44.381f,
                                0.76741f,
                                168.1498f,
                                20524f,
                                198.388f,
                                1.0135f,
                                0.894f,
                                0.89f,
                                0.8589f,
                                9481.71f,
                                9471.12f,
                                9470.73f,
                                9467.63f,
                                9464.15f,
                                30,
                                255,
                                0,
                                18});

            // Row 66. At 15 C: sum 0.8061, gross 8811.99, and 28 hydrogen atoms give 622.034, so
            // 8189.956 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Tridecane",
                                184.3614f,
                                0.00253f,
                                6.3655f,
                                0.7603f,
                                6.3388f,
                                0.76817f,
                                10006f,
                                9300.5f,
                                372.68f,
                                346.37f,
                                47.797f,
                                44.423f,
                                0.76063f,
                                156.1391f,
                                20548f,
                                184.36142f,
                                0.9129f,
                                0.8061f,
                                0.8026f,
                                0.7748f,
                                8821.88f,
                                8811.99f,
                                8811.63f,
                                8808.73f,
                                8805.48f,
                                28,
                                255,
                                0,
                                18});

            // Row 67. At 15 C: sum 0.6402, gross 7493.73, and 24 hydrogen atoms give 533.172, so
            // 6960.558 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"n-Undecane",
                                156.3083f,
                                0.02114f,
                                5.3969f,
                                0.74442f,
                                6.2064f,
                                0.66519f,
                                8509.0f,
                                7904.2f,
                                316.93f,
                                294.38f,
                                47.942f,
                                44.531f,
                                0.74479f,
                                132.1177f,
                                20610f,
                                156.30826f,
                                0.7228f,
                                0.6402f,
                                0.6374f,
                                0.6159f,
                                7502.22f,
                                7493.73f,
                                7493.42f,
                                7490.93f,
                                7488.14f,
                                24,
                                255,
                                0,
                                18});

            // Row 68. At 15 C: sum 0.235, gross 4180.83, and 14 hydrogen atoms give 311.017, so
            // 3869.813 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Neohexane",
                                86.1754f,
                                9.86f,
                                2.9754f,
                                0.65403f,
                                5.4528f,
                                0.41742f,
                                4747.3f,
                                4394.1f,
                                176.82f,
                                163.66f,
                                48.515f,
                                44.905f,
                                0.6545f,
                                72.0642f,
                                20857f,
                                86.17536f,
                                0.253f,
                                0.235f,
                                0.2344f,
                                0.2295f,
                                4185.86f,
                                4180.83f,
                                4180.65f,
                                4179.17f,
                                4177.52f,
                                14,
                                255,
                                0,
                                24});

            // Row 69. At 15 C: sum 0.204, gross 3517.44, and 12 hydrogen atoms give 266.586, so
            // 3250.854 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Neopentane",
                                72.1488f,
                                36.71f,
                                2.4911f,
                                0.5953f,
                                4.9631f,
                                0.38395f,
                                3994.0f,
                                3691.5f,
                                148.76f,
                                137.49f,
                                48.753f,
                                45.058f,
                                0.59585f,
                                60.0535f,
                                20959f,
                                72.14878f,
                                0.2245f,
                                0.204f,
                                0.2033f,
                                0.1979f,
                                3521.75f,
                                3517.44f,
                                3517.28f,
                                3516.02f,
                                3514.61f,
                                12,
                                7,
                                107,
                                21});

            // Row 70. No gross value and no hydrogen atoms, so it only dilutes heating values. Its
            // 15 C sum is 0.017, and pure at 101.325 kPa Z = 1 - 0.000289 = 0.999711.
            tableMon.Rows.Add(new Object[]{"Nitrogen",
                                28.0134f,
                                0.0f,
                                0.9672f,
                                0.80687f,
                                6.7271f,
                                0.10999f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.8068f,
                                0.0f,
                                0.0f,
                                28.0134f,
                                0.0214f,
                                0.017f,
                                0.0169f,
                                0.0156f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                14,
                                114,
                                1});

            // Row 71. Every column Calculate reads is 0 except molar mass, so it contributes only
            // 46.0055 g/mol per unit fraction.
            tableMon.Rows.Add(new Object[]{"NO2",
                                46.0055f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                46.0055f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                19,
                                0,
                                255});

            // Row 72. As with row 71, Calculate gets only its ISO molar mass of 30.0061 from this
            // row, not the 30.01 in MoleWeight.
            tableMon.Rows.Add(new Object[]{"NO",
                                30.01f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                30.0061f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                20,
                                0,
                                255});

            // Row 73. Only its molar mass of 44.0128 reaches Calculate; its sums, gross columns
            // and hydrogen atoms are 0.
            tableMon.Rows.Add(new Object[]{"N2O",
                                44.0128f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                44.0128f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                18,
                                118,
                                255});

            // Row 74. At 15 C: sum 0.4411, gross 4598.64, and 10 hydrogen atoms give 222.155, so
            // 4376.485 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"o-Xylene",
                                106.165f,
                                0.2658f,
                                3.6656f,
                                0.88484f,
                                7.3771f,
                                0.38011f,
                                5221.8f,
                                4969.5f,
                                194.49f,
                                185.09f,
                                43.316f,
                                41.223f,
                                0.88523f,
                                96.0856f,
                                18622f,
                                106.165f,
                                0.4852f,
                                0.4411f,
                                0.4396f,
                                0.4277f,
                                4602.18f,
                                4598.64f,
                                4598.52f,
                                4597.48f,
                                4596.31f,
                                10,
                                255,
                                0,
                                16});

            // Row 75. No gross value and no hydrogen atoms. It adds 0.0276 to the 15 C sum and
            // 31.9988 g/mol to molar mass.
            tableMon.Rows.Add(new Object[]{"Oxygen",
                                31.9988f,
                                0.0f,
                                1.1048f,
                                1.1423f,
                                9.5238f,
                                0.08874f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                1.1422f,
                                0.0f,
                                0.0f,
                                31.9988f,
                                0.0311f,
                                0.0276f,
                                0.0275f,
                                0.0265f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                16,
                                116,
                                9});

            // Row 76. At 15 C: sum 0.2297, gross 3377.76, and 10 hydrogen atoms give 222.155, so
            // 3155.605 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"1-Pentene",
                                70.1329f,
                                19.12f,
                                2.4215f,
                                0.64631f,
                                5.3884f,
                                0.34378f,
                                3835.5f,
                                3583.3f,
                                142.85f,
                                133.46f,
                                48.162f,
                                44.995f,
                                0.64685f,
                                60.0535f,
                                20705f,
                                70.1329f,
                                0.2622f,
                                0.2297f,
                                0.2287f,
                                0.2208f,
                                3381.32f,
                                3377.76f,
                                3377.63f,
                                3376.59f,
                                3375.42f,
                                10,
                                37,
                                137,
                                13});

            // Row 77, repeated as row 10. At 15 C: sum 0.1344, gross 2221.1, net 2043.376. Pure at
            // 101.325 kPa, Z = 1 - 0.1344^2 = 0.981937.
            tableMon.Rows.Add(new Object[]{"Propane",
                                44.0956f,
                                188.62f,
                                1.5225f,
                                0.50719f,
                                4.2285f,
                                0.27543f,
                                2521.9f,
                                2320.4f,
                                93.934f,
                                86.42f,
                                50.369f,
                                46.34f,
                                0.50796f,
                                36.0321f,
                                21654f,
                                44.09562f,
                                0.1465f,
                                0.1344f,
                                0.134f,
                                0.1308f,
                                2224.03f,
                                2221.1f,
                                2220.99f,
                                2220.13f,
                                2219.17f,
                                8,
                                2,
                                102,
                                4});

            // Row 78. At 15 C: sum 0.1313, gross 1943.97, and 4 hydrogen atoms give 88.862, so
            // 1855.108 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Propadiene",
                                40.0639f,
                                160.6f,
                                1.3833f,
                                0.59528f,
                                4.9629f,
                                0.21322f,
                                2207.4f,
                                2106.9f,
                                82.215f,
                                78.457f,
                                48.522f,
                                46.304f,
                                0.59604f,
                                36.0321f,
                                20860f,
                                40.06386f,
                                0.1417f,
                                0.1313f,
                                0.131f,
                                0.1282f,
                                1945.26f,
                                1943.97f,
                                1943.92f,
                                1943.54f,
                                1943.11f,
                                4,
                                24,
                                124,
                                4});

            // Row 79. At 15 C: sum 0.1267, gross 2059.43, and 6 hydrogen atoms give 133.293, so
            // 1926.137 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Propylene",
                                42.0797f,
                                227.3f,
                                1.4529f,
                                0.5226f,
                                4.3571f,
                                0.25509f,
                                2338.4f,
                                2187.0f,
                                87.097f,
                                81.46f,
                                48.941f,
                                45.772f,
                                0.52346f,
                                36.0321f,
                                21040f,
                                42.07974f,
                                0.1381f,
                                0.1267f,
                                0.1263f,
                                0.1232f,
                                2061.57f,
                                2059.43f,
                                2059.35f,
                                2058.73f,
                                2058.02f,
                                6,
                                23,
                                123,
                                27});

            // Row 80. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 40.06386.
            tableMon.Rows.Add(new Object[]{"Propyne",
                                40.0639f,
                                120.4f,
                                1.3833f,
                                0.62733f,
                                5.2302f,
                                0.20232f,
                                2246.2f,
                                2246.2f,
                                83.69f,
                                83.69f,
                                49.39f,
                                49.39f,
                                0.62818f,
                                36.0321f,
                                20810f,
                                40.06386f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                4,
                                25,
                                0,
                                4});

            // Row 81. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 106.165.
            tableMon.Rows.Add(new Object[]{"p-Xylene",
                                106.165f,
                                0.3434f,
                                3.6656f,
                                0.86577f,
                                7.2181f,
                                0.38848f,
                                5169.8f,
                                4917.4f,
                                192.55f,
                                183.15f,
                                42.884f,
                                40.791f,
                                0.86617f,
                                96.0856f,
                                18437f,
                                106.165f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                10,
                                255,
                                0,
                                16});
            // Row 82. No gross value and no hydrogen atoms. It adds 0.1406 to the 15 C sum and
            // 64.0638 g/mol to molar mass.
            tableMon.Rows.Add(new Object[]{"Sulfur Dioxide",
                                64.0638f,
                                85.53f,
                                2.212f,
                                1.3952f,
                                11.632f,
                                0.14547f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                1.3966f,
                                0.0f,
                                0.0f,
                                64.0638f,
                                0.1579f,
                                0.1406f,
                                0.14f,
                                0.1356f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0,
                                43,
                                143,
                                29});

            // Row 83. Its sums and gross columns are 0, so it adds nothing to the Z sum or to
            // gross; molar mass gains fraction * 104.14912.
            tableMon.Rows.Add(new Object[]{"Styrene",
                                104.1491f,
                                0.2497f,
                                3.596f,
                                0.9113f,
                                7.5977f,
                                0.36207f,
                                4990.9f,
                                4789.1f,
                                185.88f,
                                178.37f,
                                42.201f,
                                40.495f,
                                0.91176f,
                                96.0856f,
                                18143f,
                                104.14912f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                8,
                                255,
                                0,
                                16});

            // Row 84. At 15 C: sum 0.3359, gross 3949.83, and 8 hydrogen atoms give 177.724, so
            // 3772.106 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Toluene",
                                92.1384f,
                                1.033f,
                                3.1813f,
                                0.87188f,
                                7.269f,
                                0.3348f,
                                4485.1f,
                                4282.9f,
                                167.05f,
                                159.53f,
                                42.868f,
                                40.939f,
                                0.87232f,
                                84.0749f,
                                18430f,
                                92.13842f,
                                0.3726f,
                                0.3359f,
                                0.3347f,
                                0.3251f,
                                3952.77f,
                                3949.83f,
                                3949.72f,
                                3948.86f,
                                3947.89f,
                                8,
                                255,
                                0,
                                15});

            // Row 85. At 15 C: sum 0.1868, gross 2708.26, and 8 hydrogen atoms give 177.724, so
            // 2530.536 kJ/mol net.
            tableMon.Rows.Add(new Object[]{"Trans-2-Butene",
                                56.1063f,
                                49.9f,
                                1.9372f,
                                0.6103f,
                                5.0882f,
                                0.29124f,
                                3075.2f,
                                2873.6f,
                                114.54f,
                                107.02f,
                                48.27f,
                                45.101f,
                                0.61089f,
                                48.0428f,
                                20752f,
                                56.10632f,
                                0.2072f,
                                0.1868f,
                                0.1862f,
                                0.1809f,
                                2711.09f,
                                2708.26f,
                                2708.16f,
                                2707.33f,
                                2706.4f,
                                8,
                                30,
                                130,
                                11});

            // Row 86, the last before Water. Its sums and gross columns are 0, with molar mass
            // 100.20194.
            tableMon.Rows.Add(new Object[]{"Triptane",
                                100.2019f,
                                3.379f,
                                3.4597f,
                                0.69454f,
                                5.7905f,
                                0.45705f,
                                5456.0f,
                                5052.7f,
                                203.21f,
                                188.17f,
                                47.951f,
                                44.403f,
                                0.69495f,
                                84.0749f,
                                20615f,
                                100.20194f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                0.0f,
                                16,
                                255,
                                0,
                                15});

            // The CV columns hold the latent-heat constants, and HydrogenAtoms is 2, so water's
            // gross value per mole equals its own latent heat, and its net contribution nets to
            // zero.
            tableMon.Rows.Add(new Object[]{"Water",
                                18.0153f,
                                0.9505f,
                                0.62202f,
                                1.0f,
                                8.3372f,
                                0.057073f,
                                50.426f,
                                0.0f,
                                1.879f,
                                0.0f,
                                2.4662f,
                                0.0f,
                                1.0f,
                                0.0f,
                                1059.8f,
                                18.01528f,
                                0.3093f,
                                0.2562f,
                                0.2546f,
                                0.2419f,
                                EnthOfVapor_At0C,
                                EnthOfVapor_At15C,
                                EnthOfVapor_At15_55C,
                                EnthOfVapor_At20C,
                                EnthOfVapor_At25C,
                                2,
                                44,
                                144,
                                5});
            // Row count here must equal MaxTableItems.
            return tableMon;
        }

        /// <summary>
        /// Mole-fraction-weighted molar mass in g/mol. Example: for a 0.9 methane / 0.1 ethane mix,
        /// 0.9*16.04246 + 0.1*30.06904 = 17.445.
        /// </summary>
        private static float _ISOMolarMass(ComponentData[] data, ushort count)
        {
            // The accumulator starts at 0, so an entry list with count 0 yields 0 g/mol.
            float SingAccu = 0.0f;
            // Only data[0..count-1] is read, and entries past count are ignored. A count larger
            // than data.Length throws IndexOutOfRangeException at data[I].
            for(ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOMolarMass]);
            // Float sums in input order, so reordering the entries can change the last digits.
            return SingAccu;
        }

        /// <summary>
        /// Sum of x times the summation factor at 0 C. Rows holding 0.0 here contribute nothing to
        /// non-ideality. The next three helpers repeat this for the other temperatures.
        /// </summary>
        private static float _ISOSum_At0C(ComponentData[] data, ushort count)
        {
            // Same zero start as the molar-mass sum.
            float SingAccu = 0.0f;
            // Reads column 17 through the entry's PivotID. Helium and hydrogen add -0.01 per unit
            // fraction here.
            for(ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOSumFactorAt_0C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 18. Example: 0.9 methane and 0.1 ethane give 0.9*0.04452 + 0.1*0.0919 =
        /// 0.049258, so Z at 101.325 kPa is 1 - 0.049258^2 = 0.997574.
        /// </summary>
        private static float _ISOSum_At15C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOSumFactorAt_15C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 19 and is reached only when the metering code is TemperatureCode_15_55C.
        /// Methane gives 0.04437 per unit fraction.
        /// </summary>
        private static float _ISOSum_At15_55C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOSumFactorAt_15_55C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 20. Pure methane at 20 C gives 0.04317, so Z = 1 - 0.04317^2 = 0.998136 at
        /// 101.325 kPa.
        /// </summary>
        private static float _ISOSum_At20C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOSumFactorAt_20C]);
            return SingAccu;
        }

        /// <summary>
        /// Selects the summation-factor sum by metering code. 25C falls to the default 0, which
        /// gives Z = 1.
        /// </summary>
        private static float _ISOSum(ComponentData[] data, ushort count, TemperatureCode code)
        {
            // Calculate passes the same metering code to _ISOTcodeToKelvins and _ISOTcodeToZAir.
            // Adding a case here without adding one there makes Z and the volumes refer to
            // different temperatures.
            switch (code)
            {
                case TemperatureCode.TemperatureCode_0C :
                    return _ISOSum_At0C(data, count);
                case TemperatureCode.TemperatureCode_15C :
                    return _ISOSum_At15C(data, count);
                case TemperatureCode.TemperatureCode_15_55C:
                    return _ISOSum_At15_55C(data, count);
                case TemperatureCode.TemperatureCode_20C :
                    return _ISOSum_At20C(data, count);
                default :
                    // Reached by TemperatureCode_25C and by any int cast outside 0..4. Either way
                    // Z comes out as exactly 1.
                    return 0.0f;
            }
        }

        /// <summary>
        /// Mole-fraction-weighted gross molar heating value at 0 C, in kJ/mol. Inert rows hold 0,
        /// so they only dilute the mix. The next four helpers repeat this for the other
        /// temperatures.
        /// </summary>
        private static float _ISOCVg_At0C(ComponentData[] data, ushort count)
        {
            // Starting at 0 means a mix of only zero-gross rows gives 0 kJ/mol and, after
            // division, 0 MJ/kg.
            float SingAccu = 0.0f;
            // Reads column 21 through PivotID. Methane contributes 892.92 per unit fraction.
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOCVSup_kJ_mol_At_0C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 22. The 891.51 in Calculate's methane example comes from here.
        /// </summary>
        private static float _ISOCVg_At15C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOCVSup_kJ_mol_At_15C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 23. Methane gives 891.46 per unit fraction.
        /// </summary>
        private static float _ISOCVg_At15_55C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOCVSup_kJ_mol_At_15_55C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 24. Methane gives 891.05 per unit fraction.
        /// </summary>
        private static float _ISOCVg_At20C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOCVSup_kJ_mol_At_20C]);
            return SingAccu;
        }

        /// <summary>
        /// Reads column 25, the one temperature that has a gross column but no summation factor.
        /// Methane gives 890.58.
        /// </summary>
        private static float _ISOCVg_At25C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac * (float)isoDt.Rows[(int)data[I].PivotID][(int)Field.ISOCVSup_kJ_mol_At_25C]);
            return SingAccu;
        }

        /// <summary>
        /// Selects the gross sum by combustion code. An unrecognized code returns 0, which makes
        /// every heating value and Wobbe index zero.
        /// </summary>
        private static float _ISOCVg(ComponentData[] data, ushort count, TemperatureCode code)
        {
            // Only the combustion code arrives here. Calculate then subtracts _ISOCVn with the
            // same code.
            switch (code)
            {
                case TemperatureCode.TemperatureCode_0C:
                    return _ISOCVg_At0C(data, count);
                case TemperatureCode.TemperatureCode_15C:
                    return _ISOCVg_At15C(data, count);
                case TemperatureCode.TemperatureCode_15_55C:
                    return _ISOCVg_At15_55C(data, count);
                case TemperatureCode.TemperatureCode_20C:
                    return _ISOCVg_At20C(data, count);
                case TemperatureCode.TemperatureCode_25C:
                    return _ISOCVg_At25C(data, count);
                default:
                    // Only int values outside 0..4 land here; all five named codes have a case.
                    return 0.0f;
            }
        }

        /// <summary>
        /// Latent heat of the water formed per mole of mix: x * (H atoms / 2) * enthalpy. Dividing
        /// by 2 converts hydrogen atoms to moles of H2O. Example for methane at 0 C: 1 * 2 * 45.064
        /// = 90.128. The next four helpers repeat this for the other temperatures.
        /// </summary>
        private static float _ISOCVn_At0C(ComponentData[] data, ushort count)
        {
            // Per entry: fraction times half the hydrogen count times the 0 C enthalpy.
            float SingAccu = 0.0f;
            // The float cast comes before the division by 2, so the division is in float and keeps
            // halves.
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac *
                    ((float)isoDt.Rows[(int)data[I].PivotID][(int)Field.HydrogenAtoms] / 2) * EnthOfVapor_At0C);
            return SingAccu;
        }

        /// <summary>
        /// Uses EnthOfVapor_At15C. For the 0.9 methane / 0.1 ethane mix: 0.9*2*44.431 +
        /// 0.1*3*44.431 = 93.305.
        /// </summary>
        private static float _ISOCVn_At15C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac *
                    ((float)isoDt.Rows[(int)data[I].PivotID][(int)Field.HydrogenAtoms] / 2) * EnthOfVapor_At15C);
            return SingAccu;
        }

        /// <summary>
        /// Uses EnthOfVapor_At15_55C. Pure hydrogen gives 1 * 1 * 44.408 = 44.408.
        /// </summary>
        private static float _ISOCVn_At15_55C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac *
                    ((float)isoDt.Rows[(int)data[I].PivotID][(int)Field.HydrogenAtoms] / 2) * EnthOfVapor_At15_55C);
            return SingAccu;
        }

        /// <summary>
        /// Uses EnthOfVapor_At20C. Pure propane gives 4 * 44.222 = 176.888.
        /// </summary>
        private static float _ISOCVn_At20C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac *
                    ((float)isoDt.Rows[(int)data[I].PivotID][(int)Field.HydrogenAtoms] / 2) * EnthOfVapor_At20C);
            return SingAccu;
        }

        /// <summary>
        /// Uses EnthOfVapor_At25C, which the Water row also holds in its 25 C gross column, so
        /// water's net at 25 C is 0.
        /// </summary>
        private static float _ISOCVn_At25C(ComponentData[] data, ushort count)
        {
            float SingAccu = 0.0f;
            for (ushort I = 0; I < count; I++)
                SingAccu = SingAccu + (data[I].MoleFrac *
                    ((float)isoDt.Rows[(int)data[I].PivotID][(int)Field.HydrogenAtoms] / 2) * EnthOfVapor_At25C);
            return SingAccu;
        }

        /// <summary>
        /// Returns the amount Calculate subtracts from gross, not the net value itself.
        /// </summary>
        private static float _ISOCVn(ComponentData[] data, ushort count, TemperatureCode code)
        {
            // Uses the same combustion code as _ISOCVg, so gross and the latent term refer to one
            // temperature.
            switch (code)
            {
                case TemperatureCode.TemperatureCode_0C:
                    return _ISOCVn_At0C(data, count);
                case TemperatureCode.TemperatureCode_15C:
                    return _ISOCVn_At15C(data, count);
                case TemperatureCode.TemperatureCode_15_55C:
                    return _ISOCVn_At15_55C(data, count);
                case TemperatureCode.TemperatureCode_20C:
                    return _ISOCVn_At20C(data, count);
                case TemperatureCode.TemperatureCode_25C:
                    return _ISOCVn_At25C(data, count);
                default:
                    // Only int values outside 0..4 land here. Net then equals gross, because
                    // nothing is subtracted.
                    return 0.0f;
            }
        }

        /// <summary>
        /// Reference temperature in kelvin. 15.55C maps to 288.7. An unknown code gives 0.
        /// </summary>
        private static float _ISOTcodeToKelvins(TemperatureCode code)
        {
            // Calculate stores the result in SingT for both V0 and MolarVolume, so those two share
            // one temperature.
            switch (code)
            {
                case TemperatureCode.TemperatureCode_0C:
                    // 0 C plus 273.15. It gives V0 = 22.414 dm3/mol at 101.325 kPa.
                    return 273.15f;
                case TemperatureCode.TemperatureCode_15C :
                    return 288.15f;
                case TemperatureCode.TemperatureCode_15_55C :
                    // 15.55 + 273.15 = 288.7, giving V0 = 23.690 dm3/mol at 101.325 kPa.
                    return 288.7f;
                case TemperatureCode.TemperatureCode_20C :
                    // Gives V0 = 24.055 dm3/mol at 101.325 kPa.
                    return 293.15f;
                case TemperatureCode.TemperatureCode_25C :
                    return 298.15f;
                default :
                    // A kelvin value of 0 makes V0 0 and every per-volume value infinite.
                    return 0.0f;
            }
        }

        /// <summary>
        /// Same enthalpy constants that _ISOCVn applies directly. Calculate does not call this
        /// method.
        /// </summary>
        private static float _ISOTcodeToEnthalpy(TemperatureCode code)
        {
            // Each case returns the same constant that the matching _ISOCVn helper multiplies by.
            switch(code)
            {
                case TemperatureCode.TemperatureCode_0C :
                    return EnthOfVapor_At0C;
                case TemperatureCode.TemperatureCode_15C :
                    return EnthOfVapor_At15C;
                case TemperatureCode.TemperatureCode_15_55C :
                    return EnthOfVapor_At15_55C;
                case TemperatureCode.TemperatureCode_20C:
                    return EnthOfVapor_At20C;
                case TemperatureCode.TemperatureCode_25C :
                    return EnthOfVapor_At25C;
                default :
                    // Only int values outside 0..4 reach this default.
                    return 0.0f;
            }
        }

        /// <summary>
        /// Air Z for the metering temperature. 25C and any unknown code fall to 0, which turns Zair
        /// into 1 - (MeteringKpa/CombustionKpa).
        /// </summary>
        private static float _ISOTcodeToZAir(TemperatureCode code)
        {
            // Uses the metering code, like the kelvin and summation lookups.
            switch (code)
            {
                case TemperatureCode.TemperatureCode_0C:
                    return ZAir_At0C;
                case TemperatureCode.TemperatureCode_15C:
                    return ZAir_At15C;
                case TemperatureCode.TemperatureCode_15_55C:
                    return ZAir_At15_55C;
                case TemperatureCode.TemperatureCode_20C:
                    return ZAir_At20C;
                default:
                    // With air Z 0 and equal pressures, Zair becomes 1 - 1 = 0, so
                    // RealGas_RelativeDensity is 0 and the real Wobbe indices become infinite.
                    return 0.0f;
            }
        }
    }
}
