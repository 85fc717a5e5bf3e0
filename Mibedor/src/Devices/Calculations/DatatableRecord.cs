
/*
 * Holds one component's property row as a standalone record. The row is chosen by its position in
 * the static MonEmulation component table or by exact name. Every column the record keeps is
 * copied into private fields in one pass, and after that the getters only return those copies.
 * GPAResults consumes these records through IDatatableRecord: it reads molar mass, heating values,
 * densities and GPM factors, and it locates or groups components by AGA8 code through CmpID and
 * AGA8CmpCode. Assigning TableIndex or Name again re-copies from the table, so one instance can be
 * repointed at another component.
 */
namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        public class DatatableRecord : IDatatableRecord
        {
            /// <summary>
            /// Fields mirror the table columns one for one and keep their defaults (null or 0)
            /// until a row is copied in.
            /// </summary>
            string name;
            string compArieviation;
            float moleWeight;
            float reidVapor;
            float relDensGas;
            float relDensLig;
            float lbs_Gal;
            float gal_1000scf;
            float grossDryBTU;
            float netDryBTU;
            float hVSup_MJ_m3;
            float hVInf_MJ_m3;
            float hVSup_MJ_kg;
            float hVInf_MJ_kg;
            float densLiquid;
            float carbonWeight;
            float grossDryBTU_lb;
            float iSOMolarMass;
            float iSOSumFactorAt_0C;
            float iSOSumFactorAt_15C;
            float iSOSumFactorAt_15_55C;
            float iSOSumFactorAt_20C;
            float iSOCVSup_kJ_mol_At_0C;
            float iSOCVSup_kJ_mol_At_15C;
            float iSOCVSup_kJ_mol_At_15_55C;
            float iSOCVSup_kJ_mol_At_20C;
            float iSOCVSup_kJ_mol_At_25C;
            float hydrogenAtoms;
            byte usCompCode;
            byte ukCompCode;
            byte aga8CmpCode;
            /// <summary>
            /// Row position of the copied component; TableIndex returns it.
            /// </summary>
            byte coreTableCode;
            string compAbriviation;

            /// <summary>
            /// Reading gives the row position last copied, or 0 for a record built with the
            /// parameterless constructor.
            /// </summary>
            [ObjectID(170)]
            public int TableIndex
            {
                get { return coreTableCode; }
                set 
                {
                    // Indices at or above the table's row count are ignored, and the record keeps
                    // its current values; an accepted index re-copies every field from that row.
                    if (value < MonEmulation.MaxTableItems) 
                        _populateComponent(this, value);
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    // Looks the name up in MonEmulation.Names with an exact, case-sensitive
                    // comparison. An unknown name leaves the record unchanged, and if two rows
                    // shared a name the first would be used.
                    _populateComponent(this, value);
                }
            }
            public string CompAbriviation
            {
                get { return compArieviation; }
                set
                {
                    _populateComponent(this, value);
                }
            }

            /// <summary>
            /// Codes above 30, such as the 255 the table holds for several components, map to None.
            /// Codes 0 through 30 are cast straight to the enum, so the enum values must line up
            /// with the table's AGA8 column.
            /// </summary>
            public edbGlobalComponentID CmpID 
            { 
                get 
                {
                    if (aga8CmpCode > 30) return edbGlobalComponentID.None;
                    else return (edbGlobalComponentID)aga8CmpCode;
                }
            }

            [ObjectID(740)]
            public float MolarMass { get { return moleWeight; } }

            [ObjectID(736)]
            public float ReidVapor { get { return reidVapor; } }

            [ObjectID(732)]
            public float RelDensGas { get { return relDensGas; } }

            [ObjectID(733)]
            public float RelDensLig { get { return relDensLig; } }

            /// <summary>
            /// GPAResults weights this by each component's liquid-volume percent to build the
            /// stream liquid density.
            /// </summary>
            public float Lbs_Gal { get { return lbs_Gal; } }

            /// <summary>
            /// GPAResults multiplies this by mole percent and the base-condition factor to get each
            /// component's GPM.
            /// </summary>
            [ObjectID(726)]
            public float Gal_1000scf { get { return gal_1000scf; } }

            /// <summary>
            /// GPAResults weights this by mole fraction and sums it into the stream's dry gross
            /// heating value.
            /// </summary>
            [ObjectID(720)]
            public float GrossDryBTU { get { return grossDryBTU; } }

            [ObjectID(723)]
            public float NetDryBTU { get { return netDryBTU; } }

            [ObjectID(772)]
            public float HVSup_MJ_m3 { get { return hVSup_MJ_m3; } }

            [ObjectID(773)]
            public float HVInf_MJ_m3 { get { return hVInf_MJ_m3; } }

            [ObjectID(774)]
            public float HVSup_MJ_kg { get { return hVSup_MJ_kg; } }

            [ObjectID(775)]
            public float HVInf_MJ_kg { get { return hVInf_MJ_kg; } }

            /// <summary>
            /// Holds the column that Field.RelDensLiquid names, which is a different column from
            /// the one RelDensLig reads. GPAResults divides weight percentages by this value.
            /// </summary>
            [ObjectID(733)]
            public float DensLiquid { get { return densLiquid; } }

            [ObjectID(776)]
            public float CarbonWeight { get { return carbonWeight; } }

            [ObjectID(777)]
            public float GrossDryBTU_lb { get { return grossDryBTU_lb; } }

            [ObjectID(778)]
            public float ISOMolarMass { get { return iSOMolarMass; } }

            [ObjectID(779)]
            public float ISOSumFactorAt_0C { get { return iSOSumFactorAt_0C; } }

            [ObjectID(780)]
            public float ISOSumFactorAt_15C { get { return iSOSumFactorAt_15C; } }

            [ObjectID(781)]
            public float ISOSumFactorAt_15_55C { get { return iSOSumFactorAt_15_55C; } }

            [ObjectID(782)]
            public float ISOSumFactorAt_20C { get { return iSOSumFactorAt_20C; } }

            [ObjectID(783)]
            public float ISOCVSup_kJ_mol_At_0C { get { return iSOCVSup_kJ_mol_At_0C; } }

            [ObjectID(784)]
            public float ISOCVSup_kJ_mol_At_15C { get { return iSOCVSup_kJ_mol_At_15C; } }

            [ObjectID(785)]
            public float ISOCVSup_kJ_mol_At_15_55C { get { return iSOCVSup_kJ_mol_At_15_55C; } }

            [ObjectID(786)]
            public float ISOCVSup_kJ_mol_At_20C { get { return iSOCVSup_kJ_mol_At_20C; } }

            [ObjectID(787)]
            public float ISOCVSup_kJ_mol_At_25C { get { return iSOCVSup_kJ_mol_At_25C; } }

            [ObjectID(788)]
            public float HydrogenAtoms { get { return hydrogenAtoms; } }

            [ObjectID(789)]
            public byte USCompCode { get { return usCompCode; } }

            [ObjectID(790)]
            public byte UKCompCode { get { return ukCompCode; } }

            /// <summary>
            /// Raw byte from the AGA8 column, not clamped the way CmpID is. GPAResults compares it
            /// directly with edbGlobalComponentID values to find water and to sum the GPM groups.
            /// </summary>
            [ObjectID(791)]
            public byte AGA8CmpCode { get { return aga8CmpCode; } }

            public string CompAbriv { get { return compAbriviation; } set { } }


            /// <summary>
            /// Every field keeps its default, so Name and ToString return null and TableIndex
            /// returns 0 until a row is assigned.
            /// </summary>
            public DatatableRecord() { }
            public DatatableRecord(int pCoreTableCode) { _populateComponent(this, pCoreTableCode); }
            /// <summary>
            /// If the name matches no row, the record is left as the parameterless constructor
            /// would leave it.
            /// </summary>
            public DatatableRecord(string name) { _populateComponent(this, name); }

            public override string ToString()
            {
                return name;
            }

            /// <summary>
            /// Searches the cached names in order and passes the first matching position to the
            /// index overload, so both lookup paths fill the record the same way.
            /// </summary>
            static void _populateComponent(DatatableRecord rec, string name)
            {
                for (int i = 0; i < MonEmulation.Names.Length; i++) 
                    if(MonEmulation.Names[i] == name)
                    {
                        _populateComponent(rec, i);
                        break;
                    }
            }
            /// <summary>
            /// Reads the row column by column through the Field positions. Each cell is unboxed
            /// with the cast that matches the column's declared type (string, float or byte). The
            /// index must be a valid row position, because the DataRowCollection indexer throws for
            /// anything else.
            /// </summary>
            static void _populateComponent(DatatableRecord rec, int pCoreTableCode)
            {
                rec.name =                  (string)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.Name];
                rec.compArieviation =       (string)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.CompAbriviation];
                rec.moleWeight =            (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.MoleWeight];
                rec.reidVapor =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ReidVapor];
                rec.relDensGas =            (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.RelDensGas];
                rec.relDensLig =            (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.RelDensLig];
                rec.lbs_Gal =               (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.Lbs_Gal];
                rec.gal_1000scf =           (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.Gal_1000scf];
                rec.grossDryBTU =           (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.GrossDryBTU];
                rec.netDryBTU =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.NetDryBTU];
                rec.hVSup_MJ_m3 =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.HVSup_MJ_m3];
                rec.hVInf_MJ_m3 =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.HVInf_MJ_m3];
                rec.hVSup_MJ_kg =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.HvSup_MJ_kg];
                rec.hVInf_MJ_kg =             (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.HVInf_MJ_kg];
                // Column 14, "Relative Density Liquid 1".
                rec.densLiquid =            (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.RelDensLiquid];
                rec.carbonWeight =          (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.CarbonWeight];
                rec.grossDryBTU_lb =        (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.GrossDryBTU_lb];
                rec.iSOMolarMass =          (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOMolarMass];
                rec.iSOSumFactorAt_0C =     (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOSumFactorAt_0C];
                rec.iSOSumFactorAt_15C =    (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOSumFactorAt_15C];
                rec.iSOSumFactorAt_15_55C =     (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOSumFactorAt_15_55C];
                rec.iSOSumFactorAt_20C =    (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOSumFactorAt_20C];
                rec.iSOCVSup_kJ_mol_At_0C =     (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOCVSup_kJ_mol_At_0C];
                rec.iSOCVSup_kJ_mol_At_15C =    (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOCVSup_kJ_mol_At_15C];
                rec.iSOCVSup_kJ_mol_At_15_55C =     (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOCVSup_kJ_mol_At_15_55C];
                rec.iSOCVSup_kJ_mol_At_20C =    (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOCVSup_kJ_mol_At_20C];
                rec.iSOCVSup_kJ_mol_At_25C =    (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.ISOCVSup_kJ_mol_At_25C];
                rec.hydrogenAtoms =         (float)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.HydrogenAtoms];
                rec.usCompCode =            (byte)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.USCompCode];
                rec.ukCompCode =            (byte)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.UKCompCode];
                rec.aga8CmpCode =           (byte)MonEmulation.dt.Rows[pCoreTableCode][(int)Field.AGA8CmpCode];
                // Set last, after every column read has succeeded, so TableIndex changes only once
                // the whole copy is done.
                rec.coreTableCode = (byte)pCoreTableCode;
            }


        }
    }
}
