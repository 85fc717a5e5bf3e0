/*
 * Keeps a static, shared list of records, each pairing a name with an array of integer codes, and
 * seeds it with three built-in defaults. Items hands out the live list itself, so additions or
 * removals made by any caller are seen by every other caller; Initialize does nothing.
 */
using System.Collections.Generic;

namespace Mibedor.Devices;

internal sealed class DevicePropertyTemplate {
    #region Record

    public class Record {
        private string name;
        private int[] codes;

        #region Accessors

        public string Name => name;
        public int[] Codes => codes;

        #endregion Accessors

        public Record(string pName, int[] pCodes) {
            name = pName;
            codes = pCodes;
        }
    }

    #endregion Record

    private static Record[] _defaults = {
        new Record("BTU (C6+ [47/35/17])", new int[] { 42, 15, 26, 72, 51, 37, 59, 39, 65, 10 }),
        new Record("BTU (C7+)           ", new int[] { 42, 15, 26, 72, 51, 37, 59, 39, 65, 55, 54 }),
        new Record("BTU (C9+)           ", new int[] { 42, 15, 26, 72, 51, 37, 59, 39, 65, 55, 54, 57, 56 })
    };

    private static List<Record> items = new(_defaults);

    #region Accessors

    public static List<Record> Items => items;

    #endregion Accessors

    public static void Initialize() {
    }
}
