/*
 * Keeps a named, saveable profile of gas components and splits them into an ordered viewed list
 * and a hidden list, together with a calculation base, two temperatures and a pressure. Each
 * Component takes its record from the RecordData table by indexing it with the component ID, so
 * row n of the table must belong to ID n. The all array owns the components, and viewed and hidden
 * hold those same instances. Ordinal is the position in viewed, and -1 marks a hidden component.
 * The static helpers convert the stored Celsius and kPa values to and from Fahrenheit and psi when
 * the base is AGA5_Imperial.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Services;
using EDB = Mibedor.Devices.Calculations.AGA5.edbCalcBase;
using CGID = Mibedor.Devices.edbGlobalComponentID;
using RecordData = Mibedor.Devices.Calculations.AGA5.RecordData;

namespace Mibedor.ICE.MFC.UserForms.Calculations
{
    class AGA5DataProfile : ICloneable
    {
        public static String LastFileName = null;


        private String name;
        private List<Component> viewed = new List<Component>();
        private List<Component> hidden = new List<Component>();
        private Component[] all;

        /// <summary>
        /// These defaults are in Celsius and kPa for every calcBase, because the values are always
        /// stored in metric units.
        /// </summary>
        private float standardTemp = 25f;
        private float baseTemp = 15f;
        private float basePress = 101.325f;
        private EDB calcBase;
        private bool useNormalized = true;

        public String Name
        {
            get { return name; }
            set { if (!String.IsNullOrEmpty(value)) name = value; }
        }

        public List<Component> Viewed
        {
            get { return viewed; }
        }

        public List<Component> Hidden
        {
            get { return hidden; }
        }

        public bool UseNormalized
        {
            get { return useNormalized; }
            set { useNormalized = value; }
        }

        public EDB CalcBase
        {
            get { return calcBase; }
            set { calcBase = value; }
        }

        public float StandardDegreesCelcius
        {
            get { return standardTemp; }
            set { standardTemp = value; }
        }

        public float BaseDegreesCelcius
        {
            get { return baseTemp; }
            set { baseTemp = value; }
        }

        public float BaseKiloPascals
        {
            get { return basePress; }
            set { basePress = value; }
        }



        /// <summary>
        /// Every component starts viewed with its ordinal equal to its ID, so the list comes out in
        /// ID order only when the table's CmpIDs match their row indices.
        /// </summary>
        public AGA5DataProfile(RecordData[] table)
        {
            name = "AGA5 Data Profile";

            all = new Component[table.Length];
            for (int k = 0; k < table.Length; ++k)
            {
                all[k] = new Component(table[k].CmpID, table);
                viewed.Add(all[k]);
            }
        }

        /// <summary>
        /// Reads the fields in the exact order that Write emits them, so any change to one must be
        /// made to the other.
        /// </summary>
        public AGA5DataProfile(BinaryReader stream, RecordData[] table)
        {
            name = stream.ReadString();
            useNormalized = stream.ReadBoolean();
            calcBase = (EDB)stream.ReadInt32();
            standardTemp = stream.ReadSingle();
            baseTemp = stream.ReadSingle();
            basePress = stream.ReadSingle();
            int count = stream.ReadInt32();

            all = new Component[count];
            for (int k = 0; k < count; ++k)
                all[k] = new Component(stream, table);
            // Rebuilds viewed and hidden from the stored ordinals, because the lists themselves
            // are not saved.
            rebuildLists();
        }

        /// <summary>
        /// Makes a deep copy. The components are cloned first, and then viewed and hidden are
        /// rebuilt from the clones by matching IDs, so the copy and the original never share a
        /// Component and reordering one leaves the other unchanged.
        /// </summary>
        private AGA5DataProfile(AGA5DataProfile obj)
        {
            name = String.Format("Copy of {0}", obj.name);

            all = new Component[obj.all.Length];
            for (int k = 0; k < all.Length; ++k)
                all[k] = obj.all[k].Clone() as Component;

            for (int v = 0; v < obj.viewed.Count; ++v)
            {
                int k = getIndex(obj.viewed[v], all);
                if (k < 0) continue;
                viewed.Add(all[k]);
            }

            for (int h = 0; h < obj.hidden.Count; ++h)
            {
                int k = getIndex(obj.hidden[h], all);
                if (k < 0) continue;
                hidden.Add(all[k]);
            }

            calcBase = obj.calcBase;
            standardTemp = obj.standardTemp;
            baseTemp = obj.baseTemp;
            basePress = obj.basePress;
            useNormalized = obj.useNormalized;
        }

        public static float ToUserTemp(EDB cBase, float degreesC)
        {
            float k = degreesC;
            if (cBase == EDB.AGA5_Imperial)
            {
                k = (float)Units.Convert(Units.Category.Temperature, (int)Units.CelciusTemperature.Celcius, (int)Units.CelciusTemperature.Fahrenheit, degreesC);
            }
            return k;
        }

        /// <summary>
        /// Text that does not parse gives 0, which is 0 °C whatever the base. With the imperial
        /// base the parsed number is read as Fahrenheit and returned in Celsius. Parsing uses the
        /// current culture.
        /// </summary>
        public static float FromUserTemp(EDB cBase, String text)
        {
            float k;
            if (float.TryParse(text, out k))
            {
                if (cBase == EDB.AGA5_Imperial)
                {
                    k = (float)Units.Convert(Units.Category.Temperature, (int)Units.CelciusTemperature.Fahrenheit, (int)Units.CelciusTemperature.Celcius, k);
                }
            }
            else k = 0f;
            return k;
        }

        public static float ToUserPress(EDB cBase, float press)
        {
            if (cBase == EDB.AGA5_Imperial)
            {
                press = (float)Units.Convert(Units.Category.Pressure, (int)Units.Pressure.kPa, (int)Units.Pressure.psi, press);
            }
            return press;
        }

        /// <summary>
        /// Works like FromUserTemp, with psi as the imperial input and kPa as the stored unit. Text
        /// that does not parse gives 0 kPa.
        /// </summary>
        public static float FromUserPress(EDB cBase, String text)
        {
            float k;
            if (float.TryParse(text, out k))
            {
                if (cBase == EDB.AGA5_Imperial)
                {
                    k = (float)Units.Convert(Units.Category.Pressure, (int)Units.Pressure.psi, (int)Units.Pressure.kPa, k);
                }
            }
            else k = 0f;
            return k;
        }




        public void Write(BinaryWriter stream)
        {
            stream.Write(name);
            stream.Write(useNormalized);
            stream.Write((int)calcBase);
            stream.Write(standardTemp);
            stream.Write(baseTemp);
            stream.Write(basePress);
            stream.Write(all.Length);
            for (int k = 0; k < all.Length; ++k)
                all[k].Write(stream);
        }

        /// <summary>
        /// Swaps ordinals with the entry above and then re-sorts. For example, with ordinals
        /// [0,1,2] and index 2, the last item gets 1 and the middle item gets 2, so the two change
        /// places. Index 0 and any index out of range return false.
        /// </summary>
        public bool MoveUp(int cmpIndex)
        {
            if (cmpIndex > 0 && cmpIndex < viewed.Count)
            {
                viewed[cmpIndex].Ordinal--;
                viewed[cmpIndex - 1].Ordinal++;
                viewed.Sort(new Comparer());
                return true;
            }
            return false;
        }

        /// <summary>
        /// This relies on viewed[Ordinal] being cmp itself, meaning that ordinals equal list
        /// positions. A hidden component, with Ordinal -1, returns false.
        /// </summary>
        public bool MoveUp(Component cmp)
        {
            if (cmp != null)
            {
                if (cmp.Ordinal > 0)
                {
                    int k = cmp.Ordinal - 1;
                    viewed[k].Ordinal++;
                    cmp.Ordinal--;
                    viewed.Sort(new Comparer());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works like MoveUp(Component) in the other direction. The last entry returns false.
        /// </summary>
        public bool MoveDn(Component cmp)
        {
            if (cmp != null)
            {
                if (cmp.Ordinal < viewed.Count - 1)
                {
                    int k = cmp.Ordinal + 1;
                    viewed[k].Ordinal--;
                    cmp.Ordinal++;
                    viewed.Sort(new Comparer());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The component is taken out of hidden before the duplicate check, so a component that is
        /// already viewed still gets removed from hidden and false is returned.
        /// </summary>
        public bool MoveToViewed(Component cmp)
        {
            if (cmp != null)
            {
                hidden.Remove(cmp);

                if (!contains(cmp, viewed))
                {
                    // Appending with ordinal equal to the old count keeps the ordinals contiguous
                    // without a re-sort.
                    cmp.Ordinal = viewed.Count;
                    viewed.Add(cmp);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Setting ordinal to -1 is what rebuildLists later uses to put the component in hidden.
        /// Re-sorting and renumbering close the gap. For example, hiding the middle of ordinals
        /// [0,1,2] leaves [0,2], which is renumbered to [0,1].
        /// </summary>
        public bool MoveToHidden(Component cmp)
        {
            if (cmp != null)
            {
                if (!contains(cmp, hidden))
                {
                    viewed.Remove(cmp);
                    cmp.Ordinal = -1;
                    hidden.Add(cmp);
                    viewed.Sort(new Comparer());
                    for (int k = 0; k < viewed.Count; ++k)
                        viewed[k].Ordinal = k;
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Components are compared by ID and not by reference, so a clone counts as the same
        /// component as its source.
        /// </summary>
        private static bool contains(Component cmp, List<Component> list)
        {
            for (int k = 0; k < list.Count; ++k) if (cmp.ID == list[k].ID) return true;
            return false;
        }

        /// <summary>
        /// Returns the array position of the first component with a matching ID, or -1 when none
        /// matches, in which case the copy constructor skips that entry.
        /// </summary>
        private static int getIndex(Component cmp, Component[] cmps)
        {
            for (int k = 0; k < cmps.Length; ++k)
                if (cmps[k].ID == cmp.ID) return k;
            return -1;
        }

        private void rebuildLists()
        {
            viewed.Clear();
            hidden.Clear();

            for (int k = 0; k < all.Length; ++k)
            {
                if (all[k].Ordinal < 0) hidden.Add(all[k]);
                else viewed.Add(all[k]);
            }
            viewed.Sort(new Comparer());
            // Renumbering makes ordinals equal list positions again, as the Move methods expect,
            // even if the stored ordinals had gaps.
            for (int k = 0; k < viewed.Count; ++k) viewed[k].Ordinal = k;
        }

        public Object Clone() { return new AGA5DataProfile(this); }





        /// <summary>
        /// Holds one component's mole percentage and display position, linked to its record in the
        /// table for its name.
        /// </summary>
        public class Component : ICloneable
        {
            private CGID id;
            private float molePercent;
            private int ordinal;
            private RecordData refRecord;

            public String Name { get { return refRecord.ObjectName; } }
            public CGID ID { get { return id; } }
            public float MolePercent { get { return molePercent; } set { molePercent = value; } }
            public int Ordinal { get { return ordinal; } set { ordinal = value; } }



            public Component(CGID pId, RecordData[] recs)
            {
                id = pId;
                molePercent = 0f;
                // The initial ordinal equals the ID, and the record is taken from recs at index
                // id, so recs must have at least id + 1 entries.
                ordinal = (int)id;
                refRecord = recs[(int)id];
            }

            public Component(BinaryReader stream, RecordData[] recs)
            {
                id = (CGID)stream.ReadInt32();
                molePercent = stream.ReadSingle();
                // The ordinal read here can be -1, which rebuildLists later treats as hidden.
                ordinal = stream.ReadInt32();
                refRecord = recs[(int)id];
            }

            private Component(Component cmp)
            {
                id = cmp.id;
                molePercent = cmp.molePercent;
                ordinal = cmp.ordinal;
                // The record reference is shared with the source rather than copied, because only
                // the per-profile fields need to be independent.
                refRecord = cmp.refRecord;
            }


            public void Write(BinaryWriter stream)
            {
                // Only the ID, percentage and ordinal are written. The record is looked up again
                // from the table on load.
                stream.Write(Convert.ToInt32(id));
                stream.Write(molePercent);
                stream.Write(ordinal);
            }

            public override string ToString()
            {
                return String.Format("{0} {1}%", refRecord.ObjectName, molePercent);
            }

            public Object Clone() { return new Component(this); }
        }



        /// <summary>
        /// Orders components by ascending Ordinal. List.Sort is not stable, so two components with
        /// equal ordinals may come out in either order.
        /// </summary>
        private class Comparer : Comparer<Component>
        {
            public override int Compare(Component x, Component y)
            {
                return x.Ordinal - y.Ordinal;
            }
        }

    }
}
