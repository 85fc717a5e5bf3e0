/*
 * Fixed lookup table that maps a component index to a component name and a Sim2251 ID string. The
 * static constructor fills the list once before any member is used, and each getter scans it
 * linearly, returning the first entry whose PIndex matches. An unknown index yields "NA" from
 * getSim2251ComppID and null from getComponentName. Some entries store "NA" as their ID, so for
 * those indices the ID lookup gives the same result as for an unknown index.
 */
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    public static class ComponentsIDClass
    {       
        /// <summary>
        /// Written only by initSim2251CodeList during static construction; nothing shown changes it
        /// afterwards.
        /// </summary>
        private static List<CompIDObj> list;

        /// <summary>
        /// The runtime runs a static constructor once, before the first access to any member, so
        /// both getters always see the complete list.
        /// </summary>
        static ComponentsIDClass()
        {
            list = new List<CompIDObj>();
            initSim2251CodeList();
        }

        /// <summary>
        /// Get the Sim2251 Component ID
        /// </summary>
        /// <param name="pIndex">Photon ComponentIndex</param>
        /// <returns></returns>
        public static string getSim2251ComppID(int pIndex)
        {
            // A linear scan in which the first match wins; for example, pIndex 4 returns "02",
            // while pIndex 30 matches nothing and returns "NA".
            for (int i = 0; i < list.Count; i++)
            {
                CompIDObj entry = list[i];
                if (entry.PIndex == pIndex)
                {
                    return entry.ID;
                }
            }
            return "NA";
        }

        public static string getComponentName(int pindex)
        {
            // Same scan as the ID lookup, but a miss returns null rather than "NA"; for example,
            // pindex 0 returns "Methane".
            for (int i = 0; i < list.Count; i++)
            {
                CompIDObj entry = list[i];
                if (entry.PIndex == pindex)
                {
                    return entry.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// A name/ID/index triple; its setters are only ever used by the constructor.
        /// </summary>
        private sealed class CompIDObj
        {
            public string Name { get; set; }
            public string ID { get; set; }
            public int PIndex { get; set; }

            public CompIDObj(string _name, string _id, int _pIndex)
            {
                Name = _name;
                ID = _id;
                PIndex = _pIndex;
            }
        }
                
        /// <summary>
        /// The 30 entries cover the indices 0 through 29, each exactly once, so the order of the
        /// Add calls affects only scan length and never which entry a lookup returns.
        /// </summary>
        private static void initSim2251CodeList()
        {
            // Order here is nasty. But there isn't any better way....

            list.Add(new CompIDObj("n_Hexane", "39", 14));
            list.Add(new CompIDObj("Propane", "02", 4));
            list.Add(new CompIDObj("i_Butane", "03", 10));
            list.Add(new CompIDObj("n_Butane", "04", 11));
            list.Add(new CompIDObj("i_Pentane", "05", 12));
            list.Add(new CompIDObj("n_Pentane", "06", 13));
            list.Add(new CompIDObj("Nitrogen", "14", 1));
            list.Add(new CompIDObj("Methane", "00", 0));
            list.Add(new CompIDObj("Carbon Dioxide", "17", 2));
            list.Add(new CompIDObj("Ethane", "01", 3));
            list.Add(new CompIDObj("Water", "44", 5));
            list.Add(new CompIDObj("Hydrogen Sulfide", "NA", 6));
            list.Add(new CompIDObj("Hydrogen", "12", 7));
            list.Add(new CompIDObj("Carbon Manoxide", "15", 8));
            list.Add(new CompIDObj("Oxygen", "16", 9));
            list.Add(new CompIDObj("Heptane", "45", 15));
            list.Add(new CompIDObj("n_Octane", "20", 16));
            list.Add(new CompIDObj("n_Nonane", "38", 17));
            list.Add(new CompIDObj("n_Decane", "NA", 18));
            list.Add(new CompIDObj("Helium", "13", 19));
            list.Add(new CompIDObj("Argon", "46", 20));
            // This ID has one digit while the others have two, and the getters return it unpadded
            // as "7".
            list.Add(new CompIDObj("2_2_DimethylPropane", "7", 21));
            list.Add(new CompIDObj("2_MethylPentane", "NA", 22));
            list.Add(new CompIDObj("3_MethylPentane", "NA", 23));
            list.Add(new CompIDObj("2_2_DimethylButane", "NA", 24));
            list.Add(new CompIDObj("2_3_DimethylButane", "NA", 25));
            list.Add(new CompIDObj("Ethylene", "21", 26));
            list.Add(new CompIDObj("Propylene", "23", 27));
            list.Add(new CompIDObj("MethylAlcohol", "NA", 28));
            list.Add(new CompIDObj("SulfurDioxide", "43", 29));
        }
    }
}
