/*
 * Keeps a variable-length list of component records whose values come from the MonEmulation
 * component data table rather than from direct entry. Read and Write pass the stream straight to
 * the array, which serializes its own count before the records, and AccessSize scales with the
 * count instead of returning a fixed size. Each record stores a table code. Assigning TableIndex
 * runs _populateComponent, which copies that entry's values and names into the record. Read loads
 * the numeric fields from the stream and then restores only the name and abbreviation from the
 * code.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;

using Mibedor.Devices.Calculations;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        /// <summary>
        /// Component properties setup section of revision 7: a counted list of components, each
        /// picked by its index in the component data table, which fills the record's values.
        /// </summary>
        [InhibitEditorPage]
        private class ComponentPropertiesFlexList : DeviceSection, IPivotTable
        {
            /// <summary>
            /// The 4-byte count followed by MAX_CMP_PIVOTS records.
            /// </summary>
            internal const int Sz = (Record.Sz * MAX_CMP_PIVOTS) + 4;

            /// <summary>
            /// The array writes its own count and holds at most MAX_CMP_PIVOTS records, so Read and
            /// Write need no separate count handling.
            /// </summary>
            [ObjectID(233)]
            [InheritLvlUp]
            [DeviceArray(typeof(Record), MAX_CMP_PIVOTS, CountSerializationType.Count, true, true)]
            private DTArray<IPivotItem> items;

            /// <summary>
            /// Nothing is filled here. Records stay unbound until a Read or a TableIndex
            /// assignment.
            /// </summary>
            public ComponentPropertiesFlexList(IDeviceApplication pIApp)
                : base(pIApp, 233, SectionCode.Setup_Pivot_Table, 23, 0)
            {
            }

            public TDeviceArray<IPivotItem> Properties { get { return items; } }

            /// <summary>
            /// Bypasses base.Read. The array consumes the count and then the records from the
            /// stream.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Read(stream);
            }

            /// <summary>
            /// Writes the records exactly as they are, with no refresh from the data table, unlike
            /// the AGA5 section.
            /// </summary>
            public override void Write(Stream stream)
            {
                items.Write(stream);
            }

            /// <summary>
            /// The size follows the record count passed in, unlike the fixed Sz.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                // For example, 20 records take 4 + 20*140 = 2804 bytes.
                return (ushort)(4 + Record.Sz * recordCount);
            }

            /// <summary>
            /// One component bound to a data table entry. It serves both as a pivot item and as an
            /// IDatatableRecord exposing the table's property set.
            /// </summary>
            private class Record : DeviceObject, IPivotItemFlex, Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord
            {
                internal const int Sz = 140;

                /// <summary>
                /// Plain strings, set only by Read and by _populateComponent from the table entry.
                /// </summary>
                private string name;
                private string compAbriviation;

                /// <summary>
                /// Numeric properties. A stream Read loads them, and a TableIndex assignment
                /// overwrites them from the data table.
                /// </summary>
                private DTSingle moleWeight;
                private DTSingle reidVapor;
                private DTSingle relDensGas;
                private DTSingle relDensLig;
                private DTSingle lbs_Gal;
                private DTSingle gal_1000scf;
                private DTSingle grossDryBTU;
                private DTSingle netDryBTU;
                private DTSingle hVSup_MJ_m3;
                private DTSingle hVInf_MJ_m3;
                private DTSingle hvSup_MJ_kg;
                private DTSingle hVInf_MJ_kg;
                private DTSingle relDensLiquid;
                private DTSingle carbonWeight;
                private DTSingle grossDryBTU_lb;
                private DTSingle iSOMolarMass;
                private DTSingle iSOSumFactorAt_0C;
                private DTSingle iSOSumFactorAt_15C;
                private DTSingle iSOSumFactorAt_15_55C;
                private DTSingle iSOSumFactorAt_20C;
                private DTSingle iSOCVSup_kJ_mol_At_0C;
                private DTSingle iSOCVSup_kJ_mol_At_15C;
                private DTSingle iSOCVSup_kJ_mol_At_15_55C;
                private DTSingle iSOCVSup_kJ_mol_At_20C;
                private DTSingle iSOCVSup_kJ_mol_At_25C;
                private DTSingle hydrogenAtoms;
                private DTSingle criticalT;
                private DTSingle criticalP;
                private DTDouble a;
                private DTDouble b;
                private DTDouble k;
                /// <summary>
                /// Component codes copied from the table. aga8CmpCode also feeds CmpID.
                /// </summary>
                private DTByte usCompCode;
                private DTByte ukCompCode;
                private DTByte aga8CmpCode;
                /// <summary>
                /// Index of the table entry the record holds. It stays 0xFF until the record is
                /// bound.
                /// </summary>
                private DTByte coreTableCode;

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    // 0xFF marks a record not yet bound to a table entry.
                    coreTableCode.Value = (byte)0xFF;
                }

                /// <summary>
                /// Index in the component data table. Setting it copies that entry's values into
                /// the record; an index past the table is ignored.
                /// </summary>
                [DictionaryEntry((byte)11)]
                public int TableIndex
                {
                    // Returns the raw stored code, so an unbound record reports 255.
                    get { return coreTableCode.Value; }
                    set
                    {
                        // Setting 3 copies entry 3 and leaves the code at 3. Setting -1 or
                        // MaxTableItems does nothing, and the record keeps its previous entry. A
                        // valid value rewrites every copied field even when it equals the current
                        // code.
                        if (value >= 0 && value < MonEmulation.MaxTableItems)
                            _populateComponent(this, value);
                    }
                }

                /// <summary>
                /// Name and Description both return the table name and ignore assignments. They are
                /// null while the record is unbound.
                /// </summary>
                [Browsable(false)]
                public string Name { get { return name; } set { } }
                [Browsable(false)]
                public string Description { get { return name; } set { } }
                [Browsable(false)]
                public edbGlobalComponentID CmpID
                {
                    get
                    {
                        // AGA8 codes past the last component map to None.
                        if (aga8CmpCode.Value >= (byte)edbGlobalComponentID.None)
                            return edbGlobalComponentID.None;
                        return (edbGlobalComponentID)aga8CmpCode.Value;
                    }
                    // Assignments are ignored, because the id only follows the bound table entry.
                    set { }
                }
                /// <summary>
                /// Fixed to Table1, where the AGA5 record reports None.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.Table1; } set { } }

                /// <summary>
                /// Read-only values. They change only through TableIndex or a Read from the device.
                /// </summary>
                public float MolarMass { get { return moleWeight.Value; } }
                public float ReidVapor { get { return reidVapor.Value; } }
                public float RelDensGas { get { return relDensGas.Value; } }
                public float RelDensLig { get { return relDensLig.Value; } }
                public float Lbs_Gal { get { return lbs_Gal.Value; } }
                public float Gal_1000scf { get { return gal_1000scf.Value; } }
                public float GrossDryBTU { get { return grossDryBTU.Value; } }
                public float NetDryBTU { get { return netDryBTU.Value; } }
                public float HVSup_MJ_m3 { get { return hVSup_MJ_m3.Value; } }
                public float HVInf_MJ_m3 { get { return hVInf_MJ_m3.Value; } }
                public float HVSup_MJ_kg { get { return hvSup_MJ_kg.Value; } }
                public float HVInf_MJ_kg { get { return hVInf_MJ_kg.Value; } }
                /// <summary>
                /// DensLiquid maps to relDensLiquid, which is separate from the field behind
                /// RelDensLig.
                /// </summary>
                public float DensLiquid { get { return relDensLiquid.Value; } }
                public float CarbonWeight { get { return carbonWeight.Value; } }
                public float GrossDryBTU_lb { get { return grossDryBTU_lb.Value; } }
                public float ISOMolarMass { get { return iSOMolarMass.Value; } }
                public float ISOSumFactorAt_0C { get { return iSOSumFactorAt_0C.Value; } }
                public float ISOSumFactorAt_15C { get { return iSOSumFactorAt_15C.Value; } }
                public float ISOSumFactorAt_15_55C { get { return iSOSumFactorAt_15_55C.Value; } }
                public float ISOSumFactorAt_20C { get { return iSOSumFactorAt_20C.Value; } }
                public float ISOCVSup_kJ_mol_At_0C { get { return iSOCVSup_kJ_mol_At_0C.Value; } }
                public float ISOCVSup_kJ_mol_At_15C { get { return iSOCVSup_kJ_mol_At_15C.Value; } }
                public float ISOCVSup_kJ_mol_At_15_55C { get { return iSOCVSup_kJ_mol_At_15_55C.Value; } }
                public float ISOCVSup_kJ_mol_At_20C { get { return iSOCVSup_kJ_mol_At_20C.Value; } }
                public float ISOCVSup_kJ_mol_At_25C { get { return iSOCVSup_kJ_mol_At_25C.Value; } }
                public float HydrogenAtoms { get { return hydrogenAtoms.Value; } }
                public byte USCompCode { get { return usCompCode.Value; } }
                public byte UKCompCode { get { return ukCompCode.Value; } }
                public byte AGA8CmpCode { get { return aga8CmpCode.Value; } }
                public string CompAbriv { get { return compAbriviation; } }

                /// <summary>
                /// There is no numbered fallback, so an unbound record has a null name and both
                /// ObjectName and ToString give null.
                /// </summary>
                public override string ObjectName { get { return name; } }

                public override void Read(Stream stream)
                {
                    // The base read has to run first, since it loads the coreTableCode that the
                    // lookup below depends on.
                    base.Read(stream);
                    // The name and abbreviation are not stored on the device; they come from the
                    // table entry the code names.
                    if (coreTableCode.Value < MonEmulation.MaxTableItems)
                    {
                        // When the code lies past the table, the else branch clears only name, and
                        // compAbriviation keeps whatever it held before.
                        name = MonEmulation.Names[coreTableCode.Value];
                        compAbriviation = MonEmulation.CompAbriviations[coreTableCode.Value];
                    }
                    else
                        name = null;
                }

                public override string ToString() { return ObjectName; }

                /// <summary>
                /// Copies the table entry's values inside one update. The critical constants and
                /// a, b and k keep their previous values.
                /// </summary>
                private static void _populateComponent(Record rec, int pCoreTableCode)
                {
                    rec.BeginUpdate();
                    // The entry is built once from the code, and every copied value below is read
                    // from it.
                    MonEmulation.DatatableRecord dtr = new MonEmulation.DatatableRecord(pCoreTableCode);
                    rec.name = dtr.Name;
                    rec.compAbriviation = dtr.CompAbriviation;
                    // Each typed field takes the matching entry property. relDensLiquid takes
                    // DensLiquid.
                    rec.moleWeight.Value = dtr.MolarMass;
                    rec.reidVapor.Value = dtr.ReidVapor;
                    rec.relDensGas.Value = dtr.RelDensGas;
                    rec.relDensLig.Value = dtr.RelDensLig;
                    rec.lbs_Gal.Value = dtr.Lbs_Gal;
                    rec.gal_1000scf.Value = dtr.Gal_1000scf;
                    rec.grossDryBTU.Value = dtr.GrossDryBTU;
                    rec.netDryBTU.Value = dtr.NetDryBTU;
                    rec.hVSup_MJ_m3.Value = dtr.HVSup_MJ_m3;
                    rec.hVInf_MJ_m3.Value = dtr.HVInf_MJ_m3;
                    rec.hvSup_MJ_kg.Value = dtr.HVSup_MJ_kg;
                    rec.hVInf_MJ_kg.Value = dtr.HVInf_MJ_kg;
                    rec.relDensLiquid.Value = dtr.DensLiquid;
                    rec.carbonWeight.Value = dtr.CarbonWeight;
                    rec.grossDryBTU_lb.Value = dtr.GrossDryBTU_lb;
                    rec.iSOMolarMass.Value = dtr.ISOMolarMass;
                    rec.iSOSumFactorAt_0C.Value = dtr.ISOSumFactorAt_0C;
                    rec.iSOSumFactorAt_15C.Value = dtr.ISOSumFactorAt_15C;
                    rec.iSOSumFactorAt_15_55C.Value = dtr.ISOSumFactorAt_15_55C;
                    rec.iSOSumFactorAt_20C.Value = dtr.ISOSumFactorAt_20C;
                    rec.iSOCVSup_kJ_mol_At_0C.Value = dtr.ISOCVSup_kJ_mol_At_0C;
                    rec.iSOCVSup_kJ_mol_At_15C.Value = dtr.ISOCVSup_kJ_mol_At_15C;
                    rec.iSOCVSup_kJ_mol_At_15_55C.Value = dtr.ISOCVSup_kJ_mol_At_15_55C;
                    rec.iSOCVSup_kJ_mol_At_20C.Value = dtr.ISOCVSup_kJ_mol_At_20C;
                    rec.iSOCVSup_kJ_mol_At_25C.Value = dtr.ISOCVSup_kJ_mol_At_25C;
                    rec.hydrogenAtoms.Value = dtr.HydrogenAtoms;
                    rec.usCompCode.Value = dtr.USCompCode;
                    rec.ukCompCode.Value = dtr.UKCompCode;
                    rec.aga8CmpCode.Value = dtr.AGA8CmpCode;
                    // The code is set last, so it names the entry the record now holds.
                    rec.coreTableCode.Value = (byte)pCoreTableCode;
                    rec.EndUpdate();
                }
            }
        }
    }
}
