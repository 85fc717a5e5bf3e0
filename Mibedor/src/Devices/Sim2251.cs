/*
 * Translates between edbGlobalComponentID values, integer codes and gas component names. The
 * private table pairs each supported ID with a code that is also an index into ComponentIDs.
 * GetCode and GetID(int) map directly between code and ID, while GetID(string) goes from name to
 * index to ID. Every lookup is a linear scan that returns the first match, and codes, names or IDs
 * without a table record give -1 or None.
 */
using System;

namespace Mibedor.Devices
{
    sealed class Sim2251
    {

        /// <summary>
        /// Returns the code stored next to the ID, e.g. Hydrogen gives 12, which is the index of
        /// "Hydrogen" in ComponentIDs; an ID with no record gives -1.
        /// </summary>
        public static int GetCode(edbGlobalComponentID cmpID)
        {
            for (int i = 0; i < table.Length; ++i)
                if (table[i].ID == cmpID)
                    return table[i].StringIndex;
            return -1;
        }

        /// <summary>
        /// Only codes that appear in the table resolve: 7 ("Neopentane") is a valid array index but
        /// has no record, so it yields None.
        /// </summary>
        public static edbGlobalComponentID GetID(Int32 code)
        {
            for (int i = 0; i < table.Length; ++i)
                if (table[i].StringIndex == code)
                    return table[i].ID;
            return edbGlobalComponentID.None;
        }
        /// <summary>
        /// Compares names exactly and case-sensitively, but only at the indices the table stores. A
        /// name such as "Air" (index 26) is in the array yet has no record, so it returns None.
        /// </summary>
        public static edbGlobalComponentID GetID(string code)
        {
            for (int i = 0; i < table.Length; ++i)
                if (ComponentIDs[table[i].StringIndex] == code)
                    return table[i].ID;
            return edbGlobalComponentID.None;
        }
        public const string Unused = "Unused";
        /// <summary>
        /// Position is the code: each string's index is what the table stores, so inserting or
        /// reordering entries shifts the meaning of every later code. Unused is the last element.
        /// </summary>
        public static string[] ComponentIDs =
            new string[] {
                "Methane","Ethane","Propane","i-Butane","n-Butane","i-Pentane","n-Pentane","Neopentane","C6+ .47466/.3534/.17194",
                "C6+ .50/.50/0.0","C6+ Gpa 2261-99 .50/.25/.25","C6+ .57143/.28572/.14285","Hydrogen","Helium","Nitrogen",
                "Carbon Monoxide","Oxygen","Carbon Dioxide","N2O","NO2","n-Octane","Ethylene","Acetylene","Propylene",
                "Propadiene","Propyne","Air","i-Butene","Butene-1","C4=1","Trans-2-Butene","Cis-2-Butene","Butenes",
                "Butanes","1,3,-Butadiene","1,2,-Butadiene","Ethylene Oxide","1-Pentene","n-Nonane","n-Hexane",
                "H2S","CS2","COS","Sulfur Dioxide","Water","n-Heptane","Argon","C3+","C4+","C5+",Unused
            };

        struct ConversionTableRecord
        {
            public int StringIndex;
            public edbGlobalComponentID ID;
            public ConversionTableRecord(int sIndex, edbGlobalComponentID id) { StringIndex = sIndex; ID = id; }
        }
        /// <summary>
        /// Every StringIndex must stay within ComponentIDs' bounds, or GetID(string) throws
        /// IndexOutOfRangeException when it reaches that record.
        /// </summary>
        static ConversionTableRecord[] table =
            new ConversionTableRecord[] {
                    new ConversionTableRecord (0, edbGlobalComponentID.Methane),
                    new ConversionTableRecord (1, edbGlobalComponentID.Ethane),
                    new ConversionTableRecord (2, edbGlobalComponentID.Propane),
                    new ConversionTableRecord (3, edbGlobalComponentID.Isobutane),
                    new ConversionTableRecord (4, edbGlobalComponentID.NormalButane),
                    new ConversionTableRecord (5, edbGlobalComponentID.Isopentane),
                    new ConversionTableRecord (6, edbGlobalComponentID.NormalPentane),
                    new ConversionTableRecord (12, edbGlobalComponentID.Hydrogen),
                    new ConversionTableRecord (13, edbGlobalComponentID.Helium),
                    new ConversionTableRecord (14, edbGlobalComponentID.Nitrogen),
                    new ConversionTableRecord (15, edbGlobalComponentID.CarbonMonoxide),
                    new ConversionTableRecord (16, edbGlobalComponentID.Oxygen),
                    new ConversionTableRecord (17, edbGlobalComponentID.CarbonDioxide),
                    new ConversionTableRecord (20, edbGlobalComponentID.Octane),
                    new ConversionTableRecord (21, edbGlobalComponentID.Ethylene),
                    new ConversionTableRecord (23, edbGlobalComponentID.Propylene),
                    new ConversionTableRecord (38, edbGlobalComponentID.Nonane),
                    new ConversionTableRecord (39, edbGlobalComponentID.Hexane),
                    new ConversionTableRecord (40, edbGlobalComponentID.HydrogenSulfide),
                    new ConversionTableRecord (43, edbGlobalComponentID.SulfurDioxide),
                    new ConversionTableRecord (44, edbGlobalComponentID.Water),
                    new ConversionTableRecord (45, edbGlobalComponentID.Heptane),
                    new ConversionTableRecord (46, edbGlobalComponentID.Argon),

                };

    }
}
