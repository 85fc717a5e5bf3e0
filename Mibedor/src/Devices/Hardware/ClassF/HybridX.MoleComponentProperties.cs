/*
 * Describes the gas-component property records and the calibration-table section of a device
 * configuration, which are read from and written to streams. RecordUS and RecordISO each hold one
 * component's physical and heating-value constants. They are filled in bulk from a
 * MonEmulation.DatatableRecord chosen by a core table code, and on Read they take their display
 * name and abbreviation from the same code. MoleComponentCalibrations reads fixed 92-byte records
 * and sorts each one into a table by an index byte, then into a per-sensor-class sub-table by a
 * class byte. XRef flattens the tables back into one items array at contiguous offsets, and Write
 * serializes only that array, which Read leaves empty, so table contents reach the stream through
 * XRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
    using Serialization = Devices.Utilities.Serialization;
    using MonEmulation = Devices.Calculations.MonEmulation;
    
    partial class HybridX
    {
        partial class MoleComponentProperties : DeviceSection, IPivotTable
        {
            partial class RecordUS : DeviceObject, IComponentProperty
            {
                /// <summary>
                /// These getters only read the Value of their backing wrapper fields and have no
                /// setters; in this file the wrappers are written by _populateComponent.
                /// </summary>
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

                public float DensLiquid { get { return relDensLiquid.Value; } }

                public float CarbonWeight { get { return carbonWeight.Value; } }

                public float GrossDryBTU_lb { get { return grossDryBTU_lb.Value; } }

                /// <summary>
                /// The ISO-specific values are marked Browsable(false), so a property grid hides
                /// them on this US record; RecordISO does the reverse and hides the US-oriented
                /// values.
                /// </summary>
                [Browsable(false)]
                public float ISOMolarMass { get { return iSOMolarMass.Value; } }

                [Browsable(false)]
                public float ISOSumFactorAt_0C { get { return iSOSumFactorAt_0C.Value; } }

                [Browsable(false)]
                public float ISOSumFactorAt_15C { get { return iSOSumFactorAt_15C.Value; } }

                [Browsable(false)]
                public float ISOSumFactorAt_15_55C { get { return iSOSumFactorAt_15_55C.Value; } }

                [Browsable(false)]
                public float ISOSumFactorAt_20C { get { return iSOSumFactorAt_20C.Value; } }

                [Browsable(false)]
                public float ISOCVSup_kJ_mol_At_0C { get { return iSOCVSup_kJ_mol_At_0C.Value; } }

                [Browsable(false)]
                public float ISOCVSup_kJ_mol_At_15C { get { return iSOCVSup_kJ_mol_At_15C.Value; } }

                [Browsable(false)]
                public float ISOCVSup_kJ_mol_At_15_55C { get { return iSOCVSup_kJ_mol_At_15_55C.Value; } }

                [Browsable(false)]
                public float ISOCVSup_kJ_mol_At_20C { get { return iSOCVSup_kJ_mol_At_20C.Value; } }

                [Browsable(false)]
                public float ISOCVSup_kJ_mol_At_25C { get { return iSOCVSup_kJ_mol_At_25C.Value; } }

                [Browsable(false)]
                public float HydrogenAtoms { get { return hydrogenAtoms.Value; } }

                public float CriticalT { get { return criticalT.Value; } }

                public float CriticalP { get { return criticalP.Value; } }

                /// <summary>
                /// A, B and K are read as double from their wrappers, unlike the float properties
                /// around them. _populateComponent assigns none of a, b, k, criticalT or criticalP,
                /// so changing the table code leaves those five as they were.
                /// </summary>
                public double A { get { return a.Value; } }

                public double B { get { return b.Value; } }

                public double K { get { return k.Value; } }

                /// <summary>
                /// All three component codes come from the data-table row; here UKCompCode is
                /// hidden while USCompCode and AGA8CmpCode stay browsable.
                /// </summary>
                public byte USCompCode { get { return usCompCode.Value; } }

                [Browsable(false)]
                public byte UKCompCode { get { return ukCompCode.Value; } }

                public byte AGA8CmpCode { get { return aga8CmpCode.Value; } }


                /// <summary>
                /// The setter is empty, so assignments are discarded; in this file only Read sets
                /// the abbreviation, from MonEmulation.CompAbriviations.
                /// </summary>
                public string CompAbriv { get { return compAbriviation; } set { } }

                public RecordUS(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {

                    // Seeds the core table code with 255 before any stream is read; Read checks
                    // this code again after base.Read, so the name lookup depends on what was
                    // loaded.
                    coreTableCode.Value = 255;

                }

                /// <summary>
                /// The display name comes from the name field, which Read and _populateComponent
                /// fill and which Read sets to null when the code is out of range.
                /// </summary>
                public override string ObjectName { get { return name; } }

                /// <summary>
                /// base.Read fills the wrappers first, so the code tested below is the one just
                /// loaded.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);

                    // The guard keeps the code below MaxTableItems before Names and
                    // CompAbriviations are indexed. For a larger code only name is cleared, and
                    // compAbriviation keeps its earlier value.
                    if (coreTableCode.Value < MonEmulation.MaxTableItems)
                    {
                        name = MonEmulation.Names[coreTableCode.Value];
                        compAbriviation = MonEmulation.CompAbriviations[coreTableCode.Value];
                    }
                    else
                        name = null;
                }

                /// <summary>
                /// Returns ObjectName, so lists show the component name, or null for an unmatched
                /// code.
                /// </summary>
                public override string ToString()
                {
                    return ObjectName;
                }

                /// <summary>
                /// Copies each listed property of the data-table row for pCoreTableCode into this
                /// record's wrappers, then stores the code itself. For example, a code of 3 builds
                /// row 3, copies its name and constants, and leaves coreTableCode at 3.
                /// </summary>
                static void _populateComponent(RecordUS rec, int pCoreTableCode)
                {
                    // The copies are bracketed by App.BeginUpdate and App.EndUpdate, so the many
                    // single-value writes fall inside one application update.
                    rec.App.BeginUpdate();

                    // A fresh row object is built from the code on each call and then read field
                    // by field.
                    MonEmulation.DatatableRecord c = new MonEmulation.DatatableRecord(pCoreTableCode);

                    rec.name = c.Name;

                    rec.moleWeight.Value = c.MolarMass;
                    rec.reidVapor.Value = c.ReidVapor;
                    rec.relDensGas.Value = c.RelDensGas;
                    rec.relDensLig.Value = c.RelDensLig;
                    rec.lbs_Gal.Value = c.Lbs_Gal;
                    rec.gal_1000scf.Value = c.Gal_1000scf;
                    rec.grossDryBTU.Value = c.GrossDryBTU;
                    rec.netDryBTU.Value = c.NetDryBTU;
                    rec.hVSup_MJ_m3.Value = c.HVSup_MJ_m3;
                    rec.hVInf_MJ_m3.Value = c.HVInf_MJ_m3;
                    rec.hvSup_MJ_kg.Value = c.HVSup_MJ_kg;
                    rec.hVInf_MJ_kg.Value = c.HVInf_MJ_kg;
                    rec.relDensLiquid.Value = c.DensLiquid;
                    rec.carbonWeight.Value = c.CarbonWeight;
                    rec.grossDryBTU_lb.Value = c.GrossDryBTU_lb;
                    rec.iSOMolarMass.Value = c.ISOMolarMass;
                    rec.iSOSumFactorAt_0C.Value = c.ISOSumFactorAt_0C;
                    rec.iSOSumFactorAt_15C.Value = c.ISOSumFactorAt_15C;
                    rec.iSOSumFactorAt_15_55C.Value = c.ISOSumFactorAt_15_55C;
                    rec.iSOSumFactorAt_20C.Value = c.ISOSumFactorAt_20C;
                    rec.iSOCVSup_kJ_mol_At_0C.Value = c.ISOCVSup_kJ_mol_At_0C;
                    rec.iSOCVSup_kJ_mol_At_15C.Value = c.ISOCVSup_kJ_mol_At_15C;
                    rec.iSOCVSup_kJ_mol_At_15_55C.Value = c.ISOCVSup_kJ_mol_At_15_55C;
                    rec.iSOCVSup_kJ_mol_At_20C.Value = c.ISOCVSup_kJ_mol_At_20C;
                    rec.iSOCVSup_kJ_mol_At_25C.Value = c.ISOCVSup_kJ_mol_At_25C;
                    rec.hydrogenAtoms.Value = c.HydrogenAtoms;
                    rec.usCompCode.Value = c.USCompCode;
                    rec.ukCompCode.Value = c.UKCompCode;
                    rec.aga8CmpCode.Value = c.AGA8CmpCode;

                    // The code is stored only after every copied value is in place; the cast keeps
                    // the low 8 bits to fit the byte wrapper.
                    rec.coreTableCode.Value = (byte)pCoreTableCode;

                    rec.App.EndUpdate();

                    // Once the bracket closes, App.Update is called for this record; RecordISO's
                    // version brackets on the record itself and skips this call.
                    rec.App.Update(rec);
                }

            }

            /// <summary>
            /// Holds the same component constants as RecordUS, but shows the ISO values in a
            /// property grid and hides the US ones. It also implements the naming, component-id and
            /// table-index members of IComponentProperty.
            /// </summary>
            class RecordISO : DeviceObject, IComponentProperty
            {
                /// <summary>
                /// Byte size of one record of this kind.
                /// </summary>
                public const int Sz = 140;

                /// <summary>
                /// Display name, filled by Read from MonEmulation.Names or by _populateComponent
                /// from the data-table row.
                /// </summary>
                string name;

                /// <summary>
                /// Float-valued component constants; each is a device wrapper whose Value is
                /// returned by the getters below.
                /// </summary>
                DTSingle
                    moleWeight,
                    reidVapor,
                    relDensGas,
                    relDensLig,
                    lbs_Gal,
                    gal_1000scf,
                    grossDryBTU,
                    netDryBTU,
                    hVSup_MJ_m3,
                    hVInf_MJ_m3,
                    hvSup_MJ_kg,
                    hVInf_MJ_kg,
                    relDensLiquid,
                    carbonWeight,
                    grossDryBTU_lb,
                    iSOMolarMass,
                    iSOSumFactorAt_0C,
                    iSOSumFactorAt_15C,
                    iSOSumFactorAt_15_55C,
                    iSOSumFactorAt_20C,
                    iSOCVSup_kJ_mol_At_0C,
                    iSOCVSup_kJ_mol_At_15C,
                    iSOCVSup_kJ_mol_At_15_55C,
                    iSOCVSup_kJ_mol_At_20C,
                    iSOCVSup_kJ_mol_At_25C,
                    hydrogenAtoms,
                    criticalT,
                    criticalP;

                /// <summary>
                /// Double-precision values; _populateComponent does not assign them, so they keep
                /// what Read loaded.
                /// </summary>
                DTDouble
                    a,
                    b,
                    k;

                /// <summary>
                /// Byte codes; coreTableCode selects the MonEmulation row that names this record
                /// and that _populateComponent copies from.
                /// </summary>
                DTByte
                    usCompCode,
                    ukCompCode,
                    aga8CmpCode,
                    coreTableCode;

                /// <summary>
                /// Getting returns the core table code; setting it refills the whole record from
                /// that row.
                /// </summary>
                [ObjectID(170)]
                [DictionaryEntryAttribute(11)]
                public int TableIndex
                {
                    get { return coreTableCode.Value; }
                    // Values at or above MaxTableItems are ignored without error. A value such as
                    // 5 reloads every copied constant from row 5 and stores 5 as the new code.
                    set { if (value < MonEmulation.MaxTableItems) _populateComponent(this, value); }
                }

                /// <summary>
                /// Name and Description both return the same name field, and both setters discard
                /// their input.
                /// </summary>
                [Browsable(false)]
                public string Name { get { return name; } set { } }

                [Browsable(false)]
                public string Description { get { return name; } set { } }

                /// <summary>
                /// AGA8 codes above 30 map to None, and codes up to 30 are cast straight to
                /// edbGlobalComponentID, so a code of 12 becomes the enum value 12.
                /// </summary>
                [Browsable(false)]
                public edbGlobalComponentID CmpID { get { if (aga8CmpCode.Value > 30) return edbGlobalComponentID.None; return (edbGlobalComponentID)aga8CmpCode.Value; } set { } }
 
                /// <summary>
                /// Reports Table1 for every record and ignores assignments.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.Table1; } set { } }

                /// <summary>
                /// Reads moleWeight, which _populateComponent takes from the row's MolarMass.
                /// </summary>
                [Browsable(false)]
                public float MolarMass { get { return moleWeight.Value; } }

                [Browsable(false)]
                public float ReidVapor { get { return reidVapor.Value; } }

                [Browsable(false)]
                public float RelDensGas { get { return relDensGas.Value; } }

                [Browsable(false)]
                public float RelDensLig { get { return relDensLig.Value; } }

                [Browsable(false)]
                public float Lbs_Gal { get { return lbs_Gal.Value; } }

                [Browsable(false)]
                public float Gal_1000scf { get { return gal_1000scf.Value; } }

                [Browsable(false)]
                public float GrossDryBTU { get { return grossDryBTU.Value; } }

                [Browsable(false)]
                public float NetDryBTU { get { return netDryBTU.Value; } }

                [Browsable(false)]
                public float HVSup_MJ_m3 { get { return hVSup_MJ_m3.Value; } }

                [Browsable(false)]
                public float HVInf_MJ_m3 { get { return hVInf_MJ_m3.Value; } }

                [Browsable(false)]
                public float HVSup_MJ_kg { get { return hvSup_MJ_kg.Value; } }

                [Browsable(false)]
                public float HVInf_MJ_kg { get { return hVInf_MJ_kg.Value; } }

                [Browsable(false)]
                public float DensLiquid { get { return relDensLiquid.Value; } }

                [Browsable(false)]
                public float CarbonWeight { get { return carbonWeight.Value; } }

                [Browsable(false)]
                public float GrossDryBTU_lb { get { return grossDryBTU_lb.Value; } }

                /// <summary>
                /// In this class the ISO values stay browsable, unlike in RecordUS.
                /// </summary>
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

                public float CriticalT { get { return criticalT.Value; } }

                public float CriticalP { get { return criticalP.Value; } }

                public double A { get { return a.Value; } }

                public double B { get { return b.Value; } }

                public double K { get { return k.Value; } }

                [Browsable(false)]
                public byte USCompCode { get { return usCompCode.Value; } }

                [Browsable(false)]
                public byte UKCompCode { get { return ukCompCode.Value; } }

                /// <summary>
                /// CmpID builds its enum from this same code.
                /// </summary>
                [ObjectID(791)]           
                public byte AGA8CmpCode { get { return aga8CmpCode.Value; } }

                /// <summary>
                /// Set by Read from MonEmulation.CompAbriviations; the public setter below discards
                /// input.
                /// </summary>
                string compAbriviation;
                public string CompAbriv { get { return compAbriviation; } set { } }

                /// <summary>
                /// Same construction as RecordUS: base setup, then the core table code is seeded
                /// with 255.
                /// </summary>
                public RecordISO(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {

                    coreTableCode.Value = 255;

                }

                public override string ObjectName { get { return name; } }

                /// <summary>
                /// Loads the wrappers through base.Read, then looks up name and abbreviation from
                /// the loaded code, clearing only the name when the code is out of range.
                /// </summary>
                public override void Read(Stream stream)
                {
                    base.Read(stream);

                    if (coreTableCode.Value < MonEmulation.MaxTableItems)
                    {
                        name = MonEmulation.Names[coreTableCode.Value];
                        compAbriviation = MonEmulation.CompAbriviations[coreTableCode.Value];
                    }
                    else
                        name = null;
                }

                public override string ToString()
                {
                    return ObjectName;
                }

                /// <summary>
                /// Unlike the RecordUS version, this brackets the copy with the record's own
                /// BeginUpdate and EndUpdate and does not call App.Update afterwards.
                /// </summary>
                static void _populateComponent(RecordISO rec, int pCoreTableCode)
                {
                    rec.BeginUpdate();

                    MonEmulation.DatatableRecord c = new MonEmulation.DatatableRecord(pCoreTableCode);

                    rec.name = c.Name;

                    rec.moleWeight.Value = c.MolarMass;
                    rec.reidVapor.Value = c.ReidVapor;
                    rec.relDensGas.Value = c.RelDensGas;
                    rec.relDensLig.Value = c.RelDensLig;
                    rec.lbs_Gal.Value = c.Lbs_Gal;
                    rec.gal_1000scf.Value = c.Gal_1000scf;
                    rec.grossDryBTU.Value = c.GrossDryBTU;
                    rec.netDryBTU.Value = c.NetDryBTU;
                    rec.hVSup_MJ_m3.Value = c.HVSup_MJ_m3;
                    rec.hVInf_MJ_m3.Value = c.HVInf_MJ_m3;
                    rec.hvSup_MJ_kg.Value = c.HVSup_MJ_kg;
                    rec.hVInf_MJ_kg.Value = c.HVInf_MJ_kg;
                    rec.relDensLiquid.Value = c.DensLiquid;
                    rec.carbonWeight.Value = c.CarbonWeight;
                    rec.grossDryBTU_lb.Value = c.GrossDryBTU_lb;
                    rec.iSOMolarMass.Value = c.ISOMolarMass;
                    rec.iSOSumFactorAt_0C.Value = c.ISOSumFactorAt_0C;
                    rec.iSOSumFactorAt_15C.Value = c.ISOSumFactorAt_15C;
                    rec.iSOSumFactorAt_15_55C.Value = c.ISOSumFactorAt_15_55C;
                    rec.iSOSumFactorAt_20C.Value = c.ISOSumFactorAt_20C;
                    rec.iSOCVSup_kJ_mol_At_0C.Value = c.ISOCVSup_kJ_mol_At_0C;
                    rec.iSOCVSup_kJ_mol_At_15C.Value = c.ISOCVSup_kJ_mol_At_15C;
                    rec.iSOCVSup_kJ_mol_At_15_55C.Value = c.ISOCVSup_kJ_mol_At_15_55C;
                    rec.iSOCVSup_kJ_mol_At_20C.Value = c.ISOCVSup_kJ_mol_At_20C;
                    rec.iSOCVSup_kJ_mol_At_25C.Value = c.ISOCVSup_kJ_mol_At_25C;
                    rec.hydrogenAtoms.Value = c.HydrogenAtoms;
                    rec.usCompCode.Value = c.USCompCode;
                    rec.ukCompCode.Value = c.UKCompCode;
                    rec.aga8CmpCode.Value = c.AGA8CmpCode;

                    // Written after all constants, so TableIndex reads back the code whose row was
                    // just copied.
                    rec.coreTableCode.Value = (byte)pCoreTableCode;

                    rec.EndUpdate();
                }

            }


       }

        partial class MoleComponentCalibrations : DeviceSection, IHybridMoleComponentCalTables, IMoleComponentCalTable
        {
            /// <summary>
            /// Bytes per calibration record; Read consumes exactly this many per record, and
            /// _offset and AccessSize step by it.
            /// </summary>
            internal const int RecordSz = 92;

            /// <summary>
            /// Section size is a 4-byte count header plus room for 150 records: 4 + 150 × 92 =
            /// 13804 bytes.
            /// </summary>
            internal const int Sz= 4 + 150 * RecordSz, maxTables = 20;

            /// <summary>
            /// The working calibration tables in ordinal order. Read, CreateNewCalTable,
            /// DeleteCalTable and Translate change the list, and XRef flattens it into items.
            /// </summary>
            List<IHybridMoleComponentCalTable> tables = new List<IHybridMoleComponentCalTable>();

            /// <summary>
            /// Scratch array returned by Tables; it is wiped and refilled from tables on every get.
            /// </summary>
            [NonDeviceInfo]
            [DeviceArray(150, CountSerializationType.None, true, false)]
            DTArray<IMoleComponentCalTable> list;

            /// <summary>
            /// Flat array of calibration items across all tables, the form Write serializes; XRef
            /// rebuilds it.
            /// </summary>
            [ObjectID(245)]
            [DeviceArray(typeof(ParamComponent), 150, CountSerializationType.Count, true, true)]
            DTArray<IMoleComponentCalItem> items;

            /// <summary>
            /// Returns the same shared array after refilling it, so a caller holding an earlier
            /// result sees it change on the next get.
            /// </summary>
            public TDeviceArray<IMoleComponentCalTable> Tables
            {
                get
                {
                    // The refill runs between BeginAppUpdate and CancelAppUpdate, the same pairing
                    // CreateNewCalTable uses.
                    App.BeginAppUpdate();

                    list.Wipe();

                    for (int t = 0; t < tables.Count; t++)
                        list.AddItem(tables[t]);

                    App.CancelAppUpdate();

                    return list;
                }
            }

            /// <summary>
            /// Builds a separate Table with index -1 and an empty item list; it is not added to
            /// tables.
            /// </summary>
            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                // A report group holds one table of the kind the report builds, which reads back
                // what it writes.
                return new Table(iObj, -1, 0, -1, new List<IMoleComponentCalItem>());
            }         

            /// <summary>
            /// Appends a Table whose index is the current count, so indices run 0 to n-1 in order.
            /// Returns null once MAX_DEF_CAL_ITEMS tables exist.
            /// </summary>
            public IHybridMoleComponentCalTable CreateNewCalTable(bool doAppUpdate)
            {
                if (tables.Count < MAX_DEF_CAL_ITEMS)
                {
                    App.BeginAppUpdate();

                    tables.Add(new Table(this, 180, 0, tables.Count, null));

                    App.CancelAppUpdate();

                    // Translate passes false because it creates its tables inside its own
                    // App.BeginUpdate and EndUpdate.
                    if (doAppUpdate)
                        App.Update(this);

                    return tables[tables.Count - 1];
                }

                return null;
            }

            /// <summary>
            /// Out-of-range indices are ignored, and the last remaining table is not removed, so at
            /// least one table survives once any exists.
            /// </summary>
            public void DeleteCalTable(int calTableIndex)
            {
                if (calTableIndex >= 0 && calTableIndex < tables.Count)
                {
                    if (tables.Count > 1)
                    {
                        App.BeginUpdate();

                        tables.RemoveAt(calTableIndex);

                        // Removing shifts later tables down, so each is moved to its new position;
                        // deleting index 1 of three tables moves the former index 2 to 1.
                        for (int c = 0; c < tables.Count; c++)
                            tables[c].MoveTo(c, 0);

                        App.EndUpdate();
                    }
                }
            }

            /// <summary>
            /// Picks a table by index and then its sub-table for the sensor class; returns null
            /// when the index is out of range.
            /// </summary>
            public IHybridSensorMoleComponentCalTable GetTable(int calTableIndex, edbSensorClass cls)
            {
                if (calTableIndex >= 0 && calTableIndex < tables.Count)
                    return tables[calTableIndex][cls];

                return null;
            }
            
            public int TablesCount { get { return tables.Count; } }
            
            /// <summary>
            /// The same constant CreateNewCalTable checks and Read uses to clamp its record count.
            /// </summary>
            public int TablesCountMax { get { return MAX_DEF_CAL_ITEMS; } }
                        
            /// <summary>
            /// Indexes the flat items array, building it through XRef first when it is empty; still
            /// returns null when the ordinal is out of range.
            /// </summary>
            public IMoleComponentCalItem GetAbsItem(int ordinal)
            {
                if (items.Count == 0)
                    XRef(null);

                if (ordinal >= 0 && ordinal < items.Count)
                    return items[ordinal];

                return null;
            }

            /// <summary>
            /// Scans the flat items array for entries with the given pivot id; it does not run
            /// XRef, so it sees the array as last built.
            /// </summary>
            public IMoleComponentCalItem[]GetItems(byte pivotTableID)
            {
                List<IMoleComponentCalItem> list = new List<IMoleComponentCalItem>();

                for (int a = 0; a < items.Count; a++)
                    if (items[a].PivotID == pivotTableID)
                        list.Add(items[a]);

                return list.ToArray();
            }

            /// <summary>
            /// Normalize, AnalysisTicks and AnalysisTime return fixed values and discard
            /// assignments.
            /// </summary>
            public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.Off; } set { } }
            public ushort AnalysisTicks { get { return 0; } set { } }
            public string AnalysisTime { get { return "0"; } set { } }
            /// <summary>
            /// Each get reruns XRef(null), so the returned array reflects the tables at that
            /// moment.
            /// </summary>
            public TDeviceArray<IMoleComponentCalItem> Array { get { XRef(null); return items; } }

            /// <summary>
            /// Registers section id 369, the same id ObjectName uses for its localized name.
            /// </summary>
            public MoleComponentCalibrations(IDeviceApplication pIApp)
                : base(pIApp, 369, SectionCode.Archive_Calibration_Tables, 22u, 0u)
            {
            }

            /// <summary>
            /// The active children are the tables themselves, copied into a new array.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                return tables.ToArray();
            }

            /// <summary>
            /// Rebuilds tables from a stream laid out as a 4-byte count followed by fixed-size
            /// records.
            /// </summary>
            public override void Read(Stream stream)
            {
                App.BeginUpdate();

                // Both the flat array and the tables are emptied first, so Read replaces their
                // contents rather than merging into them.
                items.Wipe();

                tables.Clear();

                int cnt = Serialization.ReadInt32(stream);

                // The count is clamped into 0..MAX_DEF_CAL_ITEMS; a count of -3 reads no records.
                if (cnt < 0)
                    cnt = 0;
                else if (cnt > MAX_DEF_CAL_ITEMS)
                    cnt = MAX_DEF_CAL_ITEMS;

                byte[] buff = new byte[RecordSz];

                // One buffer, and one MemoryStream over it, are reused for every record.
                MemoryStream ms = new MemoryStream(buff);

                long offset = stream.Position;

                for (int a = 0; a < cnt; a++)
                {
                    // Each pass reads the next 92-byte record from the source into the shared
                    // buffer.
                    stream.Read(buff, 0, buff.Length);

                    // Rewinds the buffer stream so AddFromStream parses from the start of the
                    // record just read.
                    ms.Seek(0, SeekOrigin.Begin);

                    // The second-to-last byte of a record holds the sensor class, and the last
                    // byte, masked with DictionaryID_MasterPorts, holds the table index.
                    // ParamComponent keeps the same two values in the last two bytes of padding,
                    // its last declared field.
                    edbSensorClass sensorClass = (edbSensorClass)buff[RecordSz - 2];

                    int tableIndex = buff[RecordSz - 1] & DictionaryID_MasterPorts;

                    // Tables are created up to the index the record names; a first record with
                    // table index 2 creates tables 0, 1 and 2, leaving 0 and 1 empty.
                    while (tables.Count <= tableIndex)
                        tables.Add(new Table(this, 180, 0, tables.Count, null));

                    tables[tableIndex].AddFromStream(ms, sensorClass);
                }

                // Ends with App.CancelUpdates rather than EndUpdate.
                App.CancelUpdates();
            }

            /// <summary>
            /// Only the flat items array is written, so table changes reach the stream after XRef
            /// has rebuilt it.
            /// </summary>
            public override void Write(Stream stream)
            {
                items.Write(stream);
            }

            public override string ObjectName
            {
                get { return Language.Name(369, App); }
            }

            /// <summary>
            /// A negative count, or one above MAX_DEF_CAL_ITEMS, is treated as zero records,
            /// giving a size of just the 4-byte header.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                if (recordCount < 0 || recordCount > MAX_DEF_CAL_ITEMS)
                    recordCount = 0;

                // Three records give 4 + 92 × 3 = 280 bytes.
                return (ushort)(4 + RecordSz * recordCount);
            }

            /// <summary>
            /// Runs only for a null argument or an object in this same section; cross-references
            /// from other sections leave the array untouched.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                if (pIObj == null || pIObj.Section.SectionID == SectionCode.Archive_Calibration_Tables)
                {
                    BeginUpdate();
                    
                    items.BeginUpdate();

                    items.Wipe();

                    // The IO card setup decides which sensor classes keep their items.
                    IOCards ioCards = App[SectionCode.Setup_IOChannels] as IOCards;

                    foreach (Table tbl in tables)
                    {
                        foreach (IHybridSensorMoleComponentCalTable sCal in tbl.GetActiveChildren())
                        {
                            // Items of a sensor class the IO cards lack are cleared from the
                            // sub-table itself, not just skipped, so later reads of that table no
                            // longer find them.
                            if (ioCards.HasSensorType(sCal.SensorClass))
                            {
                                for (int a = 0; a < sCal.Array.Count; a++)
                                {
                                    // Each item is stamped with its table's ordinal before
                                    // cloning, so the flat record carries the table index that
                                    // Read uses to regroup.
                                    sCal.Array[a].CalibrationTableIndex = (byte)tbl.Ordinal;
                                    // Clones go at _offset(items.Count), giving contiguous
                                    // offsets; two tables with three kept items each fill
                                    // positions 0 to 5 at offsets 4, 96, 188, 280, 372 and 464.
                                    items.AddItem(sCal.Array[a].Clone(items, _offset(items.Count), items.Count) as IMoleComponentCalItem);
                                }
                            }
                            else
                                sCal.Array.Clear();
                        }
                    }

                    // The item array and the section close with CancelUpdate, matching the two
                    // BeginUpdate calls above.
                    items.CancelUpdate();

                    CancelUpdate();
                }
            }

            /// <summary>
            /// Replaces all tables with copies built from another object, accepting either the
            /// hybrid per-sensor-class shape or a plain list of tables.
            /// </summary>
            public override void Translate(object obj)
            {
                App.BeginUpdate();

                if (obj is IHybridMoleComponentCalTables)
                {
                    tables.Clear();

                    IHybridMoleComponentCalTables tbls = obj as IHybridMoleComponentCalTables;

                    for (int t = 0; t < tbls.Tables.Count; t++)
                    {
                        IHybridMoleComponentCalTable s = tbls.Tables[t] as IHybridMoleComponentCalTable;
                        
                        IHybridMoleComponentCalTable d = CreateNewCalTable(false);

                        for (int i = 0; i < s.Tables.Length; i++)
                        {
                            // Sub-tables are matched by position, with position i taken as sensor
                            // class i.
                            edbSensorClass cls = (edbSensorClass)((byte)i);

                            IHybridSensorMoleComponentCalTable ss = s[cls];
                            IHybridSensorMoleComponentCalTable dd = d[cls];

                            for (int a = 0; a < ss.Array.Count; a++)
                            {
                                // Each source item is cloned into this section at the offset of
                                // its position within its sub-table.
                                IMoleComponentCalItem mm = ss.Array[a].Clone(this, _offset(a), a) as IMoleComponentCalItem;
                                dd.Array.AddItem(mm);
                            }
                        }
                    }
                }
                else if (obj is IMoleComponentCalTables)
                {
                    // Plain tables mix sensor classes in one list, so each item is routed into the
                    // sub-table for its own class.
                    tables.Clear();

                    IMoleComponentCalTables tbls = obj as IMoleComponentCalTables;

                    for (int t = 0; t < tbls.Tables.Count; t++)
                    {
                        IMoleComponentCalTable s = tbls.Tables[t];

                        IHybridMoleComponentCalTable d = CreateNewCalTable(false);

                        for (int a = 0; a < s.Array.Count; a++)
                        {
                            IMoleComponentCalItem m = s.Array[a];

                            IHybridSensorMoleComponentCalTable o = d[m.SensorClass];

                            // A fresh item is added to the target sub-table and copies its
                            // settings from the source item through Translate.
                            IMoleComponentCalItem whatever = o.Array.Add() as IMoleComponentCalItem;

                            whatever.Translate(m);
                        }
                    }
                }

                App.EndUpdate();
            }

            /// <summary>
            /// Byte offset of a record index past the 4-byte count header; index 2 gives 4 + 2 × 92
            /// = 188.
            /// </summary>
            static uint _offset(int index)
            {
                return (uint)(4 + index * RecordSz);
            }

            /// <summary>
            /// When both the sensor configuration and the pivot entry exist, builds a label in the
            /// form pivot-name via sensor-name = span.
            /// </summary>
            static string _getNaming(IMoleComponentCalItem calItem)
            {
                IOCards ioCards = calItem.App[SectionCode.Setup_IOChannels] as IOCards;

                IAcanthaIOChannelCfg senCfg = ioCards.GetSensor(calItem.SensorIndex);

                if (senCfg != null)
                {
                    IPivotTable pvtTbl = calItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;

                    IPivotItem pvtItem = pvtTbl.Properties[calItem.PivotID];

                    if (pvtItem != null)
                        return string.Format("{0} via {1} = {2}", pvtItem.Name, senCfg.Name, calItem.Span);
                }

                // Otherwise falls back to the Language.Name(244) text followed by the sensor
                // class.
                return string.Format("{0} - {1}", Language.Name(244), calItem.SensorClass);
            }

            /// <summary>
            /// One calibration item as stored in the flat array. It holds routing, pivot id, units,
            /// span and zero standards, deviation limits, a cutoff, and the response factor and
            /// offset with their update timestamps.
            /// </summary>
            class ParamComponent : DeviceObject, IMoleComponentCalItem
            {
                /// <summary>
                /// Routing selects the sensor; SensorIndex reads and writes its selected index.
                /// </summary>
                DTChannel_Routing routing;

                [ObjectID(495)]
                DTEnum<edbCalGasEntryUnits> inputUnits;

                [ObjectID(170)]
                [CrossReference(SectionCode.Setup_Pivot_Table)]
                DTByte pivotTableID;

                DTSingle mfConversionFactor;

                [ObjectID(310)]
                DTSingle fullScale;

                [ObjectID(118)]
                DTSingle calibrationStdSpan;

                [ObjectID(119)]
                DTSingle calibrationStdZero;

                [ObjectID(121)]
                DTSingle responseFactorDevLimit;

                [ObjectID(123)]
                DTSingle responseOffsetDevLimit;

                [ObjectID(124)]
                DTSingle lowCutoff;

                [ObjectID(511)]
                DTUInt32 tsUpdateRF;

                [ObjectID(120)]
                DTDouble responseFactor;

                [ObjectID(512)]
                DTUInt32 tsUpdateRO;

                [ObjectID(122)]
                DTDouble responseOffset;

                /// <summary>
                /// The last two bytes of padding are reused: the final byte holds
                /// CalibrationTableIndex, and the one before it receives the sensor class on Write.
                /// </summary>
                [FieldSize(1, 36)]
                DTBytes padding;

                [DictionaryEntryAttribute(10)]
                public byte PivotID
                {
                    get { return pivotTableID.Value; }
                    set { pivotTableID.Value = value; }
                }

                [DictionaryEntryAttribute(8)]
                public byte SensorIndex
                {
                    get { return routing.SelectedSensorIndex; }
                    set { routing.SelectedSensorIndex = value; }
                }

                /// <summary>
                /// Always reports Standard and ignores assignments; Write stores this value in the
                /// record.
                /// </summary>
                public edbSensorClass SensorClass
                {
                    get { return edbSensorClass.Standard; }
                    set { }
                }

                public edbCalGasEntryUnits CalGasUnits
                {
                    get { return inputUnits.Value; }
                    set { inputUnits.Value = value; }
                }

                public float ReportRange
                {
                    get { return fullScale.Value; }
                    set { fullScale.Value = value; }
                }

                public float Span
                {
                    get { return calibrationStdSpan.Value; }
                    set { calibrationStdSpan.Value = value; }
                }

                public double Factor
                {
                    get { return responseFactor.Value; }
                    // Factor and B pass through a float on assignment, so they keep only float
                    // precision even though the fields and getters are double.
                    set { responseFactor.Value = (float)value; }
                }

                public float FactorDeviation
                {
                    get { return responseFactorDevLimit.Value; }
                    set { responseFactorDevLimit.Value = value; }
                }

                public double B
                {
                    get { return responseOffset.Value; }
                    set { responseOffset.Value = (float)value; }
                }

                public float BDeviation
                {
                    get { return responseOffsetDevLimit.Value; }
                    set { responseOffsetDevLimit.Value = value; }
                }

                public float Cutoff
                {
                    get { return lowCutoff.Value; }
                    set { lowCutoff.Value = value; }
                }

                /// <summary>
                /// Always false; assignments are discarded.
                /// </summary>
                [Browsable(false)]
                public bool ResponseFactorFixed
                {
                    get { return false; }
                    set { }
                }

                public byte CalibrationTableIndex
                {
                    get { return padding[padding.Length - 1]; }
                    set { padding[padding.Length - 1] = value; }
                }

                public ParamComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    routing.Invalidate();
                }

                /// <summary>
                /// The sensor class byte is placed into padding before base.Write, so it goes out
                /// with the record.
                /// </summary>
                public override void Write(Stream stream)
                {                    
                    padding.Value[padding.Value.Length - 2] = (byte)SensorClass;

                    base.Write(stream);
                }

                /// <summary>
                /// Lists show the pivot description for this item's pivot id.
                /// </summary>
                public override string ToString()
                {
                    return App.GetPivotDesc(pivotTableID.Value);
                }
            }

            internal partial class TableStd : DeviceObject, IHybridSensorMoleComponentCalTable
            {
                /// <summary>
                /// Standard-class items, up to 150, built as ComponentStd.
                /// </summary>
                [ObjectID(761)]
                [DeviceArray(typeof(ComponentStd), 150, true, true, true)]
                DTArray<IMoleComponentCalItem> items;

                /// <summary>
                /// Unlike the section, this sub-table reports Normalize On and an AnalysisTime of
                /// "0:00"; assignments are discarded.
                /// </summary>
                public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }
                public ushort AnalysisTicks { get { return 0; } set { } }
                public string AnalysisTime { get { return "0:00"; } set { } }
                public IMoleComponentCalItem this[int index] { get { return items[index]; } }
                public int Length { get { return items.Count; } }
                public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }

                public edbSensorClass SensorClass { get { return edbSensorClass.Standard; } }

                /// <summary>
                /// Parses one item from the stream at the next free offset, tags it with the given
                /// table index and appends it; the stream must already sit at the record start.
                /// </summary>
                public void AddFromStream(Stream stream, int calTableIndex)
                {
                    // _offset is the enclosing class's helper, so items here are laid out 92 bytes
                    // apart after a 4-byte header, like the flat array.
                    ComponentStd cs = new ComponentStd(items, _offset(items.Count), items.Count, stream);
                    cs.CalibrationTableIndex = (byte)calTableIndex;

                    items.AddItem(cs);
                }

                public TableStd(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Uses the localized name of edbSensorClass.Standard as the display name.
                /// </summary>
                public override string ObjectName
                {
                    get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.Standard, App)); }
                }
            }
        }
    }
}
