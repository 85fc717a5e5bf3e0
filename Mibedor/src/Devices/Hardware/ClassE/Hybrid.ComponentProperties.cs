/*
 * Holds a fixed set of component property records for the AGA5 calculation and keeps their derived
 * values in step with reference gas data. The constructor and every Write run
 * _updateTableInformation, which copies names, ids, molar masses, enthalpies and coefficient sets
 * from the GasDataSet tables into each record. It then has _hcdp_base derive CriticalT, CriticalP
 * and the A, B and K equation-of-state terms. Write takes the method from the application
 * parameters section, while the constructor uses Peng-Robinson. The image carries MAX_CMP_PIVOTS
 * records behind a 4-byte count, so AccessSize ignores its argument.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.ComponentModel;

using Mibedor.Devices.Calculations;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        #region M O L E C U L A R  P I V O T S
        /// <summary>
        /// Component properties setup section of the AGA5 revisions (1 and 2).
        /// </summary>
        [InhibitEditorPage]
        private class ComponentProperties : DeviceSection, IPivotTable, IColumnNaming
        {
            /// <summary>
            /// Fixed image size, returned by AccessSize whatever record count is asked for.
            /// </summary>
            internal const int Sz = 4592;
            /// <summary>
            /// Two editable column captions, reached through IColumnNaming as index 0 and index 1.
            /// </summary>
            [FieldSize(2, 8)] DTANSIString colName1;
            [FieldSize(2, 8)] DTANSIString colName2;

            /// <summary>
            /// Holds up to 30 records. The array writes no count of its own, because Read and Write
            /// handle the 4-byte count around the base call.
            /// </summary>
            [ObjectID(233)]
            [InheritLvlUp]
            [DeviceArray(typeof(Record), 30, CountSerializationType.None, false, false)]
            DTArray<IPivotItem> items;

            #region I M O L E   C O N S T A N T S
            const double _r = 8.314472;
            /// <summary>
            /// Square of _r, computed once for the A term of both equation-of-state branches.
            /// </summary>
            const double _r2 = _r * _r;
            #endregion

            #region I M O L E   C O M P O N E N T S
            public TDeviceArray<IPivotItem> Properties { get { return items; } }
            #endregion
            #region I C O L U M N   N A M I N G
            /// <summary>
            /// Any index other than 0 or 1 gives null.
            /// </summary>
            public string GetColumnName(int index) { switch (index) { case 0: return colName1.Value; case 1: return colName2.Value; } return null; }
            /// <summary>
            /// Any index other than 0 or 1 is ignored without error.
            /// </summary>
            public void SetColumnName(int index, string str) { switch (index) { case 0: colName1.Value = str; break; case 1: colName2.Value = str; break; } }
            #endregion

            #region D E V I C E  S E C T I O N
            public ComponentProperties(IDeviceApplication pIApp) : base(pIApp, 233, SectionCode.Setup_Pivot_Table, 0x17, 0)
            {
                // The default captions are written inside an update bracket closed by
                // CancelUpdates, the same bracket the static fill uses.
                App.BeginUpdate();
                colName1.Value = "Undefined";
                colName2.Value = "Undefined";
                App.CancelUpdates();

                // The default fill uses Peng-Robinson. Write later refills the records with the
                // method set in the application parameters.
                _updateTableInformation(items, Devices.Calculations.HCDP.edbMethod.Peng_Robinson);
            }
            /// <summary>
            /// The stored count is read only to step past it. It is then replaced by
            /// MAX_CMP_PIVOTS, so base.Read always reads the full set of records.
            /// </summary>
            public override void Read(Stream stream) { items.Count = Serialization.ReadInt32(stream); items.Count = MAX_CMP_PIVOTS; base.Read(stream); }
            /// <summary>
            /// Before writing, every record is refreshed from the reference tables with the
            /// configured equation-of-state method, so the image carries A, B and K that match that
            /// method. The application parameters section has to be present as Parameters, and the
            /// count written is always MAX_CMP_PIVOTS.
            /// </summary>
            public override void Write(Stream stream) { var pAppSect = App[SectionCode.Setup_Application] as Parameters; items.Count = MAX_CMP_PIVOTS; _updateTableInformation(items, pAppSect.EOS_Method); Serialization.Write(items.Count, stream); base.Write(stream); }
            public override ushort AccessSize(int recordCount) { return Sz; }
            #endregion

            #region S T A T I C
            /// <summary>
            /// Copies reference values into the records in ordinal order, inside one update bracket
            /// on the array's application.
            /// </summary>
            private static void _updateTableInformation(TDeviceArray<IPivotItem> properties, Devices.Calculations.HCDP.edbMethod eosMethod)
            {
                properties.App.BeginUpdate();

                var molarMassGpa = GasDataSet.GetTable(GasDataSet.TableID.MolarMassGPA2145);
                var molarMassIso = GasDataSet.GetTable(GasDataSet.TableID.MolarMassISO6976);
                var enthalpies = GasDataSet.GetTable(GasDataSet.TableID.Enthalpies);
                var stoichiometrics = GasDataSet.GetTable(GasDataSet.TableID.Stoichiometrics);
                var heatGas = GasDataSet.GetTable(GasDataSet.TableID.HeatGas);
                var secondVirials = GasDataSet.GetTable(GasDataSet.TableID._2ndVirialCoeff);
                var criticals = GasDataSet.GetTable(GasDataSet.TableID.Criticals);

                // Only as many records as both the array and the GPA molar mass table hold are
                // filled. The other tables and AGA5.ComponentDefaults are indexed by the same i,
                // so each needs at least n rows.
                int n = Math.Min(properties.Count, molarMassGpa.Rows.Count);
                for (int i = 0; i < n; i++)
                {
                    // Each record has to implement IMoleComponentAGA5 for the writes below.
                    IMoleComponentAGA5 iCmp = properties[i] as IMoleComponentAGA5;

                    iCmp.Name = AGA5.ComponentDefaults[i].Name;
                    iCmp.Description = AGA5.ComponentDefaults[i].Desc;
                    iCmp.CmpID = AGA5.ComponentDefaults[i].CmpID;
                    iCmp.MolarMassGPA = Convert.ToSingle(molarMassGpa.Rows[i][0]);
                    iCmp.MolarMassISO = Convert.ToSingle(molarMassIso.Rows[i][0]);
                    iCmp.Enthalpy = Convert.ToSingle(enthalpies.Rows[i][0]);

                    iCmp.Stoichiometrics[0] = Convert.ToSingle(stoichiometrics.Rows[i][0]);
                    iCmp.Stoichiometrics[1] = Convert.ToSingle(stoichiometrics.Rows[i][1]);
                    iCmp.Stoichiometrics[2] = Convert.ToSingle(stoichiometrics.Rows[i][2]);
                    iCmp.Stoichiometrics[3] = Convert.ToSingle(stoichiometrics.Rows[i][3]);
                    iCmp.HeatGas[0] = Convert.ToSingle(heatGas.Rows[i][0]);
                    iCmp.HeatGas[1] = Convert.ToSingle(heatGas.Rows[i][1]);
                    iCmp.HeatGas[2] = Convert.ToSingle(heatGas.Rows[i][2]);
                    iCmp._2ndVirialCoefficients[0] = Convert.ToSingle(secondVirials.Rows[i][0]);
                    iCmp._2ndVirialCoefficients[1] = Convert.ToSingle(secondVirials.Rows[i][1]);
                    iCmp._2ndVirialCoefficients[2] = Convert.ToSingle(secondVirials.Rows[i][2]);
                    iCmp._2ndVirialCoefficients[3] = Convert.ToSingle(secondVirials.Rows[i][3]);

                    _hcdp_base(criticals, iCmp, eosMethod);
                }

                properties.App.CancelUpdates();
            }

            private static void _hcdp_base(DataTable tSrc, IMoleComponentAGA5 iCmp, Devices.Calculations.HCDP.edbMethod method)
            {
                // The criticals row is chosen by the record's Ordinal, not the loop index. Columns
                // 0, 1 and 2 hold the critical temperature, the critical pressure and the acentric
                // factor.
                double crittemp = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][0]);
                double critpress = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][1]);
                double accentric = Convert.ToDouble(tSrc.Rows[iCmp.Ordinal][2]);

                iCmp.CriticalT = crittemp;
                iCmp.CriticalP = critpress;

                // Any method other than Peng_Robinson takes the second coefficient set. K depends
                // only on the acentric factor: for 0.1, Peng-Robinson gives 0.37464 + 0.154226 -
                // 0.0026993 = 0.5261667, and the other branch gives 0.48508 + 0.155171 - 0.0015613
                // = 0.6386897.
                if (method == Devices.Calculations.HCDP.edbMethod.Peng_Robinson)
                {
                    iCmp.A = 0.457235529 * _r2 * (crittemp * crittemp) / critpress;
                    iCmp.B = 0.0777961 * _r * crittemp / critpress;
                    iCmp.K = 0.37464 + 1.54226 * accentric - 0.26993 * (accentric * accentric);
                }
                else
                {
                    iCmp.A = 0.42748 * _r2 * (crittemp * crittemp) / critpress;
                    iCmp.B = 0.08664 * _r * crittemp / critpress;
                    iCmp.K = 0.48508 + 1.55171 * accentric - 0.15613 * (accentric * accentric);
                }
            }
            #endregion

            /// <summary>
            /// One component's properties as stored on the device. Each getter and setter maps
            /// straight onto its typed field.
            /// </summary>
            class Record : DeviceObject, IMoleComponentAGA5
            {
                internal const int maxProperties = 12;

                internal const int Sz = 152;
                [FieldSize(2, 8)] DTANSIString name;
                [FieldSize(2, 19)] DTANSIString desc;
                DTEnum<edbGlobalComponentID> cmpID;

                DTByte spare;
                DTSingle molarMassGPA;
                DTSingle molarMassISO;
                DTSingle enthalpy;
                [FieldSize(4, 4)] DTSingles stoichiometrics;
                [FieldSize(4, 3)] DTSingles heatGas;
                [FieldSize(4, 4)] DTSingles _2ndVirialCoeff;
                DTSingle constant1;
                DTSingle constant2;
                DTSingle criticalT;
                DTSingle criticalP;
                DTDouble a;
                DTDouble b;
                DTDouble k;

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) :
                    base(pIObj, objId, ofs, idx, fi) { }

                public string Name { get { return name.Value; } set { name.Value = value; } }
                public string Description { get { return desc.Value; } set { desc.Value = value; } }
                public edbGlobalComponentID CmpID { get { return cmpID.Value; } set { cmpID.Value = value; } }
                public float MolarMassGPA { get { return molarMassGPA.Value; } set { molarMassGPA.Value = value; } }
                public float MolarMassISO { get { return molarMassISO.Value; } set { molarMassISO.Value = value; } }
                public float Enthalpy { get { return enthalpy.Value; } set { enthalpy.Value = value; } }
                public float[] Stoichiometrics { get { return stoichiometrics.ToArray(); } }
                public float[] HeatGas { get { return heatGas.ToArray(); } }
                public float[] _2ndVirialCoefficients { get { return _2ndVirialCoeff.ToArray(); } }
                public float User1 { get { return constant1.Value; } set { constant1.Value = value; } }
                public float User2 { get { return constant2.Value; } set { constant2.Value = value; } }

                /// <summary>
                /// CriticalT and CriticalP are stored as singles, so a double set here reads back
                /// rounded to float precision. A, B and K keep full double precision.
                /// </summary>
                [Browsable(false)] public double CriticalT { get { return criticalT.Value; } set { criticalT.Value = (float)value; } }
                [Browsable(false)] public double CriticalP { get { return criticalP.Value; } set { criticalP.Value = (float)value; } }
                [Browsable(false)] public double A { get { return a.Value; } set { a.Value = value; } }
                [Browsable(false)] public double B { get { return b.Value; } set { b.Value = value; } }
                [Browsable(false)] public double K { get { return k.Value; } set { k.Value = value; } }
                /// <summary>
                /// Always reports None, and the setter discards whatever is assigned.
                /// </summary>
                [Browsable(false)] public edbPivotCalTableType CalibrationTable { get { return edbPivotCalTableType.None; } set { } }

                public override string ObjectName
                {
                    get
                    {
                        // An unnamed record falls back to a language-table label and its 1-based
                        // position, so ordinal 2 gives that label followed by " #3".
                        string name = Name;
                        return (String.IsNullOrEmpty(name))
                          ? String.Format("{0} #{1}", Language.Name(386), Ordinal + 1) : name;
                    }
                }
                public override string ToString() { return ObjectName; }
            }
        }
        #endregion
    }
}
