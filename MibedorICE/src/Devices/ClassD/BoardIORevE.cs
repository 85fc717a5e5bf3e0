/*
 * A static lookup table maps each terminal label on the board, in listing order, to an I/O index,
 * where -1 means the terminal has no I/O point; callers read it either by position in the listing
 * or by label. Several labels share one index (the + and - of a pair, the three contacts of a
 * relay, the paired S and F labels), and labels such as "COM" and "PWR" appear more than once, so
 * neither lookup is one-to-one.
 */
using System;
using Mibedor.ICE.Types;

namespace Mibedor.ICE.Devices.ClassD
{
    sealed class BoardIORevE
    {
        /// <summary>
        /// One terminal position: its printed label and the I/O index it feeds, or -1 when it has
        /// none.
        /// </summary>
        struct terminalData
        {
            public string Name;
            public int IOIndex;

            public terminalData(string name, int ioIndex) { Name = name; IOIndex = ioIndex; }
        }

        /// <summary>
        /// Position in this array is the listing index used by the ListingIndex getters, so
        /// inserting or reordering entries changes what every later listing index returns.
        /// </summary>
        private static terminalData[] tData = new terminalData[]
        {
            new terminalData("DI-1+", 7),
            new terminalData("DI-1-", 7),
            new terminalData("DI-2+", 8),
            new terminalData("DI-2-", 8),
            new terminalData("DI-3+", 9),
            new terminalData("DI-3-", 9),
            new terminalData("DI-4+", 10),
            new terminalData("DI-4-", 10),
                                                    new terminalData("SEN3-", 2),
            new terminalData("SEN3+", 2),
            new terminalData("COM", -1),
            new terminalData("SEN2-", 1),
            new terminalData("SEN2+", 1),
            new terminalData("SEN1-", 0),
            new terminalData("SEN1+", 0),
                                                    new terminalData("PWR", -1),
                                                    new terminalData("RS-485-2, B", -1),
            new terminalData("RS-485-2, A", -1),
            new terminalData("COM", -1),
            new terminalData("RS-485-1, B", -1),
            new terminalData("RS-485-1, A", -1),
            new terminalData("COM", -1),
            new terminalData("RS-232-0, TX", -1),
            new terminalData("RS-232-0, RX", -1),
            new terminalData("COM", -1),
            new terminalData("SCL", -1),
            new terminalData("SDA", -1),
            new terminalData("VCC", -1),
            new terminalData("WHT", 33),
            new terminalData("BLK", 34),
            new terminalData("BLU", 35),
            new terminalData("RED", 36),
                                                    new terminalData("PWR", -1),
                                                    new terminalData("AO-2-", 23),
            new terminalData("AO-2+", 23),
            new terminalData("AO-1-", 24),
            new terminalData("AO-1+", 24),
                                                    new terminalData("RLY-1 NO", 39),
            new terminalData("RLY-1 COM", 39),
            new terminalData("RLY-1 NC", 39),
            new terminalData("RLY-2 NO", 40),
            new terminalData("RLY-2 COM", 40),
            new terminalData("RLY-2 NC", 40),
            new terminalData("RLY-3 NO", 41),
            new terminalData("RLY-3 COM", 41),
            new terminalData("RLY-3 NC", 41),
            new terminalData("RLY-4 NO", 42),
            new terminalData("RLY-4 COM", 42),
            new terminalData("RLY-4 NC", 42),
                                                    new terminalData("S1", 34),
            new terminalData("S1", 34),
            new terminalData("S2", 35),
            new terminalData("S2", 35),
            new terminalData("S3", 36),
            new terminalData("S3", 36),
            new terminalData("S4", 37),
            new terminalData("S4", 37),
            new terminalData("F1", 38),
            new terminalData("F1", 38),
            new terminalData("FG", -1),
            new terminalData("F-H", -1),
            new terminalData("F-N", -1),
            new terminalData("L-N", -1),
            new terminalData("L-H", -1),
                                                    
        };

        /// <summary>
        /// Valid listing indexes run from 0 to Length - 1.
        /// </summary>
        public static int Length { get { return tData.Length; } }
        /// <summary>
        /// An out-of-range index also yields -1, the same value as a terminal without I/O, so
        /// callers cannot tell the two cases apart from the result.
        /// </summary>
        public static int GetIOIndexViaListingIndex(int i) { return ((i >= 0) && (i < tData.Length)) ? tData[i].IOIndex : -1; }
        /// <summary>
        /// Returns null for an index outside 0 to Length - 1.
        /// </summary>
        public static string GetNameViaListingIndex(int i) { return ((i >= 0) && (i < tData.Length)) ? tData[i].Name : null; }

        /// <summary>
        /// Linear scan that returns the index of the first entry whose label starts with the given
        /// text. It is a prefix match, so "RLY-1" returns 39 from "RLY-1 NO", and "S" returns 2
        /// from "SEN3-" rather than the S1 entry. Null or empty text, or no match, returns -1.
        /// </summary>
        public static int GetIOIndexViaTerminalName(string nameOnBoard)
        {
            if (!string.IsNullOrEmpty(nameOnBoard))
            {
                for (int i = 0; i < tData.Length; i++)
                    if (tData[i].Name.StartsWith(nameOnBoard))
                        return tData[i].IOIndex;
            }
            return -1;
        }
    }
}
