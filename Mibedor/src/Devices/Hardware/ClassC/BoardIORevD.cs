/*
 * Maps a terminal label printed on the board to an IO index by searching one fixed table in order.
 * The first entry whose label starts with the given text wins, and -1 comes back for null or empty
 * input, for no match, or for a terminal that has no IO index.
 */
using System;

namespace Mibedor.Devices.Hardware.ClassC
{
    sealed class BoardIORevD
    {
        /// <summary>
        /// Pairs a terminal label with its IO index. Several labels share one index, such as both
        /// poles of a digital input or the three contacts of a relay, and -1 marks terminals with
        /// no index.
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

        /// <summary>
        /// Order matters because lookup returns the first prefix match: "DI-1" hits "DI-1+" and
        /// gives 2, and "RLY-2" hits "RLY-2 NO" and gives 22.
        /// </summary>
        private static terminalData[] tData = new terminalData[] { new terminalData("DI-1+", 2), new terminalData("DI-1-", 2), new terminalData("DI-2+", 3), new terminalData("DI-2-", 3), new terminalData("DI-3+", 4), new terminalData("DI-3-", 4), new terminalData("DI-4+", 5), new terminalData("DI-4-", 5), new terminalData("COM", -1), new terminalData("SEN-", 0), new terminalData("SEN+", 0), new terminalData("4-20+", 1), new terminalData("4-20-", 1), new terminalData("PWR", -1), new terminalData("RS-485-2, B", -1), new terminalData("RS-485-2, A", -1), new terminalData("COM", -1), new terminalData("RS-485-1, B", -1), new terminalData("RS-485-1, A", -1), new terminalData("COM", -1), new terminalData("RS-232-0, TX", -1), new terminalData("RS-232-0, RX", -1), new terminalData("COM", -1), new terminalData("SCL", -1), new terminalData("SDA", -1), new terminalData("VCC", -1), new terminalData("WHT", 13), new terminalData("BLK", 14), new terminalData("BLU", 15), new terminalData("RED", 16), new terminalData("PWR", -1), new terminalData("AO-1-", 10), new terminalData("AO-1+", 10), new terminalData("AO-2-", 11), new terminalData("AO-2+", 11), new terminalData("RLY-1 NO", 21), new terminalData("RLY-1 COM", 21), new terminalData("RLY-1 NC", 21), new terminalData("RLY-2 NO", 22), new terminalData("RLY-2 COM", 22), new terminalData("RLY-2 NC", 22), new terminalData("RLY-3 NO", 23), new terminalData("RLY-3 COM", 23), new terminalData("RLY-3 NC", 23), new terminalData("RLY-4 NO", 24), new terminalData("RLY-4 COM", 24), new terminalData("RLY-4 NC", 24), new terminalData("S1", 17), new terminalData("S1", 17), new terminalData("S2", 18), new terminalData("S2", 18), new terminalData("S3", 19), new terminalData("S3", 19), new terminalData("S4", 20), new terminalData("S4", 20), new terminalData("F1", 12), new terminalData("F1", 12), new terminalData("FG", -1), new terminalData("F-H", -1), new terminalData("F-N", -1), new terminalData("L-N", -1), new terminalData("L-H", -1) };

        public static int GetIOIndexViaTerminalName(string nameOnBoard)
        {
			// The guard is needed because StartsWith("") is true for every label, so an empty name
			// would otherwise return 2 from the first entry.
			if (!string.IsNullOrEmpty(nameOnBoard))
			{
				for (int i = 0; i < BoardIORevD.tData.Length; i++)
				{
					// The match is a culture-sensitive prefix test, not an equality test: "S" hits
					// "SEN-" before "S1" and returns 0, and "F" hits "F1" before "FG" and returns
					// 12.
					if (BoardIORevD.tData[i].Name.StartsWith(nameOnBoard))
					{
						return BoardIORevD.tData[i].IOIndex;
					}
				}
			}
			// Callers cannot tell an unknown label from a terminal whose entry holds -1.
			return -1;
        }
    }
}
