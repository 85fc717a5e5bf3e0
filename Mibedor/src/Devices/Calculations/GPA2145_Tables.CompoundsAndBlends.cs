/*
 * Holds compound property tables in the units labelled FPS and SI and builds blend recipes on top
 * of them. A compound name becomes a row index by exact match in CompoundNames, and that index
 * plus a column position from ColumnsFPS or ColumnsSI reads one value from the matching DataTable.
 * ComponentRecipeConstituent copies a fixed set of those columns for one compound together with
 * its content fraction, and ComponentRecipe sums its constituents' values weighted by fraction.
 * Changing Units on a recipe pushes the new units to each constituent, which rereads its row, and
 * then recalculates the blend. CustomCompounds is saved and loaded as names and fractions only,
 * with every value looked up again on load.
 */
using Mibedor.Devices.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Mibedor.Devices.Calculations
{


    // Tables abstracted from GPA2145-16
    partial class GPA2145_Tables
    {

        /// <summary>
        /// FPS is 0 and so the default for any TableUnits field; it selects ColumnsFPS and the FPS
        /// table, while SI selects ColumnsSI and the SI table.
        /// </summary>
        public enum TableUnits { FPS=0, SI }
        /// <summary>
        /// Column labels for the FPS table, 42 entries. An entry's position is the column index
        /// GetValue reads, so the fixed indexes in Update depend on this order: 2 is Molar Mass,
        /// and 27 is the gross heating value of the ideal gas per ft3.
        /// </summary>
        public static string[] ColumnsFPS = new string[] {
                "Name"
                ,"Formula"
                ,"Molar Mass"
                ,"Boiling Temperature [14.696 psia] (°F)"
                ,"Triple Point Temperature (°F)"
                ,"Reid Vapor Pressure [60°F] (psia)"
                ,"Reid Vapor Pressure [100°F] (psia)"
                ,"Critical Temperature (°F)"
                ,"Critical Pressure (psia)"
                ,"Critical Density (lbm/ft3)"
                ,"Acentric Factor"
                ,"Density of Liquid : Relative [60°F/60°F] [60°F, 14.696 psia]"
                ,"Density of Liquid : API gravity [60°F, 14.696 psia]"
                ,"Density of Liquid : Absolute [60°F, 14.696 psia] (lbm/gal)"
                ,"Density of Liquid : Temperature coefficient [60°F, Sat.] (1/°F)"
                ,"Density of Ideal Gas : Relative [60°F, 14.696 psia]"
                ,"Density of Ideal Gas : Volume [60°F, 14.696 psia] (ft3/lbm)"
                ,"Density of Ideal Gas : Density [60°F, 14.696 psia] (lbm/1000 ft3)"
                ,"Volume : Liquid [60°F, 14.696 psia] (gal/lbmol)"
                ,"Volume : ft3 ideal gas/gallon liquid [60°F, 14.696 psia] (ft3/gal)"
                ,"Volume : Ratio, ideal gas/liquid [60°F, 14.696 psia]"
                ,"Summation Factor : Z=1-P*b2 [60°F] (1/psia^0.5)"
                ,"Summation Factor : Z=1-P/P0*b2 [P0=14.696 psia 60°F]"
                ,"Compressibility Factor [60°F]"
                ,"Gross Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/lbm)"
                ,"Gross Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/gal)"
                ,"Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/lbm)"
                ,"Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/ft3)"
                , "Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/gal)"
                , "Net Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/lbm)"
                , "Net Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/ft3)"
                , "Volume of Air Required to Burn One Vol. of Ideal Gas"
                , "Heat of Vaporization [14.696 psia] (BTU/lbm)"
                , "Specific Heat : Cp, ideal gas [60°F] (BTU/(lbm °F)"
                , "Specific Heat : Cv, ideal gas [60°F] (BTU/(lbm °F)"
                , "Specific Heat : C0, sat. liquid [60°F] (BTU/(lbm °F)"
                , "Specific Heat : k=Cp/Cv [60°F]"
                , "Refractive Index, nD [60°F]"
                , "Flammability Limits : Lower [100°F, 14.696 psia] (volume % in air)"
                , "Flammability Limits : Upper [100°F, 14.696 psia] (volume % in air)"
                ,"Octane Number : Motor Method D-357"
                ,"Octane Number : Research Method D-908"};
        /// <summary>
        /// Same 42 positions as ColumnsFPS with SI labels; positions 19 and 28 hold empty strings
        /// so the later entries stay aligned. Some labels differ from their FPS counterparts in
        /// spacing as well as units, so a label only resolves against the array for its own units.
        /// </summary>
        public static string[] ColumnsSI = new string[] {
                "Name"
                ,"Formula"
                ,"Molar Mass"
                ,"Boiling Temperature [101.325 kPa] (°K)"
                ,"Triple Point Temperature (°K)"
                ,"Reid Vapor Pressure [15°C] (kPa)"
                ,"Reid Vapor Pressure[40°C] (kPa)"
                ,"Critical Temperature (°K)"
                ,"Critical Pressure (kPa)"
                ,"Critical Density (kg/m3)"
                ,"Acentric Factor"
                ,"Density of Liquid : Relative [15°C/15°C] [15°C, 101.325 kPa]"
                ,"Density of Liquid : API gravity [15°C, 101.325 kPa]"
                ,"Density of Liquid : Absolute [15°C, 101.325 kPa] (kg/m3)"
                ,"Density of Liquid : Temperature coefficient [15°C, Sat.] (1/°K)"
                ,"Density of Ideal Gas : Relative [15°C, 101.325 kPa]"
                ,"Density of Ideal Gas : Volume [15°C, 101.325 kPa] (m3/kg)"
                ,"Density of Ideal Gas : Density [15°C, 101.325 kPa] (kg/m3)"
                ,"Volume : Liquid [15°C, 101.325 kPa] (cm3/mol)"
                ,""
                ,"Volume : Ratio, ideal gas/liquid [15°C, 101.325 kPa]"
                ,"Summation Factor : Z=1-P*b2 [15°C] (1/kPa^0.5)"
                ,"Summation Factor : Z=1-P/P0*b2 [P0=101.325 kPa 15°C]"
                ,"Compressibility Factor [15°C]"
                ,"Gross Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/kg)"
                ,"Gross Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/m3)"
                ,"Gross Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/kg)"
                ,"Gross Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/m3)"
                ,""
                ,"Net Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/kg)"
                ,"Net Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/m3)"
                ,"Volume of Air Required to Burn One Vol.of Ideal Gas"
                ,"Heat of Vaporization [101.325 kPa] (kJ/kg)"
                ,"Specific Heat : Cp, ideal gas [15°C] (kJ/(kg °C)"
                ,"Specific Heat : Cv, ideal gas [15°C] (kJ/(kg °C)"
                ,"Specific Heat : C0, sat. liquid [15°C] (kJ/(kg °C))"
                ,"Specific Heat : k=Cp/Cv [15°C]"
                ,"Refractive Index, nD [15°C]"
                ,"Flammability Limits : Lower [310°K, 101.325kPa] (volume % in air)"
                ,"Flammability Limits : Upper [310°K, 101.325kPa] (volume % in air)"
                ,"Octane Number : Motor Method D-357"
                ,"Octane Number : Research Method D-908"};

        /// <summary>
        /// Lookup keys for CompoundToTableIndex. A compound's position here is used directly as its
        /// row in both tables, so entries must stay in table row order. Matching is exact and
        /// case-sensitive, so "Methylcyclohexane" is found only with its capital M. The array
        /// length is also the bound that Compound and Formula check.
        /// </summary>
        public static string[] CompoundNames = new string[] {  "methane",
                                            "ethane",
                                            "propane",
                                            "isobutane",
                                            "n-butane",
                                            "isopentane",
                                            "n-pentane",
                                            "n-hexane",
                                            "n-heptane",
                                            "n-octane",
                                            "n-nonane",
                                            "n-decane",
                                            "ethylene",
                                            "propylene",
                                            "carbon dioxide",
                                            "hydrogen sulfide",
                                            "nitrogen",
                                            "oxygen",
                                            "helium",
                                            "water",
                                            "hydrogen",
                                            "carbon monoxide",
                                            "hydrogen chloride",
                                            "carbonyl sulfide",
                                            "chlorine",
                                            "ammonia",
                                            "sulfur dioxide",
                                            "methanol",
                                            "ethanol",
                                            "ethyne",
                                            "1,2-propadiene",
                                            "1-propyne",
                                            "1,3-butadiene",
                                            "1,2-butadiene",
                                            "2-methylpropene",
                                            "1-butene",
                                            "(E)-2-butene",
                                            "(Z)-2-butene",
                                            "2-methyl-1,3-butadiene",
                                            "3-methyl-1-butene",
                                            "1-pentene",
                                            "2-methyl-1-butene",
                                            "(E)-2-pentene",
                                            "(Z)-2-pentene",
                                            "2-methyl-2-butene",
                                            "cyclopentane",
                                            "2,2-dimethylpropane",
                                            "benzene",
                                            "methylcyclopentane",
                                            "cyclohexane",
                                            "2,2-dimethylbutane",
                                            "2,3-dimethylbutane",
                                            "2-methylpentane",
                                            "3-methylpentane",
                                            "toluene",
                                            "1,1-dimethylcyclopentane",
                                            "trans-1,3-dimethylcyclopentane",
                                            "cis-1,3-dimethylcyclopentane",
                                            "trans-1,2-dimethylcyclopentane",
                                            "cis-1,2-dimethylcyclopentane",
                                            "Methylcyclohexane",
                                            "ethylcyclopentane",
                                            "cycloheptane",
                                            "2,2-dimethylpentane",
                                            "2,4-dimethylpentane",
                                            "2,2,3-trimethylbutane",
                                            "3,3-dimethylpentane",
                                            "2,3-dimethylpentane",
                                            "2-methylhexane",
                                            "3-methylhexane",
                                            "3-ethylpentane",
                                            "styrene",
                                            "ethylbenzene",
                                            "p-xylene",
                                            "m-xylene",
                                            "o-xylene",
                                            "1,1,3-trimethylcyclopentane",
                                            "1,trans-2,cis-4-trimethylcyclopentane",
                                            "r-1,t-2,c-3-trimethylcyclopentane",
                                            "1,1,2-trimethylcyclopentane",
                                            "1,cis-2,trans-4-trimethylcyclopentane",
                                            "r-1,c-2,t-3-trimethylcyclopentane",
                                            "trans-1,4-dimethylcyclohexane",
                                            "1,1-dimethylcyclohexane",
                                            "trans-1,3-dimethylcyclohexane",
                                            "trans-1-ethyl-3-methylcyclopentane",
                                            "cis-1-ethyl-3-methylcyclopentane",
                                            "trans-1-ethyl-2-methylcyclopentane",
                                            "1-ethyl-1-methylcyclopentane",
                                            "1,cis-2,cis-3-trimethylcyclopentane",
                                            "cis-1,4-dimethylcyclohexane",
                                            "cis-1,3-dimethylcyclohexane",
                                            "isopropylcyclopentane",
                                            "cis-1-ethyl-2-methylcyclopentane",
                                            "cis-1,2-dimethylcyclohexane",
                                            "propylcyclopentane",
                                            "ethylcyclohexane",
                                            "cyclooctane",
                                            "2,2,4-trimethylpentane",
                                            "2,2-dimethylhexane",
                                            "2,5-dimethylhexane",
                                            "2,4-dimethylhexane",
                                            "2,2,3-trimethylpentane",
                                            "3,3-dimethylhexane",
                                            "2,3,4-trimethylpentane",
                                            "2,3-dimethylhexane",
                                            "2-methylheptane",
                                            "4-methylheptane",
                                            "3,4-dimethylhexane",
                                            "3-ethylhexane",
                                            "3-methylheptane",
                                            "isopropylbenzene",
                                            "propylbenzene",
                                            "m-ethyltoluene",
                                            "p-ethyltoluene",
                                            "1,3,5-trimethylbenzene",
                                            "o-ethyltoluene",
                                            "1,2,4-trimethylbenzene",
                                            "1,2,3-trimethylbenzene",
                                            "1,1,4-trimethylcyclohexane",
                                            "1,1,3-trimethylcyclohexane",
                                            "r-1,c-3,c-5-trimethylcyclohexane",
                                            "r-1,c-3,t-5-trimethylcyclohexane",
                                            "trans,trans-1,2,4-trimethylcyclohexane",
                                            "cis-1,2,trans-1,4-1,2,4-trimethylcyclohexane",
                                            "r-1,t-2,c-3-trimethylcyclohexane",
                                            "r-1,t-2,t-4-trimethylcyclohexane",
                                            "cis-1,2,cis-1,4-1,2,4-trimethylcyclohexane",
                                            "1,1,2-trimethylcyclohexane",
                                            "isobutylcyclopentane",
                                            "cis,cis-1,2,3-trimethylcyclohexane",
                                            "cis-1,2,trans-1,3-cyclohexane",
                                            "isopropylcyclohexane",
                                            "butylcyclopentane",
                                            "propylcyclohexane",
                                            "methylcyclooctane",
                                            "2,2,4,4-tetramethylpentane",
                                            "2,2,5-trimethylhexane",
                                            "2,2,4-trimethylhexane",
                                            "2,4,4-trimethylhexane",
                                            "2,3,5-trimethylhexane",
                                            "2,4-dimethylheptane",
                                            "2,2-dimethylheptane",
                                            "2,2,3-trimethylhexane",
                                            "2,6-dimethylheptane",
                                            "2,5-dimethylheptane",
                                            "3,5-dimethylheptane",
                                            "3,3-dimethylheptane",
                                            "2,3,3-trimethylhexane",
                                            "2,3,4-trimethylhexane",
                                            "2,2,3,3-tetramethylpentane",
                                            "3,4-dimethylheptane",
                                            "2,3-dimethylheptane",
                                            "4-methyloctane",
                                            "2-methyloctane",
                                            "3-methyloctane",
                                            "naphthalene",
                                            "tert-butylbenzene",
                                            "isobutylbenzene",
                                            "sec-butylbenzene",
                                            "1-methyl-3-isopropylbenzene",
                                            "1-methyl-4-isopropylbenzene",
                                            "1-methyl-2-isopropylbenzene",
                                            "1,3-diethylbenzene",
                                            "1-methyl-3-propylbenzene",
                                            "butylbenzene",
                                            "1-methyl-4-propylbenzene",
                                            "1,2-diethylbenzene",
                                            "1,4-diethylbenzene",
                                            "1-methyl-2-propylbenzene",
                                            "1,4-dimethyl-2-ethylbenzene",
                                            "1,2-dimethyl-4-ethylbenzene",
                                            "1,3-dimethyl-2-ethylbenzene",
                                            "1,2-dimethyl-3-ethylbenzene",
                                            "1,2,4,5-tetramethylbenzene",
                                            "1,2,3,5-tetramethylbenzene",
                                            "1,2,3,4-tetramethylbenzene",
                                            "tert-butylcyclohexane",
                                            "butylcyclohexane",
                                            "cyclodecane",
                                            "isobutylcyclohexane",
                                            "2,2-dimethyloctane",
                                            "3,6-dimethyloctane",
                                            "3,3-dimethyloctane",
                                            "2,3-dimethyloctane",
                                            "5-methylnonane",
                                            "3-ethyloctane",
                                            "4-methylnonane",
                                            "2-methylnonane",
                                            "3-methylnonane",
                                            "(2-methylbutyl)benzene",
                                            "1-tert-butyl-2-methylbenzene",
                                            "pentylbenzene",
                                            "n-undecane",
                                            "1-tert-butyl-3,5-dimethylbenzene",
                                            "1,3,5-triethylbenzene",
                                            "1,2,4-triethylbenzene",
                                            "hexylbenzene",
                                            "n-dodecane",
                                            "n-tridecane",
                                            "n-tetradecane",
                                            "n-pentadecane",
                                            "n-hexadecane"};

        /// <summary>
        /// Built once during static initialization and shared by every lookup; GetValue picks one
        /// of the two tables from the units argument.
        /// </summary>
        private static DataTable tFps = CreateDataTableGPA2145_16_FPS();
        private static DataTable tSi = CreateDataTableGPA2145_16_SI();

        /// <summary>
        /// User-defined blends. Load clears and refills this list, and Save writes it. The getter
        /// returns the live list, so callers add and remove recipes on it directly.
        /// </summary>
        private static List<ComponentRecipe> customCompounds = new List<ComponentRecipe>();

        public static List<ComponentRecipe> CustomCompounds
        {
            get { return customCompounds; }
        }
            
        /// <summary>
        /// Common view of a table row or a blend: the subset of columns that
        /// ComponentRecipeConstituent copies out of the tables. Formula has no setter because its
        /// field is assigned only by a table lookup in Update.
        /// </summary>
        public interface IRecord
        {
            string Name { get; set; }
            string Formula { get; }

            double MolarMass { get; set; }
            double VaporPressure { get; set; }
            double CriticalDensity { get; set; }
            double LiqRelDensity { get; set; }
            double LiqAbsDensity { get; set; }
            double GasRelDensity { get; set; }
            double GasVolDensity { get; set; }
            double GasDensity { get; set; }
            double LiqVolume1 { get; set; }
            double LiqVolume2 { get; set; }
            double LiqVolume3 { get; set; }

            double GrossHeating { get; set; }
            double NetHeating { get; set; }
        }

        /// <summary>
        /// One compound of a blend: a snapshot of selected table values for the row found from its
        /// name, plus the share of the blend it makes up. The values are copied by Update in the
        /// current units and change again only when Update runs through Name, Units, Read or the
        /// parameterless constructor.
        /// </summary>
        public class ComponentRecipeConstituent : IRecord
        {
            protected string name;
            protected string formula;
                                   
            protected double molarMass;
            protected double vaporPressure;
            protected double criticalDensity;
            protected double liqRelDensity;
            protected double liqAbsDensity;
            protected double gasRelDensity;
            protected double gasVolDensity;
            protected double gasDensity;
            protected double liqVolume1;
            protected double liqVolume2;
            protected double liqVolume3;
            protected double grossHeating;
            protected double netHeating;

            /// <summary>
            /// Weight used by ComponentRecipe.add. On a recipe it holds the sum of its
            /// constituents' fractions after Calculate.
            /// </summary>
            protected float contentFraction;

            /// <summary>
            /// Units of the table the copied values come from; FPS unless a constructor or the
            /// Units setter changes it.
            /// </summary>
            protected TableUnits tt = TableUnits.FPS;
            /// <summary>
            /// Setting a different value reloads the values in the new units: a plain constituent
            /// rereads its own row by name, while a recipe passes the units down and recalculates.
            /// Setting the same value does nothing, so it neither reloads nor recalculates.
            /// </summary>
            public TableUnits Units
            {
                get { return tt; }
                set 
                {
                    if (value != tt)
                    {
                        tt = value;
                        if (this is ComponentRecipe recipe)
                        {
                            // Each constituent rereads its row in the new units before the sum
                            // below, so the recipe totals are built from values in the new units.
                            foreach (var c in recipe.Constituents) c.Units = value;
                            // Fixed base conditions here mean a units change replaces the
                            // heating-value scaling from any earlier Calculate call with the
                            // 101.325 kPa scaling, which is a factor of 1.
                            recipe.Calculate(101.325f, 15);
                        }
                        else
                            Update(name);
                    }
                }
            }

            /// <summary>
            /// Assigning a different name reloads every copied value from the table, and the stored
            /// name becomes the text in the row's first column. An unknown name gives index -1:
            /// name and formula become null and the first GetValue call then throws. Assigning an
            /// equal name changes nothing.
            /// </summary>
            public string Name { get => name; set { if (value != name) Update(value); } }
            public string Formula { get => formula; }

            /// <summary>
            /// Not range-checked; any float is accepted and later used as a weight by
            /// ComponentRecipe.add.
            /// </summary>
            public float ContentFraction { get => contentFraction; set => contentFraction = value; }

            public double MolarMass { get => molarMass; set => molarMass = value; }
            public double VaporPressure { get => vaporPressure; set => vaporPressure = value; }
            public double CriticalDensity { get => criticalDensity; set => criticalDensity = value; }
            public double LiqRelDensity { get => liqRelDensity; set => liqRelDensity = value; }
            public double LiqAbsDensity { get => liqAbsDensity; set => liqAbsDensity = value; }
            public double GasRelDensity { get => gasRelDensity; set => gasRelDensity = value; }
            public double GasVolDensity { get => gasVolDensity; set => gasVolDensity = value; }
            public double GasDensity { get => gasDensity; set => gasDensity = value; }
            /// <summary>
            /// LiqVolume1 to LiqVolume3 come from columns 18, 19 and 20, which ColumnsFPS labels
            /// liquid volume per lbmol, ft3 of ideal gas per gallon of liquid, and the ideal
            /// gas/liquid volume ratio.
            /// </summary>
            public double LiqVolume1 { get => liqVolume1; set => liqVolume1 = value; }
            public double LiqVolume2 { get => liqVolume2; set => liqVolume2 = value; }
            public double LiqVolume3 { get => liqVolume3; set => liqVolume3 = value; }

            public double GrossHeating { get => grossHeating; set => grossHeating = value; }
            public double NetHeating { get => netHeating; set => netHeating = value; }

            /// <summary>
            /// Starts as table row 0 in FPS units, because tt still has its field default when
            /// Update runs, with a zero fraction.
            /// </summary>
            public ComponentRecipeConstituent()
            {
                Update(0);
                contentFraction = 0;
            }

            /// <summary>
            /// Unlike the parameterless constructor, this one does not call Update(0). Units are
            /// set before Read so that the name is looked up in the requested table.
            /// </summary>
            public ComponentRecipeConstituent(TableUnits units, Stream stream)
            {
                tt = units;
                Read(stream);
            }

            /// <summary>
            /// The stream holds only the name and the fraction; Update resolves the name through
            /// the table, so the property values always come from the current table. A name missing
            /// from CompoundNames makes the lookup throw.
            /// </summary>
            public void Read(Stream stream)
            {
                Update(Serialization.ReadString(stream));
                contentFraction = Serialization.ReadSingle(stream);
            }
            /// <summary>
            /// Writes the name and then the fraction, the order Read expects.
            /// </summary>
            public void Write(Stream stream)
            {
                Serialization.Write(name, stream);
                Serialization.Write(contentFraction, stream);
            }

            /// <summary>
            /// Resolves the name by exact match in CompoundNames. An empty or unknown name gives
            /// -1, which makes the row lookups in the overload below throw.
            /// </summary>
            public void Update(string compoundName) { Update(CompoundToTableIndex(compoundName)); }

            /// <summary>
            /// Copies one row into the fields from the table chosen by the current units; name and
            /// formula always come from the FPS table. Each fixed number is a position in
            /// ColumnsFPS/ColumnsSI. For example, 6 is the Reid vapor pressure at 100°F in FPS or
            /// 40°C in SI, and 27 and 30 are the gross and net heating values of the ideal gas per
            /// unit volume.
            /// </summary>
            public void Update(int tableIndex)
            {
                name = GPA2145_Tables.Compound(tableIndex);
                formula = GPA2145_Tables.Formula(tableIndex);
                molarMass = GPA2145_Tables.GetValue(tt, tableIndex, 2);
                vaporPressure = GPA2145_Tables.GetValue(tt, tableIndex, 6);
                criticalDensity = GPA2145_Tables.GetValue(tt, tableIndex, 9);
                liqRelDensity = GPA2145_Tables.GetValue(tt, tableIndex, 11);
                liqAbsDensity = GPA2145_Tables.GetValue(tt, tableIndex, 13);
                gasRelDensity = GPA2145_Tables.GetValue(tt, tableIndex, 15);
                gasVolDensity = GPA2145_Tables.GetValue(tt, tableIndex, 16);
                gasDensity = GPA2145_Tables.GetValue(tt, tableIndex, 17);
                liqVolume1 = GPA2145_Tables.GetValue(tt, tableIndex, 18);
                liqVolume2 = GPA2145_Tables.GetValue(tt, tableIndex, 19);
                liqVolume3 = GPA2145_Tables.GetValue(tt, tableIndex, 20);
                grossHeating = GPA2145_Tables.GetValue(tt, tableIndex, 27);
                netHeating = GPA2145_Tables.GetValue(tt, tableIndex, 30);
            }
        }

        /// <summary>
        /// A blend: a named list of constituents whose inherited fields hold fraction-weighted sums
        /// once Calculate has run. Name, Read and Write are hidden with new rather than overridden.
        /// Code that holds the object as ComponentRecipeConstituent or IRecord therefore gets the
        /// base versions, and the base Name setter looks the name up in the compound table.
        /// </summary>
        public class ComponentRecipe : ComponentRecipeConstituent
        {

            private List<ComponentRecipeConstituent> list = new List<ComponentRecipeConstituent>();
            /// <summary>
            /// Returns the live list. Edits to it, or to a constituent's fraction, show in the
            /// recipe values only after the next Calculate or Units change.
            /// </summary>
            public List<ComponentRecipeConstituent> Constituents { get => list; }

            /// <summary>
            /// The base constructor runs first and loads table row 0. The name is then replaced and
            /// reset zeroes the numeric fields, but formula keeps row 0's value because reset
            /// leaves it alone.
            /// </summary>
            public ComponentRecipe()
            {
                name = "CompoundX";
                reset();
            }

            /// <summary>
            /// The implicit base constructor call loads row 0 in FPS units before tt is set. Read
            /// then replaces the name and recalculates. Because the call is made inside
            /// ComponentRecipe, it binds to the hiding Read below, not the constituent version.
            /// </summary>
            public ComponentRecipe(TableUnits units, Stream stream)
            {
                tt = units;
                Read(stream);
            }

            /// <summary>
            /// Accepts any non-empty text without a table lookup, so a recipe can carry a name
            /// absent from CompoundNames. Null or empty is ignored and the old name is kept.
            /// </summary>
            public new string Name
            {
                get { return name; }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                        name = value;
                }
            }

            /// <summary>
            /// Reads the name, a constituent count and that many name/fraction pairs, then
            /// calculates at 101.325 kPa and 15 °C. Clearing first makes a read into an existing
            /// recipe replace its constituents rather than append to them. A zero or negative count
            /// leaves the list empty and all sums zero.
            /// </summary>
            public new void Read(Stream stream)
            {
                list.Clear();
                name = Serialization.ReadString(stream);
                int i = Serialization.ReadInt32(stream);
                // Each constituent is built with this recipe's units, so the units passed to the
                // recipe constructor decide which table supplies every value.
                for (int j = 0; j < i; j++) list.Add(new ComponentRecipeConstituent(tt, stream));
                this.Calculate(101.325f, 15);
            }
            /// <summary>
            /// Writes the name, the count and each constituent in the layout Read consumes; no
            /// calculated values are stored.
            /// </summary>
            public new void Write(Stream stream)
            {
                Serialization.Write(name, stream);
                // The count comes before the constituents so that Read knows how many
                // name/fraction pairs follow.
                Serialization.Write(list.Count, stream);
                for (int i = 0; i < list.Count; i++) list[i].Write(stream);
            }

            /// <summary>
            /// Rebuilds the blend values from scratch: every field is zeroed, each constituent's
            /// values are added weighted by its fraction, and the gross and net heating values are
            /// then scaled by basePressKpa / 101.325. Fractions are not normalized, so the sums are
            /// weighted averages only when the fractions add up to 1. Example: 0.6 of a compound
            /// with molar mass 16 and 0.4 of one with 30 gives 0.6*16 + 0.4*30 = 21.6 and a total
            /// fraction of 1.0. At 202.65 kPa both heating values double.
            /// </summary>
            public void Calculate(float basePressKpa, float BaseTempC)
            {
                reset();
                for (int i = 0; i < list.Count; i++) add(list[i]);
                // The ratio is computed in float and applied to the double fields; at 101.325 kPa
                // it is exactly 1, so the sums stay unchanged.
                var ratio = basePressKpa / 101.325f;
                grossHeating *= ratio;
                netHeating *= ratio;
            }

            public override string ToString() { return name; }

            /// <summary>
            /// Zeroes every summed field, including contentFraction, so that add can accumulate
            /// from nothing; name and formula are left untouched.
            /// </summary>
            private void reset()
            {
                contentFraction = 0;
                molarMass = 0;
                vaporPressure = 0;
                criticalDensity = 0;
                liqRelDensity = 0;
                liqAbsDensity = 0;
                gasRelDensity = 0;
                gasVolDensity = 0;
                gasDensity = 0;
                liqVolume1 = 0;
                liqVolume2 = 0;
                liqVolume3 = 0;

                grossHeating = 0;
                netHeating = 0;
            }
            /// <summary>
            /// Adds one constituent into the running sums: its fraction into contentFraction and
            /// fraction times value into each property. Every property, including relative
            /// densities and heating values, is combined by the same linear weighting. A
            /// constituent with fraction 0 changes nothing.
            /// </summary>
            private void add(ComponentRecipeConstituent rcp)
            {
                var f = rcp.ContentFraction;
                contentFraction += f;
                molarMass += f * rcp.MolarMass;
                vaporPressure += f * rcp.VaporPressure;
                criticalDensity += f * rcp.CriticalDensity;
                liqRelDensity += f * rcp.LiqRelDensity;
                liqAbsDensity += f * rcp.LiqAbsDensity;
                gasRelDensity += f * rcp.GasRelDensity;
                gasVolDensity += f * rcp.GasVolDensity;
                gasDensity += f * rcp.GasDensity;
                liqVolume1 += f * rcp.LiqVolume1;
                liqVolume2 += f * rcp.LiqVolume2;
                liqVolume3 += f * rcp.LiqVolume3;

                grossHeating += f * rcp.GrossHeating;
                netHeating += f * rcp.NetHeating;
            }
        }

        /// <summary>
        /// Replaces CustomCompounds with the recipes in the stream: an int count, then each recipe
        /// in the layout ComponentRecipe.Write produces. Every recipe is read in FPS units,
        /// whatever units it had when saved, because only names and fractions are stored. If
        /// reading throws partway, the list keeps the recipes read so far.
        /// </summary>
        public static void Load(Stream stream)
        {
            customCompounds.Clear();
            // A zero or negative count leaves the list empty.
            int count = Serialization.ReadInt32(stream);
            for (int i = 0; i < count; i++)
                customCompounds.Add(new ComponentRecipe(TableUnits.FPS, stream));
        }

        /// <summary>
        /// Writes the count and then each recipe, the layout Load reads back.
        /// </summary>
        public static void Save(Stream stream)
        {
            Serialization.Write(customCompounds.Count, stream);
            foreach (var crp in customCompounds)
                crp.Write(stream);
        }

        /// <summary>
        /// Returns the first-column text of the FPS row, or null for an index outside
        /// CompoundNames, whatever units the caller uses. The bound is the CompoundNames length, so
        /// the FPS table must have at least that many rows for an index in range to be read.
        /// </summary>
        public static string Compound(int tableIndex)
        {
            return tableIndex >= 0 && tableIndex < CompoundNames.Length ? tFps.Rows[tableIndex][0].ToString() : null;
        }
        /// <summary>
        /// Same bounds rule as Compound, reading the second column of the FPS row; out-of-range
        /// indexes give null.
        /// </summary>
        public static string Formula(int tableIndex)
        {
            return tableIndex >= 0 && tableIndex < CompoundNames.Length ? tFps.Rows[tableIndex][1].ToString() : null;
        }
        /// <summary>
        /// Linear, exact, case-sensitive search that returns the first match, or -1 for a null,
        /// empty or unknown name. Example: "ethane" gives 1, "Ethane" gives -1.
        /// </summary>
        public static int CompoundToTableIndex(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                for (int i = 0; i < CompoundNames.Length; i++)
                    if (name == CompoundNames[i])
                        return i;
            }
            return -1;
        }
        /// <summary>
        /// Searches only the label array for the given units and returns the position, or -1.
        /// "Molar Mass" gives 2 in either unit system, but an FPS-only label passed with SI gives
        /// -1.
        /// </summary>
        public static int GetColumnIndex(TableUnits tt, string columnName)
        {
            string[] columns = tt == TableUnits.FPS ? ColumnsFPS : ColumnsSI;
            for (int i = 0; i < columns.Length; i++) if (columnName == columns[i]) return i;
            return -1;
        }
        /// <summary>
        /// No bounds check: an index outside 0 to 41 makes the array indexer throw.
        /// </summary>
        public static string GetColumnText(TableUnits tt, int columnIndex)
        {
            string[] columns = tt == TableUnits.FPS ? ColumnsFPS : ColumnsSI;
            return columns[columnIndex];
        }
		/// <summary>
		/// Label-based read. An unknown label gives column -1, which the DataRow indexer rejects
		/// with an exception.
		/// </summary>
		public static double GetValue(TableUnits tt, int tableRow, string column)
		{
            return GetValue(tt, tableRow, GetColumnIndex(tt, column));
		}
		public static double GetValue(TableUnits tt, int tableIndex, int column)
		{
            var t = tt == TableUnits.FPS ? tFps : tSi;
			return Convert.ToDouble(t.Rows[tableIndex][column]);
		}
	}
}
