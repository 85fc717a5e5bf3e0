/*
 * Turns a mole-fraction vector into gas and liquid properties of a stream, using a 30-row table of
 * per-component constants that is held twice, once in FPS units and once in SI units.
 * StreamDataX.Calculate is the entry point. It picks one table, converts the fractions through
 * ComponentSplitter.ConvertFracs, gets Z from AGA8_2003.CalculateZ, and writes its results into
 * the fields of a StreamDataX that the caller supplies. That instance then exposes the results in
 * three ways: its own properties, the Tables and Finals views that read its fields live, and the
 * ID/name/value entries built by SendStreamDataAsList. Compound wraps one table row and maps
 * ValueField names onto its columns, and the static accessors read rows and cells of either table.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Calculations
{
    /// <summary>
    /// Static holder of the two constant tables, their column titles and the lookup helpers. It
    /// keeps no per-call state. Every result of a calculation lives in the StreamDataX instance
    /// passed to Calculate, so two instances hold independent results.
    /// </summary>
    internal sealed class GPA2145_16
    {
        /// <summary>
        /// This is the number of components, and the length of every per-component array and
        /// constant table.
        /// </summary>
        private const int CMPID_Max = 30;
        /// <summary>
        /// This is the compressibility of air used when converting ideal to real relative density.
        /// </summary>
        private const float zAir = 0.99959f;

        /// <summary>
        /// USC is an alias with the same numeric value as FPS, so any comparison against FPS also
        /// matches USC. Calculate uses the FPS table when the value equals FPS or USC. SI, or any
        /// other value, selects the SI table.
        /// </summary>
        public enum UnitSystem
        {
            FPS,
            SI,
            USC = FPS
        }

        /// <summary>
        /// The 40 members follow the column order of an FPS row and the order of the titles array,
        /// so the FPS indexer and GetTitle both use the raw enum value as a position. Inserting,
        /// removing or reordering a member shifts every later column for both. It also changes the
        /// SI remapping in Compound's ValueField indexer, which compares against Volume_ft3_Gallon
        /// and GrossHV_AsGas_btu_gal.
        /// </summary>
        public enum ValueField
        {
            MolarMass,
            BoilingTemp,
            TriplePointTemp,
            VaporPressure60,
            VaporPressure100,
            CriticalTemperature,
            CriticalPressure,
            CriticalDensity,
            AcentricFactor,
            DensOfLiquid_RelativeDens,
            DensOfLiquid_APIGravity,
            DensOfLiquid_Absolute,
            DensOfLiquid_TempCoeffOfDensity,
            /// <summary>
            /// Calculate multiplies this column by each converted mole fraction to build the ideal
            /// relative density, and corrects it with Z only after summing.
            /// </summary>
            DensOfGas_RelativeDens,
            DensOfGas_Volume,
            DensOfGas_Density,
            /// <summary>
            /// Calculate weights this column by mole fraction to get raw liquid volumes, then
            /// normalises them to liquid-volume percent, which in turn weights both liquid-density
            /// columns.
            /// </summary>
            Volume_Gal_Mole,
            /// <summary>
            /// Calculate divides 1000 by this column to get gallons of liquid per 1000 ft³ of gas
            /// for each component. In the per-component loop, a zero here means no liquid yield for
            /// that row.
            /// </summary>
            Volume_ft3_Gallon,
            Volume_IdealRatio,
            SummationFactor_1,
            SummationFactor_2,
            Compressibility,
            GrossHV_AsLiquid_btu_lbm,
            GrossHV_AsLiquid_btu_gal,
            GrossHV_AsGas_btu_lbm,
            /// <summary>
            /// This is the column summed into every gross heating value Calculate produces: dry,
            /// saturated and actual.
            /// </summary>
            GrossHV_AsGas_btu_ft3,
            GrossHV_AsGas_btu_gal,
            NetHv_AsLiquid_btu_lbm,
            /// <summary>
            /// This column plays the same role for the net heating values that
            /// GrossHV_AsGas_btu_ft3 plays for the gross ones.
            /// </summary>
            NetHv_AsGas_btu_ft3,
            VolumeAir,
            HeatOfVaporization,
            SpecificHeat_Cp_ideal_gas,
            SpecificHeat_Cy_ideal_gas,
            SpecificHeat_Co_sat_liquid,
            SpecificHeat_Ratio,
            Refractive,
            FlammabilityLimit_lower,
            FlammabilityLimit_upper,
            OctaneNumber_MotorMethod_D357,
            OctaneNumber_ResearchMethod_D908
        }

        /// <summary>
        /// Bundles one component's ID, formula and constant row. The row is kept by reference, and
        /// the ValueField indexer reads it by enum position.
        /// </summary>
        public class Compound
        {
            /// <summary>
            /// Set only by the constructor. The class has no setters, so a Compound never changes
            /// its ID, formula or row reference.
            /// </summary>
            private edbGlobalComponentID id;
            private string formula;
            /// <summary>
            /// Row of constants shared with the static table it came from. FPS rows hold 40 entries
            /// and SI rows hold 39, and that length alone decides whether the ValueField indexer
            /// remaps columns.
            /// </summary>
            private float[] values;

            /// <summary>
            /// Stores the array as given, without copying or checking its length. A row that is too
            /// short only fails, with IndexOutOfRangeException, when a column beyond its end is
            /// read.
            /// </summary>
            public Compound(edbGlobalComponentID pId, string pFormula, float[] pValues)
            {
                this.id = pId;
                this.formula = pFormula;
                this.values = pValues;
            }

            public edbGlobalComponentID GlobalID { get { return this.id; } }
            /// <summary>
            /// Formula strings repeat across isomers, for example on every C6H14 row, so Formula
            /// alone does not identify a row. Use GlobalID or the row position instead.
            /// </summary>
            public string Formula { get { return this.formula; } }
            /// <summary>
            /// The enum value is used directly as the array index of an FPS row, so the enum order
            /// must match its column order. The shorter SI rows have no ft3-per-gallon and no
            /// BTU-per-gallon column, so there each later field reads one place earlier per gap,
            /// and those two fields read the column that follows them.
            /// </summary>
            public float this[ValueField fID] { get { return this.values[(int)fID - (this.values.Length > (int)ValueField.OctaneNumber_ResearchMethod_D908 ? 0 : fID > ValueField.GrossHV_AsGas_btu_gal ? 2 : fID > ValueField.Volume_ft3_Gallon ? 1 : 0)]; } }
            /// <summary>
            /// Reads the stored position directly, with none of the SI remapping that the
            /// ValueField indexer applies. For an SI row, passing 21 (the value of Compressibility)
            /// reads column 21, while the ValueField indexer reads column 20 for that field because
            /// it subtracts one.
            /// </summary>
            public float this[int index] { get { return this.values[index]; } }
        }

        /// <summary>
        /// Holds the results of one Calculate call. The static Calculate writes into the private
        /// fields of the instance it is given, while the properties, the Tables and Finals views
        /// and SendStreamDataAsList only read them. Reusing an instance for a new call overwrites
        /// its arrays in place and replaces most scalars.
        /// </summary>
        public class StreamDataX
        {
            /// <summary>
            /// Read-only view of the per-component tables of its StreamDataX. The getters return
            /// the owner's live arrays, so values change on the next Calculate.
            /// </summary>
            public class Tables
            {
                /// <summary>
                /// Owner whose fields every getter reads. It is set once in the constructor and
                /// never replaced.
                /// </summary>
                StreamDataX src;
                public Tables(StreamDataX pSrc)
                {
                    this.src = pSrc;
                }

                /// <summary>
                /// Always returns an empty string, and carries ObjectID 21 like the matching
                /// property on StreamDataX.
                /// </summary>
                [ObjectID(21)]
                public string Name { get { return string.Empty; } }

                /// <summary>
                /// Always returns null, as Normalized does, so code walking these properties by
                /// ObjectID must allow a null array.
                /// </summary>
                [ObjectID(623)]
                public float[] Unnormalized { get { return null; } }

                [ObjectID(560)]
                public float[] Normalized { get { return null; } }

                /// <summary>
                /// Each entry is mole fraction times the component's molar mass, so the entries add
                /// up to the total molar mass rather than to 100.
                /// </summary>
                [ObjectID(488)]
                public float[] MolarMasses { get { return src.molarMasses; } }

                /// <summary>
                /// Entries are mole fraction times the tabulated gas relative density, with no Z or
                /// air-compressibility correction. The corrected stream value is on
                /// Finals.RealGasRelativeDensity.
                /// </summary>
                [ObjectID(732)]
                public float[] RealGasRelativeDensities { get { return src.realGasRelativeDensities; } }
                /// <summary>
                /// Returns the plain sum of those entries before the air/gas compressibility
                /// correction. For example, 0.9 methane and 0.1 propane in FPS units give 0.9 ×
                /// 0.5539 + 0.1 × 1.5225 ≈ 0.651.
                /// </summary>
                public float TotRealGasRelativeDensitiy { get { return src.totRealGasRelativeDensitiy; } }

                /// <summary>
                /// Entries are liquid-volume percent × 0.01 × tabulated liquid relative density, so
                /// together they sum to the stream's liquid relative density.
                /// </summary>
                [ObjectID(733)]
                public float[] RealLiquidRelativeDensities { get { return src.realLiquidRelativeDensities; } }

                /// <summary>
                /// Built with the same liquid-volume weighting, but from the absolute liquid
                /// density column, so the entries sum to Finals.LiquidDensity.
                /// </summary>
                [ObjectID(735)]
                public float[] LiquidDensities { get { return src.liquidDensities; } }

                /// <summary>
                /// Per-component gross HV scaled only by the table-pressure ratio, without Z or
                /// stream pressure and temperature. TotGrossBtu is their sum, taken from the
                /// composition with input index 5 set to zero.
                /// </summary>
                [ObjectID(289)]
                public float[] GrossBtus { get { return src.grossHvs; } }
                public float TotGrossBtu { get { return src.grossHv; } }

                /// <summary>
                /// Net counterpart of GrossBtus, built the same way from the net gas HV column.
                /// </summary>
                [ObjectID(290)]
                public float[] NetBtus { get { return src.netHvs; } }
                public float TotNetBtu { get { return src.netHv; } }

                /// <summary>
                /// Gallons of liquid per 1000 ft³ of gas for each component, at stream pressure and
                /// temperature. TotGpm is their sum.
                /// </summary>
                [ObjectID(296)]
                public float[] Gpms { get { return src.gpms; } }
                public float TotGpm { get { return src.totGpm; } }

                /// <summary>
                /// Liquid-volume percentages. They sum to 100 when any component has a nonzero
                /// molar volume, and stay all zeros otherwise, because the normalisation factor
                /// then falls back to 1.
                /// </summary>
                [ObjectID(644)]
                public float[] LvPrcts { get { return src.lvPrcts; } }

                /// <summary>
                /// Weight percentages, scaled the same way from the molar-mass contributions. They
                /// sum to 100 unless every contribution is zero.
                /// </summary>
                [ObjectID(645)]
                public float[] WtPrcts { get { return src.wtPrcts; } }
            }

            /// <summary>
            /// Read-only view of the scalar results of its StreamDataX, read live from the owner's
            /// fields.
            /// </summary>
            public class Finals
            {
                /// <summary>
                /// Owner whose fields every getter reads.
                /// </summary>
                StreamDataX src;
                public Finals(StreamDataX pSrc)
                {
                    this.src = pSrc;
                }

                /// <summary>
                /// Reset to 0 at the start of each Calculate. It stays at 0 when the stream has no
                /// positive gross HV, because the sum is built only inside that branch.
                /// </summary>
                [ObjectID(736)]
                public float ReidVaporPressure { get { return src.reidVaporPressure; } }

                /// <summary>
                /// Returns 1/Z, not Z. For a Z of 0.998 it reads about 1.002.
                /// </summary>
                [ObjectID(739)]
                public float ZFactor { get { return src.zFactor; } }

                /// <summary>
                /// Gross HV at stream pressure and temperature for the composition with input index
                /// 5 set to zero.
                /// </summary>
                [ObjectID(720)]
                public float GrossDryBtu { get { return src.grossDryHv; } }

                /// <summary>
                /// The dry gross value multiplied by the wet-gas factor from _calcXw.
                /// </summary>
                [ObjectID(721)]
                public float GrossSatBtu { get { return src.grossSaturatedHv; } }

                /// <summary>
                /// Gross HV with input index 5 put back into the composition. It equals GrossDryBtu
                /// when that input was zero.
                /// </summary>
                [ObjectID(722)]
                public float GrossActualBtu { get { return src.grossActualHv; } }

                /// <summary>
                /// The three net values follow the same dry, saturated and actual rules as the
                /// gross ones, using the net gas HV column.
                /// </summary>
                [ObjectID(723)]
                public float NetDryBtu { get { return src.netDryHv; } }

                [ObjectID(724)]
                public float NetSatBtu { get { return src.netSaturatedHv; } }

                [ObjectID(725)]
                public float NetActualBtu { get { return src.netActualHv; } }

                /// <summary>
                /// The Cn+ values are cumulative. C6+ sums rows 14 to 18, and each lighter total
                /// starts from the next heavier one and adds its own carbon-number rows.
                /// </summary>
                [ObjectID(727)]
                public float GpmC2_Plus { get { return src.gpmC2_Plus; } }

                [ObjectID(728)]
                public float GpmC3_Plus { get { return src.gpmC3_Plus; } }

                [ObjectID(729)]
                public float GpmC4_Plus { get { return src.gpmC4_Plus; } }

                [ObjectID(730)]
                public float GpmC5_Plus { get { return src.gpmC5_Plus; } }

                [ObjectID(731)]
                public float GpmC6_Plus { get { return src.gpmC6_Plus; } }

                /// <summary>
                /// Built from GrossDryBtu and RealGasRelativeDensity, so it uses the composition
                /// with input index 5 removed.
                /// </summary>
                [ObjectID(620)]
                public float Wobbe { get { return src.wobbe; } }

                /// <summary>
                /// The ideal relative-density sum corrected by the air compressibility and by 1/Z.
                /// </summary>
                [ObjectID(732)]
                public float RealGasRelativeDensity { get { return src.realGasRelativeDensity; } }

                /// <summary>
                /// Real relative density times a fixed factor, so it inherits both compressibility
                /// corrections.
                /// </summary>
                [ObjectID(734)]
                public float GasDensity { get { return src.gasDensity; } }

                [ObjectID(733)]
                public float RealLiquidRelativeDensity { get { return src.realLiquidRelativeDensity; } }

                [ObjectID(735)]
                public float LiquidDensity { get { return src.liquidDensity; } }

                /// <summary>
                /// Copied from the per-component GPM sum at the end of the gross-HV branch.
                /// </summary>
                [ObjectID(726)]
                public float Gpm { get { return src.gpm; } }

                /// <summary>
                /// Sum of mole fraction × molar mass. It is 0 after a call where the gross HV is
                /// not positive.
                /// </summary>
                [ObjectID(740)]
                public float TotMolarMass { get { return src.totMolarMass; } }

                /// <summary>
                /// Always returns 0. It is not derived from any field.
                /// </summary>
                [ObjectID(298)]
                public float UnnormalizedTotal { get { return 0.0f; } }
            }

            /// <summary>
            /// One flattened result. ID is a numeric identifier or -1, Value is either a boxed
            /// float or a float array, and Name is the label text.
            /// </summary>
            public class StreamDataObject
            {
                public int ID { get; set; }
                public object Value { get; set; }
                public string Name { get; set; }
                
                /// <summary>
                /// Returns Name, so converting an entry to a string shows its label. The result is
                /// null if Name was never set.
                /// </summary>
                public override string ToString()
                {
                    return this.Name;
                }
            }

            /// <summary>
            /// totRealGasRelativeDensitiy holds the uncorrected relative-density sum. The
            /// Z-corrected value is kept separately in realGasRelativeDensity.
            /// </summary>
            private float totMolarMass, totRealGasRelativeDensitiy;
            /// <summary>
            /// Calculate zeroes grossHv, netHv, totGpm, reidVaporPressure,
            /// realLiquidRelativeDensity and liquidDensity on entry. The remaining scalars here are
            /// assigned inside the gross-HV branch, and gpm is never zeroed on entry.
            /// </summary>
            private float grossHv, netHv, totGpm, reidVaporPressure, zFactor, grossDryHv, grossSaturatedHv,
                grossActualHv, netDryHv, netSaturatedHv, netActualHv, gpmC2_Plus, gpmC3_Plus, gpmC4_Plus,
                gpmC5_Plus, gpmC6_Plus, wobbe, realGasRelativeDensity, gasDensity, realLiquidRelativeDensity, liquidDensity, gpm;

            /// <summary>
            /// Per-component arrays, each CMPID_Max long and indexed like the constant tables. They
            /// are allocated once per instance and overwritten in place, so references taken
            /// earlier from the properties, the views or SendStreamDataAsList show later results.
            /// </summary>
            private float[] molarMasses = new float[CMPID_Max], realGasRelativeDensities = new float[CMPID_Max], realLiquidRelativeDensities = new float[CMPID_Max],
                liquidDensities = new float[CMPID_Max], grossHvs = new float[CMPID_Max], netHvs = new float[CMPID_Max], gpms = new float[CMPID_Max], lvPrcts = new float[CMPID_Max],
                wtPrcts = new float[CMPID_Max];

            /// <summary>
            /// Views created once by the constructor. TableData and FinalData hand out these same
            /// two objects every time.
            /// </summary>
            private Tables tblData;
            private Finals fnlData;
            /// <summary>
            /// Unit system of the last Calculate. Every stored value is in that system's units.
            /// </summary>
            private UnitSystem units;

            /// <summary>
            /// The Tables and Finals views are created once and hold this instance.
            /// </summary>
            public StreamDataX()
            {
                this.tblData = new Tables(this);
                this.fnlData = new Finals(this);
            }

            /// <summary>
            /// Returns the same view instance on every call, so the result does not need to be
            /// fetched again after a later Calculate.
            /// </summary>
            public Tables TableData { get { return this.tblData; } }
            public Finals FinalData { get { return this.fnlData; } }

            /// <summary>
            /// Always empty, matching Tables.Name.
            /// </summary>
            [ObjectID(21)]
            public string Name { get { return string.Empty; } }

            /// <summary>
            /// Always null, as are Normalized and the matching Tables properties.
            /// </summary>
            [ObjectID(623)]
            public float[] Unnormalized { get { return null; } }

            [ObjectID(560)]
            public float[] Normalized { get { return null; } }

            /// <summary>
            /// Reads FPS until the first Calculate, because FPS is the enum's zero value.
            /// </summary>
            public UnitSystem Units { get { return this.units; } }

            //table data
            [ObjectID(488)]
            public float[] MolarMasses { get { return this.molarMasses; } }
            /// <summary>
            /// Reset to 0 on entry and set only inside the gross-HV branch, so a stream with no
            /// positive gross HV reports 0.
            /// </summary>
            public float TotMolarMass { get { return this.totMolarMass; } }

            [ObjectID(732)]
            public float[] RealGasRelativeDensities { get { return this.realGasRelativeDensities; } }
            /// <summary>
            /// Returns the uncorrected relative-density sum, not the Z-corrected
            /// RealGasRelativeDensity.
            /// </summary>
            public float RealGasRelativeDensitiy { get { return this.totRealGasRelativeDensitiy; } }

            [ObjectID(733)]
            public float[] RealLiquidRelativeDensities { get { return this.realLiquidRelativeDensities; } }
            /// <summary>
            /// Returns the same field as RealLiquidRelativeDensity.
            /// </summary>
            public float TotRealLiquidRelativeDensity { get { return this.realLiquidRelativeDensity; } }

            [ObjectID(735)]
            public float[] LiquidDensities { get { return this.liquidDensities; } }
            /// <summary>
            /// Returns the same field as LiquidDensity.
            /// </summary>
            public float TotLiquidDensity { get { return this.liquidDensity; } }

            [ObjectID(289)]
            public float[] GrossHvs { get { return this.grossHvs; } }
            /// <summary>
            /// Sum of GrossHvs, scaled only by the table-pressure ratio. Z and stream conditions
            /// are applied later in the dry, saturated and actual values.
            /// </summary>
            public float GrossHv { get { return this.grossHv; } }

            [ObjectID(290)]
            public float[] NetHvs { get { return this.netHvs; } }
            /// <summary>
            /// Net counterpart of GrossHv, scaled only by the table-pressure ratio.
            /// </summary>
            public float NetHv { get { return this.netHv; } }

            [ObjectID(296)]
            public float[] Gpms { get { return this.gpms; } }
            /// <summary>
            /// Sum of Gpms, reset on entry to Calculate.
            /// </summary>
            public float TotGpm { get { return this.totGpm; } }

            [ObjectID(644)]
            public float[] LvPrcts { get { return this.lvPrcts; } }

            [ObjectID(645)]
            public float[] WtPrcts { get { return this.wtPrcts; } }

            //non-tabular
            [ObjectID(736)]
            public float ReidVaporPressure { get { return this.reidVaporPressure; } }

            /// <summary>
            /// Returns the reciprocal of Z as stored by Calculate, which is the form every derived
            /// value multiplies by.
            /// </summary>
            [ObjectID(739)]
            public float ZFactor { get { return this.zFactor; } }

            /// <summary>
            /// Gross HV at stream conditions for the composition with input index 5 set to zero,
            /// times 1/Z.
            /// </summary>
            [ObjectID(720)]
            public float GrossDryHv { get { return this.grossDryHv; } }

            [ObjectID(721)]
            public float GrossSaturatedHv { get { return this.grossSaturatedHv; } }

            /// <summary>
            /// Uses the composition with input index 5 restored when that input is nonzero.
            /// Otherwise it equals GrossDryHv.
            /// </summary>
            [ObjectID(722)]
            public float GrossActualHv { get { return this.grossActualHv; } }

            [ObjectID(723)]
            public float NetDryHv { get { return this.netDryHv; } }

            [ObjectID(724)]
            public float NetSatHv { get { return this.netSaturatedHv; } }

            [ObjectID(725)]
            public float NetActualHv { get { return this.netActualHv; } }

            /// <summary>
            /// Each Cn+ value contains the next heavier one plus the rows of its own carbon number,
            /// so a change to one sum carries into every lighter one.
            /// </summary>
            [ObjectID(727)]
            public float GpmC2_Plus { get { return this.gpmC2_Plus; } }

            [ObjectID(728)]
            public float GpmC3_Plus { get { return this.gpmC3_Plus; } }

            [ObjectID(729)]
            public float GpmC4_Plus { get { return this.gpmC4_Plus; } }

            [ObjectID(730)]
            public float GpmC5_Plus { get { return this.gpmC5_Plus; } }

            [ObjectID(731)]
            public float GpmC6_Plus { get { return this.gpmC6_Plus; } }

            [ObjectID(620)]
            public float Wobbe { get { return this.wobbe; } }

            [ObjectID(732)]
            public float RealGasRelativeDensity { get { return this.realGasRelativeDensity; } }

            [ObjectID(734)]
            public float GasDensity { get { return this.gasDensity; } }

            [ObjectID(733)]
            public float RealLiquidRelativeDensity { get { return this.realLiquidRelativeDensity; } }

            [ObjectID(735)]
            public float LiquidDensity { get { return this.liquidDensity; } }

            /// <summary>
            /// Copy of TotGpm made at the end of the gross-HV branch. Unlike TotGpm, it is not
            /// reset on entry, so it keeps the previous value when the branch is skipped.
            /// </summary>
            [ObjectID(726)]
            public float Gpm { get { return this.gpm; } }

            /// <summary>
            /// Fills `data` from the mole fractions. moleFracs must hold at least CMPID_Max entries
            /// in table order, and index 5 of it is modified during the call. uSys picks the FPS or
            /// SI constant table. KPaStream and tCStream are the stream conditions, and KPaTable is
            /// the base pressure of the tabulated HVs. `normalized` is passed through to
            /// ComponentSplitter.ConvertFracs.
            /// </summary>
            public static void Calculate(StreamDataX data, float[] moleFracs, float KPaStream, float tCStream, float KPaTable, UnitSystem uSys, bool normalized)
            {
                // Scratch array that ConvertFracs fills from moleFracs. Every loop pairs
                // converted[j] with table row j, so its order must match the rows of compoundsFPS
                // and compoundsSI.
                float[] converted = new float[CMPID_Max];
                // The wet-gas factor depends only on stream pressure, so it is taken once, before
                // any fractions are touched.
                float xWetGas = _calcXw(KPaStream);
                // Local accumulators for the raw liquid-volume total and the molar-mass total.
                // They feed only the two normalisation factors and totMolarMass.
                float totVolOfIdealAir = 0.0f, totLiqVol = 0.0f;
                // These resets keep the += sums below from carrying values over between calls on
                // the same instance.
                data.totMolarMass = 0.0f;
                data.totRealGasRelativeDensitiy = 0.0f;
                data.grossHv = 0.0f; data.netHv = 0.0f; data.totGpm = 0.0f; data.reidVaporPressure = 0.0f;
                data.realLiquidRelativeDensity = 0.0f; data.liquidDensity = 0.0f;
                // Selects one 30-row table. Since USC has the same value as FPS, it also picks the
                // FPS rows.
                Compound[] vals = (uSys == UnitSystem.FPS ? compoundsFPS : compoundsSI);
                data.units = uSys;

                //"Correction to 'real gas'" factor for Btu and SG calculations
                float psiFactTab = KPaTable * 0.145038f / 14.73f;
                // Both names hold table pressure in psia divided by 14.73 psia. With KPaTable =
                // 101.56, the factor is 101.56 × 0.145038 / 14.73 ≈ 1.000, so the tabulated HVs
                // pass through nearly unchanged.
                float psiHvFac = psiFactTab;
                // Stream °C is converted to Rankine, and 519.67 °R, which is 60 °F, is divided by
                // it. At 15.56 °C the factor is 519.67 / (60 + 459.67) = 1.000.
                float kvFacT = 519.67004f / (tCStream * 1.8f + 32f + 459.67f);
                // Stream pressure in psia divided by 14.73. For example, 200 kPa gives 200 ×
                // 0.145038 / 14.73 ≈ 1.969, so the dry HVs and GPMs nearly double, given the same
                // temperature ratio.
                float psiHvFactWork = KPaStream * 0.145038f / 14.73f;
                // This combines stream pressure relative to 14.73 psia with the temperature ratio
                // above. It applies to the dry HVs and to every GPM value.
                float workFactor = psiHvFactWork * kvFacT;

                //modify this value, 5 is isobutane
                float ibutanePercent = moleFracs[5];
                // This must happen before the first ConvertFracs call, so the dry totals, Z and
                // relative density are all computed without this component.
                moleFracs[5] = 0.0f;

                // The normalized flag is handed straight to ConvertFracs. This method applies no
                // further scaling to the fractions before using them.
                ComponentSplitter.ConvertFracs(converted, moleFracs, normalized);

                // The first pass builds per-component gross and net HV at table pressure, plus the
                // ideal gas relative density, each summed into its total.
                for (ulong j = 0; j < CMPID_Max; j++)
                {
                    // Each converted value is paired with vals[j], so row j must describe the same
                    // component as entry j of converted.
                    float convertedValue = converted[j];

                    //gross HV
                    float fact1 = convertedValue * vals[j][ValueField.GrossHV_AsGas_btu_ft3];
                    // Multiplies by the table-pressure ratio only. For 0.9 methane in FPS units,
                    // the product before this factor is 0.9 × 1010 = 909.
                    data.grossHvs[j] = fact1 * psiHvFac;
                    data.grossHv += data.grossHvs[j];

                    //net HV
                    fact1 = convertedValue * vals[j][ValueField.NetHv_AsGas_btu_ft3];
                    // Net HV uses the same factor. The same 0.9 methane gives 0.9 × 909.4 ≈ 818.5
                    // before scaling.
                    data.netHvs[j] = fact1 * psiHvFac;
                    data.netHv += data.netHvs[j];

                    //spg
                    data.realGasRelativeDensities[j] = convertedValue * vals[j][ValueField.DensOfGas_RelativeDens];
                    // The running total here is the uncorrected ideal sum. Z and air
                    // compressibility are applied only after the loop.
                    data.totRealGasRelativeDensitiy += data.realGasRelativeDensities[j];
                }

                // Everything derived is computed only when the gross HV total is positive.
                // Otherwise zFactor, the dry/sat/actual HVs, Wobbe, densities, GPMs, and the
                // liquid-volume and weight tables keep whatever an earlier call left in them. Only
                // the totals reset above, and the per-component HV and gas relative density
                // tables, are fresh.
                if (data.grossHv > 0.0f)
                {
                    // Z is taken at stream temperature and pressure for the composition with input
                    // index 5 zeroed. A returned Z of zero would make zFactor infinite in float
                    // arithmetic.
                    float z = AGA8_2003.CalculateZ(tCStream, KPaStream, converted);
                    // zFactor holds the reciprocal of the Z returned by AGA8_2003. Every later
                    // step multiplies by it, which has the same effect as dividing by Z.
                    data.zFactor = 1.0f / z;
                    // Ideal relative density times the air compressibility over the gas
                    // compressibility gives the real-gas value. For example, a sum of 0.6 with Z =
                    // 0.998 gives 0.6 × 0.99959 / 0.998 ≈ 0.60096.
                    data.realGasRelativeDensity = data.totRealGasRelativeDensitiy * zAir * data.zFactor;
                    // Per-component HVs already carry the table-pressure factor. workFactor then
                    // rescales to stream pressure and temperature.
                    data.grossDryHv = data.grossHv * data.zFactor * workFactor;
                    // The saturated value is the dry value scaled by the _calcXw factor, which
                    // depends only on stream pressure.
                    data.grossSaturatedHv = data.grossDryHv * xWetGas;
                    // Net dry follows the same path as gross dry: the table-pressure sum, times
                    // 1/Z, times workFactor.
                    data.netDryHv = data.netHv * data.zFactor * workFactor;
                    data.netSaturatedHv = data.netDryHv * xWetGas;
                    // Wobbe is the dry gross HV divided by the square root of the real relative
                    // density.
                    data.wobbe = data.grossDryHv / (float)Math.Sqrt(data.realGasRelativeDensity);
                    // Gas density is the real relative density times a fixed factor, so it
                    // inherits both the Z and the air-compressibility corrections.
                    data.gasDensity = data.realGasRelativeDensity * 76.4976f;
                    // A zero input at index 5 means the dry and actual compositions are the same,
                    // so the second conversion and summation are skipped.
                    if (ibutanePercent == 0.0f)
                    {
                        data.grossActualHv = data.grossDryHv;
                        data.netActualHv = data.netDryHv;
                    }
                    else
                    {
                        // Fresh sums are needed because the per-component HV arrays keep their
                        // dry-pass values.
                        float gActual = 0.0f, nActual = 0.0f;
                        //calc only the ib back in
                        moleFracs[5] = ibutanePercent;
                        // converted is overwritten here, so the GPM, liquid and weight loop below
                        // works on the composition that includes index 5.
                        ComponentSplitter.ConvertFracs(converted, moleFracs, normalized);
                        z = AGA8_2003.CalculateZ(tCStream, KPaStream, converted);
                        // Only totals are built here. The per-component HV tables are left with
                        // their dry-pass values.
                        for (ulong j = 0; j < CMPID_Max; j++)
                        {
                            float convertedValue = converted[j];
                            gActual += convertedValue * vals[j][ValueField.GrossHV_AsGas_btu_ft3];
                            nActual += convertedValue * vals[j][ValueField.NetHv_AsGas_btu_ft3];
                        }

                        // Z and the pressure/temperature factor from the dry pass are reused, so
                        // only the summed per-component HV differs between the dry and actual
                        // results.
                        data.grossActualHv = gActual * data.zFactor * workFactor;
                        data.netActualHv = nActual * data.zFactor * workFactor;
                    }

                    // The second pass builds GPM, liquid volume and mass contributions. A zero
                    // gallons-per-ft³ value gives a zero GPM for that component instead of a
                    // division by zero.
                    for (ulong j = 0; j < CMPID_Max; j++)
                    {
                        // When input index 5 was nonzero, converted now holds the full
                        // composition. GPMs, percentages, molar mass and vapor pressure therefore
                        // include that component, unlike the dry HVs, Z and relative density.
                        float convertedValue = converted[j];

                        //gpg
                        float fact1 = vals[j][ValueField.Volume_ft3_Gallon];
                        if (fact1 == 0)
                            data.gpms[j] = 0;
                        else
                            data.gpms[j] = convertedValue * 1000f * (1f / (vals[j][ValueField.Volume_ft3_Gallon])) * workFactor;
                        // totGpm was reset on entry, so this sum holds only this call's values.
                        data.totGpm += data.gpms[j];

                        // Mole fraction times liquid molar volume. These raw values become
                        // percentages only after the loop.
                        data.lvPrcts[j] = convertedValue * vals[j][ValueField.Volume_Gal_Mole];
                        totLiqVol += data.lvPrcts[j];

                        // Mole fraction times molar mass. The same value feeds molarMasses, the
                        // molar-mass total and, after scaling, the weight percentages.
                        data.wtPrcts[j] = convertedValue * vals[j][ValueField.MolarMass];
                        // molarMasses takes the mole-weighted molar mass before the weight-percent
                        // normalisation below, so it stays unnormalised while wtPrcts becomes
                        // percent.
                        data.molarMasses[j] = data.wtPrcts[j];
                        // Despite its name, this sums molar-mass contributions. The sum becomes
                        // totMolarMass and the weight-percent divisor.
                        totVolOfIdealAir += data.wtPrcts[j];
                        // The "RVP" output is the mole-fraction-weighted sum of the
                        // VaporPressure100 column.
                        data.reidVaporPressure += convertedValue * vals[j][ValueField.VaporPressure100];
                    }

                    // Gpm and TotGpm end up equal. Gpm is the value listed under ID 726.
                    data.gpm = data.totGpm;
                    // Example: 0.9 methane and 0.1 propane give 0.9 × 16.0425 + 0.1 × 44.0956 ≈
                    // 18.848.
                    data.totMolarMass = totVolOfIdealAir;

                    float normalizeLiqVol, normalizeMolar;
                    // A zero total leaves the factor at 1 instead of dividing by zero, so an empty
                    // liquid table stays all zeros. Otherwise the values are scaled to sum to 100.
                    // For example, a total of 2.5 gives a factor of 40.
                    if (totLiqVol == 0.0f)
                        normalizeLiqVol = 1.0f;
                    else
                        normalizeLiqVol = 1.0f / totLiqVol * 100f;
                    // The same rule applies to weights. With the total of 18.848 above, methane's
                    // 14.438 becomes 14.438 × 100 / 18.848 ≈ 76.6 percent and propane's 4.410
                    // becomes about 23.4 percent.
                    if (totVolOfIdealAir == 0.0f)
                        normalizeMolar = 1.0f;
                    else
                        normalizeMolar = 1.0f / totVolOfIdealAir * 100f;

                    // Liquid relative density and absolute density are liquid-volume-weighted,
                    // using the just-normalised percentages divided back to fractions (× 0.01).
                    for (ulong j = 0; j < CMPID_Max; j++)
                    {
                        // lvPrcts was freshly assigned in the previous loop, so this scaling is
                        // applied once per call and not compounded.
                        data.lvPrcts[j] *= normalizeLiqVol;
                        // Example: 60 percent methane and 40 percent propane by liquid volume give
                        // 0.6 × 0.3 + 0.4 × 0.50719 ≈ 0.383 in FPS units.
                        data.realLiquidRelativeDensities[j] = data.lvPrcts[j] * 0.01f * vals[j][ValueField.DensOfLiquid_RelativeDens];
                        data.realLiquidRelativeDensity += data.realLiquidRelativeDensities[j];
                        data.liquidDensities[j] = data.lvPrcts[j] * 0.01f * vals[j][ValueField.DensOfLiquid_Absolute];
                        data.liquidDensity += data.liquidDensities[j];
                        // Weight percentages are scaled in the same pass. molarMasses keeps the
                        // unscaled copy taken earlier.
                        data.wtPrcts[j] *= normalizeMolar;
                    }

                    //c6+
                    data.gpmC6_Plus = converted[14] * 1000f * (1f / (vals[14][ValueField.Volume_ft3_Gallon])) * workFactor;
                    // Rows 14 to 18 of both tables are hexane through decane. Each term repeats
                    // the per-component GPM formula with the same workFactor.
                    data.gpmC6_Plus += converted[15] * 1000f * (1f / (vals[15][ValueField.Volume_ft3_Gallon])) * workFactor;
                    data.gpmC6_Plus += converted[16] * 1000f * (1f / (vals[16][ValueField.Volume_ft3_Gallon])) * workFactor;
                    data.gpmC6_Plus += converted[17] * 1000f * (1f / (vals[17][ValueField.Volume_ft3_Gallon])) * workFactor;
                    data.gpmC6_Plus += converted[18] * 1000f * (1f / (vals[18][ValueField.Volume_ft3_Gallon])) * workFactor;

                    //c5+
                    data.gpmC5_Plus = data.gpmC6_Plus;
                    // Rows 12 and 13 are isopentane and normal pentane.
                    data.gpmC5_Plus += converted[12] * 1000f * (1f / (vals[12][ValueField.Volume_ft3_Gallon])) * workFactor;
                    data.gpmC5_Plus += converted[13] * 1000f * (1f / (vals[13][ValueField.Volume_ft3_Gallon])) * workFactor;

                    //c4+
                    data.gpmC4_Plus = data.gpmC5_Plus;
                    // Rows 10 and 11 are isobutane and normal butane.
                    data.gpmC4_Plus += converted[10] * 1000f * (1f / (vals[10][ValueField.Volume_ft3_Gallon])) * workFactor;
                    data.gpmC4_Plus += converted[11] * 1000f * (1f / (vals[11][ValueField.Volume_ft3_Gallon])) * workFactor;

                    //c3+
                    data.gpmC3_Plus = data.gpmC4_Plus;
                    // Row 4 is propane.
                    data.gpmC3_Plus += converted[4] * 1000f * (1f / (vals[4][ValueField.Volume_ft3_Gallon])) * workFactor;

                    //c2+
                    data.gpmC2_Plus = data.gpmC3_Plus;
                    // Row 3 is ethane. For scale, 0.05 propane at a workFactor of 1 in FPS units
                    // contributes 0.05 × 1000 / 36.391 ≈ 1.374 to every total from C3+ down.
                    data.gpmC2_Plus += converted[3] * 1000f * (1f / (vals[3][ValueField.Volume_ft3_Gallon])) * workFactor;
                }
            }

            /// <summary>
            /// Flattens results into ID/name/value entries. Array values are the live arrays, not
            /// copies. Per-component arrays use ID -1 and share a name with their total entry.
            /// </summary>
            public List<StreamDataObject> SendStreamDataAsList()
            {
                // A new list is built on each call. Scalar values are boxed copies taken now,
                // while array values are live references.
                List<StreamDataObject> objs = new List<StreamDataObject>();

                //table
                StreamDataObject obj = new StreamDataObject() { Value = this.molarMasses, ID = 488, Name = "Molar Mass" };
                // Molar-mass contributions, not percentages. They sum to the Molar Mass Total
                // entry at the end of the list.
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.lvPrcts, ID = 644, Name = "Liquid Volume %" };
                objs.Add(obj);

                // This ID and the others here are literals, not read from the ObjectID attributes,
                // so changing an attribute does not change this list.
                obj = new StreamDataObject() { Value = this.wtPrcts, ID = 445, Name = "Weight %" };
                objs.Add(obj);

                //final
                obj = new StreamDataObject() { Value = this.reidVaporPressure, ID = 736, Name = "RVP" };
                objs.Add(obj);

                // The Z Base entry holds zFactor, which is 1/Z.
                obj = new StreamDataObject() { Value = this.zFactor, ID = 286, Name = "Z Base" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.grossDryHv, ID = 720, Name = "Gross Dry BTU" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.grossSaturatedHv, ID = 721, Name = "Gross Sat BTU" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.grossActualHv, ID = 722, Name = "Gross Actual BTU" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.netDryHv, ID = 723, Name = "Net Dry BTU" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.netSaturatedHv, ID = 724, Name = "Net Sat BTU" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.netActualHv, ID = 725, Name = "Net Actual BTU" };
                objs.Add(obj);

                // The total entry comes right before its per-component array entry, and both carry
                // the same name, so consumers must use the ID or the value's type to tell them
                // apart.
                obj = new StreamDataObject() { Value = this.gpm, ID = 726, Name = "Gallons per 1000 SCF" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpms, ID = -1, Name = "Gallons per 1000 SCF" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpmC2_Plus, ID = 727, Name = "Gallons per 1000 SCF C2" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpmC3_Plus, ID = 728, Name = "Gallons per 1000 SCF C3" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpmC4_Plus, ID = 729, Name = "Gallons per 1000 SCF C4" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpmC5_Plus, ID = 730, Name = "Gallons per 1000 SCF C5" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gpmC6_Plus, ID = 731, Name = "Gallons per 1000 SCF C6" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.wobbe, ID = 291, Name = "Wobbe" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.realGasRelativeDensity, ID = 732, Name = "Real Relative Density Gas" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.realGasRelativeDensities, ID = -1, Name = "Real Relative Density Gas" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.gasDensity, ID = 734, Name = "Gas Density" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.realLiquidRelativeDensity, ID = 733, Name = "Real Relative Density Liquid" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.realLiquidRelativeDensities, ID = -1, Name = "Real Relative Density Liquid" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.liquidDensity, ID = 735, Name = "Liquid Density" };
                objs.Add(obj);

                obj = new StreamDataObject() { Value = this.liquidDensities, ID = -1, Name = "Liquid Density" };
                objs.Add(obj);

                // This last entry has ID -1 even though its value is a scalar, so an ID of -1
                // alone does not mark an array.
                obj = new StreamDataObject() { Value = this.totMolarMass, ID = -1, Name = "Molar Mass Total" };
                objs.Add(obj);

                // The list always holds the same 27 entries in a fixed order.
                return objs;
            }
        }

        /// <summary>
        /// Returns the array itself, so a caller writing into it changes the titles that GetTitle
        /// returns.
        /// </summary>
        public static string[] Titles { get { return titles; } }
        /// <summary>
        /// Uses the enum value as a position, so each of the 40 ValueField members maps to one
        /// title.
        /// </summary>
        public static string GetTitle(ValueField vf) { return titles[(int)vf]; }

        /// <summary>
        /// This is 40, the number of ValueField members and of columns in an FPS row.
        /// </summary>
        public static int ColumnCount { get { return titles.Length; } }

        /// <summary>
        /// The count is taken from the FPS table. The SI table has the same number of rows.
        /// </summary>
        public static int CompoundCount { get { return compoundsFPS.Length; } }

        /// <summary>
        /// Valid row positions run from 0 to 29.
        /// </summary>
        public static Compound GetCompoundFPS(int index) { return compoundsFPS[index]; }

        /// <summary>
        /// Uses the ID's numeric value as the row position, so the row order must follow that
        /// enum's numbering.
        /// </summary>
        public static Compound GetCompoundFPS(edbGlobalComponentID index) { return compoundsFPS[(int)index]; }

        /// <summary>
        /// Both arguments are raw positions, read through Compound's int indexer with no remapping.
        /// </summary>
        public static float GetCompoundValueFPS(int index, int field) { return compoundsFPS[index][field]; }

        /// <summary>
        /// ValueField lookup on an FPS row, where the enum value equals the column position.
        /// </summary>
        public static float GetCompoundValueFPS(edbGlobalComponentID index, ValueField field) { return compoundsFPS[(int)index][field]; }

        public static float GetCompoundValueFPS(edbGlobalComponentID index, int field) { return compoundsFPS[(int)index][field]; }

        /// <summary>
        /// SI rows are in the same component order as the FPS rows.
        /// </summary>
        public static Compound GetCompoundSI(int index) { return compoundsSI[index]; }

        public static Compound GetCompoundSI(edbGlobalComponentID index) { return compoundsSI[(int)index]; }

        /// <summary>
        /// The column is a raw position in the shorter SI row. For fields after Volume_ft3_Gallon,
        /// this position differs from the ValueField value.
        /// </summary>
        public static float GetCompoundValueSI(int index, int field) { return compoundsSI[index][field]; }

        /// <summary>
        /// Applies the SI remapping in Compound's ValueField indexer.
        /// </summary>
        public static float GetCompoundValueSI(edbGlobalComponentID index, ValueField field) { return compoundsSI[(int)index][field]; }

        /// <summary>
        /// The field is a raw SI column position, like the int overload above.
        /// </summary>
        public static float GetCompoundValueSI(edbGlobalComponentID index, int field) { return compoundsSI[(int)index][field]; }

        /// <summary>
        /// Returns the wet-gas factor for the saturated HV from stream pressure converted to psia.
        /// Four bands apply: above 15, 14.7 to 15, 14.67 to 14.7, and below 14.67.
        /// </summary>
        private static float _calcXw(float pressKpa)
        {
            // Converts kPa to psia with the same 0.145038 factor that Calculate uses.
            float psia = pressKpa * .145038f;
            // Example: 101.325 kPa is about 14.696 psia, which fails the first two tests and
            // returns 0.9826 from the third. Exactly 15 psia falls to the second band.
            if (psia > 15)
                return 0.9829f;
            if (psia >= 14.7f)
                return 0.9826f;
            if (psia >= 14.67f)
                return 0.9826f;
            // Any pressure under 14.67 psia, including zero and negative inputs, ends here.
            return 0.9825f;
        }

        /// <summary>
        /// Column titles by ValueField position. Both VaporPressure titles and both "as Liquid" HV
        /// titles are identical strings.
        /// </summary>
        private static string[] titles = {
            "Molar Mass", "Boiling Temp.", "Triple Point Temp.", "Vapor Pressure", "Vapor Pressure", "Critical Temperature",
            "Critical Pressure", "Critical Density", "Acentric Factor", "Liquid Density Relative", "Liquid Density API Gravity",
            "Liquid Density Absolute", "Liquid Density Temp. Coeff. of density", "Ideal Gas Density Relative", "Ideal Gas Density Volume",
            "Ideal Gas Density", "Volume Liquid", "Volume Gas/Gallon liq.", "Volume Ratio ideal gas/liq.", "Summation Factor (Z=1-P*b^2)",
            "Summation Factor (Z=1-p/p0*b^2)", "Compressibility Factor", "Gross HV Fuel as Liquid", "Gross HV Fuel as Liquid",
            "Gross HV Fuel as Ideal gas", "Gross HV Fuel as Ideal gas", "Gross HV Fuel as Ideal gas", "Net HV Fuel as Liquid",
            "Net HV Fuel as Ideal gas", "Air Vol./Ideal gas Vol. Ratio", "Heat of Vaporization", "Specific Heat Cp ideal gas",
            "Specific Heat Cy ideal gas", "Specific Heat C\uF073 sat. liquid", "Specific Heat k=Cp/Cv", "Refractive Index",
            "Flammability Lower Limit", "Flammability Upper Limit", "Octane Number Motor Method D-357", "Octane Number Research Method D-908"
        };

        //for class compound:  id, formula, molarMass, boilF, triplePointF, vaporPressF60, vaporPressF100, critTempF, critPressF, critDensF,
        //                             acentricFactor, densOfLiqRelDens, densOfLiqAPIGrav, densOfLiqAbs, densOfLiqTempCoef, densOfGasRelDens, 
        //                             densOfGasVol, densOfGasDens, volLiqGal, volLiqFt3Gal, ratiosIdealVol, summationF1, summationF2, 
        //                             compressibilityF, grossHV_liq_btu_lbm, grossHV_liq_btu_gal, grossHV_gas_btu_lbm, grossHV_gas_btu_ft3,
        //                             grossHV_gas_btu_gal, netHV_liq_btu_lbm, netHV_gas_btu_ft3, volumeAir, heatOfVaporization, specHeatCp,
        //                             specHeatCy, specHeatCo, specHeatRatio, refractiveF, flammLimitLower, flammLimitUpper, octaneNumberMotor, 
        //                             octaneNumberResearch
        private static Compound[] compoundsFPS = {
            /*methane*/       new Compound(edbGlobalComponentID.Methane, "CH4", new float[]{16.0425f, -258.66f, -296.42f, 495.62f, 5000.0f, -116.66f, 667.1f, 10.154f, 0.0114f, 0.3f, 340f, 2.5f, 0f, 0.5539f, 23.6549f, 42.27f, 6.417f, 59.138f, 442.38f, 0.0116f, 0.04438f, 0f, 0f, 0f, 23892f, 1010f, 59729f, 0f, 909.4f, 9.552f, 219.6f, 0.5266f, 0.4028f, 0f, 1.3073f, 1.00042f, 5f, 15f, 0f, 0f}),
            /*nitrogen*/      new Compound(edbGlobalComponentID.Nitrogen, "N2", new float[]{28.0134f, -320.43f, -346f, 0f, 0f, -232.53f, 492.5f, 19.559f, 0.0372f, 0.80687f, 43.868f, 6.7271f, 0f, 0.9672f, 13.5465f, 73.82f, 4.1643f, 91.128f, 681.69f, 0.00442f, 0.01696f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 85.63f, 0.2483f, 0.1774f, 0f, 1.3996f, 0f, 0f, 0f, 0f, 0f}),
            /*co2*/           new Compound(edbGlobalComponentID.CarbonDioxide, "CO2", new float[]{44.0095f, -109.24f, -69.81f, 747.8f, 0f, 87.76f, 1070f, 29.191f, 0.2239f, 0.81716f, 41.66f, 6.8129f, -0.00801f, 1.5195f, 8.6227f, 115.97f, 6.4598f, 58.746f, 439.45f, 0.0195f, 0.0748f, 0.5764f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 246.5f, 0.1992f, 0.1541f, 0.6857f, 1.2929f, 1.22624f, 0f, 0f, 0f, 0f}),
            /*Ethane*/        new Compound(edbGlobalComponentID.Ethane, "C2H6", new float[]{30.069f, -127.44f, -297.01f, 0f, 800f, 89.91f, 706.7f, 12.871f, 0.0995f, 0.35628f, 265.66f, 2.9704f, -0.00733f, 1.0382f, 12.6204f, 79.24f, 10.123f, 37.488f, 280.43f, 0.0238f, 0.0913f, 0.5788f, 22185f, 65897f, 22334f, 1769.7f, 66340f, 20281f, 1619f, 16.715f, 210.4f, 0.4079f, 0.3418f, 0.9664f, 1.1932f, 1.00072f, 2.9f, 13f, 0.05f, 1.6f }),
            /*propane*/       new Compound(edbGlobalComponentID.Propane, "C3H8", new float[]{44.0956f, -43.8f, -305.72f, 107.71f, 188.62f, 206.13f, 616.6f, 13.764f, 0.1521f, 0.50719f, 147.49f, 4.2285f, -0.00167f, 1.5225f, 8.6059f, 116.2f, 10.428f, 36.391f, 272.22f, 0.0347f, 0.1329f, 0.8499f, 21491f, 90875f, 21654f, 2516.1f, 91563f, 19760f, 2315f, 23.879f, 183f, 0.3873f, 0.3423f, 0.6183f, 1.1316f, 1.00103f, 2f, 9.5f, 97.1f, 1.8f }),
            /*water*/         new Compound(edbGlobalComponentID.Water, "H2O", new float[]{18.0153f, 211.95f, 32.018f, 0.2564f, 0.9505f, 705.11f, 3200.1f, 20.102f, 0.3443f, 1f, 10f, 8.3372f, -9E-05f, 0.62202f, 21.0645f, 47.473f, 2.1608f, 175.62f, 1313.7f, 0.0651f, 0.2496f, 0.9989f, 0f, 0f, 1059.8f, 50.31f, 8835.4f, 0f, 0f, 0f, 970.12f, 0.44478f, 0.33455f, 1.0003f, 1.3295f, 0f, 0f, 0f, 0f, 0f }),
            /*h2s*/           new Compound(edbGlobalComponentID.HydrogenSulfide, "H2S", new float[]{34.0809f, -76.54f, -121.81f, 230.4f, 395f, 211.91f, 1305.3f, 21.68f, 0.1005f, 0.79886f, 45.628f, 6.6602f, -0.00171f, 1.1767f, 11.1348f, 89.81f, 5.1171f, 74.16f, 554.76f, 0.0239f, 0.0917f, 0.846f, 6892.4f, 45905f, 7094f, 637.1f, 47248f, 6332f, 586.79f, 7.164f, 234.9f, 0.2383f, 0.18f, 0.5088f, 1.3236f, 1.33416f, 4.3f, 45.5f, 0f, 0f }),
            /*hydrogen*/      new Compound(edbGlobalComponentID.Hydrogen, "H2", new float[]{2.0159f, -423.01f, -434.55f, 0f, 0f, -400.01f, 188f, 1.952f, -0.2187f, 0.070918f, 1863.8f, 0.59126f, 0f, 0.0696f, 188.247f, 5.31f, 3.4095f, 111.3f, 832.6f, 0f, 0f, 0f, 0f, 0f, 61022f, 324.2f, 36080f, 0f, 273.9f, 2.388f, 192.9f, 3.4076f, 2.4225f, 0f, 1.4067f, 1.36215f, 4.0f, 74.2000f, 0f, 0f }),
            /*co*/            new Compound(edbGlobalComponentID.CarbonMonoxide, "CO", new float[]{28.0101f, -312.72f, -336.98f, 0f, 0f, -220.52f, 506.8f, 18.972f, 0.0497f, 0.79399f, 46.714f, 6.6197f, 0f, 0.9671f, 13.5481f, 73.81f, 4.2313f, 89.684f, 670.88f, 0.0056f, 0.0216f, 0f, 0f, 0f, 4342f, 320.5f, 28745f, 0f, 320.5f, 2.388f, 92.3f, 0.2484f, 0.1775f, 0f, 1.3994f, 0f, 12.5f, 74.2f, 0f, 0f }),
            /*o2*/            new Compound(edbGlobalComponentID.Oxygen, "O2", new float[]{31.9988f, -297.33f, -361.82f, 0f, 0f, -181.43f, 731.4f, 27.228f, 0.0222f, 1.1423f, -7.63f, 9.5238f, 0f, 1.1048f, 11.8593f, 84.322f, 3.3599f, 112.95f, 844.89f, 0.0072f, 0.02752f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 91.6f, 0.2189f, 0.1569f, 0f, 1.3956f, 0f, 0f, 0f, 0f, 0f }),
            /*iB*/            new Compound(edbGlobalComponentID.Isobutane, "C4H10", new float[]{58.1222f, 10.85f, -254.96f, 38.225f, 72.644f, 274.39f, 526.3f, 14.078f, 0.1835f, 0.56283f, 119.91f, 4.6925f, -0.00121f, 2.0068f, 6.529f, 153.16f, 12.386f, 30.637f, 229.18f, 0.0441f, 0.169f, 0.9188f, 21081f, 98924f, 21232f, 3251.9f, 99630f, 19440f, 3000f, 31.043f, 157f, 0.3866f, 0.3525f, 0.5641f, 1.0969f, 1.00123f, 1.8f, 8.5f, 97.6f, 0.1f }),
            new Compound(edbGlobalComponentID.NormalButane, "C4H10", new float[]{58.1222f, 31.12f, -216.85f, 26.027f, 51.567f, 305.56f, 550.6f, 14.078f, 0.2008f, 0.5842f, 110.71f, 4.8706f, -0.00108f, 2.0068f, 6.529f, 153.16f, 11.933f, 31.801f, 237.89f, 0.047f, 0.1801f, 0.9386f, 21137f, 102950f, 21300f, 3262.3f, 103740f, 19495f, 3011f, 31.043f, 165.8f, 0.3949f, 0.3608f, 0.5692f, 1.0947f, 1.00133f, 1.5f, 9f, 89.6f, 93.8f }),
            new Compound(edbGlobalComponentID.Isopentane, "C5H12", new float[]{72.1488f, 82.09f, -256.9f, 9.417f, 20.474f, 368.96f, 489.9f, 14.733f, 0.2274f, 0.62514f, 94.848f, 5.212f, -0.00089f, 2.4911f, 5.2597f, 190.12f, 13.843f, 27.414f, 205.07f, 0.0576f, 0.2206f, 0.9677f, 20891f, 108880f, 21044f, 4000.9f, 109680f, 19303f, 3699f, 38.206f, 147.6f, 0.3828f, 0.3553f, 0.5311f, 1.0775f, 1.35639f, 1.3f, 8f, 90.3f, 92.3f}),
            new Compound(edbGlobalComponentID.NormalPentane, "C5H12", new float[]{72.1488f, 96.91f, -201.42f, 6.888f, 15.576f, 385.79f, 488.8f, 14.483f, 0.2515f, 0.63071f, 92.85f, 5.2584f, -0.00086f, 2.4911f, 5.2597f, 190.12f, 13.721f, 27.658f, 206.89f, 0.0606f, 0.2323f, 0.974f, 20923f, 110020f, 21085f, 4008.7f, 110870f, 19335f, 3707f, 38.206f, 153.7f, 0.3879f, 0.3603f, 0.5427f, 1.0764f, 1.35981f, 1.4f, 8.3f, 62.6f, 61.7f }),
            new Compound(edbGlobalComponentID.Hexane, "C6H14", new float[]{86.1754f, 155.68f, -139.58f, 1.914f, 4.961f, 453.8f, 436.9f, 14.557f, 0.2986f, 0.66406f, 81.582f, 5.5364f, -0.00076f, 2.9754f, 4.4036f, 227.09f, 15.565f, 24.38f, 182.38f, 0.0776f, 0.2973f, 0.9884f, 20783f, 115060f, 20943f, 4755.9f, 115950f, 19233f, 4404f, 45.37f, 144f, 0.3857f, 0.3626f, 0.5285f, 1.0635f, 1.37673f, 1.1f, 7.7f, 26f, 24.8f }),
            new Compound(edbGlobalComponentID.Heptane, "C7H16", new float[]{100.2019f, 209.08f,  -131.08f, 0.5413f, 1.619f, 512.56f, 396.8f, 14.483f, 0.3494f, 0.68823f, 74.101f, 5.7379f, -0.00068f, 3.4597f, 3.7872f, 264.05f, 17.463f, 21.73f, 162.56f, 0.0951f, 0.3646f, 0.9951f, 20680f, 118660f, 20839f, 5502.6f, 119570f, 19155f,  5100f, 52.534f, 136.2f, 0.3841f, 0.3643f, 0.5268f, 1.0544f, 1.38995f, 1f, 7f, 0f,0f}),
            new Compound(edbGlobalComponentID.Octane, "C8H18", new float[]{114.2285f, 258.12f, -70.2f, 0.1546f, 0.5349f, 564.22f, 360.7f, 14.664f, 0.3971f, 0.70655f, 68.768f, 5.8907f, -0.00063f, 3.944f, 3.3221f, 301.01f, 19.391f, 19.57f, 146.39f, 0.1128f, 0.4326f, 0.998f, 20601f, 121350f, 20760f, 6249f, 122290f, 19096f, 5796f, 59.697f, 129.9f, 0.3829f, 0.3655f, 0.524f, 1.0476f, 1.3996f, 0.8f, 6.5f, 0f, 0f }),
            new Compound(edbGlobalComponentID.Nonane, "C9H20", new float[]{128.2551f, 303.37f, -64.21f, 0.04535f, 0.1809f, 610.52f, 330.8f, 14.492f, 0.4433f, 0.72224f, 64.418f, 6.0215f, -0.00061f, 4.4283f, 2.9588f, 337.97f, 21.3f, 17.816f, 133.28f, 0.1307f, 0.5009f, 0.9992f, 20543f, 123700f, 20701f, 6996.3f, 124650f, 19054f, 6493f, 66.861f, 124.1f, 0.382f, 0.3665f, 0.5192f, 1.0423f, 1.40719f, 0.7f, 5.6f, 0f, 0f }),
            new Compound(edbGlobalComponentID.Decane, "C10H22", new float[]{142.2817f, 345.42f, -21.37f, 0.01335f, 0.06148f, 652.19f, 305f, 14.567f, 0.4884f, 0.73458f, 61.127f, 6.1244f, -0.00059f, 4.9126f, 2.6671f, 374.93f, 23.232f, 16.334f, 122.19f, 0.1556f, 0.5967f, 0.9997f, 20494f, 125510f, 20651f, 7742.9f, 126480f, 19018f, 7190f, 74.025f, 118.8f, 0.3813f, 0.3673f, 0.5155f, 1.038f, 1.41384f, 0.7f, 5.4f, 0f, 0f }),
            new Compound(edbGlobalComponentID.Helium, "He", new float[]{4.0026f, -452.07f, -455.75f, 0f, 0f, -450.32f, 33.115f, 4.3437f, -0.3836f, 0.12479f, 1002.4f, 1.0404f, 0f, 0.1382f, 94.809f, 10.55f, 3.8471f, 98.641f, 737.88f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 8.841f, 1.2404f, 0.7442f, 0f, 1.6667f, 0f, 0f, 0f, 0f, 0f }),
            new Compound(edbGlobalComponentID.Argon, "Ar", new float[]{39.948f, -185.848f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f }),
            new Compound(edbGlobalComponentID._2_2_DimethylPropane, "C5H12", new float[]{72.1488f, 49.11f, 2.21f, 18.19f, 36.71f, 321.06f, 463.5f, 14.728f, 0.1961f, 0.5953f, 106.2f, 4.9631f, -0.00101f, 2.4911f, 5.2597f, 190.12f, 14.537f, 26.105f, 195.28f, 0.0519f, 0.199f, 0.9482f, 20823f, 103346f, 20959f, 3984.8f, 104022f, 19235f, 3683f, 38.206f, 135.7f, 0.3886f, 0.361f, 0.5374f, 1.0762f, 0f, 1.3f, 7.5f, 80.2f, 85.5f}),
            new Compound(edbGlobalComponentID._2_MethylPentane, "C6H14", new float[]{86.1754f, 140.38f, -244.39f, 2.729f, 6.772f, 436.19f, 440.9f, 14.606f, 0.2797f, 0.65786f, 83.591f, 5.4847f, -0.00077f, 2.9754f, 4.4036f, 227.09f, 15.712f, 24.153f, 180.67f, 0.0729f, 0.2795f, 0.9853f, 20753f, 113826f, 20906f, 4747.4f, 114662f, 19202f, 4395f, 45.37f, 138.9f, 0.3833f, 0.3603f, 0.5232f, 1.064f, 1.37402f, 1.2f, 7f, 73.5f, 73.4f}),
            new Compound(edbGlobalComponentID._3_MethylPentane, "C6H14", new float[]{86.1754f, 145.85f, -261.2f, 2.439f, 6.103f, 448.54f, 453f, 14.591f, 0.2719f, 0.66914f, 79.965f, 5.5787f, -0.00075f, 2.9754f, 4.4036f, 227.09f, 15.447f, 24.567f, 183.77f, 0.0711f, 0.2724f, 0.9877f, 20906f, 116627f, 20919f, 4750.4f, 116700f, 19355f, 4398f, 45.37f, 139.9f, 0.3774f, 0.3544f, 0.5189f, 1.065f, 1.37894f, 1.2f, 7.7f, 74.3f, 74.5f}),
            new Compound(edbGlobalComponentID._2_2_DimethylButane, "C6H14", new float[]{86.1754f, 121.49f, -146.12f, 4.236f, 9.86f, 420.7f, 449.9f, 14.74f, 0.2323f, 0.65403f, 84.851f, 5.4528f, -0.00077f, 2.9754f, 4.4036f, 227.09f, 15.804f, 24.012f, 179.62f, 0.061f, 0.2339f, 0.9842f, 20845f, 113663f, 20857f, 4736.3f, 113729f, 19294f, 4384f, 45.37f, 131.5f, 0.3812f, 0.3581f, 0.5148f, 1.0643f, 1.37141f, 1.2f, 7f, 93.4f, 91.8f}),
            new Compound(edbGlobalComponentID._2_3_DimethylButane, "C6H14", new float[]{86.1754f, 136.34f, -198.54f, 3.057f, 7.41f, 440.62f, 454.4f, 14.938f, 0.2464f, 0.66599f, 80.966f, 5.5525f, -0.00073f, 2.9754f, 4.4036f, 227.09f, 15.52f, 24.451f, 182.91f, 0.0672f, 0.2575f, 0.9862f, 20883f, 115952f, 20896f, 4745.1f, 116023f, 19332f, 4393f, 45.37f, 135.6f, 0.3747f, 0.3516f, 0.5132f, 1.0655f, 1.37732f, 1.2f, 7f, 94.3f, 0.3f}),
            new Compound(edbGlobalComponentID.Ethylene, "C2H4", new float[]{28.0532f, -154.79f, -272.49f, 0f, 0f, 48.56f, 731.3f, 13.374f, 0.0866f, 0.5682f, 117.53f, 4.7372f, 0f, 0.9686f, 13.5273f, 73.92f, 5.9219f, 64.081f, 479.36f, 0.0207f, 0.0795f, 0f, 0f, 0f, 21640f, 1599.7f, 102515f, 0f, 1499f, 14.327f, 207.4f, 0.3573f, 0.2865f, 0f, 1.2471f, 0f, 2.9f, 32f, 75.6f, 0.03f }),
            new Compound(edbGlobalComponentID.Propylene, "C3H6", new float[]{42.0797f, -53.72f, -301.35f, 131.3f, 227.3f, 195.91f, 660.6f, 14.335f, 0.1461f, 0.5226f, 139.26f, 4.3571f, -0.0018f, 1.4529f, 9.0182f, 110.89f, 9.6578f, 39.293f, 293.93f, 0.0327f, 0.1254f, 0.8345f, 20875f, 90954f, 21040f, 2333f, 91672f, 19514f, 2182f, 21.491f, 188.7f, 0.3572f, 0.3101f, 0.6036f, 1.1519f, 1.31616f, 2.1f, 11.1f, 84.9f, 0.2f }),
            new Compound(edbGlobalComponentID.MethylAlcohol, "CH4O", new float[]{32.0419f, 148.07f, -143.57f, 1.481f, 4.641f, 464.41f, 1191.6f, 17.573f, 0.5625f, 0.79595f, 46.275f, 6.636f, -0.00065f, 1.1063f, 11.8433f, 84.44f, 4.8285f, 78.592f, 587.91f, 0.0764f, 0.293f, 0.9803f, 9749f, 64694f, 10265f, 866.7f, 68117f, 8557f, 766.1f, 7.164f, 473.4f, 0.3238f, 0.2618f, 0.5921f, 1.2367f, 1.33038f, 5.5f, 44f, 0f, 0f}),
            new Compound(edbGlobalComponentID.SulfurDioxide, "SO2", new float[]{64.0638f, 13.97f, -103.81f, 41.01f, 85.53f, 315.48f, 1143.5f, 32.775f, 0.2557f, 1.3952f, -30.081f, 11.632f, -0.00109f, 2.212f, 5.9235f, 168.82f, 5.5077f, 68.901f, 515.41f, 0.0361f, 0.1383f, 0.9426f, 2153f, 25039f, 1992f, -336.3f, 23169f, 2153f, -336.3f, 0f, 167.3f, 0.1474f, 0.1164f, 0.3295f, 1.2664f, 0f, 0f, 0f, 0f, 0f}),
        };

        /// <summary>
        /// These are the SI rows, in the same component order as compoundsFPS.
        /// </summary>
        private static Compound[] compoundsSI = {
            new Compound(edbGlobalComponentID.Methane, "CH4", new float[]{16.0425f, 111.67f, 90.69f, 3375.5f, 35000.0f, 190.56f, 4599f, 162.66f, 0.0114f, 0.3f, 340f, 300f, 0f, 0.5539f, 1.4739f, 0.67848f, 53.475f, 442.17f, 0.00442f, 0.04453f, 0f, 0f, 0f, 55.575f, 37.706f, 26.922f, 33.95f, 9.552f, 510.8f, 2.2036f, 1.6853f, 0f, 1.3075f, 1.00042f, 5f, 15f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Nitrogen, "N2", new float[]{28.0134f, 77.355f, 63.151f, 0f, 0f, 126.19f, 3396f, 313.3f, 0.0372f, 0.8068f, 43.884f, 806.1f, 0f, 0.9672f, 0.8441f, 1.1848f, 34.753f, 680.4f, 0.0017f, 0.01712f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 199.2f, 1.0395f, 0.7427f, 0f, 1.3996f, 0f, 0f, 0f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.CarbonDioxide, "CO2", new float[]{44.0095f, 194.69f, 216.59f, 5087f, 0f, 304.1f, 7377f, 467.6f, 0.2239f, 0.82195f, 40.652f, 821.2f, -0.01392f, 1.5195f, 0.5373f, 1.8613f, 53.59f, 441.2f, 0.00745f, 0.075f, 0.5814f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 573.3f, 0.8334f, 0.6445f, 2.8376f, 1.2931f, 1.22994f, 0f, 0f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Ethane, "C2H6", new float[]{30.069f, 184.57f, 90.37f, 0f, 5500f, 305.32f, 4872.2f, 206.18f, 0.0995f, 0.35817f, 263.56f, 357.85f, -0.01277f, 1.0382f, 0.7864f, 1.2717f, 84.027f, 281.4f, 0.0091f, 0.0916f, 0.5834f, 51.604f, 18467f, 51.951f, 66.066f, 47.172f, 60.43f, 16.715f, 489.4f, 1.7054f, 1.4289f, 4.005f, 1.1935f, 1.00072f, 2.9f, 13f, 0.05f, 1.6f, 0f}),
            new Compound(edbGlobalComponentID.Propane, "C3H8", new float[]{44.0956f, 231.04f, 85.53f, 731.51f, 1369.4f, 369.89f, 4251.2f, 220.48f, 0.1521f, 0.50796f, 147.07f, 507.5f, -0.00299f, 1.5225f, 0.5362f, 1.8649f, 86.888f, 272.13f, 0.0132f, 0.1333f, 0.8514f, 49.99f, 25370f, 50.369f, 93.934f, 45.961f, 86.42f, 23.879f, 425.6f, 1.6191f, 1.4305f, 2.584f, 1.1318f, 1.00103f, 2f, 9.5f, 97.1f, 1.8f, 0f}),
            new Compound(edbGlobalComponentID.Water, "H2O", new float[]{18.0153f, 373.12f, 273.16f, 1.7058f, 7.3849f, 647.1f, 22064f, 322f, 0.3443f, 1f, 10f, 999.102f, -0.00015f, 0.62202f, 1.3125f, 0.76191f, 18.031f, 1311.3f, 0.02495f, 0.2511f, 0.9989f, 0f, 0f, 2.4662f, 1.879f, 0f, 0f, 0f, 2256.5f, 1.862f, 1.4005f, 4.1888f, 1.3295f, 0f, 0f, 0f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.HydrogenSulfide, "H2S", new float[]{34.0809f, 212.85f, 187.7f, 1565f, 2863f, 373.1f, 9000f, 347.28f, 0.1005f, 0.8001f, 45.353f, 799.4f, -0.00306f, 1.1767f, 0.6938f, 1.4414f, 42.63f, 554.6f, 0.00913f, 0.092f, 0.8475f, 16.031f, 12815f, 16.501f, 23.784f, 14.727f, 21.905f, 7.164f, 546.4f, 0.9976f, 0.7536f, 2.1277f, 1.3237f, 1.33424f, 4.3f, 45.5f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Hydrogen, "H2", new float[]{2.0159f, 20.37f, 13.96f, 0f, 0f, 33.15f, 1296.4f, 31.26f, -0.2187f, 0.070912f, 1863.9f, 70.848f, 0f, 0.0696f, 11.7293f, 0.0853f, 28.45f, 831f, 0f, 0f, 0f, 0f, 0f, 141.95f, 12.102f, 0f, 10.223f, 2.388f, 448.7f, 14.2647f, 10.1402f, 0f, 1.4067f, 1.36272f, 4f, 74.2f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.CarbonMonoxide, "CO", new float[]{28.0101f, 81.64f, 68.16f, 0f, 0f, 132.86f, 3494f, 303.91f, 0.0497f, 0.79393f, 46.727f, 793.21f, 0f, 0.9671f, 0.8442f, 1.1846f, 35.31f, 669.6f, 0.00216f, 0.0217f, 0f, 0f, 0f, 10.1f, 11.965f, 0f, 11.965f, 2.388f, 214.7f, 1.04f, 0.7432f, 0f, 1.3994f, 0f, 12.5f, 74.2f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Oxygen, "O2", new float[]{31.9988f, 90.188f, 54.361f, 0f, 0f, 154.58f, 5043f, 436.14f, 0.0222f, 1.1422f, -7.62f, 1141.2f, 0f, 1.1048f, 0.7389f, 1.3533f, 28.04f, 843.3f, 0.00275f, 0.02764f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 213.1f, 0.9166f, 0.6568f, 0f, 1.3956f, 0f, 0f, 0f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Isobutane, "C4H10", new float[]{58.1222f, 261.4f, 113.73f, 258.99f, 531.21f, 407.81f, 3629f, 225.5f, 0.1835f, 0.56346f, 119.63f, 562.95f, -0.00217f, 2.0068f, 0.4068f, 2.4581f, 103.25f, 229.02f, 0.0168f, 0.1695f, 0.9198f, 49.038f, 27606f, 49.388f, 121.4f, 45.216f, 112f, 31.043f, 365.1f, 1.6162f, 1.4731f, 2.3586f, 1.0971f, 1.00123f, 1.8f, 8.5f, 97.6f, 0.1f, 0f}),
            new Compound(edbGlobalComponentID.NormalButane, "C4H10", new float[]{58.1222f, 272.66f, 134.9f, 176.15f, 378.49f, 425.13f, 3796f, 228f, 0.2008f, 0.58478f, 110.47f, 584.25f, -0.00194f, 2.0068f, 0.4068f, 2.4581f, 99.482f, 237.68f, 0.0179f, 0.1807f, 0.9394f, 49.166f, 28725f, 49.546f, 121.79f, 45.345f, 112.4f, 31.043f, 385.7f, 1.6511f, 1.508f, 2.3805f, 1.0949f, 1.00133f, 1.5f, 9f, 89.6f, 93.8f, 0f}),
            new Compound(edbGlobalComponentID.Isopentane, "C5H12", new float[]{72.1488f, 300.98f, 112.65f, 63.57f, 151.51f, 460.35f, 3378f, 236f, 0.2274f, 0.62564f, 94.668f, 625.08f, -0.0016f, 2.4911f, 0.3277f, 3.0514f, 115.42f, 204.85f, 0.022f, 0.2214f, 0.9682f, 48.593f, 30375f, 48.95f, 149.36f, 44.898f, 138.1f, 38.206f, 343.3f, 1.6003f, 1.4851f, 2.2208f, 1.0776f, 1.35669f, 1.3f, 8f, 90.3f, 92.3f, 0f}),
            new Compound(edbGlobalComponentID.NormalPentane, "C5H12", new float[]{72.1488f, 309.21f, 143.47f, 46.45f, 115.67f, 469.7f, 3370f, 232f, 0.2515f, 0.63119f, 92.68f, 630.62f, -0.00154f, 2.4911f, 0.3277f, 3.0514f, 114.41f, 206.67f, 0.0232f, 0.233f, 0.9744f, 48.668f, 30691f, 49.045f, 149.65f, 44.974f, 138.4f, 38.206f, 357.6f, 1.6216f, 1.5064f, 2.2698f, 1.0765f, 1.3601f, 1.4f, 8.3f, 62.6f, 61.7f, 0f}),
            new Compound(edbGlobalComponentID.Hexane, "C6H14", new float[]{86.1754f, 341.86f, 177.83f, 12.86f, 37.292f, 507.5f, 3012f, 233.18f, 0.2986f, 0.66452f, 81.436f, 663.92f, -0.00137f, 2.9754f, 0.2744f, 3.6446f, 129.8f, 182.17f, 0.0296f, 0.2984f, 0.9886f, 48.342f, 32095f, 48.715f, 177.55f, 44.735f, 164.39f, 45.37f, 334.9f, 1.6125f, 1.516f, 2.2104f, 1.0636f, 1.37698f, 1.1f, 7.7f, 26f, 24.8f, 0f}),
            new Compound(edbGlobalComponentID.Heptane, "C7H16", new float[]{100.2019f, 371.53f, 182.55f, 3.622f, 12.326f, 540.13f, 2736f, 232f, 0.3494f, 0.68864f, 73.977f, 688.02f, -0.00122f, 3.4597f, 0.236f, 4.2378f, 145.64f, 162.35f, 0.0364f, 0.366f, 0.9952f, 48.103f, 33096f, 48.474f, 205.42f, 44.555f, 190.39f, 52.534f, 316.9f, 1.6057f, 1.5227f, 2.2038f, 1.0545f, 1.39024f, 1f, 7f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Octane, "C8H18", new float[]{114.2285f, 398.77f, 216.37f, 1.03f, 4.1263f, 568.83f, 2487f, 234.9f, 0.3971f, 0.70693f, 68.661f, 706.3f, -0.00114f, 3.944f, 0.207f, 4.831f, 161.73f, 146.2f, 0.0431f, 0.4343f, 0.9981f, 47.919f, 33845f, 48.29f, 233.29f, 44.418f, 216.38f, 59.697f, 302.2f, 1.6008f, 1.528f, 2.1918f, 1.0476f, 1.39987f, 0.8f, 6.5f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Nonane, "C9H20", new float[]{128.2551f, 423.91f, 219.7f, 0.301f, 1.414f, 594.6f, 2281f, 232.14f, 0.4433f, 0.72262f, 64.315f, 721.97f, -0.00109f, 4.4283f, 0.1844f, 5.4242f, 177.65f, 133.1f, 0.05f, 0.5028f, 0.9992f, 47.784f, 34498f, 48.152f, 261.19f, 44.32f, 242.4f, 66.861f, 288.6f, 1.5967f, 1.5319f, 2.1719f, 1.0423f, 1.40742f, 0.7f, 5.6f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Decane, "C10H22", new float[]{142.2817f, 447.27f, 243.5f, 0.08827f, 0.4867f, 617.7f, 2103f, 233.34f, 0.4884f, 0.73496f, 61.027f, 734.3f, -0.00106f, 4.9126f, 0.1662f, 6.0174f, 193.77f, 122.03f, 0.0595f, 0.5991f, 0.9997f, 47.671f, 35004f, 48.037f, 289.06f, 44.236f, 268.39f, 74.025f, 276.4f, 1.5938f, 1.5354f, 2.1562f, 1.0381f, 1.41409f, 0.7f, 5.4f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Helium, "He", new float[]{4.0026f, 4.2238f, 2.1768f, 0f, 0f, 5.1953f, 228.32f, 69.58f, -0.3836f, 0.12478f, 1002.5f, 124.67f, 0f, 0.1382f, 5.9074f, 0.16928f, 32.106f, 736.47f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 20.564f, 5.1932f, 3.1159f, 0f, 1.6667f, 0f, 0f, 0f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.Argon, "Ar", new float[39]),
            new Compound(edbGlobalComponentID._2_2_DimethylPropane, "C5H12", new float[]{72.1488f, 282.65f, 256.6f, 123f, 269.9f, 433.74f, 3196f, 235.93f, 0.1961f, 0.59585f, 105.98f, 595.31f, -0.00182f, 2.4911f, 0.3277f, 3.0514f, 121.2f, 195.1f, 0.0198f, 0.1996f, 0.9489f, 48.435f, 28834f, 48.753f, 148.76f, 44.741f, 137.49f, 38.206f, 315.7f, 1.6239f, 1.5086f, 2.2469f, 1.0764f, 0f, 1.3f, 7.5f, 80.2f, 85.5f, 0f}),
            new Compound(edbGlobalComponentID._2_MethylPentane, "C6H14", new float[]{86.1754f, 333.36f, 119.6f, 18.35f, 50.71f, 497.7f, 3040f, 233.97f, 0.2797f, 0.65831f, 83.444f, 657.72f, -0.00138f, 2.9754f, 0.2744f, 3.6446f, 131f, 180.5f, 0.0279f, 0.2805f, 0.9855f, 48.274f, 31750f, 48.629f, 177.23f, 44.665f, 164.08f, 45.37f, 323.1f, 1.6021f, 1.5056f, 2.1879f, 1.0641f, 1.37434f, 1.2f, 7f, 73.5f, 73.4f, 0f}),
            new Compound(edbGlobalComponentID._3_MethylPentane, "C6H14", new float[]{86.1754f, 336.4f, 110.26f, 16.4f, 45.74f, 504.56f, 3123.1f, 233.73f, 0.2719f, 0.66959f, 79.823f, 668.99f, -0.00135f, 2.9754f, 0.2744f, 3.6446f, 128.8f, 183.6f, 0.0271f, 0.2729f, 0.9879f, 48.628f, 32532f, 48.659f, 177.34f, 45.019f, 164.19f, 45.37f, 325.3f, 1.5774f, 1.4809f, 2.1701f, 1.0652f, 1.37924f, 1.2f, 7.7f, 74.3f, 74.5f, 0f}),
            new Compound(edbGlobalComponentID._2_2_DimethylButane, "C6H14", new float[]{86.1754f, 322.87f, 174.2f, 28.54f, 73.42f, 489.09f, 3101.8f, 236.12f, 0.2323f, 0.6545f, 84.696f, 653.91f, -0.00139f, 2.9754f, 0.2744f, 3.6446f, 131.8f, 179.4f, 0.0233f, 0.2345f, 0.9845f, 48.487f, 31706f, 48.515f, 176.82f, 44.878f, 163.66f, 45.37f, 305.8f, 1.5931f, 1.4967f, 2.1529f, 1.0645f, 1.37172f, 1.2f, 7f, 93.4f, 91.8f, 0f}),
            new Compound(edbGlobalComponentID._2_3_DimethylButane, "C6H14", new float[]{86.1754f, 331.12f, 145.07f, 20.57f, 55.37f, 500.16f, 3132.8f, 239.28f, 0.2464f, 0.66642f, 80.829f, 665.82f, -0.00131f, 2.9754f, 0.2744f, 3.6446f, 129.4f, 182.7f, 0.0256f, 0.258f, 0.9865f, 48.576f, 32343f, 48.606f, 177.15f, 44.967f, 163.99f, 45.37f, 315.4f, 1.5659f, 1.4694f, 2.1462f, 1.0657f, 1.37762f, 1.2f, 7f, 94.3f, 0.3f, 0f}),
            new Compound(edbGlobalComponentID.Ethylene, "C2H4", new float[]{28.0532f, 169.38f, 103.99f, 0f, 0f, 282.35f, 5042f, 214.24f, 0.0866f, 0.56815f, 117.55f, 567.64f, 0f, 0.9686f, 0.8429f, 1.1864f, 49.42f, 478.4f, 0.0079f, 0.0798f, 0f, 0f, 0f, 50.337f, 59.721f, 0f, 55.96f, 14.327f, 482.4f, 1.4941f, 1.1977f, 0f, 1.2475f, 0f, 2.9f, 32f, 75.6f, 0.03f, 0f }),
            new Compound(edbGlobalComponentID.Propylene, "C3H6", new float[]{42.0797f, 225.53f, 87.95f, 892f, 1648.5f, 364.21f, 4555f, 229.63f, 0.1461f, 0.52346f, 138.82f, 522.99f, -0.00321f, 1.4529f, 0.5619f, 1.7797f, 80.46f, 293.9f, 0.0125f, 0.1258f, 0.8362f, 48.557f, 25395f, 48.941f, 87.097f, 45.39f, 81.46f, 21.491f, 439f, 1.4937f, 1.2961f, 2.5227f, 1.1525f, 1.31657f, 2.1f, 11.1f, 84.9f, 0.2f, 0f }),
            new Compound(edbGlobalComponentID.MethylAlcohol, "CH4O", new float[]{32.0419f, 337.63f, 175.61f, 9.899f, 35.52f, 513.38f, 8215.9f, 281.49f, 0.5625f, 0.7964f, 46.175f, 795.68f, -0.00118f, 1.1063f, 0.7379f, 1.3551f, 40.27f, 587.2f, 0.0293f, 0.295f, 0.9805f, 22.677f, 18044f, 23.878f, 32.358f, 19.904f, 28.599f, 7.164f, 1101f, 1.3547f, 1.0952f, 2.4761f, 1.2369f, 1.3306f, 5.5f, 44f, 0f, 0f, 0f}),
            new Compound(edbGlobalComponentID.SulfurDioxide, "SO2", new float[]{64.0638f, 263.13f, 197.7f, 277.1f, 630.6f, 430.64f, 7884f, 525f, 0.2557f, 1.3966f, -30.183f, 1395.3f, -0.00196f, 2.212f, 0.3691f, 2.7094f, 45.91f, 515f, 0.0138f, 0.1388f, 0.9433f, -5.0074f, -6986.9f, -4.633f, -12.553f, -5.0074f, -12.553f, 0f, 3891f, 0.6167f, 0.4869f, 1.3792f, 1.2665f, 0f, 0f, 0f, 0f, 0f, 0f}),
       };
    }
}
