using System;
using System.Data;
using System.Globalization;

namespace Mibedor.Devices.Calculations
{
    // Tables abstracted from GPA2145-16
    partial class GPA2145_Tables
    {
        /// <summary>
        /// The FPS table: one row per CompoundNames entry, one column per ColumnsFPS header.
        /// </summary>
        private static DataTable CreateDataTableGPA2145_16_FPS()
        {
            return _createDataTable("GPA2145-16 FPS", ColumnsFPS, TableUnits.FPS);
        }

        /// <summary>
        /// The SI table, in the same row and column order as the FPS table.
        /// </summary>
        private static DataTable CreateDataTableGPA2145_16_SI()
        {
            return _createDataTable("GPA2145-16 SI", ColumnsSI, TableUnits.SI);
        }

        /// <summary>
        /// Column 0 is the compound name and column 1 its formula; columns 2 to 41 are the GPA
        /// 2145-16 figures, taken from the GPA2145_16 constant rows for the compounds that class
        /// holds. Cells with no figure here are DBNull.
        /// This is built while the type initializes, so it must not read static fields of this
        /// class other than ColumnsFPS/SI and CompoundNames.
        /// </summary>
        private static DataTable _createDataTable(string name, string[] columns, TableUnits tt)
        {
            DataTable t = new DataTable(name);
            for (int c = 0; c < columns.Length; c++)
            {
                // Two SI headers are empty, and a column name must be unique.
                string colName = columns[c].Length > 0 ? columns[c] : "Column " + c;
                t.Columns.Add(new DataColumn(colName, c < 2 ? typeof(string) : typeof(double)));
            }

            for (int i = 0; i < CompoundNames.Length; i++)
            {
                object[] row = new object[columns.Length];
                row[0] = CompoundNames[i];
                for (int c = 1; c < row.Length; c++) row[c] = DBNull.Value;

                edbGlobalComponentID id = _globalComponentID(CompoundNames[i]);
                if (id != edbGlobalComponentID.None)
                {
                    GPA2145_16.Compound cmp = tt == TableUnits.FPS ? GPA2145_16.GetCompoundFPS(id) : GPA2145_16.GetCompoundSI(id);
                    row[1] = cmp.Formula;
                    for (int c = 2; c < row.Length; c++)
                    {
                        int field = _fieldIndex(tt, c);
                        // The float figures go through their shortest text, so 16.0425 stays
                        // 16.0425 as a double.
                        if (field >= 0)
                            row[c] = double.Parse(cmp[field].ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    }
                }
                t.Rows.Add(row);
            }
            return t;
        }

        /// <summary>
        /// Position in a GPA2145_16 constant row of table column c, or -1. FPS rows hold columns
        /// 2 to 41 in order; SI rows leave out the two columns whose SI header is empty (19,
        /// ft3 per gallon, and 28, BTU per gallon).
        /// </summary>
        private static int _fieldIndex(TableUnits tt, int c)
        {
            if (tt == TableUnits.FPS) return c - 2;
            if (c == 19 || c == 28) return -1;
            return c < 19 ? c - 2 : c < 28 ? c - 3 : c - 4;
        }

        /// <summary>
        /// The compounds of CompoundNames that GPA2145_16 holds constants for.
        /// </summary>
        private static edbGlobalComponentID _globalComponentID(string compoundName)
        {
            switch (compoundName)
            {
                case "methane": return edbGlobalComponentID.Methane;
                case "ethane": return edbGlobalComponentID.Ethane;
                case "propane": return edbGlobalComponentID.Propane;
                case "isobutane": return edbGlobalComponentID.Isobutane;
                case "n-butane": return edbGlobalComponentID.NormalButane;
                case "isopentane": return edbGlobalComponentID.Isopentane;
                case "n-pentane": return edbGlobalComponentID.NormalPentane;
                case "n-hexane": return edbGlobalComponentID.Hexane;
                case "n-heptane": return edbGlobalComponentID.Heptane;
                case "n-octane": return edbGlobalComponentID.Octane;
                case "n-nonane": return edbGlobalComponentID.Nonane;
                case "n-decane": return edbGlobalComponentID.Decane;
                case "ethylene": return edbGlobalComponentID.Ethylene;
                case "propylene": return edbGlobalComponentID.Propylene;
                case "carbon dioxide": return edbGlobalComponentID.CarbonDioxide;
                case "hydrogen sulfide": return edbGlobalComponentID.HydrogenSulfide;
                case "nitrogen": return edbGlobalComponentID.Nitrogen;
                case "oxygen": return edbGlobalComponentID.Oxygen;
                case "helium": return edbGlobalComponentID.Helium;
                case "water": return edbGlobalComponentID.Water;
                case "hydrogen": return edbGlobalComponentID.Hydrogen;
                case "carbon monoxide": return edbGlobalComponentID.CarbonMonoxide;
                case "sulfur dioxide": return edbGlobalComponentID.SulfurDioxide;
                case "methanol": return edbGlobalComponentID.MethylAlcohol;
                case "2,2-dimethylpropane": return edbGlobalComponentID._2_2_DimethylPropane;
                case "2,2-dimethylbutane": return edbGlobalComponentID._2_2_DimethylButane;
                case "2,3-dimethylbutane": return edbGlobalComponentID._2_3_DimethylButane;
                case "2-methylpentane": return edbGlobalComponentID._2_MethylPentane;
                case "3-methylpentane": return edbGlobalComponentID._3_MethylPentane;
                default: return edbGlobalComponentID.None;
            }
        }
    }
}
