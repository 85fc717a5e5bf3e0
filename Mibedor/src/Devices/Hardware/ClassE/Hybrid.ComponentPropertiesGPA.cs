/*
 * Defines three component-property pivot tables for the Hybrid device. Each is a DeviceSection
 * holding one fixed-size record per component, and each record's array index is cast straight to
 * edbGlobalComponentID. Records carry names from Hybrid._get_info and physical constants. Before
 * writing, the constants are refilled from GPA2145_16 lookups and from a criticals DataTable,
 * whose row is picked by the record's Ordinal. Critical temperature, critical pressure and
 * acentric factor then give the equation-of-state coefficients A, B and K, using Peng-Robinson
 * constants or, for any other method, Soave-Redlich-Kwong constants. ComponentPropertiesGPA1 and
 * ComponentPropertiesGPA1_AGA8 read and write an explicit item count ahead of the section body but
 * force it to MAX_CMP_PIVOTS either way; the AGA8 table reuses GPA1's record type with 21 slots
 * instead of 30.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.ComponentModel.Design;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Utilities;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.Devices.Hardware.ClassE
{
    partial class Hybrid
    {
        private partial class ComponentPropertiesGPA : DeviceSection, IPivotTable
        {
            /// <summary>
            /// One component's name, description, identity and physical constants, exposed as
            /// properties over DT* field wrappers. Unlike the GPA1 record it also holds two
            /// summation factors and leaves Description browsable.
            /// </summary>
            private class Record : DeviceObject, IPivotItemGPA, IPivotItem, IDeviceObject, IEquationOfState
            {
                /// <summary>
                /// Declared size of one record of this layout; the GPA1 record, which lacks
                /// sumFactor1 and sumFactor2, declares 140.
                /// </summary>
                internal const int Sz = 152;

                /// <summary>
                /// The widths here (8 for name, 19 for desc) are part of the record layout, so the
                /// text each record holds is bounded by them.
                /// </summary>
                [FieldSize((ushort)FormattingType.ANSIString, 8)]    // USED BY ACTUAL CODE - DO NOT REMOVE
                private DTANSIString name;
                [FieldSize((ushort)FormattingType.ANSIString, 19)]    // USED BY ACTUAL CODE - DO NOT REMOVE
                private DTANSIString desc;
                /// <summary>
                /// The component this record stands for; the constructors and Validate keep it
                /// equal to the record's Ordinal.
                /// </summary>
                private DTEnum<edbGlobalComponentID> cmpID;
                private DTByte code;
                private DTSingle molarMass;
                private DTSingle vaporPressure;
                private DTSingle criticalDensity;
                private DTSingle liqRelDensity;
                private DTSingle liqAbsDensity;
                private DTSingle gasRelDensity;
                private DTSingle gasVolDensity;
                private DTSingle gasDensity;
                /// <summary>
                /// All three liquid-volume fields are loaded from GPA2145_16, and for Argon they
                /// are overwritten with 1.0 afterwards.
                /// </summary>
                private DTSingle liqVolume1;        // Gal/Mole
                private DTSingle liqVolume2;        // Gal=ft3
                private DTSingle liqVolume3;        // Ideal=1
                /// <summary>
                /// These two fields exist only in this layout and are filled by this class's
                /// _updateTableInformation.
                /// </summary>
                private DTSingle sumFactor1;
                private DTSingle sumFactor2;
                private DTSingle compressibilityFactor;
                private DTSingle btuGross;
                private DTSingle btuNet;
                /// <summary>
                /// Critical temperature and pressure are held as singles even though the properties
                /// expose doubles.
                /// </summary>
                private DTSingle criticalT;
                private DTSingle criticalP;
                /// <summary>
                /// Coefficients written by _hcdp_base; they keep double precision, unlike the
                /// critical values.
                /// </summary>
                private DTDouble a;
                private DTDouble b;
                private DTDouble k;

                public string Name
                {
                    get => name.Value;
                    set => name.Value = value;
                }

                public string Description
                {
                    get => desc.Value;
                    set => desc.Value = value;
                }

                /// <summary>
                /// Hidden from property browsing; the constructors and Validate derive it from the
                /// index.
                /// </summary>
                [Browsable(false)]
                public edbGlobalComponentID CmpID
                {
                    get => cmpID.Value;
                    set => cmpID.Value = value;
                }

                public byte ComponentCode
                {
                    get => code.Value;
                    set => code.Value = value;
                }

                public float MolarMass
                {
                    get => molarMass.Value;
                    set => molarMass.Value = value;
                }

                public float VaporPressure
                {
                    get => vaporPressure.Value;
                    set => vaporPressure.Value = value;
                }

                public float CriticalDensity
                {
                    get => criticalDensity.Value;
                    set => criticalDensity.Value = value;
                }
                public float LiqRelDensity
                {
                    get => liqRelDensity.Value;
                    set => liqRelDensity.Value = value;
                }

                public float LiqAbsDensity
                {
                    get => liqAbsDensity.Value;
                    set => liqAbsDensity.Value = value;
                }

                public float GasRelDensity
                {
                    get => gasRelDensity.Value;
                    set => gasRelDensity.Value = value;
                }

                public float GasVolDensity
                {
                    get => gasVolDensity.Value;
                    set => gasVolDensity.Value = value;
                }

                public float GasDensity
                {
                    get => gasDensity.Value;
                    set => gasDensity.Value = value;
                }

                public float LiqVolume1
                {
                    get => liqVolume1.Value;
                    set => liqVolume1.Value = value;
                }

                public float LiqVolume2
                {
                    get => liqVolume2.Value;
                    set => liqVolume2.Value = value;
                }

                public float LiqVolume3
                {
                    get => liqVolume3.Value;
                    set => liqVolume3.Value = value;
                }

                public float SumFactor1
                {
                    get => sumFactor1.Value;
                    set => sumFactor1.Value = value;
                }

                public float SumFactor2
                {
                    get => sumFactor2.Value;
                    set => sumFactor2.Value = value;
                }

                public float CompressibilityFactor
                {
                    get => compressibilityFactor.Value;
                    set => compressibilityFactor.Value = value;
                }

                public float GrossHeating
                {
                    get => btuGross.Value;
                    set => btuGross.Value = value;
                }

                public float NetHeating
                {
                    get => btuNet.Value;
                    set => btuNet.Value = value;
                }

                /// <summary>
                /// The setter narrows to float, so a value read back can differ in its low digits
                /// from the double that was written.
                /// </summary>
                [Browsable(false)]
                public double CriticalT
                {
                    get => criticalT.Value;
                    set => criticalT.Value = (float)value;
                }

                [Browsable(false)]
                public double CriticalP
                {
                    get => criticalP.Value;
                    set => criticalP.Value = (float)value;
                }

                /// <summary>
                /// A, B and K are written by _hcdp_base from the criticals row and the chosen
                /// equation-of-state method.
                /// </summary>
                [Browsable(false)]
                public double A
                {
                    get => a.Value;
                    set => a.Value = value;
                }

                [Browsable(false)]
                public double B
                {
                    get => b.Value;
                    set => b.Value = value;
                }

                [Browsable(false)]
                public double K
                {
                    get => k.Value;
                    set => k.Value = value;
                }

                /// <summary>
                /// Always reports None and ignores assignments, so these records carry no
                /// calibration table.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.None; } set { } }

                /// <summary>
                /// A non-negative idx is taken as the component id, and name and description are
                /// looked up for it; with a negative idx those fields keep their defaults. Example:
                /// idx 2 gives cmpID (edbGlobalComponentID)2 and that component's _get_info texts.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                    if (idx >= 0)
                    {
                        cmpID.Value = (edbGlobalComponentID)idx;
                        name.Value = Hybrid._get_info(cmpID.Value);
                        desc.Value = Hybrid._get_info(cmpID.Value, true);
                    }
                }

                /// <summary>
                /// Builds a record with explicit texts and id and passes no FieldInfo to the base;
                /// if id differs from the record's Ordinal, Validate later replaces all three.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, string pName, string pDesc, edbGlobalComponentID id) : base(pIObj, objId, ofs, idx, null)
                {
                    name.Value = pName;
                    desc.Value = pDesc;
                    cmpID.Value = id;
                }

                /// <summary>
                /// A record is kept as is only when its name is non-empty and cmpID equals Ordinal;
                /// otherwise cmpID is reset to Ordinal and both texts are reloaded, discarding a
                /// custom name. Example: ordinal 4 with cmpID 7 becomes cmpID 4 with component 4's
                /// texts; ordinal 4 with cmpID 4 but an empty name is reloaded as well.
                /// </summary>
                public override void Validate()
                {
                    base.Validate();
                    String s = name.Value;

                    if (!string.IsNullOrEmpty(s))                   // if name is not null and same as cmpID then its okay - dont change
                    {
                        if (Ordinal == (int)cmpID.Value)
                            return;
                    }

                    cmpID.Value = (edbGlobalComponentID)Ordinal;    // else - resync
                    name.Value = Hybrid._get_info(cmpID.Value);
                    desc.Value = Hybrid._get_info(cmpID.Value, true);
                }

                /// <summary>
                /// With an empty Name the label is the localized text from Language.Name(386) plus
                /// a 1-based number, so ordinal 0 shows "#1".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = Name;
                        return string.IsNullOrEmpty(s) ? string.Format("{0} #{1}", Language.Name(386), Ordinal + 1) : s;
                    }
                }

                /// <summary>
                /// Anything that calls ToString gets the same label as ObjectName.
                /// </summary>
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// Refreshes every record from GPA2145_16 and the criticals table. Position i is cast
            /// to the component id, so array order must follow edbGlobalComponentID. Each item must
            /// be this class's Record: otherwise the as-cast yields null and the first assignment
            /// throws.
            /// </summary>
            private static void _updateTableInformation(TDeviceArray<IPivotItem> properties, Devices.Calculations.HCDP.edbMethod eosMethod)
            {
                // Fetched once for the whole loop; _hcdp_base indexes its rows by each record's
                // Ordinal.
                DataTable tSrc = Devices.Calculations.GasDataSet.GetTable(Devices.Calculations.GasDataSet.TableID.Criticals);

                // The loop's writes are bracketed by BeginUpdate here and CancelUpdates after the
                // loop, both on the owning application.
                properties.App.BeginUpdate();

                int len = properties.Count;

                for (int i = 0; i < len; i++)
                {
                    edbGlobalComponentID cid = (edbGlobalComponentID)i;
                    Record iTmp = properties[i] as Record;

                    iTmp.MolarMass = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.MolarMass);
                    iTmp.VaporPressure = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.VaporPressure100);
                    iTmp.CriticalDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.CriticalDensity);

                    iTmp.LiqRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_RelativeDens);
                    iTmp.LiqAbsDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_Absolute);
                    iTmp.GasRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_RelativeDens);
                    iTmp.GasVolDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Volume);
                    iTmp.GasDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Density);

                    iTmp.LiqVolume1 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_Gal_Mole);
                    iTmp.LiqVolume2 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_ft3_Gallon);
                    iTmp.LiqVolume3 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_IdealRatio);
                    // Only this table copies the two summation factors; the GPA1 and AGA8
                    // refreshes have no such fields to fill.
                    iTmp.SumFactor1 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.SummationFactor_1);
                    iTmp.SumFactor2 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.SummationFactor_2);
                    iTmp.CompressibilityFactor = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Compressibility);

                    iTmp.GrossHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.GrossHV_AsGas_btu_ft3);
                    iTmp.NetHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.NetHv_AsGas_btu_ft3);

                    _hcdp_base(tSrc, iTmp, eosMethod);      // critical T & P and equation of state coefficients

                    // This has to stay after the lookups so it replaces the looked-up liquid
                    // volumes; placed earlier, the GPA values would overwrite the 1.0s.
                    if (cid == edbGlobalComponentID.Argon)
                        iTmp.LiqVolume1 = iTmp.LiqVolume2 = iTmp.LiqVolume3 = 1.0F;
                }
                properties.App.CancelUpdates();
            }

            private static void _hcdp_base(DataTable tSrc, IPivotItemGPA iCmp, Devices.Calculations.HCDP.edbMethod method)
            {
                double critT = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][0]);
                double critP = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][1]);
                double omega = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][2]);

                // Stored through float-backed setters, so the kept criticals are rounded to single
                // precision while A and B below use the full doubles.
                iCmp.CriticalT = critT;
                iCmp.CriticalP = critP;
                // The constants equal about 0.45724·R² and 0.0778·R with R = 8.314472. Example:
                // critT 200, critP 4000, omega 0.1 gives A = 31.6089·40000/4000 ≈ 316.09, B =
                // 0.6468335·200/4000 ≈ 0.03234, and K = 0.37464 + 0.154226 − 0.0026993 ≈ 0.52617.
                if (method == Devices.Calculations.HCDP.edbMethod.Peng_Robinson)
                {
                    iCmp.A = 31.608895424419615 * (critT * critT) / critP;
                    iCmp.B = 0.6468334951592001 * critT / critP;
                    iCmp.K = 0.37464 + (1.54226 * omega) - (0.26993 * omega * omega);
                }
                else
                {
                    // Every method other than Peng_Robinson lands here, with Soave-Redlich-Kwong
                    // constants of about 0.42748·R² and 0.08664·R. The same example inputs give A
                    // ≈ 295.52, B ≈ 0.03602, K = 0.48508 + 0.155171 − 0.0015613 ≈ 0.63869.
                    iCmp.A = 29.551882474187387 * (critT * critT) / critP;
                    iCmp.B = 0.72036585408 * critT / critP;
                    iCmp.K = 0.48508 + (1.55171 * omega) - (0.15613 * omega * omega);
                }
            }
        }


        /// <summary>
        /// A thirty-slot component table whose records omit the summation factors. The constructor
        /// names every slot, and Write refreshes all values from the GPA and criticals tables
        /// before serializing.
        /// </summary>
        [InhibitEditorPage()]
        private class ComponentPropertiesGPA1 : DeviceSection, IPivotTable
        {
            /// <summary>
            /// 30 records of 140 bytes, i.e. 4200, returned by AccessSize whatever record count is
            /// asked for.
            /// </summary>
            internal const int Sz = 30 * 140;

            /// <summary>
            /// _r2 is about 69.1304; the A constants in _hcdp_base equal their dimensionless
            /// factors times this square.
            /// </summary>
            private const double _r = 8.314472;         // This is Ru
            private const double _r2 = _r * _r;

            /// <summary>
            /// Also serves as the item type of ComponentPropertiesGPA1_AGA8, so changes to its
            /// fields change both tables.
            /// </summary>
            internal class Record : DeviceObject, IPivotItemGPA, IPivotItem, IDeviceObject, IEquationOfState
            {
                /// <summary>
                /// Per-record size; the Sz of both GPA1 tables multiplies it by the slot count.
                /// </summary>
                internal const int Sz = 140;

                [FieldSize((ushort)FormattingType.ANSIString, 8)]    // USED BY ACTUAL CODE - DO NOT REMOVE
                private DTANSIString name;
                [FieldSize((ushort)FormattingType.ANSIString, 19)]    // USED BY ACTUAL CODE - DO NOT REMOVE
                private DTANSIString desc;
                private DTEnum<edbGlobalComponentID> cmpID;
                private DTByte code;
                private DTSingle molarMass;
                private DTSingle vaporPressure;
                private DTSingle criticalDensity;
                private DTSingle liqRelDensity;
                private DTSingle liqAbsDensity;
                private DTSingle gasRelDensity;
                private DTSingle gasVolDensity;
                private DTSingle gasDensity;
                private DTSingle liqVolume1;        // Gal/Mole
                private DTSingle liqVolume2;        // Gal=ft3
                private DTSingle liqVolume3;        // Ideal=1
                private DTSingle btuGross;
                private DTSingle btuNet;
                private DTSingle criticalT;
                private DTSingle criticalP;
                private DTDouble a;
                private DTDouble b;
                private DTDouble k;

                public string Name
                {
                    get => name.Value;
                    set => name.Value = value;
                }

                /// <summary>
                /// Unlike the GPA record, Description is hidden from property browsing here, like
                /// CmpID.
                /// </summary>
                [Browsable(false)]
                public string Description
                {
                    get => desc.Value;
                    set => desc.Value = value;
                }

                [Browsable(false)]
                public edbGlobalComponentID CmpID
                {
                    get => cmpID.Value;
                    set => cmpID.Value = value;
                }

                /// <summary>
                /// Fixed at None with an ignored setter.
                /// </summary>
                [Browsable(false)]
                public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.None; } set { } }

                public byte ComponentCode
                {
                    get => code.Value;
                    set => code.Value = value;
                }

                public float MolarMass
                {
                    get => molarMass.Value;
                    set => molarMass.Value = value;
                }

                public float VaporPressure
                {
                    get => vaporPressure.Value;
                    set => vaporPressure.Value = value;
                }

                public float CriticalDensity
                {
                    get => criticalDensity.Value;
                    set => criticalDensity.Value = value;
                }
                public float LiqRelDensity
                {
                    get => liqRelDensity.Value;
                    set => liqRelDensity.Value = value;
                }

                public float LiqAbsDensity
                {
                    get => liqAbsDensity.Value;
                    set => liqAbsDensity.Value = value;
                }

                public float GasRelDensity
                {
                    get => gasRelDensity.Value;
                    set => gasRelDensity.Value = value;
                }

                public float GasVolDensity
                {
                    get => gasVolDensity.Value;
                    set => gasVolDensity.Value = value;
                }

                public float GasDensity
                {
                    get => gasDensity.Value;
                    set => gasDensity.Value = value;
                }

                public float LiqVolume1
                {
                    get => liqVolume1.Value;
                    set => liqVolume1.Value = value;
                }

                public float LiqVolume2
                {
                    get => liqVolume2.Value;
                    set => liqVolume2.Value = value;
                }

                public float LiqVolume3
                {
                    get => liqVolume3.Value;
                    set => liqVolume3.Value = value;
                }

                public float GrossHeating
                {
                    get => btuGross.Value;
                    set => btuGross.Value = value;
                }

                public float NetHeating
                {
                    get => btuNet.Value;
                    set => btuNet.Value = value;
                }

                /// <summary>
                /// Narrowed to float on set; the getter widens the stored single back to double.
                /// </summary>
                [Browsable(false)]
                public double CriticalT
                {
                    get => criticalT.Value;
                    set => criticalT.Value = (float)value;
                }

                [Browsable(false)]
                public double CriticalP
                {
                    get => criticalP.Value;
                    set => criticalP.Value = (float)value;
                }

                [Browsable(false)]
                public double A
                {
                    get => a.Value;
                    set => a.Value = value;
                }

                [Browsable(false)]
                public double B
                {
                    get => b.Value;
                    set => b.Value = value;
                }

                [Browsable(false)]
                public double K
                {
                    get => k.Value;
                    set => k.Value = value;
                }

                /// <summary>
                /// As in the GPA record, a non-negative idx picks the component and its texts; a
                /// negative idx leaves the fields at their defaults.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
                {
                    if (idx >= 0)
                    {
                        cmpID.Value = (edbGlobalComponentID)idx;
                        name.Value = Hybrid._get_info(cmpID.Value);
                        desc.Value = Hybrid._get_info(cmpID.Value, true);
                    }
                }

                /// <summary>
                /// Explicit texts and id; Validate resyncs them if id does not match Ordinal.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, string pName, string pDesc, edbGlobalComponentID id) : base(pIObj, objId, ofs, idx, null)
                {
                    name.Value = pName;
                    desc.Value = pDesc;
                    cmpID.Value = id;
                }

                /// <summary>
                /// Resets cmpID and both texts to the Ordinal's component unless the name is
                /// non-empty and cmpID already equals Ordinal.
                /// </summary>
                public override void Validate()
                {
                    base.Validate();
                    String s = name.Value;

                    if (!string.IsNullOrEmpty(s))                   // if name is not null and same as cmpID then its okay - dont change
                    {
                        if (Ordinal == (int)cmpID.Value)
                            return;
                    }

                    cmpID.Value = (edbGlobalComponentID)Ordinal;    // else - resync
                    name.Value = Hybrid._get_info(cmpID.Value);
                    desc.Value = Hybrid._get_info(cmpID.Value, true);
                }

                /// <summary>
                /// Empty names fall back to the localized label plus Ordinal + 1.
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        string s = Name;
                        return string.IsNullOrEmpty(s) ? string.Format("{0} #{1}", Language.Name(386), Ordinal + 1) : s;
                    }
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// After base setup, each slot i is fetched with GetAbsItem and given the texts of
            /// component (edbGlobalComponentID)i, overwriting whatever its record constructor set.
            /// A slot that is not a Record makes the cast null and the assignment throw.
            /// </summary>
            public ComponentPropertiesGPA1(IDeviceApplication pIApp) : base(pIApp, (int)SectionCode.Setup_Pivot_Table, SectionCode.Setup_Pivot_Table, 23, 0)
            {
                int len = items.Count;

                for (int i = 0; i < items.Count; i++)
                {
                    Record iTmp = items.GetAbsItem(i) as Record;
                    edbGlobalComponentID cid = (edbGlobalComponentID)i;

                    iTmp.Name = Hybrid._get_info(cid);
                    iTmp.Description = Hybrid._get_info(cid, true);
                }
            }

            /// <summary>
            /// Thirty Record slots. Read and Write handle the count integer themselves around
            /// base.Read and base.Write.
            /// </summary>
            [ObjectID((int)SectionCode.Setup_Pivot_Table)]
            [InheritLvlUp()]
            [DeviceArray(typeof(Record), 30, CountSerializationType.None)]
            private DTArray<IPivotItem> items;

            /// <summary>
            /// Returns the same array object, so edits through Properties are edits to items.
            /// </summary>
            public TDeviceArray<IPivotItem> Properties { get { return items; } }

            /// <summary>
            /// The count is read first so the stream moves past it, then overwritten with
            /// MAX_CMP_PIVOTS before base.Read. Example: a stored count of 12 still leaves
            /// items.Count at MAX_CMP_PIVOTS.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Count = Serialization.ReadInt32(stream);
                items.Count = MAX_CMP_PIVOTS;
                base.Read(stream);
            }

            /// <summary>
            /// The equation-of-state method comes from the Setup_Application section. If that is
            /// not an IParametersHybrid, the as-cast gives null and reading EOS_Method throws; the
            /// AGA8 table instead falls back to Peng_Robinson.
            /// </summary>
            public override void Write(Stream stream)
            {
                IParametersHybrid ehm = App[SectionCode.Setup_Application] as IParametersHybrid;

                // The count is forced before the refresh so _updateTableInformation fills exactly
                // MAX_CMP_PIVOTS records. The same count is then written ahead of the body from
                // base.Write.
                items.Count = MAX_CMP_PIVOTS;
                _updateTableInformation(items, ehm.EOS_Method);
                Serialization.Write(items.Count, stream);
                base.Write(stream);
            }

            /// <summary>
            /// Whole-section size; recordCount is ignored.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// Same refresh as the GPA table minus the summation factors. It is typed against
            /// IPivotItemGPA, so any item implementing it works; an item that does not still yields
            /// null and throws.
            /// </summary>
            private static void _updateTableInformation(TDeviceArray<IPivotItem> properties, Devices.Calculations.HCDP.edbMethod eosMethod)
            {
                DataTable tSrc = Devices.Calculations.GasDataSet.GetTable(Devices.Calculations.GasDataSet.TableID.Criticals);

                properties.App.BeginUpdate();

                int len = properties.Count;

                for (int i = 0; i < len; i++)
                {
                    edbGlobalComponentID cid = (edbGlobalComponentID)i;
                    IPivotItemGPA iTmp = properties[i] as IPivotItemGPA;

                    iTmp.MolarMass = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.MolarMass);
                    iTmp.VaporPressure = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.VaporPressure100);
                    iTmp.CriticalDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.CriticalDensity);

                    iTmp.LiqRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_RelativeDens);
                    iTmp.LiqAbsDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_Absolute);
                    iTmp.GasRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_RelativeDens);
                    iTmp.GasVolDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Volume);
                    iTmp.GasDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Density);

                    iTmp.LiqVolume1 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_Gal_Mole);
                    iTmp.LiqVolume2 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_ft3_Gallon);
                    iTmp.LiqVolume3 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_IdealRatio);

                    iTmp.GrossHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.GrossHV_AsGas_btu_ft3);
                    iTmp.NetHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.NetHv_AsGas_btu_ft3);

                    _hcdp_base(tSrc, iTmp, eosMethod);      // critical T & P and equation of state coefficients

                    // Stays after the lookups so the 1.0 liquid volumes for Argon are not
                    // overwritten.
                    if (cid == edbGlobalComponentID.Argon)
                        iTmp.LiqVolume1 = iTmp.LiqVolume2 = iTmp.LiqVolume3 = 1.0F;
                }
                properties.App.CancelUpdates();
            }

            /// <summary>
            /// Same formulas and constants as ComponentPropertiesGPA._hcdp_base; keeping the copies
            /// equal keeps the tables' coefficients consistent. Example: critT 200, critP 4000,
            /// omega 0.1 under Peng_Robinson gives A ≈ 316.09, B ≈ 0.03234, K ≈ 0.52617.
            /// </summary>
            private static void _hcdp_base(DataTable tSrc, IPivotItemGPA iCmp, Devices.Calculations.HCDP.edbMethod method)
            {
                double critT = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][0]);
                double critP = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][1]);
                double omega = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][2]);

                iCmp.CriticalT = critT;
                iCmp.CriticalP = critP;
                // Only an exact Peng_Robinson value selects this branch; every other method value
                // uses the second set of constants.
                if (method == Devices.Calculations.HCDP.edbMethod.Peng_Robinson)
                {
                    iCmp.A = 31.608895424419615 * (critT * critT) / critP;
                    iCmp.B = 0.6468334951592001 * critT / critP;
                    iCmp.K = 0.37464 + (1.54226 * omega) - (0.26993 * omega * omega);
                }
                else
                {
                    iCmp.A = 29.551882474187387 * (critT * critT) / critP;
                    iCmp.B = 0.72036585408 * critT / critP;
                    iCmp.K = 0.48508 + (1.55171 * omega) - (0.15613 * omega * omega);
                }
            }
        }

        private partial class ComponentPropertiesGPA1_AGA8 : DeviceSection, IPivotTable
        {
            /// <summary>
            /// 21 records of 140 bytes, i.e. 2940, matching the 21 slots declared on items.
            /// </summary>
            internal const int Sz = 21 * 140;

            /// <summary>
            /// The A constants below equal their dimensionless factors times _r2, about 69.1304.
            /// </summary>
            private const double _r = 8.314472;         // This is Ru
            private const double _r2 = _r * _r;

            /// <summary>
            /// Names each slot as in ComponentPropertiesGPA1's constructor, but casts to the shared
            /// ComponentPropertiesGPA1.Record type, which every slot must be.
            /// </summary>
            public ComponentPropertiesGPA1_AGA8(IDeviceApplication pIApp)
                : base(pIApp, (int)SectionCode.Setup_Pivot_Table, SectionCode.Setup_Pivot_Table, 23, 0)
            {
                int len = items.Count;

                for (int i = 0; i < items.Count; i++)
                {
                    ComponentPropertiesGPA1.Record iTmp = items.GetAbsItem(i) as ComponentPropertiesGPA1.Record;
                    edbGlobalComponentID cid = (edbGlobalComponentID)i;

                    iTmp.Name = Hybrid._get_info(cid);
                    iTmp.Description = Hybrid._get_info(cid, true);
                }
            }

            /// <summary>
            /// Twenty-one slots of the GPA1 record type; Read and Write handle the count integer
            /// themselves.
            /// </summary>
            [ObjectID((int)SectionCode.Setup_Pivot_Table)]
            [InheritLvlUp()]
            [DeviceArray(typeof(ComponentPropertiesGPA1.Record), 21, CountSerializationType.None)]
            private DTArray<IPivotItem> items;

            public TDeviceArray<IPivotItem> Properties { get { return items; } }

            /// <summary>
            /// Consumes the stored count, then replaces it with MAX_CMP_PIVOTS before the records
            /// are read.
            /// </summary>
            public override void Read(Stream stream)
            {
                items.Count = Serialization.ReadInt32(stream);
                items.Count = MAX_CMP_PIVOTS;
                base.Read(stream);
            }

            /// <summary>
            /// Passes the table itself, so the refresh looks up the method through this table's App
            /// rather than taking it as an argument.
            /// </summary>
            public override void Write(Stream stream)
            {
                items.Count = MAX_CMP_PIVOTS;
                _updateTableInformation(this);
                Serialization.Write(items.Count, stream);
                base.Write(stream);
            }

            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// The method defaults to Peng_Robinson and is replaced by the application's EOS_Method
            /// only when the lookup succeeds. Any exception there, including the null from a failed
            /// cast, leaves the default.
            /// </summary>
            private static void _updateTableInformation(IPivotTable cls)
            {
                var eosMethod = Devices.Calculations.HCDP.edbMethod.Peng_Robinson;

                try
                {
                    IParametersHybrid ehm = cls.App[SectionCode.Setup_Application] as IParametersHybrid;

                    eosMethod = ehm.EOS_Method;
                }
                catch
                {
                    // do nothing
                }

                // Both the records and the App used for BeginUpdate and CancelUpdates come from
                // the table passed in.
                TDeviceArray<IPivotItem> properties = cls.Properties;
                DataTable tSrc = Devices.Calculations.GasDataSet.GetTable(Devices.Calculations.GasDataSet.TableID.Criticals);

                properties.App.BeginUpdate();

                int len = properties.Count;

                for (int i = 0; i < len; i++)
                {
                    edbGlobalComponentID cid = (edbGlobalComponentID)i;
                    // Works for any item implementing IPivotItemGPA; any other item gives null and
                    // the assignments throw.
                    IPivotItemGPA iTmp = properties[i] as IPivotItemGPA;

                    iTmp.MolarMass = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.MolarMass);
                    iTmp.VaporPressure = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.VaporPressure100);
                    iTmp.CriticalDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.CriticalDensity);

                    iTmp.LiqRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_RelativeDens);
                    iTmp.LiqAbsDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfLiquid_Absolute);
                    iTmp.GasRelDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_RelativeDens);
                    iTmp.GasVolDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Volume);
                    iTmp.GasDensity = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.DensOfGas_Density);

                    iTmp.LiqVolume1 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_Gal_Mole);
                    iTmp.LiqVolume2 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_ft3_Gallon);
                    iTmp.LiqVolume3 = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.Volume_IdealRatio);

                    iTmp.GrossHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.GrossHV_AsGas_btu_ft3);
                    iTmp.NetHeating = GPA2145_16.GetCompoundValueFPS(cid, GPA2145_16.ValueField.NetHv_AsGas_btu_ft3);

                    _hcdp_base(tSrc, iTmp, eosMethod);      // critical T & P and equation of state coefficients

                    // Applied after the lookups so the GPA liquid volumes for Argon are replaced
                    // by 1.0.
                    if (cid == edbGlobalComponentID.Argon)
                        iTmp.LiqVolume1 = iTmp.LiqVolume2 = iTmp.LiqVolume3 = 1.0F;
                }
                properties.App.CancelUpdates();
            }

            private static void _hcdp_base(DataTable tSrc, IPivotItemGPA iCmp, Devices.Calculations.HCDP.edbMethod method)
            {
                double critT = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][0]);
                double critP = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][1]);
                double omega = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][2]);

                iCmp.CriticalT = critT;
                iCmp.CriticalP = critP;
                if (method == Devices.Calculations.HCDP.edbMethod.Peng_Robinson)
                {
                    // Same Peng-Robinson constants as the other tables, and R is already folded
                    // in. Changing _r alone does not change these numbers.
                    iCmp.A = 31.608895424419615 * (critT * critT) / critP;
                    iCmp.B = 0.6468334951592001 * critT / critP;
                    iCmp.K = 0.37464 + (1.54226 * omega) - (0.26993 * omega * omega);
                }
                else
                {
                    // Soave-Redlich-Kwong constants for any non-Peng_Robinson method. Example:
                    // critT 200, critP 4000, omega 0.1 gives A ≈ 295.52, B ≈ 0.03602, K ≈ 0.63869.
                    iCmp.A = 29.551882474187387 * (critT * critT) / critP;
                    iCmp.B = 0.72036585408 * critT / critP;
                    iCmp.K = 0.48508 + (1.55171 * omega) - (0.15613 * omega * omega);
                }
            }
        }
    }
}
