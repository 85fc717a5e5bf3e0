/*
 * Maps each position in a fixed listing of board terminals to the name printed at that terminal
 * and to an IO channel index, where -1 marks terminals with no IO channel such as power, common
 * and serial lines. Callers look up an entry by listing position, getting -1 or null when the
 * position is out of range, or by a name prefix, getting the IO index of the first matching entry.
 */
using System;

namespace Mibedor.Devices.Hardware.ClassD
{
    internal sealed class BoardIORevE
    {
        /// <summary>
        /// Pairs a terminal label with its IO channel; both poles of a channel, such as DI-1+ and
        /// DI-1-, and all three contacts of a relay share one IO index, so the index alone doesn't
        /// identify a terminal.
        /// </summary>
        private struct terminalData
        {
            public string Name;
            public int IOIndex;
            public terminalData(string name, int ioIndex)
            {
                this.Name = name;
                this.IOIndex = ioIndex;
            }
        }
        //
        // The names correspond with the names on the device kernel.
        //
        private static terminalData[] tData = new terminalData[]
        {
            new terminalData("DI-1+", 7),//0
            new terminalData("DI-1-", 7),
            new terminalData("DI-2+", 8),
            new terminalData("DI-2-", 8),
            new terminalData("DI-3+", 9),//4
            new terminalData("DI-3-", 9),
            new terminalData("DI-4+", 10),
            new terminalData("DI-4-", 10),
            new terminalData("SEN3-", 2),//8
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
            new terminalData("L-H", -1)
        };
        //
        // This always corresponds to the terminal names.
        //
        public static int Length
        {
            // Valid listing indexes run from 0 to Length - 1; both lookups by listing index treat
            // anything outside that range as absent.
            get { return tData.Length; }
        }
        public static int GetIOIndexViaListingIndex(int i)
        {
            // A result of -1 covers both an out-of-range index and a terminal without an IO
            // channel: 10 (COM) and 500 both give -1, while 0 (DI-1+) gives 7.
            return (i < 0 || i >= tData.Length) ? -1 : tData[i].IOIndex;
        }
        public static string GetNameViaListingIndex(int i)
        {
            // Names repeat in the listing, so two indexes can return the same text, as 49 and 50
            // both give S1.
            return (i < 0 || i >= tData.Length) ? null : tData[i].Name;
        }
        //
        // Search discovers the FIRST instance only.
        //
        public static int GetIOIndexViaTerminalName(string nameOnBoard)
        {
            // A null or empty name returns -1 without searching.
            if (!string.IsNullOrEmpty(nameOnBoard))
            {
                // Entries are tested in listing order with a culture-sensitive StartsWith, so a
                // partial name matches: "DI-2" returns 8 from DI-2+, and "S" returns 2 from SEN3-
                // at index 8 rather than reaching the S1 entry further down. Entries without a
                // channel, such as COM, still match and return -1.
                for (int i0 = 0; i0 < tData.Length; i0++)
                    if (tData[i0].Name.StartsWith(nameOnBoard)) return tData[i0].IOIndex;
            }
            return -1;
        }
    }
}
